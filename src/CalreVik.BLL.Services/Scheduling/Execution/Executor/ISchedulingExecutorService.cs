using System.Collections.Generic;
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.BLL.Services.Globalization.Attributes;

namespace CalreVik.BLL.Services.Scheduling.Execution.Executor
{
    /// <summary>
    /// Results of executor operations. The attributes map each value to a localized message; every
    /// failure shares the generic error message.
    /// </summary>
    public enum SchedulingExecutorServiceResultEnum
    {
        [LocalizedDescription("ScheduleExecution","scheduleDisableSuccessMessage")]
        DisableSuccess,

        [LocalizedDescription("ScheduleExecution","scheduleEnableSuccessMessage")]
        EnableSuccess,

        [LocalizedDescription("ScheduleExecution","scheduleRunSuccessMessage")]
        RunSuccess,

        [LocalizedDescription("ScheduleExecution","scheduleAbortSuccessMessage")]
        AbortSuccess,

        [LocalizedDescription("ScheduleExecution","schedulePrioritySuccessMessage")]
        UpdatePrioritySuccess,

        /// <summary>
        /// The single failure code for every operation, so the cause has to come from elsewhere
        /// than this value.
        /// </summary>
        [LocalizedDescription("Generic.Errors","error")]
        Error
    }

    /// <summary>
    /// Service allowing to take on schedules (in other words, modify or abort ongoing)
    /// </summary>
    public interface ISchedulingExecutorService
    {
        /// <summary>
        /// Ask for schedule(s) to be run
        /// They can be shifted to pending or running depending on several factors
        /// </summary>
        /// <param name="scheduleIds"></param>
        /// <returns></returns>
        IEnumerable<SchedulingExecutorServiceResult> Run(IList<long> scheduleIds, long? userId, bool forceImmediate = false, bool fromScheduleCreation = false);

        /// <summary>
        /// Set given priorities (ranging from 0 to 100) of the schedules
        /// </summary>
        /// <param name="priorityByScheduleIds"></param>
        /// <returns></returns>
        IEnumerable<SchedulingExecutorServiceResult> SetPriorities(Dictionary<long, int> priorityByScheduleIds);

        /// <summary>
        /// Disable or enable schedules or change their state (if already disabled)
        /// </summary>
        /// <param name="scheduleIds"></param>
        /// <returns></returns>
        IEnumerable<SchedulingExecutorServiceResult> DisableOrEnable(IList<long> scheduleIds, bool changeState = true);

        /// <summary>
        /// Refresh the given schedules
        /// </summary>
        /// <param name="scheduleIds"></param>
        void Refresh(IList<long> scheduleIds, long? userId);


        /// <summary>
        /// Abort the schedules, depending on their individual state - cannot be aborted if success or failed
        /// </summary>
        /// <param name="scheduleIds"></param>
        /// <returns></returns>
        IEnumerable<SchedulingExecutorServiceResult> Abort(IEnumerable<long> scheduleIds, long userId);

    }
}
