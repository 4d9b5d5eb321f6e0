/*
 * Hosts the MCP server commands, covering both the HTTP and the stdio transports. The command
 * handlers read parsed options and turn the port arguments into a PortMode. The HTTP handler
 * refuses to start when stdin and stdout are both redirected, unless an environment override
 * allows it. Both handlers then pass control to runAsync or runStdioAsync. Supporting helpers
 * reserve loopback ports on IPv4 and, when the OS supports it, IPv6; gate start-up on licence
 * checks; and run periodic licence and update watchers until the host's ApplicationStopping token
 * fires. buildWorkspaceLifecycle creates three providers that share the loading state, starts the
 * symbol index and code graph build in the background, and installs the reload callbacks, which
 * use the compensation helpers to run a cleanup step after each reload.
 */
using System;
using System.Collections;
using System.CommandLine;
using System.CommandLine.Parsing;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using CommandDefinitions;
using Microsoft.Extensions.Hosting;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Serilog;
using Serilog.Events;
using Vallavan.Basis;
using Vallavan.FileSystem;
using Vallavan.Graph;
using Vallavan.License;
using Vallavan.Services.FeatureTelemetry;
using Vallavan.Services.ModelContextProtocol;
using Vallavan.Services.ModelContextProtocol.Tools;
using Vallavan.Workspace;
using SnapshotResult = Microsoft.FSharp.Core.FSharpResult<Vallavan.Services.ModelContextProtocol.Tools.WorkspaceSnapshot, string>;

namespace Vallavan.PrismCmd
{
    [RequireQualifiedAccess]
    public static partial class McpServer
    {
        /// <summary>
        /// Asks McpPortProbe which process holds the port and repackages the two values it reports
        /// into a plain tuple option; returns None (null) when the probe finds nothing.
        /// </summary>
        internal static FSharpOption<Tuple<int, string>> tryFindLoopbackHolder(int port)
        {
            var holder = McpPortProbe.tryGetOwningProcess(port);
            if (holder.IsSome)
                return FSharpOption<Tuple<int, string>>.Some(new Tuple<int, string>(holder.Item.Item1, holder.Item.Item2));
            return null;
        }

        internal static FSharpResult<Tuple<int, int>, string> parsePortRange(string spec)
        {
            // A null spec is treated like an empty one, and surrounding whitespace is dropped
            // before parsing, so "  8000..8010 " reaches ParsePortSpan as "8000..8010" and yields
            // (8000, 8010).
            var trimmed = spec == null ? "" : spec.Trim();
            if (string.IsNullOrEmpty(trimmed))
                return FSharpResult<Tuple<int, int>, string>.NewError("port spec is empty");
            return ParsePortSpan(trimmed, null);
        }

        /// <summary>
        /// Stops every listener in turn and swallows any Stop failure, so one bad listener cannot
        /// keep the rest open; used to roll back partial reservations.
        /// </summary>
        internal static void stopAll(FSharpList<TcpListener> listeners)
        {
            foreach (var listener in listeners)
            {
                try { listener.Stop(); }
                catch (Exception) { }
            }
        }

        public static FSharpResult<FSharpList<TcpListener>, string> tryReserveLoopbackPort(int port)
        {
            var v4 = startExclusiveListener(IPAddress.Loopback, port);
            if (v4.IsError)
                return FSharpResult<FSharpList<TcpListener>, string>.NewError(v4.ErrorValue);
            var v4Listener = v4.ResultValue;
            // Without IPv6 support the reservation consists of the IPv4 listener alone, as a
            // one-element list.
            if (!Socket.OSSupportsIPv6)
                return FSharpResult<FSharpList<TcpListener>, string>.NewOk(FSharpList<TcpListener>.Cons(v4Listener, FSharpList<TcpListener>.Empty));
            var v6 = startExclusiveListener(IPAddress.IPv6Loopback, port);
            if (v6.IsOk)
                return FSharpResult<FSharpList<TcpListener>, string>.NewOk(
                    FSharpList<TcpListener>.Cons(v4Listener, FSharpList<TcpListener>.Cons(v6.ResultValue, FSharpList<TcpListener>.Empty)));
            // If ::1 cannot be bound, the IPv4 listener that already succeeded is stopped, so a
            // failure does not leave the port half-reserved; the IPv6 error is what gets reported.
            stopAll(FSharpList<TcpListener>.Cons(v4Listener, FSharpList<TcpListener>.Empty));
            return FSharpResult<FSharpList<TcpListener>, string>.NewError(v6.ErrorValue);
        }

        /// <summary>
        /// Tries each port from low to high inclusive and stops at the first one it can reserve,
        /// returning the listeners, the port and how many ports were tried. Example: low=5000,
        /// high=5002, 5000 busy and 5001 free gives (listeners, 5001, 2). When low equals high, the
        /// single port's own error is returned unchanged; otherwise a summary message names the
        /// range, the attempt count and the last port's error.
        /// </summary>
        public static FSharpResult<Tuple<FSharpList<TcpListener>, int, int>, string> tryReserveFromRange(int low, int high)
        {
            // The loop body runs at least once and each way out of it assigns result, so this
            // placeholder error is not what gets returned.
            var result = FSharpResult<Tuple<FSharpList<TcpListener>, int, int>, string>.NewError("no ports tried");
            var port = low;
            var attempts = 0;
            var finished = false;
            while (!finished)
            {
                attempts = attempts + 1;
                var reserved = tryReserveLoopbackPort(port);
                if (reserved.IsOk)
                {
                    result = FSharpResult<Tuple<FSharpList<TcpListener>, int, int>, string>.NewOk(
                        new Tuple<FSharpList<TcpListener>, int, int>(reserved.ResultValue, port, attempts));
                    finished = true;
                    // continue goes back to the loop test, which is now false, so the loop ends
                    // with the success result.
                    continue;
                }
                var error = reserved.ErrorValue;
                // The scan ends on the first failure at or beyond high, so the port is never
                // incremented past high; with high=65535 the loop stops at 65535.
                if (port >= high)
                {
                    if (low == high)
                        result = FSharpResult<Tuple<FSharpList<TcpListener>, int, int>, string>.NewError(error);
                    else
                        result = FSharpResult<Tuple<FSharpList<TcpListener>, int, int>, string>.NewError(
                            "no free port in range " + low.ToString(CultureInfo.InvariantCulture)
                            + ".." + high.ToString(CultureInfo.InvariantCulture)
                            + " after scanning " + attempts.ToString(CultureInfo.InvariantCulture)
                            + " ports (last error on " + port.ToString(CultureInfo.InvariantCulture)
                            + ": " + error + ")");
                    finished = true;
                }
                else
                {
                    port = port + 1;
                }
            }
            return result;
        }

