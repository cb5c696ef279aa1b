namespace CalreVik.BLL.Services.Logs.Application
{
    /// <summary>
    /// Log sub-folders, by name; the name is the folder of the file target (see LoggerKeys.ExportLoggerFolder).
    /// </summary>
    public enum LogsFileType
    {
        Exports
    }
}
