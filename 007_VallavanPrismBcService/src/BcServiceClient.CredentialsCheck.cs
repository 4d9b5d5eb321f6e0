/*
 * Implements the service client's credential check, Entra ID sign-in and the start of the
 * symbol-file download as chains of F# async continuation objects. Each class is an FSharpFunc. It
 * either builds an FSharpAsync with MakeAsync, or, given an AsyncActivation, uses
 * AsyncPrimitives.Bind to pass an inner computation's result to the next class. Control therefore
 * moves from class to class in the order that async steps would run. The classes share the Context
 * in @this for logging, the credential manager and HTTP calls. Sign-in and access failures come
 * back as Error values pairing an endpoint with a ServiceError, while InterpretStringResponse
 * throws on failure.
 */
using System;
using System.Net.Http;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.Identity.Client;

namespace Vallavan.Prism.BcService;

using AuthFailure = System.Tuple<BcServiceInfo.ServiceEndPoint, BcServiceClient.ServiceError>;
using CredentialsCheck = Microsoft.FSharp.Core.FSharpResult<BcServiceInfo.Credentials, System.Tuple<BcServiceInfo.ServiceEndPoint, BcServiceClient.ServiceError>>;
using EntraIdResult = Microsoft.FSharp.Core.FSharpResult<BcCredentialManager.EntraIdCredentials, System.Tuple<BcServiceInfo.ServiceEndPoint, BcServiceClient.ServiceError>>;

public static partial class BcServiceClient
{
    internal sealed partial class CredentialsWorkflow : FSharpFunc<AsyncActivation<CredentialsCheck>, AsyncReturn>
    {
        /// <summary>
        /// CredentialsContinuation gets the same context, service and credentials so it can finish
        /// the check once computation completes.
        /// </summary>
        public Context @this;
        public BcServiceInfo.ServiceInfo serviceInfo;
        public BcServiceInfo.Credentials credentials;
        /// <summary>
        /// The inner check whose result goes to CredentialsContinuation; it does not run until
        /// Invoke binds it.
        /// </summary>
        public FSharpAsync<CredentialsCheck> computation;

        public override AsyncReturn Invoke(AsyncActivation<CredentialsCheck> ctxt)
        {
            var continuation = new CredentialsContinuation(@this, serviceInfo, credentials);
            // Bind runs computation under the caller's activation, so cancellation and exceptions
            // follow the outer workflow, and hands the result to the continuation instead of
            // completing here.
            return AsyncPrimitives.Bind<CredentialsCheck, CredentialsCheck>(ctxt, computation, continuation);
        }
    }

    /// <summary>
    /// Lifts an already known check result into an async, for branches that need no more I/O.
    /// </summary>
    internal sealed class ReturnCredentialsResult : FSharpFunc<Unit, FSharpAsync<CredentialsCheck>>
    {
        public CredentialsCheck result;

        internal ReturnCredentialsResult(CredentialsCheck result)
        {
            this.result = result;
        }

        public override FSharpAsync<CredentialsCheck> Invoke(Unit unitVar)
        {
            // The result is captured now and delivered only when the returned async is started.
            return AsyncPrimitives.MakeAsync<CredentialsCheck>(new CompleteWithResult(result));
        }
    }

    internal sealed class CompleteWithResult : FSharpFunc<AsyncActivation<CredentialsCheck>, AsyncReturn>
    {
        public CredentialsCheck result;

        internal CompleteWithResult(CredentialsCheck result)
        {
            this.result = result;
        }

        public override AsyncReturn Invoke(AsyncActivation<CredentialsCheck> ctxt)
        {
            // An Error value of the Result also travels through Success, so a failed check reaches
            // the continuation as data and never reaches the async exception path.
            return AsyncActivation<CredentialsCheck>.Success(ctxt, result);
        }
    }

    internal sealed partial class EntraIdAuthentication : FSharpFunc<Unit, FSharpAsync<EntraIdResult>>
    {
        public Context @this;
        public BcServiceInfo.CloudServiceInfo serviceInfo;
        public string accountId;
        public bool storeCredentials;
        /// <summary>
        /// Called by the credential manager to show the device code prompt; passed through
        /// unchanged.
        /// </summary>
        public FSharpFunc<DeviceCodeResult, Unit> deviceCodeCallback;

        public override FSharpAsync<EntraIdResult> Invoke(Unit unitVar)
        {
            @this.logger.Information("{descriptor} Authenticating {service}", descriptor, serviceInfo);

            // The returned async runs only when AwaitEntraIdAuthentication binds it, so the log
            // line comes before any sign-in work.
            var authentication = @this.credentialManager.GetEntraIdCredentialsAsync(accountId, serviceInfo.tenant, deviceCodeCallback, storeCredentials);

            return AsyncPrimitives.MakeAsync<EntraIdResult>(new AwaitEntraIdAuthentication(@this, serviceInfo, accountId, authentication));
        }
    }

