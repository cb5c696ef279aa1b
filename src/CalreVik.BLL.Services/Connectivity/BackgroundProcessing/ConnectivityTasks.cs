/*
 * Follows one remote connectivity execution from start to finish for a schedule. It records each
 * stage as a status on the execution history and adds translated result entries against the
 * history id that the latest save returned. GetConnectivityStatusWhileOnGoingProcessing polls the
 * API until the execution leaves Ongoing and reports whether it ended Ok.
 * DownloadAndProcessConnectivityJsonResult then downloads the result, fetches the technical logs,
 * asks the API to delete the result, deserializes it and hands it to a mapping engine chosen by
 * technology category. Every API call finds its agent through GetAgentId, and log retrieval is
 * shared by both public methods.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Autofac;
using CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes;
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Core.Services.Scheduler;
using CalreVik.BLL.Services.Connectivity.ApiClient;
using CalreVik.BLL.Services.Connectivity.EngineMapping.Common;
using CalreVik.BLL.Services.Scheduling.Execution.Utils;
using CalreVik.BLL.Services.Scheduling.Management.ScheduleExecutionDetailHistories;
using CalreVik.BLL.Services.Scheduling.Management.ScheduleExecutionHistories;
using CalreVik.BLL.Services.Scheduling.Management.ScheduleExecutionResultsManagementService;
using CalreVik.Connectivity.Api.Dto;
using CalreVik.Connectivity.Models.Cartography.Result;
using CalreVik.Contracts.Constants.Scheduler;
using CalreVik.Framework.DependencyInjection;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.FileSystem;
using CalreVik.Framework.FileSystem.FileArchive;
using NLog;

namespace CalreVik.BLL.Services.Connectivity.BackgroundProcessing
{
    public class ConnectivityTasks
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
        private readonly IConnectivityApiClient _connectivityApiClient;
        private readonly IScheduleExecutionHistoriesManagementService _scheduleExecutionHistoriesManagementService;
        private readonly IFileManager _fileManager;
        private readonly IArchiveManager _zipManager;
        private readonly IScheduleSettings _scheduleSettings;
        private readonly IScheduleConnectorService _scheduleConnectorService;
        private readonly IScheduleSettingService _scheduleSettingsService;
        private readonly IScheduleExecutionDetailHistoriesManagementService _executionDetailHistoriesManagementService;
        private readonly IScheduleExecutionService _scheduleExecutionService;
        private readonly IScheduleExecutionResultsManagementService _scheduleExecutionResultsManagementService;
        private readonly IUITranslationProvider _translationProvider;

        /// <summary>
        /// Read from the settings on every access. A null or empty value turns technical log
        /// retrieval off: RetrieveTechnicalLogsAndSaveToDisk then returns false without calling the
        /// API or writing a result entry.
        /// </summary>
        private string ConnectivityExecutionLogsPath => _scheduleSettings.ConnectivityExecutionLogsPath;

        public ConnectivityTasks(IConnectivityApiClient connectivityApiClient,
            IScheduleExecutionHistoriesManagementService scheduleExecutionHistoriesManagementService,
            IFileManager fileManager,
            IScheduleSettings scheduleSettings,
            IScheduleSettingService scheduleSettingsService,
            IArchiveManager zipManager,
            IScheduleExecutionDetailHistoriesManagementService executionDetailHistoriesManagementService, IScheduleExecutionService scheduleExecutionService, IUITranslationProvider translationProvider, IScheduleExecutionResultsManagementService scheduleExecutionResultsManagementService, IScheduleConnectorService scheduleConnectorService)
        {
            // Only stores the injected services. The mapping engine is not injected here; it is
            // resolved from the global container for each run.
            _connectivityApiClient = connectivityApiClient;
            _scheduleExecutionHistoriesManagementService = scheduleExecutionHistoriesManagementService;
            _fileManager = fileManager;
            _scheduleSettings = scheduleSettings;
            _zipManager = zipManager;
            _executionDetailHistoriesManagementService = executionDetailHistoriesManagementService;
            _scheduleExecutionService = scheduleExecutionService;
            _translationProvider = translationProvider;
            _scheduleSettingsService = scheduleSettingsService;
            _scheduleExecutionResultsManagementService = scheduleExecutionResultsManagementService;
            _scheduleConnectorService = scheduleConnectorService;
        }

        /// <summary>
        /// Call ApiConnectivity to get the execution status every <paramref name="secondsDelay"/> seconds.
        /// Stop when the status is no longer <see cref="ProcessingStatus.Ongoing"/>.
        /// Also retrieve the technical logs file when the execution ends in error or is aborted.
        /// </summary>
        /// <param name="schedule">schedule targeted</param>
        /// <param name="connectivityFollowUpGuid">connectivity execution guid</param>
        /// <param name="userId">Current UserId</param>
        /// <param name="secondsDelay">delay between each api call</param>
        /// <param name="cancellationToken">Cancellation Token</param>
        /// <returns>True if Succeeding, False if Error or Aborted</returns>
        public async Task<bool> GetConnectivityStatusWhileOnGoingProcessing(Schedule schedule,
            Guid connectivityFollowUpGuid,
            long? userId,
            int secondsDelay,
            CancellationToken cancellationToken)
        {
            // Declared outside the try. Each status save in the loop reassigns it, so the log
            // retrieval that follows gets the id of the history row just written.
            long? scheduleExecutionHistoryId = default;
            try
            {
                cancellationToken.ThrowIfCancellationRequested();
                // The BeingProcessed status and its start time are saved once, before the first
                // poll.
                scheduleExecutionHistoryId = _scheduleExecutionHistoriesManagementService.Save(schedule.Id, userId
                    , "BeingProcessed", connectivityFollowUpGuid, DateTime.UtcNow);

                while (true)
                {
                    cancellationToken.ThrowIfCancellationRequested();
                    // The wait comes before each status call, so the first poll happens one full
                    // delay after the start. For example, secondsDelay 5 gives 5000 ms. A value of
                    // 0 polls with no wait. A negative value makes Task.Delay throw unless it
                    // equals -1 ms, and the general catch below then records InError.
                    var delayTimeSpan = TimeSpan.FromSeconds(secondsDelay);

                    // If the token is cancelled during the wait, the delay throws. The general
                    // catch then sees the cancelled token and returns false without saving a
                    // status.
                    await Task.Delay((int)delayTimeSpan.TotalMilliseconds, cancellationToken);
                    var processingResult =
                    await _connectivityApiClient.GetConnectivityStatus(GetAgentId(schedule), connectivityFollowUpGuid);
                    // Error and InError are treated alike. The InError status is saved with an end
                    // time before the logs are fetched, and any failure while fetching them is
                    // only logged, so the loop still reaches the return below.
                    if (processingResult.ProcessingStatus is ProcessingStatus.Error or ProcessingStatus.InError)
                    {
                        scheduleExecutionHistoryId = _scheduleExecutionHistoriesManagementService.Save(schedule.Id, userId
                            , "InError", connectivityFollowUpGuid, endTime: DateTime.UtcNow);
                        try
                        {
                            await RetrieveTechnicalLogsAndSaveToDisk(schedule, connectivityFollowUpGuid, scheduleExecutionHistoryId.GetValueOrThrow());
                        }
                        catch (Exception e)
                        {
                            Logger.Error(e);
                        }
                    }
                    else if (processingResult.ProcessingStatus == ProcessingStatus.Aborted)
                    {
                        // For Aborted, the log retrieval runs without its own try.
                        // RetrieveTechnicalLogsAndSaveToDisk catches its own failures and records
                        // them as Info entries.
                        scheduleExecutionHistoryId = _scheduleExecutionHistoriesManagementService.Save(schedule.Id, userId
                            , "Aborted", connectivityFollowUpGuid, endTime: DateTime.UtcNow);
                        await RetrieveTechnicalLogsAndSaveToDisk(schedule, connectivityFollowUpGuid, scheduleExecutionHistoryId.GetValueOrThrow());
                    }

                    // Any status other than Ongoing ends the loop, and only Ok returns true. A
                    // final status other than Ok, Error, InError or Aborted returns false without
                    // a status save here.
                    if (processingResult.ProcessingStatus != ProcessingStatus.Ongoing)
                        return processingResult.ProcessingStatus == ProcessingStatus.Ok;
                }
            }
            catch (AggregateException e)
            {
                // Each inner exception is logged on its own. InError is then saved whether or not
                // cancellation was requested.
                LogAggregateException(e, "error occured while checking connectivity execution status");
                _scheduleExecutionHistoriesManagementService.Save(schedule.Id, userId
                    , "InError", connectivityFollowUpGuid, endTime: DateTime.UtcNow);
                return false;
            }
            catch (Exception e)
            {
                // After cancellation nothing is written, so the history keeps its last saved
                // status, such as BeingProcessed.
                if (!cancellationToken.IsCancellationRequested)
                {
                    Logger.Error(e, "error occured while checking connectivity execution status");
                    _scheduleExecutionHistoriesManagementService.Save(schedule.Id, userId
                        , "InError", connectivityFollowUpGuid, endTime: DateTime.UtcNow);
                }

                return false;
            }
        }

        /// <summary>
        /// Download json file result from api connectivity. Then deserialized and decompress the results. Create global and detailed immutable connectivity messages.
        /// </summary>
        /// <param name="schedule">schedule target</param>
        /// <param name="connectivityFollowUpGuid">guid of the connectivity execution</param>
        /// <param name="userId">current user id</param>
        /// <param name="cancellationToken">cancellation token</param>
        public async Task DownloadAndProcessConnectivityJsonResult(Schedule schedule, Guid connectivityFollowUpGuid, long? userId, CancellationToken cancellationToken)
        {
            long? scheduleExecutionHistoryId = default;
            // Starts as InError so that any path which never reaches a decision, including a
            // skipped mapping, ends with InError saved.
            var connectivityStatus = "InError";
            try
            {
                Logger.Debug($"Download and process connectivity Json result for Guid {connectivityFollowUpGuid}");
                // The id returned here is the one the download result entries and the log
                // retrieval are attached to.
                scheduleExecutionHistoryId = _scheduleExecutionHistoriesManagementService.Save(schedule.Id, userId
                        , "DownloadingResult", connectivityFollowUpGuid, endTime: DateTime.UtcNow);
                var downloadResultResult = await _connectivityApiClient.DownloadResult(GetAgentId(schedule), connectivityFollowUpGuid);
                var resultContent = "";
                // A failed download stores the API problem details as a detail history entry and
                // adds a translated InError entry. The method then returns normally, so nothing is
                // thrown to the caller.
                if (downloadResultResult.IsSuccess == false)
                {
                    Logger.Error($"Error while trying to download json result for {connectivityFollowUpGuid} : {downloadResultResult.ProblemDetails.Title}");
                    scheduleExecutionHistoryId = _scheduleExecutionHistoriesManagementService.Save(schedule.Id, userId
                        , "InError", connectivityFollowUpGuid, endTime: DateTime.UtcNow);
                    var error = ConnectivityApiError.Build(downloadResultResult.ProblemDetails);
                    _executionDetailHistoriesManagementService.Save(scheduleExecutionHistoryId, error);

                    resultContent = _translationProvider.GetLabel("Connectivity.Errors", "recoveringJsonResultError");
                    _scheduleExecutionResultsManagementService.CreateScheduleExecutionResult(
                        scheduleExecutionHistoryId.GetValueOrThrow()
                        , ScheduleExecutionResultStatusEnum.InError, "ProcessingConnectivityError"
                        , resultContent);
                    return;
                }

                resultContent = _translationProvider.GetLabel("Connectivity.Infos", "downloadingResult");
                _scheduleExecutionResultsManagementService.CreateScheduleExecutionResult(
                    scheduleExecutionHistoryId.GetValueOrThrow()
                    , ScheduleExecutionResultStatusEnum.Ok, "ProcessingConnectivityOk"
                    , resultContent);

                // Logs are also fetched on the success path. Failures there are absorbed inside
                // the call and do not stop processing.
                await RetrieveTechnicalLogsAndSaveToDisk(schedule, connectivityFollowUpGuid, scheduleExecutionHistoryId.GetValueOrThrow());

                try
                {
                    // A failure to delete the remote result only adds an InWarning entry.
                    // Deserialization and import still run on the payload already downloaded.
                    await _connectivityApiClient.CleanConnectivityResult(GetAgentId(schedule), connectivityFollowUpGuid);
                    resultContent = _translationProvider.GetLabel("Connectivity.Infos", "deleteResult");
                    _scheduleExecutionResultsManagementService.CreateScheduleExecutionResult(
                        scheduleExecutionHistoryId.GetValueOrThrow()
                        , ScheduleExecutionResultStatusEnum.Ok, "ProcessingConnectivityOk"
                        , resultContent);
                }
                catch (Exception e)
                {
                    Logger.Error(e, "An error occurred when deleting the API connectivity result.");
                    resultContent = _translationProvider.GetLabel("Connectivity.Errors", "deletingApiResultError");
                    _scheduleExecutionResultsManagementService.CreateScheduleExecutionResult(
                        scheduleExecutionHistoryId.GetValueOrThrow()
                        , ScheduleExecutionResultStatusEnum.InWarning, "ProcessingConnectivityError"
                        , resultContent);
                }

                // Measured with local time and logged in minutes. For example, a 90-second
                // deserialization is logged as 1.5.
                var dtDeserializingResultStart = DateTime.Now;
                Logger.Debug($"Begin deserialized cartography Element for execution id : {connectivityFollowUpGuid}");
                // The status changes to BeingDeserialized. The deserialized, global message and
                // import entries below are attached to the id from this save or the later
                // BeingImported save.
                scheduleExecutionHistoryId = _scheduleExecutionHistoriesManagementService.Save(schedule.Id, userId
                        , "BeingDeserialized", connectivityFollowUpGuid);
                var cartographyResult = _connectivityApiClient.DeserializedResult(downloadResultResult.ResponseObject);

                var timeDelayDeserializedResult = DateTime.Now - dtDeserializingResultStart;
                Logger.Debug($"End deserialized cartography Element for execution id : {connectivityFollowUpGuid} in {timeDelayDeserializedResult.TotalMinutes}");

                resultContent = _translationProvider.GetLabel("Connectivity.Infos", "deserializedResult");
                _scheduleExecutionResultsManagementService.CreateScheduleExecutionResult(scheduleExecutionHistoryId.GetValueOrThrow()
                    , ScheduleExecutionResultStatusEnum.Ok, "ProcessingConnectivityOk", resultContent);

                // Every global message from the cartography result is copied into a result entry
                // before the cancellation check. When the token is cancelled, the check throws and
                // the general catch turns the status into Aborted.
                CreateConnectivityGlobalMessages(cartographyResult, scheduleExecutionHistoryId);
                cancellationToken.ThrowIfCancellationRequested();

                scheduleExecutionHistoryId = _scheduleExecutionHistoriesManagementService.Save(schedule.Id, userId
                        , "BeingImported", connectivityFollowUpGuid);
                // If any global message has the key LoggingConnectivityError, the mapping is
                // skipped. connectivityStatus stays at its initial InError, and the final save
                // records that status.
                if (cartographyResult.GlobalConnectivityMessages.Any(e =>
                    e.ScheduleMessageKey == "LoggingConnectivityError") is false)
                {
                    //get the schedule execution. The execution need to be saved before getting on the db.
                    var executionHistory = _scheduleExecutionService.GetByConnectivityFollowUpProcessingId(connectivityFollowUpGuid,
                        schedule.Id.GetValueOrThrow($"Impossible to retrieve the schedule Id {schedule.Alias}"));
                    // Mapping runs synchronously and receives the cancellation token, so it may
                    // also stop early on cancellation.
                    var mappingServiceResult = ResolveAndStartMappingService(executionHistory, cartographyResult, cancellationToken, userId);
                    resultContent = _translationProvider.GetLabel("Connectivity.Infos", "importData");
                    // Checked in order: mapping errors, then mapping warnings, then global message
                    // statuses. The first match wins, so a run with both errors and warnings is
                    // recorded as InError.
                    if (mappingServiceResult.ErrorAssociation.Any() ||
                        mappingServiceResult.ErrorMetadataInstance.Any() ||
                        mappingServiceResult.ErrorMessages.Any())
                    {
                        _scheduleExecutionResultsManagementService.CreateScheduleExecutionResult(
                            scheduleExecutionHistoryId.GetValueOrThrow()
                            , ScheduleExecutionResultStatusEnum.InError, "ProcessingConnectivityInfos", resultContent);
                        connectivityStatus = "InError";
                    }
                    else if (mappingServiceResult.WarningScheduledAssociation.Any() ||
                             mappingServiceResult.WarningScheduledMetadata.Any())
                    {
                        _scheduleExecutionResultsManagementService.CreateScheduleExecutionResult(
                            scheduleExecutionHistoryId.GetValueOrThrow()
                            , ScheduleExecutionResultStatusEnum.InWarning, "ProcessingConnectivityInfos", resultContent);
                        connectivityStatus = "InWarning";
                    }
                    else if (cartographyResult.GlobalConnectivityMessages
                        .Any(m => m.StatusMessage != ScheduleExecutionResultStatusEnum.Info &&
                                  m.StatusMessage != ScheduleExecutionResultStatusEnum.Ok))
                    {
                        // No result entry is added here because the offending global messages were
                        // already recorded. For example, no mapping errors or warnings plus one
                        // InWarning global message still gives InError.
                        connectivityStatus = "InError";
                    }
                    else
                    {
                        _scheduleExecutionResultsManagementService.CreateScheduleExecutionResult(
                            scheduleExecutionHistoryId.GetValueOrThrow()
                            , ScheduleExecutionResultStatusEnum.Ok, "ProcessingConnectivityOk", resultContent);
                        connectivityStatus = "Ok";
                    }
                }

                // The final status and end time are saved only when the steps above complete
                // without an exception.
                scheduleExecutionHistoryId = _scheduleExecutionHistoriesManagementService.Save(schedule.Id, userId
                        , connectivityStatus, connectivityFollowUpGuid, endTime: DateTime.UtcNow);
            }
            catch (AggregateException e)
            {
                LogAggregateException(e, "An error occurred while downloading and processing connectivity json result");
                // If the outcome was already decided as Ok or InWarning when the exception hit, it
                // is downgraded to InWarning rather than InError. The history status itself
                // keeps that decided value.
                var resultStatus = connectivityStatus == "Ok" || connectivityStatus == "InWarning"
                    ? ScheduleExecutionResultStatusEnum.InWarning
                    : ScheduleExecutionResultStatusEnum.InError;
                _scheduleExecutionResultsManagementService.CreateScheduleExecutionResult(
                    scheduleExecutionHistoryId.GetValueOrThrow()
                    , resultStatus, "ProcessingConnectivityError"
                    , e.Message);
                _scheduleExecutionHistoriesManagementService.Save(schedule.Id, userId
                    , connectivityStatus, connectivityFollowUpGuid, endTime: DateTime.UtcNow);
            }
            catch (Exception e)
            {
                // The status that the catch saves comes from connectivityStatus, which is only set
                // in the import block above or replaced with Aborted here.
                Logger.Error(e, "An error occurred while downloading and processing connectivity json result");
                if (cancellationToken.IsCancellationRequested)
                {
                    // Cancellation takes priority over any decided status. Because Aborted is
                    // neither Ok nor InWarning, the entry added below is InError.
                    connectivityStatus = "Aborted";
                }

                var resultStatus = connectivityStatus == "Ok" || connectivityStatus == "InWarning"
                    ? ScheduleExecutionResultStatusEnum.InWarning
                    : ScheduleExecutionResultStatusEnum.InError;
                _scheduleExecutionResultsManagementService.CreateScheduleExecutionResult(
                    scheduleExecutionHistoryId.GetValueOrThrow()
                    , resultStatus, "ProcessingConnectivityError"
                    , e.Message);
                _scheduleExecutionHistoriesManagementService.Save(schedule.Id, userId
                    , connectivityStatus, connectivityFollowUpGuid, endTime: DateTime.UtcNow);
            }
        }

        /// <summary>
        /// Adds one result entry per global message, each with that message's own status, key and
        /// text. An empty collection adds nothing.
        /// </summary>
        private void CreateConnectivityGlobalMessages(ICartographyResult cartographyResult, long? scheduleExecutionHistoryId)
        {
            if (cartographyResult.GlobalConnectivityMessages.Any())
            {
                foreach (var m in cartographyResult.GlobalConnectivityMessages)
                {
                    _scheduleExecutionResultsManagementService.CreateScheduleExecutionResult(
                        scheduleExecutionHistoryId.GetValueOrThrow()
                        , m.StatusMessage, m.ScheduleMessageKey, m.ComplementMessage);
                }
            }
        }

        private long? GetAgentId(Schedule schedule)
        {
            // The agent of the schedule's connector is used when a connector is set; otherwise the
            // schedule's own agent id is used, which may be null. The connector is looked up again
            // on every call, including on each poll.
            return schedule.ScheduleConnectorId.HasValue
                    ? _scheduleConnectorService.GetById(schedule.ScheduleConnectorId.Value).AgentId
                    : schedule.ScheduleAgentId;
        }

        /// <summary>
        /// Returns true only when the logs were fetched, extracted, saved and deleted remotely.
        /// None of its failures propagate: they are recorded as Info entries and give false, so log
        /// problems never change the execution outcome.
        /// </summary>
        private async Task<bool> RetrieveTechnicalLogsAndSaveToDisk(Schedule schedule, Guid connectivityFollowUpGuid, long scheduleExecutionHistoryId)
        {
            try
            {
                var resultContent = "";
                if (!string.IsNullOrEmpty(ConnectivityExecutionLogsPath))
                {
                    Logger.Debug($"Saving technical logs in {ConnectivityExecutionLogsPath}");
                    var logResult = await _connectivityApiClient.GetTechnicalLogs(GetAgentId(schedule), connectivityFollowUpGuid);
                    // A failed fetch stores the problem details as a detail history entry, logs a
                    // warning and adds an Info entry instead of an error.
                    if (!logResult.IsSuccess)
                    {
                        Logger.Error(
                            $"Error while trying to retrieve technical logs for {connectivityFollowUpGuid} : {logResult.ProblemDetails.Title}");
                        var error = ConnectivityApiError.Build(logResult.ProblemDetails);
                        _executionDetailHistoriesManagementService.Save(scheduleExecutionHistoryId, error);
                        resultContent = _translationProvider.GetLabel("Connectivity.Errors", "recoveringLogFileError");
                        Logger.Warn(resultContent);
                        _scheduleExecutionResultsManagementService.CreateScheduleExecutionResult(
                            scheduleExecutionHistoryId
                            , ScheduleExecutionResultStatusEnum.Info, "ProcessingConnectivityInfos", resultContent);

                        return false;
                    }

                    // The archive is expanded in memory and every extracted file is written under
                    // a folder named after the follow-up guid. For example, a logs path of "logs"
                    // gives "logs/<guid>" with the platform separator.
                    var logsFilesResultList = _zipManager.ExtractInMemory(logResult.ResponseObject).ToList();
                    var path = Path.Combine(ConnectivityExecutionLogsPath, connectivityFollowUpGuid.ToString());
                    _fileManager.SaveToDisk(logsFilesResultList, path);
                    // The remote deletion runs only after the files are saved, so the remote copy
                    // remains when the save throws. If the deletion throws, the catch below
                    // returns false even though the files are already on disk.
                    await _connectivityApiClient.DeleteTechnicalLogs(GetAgentId(schedule), connectivityFollowUpGuid);

                    resultContent = _translationProvider.GetLabel("Connectivity.Infos", "retrieveLogFile");
                    _scheduleExecutionResultsManagementService.CreateScheduleExecutionResult(
                        scheduleExecutionHistoryId
                        , ScheduleExecutionResultStatusEnum.Ok, "ProcessingConnectivityOk", resultContent);

                    return true;
                }
                return false;
            }
            catch (Exception e)
            {
                Logger.Warn(e, "Error while trying to recovering technical logs");
                var resultContent = _translationProvider.GetLabel("Connectivity.Errors", "recoveringLogFileError");
                Logger.Warn(resultContent);
                _scheduleExecutionResultsManagementService.CreateScheduleExecutionResult(
                    scheduleExecutionHistoryId
                    , ScheduleExecutionResultStatusEnum.Info, "ProcessingConnectivityInfos", resultContent);
                return false;
            }
        }

        private MappingEngineResult ResolveAndStartMappingService(ScheduleExecutionHistory scheduleExecution,
            ICartographyResult cartographyResult, CancellationToken cancellationToken, long? userId)
        {
            var schedule = scheduleExecution.Schedule;
            // The engine is resolved from the global container, keyed by the technology category's
            // internal name. The DatabaseNeededForSchedule property is set on that resolved
            // instance before MapAndSave runs.
            var service = DependencyLocator.Container.ResolveKeyed<IMappingEngineService>(schedule.ScheduleTechnology.CategoryInternalName);
            if (schedule.Id != null)
            {
                var scheduleSettings = _scheduleSettingsService.GetBySchedule(schedule.Id.Value);
                // The first DatabaseNameList setting is split on commas without trimming. For
                // example, "Sales,Hr" gives ["Sales", "Hr"], while "Sales, Hr" gives ["Sales", "
                // Hr"]. Without the setting, or without a schedule id, the property is not
                // assigned here.
                var settingDatabases = scheduleSettings.FirstOrDefault(p => p.SettingKey == "DatabaseNameList");
                if (settingDatabases != null)
                {
                    service.DatabaseNeededForSchedule = settingDatabases.SettingRawValue.Split(",").ToList();
                }
            }

            // The execution history id and the technology internal name are passed through with
            // the deserialized result.
            return service.MapAndSave(cartographyResult, scheduleExecution.Id, cancellationToken, userId,
                schedule.ScheduleTechnology.InternalName);
        }

        private void LogAggregateException(AggregateException aggregateException, string message)
        {
            // Flatten unwraps nested aggregates, so each underlying exception gets its own error
            // entry with the same message.
            foreach (var e in aggregateException.Flatten().InnerExceptions)
            {
                Logger.Error(e, message);
            }
        }
    }
}
