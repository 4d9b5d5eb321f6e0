/*
 * Defines the request and result shapes for finding the event publishers a procedure calls, plus
 * the functions that turn resolved insights into results. toItems maps each resolved insight
 * through ToResultItemFunc to ofResolvedInsight, which keeps the procedural node and any path URI.
 * When paths are wanted, the shared itemPaths uses ToProceduralNodeListFunc to list the node to
 * look up and WithPrismPathUriFunc to copy the item with the looked-up URI. Request and ResultItem
 * are immutable and implement value equality, ordering and hashing field by field, with
 * CombineHash mixing the field hashes.
 */
namespace Vallavan.Services.ModelContextProtocol.Tools;

using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Services.ModelContextProtocol.Data;
using System;
using System.Collections;
using System.ComponentModel;
using System.Text.Json.Serialization;
using Telemetry;

[RequireQualifiedAccess]
public static partial class FindEventPublishersMcpData
{
    /// <summary>
    /// Keeps the input order and yields one item per resolved insight; an empty list gives an empty
    /// list.
    /// </summary>
    public static FSharpList<ResultItem> toItems(FSharpList<InsightMcpData.ResolvedInsight> resolved) =>
        ListModule.Map(ToResultItemFunc.Instance, resolved);

    /// <summary>An event publisher is a procedural node; an insight without one is an insight kind
    /// this tool does not handle.</summary>
    public static ResultItem ofResolvedInsight(InsightMcpData.ResolvedInsight r) =>
        new ResultItem(InsightMcpData.requireNode("procedural", r.ProceduralNode), r.ProceduralPrismPathUri);

    /// <summary>
    /// Returns the shared instance held by ItemPathsHolder, the same object on each read.
    /// </summary>
    public static InsightMcpData.ItemPaths<ResultItem> itemPaths => ItemPathsHolder.Paths;

    /// <summary>
    /// Folds one field hash into the running hash: the old hash shifted left 6, plus the old hash
    /// shifted right 2 (arithmetic, so the sign is kept), plus the value, plus a fixed constant.
    /// Example: hash 0 and value 5 give -1640531527 + 5 = -1640531522.
    /// </summary>
    private static int CombineHash(int hash, int value) =>
        -1640531527 + (value + ((hash << 6) + (hash >> 2)));

    /// <summary>
    /// Request to find event publishers for a symbol.
    /// Event publishers are outbound event publishers called by the symbol's procedure.
    /// </summary>
    [Serializable]
    [Description("Request to find event publishers for a symbol. Event publishers are outbound event publishers called by the symbol's procedure.")]
    public sealed class Request : IEquatable<Request>, IStructuralEquatable, IComparable<Request>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// Assigned only in the constructor; the JSON-facing properties expose them read-only, and
        /// the equality, ordering and hashing members read these fields directly.
        /// </summary>
        internal string pathValue;
        internal FSharpOption<InsightMcpData.InsightLevel> levelValue;
        internal FSharpOption<bool> includePrismPathsValue;
        internal FSharpOption<McpPagination.PageOptions> pagingValue;

        /// <summary>
        /// No argument is checked; a null path is stored, treated as equal to another null path,
        /// sorted before any non-null path and hashed as 0.
        /// </summary>
        public Request(
            string path,
            FSharpOption<InsightMcpData.InsightLevel> level,
            FSharpOption<bool> includePrismPaths,
            FSharpOption<McpPagination.PageOptions> paging)
        {
            pathValue = path;
            levelValue = level;
            includePrismPathsValue = includePrismPaths;
            pagingValue = paging;
        }

        [JsonPropertyName("prismPathUri")]
        [JsonPropertyOrder(0)]
        [McpData.PrismPathUri]
        [Description("Prism Path to the procedure or trigger member. Should point to a member (procedure or trigger); an object or data-type path is also accepted, but carries no procedural flow of its own, so the result comes back empty with a 'hint' naming the paths worth querying instead. Obtain from find_symbols.")]
        public string Path => pathValue;

        [JsonPropertyName("level")]
        [JsonPropertyOrder(1)]
        [Description("Optional: Detail level. 'metrics' returns only counts, 'full' returns counts and node IDs (use node_ids_to_prism_paths to convert). Default: full.")]
        public FSharpOption<InsightMcpData.InsightLevel> Level => levelValue;

        [JsonPropertyName("includePrismPaths")]
        [JsonPropertyOrder(2)]
        [Description("Optional: include prismPathUri for each result item, avoiding a follow-up node_ids_to_prism_paths call. Adds extra graph work for the returned page; default false.")]
        public FSharpOption<bool> IncludePrismPaths => includePrismPathsValue;

