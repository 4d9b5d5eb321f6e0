/*
 * Step with no members of its own, identified purely by its type.
 */
namespace Vallavan.Prism.Mvvm.ViewModels.Al.NodePath;

public sealed class RootPropertyStepViewModel : NodePathStepViewModel
{
}
