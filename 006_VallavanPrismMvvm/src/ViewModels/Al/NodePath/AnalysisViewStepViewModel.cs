/*
 * Node-path step that carries a single name, set once at creation.
 */
namespace Vallavan.Prism.Mvvm.ViewModels.Al.NodePath;

public sealed class AnalysisViewStepViewModel : NodePathStepViewModel
{
	public required string Name { get; init; }
}
