/*
 * Runs find_shortest_path as a chain of resumable steps over one ResumableStateMachine: the source
 * node id is awaited, ResolveNodeContinuation looks up the target, TargetNodeContinuation searches
 * the path, PathFoundContinuation looks up a no-flow hint, and FindShortestPathResumable renders
 * Turtle or JSON-LD into the result. A step either finishes in place and returns true, or stores
 * its awaiter in ResumptionDynamicInfo.ResumptionData and its resume code in ResumptionFunc and
 * returns false. ResumableMoveNext reads that outcome to complete, suspend or fault the builder's
 * task. A failed lookup ends the call early with its own error.
 */
using System;
using System.Collections.Immutable;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using Vallavan.Graph;
using Vallavan.Graph.Rdf;
using Vallavan.Services.ModelContextProtocol.Data;
using Vallavan.Services.ModelContextProtocol.Tools;
using RdfResult = Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>;
using NodeIdResult = Microsoft.FSharp.Core.FSharpResult<int, System.Tuple<Vallavan.Services.ModelContextProtocol.Data.McpError, Microsoft.FSharp.Core.FSharpOption<string>>>;
using TaskData = IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>;
using TaskStateMachine = Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>>;
using TaskCode = Microsoft.FSharp.Core.CompilerServices.ResumableCode<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>, Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>;
using UnitCode = Microsoft.FSharp.Core.CompilerServices.ResumableCode<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>, Microsoft.FSharp.Core.Unit>;
using PathPair = System.Tuple<Microsoft.FSharp.Collections.FSharpList<int>, System.Collections.Immutable.ImmutableArray<Vallavan.Graph.GraphNodePath>>;
using NodeHintOption = Microsoft.FSharp.Core.FSharpOption<System.Tuple<int, string>>;

namespace Telemetry
{
    // The steps of find_shortest_path between the request checks and the rendering: running the
    // state machine, the target lookup, the path search, the no-flow hint, and the RDF output.
    internal static partial class CancellableTaskHelpers
    {
        internal sealed partial class FindShortestPathClosure
        {
            /// <summary>
            /// One closure is built per call, so every step created from it reads the same tool,
            /// request and token.
            /// </summary>
            public FindShortestPathTool Tool;
            public FindShortestPathToolMcpData.Request request;
            public CancellationToken ct;

            internal FindShortestPathClosure(FindShortestPathTool tool, FindShortestPathToolMcpData.Request request, CancellationToken ct)
            {
                this.Tool = tool;
                this.request = request;
                this.ct = ct;
            }
        }

        /// <summary>
        /// Defers building the step's code until the state machine actually reaches it.
        /// </summary>
        internal sealed class ResumableStepInvoker
        {
            public FSharpFunc<Unit, TaskCode> generator;

            public ResumableStepInvoker(FSharpFunc<Unit, TaskCode> generator)
            {
                this.generator = generator;
            }

            /// <summary>
            /// Unit's only value is passed as null, and the code is produced anew on each call, so
            /// what the generator captures is read at run time.
            /// </summary>
            internal bool Invoke(ref TaskStateMachine sm) => generator.Invoke(null).Invoke(ref sm);
        }

        internal sealed class ResumableResultInvoker
        {
            public FSharpFunc<Unit, TaskCode> generator;

            public ResumableResultInvoker(FSharpFunc<Unit, TaskCode> generator)
            {
                this.generator = generator;
            }

            /// <summary>
            /// Same deferral as ResumableStepInvoker, kept as its own type for the result-producing
            /// step.
            /// </summary>
            internal bool Invoke(ref TaskStateMachine sm) => generator.Invoke(null).Invoke(ref sm);
        }

        /// <summary>
        /// Drives one resumption step: a finished step publishes its Result, a suspended one hands
        /// its awaiter to the builder, and an exception faults the task.
        /// </summary>
        internal sealed class ResumableMoveNext : ResumptionDynamicInfo<TaskData>
        {
            internal ResumableMoveNext(ResumptionFunc<TaskData> initial) : base(initial)
            {
            }

