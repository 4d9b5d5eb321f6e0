/*
 * Wraps a page's layout section as a single-case union that holds one value tuple: a control area
 * and the source positions. Tag is therefore always 0, and all behaviour comes from comparing or
 * hashing that tuple. Equality and hashing pass the whole tuple, with the supplied comparer, to
 * FSharp.Core's generic structural routines, which keeps Equals and GetHashCode consistent with
 * each other.
 */
using System;
using System.Collections;
using System.Collections.Immutable;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax;

/// <summary>
/// The layout section of a page.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
public sealed class PageLayout : IEquatable<PageLayout>, IStructuralEquatable
{
    public static class Tags
    {
        public const int PageLayout = 0;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly ValueTuple<PageControlArea, ImmutableArray<Position>> item;

    /// <summary>
    /// The constructor is internal. Outside code builds instances through NewPageLayout, which
    /// passes the tuple through unchanged.
    /// </summary>
    internal PageLayout(ValueTuple<PageControlArea, ImmutableArray<Position>> item)
    {
        this.item = item;
    }

    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static PageLayout NewPageLayout(ValueTuple<PageControlArea, ImmutableArray<Position>> item) => new PageLayout(item);

    public int Tag => 0;

    [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
    public ValueTuple<PageControlArea, ImmutableArray<Position>> Item => item;

    /// <summary>
    /// A null argument gives false. Otherwise the two tuples are compared structurally, so two
    /// layouts with the same area but different positions are not equal.
    /// </summary>
    public bool Equals(PageLayout obj, IEqualityComparer comp)
    {
        if (obj is null) return false;
        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ValueTuple<PageControlArea, ImmutableArray<Position>>>(comp, item, obj.item);
    }

    public bool Equals(PageLayout obj) => Equals(obj, LanguagePrimitives.GenericEqualityComparer);

    public bool Equals(object obj, IEqualityComparer comp) => obj is PageLayout o && Equals(o, comp);

    public override bool Equals(object obj) => obj is PageLayout o && Equals(o, LanguagePrimitives.GenericEqualityComparer);

    public int GetHashCode(IEqualityComparer comp)
    {
        var num = 0;
        // Because num starts at 0, both shift terms add nothing, and the result is just
        // -1640531527 plus the tuple's hash. The arithmetic is unchecked, so the sum wraps on
        // overflow.
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ValueTuple<PageControlArea, ImmutableArray<Position>>>(comp, item) + ((num << 6) + (num >> 2)));
        return num;
    }

    public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    [DebuggerNonUserCode]
    internal object __DebugDisplay()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<PageLayout, string>>(new PrintfFormat<FSharpFunc<PageLayout, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    public override string ToString()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<PageLayout, string>>(new PrintfFormat<FSharpFunc<PageLayout, string>, Unit, string, string, PageLayout>("%+A")).Invoke(this);
    }
}
