/*
 * Runs one cancellable request through resumable steps: resolve a graph node id, fetch that node's
 * immediate insights, filter them, then pass the filtered list on with the request settings. Each
 * step takes the state machine by reference and returns true when it has finished, or false when
 * it has parked an awaiter and a resumption function on the machine to run later. Control flows
 * CancellableAwaitStep, then AwaitedResultContinuation, then GraphNodeIdContinuation. That step
 * either stores a failure through ResultAssignStep or binds the insight fetch to
 * ResolveInsightsStep, which hands the filter's output to InsightResultContinuation. Request
 * settings travel by being passed into each next step's constructor.
 */
using Vallavan.Graph;
using Vallavan.Index.Symbol;
using Vallavan.Services.ModelContextProtocol.Data;
using System;
using System.Collections.Immutable;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using static IcedTasks.CancellableTaskBase;
using static Vallavan.Services.ModelContextProtocol.Data.McpData;
using static Vallavan.Services.ModelContextProtocol.Data.McpPagination;
using NodeIdResult = Microsoft.FSharp.Core.FSharpResult<int, System.Tuple<Vallavan.Services.ModelContextProtocol.Data.McpError, Microsoft.FSharp.Core.FSharpOption<string>>>;
namespace Vallavan.Services.ModelContextProtocol.Tools
{
    public static partial class InsightMcpData
    {
        internal sealed partial class GraphNodeIdContinuation<Item> : FSharpFunc<NodeIdResult, ResumableCode<CancellableTaskBaseStateMachineData<Result<InsightResultSet<Item>>, AsyncTaskMethodBuilder<Result<InsightResultSet<Item>>>>, Result<InsightResultSet<Item>>>>
        {
            /// <summary>
            /// Receives the awaited node id lookup and picks the next step: a failure result when
            /// the lookup failed, otherwise the insight fetch bound to the resolving step.
            /// </summary>
            public override ResumableCode<CancellableTaskBaseStateMachineData<Result<InsightResultSet<Item>>, AsyncTaskMethodBuilder<Result<InsightResultSet<Item>>>>, Result<InsightResultSet<Item>>> Invoke(NodeIdResult nodeIdResult)
            {
                if (nodeIdResult.IsError)
                {
                    // The error tuple holds the McpError first and the optional message second,
                    // while failureWithOpt takes them in the opposite order, message option then
                    // error.
                    var failure = McpErrorModule.failureWithOpt<InsightResultSet<Item>>(nodeIdResult.ErrorValue.Item2, nodeIdResult.ErrorValue.Item1);
                    // Nothing is awaited on failure, so the step only writes the result and
                    // finishes without touching the graph.
                    return new ResumableCode<CancellableTaskBaseStateMachineData<Result<InsightResultSet<Item>>, AsyncTaskMethodBuilder<Result<InsightResultSet<Item>>>>, Result<InsightResultSet<Item>>>(new ResultAssignStep<Item>(failure).Invoke);
                }
                int nodeId = nodeIdResult.ResultValue;
                // The same id and query are carried into the later steps along with the other
                // settings.
                InsightQuery query = buildQuery.Invoke(nodeId);
                // FindImmediateInsightsAsync yields a cold F# async here, so the graph is not
                // queried until the wrapper is invoked with a cancellation token.
                FSharpFunc<CancellationToken, TaskAwaiter<ImmutableArray<Insight>>> getInsights = new InsightsAsyncTaskFunc(graphService.FindImmediateInsightsAsync(query));
                // This continuation receives the fetched insight array once the fetch completes.
                FSharpFunc<ImmutableArray<Insight>, ResumableCode<CancellableTaskBaseStateMachineData<Result<InsightResultSet<Item>>, AsyncTaskMethodBuilder<Result<InsightResultSet<Item>>>>, Result<InsightResultSet<Item>>>> continuation =
                    new ResolveInsightsStep<Item>(symbols, level, includePrismPaths, paging, filter, toItems, itemPaths, ct, graphService, nodeId, query);
                return new ResumableCode<CancellableTaskBaseStateMachineData<Result<InsightResultSet<Item>>, AsyncTaskMethodBuilder<Result<InsightResultSet<Item>>>>, Result<InsightResultSet<Item>>>(new InsightSequenceBinder<Item>(getInsights, continuation).Invoke);
            }
        }