            public override void MoveNext(ref TaskStateMachine sm)
            {
                // The exception is held and reported after the try, so a throw from SetResult or
                // from registering the awaiter also faults the task instead of escaping MoveNext.
                Exception failure = null;
                try
                {
                    // Cleared first because after the step runs, a non-null value here is the only
                    // sign that the step suspended on a new awaiter.
                    sm.ResumptionDynamicInfo.ResumptionData = null;
                    // ResumptionFunc is the initial code on the first call and, after a
                    // suspension, the resume code the await step stored; true means it ran to the
                    // end and Result is set.
                    if (ResumptionFunc.Invoke(ref sm))
                        sm.Data.MethodBuilder.SetResult(sm.Data.Result);
                    else if (sm.ResumptionDynamicInfo.ResumptionData is ICriticalNotifyCompletion awaiter)
                        sm.Data.MethodBuilder.AwaitUnsafeOnCompleted(ref awaiter, ref sm);
                }
                catch (Exception ex)
                {
                    failure = ex;
                }
                if (failure != null)
                    sm.Data.MethodBuilder.SetException(failure);
            }

            /// <summary>
            /// Forwarded so the builder keeps the boxed copy of the state machine it later resumes.
            /// </summary>
            public override void SetStateMachine(ref TaskStateMachine sm, IAsyncStateMachine state)
            {
                sm.Data.MethodBuilder.SetStateMachine(state);
            }
        }

        /// <summary>Any non-cancellation exception becomes an UnknownError failure with its detail.</summary>
        internal sealed class UnknownErrorHandler : FSharpFunc<Exception, TaskCode>
        {
            public override TaskCode Invoke(Exception ex)
            {
                // Cancellation is rethrown with its original stack trace kept, so a cancelled call
                // ends as a cancelled task rather than an UnknownError result.
                if (Vallavan.Basis.Ex.isCancel(ex))
                    System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex).Throw();
                // The failure carries the detail McpErrorModule.detailOf takes from the exception,
                // and becomes the call's result instead of a fault.
                return new TaskCode(new ResultStep(McpErrorModule.failureWith<McpData.RdfOutput>(McpErrorModule.detailOf(ex), McpError.UnknownError)).Invoke);
            }

            /// <summary>
            /// The handler holds no state, so one shared instance serves every call.
            /// </summary>
            internal static readonly UnknownErrorHandler Instance = new UnknownErrorHandler();
        }

        internal sealed class TryWithComputation
        {
            public TaskCode body;
            public FSharpFunc<Exception, TaskCode> handler;

            public TryWithComputation(TaskCode body, FSharpFunc<Exception, TaskCode> handler)
            {
                this.body = body;
                this.handler = handler;
            }

            /// <summary>
            /// TryWithDynamic runs body and, if it throws, runs the code handler returns for that
            /// exception in its place, across suspensions as well.
            /// </summary>
            internal bool Invoke(ref TaskStateMachine sm) => ResumableCode.TryWithDynamic(ref sm, body, handler);
        }

        internal sealed class AsyncStartFunc : FSharpFunc<CancellationToken, TaskAwaiter<NodeIdResult>>
        {
            public FSharpAsync<NodeIdResult> asyncComputation;

            internal AsyncStartFunc(FSharpAsync<NodeIdResult> asyncComputation)
            {
                this.asyncComputation = asyncComputation;
            }

            /// <summary>
            /// StartImmediateAsTask runs the lookup on the current thread up to its first real
            /// wait, under the state machine's token, and the Task's awaiter is what the await step
            /// checks and registers.
            /// </summary>
            public override TaskAwaiter<NodeIdResult> Invoke(CancellationToken ct) =>
                FSharpAsync.StartImmediateAsTask(asyncComputation, FSharpOption<CancellationToken>.Some(ct)).GetAwaiter();
        }

        /// <summary>Awaits the source node lookup, then continues with its result.</summary>
        internal sealed class NodeIdAwaitMachine
        {
            public FSharpFunc<CancellationToken, TaskAwaiter<NodeIdResult>> getAwaiter;
            public FSharpFunc<NodeIdResult, TaskCode> continuation;

            public NodeIdAwaitMachine(FSharpFunc<CancellationToken, TaskAwaiter<NodeIdResult>> getAwaiter, FSharpFunc<NodeIdResult, TaskCode> continuation)
            {
                this.getAwaiter = getAwaiter;
                this.continuation = continuation;
            }

            /// <summary>
            /// A fresh AwaitResumeStep is made each time this code runs, so no awaiter is shared
            /// between runs.
            /// </summary>
            internal bool Invoke(ref TaskStateMachine sm) =>
                new AwaitResumeStep(getAwaiter, continuation).Invoke(ref sm);
        }

