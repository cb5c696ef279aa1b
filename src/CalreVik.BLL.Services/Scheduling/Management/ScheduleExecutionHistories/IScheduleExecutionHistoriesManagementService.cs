/*
 * Declares two ways to save a schedule execution history: from its separate values, or as a
 * ready-made entity.
 */
using System;
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.Contracts.Constants.Scheduler;

namespace CalreVik.BLL.Services.Scheduling.Management.ScheduleExecutionHistories
{
    public interface IScheduleExecutionHistoriesManagementService
    {
        /// <summary>
        /// Returns a long?, the same type the detail-history Save methods take as
        /// scheduleExecutionHistoryId; the follow-up id, start and end times and execution id
        /// default to null.
        /// </summary>
        long? Save(long? scheduleId, long? userId, string executionStatusInternalName, Guid? connectivityFollowUpProcessingId = null,
            DateTime? startTime = null,
            DateTime? endTime = null,
            long? scheduleExecutionId = null);

        void Save(ScheduleExecutionHistory scheduleExecutionHistory);
    }
}
