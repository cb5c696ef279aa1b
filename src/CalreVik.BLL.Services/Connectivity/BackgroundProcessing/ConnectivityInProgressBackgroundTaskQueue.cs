/*
 * Two queue types for in-progress connectivity work: a BackgroundTaskQueue subclass and a
 * QueuedHostedService subclass. The queue writes a Debug log line on each enqueue and dequeue,
 * then hands the call to the base class. Its schedule-id cancellation-source methods pass straight
 * through to the base. The hosted service's constructor takes this concrete queue type, so it is
 * tied to this queue and not to any other BackgroundTaskQueue subclass.
 */
using CalreVik.Framework.BackgroundQueuedProcessing;
using NLog;
using System.Threading;
using System.Threading.Tasks;

namespace CalreVik.BLL.Services.Connectivity.BackgroundProcessing
{
    public class ConnectivityInProgressBackgroundTaskQueue : BackgroundTaskQueue
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        public override void QueueBackgroundWorkItem(System.Func<CancellationToken, Task> workItem)
        {
            Logger.Debug("Adding new task to connectivity in progress background task queue");
            base.QueueBackgroundWorkItem(workItem);
        }

        /// <summary>
        /// The log line is written as soon as a dequeue is requested, before the base task
        /// completes, so it can appear well before an item is actually available.
        /// </summary>
        public override Task<System.Func<CancellationToken, Task>> DequeueAsync(CancellationToken cancellationToken)
        {
            Logger.Debug("Removing task from connectivity in progress background task queue");
            return base.DequeueAsync(cancellationToken);
        }

        /// <summary>
        /// These overrides only delegate; the manager registers a source here before queueing and
        /// looks it up when the queued item runs.
        /// </summary>
        public override void AddCancelationTokenByScheduleId(long scheduleId, CancellationTokenSource cancellationTokenSource)
        {
            base.AddCancelationTokenByScheduleId(scheduleId, cancellationTokenSource);
        }

        public override CancellationTokenSource GetCancelationToken(long scheduleId)
        {
            return base.GetCancelationToken(scheduleId);
        }

        public override void RemoveCancelationTokenByScheduleId(long scheduleId, CancellationTokenSource cancellationTokenSource)
        {
            base.RemoveCancelationTokenByScheduleId(scheduleId, cancellationTokenSource);
        }
    }
    /// <summary>
    /// Binds the base hosted service to the in-progress queue through the constructor's parameter
    /// type.
    /// </summary>
    public class ConnectivityInProgressQueuedHostedService : QueuedHostedService
    {
        public ConnectivityInProgressQueuedHostedService(ConnectivityInProgressBackgroundTaskQueue connectivityInProgressTaskQueue)
            : base(connectivityInProgressTaskQueue)
        {
        }
    }
}
