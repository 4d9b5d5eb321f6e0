/*
 * Node-path step for a type name with an optional instance object type name.
 */
namespace Vallavan.Prism.Mvvm.ViewModels.Al.NodePath;

public sealed class DataTypeStepViewModel : NodePathStepViewModel
{
	public required string TypeName { get; init; }
	public string? InstanceObjectTypeName { get; init; }
	/// <summary>
	/// False when no instance type name was given.
	/// </summary>
	public bool HasInstanceObjectType => InstanceObjectTypeName is not null;
}
