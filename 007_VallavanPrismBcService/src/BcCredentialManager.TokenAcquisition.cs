/*
 * Builds an Entra ID token workflow as a chain of async continuation objects, each keeping the
 * values it needs in public fields and passing them to the next step. EntraIdCredentialsWorkflow
 * reads the ambient cancellation token, BindCancellationToken hands it to ResolveIdClient, which
 * picks a client application task; BindAccountResult awaits that task, and ResolveAccountToken
 * hands a deferred account lookup to DeviceCodeTokenFlow. The lookup calls GetAccountAsync with
 * the account id, and AcquireTokenForAccount then yields None for a missing account or runs a
 * silent acquisition inside AcquireTokenWorkflow, which logs a failure and falls back to an empty
 * result. A separate group of classes binds a client or account sequence to a tenant filter. No
 * step runs until the async it builds is started, and each Bind fixes the order of its two parts.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using IcedTasks;
using Meziantou.Framework.Win32;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.Identity.Client;
using Microsoft.Identity.Client.Extensions.Msal;
using Serilog;

using ExtraTopLevelOperators = Microsoft.FSharp.Core.ExtraTopLevelOperators;
using Unit = Microsoft.FSharp.Core.Unit;


namespace Vallavan.Prism.BcService
{
    public static partial class BcCredentialManager
    {
        internal sealed partial class TenantAccountFilter : FSharpFunc<IEnumerable<IAccount>, FSharpAsync<IEnumerable<IAccount>>>
        {
            /// <summary>
            /// Turns a sequence of accounts into an async that completes with only the accounts for
            /// which hasTenant returns true.
            /// </summary>
            [DebuggerNonUserCode]
            internal TenantAccountFilter(FSharpFunc<IAccount, bool> hasTenant)
            {
                this.hasTenant = hasTenant;
            }

            public override FSharpAsync<IEnumerable<IAccount>> Invoke(IEnumerable<IAccount> accounts)
            {
                // Seq filtering is lazy, so hasTenant runs when the result is enumerated, not
                // here, and each enumeration runs it again. For example, with accounts A in tenant
                // x and B in tenant y and a predicate true only for x, enumerating the result
                // yields just A.
                IEnumerable<IAccount> value = SeqModule.Filter(hasTenant, accounts);
                // The filtered sequence is wrapped in an async that completes at once, so the
                // filter can serve as a Bind continuation.
                return AsyncPrimitives.MakeAsync(new ReturnAccounts(value));
            }
        }

        /// <summary>
        /// Continuation body that completes an account-sequence async with a value captured when it
        /// was built.
        /// </summary>
        [Serializable]
        internal sealed class ReturnAccounts : FSharpFunc<AsyncActivation<IEnumerable<IAccount>>, AsyncReturn>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IEnumerable<IAccount> value;

            [DebuggerNonUserCode]
            internal ReturnAccounts(IEnumerable<IAccount> value)
            {
                this.value = value;
            }

            public override AsyncReturn Invoke(AsyncActivation<IEnumerable<IAccount>> ctxt)
            {
                // Success passes the stored sequence to the success continuation of the
                // activation, which ends this step.
                return AsyncActivation<IEnumerable<IAccount>>.Success(ctxt, value);
            }
        }

        /// <summary>
        /// Runs an async that yields accounts, then feeds its result through TenantAccountFilter.
        /// </summary>
        [Serializable]
        internal sealed class FilterTenantAccountsAsync : FSharpFunc<AsyncActivation<IEnumerable<IAccount>>, AsyncReturn>
        {
            public FSharpFunc<IAccount, bool> hasTenant;

            /// <summary>
            /// The account source, which produces nothing until Bind starts it.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<IEnumerable<IAccount>> computation;

            [DebuggerNonUserCode]
            internal FilterTenantAccountsAsync(FSharpFunc<IAccount, bool> hasTenant, FSharpAsync<IEnumerable<IAccount>> computation)
            {
                this.hasTenant = hasTenant;
                this.computation = computation;
            }

            public override AsyncReturn Invoke(AsyncActivation<IEnumerable<IAccount>> ctxt)
            {
                // Bind starts computation and, once it succeeds, calls TenantAccountFilter with
                // the accounts; a failure or cancellation skips the filter and goes to the
                // continuations of ctxt.
                return AsyncPrimitives.Bind(ctxt, computation, new TenantAccountFilter(hasTenant));
            }
        }

        /// <summary>
        /// Awaits a client application and passes it to GetAccountsForClient together with the
        /// tenant predicate.
        /// </summary>
        [Serializable]
        internal sealed class AcquireClientAndFilter : FSharpFunc<AsyncActivation<IEnumerable<IAccount>>, AsyncReturn>
        {
            public FSharpFunc<IAccount, bool> hasTenant;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<IPublicClientApplication> computation;

            [DebuggerNonUserCode]
            internal AcquireClientAndFilter(FSharpFunc<IAccount, bool> hasTenant, FSharpAsync<IPublicClientApplication> computation)
            {
                this.hasTenant = hasTenant;
                this.computation = computation;
            }

            public override AsyncReturn Invoke(AsyncActivation<IEnumerable<IAccount>> ctxt)
            {
                // The client must exist before its accounts can be read, so Bind orders the two
                // steps, and the predicate travels with the continuation.
                return AsyncPrimitives.Bind(ctxt, computation, new GetAccountsForClient(hasTenant));
            }
        }

        /// <summary>
        /// Completes an account-sequence async with a fixed value, in the same way as
        /// ReturnAccounts.
        /// </summary>
        [Serializable]
        internal sealed class WrapAccounts : FSharpFunc<AsyncActivation<IEnumerable<IAccount>>, AsyncReturn>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IEnumerable<IAccount> value;

            [DebuggerNonUserCode]
            internal WrapAccounts(IEnumerable<IAccount> value)
            {
                this.value = value;
            }

            public override AsyncReturn Invoke(AsyncActivation<IEnumerable<IAccount>> ctxt)
            {
                return AsyncActivation<IEnumerable<IAccount>>.Success(ctxt, value);
            }
        }

        /// <summary>
        /// Given the cancellation token of the running async, selects the client application and
        /// starts the account and token steps with it.
        /// </summary>
        [Serializable]
        internal sealed class ResolveIdClient : FSharpFunc<CancellationToken, FSharpAsync<EntraIdCredentialsResult>>
        {
            public CredentialManager Manager;

            public string accountId;

            public string tenant;

            public FSharpFunc<DeviceCodeResult, Unit> deviceCodeCallback;

            /// <summary>
            /// Picks the client: false uses tempIdClient, true uses persistentIdClient.
            /// </summary>
            public bool storeCredentials;

            [DebuggerNonUserCode]
            internal ResolveIdClient(CredentialManager manager, string accountId, string tenant, FSharpFunc<DeviceCodeResult, Unit> deviceCodeCallback, bool storeCredentials)
            {
                this.Manager = manager;
                this.accountId = accountId;
                this.tenant = tenant;
                this.deviceCodeCallback = deviceCodeCallback;
                this.storeCredentials = storeCredentials;
            }

            public override FSharpAsync<EntraIdCredentialsResult> Invoke(CancellationToken cancellationToken)
            {
                // Task.FromResult wraps tempIdClient in an already completed task, so both
                // branches give a task that AwaitTask can take. The persistent branch reads Value
                // each time this runs.
                Task<IPublicClientApplication> task = ((!storeCredentials) ? Task.FromResult(tempIdClient) : persistentIdClient.Value);
                FSharpAsync<IPublicClientApplication> computation = AsyncEx.AwaitTask(task);
                // The token is captured here and passed down, so later MSAL calls and the
                // device-code flow can receive the same token the workflow runs under.
                return AsyncPrimitives.MakeAsync(new BindAccountResult(Manager, accountId, tenant, deviceCodeCallback, cancellationToken, computation));
            }
        }

        /// <summary>
        /// Receives the resolved client and builds the token step for it: a deferred lookup by
        /// account id handed to DeviceCodeTokenFlow.
        /// </summary>
        [Serializable]
        internal sealed class ResolveAccountToken : FSharpFunc<IPublicClientApplication, FSharpAsync<EntraIdCredentialsResult>>
        {
            public CredentialManager Manager;

            public string accountId;

            public string tenant;

            public FSharpFunc<DeviceCodeResult, Unit> deviceCodeCallback;

            public CancellationToken cancellationToken;

            [DebuggerNonUserCode]
            internal ResolveAccountToken(CredentialManager manager, string accountId, string tenant, FSharpFunc<DeviceCodeResult, Unit> deviceCodeCallback, CancellationToken cancellationToken)
            {
                this.Manager = manager;
                this.accountId = accountId;
                this.tenant = tenant;
                this.deviceCodeCallback = deviceCodeCallback;
                this.cancellationToken = cancellationToken;
            }

            public override FSharpAsync<EntraIdCredentialsResult> Invoke(IPublicClientApplication idClient)
            {
                // Delay keeps GetAccountAsync from running until DeviceCodeTokenFlow starts this
                // computation, so building it here makes no MSAL call.
                FSharpAsync<FSharpOption<AuthenticationResult>> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new LookupAccountById(Manager, accountId, tenant, cancellationToken, idClient));
                return AsyncPrimitives.MakeAsync(new DeviceCodeTokenFlow(Manager, tenant, deviceCodeCallback, cancellationToken, idClient, computation));
            }
        }

        /// <summary>
        /// Awaits the client application task, then continues into ResolveAccountToken with the
        /// client.
        /// </summary>
        [Serializable]
        internal sealed class BindAccountResult : FSharpFunc<AsyncActivation<EntraIdCredentialsResult>, AsyncReturn>
        {
            public CredentialManager Manager;

            public string accountId;

            public string tenant;

            public FSharpFunc<DeviceCodeResult, Unit> deviceCodeCallback;

            public CancellationToken cancellationToken;

            /// <summary>
            /// The awaited client task; if it faults, Bind skips ResolveAccountToken and the error
            /// goes to the continuations of ctxt.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<IPublicClientApplication> computation;

            [DebuggerNonUserCode]
            internal BindAccountResult(CredentialManager manager, string accountId, string tenant, FSharpFunc<DeviceCodeResult, Unit> deviceCodeCallback, CancellationToken cancellationToken, FSharpAsync<IPublicClientApplication> computation)
            {
                this.Manager = manager;
                this.accountId = accountId;
                this.tenant = tenant;
                this.deviceCodeCallback = deviceCodeCallback;
                this.cancellationToken = cancellationToken;
                this.computation = computation;
            }

            public override AsyncReturn Invoke(AsyncActivation<EntraIdCredentialsResult> ctxt)
            {
                return AsyncPrimitives.Bind(ctxt, computation, new ResolveAccountToken(Manager, accountId, tenant, deviceCodeCallback, cancellationToken));
            }
        }

        /// <summary>
        /// Reads the cancellation token from the async context before a client is chosen, so every
        /// later step can use it.
        /// </summary>
        [Serializable]
        internal sealed class BindCancellationToken : FSharpFunc<AsyncActivation<EntraIdCredentialsResult>, AsyncReturn>
        {
            public CredentialManager Manager;

            public string accountId;

            public string tenant;

            public FSharpFunc<DeviceCodeResult, Unit> deviceCodeCallback;

            public bool storeCredentials;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<CancellationToken> computation;

            [DebuggerNonUserCode]
            internal BindCancellationToken(CredentialManager manager, string accountId, string tenant, FSharpFunc<DeviceCodeResult, Unit> deviceCodeCallback, bool storeCredentials, FSharpAsync<CancellationToken> computation)
            {
                this.Manager = manager;
                this.accountId = accountId;
                this.tenant = tenant;
                this.deviceCodeCallback = deviceCodeCallback;
                this.storeCredentials = storeCredentials;
                this.computation = computation;
            }

            public override AsyncReturn Invoke(AsyncActivation<EntraIdCredentialsResult> ctxt)
            {
                // FSharpAsync.CancellationToken yields the token of whoever starts the workflow,
                // so the token comes from the caller's context and is not fixed when the workflow
                // is built.
                return AsyncPrimitives.Bind(ctxt, computation, new ResolveIdClient(Manager, accountId, tenant, deviceCodeCallback, storeCredentials));
            }
        }

        /// <summary>
        /// Entry point of the credential chain: calling it with unit returns an async that, once
        /// started, runs token capture, client selection, account lookup and the token flow in that
        /// order.
        /// </summary>
        [Serializable]
        internal sealed class EntraIdCredentialsWorkflow : FSharpFunc<Unit, FSharpAsync<EntraIdCredentialsResult>>
        {
            public CredentialManager Manager;

            public string accountId;

            public string tenant;

            public FSharpFunc<DeviceCodeResult, Unit> deviceCodeCallback;

            public bool storeCredentials;

            [DebuggerNonUserCode]
            internal EntraIdCredentialsWorkflow(CredentialManager manager, string accountId, string tenant, FSharpFunc<DeviceCodeResult, Unit> deviceCodeCallback, bool storeCredentials)
            {
                this.Manager = manager;
                this.accountId = accountId;
                this.tenant = tenant;
                this.deviceCodeCallback = deviceCodeCallback;
                this.storeCredentials = storeCredentials;
            }

            public override FSharpAsync<EntraIdCredentialsResult> Invoke(Unit unitVar)
            {
                // The token is not known until the async starts, so it is read as an async value
                // and not from a field.
                FSharpAsync<CancellationToken> computation = FSharpAsync.CancellationToken;
                return AsyncPrimitives.MakeAsync(new BindCancellationToken(Manager, accountId, tenant, deviceCodeCallback, storeCredentials, computation));
            }
        }

        /// <summary>
        /// Continuation that turns the account found by the lookup into an optional authentication
        /// result.
        /// </summary>
        [Serializable]
        internal sealed class AcquireTokenForAccount : FSharpFunc<IAccount, FSharpAsync<FSharpOption<AuthenticationResult>>>
        {
            public CredentialManager Manager;

            public string tenant;

            public CancellationToken cancellationToken;

            public IPublicClientApplication idClient;

            [DebuggerNonUserCode]
            internal AcquireTokenForAccount(CredentialManager manager, string tenant, CancellationToken cancellationToken, IPublicClientApplication idClient)
            {
                this.Manager = manager;
                this.tenant = tenant;
                this.cancellationToken = cancellationToken;
                this.idClient = idClient;
            }

            public override FSharpAsync<FSharpOption<AuthenticationResult>> Invoke(IAccount account)
            {
                // When GetAccountAsync finds no account for the id, the result is None, which is
                // null at runtime for an F# option, and no token call is made.
                if (account == null)
                {
                    FSharpOption<AuthenticationResult> value = null;
                    return AsyncPrimitives.MakeAsync(new ReturnAuthResult(value));
                }
                // The silent acquisition is delayed so that it starts inside the try/with set up
                // by AcquireTokenWorkflow; an exception thrown while it runs is then caught there.
                FSharpAsync<FSharpOption<AuthenticationResult>> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new SilentTokenAcquisition(Manager, tenant, cancellationToken, idClient, account));
                return AsyncPrimitives.MakeAsync(new AcquireTokenWorkflow(Manager, computation));
            }
        }

        /// <summary>
        /// Awaits the account lookup and continues into AcquireTokenForAccount with the account, or
        /// with null if none was found.
        /// </summary>
        [Serializable]
        internal sealed class AcquireTokenAfterLookup : FSharpFunc<AsyncActivation<FSharpOption<AuthenticationResult>>, AsyncReturn>
        {
            public CredentialManager Manager;

            public string tenant;

            public CancellationToken cancellationToken;

            public IPublicClientApplication idClient;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<IAccount> computation;

            [DebuggerNonUserCode]
            internal AcquireTokenAfterLookup(CredentialManager manager, string tenant, CancellationToken cancellationToken, IPublicClientApplication idClient, FSharpAsync<IAccount> computation)
            {
                this.Manager = manager;
                this.tenant = tenant;
                this.cancellationToken = cancellationToken;
                this.idClient = idClient;
                this.computation = computation;
            }

            public override AsyncReturn Invoke(AsyncActivation<FSharpOption<AuthenticationResult>> ctxt)
            {
                return AsyncPrimitives.Bind(ctxt, computation, new AcquireTokenForAccount(Manager, tenant, cancellationToken, idClient));
            }
        }

        /// <summary>
        /// Deferred body that looks up an account by accountId on the chosen client and passes it
        /// on to token acquisition.
        /// </summary>
        [Serializable]
        internal sealed class LookupAccountById : FSharpFunc<Unit, FSharpAsync<FSharpOption<AuthenticationResult>>>
        {
            public CredentialManager Manager;

            public string accountId;

            public string tenant;

            public CancellationToken cancellationToken;

            public IPublicClientApplication idClient;

            [DebuggerNonUserCode]
            internal LookupAccountById(CredentialManager manager, string accountId, string tenant, CancellationToken cancellationToken, IPublicClientApplication idClient)
            {
                this.Manager = manager;
                this.accountId = accountId;
                this.tenant = tenant;
                this.cancellationToken = cancellationToken;
                this.idClient = idClient;
            }

            public override FSharpAsync<FSharpOption<AuthenticationResult>> Invoke(Unit unitVar)
            {
                // GetAccountAsync is called at this point, when the delayed computation starts,
                // and its task is awaited by the Bind in AcquireTokenAfterLookup.
                FSharpAsync<IAccount> computation = FSharpAsync.AwaitTask(idClient.GetAccountAsync(accountId));
                return AsyncPrimitives.MakeAsync(new AcquireTokenAfterLookup(Manager, tenant, cancellationToken, idClient, computation));
            }
        }

        /// <summary>
        /// Completes an optional-result async with a stored value, used here to yield None for a
        /// missing account.
        /// </summary>
        [Serializable]
        internal sealed class ReturnAuthResult : FSharpFunc<AsyncActivation<FSharpOption<AuthenticationResult>>, AsyncReturn>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpOption<AuthenticationResult> value;

            [DebuggerNonUserCode]
            internal ReturnAuthResult(FSharpOption<AuthenticationResult> value)
            {
                this.value = value;
            }

            public override AsyncReturn Invoke(AsyncActivation<FSharpOption<AuthenticationResult>> ctxt)
            {
                return AsyncActivation<FSharpOption<AuthenticationResult>>.Success(ctxt, value);
            }
        }

        /// <summary>
        /// Exception handler for the silent token step that turns every failure into None.
        /// </summary>
        [Serializable]
        internal sealed class CacheFailureFallback : FSharpFunc<Exception, FSharpOption<FSharpAsync<FSharpOption<AuthenticationResult>>>>
        {
            public CredentialManager Manager;

            [DebuggerNonUserCode]
            internal CacheFailureFallback(CredentialManager manager)
            {
                this.Manager = manager;
            }

            /// <summary>
            /// Returning Some tells TryWith that this exception is handled by the async inside, so
            /// none is rethrown from here and the workflow goes on to its next step.
            /// </summary>
            public override FSharpOption<FSharpAsync<FSharpOption<AuthenticationResult>>> Invoke(Exception ex)
            {
                // Serilog fills the template properties by position: descriptor first, then the
                // exception message.
                Manager.logger.Warning("{descriptor} Unable to acquire cached token: {message}", descriptor, ex.Message);
                FSharpOption<AuthenticationResult> value = null;
                // A null option value is None, so the fallback async completes with no result, in
                // the same way as a missing account.
                return FSharpOption<FSharpAsync<FSharpOption<AuthenticationResult>>>.Some(AsyncPrimitives.MakeAsync(new EmptyTokenResult(value)));
            }
        }

        [Serializable]
        internal sealed partial class AcquireTokenWorkflow : FSharpFunc<AsyncActivation<FSharpOption<AuthenticationResult>>, AsyncReturn>
        {
            /// <summary>
            /// Owner whose logger the fallback handler uses.
            /// </summary>
            public CredentialManager Manager;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<FSharpOption<AuthenticationResult>> computation;

            internal AcquireTokenWorkflow(CredentialManager manager, FSharpAsync<FSharpOption<AuthenticationResult>> computation)
            {
                this.Manager = manager;
                this.computation = computation;
            }

            /// <summary>
            /// Runs the silent acquisition under a try/with: a result passes straight to ctxt, and
            /// an exception raised while the computation runs is given to the handler.
            /// </summary>
            public override AsyncReturn Invoke(AsyncActivation<FSharpOption<AuthenticationResult>> ctxt)
            {
                // A failure of the cached-token path is handled by CacheFailureFallback.
                return AsyncPrimitives.TryWith(ctxt, computation, new CacheFailureFallback(Manager));
            }
        }
    }
}
