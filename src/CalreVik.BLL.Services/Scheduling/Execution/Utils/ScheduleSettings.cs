/*
 * Holds the configured path for connectivity execution log files.
 */
namespace CalreVik.BLL.Services.Scheduling.Execution.Utils
{
    public class ScheduleSettings : IScheduleSettings
    {
        public string ConnectivityExecutionLogsPath { get; set; }
    }
}
