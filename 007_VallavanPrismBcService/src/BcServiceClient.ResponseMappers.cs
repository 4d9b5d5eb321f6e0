/*
 * Runs a GET request through a Context inside an F# async and turns the outcome into either a
 * stream result or a string result, with the transport failures carried as values of the same
 * result type. Each chain starts from a Unit-taking function that reads the ambient async
 * cancellation token. It then calls GetAsync on the Context and hands the MessageResponse to a
 * mapper. The mapper copies the HttpFailure, TimeoutFailure and ConnectionFailure payloads into
 * the matching case, and for Success reads the body with that same token before wrapping it. The
 * stream and string chains mirror each other class for class, and the last class starts an
 * endpoint check with a client built from the given credentials.
 */
using System;
using System.IO;
using System.Resources;
using System.Text.Json;
using System.Threading;

using System.Net.Http.Headers;
using System.Net.Http;
using System.Net.Sockets;

using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;

using static Vallavan.Prism.BcService.BcServiceInfo;

using Microsoft.FSharp.Collections;

namespace Vallavan.Prism.BcService
{
    public static partial class BcServiceClient
    {
        /// <summary>
        /// Continuation that runs once the GET result is known; it picks the StreamResponse case
        /// from the MessageResponse case and passes each failure payload through unchanged.
        /// </summary>
        internal sealed class StreamResponseMapper : FSharpFunc<MessageResponse, FSharpAsync<StreamResponse>>
        {
            /// <summary>
            /// The token captured earlier in the chain, so that the body read on success observes
            /// the same cancellation as the surrounding async run.
            /// </summary>
            public CancellationToken cancellationToken;

            internal StreamResponseMapper(CancellationToken cancellationToken)
            {
                this.cancellationToken = cancellationToken;
            }

            public override FSharpAsync<StreamResponse> Invoke(MessageResponse messageResponse)
            {
                // The three failure cases are matched by type, and everything else falls to the
                // default branch.
                switch (messageResponse)
                {
                    case MessageResponse.HttpFailure httpFailure:
                        return AsyncPrimitives.MakeAsync<StreamResponse>(new ReturnStreamHttpFailure(StreamResponse.NewHttpFailure(httpFailure.Item)));

                    case MessageResponse.TimeoutFailure timeoutFailure:
                        return AsyncPrimitives.MakeAsync<StreamResponse>(new ReturnStreamTimeout(StreamResponse.NewTimeoutFailure(timeoutFailure.Item)));

                    case MessageResponse.ConnectionFailure connectionFailure:
                        return AsyncPrimitives.MakeAsync<StreamResponse>(new ReturnStreamConnectionFailure(StreamResponse.NewConnectionFailure(connectionFailure.Item)));

                    default:
                        // Reaching default with any case other than Success would throw
                        // InvalidCastException at this cast.
                        HttpResponseMessage response = ((MessageResponse.Success)messageResponse).Item;
                        // ReadAsStreamAsync is called, and its task started, when the mapper runs;
                        // AwaitTask wraps that task so the next step can bind to it.
                        FSharpAsync<Stream> computation = FSharpAsync.AwaitTask<Stream>(response.Content.ReadAsStreamAsync(cancellationToken));
                        // The response travels along with the read because the success value also
                        // needs its content headers, not only the stream.
                        return AsyncPrimitives.MakeAsync<StreamResponse>(new BindStreamToSuccess(response, computation));
                }
            }
        }

        /// <summary>
        /// Async body that runs the GET computation and feeds its result to StreamResponseMapper;
        /// Bind hands the activation context on, so continuations and cancellation flow through.
        /// </summary>
        internal sealed class BindMessageToStream : FSharpFunc<AsyncActivation<StreamResponse>, AsyncReturn>
        {
            public CancellationToken cancellationToken;
            /// <summary>
            /// The GET computation built by GetMessageThenStream from the Context, client and URL.
            /// </summary>
            public FSharpAsync<MessageResponse> computation;

