/*
 * Declares two ways to enqueue a schedule. One takes a nullable schedule execution id, and the
 * other takes a follow-up Guid plus a caller-supplied CancellationTokenSource.
 */
using System.Threading;
using CalreVik.BLL.Core.Entities.Scheduler;

namespace CalreVik.BLL.Services.Connectivity.BackgroundProcessing;

public interface IConnectivityTaskQueueManager
{
    void EnqueueScheduleInConnectivityInProgressQueue(Schedule schedule, long? userId, long? scheduleExecutionId);

    void EnqueueScheduleInConnectivityProcessingTaskQueue(Guid connectivityFollowUpGuid, Schedule schedule, long? userId, CancellationTokenSource cancellationTokenSource);
}
