/*
 * Contract for a disposable queue of cancellable async work items, which producers add and a
 * consumer takes through DequeueAsync.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace CalreVik.Framework.BackgroundQueuedProcessing
{
    public interface IBackgroundTaskQueue: IDisposable
    {
        void QueueBackgroundWorkItem(Func<CancellationToken, Task> workItem);

        Task<Func<CancellationToken, Task>> DequeueAsync(
            CancellationToken cancellationToken);
    }
}
