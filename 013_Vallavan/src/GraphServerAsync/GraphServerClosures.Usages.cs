/*
 * These closures are the compiled form of F# async workflows for a graph server. They answer agent
 * requests for on-prem procedure usages and for raw SPARQL queries, and they handle errors along
 * the way. For usages, StartUsageChannel checks that the service is Active and creates a channel.
 * It starts a child task that runs the usages query, turns the parsed SPARQL rows into usages and
 * writes them to the channel, then replies with the channel's reader. ExecuteQueryReply likewise
 * completes its reply from a child query. The try-with wrappers turn thrown exceptions into reply
 * failures or discard them, and SetFailedStatus marks the service Failed.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Channels;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using App.Comparison;
using Vallavan.Graph;
using Vallavan.Graph.Server;
using Vallavan.Graph.Sparql;

namespace GraphServerAsync {
    
    internal static partial class GraphServerClosures {

        internal sealed partial class FailReplyHandler : FSharpFunc<Exception, FSharpOption<FSharpAsync<Unit>>> {
            internal FailReplyHandler(Vallavan.Basis.Agent.Reply<ChannelReader<OnPremProcedureUsage>> reply) {
                this.reply = reply;
            }
            /// <summary>
            /// Passes the exception to the reply's Fail, then returns Some of an empty async so
            /// TryWith treats the exception as handled and the workflow ends with unit instead of
            /// rethrowing.
            /// </summary>
            public override FSharpOption<FSharpAsync<Unit>> Invoke(Exception x) {
                reply.Fail(x);
                return FSharpOption<FSharpAsync<Unit>>.Some(ExtraTopLevelOperators.DefaultAsyncBuilder.Zero());
            }
        }

        /// <summary>
        /// Runs the stored computation under TryWith with FailReplyHandler, so an exception becomes
        /// a failed reply for the waiting caller rather than an exception in the agent loop.
        /// </summary>
        internal sealed class ReplyTryWithAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
            public Vallavan.Basis.Agent.Reply<ChannelReader<OnPremProcedureUsage>> reply;
            public FSharpAsync<Unit> computation;
            internal ReplyTryWithAsync(Vallavan.Basis.Agent.Reply<ChannelReader<OnPremProcedureUsage>> reply, FSharpAsync<Unit> computation) {
                this.reply = reply;
                this.computation = computation;
            }
            /// <summary>
            /// The reply failure happens inside the handler, so any exception from the computation
            /// is reported through the same reply object.
            /// </summary>
            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
                return AsyncPrimitives.TryWith<Unit>(ctxt, computation, new FailReplyHandler(reply));
            }
        }

        /// <summary>
        /// Builds the async that answers a usages request. The reply carries a ChannelReader, and
        /// rows may still be arriving when the caller gets it.
        /// </summary>
        internal sealed class StartUsageChannel : FSharpFunc<Unit, FSharpAsync<Unit>> {
            public GraphServerService @this;
            public Vallavan.Basis.Agent.Reply<ChannelReader<OnPremProcedureUsage>> reply;
            public FSharpOption<CancellationToken> readerStopToken;
            internal StartUsageChannel(GraphServerService @this, Vallavan.Basis.Agent.Reply<ChannelReader<OnPremProcedureUsage>> reply, FSharpOption<CancellationToken> readerStopToken) { this.@this = @this; this.reply = reply; this.readerStopToken = readerStopToken; }
            public override FSharpAsync<Unit> Invoke(Unit unitVar) {
                CodeGraphStatusRelay statusRelay = this.@this.status;
                // The status check runs before the channel or query is created, so if it throws,
                // nothing is started and nothing is written.
                CodeGraphServiceStatusAssertionException.Assert(CodeGraphStatus.Active, statusRelay.status);
                // The channel is unbounded, so the writer never waits on a slow reader; unread
                // usages stay in memory instead.
                Channel<OnPremProcedureUsage> channel = Channel.CreateUnbounded<OnPremProcedureUsage>();
                // delay defers building the query sequence until it is enumerated, which happens
                // only when writeAll runs in the child.
                IAsyncEnumerable<OnPremProcedureUsage> usages = FSharp.Control.AsyncSeq.delay<OnPremProcedureUsage>(new ExecuteUsagesQuery(this.@this));
                // When the caller gave no stop token, CancellationToken.None is used, and the
                // reader-side token adds no cancellation.
                CancellationToken stopToken = readerStopToken != null ? readerStopToken.Value : CancellationToken.None;
                IAsyncEnumerable<OnPremProcedureUsage> cancelableUsages = Vallavan.Basis.AsyncSeq.alsoCancelableBy<OnPremProcedureUsage>(stopToken, usages);
                ChannelWriter<OnPremProcedureUsage> writer = channel.Writer;
                // writeToChannel and withCompletion are given the same writer, so the completion
                // wrapping covers the whole write of the cancelable usages.
                FSharpAsync<Unit> writeAll = Vallavan.Basis.ChannelWriter.withCompletion<OnPremProcedureUsage>(writer, Vallavan.Basis.AsyncSeq.writeToChannel<OnPremProcedureUsage>(writer, cancelableUsages));
                // StartChild starts writeAll as a child and Ignore drops the handle it returns.
                // computation therefore finishes once the child has started, not when writing
                // ends, and the reply below does not wait for the query.
                FSharpAsync<Unit> computation = FSharpAsync.Ignore<FSharpAsync<Unit>>(FSharpAsync.StartChild<Unit>(writeAll, null));
                // The reply is sent only after the child has started, which is the order
                // ReplyChannelAfterStart binds.
                return AsyncPrimitives.MakeAsync<Unit>(new ReplyChannelAfterStart(reply, channel, computation));
            }
        }

        /// <summary>
        /// Maps one SPARQL result to zero or one usage, so malformed rows are dropped from the
        /// stream instead of ending it.
        /// </summary>
        internal sealed class VariablesResultToUsage : FSharpFunc<SparqlResult, IAsyncEnumerable<OnPremProcedureUsage>> {
            internal VariablesResultToUsage() {
            }
            public override IAsyncEnumerable<OnPremProcedureUsage> Invoke(SparqlResult result) {
                // Any result that is not a Variables binding row yields an empty sequence.
                if (!(result is SparqlResult.Variables variablesVar)) {
                    return FSharp.Control.AsyncSeq.empty<OnPremProcedureUsage>();
                }
                SparqlVariableBindings variables = variablesVar.item;
                RdfValue usageValue = variables.Item("usage");
                RdfValue declarationValue = variables.Item("declaration");
                RdfValue isObjectScopeValue = variables.Item("isObjectScope");
                // A row is used only when usage and declaration both give a number through
                // GetUriNumber and isObjectScope is a literal; otherwise the row yields nothing.
                FSharpOption<int> usage = GraphServerMessageOps.GetUriNumber(usageValue);
                if (usage != null) {
                    FSharpOption<int> declaration = GraphServerMessageOps.GetUriNumber(declarationValue);
                    if (declaration != null && isObjectScopeValue is RdfValue.Literal literal) {
                        RdfLiteral isObjectScope = literal.item;
                        // The constructor takes declaration first, then usage, the reverse of the
                        // read order. bool.Parse accepts "true"/"false" in any case; other text
                        // throws FormatException, which is raised while the sequence is
                        // enumerated.
                        return FSharp.Control.AsyncSeq.singleton<OnPremProcedureUsage>(new OnPremProcedureUsage(declaration.Value, usage.Value, bool.Parse(isObjectScope.literalValue)));
                    }
                }
                return FSharp.Control.AsyncSeq.empty<OnPremProcedureUsage>();
            }
            /// <summary>
            /// The mapper keeps no state, so one shared instance is reused.
            /// </summary>
            internal static readonly VariablesResultToUsage Variables = new VariablesResultToUsage();
        }

        internal sealed class ResultsStreamToUsages : FSharpFunc<SparqlResultsStream, IAsyncEnumerable<OnPremProcedureUsage>> {
            internal ResultsStreamToUsages() {
            }
            public override IAsyncEnumerable<OnPremProcedureUsage> Invoke(SparqlResultsStream resultsStream) {
                // Parses the JSON result stream as an async sequence and flattens each row's
                // zero-or-one usages into a single sequence of usages.
                return FSharp.Control.AsyncSeq.collect<SparqlResult, OnPremProcedureUsage>(VariablesResultToUsage.Variables, SparqlResultSetJsonParser.parseResultSetAsync(resultsStream));
            }
            internal static readonly ResultsStreamToUsages Streams = new ResultsStreamToUsages();
        }

        internal sealed class ExecuteUsagesQuery : FSharpFunc<Unit, IAsyncEnumerable<OnPremProcedureUsage>> {
            public GraphServerService @this;

            internal ExecuteUsagesQuery(GraphServerService @this) { this.@this = @this; }
            public override IAsyncEnumerable<OnPremProcedureUsage> Invoke(Unit unitVar) {
                // Bind waits for the HTTP request to produce the result stream, then continues
                // with parsing. The usages query text comes from SparqlQueries.onPremUsagesQuery.
                return FSharp.Control.AsyncSeqExtensions.asyncSeq.Bind<SparqlResultsStream, OnPremProcedureUsage>(this.@this.sparqlClient.Value.ExecuteSparqlAcceptJsonAsync(SparqlQueries.onPremUsagesQuery.byv), ResultsStreamToUsages.Streams);
            }
        }

        internal sealed class ReplyWithChannelReader : FSharpFunc<Unit, FSharpAsync<Unit>> {
            public Vallavan.Basis.Agent.Reply<ChannelReader<OnPremProcedureUsage>> reply;
            public Channel<OnPremProcedureUsage> channel;
            internal ReplyWithChannelReader(Vallavan.Basis.Agent.Reply<ChannelReader<OnPremProcedureUsage>> reply, Channel<OnPremProcedureUsage> channel) {
                this.reply = reply;
                this.channel = channel;
            }
            /// <summary>
            /// Gives the caller the reader end of the channel while the child task keeps the writer
            /// end.
            /// </summary>
            public override FSharpAsync<Unit> Invoke(Unit unitVar) {
                reply.Ok(channel.Reader);
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
        }

        internal sealed class ReplyChannelAfterStart : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
            public Vallavan.Basis.Agent.Reply<ChannelReader<OnPremProcedureUsage>> reply;
            public Channel<OnPremProcedureUsage> channel;
            public FSharpAsync<Unit> computation;
            internal ReplyChannelAfterStart(Vallavan.Basis.Agent.Reply<ChannelReader<OnPremProcedureUsage>> reply, Channel<OnPremProcedureUsage> channel, FSharpAsync<Unit> computation) {
                this.reply = reply;
                this.channel = channel;
                this.computation = computation;
            }
            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
                // Runs computation, which only starts the writer child, then continues with
                // ReplyWithChannelReader, fixing the order start-then-reply.
                return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, new ReplyWithChannelReader(reply, channel));
            }
        }

        internal sealed class FailSparqlReply : FSharpFunc<Exception, FSharpOption<FSharpAsync<Unit>>> {
            public Vallavan.Basis.Agent.Reply<SparqlResultsStream> reply;
            internal FailSparqlReply(Vallavan.Basis.Agent.Reply<SparqlResultsStream> reply) {
                this.reply = reply;
            }
            /// <summary>
            /// This is the same handled-exception pattern as FailReplyHandler, but for a reply that
            /// expects a SparqlResultsStream.
            /// </summary>
            public override FSharpOption<FSharpAsync<Unit>> Invoke(Exception x) {
                reply.Fail(x);
                return FSharpOption<FSharpAsync<Unit>>.Some(ExtraTopLevelOperators.DefaultAsyncBuilder.Zero());
            }
        }

        internal sealed class TrySparqlReplyAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
            public Vallavan.Basis.Agent.Reply<SparqlResultsStream> reply;
            public FSharpAsync<Unit> computation;
            internal TrySparqlReplyAsync(Vallavan.Basis.Agent.Reply<SparqlResultsStream> reply, FSharpAsync<Unit> computation) {
                this.reply = reply;
                this.computation = computation;
            }
            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
                // Exceptions from computation fail the SPARQL reply instead of leaving the
                // requester waiting.
                return AsyncPrimitives.TryWith<Unit>(ctxt, computation, new FailSparqlReply(reply));
            }
        }

        /// <summary>
        /// Builds the async that answers a raw query request with the requested result formats,
        /// after checking that the service is Active.
        /// </summary>
        internal sealed class ExecuteQueryReply : FSharpFunc<Unit, FSharpAsync<Unit>> {
            public GraphServerService @this;
            public Vallavan.Basis.Agent.Reply<SparqlResultsStream> reply;
            public string query;
            public FSharpSet<SparqlResultsFormat> accept;

            internal ExecuteQueryReply(GraphServerService @this, Vallavan.Basis.Agent.Reply<SparqlResultsStream> reply, string query, FSharpSet<SparqlResultsFormat> accept) { this.@this = @this; this.reply = reply; this.query = query; this.accept = accept; }
            public override FSharpAsync<Unit> Invoke(Unit unitVar) {
                CodeGraphStatusRelay statusRelay = this.@this.status;
                CodeGraphServiceStatusAssertionException.Assert(CodeGraphStatus.Active, statusRelay.status);
                SparqlHttpClient sparqlClient = this.@this.sparqlClient.Value;
                // completeAsync ties the reply to the outcome of ExecuteQueryAsync, so the reply
                // is settled by the query task, not by this closure.
                FSharpAsync<Unit> complete = Vallavan.Basis.Agent.ReplyModule.completeAsync<SparqlResultsStream>(reply, sparqlClient.ExecuteQueryAsync(query, accept));
                // As in StartUsageChannel, the query runs as a started child whose handle is
                // discarded, so this workflow returns once the child is launched.
                FSharpAsync<Unit> computation = FSharpAsync.Ignore<FSharpAsync<Unit>>(FSharpAsync.StartChild<Unit>(complete, null));
                return AsyncPrimitives.MakeAsync<Unit>(new BindUnitAsync(computation));
            }
        }

        internal sealed class SuccessUnitActivation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
            internal SuccessUnitActivation() {
            }
            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
                // null is how compiled F# represents the unit value, so this completes the
                // activation with unit.
                return AsyncActivation<Unit>.Success(ctxt, null);
            }
            internal static readonly SuccessUnitActivation Success = new SuccessUnitActivation();
        }

        internal sealed class UnitAsyncFactory2 : FSharpFunc<Unit, FSharpAsync<Unit>> {
            internal UnitAsyncFactory2() {
            }
            /// <summary>
            /// Wraps the shared success activation as a ready-made async; it is used as the final
            /// continuation in BindUnitAsync.
            /// </summary>
            public override FSharpAsync<Unit> Invoke(Unit unitVar) {
                return AsyncPrimitives.MakeAsync<Unit>(SuccessUnitActivation.Success);
            }
            internal static readonly UnitAsyncFactory2 Lifted = new UnitAsyncFactory2();
        }

        internal sealed class BindUnitAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
            public FSharpAsync<Unit> computation;
            internal BindUnitAsync(FSharpAsync<Unit> computation) {
                this.computation = computation;
            }
            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
                // Runs computation and then the no-op continuation, so the result is unit once
                // computation (here, starting the child) has finished.
                return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, UnitAsyncFactory2.Lifted);
            }
        }

        internal sealed class SetFailedStatus : FSharpFunc<Unit, FSharpAsync<Vallavan.Basis.Agent.ErrorDirective>> {
            public GraphServerService @this;
            public Exception ex;

            internal SetFailedStatus(GraphServerService @this, Exception ex) { this.@this = @this; this.ex = ex; }
            public override FSharpAsync<Vallavan.Basis.Agent.ErrorDirective> Invoke(Unit unitVar) {
                // Records Failed together with the exception; the null third argument is an F#
                // None.
                this.@this.status.Set(CodeGraphStatus.Failed, FSharpOption<Exception>.Some(ex), null);
                // The Fail directive is returned after the status is set, so anything reading the
                // status can already see Failed when the agent acts on the directive.
                Vallavan.Basis.Agent.ErrorDirective directive = Vallavan.Basis.Agent.ErrorDirective.Fail;
                return AsyncPrimitives.MakeAsync<Vallavan.Basis.Agent.ErrorDirective>(new ErrorDirectiveActivation(directive));
            }
        }

        internal sealed class ErrorDirectiveActivation : FSharpFunc<AsyncActivation<Vallavan.Basis.Agent.ErrorDirective>, AsyncReturn> {
            public Vallavan.Basis.Agent.ErrorDirective value;
            internal ErrorDirectiveActivation(Vallavan.Basis.Agent.ErrorDirective value) {
                this.value = value;
            }
            public override AsyncReturn Invoke(AsyncActivation<Vallavan.Basis.Agent.ErrorDirective> ctxt) {
                // Completes at once with the stored directive; no work is done at activation time.
                return AsyncActivation<Vallavan.Basis.Agent.ErrorDirective>.Success(ctxt, value);
            }
        }

        internal sealed class SwallowExceptionHandler : FSharpFunc<Exception, FSharpOption<FSharpAsync<Unit>>> {
            internal SwallowExceptionHandler() {
            }
            /// <summary>
            /// Discards every exception and ends with unit; nothing is logged or rethrown here.
            /// </summary>
            public override FSharpOption<FSharpAsync<Unit>> Invoke(Exception x) {
                return FSharpOption<FSharpAsync<Unit>>.Some(ExtraTopLevelOperators.DefaultAsyncBuilder.Zero());
            }
            internal static readonly SwallowExceptionHandler Swallow = new SwallowExceptionHandler();
        }

        internal sealed class TrySwallowAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
            public FSharpAsync<Unit> computation;
            internal TrySwallowAsync(FSharpAsync<Unit> computation) {
                this.computation = computation;
            }
            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
                // Used where a failure must not escape, such as a background step whose error
                // would otherwise surface in the caller.
                return AsyncPrimitives.TryWith<Unit>(ctxt, computation, SwallowExceptionHandler.Swallow);
            }
        }

        internal sealed class ReturnComputation : FSharpFunc<Unit, FSharpAsync<Unit>> {
            public FSharpAsync<Unit> computation2;
            internal ReturnComputation(FSharpAsync<Unit> computation2) {
                this.computation2 = computation2;
            }
            /// <summary>
            /// Ignores its unit argument and returns the stored computation, turning a ready async
            /// into the continuation form that Bind needs.
            /// </summary>
            public override FSharpAsync<Unit> Invoke(Unit unitVar0) {
                return computation2;
            }
        }

        internal sealed class BindSequentialAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
            public FSharpAsync<Unit> computation1;
            public FSharpFunc<Unit, FSharpAsync<Unit>> part2;
            internal BindSequentialAsync(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2) {
                this.computation1 = computation1;
                this.part2 = part2;
            }
            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
                // Runs computation1 to completion before part2 is invoked, giving sequential
                // composition of two unit asyncs.
                return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
            }
        }

        internal sealed partial class ServerBoundAsyncFactory : FSharpFunc<Unit, FSharpAsync<Unit>> {
            /// <summary>
            /// The service instance this closure reads when it is invoked.
            /// </summary>
            public GraphServerService @this;
        }
    }
}
