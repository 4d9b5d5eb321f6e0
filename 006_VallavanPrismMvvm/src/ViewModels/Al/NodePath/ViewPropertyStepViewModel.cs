/*
 * Adds nothing to PropertyStepViewModelBase; its type alone distinguishes it.
 */
namespace Vallavan.Prism.Mvvm.ViewModels.Al.NodePath;

public sealed class ViewPropertyStepViewModel : PropertyStepViewModelBase
{
}
