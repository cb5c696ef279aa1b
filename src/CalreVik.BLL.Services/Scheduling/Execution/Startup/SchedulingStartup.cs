/*
 * Reconciles scheduling state once at application start, on a background task so the caller is not
 * blocked. Connectivity runs left in progress are marked Aborted and restarted as new
 * AwaitingProcessing executions. Each restart is then queued, or, if its agent is down, marked
 * AgentUnavailable with an error result. An in-progress AI Search indexer run is marked Aborted
 * and run again immediately. Every schedule whose job is not Csv is then registered with the
 * executor, one call per user. Priorities and paused states are applied after that registration.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Core.Services.Scheduler;
using CalreVik.BLL.Services.Connectivity.ApiClient;
using CalreVik.BLL.Services.Connectivity.BackgroundProcessing;
using CalreVik.BLL.Services.Scheduling.Execution.Executor;
using CalreVik.BLL.Services.Scheduling.Management.ScheduleExecutionHistories;
using CalreVik.BLL.Services.Scheduling.Management.ScheduleExecutionResultsManagementService;
using CalreVik.Contracts.Constants.Scheduler;
using CalreVik.Framework.Helpers;
using NLog;

namespace CalreVik.BLL.Services.Scheduling.Execution.Startup
{
	public class SchedulingStartup
	{
		#region private fields

		private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
		private readonly IConnectivityApiClient _connectivityApiClient;
		private readonly IUITranslationProvider _translationProvider;
		private readonly IScheduleService _scheduleService;
		private readonly IScheduleExecutionService _scheduleExecutionService;
		private readonly IConnectivityTaskQueueManager _connectivityTaskQueueManager;
		private readonly IScheduleExecutionHistoriesManagementService _scheduleExecutionHistoriesManagementService;
		private readonly ISchedulingExecutorService _schedulingExecutorService;
		private readonly IScheduleExecutionResultsManagementService _scheduleExecutionResultsManagementService;

		#endregion

		#region ctor

		public SchedulingStartup(IScheduleService scheduleService, IScheduleExecutionService schedulingExecutionService, IConnectivityTaskQueueManager connectivityTaskQueueManager, IScheduleExecutionHistoriesManagementService scheduleExecutionHistoriesManagementService, ISchedulingExecutorService schedulingExecutorService, IScheduleExecutionResultsManagementService scheduleExecutionResultsManagementService, IConnectivityApiClient connectivityApiClient, IUITranslationProvider translationProvider)
		{
			_scheduleService = scheduleService ?? throw new ArgumentNullException(nameof(scheduleService));
			_scheduleExecutionService = schedulingExecutionService
				?? throw new ArgumentNullException(nameof(schedulingExecutionService));

			_connectivityTaskQueueManager = connectivityTaskQueueManager
				?? throw new ArgumentNullException(nameof(connectivityTaskQueueManager));

			_scheduleExecutionHistoriesManagementService = scheduleExecutionHistoriesManagementService;
			_schedulingExecutorService = schedulingExecutorService;
			_scheduleExecutionResultsManagementService = scheduleExecutionResultsManagementService;
			_connectivityApiClient = connectivityApiClient;
			_translationProvider = translationProvider;
		}

		#endregion

		#region start service

		public void Start()
		{
			// Start returns at once; any exception from the reconciliation is logged inside the
			// task and never reaches the caller.
			Task.Run(() =>
			{
				Logger.Info("Running SchedulingStartupservice to manage existing schedules");

				try
				{
					ManageScheduleStartup();
				}
				catch (Exception exception)
				{
					Logger.Error(exception);
				}

				Logger.Info("End of SchedulingStartup service");
			});
		}

		private void ManageScheduleStartup()
		{
			//Handling of connectivity schedules
			var executionHistoriesInProgress = _scheduleExecutionService.GetAllInProgressConnectivitySchedulesOrderedByStartTime().ToList();

			foreach (var scheduleToRestart in executionHistoriesInProgress)
			{
				// The interrupted execution is closed by its own id with an end time, keeping its
				// follow-up processing id, before a fresh execution is saved.
				_scheduleExecutionHistoriesManagementService.Save(scheduleToRestart.ScheduleId, scheduleToRestart.UserId, ScheduleExecutionStatusEnum.Aborted.ToString(), scheduleToRestart.ConnectivityFollowUpProcessingId, null, DateTime.UtcNow, scheduleToRestart.Id);

				// A null scheduleExecutionId here starts a new execution, and the id returned is
				// the one handed to the queue or to the unavailable-agent path.
				var scheduleExecutionId = _scheduleExecutionHistoriesManagementService.Save(scheduleToRestart.ScheduleId, scheduleToRestart.UserId, ScheduleExecutionStatusEnum.AwaitingProcessing.ToString(), null, startTime: DateTime.UtcNow, endTime: null, scheduleExecutionId: null);

				if (_connectivityApiClient.CheckAgentStatus(scheduleToRestart.Schedule))
					_connectivityTaskQueueManager.EnqueueScheduleInConnectivityInProgressQueue(scheduleToRestart.Schedule, scheduleToRestart.UserId, scheduleExecutionId);

				else
				{
					var now = DateTime.UtcNow;

					// This updates the new AwaitingProcessing execution to AgentUnavailable, with
					// start and end set to the same instant.
					scheduleExecutionId = _scheduleExecutionHistoriesManagementService.Save(scheduleToRestart.ScheduleId, scheduleToRestart.UserId, ScheduleExecutionStatusEnum.AgentUnavailable.ToString(), null, startTime: now, endTime: now, scheduleExecutionId);
					var message = _translationProvider.GetLabel("Connectivity.Errors", "unavailableAgentError", null);
					// As in the connectivity job, the translated unavailableAgentError label is
					// stored as an InError result on that execution.
					_scheduleExecutionResultsManagementService.CreateScheduleExecutionResult(scheduleExecutionId.Value, ScheduleExecutionResultStatusEnum.InError, ScheduleExecutionResultMessageKeys.ProcessingConnectivityError, message);
				}
			}

			var executionHistoryAiSearchIndexer = _scheduleExecutionService.GetInProgressAiSearchIndexer();

			if (executionHistoryAiSearchIndexer != null)
			{
				// Unlike the connectivity restarts, this keeps the run's original start time and
				// updates the same execution instead of creating a new one.
				_scheduleExecutionHistoriesManagementService.Save(executionHistoryAiSearchIndexer.ScheduleId, null, ScheduleExecutionStatusEnum.Aborted.ToString(), null, executionHistoryAiSearchIndexer.StartTime, DateTime.UtcNow, executionHistoryAiSearchIndexer.Id);

				// The indexer's schedule is rerun as a single-item list with no user id and
				// forceImmediate set.
				_schedulingExecutorService.Run(executionHistoryAiSearchIndexer.ScheduleId!.Value.SingleItemAsList(), null, forceImmediate: true);
			}

			// Csv schedules are left out of registration, priorities and pausing alike, because
			// this one list feeds all three steps.
			var schedules = _scheduleService.GetAll().Where(s => s.ScheduleTechnology.JobInternalName != "Csv").ToList();

			// One Run call per user id. For example, schedules 1 and 2 of user 7 and schedule 3
			// with no user give two calls: ([1, 2], 7) and ([3], null).
			foreach (var schedulesGroupedByUser in schedules.GroupBy(s => s.UserId))
			{
				_schedulingExecutorService.Run(schedulesGroupedByUser.Select(s => s.Id!.Value).ToList(), schedulesGroupedByUser.Key);
			}

			//handling priority
			var priorityDict = schedules.ToDictionary(s => s.Id!.Value, s => s.Priority);

			if (priorityDict.Any())
			{
				_schedulingExecutorService.SetPriorities(priorityDict);
			}

			//handling paused jobs
			var pausedScheduleIds = schedules.Where(s => s.IsPaused).Select(s => s.Id!.Value).ToList();

			if (pausedScheduleIds.Any())
			{
				// Passing false disables the listed schedules; nothing is called when none are
				// paused.
				_schedulingExecutorService.DisableOrEnable(pausedScheduleIds, false);
			}
		}

		#endregion
	}
}
