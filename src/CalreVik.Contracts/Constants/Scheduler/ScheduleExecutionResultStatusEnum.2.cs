using System;

namespace CalreVik.Contracts.Constants.Scheduler
{
    [Flags]
    public enum ScheduleExecutionResultStatusEnum
    {
        /// <summary>
        /// Each status is a bit of its own; All holds every status and AllExceptDeleted every
        /// status but Deleted.
        /// </summary>
        All = 127,
        AllExceptDeleted = 125,
        Added = 1,
        Deleted = 2,
        Updated = 4,
        InError = 8,
        InWarning = 16,
        Ok = 32,
        Info = 64
    }
}
