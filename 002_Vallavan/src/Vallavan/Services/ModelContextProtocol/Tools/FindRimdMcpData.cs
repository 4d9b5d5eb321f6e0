/*
 * Defines the request and result shapes of a tool that lists table data operations reachable from
 * a procedure or trigger, plus the helpers that turn graph insights into those results. toItems
 * groups resolved insights by runtime dispatch node, giving one ResultItem per node that carries
 * only its node id, the first known prism path and optional procedural sites. enrichPageAsync
 * later resolves each page's node identities and fills in operation, table name and module id.
 * tryTableFilter and toGraphRimdOperations turn the request's filter fields into a TableFilter and
 * a RimdOperations flag set, while ToRimdFlags and tryOperationOfLabel map between the public enum
 * and the graph flags. Throughout, an F# option that is null means None.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Text.Json.Serialization;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Graph;
using Vallavan.Index.Symbol;
using Vallavan.Services.ModelContextProtocol.Data;
using Vallavan.Syntax;
using static Microsoft.FSharp.Core.LanguagePrimitives;

namespace Vallavan.Services.ModelContextProtocol.Tools
{
    [CompilationMapping(SourceConstructFlags.Module)]
    [RequireQualifiedAccess]
    public static partial class FindRimdMcpData
    {
        /// <summary>
        /// Member kinds kept for each record type through DynamicDependency on its constructor, so
        /// trimming does not strip the public and private fields and properties that are reached by
        /// reflection.
        /// </summary>
        private const DynamicallyAccessedMemberTypes RecordMembers =
            DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields |
            DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties;

        /// <summary>
        /// Immutable request record. The constructor stores the arguments as given, with no
        /// validation. Path is the only field that is not an option, and any option left null means
        /// the caller omitted that field. Equality and hashing cover all nine fields, and ordering
        /// starts with path.
        /// </summary>
        [Serializable]
        [Description("Request to find table data operations (Read, Insert, Modify, Delete, and Rename — RIMD) reachable from a procedure or trigger in the outbound procedural graph.")]
        [CompilationMapping(SourceConstructFlags.RecordType)]
        public sealed class Request : IEquatable<Request>, IStructuralEquatable, IComparable<Request>, IComparable, IStructuralComparable
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal string path;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal FSharpOption<InsightMcpData.InsightLevel> level;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal FSharpOption<string> tableNamespace;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal FSharpOption<string> tableName;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal FSharpOption<Guid> tableModule;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal FSharpOption<RimdOperation[]> operations;

            /// <summary>
            /// The constructor parameter includeProcedurals lands here, and the public property
            /// IncludeProcedurals reads it back.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal FSharpOption<bool> includeProcedurals2;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal FSharpOption<bool> includePrismPaths;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal FSharpOption<McpPagination.PageOptions> paging;

            [DynamicDependency(RecordMembers, typeof(Request))]
            public Request(string path, FSharpOption<InsightMcpData.InsightLevel> level, FSharpOption<string> tableNamespace, FSharpOption<string> tableName, FSharpOption<Guid> tableModule, FSharpOption<RimdOperation[]> operations, FSharpOption<bool> includeProcedurals, FSharpOption<bool> includePrismPaths, FSharpOption<McpPagination.PageOptions> paging)
            {
                this.path = path;
                this.level = level;
                this.tableNamespace = tableNamespace;
                this.tableName = tableName;
                this.tableModule = tableModule;
                this.operations = operations;
                this.includeProcedurals2 = includeProcedurals;
                this.includePrismPaths = includePrismPaths;
                this.paging = paging;
            }

            /// <summary>
            /// Serialized as prismPathUri rather than under the property name. The constructor
            /// stores it unchecked, so a null path is possible and is hashed as 0 by
            /// GetRequestHashCode.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 0)]
            [Description("Prism Path to the procedure or trigger to analyse. An object or data-type path is also accepted, but carries no procedural flow of its own, so the result comes back empty with a 'hint' naming the paths worth querying instead. Obtain from find_symbols.")]
            [JsonPropertyName("prismPathUri")]
            [JsonPropertyOrder(0)]
            [McpData.PrismPathUri]
            public string Path => path;

            [CompilationMapping(SourceConstructFlags.Field, 1)]
            [Description("Optional: Detail level. 'metrics' returns only counts, 'full' returns counts and node IDs (use node_ids_to_prism_paths to convert). Default: full.")]
            [JsonPropertyName("level")]
            [JsonPropertyOrder(1)]
            public FSharpOption<InsightMcpData.InsightLevel> Level => level;

            /// <summary>
            /// Holds the raw value as sent. tryTableFilter validates it and turns an empty
            /// validated result into no namespace filter.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 2)]
            [Description("Optional: Table namespace filter. Exact, case-insensitive; excludes child namespaces. Blank matches all.")]
            [JsonPropertyName("tableNamespaceName")]
            [JsonPropertyOrder(2)]
            public FSharpOption<string> TableNamespace => tableNamespace;

            /// <summary>
            /// Holds the raw value as sent. tryTableFilter trims it and drops a blank result, so a
            /// value of spaces filters nothing.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 3)]
            [Description("Optional: Exact table name, case-insensitive; blank matches all. Add 'tableNamespaceName' to pick one of several same-named tables.")]
            [JsonPropertyName("tableName")]
            [JsonPropertyOrder(3)]
            public FSharpOption<string> TableName => tableName;

            /// <summary>
            /// Serialized as tableModuleId, not under the property name.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 4)]
            [Description("Optional: Table module id filter.")]
            [JsonPropertyName("tableModuleId")]
            [JsonPropertyOrder(4)]
            public FSharpOption<Guid> TableModule => tableModule;

            /// <summary>
            /// None selects all five operations in toGraphRimdOperations. A present array is OR-ed
            /// into flags, so repeated entries have no extra effect.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 5)]
            [Description("Optional: which operations to match. Omit to match all.")]
            [McpData.MinItems(1)]
            [JsonPropertyName("operations")]
            [JsonPropertyOrder(5)]
            public FSharpOption<RimdOperation[]> Operations => operations;

            /// <summary>
            /// Passed to toItems as includeProcedurals. It only decides whether each item carries a
            /// procedurals list, never how many items there are.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 6)]
            [Description("Optional: Include the invocation sites (typically procedures and triggers) that perform each RIMD operation, as a 'procedurals' array on the result item. Does not change the number of result items or 'count'. Default: false.")]
            [JsonPropertyName("includeProcedurals")]
            [JsonPropertyOrder(6)]
            public FSharpOption<bool> IncludeProcedurals => includeProcedurals2;

            /// <summary>
            /// Paths on items come either from the resolved insights in toItems or from a lookup
            /// applied by RemapResultItemProcedurals.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 7)]
            [Description("Optional: include prismPathUri for each result item, avoiding a follow-up node_ids_to_prism_paths call. Adds extra graph work for the returned page; default false.")]
            [JsonPropertyName("includePrismPaths")]
            [JsonPropertyOrder(7)]
            public FSharpOption<bool> IncludePrismPaths => includePrismPaths;

            [CompilationMapping(SourceConstructFlags.Field, 8)]
            [Description("Optional: page the items. See mcp://tools/guide/result-size-and-paging.")]
            [JsonPropertyName("paging")]
            [JsonPropertyOrder(8)]
            public FSharpOption<McpPagination.PageOptions> Paging => paging;

            /// <summary>
            /// Formats the record with the F# '%+A' pattern, which prints field names alongside
            /// values.
            /// </summary>
            public override string ToString() => ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Request, string>>(new PrintfFormat<FSharpFunc<Request, string>, Unit, string, string, Request>("%+A")).Invoke(this);

            /// <summary>
            /// Orders by path with ordinal comparison, then by level, table namespace and table
            /// name, then by the remaining fields through CompareRequestsRest. A null argument
            /// returns 1, so null sorts before any request.
            /// </summary>
            public int CompareTo(Request obj) => CompareRequests(this, obj, null);

            /// <summary>
            /// Casts without a type check, so an argument that is not a Request throws
            /// InvalidCastException. Null casts to null and yields 1.
            /// </summary>
            public int CompareTo(object obj) => CompareTo((Request)obj);

            /// <summary>
            /// Passes obj twice: once as object for the null test, and once already cast for the
            /// field comparisons.
            /// </summary>
            public int CompareTo(object obj, IComparer comp) => CompareRequestsWithComparer(comp, this, obj, (Request)obj, null);

            public int GetHashCode(IEqualityComparer comp) => GetRequestHashCode(comp, this, null);

            /// <summary>
            /// Uses the F# generic equality comparer, so option, array and record fields hash
            /// structurally.
            /// </summary>
            public sealed override int GetHashCode() => GetHashCode(GenericEqualityComparer);

            /// <summary>
            /// Path is compared first with ordinal string equality, and only when it matches are
            /// the other fields checked with comp.
            /// </summary>
            public bool Equals(Request obj, IEqualityComparer comp) =>
                obj != null && string.Equals(path, obj.path) && RequestsEqualRestWithComparer(this, obj, comp, null);

            public bool Equals(object obj, IEqualityComparer comp) => obj is Request c && Equals(c, comp);

            /// <summary>
            /// Delegates to RequestsEqual, which uses F# structural equality. Two requests whose
            /// operations arrays hold the same values are therefore equal even when the arrays are
            /// different instances.
            /// </summary>
            public bool Equals(Request obj) => RequestsEqual(this, obj, null);

            public sealed override bool Equals(object obj) => obj is Request c && Equals(c);
        }

        /// <summary>
        /// A procedure or trigger node id with its optional prism path. ToProceduralSite builds it
        /// from insights that carry a procedural node, and RemapProceduralSite rebuilds it when
        /// paths are looked up.
        /// </summary>
        [Serializable]
        [Description("An invocation site that performs the operation.")]
        [CompilationMapping(SourceConstructFlags.RecordType)]
        public sealed class ProceduralSite : IEquatable<ProceduralSite>, IStructuralEquatable, IComparable<ProceduralSite>, IComparable, IStructuralComparable
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal int nodeId;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal FSharpOption<string> prismPathUri;

            [DynamicDependency(RecordMembers, typeof(ProceduralSite))]
            public ProceduralSite(int nodeId, FSharpOption<string> prismPathUri)
            {
                this.nodeId = nodeId;
                this.prismPathUri = prismPathUri;
            }

            /// <summary>
            /// Serialized as proceduralNodeId.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 0)]
            [Description("Node ID of the procedure or trigger that performs the operation.")]
            [JsonPropertyName("proceduralNodeId")]
            [JsonPropertyOrder(0)]
            public int NodeId => nodeId;

            [CompilationMapping(SourceConstructFlags.Field, 1)]
            [Description("Prism Path URI for that node. Present only when 'includePrismPaths' was true — and can still be absent if the node's path cannot be resolved.")]
            [JsonPropertyName("proceduralPrismPathUri")]
            [JsonPropertyOrder(1)]
            public FSharpOption<string> PrismPathUri => prismPathUri;

            public override string ToString() => ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ProceduralSite, string>>(new PrintfFormat<FSharpFunc<ProceduralSite, string>, Unit, string, string, ProceduralSite>("%+A")).Invoke(this);

            /// <summary>
            /// Orders by nodeId first, then by path using F# generic comparison, in which None
            /// sorts before Some. A null argument gives 1.
            /// </summary>
            public int CompareTo(ProceduralSite obj)
            {
                if (obj == null)
                    return 1;
                var result = nodeId.CompareTo(obj.nodeId);
                return result != 0
                    ? result
                    : HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(GenericComparer, prismPathUri, obj.prismPathUri);
            }

            public int CompareTo(object obj) => CompareTo((ProceduralSite)obj);

            /// <summary>
            /// Uses the same order as the typed overload but compares the paths with comp. An
            /// argument that is not a ProceduralSite fails the cast.
            /// </summary>
            public int CompareTo(object obj, IComparer comp)
            {
                var other = (ProceduralSite)obj;
                if (other == null)
                    return 1;
                var result = nodeId.CompareTo(other.nodeId);
                return result != 0
                    ? result
                    : HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(comp, prismPathUri, other.prismPathUri);
            }

            /// <summary>
            /// Starts from 0 and mixes the fields in reverse declaration order, so nodeId enters
            /// last. Each step adds the field's hash and the previous hash shifted left six and
            /// right two to a fixed constant. The path's hash follows comp.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                var hash = 0;
                hash = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<string>>(comp, prismPathUri) + ((hash << 6) + (hash >> 2)));
                hash = -1640531527 + (nodeId + ((hash << 6) + (hash >> 2)));
                return hash;
            }

            public sealed override int GetHashCode() => GetHashCode(GenericEqualityComparer);

            public bool Equals(ProceduralSite obj, IEqualityComparer comp) =>
                obj != null && (nodeId == obj.nodeId && HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<string>>(comp, prismPathUri, obj.prismPathUri));

            public bool Equals(object obj, IEqualityComparer comp) => obj is ProceduralSite c && Equals(c, comp);

            public bool Equals(ProceduralSite obj) =>
                obj != null && (nodeId == obj.nodeId && HashCompare.GenericEqualityERIntrinsic<FSharpOption<string>>(prismPathUri, obj.prismPathUri));

            public sealed override bool Equals(object obj) => obj is ProceduralSite c && Equals(c);
        }

        /// <summary>
        /// One result per distinct runtime dispatch node. toItems creates it with operation, table
        /// name and module id all None. ApplyResolvedIdentity fills those three, and
        /// RemapResultItemProcedurals replaces only the paths. Every change builds a new instance
        /// instead of mutating this one.
        /// </summary>
        [Serializable]
        [Description("A table data operation reachable from the queried member. Its 'operation', 'tableName' and 'moduleId' are absent together when the dispatch node cannot be read back from the graph.")]
        [CompilationMapping(SourceConstructFlags.RecordType)]
        public sealed class ResultItem : IEquatable<ResultItem>, IStructuralEquatable, IComparable<ResultItem>, IComparable, IStructuralComparable
        {
            /// <summary>
            /// Node id of the runtime dispatch node. It is the grouping key in toItems and the
            /// lookup key in enrichPageAsync.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal int runtimeNode;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal FSharpOption<RimdOperation> operation;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal FSharpOption<string> tableName;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal FSharpOption<Guid> moduleId;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal FSharpOption<string> runtimePrismPathUri;

            /// <summary>
            /// None when procedurals were not requested. Some of an empty list when they were
            /// requested but no insight in the group had a procedural node.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal FSharpOption<FSharpList<ProceduralSite>> procedurals;

            [DynamicDependency(RecordMembers, typeof(ResultItem))]
            public ResultItem(int runtimeNode, FSharpOption<RimdOperation> operation, FSharpOption<string> tableName, FSharpOption<Guid> moduleId, FSharpOption<string> runtimePrismPathUri, FSharpOption<FSharpList<ProceduralSite>> procedurals)
            {
                this.runtimeNode = runtimeNode;
                this.operation = operation;
                this.tableName = tableName;
                this.moduleId = moduleId;
                this.runtimePrismPathUri = runtimePrismPathUri;
                this.procedurals = procedurals;
            }

            [CompilationMapping(SourceConstructFlags.Field, 0)]
            [Description("Node ID of the table's runtime dispatch node for the operation. Convert with node_ids_to_prism_paths, or set 'includePrismPaths'.")]
            [JsonPropertyName("runtimeNodeId")]
            [JsonPropertyOrder(0)]
            public int RuntimeNode => runtimeNode;

            [CompilationMapping(SourceConstructFlags.Field, 1)]
            [Description("Which operation this is.")]
            [JsonPropertyName("operation")]
            [JsonPropertyOrder(1)]
            public FSharpOption<RimdOperation> Operation => operation;

            [CompilationMapping(SourceConstructFlags.Field, 2)]
            [Description("Name of the table it runs against.")]
            [JsonPropertyName("tableName")]
            [JsonPropertyOrder(2)]
            public FSharpOption<string> TableName => tableName;

            [CompilationMapping(SourceConstructFlags.Field, 3)]
            [Description("Module declaring that table.")]
            [JsonPropertyName("moduleId")]
            [JsonPropertyOrder(3)]
            public FSharpOption<Guid> ModuleId => moduleId;

            [CompilationMapping(SourceConstructFlags.Field, 4)]
            [Description("Prism Path URI for that node. Present only when 'includePrismPaths' was true — and can still be absent if the node's path cannot be resolved.")]
            [JsonPropertyName("runtimePrismPathUri")]
            [JsonPropertyOrder(4)]
            public FSharpOption<string> RuntimePrismPathUri => runtimePrismPathUri;

            [CompilationMapping(SourceConstructFlags.Field, 5)]
            [Description("Invocation sites in the queried member's outbound flow that perform this operation. Present only when 'includeProcedurals' was set to true on the request, and empty when no procedure or trigger sits above the operation. There is one result item per operation either way, so 'count' does not change when this flag is set.")]
            [JsonPropertyName("procedurals")]
            [JsonPropertyOrder(5)]
            public FSharpOption<FSharpList<ProceduralSite>> Procedurals => procedurals;

            public override string ToString() => ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ResultItem, string>>(new PrintfFormat<FSharpFunc<ResultItem, string>, Unit, string, string, ResultItem>("%+A")).Invoke(this);

            /// <summary>
            /// Orders by runtimeNode first, then by the remaining fields through
            /// CompareResultItemsRest. A null argument gives 1.
            /// </summary>
            public int CompareTo(ResultItem obj)
            {
                if (obj == null)
                    return 1;
                var result = runtimeNode.CompareTo(obj.runtimeNode);
                return result != 0 ? result : CompareResultItemsRest(this, obj, null);
            }

            public int CompareTo(object obj) => CompareTo((ResultItem)obj);

            public int CompareTo(object obj, IComparer comp)
            {
                var other = (ResultItem)obj;
                if (other == null)
                    return 1;
                var result = runtimeNode.CompareTo(other.runtimeNode);
                return result != 0 ? result : CompareResultItemsRestWithComparer(comp, this, other, null);
            }

            /// <summary>
            /// Uses the same mixing as ProceduralSite.GetHashCode over six fields, working from
            /// procedurals back to runtimeNode.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                var hash = 0;
                hash = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<FSharpList<ProceduralSite>>>(comp, procedurals) + ((hash << 6) + (hash >> 2)));
                hash = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<string>>(comp, runtimePrismPathUri) + ((hash << 6) + (hash >> 2)));
                hash = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<Guid>>(comp, moduleId) + ((hash << 6) + (hash >> 2)));
                hash = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<string>>(comp, tableName) + ((hash << 6) + (hash >> 2)));
                hash = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<RimdOperation>>(comp, operation) + ((hash << 6) + (hash >> 2)));
                hash = -1640531527 + (runtimeNode + ((hash << 6) + (hash >> 2)));
                return hash;
            }

            public sealed override int GetHashCode() => GetHashCode(GenericEqualityComparer);

            /// <summary>
            /// Compares runtimeNode first, then each option field with comp. The procedurals list
            /// is compared element by element through ProceduralSite's own structural equality.
            /// </summary>
            public bool Equals(ResultItem obj, IEqualityComparer comp) =>
                obj != null && (runtimeNode == obj.runtimeNode && HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<RimdOperation>>(comp, operation, obj.operation) && HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<string>>(comp, tableName, obj.tableName) && HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<Guid>>(comp, moduleId, obj.moduleId) && HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<string>>(comp, runtimePrismPathUri, obj.runtimePrismPathUri) && HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<FSharpList<ProceduralSite>>>(comp, procedurals, obj.procedurals));

            public bool Equals(object obj, IEqualityComparer comp) => obj is ResultItem c && Equals(c, comp);

            public bool Equals(ResultItem obj) =>
                obj != null && (runtimeNode == obj.runtimeNode && HashCompare.GenericEqualityERIntrinsic<FSharpOption<RimdOperation>>(operation, obj.operation) && HashCompare.GenericEqualityERIntrinsic<FSharpOption<string>>(tableName, obj.tableName) && HashCompare.GenericEqualityERIntrinsic<FSharpOption<Guid>>(moduleId, obj.moduleId) && HashCompare.GenericEqualityERIntrinsic<FSharpOption<string>>(runtimePrismPathUri, obj.runtimePrismPathUri) && HashCompare.GenericEqualityERIntrinsic<FSharpOption<FSharpList<ProceduralSite>>>(procedurals, obj.procedurals));

            public sealed override bool Equals(object obj) => obj is ResultItem c && Equals(c);
        }

        /// <summary>
        /// Groups the resolved insights by their runtime node option and turns each group into one
        /// ResultItem. The result count therefore equals the number of distinct runtime keys,
        /// whatever includeProcedurals is. Example: insights with runtime nodes 7, 7 and 9 give two
        /// items, and the item for 7 is built from both of its insights.
        /// </summary>
        [CompilationArgumentCounts(new[] { 1, 1 })]
        public static FSharpList<ResultItem> toItems(bool includeProcedurals, FSharpList<InsightMcpData.ResolvedInsight> resolved) =>
            ListModule.Map(new GroupToResultItem(includeProcedurals), ListModule.GroupBy(GroupKeySelector.Instance, resolved));

        /// <summary>
        /// Reads Telemetry.ItemPathRegistry.ResultItemPaths on each access instead of holding its
        /// own copy, so every caller sees whatever the registry holds.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Value)]
        public static InsightMcpData.ItemPaths<ResultItem> itemPaths => global::Telemetry.ItemPathRegistry.ResultItemPaths;

        /// <summary>
        /// Converts a node label to the public enum by way of RimdOperationsModule.TryOf. Each test
        /// compares the whole flag value with one flag for equality. A result that equals no single
        /// flag, such as none or a combination, therefore yields ValueNone, which leaves the item's
        /// operation None in ApplyResolvedIdentity.
        /// </summary>
        public static FSharpValueOption<RimdOperation> tryOperationOfLabel(NodeLabel label)
        {
            var rimd = RimdOperationsModule.TryOf(label);
            if (rimd.IsSome && rimd.Item == RimdOperations.Insert)
                return FSharpValueOption<RimdOperation>.NewValueSome(RimdOperation.Insert);
            if (rimd.IsSome && rimd.Item == RimdOperations.Read)
                return FSharpValueOption<RimdOperation>.NewValueSome(RimdOperation.Read);
            if (rimd.IsSome && rimd.Item == RimdOperations.Modify)
                return FSharpValueOption<RimdOperation>.NewValueSome(RimdOperation.Modify);
            if (rimd.IsSome && rimd.Item == RimdOperations.Delete)
                return FSharpValueOption<RimdOperation>.NewValueSome(RimdOperation.Delete);
            if (rimd.IsSome && rimd.Item == RimdOperations.Rename)
                return FSharpValueOption<RimdOperation>.NewValueSome(RimdOperation.Rename);
            else
                return FSharpValueOption<RimdOperation>.ValueNone;
        }

        /// <summary>
        /// Builds the graph flag set to search for. None, meaning the field was omitted, selects
        /// all five flags. Otherwise each entry is OR-ed in through ToRimdFlags, so [Read, Delete,
        /// Read] gives Read | Delete, and an empty array gives the zero value with no flags set.
        /// </summary>
        public static RimdOperations toGraphRimdOperations(FSharpOption<RimdOperation[]> ops)
        {
            if (ops == null)
                return RimdOperations.Read | RimdOperations.Insert | RimdOperations.Rename | RimdOperations.Modify | RimdOperations.Delete;
            var operations = ops.Value;
            // A Some wrapping a null array throws ArgumentNullException with the parameter name
            // 'array'.
            if (operations == null)
                throw new ArgumentNullException("array");
            var flags = default(RimdOperations);
            foreach (var op in operations)
                flags |= ToRimdFlags(op);
            return flags;
        }

        /// <summary>
        /// Fills operation, table name and module id for one page of items. The distinct runtime
        /// node ids are gathered into a set, so InsightMcpData.resolveNodeIdentitiesAsync resolves
        /// each one once. The function it returns then serves every item through
        /// ResolveItemIdentity. Items keep their order, paths and procedurals.
        /// </summary>
        [CompilationArgumentCounts(new[] { 1, 1, 1, 1 })]
        public static async Task<FSharpList<ResultItem>> enrichPageAsync(WorkspaceSymbolIndex symbols, ICodeGraphService graphService, FSharpList<ResultItem> items, CancellationToken ct)
        {
            // Cancellation is checked before any work, and again after the resolution call starts
            // but before it is awaited.
            ct.ThrowIfCancellationRequested();
            // An empty page returns the same list without touching the graph.
            if (items.IsEmpty)
                return items;
            // Example: items with runtime nodes 7, 9 and 7 request the set {7, 9}.
            var identities = InsightMcpData.resolveNodeIdentitiesAsync(graphService, new FSharpSet<int>(SeqModule.Map(RuntimeNodeIdSelector.Instance, items)), ct);
            ct.ThrowIfCancellationRequested();
            var identityOf = await identities;
            return ListModule.Map(new ResolveItemIdentity(symbols, identityOf), items);
        }

        /// <summary>
        /// Normalizes the two table filters. The name is trimmed, and a blank result becomes None.
        /// The namespace, when present, must pass McpValidate.namespaceName. On failure, Error
        /// carries the string that is the second element of the validator's error tuple. A
        /// namespace that validates to an empty name becomes no namespace filter.
        /// </summary>
        [CompilationArgumentCounts(new[] { 1, 1 })]
        public static FSharpResult<TableFilter, string> tryTableFilter(FSharpOption<string> tableNamespace, FSharpOption<string> tableName)
        {
            // Trimming happens before the blank test, so ' Customer ' filters on 'Customer' and a
            // name of only spaces is treated as absent.
            var matchValue = tableName is null ? (FSharpOption<string>)null : FSharpOption<string>.Some(tableName.Value.Trim());
            var o = matchValue is null || matchValue.Value.Length == 0 ? (FSharpOption<string>)null : FSharpOption<string>.Some(matchValue.Value);
            // With no namespace there is nothing to validate, so only the name filter is returned
            // and this path never fails.
            if (tableNamespace == null)
                return FSharpResult<TableFilter, string>.NewOk(new TableFilter(o, null));
            var matchValue_1 = McpValidate.namespaceName("tableNamespaceName", tableNamespace.Value);
            if (!matchValue_1.IsOk)
                return FSharpResult<TableFilter, string>.NewError(matchValue_1.ErrorValue.Item2);
            var n = matchValue_1.ResultValue;
            var o_1 = o;
            return FSharpResult<TableFilter, string>.NewOk(new TableFilter(o_1, n.Length == 0 ? (FSharpOption<NamespaceName>)null : FSharpOption<NamespaceName>.Some(n)));
        }

        internal static int CompareRequests(Request request, Request obj, Unit unitVar)
        {
            if (obj == null)
                return 1;
            // Ordinal comparison is case-sensitive and independent of culture: 'a' sorts after 'B'
            // because its code unit is larger.
            var result = string.CompareOrdinal(request.path, obj.path);
            if (result != 0)
                return result;
            result = HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<InsightMcpData.InsightLevel>>(GenericComparer, request.level, obj.level);
            if (result != 0)
                return result;
            result = HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(GenericComparer, request.tableNamespace, obj.tableNamespace);
            if (result != 0)
                return result;
            result = HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(GenericComparer, request.tableName, obj.tableName);
            if (result != 0)
                return result;
            return CompareRequestsRest(request, obj, null);
        }

        /// <summary>
        /// obj and objTemp are expected to be the same instance. The null test reads obj, and the
        /// field comparisons read objTemp.
        /// </summary>
        internal static int CompareRequestsWithComparer(IComparer comp, Request request, object obj, Request objTemp, Unit unitVar)
        {
            if ((Request)obj == null)
                return 1;
            var result = string.CompareOrdinal(request.path, objTemp.path);
            if (result != 0)
                return result;
            result = HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<InsightMcpData.InsightLevel>>(comp, request.level, objTemp.level);
            if (result != 0)
                return result;
            result = HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(comp, request.tableNamespace, objTemp.tableNamespace);
            if (result != 0)
                return result;
            result = HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(comp, request.tableName, objTemp.tableName);
            if (result != 0)
                return result;
            return CompareRequestsRestWithComparer(comp, request, objTemp, null);
        }

        /// <summary>
        /// Mixes the nine fields from paging back to path. Each step adds the field's hash and the
        /// previous hash shifted left six and right two to a constant. The path uses
        /// string.GetHashCode, which .NET randomizes per process, so these hashes differ between
        /// runs. A null path contributes 0.
        /// </summary>
        internal static int GetRequestHashCode(IEqualityComparer comp, Request request, Unit unitVar)
        {
            int num = 0;
            num = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<McpPagination.PageOptions>>(comp, request.paging) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<bool>>(comp, request.includePrismPaths) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<bool>>(comp, request.includeProcedurals2) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<RimdOperation[]>>(comp, request.operations) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<Guid>>(comp, request.tableModule) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<string>>(comp, request.tableName) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<string>>(comp, request.tableNamespace) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<InsightMcpData.InsightLevel>>(comp, request.level) + ((num << 6) + (num >> 2)));
            var text = request.path;
            var num2 = text == null ? 0 : text.GetHashCode();
            num = -1640531527 + (num2 + ((num << 6) + (num >> 2)));
            return num;
        }

        /// <summary>
        /// Short-circuits from path through to paging: the first mismatch, or a null obj, returns
        /// false. Options and the operations array are compared structurally.
        /// </summary>
        internal static bool RequestsEqual(Request request, Request obj, Unit unitVar)
        {
            if (obj != null && string.Equals(request.path, obj.path) && HashCompare.GenericEqualityERIntrinsic<FSharpOption<InsightMcpData.InsightLevel>>(request.level, obj.level) && HashCompare.GenericEqualityERIntrinsic<FSharpOption<string>>(request.tableNamespace, obj.tableNamespace) && HashCompare.GenericEqualityERIntrinsic<FSharpOption<string>>(request.tableName, obj.tableName) && HashCompare.GenericEqualityERIntrinsic<FSharpOption<Guid>>(request.tableModule, obj.tableModule) && HashCompare.GenericEqualityERIntrinsic<FSharpOption<RimdOperation[]>>(request.operations, obj.operations) && HashCompare.GenericEqualityERIntrinsic<FSharpOption<bool>>(request.includeProcedurals2, obj.includeProcedurals2) && HashCompare.GenericEqualityERIntrinsic<FSharpOption<bool>>(request.includePrismPaths, obj.includePrismPaths))
                return HashCompare.GenericEqualityERIntrinsic<FSharpOption<McpPagination.PageOptions>>(request.paging, obj.paging);
            return false;
        }

        /// <summary>
        /// Walks the group in list order and returns the first RuntimePrismUriValue that is Some,
        /// or None when no insight in the group has one. Later insights with other paths for the
        /// same node are ignored.
        /// </summary>
        internal static FSharpOption<string> FindFirstResolvedPath(FSharpList<InsightMcpData.ResolvedInsight> list)
        {
            while (!list.IsEmpty)
            {
                var path = list.Head.RuntimePrismUriValue;
                if (path != null)
                    return path;
                list = list.Tail;
            }

            return null;
        }

        /// <summary>
        /// Maps one public enum value to its single graph flag. Each named value has a case, so
        /// only an int cast to a value outside 0 to 4 reaches the default branch, which throws
        /// MatchFailureException.
        /// </summary>
        internal static RimdOperations ToRimdFlags(RimdOperation operation)
        {
            switch (operation)
            {
                case RimdOperation.Read:
                    return RimdOperations.Read;
                case RimdOperation.Insert:
                    return RimdOperations.Insert;
                case RimdOperation.Modify:
                    return RimdOperations.Modify;
                case RimdOperation.Delete:
                    return RimdOperations.Delete;
                case RimdOperation.Rename:
                    return RimdOperations.Rename;
                default:
                    throw new MatchFailureException("C:\\workspace\\repos\\vallavan-prism\\PrismForAL\\src\\Services\\ModelContextProtocol\\Tools\\FindRimdTool.fs", 208, 16);
            }
        }

        /// <summary>
        /// matchValue must be Some, which ResolveItemIdentity checks before calling. The tuple's
        /// label decides the operation, and its optional index picks a table from symbols.Object,
        /// which supplies both tableName and moduleId. So an unmatched label can leave operation
        /// None while the table fields are set, and a missing index leaves both table fields None.
        /// runtimePrismPathUri and procedurals are carried over unchanged.
        /// </summary>
        internal static ResultItem ApplyResolvedIdentity(WorkspaceSymbolIndex symbols, ResultItem item, FSharpOption<Tuple<NodeLabel, FSharpValueOption<int>>> matchValue, Unit unitVar)
        {
            var r = matchValue.Value;
            var runtimeIndex = r.Item2;
            var label = r.Item1;
            var table = runtimeIndex.IsSome ? FSharpValueOption<ObjectSymbolIndexNode>.NewValueSome(symbols.Object(runtimeIndex.Item)) : FSharpValueOption<ObjectSymbolIndexNode>.ValueNone;
            var runtimeNode = item.runtimeNode;
            var resolvedOperation = tryOperationOfLabel(label);
            var operation = resolvedOperation.IsSome ? FSharpOption<RimdOperation>.Some(resolvedOperation.Item) : null;
            var tableName = table.IsSome ? FSharpOption<string>.Some(table.Item.Name) : null;
            var moduleId = table.IsSome ? FSharpOption<Guid>.Some(table.Item.ModuleId) : null;
            return new ResultItem(runtimeNode, operation, tableName, moduleId, item.runtimePrismPathUri, item.procedurals);
        }

        /// <summary>
        /// Grouping key for toItems: the insight's runtime node option. All insights without a
        /// runtime node therefore share one None group.
        /// </summary>
        [Serializable]
        internal sealed class GroupKeySelector : FSharpFunc<InsightMcpData.ResolvedInsight, FSharpOption<int>>
        {
            internal static readonly GroupKeySelector Instance = new GroupKeySelector();

            public override FSharpOption<int> Invoke(InsightMcpData.ResolvedInsight r) => r.RuntimeNodeValue;
        }

        /// <summary>
        /// Turns one group from toItems into a ResultItem. The group key passes through
        /// InsightMcpData.requireNode with the label "runtime" to obtain a plain node id.
        /// </summary>
        [Serializable]
        internal sealed class GroupToResultItem : FSharpFunc<Tuple<FSharpOption<int>, FSharpList<InsightMcpData.ResolvedInsight>>, ResultItem>
        {
            public bool includeProcedurals;

            internal GroupToResultItem(bool includeProcedurals)
            {
                this.includeProcedurals = includeProcedurals;
            }

            public override ResultItem Invoke(Tuple<FSharpOption<int>, FSharpList<InsightMcpData.ResolvedInsight>> tupledArg)
            {
                var group = tupledArg.Item2;
                var runtimeNode = InsightMcpData.requireNode("runtime", tupledArg.Item1);
                var runtimePrismPathUri = FindFirstResolvedPath(group);
                // When procedurals are wanted, every insight in the group that has a procedural
                // node becomes a site, in group order. Duplicates are kept, so two insights that
                // name the same procedure give two equal sites.
                var procedurals = includeProcedurals
                    ? FSharpOption<FSharpList<ProceduralSite>>.Some(ListModule.Choose(ToProceduralSite.Instance, group))
                    : null;
                // Operation, table name and module id are left None here, and enrichPageAsync
                // supplies them later.
                return new ResultItem(runtimeNode, null, null, null, runtimePrismPathUri, procedurals);
            }
        }

        /// <summary>
        /// Returns None for insights without a procedural node, so List.choose drops them. The
        /// site's path is whatever the insight carries, which may be None.
        /// </summary>
        [Serializable]
        internal sealed class ToProceduralSite : FSharpFunc<InsightMcpData.ResolvedInsight, FSharpOption<ProceduralSite>>
        {
            internal static readonly ToProceduralSite Instance = new ToProceduralSite();

            public override FSharpOption<ProceduralSite> Invoke(InsightMcpData.ResolvedInsight r)
            {
                var nodeId = r.ProceduralNodeValue;
                if (nodeId == null)
                    return null;
                return FSharpOption<ProceduralSite>.Some(new ProceduralSite(nodeId.Value, r.ProceduralPrismUriValue));
            }
        }

        /// <summary>
        /// Lists every node id an item refers to: the runtime node first, then each procedural
        /// site's node in order. Example: runtime 7 with sites 3 and 4 gives [7; 3; 4], and with no
        /// procedurals it gives [7]. Ids are not deduplicated.
        /// </summary>
        [Serializable]
        internal sealed class ResultItemNodeIds : FSharpFunc<ResultItem, FSharpList<int>>
        {
            internal static readonly ResultItemNodeIds Instance = new ResultItemNodeIds();

            public override FSharpList<int> Invoke(ResultItem item) =>
                FSharpList<int>.Cons(item.runtimeNode, ListModule.Map(ProceduralSiteNodeId.Instance, item.procedurals != null ? item.procedurals.Value : FSharpList<ProceduralSite>.Empty));
        }

        /// <summary>
        /// Projects a site to its node id for ResultItemNodeIds.
        /// </summary>
        [Serializable]
        internal sealed class ProceduralSiteNodeId : FSharpFunc<ProceduralSite, int>
        {
            internal static readonly ProceduralSiteNodeId Instance = new ProceduralSiteNodeId();

            public override int Invoke(ProceduralSite site) => site.nodeId;
        }

        /// <summary>
        /// Rebuilds an item with paths taken from lookup. The runtime path and every procedural
        /// site's path are replaced by the lookup result for their node ids, so a None from lookup
        /// clears a path that was set before. Operation, table and module are kept, and procedurals
        /// that were None stay None.
        /// </summary>
        [Serializable]
        internal sealed class RemapResultItemProcedurals : OptimizedClosures.FSharpFunc<FSharpFunc<int, FSharpOption<string>>, ResultItem, ResultItem>
        {
            internal static readonly RemapResultItemProcedurals Instance = new RemapResultItemProcedurals();

            public override ResultItem Invoke(FSharpFunc<int, FSharpOption<string>> lookup, ResultItem item)
            {
                var runtimePrismPathUri = lookup.Invoke(item.runtimeNode);
                var procedurals = item.procedurals == null
                    ? null
                    : FSharpOption<FSharpList<ProceduralSite>>.Some(ListModule.Map(new RemapProceduralSite(lookup), item.procedurals.Value));
                return new ResultItem(item.runtimeNode, item.operation, item.tableName, item.moduleId, runtimePrismPathUri, procedurals);
            }
        }

        /// <summary>
        /// Keeps the site's node id and replaces its path with the lookup result for that id.
        /// </summary>
        [Serializable]
        internal sealed class RemapProceduralSite : FSharpFunc<ProceduralSite, ProceduralSite>
        {
            public FSharpFunc<int, FSharpOption<string>> lookup;

            internal RemapProceduralSite(FSharpFunc<int, FSharpOption<string>> lookup)
            {
                this.lookup = lookup;
            }

            public override ProceduralSite Invoke(ProceduralSite p) => new ProceduralSite(p.nodeId, lookup.Invoke(p.nodeId));
        }

        /// <summary>
        /// Projects an item to its runtime node, so enrichPageAsync can build the set of ids to
        /// resolve.
        /// </summary>
        [Serializable]
        internal sealed class RuntimeNodeIdSelector : FSharpFunc<ResultItem, int>
        {
            internal static readonly RuntimeNodeIdSelector Instance = new RuntimeNodeIdSelector();

            public override int Invoke(ResultItem item) => item.runtimeNode;
        }

        /// <summary>
        /// Applies one resolved identity per item. When identityOf returns None, the item comes
        /// back as it was, with operation, table name and module id still None.
        /// </summary>
        [Serializable]
        internal sealed class ResolveItemIdentity : FSharpFunc<ResultItem, ResultItem>
        {
            public WorkspaceSymbolIndex symbols;

            public FSharpFunc<int, FSharpOption<Tuple<NodeLabel, FSharpValueOption<int>>>> identityOf;

            internal ResolveItemIdentity(WorkspaceSymbolIndex symbols, FSharpFunc<int, FSharpOption<Tuple<NodeLabel, FSharpValueOption<int>>>> identityOf)
            {
                this.symbols = symbols;
                this.identityOf = identityOf;
            }

            public override ResultItem Invoke(ResultItem item)
            {
                var identity = identityOf.Invoke(item.runtimeNode);
                if (identity == null)
                    return item;
                return ApplyResolvedIdentity(symbols, item, identity, null);
            }
        }

        /// <summary>
        /// Normalized table filters. When built by tryTableFilter, a Some name is trimmed and never
        /// blank, and a Some namespace holds a validated non-empty NamespaceName. None in either
        /// field means that filter does not apply.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.RecordType)]
        public sealed class TableFilter : IEquatable<TableFilter>, IStructuralEquatable, IComparable<TableFilter>, IComparable, IStructuralComparable
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal FSharpOption<string> name;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal FSharpOption<NamespaceName> namespaceFilter;

            [DynamicDependency(RecordMembers, typeof(TableFilter))]
            public TableFilter(FSharpOption<string> name, FSharpOption<NamespaceName> @namespace)
            {
                this.name = name;
                namespaceFilter = @namespace;
            }

            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public FSharpOption<string> Name => name;

            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public FSharpOption<NamespaceName> Namespace => namespaceFilter;

            public override string ToString() => ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<TableFilter, string>>(new PrintfFormat<FSharpFunc<TableFilter, string>, Unit, string, string, TableFilter>("%+A")).Invoke(this);

            /// <summary>
            /// Orders by name, then by namespace, with None sorting before Some in each. A null
            /// argument gives 1.
            /// </summary>
            public int CompareTo(TableFilter obj)
            {
                if (obj == null)
                    return 1;
                var result = HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(GenericComparer, name, obj.name);
                return result != 0
                    ? result
                    : HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<NamespaceName>>(GenericComparer, namespaceFilter, obj.namespaceFilter);
            }

            public int CompareTo(object obj) => CompareTo((TableFilter)obj);

            public int CompareTo(object obj, IComparer comp)
            {
                var other = (TableFilter)obj;
                if (other == null)
                    return 1;
                var result = HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(comp, name, other.name);
                return result != 0
                    ? result
                    : HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<NamespaceName>>(comp, namespaceFilter, other.namespaceFilter);
            }

            /// <summary>
            /// Uses the same mixing as the other records, starting with the namespace and ending
            /// with the name.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                var hash = 0;
                hash = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<NamespaceName>>(comp, namespaceFilter) + ((hash << 6) + (hash >> 2)));
                hash = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<string>>(comp, name) + ((hash << 6) + (hash >> 2)));
                return hash;
            }

            public sealed override int GetHashCode() => GetHashCode(GenericEqualityComparer);

            public bool Equals(TableFilter obj, IEqualityComparer comp) =>
                obj != null && (HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<string>>(comp, name, obj.name) && HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<NamespaceName>>(comp, namespaceFilter, obj.namespaceFilter));

            public bool Equals(object obj, IEqualityComparer comp) => obj is TableFilter c && Equals(c, comp);

            public bool Equals(TableFilter obj) =>
                obj != null && (HashCompare.GenericEqualityERIntrinsic<FSharpOption<string>>(name, obj.name) && HashCompare.GenericEqualityERIntrinsic<FSharpOption<NamespaceName>>(namespaceFilter, obj.namespaceFilter));

            public sealed override bool Equals(object obj) => obj is TableFilter c && Equals(c);
        }

        /// <summary>
        /// Has the shape of a graph step over resolved insights but does no work: it ignores
        /// graphService and ct and returns the same list as an already completed task.
        /// </summary>
        [Serializable]
        internal sealed class ResolvedInsightsPassthrough : OptimizedClosures.FSharpFunc<ICodeGraphService, FSharpList<InsightMcpData.ResolvedInsight>, CancellationToken, Task<FSharpList<InsightMcpData.ResolvedInsight>>>
        {
            internal static readonly ResolvedInsightsPassthrough Instance = new ResolvedInsightsPassthrough();

            public override Task<FSharpList<InsightMcpData.ResolvedInsight>> Invoke(ICodeGraphService graphService, FSharpList<InsightMcpData.ResolvedInsight> resolved, CancellationToken ct) =>
                Task.FromResult(resolved);
        }

        /// <summary>
        /// Public operation names, read and written in JSON as lower-case strings through the
        /// attached converter factory. In this code the numeric values 0 to 4 become graph flags
        /// only through ToRimdFlags, not by casting.
        /// </summary>
        [Serializable]
        [Description("A table data operation. See mcp://vocabulary#glossary-rimd.")]
        [JsonConverter(typeof(ValidatingJsonStringEnumConverterFactory))]
        [CompilationMapping(SourceConstructFlags.ObjectType)]
        public enum RimdOperation
        {
            [Description("Record read — Get, Find*, Count, IsEmpty, Next.")]
            [JsonStringEnumMemberName("read")]
            Read = 0,

            [Description("Record insert.")]
            [JsonStringEnumMemberName("insert")]
            Insert = 1,

            [Description("Record modify — Modify, ModifyAll.")]
            [JsonStringEnumMemberName("modify")]
            Modify = 2,

            [Description("Record delete — Delete, DeleteAll, Truncate.")]
            [JsonStringEnumMemberName("delete")]
            Delete = 3,

            [Description("Primary-key rename.")]
            [JsonStringEnumMemberName("rename")]
            Rename = 4
        }
    }
}
