namespace CalreVik.Framework.Export
{
    /// <summary>
    /// Format of an exported file
    /// </summary>
    public enum ExportTypeEnum
    {
        Excel,
        Csv,
        Ods,
        Yaml
    }

    /// <summary>
    /// State of an export file, stored by name
    /// </summary>
    public enum ExportStateEnum
    {
        Asked,
        Creating,
        InProgress,
        Success,
        Completed,
        CompletedWithErrors,
        Warning,
        Error,
        Timeout,
        NoData,
        Empty,
        Exported,
        Done,
        DoneAlreadyExisting,
        Finish,
        Used
    }

    /// <summary>
    /// Outcome of an export operation
    /// </summary>
    public enum ExportResultEnum
    {
        Success,
        Warning,
        Warned,
        Error,
        ErrorOccured,
        NoData,
        Timeout
    }
}
