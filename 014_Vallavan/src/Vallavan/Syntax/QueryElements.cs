/*
 * Holds one pair of a query element and its source positions as an immutable single-case union,
 * with structural equality, hashing and F# structured text. The pair is set once by the
 * constructor and only read afterwards, so equality and the hash code stay stable for the object's
 * lifetime as long as the parts do. Callers build instances through NewQueryElements and read the
 * pair back through Item.
 */
using System;
using System.Collections;
using System.Collections.Immutable;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax;

/// <summary>
/// The elements section of a query.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
public sealed class QueryElements : IEquatable<QueryElements>, IStructuralEquatable
{
    /// <summary>
    /// The only case is 0, which is also the constant value Tag returns, so code that switches on
    /// tags sees one case here.
    /// </summary>
    public static class Tags
    {
        public const int QueryElements = 0;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly ValueTuple<QueryElement, ImmutableArray<Position>> item;

    /// <summary>
    /// The constructor is internal, so code outside this assembly creates instances only through
    /// NewQueryElements.
    /// </summary>
    internal QueryElements(ValueTuple<QueryElement, ImmutableArray<Position>> item)
    {
        this.item = item;
    }

    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static QueryElements NewQueryElements(ValueTuple<QueryElement, ImmutableArray<Position>> item) => new QueryElements(item);

    public int Tag => 0;

    [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
    public ValueTuple<QueryElement, ImmutableArray<Position>> Item => item;

    public bool Equals(QueryElements obj, IEqualityComparer comp)
    {
        if (obj is null) return false;
        // The whole tuple is compared with the comparer that was passed in, so the positions count
        // as well: the same query element recorded at different positions is unequal.
        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ValueTuple<QueryElement, ImmutableArray<Position>>>(comp, item, obj.item);
    }

    public bool Equals(QueryElements obj) => Equals(obj, LanguagePrimitives.GenericEqualityComparer);

    public bool Equals(object obj, IEqualityComparer comp) => obj is QueryElements o && Equals(o, comp);

    public override bool Equals(object obj) => obj is QueryElements o && Equals(o, LanguagePrimitives.GenericEqualityComparer);

    public int GetHashCode(IEqualityComparer comp)
    {
        var num = 0;
        // num starts at 0, so the shift term (0 << 6) + (0 >> 2) is 0 and the result is
        // -1640531527 plus the tuple's hash. For example, a tuple hash of 10 gives -1640531517.
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ValueTuple<QueryElement, ImmutableArray<Position>>>(comp, item) + ((num << 6) + (num >> 2)));
        return num;
    }

    public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    [DebuggerNonUserCode]
    internal object __DebugDisplay()
    {
        // The debugger view uses the "%+0.8A" format while ToString uses "%+A", so the two texts
        // need not be identical.
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<QueryElements, string>>(new PrintfFormat<FSharpFunc<QueryElements, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    public override string ToString()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<QueryElements, string>>(new PrintfFormat<FSharpFunc<QueryElements, string>, Unit, string, string, QueryElements>("%+A")).Invoke(this);
    }
}
