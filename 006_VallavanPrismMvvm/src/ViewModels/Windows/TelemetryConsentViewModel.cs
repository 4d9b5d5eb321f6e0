using CommunityToolkit.Mvvm.Input;

namespace Vallavan.Prism.Mvvm.ViewModels.Windows;

/// <summary>
/// Backs <c>TelemetryConsentWindow</c> — a modal asking the user to accept or decline
/// telemetry. Records the chosen state via <see cref="ITelemetryConsent"/> and closes the window.
/// </summary>
public sealed partial class TelemetryConsentViewModel : WindowViewModel
{
    public TelemetryConsentViewModel(
        ITelemetryConsent consent,
        IEscapeClosesWindow escapeClosesWindow,
        string? windowTitle = null )
        : base( escapeClosesWindow, windowTitle )
    {
        this.consent = consent;
    }

    [RelayCommand]
    public void Accept()
    {
        // Choice is saved before the window closes, so closing never leaves consent unrecorded on
        // this path.
        this.consent.SaveConsentChoice( true );
        this.CloseWindow();
    }

    [RelayCommand]
    public void Reject()
    {
        // Declining is stored as an explicit false rather than by closing without a choice.
        this.consent.SaveConsentChoice( false );
        this.CloseWindow();
    }

    private readonly ITelemetryConsent consent;
}
