/*
 * Node-path step naming an action and the object type and name it runs, either of which may be
 * null but must be supplied.
 */
using ObjectType = Vallavan.Syntax.ObjectType;

namespace Vallavan.Prism.Mvvm.ViewModels.Al.NodePath;

public sealed class PageActionStepViewModel : NodePathStepViewModel
{
	public required string Name { get; init; }
	public required ObjectType? RunObjectType { get; init; }
	public required string? RunObjectName { get; init; }
}
