using System;
using System.Threading.Tasks;
using Microsoft.FSharp.Core;

namespace Vallavan.Workspace;

/// <summary>
/// A task completion source whose continuations always run asynchronously, so completing it
/// (from an agent's loop) never runs the awaiting code inline on the completing thread.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.ObjectType)]
public sealed class SafeTaskCompletionSource<T>
{
    private readonly TaskCompletionSource<T> source = new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);

    public Task<T> Task => source.Task;

    public bool TrySetResult(T result) => source.TrySetResult(result);

    public bool TrySetException(Exception error) => source.TrySetException(error);

    public bool TrySetCanceled() => source.TrySetCanceled();
}
