/*
 * Starts, refreshes, pauses or resumes, reprioritises and aborts scheduled jobs in a Quartz
 * scheduler, one schedule id at a time. Each schedule's Quartz trigger is keyed by its id as text.
 * Run, DisableOrEnable, SetPriorities and Abort handle errors per schedule, so one failing id does
 * not stop the rest. They collect ids into success and error lists and return them as
 * SchedulingExecutorServiceResult groups. Run and Abort also write execution-history rows, and
 * Abort cancels in-process work through the shared in-progress task queue.
 */
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.BLL.Core.Services.Scheduler;
using CalreVik.BLL.Services.Connectivity.ApiClient;
using CalreVik.BLL.Services.Connectivity.BackgroundProcessing;
using CalreVik.BLL.Services.Scheduling.Execution.Extensions;
using CalreVik.BLL.Services.Scheduling.Execution.Utils;
using CalreVik.BLL.Services.Scheduling.Management.ScheduleExecutionHistories;
using CalreVik.BLL.Services.Scheduling.Management.Schedules;
using CalreVik.Framework.CustomType;
using CalreVik.Framework.Exceptions.Technical;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.Helpers;
using Quartz;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using NLog;

namespace CalreVik.BLL.Services.Scheduling.Execution.Executor
{
    public class SchedulingExecutorService : ISchedulingExecutorService
    {
        private readonly IScheduleService _schedulesService;
        private readonly ICronExpressionConverter _cronExpressionBuilder;
        private readonly IScheduler _scheduler;
        private readonly IScheduleExecutionService _scheduleExecutionService;
        private readonly ISchedulesManagementService _schedulesManagementService;
        /// <summary>
        /// Protected so derived types can reach the connectivity API. The private Abort uses it to
        /// stop a remote execution.
        /// </summary>
        protected readonly IConnectivityApiClient ConnectivityApiClient;
        private readonly IScheduleExecutionHistoriesManagementService _scheduleExecutionHistoriesManagementService;
        /// <summary>
        /// Holds cancellation tokens by schedule id for connectivity work running in this process.
        /// Abort cancels a token and then removes it from here.
        /// </summary>
        private readonly ConnectivityInProgressBackgroundTaskQueue _connectivityInProgressTaskQueue;

        public SchedulingExecutorService(
            IScheduleService schedulesService,
            ISchedulerFactory schedulerFactory,
            ICronExpressionConverter cronExpressionBuilder,
            IScheduleExecutionService scheduleExecutionService,
            ISchedulesManagementService schedulesManagementService,
            IConnectivityApiClient connectivityApiClient,
            IScheduleExecutionHistoriesManagementService scheduleExecutionHistoriesManagementService,
            ConnectivityInProgressBackgroundTaskQueue connectivityInProgressTaskQueue)
        {
            _schedulesService = schedulesService ?? throw new ArgumentNullException(nameof(schedulesService));
            _cronExpressionBuilder = cronExpressionBuilder ?? throw new ArgumentNullException(nameof(cronExpressionBuilder));
            _scheduleExecutionService =
                scheduleExecutionService ?? throw new ArgumentNullException(nameof(scheduleExecutionService));
            _schedulesManagementService =
                schedulesManagementService ?? throw new ArgumentNullException(nameof(schedulesManagementService));
            ConnectivityApiClient = connectivityApiClient ?? throw new ArgumentNullException(nameof(connectivityApiClient));
            _scheduleExecutionHistoriesManagementService = scheduleExecutionHistoriesManagementService;
            _connectivityInProgressTaskQueue = connectivityInProgressTaskQueue;
            // The scheduler is fetched once by blocking on the factory's task, and every method
            // here shares that one instance.
            _scheduler = schedulerFactory.GetScheduler().Result;
        }

