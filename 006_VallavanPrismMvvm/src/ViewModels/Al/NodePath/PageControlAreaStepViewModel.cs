/*
 * Node-path step that carries one area name, fixed after creation.
 */
namespace Vallavan.Prism.Mvvm.ViewModels.Al.NodePath;

public sealed class PageControlAreaStepViewModel : NodePathStepViewModel
{
	public required string Name { get; init; }
}