        /// <summary>
        /// Returns true only when stdin is redirected, stdout is redirected too, and
        /// PRISM_MCP_ALLOW_REDIRECTED_IO does not allow it. Any non-empty value other than "0" or a
        /// case-insensitive "false" counts as allowing: "1" or "yes" allows, while "False", "0" or
        /// an unset variable do not.
        /// </summary>
        internal static bool detectStdioMcpChildLaunch()
        {
            var allowValue = Environment.GetEnvironmentVariable("PRISM_MCP_ALLOW_REDIRECTED_IO");
            var allowRedirected =
                allowValue != null
                && allowValue.Length != 0
                && !string.Equals(allowValue, "0")
                && !string.Equals(allowValue, "false", StringComparison.OrdinalIgnoreCase);
            // Output redirection is only consulted once input is known to be redirected; with an
            // interactive stdin the answer is false whatever stdout is.
            if (!allowRedirected && Console.IsInputRedirected)
                return Console.IsOutputRedirected;
            return false;
        }

        /// <summary>
        /// Runs two gates in order. First comes the synchronous requireMcpServerLicense check,
        /// whose refusal code is returned as is. Then the awaited verifyLicense result is checked,
        /// and a Stop verdict prints its reason and yields -33. A None result means the server may
        /// start.
        /// </summary>
        internal static async Task<FSharpOption<int>> requireServableLicenseAsync(TextWriter errors, FSharpFunc<PrismFeature, bool> isEnabled, FSharpFunc<Unit, Task<McpLicenseVerdict>> verifyLicense)
        {
            var refusal = requireMcpServerLicense(errors, isEnabled);
            if (refusal != null)
                return FSharpOption<int>.Some(refusal.Value);
            // verifyLicense takes F# unit, which is passed here as null.
            var verdict = await verifyLicense.Invoke(null);
            if (verdict is McpLicenseVerdict.Stop stop)
            {
                errors.WriteLine("error: " + stop._reason);
                return FSharpOption<int>.Some(-33);
            }
            return null;
        }

        /// <summary>
        /// Starts the periodic licence check in the background for as long as the host runs, and
        /// returns a function that reports whether a refusal has happened. On refusal the callback
        /// sets the flag, prints the reason, and asks the host to stop through StopApplication.
        /// </summary>
        internal static FSharpFunc<Unit, bool> watchLicense(TextWriter errors, FSharpFunc<Unit, Task<McpLicenseVerdict>> verifyLicense, IHostApplicationLifetime lifetime)
        {
            var refused = new FSharpRef<bool>(false);
            FSharpFunc<string, Unit> onRefused = FSharpFunc<string, Unit>.FromConverter(reason =>
            {
                // The flag is set before StopApplication, so anything reacting to the stop can
                // already see refused as true through the returned function.
                refused.contents = true;
                errors.WriteLine("error: " + reason);
                errors.WriteLine("       The MCP server is stopping.");
                lifetime.StopApplication();
                return null;
            });
            // The periodic task is discarded here; it ends when ApplicationStopping is cancelled,
            // and nothing in this method observes its faults.
            _ = McpLicenseCheck.runPeriodicAsync(verifyLicense, McpLicenseCheck.Interval, onRefused, lifetime.ApplicationStopping);
            return FSharpFunc<Unit, bool>.FromConverter(unitVar => refused.contents);
        }

        /// <summary>
        /// Each status result is stored into the shared latest ref. The last announced version is
        /// kept in announced and passed to McpUpdateCheck.toAnnounce along with the release
        /// channel. When that returns a release, its version is recorded, and the notice, built
        /// against this assembly's version, is logged and also written to errors.
        /// </summary>
        internal static void watchForUpdates(TextWriter errors, ILogger logger, FSharpRef<ProductVersionStatus> latest, IHostApplicationLifetime lifetime)
        {
            var announced = new FSharpRef<FSharpOption<Version>>(null);
            FSharpFunc<ProductVersionStatus, Unit> onStatus = FSharpFunc<ProductVersionStatus, Unit>.FromConverter(status =>
            {
                latest.contents = status;
                var toAnnounce = McpUpdateCheck.toAnnounce(PrismEnv.ReleaseChannel, announced.contents, status);
                if (toAnnounce != null)
                {
                    var release = toAnnounce.Value;
                    announced.contents = FSharpOption<Version>.Some(release.Version);
                    var notice = McpUpdateCheck.notice(typeof(PrismEnv).Assembly.GetName().Version, release);
                    logger.Information("{UpdateNotice}", notice);
                    errors.WriteLine(notice);
                }
                return null;
            });
            var check = FSharpFunc<CancellationToken, Task<ProductVersionStatus>>.FromConverter(ct => McpUpdateCheck.checkAsync(logger, ct));
            // runPeriodicAsync returns a function of the cancellation token; invoking it with
            // ApplicationStopping starts the loop, and the resulting task is discarded.
            _ = McpUpdateCheck.runPeriodicAsync(check, McpUpdateCheck.Interval, onStatus).Invoke(lifetime.ApplicationStopping);
        }

