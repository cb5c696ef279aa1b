namespace CalreVik.BLL.Services.Scheduling.Management.ScheduleExecutionHistories
{
    /// <summary>
    /// Schedule execution statuses written by the connectivity job and the scheduling start-up; the name is
    /// the internal name of the status (see SchedulerExecutionStatusKeys).
    /// </summary>
    public enum ScheduleExecutionStatusEnum
    {
        AwaitingProcessing,
        InError,
        AgentUnavailable,
        Aborted,
        BeingProcessed
    }
}
