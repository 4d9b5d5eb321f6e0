/*
 * Each helper takes accessor functions for an option-like type, so one piece of logic serves any
 * type that exposes IsSome and Value. A None result is a null FSharpOption. A Value accessor runs
 * only after the matching IsSome test has passed.
 */
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

namespace Vallavan.Basis.Generic;

/// <summary>
///      Monadish helpers for option-like types, given their IsSome and Value accessors
/// </summary>
public static class Option2
{
    /// <summary>
    /// Unwraps two nested layers and gives Some only when both are Some. For example, Some(Some 3)
    /// gives Some 3, and both Some(None) and None give None.
    /// </summary>
    public static FSharpOption<T> FlattenWith<Outer, Inner, T>(
        FSharpFunc<Outer, bool> get_IsSome,
        FSharpFunc<Inner, bool> get_IsSome1,
        FSharpFunc<Outer, Inner> get_Value,
        FSharpFunc<Inner, T> get_Value3,
        Outer x
    )
    {
        if (get_IsSome.Invoke(x))
        {
            var a1 = get_Value.Invoke(x);
            return get_IsSome1.Invoke(a1) ? FSharpOption<T>.Some(get_Value3.Invoke(a1)) : null;
        }

        return null;
    }

    [CompilationArgumentCounts(new int[] { 1, 1 })]
    public static FSharpOption<U> MapIfSome<T, U, O>(
        FSharpFunc<O, bool> get_IsSome,
        FSharpFunc<O, T> get_Value,
        FSharpFunc<T, U> f,
        O x
    )
    {
        if (get_IsSome.Invoke(x))
        {
            return FSharpOption<U>.Some(f.Invoke(get_Value.Invoke(x)));
        }
        return null;
    }

    /// <summary>
    /// f returns another option-like value R, which is tested with get_IsSome and unwrapped with
    /// get_Value. get_IsSome1 and get_Value3 belong to the input type O.
    /// </summary>
    [CompilationArgumentCounts(new int[] { 1, 1 })]
    public static FSharpOption<U> BindIfSome<T, R, U, O>(
        FSharpFunc<R, bool> get_IsSome,
        FSharpFunc<O, bool> get_IsSome1,
        FSharpFunc<R, U> get_Value,
        FSharpFunc<O, T> get_Value3,
        FSharpFunc<T, R> f,
        O x
        )
    {
        if (get_IsSome1.Invoke(x))
        {
            var temp = f.Invoke(get_Value3.Invoke(x));
            return get_IsSome.Invoke(temp) ? FSharpOption<U>.Some(get_Value.Invoke(temp)) : null;
        }

        return null;
    }

    /// <summary>
    /// def is an ordinary argument, so the caller evaluates it even when x is Some.
    /// </summary>
    [CompilationArgumentCounts(new int[] { 1, 1 })]
    public static T DefaultWhenNone<T, O>(FSharpFunc<O, bool> get_IsSome, FSharpFunc<O, T> get_Value, T def, O x) => get_IsSome.Invoke(x) ? get_Value.Invoke(x) : def;
}
