/*
 * Records whether a report data item sits directly under its report object or under another data
 * item. The Object case carries no data and is one shared instance reached through the static
 * Object property, while DataItem wraps the parent node. Equality matches tags first and compares
 * wrapped items only for DataItem.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Index.Snapshot;

/// <summary>What a report data item hangs under: the object itself or another data item.</summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
public abstract partial class ReportDataItemParentRef<c> : IEquatable<ReportDataItemParentRef<c>>, IStructuralEquatable
{
    public static class Tags
    {
        public const int Object = 0;
        public const int DataItem = 1;
    }

    internal ReportDataItemParentRef() { }

    public abstract int Tag { get; }

    /// <summary>
    /// Created once and shared, so every Object case read through this property is the same
    /// instance.
    /// </summary>
    public static ReportDataItemParentRef<c> Object { get; } = new _Object();
    public bool IsObject => Tag == Tags.Object;

    public static ReportDataItemParentRef<c> NewDataItem(ReportDataItemIndexNode<c> item) => new DataItem(item);
    public bool IsDataItem => Tag == Tags.DataItem;

    public bool Equals(ReportDataItemParentRef<c> obj, IEqualityComparer comp) =>
        obj is not null && Tag == obj.Tag && ItemEquals(obj, comp);

    internal abstract bool ItemEquals(ReportDataItemParentRef<c> obj, IEqualityComparer comp);

    public bool Equals(object obj, IEqualityComparer comp) => obj is ReportDataItemParentRef<c> u && Equals(u, comp);

    public bool Equals(ReportDataItemParentRef<c> obj) => Equals(obj, LanguagePrimitives.GenericEqualityERComparer);

    public sealed override bool Equals(object obj) => obj is ReportDataItemParentRef<c> u && Equals(u);

    public abstract int GetHashCode(IEqualityComparer comp);

    public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    [Serializable]
    internal sealed class _Object : ReportDataItemParentRef<c>
    {
        public override int Tag => Tags.Object;
        /// <summary>
        /// Two Object cases carry nothing to compare, so matching tags already make them equal.
        /// </summary>
        internal override bool ItemEquals(ReportDataItemParentRef<c> obj, IEqualityComparer comp) => true;
        /// <summary>
        /// Every Object case hashes to its tag, 0.
        /// </summary>
        public override int GetHashCode(IEqualityComparer comp) => Tags.Object;
    }

    [Serializable]
    public sealed class DataItem : ReportDataItemParentRef<c>
    {
        internal readonly ReportDataItemIndexNode<c> item;
        internal DataItem(ReportDataItemIndexNode<c> item) { this.item = item; }
        public ReportDataItemIndexNode<c> Item => item;
        public override int Tag => Tags.DataItem;
        /// <summary>
        /// This cast holds only because Equals has already matched the tags.
        /// </summary>
        internal override bool ItemEquals(ReportDataItemParentRef<c> obj, IEqualityComparer comp) =>
            LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, item, ((DataItem)obj).item);
        /// <summary>
        /// With Tag 1 the tag term is (1 &lt;&lt; 6) + (1 &gt;&gt; 2) = 64, which is added to a
        /// fixed constant and the parent's hash.
        /// </summary>
        public override int GetHashCode(IEqualityComparer comp) =>
            -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, item) + ((Tags.DataItem << 6) + (Tags.DataItem >> 2)));
    }

}
