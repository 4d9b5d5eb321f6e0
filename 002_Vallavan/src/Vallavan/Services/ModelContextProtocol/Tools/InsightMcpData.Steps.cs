/*
 * Converts graph insights into rows and holds the resumable steps of several IcedTasks
 * cancellable-task machines. These machines turn node ids into lookups (paths, labels, owning
 * namespaces), filter rows by namespace, and finish executeAsync by resolving a page's paths and
 * building the result. Each lookup body follows the same path: filter the requested ids against
 * the graph service, and return a default step when none is valid or GraphIndex is None. Otherwise
 * it awaits contextualizeAsync and hands the GraphNodePath array to a factory that builds the
 * lookup function. Steps talk only through the ResumableStateMachine passed by ref: a step either
 * writes sm.Data.Result and returns true, or stores its awaiter in ResumptionData, makes itself
 * the ResumptionFunc and returns false. The shared moveNext turns those outcomes and any exception
 * into SetResult, AwaitOnCompleted or SetException, and every resumption info's MoveNext delegates
 * to it.
 */
namespace Vallavan.Services.ModelContextProtocol.Tools;

using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using Vallavan.Graph;
using Vallavan.Index.Symbol;
using Vallavan.Services.ModelContextProtocol.Data;
using Vallavan.Syntax;
using static IcedTasks.CancellableTaskBase;
using PathLookup = Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.FSharpOption<string>>;
using PathLookupData = IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.FSharpOption<string>>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.FSharpOption<string>>>>;
using LabelData = IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.FSharpOption<System.Tuple<Vallavan.Graph.NodeLabel, Microsoft.FSharp.Core.FSharpValueOption<int>>>>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.FSharpOption<System.Tuple<Vallavan.Graph.NodeLabel, Microsoft.FSharp.Core.FSharpValueOption<int>>>>>>;
using NamespaceData = IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.NamespaceName>>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.NamespaceName>>>>;
using InsightListData = IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Microsoft.FSharp.Collections.FSharpList<Vallavan.Services.ModelContextProtocol.Tools.InsightMcpData.ResolvedInsight>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Microsoft.FSharp.Collections.FSharpList<Vallavan.Services.ModelContextProtocol.Tools.InsightMcpData.ResolvedInsight>>>;

/// <summary>
/// The steps of the insight state machines that the split files name but do not hold: the
/// starters of the four node lookups, their resumption infos, and the last steps of executeAsync.
/// </summary>
public static partial class InsightMcpData
{
    /// <summary>Maps the graph's insights to rows: each row keeps the procedural and the runtime
    /// node the insight kind carries, and no paths yet.</summary>
    internal static FSharpList<ResolvedInsight> toResolvedInsights(ImmutableArray<Insight> insights)
    {
        // Starts empty, so an empty insight array returns the empty list without entering the
        // loop.
        FSharpList<ResolvedInsight> rows = FSharpList<ResolvedInsight>.Empty;
        // Walks backwards because Cons prepends. For insights [a; b; c] the list grows to [c],
        // then [b; c], then [a; b; c], which keeps the array's order.
        for (int i = insights.Length - 1; i >= 0; i--)
        {
            // A null option is F# None. Commit and EventPublisher fill only the procedural slot,
            // and UserAction only the runtime slot. Rimd always fills the runtime slot and adds
            // its procedural when that option is Some. Any other case throws
            // MatchFailureException.
            ResolvedInsight row = insights[i] switch
            {
                Insight.Commit c => BuildResolvedInsight(FSharpOption<int>.Some(c.procedural), null),
                Insight.UserAction u => BuildResolvedInsight(null, FSharpOption<int>.Some(u.runtime)),
                Insight.EventPublisher e => BuildResolvedInsight(FSharpOption<int>.Some(e.procedure), null),
                Insight.Rimd r => BuildResolvedInsight(r.procedural.IsSome ? FSharpOption<int>.Some(r.procedural.Item) : null, FSharpOption<int>.Some(r.runtime)),
                _ => throw new MatchFailureException("InsightMcpData.fs", 0, 0),
            };
            // Cons only prepends, so each step adds one cell in front of the rows already built.
            rows = FSharpList<ResolvedInsight>.Cons(row, rows);
        }
        return rows;
    }

