using Microsoft.FSharp.Core;
using System;
using System.Runtime.CompilerServices;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;

namespace Vallavan.Basis;

/// <summary>
/// Helper operators for working with default values, particularly
/// F#-inferred and ML-style null and None values.
/// </summary>
/// <category>Null and None values</category>
[AutoOpen]
[CompilationMapping(SourceConstructFlags.Module)]
public static class NullOperators
{
    /// <summary>
    /// Invokes the given action on the input if it is not null.
    /// </summary>
    /// 
    /// <remarks>It is recommended that you avoid using this function and use idomatic code instead, 
    /// e.g. idiomatic F#.</remarks>
    /// <category>Null and None values</category>
    [CompilationArgumentCounts([1, 1])]
    public static void ifNotNull<A>(FSharpFunc<A, Unit> f, A? x) where A : class
    {
        // A null input skips f entirely; nothing is returned either way.
        if (x is A literal)
        {
            f.Invoke(literal);
            return;
        }
    }


    /// <summary>
    /// Invoke the given action on the input if it is not null.
    /// </summary>
    /// 
    /// <category>Type Helpers and Operators</category>
    [SpecialName]
    [CompilationArgumentCounts([1, 1])]
    public static void op_BarQmarkQmarkGreater<A>(A? value, FSharpFunc<A, Unit> f) where A : class
    {
        // Same as ifNotNull with the arguments reversed, so the value can lead in a pipeline.
        if (value is A literal)
        {
            f.Invoke(literal);
            return;
        }
    }
}
