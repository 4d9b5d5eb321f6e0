/*
 * Extension helpers for tasks, cancellation sources, progress reporters and observables. The probe
 * methods wait on a task for a limited time and turn the outcome into a TaskProbe value: Ok,
 * Timeout or Exception. The async and F# async probe forms build on the task-based one. The
 * generator helpers run a function and push its value or exception into a TaskCompletionSource.
 * ToTaskWithProgress turns an observable into a Task by subscribing a ProgressObserver, which
 * forwards each element to an optional progress sink and completes or faults the shared completion
 * source.
 */
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Vallavan.Basis.Tasks;

[CompilationMapping(SourceConstructFlags.Module), AutoOpen]
public static class Typex_Concurrency
{
    /// <summary>
    /// Cancel and Dispose sit inside a Lazy, so forcing the value runs them once, and later
    /// forcings reuse the cached result instead of touching the source again.
    /// </summary>
    public static Lazy<Unit> CreateCancelOnce(this CancellationTokenSource @this)
        => LazyExtensions.Create(FSharpFunc<Unit, Unit>.FromConverter(delegate (Unit unitVar) {
            @this.Cancel();
            @this.Dispose();
            return null;
        }));

    public static async Task AnyCompletesAsync(this Task task1, Task task2)
    {
        // WhenAny hands back whichever task finished first, and awaiting it again rethrows that
        // task's fault or cancellation. The slower task is left running.
        var first_task = await Task.WhenAny(task1, task2).ConfigureAwait(false);
        await first_task.ConfigureAwait(false);
    }

    public static async Task AnyThenAllAsync(this Task task1, Task task2)
    {
        var first_task = await Task.WhenAny(task1, task2).ConfigureAwait(false);
        await first_task.ConfigureAwait(false);
        // This line is reached only if the first finisher succeeded. It then waits for both tasks,
        // so a fault in the slower one surfaces here.
        await Task.WhenAll(task1, task2).ConfigureAwait(false);
    }

    public static TaskProbe<TResult> ProbeWithTimeout<TResult>(this Task<TResult> @this, TimeSpan timeout)
    {
        bool timedOut = false;
        Exception? exn = null;
        // Wait returns false when the timeout elapses. A faulted or cancelled task makes Wait
        // throw an AggregateException, which is captured here instead of escaping.
        try { timedOut = !@this.Wait(timeout); }
        catch (Exception ex)
        {
            exn = ex;
        }
        if (timedOut)
        {
            return TaskProbe<TResult>.NewTimeout(timeout);
        }
        if (exn is not null) { return TaskProbe<TResult>.NewException(exn); }
        if (@this.IsFaulted) { return TaskProbe<TResult>.NewException(@this.Exception); }
        // Wait returned true without throwing, so the task has run to completion and Result does
        // not block.
        return TaskProbe<TResult>.NewOk(@this.Result);
    }

    public static async Task<TaskProbe<TResult>> ProbeWithTimeoutAsync<TResult>(this Task<TResult> @this, TimeSpan timeout)
    {
        TaskProbe<TResult> result;
        try
        {
            // WaitAsync throws TimeoutException when the limit passes first. A TimeoutException
            // thrown by the task itself is also reported as Timeout. Any other task exception is
            // rethrown by await and lands in the general catch.
            var obj = await @this.WaitAsync(timeout).ConfigureAwait(false);
            result = TaskProbe<TResult>.NewOk(obj);
        }
        catch (TimeoutException)
        {
            result = TaskProbe<TResult>.NewTimeout(timeout);
        }
        catch (Exception ex)
        {
            result = TaskProbe<TResult>.NewException(ex);
        }
        return result;
    }

    public static FSharpAsync<TaskProbe<TResult>> ProbeWithTimeoutFsAsync<TResult>(this Task<TResult> @this, TimeSpan timeout)
    {
        // Delay postpones the call to ProbeWithTimeoutAsync until the F# async is started, so each
        // run begins its own wait with a fresh timeout.
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(
            FSharpFunc<Unit, FSharpAsync<TaskProbe<TResult>>>.FromConverter(delegate (Unit unitVar)
            {
                return FSharpAsync.AwaitTask(@this.ProbeWithTimeoutAsync(timeout));
            }));
    }

    public static void WaitWithTimeout<TResult>(this Task<TResult> @this, TimeSpan timeout)
    {
        // Blocks for at most the timeout. Faults are kept in the discarded probe instead of being
        // thrown.
        var ignored_probe = @this.ProbeWithTimeout(timeout);
    }

