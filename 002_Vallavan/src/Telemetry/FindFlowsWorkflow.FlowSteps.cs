/*
 * Takes the graph search steps produced for a flow query and prepares the next stage of the
 * workflow. The steps are split into frontier nodes and traversal edges, node ids are collected
 * from the edges, and context paths for those nodes are fetched if the request asks for them.
 * AwaitStepsBinder starts an awaiter function, such as StepsAwaiterFunc, with the state machine's
 * token. It then runs AwaitStepsContinuation either at once or after a suspension. That
 * continuation calls FlowStepsContinuation, which enumerates the steps through
 * FrontierNodeSequence and TraversalEdgeSequence before chaining into the paths await.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Runtime.CompilerServices;
using System.Threading;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using Vallavan.Graph;
using Vallavan.License;
using Vallavan.Services.ModelContextProtocol.Data;
using Vallavan.Services.ModelContextProtocol.Tools;
using FlowResult = Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>;
using NodeIdResult = Microsoft.FSharp.Core.FSharpResult<int, System.Tuple<Vallavan.Services.ModelContextProtocol.Data.McpError, Microsoft.FSharp.Core.FSharpOption<string>>>;
namespace Telemetry;
using StateData = IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<FlowResult, AsyncTaskMethodBuilder<FlowResult>>;

internal static partial class FindFlowsWorkflow
{
    /// <summary>
    /// Wraps an F# async computation that yields a node id or an error pair in the token-to-awaiter
    /// function shape that binder steps take; each Invoke starts a new run of the stored
    /// computation.
    /// </summary>
    internal sealed class CancellableAsyncAwaiter : FSharpFunc<CancellationToken, TaskAwaiter<NodeIdResult>>
    {
        public FSharpAsync<NodeIdResult> asyncComputation;

        internal CancellableAsyncAwaiter(FSharpAsync<NodeIdResult> asyncComputation)
        {
            this.asyncComputation = asyncComputation;
        }

        public override TaskAwaiter<NodeIdResult> Invoke(CancellationToken ct)
        {
            // StartImmediateAsTask runs on the calling thread until the first real asynchronous
            // wait, so a computation that finishes synchronously returns an already completed
            // awaiter and the binder can skip suspending.
            return FSharpAsync.StartImmediateAsTask(asyncComputation, FSharpOption<CancellationToken>.Some(ct)).GetAwaiter();
        }
    }

    internal sealed class ResultSetter
    {
        public FlowResult value;

        public ResultSetter(FlowResult value)
        {
            this.value = value;
        }

        /// <summary>
        /// Stores the final result in the state machine data and returns true, which tells the
        /// driver that this code finished without suspending.
        /// </summary>
        internal bool Invoke(ref ResumableStateMachine<StateData> sm)
        {
            sm.Data.Result = value;
            return true;
        }
    }

    /// <summary>
    /// Same adaptation as CancellableAsyncAwaiter, but for the computation that produces the search
    /// steps.
    /// </summary>
    internal sealed class StepsAwaiterFunc : FSharpFunc<CancellationToken, TaskAwaiter<ImmutableArray<GraphSearchStep>>>
    {
        public FSharpAsync<ImmutableArray<GraphSearchStep>> asyncComputation;

        internal StepsAwaiterFunc(FSharpAsync<ImmutableArray<GraphSearchStep>> asyncComputation)
        {
            this.asyncComputation = asyncComputation;
        }

        public override TaskAwaiter<ImmutableArray<GraphSearchStep>> Invoke(CancellationToken ct)
        {
            return FSharpAsync.StartImmediateAsTask(asyncComputation, FSharpOption<CancellationToken>.Some(ct)).GetAwaiter();
        }
    }

    internal sealed class FlowStepsContinuation : FSharpFunc<ImmutableArray<GraphSearchStep>, ResumableCode<StateData, FlowResult>>
    {
        public FlowMcpData.Request request;
        public CancellationToken ct;
        public ICodeGraphService graphService;
        public int nodeId;
        public FlowDirection direction;

        internal FlowStepsContinuation(FlowMcpData.Request request, CancellationToken ct, ICodeGraphService graphService, int nodeId, FlowDirection direction)
        {
            this.request = request;
            this.ct = ct;
            this.graphService = graphService;
            this.nodeId = nodeId;
            this.direction = direction;
        }

        /// <summary>
        /// Runs once the steps are available and builds the resumable code for the next await,
        /// carrying the request, token, service, node id and direction forward unchanged.
        /// </summary>
        public override ResumableCode<StateData, FlowResult> Invoke(ImmutableArray<GraphSearchStep> steps)
        {
            var frontierNodes = ImmutableArray.CreateRange<Tuple<int, int>>(new FrontierNodeSequence(steps, null, 0, null));
            var traversalEdges = ImmutableArray.CreateRange<Tuple<int, int>>(new TraversalEdgeSequence(steps, null, 0, null));
            // Each edge is expanded to a list by NodeIdListMapper, the lists are concatenated and
            // the result is put into an F# set, so a node shared by several edges appears once; if
            // the mapper returns both endpoints, edges (1,2) and (2,3) give {1,2,3}.
            var edgeNodes = new FSharpSet<int>(SeqModule.Collect<Tuple<int, int>, FSharpList<int>, int>(NodeIdListMapper.Instance, traversalEdges));

            FSharpOption<bool> includeContextValue = request.IncludeContext;
            // A null option is F#'s None, so an unset IncludeContext counts as true; only an
            // explicit false skips the context lookup.
            bool includeContext = includeContextValue != null ? includeContextValue.Value : true;

            // EmptyPathsAsync is wrapped in Delay, so both branches are unstarted FSharpAsync
            // values of the same type and the await step below treats them alike.
            FSharpAsync<ImmutableArray<GraphNodePath>> paths = includeContext
                ? Vallavan.Basis.ChannelReader.toBlockAsync<GraphNodePath>(graphService.ContextualizeNodesAsync(
                    DataStream<int>.Of(edgeNodes),
                    FSharpOption<CancellationToken>.Some(ct)))
                : ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<ImmutableArray<GraphNodePath>>(EmptyPathsAsync.Instance);

            FSharpFunc<CancellationToken, TaskAwaiter<ImmutableArray<GraphNodePath>>> getAwaiter = new PathsTaskAwaiter(paths);
            FSharpFunc<ImmutableArray<GraphNodePath>, ResumableCode<StateData, FlowResult>> continuation =
                new FlowContextResumable(request, ct, graphService, nodeId, direction, frontierNodes, traversalEdges, includeContext);
            // GraphPathAwaiterStep awaits the paths and then hands them to FlowContextResumable,
            // along with the frontier nodes, edges and flag computed here.
            return new ResumableCode<StateData, FlowResult>(new GraphPathAwaiterStep(getAwaiter, continuation).Invoke);
        }
    }

    /// <summary>
    /// Resumption half of the steps await: it runs right after the binder finds a completed
    /// awaiter, or later when the driver resumes the suspended machine.
    /// </summary>
    internal sealed class AwaitStepsContinuation
    {
        public FSharpFunc<ImmutableArray<GraphSearchStep>, ResumableCode<StateData, FlowResult>> continuation;
        public FSharpRef<TaskAwaiter<ImmutableArray<GraphSearchStep>>> awaiter;

        public AwaitStepsContinuation(
            FSharpFunc<ImmutableArray<GraphSearchStep>, ResumableCode<StateData, FlowResult>> continuation,
            FSharpRef<TaskAwaiter<ImmutableArray<GraphSearchStep>>> awaiter)
        {
            this.continuation = continuation;
            this.awaiter = awaiter;
        }

        internal bool Invoke(ref ResumableStateMachine<StateData> sm)
        {
            // GetResult rethrows a fault or cancellation of the underlying task, so such failures
            // surface here and not in the binder.
            var steps = awaiter.contents.GetResult();
            // The next resumable code is run at once against the same state machine, so its true
            // or false becomes this step's completion signal.
            return continuation.Invoke(steps).Invoke(ref sm);
        }
    }

    internal sealed class AwaitStepsBinder
    {
        public FSharpFunc<CancellationToken, TaskAwaiter<ImmutableArray<GraphSearchStep>>> getAwaiter;
        public FSharpFunc<ImmutableArray<GraphSearchStep>, ResumableCode<StateData, FlowResult>> continuation;

        public AwaitStepsBinder(
            FSharpFunc<CancellationToken, TaskAwaiter<ImmutableArray<GraphSearchStep>>> getAwaiter,
            FSharpFunc<ImmutableArray<GraphSearchStep>, ResumableCode<StateData, FlowResult>> continuation)
        {
            this.getAwaiter = getAwaiter;
            this.continuation = continuation;
        }

        internal bool Invoke(ref ResumableStateMachine<StateData> sm)
        {
            // Checking the token first means a workflow that is already cancelled never starts the
            // steps computation.
            sm.Data.CancellationToken.ThrowIfCancellationRequested();
            // The awaiter sits in a ref cell, so the resumption object and the suspended machine
            // share the same awaiter value.
            var awaiter = new FSharpRef<TaskAwaiter<ImmutableArray<GraphSearchStep>>>(getAwaiter.Invoke(sm.Data.CancellationToken));
            var resume = new ResumptionFunc<StateData>(new AwaitStepsContinuation(continuation, awaiter).Invoke);
            // Fast path: an already finished task continues synchronously, with no suspension and
            // no stored resumption data.
            if (awaiter.contents.IsCompleted)
            {
                return resume.Invoke(ref sm);
            }

            // Recording the awaiter and resumption function and then returning false tells the
            // driver to wait on ResumptionData and call ResumptionFunc when it completes.
            sm.ResumptionDynamicInfo.ResumptionData = awaiter.contents;
            sm.ResumptionDynamicInfo.ResumptionFunc = resume;
            return false;
        }
    }

    /// <summary>
    /// Lazily yields a (node, count) pair for each FrontierNode step, in order, and skips all other
    /// steps. Position holds the state: 0 not started, 1 enumerator just created, 2 item yielded, 3
    /// finished.
    /// </summary>
    internal sealed class FrontierNodeSequence : GeneratedSequenceBase<Tuple<int, int>>
    {
        public ImmutableArray<GraphSearchStep> steps;
        public IEnumerator<GraphSearchStep> @enum;
        public int Position;
        public Tuple<int, int> current;

        public FrontierNodeSequence(ImmutableArray<GraphSearchStep> steps, IEnumerator<GraphSearchStep> @enum, int position, Tuple<int, int> current)
        {
            this.steps = steps;
            this.@enum = @enum;
            this.Position = position;
            this.current = current;
        }

        public override int GenerateNext(ref IEnumerable<Tuple<int, int>> next)
        {
            // A call starts with Position 1 only if MoveNext threw during an earlier call; iterate
            // is then false, and this call ends the sequence instead of moving the enumerator on.
            bool iterate = Position != 1;
            if (Position == 0)
            {
                @enum = ((IEnumerable<GraphSearchStep>)steps).GetEnumerator();
                Position = 1;
            }

            if (Position != 3)
            {
                while (iterate && @enum.MoveNext())
                {
                    if (@enum.Current is GraphSearchStep.FrontierNode frontier)
                    {
                        Position = 2;
                        current = new Tuple<int, int>(frontier.node, frontier.count);
                        // Returning 1 means current now holds the next item, while the 0 below
                        // means the sequence has ended and LastGenerated is null.
                        return 1;
                    }
                }

                // The step enumerator is disposed as soon as the steps run out, so a fully
                // consumed sequence leaves nothing open.
                Position = 3;
                @enum?.Dispose();
                @enum = null;
            }

            current = null;
            return 0;
        }

        /// <summary>
        /// Position is set to 3 before Dispose, so the loop body runs once even if Dispose throws;
        /// the exception is held and rethrown only after the state has been reset.
        /// </summary>
        public override void Close()
        {
            Exception error = null;
            while (Position != 3)
            {
                try
                {
                    if (Position != 0)
                    {
                        Position = 3;
                        @enum?.Dispose();
                    }

                    Position = 3;
                    current = null;
                }
                catch (Exception ex)
                {
                    error = ex;
                }
            }

            if (error != null)
            {
                throw error;
            }
        }

        /// <summary>
        /// True only while an enumerator is open (state 1 or 2), the only time Close has something
        /// to release.
        /// </summary>
        public override bool CheckClose => Position != 0 && Position != 3;

        public override Tuple<int, int> LastGenerated => current;

        /// <summary>
        /// Every enumeration gets a new instance at state 0 over the same steps array, so repeated
        /// enumerations restart from the first step and share no position.
        /// </summary>
        public override IEnumerator<Tuple<int, int>> GetFreshEnumerator()
        {
            return new FrontierNodeSequence(steps, null, 0, null);
        }
    }

    /// <summary>
    /// Uses the same state layout as FrontierNodeSequence but yields a (sourceNode, targetNode)
    /// pair for each step that is not a frontier node.
    /// </summary>
    internal sealed class TraversalEdgeSequence : GeneratedSequenceBase<Tuple<int, int>>
    {
        public ImmutableArray<GraphSearchStep> steps;
        public IEnumerator<GraphSearchStep> @enum;
        public int Position;
        public Tuple<int, int> current;

        public TraversalEdgeSequence(ImmutableArray<GraphSearchStep> steps, IEnumerator<GraphSearchStep> @enum, int position, Tuple<int, int> current)
        {
            this.steps = steps;
            this.@enum = @enum;
            this.Position = position;
            this.current = current;
        }

        public override int GenerateNext(ref IEnumerable<Tuple<int, int>> next)
        {
            bool iterate = Position != 1;
            if (Position == 0)
            {
                @enum = ((IEnumerable<GraphSearchStep>)steps).GetEnumerator();
                Position = 1;
            }

            if (Position != 3)
            {
                while (iterate && @enum.MoveNext())
                {
                    var step = @enum.Current;
                    if (!(step is GraphSearchStep.FrontierNode))
                    {
                        // Every step that is not a FrontierNode is expected to be a Traversal; any
                        // other step kind would make this cast throw InvalidCastException.
                        var traversal = (GraphSearchStep.Traversal)step;
                        Position = 2;
                        current = new Tuple<int, int>(traversal.sourceNode, traversal.targetNode);
                        return 1;
                    }
                }

                Position = 3;
                @enum?.Dispose();
                @enum = null;
            }

            current = null;
            return 0;
        }

        /// <summary>
        /// Same single-pass cleanup as FrontierNodeSequence: dispose the open enumerator once, then
        /// rethrow any error raised while disposing.
        /// </summary>
        public override void Close()
        {
            Exception error = null;
            while (Position != 3)
            {
                try
                {
                    if (Position != 0)
                    {
                        Position = 3;
                        @enum?.Dispose();
                    }

                    Position = 3;
                    current = null;
                }
                catch (Exception ex)
                {
                    error = ex;
                }
            }

            if (error != null)
            {
                throw error;
            }
        }

        public override bool CheckClose => Position != 0 && Position != 3;

        public override Tuple<int, int> LastGenerated => current;

        /// <summary>
        /// A new instance at state 0 lets CreateRange, or any other caller, enumerate the traversal
        /// edges independently of other enumerations.
        /// </summary>
        public override IEnumerator<Tuple<int, int>> GetFreshEnumerator()
        {
            return new TraversalEdgeSequence(steps, null, 0, null);
        }
    }

    internal sealed partial class NodeIdListMapper : FSharpFunc<Tuple<int, int>, FSharpList<int>>
    {
        internal NodeIdListMapper()
        {
        }
    }
}
