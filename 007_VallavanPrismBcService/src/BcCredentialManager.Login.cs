/*
 * Signs a user in to Entra ID through MSAL for a credential manager: it tries a cached token first
 * and falls back to the device code flow. CompleteLoginAsync awaits the silent attempt. A non-null
 * result becomes a credentials result, and null starts AcquireDeviceCodeAsync.
 * SilentTryAcquireAsync returns null for expired tokens, and TrySilentAcquireAsync passes its
 * exceptions to CacheFailureFallback. Device code errors are logged and returned as a failure
 * result instead of being thrown.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

using Microsoft.FSharp.Core;
using Microsoft.Identity.Client;

namespace Vallavan.Prism.BcService;

public static partial class BcCredentialManager
{
    partial class CredentialManager
    {
        /// <summary>
        /// Wraps a silent-acquire task so that any exception it throws goes to
        /// CacheFailureFallback, whose result replaces the token.
        /// </summary>
        private async Task<AuthenticationResult?> TrySilentAcquireAsync(Task<AuthenticationResult?> computation)
        {
            try
            {
                return await computation;
            }
            catch (Exception ex)
            {
                return await this.CacheFailureFallback(ex);
            }
        }

        internal async Task<EntraIdCredentialsResult> CompleteLoginAsync(
            string tenant,
            Action<DeviceCodeResult> deviceCodeCallback,
            CancellationToken cancellationToken,
            IPublicClientApplication idClient,
            Task<AuthenticationResult?> silentAcquire)
        {
            // silentAcquire arrives as a task that has already started, so it is only awaited
            // here; null means no usable cached token.
            switch (await silentAcquire)
            {
                case { } result:
                    var (username, authType) = ParseLoginUsername(result);

                    return BuildEntraIdCredentialsResult(this, username, authType, result);

                default:
                    return await this.AcquireDeviceCodeAsync(
                        tenant,
                        deviceCodeCallback,
                        cancellationToken,
                        idClient);
            }
        }

        internal async Task<AuthenticationResult?> SilentTryAcquireAsync(
            string tenant,
            CancellationToken cancellationToken,
            IPublicClientApplication idClient,
            IAccount account)
        {
            this.logger.Debug("{descriptor} Querying cached token", descriptor);

            var builder = idClient.AcquireTokenSilent(scopes, account);

            // An empty tenant string leaves the builder's default tenant unchanged.
            if (tenant.Length > 0)
                builder.WithTenantId(tenant);

            var authResult = await builder.ExecuteAsync(cancellationToken);

            // A token whose ExpiresOn is not later than the local time counts as a cache miss and
            // yields null, which sends CompleteLoginAsync to the device code flow.
            return authResult.ExpiresOn > DateTimeOffset.Now
                ? authResult
                : null;
        }

        private async Task<EntraIdCredentialsResult> AcquireDeviceCodeAsync(
            string tenant,
            Action<DeviceCodeResult> deviceCodeCallback,
            CancellationToken cancellationToken,
            IPublicClientApplication idClient)
        {
            try
            {
                this.logger.Debug("{descriptor} Acquiring token interactively using device code", descriptor);

                // The lambda converts the caller's Action into an F# function with FuncConvert, so
                // HandleDeviceCodeCallback receives it together with this manager.
                var builder = idClient.AcquireTokenWithDeviceCode(
                    scopes,
                    z => HandleDeviceCodeCallback(this, FuncConvert.FromAction(deviceCodeCallback), z));

                if (tenant.Length > 0)
                    builder.WithTenantId(tenant);

                // A null result from the flow becomes a TimeoutException, which the general catch
                // below turns into a failure result.
                if (await builder.ExecuteAsync(cancellationToken) is not { } result)
                    throw new TimeoutException(
                        "Device Code flow failed - either device code expired or user didn't login in time");

                var (username, authType) = ParseLoginUsername(result);

                return BuildEntraIdCredentialsResult(this, username, authType, result);
            }
            catch (AggregateException aex)
            {
                this.logger.Warning(
                    "{descriptor} Unable to acquire token: {aex}",
                    BcCredentialManager.descriptor,
                    aex);

                // Only the AggregateException's inner exception is stored in the failure.
                return EntraIdCredentialsResult.NewFailure(aex.InnerException);
            }
            catch (Exception x)
            {
                this.logger.Warning(
                    "{descriptor} Unable to acquire token: {ex}",
                    BcCredentialManager.descriptor,
                    x);

                return EntraIdCredentialsResult.NewFailure(x);
            }
        }
    }
}