    /// <summary>The contextualized paths of the given nodes, gathered into one array.</summary>
    internal static FSharpAsync<ImmutableArray<GraphNodePath>> contextualizeAsync(ICodeGraphService graphService, FSharpSet<int> nodeIds, CancellationToken ct) =>
        Vallavan.Basis.ChannelReader.toBlockAsync<GraphNodePath>(
            graphService.ContextualizeNodesAsync(DataStream<int>.Of((IEnumerable<int>)nodeIds), FSharpOption<CancellationToken>.Some(ct)));

    /// <summary>One MoveNext of a cancellable task: run the current resumption; on completion set
    /// the result, on suspension register the stored awaiter, on a throw fault the task.</summary>
    internal static void moveNext<T>(ResumptionDynamicInfo<CancellableTaskBaseStateMachineData<T, AsyncTaskMethodBuilder<T>>> info, ref ResumableStateMachine<CancellableTaskBaseStateMachineData<T, AsyncTaskMethodBuilder<T>>> sm)
    {
        // The error is captured here and reported after the try block, so an exception thrown by
        // SetException itself is not caught and routed again.
        Exception error = null;
        try
        {
            // Cleared before each run, so an awaiter left by an earlier suspension is not
            // registered a second time when the step finishes without suspending.
            sm.ResumptionDynamicInfo.ResumptionData = null;
            // True means the body ran to completion and left its value in sm.Data.Result.
            if (info.ResumptionFunc.Invoke(ref sm))
            {
                sm.Data.MethodBuilder.SetResult(sm.Data.Result);
            }
            else if (sm.ResumptionDynamicInfo.ResumptionData is ICriticalNotifyCompletion awaiter)
            {
                // The builder calls MoveNext again when the awaiter completes, and that call
                // re-enters through the ResumptionFunc the suspending step stored.
                sm.Data.MethodBuilder.AwaitOnCompleted(ref awaiter, ref sm);
            }
        }
        catch (Exception ex)
        {
            // A RuntimeWrappedException is unwrapped, so the task faults with the value it wraps
            // rather than with the wrapper.
            error = ex is RuntimeWrappedException wrapped ? (Exception)wrapped.WrappedException : ex;
        }
        // Reached for any throw from the resumption, from SetResult or from AwaitOnCompleted,
        // since all three run inside the try.
        if (error != null)
        {
            sm.Data.MethodBuilder.SetException(error);
        }
    }

    /// <summary>Awaits a task inside a cancellable-task machine and completes it with the task's
    /// value.</summary>
    internal sealed class TaskResultStep<T>
    {
        /// <summary>
        /// Kept on the instance, so the same step reads this awaiter again after it resumes.
        /// </summary>
        public TaskAwaiter<T> awaiter;

        public TaskResultStep(TaskAwaiter<T> awaiter)
        {
            this.awaiter = awaiter;
        }

        internal bool Invoke(ref ResumableStateMachine<CancellableTaskBaseStateMachineData<T, AsyncTaskMethodBuilder<T>>> sm)
        {
            // While the task is still running, the step stores the awaiter for moveNext to
            // register and makes itself the ResumptionFunc. The next MoveNext then returns here
            // and tests IsCompleted again before reading the result.
            if (!awaiter.IsCompleted)
            {
                sm.ResumptionDynamicInfo.ResumptionData = awaiter;
                sm.ResumptionDynamicInfo.ResumptionFunc = new ResumptionFunc<CancellableTaskBaseStateMachineData<T, AsyncTaskMethodBuilder<T>>>(Invoke);
                return false;
            }
            // GetResult rethrows a faulted or cancelled task's exception, which moveNext then
            // turns into SetException.
            sm.Data.Result = awaiter.GetResult();
            return true;
        }
    }

    // ---------- resolvePrismPathsAsync ----------

