using CalreVik.Framework.ExecutionMessages;

namespace CalreVik.Framework.FileSystem.FileImport.Message
{
    /// <summary>
    /// A message emitted while importing a file, with the line it is about
    /// </summary>
    public interface IFileImportMessage : IMessage
    {
        int? LineNumber { get; }
        string RawLine { get; }
    }
}
