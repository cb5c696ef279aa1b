namespace CalreVik.BLL.Services.Scheduling.Management.ScheduleAgent
{
    /// <summary>
    /// Outcome of one schedule agent operation.
    /// </summary>
    public class ScheduleAgentManagementResult
    {
        public long? ScheduleAgentId { get; set; }
        public string ScheduleAgentLabelName { get; set; }
        public ScheduleAgentManagementResultEnum ScheduleAgentManagementResultEnum { get; set; }
    }
}