    /// <summary>Maps every id to None; one shared instance per value type.</summary>
    internal sealed class EmptyOptionMapper<TValue> : FSharpFunc<int, FSharpOption<TValue>>
    {
        /// <summary>
        /// A static field of a generic class exists once per TValue, so each value type gets its
        /// own single instance.
        /// </summary>
        internal static readonly EmptyOptionMapper<TValue> EmptyInstance = new EmptyOptionMapper<TValue>();

        /// <summary>
        /// Returns null, which is F# None, for every id.
        /// </summary>
        public override FSharpOption<TValue> Invoke(int mcpNodeId) => null;
    }

    /// <summary>
    /// Resumption info for the path-lookup machine. MoveNext goes through the shared moveNext, and
    /// SetStateMachine only forwards to the method builder.
    /// </summary>
    internal sealed class CancellableTaskResumption : ResumptionDynamicInfo<PathLookupData>
    {
        /// <summary>
        /// Kept alongside the base info, which receives the same function.
        /// </summary>
        public ResumptionFunc<PathLookupData> initialResumptionFunc;

        internal CancellableTaskResumption(ResumptionFunc<PathLookupData> initialResumptionFunc) : base(initialResumptionFunc)
        {
            this.initialResumptionFunc = initialResumptionFunc;
        }

        public override void MoveNext(ref ResumableStateMachine<PathLookupData> sm) => moveNext(this, ref sm);

        public override void SetStateMachine(ref ResumableStateMachine<PathLookupData> sm, IAsyncStateMachine state) =>
            sm.Data.MethodBuilder.SetStateMachine(state);
    }

    internal sealed class PrismPathsResume
    {
        public FSharpFunc<Unit, ResumableCode<PathLookupData, PathLookup>> generator;

        public PrismPathsResume(FSharpFunc<Unit, ResumableCode<PathLookupData, PathLookup>> generator)
        {
            this.generator = generator;
        }

        /// <summary>
        /// Calls the generator with unit, passed as null, to build the body and runs it at once on
        /// the same machine, so building the body and running its first step happen in one call.
        /// </summary>
        internal bool Invoke(ref ResumableStateMachine<PathLookupData> sm) => generator.Invoke(null).Invoke(ref sm);
    }

    /// <summary>Contextualizes the valid nodes and maps each to its short path; no valid node or no
    /// graph index gives the empty lookup.</summary>
    internal sealed class NodeLookupClosure : FSharpFunc<Unit, ResumableCode<PathLookupData, PathLookup>>
    {
        public WorkspaceSymbolIndex symbols;
        public ICodeGraphService graphService;
        /// <summary>
        /// The requested ids. Some may not be valid graph nodes, and Invoke filters them each time
        /// it runs.
        /// </summary>
        public FSharpSet<int> allMcpNodeIds;
        public CancellationToken ct;

        internal NodeLookupClosure(WorkspaceSymbolIndex symbols, ICodeGraphService graphService, FSharpSet<int> allMcpNodeIds, CancellationToken ct)
        {
            this.symbols = symbols;
            this.graphService = graphService;
            this.allMcpNodeIds = allMcpNodeIds;
            this.ct = ct;
        }

        public override ResumableCode<PathLookupData, PathLookup> Invoke(Unit unitVar)
        {
            // Only ids that NodeIdValidator accepts for this graph service go on to
            // contextualization.
            FSharpSet<int> valid = SetModule.Filter(new NodeIdValidator(graphService), allMcpNodeIds);
            FSharpOption<WorkspaceCodeGraphIndex> graphIndex = graphService.GraphIndex;
            // A GraphIndex of None is null here. Both checks come before contextualizeAsync, so
            // with no valid id or no index the graph is never asked for paths.
            if (valid.IsEmpty || graphIndex == null)
            {
                return new ResumableCode<PathLookupData, PathLookup>(new PathLookupResultStep(EmptyLookup<string>()).Invoke);
            }
            // PathsAwaitMachine awaits the contextualized paths and then hands the array to
            // SymbolNameLookupFactory. graphIndex.Value is read only after the null check above.
            return new ResumableCode<PathLookupData, PathLookup>(new PathsAwaitMachine(
                new AsyncPathsAwaiterFunc(contextualizeAsync(graphService, valid, ct)),
                new SymbolNameLookupFactory(symbols, graphIndex.Value)).Invoke);
        }
    }

