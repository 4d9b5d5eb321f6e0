/*
 * Node-path step that carries one event name, fixed after creation.
 */
namespace Vallavan.Prism.Mvvm.ViewModels.Al.NodePath;

public sealed class EventStepViewModel : NodePathStepViewModel
{
	public required string Name { get; init; }
}
