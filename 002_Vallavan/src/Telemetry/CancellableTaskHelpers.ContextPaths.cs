/*
 * Finds the shortest procedural path between two graph nodes as an asynchronous query and, when
 * asked, fetches context paths for the nodes on that path. ShortestPathQuery2 starts the path
 * search. BindPathStep passes the collected node ids to ContextualPathExpander, and
 * BindContextPaths passes the context result to PathTupleBuilder, which yields the node list
 * paired with the context paths. TupleAwaiterFunc and AsyncAwaiterFunc start such async
 * computations as tasks under a given token and return their awaiters. AwaitResumeStep and
 * ResultStep are steps of a resumable state machine: the first awaits a path outcome and either
 * continues at once or parks the machine, and the second stores the final RDF result.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Threading;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using Vallavan.Basis;
using Vallavan.Graph;
using Vallavan.Services.ModelContextProtocol.Data;
using PathOutcome = Microsoft.FSharp.Core.FSharpResult<int, System.Tuple<Vallavan.Services.ModelContextProtocol.Data.McpError, Microsoft.FSharp.Core.FSharpOption<string>>>;
using RdfResult = Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>;
using StateData = IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>;
using PathWithContext = System.Tuple<Microsoft.FSharp.Collections.FSharpList<int>, System.Collections.Immutable.ImmutableArray<Vallavan.Graph.GraphNodePath>>;

namespace Telemetry
{
    internal static partial class CancellableTaskHelpers
    {
        /// <summary>
        /// Resumable step that awaits a task yielding a PathOutcome, then resumes with code chosen
        /// by the continuation, which produces the RDF result.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class AwaitResumeStep
        {
            /// <summary>
            /// Called once per Invoke with the machine's cancellation token to obtain the awaiter.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<CancellationToken, TaskAwaiter<PathOutcome>> getAwaiter;

            /// <summary>
            /// Receives the awaited outcome, which is either an int on success or an McpError with
            /// an optional message, and returns the code to resume with.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<PathOutcome, ResumableCode<StateData, RdfResult>> continuation;

            public AwaitResumeStep(FSharpFunc<CancellationToken, TaskAwaiter<PathOutcome>> getAwaiter, FSharpFunc<PathOutcome, ResumableCode<StateData, RdfResult>> continuation)
            {
                this.getAwaiter = getAwaiter;
                this.continuation = continuation;
            }

            /// <summary>
            /// Returns true when this step, and whatever it continued into, finished synchronously.
            /// Returns false when the machine must suspend until the awaiter completes.
            /// </summary>
            internal bool Invoke(ref ResumableStateMachine<StateData> sm)
            {
                ref StateData data = ref sm.Data;
                // Cancellation is checked before the awaiter is created, so a cancelled machine
                // never asks for the awaited work.
                data.CancellationToken.ThrowIfCancellationRequested();
                // The awaiter sits in a ref cell so that the continuation, built before it is
                // known whether a suspension happens, reads this same awaiter later.
                FSharpRef<TaskAwaiter<PathOutcome>> node = new FSharpRef<TaskAwaiter<PathOutcome>>(
                    this.getAwaiter.Invoke(sm.Data.CancellationToken));
                ResumptionFunc<StateData> continuation = new ResumptionFunc<StateData>(new AwaitPathContinuation(this.continuation, node).Invoke);
                // An already completed awaiter is continued inline, which saves a suspend and
                // resume round trip.
                if (node.contents.IsCompleted)
                {
                    return continuation.Invoke(ref sm);
                }

                // The builder registers for completion through ResumptionData, and ResumptionFunc
                // is what runs on resumption, so both must be set before returning false.
                sm.ResumptionDynamicInfo.ResumptionData = (ICriticalNotifyCompletion)node.contents;
                sm.ResumptionDynamicInfo.ResumptionFunc = continuation;
                return false;
            }
        }

        /// <summary>
        /// Adapts an async computation into the token-to-awaiter function that AwaitResumeStep's
        /// getAwaiter expects.
        /// </summary>
        [Serializable]
        internal sealed class AsyncAwaiterFunc
            : FSharpFunc<CancellationToken, TaskAwaiter<PathOutcome>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<PathOutcome> asyncComputation;

            [DebuggerNonUserCode]
            internal AsyncAwaiterFunc(FSharpAsync<PathOutcome> asyncComputation)
            {
                this.asyncComputation = asyncComputation;
            }

            /// <summary>
            /// StartImmediateAsTask runs the computation on the calling thread until its first
            /// asynchronous wait, so work can begin before the awaiter is returned. The computation
            /// observes this token.
            /// </summary>
            public override TaskAwaiter<PathOutcome> Invoke(CancellationToken ct)
            {
                return FSharpAsync.StartImmediateAsTask<PathOutcome>(this.asyncComputation, FSharpOption<CancellationToken>.Some(ct)).GetAwaiter();
            }
        }

        /// <summary>
        /// Final state machine step that records a result computed in advance.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ResultStep
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public RdfResult value;

            public ResultStep(RdfResult value)
            {
                this.value = value;
            }

            /// <summary>
            /// Writing Result and returning true marks the machine as complete with this value.
            /// </summary>
            internal bool Invoke(ref ResumableStateMachine<StateData> sm)
            {
                sm.Data.Result = this.value;
                return true;
            }
        }

        /// <summary>
        /// Binder applied to the node ids of the found path: it optionally fetches context paths
        /// and pairs them with the ids.
        /// </summary>
        [Serializable]
        internal sealed class ContextualPathExpander
            : FSharpFunc<ImmutableArray<int>, FSharpAsync<PathWithContext>>
        {
            /// <summary>
            /// Captured from the creator and passed to ContextualizeNodesAsync; the token given to
            /// Invoke's async run is not used for that call.
            /// </summary>
            public CancellationToken Token;

            public ICodeGraphService graphService;

            public bool includeContext;

            [DebuggerNonUserCode]
            internal ContextualPathExpander(CancellationToken ct, ICodeGraphService graphService, bool includeContext)
            {
                this.Token = ct;
                this.graphService = graphService;
                this.includeContext = includeContext;
            }

            /// <summary>
            /// Example: with path 5, 2, 8 and includeContext true, the set {2, 5, 8} is sent for
            /// context, and the result pairs the list [5; 2; 8] with the returned paths. An empty
            /// path, or includeContext false, pairs the list with ImmutableArray.Empty.
            /// </summary>
            public override FSharpAsync<PathWithContext> Invoke(ImmutableArray<int> pathNodes)
            {
                // The ids go into an F# list that keeps path order for the returned tuple.
                FSharpList<int> nodeIds = SeqModule.ToList<int>((IEnumerable<int>)pathNodes);
                FSharpAsync<ImmutableArray<GraphNodePath>> contextualizeAsync;
                // TailOrNull is null only for the empty list, so this branch needs a non-empty
                // path as well as includeContext.
                if (this.includeContext && nodeIds.TailOrNull != null)
                {
                    // Passing the ids through an FSharpSet drops duplicates and sends them in
                    // ascending order rather than path order. The streamed GraphNodePath values
                    // are collected into one array.
                    contextualizeAsync = ChannelReader.toBlockAsync<GraphNodePath>(
                        this.graphService.ContextualizeNodesAsync(
                            DataStream<int>.Of((IEnumerable<int>)new FSharpSet<int>((IEnumerable<int>)nodeIds)),
                            FSharpOption<CancellationToken>.Some(this.Token)));
                }
                else
                {
                    // Delay postpones building the empty result until the async runs. The shared
                    // EmptyPathsDelay instance can be reused because it holds no state.
                    contextualizeAsync = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<ImmutableArray<GraphNodePath>>(EmptyPathsDelay.Instance);
                }

                // The mapper captures the ordered list, not the deduplicated set.
                FSharpFunc<ImmutableArray<GraphNodePath>, FSharpAsync<PathWithContext>> mapper = new PathTupleBuilder(nodeIds);
                // The context computation runs first and its array is bound into the mapper. If
                // that computation fails or is cancelled, the mapper never runs.
                return AsyncPrimitives.MakeAsync<PathWithContext>(new BindContextPaths(contextualizeAsync, mapper));
            }
        }

        /// <summary>
        /// Async bind step: runs the node id computation and feeds its array to the binder, whose
        /// async continues in the same activation.
        /// </summary>
        [Serializable]
        internal sealed class BindPathStep
            : FSharpFunc<AsyncActivation<PathWithContext>, AsyncReturn>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<ImmutableArray<int>> computation;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<ImmutableArray<int>, FSharpAsync<PathWithContext>> binder;

            [DebuggerNonUserCode]
            internal BindPathStep(FSharpAsync<ImmutableArray<int>> computation, FSharpFunc<ImmutableArray<int>, FSharpAsync<PathWithContext>> binder)
            {
                this.computation = computation;
                this.binder = binder;
            }

            public override AsyncReturn Invoke(AsyncActivation<PathWithContext> ctxt)
            {
                return AsyncPrimitives.Bind<PathWithContext, ImmutableArray<int>>(ctxt, this.computation, this.binder);
            }
        }

        /// <summary>
        /// Delayed async: the shortest path search starts only when this is invoked with unit, so
        /// building it does no work.
        /// </summary>
        [Serializable]
        internal sealed class ShortestPathQuery2
            : FSharpFunc<Unit, FSharpAsync<PathWithContext>>
        {
            public CancellationToken Token;

            public ICodeGraphService graphService;

            /// <summary>
            /// Passed as the search's start node; toNode is the end node.
            /// </summary>
            public int fromNode;

            public int toNode;

            public bool includeContext;

            [DebuggerNonUserCode]
            internal ShortestPathQuery2(CancellationToken ct, ICodeGraphService graphService, int fromNode, int toNode,
                          bool includeContext)
            {
                this.Token = ct;
                this.graphService = graphService;
                this.fromNode = fromNode;
                this.toNode = toNode;
                this.includeContext = includeContext;
            }

            /// <summary>
            /// Uses CodeGraphDetail.Procedural. The same token reaches both the search and the
            /// later context lookup.
            /// </summary>
            public override FSharpAsync<PathWithContext> Invoke(Unit unitVar)
            {
                // toBlockAsync gathers the streamed node ids into one array. An empty array
                // reaches the expander as is and yields empty context.
                FSharpAsync<ImmutableArray<int>> getResult =
                    ChannelReader.toBlockAsync<int>(
                        this.graphService.FindShortestPathAsync(this.fromNode, this.toNode, CodeGraphDetail.Procedural,
                                                                FSharpOption<CancellationToken>.Some(this.Token)));
                FSharpFunc<ImmutableArray<int>, FSharpAsync<PathWithContext>> binder =
                    new ContextualPathExpander(this.Token, this.graphService, this.includeContext);
                return AsyncPrimitives.MakeAsync<PathWithContext>(new BindPathStep(getResult, binder));
            }
        }

        /// <summary>
        /// Async body that completes at once with a fixed array of context paths.
        /// </summary>
        [Serializable]
        internal sealed class SuccessReturn
            : FSharpFunc<AsyncActivation<ImmutableArray<GraphNodePath>>, AsyncReturn>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public ImmutableArray<GraphNodePath> value;

            [DebuggerNonUserCode]
            internal SuccessReturn(ImmutableArray<GraphNodePath> value)
            {
                this.value = value;
            }

            public override AsyncReturn Invoke(AsyncActivation<ImmutableArray<GraphNodePath>> ctxt)
            {
                return AsyncActivation<ImmutableArray<GraphNodePath>>.Success(ctxt, this.value);
            }
        }

        /// <summary>
        /// Stateless delayed computation that yields no context paths; the expander uses it when
        /// context is off or the path is empty.
        /// </summary>
        [Serializable]
        internal sealed class EmptyPathsDelay
            : FSharpFunc<Unit, FSharpAsync<ImmutableArray<GraphNodePath>>>
        {
            [DebuggerNonUserCode]
            internal EmptyPathsDelay()
            {
            }

            public override FSharpAsync<ImmutableArray<GraphNodePath>> Invoke(Unit unitVar)
            {
                // Empty array rather than a default one, so callers can enumerate it without an
                // uninitialized-array error.
                ImmutableArray<GraphNodePath> contextPaths = ImmutableArray<GraphNodePath>.Empty;
                return AsyncPrimitives.MakeAsync<ImmutableArray<GraphNodePath>>(new SuccessReturn(contextPaths));
            }

            internal static readonly EmptyPathsDelay Instance = new EmptyPathsDelay();
        }

        /// <summary>
        /// Maps context paths to the final tuple of ordered node ids and those paths.
        /// </summary>
        [Serializable]
        internal sealed class PathTupleBuilder
            : FSharpFunc<ImmutableArray<GraphNodePath>, FSharpAsync<PathWithContext>>
        {
            public FSharpList<int> nodeIds;

            [DebuggerNonUserCode]
            internal PathTupleBuilder(FSharpList<int> nodeIds)
            {
                this.nodeIds = nodeIds;
            }

            public override FSharpAsync<PathWithContext> Invoke(ImmutableArray<GraphNodePath> contextPaths)
            {
                // Item1 holds the node ids in path order, and Item2 holds the context paths in the
                // order they were collected.
                PathWithContext result = new PathWithContext(this.nodeIds, contextPaths);
                return AsyncPrimitives.MakeAsync<PathWithContext>(new TupleSuccessReturn(result));
            }
        }

        /// <summary>
        /// Completes an activation at once with a tuple built in advance.
        /// </summary>
        [Serializable]
        internal sealed class TupleSuccessReturn
            : FSharpFunc<AsyncActivation<PathWithContext>, AsyncReturn>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public PathWithContext value;

            [DebuggerNonUserCode]
            internal TupleSuccessReturn(PathWithContext value)
            {
                this.value = value;
            }

            public override AsyncReturn Invoke(AsyncActivation<PathWithContext> ctxt)
            {
                return AsyncActivation<PathWithContext>.Success(ctxt, this.value);
            }
        }

        /// <summary>
        /// Bind step on context paths: runs the computation, then passes its array to the binder.
        /// </summary>
        [Serializable]
        internal sealed class BindContextPaths
            : FSharpFunc<AsyncActivation<PathWithContext>, AsyncReturn>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<ImmutableArray<GraphNodePath>> computation;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<ImmutableArray<GraphNodePath>, FSharpAsync<PathWithContext>> binder;

            [DebuggerNonUserCode]
            internal BindContextPaths(FSharpAsync<ImmutableArray<GraphNodePath>> computation, FSharpFunc<ImmutableArray<GraphNodePath>, FSharpAsync<PathWithContext>> binder)
            {
                this.computation = computation;
                this.binder = binder;
            }

            public override AsyncReturn Invoke(AsyncActivation<PathWithContext> ctxt)
            {
                return AsyncPrimitives.Bind<PathWithContext, ImmutableArray<GraphNodePath>>(ctxt, this.computation, this.binder);
            }
        }

        /// <summary>
        /// Counterpart of AsyncAwaiterFunc for the path-with-context tuple, so that computation can
        /// be awaited as a task.
        /// </summary>
        [Serializable]
        internal sealed class TupleAwaiterFunc
            : FSharpFunc<CancellationToken, TaskAwaiter<PathWithContext>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<PathWithContext> asyncComputation;

            [DebuggerNonUserCode]
            internal TupleAwaiterFunc(FSharpAsync<PathWithContext> asyncComputation)
            {
                this.asyncComputation = asyncComputation;
            }

            /// <summary>
            /// Each call starts a new run of the computation, immediately on the calling thread,
            /// under the given token.
            /// </summary>
            public override TaskAwaiter<PathWithContext> Invoke(CancellationToken ct)
            {
                return FSharpAsync.StartImmediateAsTask<PathWithContext>(this.asyncComputation, FSharpOption<CancellationToken>.Some(ct)).GetAwaiter();
            }
        }
    }
}
