/*
 * Node-path step for a type name, where HasAlias reports whether the optional alias was set.
 */
namespace Vallavan.Prism.Mvvm.ViewModels.Al.NodePath;

public sealed class DotNetTypeStepViewModel : NodePathStepViewModel
{
	public required string Name { get; init; }
	public string? Alias { get; init; }
	public bool HasAlias => Alias is not null;
}
