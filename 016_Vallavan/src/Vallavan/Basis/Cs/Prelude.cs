using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Basis.Cs;

/// <summary>F# list and option values for C# code (use with <c>using static</c>).</summary>
public static class Prelude
{
    public static FSharpList<T> Cons<T>(T head, FSharpList<T> tail) => FSharpList<T>.Cons(head, tail);

    public static FSharpList<T> Empty<T>() => FSharpList<T>.Empty;

    public static FSharpOption<T> Some<T>(T value) => FSharpOption<T>.Some(value);
}
