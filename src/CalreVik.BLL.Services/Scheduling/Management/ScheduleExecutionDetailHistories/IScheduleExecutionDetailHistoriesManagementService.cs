/*
 * Records detail lines against a schedule execution history, either from message and exception
 * text or from a ConnectivityApiError.
 */
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.BLL.Services.Connectivity.ApiClient;

namespace CalreVik.BLL.Services.Scheduling.Management.ScheduleExecutionDetailHistories
{
    public interface IScheduleExecutionDetailHistoriesManagementService
    {
        void Save(long? scheduleExecutionHistoryId, string message, string exception);
        void Save(long? scheduleExecutionHistoryId, ConnectivityApiError connectivityApiError);
    }
}
