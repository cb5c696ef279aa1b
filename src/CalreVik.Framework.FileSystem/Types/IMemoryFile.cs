namespace CalreVik.Framework.FileSystem.Types
{
    /// <summary>
    /// A file held in memory: name, MIME type and content
    /// </summary>
    public interface IMemoryFile
    {
        string Filename { get; set; }
        Stream FileContent { get; set; }
        string FileMIMEType { get; set; }
    }
}
