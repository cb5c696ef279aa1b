/*
 * Physically deletes the schedules returned by GetAllDeleted, one at a time, through the schedules
 * management service. A failure on one schedule is logged and raises a shared error flag, so the
 * remaining schedules are still processed and the run is historized through JobBase as InError
 * instead of Ok. Any exception outside the loop is historized as InError and returned as a faulted
 * task.
 */
using CalreVik.BLL.Core.Services.Scheduler;
using CalreVik.BLL.Services.Logs.Application;
using CalreVik.BLL.Services.Scheduling.Execution.Extensions;
using CalreVik.BLL.Services.Scheduling.Management.ScheduleExecutionHistories;
using CalreVik.BLL.Services.Scheduling.Management.Schedules;
using NLog;
using Quartz;
using System.Linq;
using System.Threading.Tasks;

namespace CalreVik.BLL.Services.Scheduling.Execution.Jobs
{
    public sealed class ScheduleCleanupJob : JobBase, IJob
    {

        /// <summary>
        /// Gets the logger instance.
        /// </summary>
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// This class keeps its own reference because the one in JobBase is private.
        /// </summary>
        private readonly IScheduleService _scheduleService;
        private readonly IApplicationLogsService _applicationLogsService;
        private readonly ISchedulesManagementService _schedulesManagementService;

        public ScheduleCleanupJob(
            IScheduleExecutionStatusService scheduleExecutionStatusService,
            IScheduleService scheduleService,
            IScheduleExecutionHistoriesManagementService scheduleExecutionHistoriesManagementService,
            IApplicationLogsService applicationLogsService,
            ISchedulesManagementService schedulesManagementService) : base(scheduleExecutionStatusService, scheduleService, scheduleExecutionHistoriesManagementService)
        {
            _scheduleService = scheduleService;
            _applicationLogsService = applicationLogsService;
            _schedulesManagementService = schedulesManagementService;
        }

        public Task Execute(IJobExecutionContext context)
        {
            long? scheduleId = null;
            var executionStartTimeUtc = System.DateTime.UtcNow;
            try
            {
                scheduleId = context.GetValue<long>(JobExecutionContextExtensions.ScheduleId);

                // The list is materialized once, so the emptiness check and the loop work on the
                // same schedules.
                var schedules = _scheduleService.GetAllDeleted().ToList();

                // With nothing to delete, the method returns early and writes no history entry for
                // this run.
                if (!schedules.Any())
                {
                    Logger.Info("No change detected for this schedule cleanup");
                    return Task.CompletedTask;
                }

                bool error = false;

                var logs = _applicationLogsService.GetLogsList(LogsFileType.Exports.ToString()).ToList();

                foreach (var schedule in schedules)
                {
                    // error is passed by reference and is only ever set to true, so one failed
                    // schedule makes the whole run InError.
                    CleanUpSchedule(schedule, ref error);
                }

                var executionStatus = !error ? ExecutionStatus.Ok : ExecutionStatus.InError;
                HistorizeResult(scheduleId.Value, executionStartTimeUtc, executionStatus.ToString());
            }

            catch (System.Exception exception)
            {
                HistorizeResult(scheduleId.Value, executionStartTimeUtc, ExecutionStatus.InError.ToString());
                Logger.Error(exception, "an error occured while executing cleanup schedule job");
                return System.Threading.Tasks.Task.FromException(exception);
            }

            return System.Threading.Tasks.Task.CompletedTask;
        }

        /// <summary>
        /// Catches each deletion failure and logs the schedule id with the exception message
        /// instead of rethrowing, which keeps the loop in Execute going.
        /// </summary>
        private void CleanUpSchedule(Core.Entities.Scheduler.Schedule schedule, ref bool error)
        {
            try
            {
                _schedulesManagementService.DeletePhysical(schedule.Id);
            }
            catch (System.Exception exception)
            {
                Logger.Error($"Unable to delete physically the schedule with id : {schedule.Id} - Message :  {exception.Message}");
                error = true;
            }
        }
    }
}
