/*
 * Status strings for the results of a schedule run. InWarning, InError and Ok have the same text
 * as in SchedulerExecutionStatusKeys, so the two sets overlap.
 */
namespace CalreVik.Contracts.Constants.Scheduler
{
    public class ScheduleExecutionResultStatusKeys
    {
        public const string Added = "Added";
        public const string Updated = "Updated";
        public const string Deleted = "Deleted";
        public const string InWarning = "InWarning";
        public const string InError = "InError";
        public const string Ok = "Ok";
        public const string Info = "Info";
    }
}
