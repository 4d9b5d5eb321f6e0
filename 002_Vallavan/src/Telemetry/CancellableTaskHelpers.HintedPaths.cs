/*
 * Implements, as F# closure objects, the two awaits inside a cancellable shortest-path task whose
 * result is an RDF output. AwaitPathResumable gets a task awaiter for a pair made of a node-id
 * list and graph paths. If that awaiter has already finished, it continues at once; otherwise it
 * records the awaiter and a PathResumeContinuation on the state machine so the builder can resume
 * later. The hint chain, started through StartPathAwaiter, yields no hint when the path list has
 * more than one entry. Otherwise it asks for a no-flow hint on the from node inbound and, only
 * when that yields nothing, on the to node outbound. The optional (node, hint) pair that results
 * feeds FindShortestPathResumable.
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
using Vallavan.Services.ModelContextProtocol.Tools;
using RdfResult = Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>;
using TaskStateMachine = Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>>;
using TaskCode = Microsoft.FSharp.Core.CompilerServices.ResumableCode<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>, Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>;
using TaskResumption = Microsoft.FSharp.Core.CompilerServices.ResumptionFunc<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>>;
using PathContinuation = Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Collections.FSharpList<int>, Microsoft.FSharp.Core.FSharpFunc<System.Collections.Immutable.ImmutableArray<Vallavan.Graph.GraphNodePath>, Microsoft.FSharp.Core.CompilerServices.ResumableCode<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>, Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>>;
using PathPair = System.Tuple<Microsoft.FSharp.Collections.FSharpList<int>, System.Collections.Immutable.ImmutableArray<Vallavan.Graph.GraphNodePath>>;
using NodeHint = System.Tuple<int, string>;
using NodeHintOption = Microsoft.FSharp.Core.FSharpOption<System.Tuple<int, string>>;
using NodeHintAsync = Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.FSharpOption<System.Tuple<int, string>>>;
using HintActivation = Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.FSharpOption<System.Tuple<int, string>>>;

namespace Telemetry;

internal static partial class CancellableTaskHelpers {
    /// <summary>
    /// Resumption step that runs once the path awaiter has completed, whether that happened
    /// synchronously or after a suspension.
    /// </summary>
    [Serializable]
    internal sealed class PathResumeContinuation {
        /// <summary>
        /// Curried body taking the node-id list first and the graph paths second, and returning the
        /// resumable code to run next.
        /// </summary>
        public PathContinuation ResumeBody;
        /// <summary>
        /// Shared by reference with AwaitPathResumable, so this resumption reads the same awaiter
        /// instance that was stored on the state machine.
        /// </summary>
        public FSharpRef<TaskAwaiter<PathPair>> awaiter;

        public PathResumeContinuation(PathContinuation resumeBody, FSharpRef<TaskAwaiter<PathPair>> awaiter) {
            ResumeBody = resumeBody;
            this.awaiter = awaiter;
        }

        internal bool Invoke(ref TaskStateMachine sm) {
            // GetResult rethrows any exception or cancellation from the awaited task, so a failed
            // path lookup surfaces here instead of reaching the body.
            PathPair path = awaiter.contents.GetResult();
            // Splits the tuple and applies both parts to the curried body in one call. The return
            // value of the resulting code tells the state machine whether the work finished or
            // suspended again.
            return FSharpFunc<FSharpList<int>, ImmutableArray<GraphNodePath>>.InvokeFast(ResumeBody, path.Item1, path.Item2).Invoke(ref sm);
        }
    }

    /// <summary>
    /// Await step for the path pair: checks cancellation, starts the work, and either continues
    /// inline or suspends.
    /// </summary>
    [Serializable]
    internal sealed class AwaitPathResumable {
        /// <summary>
        /// Given the task's cancellation token, produces the awaiter for the path pair.
        /// </summary>
        public FSharpFunc<CancellationToken, TaskAwaiter<PathPair>> getAwaiter;
        public PathContinuation ContinueBody;

        public AwaitPathResumable(FSharpFunc<CancellationToken, TaskAwaiter<PathPair>> getAwaiter, PathContinuation continueBody) {
            this.getAwaiter = getAwaiter;
            ContinueBody = continueBody;
        }

        internal bool Invoke(ref TaskStateMachine sm) {
            // Stops before starting any work if the task's token is already cancelled.
            sm.Data.CancellationToken.ThrowIfCancellationRequested();
            var awaiter = new FSharpRef<TaskAwaiter<PathPair>>(getAwaiter.Invoke(sm.Data.CancellationToken));
            var resume = new TaskResumption(new PathResumeContinuation(ContinueBody, awaiter).Invoke);
            // Fast path: a task that is already complete skips registration, and the continuation
            // runs on the current stack.
            if (awaiter.contents.IsCompleted) {
                return resume.Invoke(ref sm);
            }
            // Stores the awaiter so the builder can call OnCompleted on it, and the resume
            // function that will read its result.
            sm.ResumptionDynamicInfo.ResumptionData = (ICriticalNotifyCompletion)awaiter.contents;
            sm.ResumptionDynamicInfo.ResumptionFunc = resume;
            // False tells the state machine the code has suspended, not completed.
            return false;
        }
    }

    /// <summary>
    /// Starts the hint computation at once on the calling thread as a Task, passing the token so
    /// the F# async observes cancellation, and hands back its awaiter.
    /// </summary>
    [Serializable]
    internal sealed class StartPathAwaiter : FSharpFunc<CancellationToken, TaskAwaiter<NodeHintOption>> {
        public NodeHintAsync asyncComputation;

        internal StartPathAwaiter(NodeHintAsync asyncComputation) {
            this.asyncComputation = asyncComputation;
        }

        public override TaskAwaiter<NodeHintOption> Invoke(CancellationToken ct)
            => FSharpAsync.StartImmediateAsTask(asyncComputation, FSharpOption<CancellationToken>.Some(ct)).GetAwaiter();
    }

    /// <summary>
    /// Builds the async that picks a node to attach a no-flow hint to, based on the path already
    /// found.
    /// </summary>
    [Serializable]
    internal sealed class FindHintedPathComputation : FSharpFunc<Unit, NodeHintAsync> {
        public CancellationToken ct;
        public ICodeGraphService graphService;
        public int fromNode;
        public int toNode;
        /// <summary>
        /// The path lookup result. Null means F# None, which is treated the same as a path list of
        /// length 0 or 1.
        /// </summary>
        public FSharpOption<PathPair> pathOpt;

        internal FindHintedPathComputation(CancellationToken ct, ICodeGraphService graphService, int fromNode, int toNode, FSharpOption<PathPair> pathOpt) {
            this.ct = ct;
            this.graphService = graphService;
            this.fromNode = fromNode;
            this.toNode = toNode;
            this.pathOpt = pathOpt;
        }

        public override NodeHintAsync Invoke(Unit unitVar) {
            // A node-id list with more than one entry, for example [3; 7] with length 2, means a
            // real path exists, so the result is None (null) and no hint lookup runs.
            if (pathOpt is not null && pathOpt.Value.Item1.Length > 1) {
                return AsyncPrimitives.MakeAsync<NodeHintOption>(new ReturnPathResult(null));
            }
            // The from node is checked against inbound flow first; the to-node lookup is only
            // built later if this yields nothing.
            FSharpAsync<FSharpOption<string>> fromHint = PrismToolServiceHelper.tryNoFlowHintAsync(fromNode, FlowDirection.In, graphService, ct);
            return AsyncPrimitives.MakeAsync<NodeHintOption>(new BindToHintComputation(ct, graphService, fromNode, toNode, fromHint));
        }
    }

    /// <summary>
    /// Completes the enclosing async activation with the stored option; a null value completes it
    /// with None.
    /// </summary>
    [Serializable]
    internal sealed class ReturnPathResult : FSharpFunc<HintActivation, AsyncReturn> {
        public NodeHintOption value;

        internal ReturnPathResult(NodeHintOption value) {
            this.value = value;
        }

        public override AsyncReturn Invoke(HintActivation ctxt)
            => HintActivation.Success(ctxt, value);
    }

    /// <summary>
    /// Receives the from-node hint and decides whether a second lookup on the to node is needed.
    /// </summary>
    [Serializable]
    internal sealed class FlowHintContinuation : FSharpFunc<FSharpOption<string>, NodeHintAsync> {
        public CancellationToken ct;
        public ICodeGraphService graphService;
        public int fromNode;
        public int toNode;

        internal FlowHintContinuation(CancellationToken ct, ICodeGraphService graphService, int fromNode, int toNode) {
            this.ct = ct;
            this.graphService = graphService;
            this.fromNode = fromNode;
            this.toNode = toNode;
        }

        public override NodeHintAsync Invoke(FSharpOption<string> fromHint) {
            // For example, Some "text" for node 5 gives Some (5, "text") at once, without querying
            // the to node.
            if (fromHint is not null) {
                NodeHintOption found = NodeHintOption.Some(new NodeHint(fromNode, fromHint.Value));
                return AsyncPrimitives.MakeAsync<NodeHintOption>(new ReturnPathHintResult(found));
            }
            // Reached only when the from node gave None; the to node is then checked against
            // outbound flow.
            FSharpAsync<FSharpOption<string>> toHint = PrismToolServiceHelper.tryNoFlowHintAsync(toNode, FlowDirection.Out, graphService, ct);
            return AsyncPrimitives.MakeAsync<NodeHintOption>(new BindToNodeHint(toNode, toHint));
        }
    }

    /// <summary>
    /// Binds the from-node hint async inside the current activation, so its cancellation and
    /// exceptions propagate through the same context into FlowHintContinuation.
    /// </summary>
    [Serializable]
    internal sealed class BindToHintComputation : FSharpFunc<HintActivation, AsyncReturn> {
        public CancellationToken ct;
        public ICodeGraphService graphService;
        public int fromNode;
        public int toNode;
        public FSharpAsync<FSharpOption<string>> computation;

        internal BindToHintComputation(CancellationToken ct, ICodeGraphService graphService, int fromNode, int toNode, FSharpAsync<FSharpOption<string>> computation) {
            this.ct = ct;
            this.graphService = graphService;
            this.fromNode = fromNode;
            this.toNode = toNode;
            this.computation = computation;
        }

        public override AsyncReturn Invoke(HintActivation ctxt)
            => AsyncPrimitives.Bind<NodeHintOption, FSharpOption<string>>(ctxt, computation, new FlowHintContinuation(ct, graphService, fromNode, toNode));
    }

    /// <summary>
    /// Completes the activation with the from-node hint pair found by FlowHintContinuation.
    /// </summary>
    [Serializable]
    internal sealed class ReturnPathHintResult : FSharpFunc<HintActivation, AsyncReturn> {
        public NodeHintOption value;

        internal ReturnPathHintResult(NodeHintOption value) {
            this.value = value;
        }

        public override AsyncReturn Invoke(HintActivation ctxt)
            => HintActivation.Success(ctxt, value);
    }

    /// <summary>
    /// Turns the to-node lookup into the final option, tagging a found hint with the to node's id.
    /// </summary>
    [Serializable]
    internal sealed class ToNodeHintMapper : FSharpFunc<FSharpOption<string>, NodeHintAsync> {
        public int toNode;

        internal ToNodeHintMapper(int toNode) {
            this.toNode = toNode;
        }

        public override NodeHintAsync Invoke(FSharpOption<string> toHint) {
            // None from the lookup stays None, so the whole chain reports no hint when neither
            // node produced one.
            NodeHintOption hint = toHint is null
                ? null
                : NodeHintOption.Some(new NodeHint(toNode, toHint.Value));
            return AsyncPrimitives.MakeAsync<NodeHintOption>(new ReturnToHintResult(hint));
        }
    }

    /// <summary>
    /// Completes the activation with the to-node result, which may be None.
    /// </summary>
    [Serializable]
    internal sealed class ReturnToHintResult : FSharpFunc<HintActivation, AsyncReturn> {
        public NodeHintOption value;

        internal ReturnToHintResult(NodeHintOption value) {
            this.value = value;
        }

        public override AsyncReturn Invoke(HintActivation ctxt)
            => HintActivation.Success(ctxt, value);
    }

    /// <summary>
    /// Runs the to-node hint async and passes its result to ToNodeHintMapper within the same
    /// activation.
    /// </summary>
    [Serializable]
    internal sealed class BindToNodeHint : FSharpFunc<HintActivation, AsyncReturn> {
        public int toNode;
        public FSharpAsync<FSharpOption<string>> computation;

        internal BindToNodeHint(int toNode, FSharpAsync<FSharpOption<string>> computation) {
            this.toNode = toNode;
            this.computation = computation;
        }

        public override AsyncReturn Invoke(HintActivation ctxt)
            => AsyncPrimitives.Bind<NodeHintOption, FSharpOption<string>>(ctxt, computation, new ToNodeHintMapper(toNode));
    }

    [Serializable]
    internal sealed partial class FindShortestPathResumable : FSharpFunc<NodeHintOption, TaskCode> {
        /// <summary>
        /// Request, origin node, context flag and path result are captured so that the code
        /// produced from the hint option can still use them.
        /// </summary>
        public FindShortestPathToolMcpData.Request request;
        public int fromNode;
        public bool includeContext;
        /// <summary>
        /// Same path result the hint chain examined. Null stands for F# None.
        /// </summary>
        public FSharpOption<PathPair> pathOpt;

        internal FindShortestPathResumable(FindShortestPathToolMcpData.Request request, int fromNode, bool includeContext, FSharpOption<PathPair> pathOpt) {
            this.request = request;
            this.fromNode = fromNode;
            this.includeContext = includeContext;
            this.pathOpt = pathOpt;
        }
    }

    [Serializable]
    internal sealed partial class AwaitContinuation {
        /// <summary>
        /// Function that receives the optional (node, hint) pair and returns the resumable code
        /// producing the RDF result.
        /// </summary>
        public FSharpFunc<NodeHintOption, TaskCode> continuation;
        /// <summary>
        /// Held by reference so the awaiter assigned here is the one whose result is read when
        /// resuming.
        /// </summary>
        public FSharpRef<TaskAwaiter<NodeHintOption>> awaiter;
    }
}
