/*
 * Node-path step identifying a subscriber by object type, object name and field name, all required
 * at creation.
 */
using ObjectType = Vallavan.Syntax.ObjectType;

namespace Vallavan.Prism.Mvvm.ViewModels.Al.NodePath;

public sealed class EventSubscriberStepViewModel : NodePathStepViewModel
{
	public required ObjectType ObjectType { get; init; }
	public required string ObjectName { get; init; }
	public required string FieldName { get; init; }
}
