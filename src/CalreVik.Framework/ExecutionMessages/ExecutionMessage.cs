using System.Diagnostics;

namespace CalreVik.Framework.ExecutionMessages
{
    /// <summary>
    /// A textual message at a given level, stamped with the time it was created
    /// </summary>
    [DebuggerDisplay("{MessageTime} : {MessageLevel} {Message}")]
    public class ExecutionMessage : IMessage
    {
        public ExecutionMessage(MessageLevelEnum level, string message)
        {
            MessageLevel = level;
            Message = message;
            MessageTime = DateTime.Now;
        }

        public string Message { get; }
        public MessageLevelEnum MessageLevel { get; }
        public DateTime MessageTime { get; }
        public bool IsWarningOrError => MessageLevel >= MessageLevelEnum.Warning;

        public override string ToString()
        {
            return $"{MessageTime:G} : {MessageLevel} {Message}";
        }
    }
}
