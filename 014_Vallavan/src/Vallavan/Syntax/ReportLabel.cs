/*
 * Represents a report's labels as a closed set of four cases picked by an integer tag: empty, a
 * single label, a multilanguage label, and a pair of labels chained as a sequence, so a longer
 * list is a nested tree of sequence nodes. Values come only from the static factories. Callers
 * read Tag or an Is property, then cast to the nested class to get its Item tuple. Equality and
 * hashing split on the tag first, then compare or hash the whole payload tuple through an
 * IEqualityComparer, descending into both halves of a sequence.
 */
using System;
using System.Collections;
using System.Collections.Immutable;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax;

/// <summary>
/// The labels of a report.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
public abstract class ReportLabel : IEquatable<ReportLabel>, IStructuralEquatable
{
    /// <summary>
    /// Each value must match the number its case class passes to the base constructor and the
    /// number in its UnionCase attribute. The switches in Equals and GetHashCode cast by these
    /// values, so renumbering only one place breaks them.
    /// </summary>
    public static class Tags
    {
        public const int ReportLabelEmpty = 0;
        public const int ReportLabel = 1;
        public const int MultilanguageReportLabel = 2;
        public const int ReportLabelSequence = 3;
    }

    /// <summary>
    /// Set once by the constructor, this alone decides which case class an instance is cast to; a
    /// mismatched tag would make those casts throw InvalidCastException.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _tag;

    /// <summary>
    /// The empty case carries no data, so this one shared instance serves every use of
    /// ReportLabelEmpty.
    /// </summary>
    internal static readonly ReportLabel _unique_ReportLabelEmpty = new _ReportLabelEmpty();

    /// <summary>
    /// Internal, so only the nested case classes can derive from outside code's point of view, each
    /// passing its own fixed tag.
    /// </summary>
    internal ReportLabel(int _tag)
    {
        this._tag = _tag;
    }

    public int Tag => _tag;

    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static ReportLabel ReportLabelEmpty => _unique_ReportLabelEmpty;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsReportLabelEmpty => _tag == 0;

    /// <summary>
    /// Stores the Identifier, the string, the optional LabelAttributes and the positions exactly as
    /// given; nothing here checks them for null.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static ReportLabel NewReportLabel(ValueTuple<Identifier, string, FSharpOption<LabelAttributes>, ImmutableArray<Position>> item) => new _ReportLabel(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsReportLabel => _tag == 1;

