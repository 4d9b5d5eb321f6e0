/*
 * Turns the state reported by the data-and-privacy source into four read-only statuses for the
 * page. All four are rebuilt at construction and again whenever the source raises Changed,
 * followed by a single change notification covering them. License and update checks are always on.
 * The install notice and feature usage show as off when telemetry sending is disabled, and feature
 * usage also depends on whether the user allows it. Opening the details view or links goes through
 * the callbacks passed in.
 */
namespace Vallavan.Prism.Mvvm.ViewModels.Pages;

using System.Globalization;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Vallavan.Prism.Mvvm.ViewModels;
using Vallavan.Services;

/// <summary>
/// The read-only face of the trust page: what Prism sends, and when it last did any of it this session.
/// </summary>
public sealed partial class DataAndPrivacyViewModel : ViewModel
{
    const string TurnedOff = "Turned off on this computer by PRISM_AL_SEND_TELEMETRY";

    public static readonly Uri MicrosoftPrivacyStatement = new("https://privacy.microsoft.com/privacystatement");

    readonly IDataAndPrivacySource source;
    readonly TimeProvider clock;
    readonly Action showWhatsSent;
    readonly Action<Uri> browse;

    public DataAndPrivacyViewModel(IDataAndPrivacySource source, TimeProvider clock, Action showWhatsSent, Action<Uri> browse)
    {
        this.source = source;
        this.clock = clock;
        this.showWhatsSent = showWhatsSent;
        this.browse = browse;

        // The handler captures this, so the source keeps the view model reachable for as long as
        // the source holds the subscription.
        source.Changed += (_, _) => Refresh();
        Refresh();
    }

    /// <summary>
    /// The null! is safe to read after construction because the constructor's Refresh call assigns
    /// all four properties.
    /// </summary>
    public DataFlowStatus LicenseCheck { get; private set; } = null!;
    public DataFlowStatus UpdateCheck { get; private set; } = null!;
    public DataFlowStatus InstallNotice { get; private set; } = null!;
    public DataFlowStatus FeatureUsage { get; private set; } = null!;

    public void Refresh()
    {
        LicenseCheck = new DataFlowStatus(DataFlowState.AlwaysOn, LastSentText(RecordedFlow.LicenseCheck));
        UpdateCheck = new DataFlowStatus(DataFlowState.AlwaysOn, LastSentText(RecordedFlow.UpdateCheck));
        InstallNotice = source.IsTelemetrySendingDisabled ? new DataFlowStatus(DataFlowState.Off, TurnedOff) : new DataFlowStatus(DataFlowState.AlwaysOn, source.IsInstallNoticeSent ? "Sent" : "Not sent yet");
        // Feature usage has three cases: sending disabled gives Off with the environment-variable
        // text, allowed gives On with the last-sent text, and otherwise Off with no text.
        FeatureUsage = source.IsTelemetrySendingDisabled ? new DataFlowStatus(DataFlowState.Off, TurnedOff) : source.IsFeatureUsageAllowed ? new DataFlowStatus(DataFlowState.On, LastSentText(RecordedFlow.FeatureUsage)) : new DataFlowStatus(DataFlowState.Off, null);

        OnPropertiesChanged(nameof(LicenseCheck), nameof(UpdateCheck), nameof(InstallNotice), nameof(FeatureUsage));
    }

    /// <summary>
    /// Converts the recorded send time into the clock's local zone. A send on today's local date
    /// shows only the time, such as "Last sent at 09:30", and an earlier day adds the day and short
    /// month. Invariant culture keeps the month names fixed.
    /// </summary>
    string LastSentText(RecordedFlow flow)
    {
        if (source.LastSent(flow) is not { } sent) return "Not sent since Prism started";
        DateTimeOffset local = TimeZoneInfo.ConvertTime(sent, clock.LocalTimeZone);
        DateTimeOffset now = clock.GetLocalNow();
        return local.Date == now.Date
            ? string.Create(CultureInfo.InvariantCulture, $"Last sent at {local:HH:mm}")
            : string.Create(CultureInfo.InvariantCulture, $"Last sent {local:d MMM} at {local:HH:mm}");
    }

    /// <summary>
    /// The attributes generate bindable commands from these private methods.
    /// </summary>
    [RelayCommand]
    void ShowWhatsSent() => showWhatsSent();

    [RelayCommand]
    void LearnMore() => browse(VallavanSite.Current.LearnDataFlows);

    [RelayCommand]
    void ShowVallavanPrivacyPolicy() => browse(VallavanSite.Current.PrivacyPolicy);

    [RelayCommand]
    void ShowMicrosoftPrivacyStatement() => browse(MicrosoftPrivacyStatement);
}
