/*
 * Shows the telemetry consent prompt through the dialog service and records the answer only when
 * the user picks one of its two buttons.
 */
namespace Vallavan.Prism.Mvvm.ViewModels.Windows;

/// <summary>
/// The "help Vallavan improve" prompt. The plain-language disclosure is what
/// makes this an informed choice (see <see cref="ITelemetryConsent"/>); the
/// yes/no buttons are the consent.
/// </summary>
public static class TelemetryConsentDialog
{
    public const string Title = "Help Vallavan improve Prism?";

    public const string Message =
        "Feature usage helps us see which capabilities are used, missed, "
        + "or broken so we know what to work on next. Errors send exception "
        + "types and code locations, not the message. Workspaces and objects "
        + "are sent only as short hashes made on this computer. You can "
        + "change your choice anytime under Settings › Data and privacy.";

    public static void Ask(IDialogService dialogs, ITelemetryConsent consent)
    {
        // The dialog is offered with Allow as primary and Don't allow as secondary, with no close
        // text and no default button.
        switch (
            dialogs.ContentDialog(
                Title,
                Message,
                detail: null,
                primaryText: "Allow",
                secondaryText: "Don't allow",
                closeText: null,
                defaultButton: ContentDialogButton.None
            )
        )
        {
            // Primary saves consent as true and Secondary saves it as false. Any other result
            // saves nothing, so no choice is recorded.
            case ContentDialogResult.Primary:
                consent.SaveConsentChoice(true);
                break;
            case ContentDialogResult.Secondary:
                consent.SaveConsentChoice(false);
                break;
        }
    }
}
