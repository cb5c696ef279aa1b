/*
 * Declares one call that returns connectivity statistics for a nullable schedule execution id.
 */
namespace CalreVik.BLL.Services.Connectivity.Statistics;

public interface IConnectivityStatisticsService
{
    ConnectivityStatisticsResult GetConnectivityStatistics(long? scheduleExecutionId);
}
