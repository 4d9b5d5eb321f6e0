/*
 * Builds the MSAL public client with a file-backed token cache and runs two asynchronous account
 * queries against it, plus predicates for matching stored credentials and filtering account-id
 * maps. A lookup by user name first awaits the shared client in persistentIdClient, then lists its
 * cached accounts and returns the first whose user name matches, or None. An enumeration by tenant
 * goes through the same client and account list, keeping the accounts that have a profile in the
 * requested tenant. Any failure during enumeration is logged and turns into an empty sequence.
 * Each step is a small F# function object that holds the values it needs and hands the next step
 * to AsyncPrimitives.Bind or TryWith.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics;
using System.Linq;
using System.Security.Cryptography;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading.Tasks;
using IcedTasks;
using AsyncEx = IcedTasks.AsyncEx;
using Meziantou.Framework.Win32;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.Identity.Client;
using Microsoft.Identity.Client.Extensions.Msal;
using Serilog;
using Vallavan.Basis;

namespace Vallavan.Prism.BcService {
public static partial class BcCredentialManager
{
    [CompilationMapping (SourceConstructFlags.Closure)]
    internal struct CacheInitStateMachine {
        /// <summary>
        /// The token cache has to be registered with the MSAL helper before the app is returned, so
        /// that every token call made through it reads and writes the file named by
        /// msalCacheFileName under the local application data path.
        /// </summary>
        internal async Task<IPublicClientApplication> Run() {
            var app = PublicClientApplicationBuilder.Create(clientId).Build();
            var storageProperties =
                new StorageCreationPropertiesBuilder(msalCacheFileName, PrismEnv.LocalApplicationDataPath).Build();
            var cacheHelper = await MsalCacheHelper.CreateAsync(storageProperties);
            cacheHelper.RegisterCache(app.UserTokenCache);
            return app;
        }
    }

    [CompilationMapping (SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed class PublicClientAppRunner {
        /// <summary>
        /// Kept as a field so that Invoke can run the initialisation later, each time it is called.
        /// </summary>
        public CacheInitStateMachine StateMachine;

        public PublicClientAppRunner(CacheInitStateMachine sm) {
            this.StateMachine = sm;
        }

        internal Task<IPublicClientApplication> Invoke() {
            return StateMachine.Run();
        }
    }

    [CompilationMapping (SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed class AccountIdFilter {
        /// <summary>
        /// The set of ids to keep, so Invoke answers whether an id should be dropped.
        /// </summary>
        public HashSet<string> keep;

        public AccountIdFilter(HashSet<string> keep) {
            this.keep = keep;
        }

        internal bool Invoke(string k) {
            // Returns true for ids that are not in the set. For example, with keep = {a} the id b
            // gives true and a gives false.
            return !keep.Contains(k);
        }
    }

    [CompilationMapping (SourceConstructFlags.Closure)]
    [Serializable]
    internal static class EntraIdFilter {
        internal static bool Invoke(KeyValuePair<string, BcCredentialManager.CredentialIdentifier> entry) {
            // Keeps only the map entries whose identifier is the EntraId case, whatever the key.
            return entry.Value is BcCredentialManager.CredentialIdentifier.EntraId;
        }
    }

    [CompilationMapping (SourceConstructFlags.Closure)]
    [Serializable]
    internal static class SelectKey {
        internal static string Invoke(KeyValuePair<string, BcCredentialManager.CredentialIdentifier> entry) {
            return entry.Key;
        }
    }

    [Serializable]
    internal sealed class CredentialFilter : FSharpFunc<Credential, bool> {
        public string scheme;
        public string host;
        public FSharpOption<string> user;
        public FSharpOption<int> port;

        [DebuggerNonUserCode]
        internal CredentialFilter(string scheme, string host, FSharpOption<string> user, FSharpOption<int> port) {
            this.scheme = scheme;
            this.host = host;
            this.user = user;
            this.port = port;
        }

        public override bool Invoke(Credential cred) {
            var matchValue = cred.ApplicationName;
            // This is a culture-sensitive prefix test. Names without the prefix are rejected
            // before any URI parsing is tried.
            if (matchValue.StartsWith("VallavanPrism")) {
                try {
                    // The regex strips only a leading "VallavanPrism:". If the rest is not an
                    // absolute URI, the constructor throws and the catch below returns false.
                    var
                        entra =
                            new Uri(
                                System.Text.RegularExpressions.Regex.Replace(matchValue, ("^" + ("VallavanPrism") + ":"), ""));
                    // When no port was asked for, the credential's own port is used, so the port
                    // test always passes. For example, port None with entra.Port 443 compares 443
                    // with 443.
                    var portNumber = port is null ? entra.Port : port.Value;
                    if (string.Equals(scheme, entra.Scheme) && string.Equals(host, entra.Host) &&
                        portNumber == entra.Port) {
                        // The user filter compares UserInfo exactly and case-sensitively. Any
                        // password part of the user info must match as well.
                        return user is null ? true : string.Equals(user.Value, entra.UserInfo);
                    }
                    return false;
                } catch (Exception exn) {
                    return false;
                }
            }
            return false;
        }
    }

    [Serializable]
    internal sealed class FindAccountByUserName : FSharpFunc<IPublicClientApplication, FSharpAsync<FSharpOption<IAccount>>> {
        public string userName;

        [DebuggerNonUserCode]
        internal FindAccountByUserName(string userName) {
            this.userName = userName;
        }

        /// <summary>
        /// Turns the client's account list into an async value and continues with
        /// TryFindAccountInList for the same user name.
        /// </summary>
        public override FSharpAsync<FSharpOption<IAccount>> Invoke(IPublicClientApplication idClient) {
            var accounts = AsyncEx.AwaitTask(idClient.GetAccountsAsync());
            return AsyncPrimitives.MakeAsync(new GetAccountsForUser(userName, accounts));
        }
    }

    [Serializable]
    internal sealed class TryFindAccountInList : FSharpFunc<IEnumerable<IAccount>, FSharpAsync<FSharpOption<IAccount>>> {
        public string userName;

        [DebuggerNonUserCode]
        internal TryFindAccountInList(string userName) {
            this.userName = userName;
        }

        public override FSharpAsync<FSharpOption<IAccount>> Invoke(IEnumerable<IAccount> accounts) {
            // SeqModule.TryFind stops at the first match in the list's order. An empty list, or no
            // match, gives None.
            var account = SeqModule.TryFind(new UserNameMatches(userName), accounts);
            return AsyncPrimitives.MakeAsync(new ReturnAccount(account));
        }
    }

    [Serializable]
    internal sealed class ReturnAccount : FSharpFunc<AsyncActivation<FSharpOption<IAccount>>, AsyncReturn> {
        public FSharpOption<IAccount> value;

        [DebuggerNonUserCode]
        internal ReturnAccount(FSharpOption<IAccount> value) {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpOption<IAccount>> ctxt) {
            // Finishes the async chain with the found account or None. No further work is done
            // after this.
            return AsyncActivation<FSharpOption<IAccount>>.Success(ctxt, value);
        }
    }

    [Serializable]
    internal sealed class GetAccountsForUser : FSharpFunc<AsyncActivation<FSharpOption<IAccount>>, AsyncReturn> {
        public string userName;
        public FSharpAsync<IEnumerable<IAccount>> computation;

        [DebuggerNonUserCode]
        internal GetAccountsForUser(string userName, FSharpAsync<IEnumerable<IAccount>> computation) {
            this.userName = userName;
            this.computation = computation;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpOption<IAccount>> ctxt) {
            // Runs the account-list computation, then passes its result to the user-name search.
            return AsyncPrimitives.Bind(ctxt, computation, new TryFindAccountInList(userName));
        }
    }

    [Serializable]
    internal sealed class GetAccountForUserAsync : FSharpFunc<AsyncActivation<FSharpOption<IAccount>>, AsyncReturn> {
        public string userName;
        public FSharpAsync<IPublicClientApplication> computation;

        [DebuggerNonUserCode]
        internal GetAccountForUserAsync(string userName, FSharpAsync<IPublicClientApplication> computation) {
            this.userName = userName;
            this.computation = computation;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpOption<IAccount>> ctxt) {
            // Waits for the client computation, then starts the account listing on the client it
            // produced.
            return AsyncPrimitives.Bind(ctxt, computation, new FindAccountByUserName(userName));
        }
    }

    [Serializable]
    internal sealed class AccountLookupWorkflow : FSharpFunc<Unit, FSharpAsync<FSharpOption<IAccount>>> {
        public string userName;

        [DebuggerNonUserCode]
        internal AccountLookupWorkflow(string userName) {
            this.userName = userName;
        }

        /// <summary>
        /// Entry point of the lookup by user name. Each call awaits the same persistentIdClient
        /// task rather than building a new client.
        /// </summary>
        public override FSharpAsync<FSharpOption<IAccount>> Invoke(Unit unitVar) {
            var idClient = AsyncEx.AwaitTask(persistentIdClient.Value);
            return AsyncPrimitives.MakeAsync(new GetAccountForUserAsync(userName, idClient));
        }
    }

    [Serializable]
    internal sealed class UserNameMatches : FSharpFunc<IAccount, bool> {
        public string userName;

        [DebuggerNonUserCode]
        internal UserNameMatches(string userName) {
            this.userName = userName;
        }

        public override bool Invoke(IAccount acc) {
            return StringComparer.OrdinalIgnoreCase.Equals(acc.Username, userName);
        }
    }

    [Serializable]
    internal sealed class LogAccountListError : FSharpFunc<Exception, FSharpOption<FSharpAsync<IEnumerable<IAccount>>>> {
        public CredentialManager Manager;

        [DebuggerNonUserCode]
        internal LogAccountListError(CredentialManager manager) {
            this.Manager = manager;
        }

        /// <summary>
        /// Handles any exception from the account enumeration by logging it with the descriptor and
        /// returning Some empty sequence. Because Some marks the exception as handled, callers see
        /// no accounts instead of a fault.
        /// </summary>
        public override FSharpOption<FSharpAsync<IEnumerable<IAccount>>> Invoke(Exception ex) {
            Manager.logger.Error<string>(ex, "{descriptor} Unable to get account list", descriptor);
            IEnumerable<IAccount> noAccounts = FSharpList<IAccount>.Empty;
            return FSharpOption<FSharpAsync<IEnumerable<IAccount>>>.Some(
                AsyncPrimitives.MakeAsync(new WrapAccounts(noAccounts)));
        }
    }

    [Serializable]
    internal sealed class AccountListWithFallback : FSharpFunc<AsyncActivation<IEnumerable<IAccount>>, AsyncReturn> {
        public CredentialManager Manager;
        public FSharpAsync<IEnumerable<IAccount>> computation;

        [DebuggerNonUserCode]
        internal AccountListWithFallback(CredentialManager manager, FSharpAsync<IEnumerable<IAccount>> computation) {
            this.Manager = manager;
            this.computation = computation;
        }

        public override AsyncReturn Invoke(AsyncActivation<IEnumerable<IAccount>> ctxt) {
            // TryWith wraps the whole fetch, so errors raised while awaiting the client or listing
            // accounts all reach LogAccountListError.
            return AsyncPrimitives.TryWith(ctxt, computation, new LogAccountListError(Manager));
        }
    }

    [Serializable]
    internal sealed class AccountEnumerationWorkflow : FSharpFunc<Unit, FSharpAsync<IEnumerable<IAccount>>> {
        public CredentialManager Manager;
        public FSharpOption<string> tenantId;

        [DebuggerNonUserCode]
        internal AccountEnumerationWorkflow(CredentialManager manager, FSharpOption<string> tenantId) {
            this.Manager = manager;
            this.tenantId = tenantId;
        }

        /// <summary>
        /// Delay postpones TenantAccountListFetch.Invoke until the async runs. The client await it
        /// sets up therefore happens inside the TryWith, where its errors are caught.
        /// </summary>
        public override FSharpAsync<IEnumerable<IAccount>> Invoke(Unit unitVar) {
            var fetch = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new TenantAccountListFetch(tenantId));
            return AsyncPrimitives.MakeAsync(new AccountListWithFallback(Manager, fetch));
        }
    }

    [Serializable]
    internal sealed class TenantAccountListFetch : FSharpFunc<Unit, FSharpAsync<IEnumerable<IAccount>>> {
        public FSharpOption<string> tenantId;

        [DebuggerNonUserCode]
        internal TenantAccountListFetch(FSharpOption<string> tenantId) {
            this.tenantId = tenantId;
        }

        public override FSharpAsync<IEnumerable<IAccount>> Invoke(Unit unitVar) {
            // The tenant predicate is built once and shared by every account in the list.
            FSharpFunc<IAccount, bool> hasTenant = new TenantMatcher(tenantId);
            var idClient = AsyncEx.AwaitTask(persistentIdClient.Value);
            return AsyncPrimitives.MakeAsync(new AcquireClientAndFilter(hasTenant, idClient));
        }
    }

    [Serializable]
    internal sealed class TenantMatcher : FSharpFunc<IAccount, bool> {
        public FSharpOption<string> tenantId;

        [DebuggerNonUserCode]
        internal TenantMatcher(FSharpOption<string> tenantId) {
            this.tenantId = tenantId;
        }

        public override bool Invoke(IAccount account) {
            // With no tenant id, every account passes, so the enumeration returns all cached
            // accounts.
            if (tenantId is null) {
                return true;
            }
            // An account passes if any one of its tenant profiles has the requested id. If it has
            // no profiles, it fails.
            return SeqModule.Exists(new TenantIdMatches(tenantId.Value), account.GetTenantProfiles());
        }
    }

    [Serializable]
    internal sealed class TenantIdMatches : FSharpFunc<TenantProfile, bool> {
        public string tenantId;

        [DebuggerNonUserCode]
        internal TenantIdMatches(string tenantId) {
            this.tenantId = tenantId;
        }

        public override bool Invoke(TenantProfile t) {
            // Tenant ids are compared ordinally and case-sensitively.
            return string.Equals(t.TenantId, tenantId);
        }
    }

    [Serializable]
    internal sealed class GetAccountsForClient : FSharpFunc<IPublicClientApplication, FSharpAsync<IEnumerable<IAccount>>> {
        public FSharpFunc<IAccount, bool> hasTenant;

        [DebuggerNonUserCode]
        internal GetAccountsForClient(FSharpFunc<IAccount, bool> hasTenant) {
            this.hasTenant = hasTenant;
        }

        public override FSharpAsync<IEnumerable<IAccount>> Invoke(IPublicClientApplication idClient) {
            // Lists the cached accounts, then hands them with the tenant predicate to the
            // filtering step.
            var accounts = AsyncEx.AwaitTask(idClient.GetAccountsAsync());
            return AsyncPrimitives.MakeAsync(new FilterTenantAccountsAsync(hasTenant, accounts));
        }
    }

    [Serializable]
    internal sealed partial class TenantAccountFilter : FSharpFunc<IEnumerable<IAccount>, FSharpAsync<IEnumerable<IAccount>>> {
        /// <summary>
        /// The tenant predicate that is applied to each account in the list this step receives.
        /// </summary>
        public FSharpFunc<IAccount, bool> hasTenant;
    }
}
}
