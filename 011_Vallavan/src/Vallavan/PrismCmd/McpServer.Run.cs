using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Serilog;
using Serilog.Events;
using Vallavan.FileSystem;
using Vallavan.License;
using Vallavan.Services.ModelContextProtocol;
using Vallavan.Services.ModelContextProtocol.Tools;
using Vallavan.Workspace;

namespace Vallavan.PrismCmd
{
    public static partial class McpServer
    {
        internal static bool isValidPort(int port) => port >= 1 && port <= 65535;

        /// <summary>
        /// Binds a listener that no other socket may share, so a port counts as free only when
        /// this process alone holds it. The error is the socket's message.
        /// </summary>
        internal static FSharpResult<TcpListener, string> startExclusiveListener(IPAddress address, int port)
        {
            var listener = new TcpListener(address, port);
            try
            {
                if (OperatingSystem.IsWindows())
                    listener.ExclusiveAddressUse = true;
                listener.Start();
                return FSharpResult<TcpListener, string>.NewOk(listener);
            }
            catch (SocketException ex)
            {
                listener.Stop();
                return FSharpResult<TcpListener, string>.NewError(address + " port " + port.ToString(CultureInfo.InvariantCulture) + ": " + ex.Message);
            }
        }

        /// <summary>
        /// Input validation is always on. The developer flag adds output validation that logs a
        /// mismatch; strict validation checks the output too and turns a mismatch into an error
        /// result.
        /// </summary>
        internal static McpSchemaValidationConfig resolveValidationConfig(bool strict, bool verbose) =>
            new McpSchemaValidationConfig(true, strict || verbose, strict);

        /// <summary>
        /// None when the licence enables at least one of the MCP server's licensed tool groups;
        /// otherwise the refusal goes to errors and the exit code is LicenseUnavailable.
        /// </summary>
        internal static FSharpOption<int> requireMcpServerLicense(TextWriter errors, FSharpFunc<PrismFeature, bool> isEnabled)
        {
            var features = McpRegistry.GatedGroups.Select(g => g.Feature).Distinct().ToList();
            if (features.Any(f => isEnabled.Invoke(f)))
                return null;
            errors.WriteLine("error: " + PrismCmdExitCodes.GetExitCodeDescription(PrismCmdExit.LicenseUnavailable) + ": the MCP server needs a licence that enables "
                + string.Join(", ", features) + ".");
            errors.WriteLine("       Run 'license' to see the licence status; install a key with 'license install'.");
            return FSharpOption<int>.Some((int)PrismCmdExit.LicenseUnavailable);
        }

        /// <summary>
        /// The HTTP server refuses a launch whose stdin and stdout are both redirected, because that
        /// is how an MCP client starts a stdio server.
        /// </summary>
        internal static void writeStdioRefusal(int port)
        {
            var p = port.ToString(CultureInfo.InvariantCulture);
            Console.Error.WriteLine("error: mcp-server serves MCP over HTTP only, and its standard input and output are both redirected,");
            Console.Error.WriteLine("       as when an MCP client starts a stdio server.");
            Console.Error.WriteLine("       For a stdio client run 'mcp-server-stdio <workspace>'; for an HTTP client use http://localhost:" + p + "/.");
            Console.Error.WriteLine("       Set PRISM_MCP_ALLOW_REDIRECTED_IO=1 to run the HTTP server with redirected input and output.");
        }

        internal static void reportLoadingProgress(McpWorkspaceProvider workspaceProvider, string phase, double percent)
        {
            workspaceProvider.Availability = WorkspaceAvailability.NewLoading(phase, FSharpOption<double>.Some(percent));
        }

        internal static ValueTask disposeSymbolsAsync(Report.LoadedSymbolIndex resource, Unit unitVar0) =>
            ((IAsyncDisposable)resource).DisposeAsync();

