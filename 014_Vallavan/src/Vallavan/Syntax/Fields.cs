/*
 * Wraps the fields section of a table or table extension as a single-case union around one value
 * tuple: a Field and an immutable array of Position values. NewFields is the public way to build
 * one, and Item returns the stored tuple unchanged. Equality and hashing hand the whole tuple to
 * FSharp.Core structural comparison. The field and all positions must match for two sections to be
 * equal.
 */
using System;
using System.Collections;
using System.Collections.Immutable;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax;

/// <summary>
/// The fields section of a table or table extension.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
public sealed class Fields : IEquatable<Fields>, IStructuralEquatable
{
    public static class Tags
    {
        public const int Fields = 0;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly ValueTuple<Field, ImmutableArray<Position>> item;

    internal Fields(ValueTuple<Field, ImmutableArray<Position>> item)
    {
        this.item = item;
    }

    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static Fields NewFields(ValueTuple<Field, ImmutableArray<Position>> item) => new Fields(item);

    /// <summary>
    /// There is a single case, so the tag is fixed at 0.
    /// </summary>
    public int Tag => 0;

    [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
    public ValueTuple<Field, ImmutableArray<Position>> Item => item;

    public bool Equals(Fields obj, IEqualityComparer comp)
    {
        if (obj is null) return false;
        // Returns false for null, otherwise compares the tuples part by part with the given
        // comparer.
        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ValueTuple<Field, ImmutableArray<Position>>>(comp, item, obj.item);
    }

    public bool Equals(Fields obj) => Equals(obj, LanguagePrimitives.GenericEqualityComparer);

    public bool Equals(object obj, IEqualityComparer comp) => obj is Fields o && Equals(o, comp);

    public override bool Equals(object obj) => obj is Fields o && Equals(o, LanguagePrimitives.GenericEqualityComparer);

    public int GetHashCode(IEqualityComparer comp)
    {
        var num = 0;
        // From num = 0 the shift terms add nothing, so the result is the constant added to the
        // tuple's structural hash.
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ValueTuple<Field, ImmutableArray<Position>>>(comp, item) + ((num << 6) + (num >> 2)));
        return num;
    }

    public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    [DebuggerNonUserCode]
    internal object __DebugDisplay()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Fields, string>>(new PrintfFormat<FSharpFunc<Fields, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    public override string ToString()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Fields, string>>(new PrintfFormat<FSharpFunc<Fields, string>, Unit, string, string, Fields>("%+A")).Invoke(this);
    }
}