            internal BindMessageToStream(CancellationToken cancellationToken, FSharpAsync<MessageResponse> computation)
            {
                this.cancellationToken = cancellationToken;
                this.computation = computation;
            }

            public override AsyncReturn Invoke(AsyncActivation<StreamResponse> ctxt)
            {
                return AsyncPrimitives.Bind<StreamResponse, MessageResponse>(ctxt, computation, new StreamResponseMapper(cancellationToken));
            }
        }

        internal sealed partial class GetMessageThenStream : FSharpFunc<CancellationToken, FSharpAsync<StreamResponse>>
        {
            /// <summary>
            /// The Context, client and URL are used here only to build the GET computation.
            /// </summary>
            public Context @this;
            public HttpClient client;
            public Uri url;

            /// <summary>
            /// The token received here is the one FSharpAsync.CancellationToken yielded, which
            /// belongs to whatever async run started the chain.
            /// </summary>
            public override FSharpAsync<StreamResponse> Invoke(CancellationToken cancellationToken)
            {
                // GetAsync gets no token; the token is kept back for the body read in
                // StreamResponseMapper.
                FSharpAsync<MessageResponse> computation = @this.GetAsync(client, url);
                return AsyncPrimitives.MakeAsync<StreamResponse>(new BindMessageToStream(cancellationToken, computation));
            }
        }

        internal sealed partial class BindCancellationForStream : FSharpFunc<AsyncActivation<StreamResponse>, AsyncReturn>
        {
            public Context @this;
            public HttpClient client;
            public Uri url;
            /// <summary>
            /// Computation yielding the ambient token; binding to it is how the chain learns which
            /// token to forward.
            /// </summary>
            public FSharpAsync<CancellationToken> computation;

            public override AsyncReturn Invoke(AsyncActivation<StreamResponse> ctxt)
            {
                return AsyncPrimitives.Bind<StreamResponse, CancellationToken>(ctxt, computation, new GetMessageThenStream(@this, client, url));
            }
        }

        internal sealed partial class GetStreamWithCancellation : FSharpFunc<Unit, FSharpAsync<StreamResponse>>
        {
            public Context @this;
            public HttpClient client;
            public Uri url;

            /// <summary>
            /// Entry of the stream chain: calling it with unit only builds the async, and the token
            /// is read later, when the async runs.
            /// </summary>
            public override FSharpAsync<StreamResponse> Invoke(Unit unitVar)
            {
                FSharpAsync<CancellationToken> computation = FSharpAsync.CancellationToken;
                return AsyncPrimitives.MakeAsync<StreamResponse>(new BindCancellationForStream(@this, client, url, computation));
            }
        }

        /// <summary>
        /// Final step on success: it pairs the response's content headers with the stream read from
        /// that response.
        /// </summary>
        internal sealed class BuildStreamSuccess : FSharpFunc<Stream, FSharpAsync<StreamResponse>>
        {
            public HttpResponseMessage response;

            internal BuildStreamSuccess(HttpResponseMessage response)
            {
                this.response = response;
            }

            public override FSharpAsync<StreamResponse> Invoke(Stream stream)
            {
                // The headers come from Content.Headers, so headers set on the response message
                // itself are not part of the result.
                StreamResponse value = StreamResponse.NewSuccess(response.Content.Headers, stream);
                return AsyncPrimitives.MakeAsync<StreamResponse>(new ReturnStreamResponse(value));
            }
        }

        /// <summary>
        /// Completes the async at once with a fixed value, with no further waiting.
        /// </summary>
        internal sealed class ReturnStreamResponse : FSharpFunc<AsyncActivation<StreamResponse>, AsyncReturn>
        {
            public StreamResponse value;

            internal ReturnStreamResponse(StreamResponse value)
            {
                this.value = value;
            }

            public override AsyncReturn Invoke(AsyncActivation<StreamResponse> ctxt)
            {
                return AsyncActivation<StreamResponse>.Success(ctxt, value);
            }
        }

