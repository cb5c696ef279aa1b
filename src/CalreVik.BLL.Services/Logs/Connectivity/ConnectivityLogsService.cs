/*
 * Lists connectivity execution log files kept on disk under a root folder taken from the schedule
 * settings, with one subfolder per execution. GetLogsList resolves that root on each call, keeps
 * its subfolders (all of them, or only the one with a given name) and asks the directory manager
 * for the files inside them. GetLogsListForExecution picks the folder named after an execution
 * GUID.
 */
using System;
using System.Collections.Generic;
using CalreVik.BLL.Services.Scheduling;
using CalreVik.BLL.Services.Scheduling.Execution.Utils;
using CalreVik.Framework.FileSystem;
using CalreVik.Framework.FileSystem.FileArchive;
using CalreVik.Framework.FileSystem.Types;
using CalreVik.BLL.Services.Logs.Common;

namespace CalreVik.BLL.Services.Logs.Connectivity
{
    public class ConnectivityLogsService : LogsService, IConnectivityLogsService
    {
        private readonly IDirectoryManager _directoryManager;
        private readonly IScheduleSettings _scheduleSettings;

        /// <summary>
        /// Get the logs path (script check stops if empty)
        /// </summary>
        private string ExecutionLogsPath => _scheduleSettings.ConnectivityExecutionLogsPath ?? throw new ArgumentNullException("ConnectivityExecutionLogsPath", "connectivity logs path is null, It must be set in schedule setting singleton object on application startup");

        public ConnectivityLogsService(IDirectoryManager directoryManager, IFileManager fileManager, IArchiveManager archiveManager, IScheduleSettings scheduleSettings) : base(fileManager, archiveManager)
        {
            _directoryManager = directoryManager;
            _scheduleSettings = scheduleSettings;
        }

        public override IEnumerable<IDiskFile> GetLogsList(string subDirectoryName = null, bool subDirectoryToExclude = false)
        {
            // Reading ExecutionLogsPath throws ArgumentNullException when the setting is null, so
            // a missing path surfaces on the first listing, not at construction.
            var parentDirectory = _directoryManager.GetDirectory(ExecutionLogsPath);

            // A null name keeps every subfolder; otherwise the folder name must match exactly,
            // case included.
            var subDirectories =
                _directoryManager.GetDirectoriesFromDirectory(parentDirectory,
                    f => subDirectoryName == null || f.Name == subDirectoryName);


            var files = _directoryManager.GetAllFilesInDirectories(subDirectories);
            return files;
        }

        public IEnumerable<IDiskFile> GetLogsListForExecution(Guid executionGuid)
        {
            // The GUID's default string form (lowercase hex digits in 8-4-4-4-12 groups joined by
            // hyphens) must equal the subfolder name.
            return GetLogsList(executionGuid.ToString());
        }
    }
}
