/*
 * Quartz job that hands a connectivity schedule to a background queue instead of running it
 * inline. It reads the schedule id, plus the optional execution and user ids, from the merged job
 * data and loads the schedule. If the schedule's technology is not licensed, it returns without
 * writing history. If the connectivity agent does not answer, it saves an AgentUnavailable history
 * entry and attaches a translated error result to it. Otherwise it enqueues the schedule with the
 * user and execution ids. DisallowConcurrentExecution keeps Quartz from running two instances of
 * this job definition at the same time.
 */
using CalreVik.BLL.Core.Services.Scheduler;
using CalreVik.BLL.Services.Connectivity.ApiClient;
using CalreVik.BLL.Services.Connectivity.BackgroundProcessing;
using CalreVik.BLL.Services.Licence;
using CalreVik.BLL.Services.Scheduling.Execution.Extensions;
using CalreVik.BLL.Services.Scheduling.Management.ScheduleExecutionHistories;
using CalreVik.Contracts.Constants.Scheduler;
using NLog;
using Quartz;
using System;
using System.Threading.Tasks;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Services.Scheduling.Management.ScheduleExecutionResultsManagementService;

namespace CalreVik.BLL.Services.Scheduling.Execution.Jobs;

/// <summary>
/// Description of Quartz job : this job is mandatory 
/// in order to invoke a schedule.
/// </summary>
[DisallowConcurrentExecution]
public sealed class ConnectivityJob(
	IScheduleExecutionHistoriesManagementService scheduleExecutionHistoriesManagementService,
	IScheduleService scheduleService,
	IConnectivityTaskQueueManager connectivityTaskQueueManager,
	ILicenceManagementService licenceManagementService,
	IConnectivityApiClient connectivityApiClient,
	IUITranslationProvider uiTranslationProvider,
	IScheduleExecutionResultsManagementService scheduleExecutionResultsManagementService) : IJob
{
	#region Private fields

	private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

	private readonly IScheduleExecutionHistoriesManagementService _scheduleExecutionHistoriesManagementService =
		scheduleExecutionHistoriesManagementService
		?? throw new ArgumentNullException(nameof(scheduleExecutionHistoriesManagementService));

	private readonly IScheduleService _scheduleService =
		scheduleService ?? throw new ArgumentNullException(nameof(scheduleService));

	private readonly IConnectivityTaskQueueManager _connectivityTaskQueueManager =
		connectivityTaskQueueManager ?? throw new ArgumentNullException(nameof(connectivityTaskQueueManager));

	private readonly ILicenceManagementService _licenceManagementService =
		licenceManagementService ?? throw new ArgumentNullException(nameof(licenceManagementService));

	private readonly IConnectivityApiClient _connectivityApiClient = connectivityApiClient;

	private readonly IUITranslationProvider _uiTranslationProvider = uiTranslationProvider;

	private readonly IScheduleExecutionResultsManagementService _scheduleExecutionResultsManagementService =
		scheduleExecutionResultsManagementService;

	#endregion

	#region Execute method

	/// <summary>
	/// This method is the only entry point to launch a Quartz
	/// job. It has to instantiate the job with some arguments 
	/// and run it with the specified queue.
	/// </summary>
	/// <param name="context">context</param>
	Task IJob.Execute(IJobExecutionContext context)
	{
		long scheduleId;
		long? scheduleExecutionId;
		long? userId;

		// Reading the job data has its own try so that a failure returns a faulted task before any
		// history save, since those saves need scheduleId.
		try
		{
			scheduleId = context.GetValue<long>("scheduleId");
			// Both keys are optional: a missing key gives null rather than 0, and the null is
			// passed on to the history saves and the queue.
			scheduleExecutionId = context.MergedJobDataMap.ContainsKey("scheduleExecutionId") ? context.GetValue<long>("scheduleExecutionId") : null;
			userId = context.MergedJobDataMap.ContainsKey("userId") ? context.GetValue<long>("userId") : null;

			Logger.Info($"Start schedule with ID {scheduleId} for user with ID {userId}");
		}

		catch (Exception exception)
		{
			Logger.Error(exception);

			return Task.FromException(exception);
		}

		try
		{
			// Since it is based on a queue system, I have only
			// to envoy the job into the queue !

			var schedule = _scheduleService.GetById(scheduleId);

			// check the licence
			if (!_licenceManagementService.IsConnectivityAvailable(schedule?.ScheduleTechnology?.InternalName))
			{
				Logger.Warn("Licence of scheduled technology " + schedule?.ScheduleTechnology?.InternalName +
							 " is invalid");

				// An unlicensed technology writes no history and completes normally, so Quartz
				// sees no failure.
				return Task.CompletedTask;
			}

			if (!_connectivityApiClient.CheckAgentStatus(schedule))
			{
				// This sets only the end time. The id it returns links the error result created
				// below to this execution.
				var scheduleHistory = _scheduleExecutionHistoriesManagementService.Save(schedule.Id, userId, ScheduleExecutionStatusEnum.AgentUnavailable.ToString()
					, null, null, endTime: DateTime.UtcNow, scheduleExecutionId: scheduleExecutionId);

				var message = _uiTranslationProvider.GetLabel("Connectivity.Errors", "unavailableAgentError", null);
				// The translated unavailableAgentError label becomes the message of an InError
				// result under the ProcessingConnectivityError key.
				_scheduleExecutionResultsManagementService.CreateScheduleExecutionResult(scheduleHistory.Value, ScheduleExecutionResultStatusEnum.InError, "ProcessingConnectivityError", message);

				return Task.CompletedTask;
			}

			// The job finishes once the schedule is queued, not when its processing ends; the
			// queue receives the execution id from the job data, which may be null.
			_connectivityTaskQueueManager.EnqueueScheduleInConnectivityInProgressQueue(schedule, userId,
				scheduleExecutionId);
		}

		catch (AggregateException exception)
		{
			// Both catches save InError against the same execution id and return a faulted task.
			// This branch logs the inner exceptions of the aggregate.
			_scheduleExecutionHistoriesManagementService.Save(scheduleId, userId, ScheduleExecutionStatusEnum.InError.ToString(), null, null, endTime: DateTime.UtcNow, scheduleExecutionId: scheduleExecutionId);

			Logger.Error("an error occured while executing connectivity", exception.InnerExceptions);

			return Task.FromException(exception);
		}

		catch (Exception exception)
		{
			_scheduleExecutionHistoriesManagementService.Save(scheduleId, userId, ScheduleExecutionStatusEnum.InError.ToString(), null, null, endTime: DateTime.UtcNow, scheduleExecutionId: scheduleExecutionId);

			Logger.Error(exception, "an error occured while executing connectivity");

			return Task.FromException(exception);
		}

		return Task.CompletedTask;
	}

	#endregion
}
