using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Vallavan.Prism.Mvvm.ViewModels.Tree;

namespace Vallavan.Prism.Mvvm;

/// <summary>
/// Shows a tree of <see cref="ObservableTreeNode"/>s as flat rows in an items control (a
/// <see cref="FlatTreeView"/>): setting <c>FlatTree.Roots</c> makes the control's items a
/// <see cref="FlatTreeRows"/> over those roots, which <see cref="GetRows"/> returns.
/// </summary>
public static class FlatTree
{
    public static readonly DependencyProperty RootsProperty =
        DependencyProperty.RegisterAttached("Roots", typeof(IEnumerable<ObservableTreeNode>), typeof(FlatTree),
            new PropertyMetadata(null, OnRootsChanged));

    private static readonly DependencyPropertyKey RowsPropertyKey =
        DependencyProperty.RegisterAttachedReadOnly("Rows", typeof(FlatTreeRows), typeof(FlatTree),
            new PropertyMetadata(null));

    public static readonly DependencyProperty RowsProperty = RowsPropertyKey.DependencyProperty;

    public static IEnumerable<ObservableTreeNode>? GetRoots(ItemsControl control) =>
        (IEnumerable<ObservableTreeNode>?)control.GetValue(RootsProperty);

    public static void SetRoots(ItemsControl control, IEnumerable<ObservableTreeNode>? value) =>
        control.SetValue(RootsProperty, value);

    /// <summary>The rows the control shows, or null when it has no roots.</summary>
    public static FlatTreeRows? GetRows(ItemsControl control) => (FlatTreeRows?)control.GetValue(RowsProperty);

    private static void OnRootsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is not ItemsControl control)
        {
            return;
        }

        GetRows(control)?.Dispose();
        var rows = e.NewValue is IEnumerable<ObservableTreeNode> roots ? new FlatTreeRows(roots, control.Dispatcher) : null;
        control.SetValue(RowsPropertyKey, rows);
        control.ItemsSource = rows;
    }
}

/// <summary>
/// The visible rows of a tree: each visible root and, below an expanded node, its children as its
/// children view shows them, depth first. Expanding, collapsing and changes of the roots or of a
/// shown node's children are gathered and applied together once the dispatcher gets to them, or at
/// once by <see cref="Flush"/>. Rows that stay keep their place in the collection (they are moved,
/// not replaced), so selection and containers survive an update.
/// </summary>
public sealed class FlatTreeRows : ObservableCollection<ObservableTreeNode>, IDisposable
{
    private readonly IEnumerable<ObservableTreeNode> roots;
    private readonly Dispatcher dispatcher;
    private readonly HashSet<ObservableTreeNode> watchedNodes = new();
    private readonly HashSet<INotifyCollectionChanged> watchedViews = new();
    private bool pending;
    private bool disposed;

    public FlatTreeRows(IEnumerable<ObservableTreeNode> roots, Dispatcher dispatcher)
    {
        this.roots = roots;
        this.dispatcher = dispatcher;
        if (roots is INotifyCollectionChanged observableRoots)
        {
            observableRoots.CollectionChanged += OnTreeCollectionChanged;
        }

        Update();
    }

    /// <summary>Applies the pending changes now.</summary>
    public void Flush()
    {
        if (pending && !disposed)
        {
            pending = false;
            Update();
        }
    }

    public void Dispose()
    {
        disposed = true;
        if (roots is INotifyCollectionChanged observableRoots)
        {
            observableRoots.CollectionChanged -= OnTreeCollectionChanged;
        }

        Unwatch();
    }

    private void Update()
    {
        var target = new List<ObservableTreeNode>();
        Unwatch();
        foreach (var root in roots)
        {
            if (root.IsVisible)
            {
                AddRows(root, target);
            }
        }

        // Rows that went are removed, then the rest are moved or inserted into place.
        var keep = new HashSet<ObservableTreeNode>(target);
        for (var i = Count - 1; i >= 0; i--)
        {
            if (!keep.Contains(this[i]))
            {
                RemoveAt(i);
            }
        }

        for (var i = 0; i < target.Count; i++)
        {
            if (i < Count && ReferenceEquals(this[i], target[i]))
            {
                continue;
            }

            var at = IndexOf(target[i]);
            if (at >= 0)
            {
                Move(at, i);
            }
            else
            {
                Insert(i, target[i]);
            }
        }
    }

    private void AddRows(ObservableTreeNode node, List<ObservableTreeNode> target)
    {
        target.Add(node);
        Watch(node);
        if (!node.IsExpanded || node.ChildrenViewCount == 0)
        {
            return;
        }

        var view = node.ChildrenView;
        if (watchedViews.Add(view))
        {
            ((INotifyCollectionChanged)view).CollectionChanged += OnTreeCollectionChanged;
        }

        foreach (ObservableTreeNode child in view)
        {
            AddRows(child, target);
        }
    }

    private void Watch(ObservableTreeNode node)
    {
        if (watchedNodes.Add(node))
        {
            node.PropertyChanged += OnNodePropertyChanged;
        }
    }

    private void Unwatch()
    {
        foreach (var node in watchedNodes)
        {
            node.PropertyChanged -= OnNodePropertyChanged;
        }

        foreach (var view in watchedViews)
        {
            view.CollectionChanged -= OnTreeCollectionChanged;
        }

        watchedNodes.Clear();
        watchedViews.Clear();
    }

    private void OnNodePropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        if (e.PropertyName is nameof(ObservableTreeNode.IsExpanded) or nameof(ObservableTreeNode.ChildrenViewCount)
            or nameof(ObservableTreeNode.IsVisible))
        {
            Schedule();
        }
    }

    private void OnTreeCollectionChanged(object? sender, NotifyCollectionChangedEventArgs e) => Schedule();

    private void Schedule()
    {
        if (pending || disposed)
        {
            return;
        }

        pending = true;
        dispatcher.BeginInvoke(DispatcherPriority.DataBind, Flush);
    }
}
