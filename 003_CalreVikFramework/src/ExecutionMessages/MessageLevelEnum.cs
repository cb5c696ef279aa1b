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
        Error
    }
}
