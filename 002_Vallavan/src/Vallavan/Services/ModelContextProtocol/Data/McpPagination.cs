/*
 * Defines a paging request record and a paging metadata record, both serialized to JSON, plus the
 * rule that turns an optional request into a concrete limit and offset. Callers pass an optional
 * PageOptions to resolve or resolveWith, which fill in defaults and clamp the values into a
 * PageRange. A PageResult then reports the total count, a limit, an offset and whether more items
 * follow. Both records carry F# structural equality, hashing and ordering over their fields.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text.Json.Serialization;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

#nullable enable

namespace Vallavan.Services.ModelContextProtocol.Data;

[CompilationMapping(SourceConstructFlags.Module)]
[Microsoft.FSharp.Core.RequireQualifiedAccess()]
public static partial class McpPagination
{
    /// <summary>
    /// Request side of paging: both fields are optional so a caller may omit either, and the values
    /// are not checked here; resolveWith applies the defaults and bounds.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    [Description("Paging options: limit the number of results and skip with offset.")]
    public sealed class PageOptions : IEquatable<PageOptions>, IStructuralEquatable, IComparable<PageOptions>, IComparable, IStructuralComparable
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal FSharpOption<int> limitValue;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal FSharpOption<int> offsetValue;

        /// <summary>
        /// Stores the options as given, so out-of-range numbers such as a negative offset are kept
        /// until resolveWith clamps them.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.DynamicDependency(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(PageOptions))]
        public PageOptions(FSharpOption<int> limit, FSharpOption<int> offset)
        {
            limitValue = limit;
            offsetValue = offset;
        }

        /// <summary>
        /// The Range attribute declares 1 to 500, but nothing in this type enforces it; resolveWith
        /// clamps a requested 0 up to 1 and 900 down to MaxLimit.
        /// </summary>
        [Description("Optional: maximum number of results to return (up to 500).")]
        [JsonPropertyName("limit")]
        [JsonPropertyOrder(0)]
        [CompilationMapping(SourceConstructFlags.Field, 0)]
        [System.ComponentModel.DataAnnotations.Range(1, 500)]
        public FSharpOption<int> Limit => limitValue;

        /// <summary>
        /// The declared range starts at 0; a negative offset survives here and becomes 0 in
        /// resolveWith.
        /// </summary>
        [Description("Optional: number of results to skip for paging. Default is 0.")]
        [JsonPropertyName("offset")]
        [JsonPropertyOrder(1)]
        [CompilationMapping(SourceConstructFlags.Field, 1)]
        [System.ComponentModel.DataAnnotations.Range(0, int.MaxValue)]
        public FSharpOption<int> Offset => offsetValue;

        /// <summary>
        /// Renders the record through the F# structured printer with the %+A format.
        /// </summary>
        public override string ToString() => ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<PageOptions, string>>(new Microsoft.FSharp.Core.PrintfFormat<FSharpFunc<PageOptions, string>, Microsoft.FSharp.Core.Unit, string, string, PageOptions>("%+A")).Invoke(this);

        /// <summary>
        /// Orders by Limit first and consults Offset only when the limits compare equal; a null
        /// receiver or argument sorts before any instance, and two nulls compare equal.
        /// </summary>
        public int CompareTo(PageOptions obj)
        {
            return this == null ? (obj == null ? 0 : -1) : obj == null ? 1 : LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(LanguagePrimitives.GenericComparer, limitValue, obj.limitValue) is var c0 && c0 != 0 ? c0 : LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(LanguagePrimitives.GenericComparer, offsetValue, obj.offsetValue);
        }
        /// <summary>
        /// The cast means an argument of another type throws InvalidCastException instead of
        /// producing an order.
        /// </summary>
        public int CompareTo(object obj) => CompareTo((PageOptions)obj);
        /// <summary>
        /// Same ordering as CompareTo(PageOptions), but each field comparison goes through the
        /// supplied comparer.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            PageOptions objTyped = (PageOptions)obj;

            return this == null ? (objTyped == null ? 0 : -1) : objTyped == null ? 1 : LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, limitValue, objTyped.limitValue) is var c0 && c0 != 0 ? c0 : LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, offsetValue, objTyped.offsetValue);
        }

        /// <summary>
        /// Folds the fields in reverse declaration order, Offset then Limit, each step adding the
        /// field hash and shifted copies of the running hash to a fixed constant; null yields 0. It
        /// hashes the same two fields that Equals compares, so equal records hash equal.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            if (this == null)
            {
                return 0;
            }
            int hash = 0;
            hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, offsetValue) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, limitValue) + ((hash << 6) + (hash >> 2)));
            return hash;
        }

        /// <summary>
        /// Uses the F# generic equality comparer so that hashing agrees with Equals.
        /// </summary>
        public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

        /// <summary>
        /// Two nulls are equal and a null never equals an instance; otherwise both options must be
        /// equal under the given comparer.
        /// </summary>
        public bool Equals(PageOptions obj, IEqualityComparer comp)
        {

            return this == null ? obj == null : obj != null && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, limitValue, obj.limitValue) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, offsetValue, obj.offsetValue);
        }
        /// <summary>
        /// Returns false for null or any other type instead of throwing.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp) => obj is PageOptions objTyped && Equals(objTyped, comp);

        /// <summary>
        /// Same field-by-field check as the comparer overload, using F# generic equality with no
        /// comparer argument.
        /// </summary>
        public bool Equals(PageOptions obj)
        {

            return this == null ? obj == null : obj != null && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(limitValue, obj.limitValue) && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(offsetValue, obj.offsetValue);
        }
        public sealed override bool Equals(object obj) => obj is PageOptions objTyped && Equals(objTyped);
    }

    /// <summary>
    /// Response side of paging, with every field required; unlike PageOptions, nothing here is
    /// optional.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    [Description("Pagination metadata for the result set.")]
    public sealed class PageResult : IEquatable<PageResult>, IStructuralEquatable, IComparable<PageResult>, IComparable, IStructuralComparable
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal int totalCountValue;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal int limitValue;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal int offsetValue;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal bool hasMoreValue;

        [System.Diagnostics.CodeAnalysis.DynamicDependency(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(PageResult))]
        public PageResult(int totalCount, int limit, int offset, bool hasMore)
        {
            totalCountValue = totalCount;
            limitValue = limit;
            offsetValue = offset;
            hasMoreValue = hasMore;
        }

        [Description("Total number of items matching the query (before paging).")]
        [JsonPropertyName("totalCount")]
        [JsonPropertyOrder(0)]
        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public int TotalCount => totalCountValue;

        [Description("The effective page size used for this result.")]
        [JsonPropertyName("limit")]
        [JsonPropertyOrder(1)]
        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public int Limit => limitValue;

        [Description("The effective offset this page starts at.")]
        [JsonPropertyName("offset")]
        [JsonPropertyOrder(2)]
        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public int Offset => offsetValue;

        [Description("Whether more results are available beyond the current page.")]
        [JsonPropertyName("hasMore")]
        [JsonPropertyOrder(3)]
        [CompilationMapping(SourceConstructFlags.Field, 3)]
        public bool HasMore => hasMoreValue;

        public override string ToString() => ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<PageResult, string>>(new Microsoft.FSharp.Core.PrintfFormat<FSharpFunc<PageResult, string>, Microsoft.FSharp.Core.Unit, string, string, PageResult>("%+A")).Invoke(this);

        /// <summary>
        /// Hands the field ordering to CompareResults once both sides are known to be non-null;
        /// null sorts first.
        /// </summary>
        public int CompareTo(PageResult obj)
        {
            PageResult objTyped = obj;

            return this == null ? (objTyped == null ? 0 : -1) : objTyped == null ? 1 : CompareResults(this, objTyped, null);
        }
        public int CompareTo(object obj) => CompareTo((PageResult)obj);
        public int CompareTo(object obj, IComparer comp)
        {
            PageResult objTyped = (PageResult)obj;

            return this == null ? (objTyped == null ? 0 : -1) : CompareResultsWith(this, obj, objTyped, null);
        }

        /// <summary>
        /// Same mixing scheme as PageOptions, fed directly with the int fields and with 1 or 0 for
        /// HasMore, in the order HasMore, Offset, Limit, TotalCount; the comparer goes unused
        /// because no field needs it.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            if (this == null)
            {
                return 0;
            }
            int hash = 0;
            hash = -1640531527 + ((hasMoreValue ? 1 : 0) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (offsetValue + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (limitValue + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (totalCountValue + ((hash << 6) + (hash >> 2)));
            return hash;
        }

        public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

        /// <summary>
        /// All four fields are ints or a bool, so they are compared with == and the comparer is not
        /// consulted.
        /// </summary>
        public bool Equals(PageResult obj, IEqualityComparer comp)
        {

            return this == null ? obj == null : obj != null && totalCountValue == obj.totalCountValue && limitValue == obj.limitValue && offsetValue == obj.offsetValue && hasMoreValue == obj.hasMoreValue;
        }
        public bool Equals(object obj, IEqualityComparer comp) => obj is PageResult objTyped && Equals(objTyped, comp);

        public bool Equals(PageResult obj)
        {

            return this == null ? obj == null : obj != null && totalCountValue == obj.totalCountValue && limitValue == obj.limitValue && offsetValue == obj.offsetValue && hasMoreValue == obj.hasMoreValue;
        }
        public sealed override bool Equals(object obj) => obj is PageResult objTyped && Equals(objTyped);
    }

    /// <summary>
    /// Limit that resolve applies when the request gives none.
    /// </summary>
    [Microsoft.FSharp.Core.LiteralAttribute()]
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    public const int DefaultLimit = 200;

    /// <summary>
    /// Upper clamp that resolveWith applies to every limit, including one taken from a
    /// caller-supplied defaultLimit.
    /// </summary>
    [Microsoft.FSharp.Core.LiteralAttribute()]
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    public const int MaxLimit = 500;

    /// <summary>
    /// A missing options value acts like PageOptions with both fields None, a missing limit takes
    /// defaultLimit, and a missing offset takes 0. The limit is then clamped to 1..MaxLimit and a
    /// negative offset is raised to 0. With limit Some 0 and offset Some -3 the result is (1, 0);
    /// with no options and defaultLimit 800 it is (500, 0).
    /// </summary>
    [Microsoft.FSharp.Core.CompilationArgumentCountsAttribute(new int[] { 1, 1 })]
    public static PageRange<int, int> resolveWith(int defaultLimit, Microsoft.FSharp.Core.FSharpOption<McpPagination.PageOptions> options)
    {
        PageOptions resolved = options != null ? options.Value : new PageOptions(null, null);
        int requestedLimit = resolved.limitValue != null ? resolved.limitValue.Value : defaultLimit;
        int limit = Math.Max(1, Math.Min(MaxLimit, requestedLimit));
        int requestedOffset = resolved.offsetValue != null ? resolved.offsetValue.Value : 0;
        int offset = Math.Max(0, requestedOffset);
        return new PageRange<int, int>(limit, offset);
    }

    /// <summary>
    /// Same as resolveWith with DefaultLimit, so an empty request becomes limit 200 and offset 0.
    /// </summary>
    public static PageRange<int, int> resolve(Microsoft.FSharp.Core.FSharpOption<McpPagination.PageOptions> options) => resolveWith(DefaultLimit, options);
}
