/*
 * Wraps the fieldgroups section of a table as a single-case union holding one value tuple: a
 * FieldGroup paired with an immutable array of Position values. Values are built through
 * NewFieldGroups, which stores the tuple as given and exposes it unchanged through Item. Equality
 * and hashing delegate to FSharp.Core structural comparison of the whole tuple. Two sections are
 * therefore equal only when the group and every position match under the supplied comparer.
 */
using System;
using System.Collections;
using System.Collections.Immutable;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax;

/// <summary>
/// The fieldgroups section of a table.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
public sealed class FieldGroups : IEquatable<FieldGroups>, IStructuralEquatable
{
    public static class Tags
    {
        public const int FieldGroups = 0;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly ValueTuple<FieldGroup, ImmutableArray<Position>> item;

    internal FieldGroups(ValueTuple<FieldGroup, ImmutableArray<Position>> item)
    {
        this.item = item;
    }

    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static FieldGroups NewFieldGroups(ValueTuple<FieldGroup, ImmutableArray<Position>> item) => new FieldGroups(item);

    /// <summary>
    /// Tag is always 0, because there is only one case.
    /// </summary>
    public int Tag => 0;

    [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
    public ValueTuple<FieldGroup, ImmutableArray<Position>> Item => item;

    public bool Equals(FieldGroups obj, IEqualityComparer comp)
    {
        if (obj is null) return false;
        // Both tuple parts are compared through the given comparer, so the ImmutableArray of
        // positions is compared structurally as well.
        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ValueTuple<FieldGroup, ImmutableArray<Position>>>(comp, item, obj.item);
    }

    public bool Equals(FieldGroups obj) => Equals(obj, LanguagePrimitives.GenericEqualityComparer);

    public bool Equals(object obj, IEqualityComparer comp) => obj is FieldGroups o && Equals(o, comp);

    public override bool Equals(object obj) => obj is FieldGroups o && Equals(o, LanguagePrimitives.GenericEqualityComparer);

    public int GetHashCode(IEqualityComparer comp)
    {
        var num = 0;
        // num starts at 0, so the shift terms (num << 6) + (num >> 2) are 0. The hash is therefore
        // just the constant plus the tuple's hash.
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ValueTuple<FieldGroup, ImmutableArray<Position>>>(comp, item) + ((num << 6) + (num >> 2)));
        return num;
    }

    public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    [DebuggerNonUserCode]
    internal object __DebugDisplay()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<FieldGroups, string>>(new PrintfFormat<FSharpFunc<FieldGroups, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    public override string ToString()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<FieldGroups, string>>(new PrintfFormat<FSharpFunc<FieldGroups, string>, Unit, string, string, FieldGroups>("%+A")).Invoke(this);
    }
}