    /// <summary>
    /// Continuation of NodeLookupClosure: once the paths arrive, it builds the lookup from them
    /// with the captured symbol index and graph index.
    /// </summary>
    internal sealed class SymbolNameLookupFactory : FSharpFunc<ImmutableArray<GraphNodePath>, ResumableCode<PathLookupData, PathLookup>>
    {
        public WorkspaceSymbolIndex symbols;
        public WorkspaceCodeGraphIndex graphIndex;

        internal SymbolNameLookupFactory(WorkspaceSymbolIndex symbols, WorkspaceCodeGraphIndex graphIndex)
        {
            this.symbols = symbols;
            this.graphIndex = graphIndex;
        }

        /// <summary>
        /// The lookup is built before the step is created, so the returned step completes without
        /// awaiting.
        /// </summary>
        public override ResumableCode<PathLookupData, PathLookup> Invoke(ImmutableArray<GraphNodePath> paths) =>
            new ResumableCode<PathLookupData, PathLookup>(new PathLookupResultStep(BuildSymbolNameLookup(symbols, graphIndex, paths)).Invoke);
    }

    /// <summary>
    /// Completes a machine without suspending. It stores the ready lookup as the result and returns
    /// true, so moveNext calls SetResult.
    /// </summary>
    internal sealed class PathLookupResultStep
    {
        public PathLookup value;

        public PathLookupResultStep(PathLookup value)
        {
            this.value = value;
        }

        internal bool Invoke(ref ResumableStateMachine<PathLookupData> sm)
        {
            sm.Data.Result = value;
            return true;
        }
    }

    // ---------- resolveNodeIdentitiesAsync ----------

    internal sealed partial class NodeIdentitiesResumptionInfo
    {
        /// <summary>
        /// Keeps the starting resumption function for the node-identity machine next to the base
        /// info.
        /// </summary>
        internal NodeIdentitiesResumptionInfo(ResumptionFunc<LabelData> initialResumptionFunc) : base(initialResumptionFunc)
        {
            this.initialResumptionFunc = initialResumptionFunc;
        }
    }

    internal sealed partial class NodeIdentitiesBodyFactory
    {
        /// <summary>An empty request completes at once; otherwise the valid nodes are
        /// contextualized and each bottom node gets its label and mapped object id.</summary>
        public override ResumableCode<LabelData, FSharpFunc<int, FSharpOption<Tuple<NodeLabel, FSharpValueOption<int>>>>> Invoke(Unit unitVar)
        {
            // Checked before any graph call, so an empty request never reads GraphIndex or
            // validates ids.
            if (allMcpNodeIds.IsEmpty)
            {
                return new ResumableCode<LabelData, FSharpFunc<int, FSharpOption<Tuple<NodeLabel, FSharpValueOption<int>>>>>(ZeroResultStep.Invoke);
            }
            // The ids pass through IdentityIdFunc.Instance before NodeIdValidator filters them
            // against the graph service.
            FSharpSet<int> valid = SetModule.Filter(new NodeIdValidator(graphService), SetModule.Map(IdentityIdFunc.Instance, allMcpNodeIds));
            FSharpOption<WorkspaceCodeGraphIndex> graphIndex = graphService.GraphIndex;
            if (valid.IsEmpty || graphIndex == null)
            {
                // Separate from the empty-request step above. This branch runs when ids were given
                // but none is valid or there is no graph index.
                return new ResumableCode<LabelData, FSharpFunc<int, FSharpOption<Tuple<NodeLabel, FSharpValueOption<int>>>>>(DefaultResultStep.Invoke);
            }
            // AwaiterStep awaits contextualizeAsync through CancellableAwaiterFunc and gives the
            // paths to NodeLabelLookupFactory, which builds the label and object-id lookup from
            // the graph index.
            return new ResumableCode<LabelData, FSharpFunc<int, FSharpOption<Tuple<NodeLabel, FSharpValueOption<int>>>>>(new AwaiterStep(
                new CancellableAwaiterFunc(contextualizeAsync(graphService, valid, ct)),
                new NodeLabelLookupFactory(graphIndex.Value)).Invoke);
        }
    }

