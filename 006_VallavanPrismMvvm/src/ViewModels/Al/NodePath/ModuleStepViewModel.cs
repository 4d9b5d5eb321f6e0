/*
 * Node-path step keyed by a required Guid, with publisher, name and version all optional.
 */
namespace Vallavan.Prism.Mvvm.ViewModels.Al.NodePath;

public sealed class ModuleStepViewModel : NodePathStepViewModel
{
	public required Guid Id { get; init; }
	public string? Publisher { get; init; }
	public string? Name { get; init; }
	public string? Version { get; init; }
}
