/*
 * Node-path step wrapping a namespace name view-model, which is required at creation.
 */
using Vallavan.Prism.Mvvm.ViewModels.Al.Object;

namespace Vallavan.Prism.Mvvm.ViewModels.Al.NodePath;

public sealed class NamespaceStepViewModel : NodePathStepViewModel
{
	public required NamespaceNameViewModel Namespace { get; init; }
}