    // ---------- resolveOwningNamespacesAsync ----------

    internal sealed partial class NamespaceNameResumption
    {
        internal NamespaceNameResumption(ResumptionFunc<NamespaceData> initialResumptionFunc) : base(initialResumptionFunc)
        {
            this.initialResumptionFunc = initialResumptionFunc;
        }
    }

    internal sealed partial class NamespaceNameSource
    {
        public override ResumableCode<NamespaceData, FSharpFunc<int, FSharpOption<NamespaceName>>> Invoke(Unit unitVar)
        {
            // Same shape as the node-identity body: an empty request returns
            // DefaultNamespaceResultState before any graph access.
            if (allMcpNodeIds.IsEmpty)
            {
                return new ResumableCode<NamespaceData, FSharpFunc<int, FSharpOption<NamespaceName>>>(DefaultNamespaceResultState.Invoke);
            }
            // Here validation uses ValidNodeIdFunc, after the ids are mapped through
            // IdentityIntFunc.Instance.
            FSharpSet<int> valid = SetModule.Filter(new ValidNodeIdFunc(graphService), SetModule.Map(IdentityIntFunc.Instance, allMcpNodeIds));
            FSharpOption<WorkspaceCodeGraphIndex> graphIndex = graphService.GraphIndex;
            if (valid.IsEmpty || graphIndex == null)
            {
                // Reached when ids are present but none is valid or there is no graph index. It
                // uses DefaultNamespaceResultStep, not the state used for an empty request.
                return new ResumableCode<NamespaceData, FSharpFunc<int, FSharpOption<NamespaceName>>>(DefaultNamespaceResultStep.Invoke);
            }
            // The contextualized paths go to PathsToNamespaceStarter, together with the symbol
            // index and graph index, to build the namespace lookup.
            return new ResumableCode<NamespaceData, FSharpFunc<int, FSharpOption<NamespaceName>>>(new AwaitableContinuationState(
                new AsyncToTaskAwaiter(contextualizeAsync(graphService, valid, ct)),
                new PathsToNamespaceStarter(symbols, graphIndex.Value)).Invoke);
        }
    }

    // ---------- runtimeNamespaceFilter ----------

    internal sealed partial class InitialResumptionInfo
    {
        internal InitialResumptionInfo(ResumptionFunc<InsightListData> initialResumptionFunc) : base(initialResumptionFunc)
        {
            this.initialResumptionFunc = initialResumptionFunc;
        }

        /// <summary>
        /// Shares moveNext, so completion, suspension and faults of the namespace filter behave as
        /// they do for the lookups.
        /// </summary>
        public override void MoveNext(ref ResumableStateMachine<InsightListData> sm) => moveNext(this, ref sm);

        public override void SetStateMachine(ref ResumableStateMachine<InsightListData> sm, IAsyncStateMachine state) =>
            sm.Data.MethodBuilder.SetStateMachine(state);
    }

    /// <summary>
    /// Body of runtimeNamespaceFilter: awaits filterByNamespaceAsync over the rows already resolved
    /// and completes with the rows it returns.
    /// </summary>
    internal sealed class NamespaceFilterBodyFactory : FSharpFunc<Unit, ResumableCode<InsightListData, FSharpList<ResolvedInsight>>>
    {
        public WorkspaceSymbolIndex symbols;
        public NamespaceName namespaceName;
        public ICodeGraphService graphService;
        public FSharpList<ResolvedInsight> resolved;
        public CancellationToken ct;

        internal NamespaceFilterBodyFactory(WorkspaceSymbolIndex symbols, NamespaceName namespaceName, ICodeGraphService graphService, FSharpList<ResolvedInsight> resolved, CancellationToken ct)
        {
            this.symbols = symbols;
            this.namespaceName = namespaceName;
            this.graphService = graphService;
            this.resolved = resolved;
            this.ct = ct;
        }

