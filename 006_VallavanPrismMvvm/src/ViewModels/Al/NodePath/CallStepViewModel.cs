/*
 * Node-path step recording a called function's name and its argument count.
 */
namespace Vallavan.Prism.Mvvm.ViewModels.Al.NodePath;

public sealed class CallStepViewModel : NodePathStepViewModel
{
	public required string FunctionName { get; init; }
	public required int ArgumentCount { get; init; }
}
