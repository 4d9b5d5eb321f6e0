using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Vallavan.Prism.Mvvm.Behaviors;

/// <summary>
/// Provides behavior to prevent horizontal scroll resets in TreeView when selections are made via clicking,
/// improving user experience by maintaining scroll position. Attach to TreeView in XAML using the
/// IsEnabled dependency property. This is necessary because TreeView has non-customizable horizontal scroll behavior that overrides standard UI/UX conventions.
/// </summary>
public static class SuppressHorizontalScrollOnSelectionTreeViewBehavior
{
    #region Attached IsEnabled Behavior

    /// <summary>
    /// Attached enable/disable behavior for current view.
    /// </summary>
    public static DependencyProperty IsEnabledProperty { get; }
        = DependencyProperty.RegisterAttached("IsEnabled",
            typeof(bool),
            typeof(SuppressHorizontalScrollOnSelectionTreeViewBehavior),
            new PropertyMetadata(false, OnIsEnabledChanged));
    /// <summary>
    /// Works on a TreeView or a ListBox; other element types accept the value but get no effect.
    /// </summary>
    public static void SetIsEnabled(DependencyObject element, bool value)
        => element.SetValue(IsEnabledProperty, value);
    public static bool GetIsEnabled(DependencyObject element)
        => (bool)element.GetValue(IsEnabledProperty);
    private static void OnIsEnabledChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if(DesignerProperties.GetIsInDesignMode(d)) return;

        if(d is TreeView treeView)
        {
            // SelectedItemChanged event is the best choice since it fires if an item
            // is selected in any way possible
            if((bool)e.NewValue)
                treeView.SelectedItemChanged += OnSelectedItemChanged;
            else
                treeView.SelectedItemChanged -= OnSelectedItemChanged;
        }
        else if(d is ListBox listBox)
        {
            // SelectionChanged event fires if an item is selected in any way possible
            if((bool)e.NewValue)
                listBox.SelectionChanged += OnListSelectionChanged;
            else
                listBox.SelectionChanged -= OnListSelectionChanged;
        }
    }
    #endregion

    #region Event

    /// <summary>
    /// Puts back the horizontal offset that selecting an item would reset.
    /// </summary>
    private static void OnListSelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        if(sender is not ListBox listBox ||
           listBox.SelectedItem is not { } ||
           e.OriginalSource != listBox ||
           FindScrollViewer(listBox) is not { } viewer)
        {
            return;
        }

        var horizontalOffset = viewer.HorizontalOffset;

        // Run at Loaded priority so the restore comes after the layout pass that moved the offset.
        listBox.Dispatcher.InvokeAsync(() => viewer.ScrollToHorizontalOffset(horizontalOffset),
            System.Windows.Threading.DispatcherPriority.Loaded);
    }

    private static void OnSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
    {
        // TreeView must be cast to sender on an event handler in order to track a single instance
        if(sender is not TreeView treeView) return;

        // In case the selected tree view item exists...
        if(treeView.SelectedItem is { } treeViewItem)
        {
            // Try to find its container by the implicit UI virtualization of the tree view
            if(treeView.ItemContainerGenerator.ContainerFromItem(treeViewItem) is not FrameworkElement frameworkElement)
            {
                // Perform a deep search of the tree view for the container. If the search fails, then there's
                // nothing we can do. However, if the container exists, it is brought
                // into view but also the horizontal scroll behavior is returned to the original state: don't scroll horizontally
                // if not necessary (e.g. the scroll viewer is not horizontally scrolled).
                frameworkElement = BringContainerIntoView(treeView, treeViewItem);
            }

            if(frameworkElement is not null)
            {
                // Start listening for horizontal viewport scroll changes
                var scrollViewer = FindScrollViewer(treeView);
                if(scrollViewer is not null)
                {
                    var horizontalOffset = scrollViewer.HorizontalOffset;
                    // The handler removes itself after the first ScrollChanged, so only the scroll
                    // caused by BringIntoView is undone.
                    ScrollChangedEventHandler? onScrollChanged = null;
                    onScrollChanged = (s, args) =>
                    {
                        // Cancel ScrollChanged only if there actually is a change in horizontal scroll
                        // in order to cancel the annoying behavior in TreeView that messes with the UI/UX
                        if(args.HorizontalChange != 0)
                        {
                            // Scroll back to the original position that the user saw before
                            scrollViewer.ScrollToHorizontalOffset(horizontalOffset);
                        }

                        // Now cancel the event to leave the scroll viewer alone and let the user scroll with
                        // maximum flexibility
                        scrollViewer.ScrollChanged -= onScrollChanged;
                    };
                    // Subscribed before BringIntoView so the scroll it causes is caught.
                    scrollViewer.ScrollChanged += onScrollChanged;
                    // Vertical scrolling is kept; only the horizontal part is reverted, to the
                    // offset read above.
                    frameworkElement.BringIntoView();
                    // Detach after the layout pass in case BringIntoView raised no ScrollChanged.
                    treeView.Dispatcher.InvokeAsync(() => scrollViewer.ScrollChanged -= onScrollChanged,
                        System.Windows.Threading.DispatcherPriority.Loaded);
                }
            }
        }
    }
    #endregion
    #region Utilities
    /// <summary>
    /// Find the tree view container of the item, expanding parent nodes as needed so their child containers get created.
    /// </summary>
    private static TreeViewItem? BringContainerIntoView(ItemsControl parent, object item)
    {
        // Shallow search in item container generation
        if(parent.ItemContainerGenerator.ContainerFromItem(item) is TreeViewItem tvItem)
        {
            //Make sure parent item is expanded or any child containers of the parent won't be created.
            tvItem.IsExpanded = true;
            // The found container is left expanded; ancestors opened on the way also stay
            // expanded.
            return tvItem;
        }

        //Search recursively through child hierarchy.
        foreach(var child in parent.Items)
        {
            if(parent.ItemContainerGenerator.ContainerFromItem(child) is not TreeViewItem parentItem ||
              !parentItem.HasItems) continue;

            var isExpanded = parentItem.IsExpanded;
            // Expanding creates child containers, though they may appear only after a later layout
            // pass.
            parentItem.IsExpanded = true;

            var bii = BringContainerIntoView(parentItem, item);
            if(bii is not null) return bii;

            // On a miss, each branch goes back to its previous expansion state.
            parentItem.IsExpanded = isExpanded;
        }

        return null;
    }

    /// <summary>
    /// Search the visual tree for the first ScrollViewer, starting at the given element.
    /// </summary>
    private static ScrollViewer? FindScrollViewer(DependencyObject parent)
    {
        // If current parent is a ScrollViewer, return it
        if(parent is ScrollViewer sv) return sv;

        // Recursively search children scroll viewers
        for(var i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
        {
            var child = VisualTreeHelper.GetChild(parent, i);
            // Depth-first, so the first ScrollViewer found may belong to a template part rather
            // than the outer one.
            var scrollViewer = FindScrollViewer(child);
            if(scrollViewer is not null)
                return scrollViewer;
        }
        return null;
    }
    #endregion
}
