/*
 * Queues asynchronous work items for a hosted worker and keeps a registry of cancellation token
 * sources by schedule id. Producers call QueueBackgroundWorkItem, which enqueues a delegate and
 * then releases a semaphore. The worker loop in QueuedHostedService awaits DequeueAsync, which
 * waits on that semaphore before taking one item, and runs the item with the host's stopping
 * token. The semaphore count therefore tracks how many items are waiting. The cancellation
 * registry is separate from the queue and lets callers register, look up or drop a source by
 * schedule id.
 */
using NLog;
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace CalreVik.Framework.BackgroundQueuedProcessing
{

    public class BackgroundTaskQueue : IBackgroundTaskQueue
    {
        private readonly ConcurrentQueue<Func<CancellationToken, Task>> _workItems =
           new ConcurrentQueue<Func<CancellationToken, Task>>();
        /// <summary>
        /// Starts at zero so DequeueAsync blocks until the first Release. Each Release lets one
        /// waiter through.
        /// </summary>
        private readonly SemaphoreSlim _signal = new SemaphoreSlim(0);
        private readonly ConcurrentDictionary<long, CancellationTokenSource> _dictionnaryCancelationTokenByScheduleId = new ConcurrentDictionary<long, CancellationTokenSource>();

        public virtual void QueueBackgroundWorkItem(Func<CancellationToken, Task> workItem)
        {
            if (workItem == null)
            {
                throw new ArgumentNullException(nameof(workItem));
            }

            // Enqueue runs before Release so that the consumer woken by the signal finds an item
            // to dequeue.
            _workItems.Enqueue(workItem);
            _signal.Release();

        }

        public virtual async Task<Func<CancellationToken, Task>> DequeueAsync(CancellationToken cancellationToken)
        {
            await _signal.WaitAsync(cancellationToken);
            _workItems.TryDequeue(out var workItem);

            return workItem;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                _signal.Dispose();
            }
        }

        public virtual void AddCancelationTokenByScheduleId(
            long scheduleId, CancellationTokenSource cancellationTokenSource)
        {
            // TryAdd leaves an existing entry untouched, so when the same schedule id is
            // registered twice the first source is kept and the second is ignored.
            _dictionnaryCancelationTokenByScheduleId.TryAdd(scheduleId, cancellationTokenSource);
        }

        public virtual CancellationTokenSource GetCancelationToken(long scheduleId)
        {
            // An absent id yields the default pair, whose Value is null, so callers get null
            // rather than an exception.
            return _dictionnaryCancelationTokenByScheduleId.FirstOrDefault(k => k.Key == scheduleId).Value;
        }
        public virtual void RemoveCancelationTokenByScheduleId(
            long scheduleId, CancellationTokenSource cancellationTokenSource)
        {
            _dictionnaryCancelationTokenByScheduleId.TryRemove(scheduleId, out _);
        }

    }


    /// <summary>
    /// Run background process based on the queued task
    /// </summary>
    public class QueuedHostedService : Microsoft.Extensions.Hosting.BackgroundService
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
        private readonly IBackgroundTaskQueue _taskQueue;

        protected QueuedHostedService(IBackgroundTaskQueue taskQueue)
        {
            _taskQueue = taskQueue;
        }

        protected override async Task ExecuteAsync(CancellationToken stoppingToken)
        {
            Logger.Info("Queued Hosted Service is running.");
            await this.BackgroundProcessing(stoppingToken);
            
        }

        private async Task BackgroundProcessing(CancellationToken stoppingToken)
        {
            while (!stoppingToken.IsCancellationRequested)
            {
                // This await sits outside the try block. When stoppingToken is cancelled,
                // WaitAsync throws OperationCanceledException, which leaves the loop and ends
                // ExecuteAsync.
                var workItem =
                    await _taskQueue.DequeueAsync(
                        stoppingToken);


                // Exceptions from a work item are logged and swallowed so that one failing item
                // does not stop later items from running.
                try
                {
                    await workItem(stoppingToken);
                }
                catch (Exception ex)
                {
                    Logger.Error(ex,
                        "Error occurred executing {WorkItem}.", nameof(workItem));
                }
            }
        }

        public override async Task StopAsync(CancellationToken stoppingToken)
        {
            Logger.Info("Queued Hosted Service is stopping.");
            await base.StopAsync(stoppingToken);
        }
    }
}
