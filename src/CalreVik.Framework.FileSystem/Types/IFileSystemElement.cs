namespace CalreVik.Framework.FileSystem.Types
{
    /// <summary>
    /// A file or a directory on disk
    /// </summary>
    public interface IFileSystemElement
    {
        string FullName { get; }
        string Name { get; set; }
        bool Exists();
    }
}
