namespace CalreVik.Framework.FileSystem.FileImport.FlatFile
{
    /// <summary>
    /// A line read from a flat file, with its number and raw text
    /// </summary>
    public interface IFlatFileLine
    {
        int? LineNumber { get; }
        string RawLine { get; }
    }
}
