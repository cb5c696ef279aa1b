/*
 * Lists result statuses of a schedule execution, covering both changes (added, updated, deleted)
 * and outcomes (warning, error, ok, info).
 */
namespace CalreVik.Contracts.Constants.Scheduler;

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
