/*
 * Helpers for rethrowing exceptions and for reading WeakReference targets. A target can be read as
 * a nullable reference, read or throw, read as an F# option, or passed to an action that runs only
 * while the target is alive.
 */
using Microsoft.FSharp.Core;
using System;

using static Microsoft.FSharp.Core.Operators;

namespace Vallavan.Basis;

[AutoOpen]
[CompilationMapping(SourceConstructFlags.Module)]
public static partial class MemoryManagement
{
    /// <summary>
    /// Rethrows ex with its original stack trace kept. The Failure throw after it is never reached,
    /// but it gives the generic return type a terminating path.
    /// </summary>
    public static A rethrow<A>(Exception ex)
    {
        System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex).Throw();
        throw Failure("Unreachable code detected.");
    }

    /// <summary>
    /// Returns null once the target has been collected. A reference that reports success with a
    /// null target throws NullReferenceException instead.
    /// </summary>
    public static T? StrongOrNull<T>(System.WeakReference<T> w) where T : class
    {
        switch (w.TryGetTarget(out T? strong), strong)
        {
            case (false, _): return null;
            case (true, null): throw new NullReferenceException();
            default: return strong;
        }
    }

    /// <summary>
    /// A collected target raises WeakReferenceNullException rather than returning null.
    /// </summary>
    [CompilationArgumentCounts([1, 0])]
    public static T GetTargetOrThrow<T>(System.WeakReference<T> a) where T : class
    {
        T target;
        T initial = default(T);
        target = initial;
        if (a.TryGetTarget(out target))
        {
            return target;
        }
        throw new WeakReferenceNullException("Weak reference target value no longer accessible (GC).");
    }

    [CompilationArgumentCounts([1, 0])]
    public static FSharpOption<T> GetTargetOption<T>(System.WeakReference<T> a) where T : class
    {
        T target;
        T initial = default(T);
        target = initial;
        if (a.TryGetTarget(out target))
        {
            return FSharpOption<T>.Some(target);
        }
        // A null FSharpOption is how F# represents None.
        return null;
    }

    [CompilationArgumentCounts([1, 1])]
    public static void IfAlive<T>(System.WeakReference<T> @this, FSharpFunc<T, Unit> action) where T : class
    {
        // The action runs only when the target is still reachable; otherwise the call does
        // nothing.
        if (GetTargetOption<T>(@this) is FSharpOption<T> fSharpOption)
        {
            FSharpOption<T> fSharpOption2 = fSharpOption;
            action.Invoke(fSharpOption2.Value);
        }
    }
}
