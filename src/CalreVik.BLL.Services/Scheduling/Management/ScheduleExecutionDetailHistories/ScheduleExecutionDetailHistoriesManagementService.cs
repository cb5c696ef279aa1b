/*
 * Writes detail lines under an execution history; each line holds a message, the exception text
 * and a UTC time. The lines come either from plain strings or from an error returned by the
 * connectivity API client. The second overload unpacks the error and passes it to the first, so
 * both share the same guard against a missing history id.
 */
using System;
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.BLL.Core.Services.Scheduler;
using CalreVik.BLL.Services.Connectivity.ApiClient;

namespace CalreVik.BLL.Services.Scheduling.Management.ScheduleExecutionDetailHistories
{
    /// <inheritdoc />
    public class ScheduleExecutionDetailHistoriesManagementService : IScheduleExecutionDetailHistoriesManagementService
    {
        private readonly IScheduleExecutionDetailService _scheduleExecutionDetailService;

        public ScheduleExecutionDetailHistoriesManagementService(IScheduleExecutionDetailService scheduleExecutionDetailService)
        {
            _scheduleExecutionDetailService = scheduleExecutionDetailService;
        }

        /// <summary>
        /// Nothing is written without an execution history to attach the line to.
        /// </summary>
        public void Save(long? scheduleExecutionHistoryId, string message, string exception)
        {
            if (!scheduleExecutionHistoryId.HasValue)
            {
                return;
            }
            // EventTime is taken in UTC at the moment of writing, not supplied by the caller.
            _scheduleExecutionDetailService.Save(new ScheduleExecutionDetailHistory
            {
                ScheduleExecutionHistoryId = scheduleExecutionHistoryId.Value,
                Message = message,
                Exception = exception,
                EventTime = DateTime.UtcNow
            });
        }

        /// <summary>
        /// The error title is the message and its detail the exception text.
        /// </summary>
        public void Save(long? scheduleExecutionHistoryId, ConnectivityApiError connectivityApiError)
        {
            if (connectivityApiError == null)
            {
                return;
            }
            // A null error writes nothing, and a missing history id is then dropped by the other
            // overload.
            Save(scheduleExecutionHistoryId, connectivityApiError.Title, connectivityApiError.Detail);
        }
    }
}