        /// <summary>
        /// Runs the body-read computation and hands the stream it produces to BuildStreamSuccess,
        /// together with the response it came from.
        /// </summary>
        internal sealed class BindStreamToSuccess : FSharpFunc<AsyncActivation<StreamResponse>, AsyncReturn>
        {
            public HttpResponseMessage response;
            public FSharpAsync<Stream> computation;

            internal BindStreamToSuccess(HttpResponseMessage response, FSharpAsync<Stream> computation)
            {
                this.response = response;
                this.computation = computation;
            }

            public override AsyncReturn Invoke(AsyncActivation<StreamResponse> ctxt)
            {
                return AsyncPrimitives.Bind<StreamResponse, Stream>(ctxt, computation, new BuildStreamSuccess(response));
            }
        }

        /// <summary>
        /// Same immediate completion as ReturnStreamResponse, used for the HttpFailure case.
        /// </summary>
        internal sealed class ReturnStreamHttpFailure : FSharpFunc<AsyncActivation<StreamResponse>, AsyncReturn>
        {
            public StreamResponse value;

            internal ReturnStreamHttpFailure(StreamResponse value)
            {
                this.value = value;
            }

            public override AsyncReturn Invoke(AsyncActivation<StreamResponse> ctxt)
            {
                return AsyncActivation<StreamResponse>.Success(ctxt, value);
            }
        }

        /// <summary>
        /// Same immediate completion as ReturnStreamResponse, used for the TimeoutFailure case.
        /// </summary>
        internal sealed class ReturnStreamTimeout : FSharpFunc<AsyncActivation<StreamResponse>, AsyncReturn>
        {
            public StreamResponse value;

            internal ReturnStreamTimeout(StreamResponse value)
            {
                this.value = value;
            }

            public override AsyncReturn Invoke(AsyncActivation<StreamResponse> ctxt)
            {
                return AsyncActivation<StreamResponse>.Success(ctxt, value);
            }
        }

        /// <summary>
        /// Same immediate completion as ReturnStreamResponse, used for the ConnectionFailure case.
        /// </summary>
        internal sealed class ReturnStreamConnectionFailure : FSharpFunc<AsyncActivation<StreamResponse>, AsyncReturn>
        {
            public StreamResponse value;

            internal ReturnStreamConnectionFailure(StreamResponse value)
            {
                this.value = value;
            }

            public override AsyncReturn Invoke(AsyncActivation<StreamResponse> ctxt)
            {
                return AsyncActivation<StreamResponse>.Success(ctxt, value);
            }
        }

        /// <summary>
        /// Same dispatch as StreamResponseMapper, but the success case reads the whole body into a
        /// string and does not keep the response, since StringResponse.Success carries only the
        /// text.
        /// </summary>
        internal sealed class StringResponseMapper : FSharpFunc<MessageResponse, FSharpAsync<StringResponse>>
        {
            public CancellationToken cancellationToken;

            internal StringResponseMapper(CancellationToken cancellationToken)
            {
                this.cancellationToken = cancellationToken;
            }

            public override FSharpAsync<StringResponse> Invoke(MessageResponse messageResponse)
            {
                switch (messageResponse)
                {
                    case MessageResponse.HttpFailure httpFailure:
                        return AsyncPrimitives.MakeAsync<StringResponse>(new ReturnStringHttpFailure(StringResponse.NewHttpFailure(httpFailure.Item)));

                    case MessageResponse.TimeoutFailure timeoutFailure:
                        return AsyncPrimitives.MakeAsync<StringResponse>(new ReturnStringTimeout(StringResponse.NewTimeoutFailure(timeoutFailure.Item)));

                    case MessageResponse.ConnectionFailure connectionFailure:
                        return AsyncPrimitives.MakeAsync<StringResponse>(new ReturnStringConnectionFailure(StringResponse.NewConnectionFailure(connectionFailure.Item)));

                    default:
                        // As in the stream mapper, any case other than Success reaching default
                        // fails at this cast.
                        HttpResponseMessage response = ((MessageResponse.Success)messageResponse).Item;
                        // ReadAsStringAsync buffers the full body; an empty body yields an empty
                        // string, which still becomes a Success.
                        FSharpAsync<string> computation = FSharpAsync.AwaitTask<string>(response.Content.ReadAsStringAsync(cancellationToken));
                        // Only the read computation is passed on, because the shared
                        // StringSuccessFactory needs no per-call state.
                        return AsyncPrimitives.MakeAsync<StringResponse>(new BindStringToResponse(computation));
                }
            }
        }

