using CalreVik.Framework.ExecutionMessages;

namespace CalreVik.Framework.FileSystem.FileImport.Service
{
    /// <summary>
    /// Checks a file before it is imported; the problems found go to the message container
    /// </summary>
    public interface IFileTester
    {
        void SetMessageContainer(IMessageList messageContainer);
        bool VerifyFile(Stream stream, string filename);
    }

    public interface IImportFileTester : IFileTester
    {
    }
}
