/*
 * Page activity states; None is the default, followed by Idle, Activating, Active and
 * Deactivating.
 */
namespace Vallavan.Prism.Mvvm.ViewModels.Pages;

public enum PageActivityStatus
{
    None,
    Idle,
    Activating,
    Active,
    Deactivating
}
