/*
 * Queue and hosted-service pair for the second, processing stage of connectivity work. It follows
 * the in-progress pair's pattern: a Debug log line on each enqueue and dequeue, with everything
 * else left to the base classes. It has no cancellation-source overrides.
 */
using CalreVik.Framework.BackgroundQueuedProcessing;
using NLog;
using System.Threading;
using System.Threading.Tasks;

namespace CalreVik.BLL.Services.Connectivity.BackgroundProcessing
{
    public class ConnectivityProcessingBackgroundTaskQueue : BackgroundTaskQueue
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        public override void QueueBackgroundWorkItem(System.Func<CancellationToken, Task> workItem)
        {
            Logger.Debug("Adding new task to connectivity processing backgroud task queue");
            base.QueueBackgroundWorkItem(workItem);
        }

        /// <summary>
        /// Logged when the dequeue is requested, not when an item arrives, because the base task is
        /// returned unawaited.
        /// </summary>
        public override Task<System.Func<CancellationToken, Task>> DequeueAsync(CancellationToken cancellationToken)
        {
            Logger.Debug("Removing task from connectivity processing backgroud task queue");
            return base.DequeueAsync(cancellationToken);
        }
    }

    /// <summary>
    /// The constructor parameter type ties this service to the processing queue.
    /// </summary>
    public class ConnectivityProcessingQueuedHostedService : QueuedHostedService
    {
        public ConnectivityProcessingQueuedHostedService(ConnectivityProcessingBackgroundTaskQueue connectivityProcessingBackgroundTaskQueue)
            : base(connectivityProcessingBackgroundTaskQueue)
        {
        }
    }
}
