using Microsoft.FSharp.Core;
using System;

namespace Vallavan.Basis;
/// <summary>
/// Dynamic type test and cast helpers.
/// </summary>
/// <category index="1">Type Helpers and Operators</category>
[AutoOpen]
[CompilationMapping(SourceConstructFlags.Module)]
public static class TypeOperations
{
    /// <summary>
    /// Generate a "castas" "dynamic cast" expression, returning a reference of type
    /// 'T or a null reference if the value does not implement this type.
    /// </summary>
    /// 
    /// <category>Type Conversions</category>
    public static T? castAsOrNull<T>(object o) where T : class =>
        o is T value ? value : null;
    
    /// <summary>
    /// Generate a "castas" "dynamic cast" expression, returning a reference of type
    /// 'T or a null reference if the value does not implement this type.
    /// </summary>
    /// 
    /// <category>Type Conversions</category>
    public static T? castAs<T>(object o) where T : class =>
        o is T value ? value : null;

    /// <summary>
    /// Generate a "castas" "dynamic cast" expression, returning a reference of type
    /// 'T or None if the value does not require this type.
    /// </summary>
    /// 
    /// <category>Type Conversions</category>
    public static FSharpValueOption<T> tryCastAs<T>(object o) =>
        o is T value ? FSharpValueOption<T>.NewValueSome(value) : FSharpValueOption<T>.ValueNone;

    /// <summary>
    /// Test whether the value is of type 'T.
    /// </summary>
    /// 
    /// <category>Type Conversions</category>
    public static bool canCastAs<T>(object o) => o is T;
}
