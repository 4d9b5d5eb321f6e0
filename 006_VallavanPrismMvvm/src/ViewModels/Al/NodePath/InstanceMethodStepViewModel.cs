/*
 * Node-path step that carries one method name, fixed after creation.
 */
namespace Vallavan.Prism.Mvvm.ViewModels.Al.NodePath;

public sealed class InstanceMethodStepViewModel : NodePathStepViewModel
{
	public required string MethodName { get; init; }
}
