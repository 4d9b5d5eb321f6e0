/*
 * Exposes the find_namespace_dependencies MCP tool over a workspace symbol index given to the
 * constructor. A call first checks for cancellation, then hands the tool and the request to a
 * cancellable, resumable workflow that the method starts and whose task it returns. The
 * related-namespace lookup happens inside that workflow, not in this class. toEntry is an internal
 * helper that turns one namespace into a DependencyEntry carrying its name, a zero-length flag,
 * its object count and its contributing modules.
 */
namespace Vallavan.Services.ModelContextProtocol.Tools;

using System;
using System.ComponentModel;

using System.Threading.Tasks;

using Microsoft.FSharp.Core;

using Vallavan.Index.Symbol;
using Vallavan.Services.ModelContextProtocol.Data;

using static System.Threading.Tasks.Task;
using Vallavan.Syntax;
using global::ModelContextProtocol.Server;

using CancellationToken = global::System.Threading.CancellationToken;


/// <summary>MCP tool for namespace dependencies.</summary>
[McpServerToolType, Sealed]
public sealed class FindNamespaceDependenciesTool
{
    /// <summary>
    /// Set by the constructor; the workflow reads the namespace index and the namespace
    /// dependency graph from it.
    /// </summary>
    internal WorkspaceSymbolIndex symbols = null!;

