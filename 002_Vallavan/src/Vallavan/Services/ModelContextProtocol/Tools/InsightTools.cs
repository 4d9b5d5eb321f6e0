/*
 * Exposes two read-only graph queries as protocol tools. One returns the user actions whose flow
 * can reach a given procedure or trigger; the other returns the event publishers reached from it.
 * Each tool class receives the workspace symbol index and the graph provider through its
 * constructor and holds no other state. Each tool method reads four values from its request and
 * passes them, with the cancellation token, to the shared `InsightMcpData.executeAsync`. It also
 * passes three singleton helper instances and the tool's `itemPaths`. The task from `executeAsync`
 * is returned unchanged, so the two tools differ only in the arguments they pass.
 */
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using ModelContextProtocol.Server;
using Vallavan.Index.Symbol;
using Vallavan.Services.ModelContextProtocol.Data;

namespace Vallavan.Services.ModelContextProtocol.Tools
{
    /// <summary>
    /// The attribute marks this class as a container of tools for the server library's tool
    /// discovery, which creates it with the constructor's parameters.
    /// </summary>
    [McpServerToolType]
    public sealed class FindUserActionsTool
    {
        /// <summary>
        /// The constructor sets these fields from the server's services. Both are handed unchanged
        /// to the shared executor, which needs the symbol index to resolve the path and the graph
        /// to walk the flow.
        /// </summary>
        internal WorkspaceSymbolIndex symbols;
        internal McpGraphServiceProvider graphProvider;

        /// <summary>
        /// Both arguments are stored as given, with no checks, and are only used when a query runs.
        /// </summary>
        public FindUserActionsTool(WorkspaceSymbolIndex symbols, McpGraphServiceProvider graphProvider)
        {
            this.symbols = symbols;
            this.graphProvider = graphProvider;
        }

