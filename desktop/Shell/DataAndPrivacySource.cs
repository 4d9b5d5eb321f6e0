using System.Text;
using System.Windows;
using Microsoft.FSharp.Control;
using Serilog;
using Vallavan.Basis;
using Vallavan.Prism.Mvvm.ViewModels.Pages;
using Vallavan.PrismCmd;
using Vallavan.Services;
using Vallavan.Services.FeatureTelemetry;

namespace Vallavan.Prism.Desktop;

/// <summary>
/// What the Data and privacy page shows: the consent choice saved in the user settings, the
/// PRISM_AL_SEND_TELEMETRY switch, and the times that <see cref="OutboundActivity"/> recorded for
/// each flow this session. This program sends no install notice, so it reads as not sent.
/// </summary>
public sealed class DataAndPrivacySource : IDataAndPrivacySource
{
    readonly TelemetryConsentSettings consent;

    public DataAndPrivacySource(TelemetryConsentSettings consent)
    {
        this.consent = consent;
        consent.Saved += (_, _) => Changed?.Invoke(this, EventArgs.Empty);
        // Flows are recorded on the thread that sent them; the page is told on the UI thread.
        var dispatcher = Application.Current.Dispatcher;
        OutboundActivity.Recorded.AddHandler(new FSharpHandler<RecordedFlow>((_, _) => dispatcher.BeginInvoke(() => Changed?.Invoke(this, EventArgs.Empty))));
    }

    public bool IsFeatureUsageAllowed => consent.IsAllowed;

    public bool IsTelemetrySendingDisabled => !EnvironmentVariables.SendTelemetry;

    public bool IsInstallNoticeSent => false;

    public DateTimeOffset? LastSent(RecordedFlow flow) =>
        OutboundActivity.tryLastSent(flow) is { } sent ? sent.Value : null;

    /// <summary>
    /// The feature-usage collector's sample post (one pseudonymized event), serialized as it is sent.
    /// </summary>
    public string? FeatureUsageExample()
    {
        using var collector = FeatureTelemetryCollector.New(new CliFeatureTelemetryContext(TelemetryConsent.mirroredSettingsFile, Log.Logger), Log.Logger);
        return Encoding.UTF8.GetString(FeatureTelemetryCollector.Serialize(collector.Example()));
    }

    public event EventHandler? Changed;
}
