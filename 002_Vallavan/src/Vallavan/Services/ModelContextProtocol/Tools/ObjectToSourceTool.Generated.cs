/*
 * Serves the MCP tool object_to_source by turning each call into a task driven by a resumable
 * state machine. Each call wraps ObjectToSourceBody, built from the tool instance and the request,
 * as the machine's code and resumption step. It then sets the token and builder in the machine's
 * data and starts it. The only state shared across calls is the workspace symbol index given to
 * the constructor.
 */
using System;
using Microsoft.FSharp.Core;
using ModelContextProtocol.Server;

namespace Vallavan.Services.ModelContextProtocol.Tools;

/// <summary>
/// McpServerToolType marks this class so the MCP server library registers ObjectToSourceAsync as a
/// tool.
/// </summary>
[global::ModelContextProtocol.Server.McpServerToolTypeAttribute, Serializable, Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.ObjectType), Microsoft.FSharp.Core.SealedAttribute]
public sealed class ObjectToSourceTool {

  /// <summary>
  /// These flags declare to clients that the tool is read-only, idempotent, non-destructive and
  /// closed-world. Structured content is used for the response.
  /// </summary>
  [global::ModelContextProtocol.Server.McpServerToolAttribute(
    Name = "object_to_source",
    Destructive = false,
    Idempotent = true,
    OpenWorld = false,
    ReadOnly = true,
    IconSource = @"data:image/svg+xml;base64,PHN2ZyB3aWR0aD0iMTYiIGhlaWdodD0iMTYiIHZpZXdCb3g9IjAgMCAxNiAxNiIgZmlsbD0ibm9uZSIgeG1sbnM9Imh0dHA6Ly93d3cudzMub3JnLzIwMDAvc3ZnIj48cGF0aCBkPSJNMyAzQzMgMS44OTU0MyAzLjg5NTQzIDEgNSAxSDguNTg1NzlDOC45ODM2MSAxIDkuMzY1MTQgMS4xNTgwNCA5LjY0NjQ1IDEuNDM5MzRMMTIuNTYwNyA0LjM1MzU1QzEyLjg0MiA0LjYzNDg2IDEzIDUuMDE2MzkgMTMgNS40MTQyMVYxM0MxMyAxNC4xMDQ2IDEyLjEwNDYgMTUgMTEgMTVINUMzLjg5NTQzIDE1IDMgMTQuMTA0NiAzIDEzVjNaTTUgMkM0LjQ0NzcyIDIgNCAyLjQ0NzcyIDQgM1YxM0M0IDEzLjU1MjMgNC40NDc3MiAxNCA1IDE0SDExQzExLjU1MjMgMTQgMTIgMTMuNTUyMyAxMiAxM1Y2SDkuNUM4LjY3MTU3IDYgOCA1LjMyODQzIDggNC41VjJINVpNOS41IDVIMTEuNzkyOUw5IDIuMjA3MTFWNC41QzkgNC43NzYxNCA5LjIyMzg2IDUgOS41IDVaTTUuNSA4QzUuMjIzODYgOCA1IDguMjIzODYgNSA4LjVDNSA4Ljc3NjE0IDUuMjIzODYgOSA1LjUgOUgxMC41QzEwLjc3NjEgOSAxMSA4Ljc3NjE0IDExIDguNUMxMSA4LjIyMzg2IDEwLjc3NjEgOCAxMC41IDhINS41Wk01IDEwLjVDNSAxMC4yMjM5IDUuMjIzODYgMTAgNS41IDEwSDEwLjVDMTAuNzc2MSAxMCAxMSAxMC4yMjM5IDExIDEwLjVDMTEgMTAuNzc2MSAxMC43NzYxIDExIDEwLjUgMTFINS41QzUuMjIzODYgMTEgNSAxMC43NzYxIDUgMTAuNVpNNS41IDEyQzUuMjIzODYgMTIgNSAxMi4yMjM5IDUgMTIuNUM1IDEyLjc3NjEgNS4yMjM4NiAxMyA1LjUgMTNIMTAuNUMxMC43NzYxIDEzIDExIDEyLjc3NjEgMTEgMTIuNUMxMSAxMi4yMjM5IDEwLjc3NjEgMTIgMTAuNSAxMkg1LjVaIiBmaWxsPSIjQzhDNkM0Ii8+PC9zdmc+",
    UseStructuredContent = true
  )]
  [global::System.ComponentModel.DescriptionAttribute("Converts an AL object address (McpObjectAddress) to its source code, at most 400 lines per call by default; a larger maxLines is honoured. Use object_to_source to read AL object source after discovering objects through find_symbols or other tools. See mcp://tools/guide/result-size-and-paging.")]
  public global::System.Threading.Tasks.Task<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<ObjectToSourceMcpData.Response>> ObjectToSourceAsync(
    ObjectToSourceMcpData.Request request,
    global::System.Threading.CancellationToken ct) {
    {
      // Unlike the other fields of the call, the token is not passed to the body. It reaches the
      // run only through machine.Data.CancellationToken, set below.
      var body =
      new global::Telemetry.ObjectToSourceStateMachines.ObjectToSourceBody(this, request);
      // ResumableStepRunner's Invoke is the machine's step. The same delegate also becomes the
      // resumption function, so each resume runs through the one body.
      var code =
      new global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<ObjectToSourceMcpData.Response>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<ObjectToSourceMcpData.Response>>>, Vallavan.Services.ModelContextProtocol.Data.McpData.Result<ObjectToSourceMcpData.Response>>(
          new global::Telemetry.ObjectToSourceStateMachines.ResumableStepRunner(body).Invoke);
      // This default struct is filled in place. Start takes it by ref, so the assignments below
      // must all happen first.
      var machine =
      default(global::Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<ObjectToSourceMcpData.Response>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<ObjectToSourceMcpData.Response>>>>);
      var resume =
      new global::Microsoft.FSharp.Core.CompilerServices.ResumptionFunc<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<ObjectToSourceMcpData.Response>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<ObjectToSourceMcpData.Response>>>>(code.Invoke);
      // This wraps the resumption function. It is assigned as ResumptionDynamicInfo so the machine
      // can continue after suspending.
      var info =
      new global::Telemetry.ObjectToSourceStateMachines.CancellableTaskResumption(resume);
      // An already-cancelled token ends the call here with a cancelled task, before any step of
      // the body runs.
      if ((ct).IsCancellationRequested) return global::System.Threading.Tasks.Task.FromCanceled<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<ObjectToSourceMcpData.Response>>(ct);
      machine.Data.CancellationToken = ct;
      machine.ResumptionDynamicInfo = info;
      // The builder is created ahead of Start because Start runs the first step synchronously and
      // that step completes through this builder.
      machine.Data.MethodBuilder = global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<ObjectToSourceMcpData.Response>>.Create();
      machine.Data.MethodBuilder.Start<global::Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<ObjectToSourceMcpData.Response>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<ObjectToSourceMcpData.Response>>>>>(ref machine);
      // The returned task completes, faults or is cancelled as the machine's run ends.
      return machine.Data.MethodBuilder.Task;
    }
  }

  /// <summary>
  /// The body reads the symbol index through the instance it captured.
  /// </summary>
  internal Vallavan.Index.Symbol.WorkspaceSymbolIndex symbols;

  /// <summary>
  /// The index is kept exactly as passed, with no validation.
  /// </summary>
  public ObjectToSourceTool(Vallavan.Index.Symbol.WorkspaceSymbolIndex symbols) => this.symbols = symbols;
}
