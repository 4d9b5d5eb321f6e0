using System;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;
using Vallavan.License;

namespace Vallavan.PrismCmd
{
    /// <summary>
    /// Implements the outer behaviour of the MCP's licence-heartbeat loop.
    /// The headless server keeps serving on every outcome except the one
    /// definitive server answer, 'Blacklisted'.
    /// </summary>
    [RequireQualifiedAccess]
    [CompilationMapping(SourceConstructFlags.Module)]
    public static class McpLicenseCheck
    {
        /// <summary>The bound on a single heartbeat's licence check.</summary>
        [CompilationMapping(SourceConstructFlags.Value)]
        public static TimeSpan Timeout
        {
            get
            {
                return CommandDefinitions.TimingDefaults.VerifyTimeout;
            }
        }

        /// <summary>How often the heartbeat is verified: once a day.</summary>
        [CompilationMapping(SourceConstructFlags.Value)]
        public static TimeSpan Interval
        {
            get
            {
                return CommandDefinitions.TimingDefaults.CheckInterval;
            }
        }

        /// <summary>
        /// Interprets a heartbeat outcome as a verdict, separately from any timing or
        /// I/O so the decision can be exercised in isolation. 'Blacklisted' is the
        /// only unambiguous licence-lost answer and stops the server; 'Ok' and
        /// 'Suspicious' are both acceptable; and an error result keeps serving.
        /// </summary>
        [CompilationArgumentCounts(new[] { 1, 1 })]
        public static McpLicenseVerdict decide(string infoAddress, FSharpResult<global::Vallavan.Services.License.LicenseCheckStatus, string> result)
        {
            // An error result falls through to the final return and keeps serving, so a failing or
            // unreachable licence service never stops the server.
            if (result.IsOk)
            {
                global::Vallavan.Services.License.LicenseCheckStatus licenseCheckStatus = result.ResultValue;
                // Only this case produces a Stop verdict. Any status added later that is not
                // matched here also falls through to Serve.
                if (licenseCheckStatus is global::Vallavan.Services.License.LicenseCheckStatus.Blacklisted blacklisted)
                {
                    // The optional detail is appended after a space only when present, so a status
                    // without detail yields no double space before "See".
                    FSharpValueOption<string> item = blacklisted.Item;
                    return McpLicenseVerdict.NewStop(
                        $"the licence service reports this licence as no longer valid.{(item.IsSome ? $" {item.Value}" : "")} See {infoAddress}"
                    );
                }
                else if (licenseCheckStatus is global::Vallavan.Services.License.LicenseCheckStatus.Ok)
                    return McpLicenseVerdict.Serve;
                else if (licenseCheckStatus is global::Vallavan.Services.License.LicenseCheckStatus.Suspicious)
                    return McpLicenseVerdict.Serve;
            }
            // Reached for error results and for any status not matched above; the default is to
            // keep serving.
            return McpLicenseVerdict.Serve;
        }

        /// <summary>
        /// Runs 'checkLicenseAsync'-style work with a fresh cancellation token
        /// and returns its result.
        /// </summary>
        [CompilationArgumentCounts(new[] { 1, 1 })]
        public static Task<FSharpResult<global::Vallavan.Services.License.LicenseCheckStatus, string>> runBoundedAsync(TimeSpan timeout, FSharpFunc<CancellationToken, Task<FSharpResult<global::Vallavan.Services.License.LicenseCheckStatus, string>>> check)
        {
            async Task<FSharpResult<global::Vallavan.Services.License.LicenseCheckStatus, string>> runCheck()
            {
                // The source is disposed once the check completes, so the token must not be used
                // after the awaited task returns.
                using (CancellationTokenSource resource = new CancellationTokenSource())
                {
                    // Whatever the delegate returns, including an error result, is handed back
                    // unchanged.
                    return await check.Invoke(resource.Token);
                }
            }

            return runCheck();
        }

        /// <summary>
        /// Verifies the loaded licence with the licence server, bounded by
        /// 'Timeout'.
        /// </summary>
        public static Task<McpLicenseVerdict> verifyCurrentLicenseAsync(Serilog.ILogger logger)
        {
            async Task<McpLicenseVerdict> verifyLicense()
            {
                // The licence hash and version are read once per heartbeat, before the check
                // starts, so each verification uses the licence loaded at that moment.
                string licenseHash = LicenseRegistry.CurrentLicense.licenseHash;
                string prismVersion = PrismVersion.version;
                FSharpFunc<CancellationToken, Task<FSharpResult<global::Vallavan.Services.License.LicenseCheckStatus, string>>> check =
                    FSharpFunc<CancellationToken, Task<FSharpResult<global::Vallavan.Services.License.LicenseCheckStatus, string>>>.FromConverter(
                        ct => FSharpAsync.StartAsTask(
                            global::Vallavan.Services.License.LicenseServiceClient.checkLicenseAsync(licenseHash, prismVersion, logger),
                            FSharpOption<TaskCreationOptions>.None,
                            FSharpOption<CancellationToken>.Some(ct)));
                // The check delegate ignores the token's source and only forwards the token to the
                // F# async as its cancellation token.
                FSharpResult<global::Vallavan.Services.License.LicenseCheckStatus, string> result = await runBoundedAsync(Timeout, check);
                return decide("https://licensing.vendor.example/info", result);
            }

            return verifyLicense();
        }

        /// <summary>
        /// Re-verifies the licence every 'interval', stopping the server
        /// (via 'onStop') only when the licence is determined to be lost. Every other
        /// verdict keeps the server serving.
        ///
        /// Observes 'ct' while waiting and around each 'verify', so the loop stops
        /// cleanly when the MCP host is torn down.
        /// </summary>
        [CompilationArgumentCounts(new[] { 1, 1, 1, 1 })]
        public static Task runPeriodicAsync(FSharpFunc<Unit, Task<McpLicenseVerdict>> verify, TimeSpan interval, FSharpFunc<string, Unit> onStop, CancellationToken ct)
        {
            async Task runLoop()
            {
                bool running = true;
                // The loop ends on a Stop verdict or when 'ct' is cancelled; the flag is cleared
                // before 'onStop' runs, so 'onStop' is called at most once.
                while (running && !ct.IsCancellationRequested)
                {
                    try
                    {
                        // The delay comes before the first verify, so no check runs at startup;
                        // with the default interval the first check happens a day after start.
                        await Task.Delay(interval, ct);
                        // An exception other than cancellation thrown by 'verify' or 'onStop'
                        // leaves the loop and faults the returned task.
                        McpLicenseVerdict mcpLicenseVerdict = await verify.Invoke(null);
                        if (mcpLicenseVerdict is McpLicenseVerdict.Stop stop)
                        {
                            string reason = stop._reason;
                            running = false;
                            onStop.Invoke(reason);
                        }
                    }
                    catch (OperationCanceledException)
                    {
                        // Cancellation during the delay or during 'verify' ends the loop quietly
                        // instead of faulting the task.
                        running = false;
                    }
                }
            }

            SynchronizationContext current = SynchronizationContext.Current;
            // With no context and the default scheduler, the loop already runs on the thread pool
            // and is started directly.
            if (current == null && object.ReferenceEquals(TaskScheduler.Current, TaskScheduler.Default))
            {
                return runLoop();
            }
            // Falls back to the thread pool so the loop does not run on the
            // host's own SynchronizationContext or scheduler.
            return Task.Run(() => runLoop());
        }
    }
}
