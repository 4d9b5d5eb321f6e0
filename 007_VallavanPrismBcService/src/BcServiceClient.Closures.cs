/*
 * Builds, as hand-made F# async closures, the workflows that authorize a service, list a company's
 * extensions and download their packages. Each class captures the values its step needs, and its
 * Invoke starts the next step through AsyncPrimitives.Bind, TryWith or MakeAsync. Every closure
 * carries the same Context, whose logger and GetAsync the steps use. A GET request reads the
 * cancellation token first and then runs SendGetRequest, whose failures come back as
 * MessageResponse values rather than exceptions. EndPointAuthorizer turns a response into None for
 * access, or into the endpoint with its ServiceError. The download steps share two FSharpRef
 * cells, a count and a list of finished packages, which they update only after a package is
 * installed.
 */
using System;
using System.Net.Http;
using System.Threading;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.Identity.Client;

namespace Vallavan.Prism.BcService
{
    public static partial class BcServiceClient
    {
        // The constructors of the workflow closures: each takes its captured values in field order.

        internal sealed partial class AccessTokenFetcher
        {
            /// <summary>
            /// Like every constructor in this group, it only stores its arguments in the fields of
            /// the same name. No request, logging or token lookup happens at construction.
            /// </summary>
            internal AccessTokenFetcher(Context @this, BcServiceInfo.ServiceInfo serviceInfo, HttpClient client)
            {
                this.@this = @this;
                this.serviceInfo = serviceInfo;
                this.client = client;
            }
        }

        internal sealed partial class ApiAccessChecker
        {
            /// <summary>
            /// ApiAccessChecker, AuthenticateAndCheckAccess and CredentialsContinuation all capture
            /// this same triple of Context, ServiceInfo and Credentials.
            /// </summary>
            internal ApiAccessChecker(Context @this, BcServiceInfo.ServiceInfo serviceInfo, BcServiceInfo.Credentials credentials)
            {
                this.@this = @this;
                this.serviceInfo = serviceInfo;
                this.credentials = credentials;
            }
        }

        internal sealed partial class AuthenticateAndCheckAccess
        {
            internal AuthenticateAndCheckAccess(Context @this, BcServiceInfo.ServiceInfo serviceInfo, BcServiceInfo.Credentials credentials)
            {
                this.@this = @this;
                this.serviceInfo = serviceInfo;
                this.credentials = credentials;
            }
        }

        internal sealed partial class AwaitEntraIdAuthentication
        {
            /// <summary>
            /// Takes a CloudServiceInfo rather than the general ServiceInfo, together with the
            /// account id and the pending async whose result is an EntraIdCredentialsResult.
            /// HandleEntraIdResult captures the same service info and account id.
            /// </summary>
            internal AwaitEntraIdAuthentication(Context @this, BcServiceInfo.CloudServiceInfo serviceInfo, string accountId, FSharpAsync<BcCredentialManager.EntraIdCredentialsResult> computation)
            {
                this.@this = @this;
                this.serviceInfo = serviceInfo;
                this.accountId = accountId;
                this.computation = computation;
            }
        }

        internal sealed partial class BindCancellationForStream
        {
            /// <summary>
            /// Captures the same four kinds of value as BindCancellationToken: Context, client, URL
            /// and an async that yields a CancellationToken. BindCancellationForString below has
            /// the same fields.
            /// </summary>
            internal BindCancellationForStream(Context @this, HttpClient client, Uri url, FSharpAsync<CancellationToken> computation)
            {
                this.@this = @this;
                this.client = client;
                this.url = url;
                this.computation = computation;
            }
        }

        internal sealed partial class BindCancellationForString
        {
            internal BindCancellationForString(Context @this, HttpClient client, Uri url, FSharpAsync<CancellationToken> computation)
            {
                this.@this = @this;
                this.client = client;
                this.url = url;
                this.computation = computation;
            }
        }

        internal sealed partial class CredentialsWorkflow
        {
            /// <summary>
            /// The computation's result type is the one CredentialsContinuation takes: Ok with the
            /// credentials, or Error with the refusing endpoint and its ServiceError.
            /// </summary>
            internal CredentialsWorkflow(Context @this, BcServiceInfo.ServiceInfo serviceInfo, BcServiceInfo.Credentials credentials, FSharpAsync<FSharpResult<BcServiceInfo.Credentials, Tuple<BcServiceInfo.ServiceEndPoint, ServiceError>>> computation)
            {
                this.@this = @this;
                this.serviceInfo = serviceInfo;
                this.credentials = credentials;
                this.computation = computation;
            }
        }

        internal sealed partial class DownloadSymbolFiles2
        {
            /// <summary>
            /// Progress is an F# option, so a caller without a progress sink passes null for None.
            /// The other values match PrepareExtensionList, plus an async that yields a string.
            /// </summary>
            internal DownloadSymbolFiles2(BcServiceClient.Context @this, BcServiceInfo.ServiceInfo serviceInfo, Vallavan.FileSystem.IFileProvider fileProvider, Microsoft.FSharp.Core.FSharpOption<global::System.IProgress<BcServiceClient.DownloadProgress>> progress, global::System.Net.Http.HttpClient client, Microsoft.FSharp.Control.FSharpAsync<string> computation)
            {
                this.@this = @this;
                this.serviceInfo = serviceInfo;
                this.fileProvider = fileProvider;
                this.progress = progress;
                this.client = client;
                this.computation = computation;
            }
        }

