using System;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Hosting;
using Microsoft.FSharp.Core;
using Serilog;

namespace Vallavan.Services.ModelContextProtocol;

/// <summary>
/// A background service that periodically drains the MCP telemetry
/// session's accumulated usage and emits it as a summary. Failures are
/// logged and do not stop the timer.
/// </summary>
public sealed partial class McpUsageSummaries(
    McpTelemetrySession session,
    ILogger logger,
    TimeSpan interval,
    FSharpFunc<UsageSummary, Unit> emit) : IHostedService, IDisposable
{
    McpTelemetrySession session = session;
    ILogger logger = logger;
    TimeSpan interval = interval;
    FSharpFunc<UsageSummary, Unit> emit = emit;
    Timer? timer;

    Task IHostedService.StartAsync(CancellationToken _) {
        // The first tick fires one interval after start, not immediately, and then repeats at the
        // same period.
        timer = new Timer(tick, null, interval, interval);
        return Task.CompletedTask;
    }

    /// <summary>
    /// Runs on a thread-pool thread; exceptions are caught here because an unhandled one would take
    /// down the process.
    /// </summary>
    internal void tick(object? _) {
        try {
            var summary = session.Drain();

            // A null drain means nothing was gathered since the last tick, so no summary is
            // emitted.
            if (summary is not null) {
                emit.Invoke(summary.Value);
            }
        }
        catch (Exception ex) {
            logger.Warning(ex, "Sending the MCP usage summary failed");
        }
    }
}