        /// <summary>
        /// Resumption body for a node id await: it reads the finished awaiter and runs the
        /// continuation in place.
        /// </summary>
        [Serializable]
        internal sealed class AwaitedResultContinuation<Item>
        {
            /// <summary>
            /// Builds the next resumable code from the awaited result, for example a
            /// GraphNodeIdContinuation.
            /// </summary>
            public FSharpFunc<NodeIdResult, ResumableCode<CancellableTaskBaseStateMachineData<Result<InsightResultSet<Item>>, AsyncTaskMethodBuilder<Result<InsightResultSet<Item>>>>, Result<InsightResultSet<Item>>>> continuation;
            /// <summary>
            /// A shared reference cell, so the awaiter stored by CancellableAwaitStep is the same
            /// one read on resumption.
            /// </summary>
            public FSharpRef<TaskAwaiter<NodeIdResult>> awaiter;

            public AwaitedResultContinuation(FSharpFunc<NodeIdResult, ResumableCode<CancellableTaskBaseStateMachineData<Result<InsightResultSet<Item>>, AsyncTaskMethodBuilder<Result<InsightResultSet<Item>>>>, Result<InsightResultSet<Item>>>> continuation,
                FSharpRef<TaskAwaiter<NodeIdResult>> awaiter)
            {
                this.continuation = continuation;
                this.awaiter = awaiter;
            }

            internal bool Invoke(ref ResumableStateMachine<CancellableTaskBaseStateMachineData<Result<InsightResultSet<Item>>, AsyncTaskMethodBuilder<Result<InsightResultSet<Item>>>>> sm)
            {
                // TaskAwaiter.GetResult rethrows if the underlying task faulted or was canceled,
                // so those outcomes surface here rather than as an error result.
                NodeIdResult result = awaiter.Value.GetResult();
                // The continuation's code runs at once against the same machine, so its true or
                // false becomes this step's outcome.
                return continuation.Invoke(result).Invoke(ref sm);
            }
        }

        /// <summary>
        /// Starts a node id lookup with the machine's token and either continues inline or suspends
        /// until the lookup completes.
        /// </summary>
        [Serializable]
        internal sealed class CancellableAwaitStep<Item>
        {
            /// <summary>
            /// Turns a token into a started awaiter, for example GraphNodeIdAwaitable.
            /// </summary>
            public FSharpFunc<CancellationToken, TaskAwaiter<NodeIdResult>> getAwaiter;
            public FSharpFunc<NodeIdResult, ResumableCode<CancellableTaskBaseStateMachineData<Result<InsightResultSet<Item>>, AsyncTaskMethodBuilder<Result<InsightResultSet<Item>>>>, Result<InsightResultSet<Item>>>> continuation;

            public CancellableAwaitStep(FSharpFunc<CancellationToken, TaskAwaiter<NodeIdResult>> getAwaiter,
                FSharpFunc<NodeIdResult, ResumableCode<CancellableTaskBaseStateMachineData<Result<InsightResultSet<Item>>, AsyncTaskMethodBuilder<Result<InsightResultSet<Item>>>>, Result<InsightResultSet<Item>>>> continuation)
            {
                this.getAwaiter = getAwaiter;
                this.continuation = continuation;
            }

            internal bool Invoke(ref ResumableStateMachine<CancellableTaskBaseStateMachineData<Result<InsightResultSet<Item>>, AsyncTaskMethodBuilder<Result<InsightResultSet<Item>>>>> sm)
            {
                // Checking first means a request already canceled never starts the lookup.
                sm.Data.CancellationToken.ThrowIfCancellationRequested();
                // The token comes from the state machine's data, so the lookup is canceled
                // together with the whole task.
                var awaiter = new FSharpRef<TaskAwaiter<NodeIdResult>>(getAwaiter.Invoke(sm.Data.CancellationToken));
                var resumption = new ResumptionFunc<CancellableTaskBaseStateMachineData<Result<InsightResultSet<Item>>, AsyncTaskMethodBuilder<Result<InsightResultSet<Item>>>>>(new AwaitedResultContinuation<Item>(continuation, awaiter).Invoke);
                // Fast path: when the lookup already finished synchronously, resuming inline
                // avoids a suspension and a later callback.
                if (awaiter.Value.IsCompleted)
                {
                    return resumption.Invoke(ref sm);
                }
                // Storing the awaiter as ICriticalNotifyCompletion lets the builder register for
                // completion and call the stored resumption then.
                ICriticalNotifyCompletion notify = awaiter.Value;
                sm.ResumptionDynamicInfo.ResumptionData = notify;
                sm.ResumptionDynamicInfo.ResumptionFunc = resumption;
                // False tells the machine this step is suspended, not finished.
                return false;
            }
        }

