using System;
using Microsoft.FSharp.Core;

namespace Vallavan.Basis;

/// <summary>Operators every module may open: applying a function to a value, as the F# pipe does.</summary>
[CompilationMapping(SourceConstructFlags.Module)]
public static class OperatorPrelude
{
    /// <summary>f applied to x (x |> f).</summary>
    public static TResult Apply<T, TResult>(this T x, Func<T, TResult> f) => f(x);
}