        internal sealed partial class EntraIdAuthentication
        {
            /// <summary>
            /// storeCredentials and the device code callback are kept as given. The callback is an
            /// F# function that takes MSAL's DeviceCodeResult and returns unit.
            /// </summary>
            internal EntraIdAuthentication(Context @this, BcServiceInfo.CloudServiceInfo serviceInfo, string accountId, bool storeCredentials, FSharpFunc<DeviceCodeResult, Unit> deviceCodeCallback)
            {
                this.@this = @this;
                this.serviceInfo = serviceInfo;
                this.accountId = accountId;
                this.storeCredentials = storeCredentials;
                this.deviceCodeCallback = deviceCodeCallback;
            }
        }

        internal sealed partial class ExtensionInstaller
        {
            /// <summary>
            /// One instance serves one extension: the ALExtension is captured next to the client
            /// and file provider that ExtensionDownloadStep also holds.
            /// </summary>
            internal ExtensionInstaller(Context @this, BcServiceInfo.ServiceInfo serviceInfo, Vallavan.FileSystem.IFileProvider fileProvider, HttpClient client, ALExtension extension)
            {
                this.@this = @this;
                this.serviceInfo = serviceInfo;
                this.fileProvider = fileProvider;
                this.client = client;
                this.extension = extension;
            }
        }

        internal sealed partial class FetchExtensionsForCompany
        {
            /// <summary>
            /// Captures the same five values as PrepareExtensionList. ThenPrepareExtensions adds to
            /// them an async that yields the extension list.
            /// </summary>
            internal FetchExtensionsForCompany(BcServiceClient.Context @this, BcServiceInfo.ServiceInfo serviceInfo, Vallavan.FileSystem.IFileProvider fileProvider, Microsoft.FSharp.Core.FSharpOption<global::System.IProgress<BcServiceClient.DownloadProgress>> progress, global::System.Net.Http.HttpClient client)
            {
                this.@this = @this;
                this.serviceInfo = serviceInfo;
                this.fileProvider = fileProvider;
                this.progress = progress;
                this.client = client;
            }
        }

        internal sealed partial class GetMessageForString
        {
            /// <summary>
            /// GetMessageForString, GetMessageThenStream, MessageFetchClosure,
            /// GetStreamWithCancellation and GetStringWithCancellation all capture only the
            /// Context, a client and a URL.
            /// </summary>
            internal GetMessageForString(Context @this, HttpClient client, Uri url)
            {
                this.@this = @this;
                this.client = client;
                this.url = url;
            }
        }

        internal sealed partial class GetMessageThenStream
        {
            internal GetMessageThenStream(Context @this, HttpClient client, Uri url)
            {
                this.@this = @this;
                this.client = client;
                this.url = url;
            }
        }

        internal sealed partial class GetStreamStep
        {
            /// <summary>
            /// Captures the same values that DownloadPackageStep hands to CancellationTokenBinder,
            /// without the token async.
            /// </summary>
            internal GetStreamStep(Context @this, Vallavan.FileSystem.IFileProvider fileProvider, HttpClient client, Uri uri, string defaultFileName, string failMsg)
            {
                this.@this = @this;
                this.fileProvider = fileProvider;
                this.client = client;
                this.uri = uri;
                this.defaultFileName = defaultFileName;
                this.failMsg = failMsg;
            }
        }

        internal sealed partial class GetStreamWithCancellation
        {
            internal GetStreamWithCancellation(Context @this, HttpClient client, Uri url)
            {
                this.@this = @this;
                this.client = client;
                this.url = url;
            }
        }

        internal sealed partial class GetStringWithCancellation
        {
            internal GetStringWithCancellation(Context @this, HttpClient client, Uri url)
            {
                this.@this = @this;
                this.client = client;
                this.url = url;
            }
        }

        internal sealed partial class HandleEntraIdResult
        {
            /// <summary>
            /// Keeps only the cloud service info and the account id, the same values
            /// AwaitEntraIdAuthentication captures.
            /// </summary>
            internal HandleEntraIdResult(Context @this, BcServiceInfo.CloudServiceInfo serviceInfo, string accountId)
            {
                this.@this = @this;
                this.serviceInfo = serviceInfo;
                this.accountId = accountId;
            }
        }

        internal sealed partial class LoadAlExtensions
        {
            /// <summary>
            /// The only closure here that captures the Credentials together with the file provider
            /// and the optional progress sink.
            /// </summary>
            internal LoadAlExtensions(Context @this, BcServiceInfo.ServiceInfo serviceInfo, BcServiceInfo.Credentials credentials, Vallavan.FileSystem.IFileProvider fileProvider, FSharpOption<IProgress<DownloadProgress>> progress)
            {
                this.@this = @this;
                this.serviceInfo = serviceInfo;
                this.credentials = credentials;
                this.fileProvider = fileProvider;
                this.progress = progress;
            }
        }

        internal sealed partial class MessageFetchClosure
        {
            internal MessageFetchClosure(Context @this, HttpClient client, Uri url)
            {
                this.@this = @this;
                this.client = client;
                this.url = url;
            }
        }

