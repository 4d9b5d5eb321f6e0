/*
 * Disposes the queue's cleanup actions as an F# async workflow. If usage.TryStartDispose refuses,
 * the workflow does nothing. An empty queue finishes at once. Otherwise every action runs through
 * Cleanup.executeMany, and CompleteDispose then clears the actions, logs the outcome and may
 * rethrow the failures. TaggedQueueAdapter lets code that has no tag add actions under a fixed
 * tag, and the IAsyncDisposable form starts this same workflow as a task.
 */
namespace Vallavan.Basis.Cleanup;

using System;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

public partial class CleanupQueue<T> : IAsyncDisposable
{
    internal sealed class TaggedQueueAdapter : ITaglessCleanupQueue
    {
        internal CleanupQueue<T> Queue;
        internal T Tag;

        void ITaglessCleanupQueue.Add(DisposeAction action)
        {
            // The synchronization context is captured when the action is added, not when it runs.
            Queue.Add(new TaggedDisposeAction<T>(Tag, action, SynchronizationContext.Current));
        }
    }

    public FSharpAsync<Unit> DisposeAsync()
    {
        var builder = ExtraTopLevelOperators.DefaultAsyncBuilder;

        if (!usage.TryStartDispose())
            return builder.Zero();

        // An empty queue is marked complete without running anything, so nothing can throw.
        if (actions.Count == 0)
        {
            usage.TryCompleteDispose();
            logger.Verbose("{Descriptor:l} was empty", descriptor);
            return builder.Zero();
        }

        logger.Debug("{Descriptor:l} dispose started", descriptor);

        // We assume `executeMany` never throws exceptions.
        var execution = Cleanup.executeMany(actions);

        // CompleteDispose runs only after the executeMany workflow finishes, and it receives that
        // workflow's result.
        return builder.Bind(
            execution,
            FSharpFunc<CleanupResult<T>, FSharpAsync<Unit>>.FromConverter(CompleteDispose));
    }

    private FSharpAsync<Unit> CompleteDispose(CleanupResult<T> result)
    {
        var builder = ExtraTopLevelOperators.DefaultAsyncBuilder;

        actions.Clear();
        // Completion is recorded before any failure is raised, so a later throw from ensureSuccess
        // still leaves the dispose marked complete.
        usage.TryCompleteDispose();
        var exceptionCount = Cleanup.countFailureExceptions(result);

        if (exceptionCount == 0)
        {
            logger.Debug("{Descriptor:l} dispose completed with success", descriptor);
        }
        else
        {
            logger.Error(
                "{Descriptor:l} dispose completed with {ExceptionCount} steps failing",
                descriptor,
                exceptionCount);

            Cleanup.logFailure(result, logger, descriptor);
        }

        return builder.Delay(FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(_ =>
        {
            // A null option counts as true, so failures are raised unless the setting is
            // explicitly false. Because this is inside Delay, the throw happens when the workflow
            // runs.
            if (raiseExceptionOnFailure == null || raiseExceptionOnFailure.Value)
                Cleanup.ensureSuccess(result);

            return builder.Zero();
        }));
    }

    async ValueTask IAsyncDisposable.DisposeAsync()
    {
        // The workflow runs with no cancellation, and its continuations run asynchronously.
        await FSharpAsync.StartAsTask(
            DisposeAsync(),
            FSharpOption<TaskCreationOptions>.Some(TaskCreationOptions.RunContinuationsAsynchronously),
            FSharpOption<CancellationToken>.Some(CancellationToken.None));
    }
}
