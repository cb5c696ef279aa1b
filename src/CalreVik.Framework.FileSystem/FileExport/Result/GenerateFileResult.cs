/*
 * An immutable export result holding a status, the produced in-memory file and the collected
 * messages. A null message list is replaced by an empty one, so Messages is never null when
 * logged.
 */
using CalreVik.Framework.ExecutionMessages;
using CalreVik.Framework.FileSystem.Types;
using NLog;

namespace CalreVik.Framework.FileSystem.FileExport.Result
{
    public class GenerateFileResult : IGenerateFileResult
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        public GenerateFileResult(ExportStatusEnum status, IMemoryFile file, IMessageList messages)
        {
            Status = status;
            File = file;
            Messages = messages ?? new MessageList();
        }

        public ExportStatusEnum Status { get; }
        public IMemoryFile File { get; }
        public IMessageList Messages { get; }

        public void WriteMessagesToLog()
        {
            MessageListStringAdapter stringAdapter = new MessageListStringAdapter(Messages);
            Logger.Info($"Messages emitted during export file operation : {stringAdapter.Adapt()}");
        }

        /// <summary>
        /// Errors take precedence over warnings: a list with both gives Failed, one with only
        /// warnings gives Warning, and anything else gives Success.
        /// </summary>
        public static ExportStatusEnum GetStatusFromMessage(IMessageList messages)
        {
            if (messages.ContainsErrors())
                return ExportStatusEnum.Failed;
            if (messages.ContainsWarnings())
                return ExportStatusEnum.Warning;
            return ExportStatusEnum.Success;
        }
    }
}