        /// <summary>
        /// Returns at most two groups: started ids tagged RunSuccess and rejected or failed ids
        /// tagged Error. A schedule is rejected if it is forced while it cannot be executed, or if
        /// it is immediate, has already run, and is neither forced nor being started from schedule
        /// creation.
        /// </summary>
        public IEnumerable<SchedulingExecutorServiceResult> Run(
            IList<long> scheduleIds,
            long? userId,
            bool forceImmediate = false,
            bool fromScheduleCreation = false)
        {
            if (scheduleIds == null || !scheduleIds.Any()) throw new ArgumentException($"The list was null or empty", nameof(scheduleIds));

            // Every id is loaded before any job is scheduled, so a failing lookup here throws out
            // of Run and nothing is scheduled. The list is sorted by Priority, highest first, but
            // Parallel.ForEach does not promise to process items in that order.
            var schedules = scheduleIds.Select(s => _schedulesService.GetById(s, false, false)).OrderByDescending(s => s.Priority).ToList();

            // A missing userId is accepted if at least one loaded schedule uses an internal
            // technology. Otherwise it throws, even when other schedules in the batch are
            // internal.
            if (!userId.HasValue)
            {
                if (!schedules.Any(s => s.ScheduleTechnology.IsInternalTechnology())) 
                    throw new ArgumentNullException(nameof(userId));;
            }

            // Both lists are filled from parallel worker threads, so they must accept concurrent
            // adds.
            var startedSchedules = new ThreadSafeList<long>();
            var schedulesInError = new ThreadSafeList<long>();
            Parallel.ForEach(
                schedules,
                schedule =>
                {
                    // Each schedule has its own try block, so an exception for one schedule only
                    // moves that id to the error list.
                    try
                    {
                        var scheduleId = schedule.Id.GetValueOrThrow();

                        // The executability check only blocks forced runs. Without forceImmediate,
                        // a schedule that cannot be executed goes on to be (re)scheduled.
                        if (!_scheduleExecutionService.ScheduleCanBeExecuted(scheduleId) && forceImmediate)
                        {
                            schedulesInError.Add(scheduleId);
                            Logger.Debug($"Cannot force schedule {scheduleId} to run because it's already running or it's paused");
                            return;
                        }

                        var isImmediateSchedule = _schedulesService.ScheduleIsImmediate(scheduleId);

                        // Stops an immediate schedule from running twice. An example: an immediate
                        // schedule that already ran, started with both flags false, lands in the
                        // error list. If either flag is true, it goes ahead.
                        if (isImmediateSchedule && _scheduleExecutionService.ScheduleHasBeenExecuted(scheduleId) &&
                            !fromScheduleCreation && !forceImmediate)
                        {
                            schedulesInError.Add(scheduleId);
                            Logger.Debug(
                                $"Cannot start immediate schedule {scheduleId} because it has already been executed and user did not request manual force start from UI");
                            return;
                        }
                        
                        long? scheduleExecutionHistoryId = null;
                        // && binds tighter than ||, so a history row is created for every forced
                        // run, or for an immediate schedule started at creation. Schedules with
                        // the alias AiSearchIndexer never get a pre-created row here.
                        if (forceImmediate || isImmediateSchedule && fromScheduleCreation)
                        {
                            if (schedule.Alias != "AiSearchIndexer")
                            {
                                // The row starts as AwaitingProcessing, and its id is passed to
                                // the job below so the job can find it.
                                scheduleExecutionHistoryId = _scheduleExecutionHistoriesManagementService.Save(schedule.Id,
                                userId, "AwaitingProcessing", null, DateTime.UtcNow);
                            }
                        }

                        var scheduleTechnology = schedule.ScheduleTechnology;

                        // Builds the cron schedule from the schedule's trigger definition. The
                        // extension call below uses it to create or replace the Quartz job.
                        var schedulerwithCron = _cronExpressionBuilder.BuildFromTrigger(schedule.ScheduleTriggerId);

                        // This inlines BuildJobTriggerParameters and also adds scheduleExecutionId
                        // when a history row was created. An example with ids 5, 9 and 31:
                        // {"scheduleId":"5","userId":"9","scheduleExecutionId":"31"}.
                        var jobTriggerParameters = new Dictionary<string, string>
                        {
                            ["scheduleId"] = scheduleId.ToString()
                        };
                        if (userId.HasValue)
                        {
                            jobTriggerParameters.Add("userId", userId.ToString());
                        }

                        if (scheduleExecutionHistoryId.HasValue)
                        {
                            jobTriggerParameters.Add("scheduleExecutionId", scheduleExecutionHistoryId.ToString());
                        }
                        // A false return puts the id in the error list without throwing, just as
                        // an exception would in the catch below.
                        var isScheduleStarted = _scheduler.ScheduleOrRescheduleJob(scheduleTechnology.JobInternalName, scheduleId,
                            schedulerwithCron, jobTriggerParameters, forceImmediate);
                        
                        if (isScheduleStarted)
                        {
                            startedSchedules.Add(scheduleId);
                        }
                        else
                        {
                            schedulesInError.Add(scheduleId);
                        }
                        
                    }
                    catch (Exception e)
                    {
                        Logger.Error(e, $"error occured while running schedule with id {schedule.Id}");
                        // This rethrows if the schedule has no id. The exception would then escape
                        // the parallel loop and make Run fail.
                        schedulesInError.Add(schedule.Id.GetValueOrThrow());
                    }
                });

            return BuildSchedulingExecutorServiceResultListWithError(startedSchedules, schedulesInError,
                SchedulingExecutorServiceResultEnum.RunSuccess);
        }

