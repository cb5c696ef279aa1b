/*
 * Locates application log files by asking the logging configuration for its file-target folders,
 * then listing the files they contain. The optional folder filter either keeps only the named
 * folder or keeps every other one. Each selected folder is created first, so a folder not yet
 * written to still lists. The inherited read, archive and delete operations validate requested
 * paths against this list.
 */
using CalreVik.Framework.FileSystem;
using CalreVik.Framework.FileSystem.FileArchive;
using CalreVik.Framework.FileSystem.Types;
using CalreVik.Framework.Logging;
using System.Collections.Generic;
using System.Linq;
using CalreVik.BLL.Services.Logs.Common;

namespace CalreVik.BLL.Services.Logs.Application
{
    public class ApplicationLogsService : LogsService, IApplicationLogsService
    {
        // Ctor
        private readonly ILoggingConfigurationManager _loggingConfigurationManager;
        private readonly IDirectoryManager _directoryManager;

        public ApplicationLogsService(ILoggingConfigurationManager loggingConfigurationManager
            , IDirectoryManager directoryManager, IFileManager fileManager, IArchiveManager archiveManager) : base(fileManager, archiveManager)
        {
            _loggingConfigurationManager = loggingConfigurationManager;
            _directoryManager = directoryManager;
        }

        /// <summary>
        /// Get the list of all logs files on disk
        /// </summary>
        public override IEnumerable<IDiskFile> GetLogsList(string subDirectoryName = null, bool subDirectoryToExclude = false)
        {
            // With subDirectoryName X and exclude false, only folders named X are kept. With
            // exclude true, every folder except X is kept. A null name keeps all folders, whatever
            // the flag.
            var directories = _loggingConfigurationManager.GetFileTargetsFolders().Where(f =>
            {
                if (subDirectoryName == null) return true;
                //If we prand to exclude, be sure to NOT exclude if subDirectoryName is not
                //the one to exclude
                return (!subDirectoryToExclude && f.Name == subDirectoryName) ||
                       (subDirectoryToExclude && f.Name != subDirectoryName);
            });
            foreach (var d in directories)
            {
                //In the case of an empty folder, we might not find it
                _directoryManager.Create(d.FullName);
            }
            return _directoryManager.GetAllFilesInDirectories(directories);
        }
    }
}
