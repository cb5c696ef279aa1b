/*
 * Keeps a thread-safe queue of asynchronous work items for a background consumer, plus a separate
 * registry of cancellation sources keyed by schedule id. Producers enqueue an item and then
 * release the semaphore once. A consumer awaits the semaphore before taking from the queue, so
 * each release lets exactly one dequeue through. Dispose releases only the semaphore.
 */
using NLog;
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace CalreVik.Framework.BackgroundQueuedProcessing
{
    public class BackgroundTaskQueue : IBackgroundTaskQueue, IDisposable
	{
		#region Fields

		private readonly ConcurrentQueue<Func<CancellationToken, Task>> _workItems = new ConcurrentQueue<Func<CancellationToken, Task>>();
		/// <summary>
		/// Starts at zero, so its count tracks items queued but not yet claimed, and consumers
		/// block while it is zero.
		/// </summary>
		private readonly SemaphoreSlim _signal = new SemaphoreSlim(0);
        private readonly ConcurrentDictionary<long, CancellationTokenSource> _dictionnaryCancelationTokenByScheduleId= new ConcurrentDictionary<long, CancellationTokenSource>();
		
		private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

		#endregion

		#region Public methods

		public virtual void QueueBackgroundWorkItem(Func<CancellationToken, Task> workItem)
		{
            if (workItem == null)
			{
				throw new ArgumentNullException(nameof(workItem));
			}

			// Add workitem to the concurent queue
			_workItems.Enqueue(workItem);

			Logger.Trace("Work item queued. Total items in queue: {0}", _workItems.Count);
			// signal the background processor to dequeue this work item
			_signal.Release();
		}

		public virtual async Task<Func<CancellationToken, Task>> DequeueAsync(CancellationToken cancellationToken)
		{
			Logger.Trace("Attempting to dequeue a work item.", _workItems.Count);

			// Waiting first means TryDequeue runs only after a matching Release, so an item is
			// present. If the token is cancelled, WaitAsync throws OperationCanceledException and
			// nothing is removed.
			await _signal.WaitAsync(cancellationToken);

			Logger.Trace("Before Dequeued. Current queue count: {0}", _workItems.Count);

			// return the dequeued work item
			_workItems.TryDequeue(out var workItem);
			Logger.Trace("Dequeued a work item. Remaining items in queue: {0}", _workItems?.Count);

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

        /// <summary>
        /// Register the cancellation token source of a task by its schedule id
        /// </summary>
        public virtual void AddCancelationTokenByScheduleId(long scheduleId, CancellationTokenSource cancellationTokenSource)
        {
            // TryAdd keeps any source already registered under the same id and returns false,
            // which is ignored here.
            _dictionnaryCancelationTokenByScheduleId.TryAdd(scheduleId, cancellationTokenSource);
        }
	    public virtual CancellationTokenSource GetCancelationToken(long scheduleId)
	    {
	        // Scans all entries rather than indexing by key; an unknown id yields the default
	        // pair, whose Value is null.
	        return _dictionnaryCancelationTokenByScheduleId.FirstOrDefault(k => k.Key == scheduleId).Value;
	    }
	    public virtual void RemoveCancelationTokenByScheduleId(long scheduleId, CancellationTokenSource cancellationTokenSource)
	    {
            // The entry is removed by id alone.
            _dictionnaryCancelationTokenByScheduleId.TryRemove(scheduleId, out _);
	    }

		#endregion
	}
}