        /// <summary>
        /// Creates the workspace, graph-service and code-graph providers, with the code-graph
        /// provider wrapping the graph-service one, and installs the Reloader and ReloadGraphBuild
        /// callbacks on the workspace provider. It then queues the initial load on the thread pool
        /// and returns at once, so the server can start answering while symbols and the graph are
        /// still being built.
        /// </summary>
        internal static Tuple<McpWorkspaceProvider, McpGraphServiceProvider, McpCodeGraphProvider> buildWorkspaceLifecycle(WorkspaceSourceRef sourceRef, ILogger logger, FSharpOption<FilePath> packageCachePathOverride, TextWriter errors)
        {
            var workspaceProvider = new McpWorkspaceProvider();
            var graphProvider = new McpGraphServiceProvider();
            var codeGraphProvider = new McpCodeGraphProvider(graphProvider);
            // The code graph is put in a Loading state before any work is queued, so an early
            // status query reports loading rather than an unset state.
            codeGraphProvider.Availability = CodeGraphAvailability.NewLoading("waiting for workspace symbol index", null);
            // Shared callback for errors raised while disposing a replaced or discarded code
            // graph; it only logs, so such errors do not propagate.
            FSharpFunc<Exception, Unit> onGraphDisposeError = FSharpFunc<Exception, Unit>.FromConverter(ex =>
            {
                logger.Error(ex, "Disposing a retired procedural code graph failed");
                return null;
            });
            // The default F# async builder is used to assemble F# async workflows (Delay, Bind,
            // TryWith, Return) from C#.
            var builder = ExtraTopLevelOperators.DefaultAsyncBuilder;

            // Continuation of a reload once symbols are loaded. It retires the current code graph
            // through codeGraphSuperseded with the RetireGrace delay and reports the elapsed time.
            // It then builds a snapshot with the new symbols and no graph (a null option). The
            // returned async yields that snapshot, and afterwards runs the SymbolsHolder-based
            // step as compensation, whether the snapshot step succeeds, fails or is cancelled.
            FSharpAsync<SnapshotResult> onSymbolsLoaded(Report.LoadedSymbolIndex symbolsTemp, Stopwatch elapsed)
            {
                var symbols = symbolsTemp.symbolIndex;
                _ = McpStartupReadiness.codeGraphSuperseded(graphProvider, codeGraphProvider, McpStartupReadiness.RetireGrace, onGraphDisposeError);
                errors.WriteLine(
                    $"Workspace symbol index reloaded in {elapsed.Elapsed.TotalSeconds.ToString("F1", CultureInfo.InvariantCulture)} s. {symbols.ObjectCount} objects in {symbols.ModuleCount} modules.");
                var loaded = builder.Return(SnapshotResult.NewOk(new WorkspaceSnapshot(symbols, null)));
                var releaseSymbols = builder.Delay(new SymbolsHolder(symbolsTemp));
                // Binding FSharpAsync.CancellationToken picks up the token of the running async,
                // so MakeCompensatedComputation starts the snapshot step under the same
                // cancellation as the reload that called it.
                return builder.Delay(FSharpFunc<Unit, FSharpAsync<SnapshotResult>>.FromConverter(unitVar =>
                    builder.Bind(FSharpAsync.CancellationToken, FSharpFunc<CancellationToken, FSharpAsync<SnapshotResult>>.FromConverter(ct =>
                        FSharpAsync.FromContinuations(MakeCompensatedComputation(loaded, releaseSymbols, ct))))));
            }

            // Starts a reload: it prints a notice, starts a stopwatch before the load so the
            // reported time includes it, and tells readiness that a reload began. It then loads
            // symbols with progress and continues in onSymbolsLoaded. Progress arrives as a
            // fraction and is scaled to a percentage, so 0.25 is reported as 25.
            FSharpAsync<SnapshotResult> reloadSymbols()
            {
                errors.WriteLine("Reloading workspace symbol index...");
                var elapsed = Stopwatch.StartNew();
                McpStartupReadiness.reloadStarted(codeGraphProvider);
                var progress = FSharpFunc<double, Unit>.FromConverter(x =>
                {
                    reportLoadingProgress(workspaceProvider, "indexing workspace", 100d * x);
                    return null;
                });
                var load = Report.loadSymbolsWithProgressAsync(sourceRef, logger, false, packageCachePathOverride, progress);
                return builder.Bind(load, FSharpFunc<Report.LoadedSymbolIndex, FSharpAsync<SnapshotResult>>.FromConverter(symbolsTemp => onSymbolsLoaded(symbolsTemp, elapsed)));
            }

            // Invoking Reloader only builds the async. The outer Delay postpones reloadSymbols,
            // with its console output and readiness change, until the async actually runs. TryWith
            // turns any exception from the reload into a logged error, a reloadFailed readiness
            // update and an Error(message) result instead of a thrown exception.
            workspaceProvider.Reloader = FSharpOption<FSharpFunc<Unit, FSharpAsync<SnapshotResult>>>.Some(
                FSharpFunc<Unit, FSharpAsync<SnapshotResult>>.FromConverter(unitVar =>
                    builder.Delay(FSharpFunc<Unit, FSharpAsync<SnapshotResult>>.FromConverter(delayVar =>
                        builder.TryWith(
                            builder.Delay(FSharpFunc<Unit, FSharpAsync<SnapshotResult>>.FromConverter(bodyVar => reloadSymbols())),
                            FSharpFunc<Exception, FSharpAsync<SnapshotResult>>.FromConverter(ex =>
                            {
                                logger.Error(ex, "Workspace reload failed");
                                McpStartupReadiness.reloadFailed(graphProvider, codeGraphProvider, ex.Message);
                                return builder.Return(SnapshotResult.NewError(ex.Message));
                            }))))));

            // Builds a replacement graph from a reload snapshot and hands it over through
            // codeGraphReloaded. uninstalledGraph holds the new graph only while it exists but has
            // not been handed over. If anything in that window throws, the graph is discarded
            // instead of lingering, and the code graph is marked Failed either way.
            async Task rebuildGraphAsync(WorkspaceSnapshot snapshot)
            {
                var uninstalledGraph = new FSharpRef<FSharpOption<ICodeGraphService>>(null);
                try
                {
                    var elapsed = Stopwatch.StartNew();
                    var newGraphService = ProceduralGraphServer.New(new ProceduralGraphServerOptions(snapshot.Symbols, logger), null);
                    // Recorded immediately after creation, so a failure in the following WriteLine
                    // or in the graph start is still covered by the discard in the catch block.
                    uninstalledGraph.contents = FSharpOption<ICodeGraphService>.Some(newGraphService);
                    errors.WriteLine("Rebuilding procedural code graph...");
                    await FSharpAsync.StartImmediateAsTask(Report.startProceduralGraphAsync(newGraphService, "Rebuilding procedural code graph"), null);
                    _ = McpStartupReadiness.codeGraphReloaded(workspaceProvider, graphProvider, codeGraphProvider, McpStartupReadiness.RetireGrace, onGraphDisposeError,
                        new WorkspaceSnapshot(snapshot.Symbols, FSharpOption<ICodeGraphService>.Some(newGraphService)), newGraphService);
                    // Once codeGraphReloaded has received the graph, the pending slot is cleared,
                    // so a later failure in this block does not discard a graph that is already
                    // installed.
                    uninstalledGraph.contents = null;
                    errors.WriteLine($"Procedural code graph rebuilt in {elapsed.Elapsed.TotalSeconds.ToString("F1", CultureInfo.InvariantCulture)} s.");
                }
                catch (Exception ex)
                {
                    var pending = uninstalledGraph.contents;
                    if (pending != null)
                    {
                        // The slot is emptied before awaiting the discard, so the same graph is
                        // not discarded twice.
                        uninstalledGraph.contents = null;
                        await McpStartupReadiness.discardCodeGraphAsync(onGraphDisposeError, pending.Value);
                    }
                    logger.Error(ex, "Procedural code graph rebuild failed");
                    codeGraphProvider.Availability = CodeGraphAvailability.NewFailed(ex.Message);
                    errors.WriteLine($"Procedural code graph rebuild failed: {ex.Message}. Tools that need the graph will reject calls; use 'reload_workspace' to retry.");
                }
            }

            // Exposes rebuildGraphAsync to the workspace provider as a callback taking the reload
            // snapshot; the returned task completes after the rebuild either succeeds or is
            // recorded as failed.
            workspaceProvider.ReloadGraphBuild = FSharpOption<FSharpFunc<WorkspaceSnapshot, Task>>.Some(
                FSharpFunc<WorkspaceSnapshot, Task>.FromConverter(snapshot => rebuildGraphAsync(snapshot)));

            // The first load goes in stages. The workspace is marked Loading, the symbol index is
            // built, parse errors are printed, and symbolIndexReady makes the non-graph tools
            // usable. Only then is the procedural graph built and published with codeGraphReady.
            // Tool counts are derived: with 20 tools, 6 of which need the graph, the messages
            // report 14 non-graph tools, then 6 graph tools.
            async Task<Unit> initialLoadAsync()
            {
                try
                {
                    workspaceProvider.Availability = WorkspaceAvailability.NewLoading("building workspace symbol index", null);
                    errors.WriteLine("Building workspace symbol index...");
                    var symbolsTemp = await FSharpAsync.StartAsTask(Report.loadSymbolsAsync(sourceRef, logger, false, packageCachePathOverride), null, null);
                    try
                    {
                        var symbols = symbolsTemp.symbolIndex;
                        Report.printParseErrors(symbols, logger);
                        var nonGraphToolCount = McpToolConstants.All.Length - McpToolConstants.RequiresCodeGraph.Count;
                        var graphToolCount = McpToolConstants.RequiresCodeGraph.Count;
                        McpStartupReadiness.symbolIndexReady(workspaceProvider, codeGraphProvider, symbols);
                        errors.WriteLine($"Workspace symbol index ready. {symbols.ObjectCount} objects in {symbols.ModuleCount} modules. {nonGraphToolCount} non-graph tools now available.");
                        var graphService = ProceduralGraphServer.New(new ProceduralGraphServerOptions(symbols, logger), null);
                        errors.WriteLine("Building procedural code graph...");
                        await FSharpAsync.StartImmediateAsTask(Report.startProceduralGraphAsync(graphService, "Building procedural code graph"), null);
                        McpStartupReadiness.codeGraphReady(workspaceProvider, graphProvider, codeGraphProvider, symbols, graphService);
                        errors.WriteLine($"Procedural code graph ready. {graphToolCount} graph tools now available — all {McpToolConstants.All.Length} tools fully active.");
                    }
                    finally
                    {
                        // The finally block runs disposeSymbolsAsync whether the graph stage
                        // succeeds or throws; an exception from the graph stage still reaches the
                        // outer catch after the disposal completes.
                        await disposeSymbolsAsync(symbolsTemp, null);
                    }
                }
                catch (Exception ex)
                {
                    // Whether the workspace already reports Available tells which stage failed. If
                    // it is Available, the symbol index was published and only the graph build
                    // failed. Otherwise the failure came from the symbol load itself, and both the
                    // workspace and the code graph are marked Failed.
                    if (workspaceProvider.Availability.IsAvailable)
                    {
                        logger.Error(ex, "Procedural code graph build failed");
                        codeGraphProvider.Availability = CodeGraphAvailability.NewFailed(ex.Message);
                        errors.WriteLine($"Procedural code graph build failed: {ex.Message}. Tools that need the graph will reject calls; use 'reload_workspace' to retry.");
                    }
                    else
                    {
                        logger.Error(ex, "Workspace symbol index build failed");
                        workspaceProvider.Availability = WorkspaceAvailability.NewFailed(ex.Message);
                        codeGraphProvider.Availability = CodeGraphAvailability.NewFailed(ex.Message);
                        errors.WriteLine($"Workspace symbol index build failed: {ex.Message}. Tools that need symbols will reject calls; use 'reload_workspace' to retry.");
                    }
                }
                // The F# unit result is represented as null.
                return null;
            }

            // Task.Run keeps the initial load off the caller's thread. The task is discarded, and
            // RunInitialLoadAsync receives initialLoadAsync as a function to run.
            _ = Task.Run(() => workspaceProvider.RunInitialLoadAsync(FSharpFunc<Unit, Task<Unit>>.FromConverter(unitVar => initialLoadAsync())));
            return new Tuple<McpWorkspaceProvider, McpGraphServiceProvider, McpCodeGraphProvider>(workspaceProvider, graphProvider, codeGraphProvider);
        }