        /// <summary>
        /// String counterpart of BindMessageToStream: it runs the GET computation and continues
        /// with StringResponseMapper.
        /// </summary>
        internal sealed class BindMessageToString : FSharpFunc<AsyncActivation<StringResponse>, AsyncReturn>
        {
            public CancellationToken cancellationToken;
            public FSharpAsync<MessageResponse> computation;

            internal BindMessageToString(CancellationToken cancellationToken, FSharpAsync<MessageResponse> computation)
            {
                this.cancellationToken = cancellationToken;
                this.computation = computation;
            }

            public override AsyncReturn Invoke(AsyncActivation<StringResponse> ctxt)
            {
                return AsyncPrimitives.Bind<StringResponse, MessageResponse>(ctxt, computation, new StringResponseMapper(cancellationToken));
            }
        }

        internal sealed partial class GetMessageForString : FSharpFunc<CancellationToken, FSharpAsync<StringResponse>>
        {
            public Context @this;
            public HttpClient client;
            public Uri url;

            public override FSharpAsync<StringResponse> Invoke(CancellationToken cancellationToken)
            {
                // As in the stream chain, GetAsync gets no token, and the token is forwarded for
                // the body read only.
                FSharpAsync<MessageResponse> computation = @this.GetAsync(client, url);
                return AsyncPrimitives.MakeAsync<StringResponse>(new BindMessageToString(cancellationToken, computation));
            }
        }

        internal sealed partial class BindCancellationForString : FSharpFunc<AsyncActivation<StringResponse>, AsyncReturn>
        {
            public Context @this;
            public HttpClient client;
            public Uri url;
            public FSharpAsync<CancellationToken> computation;

            public override AsyncReturn Invoke(AsyncActivation<StringResponse> ctxt)
            {
                return AsyncPrimitives.Bind<StringResponse, CancellationToken>(ctxt, computation, new GetMessageForString(@this, client, url));
            }
        }

        internal sealed partial class GetStringWithCancellation : FSharpFunc<Unit, FSharpAsync<StringResponse>>
        {
            public Context @this;
            public HttpClient client;
            public Uri url;

            public override FSharpAsync<StringResponse> Invoke(Unit unitVar)
            {
                // Reading the ambient token is deferred to run time by binding to this
                // computation, not by reading a token now.
                FSharpAsync<CancellationToken> computation = FSharpAsync.CancellationToken;
                return AsyncPrimitives.MakeAsync<StringResponse>(new BindCancellationForString(@this, client, url, computation));
            }
        }

        /// <summary>
        /// Holds no state, so the single shared Instance serves every string read.
        /// </summary>
        internal sealed class StringSuccessFactory : FSharpFunc<string, FSharpAsync<StringResponse>>
        {
            internal static readonly StringSuccessFactory Instance = new StringSuccessFactory();

            internal StringSuccessFactory()
            {
            }

            public override FSharpAsync<StringResponse> Invoke(string str)
            {
                // The text is wrapped unchanged, with no check of status or content type at this
                // step.
                StringResponse value = StringResponse.NewSuccess(str);
                return AsyncPrimitives.MakeAsync<StringResponse>(new ReturnStringResponse(value));
            }
        }

        internal sealed class ReturnStringResponse : FSharpFunc<AsyncActivation<StringResponse>, AsyncReturn>
        {
            public StringResponse value;