        /// <summary>
        /// Unlike Run, a userId is always required, no history row is created, and the job is never
        /// forced. Nothing is caught here, so the first failing schedule stops the loop, and
        /// schedules already rescheduled stay that way.
        /// </summary>
        public void Refresh(IList<long> scheduleIds, long? userId)
        {
            if (scheduleIds == null || !scheduleIds.Any()) throw new ArgumentException($"The list was null or empty", nameof(scheduleIds));

            if (!userId.HasValue) throw new ArgumentNullException(nameof(userId));

            // The lookup is deferred, so each schedule is loaded as the loop reaches it rather
            // than all up front.
            var schedules = scheduleIds.Select(s => _schedulesService.GetById(s, false, false));


            foreach(var s in schedules)
            {
                var scheduleTechnology = s.ScheduleTechnology;
                long scheduleId = s.Id.GetValueOrThrow();

                var jobTriggerParameters = BuildJobTriggerParameters(scheduleId, userId);
                var schedulerWithCron = _cronExpressionBuilder.BuildFromTrigger(s.ScheduleTriggerId);

                _scheduler.ScheduleOrRescheduleJob(scheduleTechnology.JobInternalName, scheduleId, schedulerWithCron, jobTriggerParameters, false);
            }
        }

        /// <summary>
        /// Toggles each schedule by its current trigger state. Normal or Blocked pauses it, Paused
        /// resumes it, and None or Error counts as a failure. Any other state, such as Complete,
        /// puts the id in no list and returns nothing for it. When changeState is false, only the
        /// Quartz trigger changes and the stored schedule state stays as it was.
        /// </summary>
        public IEnumerable<SchedulingExecutorServiceResult> DisableOrEnable(IList<long> scheduleIds, bool changeState = true)
        {
            if (scheduleIds == null || !scheduleIds.Any()) throw new ArgumentException($"The list was null or empty", nameof(scheduleIds));

            var schedulesWithSuccess = new List<long>();
            var schedulesInError = new List<long>();
            var resumedSchedules = new List<long>();

            foreach (var scheduleId in scheduleIds)
            {
                try
                {
                    // Quartz triggers are keyed by the bare schedule id, so id 12 maps to the
                    // trigger named "12".
                    var triggerKey = new TriggerKey(scheduleId.ToString());
                    var triggerState = _scheduler.GetTriggerState(triggerKey);
                    var triggerStateCopy = _scheduler.GetTriggerState(triggerKey);

                    if (triggerState.Result == TriggerState.Normal || triggerState.Result == TriggerState.Blocked)
                    {
                        Logger.Debug($"trigger associated with schedule id {scheduleId} has been successfully disabled");
                        
                        // The stored schedule is toggled before the trigger is paused. If the
                        // pause throws, the stored state has still changed, and the id is reported
                        // in error.
                        if (changeState)
                        {
                            _schedulesManagementService.DisableOrEnable(scheduleId);
                        }
                        _scheduler.PauseTrigger(triggerKey);

                        schedulesWithSuccess.Add(scheduleId);
                    }
                    else if (triggerState.Result == TriggerState.None)
                    {
                        Logger.Warn($"trigger associated with schedule id {scheduleId} was not found is scheduler");
                        schedulesInError.Add(scheduleId);
                    }
                    else if (triggerState.Result == TriggerState.Error)
                    {
                        Logger.Warn($"trigger associated with schedule id {scheduleId} was in error in scheduler");
                        schedulesInError.Add(scheduleId);
                    }
                    else if (triggerStateCopy.Result == TriggerState.Paused)
                    {
                        Logger.Debug($"trigger associated with schedule id {scheduleId} has been successfully enabled");
                        
                        if (changeState)
                        {
                            _schedulesManagementService.DisableOrEnable(scheduleId);
                        }
                        // Resumed ids are kept apart so they can be reported under EnableSuccess
                        // rather than DisableSuccess.
                        _scheduler.ResumeTrigger(triggerKey);
                        resumedSchedules.Add(scheduleId);
                    }
                }
                catch (Exception e)
                {
                    Logger.Error(e, $"error occured while disabling schedule with id {scheduleId}");
                    schedulesInError.Add(scheduleId);
                }
            }

            // The result order is the disabled group, then the error group, then the enabled
            // group. A group is included only if it has ids.
            var result = BuildSchedulingExecutorServiceResultListWithError(schedulesWithSuccess, schedulesInError,
                SchedulingExecutorServiceResultEnum.DisableSuccess).ToList();
            if (resumedSchedules.Any())
            {
                result.Add(BuildSchedulingExecutorServiceResult(resumedSchedules,
                    SchedulingExecutorServiceResultEnum.EnableSuccess));
            }

            return result;
        }

