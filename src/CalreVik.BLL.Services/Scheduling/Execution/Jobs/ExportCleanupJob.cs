/*
 * Deletes export files older than the configured number of expiration days. Execute selects the
 * expired ExportFile records, and CleanupExport removes each one's file under the web root, its
 * matching log file and then the record. A failure on one export is logged and only raises a
 * shared error flag, so the loop continues and the run is historized through
 * JobBase.HistorizeResult as InError instead of Ok. Any exception outside that loop is historized
 * as InError and returned as a faulted task.
 */
using CalreVik.BLL.Core.Entities.Export;
using CalreVik.BLL.Core.Services.Abstractions.Export;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.BLL.Core.Services.Scheduler;
using CalreVik.BLL.Services.Logs.Application;
using CalreVik.BLL.Services.Scheduling.Execution.Extensions;
using CalreVik.BLL.Services.Scheduling.Management.ScheduleExecutionHistories;
using CalreVik.Contracts.Constants.UI;
using CalreVik.Framework.Export;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.FileSystem.Types;
using Microsoft.AspNetCore.Hosting;
using NLog;
using Quartz;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace CalreVik.BLL.Services.Scheduling.Execution.Jobs
{
    public sealed class ExportCleanupJob : JobBase, IJob
    {
        /// <summary>
        /// Gets the logger instance.
        /// </summary>
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        private readonly IExportFileService _exportFileService;
        private readonly IWebHostEnvironment _hostingEnvironment;
        private readonly IApplicationSettingHelperService _applicationSettingHelperService;
        private readonly IApplicationLogsService _applicationLogsService;


        public ExportCleanupJob(
            IScheduleExecutionStatusService scheduleExecutionStatusService,
            IScheduleService scheduleService,
            IScheduleExecutionHistoriesManagementService scheduleExecutionHistoriesManagementService,
            IApplicationSettingHelperService applicationSettingHelperService,
            IExportFileService exportFileService,
            IWebHostEnvironment webHostEnvironment,
            IApplicationLogsService logsService) : base(scheduleExecutionStatusService, scheduleService, scheduleExecutionHistoriesManagementService)
        {
            _applicationSettingHelperService = applicationSettingHelperService;
            _exportFileService = exportFileService;
            _hostingEnvironment = webHostEnvironment;
            _applicationLogsService = logsService;
        }

        public Task Execute(IJobExecutionContext context)
        {
            long? scheduleId = null;
            var executionStartTimeUtc = System.DateTime.UtcNow;
            try
            {
                // The schedule id comes from the job data and is used only to attach the history
                // entry to the schedule that fired this run.
                scheduleId = context.GetValue<long>(JobExecutionContextExtensions.ScheduleId);

                int expirationDaysNumber = _applicationSettingHelperService.GetDefaultExportExpirationDays();

                // A record is expired once CreationTime plus the expiration days lies before now:
                // with 30 days, an export created 31 days ago passes. A null CreationTime makes
                // the comparison false, so such records are not selected. The query is deferred,
                // so Any and the loop below each run it.
                var exportFilesForDelete = _exportFileService.GetAll().Where(e => e.CreationTime?.AddDays(expirationDaysNumber) < System.DateTime.UtcNow);

                // When nothing has expired, the method returns early and writes no history entry
                // for this run.
                if (!exportFilesForDelete.Any())
                {
                    Logger.Info("No change detected for this export cleanup");
                    return Task.CompletedTask;
                }

                bool error = false;

                // Export log files are listed once, and every CleanupExport call searches this
                // list instead of the disk.
                var logs = _applicationLogsService.GetLogsList(LogsFileType.Exports.ToString()).ToList();

                foreach (var exportFile in exportFilesForDelete)
                {
                    // error is passed by reference, so one failed export marks the whole run as
                    // InError while the remaining exports are still processed.
                    CleanupExport(exportFile, logs, ref error);
                }

                var executionStatus = !error ? ExecutionStatus.Ok : ExecutionStatus.InError;
                HistorizeResult(scheduleId.Value, executionStartTimeUtc, executionStatus.ToString());
            }

            catch (System.Exception exception)
            {
                HistorizeResult(scheduleId.Value, executionStartTimeUtc, ExecutionStatus.InError.ToString());
                Logger.Error(exception, "an error occured while executing cleanup export job");
                return System.Threading.Tasks.Task.FromException(exception);
            }

            return System.Threading.Tasks.Task.CompletedTask;
        }

        /// <summary>
        /// Only exports in state Done or DoneAlreadyExisting have a file removed, but the log file
        /// and the record are deleted in every state. The record is deleted last, so if the
        /// creation user is missing or the file delete throws, the record stays and is selected
        /// again on a later run.
        /// </summary>
        private void CleanupExport(ExportFile exportFile, List<IDiskFile> logs, ref bool error)
        {
            try
            {
                if (exportFile.ExportState == ExportStateEnum.Done || exportFile.ExportState == ExportStateEnum.DoneAlreadyExisting)
                {
                    var pathFile = GetPhysicalPathForExportFiles(exportFile.CreationUserId.GetValueOrThrow("Unable to resolve creation user"), exportFile.Filename);

                    if (File.Exists(pathFile))
                    {
                        File.Delete(pathFile);
                    }
                }

                // Failures here are swallowed inside TryToDeleteLogFileForExport and do not set
                // the error flag.
                TryToDeleteLogFileForExport(exportFile, logs);

                _exportFileService.DeletePhysical(exportFile);
            }
            catch (System.Exception exception)
            {
                Logger.Error($"Unable to delete export file with id : {exportFile.Id} - Message :  {exception.Message}");
                error = true;
            }
        }

        /// <summary>
        /// Joins the web root, the exported-files folder, the user id and the file name: user 15
        /// with a.csv gives webroot/exports-folder/15/a.csv.
        /// </summary>
        private string GetPhysicalPathForExportFiles(long userId, string filename)
        {
            var path = Path.Combine(_hostingEnvironment.WebRootPath, UIPathsConsts.ExportedFilesPath, userId.ToString(), filename);

            return path;
        }

        private void TryToDeleteLogFileForExport(ExportFile exportFile, List<IDiskFile> logs)
        {
            try
            {
                // Log and export are paired by file name without directory or extension, so
                // report.xlsx matches report.log; only the first match is deleted.
                var logFileForExportFile = logs.FirstOrDefault(l => System.IO.Path.GetFileNameWithoutExtension(l.FullName) == Path.GetFileNameWithoutExtension(exportFile.Filename));
                logFileForExportFile?.Delete();
            }
            catch (System.Exception exception)
            {
                Logger.Error($"Unable to delete log file for export file with id : {exportFile.Id} - Message :  {exception.Message}");
            }
        }
    }
}
