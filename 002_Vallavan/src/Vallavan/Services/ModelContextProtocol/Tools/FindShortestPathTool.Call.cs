/*
 * Exposes a read-only shortest-path search over the indexed code graph as a Model Context Protocol
 * tool. A request names a start and a target prism path. Each path is resolved to an integer graph
 * node id through the symbol index and graph service. The two ids go to the shortest-path search,
 * whose node paths and cost are returned as prism paths in an RDF-style result.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using ModelContextProtocol;
using ModelContextProtocol.Server;
using Vallavan;
using Vallavan.Services;
using Vallavan.Services.ModelContextProtocol.Data;
using Vallavan.Graph;
using Vallavan.Syntax;
using Vallavan.Service;

namespace Vallavan.Services.ModelContextProtocol.Tools;

/// <summary>
/// Holds the tool's argument shape: the two prism paths to connect, plus an optional flag that
/// becomes the search's context switch.
/// </summary>
public static class FindShortestPathToolMcpData
{
    public sealed record Request(
        PrismPath.PrismPath startPrismPath,
        PrismPath.PrismPath targetPrismPath,
        FSharpOption<bool> IncludeContextValue
    );
}

[ServerPromptType]
public sealed class FindShortestPathTool : ModelContextProtocolToolBase<FindShortestPathToolMcpData.Request>
{
    /// <summary>
    /// Kept alongside the base-class copy so the delegate below can pass it straight to node lookup
    /// and the path search.
    /// </summary>
    private readonly ICodeGraphService graphService;

    public FindShortestPathTool(
        IIde ide,
        IBuildDirManager buildDirManager,
        IMcpIndexSymbols symbols,
        ICodeGraphService graphService,
        ILogger<FindShortestPathTool> logger
    ) : base(ide, buildDirManager, symbols, graphService, logger)
    {
        this.graphService = graphService;
    }



    [McpServerTool(Name = "findShortestPath", Destructive = false, Idempotent = true, Title = "Find shortest path between nodes")]
    [Description(@"

Find the weighted graph of interrelated source code nodes and finds the optimal path between them. Let A and B be two names, same or diffrerent. Let a and b be the two file paths where A and B are respectively defined. Finding a path from A to B describes a linear sequence of transformations from a·A to b·B.

This particular code graph was indexed under a vallavan configuration, and you can retrieve the directories and source code files that make up this hierarchical code graph in `getProjectMap`. Run that first to ensure you have the correct running build.

In order to find a path, you must provide, in an array, the information that allows the shortest path algorithm to find the exact vertex name relation you are attempting to find a relationship between.

Ensure you are drilling down the code graph correctly. For example, running

```
findShortestPath(
	targetPrismPath: ""System.String.Concat(StringBuilder)""
)
```

will error because it does not properly drill down the full path. The correct target prism path for it would be

```
findShortestPath(
	targetPrismPath: ""System.String.Concat(System.Text.StringBuilder)""
)
```

NOTE: Requests that are ***not*** correctly drilled down ***will*** yield incorrect results. 

")]
    public async Task<McpData.Result<McpData.RdfOutput>> FindShortestPath(FindShortestPathToolMcpData.Request? _request = null, McpClient? client = null, CancellationToken ct = default)
    {
        // Cancellation is checked before the IDE safety check, so an already-cancelled call does
        // no work.
        ct.ThrowIfCancellationRequested();
        await checkIdeSafety(client, ct);
        // Used only when no request arrives, giving empty prism paths and an explicit false for
        // context.
        var defaultArgs = new FindShortestPathToolMcpData.Request(
            startPrismPath: PrismPath.Is(""),
            targetPrismPath: PrismPath.Is(""),
            IncludeContextValue: FSharpOption<bool>.Some(false)
        );

        var definedRequest = _request ?? defaultArgs;
        // The target is resolved from the prism path handed to this delegate by easyToolLoad, not
        // from definedRequest.targetPrismPath; the start always comes from definedRequest.
        return await this.easyToolLoad(request: definedRequest, action: async delegate (PrismPath.PrismPath targetPrismPath)
                             {
            var items = await FSharpAsync.StartImmediateAsTask(
                PrismToolServiceHelper.getGraphNodeIdAsync(definedRequest.startPrismPath, this.symbols, graphService),
                FSharpOption<CancellationToken>.Some(ct));
            // A failed lookup returns at once, and the error tuple's second item is passed before
            // its first; the target lookup below follows the same pattern.
            if (items.IsError)
                return McpErrorModule.failureWithOpt<McpData.RdfOutput>(items.ErrorValue.Item2, items.ErrorValue.Item1);
            int fromNode = items.ResultValue;

            var targetItems = await FSharpAsync.StartImmediateAsTask(
                PrismToolServiceHelper.getGraphNodeIdAsync(targetPrismPath, this.symbols, graphService),
                FSharpOption<CancellationToken>.Some(ct));
            if (targetItems.IsError)
                return McpErrorModule.failureWithOpt<McpData.RdfOutput>(targetItems.ErrorValue.Item2, targetItems.ErrorValue.Item1);
            int toNode = targetItems.ResultValue;

            var includeContext = definedRequest.IncludeContextValue;
            // F# None is represented as null, so an omitted flag means true. Example: a request
            // with IncludeContextValue None searches with true, while a null request uses the
            // defaults and searches with false.
            bool fxp = includeContext == null ? true : includeContext.Value;
            var result = await FSharpAsync.StartImmediateAsTask(
                global::Analysis.ShortestPathSearch.FindShortestPathAsync(ct, graphService, fromNode, toNode, fxp, null),
                FSharpOption<CancellationToken>.Some(ct));
            FSharpList<int> costs = result.Item1;
            ImmutableArray<GraphNodePath> paths = result.Item2;
            // Only the head of the cost list is reported, so an empty cost list yields 0.0; every
            // returned path is converted back to its prism path.
            return McpData.Result.ofSingleUntyped(new McpData.RdfOutput(path: ListModule.OfSeq(paths.Select(GraphNodePath.toPrismPath)), cost: costs.IsEmpty ? 0.0 : costs.Head));
        }, requireParent: false);
    }
}
