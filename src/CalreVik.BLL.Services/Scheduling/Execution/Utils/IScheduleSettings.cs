
namespace CalreVik.BLL.Services.Scheduling.Execution.Utils
{
    /// <summary>
    /// Provide shortcut for accessing and manipulating ScheduleSettings
    /// </summary>
    public interface IScheduleSettings
    {
        /// <summary>
        /// Get only string value for connectivityExecutionLogsPath setting (should be let at "" meaning no log)
        /// </summary>
        string ConnectivityExecutionLogsPath { get; set; }
    }
}
