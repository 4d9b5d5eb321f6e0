/*
 * Wraps a report's label data with the positions of the section's tokens as a union with a single
 * case, so Tag is always 0 and values come only from NewLabels. Equality and hashing delegate to
 * the tuple of the ReportLabel and the positions, through the comparer passed in or the F# generic
 * comparer. Two sections therefore match only when both the label content and the positions do.
 */
using System;
using System.Collections;
using System.Collections.Immutable;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax;

/// <summary>
/// The labels section of a report.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
public sealed class Labels : IEquatable<Labels>, IStructuralEquatable
{
    public static class Tags
    {
        public const int Labels = 0;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly ValueTuple<ReportLabel, ImmutableArray<Position>> item;

    internal Labels(ValueTuple<ReportLabel, ImmutableArray<Position>> item)
    {
        this.item = item;
    }

    /// <summary>
    /// Stores the tuple as given, with no check of the label or the positions.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static Labels NewLabels(ValueTuple<ReportLabel, ImmutableArray<Position>> item) => new Labels(item);

    public int Tag => 0;

    [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
    public ValueTuple<ReportLabel, ImmutableArray<Position>> Item => item;

    public bool Equals(Labels obj, IEqualityComparer comp)
    {
        if (obj is null) return false;
        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ValueTuple<ReportLabel, ImmutableArray<Position>>>(comp, item, obj.item);
    }

    public bool Equals(Labels obj) => Equals(obj, LanguagePrimitives.GenericEqualityComparer);

    public bool Equals(object obj, IEqualityComparer comp) => obj is Labels o && Equals(o, comp);

    public override bool Equals(object obj) => obj is Labels o && Equals(o, LanguagePrimitives.GenericEqualityComparer);

    public int GetHashCode(IEqualityComparer comp)
    {
        var num = 0;
        // With num at 0 the shift terms vanish, giving the constant plus the tuple's hash.
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ValueTuple<ReportLabel, ImmutableArray<Position>>>(comp, item) + ((num << 6) + (num >> 2)));
        return num;
    }

    public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    [DebuggerNonUserCode]
    internal object __DebugDisplay()
    {
        // The debugger view and ToString both use F# structured printf formatting, each with its
        // own format string.
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Labels, string>>(new PrintfFormat<FSharpFunc<Labels, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    public override string ToString()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Labels, string>>(new PrintfFormat<FSharpFunc<Labels, string>, Unit, string, string, Labels>("%+A")).Invoke(this);
    }
}
