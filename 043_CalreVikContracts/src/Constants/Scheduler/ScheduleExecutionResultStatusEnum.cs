using System;

namespace CalreVik.Contracts.Constants.Scheduler
{
    [Flags]
    public enum ScheduleExecutionResultStatusEnum
    {
        /// <summary>
        /// All and AllExceptDeleted are both 7, so they compare equal.
        /// </summary>
        All = 7,
        AllExceptDeleted = 7,
        Added = 0,
        Deleted = 1,
        Updated = 2,
        InError = 3,
        InWarning = 4,
        Ok = 5,
        Info = 6
    }
}