        /// <summary>
        /// filterByNamespaceAsync is called as soon as this body is built. TaskResultStep then
        /// completes at once if the task is already done, or else suspends until it finishes.
        /// </summary>
        public override ResumableCode<InsightListData, FSharpList<ResolvedInsight>> Invoke(Unit unitVar) =>
            new ResumableCode<InsightListData, FSharpList<ResolvedInsight>>(
                new TaskResultStep<FSharpList<ResolvedInsight>>(filterByNamespaceAsync(symbols, namespaceName, graphService, resolved, ct).GetAwaiter()).Invoke);
    }

    // ---------- executeAsync ----------

    internal sealed class ExecuteAsyncBody<Item>
    {
        /// <summary>
        /// Called with unit by Invoke to produce the executeAsync body.
        /// </summary>
        public FSharpFunc<Unit, ResumableCode<CancellableTaskBaseStateMachineData<McpData.Result<InsightResultSet<Item>>, AsyncTaskMethodBuilder<McpData.Result<InsightResultSet<Item>>>>, McpData.Result<InsightResultSet<Item>>>> generator;

        public ExecuteAsyncBody(FSharpFunc<Unit, ResumableCode<CancellableTaskBaseStateMachineData<McpData.Result<InsightResultSet<Item>>, AsyncTaskMethodBuilder<McpData.Result<InsightResultSet<Item>>>>, McpData.Result<InsightResultSet<Item>>>> generator)
        {
            this.generator = generator;
        }

        /// <summary>
        /// Each call runs the generator again and runs the body it returns on the machine passed
        /// in.
        /// </summary>
        internal bool Invoke(ref ResumableStateMachine<CancellableTaskBaseStateMachineData<McpData.Result<InsightResultSet<Item>>, AsyncTaskMethodBuilder<McpData.Result<InsightResultSet<Item>>>>> sm) =>
            generator.Invoke(null).Invoke(ref sm);
    }

    /// <summary>
    /// Resumption info for executeAsync, whose result is an McpData.Result wrapping an
    /// InsightResultSet of Item.
    /// </summary>
    internal sealed class ExecuteAsyncResumption<Item> : ResumptionDynamicInfo<CancellableTaskBaseStateMachineData<McpData.Result<InsightResultSet<Item>>, AsyncTaskMethodBuilder<McpData.Result<InsightResultSet<Item>>>>>
    {
        public ResumptionFunc<CancellableTaskBaseStateMachineData<McpData.Result<InsightResultSet<Item>>, AsyncTaskMethodBuilder<McpData.Result<InsightResultSet<Item>>>>> initialResumptionFunc;

        internal ExecuteAsyncResumption(ResumptionFunc<CancellableTaskBaseStateMachineData<McpData.Result<InsightResultSet<Item>>, AsyncTaskMethodBuilder<McpData.Result<InsightResultSet<Item>>>>> initialResumptionFunc) : base(initialResumptionFunc)
        {
            this.initialResumptionFunc = initialResumptionFunc;
        }

        public override void MoveNext(ref ResumableStateMachine<CancellableTaskBaseStateMachineData<McpData.Result<InsightResultSet<Item>>, AsyncTaskMethodBuilder<McpData.Result<InsightResultSet<Item>>>>> sm) => moveNext(this, ref sm);

        public override void SetStateMachine(ref ResumableStateMachine<CancellableTaskBaseStateMachineData<McpData.Result<InsightResultSet<Item>>, AsyncTaskMethodBuilder<McpData.Result<InsightResultSet<Item>>>>> sm, IAsyncStateMachine state) =>
            sm.Data.MethodBuilder.SetStateMachine(state);
    }

    internal sealed partial class InitialResumptionInfo2<Item>
    {
        /// <summary>
        /// Resumption info for cancellable tasks that produce an FSharpList of Item, which is the
        /// result type PagePrismResolver's body completes with.
        /// </summary>
        internal InitialResumptionInfo2(ResumptionFunc<CancellableTaskBaseStateMachineData<FSharpList<Item>, AsyncTaskMethodBuilder<FSharpList<Item>>>> initialResumptionFunc) : base(initialResumptionFunc)
        {
            this.initialResumptionFunc = initialResumptionFunc;
        }

