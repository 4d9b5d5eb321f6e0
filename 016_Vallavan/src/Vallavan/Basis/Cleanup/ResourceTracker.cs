using System;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.FSharp.Core;

namespace Vallavan.Basis.Cleanup;

/// <summary>
/// Tracks whether the resource T is in use or disposed, so that disposal runs once and use after
/// disposal fails. The state is 0 while in use, 1 while disposing and 2 once disposed.
/// </summary>
public sealed class ResourceTracker<T>
{
    internal int state;

    public ResourceTracker() { }

    /// <summary>True until disposal starts.</summary>
    public bool IsUsing => Volatile.Read(ref state) == 0;

    /// <summary>Throws <see cref="ObjectDisposedException"/> once disposal has started.</summary>
    public void Guard(FSharpOption<string> descriptor)
    {
        if (Volatile.Read(ref state) != 0)
            throw new ObjectDisposedException(descriptor is null ? typeof(T).Name : descriptor.Value);
    }

    /// <summary>Marks the resource disposed at once; false when disposal had already started.</summary>
    public bool TryDispose() => Interlocked.CompareExchange(ref state, 2, 0) == 0;

    /// <summary>Marks disposal started; false when it had already started.</summary>
    public bool TryStartDispose() => Interlocked.CompareExchange(ref state, 1, 0) == 0;

    /// <summary>Marks a started disposal finished.</summary>
    public bool TryCompleteDispose() => Interlocked.CompareExchange(ref state, 2, 1) == 1;

    /// <summary>Runs the disposal action, the first time only.</summary>
    public void DisposeSync(FSharpFunc<Unit, Unit> dispose)
    {
        if (!TryStartDispose()) return;
        try { dispose.Invoke(null); }
        finally { TryCompleteDispose(); }
    }

    /// <summary>Waits, spinning, while a disposal is running, at most for the timeout; false when it had not ended.</summary>
    public bool SpinWaitUnused(TimeSpan timeout) => SpinWait.SpinUntil(() => Volatile.Read(ref state) != 1, timeout);

    /// <summary>Runs the disposal action, the first time only (the form C# callers use).</summary>
    public void DisposeSyncAction(Action dispose) => DisposeSync(FSharpFunc<Unit, Unit>.FromConverter(_ => { dispose(); return null; }));

    /// <summary>
    /// Runs the asynchronous disposal, the first time only. With a logger, a failure is logged
    /// instead of raised.
    /// </summary>
    public ValueTask DisposeAsync(FSharpFunc<Unit, Task> dispose, FSharpOption<Serilog.ILogger> logger) =>
        DisposeAsyncFunc(() => dispose.Invoke(null), logger);

    public ValueTask DisposeAsync(FSharpFunc<Unit, Task<Unit>> dispose, FSharpOption<Serilog.ILogger> logger) =>
        DisposeAsyncFunc(() => dispose.Invoke(null), logger);

    public ValueTask DisposeAsyncFunc(Func<Task> dispose) => DisposeAsyncFunc(dispose, null);

    private async ValueTask DisposeAsyncFunc(Func<Task> dispose, FSharpOption<Serilog.ILogger> logger)
    {
        if (!TryStartDispose()) return;
        try
        {
            await dispose();
        }
        catch (Exception ex) when (logger is not null)
        {
            logger.Value.Error(ex, "Disposing {Resource} failed", typeof(T).Name);
        }
        finally
        {
            TryCompleteDispose();
        }
    }
}
