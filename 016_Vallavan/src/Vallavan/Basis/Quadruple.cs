/*
 * Groups four values in a read-only struct; with no Equals override, equality falls back to the
 * default field-by-field struct comparison.
 */
using System;
using Microsoft.FSharp.Core;

namespace Vallavan.Basis;

/// <summary>Four values together, printed as a tuple.</summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public readonly struct Quadruple<A, B, C, D>
{
    public Quadruple(A item1, B item2, C item3, D item4)
    {
        Item1 = item1;
        Item2 = item2;
        Item3 = item3;
        Item4 = item4;
    }

    public A Item1 { get; }
    public B Item2 { get; }
    public C Item3 { get; }
    public D Item4 { get; }

    /// <summary>
    /// For example, 1, "a", true and 2 print as (1, a, True, 2).
    /// </summary>
    public override string ToString() => $"({Item1}, {Item2}, {Item3}, {Item4})";
}