        internal sealed partial class PrepareExtensionList
        {
            internal PrepareExtensionList(BcServiceClient.Context @this, BcServiceInfo.ServiceInfo serviceInfo, Vallavan.FileSystem.IFileProvider fileProvider, Microsoft.FSharp.Core.FSharpOption<global::System.IProgress<BcServiceClient.DownloadProgress>> progress, global::System.Net.Http.HttpClient client)
            {
                this.@this = @this;
                this.serviceInfo = serviceInfo;
                this.fileProvider = fileProvider;
                this.progress = progress;
                this.client = client;
            }
        }

        internal sealed partial class SaveFailureHandler
        {
            /// <summary>
            /// SaveTryWrapper captures the same failure message and destination file, plus an async
            /// of unit.
            /// </summary>
            internal SaveFailureHandler(Context @this, string failMsg, Vallavan.FileSystem.FilePath destinationFile)
            {
                this.@this = @this;
                this.failMsg = failMsg;
                this.destinationFile = destinationFile;
            }
        }

        internal sealed partial class SaveTryWrapper
        {
            internal SaveTryWrapper(Context @this, string failMsg, Vallavan.FileSystem.FilePath destinationFile, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation)
            {
                this.@this = @this;
                this.failMsg = failMsg;
                this.destinationFile = destinationFile;
                this.computation = computation;
            }
        }

        internal sealed partial class StreamResponseBinder
        {
            /// <summary>
            /// CancellationToken is a struct, so the token is copied, but the copy still sees
            /// cancellation of the same source. StreamResponseHandler holds the same values without
            /// the pending StreamResponse async.
            /// </summary>
            internal StreamResponseBinder(Context @this, Vallavan.FileSystem.IFileProvider fileProvider, string defaultFileName, string failMsg, CancellationToken cancellationToken, Microsoft.FSharp.Control.FSharpAsync<StreamResponse> computation)
            {
                this.@this = @this;
                this.fileProvider = fileProvider;
                this.defaultFileName = defaultFileName;
                this.failMsg = failMsg;
                this.cancellationToken = cancellationToken;
                this.computation = computation;
            }
        }

        internal sealed partial class StreamResponseHandler
        {
            internal StreamResponseHandler(Context @this, Vallavan.FileSystem.IFileProvider fileProvider, string defaultFileName, string failMsg, CancellationToken cancellationToken)
            {
                this.@this = @this;
                this.fileProvider = fileProvider;
                this.defaultFileName = defaultFileName;
                this.failMsg = failMsg;
                this.cancellationToken = cancellationToken;
            }
        }

        internal sealed partial class ThenPrepareExtensions
        {
            internal ThenPrepareExtensions(BcServiceClient.Context @this, BcServiceInfo.ServiceInfo serviceInfo, Vallavan.FileSystem.IFileProvider fileProvider, Microsoft.FSharp.Core.FSharpOption<global::System.IProgress<BcServiceClient.DownloadProgress>> progress, global::System.Net.Http.HttpClient client, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Collections.FSharpList<BcServiceClient.ALExtension>> computation)
            {
                this.@this = @this;
                this.serviceInfo = serviceInfo;
                this.fileProvider = fileProvider;
                this.progress = progress;
                this.client = client;
                this.computation = computation;
            }
        }
    
        internal sealed partial class ExceptionToMessageHandler
        {
            /// <summary>
            /// SendGetRequest builds this with the URL it requested and installs it as the handler
            /// around the whole request.
            /// </summary>
            internal ExceptionToMessageHandler(Context @this, Uri url)
            {
                this.@this = @this;
                this.url = url;
            }
        }

        internal sealed partial class InterpretStringResponse
        {
            /// <summary>
            /// Captures only the Context; ReadStringResponse creates one to receive the
            /// StringResponse.
            /// </summary>
            internal InterpretStringResponse(Context @this)
            {
                this.@this = @this;
            }
        }

        internal sealed partial class CancellationTokenBinder
        {
            /// <summary>
            /// DownloadPackageStep passes FSharpAsync.CancellationToken as computation, so the
            /// token bound here is the running workflow's own token.
            /// </summary>
            internal CancellationTokenBinder(Context @this, Vallavan.FileSystem.IFileProvider fileProvider, HttpClient client, Uri uri, string defaultFileName, string failMsg, FSharpAsync<CancellationToken> computation)
            {
                this.@this = @this;
                this.fileProvider = fileProvider;
                this.client = client;
                this.uri = uri;
                this.defaultFileName = defaultFileName;
                this.failMsg = failMsg;
                this.computation = computation;
            }
        }

        internal sealed partial class CollectDownloadedStep
        {
            /// <summary>
            /// These public fields hold the same FSharpRef cells as the download steps. FSharpRef
            /// is a class, so updates made through those steps are seen here.
            /// </summary>
            public Context @this;
            public FSharpRef<int> count;
            public FSharpRef<FSharpList<ALExtension>> downloaded;

            /// <summary>
            /// Keeps the cells themselves, not their current contents, so values added after
            /// construction are still seen.
            /// </summary>
            internal CollectDownloadedStep(Context @this, FSharpRef<int> count, FSharpRef<FSharpList<ALExtension>> downloaded)
            {
                this.@this = @this;
                this.count = count;
                this.downloaded = downloaded;
            }
        }

