/*
 * Node-path step that carries one enum value name, fixed after creation.
 */
namespace Vallavan.Prism.Mvvm.ViewModels.Al.NodePath;

public sealed class EnumValueStepViewModel : NodePathStepViewModel
{
	public required string Name { get; init; }
}
