using System;

namespace CalreVik.Framework.ExecutionMessages
{
    /// <summary>
    /// Represent a textual message at a given level
    /// </summary>
    public interface IMessage
    {
        /// <summary>
        /// A message with its level and time; IsWarningOrError lets callers filter without
        /// comparing levels.
        /// </summary>
        string Message { get; }
        MessageLevelEnum MessageLevel { get; }
        DateTime MessageTime { get; }
        bool IsWarningOrError { get; }
    }
}
