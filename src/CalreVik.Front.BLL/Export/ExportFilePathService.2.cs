/*
 * Builds the on-disk path of a user's export file from the website's web root, the exported-files
 * folder and the user's id. Each file name joins the context key, the user id, the language and a
 * UTC timestamp, and it ends in csv or xlsx. Both public methods build the path through
 * GetFullPathFile. That method makes sure the user's folder exists before it returns the combined
 * path.
 */
using System;
using System.IO;
using CalreVik.Contracts.Constants.UI;
using CalreVik.Framework.Export;
using CalreVik.Framework.FileSystem;
using CalreVik.Framework.FileSystem.Types;
using CalreVik.Front.BLL.MVC;

namespace CalreVik.Front.BLL.Export
{
    public class ExportFilePathService : IExportFilePathService
    {
        private readonly IWebsiteHostingHelper _hostingHelper;
        private readonly IDirectoryManager _directoryManager;


        public ExportFilePathService(IWebsiteHostingHelper websiteHostingHelper, IDirectoryManager directoryManager)
        {
            _hostingHelper = websiteHostingHelper;
            _directoryManager = directoryManager;
        }
        
        /// <summary>
        /// <see cref="IExportFilePathService.GetFilePath"/>
        /// </summary>
        public string GetFilePath(string exportContextKey, long userId, string languageIsoName,
            ExportTypeEnum exportType)
        {
            
            // The timestamp in the name makes two calls at different times produce different names
            // for the same user, context and language.
            var fileName = GetPhysicalFileName (exportContextKey, userId,languageIsoName, exportType);
            // GetFullPathFile places the generated name under the folder of the given user.
            return GetFullPathFile(fileName, userId);
        }
        
        /// <summary>
        /// <see cref="IExportFilePathService.GetFilePathFromFilename"/>
        /// </summary>
        public string GetFilePathFromFilename(string filename , long userId)
        {
            // The filename is used as given, with no timestamp or extension added, so a caller can
            // find an existing export again.
            return GetFullPathFile(filename , userId);
        }

        private string GetFullPathFile(string filename, long userId)
        {
            // FullName of the directory returned by GetPhysicalPathForExportFiles becomes the
            // folder part of the path.
            return Path.Combine(GetPhysicalPathForExportFiles(userId).FullName, filename);
        }

        /// <summary>
        /// Normalize of the name of an export
        /// </summary>
        /// <param name="exportContextKey"></param>
        /// <param name="userId"></param>
        /// <param name="languageIsoName"></param>
        /// <param name="exportType"></param>
        /// <returns></returns>
        private string GetPhysicalFileName(string exportContextKey, long userId, string languageIsoName, ExportTypeEnum exportType)
        {
            var now = DateTime.UtcNow.ToString("yyyyMMdd_hhmmss");

            //Build the extension of the file based on the export type 
            var extension = "xlsx";
            // Only Csv changes the extension, so every other export type gets xlsx.
            if(exportType == ExportTypeEnum.Csv){extension = "csv";}
            
            // For example, key Report, user 42, language fr and Csv give
            // Report_42_fr_<timestamp>.csv.
            return  $"{exportContextKey}_{userId}_{languageIsoName}_{now}.{extension}";
        }

        /// <summary>
        /// Get the physical path to the folder where the export files of a user are saved.
        /// </summary>
        /// <returns></returns>
        private IDiskDirectory GetPhysicalPathForExportFiles(long userId)
        {
            var filePath = Path.Combine(_hostingHelper.GetWebRootPath(), UIPathsConsts.ExportedFilesPath, userId.ToString());
            // The folder is created on every call, before it is looked up, so a user's first
            // export already has its folder.
            _directoryManager.Create(filePath);
            return _directoryManager.GetDirectory(filePath);
        }
    }
}
