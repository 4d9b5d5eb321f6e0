/*
 * Serves the find_shortest_path operation to the Model Context Protocol server, answering with RDF
 * output inside a Result task. Its method uses the same start-up sequence as the reachability
 * tool. A closure over the tool, request and token is wrapped into resumable-code delegates. A
 * struct state machine then receives the token, the runner and a fresh Task builder, and Start
 * runs it. The ShortestPathData alias names the cancellable state-data type so those declarations
 * stay readable.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Immutable;
using System.IO;
using ModelContextProtocol;
using ModelContextProtocol.Server;
using Microsoft.FSharp.Core.CompilerServices;
using Vallavan.Index.Symbol;
using Telemetry;
using static Vallavan.Services.ModelContextProtocol.Data.McpData;
using ShortestPathData = IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>;

namespace Vallavan.Services.ModelContextProtocol.Tools;

/// <summary>
/// Marked for discovery by the MCP server library, which registers the attributed method below as a
/// tool.
/// </summary>
[global::ModelContextProtocol.Server.McpServerToolType]
[global::System.Serializable]
public sealed class FindShortestPathTool
{
    /// <summary>
    /// Symbol index from the constructor, readable through the instance that the shortest-path
    /// closure receives.
    /// </summary>
    internal WorkspaceSymbolIndex symbols;

    /// <summary>
    /// Graph provider from the constructor, kept alongside the symbol index for the same closure.
    /// </summary>
    internal McpGraphServiceProvider graphProvider;

    /// <summary>
    /// The hints mark the lookup as read-only and repeatable with no side effects; results go back
    /// as structured content.
    /// </summary>
    [McpServerTool(
        Name = "find_shortest_path",
        IconSource = "data:image/svg+xml;base64,PHN2ZyB3aWR0aD0iMjAiIGhlaWdodD0iMjAiIHZpZXdCb3g9IjAgMCAyMCAyMCIgZmlsbD0ibm9uZSIgeG1sbnM9Imh0dHA6Ly93d3cudzMub3JnLzIwMDAvc3ZnIj48cGF0aCBkPSJNMTQuMzEzNyAzLjE0NjQ0QzE0LjExODQgMi45NTExOCAxMy44MDE5IDIuOTUxMTkgMTMuNjA2NiAzLjE0NjQ1QzEzLjQxMTMgMy4zNDE3MiAxMy40MTEzIDMuNjU4MyAxMy42MDY2IDMuODUzNTZMMTYuMjUzIDYuNDk5ODlIMTJDMTAuNjE5MyA2LjQ5OTg5IDkuNSA3LjYxOTE4IDkuNSA4Ljk5OTg5VjExQzkuNSAxMS44Mjg0IDguODI4NDMgMTIuNSA4IDEyLjVINy45NTg1MkM3LjcyMDQ4IDExLjA4MTEgNi40ODY1IDEwIDUgMTBDMy4zNDMxNSAxMCAyIDExLjM0MzEgMiAxM0MyIDE0LjY1NjkgMy4zNDMxNSAxNiA1IDE2QzYuNDg2NSAxNiA3LjcyMDQ4IDE0LjkxODkgNy45NTg1MiAxMy41SDhDOS4zODA3MSAxMy41IDEwLjUgMTIuMzgwNyAxMC41IDExVjguOTk5ODlDMTAuNSA4LjE3MTQ2IDExLjE3MTYgNy40OTk4OSAxMiA3LjQ5OTg5SDE2LjI1M0wxMy42MDY2IDEwLjE0NjNDMTMuNDExMyAxMC4zNDE2IDEzLjQxMTMgMTAuNjU4MiAxMy42MDY2IDEwLjg1MzRDMTMuODAxOSAxMS4wNDg3IDE0LjExODQgMTEuMDQ4NyAxNC4zMTM3IDEwLjg1MzRMMTcuODEzNyA3LjM1MzQ0QzE3LjkwNzUgNy4yNTk2NyAxNy45NjAyIDcuMTMyNDkgMTcuOTYwMiA2Ljk5OTg4QzE3Ljk2MDIgNi44NjcyOCAxNy45MDc1IDYuNzQwMSAxNy44MTM3IDYuNjQ2MzNMMTQuMzEzNyAzLjE0NjQ0Wk03IDEzQzcgMTQuMTA0NiA2LjEwNDU3IDE1IDUgMTVDMy44OTU0MyAxNSAzIDE0LjEwNDYgMyAxM0MzIDExLjg5NTQgMy44OTU0MyAxMSA1IDExQzYuMTA0NTcgMTEgNyAxMS44OTU0IDcgMTNaIiBmaWxsPSIjQzhDNkM0Ii8+PC9zdmc+",
        ReadOnly = true,
        Idempotent = true,
        Destructive = false,
        OpenWorld = false,
        UseStructuredContent = true)]
    [Description("Finds the shortest path between two nodes in the procedural graph — answers 'how does A end up calling B?'. The source node carries 'tool:pathLength N' when a path exists, where N is 0 if source and target are the same node, or 'tool:noPath true' when no path exists — so an empty result is never ambiguous. See mcp://vocabulary#graph-schemas for the graph schema. Result: RDF triples; 'format' selects 'turtle' (default) or 'json-ld'. Requires: workspace symbol index + procedural code graph.")]
    public Task<Result<RdfOutput>> FindShortestPathAsync(FindShortestPathToolMcpData.Request request, CancellationToken ct)
    {
        // The closure receives this instance, giving it access to both fields, together with the
        // request and the token.
        var body = new CancellableTaskHelpers.FindShortestPathClosure(this, request, ct);
        // The step invoker is what the ResumableCode delegate calls each time the state machine
        // advances.
        var code = new ResumableCode<ShortestPathData, Result<RdfOutput>>(new CancellableTaskHelpers.ResumableStepInvoker(body).Invoke);
        var resumption = new ResumptionFunc<ShortestPathData>(code.Invoke);
        // ResumableMoveNext becomes the state machine's dynamic info, linking MoveNext to the
        // resumption delegate.
        var dynamicInfo = new CancellableTaskHelpers.ResumableMoveNext(resumption);
        // The token is checked after the delegates are built but before anything runs: a cancelled
        // token yields a cancelled task, and the closure's work never starts.
        if (ct.IsCancellationRequested)
        {
            return Task.FromCanceled<Result<RdfOutput>>(ct);
        }
        // A default-initialised struct; all three settings below are needed before Start, which
        // executes the first step immediately.
        var stateMachine = default(ResumableStateMachine<ShortestPathData>);
        stateMachine.Data.CancellationToken = ct;
        stateMachine.ResumptionDynamicInfo = dynamicInfo;
        // A fresh builder per call gives each invocation its own task.
        stateMachine.Data.MethodBuilder = AsyncTaskMethodBuilder<Result<RdfOutput>>.Create();
        stateMachine.Data.MethodBuilder.Start(ref stateMachine);
        // Returned even if the computation is still pending after its first synchronous step.
        return stateMachine.Data.MethodBuilder.Task;
    }

    /// <summary>
    /// Stores both dependencies as given, with no argument checks.
    /// </summary>
    public FindShortestPathTool(WorkspaceSymbolIndex symbols, McpGraphServiceProvider graphProvider)
    {
        this.symbols = symbols;
        this.graphProvider = graphProvider;
    }
}
