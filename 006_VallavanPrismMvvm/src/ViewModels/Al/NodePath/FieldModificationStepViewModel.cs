/*
 * Node-path step that carries one field name, fixed after creation.
 */
namespace Vallavan.Prism.Mvvm.ViewModels.Al.NodePath;

public sealed class FieldModificationStepViewModel : NodePathStepViewModel
{
	public required string Name { get; init; }
}
