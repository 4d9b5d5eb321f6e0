/*
 * These are the function objects behind asynchronous endpoint checks and credential
 * authentication, built on F# Async and AsyncSeq. An endpoint check yields an optional pair of a
 * ServiceEndPoint and a ServiceError, where None means the check found nothing to report.
 * EndpointSequenceLoop walks a list of such checks and turns them into an async sequence that
 * holds only the reported pairs, with OptionToAsyncSeq dropping the None results.
 * AuthenticateCheckResult turns one optional pair into a Result, so that any reported pair becomes
 * Error and no pair becomes Ok carrying the credentials. SequenceAuthSteps and ReturnComputation
 * chain a unit-returning step ahead of a step that produces that Result.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Collections;
using FSharp.Control;

namespace Vallavan.Prism.BcService;

public static partial class BcServiceClient
{
    /// <summary>
    /// Finishes an async step at once by handing its stored option to the continuation through
    /// Success, so a result already known can be returned without further work.
    /// </summary>
    [Serializable]
    internal sealed class ReturnEndPointOption1 : FSharpFunc<AsyncActivation<FSharpOption<Tuple<BcServiceInfo.ServiceEndPoint,ServiceError>>>,AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpOption<Tuple<BcServiceInfo.ServiceEndPoint,ServiceError>> value;
        [DebuggerNonUserCode]
        internal ReturnEndPointOption1(FSharpOption<Tuple<BcServiceInfo.ServiceEndPoint,ServiceError>> value)
        {
            this.value = value;
        }
        public override AsyncReturn Invoke(AsyncActivation<FSharpOption<Tuple<BcServiceInfo.ServiceEndPoint,ServiceError>>> ctxt)
        {
            return AsyncActivation<FSharpOption<Tuple<BcServiceInfo.ServiceEndPoint,ServiceError>>>.Success(ctxt, value);
        }
    }
    /// <summary>
    /// Has the same shape as ReturnEndPointOption1: Invoke completes the continuation with the
    /// stored option and does not look at it.
    /// </summary>
    [Serializable]
    internal sealed class ReturnEndPointOption2 : FSharpFunc<AsyncActivation<FSharpOption<Tuple<BcServiceInfo.ServiceEndPoint,ServiceError>>>,AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpOption<Tuple<BcServiceInfo.ServiceEndPoint,ServiceError>> value;
        [DebuggerNonUserCode]
        internal ReturnEndPointOption2(FSharpOption<Tuple<BcServiceInfo.ServiceEndPoint,ServiceError>> value)
        {
            this.value = value;
        }
        public override AsyncReturn Invoke(AsyncActivation<FSharpOption<Tuple<BcServiceInfo.ServiceEndPoint,ServiceError>>> ctxt)
        {
            return AsyncActivation<FSharpOption<Tuple<BcServiceInfo.ServiceEndPoint,ServiceError>>>.Success(ctxt, value);
        }
    }
    /// <summary>
    /// Immediate return of a stored endpoint option; a None value reaches the continuation
    /// unchanged, so the caller decides what an empty result means.
    /// </summary>
    [Serializable]
    internal sealed class ReturnEndPointOption3 : FSharpFunc<AsyncActivation<FSharpOption<Tuple<BcServiceInfo.ServiceEndPoint,ServiceError>>>,AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpOption<Tuple<BcServiceInfo.ServiceEndPoint,ServiceError>> value;
        [DebuggerNonUserCode]
        internal ReturnEndPointOption3(FSharpOption<Tuple<BcServiceInfo.ServiceEndPoint,ServiceError>> value)
        {
            this.value = value;
        }
        public override AsyncReturn Invoke(AsyncActivation<FSharpOption<Tuple<BcServiceInfo.ServiceEndPoint,ServiceError>>> ctxt)
        {
            return AsyncActivation<FSharpOption<Tuple<BcServiceInfo.ServiceEndPoint,ServiceError>>>.Success(ctxt, value);
        }
    }
    /// <summary>
    /// Immediate return of a stored endpoint option, identical in behaviour to the other
    /// ReturnEndPointOption types.
    /// </summary>
    [Serializable]
    internal sealed class ReturnEndPointOption4 : FSharpFunc<AsyncActivation<FSharpOption<Tuple<BcServiceInfo.ServiceEndPoint,ServiceError>>>,AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpOption<Tuple<BcServiceInfo.ServiceEndPoint,ServiceError>> value;
        [DebuggerNonUserCode]
        internal ReturnEndPointOption4(FSharpOption<Tuple<BcServiceInfo.ServiceEndPoint,ServiceError>> value)
        {
            this.value = value;
        }
        public override AsyncReturn Invoke(AsyncActivation<FSharpOption<Tuple<BcServiceInfo.ServiceEndPoint,ServiceError>>> ctxt)
        {
            return AsyncActivation<FSharpOption<Tuple<BcServiceInfo.ServiceEndPoint,ServiceError>>>.Success(ctxt, value);
        }
    }
    /// <summary>
    /// Immediate return of a stored endpoint option; the only state is the value given to the
    /// constructor.
    /// </summary>
    [Serializable]
    internal sealed class ReturnEndPointOption5 : FSharpFunc<AsyncActivation<FSharpOption<Tuple<BcServiceInfo.ServiceEndPoint,ServiceError>>>,AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpOption<Tuple<BcServiceInfo.ServiceEndPoint,ServiceError>> value;
        [DebuggerNonUserCode]
        internal ReturnEndPointOption5(FSharpOption<Tuple<BcServiceInfo.ServiceEndPoint,ServiceError>> value)
        {
            this.value = value;
        }
        public override AsyncReturn Invoke(AsyncActivation<FSharpOption<Tuple<BcServiceInfo.ServiceEndPoint,ServiceError>>> ctxt)
        {
            return AsyncActivation<FSharpOption<Tuple<BcServiceInfo.ServiceEndPoint,ServiceError>>>.Success(ctxt, value);
        }
    }
    /// <summary>
    /// Returns the result of a metadata check as an async value; a None here means no endpoint
    /// error was reported.
    /// </summary>
    [Serializable]
    internal sealed class ReturnMetadataCheck : FSharpFunc<AsyncActivation<FSharpOption<Tuple<BcServiceInfo.ServiceEndPoint,ServiceError>>>,AsyncReturn>
    {
        /// <summary>
        /// The stored check result; Invoke reads it at call time, so a change made before the async
        /// runs changes what is returned.
        /// </summary>
        public FSharpOption<Tuple<BcServiceInfo.ServiceEndPoint,ServiceError>> metadataCheck;
        [DebuggerNonUserCode]
        internal ReturnMetadataCheck(FSharpOption<Tuple<BcServiceInfo.ServiceEndPoint,ServiceError>> metadataCheck)
        {
            this.metadataCheck = metadataCheck;
        }
        public override AsyncReturn Invoke(AsyncActivation<FSharpOption<Tuple<BcServiceInfo.ServiceEndPoint,ServiceError>>> ctxt)
        {
            return AsyncActivation<FSharpOption<Tuple<BcServiceInfo.ServiceEndPoint,ServiceError>>>.Success(ctxt, metadataCheck);
        }
    }
    /// <summary>
    /// Maps one endpoint check to an async sequence of zero or one reported pairs, by waiting for
    /// the check and then passing its option to OptionToAsyncSeq.
    /// </summary>
    [Serializable]
    internal sealed class EndpointSequenceBinder : FSharpFunc<FSharpAsync<FSharpOption<Tuple<BcServiceInfo.ServiceEndPoint,ServiceError>>>,IAsyncEnumerable<Tuple<BcServiceInfo.ServiceEndPoint,ServiceError>>>
    {
        /// <summary>
        /// The type holds no state, so one shared instance serves every loop.
        /// </summary>
        internal static readonly EndpointSequenceBinder Identity = new EndpointSequenceBinder();
        [DebuggerNonUserCode]
        internal EndpointSequenceBinder()
        {
        }
        public override IAsyncEnumerable<Tuple<BcServiceInfo.ServiceEndPoint,ServiceError>> Invoke(FSharpAsync<FSharpOption<Tuple<BcServiceInfo.ServiceEndPoint,ServiceError>>> endpoint)
        {
            // Bind waits for the endpoint computation and feeds its option into
            // OptionToAsyncSeq.Singleton, whose output sequence takes the place of the check in
            // the loop.
            return AsyncSeqExtensions.asyncSeq.Bind<FSharpOption<Tuple<BcServiceInfo.ServiceEndPoint,ServiceError>>,Tuple<BcServiceInfo.ServiceEndPoint,ServiceError>>(endpoint, OptionToAsyncSeq.Singleton);
        }
    }
    /// <summary>
    /// Builds the async sequence of reported endpoint errors from a list of checks; Invoke takes
    /// unit so the sequence is built only when it is asked for.
    /// </summary>
    [Serializable]
    internal sealed class EndpointSequenceLoop : FSharpFunc<Unit,IAsyncEnumerable<Tuple<BcServiceInfo.ServiceEndPoint,ServiceError>>>
    {
        /// <summary>
        /// The checks to run, in the order in which their results appear in the sequence.
        /// </summary>
        public FSharpList<FSharpAsync<FSharpOption<Tuple<BcServiceInfo.ServiceEndPoint,ServiceError>>>> endpoints;
        [DebuggerNonUserCode]
        internal EndpointSequenceLoop(FSharpList<FSharpAsync<FSharpOption<Tuple<BcServiceInfo.ServiceEndPoint,ServiceError>>>> endpoints)
        {
            this.endpoints = endpoints;
        }
        public override IAsyncEnumerable<Tuple<BcServiceInfo.ServiceEndPoint,ServiceError>> Invoke(Unit unitVar)
        {
            // For runs the binder on each list item in turn and joins the resulting sequences. For
            // example, checks that give None, Some(e1, err1) and None produce a sequence holding
            // only (e1, err1); an empty list gives an empty sequence.
            return AsyncSeqExtensions.asyncSeq.For<FSharpAsync<FSharpOption<Tuple<BcServiceInfo.ServiceEndPoint,ServiceError>>>,Tuple<BcServiceInfo.ServiceEndPoint,ServiceError>>(endpoints, EndpointSequenceBinder.Identity);
        }
    }
    /// <summary>
    /// Turns an optional endpoint error into an async sequence, so that None adds nothing to the
    /// joined result and Some adds one item.
    /// </summary>
    [Serializable]
    internal sealed class OptionToAsyncSeq : FSharpFunc<FSharpOption<Tuple<BcServiceInfo.ServiceEndPoint,ServiceError>>,IAsyncEnumerable<Tuple<BcServiceInfo.ServiceEndPoint,ServiceError>>>
    {
        internal static readonly OptionToAsyncSeq Singleton = new OptionToAsyncSeq();
        [DebuggerNonUserCode]
        internal OptionToAsyncSeq()
        {
        }
        public override IAsyncEnumerable<Tuple<BcServiceInfo.ServiceEndPoint,ServiceError>> Invoke(FSharpOption<Tuple<BcServiceInfo.ServiceEndPoint,ServiceError>> endPointError)
        {
            // F# represents None as null, so this test is the None case.
            if (endPointError == null)
            {
                return AsyncSeq.empty<Tuple<BcServiceInfo.ServiceEndPoint,ServiceError>>();
            }
            FSharpOption<Tuple<BcServiceInfo.ServiceEndPoint,ServiceError>> found = endPointError;
            // Reached only for Some, so reading Value here cannot meet an empty option.
            return AsyncSeq.singleton<Tuple<BcServiceInfo.ServiceEndPoint,ServiceError>>(found.Value);
        }
    }
    /// <summary>
    /// Converts the outcome of an access check into a Result: a reported endpoint error becomes
    /// Error, and no error becomes Ok holding the credentials captured at construction.
    /// </summary>
    [Serializable]
    internal sealed class AuthenticateCheckResult : FSharpFunc<FSharpOption<Tuple<BcServiceInfo.ServiceEndPoint,ServiceError>>,FSharpAsync<FSharpResult<BcServiceInfo.Credentials,Tuple<BcServiceInfo.ServiceEndPoint,ServiceError>>>>
    {
        public BcServiceInfo.Credentials credentials;
        [DebuggerNonUserCode]
        internal AuthenticateCheckResult(BcServiceInfo.Credentials credentials)
        {
            this.credentials = credentials;
        }
        public override FSharpAsync<FSharpResult<BcServiceInfo.Credentials,Tuple<BcServiceInfo.ServiceEndPoint,ServiceError>>> Invoke(FSharpOption<Tuple<BcServiceInfo.ServiceEndPoint,ServiceError>> serviceError)
        {
            FSharpResult<BcServiceInfo.Credentials,Tuple<BcServiceInfo.ServiceEndPoint,ServiceError>> errorResult;
            // With Some(ep, err) the result is Error((ep, err)) and the credentials are ignored;
            // with None it falls through to Ok(credentials).
            if (serviceError != null)
            {
                errorResult = FSharpResult<BcServiceInfo.Credentials,Tuple<BcServiceInfo.ServiceEndPoint,ServiceError>>.NewError(serviceError.Value);
                // The Result is already known, so it is wrapped in an async that completes at once
                // and starts no further work.
                return AsyncPrimitives.MakeAsync<FSharpResult<BcServiceInfo.Credentials,Tuple<BcServiceInfo.ServiceEndPoint,ServiceError>>>(new ReturnFailedResult(errorResult));
            }
            FSharpResult<BcServiceInfo.Credentials,Tuple<BcServiceInfo.ServiceEndPoint,ServiceError>> okResult = FSharpResult<BcServiceInfo.Credentials,Tuple<BcServiceInfo.ServiceEndPoint,ServiceError>>.NewOk(credentials);
            return AsyncPrimitives.MakeAsync<FSharpResult<BcServiceInfo.Credentials,Tuple<BcServiceInfo.ServiceEndPoint,ServiceError>>>(new ReturnOkResult(okResult));
        }
    }
    /// <summary>
    /// Runs an access-check computation and then maps its optional error to a credentials Result
    /// through AuthenticateCheckResult.
    /// </summary>
    [Serializable]
    internal sealed class BindAuthenticationResult : FSharpFunc<AsyncActivation<FSharpResult<BcServiceInfo.Credentials,Tuple<BcServiceInfo.ServiceEndPoint,ServiceError>>>,AsyncReturn>
    {
        public BcServiceInfo.Credentials credentials;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<FSharpOption<Tuple<BcServiceInfo.ServiceEndPoint,ServiceError>>> computation;
        [DebuggerNonUserCode]
        internal BindAuthenticationResult(BcServiceInfo.Credentials credentials, FSharpAsync<FSharpOption<Tuple<BcServiceInfo.ServiceEndPoint,ServiceError>>> computation)
        {
            this.credentials = credentials;
            this.computation = computation;
        }
        public override AsyncReturn Invoke(AsyncActivation<FSharpResult<BcServiceInfo.Credentials,Tuple<BcServiceInfo.ServiceEndPoint,ServiceError>>> ctxt)
        {
            // Bind starts the computation and passes its result to a new AuthenticateCheckResult,
            // and the continuation in ctxt receives the Result that object produces.
            return AsyncPrimitives.Bind<FSharpResult<BcServiceInfo.Credentials,Tuple<BcServiceInfo.ServiceEndPoint,ServiceError>>,FSharpOption<Tuple<BcServiceInfo.ServiceEndPoint,ServiceError>>>(ctxt, computation, new AuthenticateCheckResult(credentials));
        }
    }
    /// <summary>
    /// Completes the continuation with a Result that was already built; AuthenticateCheckResult
    /// uses this type for the Error branch.
    /// </summary>
    [Serializable]
    internal sealed class ReturnFailedResult : FSharpFunc<AsyncActivation<FSharpResult<BcServiceInfo.Credentials,Tuple<BcServiceInfo.ServiceEndPoint,ServiceError>>>,AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpResult<BcServiceInfo.Credentials,Tuple<BcServiceInfo.ServiceEndPoint,ServiceError>> value;
        [DebuggerNonUserCode]
        internal ReturnFailedResult(FSharpResult<BcServiceInfo.Credentials,Tuple<BcServiceInfo.ServiceEndPoint,ServiceError>> value)
        {
            this.value = value;
        }
        public override AsyncReturn Invoke(AsyncActivation<FSharpResult<BcServiceInfo.Credentials,Tuple<BcServiceInfo.ServiceEndPoint,ServiceError>>> ctxt)
        {
            return AsyncActivation<FSharpResult<BcServiceInfo.Credentials,Tuple<BcServiceInfo.ServiceEndPoint,ServiceError>>>.Success(ctxt, value);
        }
    }
    /// <summary>
    /// Same immediate completion as ReturnFailedResult; AuthenticateCheckResult uses this type for
    /// the Ok branch.
    /// </summary>
    [Serializable]
    internal sealed class ReturnOkResult : FSharpFunc<AsyncActivation<FSharpResult<BcServiceInfo.Credentials,Tuple<BcServiceInfo.ServiceEndPoint,ServiceError>>>,AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpResult<BcServiceInfo.Credentials,Tuple<BcServiceInfo.ServiceEndPoint,ServiceError>> value;
        [DebuggerNonUserCode]
        internal ReturnOkResult(FSharpResult<BcServiceInfo.Credentials,Tuple<BcServiceInfo.ServiceEndPoint,ServiceError>> value)
        {
            this.value = value;
        }
        public override AsyncReturn Invoke(AsyncActivation<FSharpResult<BcServiceInfo.Credentials,Tuple<BcServiceInfo.ServiceEndPoint,ServiceError>>> ctxt)
        {
            return AsyncActivation<FSharpResult<BcServiceInfo.Credentials,Tuple<BcServiceInfo.ServiceEndPoint,ServiceError>>>.Success(ctxt, value);
        }
    }
    [Serializable]
    internal sealed partial class AuthenticateAndCheckAccess : FSharpFunc<Unit,FSharpAsync<FSharpResult<BcServiceInfo.Credentials,Tuple<BcServiceInfo.ServiceEndPoint,ServiceError>>>>
    {
        /// <summary>
        /// Supplies the logger and CheckApiAccess; the other two fields are passed to both of them.
        /// </summary>
        public Context @this;
        public BcServiceInfo.ServiceInfo serviceInfo;
        public BcServiceInfo.Credentials credentials;
        public override FSharpAsync<FSharpResult<BcServiceInfo.Credentials,Tuple<BcServiceInfo.ServiceEndPoint,ServiceError>>> Invoke(Unit unitVar)
        {
            // The message is written when Invoke runs, before the access check is created, so it
            // appears even when the check later fails.
            @this.logger.Information<string,BcServiceInfo.ServiceInfo>("{descriptor} Authenticating {service}", descriptor, serviceInfo);
            // CheckApiAccess returns a computation here, and that computation runs only when the
            // workflow built on the next line runs it.
            FSharpAsync<FSharpResult<BcServiceInfo.Credentials,Tuple<BcServiceInfo.ServiceEndPoint,ServiceError>>> computation = @this.CheckApiAccess(serviceInfo, credentials);
            // The captured context, service info, credentials and check computation are handed to
            // CredentialsWorkflow, which produces the Result seen by the caller.
            return AsyncPrimitives.MakeAsync<FSharpResult<BcServiceInfo.Credentials,Tuple<BcServiceInfo.ServiceEndPoint,ServiceError>>>(new CredentialsWorkflow(@this, serviceInfo, credentials, computation));
        }
    }
    /// <summary>
    /// Ignores its unit argument and returns the stored computation, so a computation built ahead
    /// of time can serve as the second step of SequenceAuthSteps.
    /// </summary>
    [Serializable]
    internal sealed class ReturnComputation : FSharpFunc<Unit,FSharpAsync<FSharpResult<BcServiceInfo.Credentials,Tuple<BcServiceInfo.ServiceEndPoint,ServiceError>>>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<FSharpResult<BcServiceInfo.Credentials,Tuple<BcServiceInfo.ServiceEndPoint,ServiceError>>> computation2;
        [DebuggerNonUserCode]
        internal ReturnComputation(FSharpAsync<FSharpResult<BcServiceInfo.Credentials,Tuple<BcServiceInfo.ServiceEndPoint,ServiceError>>> computation2)
        {
            this.computation2 = computation2;
        }
        public override FSharpAsync<FSharpResult<BcServiceInfo.Credentials,Tuple<BcServiceInfo.ServiceEndPoint,ServiceError>>> Invoke(Unit unitVar0)
        {
            return computation2;
        }
    }
    /// <summary>
    /// Runs a unit-returning step and then the step that yields the credentials Result, in that
    /// order, and completes with the second step's result.
    /// </summary>
    [Serializable]
    internal sealed class SequenceAuthSteps : FSharpFunc<AsyncActivation<FSharpResult<BcServiceInfo.Credentials,Tuple<BcServiceInfo.ServiceEndPoint,ServiceError>>>,AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit,FSharpAsync<FSharpResult<BcServiceInfo.Credentials,Tuple<BcServiceInfo.ServiceEndPoint,ServiceError>>>> part2;
        [DebuggerNonUserCode]
        internal SequenceAuthSteps(FSharpAsync<Unit> computation1, FSharpFunc<Unit,FSharpAsync<FSharpResult<BcServiceInfo.Credentials,Tuple<BcServiceInfo.ServiceEndPoint,ServiceError>>>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }
        public override AsyncReturn Invoke(AsyncActivation<FSharpResult<BcServiceInfo.Credentials,Tuple<BcServiceInfo.ServiceEndPoint,ServiceError>>> ctxt)
        {
            // Bind waits for computation1 to finish and then calls part2 with unit; part2 is not
            // called until computation1 has completed.
            return AsyncPrimitives.Bind<FSharpResult<BcServiceInfo.Credentials,Tuple<BcServiceInfo.ServiceEndPoint,ServiceError>>,Unit>(ctxt, computation1, part2);
        }
    }
}
