/*
 * Immutable node-path step holding an anchor name, a list of further names and a link id, all
 * required at creation.
 */
using System.Collections.Immutable;

namespace Vallavan.Prism.Mvvm.ViewModels.Al.NodePath;

public sealed class AnalysisViewChangeStepViewModel : NodePathStepViewModel
{
	public required string AnchorName { get; init; }
	public required ImmutableArray<string> AdditionalNames { get; init; }

	/// <summary>
	/// True when at least one additional name is present.
	/// </summary>
	public bool HasAdditionalNames
		=> AdditionalNames.Length > 0;

	public required string LinkId { get; init; }
}