        public override void MoveNext(ref ResumableStateMachine<CancellableTaskBaseStateMachineData<FSharpList<Item>, AsyncTaskMethodBuilder<FSharpList<Item>>>> sm) => moveNext(this, ref sm);

        public override void SetStateMachine(ref ResumableStateMachine<CancellableTaskBaseStateMachineData<FSharpList<Item>, AsyncTaskMethodBuilder<FSharpList<Item>>>> sm, IAsyncStateMachine state) =>
            sm.Data.MethodBuilder.SetStateMachine(state);
    }

    /// <summary>Resolves the paths of every node the page's items carry, then applies them to the
    /// items.</summary>
    internal sealed class PagePrismResolver<Item> : FSharpFunc<Unit, ResumableCode<CancellableTaskBaseStateMachineData<FSharpList<Item>, AsyncTaskMethodBuilder<FSharpList<Item>>>, FSharpList<Item>>>
    {
        public WorkspaceSymbolIndex symbols;
        /// <summary>
        /// Supplies Nodes, which gives the node ids an item needs paths for, and Apply, which takes
        /// a lookup and yields the function mapped over every item.
        /// </summary>
        public ItemPaths<Item> itemPaths;
        public CancellationToken ct;
        public ICodeGraphService graphService;
        public FSharpList<Item> items;

        internal PagePrismResolver(WorkspaceSymbolIndex symbols, ItemPaths<Item> itemPaths, CancellationToken ct, ICodeGraphService graphService, FSharpList<Item> items)
        {
            this.symbols = symbols;
            this.itemPaths = itemPaths;
            this.ct = ct;
            this.graphService = graphService;
            this.items = items;
        }

        /// <summary>
        /// applyPathsAsync starts when the body is built. TaskResultStep awaits it and completes
        /// with the updated items.
        /// </summary>
        public override ResumableCode<CancellableTaskBaseStateMachineData<FSharpList<Item>, AsyncTaskMethodBuilder<FSharpList<Item>>>, FSharpList<Item>> Invoke(Unit unitVar) =>
            new ResumableCode<CancellableTaskBaseStateMachineData<FSharpList<Item>, AsyncTaskMethodBuilder<FSharpList<Item>>>, FSharpList<Item>>(
                new TaskResultStep<FSharpList<Item>>(applyPathsAsync().GetAwaiter()).Invoke);

        private async Task<FSharpList<Item>> applyPathsAsync()
        {
            // Gathers the ids of every item into one set, so ids shared between items are looked
            // up once. Items needing [3; 5] and [5; 7] give {3, 5, 7}.
            FSharpSet<int> nodeIds = new FSharpSet<int>(SeqModule.Collect<Item, FSharpList<int>, int>(itemPaths.Nodes, items));
            // One path resolution serves the whole page instead of one per item.
            PathLookup lookup = await resolvePrismPathsAsync(symbols, graphService, nodeIds, ct);
            // Map keeps the list's order, so the result holds the same items in the same
            // positions, each passed through Apply for this lookup.
            return ListModule.Map(itemPaths.Apply.Invoke(lookup), items);
        }
    }

    /// <summary>
    /// Continuation of the string await in executeAsync: it receives the optional hint and
    /// completes the result from the captured page values.
    /// </summary>
    internal sealed class InsightResultBuilder<Item> : FSharpFunc<FSharpOption<string>, ResumableCode<CancellableTaskBaseStateMachineData<McpData.Result<InsightResultSet<Item>>, AsyncTaskMethodBuilder<McpData.Result<InsightResultSet<Item>>>>, McpData.Result<InsightResultSet<Item>>>>
    {
        /// <summary>
        /// wantItems, count, page and items are captured when the continuation is created and
        /// passed unchanged to BuildInsightResult together with the hint.
        /// </summary>
        public bool wantItems;
        public int count;
        public PageRange<int, int> page;
        public FSharpList<Item> items;

