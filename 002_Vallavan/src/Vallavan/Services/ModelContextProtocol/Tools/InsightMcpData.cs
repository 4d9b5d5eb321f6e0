/*
 * Resolves graph-node data for insight results and filters resolved insights by namespace. Each
 * async entry point wraps its arguments in a body object and a matching resumption-info factory,
 * then hands both to startCancellableTask with the same cancellation token. That token reaches the
 * body through its constructor and the state machine through its data, so both can see it. Each
 * lookup returns a function from node id to an option, while the filter returns the kept list.
 */
namespace Vallavan.Services.ModelContextProtocol.Tools;

#nullable enable

using System;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using Vallavan.Graph;
using Vallavan.Index.Symbol;
using Vallavan.Syntax;
using static IcedTasks.CancellableTaskBase;

[Microsoft.FSharp.Core.RequireQualifiedAccess]
public static partial class InsightMcpData
{
    /// <summary>Returns the node an insight result must carry; a missing node means the query
    /// returned an insight kind this tool does not handle.</summary>
    public static int requireNode(string field, Microsoft.FSharp.Core.FSharpOption<int> node) =>
        node switch
        {
            Microsoft.FSharp.Core.FSharpOption<int> os when os != null => os.Value,
            _ =>
                throw new System.Exception($"Insight result carries no {field} node — the query returned an insight kind this tool does not handle.")
        };

    /// <summary>Resolves the paths of the given graph nodes; the returned lookup maps a node id to its
    /// path when one was found.</summary>
    internal static Task<FSharpFunc<int, FSharpOption<string>>> resolvePrismPathsAsync(WorkspaceSymbolIndex symbols, ICodeGraphService graphService, FSharpSet<int> allMcpNodeIds, CancellationToken ct) =>
        startCancellableTask<FSharpFunc<int, FSharpOption<string>>>(
            new PrismPathsResume(new NodeLookupClosure(symbols, graphService, allMcpNodeIds, ct)).Invoke,
            resumption => new CancellableTaskResumption(resumption),
            ct);

    /// <summary>Resolves the label and identity of the given graph nodes.</summary>
    public static Task<FSharpFunc<int, FSharpOption<Tuple<NodeLabel, FSharpValueOption<int>>>>> resolveNodeIdentitiesAsync(ICodeGraphService graphService, FSharpSet<int> allMcpNodeIds, CancellationToken ct) =>
        startCancellableTask<FSharpFunc<int, FSharpOption<Tuple<NodeLabel, FSharpValueOption<int>>>>>(
            new GeneratorStepRunner(new NodeIdentitiesBodyFactory(graphService, allMcpNodeIds, ct)).Invoke,
            resumption => new NodeIdentitiesResumptionInfo(resumption),
            ct);

    /// <summary>Resolves the namespace that owns each of the given graph nodes.</summary>
    internal static Task<FSharpFunc<int, FSharpOption<NamespaceName>>> resolveOwningNamespacesAsync(WorkspaceSymbolIndex symbols, ICodeGraphService graphService, FSharpSet<int> allMcpNodeIds, CancellationToken ct) =>
        startCancellableTask<FSharpFunc<int, FSharpOption<NamespaceName>>>(
            new NamespaceNameGeneratorStep(new NamespaceNameSource(symbols, graphService, allMcpNodeIds, ct)).Invoke,
            resumption => new NamespaceNameResumption(resumption),
            ct);

    /// <summary>Keeps the resolved insights that belong to the given namespace.</summary>
    public static Task<FSharpList<ResolvedInsight>> runtimeNamespaceFilter(WorkspaceSymbolIndex symbols, NamespaceName namespaceName, ICodeGraphService graphService, FSharpList<ResolvedInsight> resolved, CancellationToken ct) =>
        startCancellableTask<FSharpList<ResolvedInsight>>(
            new InsightGeneratorRunner(new NamespaceFilterBodyFactory(symbols, namespaceName, graphService, resolved, ct)).Invoke,
            resumption => new InitialResumptionInfo(resumption),
            ct);

    /// <summary>
    /// Runs a resumable code body as a Task. Each caller passes a factory so it can supply its own
    /// dynamic resumption-info type for the shared start-up steps.
    /// </summary>
    private static Task<TResult> startCancellableTask<TResult>(
        ResumableCode<CancellableTaskBaseStateMachineData<TResult, AsyncTaskMethodBuilder<TResult>>, TResult> code,
        Func<ResumptionFunc<CancellableTaskBaseStateMachineData<TResult, AsyncTaskMethodBuilder<TResult>>>, ResumptionDynamicInfo<CancellableTaskBaseStateMachineData<TResult, AsyncTaskMethodBuilder<TResult>>>> createResumptionInfo,
        CancellationToken ct)
    {
        // The resumption function only forwards to the body's Invoke. The info is built before the
        // cancellation check, so a cancelled call still creates it but never runs it.
        var resumptionInfo = createResumptionInfo(new ResumptionFunc<CancellableTaskBaseStateMachineData<TResult, AsyncTaskMethodBuilder<TResult>>>(code.Invoke));
        if (ct.IsCancellationRequested)
        {
            // With a token already cancelled, the result is a cancelled task, and neither the
            // machine nor any part of the body is started.
            return Task.FromCanceled<TResult>(ct);
        }

        // The machine is a struct that starts from its default value and is filled in field by
        // field before it is started.
        var machine = default(ResumableStateMachine<CancellableTaskBaseStateMachineData<TResult, AsyncTaskMethodBuilder<TResult>>>);
        // Stored in the machine data so the body can read the token again after each resumption.
        machine.Data.CancellationToken = ct;
        // The machine has no compiled state logic of its own and resumes through this dynamic
        // info.
        machine.ResumptionDynamicInfo = resumptionInfo;
        // The builder must exist before Start, because it drives the machine and owns the Task
        // returned below.
        machine.Data.MethodBuilder = AsyncTaskMethodBuilder<TResult>.Create();
        // Start runs the machine synchronously until its first suspension. Because the machine is
        // passed by reference, the builder works on this local value.
        machine.Data.MethodBuilder.Start(ref machine);
        return machine.Data.MethodBuilder.Task;
    }
}