        /// <summary>
        /// Each dictionary entry maps a schedule id to a new trigger priority. A priority below 1
        /// raises an ArgumentException in UpdateSchedulePriority before its own try block, so it is
        /// caught here. For example, {7: 0} reports schedule 7 under Error.
        /// </summary>
        public IEnumerable<SchedulingExecutorServiceResult> SetPriorities(Dictionary<long, int> priorityByScheduleIds)
        {
            if (priorityByScheduleIds == null || !priorityByScheduleIds.Any())
                throw new ArgumentException("priorityByScheduleIds dictionary is null or empty", nameof(priorityByScheduleIds));

            var successfullyUpdatedPriorities = new List<long>();
            var prioritiesInError = new List<long>();
            foreach (var scheduleIdPriority in priorityByScheduleIds)
            {
                try
                {
                    var scheduleResult = UpdateSchedulePriority(scheduleIdPriority.Key, scheduleIdPriority.Value);
                    if (scheduleResult.ResultStatus == SchedulingExecutorServiceResultEnum.UpdatePrioritySuccess)
                    {
                        successfullyUpdatedPriorities.Add(scheduleIdPriority.Key);
                    }
                    else if (scheduleResult.ResultStatus == SchedulingExecutorServiceResultEnum.Error)
                    {
                        prioritiesInError.Add(scheduleIdPriority.Key);
                    }
                }
                catch (Exception e)
                {
                    Logger.Error(e);
                    prioritiesInError.Add(scheduleIdPriority.Key);
                }
            }

            return BuildSchedulingExecutorServiceResultListWithError(successfullyUpdatedPriorities, prioritiesInError,
                SchedulingExecutorServiceResultEnum.UpdatePrioritySuccess);
        }

        /// <summary>
        /// An empty list adds no group. With both lists empty, the result is an empty sequence,
        /// never null.
        /// </summary>
        protected IEnumerable<SchedulingExecutorServiceResult> BuildSchedulingExecutorServiceResultListWithError(
            IList<long> scheduleIds, IList<long> schedulesInError, SchedulingExecutorServiceResultEnum resultStatus)
        {
            var returnList = new List<SchedulingExecutorServiceResult>();

            if (scheduleIds.Any())
                returnList.Add(BuildSchedulingExecutorServiceResult(scheduleIds, resultStatus));

            if (schedulesInError.Any())
                returnList.Add(BuildSchedulingExecutorServiceResult(schedulesInError,
                    SchedulingExecutorServiceResultEnum.Error));

            return returnList;
        }