        // The workflow steps below had no body left: each is written from its callers.

        /// <summary>
        /// Takes the running async's cancellation token, then sends the GET request.
        /// </summary>
        [Serializable]
        internal sealed class BindCancellationToken : FSharpFunc<AsyncActivation<MessageResponse>, AsyncReturn>
        {
            public Context @this;
            public HttpClient client;
            public Uri url;
            public FSharpAsync<CancellationToken> computation;

            internal BindCancellationToken(Context @this, HttpClient client, Uri url, FSharpAsync<CancellationToken> computation)
            {
                this.@this = @this;
                this.client = client;
                this.url = url;
                this.computation = computation;
            }

            public override AsyncReturn Invoke(AsyncActivation<MessageResponse> ctxt)
            {
                // Bind runs computation under the current activation and gives the token it yields
                // to a new SendGetRequest. The request is therefore sent only once the token is
                // known, and it is cancelled with that token.
                return AsyncPrimitives.Bind(ctxt, computation, new SendGetRequest(@this, client, url));
            }
        }

        /// <summary>
        /// Sends the GET request; only the headers are awaited, so a package body is read as a
        /// stream. A success status gives Success, any other status HttpFailure; timeouts and
        /// connection failures become values through ExceptionToMessageHandler.
        /// </summary>
        [Serializable]
        internal sealed class SendGetRequest : FSharpFunc<CancellationToken, FSharpAsync<MessageResponse>>
        {
            /// <summary>
            /// Only the Context, client and URL are kept. The cancellation token arrives as the
            /// Invoke argument, so one instance can serve any token.
            /// </summary>
            public Context @this;
            public HttpClient client;
            public Uri url;

            internal SendGetRequest(Context @this, HttpClient client, Uri url)
            {
                this.@this = @this;
                this.client = client;
                this.url = url;
            }

            public override FSharpAsync<MessageResponse> Invoke(CancellationToken cancellationToken)
            {
                // GetAsync starts as soon as Invoke runs, so the request is already under way when
                // the returned async begins. With ResponseHeadersRead the task completes once the
                // headers arrive, and the body stays in the unread message, which whoever receives
                // it must dispose.
                FSharpAsync<HttpResponseMessage> send = FSharpAsync.AwaitTask(client.GetAsync(url, HttpCompletionOption.ResponseHeadersRead, cancellationToken));
                // IsSuccessStatusCode covers 200 to 299. A 204 gives Success and a 404 or 500
                // gives HttpFailure; in both cases the message is handed on still open.
                FSharpAsync<MessageResponse> response = ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(send, FSharpFunc<HttpResponseMessage, FSharpAsync<MessageResponse>>.FromConverter(message =>
                    ExtraTopLevelOperators.DefaultAsyncBuilder.Return(message.IsSuccessStatusCode ? MessageResponse.NewSuccess(message) : MessageResponse.NewHttpFailure(message))));
                // TryWith covers the awaited send and the status check, so exceptions that surface
                // from the task reach ExceptionToMessageHandler. MakeAsync delays setting up that
                // handler until the async is run.
                return AsyncPrimitives.MakeAsync(FSharpFunc<AsyncActivation<MessageResponse>, AsyncReturn>.FromConverter(ctxt => AsyncPrimitives.TryWith(ctxt, response, new ExceptionToMessageHandler(@this, url))));
            }
        }

        /// <summary>
        /// Runs the string request and reads its outcome through InterpretStringResponse.
        /// </summary>
        [Serializable]
        internal sealed class ReadStringResponse : FSharpFunc<AsyncActivation<string>, AsyncReturn>
        {
            public Context @this;
            public FSharpAsync<StringResponse> computation;

            /// <summary>
            /// computation yields a StringResponse, which is passed to InterpretStringResponse and
            /// not read here.
            /// </summary>
            internal ReadStringResponse(Context @this, FSharpAsync<StringResponse> computation)
            {
                this.@this = @this;
                this.computation = computation;
            }

            public override AsyncReturn Invoke(AsyncActivation<string> ctxt)
            {
                // Binding under ctxt keeps the caller's cancellation and continuation; the string
                // result comes from InterpretStringResponse.
                return AsyncPrimitives.Bind(ctxt, computation, new InterpretStringResponse(@this));
            }
        }

        [Serializable]
        internal sealed class StringDelay : FSharpFunc<Unit, FSharpAsync<string>>
        {
            public string item;

            internal StringDelay(string item)
            {
                this.item = item;
            }

            /// <summary>
            /// Wraps an already known string as an async that returns it each time it is run; the
            /// unit argument is ignored.
            /// </summary>
            public override FSharpAsync<string> Invoke(Unit unitVar)
            {
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Return(item);
            }
        }

        /// <summary>
        /// Reads the company list returned by the companies URL and yields the id of its first
        /// company; a list without companies fails.
        /// </summary>
        [Serializable]
        internal sealed class ProcessStringResponse : FSharpFunc<AsyncActivation<string>, AsyncReturn>
        {
            public Context @this;
            public FSharpAsync<string> content;

