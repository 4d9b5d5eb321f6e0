/*
 * Serves the MCP tool node_ids_to_prism_paths by turning each call into a task driven by a
 * resumable state machine. The entry method builds ToolRunEntry from the tool instance, the
 * request and the cancellation token, and wraps it as the machine's code and resumption step. It
 * then fills the machine's data and starts it on an AsyncTaskMethodBuilder. The symbol index and
 * graph provider held by the instance reach that run through the instance passed in. rawIds
 * renders a batch of node ids as one comma-separated string.
 */
using System;
using Microsoft.FSharp.Core;
using ModelContextProtocol.Server;

namespace Vallavan.Services.ModelContextProtocol.Tools;

/// <summary>
/// McpServerToolType lets the MCP server library find the tool methods on this class, and the class
/// is sealed so no subclass can change them.
/// </summary>
[global::ModelContextProtocol.Server.McpServerToolTypeAttribute, Serializable, Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.ObjectType), Microsoft.FSharp.Core.SealedAttribute]
public sealed class NodeIdsToPrismPathsTool {

  /// <summary>
  /// These flags tell MCP clients that the tool only reads, gives the same answer for the same
  /// input, and touches nothing outside this process. UseStructuredContent asks for the result to
  /// be sent as structured content.
  /// </summary>
  [global::ModelContextProtocol.Server.McpServerToolAttribute(
  Name = "node_ids_to_prism_paths",
  Destructive = false,
  Idempotent = true,
  OpenWorld = false,
  ReadOnly = true,
  IconSource = @"data:image/svg+xml;base64,PHN2ZyB3aWR0aD0iMTYiIGhlaWdodD0iMTYiIHZpZXdCb3g9IjAgMCAxNiAxNiIgZmlsbD0ibm9uZSIgeG1sbnM9Imh0dHA6Ly93d3cudzMub3JnLzIwMDAvc3ZnIj48cGF0aCBkPSJNMTIgNi41QzEyIDQuNTY3IDEwLjQzMyAzIDguNDk5OTkgM0g0LjVMNC4zMDc5NiAzLjAwNTE4QzIuNDY0MjggMy4xMDQ4NyAxIDQuNjMxNDQgMSA2LjVDMSA3Ljg5NzM2IDEuODE4ODkgOS4xMDM0NiAzLjAwMjk2IDkuNjY0NTlDMy4wMDA5OSA5LjYwOTk3IDMgOS41NTUxIDMgOS41QzMgOS4xODA4MyAzLjAzMzIyIDguODY5NDQgMy4wOTYzOSA4LjU2OTA4QzIuNDM0NjYgOC4xMTkzMSAyIDcuMzYwNDIgMiA2LjVDMiA1LjExOTI5IDMuMTE5MjkgNCA0LjUgNEg4LjQ5OTk5TDguNjY0MzggNC4wMDUzMkM5Ljk2ODQ2IDQuMDg5OTYgMTEgNS4xNzQ1MiAxMSA2LjVDMTEgNy44ODA3MSA5Ljg4MDcxIDkgOC40OTk5OSA5TDcuNDk3NyA5LjAwNDZMNy40MDc4NyA5LjAxMzA2QzcuMTc0ODEgOS4wNTY0NyA2Ljk5ODg4IDkuMjYxNDMgNi45OTk5OSA5LjUwNjg5QzcuMDAxMjcgOS43ODMwMyA3LjIyNjE2IDEwLjAwNTkgNy41MDIzIDEwLjAwNDZMOC41MDIzIDEwTDguNjk0MTEgOS45OTQ4MkMxMC41MzU3IDkuODk1MTMgMTIgOC4zNjg1NiAxMiA2LjVaTTE0IDkuNUMxNCA4LjYzOTU4IDEzLjU2NTMgNy44ODA2OSAxMi45MDM2IDcuNDMwOTJDMTIuOTY2OCA3LjEzMDU1IDEzIDYuODE5MTYgMTMgNi41QzEzIDYuNDQ0OSAxMi45OTkgNi4zOTAwNCAxMi45OTcgNi4zMzU0MkMxNC4xODExIDYuODk2NTQgMTUgOC4xMDI2NCAxNSA5LjVDMTUgMTEuMzY4NiAxMy41MzU3IDEyLjg5NTEgMTEuNjk0MSAxMi45OTQ4TDExLjUwMjMgMTNMMTAuNTAyMyAxMy4wMDQ2QzEwLjQ3ODQgMTMuMDA0NyAxMC40NTQ5IDEzLjAwMzEgMTAuNDMxOSAxM0g3LjVDNS41NjcgMTMgNCAxMS40MzMgNCA5LjVDNCA3LjYzMTQ0IDUuNDY0MjggNi4xMDQ4NyA3LjMwNzk2IDYuMDA1MThMNy41IDZIOC41QzguNzc2MTQgNiA5IDYuMjIzODYgOSA2LjVDOSA2Ljc0NTQ2IDguODIzMTIgNi45NDk2MSA4LjU4OTg4IDYuOTkxOTRMOC41IDdINy41QzYuMTE5MjkgNyA1IDguMTE5MjkgNSA5LjVDNSAxMC44MjU1IDYuMDMxNTQgMTEuOTEgNy4zMzU2MiAxMS45OTQ3TDcuNSAxMkgxMVYxMi4wMDIzTDExLjUgMTJDMTIuODgwNyAxMiAxNCAxMC44ODA3IDE0IDkuNVoiIGZpbGw9IiNDOEM2QzQiLz48L3N2Zz4=",
  UseStructuredContent = true
  )]
  [global::System.ComponentModel.DescriptionAttribute("Converts a batch of CodeGraph node IDs to Prism Paths. IDs that do not resolve come back under \'unresolved\' with a reason, alongside the ones that did; the call fails only when none resolved. Requires: workspace symbol index + procedural code graph.")]
  public global::System.Threading.Tasks.Task<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<NodeIdsToPrismPathsMcpData.Result>> NodeIdsToPrismPathsAsync(
    NodeIdsToPrismPathsMcpData.Request request,
    global::System.Threading.CancellationToken ct) {
    {
      // The body holds everything one call needs: this instance, the request and the token.
      var body =
      new global::Telemetry.NodeIdsToPrismPathsStateMachines.ToolRunEntry(this, request, ct);
      // GeneratorRunner's Invoke becomes the machine's code. The same delegate is wrapped again as
      // the resumption function below, so a resume re-enters the same body.
      var code =
      new global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<NodeIdsToPrismPathsMcpData.Result>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<NodeIdsToPrismPathsMcpData.Result>>>, Vallavan.Services.ModelContextProtocol.Data.McpData.Result<NodeIdsToPrismPathsMcpData.Result>>(
          new global::Telemetry.NodeIdsToPrismPathsStateMachines.GeneratorRunner(body).Invoke);
      // The machine starts as a default struct. Every field it needs is assigned below before
      // Start is called.
      var machine =
      default(global::Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<NodeIdsToPrismPathsMcpData.Result>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<NodeIdsToPrismPathsMcpData.Result>>>>);
      var resume =
      new global::Microsoft.FSharp.Core.CompilerServices.ResumptionFunc<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<NodeIdsToPrismPathsMcpData.Result>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<NodeIdsToPrismPathsMcpData.Result>>>>(code.Invoke);
      // This object carries the resumption function. It is stored as ResumptionDynamicInfo, which
      // is how the machine finds its continuation after an await.
      var info =
      new global::Telemetry.NodeIdsToPrismPathsStateMachines.ResumableMoveNextInfo(resume);
      // If the token is already cancelled, a cancelled task is returned and the machine is never
      // started. The objects above are allocated but none of the body runs.
      if ((ct).IsCancellationRequested) return global::System.Threading.Tasks.Task.FromCanceled<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<NodeIdsToPrismPathsMcpData.Result>>(ct);
      machine.Data.CancellationToken = ct;
      machine.ResumptionDynamicInfo = info;
      // The builder must be in place before Start, because Start runs the first step on this
      // thread and that step reads the token, the resumption info and the builder.
      machine.Data.MethodBuilder = global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<NodeIdsToPrismPathsMcpData.Result>>.Create();
      machine.Data.MethodBuilder.Start<global::Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<NodeIdsToPrismPathsMcpData.Result>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<NodeIdsToPrismPathsMcpData.Result>>>>>(ref machine);
      // This task finishes when the machine does, with its Result, its exception or its
      // cancellation.
      return machine.Data.MethodBuilder.Task;
    }
  }