        /// <summary>
        /// Forwards to a BuildCommands member. This property and the ones below expose
        /// BuildCommands members under the names the handlers use, and the properties with setters
        /// write straight through to the corresponding BuildCommands member.
        /// </summary>
        public static Command command => BuildCommands.BuildCommand;

        internal static Command ServeCommand => BuildCommands.BuildAllCommand;

        internal static Command ServeSubcommand
        {
            get => BuildCommands.BuildActiveCommand;
            set => BuildCommands.BuildActiveCommand = value;
        }

        internal static Argument<string> WorkspaceArgument => BuildCommands.BuildPathArgument;

        internal static Option<int> PortOption => BuildCommands.BuildJobsOption;

        internal static Option<int> PortOptionValue
        {
            get => BuildCommands.BuildActiveJobsOption;
            set => BuildCommands.BuildActiveJobsOption = value;
        }

        internal static int PinnedPortDefault => BuildCommands.JobsLimit;

        internal static int ScanPortDefault => BuildCommands.JobsDefault;

        internal static Option<string> PortSearchOption => BuildCommands.BuildConfigOption;

        internal static Option<string> LogFileOption
        {
            get => BuildCommands.BuildActiveConfigOption;
            set => BuildCommands.BuildActiveConfigOption = value;
        }

        internal static Option<string> LogFileNameOption => BuildCommands.BuildTargetOption;

        internal static Option<LogEventLevel> LogLevelOption => BuildCommands.BuildLevelOption;

        internal static Option<string> PackageCachePathOption => BuildCommands.BuildLogOption;

        internal static Option<bool> DeveloperValidationOption => BuildCommands.BuildQuietOption;

        internal static Option<bool> ValidationFlagOption
        {
            get => BuildCommands.BuildActiveQuietOption;
            set => BuildCommands.BuildActiveQuietOption = value;
        }

        internal static Option<bool> StrictValidationOption => BuildCommands.BuildForceOption;

        internal static Option<bool> ValidationFlagOption2
        {
            get => BuildCommands.BuildActiveForceOption;
            set => BuildCommands.BuildActiveForceOption = value;
        }

        /// <summary>
        /// Entry points for the stdio transport, forwarding to BuildCommands members in the same
        /// way as the HTTP ones above.
        /// </summary>
        public static Command stdioCommand => BuildCommands.TestCommand;

        internal static Command StdioSubcommand => BuildCommands.TestAllCommand;

        internal static Command StdioSubcommandAlt
        {
            get => BuildCommands.TestActiveCommand;
            set => BuildCommands.TestActiveCommand = value;
        }

