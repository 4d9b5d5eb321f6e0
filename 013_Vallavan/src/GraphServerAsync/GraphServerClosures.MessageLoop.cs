/*
 * Turns each message handed to the graph server service into an F# async computation and supplies
 * a chain of closures that walks the service into a failed and then inactive state.
 * MessageProcessor matches the message case and copies that case's fields into locals. It delays a
 * case-specific work closure through DefaultAsyncBuilder.Delay and wraps the result in a
 * case-specific try-with closure via AsyncPrimitives.MakeAsync, so each kind of request has its
 * own failure handling around its reply. The failure chain runs in this order: FailureStatusUpdate
 * sets the status to Failed, then DeactivateAndResetStateAsync runs with its progress forwarded as
 * Recovering reports, then SetInactiveStatus marks the status Inactive. ProgressResetComputation
 * wraps that chain in ProtectedComputation, which records any exception on the same shared status
 * object instead of letting it escape.
 */
using System;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Basis;
using Agent = Vallavan.Basis.Agent;
using Vallavan.Graph;
using Vallavan.Graph.Server;
namespace GraphServerAsync
{
    internal static partial class GraphServerClosures
    {
        internal sealed partial class MessageProcessor : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            /// <summary>
            /// Service instance passed into every closure this class builds, so all handlers read
            /// and change the same service state, including its status.
            /// </summary>
            public GraphServerService @this;
            /// <summary>
            /// Message to dispatch; it is only inspected when Invoke runs, not when the processor
            /// is constructed.
            /// </summary>
            public GraphServerServiceMessage msg;
            internal MessageProcessor(GraphServerService @this, GraphServerServiceMessage msg)
            {
                this.@this = @this;
                this.msg = msg;
            }
            /// <summary>
            /// Each branch returns an async without starting it, and the work closure's own Invoke
            /// does not run until that async is started. The one exception is FindMinimalNodes,
            /// which does its work directly here.
            /// </summary>
            public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
                // Start is the only case that passes progress both to the work step and to its
                // try-with wrapper, so a failure can be reported on the progress channel as well
                // as through the reply.
                if (msg is GraphServerServiceMessage.Start start) {
                    var reply = start._reply;
                    var progress = start._progress;
                    var detail = start._detail;
                    var computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new StatusCheckStep(@this, reply, progress, detail));
                    return AsyncPrimitives.MakeAsync<Unit>(new StartTryWrapper(@this, reply, progress, computation));
                }
                else if (msg is GraphServerServiceMessage.Stop stop) {
                    var reply = stop._reply;
                    var progress = stop._progress;
                    var computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new DeactivateGraphClosure(@this, reply, progress));
                    // Unlike the reader cases below, this wrapper also receives the service, so
                    // its failure handling can reach service state as well as the reply.
                    return AsyncPrimitives.MakeAsync<Unit>(new TryWithFailureStep(@this, reply, computation));
                }
                else if (msg is GraphServerServiceMessage.FindNodes findNodes) {
                    var reply = findNodes._reply;
                    var readerStopToken = findNodes._readerStopToken;
                    var originNode = findNodes._originNode;
                    var limit = findNodes._limit;
                    var direction = findNodes._direction;
                    var detail = findNodes._detail;
                    // Every reader-style request carries its own readerStopToken, which is handed
                    // to the work closure alongside the query parameters.
                    var computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new StreamFlowsClosure(@this, reply, readerStopToken, originNode, limit, direction, detail));
                    // The try-with wrapper receives only the reply and the delayed computation, so
                    // a failure inside the stream closure is handled through the reply.
                    return AsyncPrimitives.MakeAsync<Unit>(new ReaderTryWithClosure(reply, computation));
                }
                else if (msg is GraphServerServiceMessage.FindMinimalNodes findMinimalNodes) {
                    var reply = findMinimalNodes._reply;
                    // The reply is failed right here, before any async work exists. Zero is
                    // returned so the message still completes normally and no exception reaches
                    // the caller of this processor.
                    reply.Fail(new CodeGraphServiceException("FindMinimalNodesAsync is not supported for Full-detail graphs yet — only Procedural detail is supported.", null));
                    return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                }
                else if (msg is GraphServerServiceMessage.ContextualizeNodes contextualizeNodes) {
                    var reply = contextualizeNodes._reply;
                    var readerStopToken = contextualizeNodes._readerStopToken;
                    var nodeStream = contextualizeNodes._nodeStream;
                    var computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new StreamNodePathsClosure(@this, reply, readerStopToken, nodeStream));
                    // ContextualizeNodes takes a stream of nodes instead of a single origin node,
                    // but follows the same delay-then-try-with pattern as the other reader cases.
                    return AsyncPrimitives.MakeAsync<Unit>(new NodePathReaderTryWithClosure(reply, computation));
                }
                else if (msg is GraphServerServiceMessage.FindGraphAsync findGraph) {
                    var reply = findGraph._reply;
                    var readerStopToken = findGraph._readerStopToken;
                    var originNode = findGraph._originNode;
                    var maxDepth = findGraph._maxDepth;
                    var limit = findGraph._limit;
                    var direction = findGraph._direction;
                    // maxDepth is passed together with limit and direction; FindGraphAsync is the
                    // only case here that carries a depth bound.
                    var computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new SearchPumpClosure(@this, reply, readerStopToken, originNode, maxDepth, limit, direction));
                    return AsyncPrimitives.MakeAsync<Unit>(new SearchStepReaderTryWithClosure(reply, computation));
                }
                else if (msg is GraphServerServiceMessage.FindImmediateInsightsAsync findImmediateInsights) {
                    var reply = findImmediateInsights._reply;
                    var baseObject = findImmediateInsights._baseObject;
                    var computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new InsightsCompletionClosure(@this, reply, baseObject));
                    return AsyncPrimitives.MakeAsync<Unit>(new TryWithInsightsClosure(reply, computation));
                }
                else if (msg is GraphServerServiceMessage.FindImmediateInsightsSingleAsync findSingleInsight) {
                    var reply = findSingleInsight._reply;
                    var query = findSingleInsight._query;
                    // The single-insight case carries a query rather than a base object and uses
                    // its own try-with wrapper type, separate from the one used by the
                    // multi-insight case.
                    var computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new CompleteQueryClosure(@this, reply, query));
                    return AsyncPrimitives.MakeAsync<Unit>(new TryWithImmutableInsightsClosure(reply, computation));
                }
                else if (msg is GraphServerServiceMessage.FindDeclarationInsightsAsync findDeclarationInsights) {
                    var reply = findDeclarationInsights._reply;
                    var declarations = findDeclarationInsights._declarations;
                    var computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new CompleteReplyFunc(@this, reply, declarations));
                    return AsyncPrimitives.MakeAsync<Unit>(new TryWithReplyFunc(reply, computation));
                }
                else if (msg is GraphServerServiceMessage.FindShortestPathAsync findShortestPath) {
                    var toNode = findShortestPath._toNode;
                    var reply = findShortestPath._reply;
                    var readerStopToken = findShortestPath._readerStopToken;
                    var fromNode = findShortestPath._fromNode;
                    var detail = findShortestPath._detail;
                    // The shortest-path step receives both endpoints plus the detail level, and
                    // the reader stop token sits between them in the argument list.
                    var computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new ShortestPathChannelStep(@this, toNode, reply, readerStopToken, fromNode, detail));
                    return AsyncPrimitives.MakeAsync<Unit>(new ShortestPathTryWith(reply, computation));
                }
                else if (msg is GraphServerServiceMessage.FindCommitsAsync findCommits) {
                    var reply = findCommits._reply;
                    var readerStopToken = findCommits._readerStopToken;
                    var originNode = findCommits._originNode;
                    var computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new CommitsChannelStep(@this, reply, readerStopToken, originNode));
                    return AsyncPrimitives.MakeAsync<Unit>(new CommitsTryWith(reply, computation));
                }
                else if (msg is GraphServerServiceMessage.FindRimdAsync findRimd) {
                    var table = findRimd._table;
                    var reply = findRimd._reply;
                    var readerStopToken = findRimd._readerStopToken;
                    var originNode = findRimd._originNode;
                    // The table from the message goes into the step first, ahead of the reply.
                    var computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new RimdingChannelStep(@this, table, reply, readerStopToken, originNode));
                    return AsyncPrimitives.MakeAsync<Unit>(new RimdingTryWith(reply, computation));
                }
                else if (msg is GraphServerServiceMessage.FindOnPremProcedureUsages findUsages) {
                    var reply = findUsages._reply;
                    var readerStopToken = findUsages._readerStopToken;
                    var computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new StartUsageChannel(@this, reply, readerStopToken));
                    return AsyncPrimitives.MakeAsync<Unit>(new ReplyTryWithAsync(reply, computation));
                }
                else {
                    // Every message type not matched above must be a SparqlQuery; any other case
                    // reaching this cast throws InvalidCastException.
                    var sparqlQuery = (GraphServerServiceMessage.SparqlQuery)msg;
                    var reply = sparqlQuery._reply;
                    var query = sparqlQuery._query;
                    var accept = sparqlQuery._accept;
                    // The accept value is passed through with the query so the execution step can
                    // choose the response form it produces.
                    var computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new ExecuteQueryReply(@this, reply, query, accept));
                    return AsyncPrimitives.MakeAsync<Unit>(new TrySparqlReplyAsync(reply, computation));
                }
            }
        }

        [Serializable]
        internal sealed partial class ExceptionStatusHandler : FSharpFunc<Exception, FSharpOption<FSharpAsync<Unit>>>
        {
            public GraphServerService @this;
            internal ExceptionStatusHandler(GraphServerService @this)
            {
                this.@this = @this;
            }

            /// <summary>
            /// Returning Some marks the exception as handled. TryWith then continues with the Zero
            /// computation, so the guarded async completes normally after the exception has been
            /// stored.
            /// </summary>
            public override FSharpOption<FSharpAsync<Unit>> Invoke(Exception x)
            {
                // Stores the exception on the shared status object, which is the only place this
                // handler leaves a trace of the failure.
                @this.status.addException(x);
                return FSharpOption<FSharpAsync<Unit>>.Some(ExtraTopLevelOperators.DefaultAsyncBuilder.Zero());
            }
        }

        [Serializable]
        internal sealed partial class ProtectedComputation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            public GraphServerService @this;
            public FSharpAsync<Unit> computation;
            internal ProtectedComputation(GraphServerService @this, FSharpAsync<Unit> computation)
            {
                this.@this = @this;
                this.computation = computation;
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                // Runs the computation under the caller's activation. Any exception it raises goes
                // to ExceptionStatusHandler, which records it on the status and completes instead
                // of rethrowing.
                return AsyncPrimitives.TryWith<Unit>(ctxt, computation, new ExceptionStatusHandler(@this));
            }
        }

        [Serializable]
        internal sealed partial class ProgressResetComputation : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            public GraphServerService @this;
            public IProgress<CodeGraphStartProgressInfo> progress;
            public FSharpOption<Exception> error;
            internal ProgressResetComputation(GraphServerService @this, IProgress<CodeGraphStartProgressInfo> progress, FSharpOption<Exception> error) { this.@this = @this; this.progress = progress; this.error = error; }

            /// <summary>
            /// The failure update is delayed, so no status change happens until the returned async
            /// is started. Wrapping it in ProtectedComputation means an exception anywhere in the
            /// Failed, deactivate, Inactive chain ends up on the status.
            /// </summary>
            public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
                var computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new FailureStatusUpdate(@this, progress, error));
                return AsyncPrimitives.MakeAsync<Unit>(new ProtectedComputation(@this, computation));
            }
        }

        /// <summary>
        /// Continuation that ignores its unit argument and hands back the same stored async every
        /// time it is called.
        /// </summary>
        [Serializable]
        internal sealed class ConstantComputation : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            public FSharpAsync<Unit> computation2;

            internal ConstantComputation(FSharpAsync<Unit> computation2)
            {
                this.computation2 = computation2;
            }

            public override FSharpAsync<Unit> Invoke(Unit unitVar0)
            {
                return computation2;
            }
        }

        /// <summary>
        /// Bind runs computation1 to completion and only then calls part2 with its unit result. If
        /// computation1 throws, part2 is never invoked.
        /// </summary>
        [Serializable]
        internal sealed class SequencedComputation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            public FSharpAsync<Unit> computation1;
            public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

            internal SequencedComputation(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
            {
                this.computation1 = computation1;
                this.part2 = part2;
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
            }
        }

        [Serializable]
        internal sealed partial class FailureStatusUpdate : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            public GraphServerService @this;
            public IProgress<CodeGraphStartProgressInfo> progress;
            public FSharpOption<Exception> error;
            internal FailureStatusUpdate(GraphServerService @this, IProgress<CodeGraphStartProgressInfo> progress, FSharpOption<Exception> error)
            {
                this.@this = @this;
                this.progress = progress;
                this.error = error;
            }

            /// <summary>
            /// The status is set to Failed immediately, before deactivation has even been
            /// requested, so observers see Failed while the reset is still running.
            /// </summary>
            public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
                FSharpAsync<Unit> computation;
                // An F# option's None is represented as null, so a null check is how the code
                // tells None from Some.
                if (error != null) {
                    // For example, error = Some(ex) gives status Failed carrying ex, while None
                    // gives Failed with no exception attached.
                    @this.status.Set(CodeGraphStatus.Failed, FSharpOption<Exception>.Some(error.Value), null);
                    computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                } else {
                    @this.status.Set(CodeGraphStatus.Failed, null, null);
                    computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                }
                // The deactivation is delayed, so DeactivateAndResetStateAsync is only called
                // after the Failed status has been set and the Zero computation has finished.
                var computation2 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new DeactivateAndResetComputation(@this, progress));
                FSharpFunc<Unit, FSharpAsync<Unit>> part2 = new ConstantComputation(computation2);
                // Status changes run in a fixed order: Failed first, then the deactivation and
                // reset, and finally Inactive.
                return AsyncPrimitives.MakeAsync<Unit>(new SequencedComputation(computation, part2));
            }
        }

        [Serializable]
        internal sealed partial class DeactivateAndResetComputation : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            public GraphServerService @this;
            public IProgress<CodeGraphStartProgressInfo> progress;
            internal DeactivateAndResetComputation(GraphServerService @this, IProgress<CodeGraphStartProgressInfo> progress)
            {
                this.@this = @this;
                this.progress = progress;
            }

            public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
                // Every ProgressInfo reported during the reset is wrapped as a Recovering
                // start-progress value and forwarded to the caller's progress sink. Progress<T>
                // captures the synchronization context that is current at construction and posts
                // callbacks to it.
                var recoveringProgress = new Progress<ProgressInfo>(new ProgressReporter(progress).Invoke);
                // The reset computation is created here and bound so that Inactive is set only
                // after it completes. If it throws, SetInactiveStatus never runs and the status
                // stays Failed.
                var computation = @this.DeactivateAndResetStateAsync(recoveringProgress);
                return AsyncPrimitives.MakeAsync<Unit>(new InactivateThenComputation(@this, computation));
            }
        }

        [Serializable]
        internal sealed class ProgressReporter
        {
            public IProgress<CodeGraphStartProgressInfo> progress;

            public ProgressReporter(IProgress<CodeGraphStartProgressInfo> progress)
            {
                this.progress = progress;
            }

            internal void Invoke(ProgressInfo x)
            {
                // Wraps each reset progress value in the Recovering union case, so the caller
                // receives it through the same start-progress channel it already uses.
                progress.Report(CodeGraphStartProgressInfo.NewRecovering(x));
            }
        }

        [Serializable]
        internal sealed partial class SetInactiveStatus : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            public GraphServerService @this;
            internal SetInactiveStatus(GraphServerService @this)
            {
                this.@this = @this;
            }

            /// <summary>
            /// Runs as the Bind continuation after the deactivation succeeds, which makes Inactive
            /// the final status of the recovery chain.
            /// </summary>
            public override FSharpAsync<Unit> Invoke(Unit _arg13)
            {
                @this.status.Set(CodeGraphStatus.Inactive, null, null);
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
        }

        [Serializable]
        internal sealed partial class InactivateThenComputation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            public GraphServerService @this;
            public FSharpAsync<Unit> computation;
            internal InactivateThenComputation(GraphServerService @this, FSharpAsync<Unit> computation)
            {
                this.@this = @this;
                this.computation = computation;
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                // The computation passed in must finish without throwing for the Inactive status
                // to be written.
                return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, new SetInactiveStatus(@this));
            }
        }

        [Serializable]
        internal sealed partial class FailureReplyState : FSharpFunc<Exception, FSharpOption<FSharpAsync<Unit>>>
        {
            /// <summary>
            /// Exception-handler closure state: it keeps the service, the Start reply and the
            /// progress sink together so a failure can be surfaced through the reply, through
            /// progress, or through service state.
            /// </summary>
            public GraphServerService @this;
            public Agent.Reply<Unit> reply;
            public IProgress<CodeGraphStartProgressInfo> progress;
            internal FailureReplyState(GraphServerService @this, Agent.Reply<Unit> reply, IProgress<CodeGraphStartProgressInfo> progress)
            {
                this.@this = @this;
                this.reply = reply;
                this.progress = progress;
            }
        }
    }
}
