/*
 * Node-path step with no members of its own beyond the shared step base.
 */
namespace Vallavan.Prism.Mvvm.ViewModels.Al.NodePath;

public sealed class IsAsStepViewModel : NodePathStepViewModel
{
}