            /// <summary>
            /// content runs under the caller's activation when Invoke is called, and its text then
            /// goes to getCompany.
            /// </summary>
            internal ProcessStringResponse(Context @this, FSharpAsync<string> content)
            {
                this.@this = @this;
                this.content = content;
            }

            public override AsyncReturn Invoke(AsyncActivation<string> ctxt)
            {
                // getCompany runs inside the continuation, so any exception it raises fails this
                // async instead of escaping Invoke.
                return AsyncPrimitives.Bind(ctxt, content, FSharpFunc<string, FSharpAsync<string>>.FromConverter(companies =>
                    ExtraTopLevelOperators.DefaultAsyncBuilder.Return(getCompany(companies))));
            }
        }

        /// <summary>
        /// Logs the outcome of the access check and hands it on unchanged.
        /// </summary>
        [Serializable]
        internal sealed class CredentialsContinuation : FSharpFunc<FSharpResult<BcServiceInfo.Credentials, Tuple<BcServiceInfo.ServiceEndPoint, ServiceError>>, FSharpAsync<FSharpResult<BcServiceInfo.Credentials, Tuple<BcServiceInfo.ServiceEndPoint, ServiceError>>>>
        {
            public Context @this;
            public BcServiceInfo.ServiceInfo serviceInfo;
            public BcServiceInfo.Credentials credentials;

            /// <summary>
            /// serviceInfo is what names the service in the success log line.
            /// </summary>
            internal CredentialsContinuation(Context @this, BcServiceInfo.ServiceInfo serviceInfo, BcServiceInfo.Credentials credentials)
            {
                this.@this = @this;
                this.serviceInfo = serviceInfo;
                this.credentials = credentials;
            }

            public override FSharpAsync<FSharpResult<BcServiceInfo.Credentials, Tuple<BcServiceInfo.ServiceEndPoint, ServiceError>>> Invoke(FSharpResult<BcServiceInfo.Credentials, Tuple<BcServiceInfo.ServiceEndPoint, ServiceError>> check)
            {
                // Both outcomes are only logged at Information level; nothing here retries or
                // falls back.
                if (check.IsError)
                {
                    // ErrorValue.Item1 is the endpoint that refused and Item2 is its ServiceError,
                    // the pair the endpoint checks produce.
                    @this.logger.Information<string, BcServiceInfo.ServiceEndPoint, ServiceError>("{descriptor} Authentication failed at {endpoint}: {error}", descriptor, check.ErrorValue.Item1, check.ErrorValue.Item2);
                }
                else
                {
                    @this.logger.Information<string, BcServiceInfo.ServiceInfo>("{descriptor} Authenticated {service}", descriptor, serviceInfo);
                }
                // The same result value is returned, so callers still branch on Ok or Error
                // themselves.
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Return(check);
            }
        }

        /// <summary>
        /// Requests one endpoint URL: a success gives None, any failure the endpoint with its
        /// ServiceError (401 and 403 are authentication errors, 404 is not found).
        /// </summary>
        [Serializable]
        internal sealed class EndPointAuthorizer : FSharpFunc<Unit, FSharpAsync<FSharpOption<Tuple<BcServiceInfo.ServiceEndPoint, ServiceError>>>>
        {
            public Context context;
            public BcServiceInfo.ServiceEndPoint endpoint;
            public HttpClient client;
            public Uri url;

            internal EndPointAuthorizer(Context context, BcServiceInfo.ServiceEndPoint endpoint, HttpClient client, Uri url)
            {
                this.context = context;
                this.endpoint = endpoint;
                this.client = client;
                this.url = url;
            }

            public override FSharpAsync<FSharpOption<Tuple<BcServiceInfo.ServiceEndPoint, ServiceError>>> Invoke(Unit unitVar)
            {
                // context.GetAsync gives a MessageResponse, so failures arrive as cases to switch
                // on rather than as exceptions.
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(context.GetAsync(client, url), FSharpFunc<MessageResponse, FSharpAsync<FSharpOption<Tuple<BcServiceInfo.ServiceEndPoint, ServiceError>>>>.FromConverter(response =>
                {
                    ServiceError error;
                    switch (response)
                    {
                        case MessageResponse.HttpFailure httpFailure:
                            HttpResponseMessage message = httpFailure.Item;
                            // Only 401, 403 and 404 get their own errors. A 401 becomes
                            // AuthenticationError with the reason phrase, and a 404 becomes
                            // NotFound with the requested URL instead of the phrase. A 500 becomes
                            // HttpError with status 500 and its phrase.
                            error = message.StatusCode switch
                            {
                                System.Net.HttpStatusCode.Unauthorized or System.Net.HttpStatusCode.Forbidden => ServiceError.NewAuthenticationError(message.ReasonPhrase),
                                System.Net.HttpStatusCode.NotFound => ServiceError.NewNotFound(url.ToString()),
                                _ => ServiceError.NewHttpError(message.StatusCode, message.ReasonPhrase),
                            };
                            // The message is disposed only after StatusCode and ReasonPhrase are
                            // read, and the ServiceError keeps only those values, not the message.
                            message.Dispose();
                            break;
                        // A timeout or connection failure has no message to dispose, so only the
                        // exception's text is kept.
                        case MessageResponse.TimeoutFailure timeoutFailure:
                            error = ServiceError.NewTimeout(timeoutFailure.Item.Message);
                            break;
                        case MessageResponse.ConnectionFailure connectionFailure:
                            error = ServiceError.NewConnectionError(connectionFailure.Item.Message);
                            break;
                        // Success needs nothing but its status, so the message is disposed at
                        // once. The null returned is F#'s None, meaning the endpoint is
                        // authorized.
                        default:
                            ((MessageResponse.Success)response).Item.Dispose();
                            context.logger.Debug<string, BcServiceInfo.ServiceEndPoint>("{descriptor} Endpoint {endpoint} authorized", descriptor, endpoint);
                            return ExtraTopLevelOperators.DefaultAsyncBuilder.Return<FSharpOption<Tuple<BcServiceInfo.ServiceEndPoint, ServiceError>>>(null);
                    }
                    // Reached only by the three failure cases, each of which has set error.
                    context.logger.Debug<string, BcServiceInfo.ServiceEndPoint, ServiceError>("{descriptor} Endpoint {endpoint} refused: {error}", descriptor, endpoint, error);
                    return ExtraTopLevelOperators.DefaultAsyncBuilder.Return(FSharpOption<Tuple<BcServiceInfo.ServiceEndPoint, ServiceError>>.Some(Tuple.Create(endpoint, error)));
                }));
            }
        }

