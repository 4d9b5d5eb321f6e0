/*
 * Builds the resumable, cancellable-task code for the find-flows workflow around two awaited async
 * results: a set of graph node paths, then an optional "no flow" hint string. Each F# async
 * computation is wrapped so that it starts as a task on the state machine's cancellation token and
 * hands back a TaskAwaiter. The await-step classes either continue at once when that awaiter has
 * already completed, or store the awaiter and a resumption function on the state machine and
 * return false to suspend. Continuation closures carry the request, node id, frontier nodes, edges
 * and include-context flag from one await to the next.
 */
using System;
using System.Collections.Immutable;
using System.Runtime.CompilerServices;
using System.Threading;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

using Vallavan.Graph;
using Vallavan.License;
using Vallavan.Services.ModelContextProtocol.Data;
using Vallavan.Services.ModelContextProtocol.Tools;
using FlowResult = Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>;
using FlowStateData = IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>;
using FlowCode = Microsoft.FSharp.Core.CompilerServices.ResumableCode<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>, Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>;
using FlowStateMachine = Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>>;
using FlowResumption = Microsoft.FSharp.Core.CompilerServices.ResumptionFunc<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>>;
namespace Telemetry;

internal static partial class FindFlowsWorkflow
{
    internal sealed partial class NodeIdListMapper : FSharpFunc<Tuple<int, int>, FSharpList<int>>
    {
        /// <summary>
        /// Turns an (a, b) pair into the two-element list [a; b] and keeps the order, so (3, 7)
        /// becomes [3; 7].
        /// </summary>
        public override FSharpList<int> Invoke(Tuple<int, int> tupledArg)
        {
            int first = tupledArg.Item1;
            int second = tupledArg.Item2;
            return FSharpList<int>.Cons(first, FSharpList<int>.Cons(second, FSharpList<int>.Empty));
        }

        /// <summary>
        /// Holds no state, so a single shared instance serves every call.
        /// </summary>
        internal static readonly NodeIdListMapper Instance = new NodeIdListMapper();
    }

    /// <summary>
    /// Holds a node-path async computation that has not started yet. Invoke starts it under
    /// whatever token the caller passes in.
    /// </summary>
    [Serializable]
    internal sealed class PathsTaskAwaiter : FSharpFunc<CancellationToken, TaskAwaiter<ImmutableArray<GraphNodePath>>>
    {
        public FSharpAsync<ImmutableArray<GraphNodePath>> asyncComputation;

        internal PathsTaskAwaiter(FSharpAsync<ImmutableArray<GraphNodePath>> asyncComputation)
        {
            this.asyncComputation = asyncComputation;
        }

        public override TaskAwaiter<ImmutableArray<GraphNodePath>> Invoke(CancellationToken ct)
        {
            // StartImmediateAsTask runs the computation on the calling thread up to its first real
            // asynchronous wait and passes ct on for cancellation. Every Invoke starts a separate
            // run, so calling it twice does the work twice.
            return FSharpAsync.StartImmediateAsTask(asyncComputation, FSharpOption<CancellationToken>.Some(ct)).GetAwaiter();
        }
    }

    /// <summary>
    /// Async body that completes at once with the stored path array and does no further work.
    /// </summary>
    [Serializable]
    internal sealed class PathsAsyncSuccess : FSharpFunc<AsyncActivation<ImmutableArray<GraphNodePath>>, AsyncReturn>
    {
        public ImmutableArray<GraphNodePath> value;

        internal PathsAsyncSuccess(ImmutableArray<GraphNodePath> value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<ImmutableArray<GraphNodePath>> ctxt)
        {
            return AsyncActivation<ImmutableArray<GraphNodePath>>.Success(ctxt, value);
        }
    }

    /// <summary>
    /// When invoked, gives an async that completes right away with an empty path array, with no
    /// graph lookup.
    /// </summary>
    [Serializable]
    internal sealed class EmptyPathsAsync : FSharpFunc<Unit, FSharpAsync<ImmutableArray<GraphNodePath>>>
    {
        internal EmptyPathsAsync()
        {
        }

        public override FSharpAsync<ImmutableArray<GraphNodePath>> Invoke(Unit unitVar)
        {
            ImmutableArray<GraphNodePath> empty = ImmutableArray<GraphNodePath>.Empty;
            return AsyncPrimitives.MakeAsync<ImmutableArray<GraphNodePath>>(new PathsAsyncSuccess(empty));
        }

        /// <summary>
        /// Shared instance, since the function captures nothing.
        /// </summary>
        internal static readonly EmptyPathsAsync Instance = new EmptyPathsAsync();
    }