        /// <summary>
        /// Immediate schedules are reported as updated without touching Quartz. Otherwise the
        /// existing trigger is loaded, its Priority is changed, and it is passed back through
        /// RescheduleJob so Quartz stores the new value. A trigger that does not exist yields Error
        /// rather than an exception.
        /// </summary>
        private SchedulingExecutorServiceResult UpdateSchedulePriority(
            long? scheduleId, int priority)
        {
            if (!scheduleId.HasValue) throw new ArgumentNullException();

            if (priority < 1)
            {
                throw new ArgumentException("priority must be greater than or equal to 1", nameof(priority));
            }

            var singleScheduleId = scheduleId.Value;
            try
            {
                if (_schedulesService.ScheduleIsImmediate(singleScheduleId))
                {
                    return BuildSchedulingExecutorServiceResult(
                        singleScheduleId.SingleItemAsList(),
                        SchedulingExecutorServiceResultEnum.UpdatePrioritySuccess);
                }
                // Calling ToString on a long? that has a value gives the plain number, so this key
                // matches the one Run and DisableOrEnable use.
                var triggerKey = new TriggerKey(scheduleId.ToString());

                var triggerExists = _scheduler.CheckExists(triggerKey);
                if (!triggerExists.Result)
                {
                    return BuildSchedulingExecutorServiceResult(
                        singleScheduleId.SingleItemAsList(),
                        SchedulingExecutorServiceResultEnum.Error);
                }

                var currentTriggerObject = _scheduler.GetTrigger(triggerKey);
                currentTriggerObject.Result.Priority = priority;

                _scheduler.RescheduleJob(triggerKey, currentTriggerObject.Result); 

                return BuildSchedulingExecutorServiceResult(
                    singleScheduleId.SingleItemAsList(),
                    SchedulingExecutorServiceResultEnum.UpdatePrioritySuccess);
            }
            catch (Exception e)
            {
                Logger.Error(e, $"error occured while set triggers execute order for schedule id {scheduleId}");
                return BuildSchedulingExecutorServiceResult(
                    singleScheduleId.SingleItemAsList(),
                    SchedulingExecutorServiceResultEnum.Error);
            }
        }

        /// <summary>
        /// Returns null for an empty list. Callers here only pass non-empty lists. Schedules is a
        /// deferred query, so each time a consumer enumerates it, every schedule is loaded again
        /// from the service.
        /// </summary>
        private SchedulingExecutorServiceResult BuildSchedulingExecutorServiceResult(IList<long> scheduleIds,
            SchedulingExecutorServiceResultEnum resultStatus)
        {
            var schedulesAlias = scheduleIds.Select(s => _schedulesService.GetById(s, false, false).Alias).ToList();
            if (!scheduleIds.Any())
                return null;

            return new SchedulingExecutorServiceResult
            {
                Schedules = scheduleIds.Select(s => _schedulesService.GetById(s, false, false)),
                ResultStatus = resultStatus
            };
        }

        /// <summary>
        /// Builds the job data for a refresh. For example, scheduleId 42 and userId 7 give
        /// {"scheduleId":"42","userId":"7"}. Without a userId, only scheduleId is set.
        /// </summary>
        private static Dictionary<string, string> BuildJobTriggerParameters(long scheduleId, long? userId)
        {
            var jobTriggerParameters = new Dictionary<string, string> { ["scheduleId"] = scheduleId.ToString() };
            if (userId.HasValue)
            {
                jobTriggerParameters.Add("userId", userId.ToString());
            }

            return jobTriggerParameters;
        }

