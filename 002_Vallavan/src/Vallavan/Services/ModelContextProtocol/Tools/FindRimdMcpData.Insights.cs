namespace Vallavan.Services.ModelContextProtocol.Tools;

using System.Threading;
using System.Threading.Tasks;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Graph;
using Vallavan.Index.Symbol;
using Vallavan.Services.ModelContextProtocol.Data;
using Vallavan.Syntax;

/// <summary>
/// The find_rimd steps around the shared insight executor: the table namespace filter on the
/// resolved insights, the grouping into result items, and the read-back of each returned item's
/// operation and table.
/// </summary>
public static partial class FindRimdMcpData
{
    /// <summary>A table namespace keeps only the insights whose runtime node belongs to it; no
    /// namespace keeps every insight.</summary>
    public static FSharpFunc<ICodeGraphService, FSharpFunc<FSharpList<InsightMcpData.ResolvedInsight>, FSharpFunc<CancellationToken, Task<FSharpList<InsightMcpData.ResolvedInsight>>>>> namespaceFilter(WorkspaceSymbolIndex symbols, TableFilter tableFilter) =>
        tableFilter.Namespace is null
            ? ResolvedInsightsPassthrough.Instance
            : new RuntimeNamespaceFilter(symbols, tableFilter.Namespace.Value);

    /// <summary>One result item per runtime node, with its invocation sites when asked for.</summary>
    public static FSharpFunc<FSharpList<InsightMcpData.ResolvedInsight>, FSharpList<ResultItem>> namespaceFinalize(bool includeProcedurals) =>
        new FinalizeItems(includeProcedurals);

    /// <summary>Runs the insight query, then reads back the operation, table name and module of
    /// the returned page's items from the graph.</summary>
    public static async Task<McpData.Result<InsightMcpData.InsightResultSet<ResultItem>>> executeAsync(
        WorkspaceSymbolIndex symbols, Vallavan.Services.ModelContextProtocol.Tools.McpGraphServiceProvider graphProvider, Request request,
        FSharpFunc<int, InsightQuery> queryFactory,
        FSharpFunc<ICodeGraphService, FSharpFunc<FSharpList<InsightMcpData.ResolvedInsight>, FSharpFunc<CancellationToken, Task<FSharpList<InsightMcpData.ResolvedInsight>>>>> filter,
        FSharpFunc<FSharpList<InsightMcpData.ResolvedInsight>, FSharpList<ResultItem>> finalize,
        CancellationToken ct)
    {
        McpData.Result<InsightMcpData.InsightResultSet<ResultItem>> result = await InsightMcpData.executeAsync(
            symbols, graphProvider, request.path, request.level, request.includePrismPaths, request.paging,
            queryFactory, filter, finalize, itemPaths, ct);
        if (result is not McpData.Result<InsightMcpData.InsightResultSet<ResultItem>>.Success success
            || success._data.Items is null || success._data.Items.Value.IsEmpty)
        {
            return result;
        }
        InsightMcpData.InsightResultSet<ResultItem> set = success._data;
        ICodeGraphService graphService = PrismToolServiceHelper.requireGraphServiceFor(graphProvider, symbols);
        FSharpList<ResultItem> items = await enrichPageAsync(symbols, graphService, set.Items.Value, ct);
        return McpData.Result<InsightMcpData.InsightResultSet<ResultItem>>.NewSuccess(
            new InsightMcpData.InsightResultSet<ResultItem>(set.Count, set.Pagination, FSharpOption<FSharpList<ResultItem>>.Some(items), set.Hint));
    }

    internal sealed class RuntimeNamespaceFilter : OptimizedClosures.FSharpFunc<ICodeGraphService, FSharpList<InsightMcpData.ResolvedInsight>, CancellationToken, Task<FSharpList<InsightMcpData.ResolvedInsight>>>
    {
        public WorkspaceSymbolIndex symbols;
        public NamespaceName namespaceName;

        internal RuntimeNamespaceFilter(WorkspaceSymbolIndex symbols, NamespaceName namespaceName)
        {
            this.symbols = symbols;
            this.namespaceName = namespaceName;
        }

        public override Task<FSharpList<InsightMcpData.ResolvedInsight>> Invoke(ICodeGraphService graphService, FSharpList<InsightMcpData.ResolvedInsight> resolved, CancellationToken ct) =>
            InsightMcpData.runtimeNamespaceFilter(symbols, namespaceName, graphService, resolved, ct);
    }

    internal sealed class FinalizeItems : FSharpFunc<FSharpList<InsightMcpData.ResolvedInsight>, FSharpList<ResultItem>>
    {
        public bool includeProcedurals;

        internal FinalizeItems(bool includeProcedurals)
        {
            this.includeProcedurals = includeProcedurals;
        }

        public override FSharpList<ResultItem> Invoke(FSharpList<InsightMcpData.ResolvedInsight> resolved) => toItems(includeProcedurals, resolved);
    }
}
