using System.Text.Json;
using Microsoft.FSharp.Core;
using Vallavan.Index.Symbol;
using Vallavan.Services;
using Vallavan.Services.FeatureTelemetry;
using Vallavan.Workspace;

namespace Vallavan.Tests.Telemetry;

/// A feature event reaches the collector through the messenger, waits in its pending queue and is
/// written to this run's telemetry file when the collector saves; nothing is sent.
public sealed class FeatureTelemetryCollectorTests
{
    sealed class Context : IFeatureTelemetryContext
    {
        public string LicenseProfile => "Free";
        public string LicenseMachineCode => "machine";
        public FSharpValueOption<string> LicenseHash => FSharpValueOption<string>.ValueNone;
        public bool IsTelemetryAllowed => true;
        public void ServerDisableTelemetry() { }
        public FSharpValueOption<WorkspaceSymbolIndex> TryFindSymbols(WorkspaceId workspaceId) => FSharpValueOption<WorkspaceSymbolIndex>.ValueNone;
        public FSharpValueOption<WorkspaceSourceRef> TryFindSourceRef(WorkspaceId workspaceId) => FSharpValueOption<WorkspaceSourceRef>.ValueNone;
    }

    [Fact]
    public void Triggered_event_is_pending_in_the_saved_leftover()
    {
        string file = Path.Combine(TelemetryStore.DefaultFolder, FeatureTelemetry.ProcessId + ".json");
        var collector = FeatureTelemetryCollector.New(new Context(), Serilog.Core.Logger.None);
        FeatureTelemetry.Trigger(TelemetryEventKind.McpServerStarted);
        collector.SaveNow(ProcessEndMark.Exit, TimeSpan.FromSeconds(10));
        ((IDisposable)collector).Dispose(); // saves again and closes the file, which stays while events are owed
        try
        {
            using var saved = JsonDocument.Parse(File.ReadAllBytes(file));
            var kinds = saved.RootElement.GetProperty("events").EnumerateArray().Select(e => e.GetProperty("kind").GetString());
            Assert.Contains("McpServerStarted", kinds);
        }
        finally
        {
            File.Delete(file);
        }
    }
}
