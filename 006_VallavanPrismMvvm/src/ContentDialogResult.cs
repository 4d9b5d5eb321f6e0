/*
 * Value returned by IDialogService.ContentDialog; unlike ContentDialogButton, it has no Close
 * member.
 */
namespace Vallavan.Prism.Mvvm
{
    public enum ContentDialogResult
    {
        None,
        Primary,
        Secondary
    }
}
