/*
 * Represents the data items of a dataset or data item as a binary tree: empty, a single data item,
 * or two sets joined in sequence. The empty case is one shared instance. The other cases are
 * sealed nested classes made by the factories, each tagged by its constructor. Equality and
 * hashing switch on that tag, look only at that case's payload, and for a sequence go down into
 * both halves, so the comparison walks the whole tree.
 */
using System;
using System.Collections;
using System.Collections.Immutable;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax;

/// <summary>
/// The data items of a dataset or data item.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
public abstract class ReportDataItems : IEquatable<ReportDataItems>, IStructuralEquatable
{
    /// <summary>
    /// These values match _tag and Tag, so callers can switch on Tag instead of type tests.
    /// </summary>
    public static class Tags
    {
        public const int ReportDataItemsEmpty = 0;
        public const int ReportDataItem = 1;
        public const int ReportDataItemsSequence = 2;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _tag;

    /// <summary>
    /// This one object is what ReportDataItemsEmpty always returns, so any two empties are the same
    /// reference.
    /// </summary>
    internal static readonly ReportDataItems _unique_ReportDataItemsEmpty = new _ReportDataItemsEmpty();

    /// <summary>
    /// The base constructor is internal, and the tag passed in must match the subclass, because
    /// Equals and GetHashCode cast by tag.
    /// </summary>
    internal ReportDataItems(int _tag)
    {
        this._tag = _tag;
    }

    public int Tag => _tag;

    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static ReportDataItems ReportDataItemsEmpty => _unique_ReportDataItemsEmpty;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsReportDataItemsEmpty => _tag == 0;

    /// <summary>
    /// The global:: prefix is needed because the nested case class ReportDataItem hides the
    /// top-level record of the same name inside this type.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static ReportDataItems NewReportDataItem(global::Vallavan.Syntax.ReportDataItem item) => new ReportDataItem(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsReportDataItem => _tag == 1;

    /// <summary>
    /// Sequences are kept exactly as built. (a, (b, c)) and ((a, b), c) list the same items in the
    /// same order but compare unequal, and (Empty, x) does not equal x.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
    public static ReportDataItems NewReportDataItemsSequence(ValueTuple<ReportDataItems, ReportDataItems> item) => new ReportDataItemsSequence(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsReportDataItemsSequence => _tag == 2;

    [Serializable]
    internal sealed class _ReportDataItemsEmpty : ReportDataItems
    {
        internal _ReportDataItemsEmpty() : base(0) { }
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class ReportDataItem : ReportDataItems
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly global::Vallavan.Syntax.ReportDataItem item;

        internal ReportDataItem(global::Vallavan.Syntax.ReportDataItem item) : base(1)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
        public global::Vallavan.Syntax.ReportDataItem Item => item;
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class ReportDataItemsSequence : ReportDataItems
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ValueTuple<ReportDataItems, ReportDataItems> item;

        internal ReportDataItemsSequence(ValueTuple<ReportDataItems, ReportDataItems> item) : base(2)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
        public ValueTuple<ReportDataItems, ReportDataItems> Item => item;
    }

    public bool Equals(ReportDataItems obj, IEqualityComparer comp)
    {
        if (obj is null) return false;
        // Once the tags are known to be equal, both objects are the same nested class, so the
        // casts below hold.
        if (_tag != obj._tag) return false;
        switch (_tag)
        {
            case 1:
            {
                var a = (ReportDataItem)this;
                var b = (ReportDataItem)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<global::Vallavan.Syntax.ReportDataItem>(comp, a.item, b.item);
            }
            case 2:
            {
                var a = (ReportDataItemsSequence)this;
                var b = (ReportDataItemsSequence)obj;
                // Both halves of the pair are compared with the same comparer, which brings the
                // comparison back into this method for each nested set.
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ValueTuple<ReportDataItems, ReportDataItems>>(comp, a.item, b.item);
            }
            // Only the empty case reaches this branch with equal tags, and it has no payload.
            default:
                return true;
        }
    }

    public bool Equals(ReportDataItems obj) => Equals(obj, LanguagePrimitives.GenericEqualityComparer);

    public bool Equals(object obj, IEqualityComparer comp) => obj is ReportDataItems o && Equals(o, comp);

    public sealed override bool Equals(object obj) => obj is ReportDataItems o && Equals(o, LanguagePrimitives.GenericEqualityComparer);

    public int GetHashCode(IEqualityComparer comp)
    {
        // Each case seeds num with its tag. A single item uses num = 1, giving a shift term of 64,
        // so the result is -1640531527 + 64 + the item's hash. A sequence uses num = 2, giving
        // 128. The empty case returns its tag, 0.
        var num = 0;
        switch (_tag)
        {
            case 1:
            {
                var a = (ReportDataItem)this;
                num = 1;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<global::Vallavan.Syntax.ReportDataItem>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 2:
            {
                var a = (ReportDataItemsSequence)this;
                num = 2;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ValueTuple<ReportDataItems, ReportDataItems>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            default:
                return _tag;
        }
    }

    /// <summary>
    /// Equals and GetHashCode are sealed overrides, so every case shares these definitions and they
    /// stay consistent.
    /// </summary>
    public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    [DebuggerNonUserCode]
    internal object __DebugDisplay()
    {
        // The debugger view uses "%+0.8A" and ToString uses "%+A", so their texts may differ.
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ReportDataItems, string>>(new PrintfFormat<FSharpFunc<ReportDataItems, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    public override string ToString()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ReportDataItems, string>>(new PrintfFormat<FSharpFunc<ReportDataItems, string>, Unit, string, string, ReportDataItems>("%+A")).Invoke(this);
    }
}
