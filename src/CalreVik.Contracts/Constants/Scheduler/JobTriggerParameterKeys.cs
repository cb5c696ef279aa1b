/*
 * Names the schedule, execution and user parameters of a job trigger, in camelCase unlike the
 * PascalCase values elsewhere.
 */
namespace CalreVik.Contracts.Constants.Scheduler;

public class JobTriggerParameterKeys
{
    public const string ScheduleId = "scheduleId";
    public const string ScheduleExecutionId = "scheduleExecutionId";
    public const string UserId = "userId";
}
