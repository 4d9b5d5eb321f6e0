// Stand-in for the IcedTasks package (not served here): the data that compiled resumable state
// machines (FSharp.Core ResumableStateMachine<TData>) carry, written from those state machines.
// They set Result, drive MethodBuilder (AsyncTaskMethodBuilder<T> or AsyncValueTaskMethodBuilder)
// and read CancellationToken.
using System.Threading;
using Microsoft.FSharp.Core;

namespace IcedTasks;

[CompilationMapping(SourceConstructFlags.Module)]
public static class TaskBase
{
    /// <summary>State of a task state machine: the result being built and the method builder that completes it.</summary>
    public struct TaskBaseStateMachineData<TResult, TBuilder>
    {
        public TResult Result;
        public TBuilder MethodBuilder;
    }
}

[CompilationMapping(SourceConstructFlags.Module)]
public static class CancellableTaskBase
{
    /// <summary>
    /// State of a cancellable task state machine: as TaskBaseStateMachineData, plus the token the
    /// task was started with, which the state machine checks between steps.
    /// </summary>
    public struct CancellableTaskBaseStateMachineData<TResult, TBuilder>
    {
        public CancellationToken CancellationToken;
        public TResult Result;
        public TBuilder MethodBuilder;
    }
}

/// <summary>Opened by callers with <c>using static</c>; the compiled code calls nothing in it.</summary>
[CompilationMapping(SourceConstructFlags.Module)]
public static class CancellableTasks
{
}
