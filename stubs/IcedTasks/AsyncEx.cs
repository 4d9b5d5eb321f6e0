// Stand-in for the IcedTasks package (not served here): AsyncEx.AwaitTask, written from its callers.
// Unlike FSharpAsync.AwaitTask, the awaiting workflow gets the task's own exception (not wrapped in an
// AggregateException when there is one) and a cancelled task raises its own OperationCanceledException
// as an error that the workflow can catch, instead of cancelling the workflow.
using System;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

namespace IcedTasks;

[CompilationMapping(SourceConstructFlags.Module)]
public static class AsyncEx
{
    public static FSharpAsync<Unit> AwaitTask(Task task)
        => Await<Unit>(task, t => { t.GetAwaiter().GetResult(); return null; });

    public static FSharpAsync<T> AwaitTask<T>(Task<T> task)
        => Await(task, t => ((Task<T>)t).GetAwaiter().GetResult());

    private static FSharpAsync<T> Await<T>(Task task, Func<Task, T> result)
        => FSharpAsync.FromContinuations(FuncConvert.FromAction<Tuple<FSharpFunc<T, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>>>(conts =>
        {
            var (onSuccess, onError, _) = conts;
            void Complete(Task t)
            {
                T value;
                try
                {
                    // GetResult rethrows the task's first exception as it was thrown, and a
                    // cancelled task's OperationCanceledException.
                    value = result(t);
                }
                catch (Exception e)
                {
                    var error = t.IsFaulted && t.Exception!.InnerExceptions.Count > 1 ? t.Exception : e;
                    onError.Invoke(error);
                    return;
                }
                onSuccess.Invoke(value);
            }

            if (task.IsCompleted)
            {
                Complete(task);
            }
            else
            {
                task.ContinueWith(Complete, CancellationToken.None, TaskContinuationOptions.ExecuteSynchronously, TaskScheduler.Default);
            }
        }));
}
