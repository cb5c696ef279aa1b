/*
 * Base class for the scheduled jobs that records the outcome of each run. Subclasses pass in the
 * schedule id, the UTC start time they captured and a status name, and HistorizeResult turns these
 * into a saved ScheduleExecutionHistory entry.
 */
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.BLL.Core.Services.Scheduler;
using CalreVik.BLL.Services.Scheduling.Management.ScheduleExecutionHistories;
using CalreVik.Framework.Extensions;
using System;

namespace CalreVik.BLL.Services.Scheduling.Execution.Jobs
{
    public abstract class JobBase
    {
        private readonly IScheduleExecutionStatusService _scheduleExecutionStatusService;
        private readonly IScheduleService _scheduleService;
        private readonly IScheduleExecutionHistoriesManagementService _scheduleExecutionHistoriesManagementService;

        public JobBase(
            IScheduleExecutionStatusService scheduleExecutionStatusService,
            IScheduleService scheduleService,
            IScheduleExecutionHistoriesManagementService scheduleExecutionHistoriesManagementService)
        {
            _scheduleExecutionStatusService = scheduleExecutionStatusService;
            _scheduleService = scheduleService;
            _scheduleExecutionHistoriesManagementService = scheduleExecutionHistoriesManagementService;
        }

        protected void HistorizeResult(long scheduleId, DateTime startTime, string executionStatus)
        {
            // The status is looked up by name, so the string must match a stored status, as the
            // ExecutionStatus names the jobs pass do. GetValueOrThrow throws if the entity has no
            // Id.
            var executionStatusEntity = _scheduleExecutionStatusService.GetByName(executionStatus);
            // EndTime is taken when the result is historized, and UserId stays null for these
            // scheduled runs.
            var scheduleExecutionHistoryItem = new ScheduleExecutionHistory(_scheduleExecutionStatusService, _scheduleService)
            {
                StartTime = startTime,
                EndTime = System.DateTime.UtcNow,
                ScheduleId = scheduleId,
                UserId = null,
                ScheduleExecutionStatusId = executionStatusEntity.Id.GetValueOrThrow("Unknown ScheduleExecutionStatus : " + executionStatus)
            };

            _scheduleExecutionHistoriesManagementService.Save(scheduleExecutionHistoryItem);
        }
    }
}
