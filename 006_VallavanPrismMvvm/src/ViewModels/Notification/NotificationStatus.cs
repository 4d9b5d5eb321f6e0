namespace Vallavan.Prism.Mvvm.ViewModels.Notification;

/// <summary>
/// Severity of a <see cref="Vallavan.Prism.Mvvm.ViewModels.Notification.NotificationViewModel"/>.
/// </summary>
public enum NotificationStatus
{
    /// <summary>
    /// Members run from lowest to highest severity.
    /// </summary>
    Success,
    Tip,
    Information,
    Warning,
    Error
}
