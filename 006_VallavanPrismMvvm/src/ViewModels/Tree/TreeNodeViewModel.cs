/*
 * Base view model for nodes of a selectable, expandable tree whose children are held privately and
 * exposed read-only. Adding a child only links its Parent. Depth is assigned separately by
 * ApplyLevels, which walks the tree with this node as level 0 and sets each Level, and each Level
 * in turn sets Indent. Flatten then lists every node below the root in depth-first order through
 * ListedChildren, which subclasses may replace with a different list. OnSelect runs either through
 * the Selection command or when IsSelected turns true.
 */
using System.Collections.Immutable;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Windows;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Vallavan.Basis;
using Vallavan.License;
using Vallavan.Prism.Mvvm.Interfaces;

namespace Vallavan.Prism.Mvvm.ViewModels.Tree;

public abstract partial class TreeNodeViewModel
    : ViewModel,
        ITreeNode,
        ISelectable
{
    public virtual bool IsSelectionEnabled { get; } = true;

    [ObservableProperty]
    private bool isExpanded = true;

    public const int DefaultIndentationFactor = 20;

    private readonly ObservableCollection<TreeNodeViewModel> children;

    public TreeNodeViewModel()
    {
        children = new();
        Children = new(children);
        Indent = DefaultThickness;
    }

    private static Thickness DefaultThickness => new();

    /// <summary>
    /// Read from the license manager on every access; this class raises no change notification for
    /// it.
    /// </summary>
    public bool HasDeveloperFeature => LicenseManager.Instance.HasDeveloperFeatures;

    private static readonly Trace<TreeNodeViewModel> trace = Tracers.trace<TreeNodeViewModel>();

    [ObservableProperty]
    private ITreeNode? parent;

    [ObservableProperty]
    private bool isSelected;

    public void Select()
    {
        if (!IsSelected)
        {
            IsSelected = true;
        }
    }

    /// <summary>
    /// The command calls OnSelect directly without setting IsSelected, and it is disabled when
    /// IsSelectionEnabled is false.
    /// </summary>
    [RelayCommand(CanExecute = nameof(CanSelect))]
    private void Selection()
    {
        using var a = trace.Info();
        OnSelect();
    }

    private bool CanSelect()
    {
        return IsSelectionEnabled;
    }

    partial void OnIsSelectedChanged(bool value)
    {
        using var a = trace.Info();
        a?.SetTag("value", value);
        if (value)
        {
            OnSelect();
        }
    }

    public virtual void OnSelect() { }

    partial void OnIsExpandedChanged(bool value)
    {
        // Expanding a node expands its parent. When that parent is a TreeNodeViewModel, its own
        // handler expands the next parent, so the whole ancestor chain opens. Collapsing is not
        // passed upward.
        if (value && Parent is not null)
        {
            Parent.IsExpanded = true;
        }
    }

    [ObservableProperty]
    private int level;

    partial void OnLevelChanged(int value)
    {
        // Each level indents 20 units on the left, so level 3 gives a left margin of 60.
        var amount = value * DefaultIndentationFactor;
        Indent = new Thickness(amount, 0, 0, 0);
    }

    [ObservableProperty]
    private Thickness indent;

    public ReadOnlyObservableCollection<TreeNodeViewModel> Children { get; }

    public void AddChild<TNode>(TNode child)
        where TNode : TreeNodeViewModel
    {
        // Level is not set here; ApplyLevels must run before the new child gets its depth and
        // indent.
        child.Parent = this;
        children.Add(child);
    }

    public void AddChildren<TNode>(IEnumerable<TNode> childrenToAdd)
        where TNode : TreeNodeViewModel
    {
        foreach (var child in childrenToAdd)
        {
            AddChild(child);
        }
    }

    public void ClearChildren()
    {
        // Parent is cleared on each child before the list is emptied, so a detached node no longer
        // expands this node.
        foreach (var child in children)
        {
            child.Parent = null;
        }
        children.Clear();
    }

    public virtual IReadOnlyList<TreeNodeViewModel> ListedChildren => Children;

    internal static void ApplyNodeLevels(TreeNodeViewModel node, int level)
    {
        node.Level = level;
        // A node that overrides ListedChildren with a separate list must
        // have the levels of that list updated too.
        foreach (var child in node.Children)
        {
            ApplyNodeLevels(child, level + 1);
        }
        var listed = node.ListedChildren;
        if (!ReferenceEquals(listed, node.Children))
        {
            foreach (var child in listed)
            {
                // The members of the separate list get a level here, and so do their own
                // descendants.
                ApplyNodeLevels(child, level + 1);
            }
        }
    }

    internal static IEnumerable<TreeNodeViewModel> EnumerateNodes(TreeNodeViewModel node)
    {
        // After ApplyLevels, Level 0 marks the root, so the root is left out. A node that was
        // never leveled also has Level 0 and is skipped, but its children are still walked.
        if (node.Level > 0)
        {
            yield return node;
        }
        foreach (var child in node.ListedChildren)
        {
            foreach (var descendant in EnumerateNodes(child))
            {
                yield return descendant;
            }
        }
    }

    public void ApplyLevels()
    {
        ApplyNodeLevels(this, 0);
    }

    public ImmutableArray<TreeNodeViewModel> Flatten()
    {
        // After ApplyLevels on a root whose children are A, which holds B, and C, this returns [A,
        // B, C].
        return EnumerateNodes(this).ToImmutableArray();
    }

    ITreeNode? ITreeNode.Parent => Parent;

    bool ITreeNode.IsExpanded
    {
        get => IsExpanded;
        set => IsExpanded = value;
    }
}
