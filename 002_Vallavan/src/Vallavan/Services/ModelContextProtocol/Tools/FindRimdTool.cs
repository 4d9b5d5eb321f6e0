/*
 * Exposes two read-only MCP server tools that query the workspace symbol index and the procedural
 * code graph. The table-operation tool first validates its request: an optional table module id
 * must exist in the symbol index, and the table name and namespace must form a valid filter. It
 * then builds a graph query factory, a post-filter and a finalizer, and hands them with the
 * request to FindRimdMcpData.executeAsync. The flow tool only checks for cancellation and passes
 * itself, the request and the token to a workflow.
 */
using System;
using System.ComponentModel;
using System.Net.Http;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;

using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

using ModelContextProtocol.Server;

using Ss = Vallavan.Services.ModelContextProtocol.Data;

namespace Vallavan.Services.ModelContextProtocol.Tools;

/// <summary>
/// The attribute lets the MCP server find this class as a tool container. Its constructor receives
/// the symbol index and graph provider, and the tool method reads them from the fields.
/// </summary>
[McpServerToolType]
public sealed class FindRimdTool
{
    /// <summary>
    /// Used to confirm that a requested module id exists, then passed to both the post-filter
    /// factory and executeAsync.
    /// </summary>
    internal Vallavan.Index.Symbol.WorkspaceSymbolIndex symbols;
    /// <summary>
    /// Only forwarded to executeAsync; this class never calls the provider itself.
    /// </summary>
    internal McpGraphServiceProvider graphProvider;

    /// <summary>
    /// Both dependencies are stored as given, with no null check.
    /// </summary>
    public FindRimdTool(Vallavan.Index.Symbol.WorkspaceSymbolIndex symbols, McpGraphServiceProvider graphProvider)
    {
        this.symbols = symbols;
        this.graphProvider = graphProvider;
    }