  /// <summary>
  /// Each id is mapped through IntToStringConverter.Instance and the mapped strings are joined with
  /// ", ". For example, two ids give "first, second". An empty sequence gives an empty string. The
  /// sequence is enumerated only once, by Concat.
  /// </summary>
  internal static string rawIds(global::System.Collections.Generic.IEnumerable<int> nodeIds) {
    return global::Microsoft.FSharp.Core.StringModule.Concat(
      ", ",
      global::Microsoft.FSharp.Collections.SeqModule.Map<global::System.Int32, string>(global::Telemetry.NodeIdsToPrismPathsStateMachines.IntToStringConverter.Instance, nodeIds));
  }

  /// <summary>
  /// The symbol index reaches the running body through the instance passed to ToolRunEntry.
  /// </summary>
  internal Vallavan.Index.Symbol.WorkspaceSymbolIndex symbols;

  /// <summary>
  /// The graph provider is read by the body in the same way, through this instance.
  /// </summary>
  internal McpGraphServiceProvider graphProvider;

  /// <summary>
  /// Both dependencies are stored as given, with no null check.
  /// </summary>
  public NodeIdsToPrismPathsTool(Vallavan.Index.Symbol.WorkspaceSymbolIndex symbols, McpGraphServiceProvider graphProvider) {
    this.symbols = symbols;
    this.graphProvider = graphProvider;
  }
}
