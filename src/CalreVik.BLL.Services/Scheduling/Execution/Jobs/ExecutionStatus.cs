namespace CalreVik.BLL.Services.Scheduling.Execution.Jobs
{
    /// <summary>
    /// Outcome of a maintenance or mail job; the name is the internal name of the schedule execution status
    /// (see SchedulerExecutionStatusKeys).
    /// </summary>
    public enum ExecutionStatus
    {
        Ok,
        InError
    }
}