    /// <summary>
    /// The Description text is what MCP clients read to decide how to call the tool, so changes to
    /// it change caller behaviour. UseStructuredContent asks the server to return the result as
    /// structured content rather than only text.
    /// </summary>
    [McpServerTool(Name = "find_rimd", Destructive = false, Idempotent = true, OpenWorld = false, ReadOnly = true, IconSource = "data:image/svg+xml;base64,PHN2ZyB3aWR0aD0iMjAiIGhlaWdodD0iMjAiIHZpZXdCb3g9IjAgMCAyMCAyMCIgZmlsbD0ibm9uZSIgeG1sbnM9Imh0dHA6Ly93d3cudzMub3JnLzIwMDAvc3ZnIj48cGF0aCBkPSJNNCA1QzQgMy45OTMgNC44NzUxMyAzLjI0NDcyIDUuOTA0MDEgMi43NzcwNUM2Ljk3ODAyIDIuMjg4ODYgOC40MjY2NCAyIDEwIDJDMTEuNTczNCAyIDEzLjAyMiAyLjI4ODg2IDE0LjA5NiAyLjc3NzA1QzE1LjEyNDkgMy4yNDQ3MiAxNiAzLjk5MyAxNiA1VjExSDE1VjYuNjk4MTNDMTQuNzI5IDYuOTAwNDYgMTQuNDIwMSA3LjA3NTYzIDE0LjA5NiA3LjIyMjk1QzEzLjAyMiA3LjcxMTE0IDExLjU3MzQgOCAxMCA4QzguNDI2NjQgOCA2Ljk3ODAyIDcuNzExMTQgNS45MDQwMSA3LjIyMjk1QzUuNTc5OSA3LjA3NTYzIDUuMjcxMDUgNi45MDA0NiA1IDYuNjk4MTNWMTVDNSAxNS4zNzM3IDUuMzU2MDggMTUuODc1NCA2LjMxNzgxIDE2LjMxMjZDNy4yMzQ0MSAxNi43MjkyIDguNTM1NzkgMTcgMTAgMTdMMTAuMDUwNCAxNi45OTk5QzEwLjQ4NDIgMTcuNDI1IDExLjAyODEgMTcuNzM4MSAxMS42MzUzIDE3Ljg5MjRDMTEuMTE0IDE3Ljk2MjcgMTAuNTY1MSAxOCAxMCAxOEM4LjQyNjY0IDE4IDYuOTc4MDIgMTcuNzExMSA1LjkwNDAxIDE3LjIyMjlDNC44NzUxMyAxNi43NTUzIDQgMTYuMDA3IDQgMTVWNVpNNSA1QzUgNS4zNzM3MiA1LjM1NjA4IDUuODc1NDMgNi4zMTc4MSA2LjMxMjU4QzcuMjM0NDEgNi43MjkyMiA4LjUzNTc5IDcgMTAgN0MxMS40NjQyIDcgMTIuNzY1NiA2LjcyOTIyIDEzLjY4MjIgNi4zMTI1OEMxNC42NDM5IDUuODc1NDMgMTUgNS4zNzM3MiAxNSA1QzE1IDQuNjI2MjggMTQuNjQzOSA0LjEyNDU3IDEzLjY4MjIgMy42ODc0MkMxMi43NjU2IDMuMjcwNzggMTEuNDY0MiAzIDEwIDNDOC41MzU3OSAzIDcuMjM0NDEgMy4yNzA3OCA2LjMxNzgxIDMuNjg3NDJDNS4zNTYwOCA0LjEyNDU3IDUgNC42MjYyOCA1IDVaTTEyLjUgMTJDMTEuMTE5MyAxMiAxMCAxMy4xMTkzIDEwIDE0LjVDMTAgMTUuODgwNyAxMS4xMTkzIDE3IDEyLjUgMTdIMTNDMTMuMjc2MSAxNyAxMy41IDE2Ljc3NjEgMTMuNSAxNi41QzEzLjUgMTYuMjIzOSAxMy4yNzYxIDE2IDEzIDE2SDEyLjVDMTEuNjcxNiAxNiAxMSAxNS4zMjg0IDExIDE0LjVDMTEgMTMuNjcxNiAxMS42NzE2IDEzIDEyLjUgMTNIMTNDMTMuMjc2MSAxMyAxMy41IDEyLjc3NjEgMTMuNSAxMi41QzEzLjUgMTIuMjIzOSAxMy4yNzYxIDEyIDEzIDEySDEyLjVaTTE2IDEyQzE1LjcyMzkgMTIgMTUuNSAxMi4yMjM5IDE1LjUgMTIuNUMxNS41IDEyLjc3NjEgMTUuNzIzOSAxMyAxNiAxM0gxNi41QzE3LjMyODQgMTMgMTggMTMuNjcxNiAxOCAxNC41QzE4IDE1LjMyODQgMTcuMzI4NCAxNiAxNi41IDE2SDE2QzE1LjcyMzkgMTYgMTUuNSAxNi4yMjM5IDE1LjUgMTYuNUMxNS41IDE2Ljc3NjEgMTUuNzIzOSAxNyAxNiAxN0gxNi41QzE3Ljg4MDcgMTcgMTkgMTUuODgwNyAxOSAxNC41QzE5IDEzLjExOTMgMTcuODgwNyAxMiAxNi41IDEySDE2Wk0xMiAxNC41QzEyIDE0LjIyMzkgMTIuMjIzOSAxNCAxMi41IDE0SDE2LjVDMTYuNzc2MSAxNCAxNyAxNC4yMjM5IDE3IDE0LjVDMTcgMTQuNzc2MSAxNi43NzYxIDE1IDE2LjUgMTVIMTIuNUMxMi4yMjM5IDE1IDEyIDE0Ljc3NjEgMTIgMTQuNVoiIGZpbGw9IiNDOEM2QzQiLz48L3N2Zz4=", UseStructuredContent = true)]
    [Description("GIVEN a member (procedure or trigger), RETURNS the table data operations (Read, Insert, Modify, Delete, Rename — RIMD/CRUD) it can reach via the outbound procedural flow. Filter with 'operations', 'tableName', 'tableNamespaceName', 'tableModuleId'; set 'includeProcedurals' to true to also receive per-item invocation sites. Use find_rimd for the operations within ONE procedure's closure; to check which of MANY candidates reach a table operation, prefer find_flows(direction=\"in\") on the table's runtime dispatch node(s) — see mcp://tools/guide/workflows. The 'prismPathUri' should be a member Prism Path; an object or data-type path is accepted but carries no procedural flow of its own, so it returns an empty result plus a 'hint' naming what to query instead. Optional 'level': 'metrics' (counts only) or 'full' (counts and node IDs, default). 'count' is exact, never capped. Set 'includePrismPaths' to true to also receive each result item's prismPathUri. Requires: workspace symbol index + procedural code graph.")]
    public Task<Ss.McpData.Result<InsightMcpData.InsightResultSet<FindRimdMcpData.ResultItem>>> FindRimdAsync(FindRimdMcpData.Request request, CancellationToken ct)
    {
        // A supplied module id must resolve through TryGetModule; otherwise the result is
        // ModuleNotFound with the id formatted in invariant culture. An absent id yields Ok(null),
        // which is F# None, meaning no module restriction rather than an error.
        FSharpResult<FSharpOption<Guid>, Tuple<Ss.McpError, string>> moduleResult = request.tableModule is { } moduleOption
            ? (symbols.TryGetModule(moduleOption.Value) is not null
                ? FSharpResult<FSharpOption<Guid>, Tuple<Ss.McpError, string>>.NewOk(FSharpOption<Guid>.Some(moduleOption.Value))
                : FSharpResult<FSharpOption<Guid>, Tuple<Ss.McpError, string>>.NewError(
                    Tuple.Create(Ss.McpError.ModuleNotFound, $"No module with id '{moduleOption.Value.ToString(null, System.Globalization.CultureInfo.InvariantCulture)}' exists in the workspace.")))
            : FSharpResult<FSharpOption<Guid>, Tuple<Ss.McpError, string>>.NewOk(null);

        // The namespace and name are validated together, and a failure message here is reported
        // with the InvalidRequest code.
        FSharpResult<FindRimdMcpData.TableFilter, string> tableFilterResult =
            FindRimdMcpData.tryTableFilter(request.tableNamespace, request.tableName);
        // Table-filter errors are checked before module errors, so a request that has both
        // problems reports InvalidRequest rather than ModuleNotFound.
        if (tableFilterResult.IsError)
        {
            return Task.FromResult(Ss.McpErrorModule.failureWith<InsightMcpData.InsightResultSet<FindRimdMcpData.ResultItem>>(tableFilterResult.ErrorValue, Ss.McpError.InvalidRequest));
        }

        if (moduleResult.IsError)
        {
            // The module error tuple carries its own error code, so it is passed through unchanged
            // instead of being mapped to InvalidRequest.
            Ss.McpError errCode = moduleResult.ErrorValue.Item1;
            string errMsg = moduleResult.ErrorValue.Item2;
            return Task.FromResult(Ss.McpErrorModule.failureWith<InsightMcpData.InsightResultSet<FindRimdMcpData.ResultItem>>(errMsg, errCode));
        }

        // Reading ResultValue is only valid here because both error branches above have already
        // returned.
        FindRimdMcpData.TableFilter tableFilter = tableFilterResult.ResultValue;

        // A curried F# function that takes a graph service, a list of resolved insights and a
        // token, and returns a filtered list asynchronously. It is built from the symbol index and
        // the table filter and handed to executeAsync, which decides when to apply it.
        FSharpFunc<Vallavan.Graph.ICodeGraphService, FSharpFunc<FSharpList<InsightMcpData.ResolvedInsight>, FSharpFunc<CancellationToken, Task<FSharpList<InsightMcpData.ResolvedInsight>>>>>
            namespaceFilter = FindRimdMcpData.namespaceFilter(symbols, tableFilter);

        // The query starts at the node the path resolves to and carries the table and operation
        // filters the graph applies.
        // An absent includeProcedurals flag means false, so invocation sites are omitted unless
        // explicitly requested.
        bool includeProceduralsValue = request.includeProcedurals2 is { } includeOption ? includeOption.Value : false;
        // The query combines the validated table name, the module option (None when no module was
        // given) and the requested operations converted to graph form. The node selector becomes
        // RuntimeAndProcedural only when includeProcedurals is true, and Runtime otherwise.
        var rimdQuery = new Vallavan.Graph.RimdInsightQuery(tableFilter.Name, moduleResult.ResultValue, FindRimdMcpData.toGraphRimdOperations(request.operations),
            includeProceduralsValue ? Vallavan.Graph.RimdInsightNodeSelector.RuntimeAndProcedural : Vallavan.Graph.RimdInsightNodeSelector.Runtime);
        // Each int source passed to this factory is wrapped with the same shared rimdQuery, so
        // every source is queried with identical filters.
        FSharpFunc<int, Vallavan.Graph.InsightQuery> queryFactory = FuncConvert.FromFunc<int, Vallavan.Graph.InsightQuery>(source => Vallavan.Graph.InsightQuery.NewRimd(source, rimdQuery));

        // The finalizer receives the same includeProcedurals value as the selector above, so the
        // shape of the result items matches the nodes that were requested.
        FSharpFunc<FSharpList<InsightMcpData.ResolvedInsight>, FSharpList<FindRimdMcpData.ResultItem>>
            finalize = FindRimdMcpData.namespaceFinalize(includeProceduralsValue);

        // Cancellation is checked only after validation, so an invalid request still returns its
        // error even if the token is already cancelled.
        if (ct.IsCancellationRequested)
        {
            // The method is not async, so cancellation is reported as a cancelled task instead of
            // a thrown exception.
            return Task.FromCanceled<Ss.McpData.Result<InsightMcpData.InsightResultSet<FindRimdMcpData.ResultItem>>>(ct);
        }

        // The raw request is forwarded alongside the three functions built here, so any request
        // fields this method does not read are handled inside executeAsync.
        return FindRimdMcpData.executeAsync(symbols, graphProvider, request, queryFactory, namespaceFilter, finalize, ct);
    }
}

