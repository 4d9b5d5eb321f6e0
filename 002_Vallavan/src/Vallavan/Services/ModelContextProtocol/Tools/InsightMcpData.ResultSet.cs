/*
 * Carries one query result: a count, optional pagination, an optional page of items and an
 * optional hint, with JSON names and ordering fixed by attributes. Equality, hashing and ordering
 * look at all four values through F# generic comparison, so two results with equal contents are
 * equal. Ordering checks the count first, then pagination, then items, then hint. A second type
 * pairs a function that lists an item's integer node ids with a function that, given a lookup from
 * id to optional path text, maps an item to an item.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Text.Json.Serialization;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Services.ModelContextProtocol.Data;

namespace Vallavan.Services.ModelContextProtocol.Tools;

public static partial class InsightMcpData
{
    public sealed partial class InsightResultSet<Item>
        : IEquatable<InsightResultSet<Item>>, IStructuralEquatable, IComparable<InsightResultSet<Item>>, IComparable, IStructuralComparable
    {
        [JsonPropertyName ("items")]
        [JsonPropertyOrder (2)]
        [Description ("Items found, one page at a time. Absent when detail level is 'metrics'.")]
        public FSharpOption<FSharpList<Item>> Items => ItemsValue;

        /// <summary>
        /// Order 3 places the hint after the items in serialized output.
        /// </summary>
        [JsonPropertyName ("hint")]
        [JsonPropertyOrder (3)]
        [Description ("Guidance for a query that succeeded but found nothing. Present only when the queried Prism Path resolved to a node that carries no procedural flow — a data type or an object, which hold their flow in their members and runtime nodes rather than themselves. The text names the specific paths worth querying instead.")]
        public FSharpOption<string> Hint => HintValue;

        /// <summary>
        /// Keeps the fields and properties of the open generic type from being trimmed, so
        /// reflection-based serialization still finds them.
        /// </summary>
        [DynamicDependency (DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof (InsightResultSet<>))]
        public InsightResultSet (int count, FSharpOption<McpPagination.PageResult> pagination, FSharpOption<FSharpList<Item>> items, FSharpOption<string> hint)
        {
            CountValue = count;
            PaginationValue = pagination;
            ItemsValue = items;
            HintValue = hint;
        }

        public override string ToString ()
        {
            // The "%+A" format prints the record with F# structured layout, and the plus flag
            // includes non-public members.
            var format = new PrintfFormat<FSharpFunc<InsightResultSet<Item>, string>, Unit, string, string, InsightResultSet<Item>> ("%+A");
            return ExtraTopLevelOperators.PrintFormatToString (format).Invoke (this);
        }

        /// <summary>
        /// Returns the first nonzero result in the order count, pagination, items, hint, so counts
        /// 3 and 5 give a negative value whatever the items are. A null other sorts this instance
        /// after it.
        /// </summary>
        private int CompareWith (InsightResultSet<Item> other, IComparer comparer)
        {
            if (other is null)
                return 1;

            int result = CountValue.CompareTo (other.CountValue);
            if (result != 0)
                return result;

            // Nested values are compared with the given comparer, and under F# option rules None
            // sorts before any Some.
            result = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic (comparer, PaginationValue, other.PaginationValue);
            if (result != 0)
                return result;

            result = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic (comparer, ItemsValue, other.ItemsValue);
            if (result != 0)
                return result;

            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic (comparer, HintValue, other.HintValue);
        }

        public int CompareTo (InsightResultSet<Item> obj) => CompareWith (obj, LanguagePrimitives.GenericComparer);

        /// <summary>
        /// A non-null argument of another type throws InvalidCastException at the cast. A null
        /// becomes a null result set and yields 1.
        /// </summary>
        public int CompareTo (object obj) => CompareTo ((InsightResultSet<Item>) obj);

        public int CompareTo (object obj, IComparer comp) => CompareWith ((InsightResultSet<Item>) obj, comp);

        /// <summary>
        /// Mixes values in reverse field order: hint, items, pagination, then count. From hash 0,
        /// the first Combine returns -1640531527 plus that value. Later steps add a shifted copy of
        /// the running hash before adding the next value.
        /// </summary>
        public int GetHashCode (IEqualityComparer comp)
        {
            static int Combine (int hash, int value) => -1640531527 + (value + ((hash << 6) + (hash >> 2)));

            int hash = 0;
            hash = Combine (hash, LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic (comp, HintValue));
            hash = Combine (hash, LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic (comp, ItemsValue));
            hash = Combine (hash, LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic (comp, PaginationValue));
            hash = Combine (hash, CountValue);
            return hash;
        }

        /// <summary>
        /// Uses the same generic comparer as equality, so values that are equal also hash alike.
        /// </summary>
        public override int GetHashCode () => GetHashCode (LanguagePrimitives.GenericEqualityComparer);

        /// <summary>
        /// The count is compared directly, and the optional values through the supplied comparer.
        /// </summary>
        public bool Equals (InsightResultSet<Item> obj, IEqualityComparer comp)
        {
            if (obj is null)
                return false;

            return CountValue == obj.CountValue
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic (comp, PaginationValue, obj.PaginationValue)
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic (comp, ItemsValue, obj.ItemsValue)
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic (comp, HintValue, obj.HintValue);
        }

        public bool Equals (object obj, IEqualityComparer comp) =>
            obj is InsightResultSet<Item> other && Equals (other, comp);

        /// <summary>
        /// The ER form uses equivalence-relation semantics, so nested floating NaN values count as
        /// equal here. This keeps equality consistent with hashing.
        /// </summary>
        public bool Equals (InsightResultSet<Item> obj)
        {
            if (obj is null)
                return false;

            return CountValue == obj.CountValue
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic (PaginationValue, obj.PaginationValue)
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic (ItemsValue, obj.ItemsValue)
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic (HintValue, obj.HintValue);
        }

        public override bool Equals (object obj) =>
            obj is InsightResultSet<Item> other && Equals (other);
    }

    /// <summary>
    /// Item values stay opaque. Nodes reports which integer node ids an item refers to. Apply takes
    /// an id-to-optional-path lookup and returns a function that rewrites an item.
    /// </summary>
    [Serializable]
    public sealed class ItemPaths<Item>
    {
        internal FSharpFunc<Item, FSharpList<int>> nodeFinder;

        /// <summary>
        /// Curried in two stages: first the lookup, then the item. One lookup can therefore be
        /// applied to many items.
        /// </summary>
        internal FSharpFunc<FSharpFunc<int, FSharpOption<string>>, FSharpFunc<Item, Item>> pathApplier;

        [CompilationMapping (SourceConstructFlags.Field, 0)]
        public FSharpFunc<Item, FSharpList<int>> Nodes => nodeFinder;

        [CompilationMapping (SourceConstructFlags.Field, 1)]
        public FSharpFunc<FSharpFunc<int, FSharpOption<string>>, FSharpFunc<Item, Item>> Apply => pathApplier;

        /// <summary>
        /// Protects the members of the open generic type from trimming, as on the result set.
        /// </summary>
        [DynamicDependency (DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof (ItemPaths<>))]
        public ItemPaths (FSharpFunc<Item, FSharpList<int>> nodes, FSharpFunc<FSharpFunc<int, FSharpOption<string>>, FSharpFunc<Item, Item>> apply)
        {
            nodeFinder = nodes;
            pathApplier = apply;
        }

        public override string ToString ()
        {
            // Interpolates the two function objects, so the text shows whatever their ToString
            // returns rather than any mapping.
            return $"ItemPaths {{ Nodes = {this.Nodes}, Apply = {this.Apply} }}";
        }
    }
}