        internal InsightResultBuilder(bool wantItems, int count, PageRange<int, int> page, FSharpList<Item> items)
        {
            this.wantItems = wantItems;
            this.count = count;
            this.page = page;
            this.items = items;
        }

        /// <summary>
        /// The result is built as soon as the hint arrives and is handed to ResultAssignStep to
        /// store on the machine.
        /// </summary>
        public override ResumableCode<CancellableTaskBaseStateMachineData<McpData.Result<InsightResultSet<Item>>, AsyncTaskMethodBuilder<McpData.Result<InsightResultSet<Item>>>>, McpData.Result<InsightResultSet<Item>>> Invoke(FSharpOption<string> hint) =>
            new ResumableCode<CancellableTaskBaseStateMachineData<McpData.Result<InsightResultSet<Item>>, AsyncTaskMethodBuilder<McpData.Result<InsightResultSet<Item>>>>, McpData.Result<InsightResultSet<Item>>>(
                new ResultAssignStep<Item>(BuildInsightResult(wantItems, count, page, items, hint)).Invoke);
    }

    internal sealed partial class AwaitStringStateMachine<Item>
    {
        /// <summary>
        /// Given the task's CancellationToken, produces the awaiter for the optional string.
        /// </summary>
        public FSharpFunc<CancellationToken, TaskAwaiter<FSharpOption<string>>> getAwaiter;
        /// <summary>
        /// Receives that string once the awaiter completes and returns the code that finishes the
        /// machine.
        /// </summary>
        public FSharpFunc<FSharpOption<string>, ResumableCode<CancellableTaskBaseStateMachineData<McpData.Result<InsightResultSet<Item>>, AsyncTaskMethodBuilder<McpData.Result<InsightResultSet<Item>>>>, McpData.Result<InsightResultSet<Item>>>> continuation;

        public AwaitStringStateMachine(FSharpFunc<CancellationToken, TaskAwaiter<FSharpOption<string>>> getAwaiter, FSharpFunc<FSharpOption<string>, ResumableCode<CancellableTaskBaseStateMachineData<McpData.Result<InsightResultSet<Item>>, AsyncTaskMethodBuilder<McpData.Result<InsightResultSet<Item>>>>, McpData.Result<InsightResultSet<Item>>>> continuation)
        {
            this.getAwaiter = getAwaiter;
            this.continuation = continuation;
        }
    }

    internal sealed class StringAwaitContinuation<Item>
    {
        public FSharpFunc<FSharpOption<string>, ResumableCode<CancellableTaskBaseStateMachineData<McpData.Result<InsightResultSet<Item>>, AsyncTaskMethodBuilder<McpData.Result<InsightResultSet<Item>>>>, McpData.Result<InsightResultSet<Item>>>> continuation;
        /// <summary>
        /// Read only when Invoke runs, so it sees whatever awaiter was stored in the cell after
        /// construction.
        /// </summary>
        public FSharpRef<TaskAwaiter<FSharpOption<string>>> awaiter;

        public StringAwaitContinuation(FSharpFunc<FSharpOption<string>, ResumableCode<CancellableTaskBaseStateMachineData<McpData.Result<InsightResultSet<Item>>, AsyncTaskMethodBuilder<McpData.Result<InsightResultSet<Item>>>>, McpData.Result<InsightResultSet<Item>>>> continuation, FSharpRef<TaskAwaiter<FSharpOption<string>>> awaiter)
        {
            this.continuation = continuation;
            this.awaiter = awaiter;
        }

        /// <summary>
        /// GetResult rethrows a faulted hint task's exception into moveNext. Otherwise the hint
        /// goes to the continuation, and the code it returns runs on the same machine.
        /// </summary>
        internal bool Invoke(ref ResumableStateMachine<CancellableTaskBaseStateMachineData<McpData.Result<InsightResultSet<Item>>, AsyncTaskMethodBuilder<McpData.Result<InsightResultSet<Item>>>>> sm) =>
            continuation.Invoke(awaiter.contents.GetResult()).Invoke(ref sm);
    }
}