    /// <summary>
    /// Holds an FSharpList of IdentifierEqualsString entries where the single-label case holds one
    /// string; an empty list is accepted as is.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
    public static ReportLabel NewMultilanguageReportLabel(ValueTuple<Identifier, FSharpList<IdentifierEqualsString>, ImmutableArray<Position>> item) => new MultilanguageReportLabel(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsMultilanguageReportLabel => _tag == 2;

    /// <summary>
    /// Nothing normalises the shape of a sequence. Sequence(Sequence(a, b), c) and Sequence(a,
    /// Sequence(b, c)) are unequal, because their first items already differ in tag.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
    public static ReportLabel NewReportLabelSequence(ValueTuple<ReportLabel, ReportLabel> item) => new ReportLabelSequence(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsReportLabelSequence => _tag == 3;

    [Serializable]
    internal sealed class _ReportLabelEmpty : ReportLabel
    {
        internal _ReportLabelEmpty() : base(0) { }
    }

    /// <summary>
    /// A nested type may not share its enclosing type's name in C#, hence the leading underscore.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class _ReportLabel : ReportLabel
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ValueTuple<Identifier, string, FSharpOption<LabelAttributes>, ImmutableArray<Position>> item;

        internal _ReportLabel(ValueTuple<Identifier, string, FSharpOption<LabelAttributes>, ImmutableArray<Position>> item) : base(1)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
        public ValueTuple<Identifier, string, FSharpOption<LabelAttributes>, ImmutableArray<Position>> Item => item;
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class MultilanguageReportLabel : ReportLabel
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ValueTuple<Identifier, FSharpList<IdentifierEqualsString>, ImmutableArray<Position>> item;

        internal MultilanguageReportLabel(ValueTuple<Identifier, FSharpList<IdentifierEqualsString>, ImmutableArray<Position>> item) : base(2)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
        public ValueTuple<Identifier, FSharpList<IdentifierEqualsString>, ImmutableArray<Position>> Item => item;
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class ReportLabelSequence : ReportLabel
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ValueTuple<ReportLabel, ReportLabel> item;

        internal ReportLabelSequence(ValueTuple<ReportLabel, ReportLabel> item) : base(3)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 3, 0)]
        public ValueTuple<ReportLabel, ReportLabel> Item => item;
    }

    /// <summary>
    /// A null argument gives false rather than throwing. A tag mismatch also returns false before
    /// any cast, so the casts below only run on two instances of the same case class.
    /// </summary>
    public bool Equals(ReportLabel obj, IEqualityComparer comp)
    {
        if (obj is null) return false;
        if (_tag != obj._tag) return false;
        switch (_tag)
        {
            case 1:
            {
                var a = (_ReportLabel)this;
                var b = (_ReportLabel)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ValueTuple<Identifier, string, FSharpOption<LabelAttributes>, ImmutableArray<Position>>>(comp, a.item, b.item);
            }
            case 2:
            {
                var a = (MultilanguageReportLabel)this;
                var b = (MultilanguageReportLabel)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ValueTuple<Identifier, FSharpList<IdentifierEqualsString>, ImmutableArray<Position>>>(comp, a.item, b.item);
            }
            case 3:
            {
                var a = (ReportLabelSequence)this;
                var b = (ReportLabelSequence)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ValueTuple<ReportLabel, ReportLabel>>(comp, a.item, b.item);
            }
            default:
                // Only tag 0, the empty case, reaches here; it has no data, so matching tags
                // already mean equal.
                return true;
        }
    }

    /// <summary>
    /// Goes through the FSharp.Core generic comparer; no == operator is declared, so == on two
    /// labels still compares references.
    /// </summary>
    public bool Equals(ReportLabel obj) => Equals(obj, LanguagePrimitives.GenericEqualityComparer);

    public bool Equals(object obj, IEqualityComparer comp) => obj is ReportLabel o && Equals(o, comp);

    public sealed override bool Equals(object obj) => obj is ReportLabel o && Equals(o, LanguagePrimitives.GenericEqualityComparer);

    /// <summary>
    /// Each data case seeds num with its tag and returns the fixed constant plus the payload hash
    /// plus (num &lt;&lt; 6) + (num &gt;&gt; 2). For tag 1 that term is 64 + 0 = 64, for tag 2 it
    /// is 128 + 0 = 128, and for tag 3 it is 192 + 0 = 192.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
        var num = 0;
        switch (_tag)
        {
            case 1:
            {
                var a = (_ReportLabel)this;
                num = 1;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ValueTuple<Identifier, string, FSharpOption<LabelAttributes>, ImmutableArray<Position>>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 2:
            {
                var a = (MultilanguageReportLabel)this;
                num = 2;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ValueTuple<Identifier, FSharpList<IdentifierEqualsString>, ImmutableArray<Position>>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 3:
            {
                var a = (ReportLabelSequence)this;
                num = 3;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ValueTuple<ReportLabel, ReportLabel>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            default:
                // Only the empty case falls through here, so its hash is its tag, 0.
                return _tag;
        }
    }

    /// <summary>
    /// Uses the same comparer as Equals(ReportLabel), so labels equal there also share a hash in
    /// dictionaries and sets.
    /// </summary>
    public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    /// <summary>
    /// Backs the DebuggerDisplay attribute on the class and on every case class, using a different
    /// format string from ToString.
    /// </summary>
    [DebuggerNonUserCode]
    internal object __DebugDisplay()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ReportLabel, string>>(new PrintfFormat<FSharpFunc<ReportLabel, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    /// <summary>
    /// Prints the whole label tree, nested sequences included, with the FSharp.Core %A structured
    /// printer.
    /// </summary>
    public override string ToString()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ReportLabel, string>>(new PrintfFormat<FSharpFunc<ReportLabel, string>, Unit, string, string, ReportLabel>("%+A")).Invoke(this);
    }
}
