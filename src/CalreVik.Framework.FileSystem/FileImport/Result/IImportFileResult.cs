/*
 * Reports a file import: its status, file name, messages and a settable log file path, and can
 * write the messages to the log.
 */
using CalreVik.Framework.ExecutionMessages;

namespace CalreVik.Framework.FileSystem.FileImport.Result
{
    public interface IImportFileResult
    {
        ImportStatusEnum Status { get; }
        string Filename { get; }
        IMessageList Messages { get; }
        string LogFilePath { get; set; }
        void WriteMessagesToLog();
    }
}