    internal sealed partial class HandleEntraIdResult : FSharpFunc<BcCredentialManager.EntraIdCredentialsResult, FSharpAsync<EntraIdResult>>
    {
        public Context @this;
        public BcServiceInfo.CloudServiceInfo serviceInfo;
        public string accountId;

        public override FSharpAsync<EntraIdResult> Invoke(BcCredentialManager.EntraIdCredentialsResult authentication)
        {
            if (authentication is BcCredentialManager.EntraIdCredentialsResult.Success success)
            {
                var entraIdCredentials = success.Item;

                @this.logger.Debug("{descriptor} Authentication successful: {accountId}", descriptor, accountId);

                // A token alone does not count as success: the API is called with the new
                // credentials, wrapped as Cloud service info and EntraIdCredentials, and that
                // call's result decides the outcome.
                var accessCheck = @this.CheckApiAccess(
                    BcServiceInfo.ServiceInfo.NewCloud(serviceInfo),
                    BcServiceInfo.Credentials.NewEntraIdCredentials(entraIdCredentials));

                return AsyncPrimitives.MakeAsync<EntraIdResult>(new ResolveEntraIdCredentials(entraIdCredentials, accessCheck));
            }

            // Any case other than Success is cast to Failure, so the result union is expected to
            // have just these two cases.
            var failure = (BcCredentialManager.EntraIdCredentialsResult.Failure)authentication;
            var error = failure.Item;
            // Only MSAL exceptions carry a code, so an ErrorCode of "X" logs as "X: " followed by
            // the message, while other exceptions log the message alone.
            var errorCode = error is MsalException msalException
                ? msalException.ErrorCode + ": "
                : "";

            @this.logger.Debug("{descriptor} Authentication failed {accountId}: {errorCode}{errorMessage}", descriptor, accountId, errorCode, error.Message);

            // Sign-in failures are attributed to the Application endpoint and carry only the
            // exception message as an AuthenticationError.
            var result = EntraIdResult.NewError(new AuthFailure(
                BcServiceInfo.ServiceEndPoint.Application,
                ServiceError.NewAuthenticationError(error.Message)));

            return AsyncPrimitives.MakeAsync<EntraIdResult>(new CompletedError(result));
        }
    }

    internal sealed partial class AwaitEntraIdAuthentication : FSharpFunc<AsyncActivation<EntraIdResult>, AsyncReturn>
    {
        public Context @this;
        public BcServiceInfo.CloudServiceInfo serviceInfo;
        public string accountId;
        /// <summary>
        /// The sign-in async from GetEntraIdCredentialsAsync; HandleEntraIdResult receives its
        /// Success or Failure value.
        /// </summary>
        public FSharpAsync<BcCredentialManager.EntraIdCredentialsResult> computation;

        public override AsyncReturn Invoke(AsyncActivation<EntraIdResult> ctxt)
        {
            var continuation = new HandleEntraIdResult(@this, serviceInfo, accountId);
            return AsyncPrimitives.Bind<EntraIdResult, BcCredentialManager.EntraIdCredentialsResult>(ctxt, computation, continuation);
        }
    }

    internal sealed class ApplyEntraIdCredentials : FSharpFunc<CredentialsCheck, FSharpAsync<EntraIdResult>>
    {
        public BcCredentialManager.EntraIdCredentials entraIdCredentials;

        internal ApplyEntraIdCredentials(BcCredentialManager.EntraIdCredentials entraIdCredentials)
        {
            this.entraIdCredentials = entraIdCredentials;
        }

        /// <summary>
        /// On Error the endpoint and error pair is passed on as is. On Ok the access check's value
        /// is discarded and the captured Entra credentials are returned, so the caller gets the
        /// typed credentials instead of the general Credentials wrapper.
        /// </summary>
        public override FSharpAsync<EntraIdResult> Invoke(CredentialsCheck accessCheck)
        {
            if (accessCheck.IsError)
            {
                var failed = EntraIdResult.NewError(accessCheck.ErrorValue);
                return AsyncPrimitives.MakeAsync<EntraIdResult>(new CompletedValue(failed));
            }

            var succeeded = EntraIdResult.NewOk(entraIdCredentials);
            return AsyncPrimitives.MakeAsync<EntraIdResult>(new CompletedSuccess(succeeded));
        }
    }

    /// <summary>
    /// Runs the API access check and routes its result to ApplyEntraIdCredentials, which keeps the
    /// Entra credentials only if the check passed.
    /// </summary>
    internal sealed class ResolveEntraIdCredentials : FSharpFunc<AsyncActivation<EntraIdResult>, AsyncReturn>
    {
        public BcCredentialManager.EntraIdCredentials entraIdCredentials;
        public FSharpAsync<CredentialsCheck> computation;

        internal ResolveEntraIdCredentials(BcCredentialManager.EntraIdCredentials entraIdCredentials, FSharpAsync<CredentialsCheck> computation)
        {
            this.entraIdCredentials = entraIdCredentials;
            this.computation = computation;
        }

