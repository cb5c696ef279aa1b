using NLog;

namespace CalreVik.Framework.FileSystem.Logger.Export
{
    /// <summary>
    /// We create a new logger each time we have to deal with a file.
    /// </summary>
    public static class ExportProcessingLogger
    {
        /// <summary>
        /// Every call returns a logger carrying the export file name as the ExportFilename
        /// property, so layouts can route or tag entries per file.
        /// </summary>
        public static ILogger Get(string exportFileName)
        {
            return LogManager.GetLogger("ExportProcessing")
                .WithProperty("ExportFilename", exportFileName);
        }
    }
}