        [JsonPropertyName("paging")]
        [JsonPropertyOrder(3)]
        [Description("Optional: page the items. See mcp://tools/guide/result-size-and-paging.")]
        public FSharpOption<McpPagination.PageOptions> Paging => pagingValue;

        /// <summary>
        /// Absent options are null at run time, so they print as empty text, for example "Level =
        /// ,".
        /// </summary>
        public override string ToString() =>
            $"Request {{ Path = {this.Path}, Level = {this.Level}, IncludePrismPaths = {this.IncludePrismPaths}, Paging = {this.Paging} }}";

        public int CompareTo(Request obj) => CompareTo(obj, LanguagePrimitives.GenericComparer);

        public int CompareTo(object obj) => CompareTo((Request)obj);

        /// <summary>
        /// Orders by path (ordinal, case-sensitive), then level, include flag and paging, stopping
        /// at the first difference; a null other sorts this instance after it, and a non-Request
        /// argument fails the cast with an InvalidCastException.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            var other = (Request)obj;
            if (other == null)
            {
                return 1;
            }

            int result = string.CompareOrdinal(pathValue, other.pathValue);
            if (result != 0)
            {
                return result;
            }

            result = LanguagePrimitives.GenericComparisonWithComparer(comp, levelValue, other.levelValue);
            if (result != 0)
            {
                return result;
            }

            result = LanguagePrimitives.GenericComparisonWithComparer(comp, includePrismPathsValue, other.includePrismPathsValue);
            if (result != 0)
            {
                return result;
            }

