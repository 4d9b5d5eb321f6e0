/*
 * Maps over a weak reference's target: the result is Some of the mapped value while the target is
 * alive, otherwise None.
 */
using Microsoft.FSharp.Core;
using System;
namespace Vallavan.Basis;
[RequireQualifiedAccess]
[CompilationMapping(SourceConstructFlags.Module)]
public static class WeakReference
{
    [CompilationArgumentCounts([1, 1])]
    public static FSharpOption<U> map<T, U>(FSharpFunc<T, U> mapping, System.WeakReference<T> weakReference) where T : class
    {
        // A collected target returns null here and falls to the default case, giving None. A live
        // but null target throws inside StrongOrNull.
        switch (MemoryManagement.StrongOrNull(weakReference))
        {
            case T a:
                return FSharpOption<U>.Some(mapping.Invoke(a));
            default:
                return null;
        }
    }
}
