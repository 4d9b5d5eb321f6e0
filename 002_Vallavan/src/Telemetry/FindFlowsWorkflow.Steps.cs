/*
 * Builds the find_flows graph through F# resumable-code closures that an IcedTasks
 * cancellable-task state machine drives. runAsync wraps the start closure in a try-with whose
 * handler turns non-cancellation exceptions into an UnknownError failure, then starts the machine
 * on an AsyncTaskMethodBuilder. When the no-flow hint is known, FlowContextStateData picks the
 * output form. Turtle text builds up in one StringBuilder that every later Turtle step appends
 * prefixes, hints, edges, context and frontier triples to. JSON-LD goes into one
 * CodeGraphJsonLdBuilder that collects hints, edges, frontier flags and context. tryFinally keeps
 * the dispose of the edge enumerator attached to a loop even when the loop suspends.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using Vallavan.Graph;
using Vallavan.Graph.Rdf;
using Vallavan.Services.ModelContextProtocol.Data;
using Vallavan.Services.ModelContextProtocol.Tools;
using RdfResult = Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>;
using StateData = IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>;
using FlowStateMachine = Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>>;
using FlowCode = Microsoft.FSharp.Core.CompilerServices.ResumableCode<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>, Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>;
using UnitCode = Microsoft.FSharp.Core.CompilerServices.ResumableCode<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>, Microsoft.FSharp.Core.Unit>;
using EdgeBody = Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.CompilerServices.ResumableCode<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>, Microsoft.FSharp.Core.Unit>>>;

namespace Telemetry
{
    // The steps of find_flows after the search: the no-flow and opaque-id hints, the edge loops
    // that write the flow edges, and the frontier and context triples that finish the graph.
    internal static partial class FindFlowsWorkflow
    {
        /// <summary>Runs the find_flows state machine for one call of the tool.</summary>
        internal static Task<RdfResult> runAsync(FindFlowsTool tool, FlowMcpData.Request request, CancellationToken ct)
        {
            // An already cancelled token gives a cancelled task at once, so no step runs and no
            // machine is built.
            if (ct.IsCancellationRequested)
                return Task.FromCanceled<RdfResult>(ct);
            // The body runs the FindFlowsStart closure, which carries the tool, the request and
            // the token into the first step.
            FlowCode body = new FlowCode(new DelayedGenerator(new FindFlowsStart(tool, request, ct)).Invoke);
            // Every exception thrown by the body, before or after a suspension, goes to
            // FailureHandler, which rethrows cancellations and turns the rest into a failure
            // result.
            FlowCode guarded = new FlowCode((ref FlowStateMachine sm) => ResumableCode.TryWithDynamic(ref sm, body, FailureHandler.Instance));
            // The machine is a struct, and it holds the token in Data so that later steps read it
            // from sm.Data.CancellationToken rather than from a closure.
            var machine = default(FlowStateMachine);
            machine.Data.CancellationToken = ct;
            // Each MoveNext of the machine invokes guarded, or the resumption function a suspended
            // step left behind.
            machine.ResumptionDynamicInfo = new CancellableTaskHelpers.ResumableMoveNext(guarded.Invoke);
            // The builder must exist before Start, because Start runs the first MoveNext on this
            // thread and steps that finish synchronously set the result through it.
            machine.Data.MethodBuilder = AsyncTaskMethodBuilder<RdfResult>.Create();
            machine.Data.MethodBuilder.Start(ref machine);
            // When no step suspended, this task is already complete.
            return machine.Data.MethodBuilder.Task;
        }

        internal sealed partial class FindFlowsStart
        {
            /// <summary>
            /// These fields are only stored here; the start step reads them.
            /// </summary>
            public FindFlowsTool @this;
            public FlowMcpData.Request request;
            public CancellationToken ct;

            internal FindFlowsStart(FindFlowsTool @this, FlowMcpData.Request request, CancellationToken ct)
            {
                this.@this = @this;
                this.request = request;
                this.ct = ct;
            }
        }

        /// <summary>A non-cancellation exception becomes an UnknownError failure carrying its detail.</summary>
        internal sealed class FailureHandler : FSharpFunc<Exception, FlowCode>
        {
            public override FlowCode Invoke(Exception ex)
            {
                // A cancellation is rethrown with its original stack trace, so it leaves the
                // machine as an exception and never becomes a failure result.
                if (Vallavan.Basis.Ex.isCancel(ex))
                    System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex).Throw();
                // Any other exception becomes the call's result value, so the task still completes
                // normally and carries the error detail.
                return new FlowCode(new ResultSetter(McpErrorModule.failureWith<McpData.RdfOutput>(McpErrorModule.detailOf(ex), McpError.UnknownError)).Invoke);
            }

            /// <summary>
            /// The handler holds no state, so one shared instance serves every call.
            /// </summary>
            internal static readonly FailureHandler Instance = new FailureHandler();
        }

        internal sealed partial class GraphPathAwaiterStep
        {
            internal bool Invoke(ref FlowStateMachine sm)
            {
                // Cancellation is checked before the path lookup starts, so a cancelled call
                // issues no graph query.
                sm.Data.CancellationToken.ThrowIfCancellationRequested();
                // The awaiter sits in an FSharpRef cell so that the continuation reads the same
                // awaiter whether it runs now or after a resumption.
                var awaiter = new FSharpRef<TaskAwaiter<ImmutableArray<GraphNodePath>>>(getAwaiter.Invoke(sm.Data.CancellationToken));
                var resume = new ResumptionFunc<StateData>(new PathsAwaitContinuation(continuation, awaiter).Invoke);
                // A task that has already finished continues on the spot, with no suspension and
                // no allocation in the resumption slots.
                if (awaiter.Value.IsCompleted)
                    return resume.Invoke(ref sm);
                // Storing the awaiter and the resume function, then returning false, marks the
                // step as suspended; the driver registers the awaiter and later calls resume.
                sm.ResumptionDynamicInfo.ResumptionData = awaiter.Value;
                sm.ResumptionDynamicInfo.ResumptionFunc = resume;
                return false;
            }
        }

        /// <summary>
        /// With the no-flow hint known, renders the graph: Turtle through the prompt builders, JSON-LD
        /// through the builder tasks. Bare ids (no context) carry the opaque-ids hint.
        /// </summary>
        internal sealed partial class FlowContextStateData
        {
            public override FlowCode Invoke(FSharpOption<string> noFlowHint)
            {
                // A null FSharpOption is F# None, so by default no opaque-ids hint is written.
                FSharpOption<string> opaqueIdsHint = null;
                // The hint is added only when context is off and at least one flow edge will be
                // written, because only then does the output show ids without their context.
                if (!includeContext && !edges.IsEmpty)
                {
                    // Interlocked keeps the shared HintCount exact when several find_flows calls
                    // run at once.
                    Interlocked.Increment(ref HintCount);
                    opaqueIdsHint = FSharpOption<string>.Some(IncludeContextHint);
                }
                if (request.ActualFormat == McpData.RdfFormat.Turtle)
                {
                    // Each namespace gives one prefix line, for example prefix p with URI u gives
                    // "@prefix p: <u>.\n", and these lines come before any triple.
                    var sb = new StringBuilder();
                    foreach (RdfNamespace ns in RdfNamespaces.all)
                        sb.Append("@prefix ").Append(ns.Prefix).Append(": <").Append(ns.Uri).Append(">.\n");
                    // The no-flow hint is written before the opaque-ids hint, because
                    // NodeContextPromptWithHints appends its triple before it hands over to
                    // NodeContextPromptBuilder.
                    return new FlowCode(new DelayedGenerator(new NodeContextPromptWithHints(nodeId, frontierNodes, edges, includeContext, contextNodePaths, noFlowHint, opaqueIdsHint, sb)).Invoke);
                }
                // On the JSON-LD path both hints become flags on nodeId before any edge is added.
                var builder = new CodeGraphJsonLdBuilder();
                if (noFlowHint != null)
                    builder.AddToolFlag(nodeId, ToolSemanticMeta.ToolLabel.Hint, noFlowHint.Value);
                if (opaqueIdsHint != null)
                    builder.AddToolFlag(nodeId, ToolSemanticMeta.ToolLabel.Hint, opaqueIdsHint.Value);
                // The edges, frontier and context that follow all go into this same builder.
                return new FlowCode(new DelayedGenerator(new JsonLdGraphTask(frontierNodes, edges, includeContext, contextNodePaths, builder)).Invoke);
            }
        }

        internal sealed partial class NodeContextPromptWithHints
        {
            public override FlowCode Invoke(Unit unitVar)
            {
                // The no-flow hint triple is written right after the prefix lines.
                if (noFlowHint != null)
                    CodeGraphTurtle.AppendTriple(Output, nodeId, ToolSemanticMeta.ToolLabel.Hint, noFlowHint.Value);
                return new FlowCode(new DelayedGenerator(new NodeContextPromptBuilder(nodeId, frontierNodes, edges, includeContext, contextNodePaths, opaqueIdsHint, Output)).Invoke);
            }
        }

        internal sealed partial class NodeContextPromptBuilder
        {
            public override FlowCode Invoke(Unit unitVar)
            {
                // The opaque-ids hint comes second, so the Turtle holds the hints in the same
                // order as the JSON-LD flags.
                if (opaqueIdsHint != null)
                    CodeGraphTurtle.AppendTriple(Output, nodeId, ToolSemanticMeta.ToolLabel.Hint, opaqueIdsHint.Value);
                // The shared StringBuilder passes on to the step that writes the edges.
                return new FlowCode(new DelayedGenerator(new RdfOutputBuilder(frontierNodes, edges, includeContext, contextNodePaths, Output)).Invoke);
            }
        }

        /// <summary>Writes one flow edge as a procedural-flow triple.</summary>
        internal sealed class RdfTextBuilderStep : OptimizedClosures.FSharpFunc<int, int, UnitCode>
        {
            public StringBuilder sb;

            internal RdfTextBuilderStep(StringBuilder sb)
            {
                this.sb = sb;
            }

            /// <summary>
            /// Each edge pair gives exactly one triple, for example (3, 7) gives 3 ProceduralFlow
            /// 7, and the step writes at once without awaiting anything.
            /// </summary>
            public override UnitCode Invoke(int source, int target)
            {
                CodeGraphTurtle.AppendTriple(sb, source, EdgeLabel.ProceduralFlow, target);
                return new UnitCode(CompleteCheck.Invoke);
            }
        }

        /// <summary>After the edges: context triples, the frontier flags, then the Turtle text.</summary>
        internal sealed class BuildRdfOutputGenerator : FSharpFunc<Unit, FlowCode>
        {
            public ImmutableArray<Tuple<int, int>> frontierNodes;
            public bool includeContext;
            public ImmutableArray<GraphNodePath> contextNodePaths;
            public StringBuilder sb;

            internal BuildRdfOutputGenerator(ImmutableArray<Tuple<int, int>> frontierNodes, bool includeContext, ImmutableArray<GraphNodePath> contextNodePaths, StringBuilder sb)
            {
                this.frontierNodes = frontierNodes;
                this.includeContext = includeContext;
                this.contextNodePaths = contextNodePaths;
                this.sb = sb;
            }

            public override FlowCode Invoke(Unit unitVar)
            {
                // Context triples are written only when context was asked for and paths came back;
                // an empty array adds nothing.
                if (includeContext && !contextNodePaths.IsEmpty)
                    CodeGraphTurtle.AppendContextTriples(sb, contextNodePaths);
                // Only Item1 of each frontier tuple is flagged Unexplored; Item2 is not read here.
                foreach (Tuple<int, int> frontier in frontierNodes)
                    CodeGraphTurtle.AppendTriple(sb, frontier.Item1, ToolSemanticMeta.ToolLabel.Unexplored, true);
                // The whole buffer becomes one Turtle success, and nothing appends after this
                // point.
                return new FlowCode(new ResultSetter(RdfResult.NewSuccess(McpData.RdfOutput.Newturtle(sb.ToString()))).Invoke);
            }
        }

        internal sealed partial class ResourceHolder
        {
            internal bool Invoke(ref FlowStateMachine sm)
            {
                // A null resource is skipped. Returning true marks this step as done without a
                // suspension.
                resource?.Dispose();
                return true;
            }
        }

        /// <summary>
        /// Runs body, then compensation, also when body throws; a body that suspends gets its
        /// compensation when it completes after resuming.
        /// </summary>
        internal static bool tryFinally(ref FlowStateMachine sm, UnitCode body, UnitCode compensation)
        {
            // done is true when the body finished without suspending.
            bool done;
            try
            {
                done = body.Invoke(ref sm);
            }
            catch
            {
                // When the body throws, the compensation still runs, and then the same exception
                // goes on up.
                compensation.Invoke(ref sm);
                throw;
            }
            // When the body finished, the step's completion is the compensation's own completion.
            if (done)
                return compensation.Invoke(ref sm);
            // When the body suspended, its resume function is wrapped in a new tryFinally, so the
            // compensation runs only on the resumption that finishes or throws; a body that
            // suspends twice gets wrapped twice and compensated once.
            ResumptionFunc<StateData> resume = sm.ResumptionDynamicInfo.ResumptionFunc;
            sm.ResumptionDynamicInfo.ResumptionFunc = (ref FlowStateMachine s) => tryFinally(ref s, new UnitCode(resume.Invoke), compensation);
            return false;
        }

        internal sealed partial class BodyCompensationPair
        {
            /// <summary>
            /// Only forwards to tryFinally with the captured body and compensation.
            /// </summary>
            internal bool Invoke(ref FlowStateMachine sm) => tryFinally(ref sm, body, compensation);
        }

        internal sealed partial class TryCompensateStep
        {
            /// <summary>
            /// Only forwards to tryFinally with the captured body and compensation.
            /// </summary>
            internal bool Invoke(ref FlowStateMachine sm) => tryFinally(ref sm, body, compensation);
        }

        internal sealed partial class EnumeratorLoopBody
        {
            internal EnumeratorLoopBody(EdgeBody bodyFactory)
            {
                BodyFactory = bodyFactory;
            }

            public override UnitCode Invoke(IEnumerator<Tuple<int, int>> e)
            {
                // The per-item step applies the edge body to each pair that the enumerator yields.
                UnitCode step = new UnitCode(new PairIterationStep(BodyFactory, e).Invoke);
                // The while step repeats that per-item step for as long as the enumerator moves
                // on.
                return new UnitCode(new WhileEnumeratorStep(e, step).Invoke);
            }
        }

        /// <summary>The loop over the edge enumerator (JSON-LD).</summary>
        internal sealed class ForEachFactory : FSharpFunc<IEnumerator<Tuple<int, int>>, UnitCode>
        {
            public EdgeBody body;

            internal ForEachFactory(EdgeBody body)
            {
                this.body = body;
            }

            /// <summary>
            /// Builds a fresh loop body for the enumerator it receives, so each loop run has its
            /// own closures.
            /// </summary>
            public override UnitCode Invoke(IEnumerator<Tuple<int, int>> e) => new EnumeratorLoopBody(body).Invoke(e);
        }

        internal sealed class UsingStep
        {
            public IEnumerator<Tuple<int, int>> resource;
            public FSharpFunc<IEnumerator<Tuple<int, int>>, UnitCode> body;

            public UsingStep(IEnumerator<Tuple<int, int>> resource, FSharpFunc<IEnumerator<Tuple<int, int>>, UnitCode> body)
            {
                this.resource = resource;
                this.body = body;
            }

            /// <summary>
            /// The loop over the resource is built only when the step runs, and then runs on the
            /// same machine.
            /// </summary>
            internal bool Invoke(ref FlowStateMachine sm) => body.Invoke(resource).Invoke(ref sm);
        }

        internal sealed class DisposableResource
        {
            public IEnumerator<Tuple<int, int>> resource;

            public DisposableResource(IEnumerator<Tuple<int, int>> resource)
            {
                this.resource = resource;
            }

            internal bool Invoke(ref FlowStateMachine sm)
            {
                // Disposes the edge enumerator once the loop ends; a null one is skipped, and the
                // step always completes at once.
                resource?.Dispose();
                return true;
            }
        }

        /// <summary>Adds one flow edge to the JSON-LD builder.</summary>
        internal sealed class JsonLdBuildStep : OptimizedClosures.FSharpFunc<int, int, UnitCode>
        {
            public CodeGraphJsonLdBuilder builder;

            internal JsonLdBuildStep(CodeGraphJsonLdBuilder builder)
            {
                this.builder = builder;
            }

            public override UnitCode Invoke(int source, int target)
            {
                // One ProceduralFlow edge per pair, added to the shared builder without awaiting.
                builder.AddEdge(source, EdgeLabel.ProceduralFlow, target);
                return new UnitCode(CompleteCheck.Invoke);
            }
        }

        /// <summary>After the edges (JSON-LD): the frontier flags, the context, then the document.</summary>
        internal sealed class FrontierRdfWorkflow : FSharpFunc<Unit, FlowCode>
        {
            public ImmutableArray<Tuple<int, int>> frontierNodes;
            public bool includeContext;
            public ImmutableArray<GraphNodePath> contextNodePaths;
            public CodeGraphJsonLdBuilder builder;

            internal FrontierRdfWorkflow(ImmutableArray<Tuple<int, int>> frontierNodes, bool includeContext, ImmutableArray<GraphNodePath> contextNodePaths, CodeGraphJsonLdBuilder builder)
            {
                this.frontierNodes = frontierNodes;
                this.includeContext = includeContext;
                this.contextNodePaths = contextNodePaths;
                this.builder = builder;
            }

            public override FlowCode Invoke(Unit unitVar)
            {
                // Here the frontier flags come before the context triples, the reverse of the
                // Turtle order.
                foreach (Tuple<int, int> frontier in frontierNodes)
                    builder.AddToolFlag(frontier.Item1, ToolSemanticMeta.ToolLabel.Unexplored, true);
                // null is F#'s Unit value, so the context step runs at once inside this step.
                return new BuildWithContextStep(includeContext, contextNodePaths, builder).Invoke(null);
            }
        }

        /// <summary>The context triples when asked for, then the JSON-LD document.</summary>
        internal sealed partial class BuildWithContextStep
        {
            public override FlowCode Invoke(Unit unitVar)
            {
                // As on the Turtle path, context is added only when asked for and when paths are
                // present.
                if (includeContext && !contextNodePaths.IsEmpty)
                    builder.AddContextTriples(contextNodePaths);
                // The document is built from the builder only after all edges, flags and context
                // are in it.
                return new FlowCode(new GeneratedStep(new BuildResultStep(builder)).Invoke);
            }
        }
    }
}