            return LanguagePrimitives.GenericComparisonWithComparer(comp, pagingValue, other.pagingValue);
        }

        /// <summary>
        /// Hashes the fields in the reverse of the comparison order, paging first and path last,
        /// each folded in with CombineHash; the path uses its own string hash rather than the
        /// supplied comparer.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            int hash = 0;
            hash = CombineHash(hash, LanguagePrimitives.GenericHashWithComparer(comp, pagingValue));
            hash = CombineHash(hash, LanguagePrimitives.GenericHashWithComparer(comp, includePrismPathsValue));
            hash = CombineHash(hash, LanguagePrimitives.GenericHashWithComparer(comp, levelValue));
            hash = CombineHash(hash, pathValue == null ? 0 : pathValue.GetHashCode());
            return hash;
        }

        public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

        /// <summary>
        /// Path equality is ordinal; the three option fields go through the supplied comparer, so a
        /// caller can change how their contents are matched.
        /// </summary>
        public bool Equals(Request obj, IEqualityComparer comp) =>
            obj != null
            && string.Equals(pathValue, obj.pathValue)
            && LanguagePrimitives.GenericEqualityWithComparer(comp, levelValue, obj.levelValue)
            && LanguagePrimitives.GenericEqualityWithComparer(comp, includePrismPathsValue, obj.includePrismPathsValue)
            && LanguagePrimitives.GenericEqualityWithComparer(comp, pagingValue, obj.pagingValue);

        public bool Equals(object obj, IEqualityComparer comp) =>
            obj is Request other && Equals(other, comp);

        /// <summary>
        /// Same checks as the comparer overload, but the option fields use the equivalence-relation
        /// mode of F# generic equality instead of a supplied comparer.
        /// </summary>
        public bool Equals(Request obj) =>
            obj != null
            && string.Equals(pathValue, obj.pathValue)
            && LanguagePrimitives.GenericEqualityER(levelValue, obj.levelValue)
            && LanguagePrimitives.GenericEqualityER(includePrismPathsValue, obj.includePrismPathsValue)
            && LanguagePrimitives.GenericEqualityER(pagingValue, obj.pagingValue);

        /// <summary>
        /// Returns false for null or any object that is not a Request.
        /// </summary>
        public override bool Equals(object obj) => obj is Request other && Equals(other);
    }

    [Serializable]
    [Description("An event publisher procedure.")]
    public sealed class ResultItem : IEquatable<ResultItem>, IStructuralEquatable, IComparable<ResultItem>, IComparable, IStructuralComparable
    {
        internal int proceduralNodeValue;
        internal FSharpOption<string> proceduralPrismPathUriValue;

        /// <summary>
        /// The node ID is not validated; WithPrismPathUriFunc builds new instances through this
        /// constructor rather than changing existing ones.
        /// </summary>
        public ResultItem(int proceduralNode, FSharpOption<string> proceduralPrismPathUri)
        {
            proceduralNodeValue = proceduralNode;
            proceduralPrismPathUriValue = proceduralPrismPathUri;
        }

        [JsonPropertyName("proceduralNodeId")]
        [JsonPropertyOrder(0)]
        [Description("Node ID of the event publisher procedure. Convert with node_ids_to_prism_paths, or set 'includePrismPaths'.")]
        public int ProceduralNode => proceduralNodeValue;

        [JsonPropertyName("proceduralPrismPathUri")]
        [JsonPropertyOrder(1)]
        [Description("Prism Path URI for that node. Present only when 'includePrismPaths' was true — and can still be absent if the node's path cannot be resolved.")]
        public FSharpOption<string> ProceduralPrismPathUri => proceduralPrismPathUriValue;

        public override string ToString() =>
            $"ResultItem {{ ProceduralNode = {this.ProceduralNode}, ProceduralPrismPathUri = {this.ProceduralPrismPathUri} }}";

        public int CompareTo(ResultItem obj) => CompareTo(obj, LanguagePrimitives.GenericComparer);

        public int CompareTo(object obj) => CompareTo((ResultItem)obj);

        /// <summary>
        /// Sorts by node ID with ties broken by the URI option through the supplied comparer; a
        /// null other sorts this instance after it.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            var other = (ResultItem)obj;
            if (other == null)
            {
                return 1;
            }

            int result = proceduralNodeValue.CompareTo(other.proceduralNodeValue);
            if (result != 0)
            {
                return result;
            }

            return LanguagePrimitives.GenericComparisonWithComparer(comp, proceduralPrismPathUriValue, other.proceduralPrismPathUriValue);
        }

        /// <summary>
        /// Folds the URI hash first and the node ID last, so the node ID enters unshifted: with h
        /// the hash after the URI step, the result is -1640531527 + node + (h &lt;&lt; 6) + (h
        /// &gt;&gt; 2).
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            int hash = 0;
            hash = CombineHash(hash, LanguagePrimitives.GenericHashWithComparer(comp, proceduralPrismPathUriValue));
            hash = CombineHash(hash, proceduralNodeValue);
            return hash;
        }

        public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

        public bool Equals(ResultItem obj, IEqualityComparer comp) =>
            obj != null
            && proceduralNodeValue == obj.proceduralNodeValue
            && LanguagePrimitives.GenericEqualityWithComparer(comp, proceduralPrismPathUriValue, obj.proceduralPrismPathUriValue);

        public bool Equals(object obj, IEqualityComparer comp) =>
            obj is ResultItem other && Equals(other, comp);

        /// <summary>
        /// Node IDs are compared as plain integers; the URI option uses the equivalence-relation
        /// mode of F# generic equality.
        /// </summary>
        public bool Equals(ResultItem obj) =>
            obj != null
            && proceduralNodeValue == obj.proceduralNodeValue
            && LanguagePrimitives.GenericEqualityER(proceduralPrismPathUriValue, obj.proceduralPrismPathUriValue);

        /// <summary>
        /// Returns false for null or any object that is not a ResultItem.
        /// </summary>
        public override bool Equals(object obj) => obj is ResultItem other && Equals(other);
    }

    /// <summary>
    /// Wraps ofResolvedInsight as an F# function value so ListModule.Map in toItems can call it for
    /// each element.
    /// </summary>
    internal sealed class ToResultItemFunc : FSharpFunc<InsightMcpData.ResolvedInsight, ResultItem>
    {
        internal static readonly ToResultItemFunc Instance = new();

        public override ResultItem Invoke(InsightMcpData.ResolvedInsight r) => ofResolvedInsight(r);
    }

    /// <summary>
    /// Lists the node IDs that need a path lookup for one item; each item contributes exactly one,
    /// for example node 42 gives the list [42].
    /// </summary>
    internal sealed class ToProceduralNodeListFunc : FSharpFunc<ResultItem, FSharpList<int>>
    {
        internal static readonly ToProceduralNodeListFunc Instance = new();

        public override FSharpList<int> Invoke(ResultItem i) =>
            FSharpList<int>.Cons(i.proceduralNodeValue, FSharpList<int>.Empty);
    }

    /// <summary>
    /// Takes the lookup first and the item second; the lookup maps a node ID to an optional URI.
    /// Any URI already on the item is replaced by the lookup result, even by an absent value when
    /// the lookup finds none, and the original item is left untouched.
    /// </summary>
    internal sealed class WithPrismPathUriFunc : OptimizedClosures.FSharpFunc<FSharpFunc<int, FSharpOption<string>>, ResultItem, ResultItem>
    {
        internal static readonly WithPrismPathUriFunc Instance = new();

        public override ResultItem Invoke(FSharpFunc<int, FSharpOption<string>> lookup, ResultItem i) =>
            new ResultItem(i.proceduralNodeValue, lookup.Invoke(i.proceduralNodeValue));
    }
}