        /// <summary>
        /// Adapts an F# async that yields a node id result into a function from token to started
        /// TaskAwaiter.
        /// </summary>
        [Serializable]
        internal sealed class GraphNodeIdAwaitable : FSharpFunc<CancellationToken, TaskAwaiter<NodeIdResult>>
        {
            /// <summary>
            /// Cold computation; each Invoke starts it again.
            /// </summary>
            public FSharpAsync<NodeIdResult> asyncComputation;

            internal GraphNodeIdAwaitable(FSharpAsync<NodeIdResult> asyncComputation)
            {
                this.asyncComputation = asyncComputation;
            }

            public override TaskAwaiter<NodeIdResult> Invoke(CancellationToken ct)
            {
                // StartImmediateAsTask runs the computation on the calling thread up to its first
                // asynchronous point, and the token is passed so cancellation reaches the async.
                return FSharpAsync.StartImmediateAsTask(asyncComputation, FSharpOption<CancellationToken>.Some(ct)).GetAwaiter();
            }
        }

        /// <summary>
        /// Terminal step that writes a ready result without awaiting anything.
        /// </summary>
        [Serializable]
        internal sealed class ResultAssignStep<Item>
        {
            public Result<InsightResultSet<Item>> value;

            public ResultAssignStep(Result<InsightResultSet<Item>> value)
            {
                this.value = value;
            }

            internal bool Invoke(ref ResumableStateMachine<CancellableTaskBaseStateMachineData<Result<InsightResultSet<Item>>, AsyncTaskMethodBuilder<Result<InsightResultSet<Item>>>>> sm)
            {
                // The machine's builder reports this stored value as the task's outcome.
                sm.Data.Result = value;
                // True marks the step, and so the task, as complete.
                return true;
            }
        }

        /// <summary>
        /// Same adapter as GraphNodeIdAwaitable, but for the immutable array of insights returned
        /// by the graph fetch.
        /// </summary>
        [Serializable]
        internal sealed class InsightsAsyncTaskFunc : FSharpFunc<CancellationToken, TaskAwaiter<ImmutableArray<Insight>>>
        {
            public FSharpAsync<ImmutableArray<Insight>> asyncComputation;

            internal InsightsAsyncTaskFunc(FSharpAsync<ImmutableArray<Insight>> asyncComputation)
            {
                this.asyncComputation = asyncComputation;
            }

            public override TaskAwaiter<ImmutableArray<Insight>> Invoke(CancellationToken ct)
            {
                // Each call starts the computation afresh with the given token.
                return FSharpAsync.StartImmediateAsTask(asyncComputation, FSharpOption<CancellationToken>.Some(ct)).GetAwaiter();
            }
        }

        /// <summary>
        /// Runs after the insight fetch: it converts and filters the insights, then awaits the
        /// filter task before the final continuation.
        /// </summary>
        [Serializable]
        internal sealed class ResolveInsightsStep<Item> : FSharpFunc<ImmutableArray<Insight>, ResumableCode<CancellableTaskBaseStateMachineData<Result<InsightResultSet<Item>>, AsyncTaskMethodBuilder<Result<InsightResultSet<Item>>>>, Result<InsightResultSet<Item>>>>
        {
            public WorkspaceSymbolIndex symbols;
            public FSharpOption<InsightLevel> level;
            public FSharpOption<bool> includePrismPaths;
            public FSharpOption<PageOptions> paging;
            /// <summary>
            /// Curried filter taking the graph service, the resolved insights and a token, and
            /// returning a task of the kept insights.
            /// </summary>
            public FSharpFunc<ICodeGraphService, FSharpFunc<FSharpList<ResolvedInsight>, FSharpFunc<CancellationToken, Task<FSharpList<ResolvedInsight>>>>> filter;
            public FSharpFunc<FSharpList<ResolvedInsight>, FSharpList<Item>> toItems;
            public ItemPaths<Item> itemPaths;
            /// <summary>
            /// Token captured at construction; it is the one handed to the filter below.
            /// </summary>
            public CancellationToken ct;
            public ICodeGraphService graphService;
            /// <summary>
            /// Resolved graph node id, passed through unchanged to the next step.
            /// </summary>
            public int nodeId;
            public InsightQuery query;

