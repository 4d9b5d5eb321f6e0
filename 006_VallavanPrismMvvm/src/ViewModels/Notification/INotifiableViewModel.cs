/*
 * View models that expose a NotificationCollectionViewModel through their Notifications property.
 */
namespace Vallavan.Prism.Mvvm.ViewModels.Notification;

public interface INotifiableViewModel
{
    NotificationCollectionViewModel Notifications { get; }
}
