/*
 * Node-path step that carries one trigger event name, fixed after creation.
 */
namespace Vallavan.Prism.Mvvm.ViewModels.Al.NodePath;

public sealed class DatabaseTriggerEventStepViewModel : NodePathStepViewModel
{
	public required string Name { get; init; }
}
