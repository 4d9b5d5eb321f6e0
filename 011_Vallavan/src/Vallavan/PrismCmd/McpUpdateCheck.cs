using System;
using System.Threading;
using System.Threading.Tasks;
using CommandDefinitions;
using Microsoft.FSharp.Core;
using Serilog;
using Vallavan.Basis;
using Vallavan.License;
using Vallavan.Services;
using Vallavan.Services.ModelContextProtocol.Tools;

namespace Vallavan.PrismCmd
{
    /// <summary>
    /// Checks Prism's published version for the MCP server: one check at a
    /// time, and again at an interval while it serves.
    /// </summary>
    /// <remarks>
    /// The check uses the application profile of the current licence. A failed
    /// check is logged and comes back as a check error.
    /// </remarks>
    public static class McpUpdateCheck
    {
        /// <summary>
        /// How long one check may take.
        /// </summary>
        public static TimeSpan Timeout => UpdateTimingDefaults.CheckTimeout;

        /// <summary>
        /// How often the server checks again while it is answering.
        /// </summary>
        public static TimeSpan Interval => UpdateTimingDefaults.CheckInterval;

        /// <summary>
        /// The release an <c>update_status</c> answer announces as an update —
        /// or nothing, where there is no update, or its version is the one
        /// already announced.
        /// </summary>
        public static FSharpOption<PublishedRelease> toAnnounce(
            PrismReleaseChannel channel,
            FSharpOption<Version> announced,
            ProductVersionStatus status)
        {
            // A null result means the status names no release for this channel.
            var latest = LatestReleaseModule.ofStatus(channel, status);

            if (latest != null && latest.Value.IsUpdate)
            {
                var version = FSharpOption<Version>.Some(latest.Value.Release.Version);

                // The announced version is compared as an option, so when nothing has been
                // announced yet, any update counts as new.
                if (!Equals(version, announced))
                    return FSharpOption<PublishedRelease>.Some(latest.Value.Release);
            }

            // Null is the F# None, so the caller sees no release to announce.
            return null;
        }

        /// <summary>
        /// The line announcing a published release to the operator: its version, the running
        /// version, and where to get it.
        /// </summary>
        public static string notice(Version current, PublishedRelease release) =>
            "Prism for AL " + release.Version + " is available (running " + current + "). Download: " + release.DownloadLink
            + (string.IsNullOrEmpty(release.ReleaseNotesLink) ? "" : " Release notes: " + release.ReleaseNotesLink);

        /// <summary>
        /// Runs one check, bounded by the timeout. A failure is logged and
        /// returned as a check error; the caller's cancellation goes on up.
        /// </summary>
        public static async Task<ProductVersionStatus> runBoundedAsync(
            TimeSpan timeout,
            ILogger logger,
            FSharpFunc<CancellationToken, Task<ProductVersionStatus>> check,
            CancellationToken ct)
        {
            try
            {
                // Task.Run keeps a check that blocks before its first await from holding up the
                // caller or escaping the timeout.
                var running = Task.Run(() => check.Invoke(ct), ct);
                // WaitAsync stops waiting on a timeout but does not stop the check, which may keep
                // running after a check error is returned.
                return await running.WaitAsync(timeout, ct);
            }
            catch (OperationCanceledException) when (ct.IsCancellationRequested)
            {
                // Cancellation is not a failure to record — the host is
                // going down, and the check says nothing new.
                throw;
            }
            catch (Exception exn)
            {
                // A timeout arrives here as a TimeoutException, as does any cancellation the
                // caller did not ask for.
                logger.Warning(exn, "The update check failed");
                return ProductVersionStatus.NewCheckError(exn);
            }
        }

        /// <summary>
        /// One check, against the version site, as the application.
        /// </summary>
        public static Task<ProductVersionStatus> checkAsync(ILogger logger, CancellationToken ct)
        {
            // The licence profile is read on every invocation, so a licence change between
            // periodic checks is picked up.
            var check = FSharpFunc<CancellationToken, Task<ProductVersionStatus>>.FromConverter(
                checkToken =>
                {
                    var profile =
                        LicenseManager
                            .Instance
                            .CurrentLicenseStatus
                            .ActiveApplicationProfile;

                    var client = new ProductVersionClient(logger);

                    var uri = VallavanSite.Current.VersionUri(profile);
                    return client.CheckAsync(uri, FSharpOption<CancellationToken>.Some(checkToken));
                });

            return runBoundedAsync(Timeout, logger, check, ct);
        }

        /// <summary>
        /// Runs a check on its own at the interval, until the host cancels it.
        /// Each settled check goes to <paramref name="onChecked"/>; cancellation
        /// ends the loop quietly.
        /// </summary>
        public static FSharpFunc<CancellationToken, Task<Unit>> runPeriodicAsync(
            FSharpFunc<CancellationToken, Task<ProductVersionStatus>> check,
            TimeSpan interval,
            FSharpFunc<ProductVersionStatus, Unit> onChecked)
        {
            // An already cancelled token gives a cancelled task rather than starting the loop,
            // which would otherwise end quietly with success.
            return FSharpFunc<CancellationToken, Task<Unit>>.FromConverter(
                ct => ct.IsCancellationRequested
                          ? Task.FromCanceled<Unit>(ct)
                          : runPeriodicLoopAsync(check, interval, onChecked, ct));
        }

        private static async Task<Unit> runPeriodicLoopAsync(
            FSharpFunc<CancellationToken, Task<ProductVersionStatus>> check,
            TimeSpan interval,
            FSharpFunc<ProductVersionStatus, Unit> onChecked,
            CancellationToken ct)
        {
            // This throw happens outside the try, so it escapes as a fault.
            ct.ThrowIfCancellationRequested();

            try
            {
                while (!ct.IsCancellationRequested)
                {
                    var pending = check.Invoke(ct);
                    // Cancellation during the call is rethrown before the await, so a result that
                    // arrives late is never reported.
                    ct.ThrowIfCancellationRequested();
                    var status = await pending;
                    // An exception from the callback is not caught here and ends the loop as a
                    // fault.
                    onChecked.Invoke(status);

                    // The delay comes after reporting, so the first check runs at once.
                    var delay = Task.Delay(interval, ct);
                    ct.ThrowIfCancellationRequested();
                    await delay;
                }
            }
            catch (OperationCanceledException)
            {
            }

            // Null is F#'s unit value.
            return null;
        }
    }
}