        /// <summary>
        /// For each id, finds the last executing history row. If a remote processing is linked to
        /// it, that remote run is aborted first. Then any in-process token is cancelled, and the
        /// same history row is marked Aborted. An empty or null input throws ArgumentNullException
        /// in both cases.
        /// </summary>
        public IEnumerable<SchedulingExecutorServiceResult> Abort(IEnumerable<long> scheduleIds, long userId)
        {
            var scheduleIdsList = scheduleIds?.ToList();
            if (scheduleIdsList == null || !scheduleIdsList.Any())
            {
                throw new ArgumentNullException(nameof(scheduleIds), "scheduleIds list was null or empty");
            }

            var abortedSchedules = new List<long>();
            var schedulesInError = new List<long>();
            foreach (var scheduleId in scheduleIdsList)
            {
                try
                {
                    // The result is dereferenced without a null check. If no execution is running,
                    // the exception goes to the catch below and the id is reported in error.
                    var scheduleExecutionHistory = _scheduleExecutionService.GetLastExecuting(scheduleId);
                    if (scheduleExecutionHistory.ConnectivityFollowUpProcessingId.HasValue)
                    {
                        var connectivityFollowUpProcessingGuid =
                            scheduleExecutionHistory.ConnectivityFollowUpProcessingId.GetValueOrThrow(
                                $"ConnectivityFollowUpProcessingId for schedule execution {scheduleExecutionHistory.Id} was null");
                        Abort(scheduleId, connectivityFollowUpProcessingGuid);
                    }
                    // The id is added before the token cancel and history save. If either of those
                    // throws, the catch also adds it to the error list, so it appears in both
                    // groups.
                    abortedSchedules.Add(scheduleId);

                    var cts = _connectivityInProgressTaskQueue.GetCancelationToken(scheduleId);
                    if (cts != null)
                    {
                        // The token is removed from the queue right after cancelling, so a later
                        // abort of the same schedule finds no token and skips this step.
                        cts.Cancel();
                        _connectivityInProgressTaskQueue.RemoveCancelationTokenByScheduleId(scheduleId, cts);
                    }
                    // Passing the existing history id updates the row that was executing instead
                    // of creating a new one, and keeps its follow-up processing id.
                    _scheduleExecutionHistoriesManagementService.Save(
                        scheduleId,
                        userId,
                        "Aborted",
                        scheduleExecutionHistory.ConnectivityFollowUpProcessingId,
                        null,
                        DateTime.UtcNow,
                        scheduleExecutionHistory.Id.Value);
                }
                catch (Exception e)
                {
                    Logger.Error(e, $"error occured while aborting execution of schedule {scheduleId}");
                    
                    // On failure, a separate InError history row is saved with no execution id or
                    // follow-up id. If this save throws, the exception escapes Abort and the
                    // remaining ids are not processed.
                    _scheduleExecutionHistoriesManagementService.Save(
                        scheduleId,
                        userId,
                        "InError",
                        null,
                        null,
                        DateTime.UtcNow,
                        null);
                        
                    
                    schedulesInError.Add(scheduleId);
                }
            }

            return BuildSchedulingExecutorServiceResultListWithError(abortedSchedules, schedulesInError,
                SchedulingExecutorServiceResultEnum.AbortSuccess);
        }

        /// <summary>
        /// Asks the schedule's agent to abort the remote execution, but only while the execution is
        /// BeingProcessed or DownloadingResult. In any other status nothing is sent, and the caller
        /// still marks the history row Aborted.
        /// </summary>
        private void Abort(long? scheduleId, Guid connectivityFollowUpProcessingGuid)
        {
            if (!scheduleId.HasValue)
            {
                throw new ArgumentNullException(nameof(scheduleId));
            }

            var schedule = _schedulesService.GetById(scheduleId.Value, false, false);
            // The execution is looked up by both the processing guid and the schedule id. If
            // nothing matches, a MissingElementException is raised, which the public Abort records
            // as InError.
            var scheduleExecution = _scheduleExecutionService.GetByConnectivityFollowUpProcessingId(connectivityFollowUpProcessingGuid, scheduleId.Value);
            if (scheduleExecution == null)
            {
                throw new MissingElementException(connectivityFollowUpProcessingGuid.ToString(), typeof(ScheduleExecutionHistory),
                    $"Unable to retrieve schedule execution with guid {connectivityFollowUpProcessingGuid}");
            }

            if (scheduleExecution.ScheduleExecutionStatus.InternalName == "BeingProcessed" ||
                scheduleExecution.ScheduleExecutionStatus.InternalName == "DownloadingResult")
            {
                ConnectivityApiClient.AbortConnectivityExecution(schedule.GetScheduleAgentId(),
                    connectivityFollowUpProcessingGuid);
            }
        }

        /// <summary>
        /// A single static logger shared by every instance and by the parallel workers in Run.
        /// </summary>
        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();
    }

    /// <summary>
    /// One result group: a status and the schedules it covers. Every schedule in a group shares the
    /// same ResultStatus.
    /// </summary>
    public class SchedulingExecutorServiceResult
    {
        public IEnumerable<Schedule> Schedules { get; set; }
        public SchedulingExecutorServiceResultEnum ResultStatus { get; set; }
    }
}