            internal ReturnStringResponse(StringResponse value)
            {
                this.value = value;
            }

            public override AsyncReturn Invoke(AsyncActivation<StringResponse> ctxt)
            {
                return AsyncActivation<StringResponse>.Success(ctxt, value);
            }
        }

        /// <summary>
        /// Binds the body-read computation to StringSuccessFactory, which turns the text into the
        /// success value.
        /// </summary>
        internal sealed class BindStringToResponse : FSharpFunc<AsyncActivation<StringResponse>, AsyncReturn>
        {
            public FSharpAsync<string> computation;

            internal BindStringToResponse(FSharpAsync<string> computation)
            {
                this.computation = computation;
            }

            public override AsyncReturn Invoke(AsyncActivation<StringResponse> ctxt)
            {
                return AsyncPrimitives.Bind<StringResponse, string>(ctxt, computation, StringSuccessFactory.Instance);
            }
        }

        /// <summary>
        /// Same immediate completion as ReturnStringResponse, used for the HttpFailure case.
        /// </summary>
        internal sealed class ReturnStringHttpFailure : FSharpFunc<AsyncActivation<StringResponse>, AsyncReturn>
        {
            public StringResponse value;

            internal ReturnStringHttpFailure(StringResponse value)
            {
                this.value = value;
            }

            public override AsyncReturn Invoke(AsyncActivation<StringResponse> ctxt)
            {
                return AsyncActivation<StringResponse>.Success(ctxt, value);
            }
        }

        /// <summary>
        /// Same immediate completion as ReturnStringResponse, used for the TimeoutFailure case.
        /// </summary>
        internal sealed class ReturnStringTimeout : FSharpFunc<AsyncActivation<StringResponse>, AsyncReturn>
        {
            public StringResponse value;

            internal ReturnStringTimeout(StringResponse value)
            {
                this.value = value;
            }

            public override AsyncReturn Invoke(AsyncActivation<StringResponse> ctxt)
            {
                return AsyncActivation<StringResponse>.Success(ctxt, value);
            }
        }

        /// <summary>
        /// Same immediate completion as ReturnStringResponse, used for the ConnectionFailure case.
        /// </summary>
        internal sealed class ReturnStringConnectionFailure : FSharpFunc<AsyncActivation<StringResponse>, AsyncReturn>
        {
            public StringResponse value;

            internal ReturnStringConnectionFailure(StringResponse value)
            {
                this.value = value;
            }

            public override AsyncReturn Invoke(AsyncActivation<StringResponse> ctxt)
            {
                return AsyncActivation<StringResponse>.Success(ctxt, value);
            }
        }

        [Serializable]
        internal sealed partial class ApiAccessChecker : FSharpFunc<Unit, FSharpAsync<FSharpResult<Credentials, Tuple<ServiceEndPoint, ServiceError>>>>
        {
            public Context @this;
            public ServiceInfo serviceInfo;
            public Credentials credentials;
            /// <summary>
            /// Builds the credential check as an async whose result type is Ok holding Credentials
            /// or Error holding an endpoint paired with its ServiceError.
            /// </summary>
            public override FSharpAsync<FSharpResult<Credentials, Tuple<ServiceEndPoint, ServiceError>>> Invoke(Unit unitVar)
            {
                // The endpoints are checked with a client authorized by the given credentials; the
                // first endpoint that refuses turns the result into an error.
                HttpClient client = @this.authorizedClient(credentials);
                // The check yields an optional endpoint and error pair; BindAuthenticationResult
                // receives it together with the credentials, which match the Ok type of the
                // result.
                FSharpAsync<FSharpOption<Tuple<ServiceEndPoint, ServiceError>>> computation = AuthorizeServiceEndPointsAsync(@this, serviceInfo, client);
                return AsyncPrimitives.MakeAsync(new BindAuthenticationResult(credentials, computation));
            }
        }
    }
}