        /// <summary>
        /// `Name` is the identifier clients call. The `ReadOnly`, `Idempotent`, `Destructive` and
        /// `OpenWorld` flags are annotations advertised to clients about the tool's effects.
        /// `UseStructuredContent` has the result object serialized as structured output.
        /// `IconSource` is an inline SVG image given as a data URI.
        /// </summary>
        [McpServerTool(
            Name = "find_user_actions",
            UseStructuredContent = true,
            ReadOnly = true,
            Idempotent = true,
            Destructive = false,
            OpenWorld = false,
            IconSource = "data:image/svg+xml;base64,PHN2ZyB3aWR0aD0iMjAiIGhlaWdodD0iMjAiIHZpZXdCb3g9IjAgMCAyMCAyMCIgZmlsbD0ibm9uZSIgeG1sbnM9Imh0dHA6Ly93d3cudzMub3JnLzIwMDAvc3ZnIj48cGF0aCBkPSJNNy41IDJDNy43NzYxNCAyIDggMi4yMjM4NiA4IDIuNVY0LjVDOCA0Ljc3NjE0IDcuNzc2MTQgNSA3LjUgNUM3LjIyMzg2IDUgNyA0Ljc3NjE0IDcgNC41VjIuNUM3IDIuMjIzODYgNy4yMjM4NiAyIDcuNSAyWk0zLjYxMDkxIDMuNjEwOTFDMy44MDYxOCAzLjQxNTY1IDQuMTIyNzYgMy40MTU2NSA0LjMxODAyIDMuNjEwOTFMNS43MzIyMyA1LjAyNTEzQzUuOTI3NSA1LjIyMDM5IDUuOTI3NSA1LjUzNjk3IDUuNzMyMjMgNS43MzIyM0M1LjUzNjk3IDUuOTI3NDkgNS4yMjAzOSA1LjkyNzQ5IDUuMDI1MTMgNS43MzIyM0wzLjYxMDkxIDQuMzE4MDJDMy40MTU2NSA0LjEyMjc2IDMuNDE1NjUgMy44MDYxNyAzLjYxMDkxIDMuNjEwOTFaTTExLjM4OTEgMy42MTA5MUMxMS41ODQzIDMuODA2MTcgMTEuNTg0MyA0LjEyMjc2IDExLjM4OTEgNC4zMTgwMkw5Ljk3NDg3IDUuNzMyMjNDOS43Nzk2MSA1LjkyNzUgOS40NjMwMyA1LjkyNzUgOS4yNjc3NyA1LjczMjIzQzkuMDcyNSA1LjUzNjk3IDkuMDcyNSA1LjIyMDM5IDkuMjY3NzcgNS4wMjUxM0wxMC42ODIgMy42MTA5MUMxMC44NzcyIDMuNDE1NjUgMTEuMTkzOCAzLjQxNTY1IDExLjM4OTEgMy42MTA5MVpNMiA3LjVDMiA3LjIyMzg2IDIuMjIzODYgNyAyLjUgN0g0LjVDNC43NzYxNCA3IDUgNy4yMjM4NiA1IDcuNUM1IDcuNzc2MTQgNC43NzYxNCA4IDQuNSA4SDIuNUMyLjIyMzg2IDggMiA3Ljc3NjE0IDIgNy41Wk04LjY0MDE5IDcuMjk5M0M3Ljk4ODg2IDYuNzU2NTMgNyA3LjIxOTY4IDcgOC4wNjc1MlYxNy4xNjkzQzcgMTguMDkyNiA4LjE0NDU0IDE4LjUyMjcgOC43NTI1OCAxNy44Mjc4TDEwLjc3ODcgMTUuNTEyMkMxMS4wNjM1IDE1LjE4NjcgMTEuNDc1IDE1IDExLjkwNzUgMTVIMTUuMTE5QzE2LjA1NDMgMTUgMTYuNDc3NyAxMy44MzA1IDE1Ljc1OTIgMTMuMjMxOEw4LjY0MDE5IDcuMjk5M1pNOCAxNy4xNjkzTDggOC4wNjc1MkwxNS4xMTkgMTRIMTEuOTA3NUMxMS4xODY2IDE0IDEwLjUwMDggMTQuMzExMiAxMC4wMjYxIDE0Ljg1MzdMOCAxNy4xNjkzWiIgZmlsbD0iI0M4QzZDNCIvPjwvc3ZnPg=="
        )]
        [Description("GIVEN a procedure or trigger declaration (prismPathUri), RETURNS the user actions (mcp://vocabulary#glossary-user-action) whose flow can invoke it — INBOUND UI entry points that reach this code, NOT 'list the actions on this page'. The 'prismPathUri' should be a member Prism Path; an object or data-type path is accepted but carries no procedural flow of its own, so it returns an empty result plus a 'hint' naming what to query instead. Optional 'level': 'metrics' (counts only) or 'full' (counts and node IDs, default). 'count' is exact, never capped. Set 'includePrismPaths' to true to also receive each result item's prismPathUri. Requires: workspace symbol index + procedural code graph.")]
        public Task<McpData.Result<InsightMcpData.InsightResultSet<FindUserActionsMcpData.ResultItem>>> FindUserActionsAsync(
            FindUserActionsMcpData.Request request, CancellationToken ct)
        {
            // The call returns the executor's task without awaiting it, so this method adds no
            // async state machine. A null `request` throws synchronously, at the member access,
            // before any task exists. The four request values keep the order path, level,
            // includePrismPaths, paging. The three helpers that follow are shared singletons, and
            // `itemPaths` comes last before the token. The generic argument fixes the item type of
            // the returned result set.
            return InsightMcpData.executeAsync<FindUserActionsMcpData.ResultItem>(
                symbols, graphProvider,
                request.path, request.level, request.includePrismPaths, request.paging,
                Telemetry.FindUserActionsHelpers.NewUserActionQuery.Instance,
                Telemetry.FindUserActionsHelpers.ResolvedInsightsAsync.Instance,
                Telemetry.FindUserActionsHelpers.ToItemsConverter.Instance,
                FindUserActionsMcpData.itemPaths, ct);
        }
    }

