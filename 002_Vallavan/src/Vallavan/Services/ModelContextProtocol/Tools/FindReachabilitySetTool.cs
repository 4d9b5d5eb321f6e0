/*
 * Exposes the find_reachability_set operation to the Model Context Protocol server and returns its
 * answer as a task. FindReachabilitySetAsync packs the tool instance, the request and the
 * cancellation token into a computation object. It wraps that object in FSharp.Core resumable-code
 * delegates and drives it through a struct state machine, whose AsyncTaskMethodBuilder produces
 * the returned task. The two dependency fields are set once by the constructor and reach the
 * computation through the tool instance passed to it.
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

namespace Vallavan.Services.ModelContextProtocol.Tools;

/// <summary>
/// The tool-type attribute lets the MCP server library find this class and register its attributed
/// method as a tool; each call hands this instance to a new computation.
/// </summary>
[global::ModelContextProtocol.Server.McpServerToolType]
[global::System.Serializable]
public sealed class FindReachabilitySetTool
{
    /// <summary>
    /// Symbol index supplied by the constructor; being internal, it can be read through the tool
    /// instance by code in the same assembly.
    /// </summary>
    internal WorkspaceSymbolIndex symbols;

    /// <summary>
    /// Provider of the procedural code graph, assigned once in the constructor and not reassigned
    /// anywhere in this class.
    /// </summary>
    internal McpGraphServiceProvider graphProvider;

    /// <summary>
    /// The annotations declare the call read-only, idempotent, non-destructive and closed-world, so
    /// clients may repeat it without side effects; UseStructuredContent asks the library to return
    /// the Result object as structured content.
    /// </summary>
    [McpServerTool(
        Name = "find_reachability_set",
        IconSource = "data:image/svg+xml;base64,PHN2ZyB3aWR0aD0iMTYiIGhlaWdodD0iMTYiIHZpZXdCb3g9IjAgMCAxNiAxNiIgZmlsbD0ibm9uZSIgeG1sbnM9Imh0dHA6Ly93d3cudzMub3JnLzIwMDAvc3ZnIj48cGF0aCBkPSJNMTIgM0MxMS40NDc3IDMgMTEgMy40NDc3MiAxMSA0QzExIDQuNTUyMjggMTEuNDQ3NyA1IDEyIDVDMTIuNTUyMyA1IDEzIDQuNTUyMjggMTMgNEMxMyAzLjQ0NzcyIDEyLjU1MjMgMyAxMiAzWk0xMCA0QzEwIDIuODk1NDMgMTAuODk1NCAyIDEyIDJDMTMuMTA0NiAyIDE0IDIuODk1NDMgMTQgNEMxNCA1LjEwNDU3IDEzLjEwNDYgNiAxMiA2QzExLjM5OCA2IDEwLjg1ODEgNS43MzQwMSAxMC40OTE0IDUuMzEzMTRMNS45NTYwMSA3LjU4MDg1QzUuOTg0ODMgNy43MTYwMiA2IDcuODU2MjQgNiA4QzYgOC4xNDM3NSA1Ljk4NDgzIDguMjgzOTcgNS45NTYwMSA4LjQxOTEyTDEwLjQ5MTQgMTAuNjg2OEMxMC44NTgxIDEwLjI2NiAxMS4zOTggMTAgMTIgMTBDMTMuMTA0NiAxMCAxNCAxMC44OTU0IDE0IDEyQzE0IDEzLjEwNDYgMTMuMTA0NiAxNCAxMiAxNEMxMC44OTU0IDE0IDEwIDEzLjEwNDYgMTAgMTJDMTAgMTEuODU2MyAxMC4wMTUxIDExLjcxNjIgMTAuMDQzOSAxMS41ODExTDUuNTA4MzkgOS4zMTMzNEM1LjE0MTc0IDkuNzM0MSA0LjYwMTkyIDEwIDQgMTBDMi44OTU0MyAxMCAyIDkuMTA0NTcgMiA4QzIgNi44OTU0MyAyLjg5NTQzIDYgNCA2QzQuNjAxOTEgNiA1LjE0MTcyIDYuMjY1OSA1LjUwODM3IDYuNjg2NjRMMTAuMDQzOSA0LjQxODg2QzEwLjAxNTEgNC4yODM3OCAxMCA0LjE0MzY2IDEwIDRaTTMgOEMzIDguNTUyMjggMy40NDc3MiA5IDQgOUM0LjU1MjI4IDkgNSA4LjU1MjI4IDUgOEM1IDcuNDQ3NzIgNC41NTIyOCA3IDQgN0MzLjQ0NzcyIDcgMyA3LjQ0NzcyIDMgOFpNMTEgMTJDMTEgMTIuNTUyMyAxMS40NDc3IDEzIDEyIDEzQzEyLjU1MjMgMTMgMTMgMTIuNTUyMyAxMyAxMkMxMyAxMS40NDc3IDEyLjU1MjMgMTEgMTIgMTFDMTEuNDQ3NyAxMSAxMSAxMS40NDc3IDExIDEyWiIgZmlsbD0iI0M4QzZDNCIvPjwvc3ZnPg==",
        ReadOnly = true,
        Idempotent = true,
        Destructive = false,
        OpenWorld = false,
        UseStructuredContent = true)]
    [Description("Evaluates a boolean AND/OR/NOT tree of reachability queries against the procedural code graph and returns the satisfying nodes, paged, closest first. Each 'leaf' asks inbound ('in') or outbound ('out') reachability for one target Prism Path; only final nodes cross the wire, so it scales far beyond find_flows' 1000-edge cap. Prefer it over per-target find_flows plus local set operations. A leaf's direction is relative to ITS OWN target, never the candidate results — to find what CAN REACH a target use direction='in'; an unexpectedly empty 'out' leaf on a terminal target (Database.Commit, a RIMD dispatch node) usually means the direction should be 'in'. 'not' is only valid as a direct child of an 'and' with a non-'not' sibling; by default ('minimalOnly') only minimal witnesses are returned. Requires: workspace symbol index + procedural code graph. Examples, system leaf targets and minimality: mcp://tools/guide/find_reachability_set.")]
    public Task<Result<ReachabilityMcpData.ReachabilitySetResult>> FindReachabilitySetAsync(ReachabilityMcpData.Request request, CancellationToken ct)
    {
        // The computation captures the tool, the request and the token; it is built before the
        // cancellation check, so an already-cancelled call still allocates it but never runs it.
        var body = new ReachabilityAsyncHelpers.ReachabilitySetComputation(this, request, ct);
        // The invoker adapts the computation's step method to the ResumableCode delegate, typed by
        // the cancellable state data and the Task builder.
        var code = new ResumableCode<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Result<ReachabilityMcpData.ReachabilitySetResult>, AsyncTaskMethodBuilder<Result<ReachabilityMcpData.ReachabilitySetResult>>>, Result<ReachabilityMcpData.ReachabilitySetResult>>(new ReachabilityAsyncHelpers.GeneratorCodeInvoker(body).Invoke);
        // Wraps the same step as a ResumptionFunc so the runner can re-enter the computation after
        // a suspension.
        var resumption = new ResumptionFunc<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Result<ReachabilityMcpData.ReachabilitySetResult>, AsyncTaskMethodBuilder<Result<ReachabilityMcpData.ReachabilitySetResult>>>>(code.Invoke);
        // The runner becomes the state machine's dynamic info, which is how MoveNext reaches the
        // resumption delegate.
        var dynamicInfo = new ReachabilityAsyncHelpers.ResumableStateRunner(resumption);
        // An already-cancelled token short-circuits to a cancelled task without starting the state
        // machine, so the computation never sees the request.
        if (ct.IsCancellationRequested)
        {
            return Task.FromCanceled<Result<ReachabilityMcpData.ReachabilitySetResult>>(ct);
        }
        // The state machine is a struct; Start takes it by reference, and the builder moves it to
        // the heap if the computation suspends.
        var stateMachine = default(ResumableStateMachine<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Result<ReachabilityMcpData.ReachabilitySetResult>, AsyncTaskMethodBuilder<Result<ReachabilityMcpData.ReachabilitySetResult>>>>);
        // The token, runner and builder must all be set before Start, because Start runs the first
        // step synchronously on the calling thread.
        stateMachine.Data.CancellationToken = ct;
        stateMachine.ResumptionDynamicInfo = dynamicInfo;
        stateMachine.Data.MethodBuilder = AsyncTaskMethodBuilder<Result<ReachabilityMcpData.ReachabilitySetResult>>.Create();
        stateMachine.Data.MethodBuilder.Start(ref stateMachine);
        // The builder's task is returned whether the first step finished synchronously or is still
        // pending.
        return stateMachine.Data.MethodBuilder.Task;
    }

    /// <summary>
    /// Stores both dependencies as given; neither argument is checked here.
    /// </summary>
    public FindReachabilitySetTool(WorkspaceSymbolIndex symbols, McpGraphServiceProvider graphProvider)
    {
        this.symbols = symbols;
        this.graphProvider = graphProvider;
    }
}
