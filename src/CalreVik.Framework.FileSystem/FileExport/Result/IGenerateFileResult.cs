/*
 * Reports a file export's status, produced memory file and messages, and can write those messages
 * to the log.
 */
using CalreVik.Framework.ExecutionMessages;
using CalreVik.Framework.FileSystem.Types;

namespace CalreVik.Framework.FileSystem.FileExport.Result
{
    public interface IGenerateFileResult
    {
        ExportStatusEnum Status { get; }
        IMemoryFile File { get; }
        IMessageList Messages { get; }
        void WriteMessagesToLog();
    }
}
