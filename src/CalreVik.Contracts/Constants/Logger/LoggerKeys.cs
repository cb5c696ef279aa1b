/*
 * A logger rule name and a folder name, both used for export logging.
 */
namespace CalreVik.Contracts.Constants.Logger
{
    public static class LoggerKeys
    {
        public const string ExportLoggerRule = "ExportProcessing";
        public const string ExportLoggerFolder = "Exports";
    }
}