        internal static Argument<string> StdioWorkspaceArgument => BuildCommands.TestPathArgument;

        internal static Option<string> StdioLogFileOption => BuildCommands.TestFilterOption;

        internal static Option<LogEventLevel> StdioLogLevelOption => BuildCommands.TestLevelOption;

        internal static Option<string> StdioPackageCachePathOption => BuildCommands.TestOutputOption;

        internal static Option<bool> StdioDeveloperOption => BuildCommands.TestSkipOption;

        internal static Option<bool> StdioDeveloperFlagOption
        {
            get => BuildCommands.TestActiveSkipOption;
            set => BuildCommands.TestActiveSkipOption = value;
        }

        internal static Option<bool> StdioStrictOption => BuildCommands.TestFailFastOption;

        internal static Option<bool> StdioStrictFlagOption
        {
            get => BuildCommands.TestActiveFailFastOption;
            set => BuildCommands.TestActiveFailFastOption = value;
        }

        /// <summary>
        /// Parses the text before ".." as the low bound. A value that is not an integer or that
        /// fails isValidPort gives an error quoting both the piece and the whole spec. An empty
        /// piece fails here, so "..8000" is rejected as an invalid low bound.
        /// </summary>
        internal static FSharpResult<int, string> ParseLowBound(string trimmed, string loStr, Unit unitVar0)
        {
            if (int.TryParse(loStr, out int low) && isValidPort(low))
                return FSharpResult<int, string>.NewOk(low);
            return FSharpResult<int, string>.NewError(
                $"invalid low bound \"{loStr}\" in \"{trimmed}\" (expected integer in 1..65535)");
        }

        /// <summary>
        /// An empty high piece means the range is open-ended up to 65535, so "8000.." parses to
        /// (8000, 65535). Otherwise the piece must be an integer that passes isValidPort.
        /// </summary>
        internal static FSharpResult<int, string> ParseHighBound(string trimmed, string hiStr, Unit unitVar0)
        {
            if (hiStr != null && hiStr.Length == 0)
                return FSharpResult<int, string>.NewOk(65535);
            if (int.TryParse(hiStr, out int high) && isValidPort(high))
                return FSharpResult<int, string>.NewOk(high);
            return FSharpResult<int, string>.NewError(
                $"invalid high bound \"{hiStr}\" in \"{trimmed}\" (expected integer in 1..65535)");
        }

        /// <summary>
        /// Splits the spec at the first "..". Without one, the whole text must be a single port,
        /// which becomes a one-port range: "8080" gives (8080, 8080). With one, both sides are
        /// trimmed and parsed, so "8000 .. 8010" gives (8000, 8010). A low-bound error is reported
        /// before a high-bound error. A reversed range such as "9000..8000" is rejected.
        /// </summary>
        internal static FSharpResult<Tuple<int, int>, string> ParsePortSpan(string trimmed, Unit unitVar)
        {
            int dash = trimmed.IndexOf("..", StringComparison.Ordinal);
            if (dash < 0)
            {
                if (int.TryParse(trimmed, out int single) && isValidPort(single))
                    return FSharpResult<Tuple<int, int>, string>.NewOk(Tuple.Create(single, single));
                return FSharpResult<Tuple<int, int>, string>.NewError(
                    $"invalid port \"{trimmed}\" (expected integer in 1..65535)");
            }

            var loStr = trimmed.Substring(0, dash).Trim();
            var hiStr = trimmed.Substring(dash + 2).Trim();
            var lo = ParseLowBound(trimmed, loStr, null);
            var hi = ParseHighBound(trimmed, hiStr, null);
            if (lo.IsError) return FSharpResult<Tuple<int, int>, string>.NewError(lo.ErrorValue);
            if (hi.IsError) return FSharpResult<Tuple<int, int>, string>.NewError(hi.ErrorValue);
            if (lo.ResultValue > hi.ResultValue)
                return FSharpResult<Tuple<int, int>, string>.NewError(
                    $"invalid range \"{trimmed}\" (low {lo.ResultValue} > high {hi.ResultValue})");
            return FSharpResult<Tuple<int, int>, string>.NewOk(Tuple.Create(lo.ResultValue, hi.ResultValue));
        }

        /// <summary>
        /// Orders PortMode values by case first: Pinned has tag 0 and sorts before Scan, which has
        /// tag 1. Pinned values compare by port. Scan values compare by low, then high, then an
        /// ordinal comparison of the spec text. The (a &gt; b) - (a &lt; b) form yields -1, 0 or 1
        /// without the overflow risk of subtracting two ints.
        /// </summary>
        internal static int ComparePortModes(PortMode @this, PortMode obj, Unit unitVar)
        {
            var thisTag = @this.Tag;
            var objTag = obj.Tag;
            if (thisTag == objTag)
            {
                if (@this is PortMode.Pinned thisPinned)
                {
                    var objPinned = (PortMode.Pinned)obj;
                    return (thisPinned._port > objPinned._port ? 1 : 0) - (thisPinned._port < objPinned._port ? 1 : 0);
                }
                var thisScan = (PortMode.Scan)@this;
                var objScan = (PortMode.Scan)obj;
                var byLow = (thisScan._low > objScan._low ? 1 : 0) - (thisScan._low < objScan._low ? 1 : 0);
                if (byLow != 0)
                    return byLow;
                var byHigh = (thisScan._high > objScan._high ? 1 : 0) - (thisScan._high < objScan._high ? 1 : 0);
                if (byHigh != 0)
                    return byHigh;
                return string.CompareOrdinal(thisScan._spec, objScan._spec);
            }
            return thisTag - objTag;
        }

        /// <summary>
        /// Applies the same ordering as ComparePortModes for the IStructuralComparable path; no
        /// comparer is taken or used.
        /// </summary>
        internal static int ComparePortModesWithComparer(PortMode @this, PortMode objTemp, Unit unitVar)
        {
            var thisTag = @this.Tag;
            var objTag = objTemp.Tag;
            if (thisTag == objTag)
            {
                if (@this is PortMode.Pinned thisPinned)
                {
                    var objPinned = (PortMode.Pinned)objTemp;
                    return (thisPinned._port > objPinned._port ? 1 : 0) - (thisPinned._port < objPinned._port ? 1 : 0);
                }
                var thisScan = (PortMode.Scan)@this;
                var objScan = (PortMode.Scan)objTemp;
                var byLow = (thisScan._low > objScan._low ? 1 : 0) - (thisScan._low < objScan._low ? 1 : 0);
                if (byLow != 0)
                    return byLow;
                var byHigh = (thisScan._high > objScan._high ? 1 : 0) - (thisScan._high < objScan._high ? 1 : 0);
                if (byHigh != 0)
                    return byHigh;
                return string.CompareOrdinal(thisScan._spec, objScan._spec);
            }
            return thisTag - objTag;
        }

