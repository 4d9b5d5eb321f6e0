/*
 * Runs the contextualize_nodes tool call: it logs the request, returns a canceled task if the
 * token is already canceled, and otherwise starts a resumable task whose body is a
 * ContextualizeNodesComputation holding this instance, the request and the token. The method
 * builds the resumable state machine by hand and returns the builder's task, so the caller awaits
 * the computation's Result<RdfOutput>. The graph provider field is reachable by the computation
 * only through the instance it is given.
 */
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using Microsoft.FSharp.Core;
using ModelContextProtocol.Server;
using Serilog;
using Vallavan.Index.Symbol;
using Vallavan.Services.ModelContextProtocol.Data;
using static Vallavan.Services.ModelContextProtocol.Data.McpData;

namespace Vallavan.Services.ModelContextProtocol.Tools
{
    [McpServerToolType]
    public sealed class ContextualizeNodesTool
    {
        /// <summary>
        /// Set once by the constructor; the computation receives the whole tool instance, not this
        /// field alone.
        /// </summary>
        internal McpGraphServiceProvider graphProvider;

        [McpServerTool(Name = "contextualize_nodes", UseStructuredContent = true
        , ReadOnly = true, Destructive = false, Idempotent = true, OpenWorld = false
        , IconSource = "data:image/svg+xml;base64,PHN2ZyB3aWR0aD0iMTYiIGhlaWdodD0iMTYiIHZpZXdCb3g9IjAgMCAxNiAxNiIgZmlsbD0ibm9uZSIgeG1sbnM9Imh0dHA6Ly93d3cudzMub3JnLzIwMDAvc3ZnIj48cGF0aCBkPSJNNS41IDVDNS41IDUuNDE0MjEgNS4xNjQyMSA1Ljc1IDQuNzUgNS43NUM0LjMzNTc5IDUuNzUgNCA1LjQxNDIxIDQgNUM0IDQuNTg1NzkgNC4zMzU3OSA0LjI1IDQuNzUgNC4yNUM1LjE2NDIxIDQuMjUgNS41IDQuNTg1NzkgNS41IDVaTTUuNSA4QzUuNSA4LjQxNDIxIDUuMTY0MjEgOC43NSA0Ljc1IDguNzVDNC4zMzU3OSA4Ljc1IDQgOC40MTQyMSA0IDhDNCA3LjU4NTc5IDQuMzM1NzkgNy4yNSA0Ljc1IDcuMjVDNS4xNjQyMSA3LjI1IDUuNSA3LjU4NTc5IDUuNSA4Wk00Ljc1IDExLjc1QzUuMTY0MjEgMTEuNzUgNS41IDExLjQxNDIgNS41IDExQzUuNSAxMC41ODU4IDUuMTY0MjEgMTAuMjUgNC43NSAxMC4yNUM0LjMzNTc5IDEwLjI1IDQgMTAuNTg1OCA0IDExQzQgMTEuNDE0MiA0LjMzNTc5IDExLjc1IDQuNzUgMTEuNzVaTTYuNSA1QzYuNSA0LjcyMzg2IDYuNzIzODYgNC41IDcgNC41SDExLjVDMTEuNzc2MSA0LjUgMTIgNC43MjM4NiAxMiA1QzEyIDUuMjc2MTQgMTEuNzc2MSA1LjUgMTEuNSA1LjVIN0M2LjcyMzg2IDUuNSA2LjUgNS4yNzYxNCA2LjUgNVpNNyA3LjVDNi43MjM4NiA3LjUgNi41IDcuNzIzODYgNi41IDhDNi41IDguMjc2MTQgNi43MjM4NiA4LjUgNyA4LjVIMTEuNUMxMS43NzYxIDguNSAxMiA4LjI3NjE0IDEyIDhDMTIgNy43MjM4NiAxMS43NzYxIDcuNSAxMS41IDcuNUg3Wk02LjUgMTFDNi41IDEwLjcyMzkgNi43MjM4NiAxMC41IDcgMTAuNUgxMS41QzExLjc3NjEgMTAuNSAxMiAxMC43MjM5IDEyIDExQzEyIDExLjI3NjEgMTEuNzc2MSAxMS41IDExLjUgMTEuNUg3QzYuNzIzODYgMTEuNSA2LjUgMTEuMjc2MSA2LjUgMTFaTTQuNSAyQzMuMTE5MjkgMiAyIDMuMTE5MjkgMiA0LjVWMTEuNUMyIDEyLjg4MDcgMy4xMTkyOSAxNCA0LjUgMTRIMTEuNUMxMi44ODA3IDE0IDE0IDEyLjg4MDcgMTQgMTEuNVY0LjVDMTQgMy4xMTkyOSAxMi44ODA3IDIgMTEuNSAySDQuNVpNMyA0LjVDMyAzLjY3MTU3IDMuNjcxNTcgMyA0LjUgM0gxMS41QzEyLjMyODQgMyAxMyAzLjY3MTU3IDEzIDQuNVYxMS41QzEzIDEyLjMyODQgMTIuMzI4NCAxMyAxMS41IDEzSDQuNUMzLjY3MTU3IDEzIDMgMTIuMzI4NCAzIDExLjVWNC41WiIgZmlsbD0iI0M4QzZDNCIvPjwvc3ZnPg==")]
        [System.ComponentModel.Description(
"Returns AST context (type, name, containment hierarchy: module, object, syntax node) for a set of CodeGraph node IDs — resolves opaque node IDs from the flow and insight tools into meaningful context. An ID naming no node carries 'tool:unresolved true' in the returned graph beside the ones that resolved; the call fails only when none resolved. See mcp://vocabulary#graph-schemas for the graph schema. Result: RDF triples; 'format' selects 'turtle' (default) or 'json-ld'. Requires: workspace symbol index + procedural code graph.")]
        public Task<Result<RdfOutput>> ContextualizeNodesAsync(ContextualizeNodesMcpData.Request request, System.Threading.CancellationToken ct)
        {
            // The {@Request} placeholder makes Serilog destructure the request into properties. It
            // runs before the cancellation check, so a call that arrives already canceled is still
            // logged.
            Log.ForContext<ContextualizeNodesTool>().Information("Contextualize {@Request}", request);
            // An already-canceled token returns a canceled task at once, so no state machine is
            // built and no work starts.
            if (ct.IsCancellationRequested) return Task.FromCanceled<Result<RdfOutput>>(ct);
            // The computation captures this, request and ct; the runner's Invoke becomes the
            // resumable body that every resumption of the machine runs.
            var code = new Microsoft.FSharp.Core.CompilerServices.ResumableCode<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Result<RdfOutput>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Result<RdfOutput>>>, Result<RdfOutput>>(
                new global::Telemetry.RdfTaskStateMachines.GeneratorRunner(new global::Telemetry.RdfTaskStateMachines.ContextualizeNodesComputation(this, request, ct)).Invoke);
            // The machine is a struct created empty; its token, resumption info and builder must
            // all be set before Start, because Start runs the body straight away.
            var machine = default(Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Result<RdfOutput>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Result<RdfOutput>>>>);
            // The token lives in the machine data, so the body sees the same token after each
            // resumption, not only at the start.
            machine.Data.CancellationToken = ct;
            // Each MoveNext on the machine is routed to code.Invoke, which runs or resumes the
            // computation.
            machine.ResumptionDynamicInfo = new global::Telemetry.RdfTaskStateMachines.ResumableMoveNextInfo(code.Invoke);
            machine.Data.MethodBuilder = System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Result<RdfOutput>>.Create();
            // Start takes the machine by ref and runs the body synchronously up to its first
            // incomplete await; if it never waits, the task is already complete on return.
            machine.Data.MethodBuilder.Start(ref machine);
            // The task finishes with the body's result, or faults or cancels with it.
            return machine.Data.MethodBuilder.Task;
        }

        public ContextualizeNodesTool(McpGraphServiceProvider graphProvider)
        {
            this.graphProvider = graphProvider;
        }
    }
}
