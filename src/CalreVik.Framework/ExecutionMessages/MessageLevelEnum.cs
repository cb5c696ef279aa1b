namespace CalreVik.Framework.ExecutionMessages
{
    /// <summary>
    /// Message levels
    /// </summary>
    public enum MessageLevelEnum
    {
        /// <summary>
        /// Declared from least to most severe, so the numeric order follows severity.
        /// </summary>
        Notice,
        Info,
        Warning,
        Error,

        // Other names the callers use for the same levels
        Debug = Notice,
        DEBUG = Notice,
        Information = Info,
        INFORMATION = Info,
        Success = Info,
        Ok = Info,
        Warn = Warning,
        WARNING = Warning,
        WarningError = Warning,
        ERROR = Error,
        Failure = Error,
        Critical = Error,
        Fatal = Error
    }
}
