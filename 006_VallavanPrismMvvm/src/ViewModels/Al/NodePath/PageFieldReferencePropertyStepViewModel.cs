/*
 * Adds no members to PropertyStepViewModelBase; only its type sets it apart.
 */
namespace Vallavan.Prism.Mvvm.ViewModels.Al.NodePath;

public sealed class PageFieldReferencePropertyStepViewModel : PropertyStepViewModelBase
{
}