    /// <summary>
    /// Same shape as the user-actions tool. Only the request type, the helper singletons and the
    /// item type differ, so any difference between the two queries comes from those arguments.
    /// </summary>
    [McpServerToolType]
    public sealed class FindEventPublishersTool
    {
        /// <summary>
        /// As with the other tool, the constructor sets these, and both are forwarded as they stand
        /// to the shared executor.
        /// </summary>
        internal WorkspaceSymbolIndex symbols;
        internal McpGraphServiceProvider graphProvider;

        /// <summary>
        /// As above, the dependencies are kept exactly as passed, for use on each call.
        /// </summary>
        public FindEventPublishersTool(WorkspaceSymbolIndex symbols, McpGraphServiceProvider graphProvider)
        {
            this.symbols = symbols;
            this.graphProvider = graphProvider;
        }

        /// <summary>
        /// The annotation flags match the other tool's. The description's wording of direction and
        /// event kinds is what clients see, while the actual selection is carried out through the
        /// helpers passed below.
        /// </summary>
        [McpServerTool(
            Name = "find_event_publishers",
            UseStructuredContent = true,
            ReadOnly = true,
            Idempotent = true,
            Destructive = false,
            OpenWorld = false,
            IconSource = "data:image/svg+xml;base64,PHN2ZyB3aWR0aD0iMTYiIGhlaWdodD0iMTYiIHZpZXdCb3g9IjAgMCAxNiAxNiIgZmlsbD0ibm9uZSIgeG1sbnM9Imh0dHA6Ly93d3cudzMub3JnLzIwMDAvc3ZnIj48cGF0aCBkPSJNMTAuODcxMiAxLjAxNTAzQzExLjEzOTEgMS4wODE5NyAxMS4zMDIgMS4zNTM0MiAxMS4yMzUxIDEuNjIxMzJMMTAuOTg1MiAyLjYyMTRDMTAuOTE4MyAyLjg4OTMgMTAuNjQ2OCAzLjA1MjIyIDEwLjM3ODkgMi45ODUyOEMxMC4xMTEgMi45MTgzNCA5Ljk0ODExIDIuNjQ2ODkgMTAuMDE1IDIuMzc4OTlMMTAuMjY0OSAxLjM3ODkxQzEwLjMzMTkgMS4xMTEwMSAxMC42MDMzIDAuOTQ4MDkxIDEwLjg3MTIgMS4wMTUwM1pNMTMuODUzNiAyLjE0NjU5QzE0LjA0ODggMi4zNDE4NiAxNC4wNDg4IDIuNjU4NDQgMTMuODUzNiAyLjg1MzdMMTIuODUzNiAzLjg1MzdDMTIuNjU4MyA0LjA0ODk2IDEyLjM0MTcgNC4wNDg5NiAxMi4xNDY1IDMuODUzN0MxMS45NTEyIDMuNjU4NDQgMTEuOTUxMiAzLjM0MTg2IDEyLjE0NjUgMy4xNDY1OUwxMy4xNDY1IDIuMTQ2NTlDMTMuMzQxNyAxLjk1MTMzIDEzLjY1ODMgMS45NTEzMyAxMy44NTM2IDIuMTQ2NTlaTTYuMjgzNjcgMTMuMDMyNkM2Ljc5NjYgMTMuODg2IDcuODc3NDEgMTQuMjQyNCA4LjgxMDI1IDEzLjgyNzFDOS43Mzk4NiAxMy40MTMyIDEwLjE5ODIgMTIuMzc3MyA5LjkxMzM2IDExLjQyNzdMNi4yODM2NyAxMy4wMzI2Wk01LjM2NDI2IDEzLjQzOTFMNC4zNjU1NCAxMy44ODA2QzMuODM3NTYgMTQuMTE0MSAzLjIxOTc4IDEzLjk5OTcgMi44MTA4OCAxMy41OTE5TDIuNDEwMTMgMTMuMTkyM0MyLjAwMjUyIDEyLjc4NTggMS44ODYxOCAxMi4xNzExIDIuMTE3ODUgMTEuNjQ0TDUuOTg5MTIgMi44MzU1N0M2LjM4NDcyIDEuOTM1NDQgNy41NjI0NiAxLjcxNTI5IDguMjU3OTggMi40MDg3OEwxMy41ODk3IDcuNzI0OTlDMTQuMjg1MyA4LjQxODYxIDE0LjA2NTMgOS41OTE5NyAxMy4xNjc4IDkuOTg4OEwxMC44MzI4IDExLjAyMTJDMTEuMzM3MiAxMi40Nzc0IDEwLjY1MDggMTQuMTAyMyA5LjIxNjk4IDE0Ljc0MDdDNy43NzgzOCAxNS4zODEyIDYuMTA1MTYgMTQuNzk4IDUuMzY0MjYgMTMuNDM5MVpNMTQuNSA1LjAwMDE1SDEzLjVDMTMuMjIzOSA1LjAwMDE1IDEzIDUuMjI0IDEzIDUuNTAwMTVDMTMgNS43NzYyOSAxMy4yMjM5IDYuMDAwMTUgMTMuNSA2LjAwMDE1SDE0LjVDMTQuNzc2MiA2LjAwMDE1IDE1IDUuNzc2MjkgMTUgNS41MDAxNUMxNSA1LjIyNCAxNC43NzYyIDUuMDAwMTUgMTQuNSA1LjAwMDE1Wk02LjkwNDYgMy4yMzc5MkwzLjAzMzM0IDEyLjA0NjRDMi45Njc5NiAxMi4xOTUxIDMuMDAwNTQgMTIuMzY4OCAzLjExNjIzIDEyLjQ4NDJMMy41MTY5OCAxMi44ODM4QzMuNjMzMzggMTIuOTk5OSAzLjgxMDAxIDEzLjAzMjkgMy45NjExNiAxMi45NjYxTDEyLjc2MzQgOS4wNzQyMUMxMy4wMTkyIDguOTYxMDggMTMuMDgwMSA4LjYyOTA3IDEyLjg4MzYgOC40MzMxM0w3LjU1MTkgMy4xMTY5MkM3LjM1Mjk3IDIuOTE4NTcgNy4wMTY3MiAyLjk4MjgyIDYuOTA0NiAzLjIzNzkyWiIgZmlsbD0iI0M4QzZDNCIvPjwvc3ZnPg=="
        )]
        [Description("GIVEN a procedure or trigger declaration (prismPathUri), RETURNS the event publishers (Integration, Business, and Internal events, not ExternalBusinessEvent) reachable in the OUTBOUND procedural flow — events the procedure ends up raising directly or indirectly, NOT 'who publishes events to me'. The 'prismPathUri' should be a member Prism Path; an object or data-type path is accepted but carries no procedural flow of its own, so it returns an empty result plus a 'hint' naming what to query instead. Optional 'level': 'metrics' (counts only) or 'full' (counts and node IDs, default). 'count' is exact, never capped. Set 'includePrismPaths' to true to also receive each result item's prismPathUri. Requires: workspace symbol index + procedural code graph.")]
        public Task<McpData.Result<InsightMcpData.InsightResultSet<FindEventPublishersMcpData.ResultItem>>> FindEventPublishersAsync(
            FindEventPublishersMcpData.Request request, CancellationToken ct)
        {
            // This request type exposes its inputs through the `...Value` members, which are
            // forwarded in the same positional order as in the other tool. The helper singletons
            // come from a different holder type than the user-actions tool's. Swapping their order
            // or mixing them with the other tool's helpers would still call the same executor but
            // with mismatched steps. Reordering the four request values would also change what the
            // executor receives, as the arguments are positional.
            return InsightMcpData.executeAsync<FindEventPublishersMcpData.ResultItem>(
                symbols, graphProvider,
                request.pathValue, request.levelValue, request.includePrismPathsValue, request.pagingValue,
                Telemetry.ItemPathsHolder.NewEventPublisherQueryFunc.Instance,
                Telemetry.ItemPathsHolder.ResolveIdentityFunc.Instance,
                Telemetry.ItemPathsHolder.ToItemsFunc.Instance,
                FindEventPublishersMcpData.itemPaths, ct);
        }
    }
}