    /// <summary>
    /// Continuation that receives the context node paths and chains the next await, which fetches
    /// the no-flow hint. The fields are the values captured from the enclosing workflow that later
    /// steps still need.
    /// </summary>
    [Serializable]
    internal sealed class FlowContextResumable : FSharpFunc<ImmutableArray<GraphNodePath>, FlowCode>
    {
        public FlowMcpData.Request request;
        public CancellationToken ct;
        public ICodeGraphService graphService;
        public int nodeId;
        public FlowDirection direction;
        /// <summary>
        /// frontierNodes and edges are int pairs. NodeIdListMapper turns such a pair into a
        /// two-element list.
        /// </summary>
        public ImmutableArray<Tuple<int, int>> frontierNodes;
        public ImmutableArray<Tuple<int, int>> edges;
        public bool includeContext;

        internal FlowContextResumable(FlowMcpData.Request request, CancellationToken ct, ICodeGraphService graphService, int nodeId, FlowDirection direction, ImmutableArray<Tuple<int, int>> frontierNodes, ImmutableArray<Tuple<int, int>> edges, bool includeContext)
        {
            this.request = request;
            this.ct = ct;
            this.graphService = graphService;
            this.nodeId = nodeId;
            this.direction = direction;
            this.frontierNodes = frontierNodes;
            this.edges = edges;
            this.includeContext = includeContext;
        }

        /// <summary>
        /// Builds the code for the next step but does not run it. The hint awaiter starts only when
        /// the returned FlowCode is invoked by the state machine. Its result then goes to a
        /// FlowContextStateData that also holds contextNodePaths.
        /// </summary>
        public override FlowCode Invoke(ImmutableArray<GraphNodePath> contextNodePaths)
        {
            // The hint lookup gets the ct captured in this closure. The awaiter wrapper on the
            // next line is later started with the state machine's own token.
            FSharpAsync<FSharpOption<string>> hintAsync = PrismToolServiceHelper.tryNoFlowHintAsync(nodeId, direction, graphService, ct);
            FSharpFunc<CancellationToken, TaskAwaiter<FSharpOption<string>>> getHintAwaiter = new OptionalStringTaskAwaiter(hintAsync);
            FSharpFunc<FSharpOption<string>, FlowCode> continuation = new FlowContextStateData(request, nodeId, frontierNodes, edges, includeContext, contextNodePaths);
            return new FlowCode(new OptionalStringAwaitStateMachine(getHintAwaiter, continuation).Invoke);
        }
    }

    /// <summary>
    /// Same pattern as PathsTaskAwaiter, but for the optional hint string.
    /// </summary>
    [Serializable]
    internal sealed class OptionalStringTaskAwaiter : FSharpFunc<CancellationToken, TaskAwaiter<FSharpOption<string>>>
    {
        public FSharpAsync<FSharpOption<string>> asyncComputation;

        internal OptionalStringTaskAwaiter(FSharpAsync<FSharpOption<string>> asyncComputation)
        {
            this.asyncComputation = asyncComputation;
        }

        public override TaskAwaiter<FSharpOption<string>> Invoke(CancellationToken ct)
        {
            return FSharpAsync.StartImmediateAsTask(asyncComputation, FSharpOption<CancellationToken>.Some(ct)).GetAwaiter();
        }
    }

    [Serializable]
    internal sealed partial class FlowContextStateData : FSharpFunc<FSharpOption<string>, FlowCode>
    {
        /// <summary>
        /// Holds everything the step after the hint await needs. contextNodePaths comes from the
        /// earlier paths await, and the hint itself arrives as the function argument.
        /// </summary>
        public FlowMcpData.Request request;
        public int nodeId;
        public ImmutableArray<Tuple<int, int>> frontierNodes;
        public ImmutableArray<Tuple<int, int>> edges;
        public bool includeContext;
        public ImmutableArray<GraphNodePath> contextNodePaths;

        internal FlowContextStateData(FlowMcpData.Request request, int nodeId, ImmutableArray<Tuple<int, int>> frontierNodes, ImmutableArray<Tuple<int, int>> edges, bool includeContext, ImmutableArray<GraphNodePath> contextNodePaths)
        {
            this.request = request;
            this.nodeId = nodeId;
            this.frontierNodes = frontierNodes;
            this.edges = edges;
            this.includeContext = includeContext;
            this.contextNodePaths = contextNodePaths;
        }
    }

    /// <summary>
    /// Resumption that runs once the hint awaiter has completed, either inline or after the task
    /// signals completion.
    /// </summary>
    [Serializable]
    internal sealed class OptionalStringAwaitContinuation
    {
        public FSharpFunc<FSharpOption<string>, FlowCode> continuation;
        /// <summary>
        /// The awaiter sits in an FSharpRef so that this resumption and the step that created it
        /// share one awaiter instance.
        /// </summary>
        public FSharpRef<TaskAwaiter<FSharpOption<string>>> awaiter;

