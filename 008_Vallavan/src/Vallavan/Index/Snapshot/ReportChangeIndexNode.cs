/*
 * Represents one change a report extension makes to its dataset as a closed set of three cases:
 * AddColumns, AddDataItems and ModifyDataSet. Callers build a case with the New factories, test it
 * with Tag or the Is properties, and reach the wrapped node through Declaration. Two changes are
 * equal only when their tags match and their wrapped items then compare equal. Hashing mixes the
 * item hash with a term derived from the tag.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Index.Snapshot;

/// <summary>A change a report extension makes to the dataset of its report.</summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
public abstract partial class ReportChangeIndexNode<c> : IEquatable<ReportChangeIndexNode<c>>, IStructuralEquatable
{
    /// <summary>
    /// These numbers also feed each case's hash, so renumbering a case changes the hashes it
    /// produces.
    /// </summary>
    public static class Tags
    {
        public const int AddColumns = 0;
        public const int AddDataItems = 1;
        public const int ModifyDataSet = 2;
    }

    /// <summary>
    /// Being internal, this constructor keeps code outside this assembly from deriving new cases,
    /// so Tag always names one of the three nested classes.
    /// </summary>
    internal ReportChangeIndexNode() { }

    public abstract int Tag { get; }

    public static ReportChangeIndexNode<c> NewAddColumns(AddReportColumnsChangeIndexNode<c> item) => new AddColumns(item);
    public bool IsAddColumns => Tag == Tags.AddColumns;

    public static ReportChangeIndexNode<c> NewAddDataItems(AddReportDataItemsChangeIndexNode<c> item) => new AddDataItems(item);
    public bool IsAddDataItems => Tag == Tags.AddDataItems;

    public static ReportChangeIndexNode<c> NewModifyDataSet(ModifyReportDataSetChangeIndexNode<c> item) => new ModifyDataSet(item);
    public bool IsModifyDataSet => Tag == Tags.ModifyDataSet;

    /// <summary>The wrapped node of whichever case this is.</summary>
    public abstract AbstractDeclarationIndexNode<c> Declaration { get; }

    /// <summary>
    /// Comparing tags first is what lets each case's ItemEquals cast obj to its own type without
    /// failing. A null change, or one of another kind, is unequal.
    /// </summary>
    public bool Equals(ReportChangeIndexNode<c> obj, IEqualityComparer comp) =>
        obj is not null && Tag == obj.Tag && ItemEquals(obj, comp);

    internal abstract bool ItemEquals(ReportChangeIndexNode<c> obj, IEqualityComparer comp);

    public bool Equals(object obj, IEqualityComparer comp) => obj is ReportChangeIndexNode<c> u && Equals(u, comp);

    /// <summary>
    /// Uses the ER comparer, under which F# treats NaN as equal to itself, so plain equality stays
    /// reflexive; the overloads that take a comparer let structural callers choose another.
    /// </summary>
    public bool Equals(ReportChangeIndexNode<c> obj) => Equals(obj, LanguagePrimitives.GenericEqualityERComparer);

    public sealed override bool Equals(object obj) => obj is ReportChangeIndexNode<c> u && Equals(u);

    public abstract int GetHashCode(IEqualityComparer comp);

    /// <summary>
    /// Hashes with the generic comparer, while Equals above uses the ER one.
    /// </summary>
    public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    [Serializable]
    public sealed class AddColumns : ReportChangeIndexNode<c>
    {
        internal readonly AddReportColumnsChangeIndexNode<c> item;
        internal AddColumns(AddReportColumnsChangeIndexNode<c> item) { this.item = item; }
        public AddReportColumnsChangeIndexNode<c> Item => item;
        public override int Tag => Tags.AddColumns;
        public override AbstractDeclarationIndexNode<c> Declaration => item;
        /// <summary>
        /// This cast holds only because Equals has already matched the tags.
        /// </summary>
        internal override bool ItemEquals(ReportChangeIndexNode<c> obj, IEqualityComparer comp) =>
            LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, item, ((AddColumns)obj).item);
        /// <summary>
        /// The result is a fixed constant plus the item hash plus (Tag &lt;&lt; 6) + (Tag &gt;&gt;
        /// 2). For AddColumns, Tag 0 makes that term 0.
        /// </summary>
        public override int GetHashCode(IEqualityComparer comp) =>
            -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, item) + ((Tags.AddColumns << 6) + (Tags.AddColumns >> 2)));
    }

    [Serializable]
    public sealed class AddDataItems : ReportChangeIndexNode<c>
    {
        internal readonly AddReportDataItemsChangeIndexNode<c> item;
        internal AddDataItems(AddReportDataItemsChangeIndexNode<c> item) { this.item = item; }
        public AddReportDataItemsChangeIndexNode<c> Item => item;
        public override int Tag => Tags.AddDataItems;
        public override AbstractDeclarationIndexNode<c> Declaration => item;
        internal override bool ItemEquals(ReportChangeIndexNode<c> obj, IEqualityComparer comp) =>
            LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, item, ((AddDataItems)obj).item);
        /// <summary>
        /// With Tag 1 the tag term is 64 + 0 = 64, so an AddDataItems differs by 64 from an
        /// AddColumns wrapping an item with the same hash.
        /// </summary>
        public override int GetHashCode(IEqualityComparer comp) =>
            -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, item) + ((Tags.AddDataItems << 6) + (Tags.AddDataItems >> 2)));
    }

    [Serializable]
    public sealed class ModifyDataSet : ReportChangeIndexNode<c>
    {
        internal readonly ModifyReportDataSetChangeIndexNode<c> item;
        internal ModifyDataSet(ModifyReportDataSetChangeIndexNode<c> item) { this.item = item; }
        public ModifyReportDataSetChangeIndexNode<c> Item => item;
        public override int Tag => Tags.ModifyDataSet;
        public override AbstractDeclarationIndexNode<c> Declaration => item;
        internal override bool ItemEquals(ReportChangeIndexNode<c> obj, IEqualityComparer comp) =>
            LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, item, ((ModifyDataSet)obj).item);
        /// <summary>
        /// With Tag 2 the tag term is 128 + 0 = 128.
        /// </summary>
        public override int GetHashCode(IEqualityComparer comp) =>
            -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, item) + ((Tags.ModifyDataSet << 6) + (Tags.ModifyDataSet >> 2)));
    }

}
