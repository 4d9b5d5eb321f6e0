/*
 * Implements the node contextualization tool as resumable code steps run by a cancellable task
 * state machine, with each step returning a `Result` of `RdfOutput`.
 * `ContextualizeNodesComputation` wraps `ContextualizeNodesFlow` in a try-with, so failures become
 * `UnknownError` results and cancellation is rethrown. The flow first splits the requested ids
 * into valid, negative and unknown ones, and returns early on an empty request or on invalid
 * input. Otherwise it awaits the graph's context paths through `AwaitableContinuation`, and
 * `ResumableMoveNextInfo` resumes it when the task finishes. `RdfSerializationStep` then chains
 * loops over namespaces and unknown ids, which all write into one shared `StringBuilder` (Turtle)
 * or one shared `CodeGraphJsonLdBuilder` (JSON-LD), before a final step stores the output.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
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
using StateData = IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>;
using StateMachine = Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>>;
using ResultCode = Microsoft.FSharp.Core.CompilerServices.ResumableCode<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>, Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>;
using UnitCode = Microsoft.FSharp.Core.CompilerServices.ResumableCode<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>, Microsoft.FSharp.Core.Unit>;
using NodePaths = System.Collections.Immutable.ImmutableArray<Vallavan.Graph.GraphNodePath>;

namespace Telemetry
{
    // State-machine steps of the node contextualization tool: validates the
    // requested node ids, loads the context paths from the code graph and
    // renders them as Turtle or JSON-LD.
    internal static partial class RdfTaskStateMachines
    {
        /// <summary>
        /// Delays building a step: the generator is only called when the state machine reaches this
        /// point, not when the chain is assembled.
        /// </summary>
        internal sealed class GeneratorRunner
        {
            public FSharpFunc<Unit, ResultCode> generator;

            public GeneratorRunner(FSharpFunc<Unit, ResultCode> generator)
            {
                this.generator = generator;
            }

            internal bool Invoke(ref StateMachine sm)
            {
                // The unit argument is passed as null, which is how F# represents `()`. The code
                // the generator returns is run at once against the same state machine, and its
                // bool (completed or suspended) is passed through.
                return generator.Invoke(null).Invoke(ref sm);
            }
        }

        internal sealed partial class ResumableMoveNextInfo : ResumptionDynamicInfo<StateData>
        {
            public ResumptionFunc<StateData> initialResumptionFunc;

            /// <summary>
            /// Runs one resumption of the dynamic state machine. It is entered first to start the
            /// task and again by the method builder each time an awaited task completes.
            /// </summary>
            public override void MoveNext(ref StateMachine sm)
            {
                Exception failure = null;
                try
                {
                    // Clears any awaiter left by an earlier suspension. If the step suspends again
                    // it stores a fresh one, and a stale value here would be awaited a second
                    // time.
                    sm.ResumptionDynamicInfo.ResumptionData = null;
                    // True means the whole chain ran to its end and `sm.Data.Result` holds the
                    // final value. False means a step suspended and may have left its awaiter in
                    // `ResumptionData`.
                    if (ResumptionFunc(ref sm))
                    {
                        sm.Data.MethodBuilder.SetResult(sm.Data.Result);
                    }
                    else if (sm.ResumptionDynamicInfo.ResumptionData is ICriticalNotifyCompletion awaiter)
                    {
                        // Hands the awaiter and this state machine to the builder, which calls
                        // `MoveNext` again on completion. The replacement `ResumptionFunc` stored
                        // by `AwaitableContinuation` then picks up where the chain stopped.
                        sm.Data.MethodBuilder.AwaitOnCompleted(ref awaiter, ref sm);
                    }
                }
                catch (Exception ex)
                {
                    // Any exception escaping the steps is kept so the task faults instead of the
                    // exception leaving `MoveNext`. This includes cancellation rethrown by
                    // `ExceptionToFailureHandler`.
                    failure = ex;
                }

                if (failure == null)
                {
                    return;
                }
                // Runs only when a step threw. The task completes faulted with that exception, and
                // `SetResult` is not reached for this run.
                sm.Data.MethodBuilder.SetException(failure);
            }

            /// <summary>
            /// Forwards the boxed state machine to the builder, so later `AwaitOnCompleted` calls
            /// resume the same instance.
            /// </summary>
            public override void SetStateMachine(ref StateMachine sm, IAsyncStateMachine state)
            {
                sm.Data.MethodBuilder.SetStateMachine(state);
            }
        }

        /// <summary>
        /// Same delaying shape as `GeneratorRunner`. It lets `ContextualizeNodesComputation` defer
        /// building the flow until the try-with is already active.
        /// </summary>
        internal sealed class GeneratorInvoker
        {
            public FSharpFunc<Unit, ResultCode> generator;

            public GeneratorInvoker(FSharpFunc<Unit, ResultCode> generator)
            {
                this.generator = generator;
            }

            internal bool Invoke(ref StateMachine sm)
            {
                // Building the flow's code here, inside the try-with body, means exceptions thrown
                // while building it are caught by `ExceptionToFailureHandler` too. Examples are
                // the graph-service lookup and id validation.
                return generator.Invoke(null).Invoke(ref sm);
            }
        }

        /// <summary>
        /// Catch handler of the try-with. It turns ordinary exceptions into a failed result so the
        /// task still completes successfully, and lets cancellation propagate as an exception.
        /// </summary>
        internal sealed class ExceptionToFailureHandler : FSharpFunc<Exception, ResultCode>
        {
            internal ExceptionToFailureHandler()
            {
            }

            public override ResultCode Invoke(Exception ex)
            {
                // Cancellation is tested first, so a cancelled request faults or cancels the task
                // instead of reporting an `UnknownError` failure.
                if (!Vallavan.Basis.Ex.isCancel(ex))
                {
                    // The failure text is taken from the exception through `detailOf`. The error
                    // code is always `UnknownError`, whatever the exception type.
                    RdfResult failure = McpErrorModule.failureWith<McpData.RdfOutput>(McpErrorModule.detailOf(ex), McpError.UnknownError);
                    return new ResultCode(new FailureResultHolder(failure).Invoke);
                }
                // Rethrows with the original stack trace kept, so the cancellation seen by the
                // caller points to where it was raised.
                ExceptionDispatchInfo.Capture(ex).Throw();
                // Never reached, because `Throw` does not return. It only satisfies the method's
                // return type.
                return null;
            }

            /// <summary>
            /// Shared instance. The handler holds no state, so one object serves every request.
            /// </summary>
            internal static readonly ExceptionToFailureHandler Instance = new ExceptionToFailureHandler();
        }

        /// <summary>
        /// Binds a computation to its catch handler. `TryWithDynamic` runs the computation and
        /// hands any exception to the handler, whose code then produces the result in its place.
        /// </summary>
        internal sealed class TryWithHandler
        {
            public ResultCode computation;
            public FSharpFunc<Exception, ResultCode> catchHandler;

            public TryWithHandler(ResultCode computation, FSharpFunc<Exception, ResultCode> catchHandler)
            {
                this.computation = computation;
                this.catchHandler = catchHandler;
            }

            internal bool Invoke(ref StateMachine sm)
            {
                return ResumableCode.TryWithDynamic<StateData, RdfResult>(ref sm, computation, catchHandler);
            }
        }

        /// <summary>
        /// Entry computation of the tool, built from the tool, the request and its cancellation
        /// token. It produces the flow guarded by the exception handler.
        /// </summary>
        internal sealed class ContextualizeNodesComputation : FSharpFunc<Unit, ResultCode>
        {
            public ContextualizeNodesTool tool;
            public ContextualizeNodesMcpData.Request request;
            public CancellationToken ct;

            internal ContextualizeNodesComputation(ContextualizeNodesTool tool, ContextualizeNodesMcpData.Request request, CancellationToken ct)
            {
                this.tool = tool;
                this.request = request;
                this.ct = ct;
            }

            public override ResultCode Invoke(Unit unitVar)
            {
                // The flow object is created here, but its `Invoke` only runs when
                // `GeneratorInvoker` is executed inside the try-with.
                FSharpFunc<Unit, ResultCode> flow = new ContextualizeNodesFlow(tool, request, ct);
                ResultCode body = new ResultCode(new GeneratorInvoker(flow).Invoke);
                FSharpFunc<Exception, ResultCode> handler = ExceptionToFailureHandler.Instance;
                // The try-with is the outermost step, so every early return, the graph await and
                // the serialization all run under the same handler.
                return new ResultCode(new TryWithHandler(body, handler).Invoke);
            }
        }

        /// <summary>
        /// Validates the request and either returns a final result at once or starts the graph
        /// query and chains serialization onto it.
        /// </summary>
        internal sealed class ContextualizeNodesFlow : FSharpFunc<Unit, ResultCode>
        {
            public ContextualizeNodesTool tool;
            public ContextualizeNodesMcpData.Request request;
            public CancellationToken ct;

            internal ContextualizeNodesFlow(ContextualizeNodesTool tool, ContextualizeNodesMcpData.Request request, CancellationToken ct)
            {
                this.tool = tool;
                this.request = request;
                this.ct = ct;
            }

            public override ResultCode Invoke(Unit unitVar)
            {
                // The graph service is resolved before the empty-list check, so even an empty
                // request depends on this lookup succeeding.
                ICodeGraphService graphService = PrismToolServiceHelper.requireGraphService(tool.graphProvider);
                // Maps each id to itself, giving an `FSharpList` that holds the same ids in the
                // same order.
                FSharpList<int> nodeIds = ListModule.Map<int, int>(IdentityNodeIdMapper.Instance, request.nodeIds);
                // The format chosen here is used for the early empty result and for serialization,
                // so both branches agree.
                McpData.RdfFormat format = request.ActualFormat;

                // An empty request skips validation and the graph query entirely.
                if (nodeIds.IsEmpty)
                {
                    // Succeeds with an output built from the format and null content rather than
                    // failing.
                    RdfResult empty = RdfResult.NewSuccess(Analysis.RdfOutputFactory.Create(format, null));
                    return new ResultCode(new ResultHolder(empty).Invoke);
                }

                // Each id is checked on its own against the graph, and duplicates stay in both
                // lists. Example: [3; -1; 99; 3], with only 3 known to the graph, gives valid [3;
                // 3] and invalid [-1; 99].
                var (validIds, invalidIds) = ListModule.Partition<int>(new GraphNodeValidator(graphService), nodeIds);
                // The set removes repeated valid ids, so each node is queried once. In the
                // example, [3; 3] becomes {3}.
                FSharpSet<int> validSet = new FSharpSet<int>(validIds);
                // Repeats are removed from the invalid ids before they are split. Negative ones go
                // to `negativeIds`, and the remaining non-negative ones become `staleNodeIds`. In
                // the example this gives [-1] and [99].
                var (negativeIds, staleNodeIds) = ListModule.Partition<int>(NegativeIdPredicate.Instance, ListModule.Distinct<int>(invalidIds));

                // Any negative id fails the whole request, even when valid ids are present. This
                // check runs before the all-unknown check, so its message lists only the negative
                // ids.
                if (!negativeIds.IsEmpty)
                {
                    FSharpList<string> negativeTexts = ListModule.Map<int, string>(NodeIdToString.Instance, negativeIds);
                    // Example: negatives [-1; -7] give the text "-1, -7" in the failure message.
                    string negativeList = StringModule.Concat(", ", negativeTexts);
                    RdfResult invalid = McpErrorModule.failureWith<McpData.RdfOutput>("Invalid node IDs: " + negativeList, McpError.InvalidNodeId);
                    return new ResultCode(new InvalidNodeIdResultHolder(invalid).Invoke);
                }

                // Reached only with no negative ids. Non-negative unknown ids fail the request
                // only when not a single valid id is left. Otherwise they are carried into the
                // output, as with 99 in the example.
                if (validSet.IsEmpty)
                {
                    // These ids are non-negative and already distinct, so the list has no repeats.
                    FSharpList<string> staleTexts = ListModule.Map<int, string>(NodeIdFormatter.Instance, staleNodeIds);
                    string staleList = StringModule.Concat(", ", staleTexts);
                    RdfResult unknown = McpErrorModule.failureWith<McpData.RdfOutput>("Invalid node IDs: " + staleList, McpError.InvalidNodeId);
                    return new ResultCode(new EmptyResultHolder(unknown).Invoke);
                }

                // The graph query uses the request token and yields its context paths as a
                // channel. `toBlockAsync` gathers them into one `ImmutableArray`, and it only runs
                // when the starter below launches it.
                FSharpAsync<NodePaths> contextPaths = Vallavan.Basis.ChannelReader.toBlockAsync(
                    graphService.ContextualizeNodesAsync(DataStream<int>.Of(validSet), FSharpOption<CancellationToken>.Some(ct)));
                // Starts the async with the state machine's token at await time, not when the flow
                // is built.
                FSharpFunc<CancellationToken, TaskAwaiter<NodePaths>> getAwaiter = new ComputationTaskStarter(contextPaths);
                // Serialization receives the chosen format and the unknown ids, so those ids still
                // appear in the output next to the context paths.
                FSharpFunc<NodePaths, ResultCode> continuation = new RdfSerializationStep(format, staleNodeIds);
                // Awaits the context paths, then continues into serialization with the result.
                return new ResultCode(new AwaitableContinuation(getAwaiter, continuation).Invoke);
            }
        }

        /// <summary>
        /// Identity mapping kept as one shared, stateless instance.
        /// </summary>
        internal sealed class IdentityNodeIdMapper : FSharpFunc<int, int>
        {
            internal IdentityNodeIdMapper()
            {
            }

            public override int Invoke(int id)
            {
                return id;
            }

            internal static readonly IdentityNodeIdMapper Instance = new IdentityNodeIdMapper();
        }

        /// <summary>
        /// Final step for the empty-request case. It stores the result in the machine's data and
        /// reports completion.
        /// </summary>
        internal sealed class ResultHolder
        {
            public RdfResult value;

            public ResultHolder(RdfResult value)
            {
                this.value = value;
            }

            internal bool Invoke(ref StateMachine sm)
            {
                sm.Data.Result = value;
                // True tells the caller the step completed without suspending, so `MoveNext` calls
                // `SetResult` with the stored value.
                return true;
            }
        }

        /// <summary>
        /// Partition predicate bound to one graph service. It is called once per requested id,
        /// duplicates included.
        /// </summary>
        internal sealed class GraphNodeValidator : FSharpFunc<int, bool>
        {
            public ICodeGraphService graphService;

            internal GraphNodeValidator(ICodeGraphService graphService)
            {
                this.graphService = graphService;
            }

            public override bool Invoke(int id)
            {
                // Decides validity entirely through `isValidNodeId`. Which ids count as valid,
                // including negative ones, depends on that check.
                return PrismToolServiceHelper.isValidNodeId(graphService, id);
            }
        }

        /// <summary>
        /// Splits the invalid ids: those below zero are rejected outright, while zero and above
        /// count as unknown ids.
        /// </summary>
        internal sealed class NegativeIdPredicate : FSharpFunc<int, bool>
        {
            internal NegativeIdPredicate()
            {
            }

            public override bool Invoke(int id)
            {
                return id < 0;
            }

            internal static readonly NegativeIdPredicate Instance = new NegativeIdPredicate();
        }

        /// <summary>
        /// Formats negative ids for the error message.
        /// </summary>
        internal sealed class NodeIdToString : FSharpFunc<int, string>
        {
            internal NodeIdToString()
            {
            }

            public override string Invoke(int id)
            {
                // Invariant culture keeps the minus sign and digits the same whatever the host
                // culture, so messages are stable.
                return id.ToString(null, CultureInfo.InvariantCulture);
            }

            internal static readonly NodeIdToString Instance = new NodeIdToString();
        }

        /// <summary>
        /// Final step for the negative-id failure. It stores the result and completes at once.
        /// </summary>
        internal sealed class InvalidNodeIdResultHolder
        {
            public RdfResult value;

            public InvalidNodeIdResultHolder(RdfResult value)
            {
                this.value = value;
            }

            internal bool Invoke(ref StateMachine sm)
            {
                sm.Data.Result = value;
                return true;
            }
        }

        /// <summary>
        /// Formats the unknown ids for the all-unknown error message, with the same
        /// invariant-culture rule as `NodeIdToString`.
        /// </summary>
        internal sealed class NodeIdFormatter : FSharpFunc<int, string>
        {
            internal NodeIdFormatter()
            {
            }

            public override string Invoke(int id)
            {
                return id.ToString(null, CultureInfo.InvariantCulture);
            }

            internal static readonly NodeIdFormatter Instance = new NodeIdFormatter();
        }

        /// <summary>
        /// Final step for the case where no valid ids remain. It stores the failure and completes
        /// at once.
        /// </summary>
        internal sealed class EmptyResultHolder
        {
            public RdfResult value;

            public EmptyResultHolder(RdfResult value)
            {
                this.value = value;
            }

            internal bool Invoke(ref StateMachine sm)
            {
                sm.Data.Result = value;
                return true;
            }
        }

        /// <summary>
        /// Turns the graph query into a task awaiter, using the token it is given when it is
        /// called.
        /// </summary>
        internal sealed class ComputationTaskStarter : FSharpFunc<CancellationToken, TaskAwaiter<NodePaths>>
        {
            public FSharpAsync<NodePaths> asyncComputation;

            internal ComputationTaskStarter(FSharpAsync<NodePaths> asyncComputation)
            {
                this.asyncComputation = asyncComputation;
            }

            public override TaskAwaiter<NodePaths> Invoke(CancellationToken ct)
            {
                // `StartImmediateAsTask` runs the async on the current thread until its first
                // asynchronous wait. The query may therefore already be complete when the awaiter
                // is returned, and the caller checks `IsCompleted` for that fast path.
                return FSharpAsync.StartImmediateAsTask(asyncComputation, FSharpOption<CancellationToken>.Some(ct)).GetAwaiter();
            }
        }

        /// <summary>
        /// Chooses the output format and builds the rest of the chain from the context paths and
        /// the unknown ids.
        /// </summary>
        internal sealed class RdfSerializationStep : FSharpFunc<NodePaths, ResultCode>
        {
            public McpData.RdfFormat format;
            public FSharpList<int> staleNodeIds;

            internal RdfSerializationStep(McpData.RdfFormat format, FSharpList<int> staleNodeIds)
            {
                this.format = format;
                this.staleNodeIds = staleNodeIds;
            }

            public override ResultCode Invoke(NodePaths nodePaths)
            {
                UnitCode body;
                UnitCode compensation;
                UnitCode loop;
                ResultCode tail;

                // Only Turtle takes this branch. Any other format value falls through to JSON-LD.
                if (format == McpData.RdfFormat.Turtle)
                {
                    // One builder is shared by the namespace loop, the export step, the unknown-id
                    // loop and the final build step, and each appends to it in that order.
                    StringBuilder sb = new StringBuilder();
                    // Namespaces are appended before any triple, so the prefixes come ahead of the
                    // statements that use them.
                    IEnumerable<RdfNamespace> namespaces = RdfNamespaces.all;
                    FSharpFunc<RdfNamespace, UnitCode> appendNamespace = new TurtleAppender(sb);
                    // The enumerator is taken once and is shared by the loop body, the move-next
                    // condition and the step paired with it.
                    IEnumerator<RdfNamespace> namespaceEnumerator = namespaces.GetEnumerator();
                    FSharpFunc<IEnumerator<RdfNamespace>, UnitCode> namespaceLoop = new NamespaceBodyRunner(appendNamespace);
                    body = new UnitCode(new ResourceBodyBinder(namespaceEnumerator, namespaceLoop).Invoke);
                    compensation = new UnitCode(new ResourceHolder(namespaceEnumerator).Invoke);
                    // The namespace loop and its paired step form the first stage. `CombinedTasks`
                    // runs the export only after this stage completes.
                    loop = new UnitCode(new BodyCompensationPair(body, compensation).Invoke);
                    // The export step is delayed through `ResultGeneratorRunner`, so it reads the
                    // builder only after the namespace loop has filled it.
                    FSharpFunc<Unit, ResultCode> export = new TurtleExportStep(staleNodeIds, nodePaths, sb);
                    tail = new ResultCode(new ResultGeneratorRunner(export).Invoke);
                    // The result of the chain is whatever the export's final step stores.
                    return new ResultCode(new CombinedTasks(loop, tail).Invoke);
                }

                // JSON-LD uses no namespace loop. Context triples are added first, straight from
                // the paths, before any resumable step runs.
                CodeGraphJsonLdBuilder builder = new CodeGraphJsonLdBuilder();
                // Runs synchronously while the chain is built, so the context triples go in before
                // the unknown-id loop.
                builder.AddContextTriples(nodePaths);
                IEnumerable<int> staleIds = staleNodeIds;
                FSharpFunc<int, UnitCode> appendNode = new JsonLdNodeAppender(builder);
                // Unknown ids are walked in list order, each added to the same builder.
                IEnumerator<int> idEnumerator = staleIds.GetEnumerator();
                FSharpFunc<IEnumerator<int>, UnitCode> nodeLoop = new JsonLdBodyRunner(appendNode);
                body = new UnitCode(new JsonLdBodyBinder(idEnumerator, nodeLoop).Invoke);
                compensation = new UnitCode(new JsonLdResourceHolder(idEnumerator).Invoke);
                loop = new UnitCode(new JsonLdCompensationPair(body, compensation).Invoke);
                // Building is delayed until after the loop, so `Build` sees every added node.
                FSharpFunc<Unit, ResultCode> build = new JsonLdBuildStep(builder);
                tail = new ResultCode(new JsonLdGeneratorRunner(build).Invoke);
                // Runs the unknown-id loop first, then the build step that stores the JSON-LD
                // result.
                return new ResultCode(new JsonLdCombinedTasks(loop, tail).Invoke);
            }
        }

        /// <summary>
        /// Resumption after the graph await. It reads the paths and continues into serialization.
        /// </summary>
        internal sealed class AwaiterContinuation
        {
            public FSharpFunc<NodePaths, ResultCode> continuation;
            /// <summary>
            /// A shared cell holding the awaiter. `TaskAwaiter` is a struct, so the continuation
            /// and the suspension path must read the same stored value.
            /// </summary>
            public FSharpRef<TaskAwaiter<NodePaths>> awaiter;

            public AwaiterContinuation(FSharpFunc<NodePaths, ResultCode> continuation, FSharpRef<TaskAwaiter<NodePaths>> awaiter)
            {
                this.continuation = continuation;
                this.awaiter = awaiter;
            }

            internal bool Invoke(ref StateMachine sm)
            {
                // Called only once the task has completed, either on the fast path or after the
                // builder resumes the machine. `GetResult` rethrows a failed or cancelled query
                // here, inside the try-with.
                NodePaths nodePaths = awaiter.Value.GetResult();
                // Serialization runs in the same resumption, so its steps may complete the chain
                // or suspend again.
                return continuation.Invoke(nodePaths).Invoke(ref sm);
            }
        }

        /// <summary>
        /// Generic await step. It starts the task, runs the continuation at once if the task has
        /// already finished, and otherwise suspends the state machine.
        /// </summary>
        internal sealed class AwaitableContinuation
        {
            public FSharpFunc<CancellationToken, TaskAwaiter<NodePaths>> getAwaiter;
            public FSharpFunc<NodePaths, ResultCode> continuation;

            public AwaitableContinuation(FSharpFunc<CancellationToken, TaskAwaiter<NodePaths>> getAwaiter, FSharpFunc<NodePaths, ResultCode> continuation)
            {
                this.getAwaiter = getAwaiter;
                this.continuation = continuation;
            }

            internal bool Invoke(ref StateMachine sm)
            {
                // Throws before starting the query if the request was already cancelled. The
                // handler rethrows that cancellation, so no failure result is produced.
                sm.Data.CancellationToken.ThrowIfCancellationRequested();
                // The awaiter is created once and kept in a cell. The resume function therefore
                // reads the very awaiter that was registered with the builder.
                FSharpRef<TaskAwaiter<NodePaths>> awaiterRef = new FSharpRef<TaskAwaiter<NodePaths>>(getAwaiter.Invoke(sm.Data.CancellationToken));
                // Captures the continuation and the awaiter together, so resuming needs only the
                // state machine.
                ResumptionFunc<StateData> resume = new ResumptionFunc<StateData>(new AwaiterContinuation(continuation, awaiterRef).Invoke);
                // Completed-task fast path: no suspension and no builder callback, the
                // continuation runs at once.
                if (awaiterRef.Value.IsCompleted)
                {
                    return resume(ref sm);
                }
                // `MoveNext` finds this value as an `ICriticalNotifyCompletion` and registers the
                // machine for resumption.
                sm.ResumptionDynamicInfo.ResumptionData = awaiterRef.Value;
                sm.ResumptionDynamicInfo.ResumptionFunc = resume;
                // False marks a suspension. The next `MoveNext` calls `resume` through the
                // replaced `ResumptionFunc`.
                return false;
            }
        }

        internal sealed partial class TurtleAppender : FSharpFunc<RdfNamespace, UnitCode>
        {
            /// <summary>
            /// Builder shared with the Turtle export. Every namespace is appended to it, in
            /// enumeration order.
            /// </summary>
            public StringBuilder sb;

            internal TurtleAppender(StringBuilder sb)
            {
                this.sb = sb;
            }
        }

        /// <summary>
        /// One loop iteration. It passes the enumerator's current namespace to the per-namespace
        /// body.
        /// </summary>
        internal sealed class NamespaceBodyLoop
        {
            public FSharpFunc<RdfNamespace, UnitCode> body;
            public IEnumerator<RdfNamespace> e;

            public NamespaceBodyLoop(FSharpFunc<RdfNamespace, UnitCode> body, IEnumerator<RdfNamespace> e)
            {
                this.body = body;
                this.e = e;
            }

            internal bool Invoke(ref StateMachine sm)
            {
                // Reads `Current` only after the while condition has advanced the enumerator, so
                // the first iteration sees the first namespace.
                return body.Invoke(e.Current).Invoke(ref sm);
            }
        }

        /// <summary>
        /// While condition. Each call advances the shared enumerator, and the loop ends when it
        /// returns false.
        /// </summary>
        internal sealed class EnumeratorMoveNext : FSharpFunc<Unit, bool>
        {
            public IEnumerator<RdfNamespace> e;

            internal EnumeratorMoveNext(IEnumerator<RdfNamespace> e)
            {
                this.e = e;
            }

            public override bool Invoke(Unit unitVar0)
            {
                return e.MoveNext();
            }
        }

        /// <summary>
        /// Runs the namespace body for each item of the enumerator. `WhileDynamic` lets an
        /// iteration suspend and resume at the same position.
        /// </summary>
        internal sealed class NamespaceWhileLoop
        {
            public IEnumerator<RdfNamespace> e;
            public UnitCode body;

            public NamespaceWhileLoop(IEnumerator<RdfNamespace> e, UnitCode body)
            {
                this.e = e;
                this.body = body;
            }

            internal bool Invoke(ref StateMachine sm)
            {
                // The condition is a new wrapper around the same enumerator, so the condition and
                // the body move together.
                return ResumableCode.WhileDynamic<StateData>(ref sm, new EnumeratorMoveNext(e), body);
            }
        }

        /// <summary>
        /// Builds the while loop for an enumerator. It is given the enumerator later, by
        /// `ResourceBodyBinder`.
        /// </summary>
        internal sealed class NamespaceBodyRunner : FSharpFunc<IEnumerator<RdfNamespace>, UnitCode>
        {
            public FSharpFunc<RdfNamespace, UnitCode> body;

            internal NamespaceBodyRunner(FSharpFunc<RdfNamespace, UnitCode> body)
            {
                this.body = body;
            }

            public override UnitCode Invoke(IEnumerator<RdfNamespace> e)
            {
                // Each iteration reads `e.Current`, and the condition advances the same `e`.
                UnitCode step = new UnitCode(new NamespaceBodyLoop(body, e).Invoke);
                return new UnitCode(new NamespaceWhileLoop(e, step).Invoke);
            }
        }

        /// <summary>
        /// Supplies the already-created namespace enumerator to the loop builder when the step
        /// runs.
        /// </summary>
        internal sealed class ResourceBodyBinder
        {
            public IEnumerator<RdfNamespace> resource;
            public FSharpFunc<IEnumerator<RdfNamespace>, UnitCode> body;

            public ResourceBodyBinder(IEnumerator<RdfNamespace> resource, FSharpFunc<IEnumerator<RdfNamespace>, UnitCode> body)
            {
                this.resource = resource;
                this.body = body;
            }

            internal bool Invoke(ref StateMachine sm)
            {
                return body.Invoke(resource).Invoke(ref sm);
            }
        }

        internal sealed partial class ResourceHolder
        {
            /// <summary>
            /// Enumerator also held by the loop, so this step works on the same instance.
            /// </summary>
            public IEnumerator<RdfNamespace> resource;

            public ResourceHolder(IEnumerator<RdfNamespace> resource)
            {
                this.resource = resource;
            }
        }

        internal sealed partial class BodyCompensationPair
        {
            /// <summary>
            /// `body` is the full namespace loop. `compensation` is built around the same
            /// enumerator, and both make up the first stage of the Turtle chain.
            /// </summary>
            public UnitCode body;
            public UnitCode compensation;

            public BodyCompensationPair(UnitCode body, UnitCode compensation)
            {
                this.body = body;
                this.compensation = compensation;
            }
        }

        /// <summary>
        /// Delays the export step until the namespace loop before it has completed.
        /// </summary>
        internal sealed class ResultGeneratorRunner
        {
            public FSharpFunc<Unit, ResultCode> generator;

            public ResultGeneratorRunner(FSharpFunc<Unit, ResultCode> generator)
            {
                this.generator = generator;
            }

            internal bool Invoke(ref StateMachine sm)
            {
                return generator.Invoke(null).Invoke(ref sm);
            }
        }

        /// <summary>
        /// Sequences a unit step and a result step.
        /// </summary>
        internal sealed class CombinedTasks
        {
            public UnitCode task1;
            public ResultCode task2;

            public CombinedTasks(UnitCode task1, ResultCode task2)
            {
                this.task1 = task1;
                this.task2 = task2;
            }

            internal bool Invoke(ref StateMachine sm)
            {
                // `CombineDynamic` runs `task1` and starts `task2` only after `task1` completes,
                // including when `task1` suspends and resumes later.
                return ResumableCode.CombineDynamic<StateData, RdfResult>(ref sm, task1, task2);
            }
        }

        /// <summary>
        /// A step that does nothing and completes at once.
        /// </summary>
        internal static class ZeroStepCheck
        {
            internal static bool Invoke(ref StateMachine sm)
            {
                return true;
            }
        }

        /// <summary>
        /// Second Turtle stage: appends the context triples, then walks the unknown ids, then hands
        /// the builder to the final build step.
        /// </summary>
        internal sealed class TurtleExportStep : FSharpFunc<Unit, ResultCode>
        {
            public FSharpList<int> staleNodeIds;
            public NodePaths nodePaths;
            public StringBuilder sb;

            internal TurtleExportStep(FSharpList<int> staleNodeIds, NodePaths nodePaths, StringBuilder sb)
            {
                this.staleNodeIds = staleNodeIds;
                this.nodePaths = nodePaths;
                this.sb = sb;
            }

            /// <summary>
            /// Runs after every namespace has been appended to `sb`, since `CombinedTasks` starts
            /// it only once the namespace stage completes.
            /// </summary>
            public override ResultCode Invoke(Unit unitVar)
            {
                Vallavan.Basis.StringBuilderOperators.op_PlusDivideEquals<string>(sb, "");
                // Context triples go after the namespace prefixes and before any unknown-id
                // entries.
                CodeGraphTurtle.AppendContextTriples(sb, nodePaths);

                // Unknown ids come in the order the invalid-id partition produced, already without
                // repeats.
                IEnumerable<int> staleIds = staleNodeIds;
                FSharpFunc<int, UnitCode> appendNode = new NodeIdTurtleAppender(sb);
                IEnumerator<int> idEnumerator = staleIds.GetEnumerator();
                FSharpFunc<IEnumerator<int>, UnitCode> nodeLoop = new NodeIdBodyRunner(appendNode);
                // Same loop shape as the namespace stage, with ids in place of namespaces, over
                // one shared enumerator.
                UnitCode body = new UnitCode(new NodeIdBodyBinder(idEnumerator, nodeLoop).Invoke);
                UnitCode compensation = new UnitCode(new NodeIdResourceHolder(idEnumerator).Invoke);
                UnitCode loop = new UnitCode(new NodeIdBodyCompensationPair(body, compensation).Invoke);

                // The build step runs last, so it sees the prefixes, context triples and id
                // entries together.
                FSharpFunc<Unit, ResultCode> build = new TurtleBuildStep(sb);
                ResultCode tail = new ResultCode(new NodeIdGeneratorRunner(build).Invoke);
                // The chain's result is set by the build step once the id loop completes.
                return new ResultCode(new NodeIdCombinedTasks(loop, tail).Invoke);
            }
        }

        internal sealed partial class NodeIdTurtleAppender : FSharpFunc<int, UnitCode>
        {
            /// <summary>
            /// Turtle builder shared with the export and build steps. Each unknown id is appended
            /// to it in list order.
            /// </summary>
            public StringBuilder sb;

            internal NodeIdTurtleAppender(StringBuilder sb)
            {
                this.sb = sb;
            }
        }

        /// <summary>
        /// One iteration of the Turtle id loop. It passes the current id to the per-id body.
        /// </summary>
        internal sealed class NodeIdLoopBody
        {
            public FSharpFunc<int, UnitCode> body;
            public IEnumerator<int> e;

            public NodeIdLoopBody(FSharpFunc<int, UnitCode> body, IEnumerator<int> e)
            {
                this.body = body;
                this.e = e;
            }

            internal bool Invoke(ref StateMachine sm)
            {
                return body.Invoke(e.Current).Invoke(ref sm);
            }
        }

        /// <summary>
        /// While condition for the Turtle id loop. It advances the shared id enumerator.
        /// </summary>
        internal sealed class NodeIdMoveNext : FSharpFunc<Unit, bool>
        {
            public IEnumerator<int> e;

            internal NodeIdMoveNext(IEnumerator<int> e)
            {
                this.e = e;
            }

            public override bool Invoke(Unit unitVar0)
            {
                return e.MoveNext();
            }
        }

        /// <summary>
        /// Runs the per-id body while the enumerator has items. It can suspend and resume between
        /// iterations.
        /// </summary>
        internal sealed class NodeIdWhileLoop
        {
            public IEnumerator<int> e;
            public UnitCode body;

            public NodeIdWhileLoop(IEnumerator<int> e, UnitCode body)
            {
                this.e = e;
                this.body = body;
            }

            internal bool Invoke(ref StateMachine sm)
            {
                return ResumableCode.WhileDynamic<StateData>(ref sm, new NodeIdMoveNext(e), body);
            }
        }

        /// <summary>
        /// Builds the id loop for an enumerator given at run time by `NodeIdBodyBinder`.
        /// </summary>
        internal sealed class NodeIdBodyRunner : FSharpFunc<IEnumerator<int>, UnitCode>
        {
            public FSharpFunc<int, UnitCode> body;

            internal NodeIdBodyRunner(FSharpFunc<int, UnitCode> body)
            {
                this.body = body;
            }

            public override UnitCode Invoke(IEnumerator<int> e)
            {
                UnitCode step = new UnitCode(new NodeIdLoopBody(body, e).Invoke);
                return new UnitCode(new NodeIdWhileLoop(e, step).Invoke);
            }
        }

        /// <summary>
        /// Supplies the id enumerator created in `TurtleExportStep` to the loop builder.
        /// </summary>
        internal sealed class NodeIdBodyBinder
        {
            public IEnumerator<int> resource;
            public FSharpFunc<IEnumerator<int>, UnitCode> body;

            public NodeIdBodyBinder(IEnumerator<int> resource, FSharpFunc<IEnumerator<int>, UnitCode> body)
            {
                this.resource = resource;
                this.body = body;
            }

            internal bool Invoke(ref StateMachine sm)
            {
                return body.Invoke(resource).Invoke(ref sm);
            }
        }

        internal sealed partial class NodeIdResourceHolder
        {
            /// <summary>
            /// The same enumerator the id loop walks.
            /// </summary>
            public IEnumerator<int> resource;

            public NodeIdResourceHolder(IEnumerator<int> resource)
            {
                this.resource = resource;
            }
        }

        internal sealed partial class NodeIdBodyCompensationPair
        {
            /// <summary>
            /// `body` is the id loop. `compensation` is built around the same enumerator, and the
            /// pair forms the id stage of the Turtle export.
            /// </summary>
            public UnitCode body;
            public UnitCode compensation;

            public NodeIdBodyCompensationPair(UnitCode body, UnitCode compensation)
            {
                this.body = body;
                this.compensation = compensation;
            }
        }

        /// <summary>
        /// Delays the Turtle build step until the id loop has completed.
        /// </summary>
        internal sealed class NodeIdGeneratorRunner
        {
            public FSharpFunc<Unit, ResultCode> generator;

            public NodeIdGeneratorRunner(FSharpFunc<Unit, ResultCode> generator)
            {
                this.generator = generator;
            }

            internal bool Invoke(ref StateMachine sm)
            {
                return generator.Invoke(null).Invoke(ref sm);
            }
        }

        /// <summary>
        /// Runs the Turtle id loop, then the build step that produces the chain's result.
        /// </summary>
        internal sealed class NodeIdCombinedTasks
        {
            public UnitCode task1;
            public ResultCode task2;

            public NodeIdCombinedTasks(UnitCode task1, ResultCode task2)
            {
                this.task1 = task1;
                this.task2 = task2;
            }

            internal bool Invoke(ref StateMachine sm)
            {
                return ResumableCode.CombineDynamic<StateData, RdfResult>(ref sm, task1, task2);
            }
        }

        /// <summary>
        /// A step that does nothing and completes at once.
        /// </summary>
        internal static class NodeIdCompleteCheck
        {
            internal static bool Invoke(ref StateMachine sm)
            {
                return true;
            }
        }

        internal sealed partial class TurtleBuildStep : FSharpFunc<Unit, ResultCode>
        {
            /// <summary>
            /// The builder after every append. The final Turtle text is taken from it.
            /// </summary>
            public StringBuilder sb;

            internal TurtleBuildStep(StringBuilder sb)
            {
                this.sb = sb;
            }
        }

        /// <summary>
        /// Stores a ready result and reports completion.
        /// </summary>
        internal sealed class SuccessResultValue
        {
            public RdfResult value;

            public SuccessResultValue(RdfResult value)
            {
                this.value = value;
            }

            internal bool Invoke(ref StateMachine sm)
            {
                sm.Data.Result = value;
                return true;
            }
        }

        internal sealed partial class JsonLdNodeAppender : FSharpFunc<int, UnitCode>
        {
            /// <summary>
            /// JSON-LD builder that already holds the context triples. Each unknown id is added to
            /// it in list order.
            /// </summary>
            public CodeGraphJsonLdBuilder builder;

            internal JsonLdNodeAppender(CodeGraphJsonLdBuilder builder)
            {
                this.builder = builder;
            }
        }

        /// <summary>
        /// One iteration of the JSON-LD id loop. It passes the current id to the per-id body.
        /// </summary>
        internal sealed class JsonLdNodeLoopBody
        {
            public FSharpFunc<int, UnitCode> body;
            public IEnumerator<int> e;

            public JsonLdNodeLoopBody(FSharpFunc<int, UnitCode> body, IEnumerator<int> e)
            {
                this.body = body;
                this.e = e;
            }

            internal bool Invoke(ref StateMachine sm)
            {
                return body.Invoke(e.Current).Invoke(ref sm);
            }
        }

        /// <summary>
        /// While condition for the JSON-LD id loop. It advances the shared id enumerator.
        /// </summary>
        internal sealed class JsonLdMoveNext : FSharpFunc<Unit, bool>
        {
            public IEnumerator<int> e;

            internal JsonLdMoveNext(IEnumerator<int> e)
            {
                this.e = e;
            }

            public override bool Invoke(Unit unitVar0)
            {
                return e.MoveNext();
            }
        }

        /// <summary>
        /// Runs the per-id JSON-LD body while ids remain, resuming at the same position if an
        /// iteration suspends.
        /// </summary>
        internal sealed class JsonLdWhileLoop
        {
            public IEnumerator<int> e;
            public UnitCode body;

            public JsonLdWhileLoop(IEnumerator<int> e, UnitCode body)
            {
                this.e = e;
                this.body = body;
            }

            internal bool Invoke(ref StateMachine sm)
            {
                return ResumableCode.WhileDynamic<StateData>(ref sm, new JsonLdMoveNext(e), body);
            }
        }

        /// <summary>
        /// Builds the JSON-LD id loop for an enumerator given at run time by `JsonLdBodyBinder`.
        /// </summary>
        internal sealed class JsonLdBodyRunner : FSharpFunc<IEnumerator<int>, UnitCode>
        {
            public FSharpFunc<int, UnitCode> body;

            internal JsonLdBodyRunner(FSharpFunc<int, UnitCode> body)
            {
                this.body = body;
            }

            public override UnitCode Invoke(IEnumerator<int> e)
            {
                UnitCode step = new UnitCode(new JsonLdNodeLoopBody(body, e).Invoke);
                return new UnitCode(new JsonLdWhileLoop(e, step).Invoke);
            }
        }

        /// <summary>
        /// Supplies the id enumerator created in `RdfSerializationStep` to the JSON-LD loop
        /// builder.
        /// </summary>
        internal sealed class JsonLdBodyBinder
        {
            public IEnumerator<int> resource;
            public FSharpFunc<IEnumerator<int>, UnitCode> body;

            public JsonLdBodyBinder(IEnumerator<int> resource, FSharpFunc<IEnumerator<int>, UnitCode> body)
            {
                this.resource = resource;
                this.body = body;
            }

            internal bool Invoke(ref StateMachine sm)
            {
                return body.Invoke(resource).Invoke(ref sm);
            }
        }

        internal sealed partial class JsonLdResourceHolder
        {
            /// <summary>
            /// The same enumerator the JSON-LD loop walks.
            /// </summary>
            public IEnumerator<int> resource;

            public JsonLdResourceHolder(IEnumerator<int> resource)
            {
                this.resource = resource;
            }
        }

        internal sealed partial class JsonLdCompensationPair
        {
            /// <summary>
            /// `body` is the JSON-LD id loop. `compensation` is built around the same enumerator,
            /// and the pair is the first stage of the JSON-LD chain.
            /// </summary>
            public UnitCode body;
            public UnitCode compensation;

            public JsonLdCompensationPair(UnitCode body, UnitCode compensation)
            {
                this.body = body;
                this.compensation = compensation;
            }
        }

        /// <summary>
        /// Delays the JSON-LD build step until every unknown id has been added.
        /// </summary>
        internal sealed class JsonLdGeneratorRunner
        {
            public FSharpFunc<Unit, ResultCode> generator;

            public JsonLdGeneratorRunner(FSharpFunc<Unit, ResultCode> generator)
            {
                this.generator = generator;
            }

            internal bool Invoke(ref StateMachine sm)
            {
                return generator.Invoke(null).Invoke(ref sm);
            }
        }

        /// <summary>
        /// Runs the JSON-LD id loop, then the build step that stores the final output.
        /// </summary>
        internal sealed class JsonLdCombinedTasks
        {
            public UnitCode task1;
            public ResultCode task2;

            public JsonLdCombinedTasks(UnitCode task1, ResultCode task2)
            {
                this.task1 = task1;
                this.task2 = task2;
            }

            internal bool Invoke(ref StateMachine sm)
            {
                return ResumableCode.CombineDynamic<StateData, RdfResult>(ref sm, task1, task2);
            }
        }

        /// <summary>
        /// A step that does nothing and completes at once.
        /// </summary>
        internal static class JsonLdCompleteCheck
        {
            internal static bool Invoke(ref StateMachine sm)
            {
                return true;
            }
        }

        /// <summary>
        /// Last JSON-LD step. It builds the document once the context triples and unknown ids are
        /// all in the builder.
        /// </summary>
        internal sealed class JsonLdBuildStep : FSharpFunc<Unit, ResultCode>
        {
            public CodeGraphJsonLdBuilder builder;

            internal JsonLdBuildStep(CodeGraphJsonLdBuilder builder)
            {
                this.builder = builder;
            }

            public override ResultCode Invoke(Unit unitVar)
            {
                // `Build` is called once, after the loop, and its output is wrapped as a JSON-LD
                // success.
                RdfResult success = RdfResult.NewSuccess(McpData.RdfOutput.NewJsonLd(builder.Build()));
                return new ResultCode(new JsonLdResultHolder(success).Invoke);
            }
        }

        /// <summary>
        /// Stores the JSON-LD success as the state machine's result and completes.
        /// </summary>
        internal sealed class JsonLdResultHolder
        {
            public RdfResult value;

            public JsonLdResultHolder(RdfResult value)
            {
                this.value = value;
            }

            internal bool Invoke(ref StateMachine sm)
            {
                sm.Data.Result = value;
                return true;
            }
        }

        /// <summary>
        /// Stores the failure made by `ExceptionToFailureHandler` in place of any partial result,
        /// so the task completes normally with that failure.
        /// </summary>
        internal sealed class FailureResultHolder
        {
            public RdfResult value;

            public FailureResultHolder(RdfResult value)
            {
                this.value = value;
            }

            internal bool Invoke(ref StateMachine sm)
            {
                sm.Data.Result = value;
                return true;
            }
        }
    }
}