        // Combines the outcome of a computation with the outcome of its compensation; a compensation
        // failure never hides a primary failure, both are reported together.
        internal static void DispatchChoices<TResult, TError, TCancel, TCompError, TCompCancel>(
            FSharpChoice<TResult, TError, TCancel> compResult,
            FSharpChoice<Unit, TCompError, TCompCancel> compensationResult,
            FSharpFunc<TResult, Unit> onNext,
            FSharpFunc<Exception, Unit> onError,
            FSharpFunc<TCancel, Unit> onCancel)
            where TError : Exception where TCompError : Exception where TCompCancel : Exception
        {
            // These as-casts give null for the other cases, so when both are null the compensation
            // completed normally.
            var compensationFailed = compensationResult as FSharpChoice<Unit, TCompError, TCompCancel>.Choice2Of3;
            var compensationCancelled = compensationResult as FSharpChoice<Unit, TCompError, TCompCancel>.Choice3Of3;
            // The primary computation failed. If the compensation also failed, both exceptions are
            // reported in one AggregateException, primary first. A cancelled compensation is
            // wrapped as "Unexpected cancellation.", and a clean compensation passes the primary
            // error through unchanged.
            if (compResult is FSharpChoice<TResult, TError, TCancel>.Choice2Of3 failed)
            {
                if (compensationFailed != null)
                    onError.Invoke(new AggregateException(new Exception[] { failed.Item, compensationFailed.Item }));
                else if (compensationCancelled != null)
                    onError.Invoke(new Exception("Unexpected cancellation.", compensationCancelled.Item));
                else
                    onError.Invoke(failed.Item);
                return;
            }
            // The primary was cancelled. A compensation failure or cancellation turns the outcome
            // into an error; only a clean compensation lets the cancellation reach onCancel.
            if (compResult is FSharpChoice<TResult, TError, TCancel>.Choice3Of3 cancelled)
            {
                if (compensationFailed != null)
                    onError.Invoke(compensationFailed.Item);
                else if (compensationCancelled != null)
                    onError.Invoke(new Exception("Unexpected cancellation.", compensationCancelled.Item));
                else
                    onCancel.Invoke(cancelled.Item);
                return;
            }
            // The primary succeeded, but its result is delivered only when the compensation was
            // clean; a compensation error or cancellation replaces the result with an error.
            var succeeded = (FSharpChoice<TResult, TError, TCancel>.Choice1Of3)compResult;
            if (compensationFailed != null)
                onError.Invoke(compensationFailed.Item);
            else if (compensationCancelled != null)
                onError.Invoke(new Exception("Unexpected cancellation.", compensationCancelled.Item));
            else
                onNext.Invoke(succeeded.Item);
        }

        /// <summary>
        /// Runs the compensation after the primary outcome is known and feeds each of its three
        /// outcomes into DispatchChoices as success, error or cancellation. No cancellation token
        /// is passed, so the compensation runs under the default async token and not under the
        /// token the primary ran with.
        /// </summary>
        internal static void StartCompensated<TResult, TError, TCancel>(
            FSharpAsync<Unit> compensation,
            FSharpChoice<TResult, TError, TCancel> compResult,
            FSharpFunc<TResult, Unit> onNext,
            FSharpFunc<Exception, Unit> onError,
            FSharpFunc<TCancel, Unit> onCancel)
            where TError : Exception
        {
            FSharpAsync.StartWithContinuations(
                compensation,
                FSharpFunc<Unit, Unit>.FromConverter(unitVar =>
                {
                    DispatchChoices<TResult, TError, TCancel, Exception, Exception>(
                        compResult, FSharpChoice<Unit, Exception, Exception>.NewChoice1Of3(null), onNext, onError, onCancel);
                    return null;
                }),
                FSharpFunc<Exception, Unit>.FromConverter(exn =>
                {
                    DispatchChoices<TResult, TError, TCancel, Exception, Exception>(
                        compResult, FSharpChoice<Unit, Exception, Exception>.NewChoice2Of3(exn), onNext, onError, onCancel);
                    return null;
                }),
                FSharpFunc<OperationCanceledException, Unit>.FromConverter(exn =>
                {
                    DispatchChoices<TResult, TError, TCancel, Exception, OperationCanceledException>(
                        compResult, FSharpChoice<Unit, Exception, OperationCanceledException>.NewChoice3Of3(exn), onNext, onError, onCancel);
                    return null;
                }),
                null);
        }

        /// <summary>
        /// Returns the continuation function that FSharpAsync.FromContinuations expects. When
        /// called, it starts the computation under ct, wraps whichever way the computation ends as
        /// a three-way choice, and hands it to StartCompensated. The caller's continuations
        /// therefore fire only after the compensation has run, giving try/finally behaviour with an
        /// async finally step and combined errors.
        /// </summary>
        internal static FSharpFunc<Tuple<FSharpFunc<SnapshotResult, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>>, Unit> MakeCompensatedComputation(FSharpAsync<SnapshotResult> computation, FSharpAsync<Unit> compensation, CancellationToken ct)
        {
            return FSharpFunc<Tuple<FSharpFunc<SnapshotResult, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>>, Unit>.FromConverter(continuations =>
            {
                var onNext = continuations.Item1;
                var onError = continuations.Item2;
                var onCancel = continuations.Item3;
                FSharpAsync.StartWithContinuations(
                    computation,
                    FSharpFunc<SnapshotResult, Unit>.FromConverter(x =>
                    {
                        StartCompensated(compensation, FSharpChoice<SnapshotResult, Exception, OperationCanceledException>.NewChoice1Of3(x), onNext, onError, onCancel);
                        return null;
                    }),
                    FSharpFunc<Exception, Unit>.FromConverter(exn =>
                    {
                        StartCompensated(compensation, FSharpChoice<SnapshotResult, Exception, OperationCanceledException>.NewChoice2Of3(exn), onNext, onError, onCancel);
                        return null;
                    }),
                    FSharpFunc<OperationCanceledException, Unit>.FromConverter(exn =>
                    {
                        StartCompensated(compensation, FSharpChoice<SnapshotResult, Exception, OperationCanceledException>.NewChoice3Of3(exn), onNext, onError, onCancel);
                        return null;
                    }),
                    FSharpOption<CancellationToken>.Some(ct));
                return null;
            });
        }

        /// <summary>
        /// Disposes the cancellation token registration asynchronously, which unregisters its
        /// callback.
        /// </summary>
        internal static ValueTask DisposeRegistrationAsync(CancellationTokenRegistration resource, Unit unitVar0)
        {
            return resource.DisposeAsync();
        }

