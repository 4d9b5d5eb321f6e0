/*
 * Holds one node of an observable tree, with selection, pinning, expansion and visibility flags
 * and an arbitrary Data payload. Children are kept in a private ObservableCollection and exposed
 * read-only through Children, so membership changes only through AddChild and RemoveChild, which
 * also keep each child's Parent in step. The first read of ChildrenView builds a filtered
 * ListCollectionView over that same list and applies any setup supplied before then.
 * ChildrenViewCount reports the visible children whether or not that view exists, and Refresh
 * re-runs the filter and renotifies the count.
 */
using System.Collections.ObjectModel;
using System.Windows.Data;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Vallavan.Prism.Mvvm.Interfaces;

namespace Vallavan.Prism.Mvvm.ViewModels.Tree;

public sealed partial class ObservableTreeNode : ViewModel, ITreeNode, ISelectable
{
    private static int ids = 0;

    /// <summary>
    /// Interlocked.Increment on the shared static counter gives each instance a distinct id, even
    /// when nodes are created on several threads; the first node created gets 1.
    /// </summary>
    public int Id { get; } = Interlocked.Increment(ref ids);

    [ObservableProperty]
    private ObservableTreeNode? parent;

    [ObservableProperty]
    private bool isAccepted = true;

    [ObservableProperty]
    private bool isPinned;

    [ObservableProperty]
    private bool isVisible = true;

    [ObservableProperty]
    private bool isExpanded = true;

    [ObservableProperty]
    private bool isSelected;

    private readonly ObservableCollection<ObservableTreeNode> children;

    private ListCollectionView? childrenView;

    private Action<ListCollectionView>? childrenViewSetup;

    /// <summary>
    /// Only visible nodes pass. The view applies this as items are added or on Refresh, so a change
    /// to a child's IsVisible shows up only after Refresh is called.
    /// </summary>
    private static bool Filter(object obj) => obj is ObservableTreeNode node && node.IsVisible;

    [ObservableProperty]
    private object? data;

    private void Enlighten<T>(Action<T> action)
    {
        if (Data is T it)
        {
            action(it);
        }
    }

    public ObservableTreeNode()
    {
        children = new();
        Children = new(children);
    }

    #region ITreeNode implementations

    ITreeNode? ITreeNode.Parent => Parent;

    bool ITreeNode.IsExpanded
    {
        get => IsExpanded;
        set => IsExpanded = value;
    }

    #endregion

    public ReadOnlyObservableCollection<ObservableTreeNode> Children { get; }

    public Action<ListCollectionView>? ChildrenViewSetup
    {
        get => childrenViewSetup;
        set
        {
            childrenViewSetup = value;
            // Once the view exists, a new setup runs against it at once, and the view refreshes
            // only after the setup finishes.
            if (childrenView is not null)
            {
                using (childrenView.DeferRefresh())
                {
                    value?.Invoke(childrenView);
                }
            }
        }
    }

    public ListCollectionView ChildrenView
    {
        get
        {
            if (childrenView is null)
            {
                childrenView = new(children) { Filter = Filter };
                using (childrenView.DeferRefresh())
                {
                    childrenViewSetup?.Invoke(childrenView);
                }
                // The setup is dropped once it has been applied to the newly built view.
                childrenViewSetup = null;
            }
            return childrenView;
        }
    }

    public int ChildrenViewCount
    {
        get
        {
            if (childrenView is not null)
            {
                return childrenView.Count;
            }
            // Without a view, this counts with the same rule as Filter, so reading the count does
            // not force the view to be created.
            var count = 0;
            foreach (var child in children)
            {
                if (child.IsVisible)
                {
                    ++count;
                }
            }
            return count;
        }
    }

    public void Refresh()
    {
        childrenView?.Refresh();
        OnPropertyChanged(nameof(ChildrenViewCount));
    }

    public void RemoveChild(ObservableTreeNode child)
    {
        if (children.Remove(child))
        {
            child.Parent = null;
            OnPropertyChanged(nameof(ChildrenViewCount));
        }
    }

    public void AddChild(ObservableTreeNode node)
    {
        // A node owned by another parent is first detached from it. Loop then runs again and takes
        // the first branch, which adds the node here and sets its Parent.
        void Loop()
        {
            if (node.Parent is null)
            {
                children.Add(node);
                node.UnsafeSetParent(this);
                OnPropertyChanged(nameof(ChildrenViewCount));
            }
            else if (node.Parent == this)
            {
                if (!children.Contains(node))
                {
                    children.Add(node);
                    OnPropertyChanged(nameof(ChildrenViewCount));
                }
            }
            else
            {
                node.Parent.RemoveChild(node);
                node.Parent = null;
                Loop();
            }
        }
        Loop();
    }

    /// <summary>
    /// Sets Parent with change notification but changes neither node's children list. AddChild
    /// calls it right after adding the node.
    /// </summary>
    public void UnsafeSetParent(ObservableTreeNode value) => SetProperty(ref parent, value, nameof(Parent));

    public T? GetData<T>()
        where T : class => Data as T;

    /// <summary>
    /// Toggles <see cref="IsPinned"/>.
    /// </summary>
    [RelayCommand]
    public void ToggleIsPinned()
    {
        IsPinned = !IsPinned;
    }
}