        /// <summary>
        /// Checks the OData (automation API) endpoint through its companies URL.
        /// </summary>
        [Serializable]
        internal sealed class ODataCheckStep : FSharpFunc<Unit, FSharpAsync<FSharpOption<Tuple<BcServiceInfo.ServiceEndPoint, ServiceError>>>>
        {
            public Context context;
            public BcServiceInfo.ServiceInfo serviceInfo;
            public HttpClient client;

            internal ODataCheckStep(Context context, BcServiceInfo.ServiceInfo serviceInfo, HttpClient client)
            {
                this.context = context;
                this.serviceInfo = serviceInfo;
                this.client = client;
            }

            public override FSharpAsync<FSharpOption<Tuple<BcServiceInfo.ServiceEndPoint, ServiceError>>> Invoke(Unit unitVar)
            {
                // Each invocation sends a fresh request to CompaniesUrl; the unit argument only
                // delays the work.
                return AuthorizeEndPointAsync(context, BcServiceInfo.ServiceEndPoint.ODataServices, client, serviceInfo.CompaniesUrl);
            }
        }

        /// <summary>
        /// Checks the development endpoint through its metadata URL first; when it answers, the
        /// OData endpoint is checked next. The first refusal is the result.
        /// </summary>
        [Serializable]
        internal sealed class DevServicesCheckStep : FSharpFunc<Unit, FSharpAsync<FSharpOption<Tuple<BcServiceInfo.ServiceEndPoint, ServiceError>>>>
        {
            public Context context;
            public BcServiceInfo.ServiceInfo serviceInfo;
            public HttpClient client;

            internal DevServicesCheckStep(Context context, BcServiceInfo.ServiceInfo serviceInfo, HttpClient client)
            {
                this.context = context;
                this.serviceInfo = serviceInfo;
                this.client = client;
            }

            public override FSharpAsync<FSharpOption<Tuple<BcServiceInfo.ServiceEndPoint, ServiceError>>> Invoke(Unit unitVar)
            {
                // The metadata request is made first, and its result decides whether any further
                // request happens.
                FSharpAsync<FSharpOption<Tuple<BcServiceInfo.ServiceEndPoint, ServiceError>>> devCheck = AuthorizeEndPointAsync(context, BcServiceInfo.ServiceEndPoint.DevServices, client, serviceInfo.DevMetadataUrl);
                // A non-null devError is a Some refusal: it is returned through
                // ReturnMetadataCheck, and AuthorizeServiceAsync never runs. For example, a 401 on
                // the metadata URL ends the check with DevServices and an AuthenticationError.
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(devCheck, FSharpFunc<FSharpOption<Tuple<BcServiceInfo.ServiceEndPoint, ServiceError>>, FSharpAsync<FSharpOption<Tuple<BcServiceInfo.ServiceEndPoint, ServiceError>>>>.FromConverter(devError =>
                    devError != null ? AsyncPrimitives.MakeAsync(new ReturnMetadataCheck(devError)) : AuthorizeServiceAsync(context, serviceInfo, client)));
            }
        }

        /// <summary>
        /// Fetches and parses the extension list of one company.
        /// </summary>
        [Serializable]
        internal sealed class ExtensionsFetcher : FSharpFunc<Unit, FSharpAsync<FSharpList<ALExtension>>>
        {
            public Context context;
            public HttpClient client;
            public Uri extensionsUrl;

            internal ExtensionsFetcher(Context context, HttpClient client, Uri extensionsUrl)
            {
                this.context = context;
                this.client = client;
                this.extensionsUrl = extensionsUrl;
            }