/// <summary>
/// Same dependency pattern as the table-operation tool, but all the work is delegated to a workflow
/// that receives this instance.
/// </summary>
[McpServerToolType]
public sealed class FindFlowsTool
{
    /// <summary>
    /// Internal rather than private, and the whole instance is passed to the workflow.
    /// </summary>
    internal Vallavan.Index.Symbol.WorkspaceSymbolIndex symbols;
    internal McpGraphServiceProvider graphProvider;

    public FindFlowsTool(Vallavan.Index.Symbol.WorkspaceSymbolIndex symbols, McpGraphServiceProvider graphProvider)
    {
        this.symbols = symbols;
        this.graphProvider = graphProvider;
    }

    /// <summary>
    /// Declared read-only, idempotent and not open-world, like find_rimd. The output is RDF text in
    /// the format the request selects.
    /// </summary>
    [McpServerTool(Name = "find_flows", Destructive = false, Idempotent = true, OpenWorld = false, ReadOnly = true, IconSource = "data:image/svg+xml;base64,PHN2ZyB3aWR0aD0iMTYiIGhlaWdodD0iMTYiIHZpZXdCb3g9IjAgMCAxNiAxNiIgZmlsbD0ibm9uZSIgeG1sbnM9Imh0dHA6Ly93d3cudzMub3JnLzIwMDAvc3ZnIj48cGF0aCBkPSJNMTIuNSA0QzEzLjMyODQgNCAxNCA0LjY3MTU3IDE0IDUuNUMxNCA2LjMyODQzIDEzLjMyODQgNyAxMi41IDdDMTEuNjcxNiA3IDExIDYuMzI4NDMgMTEgNS41QzExIDQuNjcxNTcgMTEuNjcxNiA0IDEyLjUgNFpNMTAuMDUgNkMxMC4yODE2IDcuMTQxMTIgMTEuMjkwNSA4IDEyLjUgOEMxMy44ODA3IDggMTUgNi44ODA3MSAxNSA1LjVDMTUgNC4xMTkyOSAxMy44ODA3IDMgMTIuNSAzQzExLjI5MDUgMyAxMC4yODE2IDMuODU4ODggMTAuMDUgNUg5LjVDOC4zOTU0MyA1IDcuNSA1Ljg5NTQzIDcuNSA3VjlDNy41IDkuNTUyMjggNy4wNTIyOCAxMCA2LjUgMTBINS45NDk5OUM1LjcxODM2IDguODU4ODggNC43MDk0OCA4IDMuNSA4QzIuMTE5MjkgOCAxIDkuMTE5MjkgMSAxMC41QzEgMTEuODgwNyAyLjExOTI5IDEzIDMuNSAxM0M0LjcwOTQ4IDEzIDUuNzE4MzYgMTIuMTQxMSA1Ljk0OTk5IDExSDYuNUM3LjYwNDU3IDExIDguNSAxMC4xMDQ2IDguNSA5VjdDOC41IDYuNDQ3NzIgOC45NDc3MiA2IDkuNSA2SDEwLjA1Wk01IDEwLjVDNSAxMS4zMjg0IDQuMzI4NDMgMTIgMy41IDEyQzIuNjcxNTcgMTIgMiAxMS4zMjg0IDIgMTAuNUMyIDkuNjcxNTcgMi42NzE1NyA5IDMuNSA5QzQuMzI4NDMgOSA1IDkuNjcxNTcgNSAxMC41WiIgZmlsbD0iI0M4QzZDNCIvPjwvc3ZnPg==", UseStructuredContent = true)]
    [Description("Finds the subgraph of nodes that flow into ('in') or out of ('out') a given declaration (identified by Prism Path), along with AST context nodes. Flow edges use the proceduralFlow property, AST containment uses contains, and nodes may appear in both roles. See mcp://vocabulary#graph-schemas for the graph schema. Result: RDF triples; 'format' selects 'turtle' (default) or 'json-ld'. Requires: workspace symbol index + procedural code graph.")]
    public async Task<Ss.McpData.Result<Ss.McpData.RdfOutput>> FindFlowsAsync(
        FlowMcpData.Request request,
        CancellationToken ct)
    {
        // Because the method is async, the OperationCanceledException thrown here ends up in the
        // returned task. This differs from FindRimdAsync, which builds a cancelled task directly.
        ct.ThrowIfCancellationRequested();

        // The workflow resolves the path, walks the flow edges and writes the triples in the
        // requested format; its failures come back as error results.
        return await global::Telemetry.FindFlowsWorkflow.runAsync(this, request, ct);
    }

}
