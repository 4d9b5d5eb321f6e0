using System.Text.Json;
using Vallavan.PrismCmd;
using Vallavan.Services.FeatureTelemetry;

namespace Vallavan.Tests.Telemetry;

/// The post the desktop program's feature-usage window shows: the collector's example, serialized as
/// it is sent, with one event whose workspace name is pseudonymized and the source naming this machine.
public sealed class FeatureUsageExampleTests
{
    [Fact]
    public void Example_post_has_one_pseudonymized_event_and_the_machine_code()
    {
        var context = new CliFeatureTelemetryContext(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".config"), Serilog.Core.Logger.None);
        using var collector = FeatureTelemetryCollector.New(context, Serilog.Core.Logger.None);
        using var post = JsonDocument.Parse(FeatureTelemetryCollector.Serialize(collector.Example()));
        var ev = Assert.Single(post.RootElement.GetProperty("events").EnumerateArray());
        Assert.Equal(TelemetryEventKind.OpenTransferFieldsDialog.Name, ev.GetProperty("kind").GetString());
        Assert.NotEqual("My workspace", ev.GetProperty("workspace").GetString());
        Assert.Equal(context.LicenseMachineCode, post.RootElement.GetProperty("source").GetProperty("machine-code").GetString());
    }
}
