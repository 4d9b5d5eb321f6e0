using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.Identity.Client;

namespace Vallavan.Prism.BcService
{
    /// <summary>
    /// Members of the credential manager that had no body left, written from their callers.
    /// </summary>
    public static partial class BcCredentialManager
    {
        /// <summary>
        /// The account id and user name that identify a signed-in account.
        /// </summary>
        internal static Tuple<string, string> AccountIdAndUserName(AuthenticationResult authResult)
        {
            return Tuple.Create(authResult.Account.HomeAccountId.Identifier, authResult.Account.Username);
        }

        /// <summary>
        /// Scopes are logged one by one, as granted.
        /// </summary>
        [Serializable]
        internal sealed class ScopeJoiner : FSharpFunc<string, string>
        {
            internal static readonly ScopeJoiner Instance = new ScopeJoiner();

            public override string Invoke(string scope) => scope;
        }

        /// <summary>
        /// Uses the token found in the cache when there is one, and signs in with a device code
        /// otherwise.
        /// </summary>
        [Serializable]
        internal sealed class DeviceCodeTokenFlow : FSharpFunc<AsyncActivation<EntraIdCredentialsResult>, AsyncReturn>
        {
            public CredentialManager Manager;
            public string tenant;
            public FSharpFunc<DeviceCodeResult, Unit> deviceCodeCallback;
            public CancellationToken cancellationToken;
            public IPublicClientApplication idClient;
            public FSharpAsync<FSharpOption<AuthenticationResult>> computation;

            internal DeviceCodeTokenFlow(CredentialManager manager, string tenant, FSharpFunc<DeviceCodeResult, Unit> deviceCodeCallback, CancellationToken cancellationToken, IPublicClientApplication idClient, FSharpAsync<FSharpOption<AuthenticationResult>> computation)
            {
                this.Manager = manager;
                this.tenant = tenant;
                this.deviceCodeCallback = deviceCodeCallback;
                this.cancellationToken = cancellationToken;
                this.idClient = idClient;
                this.computation = computation;
            }

            public override AsyncReturn Invoke(AsyncActivation<EntraIdCredentialsResult> ctxt)
            {
                return AsyncPrimitives.Bind(ctxt, computation, FSharpFunc<FSharpOption<AuthenticationResult>, FSharpAsync<EntraIdCredentialsResult>>.FromConverter(cached =>
                    FSharpAsync.AwaitTask(Manager.CompleteLoginAsync(tenant, result => deviceCodeCallback.Invoke(result), cancellationToken, idClient, Task.FromResult(cached == null ? null : cached.Value)))));
            }
        }

        /// <summary>
        /// Looks up a cached token for the account without user interaction; None when there is
        /// none or it has expired.
        /// </summary>
        [Serializable]
        internal sealed class SilentTokenAcquisition : FSharpFunc<Unit, FSharpAsync<FSharpOption<AuthenticationResult>>>
        {
            public CredentialManager Manager;
            public string tenant;
            public CancellationToken cancellationToken;
            public IPublicClientApplication idClient;
            public IAccount account;

            internal SilentTokenAcquisition(CredentialManager manager, string tenant, CancellationToken cancellationToken, IPublicClientApplication idClient, IAccount account)
            {
                this.Manager = manager;
                this.tenant = tenant;
                this.cancellationToken = cancellationToken;
                this.idClient = idClient;
                this.account = account;
            }

            public override FSharpAsync<FSharpOption<AuthenticationResult>> Invoke(Unit unitVar)
            {
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(FSharpAsync.AwaitTask(Manager.SilentTryAcquireAsync(tenant, cancellationToken, idClient, account)), FSharpFunc<AuthenticationResult, FSharpAsync<FSharpOption<AuthenticationResult>>>.FromConverter(result =>
                    ExtraTopLevelOperators.DefaultAsyncBuilder.Return(result == null ? null : FSharpOption<AuthenticationResult>.Some(result))));
            }
        }

        [Serializable]
        internal sealed class EmptyTokenResult : FSharpFunc<AsyncActivation<FSharpOption<AuthenticationResult>>, AsyncReturn>
        {
            public FSharpOption<AuthenticationResult> value;

            internal EmptyTokenResult(FSharpOption<AuthenticationResult> value)
            {
                this.value = value;
            }

            public override AsyncReturn Invoke(AsyncActivation<FSharpOption<AuthenticationResult>> ctxt)
            {
                return AsyncActivation<FSharpOption<AuthenticationResult>>.Success(ctxt, value);
            }
        }

        public partial class IdentityManager
        {
            /// <summary>
            /// The store is read from the provider at once; a missing or unreadable file gives an
            /// empty store (LoadIdentityStore logs the error).
            /// </summary>
            public IdentityManager(Vallavan.FileSystem.IFileProvider provider, Serilog.ILogger logger)
            {
                this.provider = provider;
                this.logger = logger;
                identityStore = IdentitySerializer.LoadIdentityStore(provider, logger);
            }

            /// <summary>
            /// Removes every Entra ID identifier from the store.
            /// </summary>
            public void PruneEntraIdentifiers()
            {
                string[] entraKeys = identityStore.Where(entry => entry.Value.IsEntraId).Select(entry => entry.Key).ToArray();
                if (entraKeys.Length > 0)
                {
                    RemoveIdentifiers(ListModule.OfSeq(entraKeys));
                }
            }

            /// <summary>
            /// Replaces the identifiers in memory by those saved in the store.
            /// </summary>
            public void ReloadIdentityStore()
            {
                identityStore = IdentitySerializer.LoadIdentityStore(provider, logger);
            }
        }

        public partial class CredentialManager
        {
            public CredentialManager(Serilog.ILogger logger, IdentityManager identityManager)
            {
                this.logger = logger;
                this.identityManager = identityManager;
            }

            /// <summary>
            /// The vault name of stored Basic credentials: the prefix, then the service address
            /// with the user, e.g. "VallavanPrism:https://user@host:7048/".
            /// </summary>
            internal string credentialKey(Uri uri, string user)
            {
                var address = new UriBuilder(uri.Scheme, uri.Host, uri.Port) { UserName = user };
                return "VallavanPrism" + ":" + address.Uri;
            }

            private static Tuple<string, string> ParseLoginUsername(AuthenticationResult result) => AccountIdAndUserName(result);

            /// <summary>
            /// A failed cached-token lookup counts as no cached token (see CacheFailureFallback).
            /// </summary>
            private async Task<AuthenticationResult> CacheFailureFallback(Exception ex)
            {
                FSharpOption<AuthenticationResult> result = await FSharpAsync.StartAsTask(new BcCredentialManager.CacheFailureFallback(this).Invoke(ex).Value, null, null);
                return result == null ? null : result.Value;
            }
        }
    }
}
