/*
 * Represents the values of an enum as a closed set of three cases told apart by an integer tag.
 * The first case is a shared empty value. The second is a single value carrying an ordinal, an
 * identifier, a property and source positions. The third is a sequence that joins two values into
 * a binary tree. Outside the assembly, values come only from the static New factories and the
 * EnumValueEmpty property, because every constructor is internal. Equals and GetHashCode switch on
 * the tag first and then compare or hash the case payload, so source positions take part in both.
 */
using System;
using System.Collections;
using System.Collections.Immutable;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax;

/// <summary>
/// The values of an enum or enum extension: ordinal, name, properties.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
public abstract class EnumValue : IEquatable<EnumValue>, IStructuralEquatable
{
    /// <summary>
    /// Tag numbers for each case. Each must stay equal to the number passed to base(...) in its
    /// case constructor and to the case labels in Equals and GetHashCode. Otherwise the Is
    /// properties and the switches pick the wrong case.
    /// </summary>
    public static class Tags
    {
        public const int EnumValueEmpty = 0;
        public const int EnumValue = 1;
        public const int EnumValueSequence = 2;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _tag;

    /// <summary>
    /// Single instance returned by EnumValueEmpty, so asking for the empty case allocates nothing.
    /// Equals still treats any two tag-0 values as equal, so reference identity is not relied on.
    /// </summary>
    internal static readonly EnumValue _unique_EnumValueEmpty = new _EnumValueEmpty();

    internal EnumValue(int _tag)
    {
        this._tag = _tag;
    }

    public int Tag => _tag;

    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static EnumValue EnumValueEmpty => _unique_EnumValueEmpty;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsEnumValueEmpty => _tag == 0;

    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static EnumValue NewEnumValue(ValueTuple<int, Identifier, Property, ImmutableArray<Position>> item) => new _EnumValue(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsEnumValue => _tag == 1;

    [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
    public static EnumValue NewEnumValueSequence(ValueTuple<EnumValue, EnumValue> item) => new EnumValueSequence(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsEnumValueSequence => _tag == 2;

    [Serializable]
    internal sealed class _EnumValueEmpty : EnumValue
    {
        internal _EnumValueEmpty() : base(0) { }
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class _EnumValue : EnumValue
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ValueTuple<int, Identifier, Property, ImmutableArray<Position>> item;

        internal _EnumValue(ValueTuple<int, Identifier, Property, ImmutableArray<Position>> item) : base(1)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
        public ValueTuple<int, Identifier, Property, ImmutableArray<Position>> Item => item;
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class EnumValueSequence : EnumValue
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ValueTuple<EnumValue, EnumValue> item;

        internal EnumValueSequence(ValueTuple<EnumValue, EnumValue> item) : base(2)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
        public ValueTuple<EnumValue, EnumValue> Item => item;
    }

    public bool Equals(EnumValue obj, IEqualityComparer comp)
    {
        if (obj is null) return false;
        // Once the tags match, both sides hold the same subclass, which is what makes the paired
        // casts in each case block valid.
        if (_tag != obj._tag) return false;
        switch (_tag)
        {
            case 1:
            {
                var a = (_EnumValue)this;
                var b = (_EnumValue)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ValueTuple<int, Identifier, Property, ImmutableArray<Position>>>(comp, a.item, b.item);
            }
            case 2:
            {
                var a = (EnumValueSequence)this;
                var b = (EnumValueSequence)obj;
                // Sequences compare half by half, so the shape of the tree matters.
                // Seq(Seq(a,b),c) differs from Seq(a,Seq(b,c)) because Seq(a,b) is compared
                // against a, and their tags differ.
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ValueTuple<EnumValue, EnumValue>>(comp, a.item, b.item);
            }
            // Only the empty case reaches here, since the tags already match and cases 1 and 2
            // return above. Empty carries no payload, so any two empty values are equal.
            default:
                return true;
        }
    }

    public bool Equals(EnumValue obj) => Equals(obj, LanguagePrimitives.GenericEqualityComparer);

    public bool Equals(object obj, IEqualityComparer comp) => obj is EnumValue o && Equals(o, comp);

    public sealed override bool Equals(object obj) => obj is EnumValue o && Equals(o, LanguagePrimitives.GenericEqualityComparer);

    public int GetHashCode(IEqualityComparer comp)
    {
        var num = 0;
        switch (_tag)
        {
            case 1:
            {
                var a = (_EnumValue)this;
                num = 1;
                // Mixes the tag into the payload hash. With num = 1, (1 << 6) + (1 >> 2) is 64 + 0
                // = 64, so the result is -1640531527 + payload hash + 64. In C#'s default
                // unchecked context the sum wraps instead of throwing.
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ValueTuple<int, Identifier, Property, ImmutableArray<Position>>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 2:
            {
                var a = (EnumValueSequence)this;
                num = 2;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ValueTuple<EnumValue, EnumValue>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            // The empty case hashes to its tag, 0, which keeps all equal empty values at the same
            // hash.
            default:
                return _tag;
        }
    }

    public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    [DebuggerNonUserCode]
    internal object __DebugDisplay()
    {
        // The debugger text comes from FSharp.Core printf formatting with a different format
        // string from ToString, so the two can render the same value differently.
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<EnumValue, string>>(new PrintfFormat<FSharpFunc<EnumValue, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    public override string ToString()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<EnumValue, string>>(new PrintfFormat<FSharpFunc<EnumValue, string>, Unit, string, string, EnumValue>("%+A")).Invoke(this);
    }
}