        /// <summary>
        /// Disposes the registration the same way as DisposeRegistrationAsync.
        /// </summary>
        internal static ValueTask ReleaseRegistrationAsync(CancellationTokenRegistration resource, Unit unitVar0)
        {
            return resource.DisposeAsync();
        }

        /// <summary>
        /// Records the McpServerStarted telemetry event tagged "http" with the workspace source,
        /// then prints the listening URL and how to follow the background load to the error stream.
        /// </summary>
        internal static void HttpStartedNotifier(TextWriter errors, WorkspaceSourceRef sourceRef, string url)
        {
            FeatureTelemetry.Trigger(TelemetryEventKind.McpServerStarted, null, null, FSharpOption<object>.Some(CliTelemetryShipper.StartedArguments("http", sourceRef)));
            errors.WriteLine($"MCP server is running on {url}");
            errors.WriteLine("Workspace symbol index is loading in the background; tools that need it will reject calls until ready (poll mcp://workspace/symbols/status).");
            errors.WriteLine("Press Ctrl+C to stop.");
        }

        /// <summary>
        /// Records the McpServerStarted telemetry event tagged "stdio", then prints the startup
        /// notices to the error stream, since stdout carries the JSON-RPC traffic.
        /// </summary>
        internal static void StdioStartedNotifier(TextWriter errors, WorkspaceSourceRef sourceRef)
        {
            FeatureTelemetry.Trigger(TelemetryEventKind.McpServerStarted, null, null, FSharpOption<object>.Some(CliTelemetryShipper.StartedArguments("stdio", sourceRef)));
            errors.WriteLine("MCP stdio server is running. Reading JSON-RPC from stdin, writing to stdout.");
            errors.WriteLine("Workspace symbol index is loading in the background; tools that need it will reject calls until ready (poll mcp://workspace/symbols/status).");
            errors.WriteLine("Close stdin (Ctrl+D / Ctrl+Z) or send SIGINT to stop.");
        }

        /// <summary>
        /// A -1 value falls below the port &gt;= 0 test in RunHttpCommandHandler, so an option
        /// defaulted this way would count as not given.
        /// </summary>
        internal static int DefaultExitCodeFactory(ArgumentResult _arg1) => -1;

        internal static string DefaultStringFactory(ArgumentResult _arg2) => "";

        /// <summary>
        /// The HTTP entry point. It reads the options, resolves the package cache path to an
        /// absolute path, and enables verbose validation only when the Developer feature is
        /// licensed and the flag is set. It settles the port mode, applies the redirected-stdio
        /// refusal, reports port errors, and then delegates to runAsync with license callbacks.
        /// Example: --port-search "48000..48010" gives Scan(48000, 48010, "48000..48010").
        /// </summary>
        internal static Task<int> RunHttpCommandHandler(ParseResult parseResult, CancellationToken cancellationToken)
        {
            var workspace = parseResult.GetValue<string>(WorkspaceArgument);
            var port = parseResult.GetValue<int>(PortOption);
            var portSearch = parseResult.GetValue<string>(PortSearchOption);
            var logFileName = parseResult.GetValue<string>(LogFileNameOption);
            var logLevel = parseResult.GetValue<LogEventLevel>(LogLevelOption);
            var packageCachePath = parseResult.GetValue<string>(PackageCachePathOption);
            FSharpOption<FilePath> packageCachePathOverride = string.IsNullOrWhiteSpace(packageCachePath)
                ? null
                : FSharpOption<FilePath>.Some(FilePath.New(new string[] { Path.GetFullPath(packageCachePath) }));
            var strict = parseResult.GetValue<bool>(StrictValidationOption);
            var verbose = LicenseManager.Instance.IsEnabled(PrismFeature.Developer) && parseResult.GetValue<bool>(DeveloperValidationOption);
            var validationConfig = resolveValidationConfig(strict, verbose);

            // Any value of 0 or more counts as an explicit --port, so 0 is treated as given and
            // then rejected by the 1..65535 check below.
            var portGiven = port >= 0;
            var searchGiven = !string.IsNullOrWhiteSpace(portSearch);
            FSharpResult<PortMode, string> portMode;
            if (portGiven && searchGiven)
            {
                portMode = FSharpResult<PortMode, string>.NewError("--port and --port-search are mutually exclusive; pass one or the other.");
            }
            else if (searchGiven)
            {
                var range = parsePortRange(portSearch);
                portMode = range.IsError
                    ? FSharpResult<PortMode, string>.NewError("Invalid --port-search value: " + range.ErrorValue)
                    : FSharpResult<PortMode, string>.NewOk(PortMode.NewScan(range.ResultValue.Item1, range.ResultValue.Item2, portSearch));
            }
            else if (portGiven)
            {
                portMode = port < 1 || port > 65535
                    ? FSharpResult<PortMode, string>.NewError("Invalid --port value " + port.ToString(CultureInfo.InvariantCulture) + " (expected integer in 1..65535).")
                    : FSharpResult<PortMode, string>.NewOk(PortMode.NewPinned(port));
            }
            else
            {
                // With neither option given, the server pins the default port 47821.
                portMode = FSharpResult<PortMode, string>.NewOk(PortMode.NewPinned(47821));
            }

            // This check runs before any port error is reported, so a launch with both streams
            // redirected gets -31 even when the port arguments are invalid. The port named in the
            // refusal is 47821 when the port mode is invalid, the low end for a scan, and the
            // pinned port otherwise.
            if (detectStdioMcpChildLaunch())
            {
                int refusedPort;
                if (portMode.IsError)
                    refusedPort = 47821;
                else if (portMode.ResultValue is PortMode.Scan scan)
                    refusedPort = scan._low;
                else
                    refusedPort = ((PortMode.Pinned)portMode.ResultValue)._port;
                writeStdioRefusal(refusedPort);
                return Task.FromResult(-31);
            }

            if (portMode.IsError)
            {
                // An invalid or conflicting port choice is printed to stderr and ends the command
                // with -1 before any licence check or server start.
                Console.Error.WriteLine(portMode.ErrorValue);
                return Task.FromResult(-1);
            }

            var isEnabled = FSharpFunc<PrismFeature, bool>.FromConverter(feature => LicenseManager.Instance.IsEnabled(feature));
            var verifyLicense = FSharpFunc<ILogger, Task<McpLicenseVerdict>>.FromConverter(logger => McpLicenseCheck.verifyCurrentLicenseAsync(logger));
            return runAsync(workspace, portMode.ResultValue, logFileName, logLevel, validationConfig, isEnabled, verifyLicense, packageCachePathOverride, Console.Error, cancellationToken);
        }

