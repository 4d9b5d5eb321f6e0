/*
 * Node-path step carrying a name together with a separate action name.
 */
namespace Vallavan.Prism.Mvvm.ViewModels.Al.NodePath;

public sealed class PageActionRefStepViewModel : NodePathStepViewModel
{
	public required string Name { get; init; }
	public required string ActionName { get; init; }
}
