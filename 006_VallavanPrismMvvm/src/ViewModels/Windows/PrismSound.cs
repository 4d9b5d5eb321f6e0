/*
 * Sounds accepted by IDialogService.PlaySound; Success1 is the only member.
 */
namespace Vallavan.Prism.Mvvm.ViewModels.Windows;

public enum PrismSound
{
    Success1
}
