using System.Collections.Immutable;
using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Vallavan.Prism.Mvvm.ViewModels.Al.Object;
using Vallavan.Prism.Mvvm.ViewModels.Tree;

namespace Vallavan.Prism.Mvvm.ViewModels.Al.NodePath;

/// <summary>
/// Main view-model that stores model of the node path UI control and manages
/// user interactions with it.
/// </summary>
public sealed partial class NodePathViewModel : ViewModel
{
	[ObservableProperty]
	public partial NodePathStepViewModel? Root { get; set; }

	[ObservableProperty]
	public partial NodePathStepViewModel? FullRoot { get; set; }

	[ObservableProperty]
	public partial NodePathStepViewModel? CompactedRoot { get; set; }

	[ObservableProperty]
	public partial NamespaceNameViewModel? Namespace { get; set; }

	public required NamespaceNameViewModel RememberNamespace { get; init; }

	public required string CompilationUnitFilePath { get; init; }

	[ObservableProperty]
	public partial bool IsCompactMode { get; set; }

	[ObservableProperty]
	public partial ReadOnlyObservableCollection<NodePathStepViewModel> Items { get; set; } = ObservableList.Of<NodePathStepViewModel>();

	public void Compact() => IsCompactMode = true;

	/// <summary>
	/// Compares by reference, so an equal but separate tree does not count as the full root.
	/// </summary>
	public bool IsFullRoot => ReferenceEquals(Root, FullRoot);
	public bool IsCompactedRoot => !IsFullRoot;

	/// <summary>
	/// Checks if the node-path can be compacted.  Compacting changes two things:
	/// 1. Visibility of sub nodes - they are either expanded or not.
	/// 2. The path is switched to relative from fixed.
	/// </summary>
	public bool IsCompactable
		=> CompactedRoot != null &&
		   FullRoot?.GetDepth() != CompactedRoot?.GetDepth();

	/// <summary>
	/// Toggles compacting of the UI.
	/// Compacating changes two things:
	/// 1. Visibility of sub nodes - they are either expanded or not.
	/// 2. The path is switched to relative from fixed.
	/// </summary>
	[RelayCommand(CanExecute = nameof(CanToggleExpansion))]
	public void ToggleExpansion() => IsCompactMode = !IsCompactMode;
	/// <summary>
	/// The command reads IsCompactable only when it re-queries CanExecute.
	/// </summary>
	public bool CanToggleExpansion() => IsCompactable;

	public required IRelayCommand NavigateCommand { get; init; }

	public ImmutableArray<NodePathStepViewModel> CompactedItems
	{
		get
		{
			// Walks depth-first in pre-order, skipping children that are not steps.
			IEnumerable<NodePathStepViewModel> Inner(TreeNodeViewModel? x)
			{
				if (x is null)
				{
					yield break;
				}

				yield return (NodePathStepViewModel)x;

				foreach (var child in x.Children)
				{
					if (child is NodePathStepViewModel stepChild)
					{
						foreach (var item in Inner(stepChild))
						{
							yield return item;
						}
					}
				}
			}

			// Module steps are left out of the compact list at any depth.
			return [.. Inner(Root).Where(x => x is not ModuleStepViewModel)];
		}
	}

	/// <summary>
	/// Replaces the displayed items when the root changes.
	/// </summary>
	partial void OnRootChanging(NodePathStepViewModel? value)
		=> Items = ObservableList.Of<NodePathStepViewModel>(value is not null ? [value] : []);

	/// <summary>
	/// Switches the root and the namespace when the compact mode changes.
	/// </summary>
	partial void OnIsCompactModeChanged(bool value)
	{
		// Setting Root here also resets Items through OnRootChanging.
		Root = value ? CompactedRoot : FullRoot;
		// Compact mode hides the namespace; full mode restores the remembered one.
		Namespace = value ? null : RememberNamespace;
	}
}
