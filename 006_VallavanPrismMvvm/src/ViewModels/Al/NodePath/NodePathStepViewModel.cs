/*
 * Base for the node-path step types: a tree node with a header style, a name computed by a
 * supplied function, and observable flags. Steps form a chain through Children, which
 * AddLastInChain extends and GetDepth measures.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Vallavan.Prism.Mvvm.ViewModels.Al.Object;
using Vallavan.Prism.Mvvm.ViewModels.Tree;

namespace Vallavan.Prism.Mvvm.ViewModels.Al.NodePath;

/// <summary>
/// A view-model of an item in NodePath-UI control.
/// </summary>
public abstract partial class NodePathStepViewModel : TreeNodeViewModel
{
	public required HeaderVisualStyle HeaderVisualStyle { get; init; }
	public required Func<NodePathStepViewModel, string> SyntaxNameEvaluator { get; init; }
	public string SyntaxName => SyntaxNameEvaluator(this);
	public bool IsDeveloperCentric { get; init; }

	[ObservableProperty]
	public partial bool IsCompactMode { get; set; }

	public int GetDepth()
	{
		var result = 0;
		// Depth-first walk that keeps the deepest level reached: a lone step gives 0, and a step
		// with one child and one grandchild gives 2.
		FindDepth(this, 0, ref result);
		return result;
	}

	private static void FindDepth<TNode>(TNode node, int level, ref int result)
		where TNode : TreeNodeViewModel
	{
		result = Math.Max(result, level);

		foreach (var child in node.Children)
		{
			FindDepth(child, level + 1, ref result);
		}
	}

	public void AddLastInChain(NodePathStepViewModel step)
	{
		// Appends only along a single-child chain: with no children the step is added here, with
		// one it recurses, and with more, or null Children, nothing changes.
		switch (Children?.Count)
		{
			case 0:
				this.AddChild(step);
				break;

			case 1:
				if (Children[0] is NodePathStepViewModel child)
				{
					child.AddLastInChain(step);
				}
				break;
		}
	}

	[ObservableProperty]
	public partial bool IsVisualExtensionImport { get; set; }

	[ObservableProperty]
	public partial string? TranslationKey { get; set; }

	/// <summary>
	/// Marks node path step as enabled.
	/// </summary>
	public bool IsEnabled { get; } = true;
}