        internal sealed partial class SymbolsHolder
        {
            public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
                return FSharpAsync.AwaitTask(disposeSymbolsAsync(symbolsTemp, null).AsTask());
            }
        }

        /// <summary>
        /// The checks, the workspace lifecycle and the watchers both servers share: licence first,
        /// then the workspace load starts in the background. Returns the exit code when the
        /// licence refuses.
        /// </summary>
        static async Task<FSharpOption<int>> prepareAsync(
            ILogger logger, FSharpFunc<PrismFeature, bool> isEnabled,
            FSharpFunc<ILogger, Task<McpLicenseVerdict>> verifyLicense, TextWriter errors)
        {
            Common.logEnvironmentInfo(logger, LicenseManager.Instance.CurrentLicenseStatus);
            var verify = FSharpFunc<Unit, Task<McpLicenseVerdict>>.FromConverter(_ => verifyLicense.Invoke(logger));
            return await requireServableLicenseAsync(errors, isEnabled, verify);
        }

        static McpLicenseProvider licenseProvider(FSharpFunc<PrismFeature, bool> isEnabled) =>
            new McpLicenseProvider(
                FSharpFunc<Unit, FSharpOption<string>>.FromConverter(_ => LicenseManager.Instance.CurrentLicenseStatus.TryGetLicenseHash),
                isEnabled);

        /// <summary>
        /// Runs the watchers of a started host and waits until it stops: on cancellation (Ctrl+C),
        /// a licence refusal, or, for stdio, the end of the input.
        /// </summary>
        static async Task<int> serveUntilStoppedAsync(
            IHost host, TextWriter errors, ILogger logger, FSharpFunc<ILogger, Task<McpLicenseVerdict>> verifyLicense,
            FSharpRef<ProductVersionStatus> latest, CancellationToken cancellationToken)
        {
            var lifetime = host.Services.GetRequiredService<IHostApplicationLifetime>();
            var verify = FSharpFunc<Unit, Task<McpLicenseVerdict>>.FromConverter(_ => verifyLicense.Invoke(logger));
            var refused = watchLicense(errors, verify, lifetime);
            watchForUpdates(errors, logger, latest, lifetime);
            await using (CliTelemetryShipper.Start(logger))
            {
                await host.WaitForShutdownAsync(cancellationToken);
                await host.StopAsync();
            }
            return refused.Invoke(null) ? (int)PrismCmdExit.LicenseRejected : (int)PrismCmdExit.Ok;
        }