            internal ResolveInsightsStep(WorkspaceSymbolIndex symbols, FSharpOption<InsightLevel> level, FSharpOption<bool> includePrismPaths,
                FSharpOption<PageOptions> paging,
                FSharpFunc<ICodeGraphService, FSharpFunc<FSharpList<ResolvedInsight>, FSharpFunc<CancellationToken, Task<FSharpList<ResolvedInsight>>>>> filter,
                FSharpFunc<FSharpList<ResolvedInsight>, FSharpList<Item>> toItems, ItemPaths<Item> itemPaths,
                CancellationToken ct, ICodeGraphService graphService, int nodeId, InsightQuery query)
            { this.symbols = symbols; this.level = level; this.includePrismPaths = includePrismPaths; this.paging = paging; this.filter = filter; this.toItems = toItems; this.itemPaths = itemPaths; this.ct = ct; this.graphService = graphService; this.nodeId = nodeId; this.query = query; }

            /// <summary>
            /// Receives the fetched insights and returns code that waits on the filter and then
            /// resumes in InsightResultContinuation.
            /// </summary>
            public override ResumableCode<CancellableTaskBaseStateMachineData<Result<InsightResultSet<Item>>, AsyncTaskMethodBuilder<Result<InsightResultSet<Item>>>>, Result<InsightResultSet<Item>>> Invoke(ImmutableArray<Insight> insights)
            {
                // toResolvedInsights turns the array into a list of resolved insights; unlike the
                // fetch, the filter task starts right here, and the binder only awaits its
                // awaiter.
                TaskAwaiter<FSharpList<ResolvedInsight>> awaiter = filter.Invoke(graphService).Invoke(toResolvedInsights(insights)).Invoke(ct).GetAwaiter();
                // The next step takes every field except the filter, which has already been
                // applied.
                FSharpFunc<FSharpList<ResolvedInsight>, ResumableCode<CancellableTaskBaseStateMachineData<Result<InsightResultSet<Item>>, AsyncTaskMethodBuilder<Result<InsightResultSet<Item>>>>, Result<InsightResultSet<Item>>>> continuation =
                    new InsightResultContinuation<Item>(symbols, level, includePrismPaths, paging, toItems, itemPaths, ct, graphService, nodeId, query);
                // InsightAwaitBinder receives the started awaiter and continues with the filtered
                // list once it completes.
                return new ResumableCode<CancellableTaskBaseStateMachineData<Result<InsightResultSet<Item>>, AsyncTaskMethodBuilder<Result<InsightResultSet<Item>>>>, Result<InsightResultSet<Item>>>(new InsightAwaitBinder<Item>(awaiter, continuation).Invoke);
            }
        }

        [Serializable]
        internal sealed partial class InsightResultContinuation<Item> : FSharpFunc<FSharpList<ResolvedInsight>, ResumableCode<CancellableTaskBaseStateMachineData<Result<InsightResultSet<Item>>, AsyncTaskMethodBuilder<Result<InsightResultSet<Item>>>>, Result<InsightResultSet<Item>>>>
        {
            /// <summary>
            /// Holds the request settings for the step that gets the filtered insight list; paging,
            /// level and path settings arrive here unchanged from the first step.
            /// </summary>
            public WorkspaceSymbolIndex symbols;
            public FSharpOption<InsightLevel> level;
            public FSharpOption<bool> includePrismPaths;
            public FSharpOption<PageOptions> paging;
            /// <summary>
            /// Maps the filtered list into the caller's item type.
            /// </summary>
            public FSharpFunc<FSharpList<ResolvedInsight>, FSharpList<Item>> toItems;
            public ItemPaths<Item> itemPaths;
            public CancellationToken ct;
            public ICodeGraphService graphService;
            public int nodeId;
            /// <summary>
            /// Query built from nodeId, kept alongside the id for the result.
            /// </summary>
            public InsightQuery query;

            /// <summary>
            /// Copies each setting as passed by ResolveInsightsStep.
            /// </summary>
            internal InsightResultContinuation(WorkspaceSymbolIndex symbols, FSharpOption<InsightLevel> level, FSharpOption<bool> includePrismPaths,
                FSharpOption<PageOptions> paging,
                FSharpFunc<FSharpList<ResolvedInsight>, FSharpList<Item>> toItems, ItemPaths<Item> itemPaths,
                CancellationToken ct, ICodeGraphService graphService, int nodeId, InsightQuery query)
            { this.symbols = symbols; this.level = level; this.includePrismPaths = includePrismPaths; this.paging = paging; this.toItems = toItems; this.itemPaths = itemPaths; this.ct = ct; this.graphService = graphService; this.nodeId = nodeId; this.query = query; }
        }
    }
}
