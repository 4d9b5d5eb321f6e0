/*
 * Node-path step pairing an option value name with its ordinal position.
 */
namespace Vallavan.Prism.Mvvm.ViewModels.Al.NodePath;

public sealed class OptionValueStepViewModel : NodePathStepViewModel
{
	public required string Name { get; init; }
	public required int Ordinal { get; init; }
}
