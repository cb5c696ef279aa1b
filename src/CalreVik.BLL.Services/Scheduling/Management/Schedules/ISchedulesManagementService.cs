using CalreVik.BLL.Services.Globalization.Attributes;
using CalreVik.BLL.Services.NavigationContext;
using System.Collections.Generic;

namespace CalreVik.BLL.Services.Scheduling.Management.Schedules
{
    /// <summary>
    /// Results of schedule management; each value maps to a localized message key.
    /// </summary>
    public enum ScheduleManagementResultEnum
    {
        [LocalizedDescription("Enum.ScheduleManagementResult", "addSuccess")]

        AddSuccess,
        [LocalizedDescription("Enum.ScheduleManagementResult", "addError")]
        AddError,
        [LocalizedDescription("Enum.ScheduleManagementResult", "updateSuccess")]
        UpdateSuccess,
        [LocalizedDescription("Enum.ScheduleManagementResult", "updateError")]
        UpdateError,
        [LocalizedDescription("Enum.ScheduleManagementResult", "error")]
        Error,
        [LocalizedDescription("Enum.ScheduleManagementResult", "deleteSuccess")]
        DeleteSuccess,
        [LocalizedDescription("Enum.ScheduleManagementResult", "deleteError")]
        DeleteError
    }

    /// <summary>
    /// A service to manage schedule management metier
    /// </summary>
    public interface ISchedulesManagementService
    {
        /// <summary>
        /// Save a schedule with the associated entities (including executions, triggers ...)
        /// </summary>
        /// <param name="schedulesEntry"></param>
        /// <returns></returns>
        ScheduleManagementResult Save(SchedulesEntry schedulesEntry);

        /// <summary>
        /// The logical delete takes the user id and returns a result; the physical delete takes no
        /// user and returns nothing.
        /// </summary>
        ScheduleManagementResult DeleteLogical(long? scheduleId, long? userId);
        void DeletePhysical(long? scheduleId);

        /// <summary>
        /// Disable or Enable schedule with the associated entities
        /// </summary>
        /// <param name="scheduleId"></param>
        void DisableOrEnable(long? scheduleId);
        void DisableOrEnable(IEnumerable<long> scheduleIds);
        /// <summary>
        /// Priorities are keyed by schedule id; the executor documents them as ranging from 0 to
        /// 100.
        /// </summary>
        void UpdatePriorities(Dictionary<long, int> priorityByScheduleId);

        /// <summary>
        /// Update triggers with the associated entities
        /// </summary>
        /// <param name="schedulesEntry"></param>
        void UpdateTriggers(IEnumerable<long> scheduleIds, SchedulesEntry schedulesEntry);

        /// <summary>
        /// Single schedule form of UpdateTriggers; despite its name, scheduleIds holds one nullable
        /// id.
        /// </summary>
        void UpdateTrigger(long? scheduleIds, SchedulesEntry schedulesEntry);

        /// <summary>
        /// Attaches a connection to a schedule.
        /// </summary>
        void LinkConnectionToSchedule(long scheduleId, long connectionId);
    }
}