        internal sealed class AwaitPathContinuation
        {
            public FSharpFunc<NodeIdResult, TaskCode> continuation;
            /// <summary>
            /// Boxed so the awaiter obtained before suspending is the same one read when the step
            /// resumes.
            /// </summary>
            public FSharpRef<TaskAwaiter<NodeIdResult>> awaiter;

            public AwaitPathContinuation(FSharpFunc<NodeIdResult, TaskCode> continuation, FSharpRef<TaskAwaiter<NodeIdResult>> awaiter)
            {
                this.continuation = continuation;
                this.awaiter = awaiter;
            }

            /// <summary>
            /// GetResult rethrows the lookup's exception, if any, inside the step, where the
            /// try/with handler or MoveNext catches it.
            /// </summary>
            internal bool Invoke(ref TaskStateMachine sm) => continuation.Invoke(awaiter.contents.GetResult()).Invoke(ref sm);
        }

        /// <summary>
        /// Only for an Error result, whose value is the McpError and an optional detail; both
        /// callers check IsError first.
        /// </summary>
        internal static TaskCode failureCode(NodeIdResult lookup) =>
            new TaskCode(new ResultStep(McpErrorModule.failureWithOpt<McpData.RdfOutput>(lookup.ErrorValue.Item2, lookup.ErrorValue.Item1)).Invoke);

        /// <summary>
        /// A failed source lookup ends the task with its error; otherwise the target path is
        /// looked up in the same graph.
        /// </summary>
        internal sealed partial class ResolveNodeContinuation
        {
            public override TaskCode Invoke(NodeIdResult source)
            {
                // A bad source path ends the call here, so the target is never looked up.
                if (source.IsError)
                    return failureCode(source);
                // The target is resolved against the same symbols and graph service as the source,
                // only after the source succeeded.
                FSharpAsync<NodeIdResult> target = PrismToolServiceHelper.getGraphNodeIdAsync(targetPrismPath, Tool.symbols, graphService);
                // The source id travels on as fromNode, so the later steps need not look it up
                // again.
                return new TaskCode(new AwaitResumeStep(new AsyncAwaiterFunc(target),
                    new TargetNodeContinuation(request, ct, source.ResultValue, graphService)).Invoke);
            }
        }

        /// <summary>With both node ids known, searches the path (with context unless turned off).</summary>
        internal sealed class TargetNodeContinuation : FSharpFunc<NodeIdResult, TaskCode>
        {
            public FindShortestPathToolMcpData.Request request;
            public CancellationToken ct;
            public int fromNode;
            public ICodeGraphService graphService;

            internal TargetNodeContinuation(FindShortestPathToolMcpData.Request request, CancellationToken ct, int fromNode, ICodeGraphService graphService)
            {
                this.request = request;
                this.ct = ct;
                this.fromNode = fromNode;
                this.graphService = graphService;
            }

            public override TaskCode Invoke(NodeIdResult target)
            {
                if (target.IsError)
                    return failureCode(target);
                int toNode = target.ResultValue;
                // A missing IncludeContext means true; only an explicit false turns context off,
                // e.g. absent gives true, Some false gives false.
                bool includeContext = request.IncludeContext == null || request.IncludeContext.Value;
                FSharpAsync<PathPair> search = Analysis.ShortestPathSearch.FindShortestPathAsync(ct, graphService, fromNode, toNode, includeContext, null);
                // The search yields a node list and the context paths, which are handed on as the
                // two arguments of PathFoundContinuation.
                return new TaskCode(new AwaitPathResumable(new TupleAwaiterFunc(search),
                    new PathFoundContinuation(request, ct, graphService, fromNode, toNode, includeContext)).Invoke);
            }
        }

        /// <summary>An empty node list means no path; the hint lookup then says why when it can.</summary>
        internal sealed class PathFoundContinuation : OptimizedClosures.FSharpFunc<FSharpList<int>, ImmutableArray<GraphNodePath>, TaskCode>
        {
            public FindShortestPathToolMcpData.Request request;
            public CancellationToken ct;
            public ICodeGraphService graphService;
            public int fromNode;
            public int toNode;
            public bool includeContext;

            internal PathFoundContinuation(FindShortestPathToolMcpData.Request request, CancellationToken ct, ICodeGraphService graphService, int fromNode, int toNode, bool includeContext)
            {
                this.request = request;
                this.ct = ct;
                this.graphService = graphService;
                this.fromNode = fromNode;
                this.toNode = toNode;
                this.includeContext = includeContext;
            }

