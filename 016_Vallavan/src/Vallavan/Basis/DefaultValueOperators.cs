using Microsoft.FSharp.Core;
using System;
using System.Runtime.CompilerServices;
using System.Threading;

using static Microsoft.FSharp.Core.ExtraTopLevelOperators;

namespace Vallavan.Basis;

/// <summary>
/// Helper operators for working with default values, particularly
/// F#-inferred and ML-style null and None values.
/// </summary>
/// <category>Null and None values</category>
[AutoOpen]
[CompilationMapping(SourceConstructFlags.Module)]
public static class DefaultValueOperators
{
    /// <summary>
    /// Always throws; callers must go through GetValueOr with explicit IsSome and Value accessors.
    /// </summary>
    [SpecialName]
    [CompilationArgumentCounts([1, 1])]
    public static T op_BarQmark<O, T>(O optional, T valueIfNone) =>
        throw new NotSupportedException("Dynamic invocation of get_IsSome is not supported");

    /// <summary>
    /// get_Value is called only when get_IsSome returns true, so it may throw on an empty optional.
    /// </summary>
    [SpecialName]
    [CompilationArgumentCounts([1, 1])]
    public static T GetValueOr<O, T>(FSharpFunc<O, bool> get_IsSome, FSharpFunc<O, T> get_Value, O optional, T valueIfNone) =>
        get_IsSome.Invoke(optional) ? get_Value.Invoke(optional) : valueIfNone;

    /// <summary>
    /// Returns the value, or the given default when the value is null.
    /// </summary>
    /// <category>Null and None values</category>
    [CompilationArgumentCounts([1, 1])]
    public static T? defaultOf<T>(T? value, T defaultValue) where T : class
    {
        // Only null triggers the default; an empty string or other value is returned unchanged.
        if (value == null)
            return defaultValue;
        return value;
    }

    /// <summary>
    /// Returns the value of the nullable, or the given default when it has no value.
    /// </summary>
    /// <category>Null and None values</category>
    [CompilationArgumentCounts([1, 1])]
    public static T defaultOfNullable<T>(T? value, T defaultValue) where T : struct
    {
        if (value.HasValue)
            return value.Value;
        return defaultValue;
    }


    /// <summary>
    /// Initialize a mutable value in place.
    /// </summary>
    ///
    /// <category>Type Helpers and Operators</category>
    [SpecialName]
    [CompilationArgumentCounts([1, 1])]
    public static T op_DotAmp<T, U>(T value, FSharpFunc<T, U> init) {
        // The result of init is discarded; only its side effects on value matter, and the same
        // instance is returned.
        init.Invoke(value);
        return value;
    }

    /// <summary>
    /// Invoke an action while holding the lock.
    /// </summary>
    /// <category>Type Helpers and Operators</category>
    [CompilationArgumentCounts([1, 1])]
    public static A WithLock<A>(Lock lockObject, [InlineIfLambda] FSharpFunc<Unit, A> action)
    {
        // The scope releases the lock even when action throws.
        using var _ = lockObject.EnterScope();
        return action.Invoke(null);
    }
}
