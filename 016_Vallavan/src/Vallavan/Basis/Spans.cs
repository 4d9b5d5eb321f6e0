/*
 * Tail returns the span without its first element. Slice(1) throws ArgumentOutOfRangeException on
 * an empty span.
 */
using Microsoft.FSharp.Core;
using System;
namespace Vallavan.Basis;
[AutoOpen]
[CompilationMapping(SourceConstructFlags.Module)]
public static class Spans
{
    [CompilationArgumentCounts([1, 0])]
    public static ReadOnlySpan<T> Tail<T>(ReadOnlySpan<T> a)
    {
        return a.Slice(1);
    }
}