            /// <summary>
            /// extensionsUrl is used as given; nothing here changes or adds to it.
            /// </summary>
            public override FSharpAsync<FSharpList<ALExtension>> Invoke(Unit unitVar)
            {
                // getExtensionList returns a .NET List, and ListModule.OfSeq copies it into an F#
                // list in the same order.
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(FSharpAsync.AwaitTask(getExtensionList(context, client, extensionsUrl)), FSharpFunc<System.Collections.Generic.List<ALExtension>, FSharpAsync<FSharpList<ALExtension>>>.FromConverter(extensions =>
                    ExtraTopLevelOperators.DefaultAsyncBuilder.Return(ListModule.OfSeq(extensions))));
            }
        }

        /// <summary>
        /// Reads an OData extension list into the installed extensions; the version is made of the
        /// four version parts.
        /// </summary>
        private static System.Threading.Tasks.Task<System.Collections.Generic.List<ALExtension>> ExtensionResponseParser(string response)
        {
            // System.Text.Json throws JsonException when the text is not valid JSON; the OData
            // payload's entries are read from value.
            Serialization.ODataBody body = System.Text.Json.JsonSerializer.Deserialize<Serialization.ODataBody>(response);
            var extensions = new System.Collections.Generic.List<ALExtension>();
            foreach (Serialization.SerALExtension e in body.value)
            {
                // Entries not marked installed are left out, so the result can be shorter than the
                // list the service sent.
                if (e.IsInstalled)
                {
                    // Parts 23, 0, 1234 and 5 give Version 23.0.1234.5. A negative part makes the
                    // Version constructor throw.
                    extensions.Add(new ALExtension(e.Id, e.DisplayName, e.Publisher, new Version(e.VersionMajor, e.VersionMinor, e.VersionBuild, e.VersionRevision)));
                }
            }
            // The method is not async, so all parsing happens during the call. A parse failure is
            // thrown to the caller rather than stored in the returned task, which is always
            // already complete.
            return System.Threading.Tasks.Task.FromResult(extensions);
        }

        /// <summary>
        /// Downloads one extension's package from the development endpoint into the file provider,
        /// under the name the service gives, or Publisher_Name_Version.app.
        /// </summary>
        [Serializable]
        internal sealed class DownloadPackageStep : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            public Context @this;
            public Vallavan.FileSystem.IFileProvider fileProvider;
            public HttpClient client;
            public ALExtension extension;
            /// <summary>
            /// uriBuilder is read when Invoke runs, so the builder must hold the final package URI
            /// by then.
            /// </summary>
            public UriBuilder uriBuilder;

            internal DownloadPackageStep(Context @this, Vallavan.FileSystem.IFileProvider fileProvider, HttpClient client, ALExtension extension, UriBuilder uriBuilder)
            {
                this.@this = @this;
                this.fileProvider = fileProvider;
                this.client = client;
                this.extension = extension;
                this.uriBuilder = uriBuilder;
            }

