/*
 * Serves the list_modules tool over a shared symbol index. The handler returns an
 * already-cancelled task when the token is cancelled on entry. Otherwise it wraps a
 * ListModulesComputation, which is handed this instance and the request, in a resumable
 * cancellable-task state machine. It gives that machine the token, starts it through an
 * AsyncTaskMethodBuilder and returns the builder's task. The module listing itself is carried out
 * by that computation.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using ModelContextProtocol.Server;
using Vallavan.Index.Symbol;
using Vallavan.Services.ModelContextProtocol.Data;
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Vallavan.Services.ModelContextProtocol.Tools;

[McpServerToolType]
public sealed class ListModulesTool
{
    /// <summary>
    /// The index the modules, their object counts, origins and provenance are read from.
    /// </summary>
    internal WorkspaceSymbolIndex symbols;

    [McpServerTool(
        Name = "list_modules",
        Destructive = false,
        Idempotent = true,
        OpenWorld = false,
        ReadOnly = true,
        IconSource = "data:image/svg+xml;base64,PHN2ZyB3aWR0aD0iMjAiIGhlaWdodD0iMjAiIHZpZXdCb3g9IjAgMCAyMCAyMCIgZmlsbD0ibm9uZSIgeG1sbnM9Imh0dHA6Ly93d3cudzMub3JnLzIwMDAvc3ZnIj48cGF0aCBkPSJNMiAzLjVDMiAyLjY3MTU3IDIuNjcxNTcgMiAzLjUgMkg0LjVDNS4zMjg0MyAyIDYgMi42NzE1NyA2IDMuNVY0LjVDNiA1LjMyODQzIDUuMzI4NDMgNiA0LjUgNkgzLjVDMi42NzE1NyA2IDIgNS4zMjg0MyAyIDQuNVYzLjVaTTMuNSAzQzMuMjIzODYgMyAzIDMuMjIzODYgMyAzLjVWNC41QzMgNC43NzYxNCAzLjIyMzg2IDUgMy41IDVINC41QzQuNzc2MTQgNSA1IDQuNzc2MTQgNSA0LjVWMy41QzUgMy4yMjM4NiA0Ljc3NjE0IDMgNC41IDNIMy41Wk0yIDkuNUMyIDguNjcxNTcgMi42NzE1NyA4IDMuNSA4SDQuNUM1LjMyODQzIDggNiA4LjY3MTU3IDYgOS41VjEwLjVDNiAxMS4zMjg0IDUuMzI4NDMgMTIgNC41IDEySDMuNUMyLjY3MTU3IDEyIDIgMTEuMzI4NCAyIDEwLjVWOS41Wk0zLjUgOUMzLjIyMzg2IDkgMyA5LjIyMzg2IDMgOS41VjEwLjVDMyAxMC43NzYxIDMuMjIzODYgMTEgMy41IDExSDQuNUM0Ljc3NjE0IDExIDUgMTAuNzc2MSA1IDEwLjVWOS41QzUgOS4yMjM4NiA0Ljc3NjE0IDkgNC41IDlIMy41Wk0yIDE1LjVDMiAxNC42NzE2IDIuNjcxNTcgMTQgMy41IDE0SDQuNUM1LjMyODQzIDE0IDYgMTQuNjcxNiA2IDE1LjVWMTYuNUM2IDE3LjMyODQgNS4zMjg0MyAxOCA0LjUgMThIMy41QzIuNjcxNTcgMTggMiAxNy4zMjg0IDIgMTYuNVYxNS41Wk0zLjUgMTVDMy4yMjM4NiAxNSAzIDE1LjIyMzkgMyAxNS41VjE2LjVDMyAxNi43NzYxIDMuMjIzODYgMTcgMy41IDE3SDQuNUM0Ljc3NjE0IDE3IDUgMTYuNzc2MSA1IDE2LjVWMTUuNUM1IDE1LjIyMzkgNC43NzYxNCAxNSA0LjUgMTVIMy41Wk04IDQuNUM4IDQuMjIzODYgOC4yMjM4NiA0IDguNSA0SDE3LjVDMTcuNzc2MSA0IDE4IDQuMjIzODYgMTggNC41QzE4IDQuNzc2MTQgMTcuNzc2MSA1IDE3LjUgNUg4LjVDOC4yMjM4NiA1IDggNC43NzYxNCA4IDQuNVpNOCAxMC41QzggMTAuMjIzOSA4LjIyMzg2IDEwIDguNSAxMEgxNy41QzE3Ljc3NjEgMTAgMTggMTAuMjIzOSAxOCAxMC41QzE4IDEwLjc3NjEgMTcuNzc2MSAxMSAxNy41IDExSDguNUM4LjIyMzg2IDExIDggMTAuNzc2MSA4IDEwLjVaTTggMTYuNUM4IDE2LjIyMzkgOC4yMjM4NiAxNiA4LjUgMTZIMTcuNUMxNy43NzYxIDE2IDE4IDE2LjIyMzkgMTggMTYuNUMxOCAxNi43NzYxIDE3Ljc3NjEgMTcgMTcuNSAxN0g4LjVDOC4yMjM4NiAxNyA4IDE2Ljc3NjEgOCAxNi41WiIgZmlsbD0iI0M4QzZDNCIvPjwvc3ZnPg==",
        UseStructuredContent = true)]
    [Description(
        "Lists modules (apps) in the workspace. Returns a lightweight summary per module: name, publisher, version, "
        + "object count, dependency count, and whether the module carries AL source or only symbol metadata "
        + "(sourceProvenance). Use get_module with a moduleId to retrieve full details for a specific module. "
        + "Supports filtering by name regex or publisher, and paging.")]
    public Task<McpData.Result<ListModulesMcpData.ListModulesResult>> ListModulesAsync(
        ListModulesMcpData.Request request,
        CancellationToken ct)
    {
        // A token cancelled before the call yields a cancelled task rather than a thrown
        // exception.
        if (ct.IsCancellationRequested)
            return Task.FromCanceled<McpData.Result<ListModulesMcpData.ListModulesResult>>(ct);
        // The resumable code is bound to a generator step over the computation, so running the
        // machine runs the listing for this request.
        var code = new global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<McpData.Result<ListModulesMcpData.ListModulesResult>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<McpData.Result<ListModulesMcpData.ListModulesResult>>>, McpData.Result<ListModulesMcpData.ListModulesResult>>(
            new global::Telemetry.ListModulesComputations.GeneratorStep(new global::Telemetry.ListModulesComputations.ListModulesComputation(this, request)).Invoke);
        // The machine is a local struct, so every field must be set on this variable before Start
        // is given a reference to it.
        var machine = default(global::Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<McpData.Result<ListModulesMcpData.ListModulesResult>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<McpData.Result<ListModulesMcpData.ListModulesResult>>>>);
        // The token is stored on the machine's data so that the running computation can observe
        // cancellation.
        machine.Data.CancellationToken = ct;
        // The resumption info wraps the same code delegate, so a machine that suspends on an await
        // resumes by re-entering that code.
        machine.ResumptionDynamicInfo = new global::Telemetry.ListModulesComputations.ListModulesResumption(new(code.Invoke));
        // The builder is created before Start because Start runs the machine's first step
        // synchronously, and that step may complete the builder's task.
        machine.Data.MethodBuilder = global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<McpData.Result<ListModulesMcpData.ListModulesResult>>.Create();
        machine.Data.MethodBuilder.Start(ref machine);
        // The returned task belongs to the builder started above. It completes with the
        // computation's result, or is already complete if the computation never suspended.
        return machine.Data.MethodBuilder.Task;
    }

    public ListModulesTool(WorkspaceSymbolIndex symbols) => this.symbols = symbols;
}
