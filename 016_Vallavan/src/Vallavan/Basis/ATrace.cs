using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace Vallavan.Basis;

/// <summary>
/// A trace for one named context: each call starts a span named "context.name" on the activity
/// source, at the level of the method called, or returns null when that level is off or nobody
/// listens.
/// </summary>
public class ATrace
{
    internal readonly ActivitySource source;
    internal readonly string contextName;

    public ATrace(ActivitySource source, string contextName)
    {
        this.source = source;
        this.contextName = contextName;
    }

    public string Name => contextName;

    public Activity Info([CallerMemberName] string name = "") =>
        TelemetrySpanHelper.StartSpan(source, contextName, TelemetryLevel.Information, name);

    public Activity Debug([CallerMemberName] string name = "") =>
        TelemetrySpanHelper.StartSpan(source, contextName, TelemetryLevel.Debug, name);

    public Activity Verbose([CallerMemberName] string name = "") =>
        TelemetrySpanHelper.StartSpan(source, contextName, TelemetryLevel.Verbose, name);

    /// <summary>
    /// Logs the message as an error and records it, with error status, on a span of its own.
    /// </summary>
    public Task ErrorAsync(string message)
    {
        Serilog.Log.Error("{Context}: {Message}", contextName, message);
        using var span = TelemetrySpanHelper.StartSpan(source, contextName, TelemetryLevel.Error, "Error");
        if (span is not null)
        {
            span.SetStatus(ActivityStatusCode.Error, message);
        }
        return Task.CompletedTask;
    }
}
