/*
 * Groups the Business Central client helpers: hashing, ordering and equality for the
 * AuthorizeResponse and ServiceError unions; factories that wrap authorization, token,
 * extension-fetch and install steps in deferred F# asyncs; and plumbing that reports a
 * computation's outcome only after its compensation has run. The hash, compare and equality
 * helpers switch on each union's tag and cast to the matching case, so they rely on the tag
 * agreeing with the runtime case. The async factories do no work when called, because each hands a
 * new step object to Delay. StartWithCompensation runs the compensation with handlers that hold
 * the computation's earlier result, and ObserveChoiceOutcome picks, from both outcomes, the single
 * callback to invoke.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Net;
using System.Net.Http;
using System.Threading;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.FileSystem;

namespace Vallavan.Prism.BcService
{
    /// <summary>
    /// Provides clients for communicating with Dynamics 365 Business Central.
    /// </summary>
    public static partial class BcServiceClient
    {
        /// <summary>
        /// The 'main' channel descriptor.
        /// </summary>
        public const string descriptor = nameof(BcServiceClient);

        /// <summary>
        /// Mixes a value into a running seed so that case tags and fields each affect the final
        /// hash.
        /// </summary>
        private static int CombineHash(int seed, int value)
        {
            // The seed is shifted both ways, then added to the value and a fixed constant. For
            // example, CombineHash(1, 0) is 64 + 0 + 0 plus the constant, giving -1640531463. With
            // large seeds the sum can leave the int range, where it wraps in an unchecked context.
            return -1640531527 + (value + ((seed << 6) + (seed >> 2)));
        }

        /// <summary>
        /// Gives null text the hash 0, so a null case field does not throw while hashing.
        /// </summary>
        private static int HashText(string text)
        {
            return text == null ? 0 : text.GetHashCode();
        }

        /// <summary>
        /// Computes the structural hash of an authorization response.
        /// </summary>
        internal static int HashAuthorizeOutcome(IEqualityComparer comparer, AuthorizeResponse response)
        {
            // Each case seeds the hash with its own tag, 0 to 4, so cases whose items hash alike
            // still tend to differ. The item hash comes from F#'s generic hashing with the
            // caller's comparer.
            switch (response.Tag)
            {
                case 1:
                    return CombineHash(1, LanguagePrimitives.GenericHashWithComparer(comparer, ((AuthorizeResponse.HttpFailure)response).item));
                case 2:
                    return CombineHash(2, LanguagePrimitives.GenericHashWithComparer(comparer, ((AuthorizeResponse.TimeoutFailure)response).item));
                case 3:
                    return CombineHash(3, LanguagePrimitives.GenericHashWithComparer(comparer, ((AuthorizeResponse.RequestFailure)response).item));
                case 4:
                    return CombineHash(4, LanguagePrimitives.GenericHashWithComparer(comparer, ((AuthorizeResponse.MsalFailure)response).item));
                // Tag 0 falls through to here and is treated as Success. The cast throws if the
                // tag and the runtime case disagree.
                default:
                    return CombineHash(0, LanguagePrimitives.GenericHashWithComparer(comparer, ((AuthorizeResponse.Success)response).item));
            }
        }

        /// <summary>
        /// Compares two service errors of the same case.
        /// </summary>
        internal static int CompareServiceErrorsGeneric(ServiceError error, ServiceError other)
        {
            // Callers must pass two errors of the same case: the tag is read only from error, and
            // casting other to a different case throws InvalidCastException.
            switch (error.Tag)
            {
                case 1:
                    // CompareOrdinal compares UTF-16 code units without culture rules. A null
                    // string sorts before any non-null one, and two nulls compare equal.
                    return string.CompareOrdinal(((ServiceError.Timeout)error).item, ((ServiceError.Timeout)other).item);
                case 2:
                {
                    var httpError = (ServiceError.HttpError)error;
                    var otherHttpError = (ServiceError.HttpError)other;
                    // Turns the status ordering into -1, 0 or 1 without subtraction. For example,
                    // status 404 against 500 gives 0 - 1 = -1.
                    int statusOrder = ((int)httpError._status > (int)otherHttpError._status ? 1 : 0) - ((int)httpError._status < (int)otherHttpError._status ? 1 : 0);
                    // The status decides the order first, and the phrase text only breaks ties
                    // between errors with equal status.
                    if (statusOrder != 0)
                    {
                        return statusOrder;
                    }
                    return string.CompareOrdinal(httpError._prase, otherHttpError._prase);
                }
                case 3:
                    return string.CompareOrdinal(((ServiceError.NotFound)error).item, ((ServiceError.NotFound)other).item);
                case 4:
                    return string.CompareOrdinal(((ServiceError.AuthenticationError)error).item, ((ServiceError.AuthenticationError)other).item);
                default:
                    // Tag 0 and any tag not listed above land here and are read as
                    // ConnectionError.
                    return string.CompareOrdinal(((ServiceError.ConnectionError)error).item, ((ServiceError.ConnectionError)other).item);
            }
        }

        /// <summary>
        /// Compares two service errors of the same case ordinally.
        /// </summary>
        internal static int CompareServiceErrorsOrdinal(ServiceError error, ServiceError other)
        {
            // Returns the same result as CompareServiceErrorsGeneric for every case: it applies
            // the same status-then-text ordinal ordering and has the same requirement that both
            // errors be of one case.
            switch (error.Tag)
            {
                case 1:
                    return string.CompareOrdinal(((ServiceError.Timeout)error).item, ((ServiceError.Timeout)other).item);
                case 2:
                {
                    var httpError = (ServiceError.HttpError)error;
                    var otherHttpError = (ServiceError.HttpError)other;
                    int statusOrder = ((int)httpError._status > (int)otherHttpError._status ? 1 : 0) - ((int)httpError._status < (int)otherHttpError._status ? 1 : 0);
                    if (statusOrder != 0)
                    {
                        return statusOrder;
                    }
                    return string.CompareOrdinal(httpError._prase, otherHttpError._prase);
                }
                case 3:
                    return string.CompareOrdinal(((ServiceError.NotFound)error).item, ((ServiceError.NotFound)other).item);
                case 4:
                    return string.CompareOrdinal(((ServiceError.AuthenticationError)error).item, ((ServiceError.AuthenticationError)other).item);
                default:
                    return string.CompareOrdinal(((ServiceError.ConnectionError)error).item, ((ServiceError.ConnectionError)other).item);
            }
        }

        /// <summary>
        /// Computes the hash of a service error.
        /// </summary>
        internal static int HashServiceError(ServiceError error)
        {
            // Hashes agree with ServiceErrorsEqual: both use the tag, the ordinal string and, for
            // HTTP errors, the status, so errors that compare equal get equal hashes.
            switch (error.Tag)
            {
                case 1:
                    return CombineHash(1, HashText(((ServiceError.Timeout)error).item));
                case 2:
                {
                    var httpError = (ServiceError.HttpError)error;
                    // For an HTTP error, the phrase hash is taken first with seed 2, and that
                    // result then becomes the seed for the status. Swapping phrase and status
                    // therefore changes the hash.
                    int hash = CombineHash(2, HashText(httpError._prase));
                    return CombineHash(hash, (int)httpError._status);
                }
                case 3:
                    return CombineHash(3, HashText(((ServiceError.NotFound)error).item));
                case 4:
                    return CombineHash(4, HashText(((ServiceError.AuthenticationError)error).item));
                default:
                    return CombineHash(0, HashText(((ServiceError.ConnectionError)error).item));
            }
        }

        /// <summary>
        /// Determines whether two service errors are equal.
        /// </summary>
        internal static bool ServiceErrorsEqual(ServiceError error, ServiceError other)
        {
            // A null other, or any difference in case, returns false before any cast, so the casts
            // below only ever see matching cases. The error argument itself must not be null.
            if (other == null || error._tag != other._tag)
            {
                return false;
            }

            switch (error.Tag)
            {
                case 1:
                    // string.Equals here is ordinal and treats two nulls as equal.
                    return string.Equals(((ServiceError.Timeout)error).item, ((ServiceError.Timeout)other).item);
                case 2:
                {
                    var httpError = (ServiceError.HttpError)error;
                    var otherHttpError = (ServiceError.HttpError)other;
                    // An HTTP error matches only when both its status and its phrase match.
                    return httpError._status == otherHttpError._status && string.Equals(httpError._prase, otherHttpError._prase);
                }
                case 3:
                    return string.Equals(((ServiceError.NotFound)error).item, ((ServiceError.NotFound)other).item);
                case 4:
                    return string.Equals(((ServiceError.AuthenticationError)error).item, ((ServiceError.AuthenticationError)other).item);
                default:
                    return string.Equals(((ServiceError.ConnectionError)error).item, ((ServiceError.ConnectionError)other).item);
            }
        }

        /// <summary>
        /// Authorizes against a single service endpoint.
        /// </summary>
        internal static FSharpAsync<FSharpOption<Tuple<BcServiceInfo.ServiceEndPoint, ServiceError>>> AuthorizeEndPointAsync(Context context, BcServiceInfo.ServiceEndPoint endpoint, HttpClient client, Uri url)
        {
            // Delay defers the EndPointAuthorizer step until the async is run, so each run starts
            // that step afresh. The result is an option holding an endpoint paired with a
            // ServiceError.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new EndPointAuthorizer(context, endpoint, client, url));
        }

        /// <summary>
        /// Authorizes against the service.
        /// </summary>
        internal static FSharpAsync<FSharpOption<Tuple<BcServiceInfo.ServiceEndPoint, ServiceError>>> AuthorizeServiceAsync(Context context, BcServiceInfo.ServiceInfo serviceInfo, HttpClient client)
        {
            // Deferred like the other factories, but the step that runs is ODataCheckStep, built
            // from the whole service info rather than from one endpoint.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new ODataCheckStep(context, serviceInfo, client));
        }

        /// <summary>
        /// Authorizes against the service endpoints.
        /// </summary>
        internal static FSharpAsync<FSharpOption<Tuple<BcServiceInfo.ServiceEndPoint, ServiceError>>> AuthorizeServiceEndPointsAsync(Context context, BcServiceInfo.ServiceInfo serviceInfo, HttpClient client)
        {
            // Runs DevServicesCheckStep against the service info when the returned async starts,
            // and produces the same optional endpoint-and-error pair.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new DevServicesCheckStep(context, serviceInfo, client));
        }

        /// <summary>
        /// Fetches an access token for the service.
        /// </summary>
        internal static FSharpAsync<string> FetchAccessTokenAsync(Context context, BcServiceInfo.ServiceInfo serviceInfo, HttpClient client)
        {
            // Builds no token on the call. An AccessTokenFetcher produces the string only when the
            // async is run.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new AccessTokenFetcher(context, serviceInfo, client));
        }

        /// <summary>
        /// Fetches ALC (Application Language Code) extensions from Business Central.
        /// </summary>
        internal static FSharpAsync<FSharpList<ALExtension>> FetchExtensionsAsync(Context context, HttpClient client, Uri extensionsUrl)
        {
            // Wraps the fetch from extensionsUrl in an ExtensionsFetcher, and yields an F# list of
            // ALExtension once the async is run.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new ExtensionsFetcher(context, client, extensionsUrl));
        }

        /// <summary>
        /// Reports the outcome of a computation together with the outcome of its compensation.
        /// </summary>
        internal static void ObserveChoiceOutcome<TResult, TError, TCancel, TCompensationError, TCompensationCancel>(
            FSharpChoice<TResult, TError, TCancel> outcome,
            FSharpChoice<Unit, TCompensationError, TCompensationCancel> compensationOutcome,
            FSharpFunc<TResult, Unit> onSuccess,
            FSharpFunc<Exception, Unit> onError,
            FSharpFunc<TCancel, Unit> onCancel)
            where TError : Exception
            where TCompensationError : Exception
            where TCompensationCancel : Exception
        {
            // A cancelled compensation overrides every computation outcome: it is reported as an
            // error that wraps the cancellation, and onCancel is not called.
            if (compensationOutcome is FSharpChoice<Unit, TCompensationError, TCompensationCancel>.Choice3Of3 compensationCancelled)
            {
                onError.Invoke(new Exception("Unexpected cancellation.", compensationCancelled.Item));
            }
            else if (compensationOutcome is FSharpChoice<Unit, TCompensationError, TCompensationCancel>.Choice2Of3 compensationFailed)
            {
                // When both the computation and its compensation failed, both exceptions are
                // reported together, the computation's first.
                if (outcome is FSharpChoice<TResult, TError, TCancel>.Choice2Of3 failed)
                {
                    onError.Invoke(new AggregateException(new Exception[] { failed.Item, compensationFailed.Item }));
                }
                else
                {
                    // If the compensation fails after a successful or cancelled computation, only
                    // the compensation's exception is reported, and the computation's result is
                    // dropped.
                    onError.Invoke(compensationFailed.Item);
                }
            }
            else
            {
                // Only a compensation that succeeded lets the computation's own outcome through.
                // Each branch invokes exactly one callback, exactly once.
                switch (outcome)
                {
                    case FSharpChoice<TResult, TError, TCancel>.Choice2Of3 failed:
                        onError.Invoke(failed.Item);
                        break;
                    case FSharpChoice<TResult, TError, TCancel>.Choice3Of3 cancelled:
                        onCancel.Invoke(cancelled.Item);
                        break;
                    default:
                        onSuccess.Invoke(((FSharpChoice<TResult, TError, TCancel>.Choice1Of3)outcome).Item);
                        break;
                }
            }
        }

        /// <summary>
        /// Starts the compensation and reports the computation's outcome once it completes.
        /// </summary>
        internal static void StartWithCompensation<TResult, TError, TCancel>(
            FSharpAsync<Unit> compensation,
            FSharpChoice<TResult, TError, TCancel> compResult,
            FSharpFunc<TResult, Unit> onSuccess,
            FSharpFunc<Exception, Unit> onError,
            FSharpFunc<TCancel, Unit> onCancel)
            where TError : Exception
        {
            // Starts the compensation itself, not the computation. Each handler receives the
            // computation's earlier result and all three callbacks, so it can report the combined
            // outcome. Passing null for the token option means the default F# cancellation token
            // is used.
            FSharpAsync.StartWithContinuations(
                compensation,
                new CompensationSuccessHandler<TResult, TError, TCancel>(compResult, onSuccess, onError, onCancel),
                new CompensationErrorHandler<TResult, TError, TCancel>(compResult, onSuccess, onError, onCancel),
                new CancelContinuation<TResult, TError, TCancel>(compResult, onSuccess, onError, onCancel),
                null);
        }

        /// <summary>
        /// Creates a run of a computation together with its compensation.
        /// </summary>
        /// <param name="computation">The computation to execute.</param>
        /// <param name="compensation">The compensation of the computation.</param>
        /// <param name="ct">The cancellation token.</param>
        internal static FSharpFunc<Tuple<FSharpFunc<Unit, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>>, Unit> CreateCompensatedRun(FSharpAsync<Unit> computation, FSharpAsync<Unit> compensation, CancellationToken ct)
        {
            // The returned function takes a tuple of success, error and cancellation
            // continuations. Nothing runs until that function is invoked.
            return new CompensatedRun(computation, compensation, ct);
        }

        /// <summary>
        /// Installs the given AL extension on Business Central.
        /// </summary>
        internal static FSharpAsync<Unit> InstallExtensionAsync(Context context, BcServiceInfo.ServiceInfo serviceInfo, IFileProvider fileProvider, HttpClient client, ALExtension extension)
        {
            // The install work, which uses the file provider and the extension, starts only when
            // the returned async is run.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new ExtensionInstaller(context, serviceInfo, fileProvider, client, extension));
        }

        /// <summary>
        /// Represents operation with an HTTP client capable of providing authorization to Business Central.
        /// </summary>
        [Serializable]
        [DebuggerDisplay("{DebugDisplay(),nq}")]
        public abstract partial class AuthorizedClientResponse : IEquatable<AuthorizedClientResponse>, IStructuralEquatable
        {
            /// <summary>
            /// The internal constructor keeps new cases from being defined outside this assembly.
            /// The two cases are built through NewAuthorizedClient and NewNoClient.
            /// </summary>
            internal AuthorizedClientResponse()
            {
            }

            /// <summary>
            /// Wraps the given HttpClient in the AuthorizedClient case.
            /// </summary>
            public static AuthorizedClientResponse NewAuthorizedClient(HttpClient item)
            {
                return new AuthorizedClient(item);
            }

            public bool IsAuthorizedClient
            {
                get { return this is AuthorizedClient; }
            }

            /// <summary>
            /// Wraps a status code in the NoClient case, which has no client.
            /// </summary>
            public static AuthorizedClientResponse NewNoClient(HttpStatusCode item)
            {
                return new NoClient(item);
            }

            public bool IsNoClient
            {
                get { return this is NoClient; }
            }

            public int Tag
            {
                // NoClient is tag 1, and every other instance reports 0, which is the
                // AuthorizedClient case.
                get { return this is NoClient ? 1 : 0; }
            }

            internal object DebugDisplay()
            {
                // Formats the value with F#'s %+0.8A structured printer for the debugger display,
                // rather than using the shorter ToString.
                return ExtraTopLevelOperators.PrintFormatToString(
                    new PrintfFormat<FSharpFunc<AuthorizedClientResponse, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
            }

            public override string ToString()
            {
                // Shows only the case name, e.g. "AuthorizedClientResponse.NoClient", and never
                // the wrapped client or status.
                return $"AuthorizedClientResponse.{this.GetType().Name}";
            }
        }
    }
}