        /// <summary>
        /// The stdio entry point. It resolves logging, validation and the package cache path the
        /// same way as the HTTP handler, but has no port handling and no redirected-stdio refusal
        /// before delegating to runStdioAsync.
        /// </summary>
        internal static Task<int> RunStdioCommandHandler(ParseResult parseResult, CancellationToken cancellationToken)
        {
            var workspace = parseResult.GetValue<string>(StdioWorkspaceArgument);
            var logFileName = parseResult.GetValue<string>(StdioLogFileOption);
            var logLevel = parseResult.GetValue<LogEventLevel>(StdioLogLevelOption);
            var strict = parseResult.GetValue<bool>(StdioStrictOption);
            var verbose = LicenseManager.Instance.IsEnabled(PrismFeature.Developer) && parseResult.GetValue<bool>(StdioDeveloperOption);
            var validationConfig = resolveValidationConfig(strict, verbose);
            var packageCachePath = parseResult.GetValue<string>(StdioPackageCachePathOption);
            FSharpOption<FilePath> packageCachePathOverride = string.IsNullOrWhiteSpace(packageCachePath)
                ? null
                : FSharpOption<FilePath>.Some(FilePath.New(new string[] { Path.GetFullPath(packageCachePath) }));
            var isEnabled = FSharpFunc<PrismFeature, bool>.FromConverter(feature => LicenseManager.Instance.IsEnabled(feature));
            var verifyLicense = FSharpFunc<ILogger, Task<McpLicenseVerdict>>.FromConverter(logger => McpLicenseCheck.verifyCurrentLicenseAsync(logger));
            return runStdioAsync(workspace, logFileName, logLevel, validationConfig, isEnabled, verifyLicense, packageCachePathOverride, Console.Error, cancellationToken);
        }

        /// <summary>
        /// Describes how the HTTP port is chosen: Pinned holds one port, and Scan holds a low and
        /// high bound plus the spec text as the user typed it. Equality, hashing and ordering are
        /// implemented by hand over these fields, with Tag 0 for Pinned and 1 for Scan.
        /// </summary>
        [Serializable]
        public abstract class PortMode : IEquatable<PortMode>, IStructuralEquatable, IComparable<PortMode>, IComparable, IStructuralComparable
        {
            internal PortMode()
            {
            }

            public static PortMode NewPinned(int _port) => new Pinned(_port);

            public bool IsPinned => this is Pinned;

            public static PortMode NewScan(int _low, int _high, string _spec) => new Scan(_low, _high, _spec);

            public bool IsScan => this is Scan;

            public int Tag => this is Scan ? 1 : 0;

            /// <summary>
            /// Prints only the case name, such as "PortMode.Scan", not the port values.
            /// </summary>
            public override string ToString() =>
                $"PortMode.{this.GetType().Name}";

            /// <summary>
            /// A null argument compares as smaller, so any PortMode sorts after null.
            /// </summary>
            public int CompareTo(PortMode obj)
            {
                if (obj != null)
                    return ComparePortModes(this, obj, null);
                return 1;
            }

            /// <summary>
            /// The cast throws InvalidCastException for an object that is not a PortMode, while
            /// null passes through and compares as smaller.
            /// </summary>
            public int CompareTo(object obj) => CompareTo((PortMode)obj);

            public int CompareTo(object obj, IComparer comp)
            {
                var other = (PortMode)obj;
                if (other != null)
                    return ComparePortModesWithComparer(this, other, null);
                return 1;
            }

            /// <summary>
            /// Mixes the fields into the hash with the constant -1640531527 and shift terms,
            /// starting from 0 for Pinned and 1 for Scan. The passed comparer is not used, and spec
            /// contributes its string hash. Example: Pinned 80 gives -1640531527 + (80 + 0) =
            /// -1640531447.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                unchecked
                {
                    if (this is Pinned pinned)
                    {
                        var pinnedHash = 0;
                        pinnedHash = -1640531527 + (pinned._port + ((pinnedHash << 6) + (pinnedHash >> 2)));
                        return pinnedHash;
                    }
                    var scan = (Scan)this;
                    var hash = 1;
                    hash = -1640531527 + ((scan._spec == null ? 0 : scan._spec.GetHashCode()) + ((hash << 6) + (hash >> 2)));
                    hash = -1640531527 + (scan._high + ((hash << 6) + (hash >> 2)));
                    hash = -1640531527 + (scan._low + ((hash << 6) + (hash >> 2)));
                    return hash;
                }
            }

            /// <summary>
            /// Routes the parameterless hash to the comparer overload, so values that are Equal
            /// hash alike.
            /// </summary>
            public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

            public bool Equals(PortMode obj, IEqualityComparer comp) => Equals(obj);

            public bool Equals(object obj, IEqualityComparer comp) => obj is PortMode other && Equals(other, comp);

            /// <summary>
            /// Both values must have the same case. Scan also compares spec ordinally, so
            /// "8000..8010" and "8000 .. 8010" are not equal even though their bounds match.
            /// </summary>
            public bool Equals(PortMode obj)
            {
                if (obj == null || Tag != obj.Tag)
                    return false;
                if (this is Pinned thisPinned)
                    return thisPinned._port == ((Pinned)obj)._port;
                var thisScan = (Scan)this;
                var objScan = (Scan)obj;
                return thisScan._low == objScan._low
                    && thisScan._high == objScan._high
                    && string.Equals(thisScan._spec, objScan._spec);
            }

            public sealed override bool Equals(object obj) => obj is PortMode other && Equals(other);

            /// <summary>
            /// Pinned case: a single port to bind, as built by the HTTP handler for --port or the
            /// 47821 default.
            /// </summary>
            [Serializable]
            public class Pinned : PortMode
            {
                internal readonly int _port;

                internal Pinned(int _port)
                {
                    this._port = _port;
                }

                public int port => _port;
            }

            /// <summary>
            /// Scan case: an inclusive range to search, with spec keeping the --port-search text
            /// exactly as passed, untrimmed.
            /// </summary>
            [Serializable]
            public class Scan : PortMode
            {
                internal readonly int _low;
                internal readonly int _high;
                internal readonly string _spec;

                internal Scan(int _low, int _high, string _spec)
                {
                    this._low = _low;
                    this._high = _high;
                    this._spec = _spec;
                }

                public int low => _low;

                public int high => _high;

                public string spec => _spec;
            }
        }

        [Serializable]
        internal sealed partial class SymbolsHolder : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            /// <summary>
            /// The loaded index captured when onSymbolsLoaded builds the holder; the holder is
            /// wrapped with builder.Delay and used as the compensation step that runs after the
            /// reload snapshot is produced.
            /// </summary>
            public Report.LoadedSymbolIndex symbolsTemp;

            internal SymbolsHolder(Report.LoadedSymbolIndex symbolsTemp)
            {
                this.symbolsTemp = symbolsTemp;
            }
        }
    }
}
