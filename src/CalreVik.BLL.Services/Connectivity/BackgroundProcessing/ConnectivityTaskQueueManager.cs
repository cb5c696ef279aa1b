/*
 * Runs a schedule's connectivity in two stages across two background queues, sharing one
 * CancellationTokenSource per launch. The first stage registers that source under the schedule id
 * and queues work that calls the API client and records "BeingProcessed" history. It then polls
 * the status through ConnectivityTasks. A true poll result hands the same source to the second
 * stage, which downloads and processes the JSON result. Cancellation of that source in either
 * stage is caught and saved as "Aborted"; an unsuccessful API call is saved as "InError" and
 * unregisters the source.
 */
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.BLL.Services.Connectivity.ApiClient;
using CalreVik.BLL.Services.Scheduling.Management.ScheduleExecutionHistories;
using CalreVik.Framework.Extensions;
using NLog;
using System;
using System.Threading;

namespace CalreVik.BLL.Services.Connectivity.BackgroundProcessing
{
    public class ConnectivityTaskQueueManager : IConnectivityTaskQueueManager
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        private readonly ConnectivityInProgressBackgroundTaskQueue _connectivityInProgressTaskQueue;
        private readonly ConnectivityProcessingBackgroundTaskQueue _connectivityProcessingTaskQueue;
        private readonly IScheduleExecutionHistoriesManagementService _scheduleExecutionHistoriesManagementService;
        private readonly IConnectivityApiClient _connectivityApiClient;
        private readonly ConnectivityTasks _connectivityTasks;

        public ConnectivityTaskQueueManager(
            ConnectivityInProgressBackgroundTaskQueue connectivityInProgressTaskQueue,
            ConnectivityProcessingBackgroundTaskQueue connectivityProcessingTaskQueue,
            IScheduleExecutionHistoriesManagementService scheduleExecutionHistoriesManagementService,
            IConnectivityApiClient connectivityApiClient,
            ConnectivityTasks connectivityTasks
            )
        {
            // Only the two queues are rejected when null; the other three dependencies are stored
            // as passed.
            _connectivityInProgressTaskQueue = connectivityInProgressTaskQueue ?? throw new ArgumentNullException(nameof(connectivityInProgressTaskQueue));
            _connectivityProcessingTaskQueue = connectivityProcessingTaskQueue ?? throw new ArgumentNullException(nameof(connectivityProcessingTaskQueue));
            _scheduleExecutionHistoriesManagementService = scheduleExecutionHistoriesManagementService;
            _connectivityApiClient = connectivityApiClient;
            _connectivityTasks = connectivityTasks;
        }

        public void EnqueueScheduleInConnectivityInProgressQueue(Schedule schedule, long? userId, long? scheduleExecutionId)
        {
            // Both stages observe this source's token rather than the token the queue supplies, so
            // cancelling it stops polling and the later download alike.
            CancellationTokenSource cancellationTokenSource = new CancellationTokenSource();

            // Registered before queueing so that the lookup inside the work item can find it.
            _connectivityInProgressTaskQueue.AddCancelationTokenByScheduleId(schedule.Id.GetValueOrThrow("schedule id not found for launch connectivity"), cancellationTokenSource);

            _connectivityInProgressTaskQueue.QueueBackgroundWorkItem(async (cancellationToken) =>
            {
                // The lookup is by schedule id, so if no source is found for the schedule when the
                // item runs, the work returns without calling the API or saving history.
                if (_connectivityInProgressTaskQueue.GetCancelationToken(schedule.Id.Value) == null)
                    return;

                // .Result waits synchronously on the API call inside the async work item; a null
                // result becomes an exception.
                var servicesCallResult = _connectivityApiClient.ExecuteConnectivity(schedule.Id).Result ?? throw new NullReferenceException("The connectivity follow up processing id was null");

                if (servicesCallResult.IsSuccess)
                {
                    Guid connectivityFollowUpGuid = servicesCallResult.ResponseObject.GetValueOrThrow($"the connectivity follow up guid was null for schedule id : {schedule.Id}");
                    // The "BeingProcessed" record passes null in the slot where the terminal
                    // "Aborted" and "InError" records pass DateTime.UtcNow.
                    _scheduleExecutionHistoriesManagementService.Save(schedule.Id, userId, "BeingProcessed", connectivityFollowUpGuid, null, null, scheduleExecutionId);
                    try
                    {
                        // A false result ends the work here without queueing the processing stage.
                        bool result = await _connectivityTasks.GetConnectivityStatusWhileOnGoingProcessing(schedule, connectivityFollowUpGuid, userId, 10, cancellationTokenSource.Token);

                        if (result)
                            EnqueueScheduleInConnectivityProcessingTaskQueue(connectivityFollowUpGuid, schedule, userId, cancellationTokenSource);
                    }
                    catch (OperationCanceledException)
                    {
                        Logger.Info($"Connectivity execution {connectivityFollowUpGuid} aborted");
                        _scheduleExecutionHistoriesManagementService.Save(schedule.Id, userId, "Aborted", connectivityFollowUpGuid, null, DateTime.UtcNow, scheduleExecutionId);
                    }
                }
                else
                {
                    _scheduleExecutionHistoriesManagementService.Save(schedule.Id, userId, "InError", null, null, DateTime.UtcNow, scheduleExecutionId);
                    ConnectivityApiError.Build(servicesCallResult.ProblemDetails);
                    // Within this method only the failure path removes the source; the success and
                    // abort paths leave it registered.
                    _connectivityInProgressTaskQueue.RemoveCancelationTokenByScheduleId(schedule.Id.Value, cancellationTokenSource);
                }
            });
        }

        /// <summary>
        /// The token the queue passes in is discarded; only the given source's token governs
        /// cancellation.
        /// </summary>
        public void EnqueueScheduleInConnectivityProcessingTaskQueue(Guid connectivityFollowUpGuid, Schedule schedule, long? userId, CancellationTokenSource cancellationTokenSource)
        {
            Logger.Debug($"Enqueue schedule with Guid {connectivityFollowUpGuid} in connectivity processing queue");

            _connectivityProcessingTaskQueue.QueueBackgroundWorkItem(async _ =>
            {
                try
                {
                    await _connectivityTasks.DownloadAndProcessConnectivityJsonResult(schedule, connectivityFollowUpGuid, userId, cancellationTokenSource.Token);
                }
                catch (OperationCanceledException)
                {
                    Logger.Info($"Connectivity execution {connectivityFollowUpGuid} aborted");
                    // Unlike the first stage's abort record, this one passes no schedule execution
                    // id.
                    _scheduleExecutionHistoriesManagementService.Save(schedule.Id, userId, "Aborted", connectivityFollowUpGuid, null, DateTime.UtcNow);
                }
            });
        }
    }
}
