using System;

namespace CalreVik.Contracts.Constants.Scheduler
{
    [Flags]
    public enum ScheduleExecutionResultStatusEnum
    {
        /// <summary>
        /// AllExceptDeleted has a value of its own, distinct from All and from every single status.
        /// </summary>
        All = 7,
        AllExceptDeleted = 8,
        Added = 0,
        Deleted = 1,
        Updated = 2,
        InError = 3,
        InWarning = 4,
        Ok = 5,
        Info = 6
    }
}