    public static Task RunWithTimeout<TResult>(FSharpFunc<Unit, Unit> action, int timeoutMs)
    {
        // The action runs on the thread pool while the caller blocks for up to timeoutMs. The task
        // is returned in either case, still running if time ran out. If it faults before the
        // limit, Wait throws to the caller.
        Task task = Task.Run(new Action(() => action.Invoke(null)));

        // a boolean indicating whether the task completes before the timeout
        bool finished = task.Wait(timeoutMs);

        return task;
    }

    public static Task<r> RunWithTimeout<TResult, r>(FSharpFunc<Unit, r> action, int timeoutMs)
    {
        Task<r> task = Task.Run(new Func<r>(() => action.Invoke(null)));

        // a boolean indicating whether the task completes before the timeout
        bool finished = task.Wait(timeoutMs);

        return task;
    }

    public static void RunFireAndForget<TResult>(FSharpFunc<Unit, Unit> action)
    {
        try
        {
            // Task.Run returns as soon as the action is scheduled. Exceptions from the action stay
            // in the discarded task and never reach this catch.
            Task task = Task.Run(new Action(() => action.Invoke(null)));

            // does not wait
        }
        catch (Exception)
        {
        }
    }

    public static FSharpResult<TResult, Exception> TrySetFromGenerator<TResult>(this TaskCompletionSource<TResult> @this, FSharpFunc<Unit, TResult> generator)
    {
        try
        {
            var wrkg = generator.Invoke(null);

            @this.SetResult(wrkg);

            return FSharpResult<TResult, Exception>.NewOk(wrkg);
        }
        catch (Exception ex)
        {
            Exception ev = ex;

            @this.SetException(ev);

            return FSharpResult<TResult, Exception>.NewError(ev);
        }
    }

    public static TResult SetFromGenerator<TResult>(this TaskCompletionSource<TResult> @this, FSharpFunc<Unit, TResult> generator)
    {
        try
        {
            var wrkg = generator.Invoke(null);

            @this.SetResult(wrkg);

            return wrkg;
        }
        catch (Exception ex)
        {
            Exception ev = ex;

            @this.SetException(ev);

            // A bare throw rethrows with the original stack after the source has been faulted.
            throw;
        }
    }

    public static Task ToTaskWithProgress<T>(this IObservable<T> @this, [OptionalArgument] FSharpOption<IProgress<T>> progress, [OptionalArgument] FSharpOption<CancellationToken> cancellationToken)
    {
        var tcs = new TaskCompletionSource<Unit>();

        var observer = new ProgressObserver<T>(progress, tcs);

        CancellationToken token_;

        // An F# None option is null at runtime, so a missing token falls back to
        // CancellationToken.None.
        if (cancellationToken is null)
        {
            token_ = CancellationToken.None;
        }
        else
        {
            token_ = cancellationToken.Value;
        }
        ObservableExtensions.Subscribe(@this, observer, token_);
        // TrySetCanceled does nothing if the observable already completed the source. With
        // CancellationToken.None this callback never runs.
        token_.Register(() => tcs.TrySetCanceled(token_));

        return tcs.Task;
    }

    public static Progress<U> MapProgress<T, U>(this IProgress<T> @this, FSharpFunc<U, T> mapping)
    {
        // Progress captures the current SynchronizationContext when it is built, so each mapped
        // report is posted to it instead of being called inline.
        return new Progress<U>(new Action<U>(delegate (U obj)
        {
            @this.Report(mapping.Invoke(obj));
        }));
    }

    public static Progress<T> ToProgress<T>(this IProgress<T> @this, FSharpFunc<T, Unit> action)
    {
        // The mapping runs the action first and then passes the same value on to the wrapped
        // reporter.
        return @this.MapProgress(FSharpFunc<T, T>.FromConverter(delegate (T x)
        {
            action.Invoke(x);
            return x;
        }));
    }

    internal sealed class ProgressObserver<T> : IObserver<T>
    {
        private readonly FSharpOption<IProgress<T>> progress;
        private readonly TaskCompletionSource<Unit> tcs;

        public ProgressObserver(FSharpOption<IProgress<T>> progress, TaskCompletionSource<Unit> tcs)
        {
            this.progress = progress;
            this.tcs = tcs;
        }

        void IObserver<T>.OnNext(T value)
        {
            // A None sink drops elements, but completion and errors still reach the completion
            // source.
            if (progress is null)
            {
                return;
            }
            progress.Value.Report(value);
        }

        void IObserver<T>.OnError(Exception error)
        {
            tcs.SetException(error);
        }

        void IObserver<T>.OnCompleted()
        {
            // Null is the F# unit value, which ends the task successfully.
            tcs.SetResult(null);
        }
    }
}
