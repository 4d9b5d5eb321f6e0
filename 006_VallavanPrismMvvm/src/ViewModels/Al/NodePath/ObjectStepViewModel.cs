/*
 * Node-path step for an object's type and name, where IdString turns the optional id into text, or
 * an empty string when absent.
 */
using ObjectType = Vallavan.Syntax.ObjectType;

namespace Vallavan.Prism.Mvvm.ViewModels.Al.NodePath;

public sealed class ObjectStepViewModel : NodePathStepViewModel
{
	public required ObjectType Type { get; init; }
	public required string Name { get; init; }
	public int? Id { get; init; }
	public string IdString => Id.HasValue ? Id.ToString()! : "";
}
