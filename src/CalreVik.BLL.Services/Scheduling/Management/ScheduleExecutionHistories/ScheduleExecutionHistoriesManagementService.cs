/*
 * Creates or updates the history row of one schedule run and resolves its status by internal name.
 * An existing row is found either by its own id or by the connectivity run's follow-up id within
 * the schedule. Callers can thus report a run over several calls, each call changing only the
 * values it passes, and reuse the returned id.
 */
using System;
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.BLL.Core.Services.Scheduler;
using CalreVik.Framework.Exceptions.Technical;

namespace CalreVik.BLL.Services.Scheduling.Management.ScheduleExecutionHistories
{
    /// <inheritdoc />
    public class ScheduleExecutionHistoriesManagementService : IScheduleExecutionHistoriesManagementService
    {
        private readonly IScheduleExecutionService _scheduleExecutionService;
        private readonly IScheduleExecutionStatusService _scheduleExecutionStatusService;
        private readonly IScheduleService _scheduleService;

        public ScheduleExecutionHistoriesManagementService(IScheduleExecutionService scheduleExecutionService,
            IScheduleExecutionStatusService scheduleExecutionStatusService, IScheduleService scheduleService)
        {
            _scheduleExecutionService = scheduleExecutionService;
            _scheduleExecutionStatusService = scheduleExecutionStatusService;
            _scheduleService = scheduleService;
        }

        /// <summary>
        /// Updates the entry given by its id, else the entry of the same connectivity run (follow up id) of the
        /// schedule, else creates one. Times left null keep their stored value.
        /// </summary>
        public long? Save(long? scheduleId, long? userId, string executionStatusInternalName, Guid? connectivityFollowUpProcessingId = null,
            DateTime? startTime = null, DateTime? endTime = null, long? scheduleExecutionId = null)
        {
            // An unknown status name throws before any row is looked up, so nothing is saved.
            var status = _scheduleExecutionStatusService.GetByName(executionStatusInternalName)
                         ?? throw new TechnicalException(TechnicalExceptionCodesEnum.ObjectNotFound,
                             "Schedule execution status " + executionStatusInternalName + " not found");

            ScheduleExecutionHistory history = null;
            // An explicit id wins. The follow-up lookup is used only when no id is given and both
            // the follow-up id and the schedule id are known.
            if (scheduleExecutionId.HasValue)
            {
                history = _scheduleExecutionService.GetById(scheduleExecutionId.Value, true);
            }
            else if (connectivityFollowUpProcessingId.HasValue && scheduleId.HasValue)
            {
                history = _scheduleExecutionService.GetByConnectivityFollowUpProcessingId(connectivityFollowUpProcessingId, scheduleId.Value);
            }
            history ??= new ScheduleExecutionHistory(_scheduleExecutionStatusService, _scheduleService);

            history.ScheduleId = scheduleId ?? history.ScheduleId;
            // UserId and the status are always overwritten, even with null; the other fields keep
            // their stored values when their argument is null. Example: a first call with schedule
            // 5, status Running, follow-up G and start T creates the row. A later call with 5,
            // Success, G and end E finds that row by G, keeps T and sets E.
            history.UserId = userId;
            history.ScheduleExecutionStatusId = status.Id.Value;
            history.ConnectivityFollowUpProcessingId = connectivityFollowUpProcessingId ?? history.ConnectivityFollowUpProcessingId;
            history.StartTime = startTime ?? history.StartTime;
            history.EndTime = endTime ?? history.EndTime;

            _scheduleExecutionService.Save(history);
            // Returns the Id the history holds after Save, so the caller can pass it back as
            // scheduleExecutionId on later calls.
            return history.Id;
        }

        public void Save(ScheduleExecutionHistory scheduleExecutionHistory)
        {
            _scheduleExecutionService.Save(scheduleExecutionHistory);
        }
    }
}
