/*
 * Node-path step that names a single field, set once at creation.
 */
namespace Vallavan.Prism.Mvvm.ViewModels.Al.NodePath;

public sealed class ConditionStepViewModel : NodePathStepViewModel
{
	public required string FieldName { get; init; }
}
