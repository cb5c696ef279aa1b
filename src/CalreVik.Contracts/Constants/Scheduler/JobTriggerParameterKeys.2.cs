/*
 * Parameter names for job triggers, written in lower camel case, unlike most other key classes
 * here.
 */
namespace CalreVik.Contracts.Constants.Scheduler
{
    public class JobTriggerParameterKeys
    {
        public const string ScheduleId = "scheduleId";
        public const string ScheduleExecutionId = "scheduleExecutionId";
        public const string UserId = "userId";

    }
}
