/*
 * Node-path step holding an anchor name and extra names, where HasAdditionalNames is true when at
 * least one extra name exists.
 */
using System.Collections.Immutable;

namespace Vallavan.Prism.Mvvm.ViewModels.Al.NodePath;

public sealed class PageActionChangeStepViewModel : NodePathStepViewModel
{
	public required string AnchorName { get; init; }
	public required ImmutableArray<string> AdditionalNames { get; init; }

	public bool HasAdditionalNames
		=> AdditionalNames.Length > 0;
}