        internal static async Task<int> runAsync(
            string workspace, PortMode portMode, string logFileName, LogEventLevel logLevel,
            McpSchemaValidationConfig validationConfig, FSharpFunc<PrismFeature, bool> isEnabled,
            FSharpFunc<ILogger, Task<McpLicenseVerdict>> verifyLicense, FSharpOption<FilePath> packageCachePathOverride,
            TextWriter errors, CancellationToken cancellationToken)
        {
            var logger = Common.createLogger(logFileName, logLevel);
            var refusal = await prepareAsync(logger, isEnabled, verifyLicense, errors);
            if (refusal != null)
                return refusal.Value;

            // The port is reserved on both loopback addresses first, so a taken port fails here
            // with its holder named, before anything is loaded.
            FSharpResult<Tuple<FSharpList<TcpListener>, int>, string> reserved;
            if (portMode is PortMode.Scan scan)
            {
                var r = tryReserveFromRange(scan._low, scan._high);
                reserved = r.IsOk
                    ? FSharpResult<Tuple<FSharpList<TcpListener>, int>, string>.NewOk(Tuple.Create(r.ResultValue.Item1, r.ResultValue.Item2))
                    : FSharpResult<Tuple<FSharpList<TcpListener>, int>, string>.NewError(r.ErrorValue);
            }
            else
            {
                var port = ((PortMode.Pinned)portMode)._port;
                var r = tryReserveLoopbackPort(port);
                reserved = r.IsOk
                    ? FSharpResult<Tuple<FSharpList<TcpListener>, int>, string>.NewOk(Tuple.Create(r.ResultValue, port))
                    : FSharpResult<Tuple<FSharpList<TcpListener>, int>, string>.NewError(r.ErrorValue);
            }
            if (reserved.IsError)
            {
                errors.WriteLine("error: " + PrismCmdExitCodes.GetExitCodeDescription(PrismCmdExit.PortUnavailable) + ": " + reserved.ErrorValue);
                if (portMode is PortMode.Pinned pinned)
                {
                    var holder = tryFindLoopbackHolder(pinned._port);
                    if (holder != null)
                        errors.WriteLine("       The port is held by process " + holder.Value.Item1.ToString(CultureInfo.InvariantCulture) + " (" + holder.Value.Item2 + ").");
                    errors.WriteLine("       Pass another --port, or --port-search to take the first free port of a range.");
                }
                return (int)PrismCmdExit.PortUnavailable;
            }
            var chosenPort = reserved.ResultValue.Item2;
            // The reservation is let go just before the host binds the same port.
            stopAll(reserved.ResultValue.Item1);

            var sourceRef = Dump.resolveSourceRef(workspace);
            var providers = buildWorkspaceLifecycle(sourceRef, logger, packageCachePathOverride, errors);
            var latest = new FSharpRef<ProductVersionStatus>(ProductVersionStatus.Unchecked);
            var updateCheck = new McpUpdateCheckSource(FSharpFunc<Unit, ProductVersionStatus>.FromConverter(_ => latest.contents));
            var url = "http://localhost:" + chosenPort.ToString(CultureInfo.InvariantCulture) + "/";
            WebApplication app = McpHost.buildHttpServerCore(
                providers.Item1, providers.Item2, url, providers.Item3, licenseProvider(isEnabled), updateCheck,
                validationConfig, null, logger);
            await using (app)
            {
                await app.StartAsync(cancellationToken);
                HttpStartedNotifier(errors, sourceRef, url);
                return await serveUntilStoppedAsync(app, errors, logger, verifyLicense, latest, cancellationToken);
            }
        }

        internal static async Task<int> runStdioAsync(
            string workspace, string logFileName, LogEventLevel logLevel, McpSchemaValidationConfig validationConfig,
            FSharpFunc<PrismFeature, bool> isEnabled, FSharpFunc<ILogger, Task<McpLicenseVerdict>> verifyLicense,
            FSharpOption<FilePath> packageCachePathOverride, TextWriter errors, CancellationToken cancellationToken)
        {
            var logger = Common.createLogger(logFileName, logLevel);
            var refusal = await prepareAsync(logger, isEnabled, verifyLicense, errors);
            if (refusal != null)
                return refusal.Value;

            // The loads draw their progress displays on the console; stdout belongs to the
            // protocol messages, so they draw on the status writer.
            Spectre.Console.AnsiConsole.Console = Spectre.Console.AnsiConsole.Create(new Spectre.Console.AnsiConsoleSettings { Out = new Spectre.Console.AnsiConsoleOutput(errors) });
            var sourceRef = Dump.resolveSourceRef(workspace);
            var providers = buildWorkspaceLifecycle(sourceRef, logger, packageCachePathOverride, errors);
            var latest = new FSharpRef<ProductVersionStatus>(ProductVersionStatus.Unchecked);
            var updateCheck = new McpUpdateCheckSource(FSharpFunc<Unit, ProductVersionStatus>.FromConverter(_ => latest.contents));
            using var host = McpHost.buildStdioServerCore(
                providers.Item1, providers.Item2, providers.Item3, licenseProvider(isEnabled), updateCheck,
                validationConfig, null, logger);
            await host.StartAsync(cancellationToken);
            StdioStartedNotifier(errors, sourceRef);
            return await serveUntilStoppedAsync(host, errors, logger, verifyLicense, latest, cancellationToken);
        }
    }
}
