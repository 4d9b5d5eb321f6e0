/*
 * Node-path step that carries one member name, set once at creation.
 */
namespace Vallavan.Prism.Mvvm.ViewModels.Al.NodePath;

public sealed class DataTypeMemberStepViewModel : NodePathStepViewModel
{
	public required string Name { get; init; }
}
