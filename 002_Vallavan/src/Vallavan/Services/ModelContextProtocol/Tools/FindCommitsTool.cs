/*
 * Exposes a read-only MCP tool that, given a member path, reports the COMMIT call sites reachable
 * along its outbound procedural flow. The one method unpacks the request's path, level, prism-path
 * switch and paging. It hands them, together with the injected symbol index and graph provider, to
 * the shared InsightMcpData.executeAsync pipeline. Three fixed strategy instances go with them: a
 * commit query factory, an insight passthrough and an item converter, plus a selector for item
 * paths. Nothing is kept between calls except the two injected services.
 */
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using ModelContextProtocol.Server;
using Vallavan.Index.Symbol;
using Vallavan.Services.ModelContextProtocol.Data;
using Telemetry;

namespace Vallavan.Services.ModelContextProtocol.Tools;

/// <summary>
/// The primary-constructor parameters are captured and passed unchanged into every call; the class
/// has no other fields or state.
/// </summary>
[McpServerToolType]
public sealed class FindCommitsTool (WorkspaceSymbolIndex symbols, McpGraphServiceProvider graphProvider) {

    /// <summary>
    /// The annotations declare the tool read-only, idempotent, non-destructive and closed-world,
    /// with structured content. The method body only forwards, so which commits count and how
    /// results are shaped live in the FindCommitsStatics singletons. Those singletons are shared by
    /// every call.
    /// </summary>
    [McpServerTool (Name = "find_commits",
        IconSource = "data:image/svg+xml;base64,PHN2ZyB3aWR0aD0iMTYiIGhlaWdodD0iMTYiIHZpZXdCb3g9IjAgMCAxNiAxNiIgZmlsbD0ibm9uZSIgeG1sbnM9Imh0dHA6Ly93d3cudzMub3JnLzIwMDAvc3ZnIj48cGF0aCBkPSJNNSA1Ljk0OTk5QzYuMTQxMTIgNS43MTgzNiA3IDQuNzA5NDggNyAzLjVDNyAyLjExOTI5IDUuODgwNzEgMSA0LjUgMUMzLjExOTI5IDEgMiAyLjExOTI5IDIgMy41QzIgNC43MDk0OCAyLjg1ODg4IDUuNzE4MzYgNCA1Ljk0OTk5VjEwLjA1QzIuODU4ODggMTAuMjgxNiAyIDExLjI5MDUgMiAxMi41QzIgMTMuODgwNyAzLjExOTI5IDE1IDQuNSAxNUM1Ljg4MDcxIDE1IDcgMTMuODgwNyA3IDEyLjVDNyAxMS4yOTA1IDYuMTQxMTIgMTAuMjgxNiA1IDEwLjA1VjlIOS41QzEwLjg4MDcgOSAxMiA3Ljg4MDcxIDEyIDYuNVY1Ljk0OTk5QzEzLjE0MTEgNS43MTgzNiAxNCA0LjcwOTQ4IDE0IDMuNUMxNCAyLjExOTI5IDEyLjg4MDcgMSAxMS41IDFDMTAuMTE5MyAxIDkgMi4xMTkyOSA5IDMuNUM5IDQuNzA5NDggOS44NTg4OCA1LjcxODM2IDExIDUuOTQ5OTlWNi41QzExIDcuMzI4NDMgMTAuMzI4NCA4IDkuNSA4SDVWNS45NDk5OVpNNC41IDVDMy42NzE1NyA1IDMgNC4zMjg0MyAzIDMuNUMzIDIuNjcxNTcgMy42NzE1NyAyIDQuNSAyQzUuMzI4NDMgMiA2IDIuNjcxNTcgNiAzLjVDNiA0LjMyODQzIDUuMzI4NDMgNSA0LjUgNVpNMTEuNSA1QzEwLjY3MTYgNSAxMCA0LjMyODQzIDEwIDMuNUMxMCAyLjY3MTU3IDEwLjY3MTYgMiAxMS41IDJDMTIuMzI4NCAyIDEzIDIuNjcxNTcgMTMgMy41QzEzIDQuMzI4NDMgMTIuMzI4NCA1IDExLjUgNVpNNiAxMi41QzYgMTMuMzI4NCA1LjMyODQzIDE0IDQuNSAxNEMzLjY3MTU3IDE0IDMgMTMuMzI4NCAzIDEyLjVDMyAxMS42NzE2IDMuNjcxNTcgMTEgNC41IDExQzUuMzI4NDMgMTEgNiAxMS42NzE2IDYgMTIuNVoiIGZpbGw9IiNDOEM2QzQiLz48L3N2Zz4=",
        Destructive = false,
        Idempotent = true,
        OpenWorld = false,
        ReadOnly = true,
        UseStructuredContent = true)]
    [Description (
        "GIVEN a member (procedure or trigger), RETURNS the COMMIT call sites it can reach via the outbound procedural flow. " +
        "The 'prismPathUri' should be a member Prism Path; an object or data-type path is accepted but carries no procedural " +
        "flow of its own, so it returns an empty result plus a 'hint' naming what to query instead. " +
        "Optional 'level': 'metrics' (counts only) or 'full' (counts and node IDs, default). " +
        "'count' is exact, never capped. Set 'includePrismPaths' to true to also receive each result item's prismPathUri. " +
        "Requires: workspace symbol index + procedural code graph.")]
    public Task<McpData.Result<InsightMcpData.InsightResultSet<FindCommitsMcpData.ResultItem>>> FindCommitsAsync (FindCommitsMcpData.Request request, CancellationToken ct) =>
        InsightMcpData.executeAsync<FindCommitsMcpData.ResultItem> (
            symbols,
            graphProvider,
            request.PathValue,
            request.LevelValue,
            request.IncludePrismPathsValue,
            request.PagingValue,
            FindCommitsStatics.NewCommitQueryFactory.Instance,
            FindCommitsStatics.ResolvedInsightsPassthrough.Instance,
            FindCommitsStatics.ToItemsConverter.Instance,
            FindCommitsMcpData.itemPaths,
            ct);
}
