/*
 * Saves the user's telemetry consent choice, passed as a boolean.
 */
namespace Vallavan.Prism.Mvvm.ViewModels.Windows;

public interface ITelemetryConsent
{
    void SaveConsentChoice(bool hasUserConsent);
}