        public OptionalStringAwaitContinuation(FSharpFunc<FSharpOption<string>, FlowCode> continuation, FSharpRef<TaskAwaiter<FSharpOption<string>>> awaiter)
        {
            this.continuation = continuation;
            this.awaiter = awaiter;
        }

        internal bool Invoke(ref FlowStateMachine sm)
        {
            // GetResult rethrows any exception or cancellation of the underlying task, so such
            // failures surface here.
            FSharpOption<string> hint = awaiter.Value.GetResult();
            // Passes the hint to the next code and returns its result: true if the code ran to the
            // end, false if it suspended again.
            return continuation.Invoke(hint).Invoke(ref sm);
        }
    }

    [Serializable]
    internal sealed class OptionalStringAwaitStateMachine
    {
        public FSharpFunc<CancellationToken, TaskAwaiter<FSharpOption<string>>> getAwaiter;
        public FSharpFunc<FSharpOption<string>, FlowCode> continuation;

        public OptionalStringAwaitStateMachine(FSharpFunc<CancellationToken, TaskAwaiter<FSharpOption<string>>> getAwaiter, FSharpFunc<FSharpOption<string>, FlowCode> continuation)
        {
            this.getAwaiter = getAwaiter;
            this.continuation = continuation;
        }

        internal bool Invoke(ref FlowStateMachine sm)
        {
            // Taken by ref so the state data is read in place and not copied.
            ref FlowStateData data = ref sm.Data;
            // Stops before starting the hint lookup if the token has already been cancelled.
            data.CancellationToken.ThrowIfCancellationRequested();
            // The awaiter is created here with the state machine's token, which starts the wrapped
            // async.
            FSharpRef<TaskAwaiter<FSharpOption<string>>> awaiter = new FSharpRef<TaskAwaiter<FSharpOption<string>>>(getAwaiter.Invoke(sm.Data.CancellationToken));
            FlowResumption resumption = new FlowResumption(new OptionalStringAwaitContinuation(continuation, awaiter).Invoke);
            // Fast path: when the task has already finished, continue synchronously with no
            // suspension.
            if (awaiter.Value.IsCompleted)
            {
                return resumption.Invoke(ref sm);
            }
            // Saving the awaiter as ICriticalNotifyCompletion, together with the resumption, lets
            // the driving builder register a completion callback. Returning false reports that the
            // code has not finished yet.
            sm.ResumptionDynamicInfo.ResumptionData = (ICriticalNotifyCompletion)awaiter.Value;
            sm.ResumptionDynamicInfo.ResumptionFunc = resumption;
            return false;
        }
    }

    /// <summary>
    /// Paths counterpart of OptionalStringAwaitContinuation. It reads the finished paths result and
    /// runs the continuation on the same state machine.
    /// </summary>
    [Serializable]
    internal sealed class PathsAwaitContinuation
    {
        public FSharpFunc<ImmutableArray<GraphNodePath>, FlowCode> continuation;
        public FSharpRef<TaskAwaiter<ImmutableArray<GraphNodePath>>> awaiter;

        public PathsAwaitContinuation(FSharpFunc<ImmutableArray<GraphNodePath>, FlowCode> continuation, FSharpRef<TaskAwaiter<ImmutableArray<GraphNodePath>>> awaiter)
        {
            this.continuation = continuation;
            this.awaiter = awaiter;
        }

        internal bool Invoke(ref FlowStateMachine sm)
        {
            // Throws here if the paths task faulted or was cancelled.
            ImmutableArray<GraphNodePath> paths = awaiter.Value.GetResult();
            return continuation.Invoke(paths).Invoke(ref sm);
        }
    }

    [Serializable]
    internal sealed partial class GraphPathAwaiterStep
    {
        /// <summary>
        /// Holds the two pieces needed to await node paths: a function that starts the work and
        /// returns its awaiter, and the continuation that consumes the resulting paths, such as
        /// FlowContextResumable.
        /// </summary>
        public FSharpFunc<CancellationToken, TaskAwaiter<ImmutableArray<GraphNodePath>>> getAwaiter;
        public FSharpFunc<ImmutableArray<GraphNodePath>, FlowCode> continuation;

        public GraphPathAwaiterStep(FSharpFunc<CancellationToken, TaskAwaiter<ImmutableArray<GraphNodePath>>> getAwaiter, FSharpFunc<ImmutableArray<GraphNodePath>, FlowCode> continuation)
        {
            this.getAwaiter = getAwaiter;
            this.continuation = continuation;
        }
    }
}