        public override AsyncReturn Invoke(AsyncActivation<EntraIdResult> ctxt)
        {
            var continuation = new ApplyEntraIdCredentials(entraIdCredentials);
            return AsyncPrimitives.Bind<EntraIdResult, CredentialsCheck>(ctxt, computation, continuation);
        }
    }

    /// <summary>
    /// CompletedSuccess, CompletedValue and CompletedError all act the same way: each delivers its
    /// stored Result through Success, and the class name only marks which branch built it.
    /// </summary>
    internal sealed class CompletedSuccess : FSharpFunc<AsyncActivation<EntraIdResult>, AsyncReturn>
    {
        public EntraIdResult value;

        internal CompletedSuccess(EntraIdResult value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<EntraIdResult> ctxt)
        {
            return AsyncActivation<EntraIdResult>.Success(ctxt, value);
        }
    }

    internal sealed class CompletedValue : FSharpFunc<AsyncActivation<EntraIdResult>, AsyncReturn>
    {
        public EntraIdResult value;

        internal CompletedValue(EntraIdResult value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<EntraIdResult> ctxt)
        {
            return AsyncActivation<EntraIdResult>.Success(ctxt, value);
        }
    }

    /// <summary>
    /// Used for sign-in failures; the Error result is delivered as a normal value.
    /// </summary>
    internal sealed class CompletedError : FSharpFunc<AsyncActivation<EntraIdResult>, AsyncReturn>
    {
        public EntraIdResult value;

        internal CompletedError(EntraIdResult value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<EntraIdResult> ctxt)
        {
            return AsyncActivation<EntraIdResult>.Success(ctxt, value);
        }
    }

    internal sealed partial class LoadAlExtensions : FSharpFunc<Unit, FSharpAsync<Microsoft.FSharp.Collections.FSharpList<ALExtension>>>
    {
        public Context @this;
        public BcServiceInfo.ServiceInfo serviceInfo;
        public BcServiceInfo.Credentials credentials;
        public Vallavan.FileSystem.IFileProvider fileProvider;
        /// <summary>
        /// Optional download progress sink, forwarded unchanged to DownloadSymbolFiles2.
        /// </summary>
        public FSharpOption<IProgress<DownloadProgress>> progress;

        public override FSharpAsync<Microsoft.FSharp.Collections.FSharpList<ALExtension>> Invoke(Unit unitVar)
        {
            // The client is authorized with the given credentials once and reused for the company
            // request and the download that follows.
            HttpClient client = @this.authorizedClient(credentials);

            @this.logger.Information("{descriptor} Downloading symbol files", descriptor);

            // The async bound to companies is passed, together with the same client, to
            // DownloadSymbolFiles2, which continues the download when it runs.
            var companies = FetchAccessTokenAsync(@this, serviceInfo, client);

            return AsyncPrimitives.MakeAsync<Microsoft.FSharp.Collections.FSharpList<ALExtension>>(
                new DownloadSymbolFiles2(@this, serviceInfo, fileProvider, progress, client, companies));
        }
    }

    internal sealed partial class AccessTokenFetcher : FSharpFunc<Unit, FSharpAsync<string>>
    {
        public Context @this;
        public BcServiceInfo.ServiceInfo serviceInfo;
        public HttpClient client;

        public override FSharpAsync<string> Invoke(Unit unitVar)
        {
            @this.logger.Debug("{descriptor} Retrieving company information", descriptor);

            // The companies listing is requested from CompaniesUrl, and ReadStringResponse reads
            // the resulting StringResponse.
            var response = @this.GetStringAsync(client, serviceInfo.CompaniesUrl);

            return AsyncPrimitives.MakeAsync<string>(new ReadStringResponse(@this, response));
        }
    }

    internal sealed partial class InterpretStringResponse : FSharpFunc<StringResponse, FSharpAsync<string>>
    {
        public Context @this;

        public override FSharpAsync<string> Invoke(StringResponse response)
        {
            // Each failure kind becomes an exception, so errors here surface as a faulted async
            // rather than as an Error result.
            switch (response)
            {
                case StringResponse.HttpFailure httpFailure:
                    // An HTTP failure is reported with only the response's reason phrase as its
                    // message.
                    throw new Exception(httpFailure.Item.ReasonPhrase);
                case StringResponse.TimeoutFailure timeoutFailure:
                    // Timeout and connection failures already carry an exception, which is thrown
                    // as is.
                    throw timeoutFailure.Item;
                case StringResponse.ConnectionFailure connectionFailure:
                    throw connectionFailure.Item;
            }

            // After the switch only Success remains.
            var success = (StringResponse.Success)response;
            // The content is wrapped in a delayed async, so StringDelay runs only when
            // ProcessStringResponse binds it.
            var content = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<string>(new StringDelay(success.Item));

            return AsyncPrimitives.MakeAsync<string>(new ProcessStringResponse(@this, content));
        }
    }
}