    /// <summary>
    /// Registers the method as a read-only, idempotent, non-destructive, closed-world tool with
    /// structured output. The Description text is what clients read when they choose the tool and
    /// its arguments.
    /// </summary>
    [
        McpServerTool(
            Name = "find_namespace_dependencies",
            Destructive = false,
            Idempotent = true,
            OpenWorld = false,
            ReadOnly = true,
            IconSource = "data:image/svg+xml;base64,PHN2ZyB3aWR0aD0iMTYiIGhlaWdodD0iMTYiIHZpZXdCb3g9IjAgMCAxNiAxNiIgZmlsbD0ibm9uZSIgeG1sbnM9Imh0dHA6Ly93d3cudzMub3JnLzIwMDAvc3ZnIj48cGF0aCBkPSJNMiA0LjVWNkg1LjU4NTc5QzUuNzE4MzkgNiA1Ljg0NTU3IDUuOTQ3MzIgNS45MzkzNCA1Ljg1MzU1TDcuMjkyODkgNC41TDUuOTM5MzQgMy4xNDY0NUM1Ljg0NTU3IDMuMDUyNjggNS43MTgzOSAzIDUuNTg1NzkgM0gzLjVDMi42NzE1NyAzIDIgMy42NzE1NyAyIDQuNVpNMSA0LjVDMSAzLjExOTI5IDIuMTE5MjkgMiAzLjUgMkg1LjU4NTc5QzUuOTgzNjEgMiA2LjM2NTE0IDIuMTU4MDQgNi42NDY0NSAyLjQzOTM0TDguMjA3MTEgNEgxMi41QzEzLjg4MDcgNCAxNSA1LjExOTI5IDE1IDYuNVY5LjMzNjgyQzE0LjY4OTEgOS4xODkxNSAxNC4zNTMxIDkuMDg1OTUgMTQgOS4wMzU0NFY2LjVDMTQgNS42NzE1NyAxMy4zMjg0IDUgMTIuNSA1SDguMjA3MTFMNi42NDY0NSA2LjU2MDY2QzYuMzY1MTQgNi44NDE5NyA1Ljk4MzYxIDcgNS41ODU3OSA3SDJWMTEuNUMyIDEyLjMyODQgMi42NzE1NyAxMyAzLjUgMTNINi4wMzU0NEM2LjA4NTk1IDEzLjM1MzEgNi4xODkxNSAxMy42ODkxIDYuMzM2ODIgMTRIMy41QzIuMTE5MjkgMTQgMSAxMi44ODA3IDEgMTEuNVY0LjVaTTkuNSAxMEM4LjExOTI5IDEwIDcgMTEuMTE5MyA3IDEyLjVDNyAxMy44ODA3IDguMTE5MjkgMTUgOS41IDE1SDEwQzEwLjI3NjEgMTUgMTAuNSAxNC43NzYxIDEwLjUgMTQuNUMxMC41IDE0LjIyMzkgMTAuMjc2MSAxNCAxMCAxNEg5LjVDOC42NzE1NyAxNCA4IDEzLjMyODQgOCAxMi41QzggMTEuNjcxNiA4LjY3MTU3IDExIDkuNSAxMUgxMEMxMC4yNzYxIDExIDEwLjUgMTAuNzc2MSAxMC41IDEwLjVDMTAuNSAxMC4yMjM5IDEwLjI3NjEgMTAgMTAgMTBIOS41Wk0xMyAxMEMxMi43MjM5IDEwIDEyLjUgMTAuMjIzOSAxMi41IDEwLjVDMTIuNSAxMC43NzYxIDEyLjcyMzkgMTEgMTMgMTFIMTMuNUMxNC4zMjg0IDExIDE1IDExLjY3MTYgMTUgMTIuNUMxNSAxMy4zMjg0IDE0LjMyODQgMTQgMTMuNSAxNEgxM0MxMi43MjM5IDE0IDEyLjUgMTQuMjIzOSAxMi41IDE0LjVDMTIuNSAxNC43NzYxIDEyLjcyMzkgMTUgMTMgMTVIMTMuNUMxNC44ODA3IDE1IDE2IDEzLjg4MDcgMTYgMTIuNUMxNiAxMS4xMTkzIDE0Ljg4MDcgMTAgMTMuNSAxMEgxM1pNOSAxMi41QzkgMTIuMjIzOSA5LjIyMzg2IDEyIDkuNSAxMkgxMy41QzEzLjc3NjEgMTIgMTQgMTIuMjIzOSAxNCAxMi41QzE0IDEyLjc3NjEgMTMuNzc2MSAxMyAxMy41IDEzSDkuNUM5LjIyMzg2IDEzIDkgMTIuNzc2MSA5IDEyLjVaIiBmaWxsPSIjQzhDNkM0Ii8+PC9zdmc+",
            UseStructuredContent = true),
        Description("GIVEN a namespace (namespaceName), RETURNS the related namespaces derived from object-level dependency analysis. Direction 'out' = namespaces this one depends on (the default); 'in' = namespaces that depend on this one. Set 'transitive' for full reachability closure. Optional 'moduleId' scopes results to dependencies that contribute objects from the given module.")
    ]
    public Task<McpData.Result<NamespaceDependencyMcpData.FindNamespaceDependenciesResult>> FindNamespaceDependenciesAsync(
        NamespaceDependencyMcpData.Request request,
        CancellationToken ct)
    {
        // An already-cancelled token yields a cancelled task at once, so no state machine is built
        // or started.
        if (ct.IsCancellationRequested)
            return Task.FromCanceled<McpData.Result<NamespaceDependencyMcpData.FindNamespaceDependenciesResult>>(ct);
        // The resumable code wraps a generator over a FindNamespaceDependenciesComputation holding
        // this tool and the request. The actual dependency lookup and result building run inside
        // it.
        var code = new global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<McpData.Result<NamespaceDependencyMcpData.FindNamespaceDependenciesResult>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<McpData.Result<NamespaceDependencyMcpData.FindNamespaceDependenciesResult>>>, McpData.Result<NamespaceDependencyMcpData.FindNamespaceDependenciesResult>>(
            new global::Telemetry.FindDependenciesWorkflow.ResumableGenerator(new global::Telemetry.FindDependenciesWorkflow.FindNamespaceDependenciesComputation(this, request)).Invoke);
        // The machine starts as a default struct; the lines below fill its Data before it starts,
        // and that order matters.
        var machine = default(global::Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<McpData.Result<NamespaceDependencyMcpData.FindNamespaceDependenciesResult>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<McpData.Result<NamespaceDependencyMcpData.FindNamespaceDependenciesResult>>>>);
        // The token must be stored before Start so the workflow can observe cancellation from its
        // first step.
        machine.Data.CancellationToken = ct;
        // Resumption is routed back through code.Invoke, so the workflow continues in the same
        // code after each await.
        machine.ResumptionDynamicInfo = new global::Telemetry.FindDependenciesWorkflow.ResumptionRunner(new(code.Invoke));
        // The builder has to exist before Start, because Start drives the machine through it.
        machine.Data.MethodBuilder = global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<McpData.Result<NamespaceDependencyMcpData.FindNamespaceDependenciesResult>>.Create();
        // Start runs the workflow synchronously up to its first incomplete await; later steps
        // resume through the builder.
        machine.Data.MethodBuilder.Start(ref machine);
        // The returned task completes with the workflow's Result, or faults or cancels as the
        // workflow does.
        return machine.Data.MethodBuilder.Task;
    }

    public FindNamespaceDependenciesTool(WorkspaceSymbolIndex symbols) => this.symbols = symbols;

    /// <summary>
    /// Builds one dependency entry from the namespace index; it makes no check that ns is known to
    /// the index.
    /// </summary>
    internal NamespaceDependencyMcpData.DependencyEntry toEntry(NamespaceSymbolIndex nsIndex, NamespaceName ns)
    {
        var objCount = nsIndex.Objects(ns).Count;
        // A namespace with no recorded modules gets an empty list rather than None, so the modules
        // field is never absent.
        var mods = nsIndex.TryGetModules(ns) is var modules && modules.IsSome ? Microsoft.FSharp.Collections.ListModule.OfSeq<System.Guid>(modules.Value) : Microsoft.FSharp.Collections.ListModule.Empty<System.Guid>();
        // The flag is true only for a zero-length namespace name.
        return new NamespaceDependencyMcpData.DependencyEntry(ns.AlString, ns.Length == 0, objCount, mods);
    }
}
