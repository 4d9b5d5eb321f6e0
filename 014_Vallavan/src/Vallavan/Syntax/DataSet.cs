/*
 * Holds one pair of report data items and their source positions in a single-case F# union shape,
 * so F# pattern matching and the F# printer treat it like any other union value. It cannot change
 * once built. Equality, hashing and printing all work from that one tuple, using a comparer the
 * caller supplies or the F# generic comparer by default.
 */
using System;
using System.Collections;
using System.Collections.Immutable;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax;

/// <summary>
/// The dataset section of a report.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
public sealed class DataSet : IEquatable<DataSet>, IStructuralEquatable
{
    public static class Tags
    {
        /// <summary>
        /// Only one case exists, so Tag is always this value; code can still switch on Tag the same
        /// way it does for the multi-case syntax types.
        /// </summary>
        public const int DataSet = 0;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly ValueTuple<ReportDataItems, ImmutableArray<Position>> item;

    internal DataSet(ValueTuple<ReportDataItems, ImmutableArray<Position>> item)
    {
        this.item = item;
    }

    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static DataSet NewDataSet(ValueTuple<ReportDataItems, ImmutableArray<Position>> item) => new DataSet(item);

    public int Tag => 0;

    [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
    public ValueTuple<ReportDataItems, ImmutableArray<Position>> Item => item;

    public bool Equals(DataSet obj, IEqualityComparer comp)
    {
        if (obj is null) return false;
        // Compares the whole tuple, positions included, so the same data items read from different
        // places are not equal; a null argument gives false rather than throwing.
        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ValueTuple<ReportDataItems, ImmutableArray<Position>>>(comp, item, obj.item);
    }

    public bool Equals(DataSet obj) => Equals(obj, LanguagePrimitives.GenericEqualityComparer);

    public bool Equals(object obj, IEqualityComparer comp) => obj is DataSet o && Equals(o, comp);

    public override bool Equals(object obj) => obj is DataSet o && Equals(o, LanguagePrimitives.GenericEqualityComparer);

    public int GetHashCode(IEqualityComparer comp)
    {
        var num = 0;
        // With num starting at 0 the shift terms add nothing, so the result is just the constant
        // plus the tuple's hash, wrapping on overflow in unchecked arithmetic.
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ValueTuple<ReportDataItems, ImmutableArray<Position>>>(comp, item) + ((num << 6) + (num >> 2)));
        return num;
    }

    public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    [DebuggerNonUserCode]
    internal object __DebugDisplay()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<DataSet, string>>(new PrintfFormat<FSharpFunc<DataSet, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    public override string ToString()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<DataSet, string>>(new PrintfFormat<FSharpFunc<DataSet, string>, Unit, string, string, DataSet>("%+A")).Invoke(this);
    }
}
