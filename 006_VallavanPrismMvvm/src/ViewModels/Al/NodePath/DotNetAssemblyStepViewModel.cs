/*
 * Node-path step that carries one assembly name, fixed after creation.
 */
namespace Vallavan.Prism.Mvvm.ViewModels.Al.NodePath;

public sealed class DotNetAssemblyStepViewModel : NodePathStepViewModel
{
	public required string Name { get; init; }
}
