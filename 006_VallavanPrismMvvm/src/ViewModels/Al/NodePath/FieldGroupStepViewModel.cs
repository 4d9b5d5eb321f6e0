/*
 * Node-path step pairing a group name with an immutable list of field names.
 */
using System.Collections.Immutable;

namespace Vallavan.Prism.Mvvm.ViewModels.Al.NodePath;

public sealed class FieldGroupStepViewModel : NodePathStepViewModel
{
	public required string Name { get; init; }
	public required ImmutableArray<string> FieldNames { get; init; }
}