            public override TaskCode Invoke(FSharpList<int> nodeIds, ImmutableArray<GraphNodePath> contextPaths)
            {
                // An empty node list becomes None, which later renders as noPath; any non-empty
                // list, even one node, counts as a found path.
                FSharpOption<PathPair> pathOpt = nodeIds.IsEmpty ? null : FSharpOption<PathPair>.Some(new PathPair(nodeIds, contextPaths));
                // Delay means the hint computation does not run until StartPathAwaiter starts it,
                // and it receives pathOpt to decide what to report.
                var hint = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new FindHintedPathComputation(ct, graphService, fromNode, toNode, pathOpt));
                return new TaskCode(new HintAwaitMachine(new StartPathAwaiter(hint),
                    new FindShortestPathResumable(request, fromNode, includeContext, pathOpt)).Invoke);
            }
        }

        internal sealed class HintAwaitMachine
        {
            public FSharpFunc<CancellationToken, TaskAwaiter<NodeHintOption>> getAwaiter;
            public FSharpFunc<NodeHintOption, TaskCode> continuation;

            public HintAwaitMachine(FSharpFunc<CancellationToken, TaskAwaiter<NodeHintOption>> getAwaiter, FSharpFunc<NodeHintOption, TaskCode> continuation)
            {
                this.getAwaiter = getAwaiter;
                this.continuation = continuation;
            }

            internal bool Invoke(ref TaskStateMachine sm)
            {
                // Checked before the hint lookup starts, so a cancelled call never begins it.
                sm.Data.CancellationToken.ThrowIfCancellationRequested();
                // The awaiter is boxed so the resume code reads the very awaiter stored on
                // suspension.
                var awaiter = new FSharpRef<TaskAwaiter<NodeHintOption>>(getAwaiter.Invoke(sm.Data.CancellationToken));
                var resume = new ResumptionFunc<TaskData>(new AwaitContinuation(continuation, awaiter).Invoke);
                // A lookup that already finished continues in place without a suspension, and its
                // outcome is this step's outcome.
                if (awaiter.contents.IsCompleted)
                    return resume.Invoke(ref sm);
                // MoveNext finds the awaiter here and registers the state machine with it, then
                // runs resume on wake-up; false tells it the step suspended.
                sm.ResumptionDynamicInfo.ResumptionData = awaiter.contents;
                sm.ResumptionDynamicInfo.ResumptionFunc = resume;
                return false;
            }
        }

        internal sealed partial class AwaitContinuation
        {
            public AwaitContinuation(FSharpFunc<NodeHintOption, TaskCode> continuation, FSharpRef<TaskAwaiter<NodeHintOption>> awaiter)
            {
                this.continuation = continuation;
                this.awaiter = awaiter;
            }

            /// <summary>
            /// Reached only once the awaiter has completed, so GetResult does not block; an
            /// exception from the hint lookup is rethrown here.
            /// </summary>
            internal bool Invoke(ref TaskStateMachine sm) => continuation.Invoke(awaiter.contents.GetResult()).Invoke(ref sm);
        }

        /// <summary>
        /// Renders the path: consecutive nodes joined by procedural-flow edges, the source node
        /// marked with 'tool:pathLength N' (or 'tool:noPath true'), a no-flow hint on the node it
        /// concerns, and the nodes' AST context when asked.
        /// </summary>
        internal sealed partial class FindShortestPathResumable
        {
            public override TaskCode Invoke(NodeHintOption hint)
            {
                // With no path both collections are empty, so the edge loops below emit nothing
                // and only the noPath flag and hint remain.
                FSharpList<int> nodeIds = pathOpt == null ? FSharpList<int>.Empty : pathOpt.Value.Item1;
                ImmutableArray<GraphNodePath> contextPaths = pathOpt == null ? ImmutableArray<GraphNodePath>.Empty : pathOpt.Value.Item2;
                // Only Turtle takes this branch; every other format falls through to JSON-LD.
                if (request.ActualFormat == McpData.RdfFormat.Turtle)
                {
                    var sb = new StringBuilder();
                    // Each namespace gives one line of the form "@prefix p: <uri>.\n", written
                    // before any triple that uses it.
                    foreach (RdfNamespace ns in RdfNamespaces.all)
                        sb.Append("@prefix ").Append(ns.Prefix).Append(": <").Append(ns.Uri).Append(">.\n");
                    // In Turtle the context triples come before the flow edges; in JSON-LD they
                    // are added last, after the tool flags.
                    if (includeContext && !contextPaths.IsEmpty)
                        CodeGraphTurtle.AppendContextTriples(sb, contextPaths);
                    // Walks adjacent pairs: nodes [4; 7; 9] give 4→7 and 7→9, and a one-node list
                    // gives no edge.
                    for (FSharpList<int> l = nodeIds; !l.IsEmpty && !l.Tail.IsEmpty; l = l.Tail)
                        CodeGraphTurtle.AppendTriple(sb, l.Head, EdgeLabel.ProceduralFlow, l.Tail.Head);
                    // The flag always sits on fromNode; pathLength counts edges, so [4; 7; 9]
                    // gives 2 and a one-node path gives 0.
                    if (pathOpt == null)
                        CodeGraphTurtle.AppendTriple(sb, fromNode, ToolSemanticMeta.ToolLabel.NoPath, true);
                    else
                        CodeGraphTurtle.AppendTriple(sb, fromNode, ToolSemanticMeta.ToolLabel.PathLength, nodeIds.Length - 1);
                    // The hint is attached to the node its first item names, which need not be
                    // fromNode, with its text as the value.
                    if (hint != null)
                        CodeGraphTurtle.AppendTriple(sb, hint.Value.Item1, ToolSemanticMeta.ToolLabel.Hint, hint.Value.Item2);
                    // The Turtle result is assigned directly, with no further step.
                    return new TaskCode(new AssignResultStep(RdfResult.NewSuccess(McpData.RdfOutput.Newturtle(sb.ToString()))).Invoke);
                }
                var builder = new CodeGraphJsonLdBuilder();
                // Same pairing and flags as the Turtle branch, so both formats state the same
                // path.
                for (FSharpList<int> l = nodeIds; !l.IsEmpty && !l.Tail.IsEmpty; l = l.Tail)
                    builder.AddEdge(l.Head, EdgeLabel.ProceduralFlow, l.Tail.Head);
                if (pathOpt == null)
                    builder.AddToolFlag(fromNode, ToolSemanticMeta.ToolLabel.NoPath, true);
                else
                    builder.AddToolFlag(fromNode, ToolSemanticMeta.ToolLabel.PathLength, nodeIds.Length - 1);
                if (hint != null)
                    builder.AddToolFlag(hint.Value.Item1, ToolSemanticMeta.ToolLabel.Hint, hint.Value.Item2);
                // The context goes in first, then the document is built, as two steps in order.
                UnitCode context = new UnitCode(new DelayedCodeStep(new ContextAwareRdfClosure(includeContext, builder, contextPaths)).Invoke);
                TaskCode build = new TaskCode(new DelayedResultStep(new BuildRdfResultStep(builder)).Invoke);
                // CombineDynamic runs context to its end before starting build, which sets the
                // result.
                return new TaskCode((ref TaskStateMachine s) => ResumableCode.CombineDynamic(ref s, context, build));
            }
        }

        internal sealed partial class DelayedCodeStep
        {
            /// <summary>
            /// Holds the code maker for the context step, so the step is built only when the
            /// combined code reaches it.
            /// </summary>
            public FSharpFunc<Unit, UnitCode> generator;

            public DelayedCodeStep(FSharpFunc<Unit, UnitCode> generator)
            {
                this.generator = generator;
            }
        }

        internal sealed class DelayedResultStep
        {
            public FSharpFunc<Unit, TaskCode> generator;

            public DelayedResultStep(FSharpFunc<Unit, TaskCode> generator)
            {
                this.generator = generator;
            }

            /// <summary>
            /// Builds the result step only when reached, after the context step has added to the
            /// builder.
            /// </summary>
            internal bool Invoke(ref TaskStateMachine sm) => generator.Invoke(null).Invoke(ref sm);
        }

        internal sealed partial class ContextAwareRdfClosure
        {
            public override UnitCode Invoke(Unit unitVar)
            {
                // Same condition as the Turtle branch: context off or no context paths adds
                // nothing.
                if (includeContext && !contextPaths.IsEmpty)
                    builder.AddContextTriples(contextPaths);
                // Returns a step with nothing left to do, so the combined code moves straight on
                // to building the document.
                return new UnitCode(NoOpStep.Invoke);
            }
        }
    }
}
