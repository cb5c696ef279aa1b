/*
 * Builds per-user file paths for exported data under the web root's export folder and checks
 * whether a path lies inside that folder. GetFilePath composes a time-stamped file name and joins
 * it to the user's subfolder. GetFilePathFromFilename joins a caller-supplied name to the same
 * subfolder. Both create the subfolder on the way, so calling either has a disk side effect.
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
        
        public string GetFilePath(string exportContextKey, long userId, string languageIsoName, ExportTypeEnum exportType)
        {
            string physicalFileName = GetPhysicalFileName(exportContextKey, userId, languageIsoName, exportType);
            return GetFullPathFile(physicalFileName, userId);
        }
        
        public string GetFilePathFromFilename(string filename,long userId)
        {
            return GetFullPathFile(filename, userId);
        }

        public bool IsValidPath(string path)
        {
            string exportFilesPathBase = GetExportFilesPathBase();
            // Both sides are normalized with GetFullPath, so relative segments such as '..' are
            // resolved before the case-insensitive prefix comparison.
            return Path.GetFullPath(path).StartsWith(Path.GetFullPath(exportFilesPathBase), StringComparison.InvariantCultureIgnoreCase);
        }

        private string GetFullPathFile(string filename, long userId)
        {
            return Path.Combine(GetPhysicalPathForExportFiles(userId).FullName, filename);
        }

        private string GetPhysicalFileName(string exportContextKey, long userId, string languageIsoName, ExportTypeEnum exportType)
        {
            // The time is in UTC, and hh is the 12-hour clock, so 14:05:09 becomes 020509.
            string datetime = DateTime.UtcNow.ToString("yyyyMMdd_hhmmss");
            string extension = "xlsx";
            
            if (exportType == ExportTypeEnum.Csv)
            {
                extension = "csv";
            }

            // For key Users, user 42, language en and a CSV export at 14:05:09 UTC this gives
            // Users_42_en_<yyyyMMdd>_020509.csv; any other export type gets .xlsx.
            string filename = $"{exportContextKey}_{userId}_{languageIsoName}_{datetime}.{extension}";
            
            return filename;
        }
        
        private IDiskDirectory GetPhysicalPathForExportFiles(long userId)
        {
            var pathToFile = Path.Combine(GetExportFilesPathBase(), userId.ToString());
            // For user 42 the folder is the export base joined with 42; Create is called before
            // GetDirectory, so the directory returned exists.
            _directoryManager.Create(pathToFile);
            return _directoryManager.GetDirectory(pathToFile, false);
        }
        
        private string GetExportFilesPathBase()
        {
            return Path.Combine(_hostingHelper.GetWebRootPath(), UIPathsConsts.ExportedFilesPath);
        }
    }
}