            public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
                string defaultFileName = extension.Publisher + "_" + extension.DisplayName + "_" + extension.Version + ".app";
                string failMsg = "Unable to download symbols for " + extension.DisplayName;
                @this.logger.Debug<string, string>("{descriptor} Downloading {extension}", descriptor, extension.DisplayName);
                // FSharpAsync.CancellationToken is passed as an async, not a token, so the token
                // is read when the workflow runs and not when this step is built.
                return AsyncPrimitives.MakeAsync(new CancellationTokenBinder(@this, fileProvider, client, uriBuilder.Uri, defaultFileName, failMsg, FSharpAsync.CancellationToken));
            }
        }

        /// <summary>
        /// Downloads one of the system packages and records it. A failure is fatal only for the
        /// System package itself; the others are logged and skipped.
        /// </summary>
        [Serializable]
        internal sealed class ExtensionDownloadStep : FSharpFunc<ALExtension, FSharpAsync<Unit>>
        {
            public Context @this;
            public BcServiceInfo.ServiceInfo serviceInfo;
            public Vallavan.FileSystem.IFileProvider fileProvider;
            public HttpClient client;
            /// <summary>
            /// The one extension whose download failure is not caught.
            /// </summary>
            public Guid systemAppId;
            /// <summary>
            /// These are shared FSharpRef cells: every step built with the same cells adds to the
            /// same count and list.
            /// </summary>
            public FSharpRef<int> counter;
            public FSharpRef<FSharpList<ALExtension>> downloaded;

            internal ExtensionDownloadStep(Context @this, BcServiceInfo.ServiceInfo serviceInfo, Vallavan.FileSystem.IFileProvider fileProvider, HttpClient client, Guid systemAppId, FSharpRef<int> counter, FSharpRef<FSharpList<ALExtension>> downloaded)
            {
                this.@this = @this;
                this.serviceInfo = serviceInfo;
                this.fileProvider = fileProvider;
                this.client = client;
                this.systemAppId = systemAppId;
                this.counter = counter;
                this.downloaded = downloaded;
            }

            public override FSharpAsync<Unit> Invoke(ALExtension extension)
            {
                FSharpAsync<Unit> download = ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(InstallExtensionAsync(@this, serviceInfo, fileProvider, client, extension), FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(_ =>
                {
                    // Runs only after InstallExtensionAsync completes, so a failed package is
                    // never counted or listed.
                    counter.contents = counter.contents + 1;
                    // Cons prepends, so the most recently downloaded package is at the head of the
                    // list.
                    downloaded.contents = FSharpList<ALExtension>.Cons(extension, downloaded.contents);
                    return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                }));
                // Returning download with no TryWith lets its exception reach whoever runs this
                // step.
                if (extension.Id == systemAppId)
                {
                    return download;
                }
                // For any other package the step completes with counter unchanged. For example,
                // four packages with one failing raise counter by three.
                return ExtraTopLevelOperators.DefaultAsyncBuilder.TryWith(download, FSharpFunc<Exception, FSharpAsync<Unit>>.FromConverter(ex =>
                {
                    // The exception goes to the logger together with the package's display name.
                    @this.logger.Warning<string, string>(ex, "{descriptor} Skipping system package {extension}", descriptor, extension.DisplayName);
                    return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                }));
            }
        }

        /// <summary>
        /// Downloads the company's extensions one after another, reporting progress before each,
        /// then returns every package downloaded, system packages first.
        /// </summary>
        [Serializable]
        internal sealed class DownloadAllExtensionsStep : FSharpFunc<Unit, FSharpAsync<FSharpList<ALExtension>>>
        {
            public Context @this;
            public BcServiceInfo.ServiceInfo serviceInfo;
            public Vallavan.FileSystem.IFileProvider fileProvider;
            public FSharpOption<IProgress<DownloadProgress>> progress;
            public HttpClient client;
            public FSharpList<ALExtension> extensions;
            public FSharpRef<int> counter;
            public FSharpRef<FSharpList<ALExtension>> downloaded;

            internal DownloadAllExtensionsStep(Context @this, BcServiceInfo.ServiceInfo serviceInfo, Vallavan.FileSystem.IFileProvider fileProvider, FSharpOption<IProgress<DownloadProgress>> progress, HttpClient client, FSharpList<ALExtension> extensions, FSharpRef<int> counter, FSharpRef<FSharpList<ALExtension>> downloaded)
            {
                this.@this = @this;
                this.serviceInfo = serviceInfo;
                this.fileProvider = fileProvider;
                this.progress = progress;
                this.client = client;
                this.extensions = extensions;
                this.counter = counter;
                this.downloaded = downloaded;
            }

            public override FSharpAsync<FSharpList<ALExtension>> Invoke(Unit unitVar)
            {
                // total is fixed once and includes packages already counted in counter. With 3
                // system packages counted and 5 extensions, total is 8, and the first extension
                // reports 3 of 8 before its download and 4 of 8 after.
                int total = counter.contents + extensions.Length;
                // For runs the installs one at a time in list order. Nothing catches a failure, so
                // the first one ends the loop and CollectDownloadedStep never runs.
                FSharpAsync<Unit> all = ExtraTopLevelOperators.DefaultAsyncBuilder.For(extensions, FSharpFunc<ALExtension, FSharpAsync<Unit>>.FromConverter(extension =>
                {
                    // Progress is reported twice per extension: before with the current count, and
                    // after with the incremented one.
                    ReportProgress(progress, counter.contents, total, extension.DisplayName);
                    return ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(InstallExtensionAsync(@this, serviceInfo, fileProvider, client, extension), FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(_ =>
                    {
                        counter.contents = counter.contents + 1;
                        downloaded.contents = FSharpList<ALExtension>.Cons(extension, downloaded.contents);
                        ReportProgress(progress, counter.contents, total, extension.DisplayName);
                        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                    }));
                }));
                // CollectDownloadedStep receives the same counter and downloaded cells, so it sees
                // every package added above.
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Bind<Unit, FSharpList<ALExtension>>(all, new CollectDownloadedStep(@this, counter, downloaded));
            }
        }

        [Serializable]
        internal sealed class ReturnExtensionListStep : FSharpFunc<Unit, FSharpAsync<FSharpList<ALExtension>>>
        {
            public FSharpAsync<FSharpList<ALExtension>> computation;

            internal ReturnExtensionListStep(FSharpAsync<FSharpList<ALExtension>> computation)
            {
                this.computation = computation;
            }

            /// <summary>
            /// The stored computation is returned without being run. It runs when the Bind that
            /// called this step starts it, and again each time the result is run.
            /// </summary>
            public override FSharpAsync<FSharpList<ALExtension>> Invoke(Unit unitVar)
            {
                return computation;
            }
        }

        [Serializable]
        internal sealed class SequenceExtensionListStep : FSharpFunc<AsyncActivation<FSharpList<ALExtension>>, AsyncReturn>
        {
            public FSharpAsync<Unit> first;
            public FSharpFunc<Unit, FSharpAsync<FSharpList<ALExtension>>> binder;

            /// <summary>
            /// first must finish before binder is called with unit; if first fails, binder is never
            /// called.
            /// </summary>
            internal SequenceExtensionListStep(FSharpAsync<Unit> first, FSharpFunc<Unit, FSharpAsync<FSharpList<ALExtension>>> binder)
            {
                this.first = first;
                this.binder = binder;
            }

            public override AsyncReturn Invoke(AsyncActivation<FSharpList<ALExtension>> ctxt)
            {
                // Runs first under the caller's activation and then the async that binder builds
                // from unit. With a ReturnExtensionListStep as binder, this is first followed by
                // the stored list computation.
                return AsyncPrimitives.Bind(ctxt, first, binder);
            }
        }
    }
}
