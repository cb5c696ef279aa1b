using CalreVik.Framework.Export;

namespace CalreVik.Front.BLL.Export
{
    /// <summary>
    ///     Interface for export file path service
    /// </summary>
    public interface IExportFilePathService
    {
        /// <summary>
        ///     Get the file path
        /// </summary>
        /// <param name="exportContextKey">Export context key</param>
        /// <param name="userId">User id</param>
        /// <param name="languageIsoName">Language iso code</param>
        /// <param name="exportType">Export type</param>
        /// <returns>File path</returns>
        string GetFilePath(string exportContextKey, long userId, string languageIsoName, ExportTypeEnum exportType);

        /// <summary>
        ///     From a file name, get the file path
        /// </summary>
        /// <param name="filename">File name</param>
        /// <param name="userId">User id</param>
        /// <returns>File path</returns>
        string GetFilePathFromFilename(string filename, long userId);
    }
}
