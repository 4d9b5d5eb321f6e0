/*
 * Builds an asynchronous request for a graph node's path as a chain of F# async closures nested
 * inside ClientStatics. NodePathAsyncStart opens a trace span and hands it to NodePathSpanBody,
 * which tags it and binds the ambient cancellation token. NodePathRequestAsync then builds the
 * graphNodePath URI and issues the GET. A parallel chain (HttpStreamAsyncFactory, then
 * HttpStreamBind) binds the token and passes it to PostAsyncStream along with the URI and content.
 * The remaining classes route success, error and cancellation outcomes to caller handlers, passing
 * them through compensation or choice-resolution helpers.
 */
using App.Comparison;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Basis;
using Vallavan.Graph;
using Vallavan.Graph.Server;
using System;
using System.Diagnostics;
using System.IO;
using System.Net.Http;
using System.Threading;
using static Microsoft.FSharp.Core.LanguagePrimitives;

namespace GraphServerAsync
{
    internal static partial class ClientStatics
    {
        /// <summary>
        /// Continuation body for a posted-stream async: when run, it binds the current cancellation
        /// token and passes it on to PostAsyncStream, together with the client, URI and content it
        /// holds.
        /// </summary>
        [Serializable]
        internal sealed class HttpStreamBind : FSharpFunc<AsyncActivation<Stream>, AsyncReturn>
        {
            /// <summary>
            /// The client that the token is passed on to; this field and the next two are copied
            /// unchanged into each PostAsyncStream.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public GraphHttpClient @this;
            public Uri requestUri;
            public HttpContent content;
            /// <summary>
            /// Async that yields the cancellation token of whatever context runs the workflow; it
            /// is bound here rather than read ahead of time.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<CancellationToken> computation;
            internal HttpStreamBind(GraphHttpClient @this, Uri requestUri, HttpContent content, FSharpAsync<CancellationToken> computation)
            {
                this.@this = @this;
                this.requestUri = requestUri;
                this.content = content;
                this.computation = computation;
            }
            /// <summary>
            /// Bind runs the token computation first and feeds its result to a fresh
            /// PostAsyncStream, so the token used is the one in force at run time.
            /// </summary>
            public override AsyncReturn Invoke(AsyncActivation<Stream> ctxt)
            {
                return AsyncPrimitives.Bind<Stream, CancellationToken>(ctxt, computation, new PostAsyncStream(this.@this, requestUri, content));
            }
        }
        [Serializable]
        internal sealed class HttpStreamAsyncFactory : FSharpFunc<Unit, FSharpAsync<Stream>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public GraphHttpClient @this;
            public Uri requestUri;
            public HttpContent content;
            public override FSharpAsync<Stream> Invoke(Unit unitVar)
            {
                // Each Invoke builds a new async around FSharpAsync.CancellationToken, so every
                // run picks up the token of its own context instead of sharing one captured
                // earlier.
                FSharpAsync<CancellationToken> cancellationToken = FSharpAsync.CancellationToken;
                return AsyncPrimitives.MakeAsync(new HttpStreamBind(this.@this, requestUri, content, cancellationToken));
            }
        }
        /// <summary>
        /// Entry closure for fetching a node path: it takes unit, validates static state, opens a
        /// trace activity and returns an async that runs the rest of the chain inside that
        /// activity.
        /// </summary>
        [Serializable]
        internal sealed class NodePathAsyncStart : FSharpFunc<Unit, FSharpAsync<GraphNodePath>>
        {
            public GraphHttpClient client;
            public int nodeId;
            /// <summary>
            /// Predicate over node ids, passed unchanged down to BindResponseStream2 together with
            /// the response.
            /// </summary>
            public FSharpFunc<int, bool> isFlowNode;
            [DebuggerNonUserCode]
            internal NodePathAsyncStart(GraphHttpClient client, int nodeId, FSharpFunc<int, bool> isFlowNode)
            {
                this.client = client;
                this.nodeId = nodeId;
                this.isFlowNode = isFlowNode;
            }
            public override FSharpAsync<GraphNodePath> Invoke(Unit unitVar)
            {
                // Volatile.Read makes sure a counter written on another thread is seen. Below 3,
                // FailStaticInit raises an exception, so no span is opened and no request goes
                // out.
                if (Volatile.Read(ref GraphHttpClient.operationCounter) < 3)
                {
                    IntrinsicFunctions.FailStaticInit();
                }
                // The span name is fixed, so every node-path fetch shows up under the same
                // operation name in traces.
                Activity activity = GraphHttpClient.trace.Info("GetNodePathAsync");
                // Using disposes the activity when the returned async finishes, whether it
                // succeeds, fails or is cancelled, so the span covers the whole request and
                // response handling.
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Using(activity, new NodePathSpanBody(client, nodeId, isFlowNode));
            }
        }
        /// <summary>
        /// Runs with the open activity: it adds tags, then defers to NodePathResultBind so that the
        /// request is built only after the cancellation token is bound.
        /// </summary>
        [Serializable]
        internal sealed class NodePathSpanBody : FSharpFunc<Activity, FSharpAsync<GraphNodePath>>
        {
            public GraphHttpClient client;
            public int nodeId;
            public FSharpFunc<int, bool> isFlowNode;
            [DebuggerNonUserCode]
            internal NodePathSpanBody(GraphHttpClient client, int nodeId, FSharpFunc<int, bool> isFlowNode)
            {
                this.client = client;
                this.nodeId = nodeId;
                this.isFlowNode = isFlowNode;
            }
            public override FSharpAsync<GraphNodePath> Invoke(Activity span)
            {
                // Server details are tagged before node.id, and both are set before the request
                // starts, so the tags are present even if the request fails.
                client.addServerInfoTags(span);
                Typex_OTel.SetTagSafe(span, "node.id", nodeId);
                // As in HttpStreamAsyncFactory, the token async is created here but only run when
                // NodePathResultBind executes.
                FSharpAsync<CancellationToken> cancellationToken = FSharpAsync.CancellationToken;
                return AsyncPrimitives.MakeAsync(new NodePathResultBind(client, nodeId, isFlowNode, cancellationToken));
            }
        }
        /// <summary>
        /// Receives the bound cancellation token and produces the async that performs the HTTP GET
        /// and hands the response stream on.
        /// </summary>
        [Serializable]
        internal sealed class NodePathRequestAsync : FSharpFunc<CancellationToken, FSharpAsync<GraphNodePath>>
        {
            public GraphHttpClient client;
            public int nodeId;
            public FSharpFunc<int, bool> isFlowNode;
            [DebuggerNonUserCode]
            internal NodePathRequestAsync(GraphHttpClient client, int nodeId, FSharpFunc<int, bool> isFlowNode)
            {
                this.client = client;
                this.nodeId = nodeId;
                this.isFlowNode = isFlowNode;
            }
            public override FSharpAsync<GraphNodePath> Invoke(CancellationToken cancellationToken)
            {
                Uri requestUri;
                // serverInfo is read once per invocation, so a later change to client.serverInfo
                // affects only requests built after it.
                GraphServerInfo serverInfo = client.serverInfo;
                // Path.Combine joins BasePath and "graphNodePath" (for example "api/" gives
                // "api/graphNodePath"), and Uri resolves that relative to BaseUri under standard
                // rules; the (&=) operator from UrisModule then applies the name "nodeId" with the
                // id.
                requestUri = UrisModule.op_AmpEquals(new Uri(serverInfo.BaseUri, System.IO.Path.Combine(serverInfo.BasePath, "graphNodePath")), "nodeId", nodeId);
                // Only the GET async is created here; it starts when BindResponseStream2 binds it,
                // not at this line.
                FSharpAsync<Stream> responseStream = client.httpGetAsync(requestUri);
                // The token from the outer bind is passed along explicitly, together with
                // isFlowNode and the pending response stream.
                return AsyncPrimitives.MakeAsync(new BindResponseStream2(isFlowNode, cancellationToken, responseStream));
            }
        }
        /// <summary>
        /// Async body that binds the ambient cancellation token and continues with
        /// NodePathRequestAsync, forwarding the client, node id and predicate.
        /// </summary>
        [Serializable]
        internal sealed class NodePathResultBind : FSharpFunc<AsyncActivation<GraphNodePath>, AsyncReturn>
        {
            public GraphHttpClient client;
            public int nodeId;
            public FSharpFunc<int, bool> isFlowNode;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<CancellationToken> computation;
            [DebuggerNonUserCode]
            internal NodePathResultBind(GraphHttpClient client, int nodeId, FSharpFunc<int, bool> isFlowNode, FSharpAsync<CancellationToken> computation)
            {
                this.client = client;
                this.nodeId = nodeId;
                this.isFlowNode = isFlowNode;
                this.computation = computation;
            }
            public override AsyncReturn Invoke(AsyncActivation<GraphNodePath> ctxt)
            {
                // ctxt carries the final GraphNodePath continuation through the bind, so the
                // result of the later steps reaches the caller of the span body.
                return AsyncPrimitives.Bind<GraphNodePath, CancellationToken>(ctxt, computation, new NodePathRequestAsync(client, nodeId, isFlowNode));
            }
        }
        /// <summary>
        /// Stateless body that completes an async with unit at once; one shared Instance is enough
        /// because it holds no fields.
        /// </summary>
        [Serializable]
        internal sealed class UnitSuccessContinuation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            [DebuggerNonUserCode]
            internal UnitSuccessContinuation() { }
            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                // F# represents unit as null, so passing null here is a normal successful
                // completion, not a missing value.
                return AsyncActivation<Unit>.Success(ctxt, (Unit)null);
            }
            internal static readonly UnitSuccessContinuation Instance = new UnitSuccessContinuation();
        }
        /// <summary>
        /// Closure that disposes a response stream and yields an empty async, usable as a cleanup
        /// step after a response is no longer needed.
        /// </summary>
        [Serializable]
        internal sealed class ResponseStreamDiscard : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            public Stream responseStream;
            [DebuggerNonUserCode]
            internal ResponseStreamDiscard(Stream responseStream)
            {
                this.responseStream = responseStream;
            }

            public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
                // Disposal happens when Invoke is called, synchronously, before the returned async
                // is run; the Zero async that follows does nothing.
                responseStream.Dispose();
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
        }
        /// <summary>
        /// Success-side dispatcher: it pairs a stored three-way result with the three handlers and
        /// reports to ResolveChoiceOutcomes that the completion came through the success path.
        /// </summary>
        [Serializable]
        internal sealed class CompletionDispatchOk<TSuccess, TError, TCancel> : FSharpFunc<Unit, Unit> where TError : Exception
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpChoice<TSuccess, TError, TCancel> compResult;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<TSuccess, Unit> tupledArg0;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<Exception, Unit> tupledArg1;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<TCancel, Unit> tupledArg2;
            [DebuggerNonUserCode]
            internal CompletionDispatchOk(FSharpChoice<TSuccess, TError, TCancel> compResult, FSharpFunc<TSuccess, Unit> tupledArg0, FSharpFunc<Exception, Unit> tupledArg1, FSharpFunc<TCancel, Unit> tupledArg2)
            {
                this.compResult = compResult;
                this.tupledArg0 = tupledArg0;
                this.tupledArg1 = tupledArg1;
                this.tupledArg2 = tupledArg2;
            }
            public override Unit Invoke(Unit unitVar0)
            {
                // Choice1Of3 of unit marks this as the success path; the stored compResult and all
                // three handlers are passed along, so ResolveChoiceOutcomes works with both
                // outcomes together.
                AsyncContinuationHelpers.ResolveChoiceOutcomes<TSuccess, TError, TCancel, Exception, Exception>(compResult, FSharpChoice<Unit, Exception, Exception>.NewChoice1Of3((Unit)null), tupledArg0, tupledArg1, tupledArg2);
                return null;
            }
        }
        /// <summary>
        /// Error-side counterpart of CompletionDispatchOk, invoked with the exception that ended
        /// the completion step.
        /// </summary>
        [Serializable]
        internal sealed class CompletionDispatchError<TSuccess, TError, TCancel> : FSharpFunc<Exception, Unit> where TError : Exception
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpChoice<TSuccess, TError, TCancel> compResult;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<TSuccess, Unit> tupledArg0;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<Exception, Unit> tupledArg1;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<TCancel, Unit> tupledArg2;
            [DebuggerNonUserCode]
            internal CompletionDispatchError(FSharpChoice<TSuccess, TError, TCancel> compResult, FSharpFunc<TSuccess, Unit> tupledArg0, FSharpFunc<Exception, Unit> tupledArg1, FSharpFunc<TCancel, Unit> tupledArg2)
            {
                this.compResult = compResult;
                this.tupledArg0 = tupledArg0;
                this.tupledArg1 = tupledArg1;
                this.tupledArg2 = tupledArg2;
            }
            public override Unit Invoke(Exception exn)
            {
                // Choice2Of3 carries the exception, in the same position CompletionDispatchOk uses
                // for its unit marker.
                AsyncContinuationHelpers.ResolveChoiceOutcomes<TSuccess, TError, TCancel, Exception, Exception>(compResult, FSharpChoice<Unit, Exception, Exception>.NewChoice2Of3(exn), tupledArg0, tupledArg1, tupledArg2);
                return null;
            }
        }
        /// <summary>
        /// Cancel-side counterpart, taking the OperationCanceledException rather than a general
        /// Exception.
        /// </summary>
        [Serializable]
        internal sealed class CompletionDispatchCancel<TSuccess, TError, TCancel> : FSharpFunc<OperationCanceledException, Unit> where TError : Exception
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpChoice<TSuccess, TError, TCancel> compResult;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<TSuccess, Unit> tupledArg0;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<Exception, Unit> tupledArg1;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<TCancel, Unit> tupledArg2;
            [DebuggerNonUserCode]
            internal CompletionDispatchCancel(FSharpChoice<TSuccess, TError, TCancel> compResult, FSharpFunc<TSuccess, Unit> tupledArg0, FSharpFunc<Exception, Unit> tupledArg1, FSharpFunc<TCancel, Unit> tupledArg2)
            {
                this.compResult = compResult;
                this.tupledArg0 = tupledArg0;
                this.tupledArg1 = tupledArg1;
                this.tupledArg2 = tupledArg2;
            }
            public override Unit Invoke(OperationCanceledException exn)
            {
                // The last type argument is narrowed to OperationCanceledException to match
                // Choice3Of3, while the other dispatchers keep Exception there.
                AsyncContinuationHelpers.ResolveChoiceOutcomes<TSuccess, TError, TCancel, Exception, OperationCanceledException>(compResult, FSharpChoice<Unit, Exception, OperationCanceledException>.NewChoice3Of3(exn), tupledArg0, tupledArg1, tupledArg2);
                return null;
            }
        }
        /// <summary>
        /// Success continuation for a started node-path async: it tags the value as Choice1Of3 and
        /// passes it to RunWithCompensation along with the compensation and all three caller
        /// handlers.
        /// </summary>
        [Serializable]
        internal sealed class NodePathOnNext : FSharpFunc<GraphNodePath, Unit>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> compensation;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<GraphNodePath, Unit> onNext;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<Exception, Unit> onError;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<OperationCanceledException, Unit> onCancel;
            [DebuggerNonUserCode]
            internal NodePathOnNext(FSharpAsync<Unit> compensation, FSharpFunc<GraphNodePath, Unit> onNext, FSharpFunc<Exception, Unit> onError, FSharpFunc<OperationCanceledException, Unit> onCancel)
            {
                this.compensation = compensation;
                this.onNext = onNext;
                this.onError = onError;
                this.onCancel = onCancel;
            }
            public override Unit Invoke(GraphNodePath x)
            {
                // All three handlers are passed, not just onNext, so RunWithCompensation can
                // choose a different handler if the compensation itself fails or is cancelled.
                AsyncContinuationHelpers.RunWithCompensation<GraphNodePath, Exception, OperationCanceledException>(compensation, FSharpChoice<GraphNodePath, Exception, OperationCanceledException>.NewChoice1Of3(x), onNext, onError, onCancel);
                return null;
            }
        }
        /// <summary>
        /// Error continuation, matching NodePathOnNext but wrapping the exception as Choice2Of3.
        /// </summary>
        [Serializable]
        internal sealed class NodePathOnError : FSharpFunc<Exception, Unit>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> compensation;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<GraphNodePath, Unit> onNext;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<Exception, Unit> onError;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<OperationCanceledException, Unit> onCancel;
            [DebuggerNonUserCode]
            internal NodePathOnError(FSharpAsync<Unit> compensation, FSharpFunc<GraphNodePath, Unit> onNext, FSharpFunc<Exception, Unit> onError, FSharpFunc<OperationCanceledException, Unit> onCancel)
            {
                this.compensation = compensation;
                this.onNext = onNext;
                this.onError = onError;
                this.onCancel = onCancel;
            }
            public override Unit Invoke(Exception exn)
            {
                AsyncContinuationHelpers.RunWithCompensation<GraphNodePath, Exception, OperationCanceledException>(compensation, FSharpChoice<GraphNodePath, Exception, OperationCanceledException>.NewChoice2Of3(exn), onNext, onError, onCancel);
                return null;
            }
        }
        /// <summary>
        /// Cancellation continuation, wrapping the OperationCanceledException as Choice3Of3 for
        /// RunWithCompensation.
        /// </summary>
        [Serializable]
        internal sealed class NodePathOnCancel : FSharpFunc<OperationCanceledException, Unit>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> compensation;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<GraphNodePath, Unit> onNext;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<Exception, Unit> onError;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<OperationCanceledException, Unit> onCancel;
            [DebuggerNonUserCode]
            internal NodePathOnCancel(FSharpAsync<Unit> compensation, FSharpFunc<GraphNodePath, Unit> onNext, FSharpFunc<Exception, Unit> onError, FSharpFunc<OperationCanceledException, Unit> onCancel)
            {
                this.compensation = compensation;
                this.onNext = onNext;
                this.onError = onError;
                this.onCancel = onCancel;
            }
            public override Unit Invoke(OperationCanceledException exn)
            {
                AsyncContinuationHelpers.RunWithCompensation<GraphNodePath, Exception, OperationCanceledException>(compensation, FSharpChoice<GraphNodePath, Exception, OperationCanceledException>.NewChoice3Of3(exn), onNext, onError, onCancel);
                return null;
            }
        }
        /// <summary>
        /// Starts a node-path computation and subscribes a tuple of handlers for value, error and
        /// cancellation, sending each outcome through the shared compensation.
        /// </summary>
        [Serializable]
        internal sealed class NodePathStartWithContinuations : FSharpFunc<Tuple<FSharpFunc<GraphNodePath, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>>, Unit>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<GraphNodePath> computation;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> compensation;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public CancellationToken ct;
            [DebuggerNonUserCode]
            internal NodePathStartWithContinuations(FSharpAsync<GraphNodePath> computation, FSharpAsync<Unit> compensation, CancellationToken ct)
            {
                this.computation = computation;
                this.compensation = compensation;
                this.ct = ct;
            }
            /// <summary>
            /// The handlers come as one tuple, so a caller passes all three together; none of them
            /// is called from this method directly.
            /// </summary>
            public override Unit Invoke(Tuple<FSharpFunc<GraphNodePath, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>> tupledArg)
            {
                FSharpFunc<GraphNodePath, Unit> onNext = tupledArg.Item1;
                FSharpFunc<Exception, Unit> onError = tupledArg.Item2;
                FSharpFunc<OperationCanceledException, Unit> onCancel = tupledArg.Item3;
                // StartWithContinuations calls exactly one of the three wrappers. Each wrapper
                // gets the same compensation and handlers, so the compensation is involved
                // whatever the outcome. The stored ct is passed as Some, so cancelling that token
                // cancels the computation.
                FSharpAsync.StartWithContinuations<GraphNodePath>(computation, new NodePathOnNext(compensation, onNext, onError, onCancel), new NodePathOnError(compensation, onNext, onError, onCancel), new NodePathOnCancel(compensation, onNext, onError, onCancel), FSharpOption<CancellationToken>.Some(ct));
                return null;
            }
        }
        [Serializable]
        internal sealed partial class CancellableComputation : FSharpFunc<CancellationToken, FSharpAsync<GraphNodePath>>
        {
            /// <summary>
            /// The node-path async, the same kind of value that NodePathStartWithContinuations
            /// starts.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<GraphNodePath> computation;
            /// <summary>
            /// The cleanup async paired with that computation, in the same role it plays in the
            /// continuation wrappers above.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> compensation;
        }
    }
}
