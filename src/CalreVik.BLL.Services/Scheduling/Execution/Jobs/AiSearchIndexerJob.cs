/*
 * Runs the AI Search indexer as a Quartz job and records the run in the schedule execution
 * history. It does nothing, and records nothing, unless the AI Search module licence is active and
 * the search index exists. A run first saves a BeingProcessed history entry and keeps its id. It
 * then calls the indexer and saves that same execution again with Ok, InWarning or InError and an
 * end time.
 */
using CalreVik.BLL.Core.Services.AISearch;
using System;
using System.Threading.Tasks;
using CalreVik.Framework.DAL.AISearch;
using Quartz;
using CalreVik.BLL.Services.Scheduling.Execution.Extensions;
using CalreVik.BLL.Services.Scheduling.Management.ScheduleExecutionHistories;
using NLog;
using CalreVik.BLL.Core.Services.Scheduler;
using CalreVik.BLL.Services.Licence;
using CalreVik.Contracts.Constants.Scheduler;
using CalreVik.Contracts.Constants.AISearch;

namespace CalreVik.BLL.Services.Scheduling.Execution.Jobs
{
	public class AiSearchIndexerJob : JobBase, IJob
	{
		#region private Fields

		private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

		private readonly IScheduleExecutionHistoriesManagementService _scheduleExecutionHistoriesManagementService;
		private readonly IAiSearchIndexerService _aiSearchIndexerService;
		private readonly ILicenceManagementService _licenceManagementService;
		private readonly IAiSearchService _aiSearchService;

		#endregion

		#region ctor

		public AiSearchIndexerJob(IScheduleExecutionStatusService scheduleExecutionStatusService, IScheduleService scheduleService, IScheduleExecutionHistoriesManagementService scheduleExecutionHistoriesManagementService, IAiSearchIndexerService aiSearchIndexerService, ILicenceManagementService licenceManagementService, IAiSearchService aiSearchService) : base(scheduleExecutionStatusService, scheduleService, scheduleExecutionHistoriesManagementService)
		{
			_scheduleExecutionHistoriesManagementService = scheduleExecutionHistoriesManagementService;
			_aiSearchIndexerService = aiSearchIndexerService;
			_licenceManagementService = licenceManagementService;
			_aiSearchService = aiSearchService;
		}

		#endregion

		#region methode

		public Task Execute(IJobExecutionContext context)
		{
			// These are nullable so the outer catch can still save an InError entry when reading
			// the id or the first save fails; whichever value was not reached is passed as null.
			long? scheduleId = null;
			long? scheduleExecutionId = null;
			// This is captured once so the start time in the first and final saves is identical.
			var executionTime = DateTime.UtcNow;

			// Both gates sit outside the try, so a disabled module or a missing index returns a
			// completed task without writing any history.
			if (!_licenceManagementService.AiSearchModuleIsActivate() || !_aiSearchService.CheckSearchIndexExists())
			{
				return Task.CompletedTask;
			}

			try
			{
				scheduleId = context.GetValue<long>("scheduleId");

				// The returned id is passed as the last argument of the later saves, so they refer
				// to this same execution.
				scheduleExecutionId = _scheduleExecutionHistoriesManagementService.Save(scheduleId, null, ScheduleExecutionStatusEnum.BeingProcessed.ToString(), null, executionTime, null, null);

				string scheduleExecutionStatus = "Ok";

				try
				{
					var result = _aiSearchIndexerService.RunIndexer();

					// A threshold result takes precedence and yields InWarning even if
					// OperationInError is also set, because the else-if is then skipped.
					if (result.Result == AiSearchIndexerResultEnum.MaximumIterationThresholdReached)
					{
						Logger.Warn("The maximum iteration threshold for the AI Search indexation scedule has been reached");

						scheduleExecutionStatus = "InWarning";
					}

					else if (result.OperationInError)
					{
						Logger.Error($"An error occurred during the AI Search indexation : {result.Exception}");

						scheduleExecutionStatus = "InError";
					}
				}

				catch (Exception ex)
				{
					// The exception is swallowed here so the final save below still records an end
					// time and the job completes normally.
					scheduleExecutionStatus = "InError";

					Logger.Error(ex, "An error occured while executing AI Search indexation job");
				}

				_scheduleExecutionHistoriesManagementService.Save(scheduleId, null, scheduleExecutionStatus, null, executionTime, DateTime.UtcNow, scheduleExecutionId);
			}

			catch (Exception ex)
			{
				Logger.Error(ex, "an error occured while executing AI Search indexation job");

				_scheduleExecutionHistoriesManagementService.Save(scheduleId, null, "InError", null, executionTime, DateTime.UtcNow, scheduleExecutionId);

				// Only failures around the history saves or reading the schedule id reach this
				// branch, and they are handed to Quartz as a faulted task.
				return Task.FromException(ex);
			}

			return Task.CompletedTask;
		}

		#endregion
	}
}
