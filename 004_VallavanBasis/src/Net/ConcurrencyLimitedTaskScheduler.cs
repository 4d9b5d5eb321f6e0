/*
 * Caps how many queued tasks run at once. Each queued task gets a wrapper on the default scheduler
 * that waits on a shared semaphore, runs the task and then releases its slot, so at most the
 * constructor's count execute together while the rest wait asynchronously.
 */
using System.Diagnostics.CodeAnalysis;

namespace Vallavan.Basis.Net;

public sealed class ConcurrencyLimitedTaskScheduler : TaskScheduler
{
    readonly SemaphoreSlim _semaphore;
    public ConcurrencyLimitedTaskScheduler(int maxDegreeOfParallelism)
    {
        _semaphore = new SemaphoreSlim(maxDegreeOfParallelism);
    }

    protected override IEnumerable<Task> GetScheduledTasks() => [ ];

    protected override void QueueTask(Task task)
    {
        Task.Factory.StartNew(async () =>
        {
            await _semaphore.WaitAsync();
            try
            {
                _ = TryExecuteTask(task);
            }
            #pragma warning disable CA1031
            catch (Exception ex)
            {
                Serilog.Log.Error(ex, "ConcurrencyLimitedTaskScheduler error while executing task.");
            }
            #pragma warning restore
            finally
            {
                _ = _semaphore.Release();
            }
        }, CancellationToken.None, TaskCreationOptions.DenyChildAttach, TaskScheduler.Default);
    }

    /// <summary>
    /// Refusing inline execution sends every task through QueueTask and therefore through the
    /// semaphore.
    /// </summary>
    protected override bool TryExecuteTaskInline(Task task, bool taskWasPreviouslyQueued) => false;
}
