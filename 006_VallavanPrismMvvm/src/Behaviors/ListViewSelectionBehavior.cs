/*
 * Keeps a single-selection ListView and a bindable ITreeNode SelectedItem in step, and scrolls the
 * chosen node into view whenever SelectedItem changes. A user selection flows from the
 * SelectionChanged handler into SelectedItem through SetCurrentValue, which raises the same change
 * callback as a binding-driven change, and that callback starts an async scroll. When the list's
 * items host is an ObjectLinesPanel, the panel scrolls by index. Otherwise the node's ListViewItem
 * container is found and a target offset is computed from the view height and the item position.
 * The SelectionChanged hook is in place only between OnAttached and OnDetaching.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Effects;
using Vallavan.Prism.Mvvm.Interfaces;
using Microsoft.Xaml.Behaviors;
using System.Threading.Tasks;
using Vallavan.Prism.Mvvm.Helpers;


namespace Vallavan.Prism.Mvvm.Behaviors;

public sealed class ListViewSelectionBehavior : Behavior<ListView>
{
    public static readonly DependencyProperty SelectedItemProperty =
        DependencyProperty.Register(
            nameof(SelectedItem),
            typeof(ITreeNode),
            typeof(ListViewSelectionBehavior),
            new FrameworkPropertyMetadata(
                default(ITreeNode),
                FrameworkPropertyMetadataOptions.Journal,
                OnSelectedItemChanged));

    public static readonly DependencyProperty EffectRepeatCountProperty =
        DependencyProperty.Register(
            nameof(EffectRepeatCount),
            typeof(float),
            typeof(ListViewSelectionBehavior),
            new FrameworkPropertyMetadata(
                2.5f,
                FrameworkPropertyMetadataOptions.Journal));

    public static readonly DependencyProperty CursorSizeFactorProperty =
        DependencyProperty.Register(
            nameof(CursorSizeFactor),
            typeof(double),
            typeof(ListViewSelectionBehavior),
            new FrameworkPropertyMetadata(
                1d,
                FrameworkPropertyMetadataOptions.Journal));

    private void OnListViewSelectedItemChanged(object sender, SelectionChangedEventArgs e)
    {
        // Clearing the selection leaves no added items, so SelectedItem is reset to null.
        // SetCurrentValue keeps any binding on SelectedItem in place instead of replacing it with
        // a local value.
        var addedItems = e.AddedItems;
        if (addedItems.Count == 0)
        {
            SetCurrentValue(SelectedItemProperty, null);
            return;
        }
        // Only single selection is supported, so a change that adds two or more items throws. An
        // added item that is not an ITreeNode becomes null through the as cast.
        if (addedItems.Count > 1)
            throw new InvalidOperationException("Expected list to have SelectionMode 'Single'");

        SetCurrentValue(SelectedItemProperty, addedItems[0] as ITreeNode);
    }
    public ITreeNode SelectedItem
    {
        get => (ITreeNode) GetValue(SelectedItemProperty);
        set => SetValue(SelectedItemProperty, value);
    }

    public float EffectRepeatCount
    {
        get => (float) GetValue(EffectRepeatCountProperty);
        set => SetValue(EffectRepeatCountProperty, value);
    }

    public double CursorSizeFactor
    {
        get => (double) GetValue(CursorSizeFactorProperty);
        set => SetValue(CursorSizeFactorProperty, value);
    }

    private static void OnSelectedItemChanged(
        DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        // Skipped in the designer, where there is no live list to scroll.
        if (DesignerProperties.GetIsInDesignMode(d))
            return;

        var behavior = (ListViewSelectionBehavior)d;
        var newNode = e.NewValue as ITreeNode;

        // A property-changed callback cannot await, so the scroll task is handed to UiTask.Forget
        // and the callback returns at once.
        UiTask.Forget(SelectAndBringIntoViewAsync(behavior, newNode));
    }

    private static async Task SelectAndBringIntoViewAsync(ListViewSelectionBehavior behavior, ITreeNode? newNode)
    {
        // Null nodes and nodes with no Parent are not scrolled to.
        if (newNode?.Parent == null)
            return;

        var listView = behavior.AssociatedObject;

        // FAST PATH: Virtualization-aware panel
        if (listView.ItemsHostOf() is ObjectLinesPanel linesPanel)
        {
            // The panel scrolls by index, and ILineItem nodes add their SelectedLineOffset while
            // other nodes use 0. The last argument is 0 when the node's runtime type name is
            // TopViewModel and 0.25 otherwise, which matches the ratios used on the container path
            // below.
            var index = listView.Items.IndexOf(newNode);
            double selectedLineOffset =
                newNode is ILineItem selectedLineItem
                    ? selectedLineItem.SelectedLineOffset
                    : 0;

            linesPanel.ScrollIndexTo(index, selectedLineOffset,
                newNode.GetType().Name == "TopViewModel" ? 0 : 0.25);
            return;
        }

        // If no ListViewItem container is found for the node, no scrolling happens.
        if (!listView.TryGetListViewItemFromItem(newNode, out var listViewItem))
            return;

        // This TopViewModel check looks at the container's DataContext type name, not at newNode
        // itself.
        if (HasTopViewModel(listViewItem))
        {
            await BringTopIntoView(listView, listViewItem);
        }
        else if(newNode is ILineItem selectedLineItem)
        {
            await BringSpecialRatioIntoViewAsync(listView, listViewItem, selectedLineItem.SelectedLineOffset);
        }
        else
        {
            await BringSpecialRatioIntoViewAsync(listView, listViewItem);
        }
    }

    private static async Task BringSpecialRatioIntoViewAsync(ListView listView, ListViewItem listViewItem, double lineOffset = 0d)
    {
        // The target is the current offset plus the item offset plus the line offset, minus a
        // quarter of the view height. For example, viewHeight 400, viewOffset 1000, itemOffset 200
        // and lineOffset 30 give 1000 + 200 + 30 − 100 = 1130.
        await listView.VerticalScrollToAsync(listViewItem, (viewHeight, viewOffset, itemOffset) =>
            viewOffset + itemOffset + lineOffset - (viewHeight * 0.25d));
    }

    private static async Task BringTopIntoView(ListView listView, ListViewItem listViewItem)
    {
        // The target is the current offset plus the item offset, with no height term, so 1000 and
        // 200 give 1200.
        await listView.VerticalScrollToAsync(listViewItem, (_, viewOffset, itemOffset) =>
            viewOffset + itemOffset);
    }

    private static async Task BringCenterIntoView(ListView listView, ListViewItem listViewItem)
    {
        await listView.VerticalScrollToAsync(listViewItem, (viewHeight, viewOffset, itemOffset) =>
            viewOffset + itemOffset - (viewHeight / 2));
    }

    private static bool HasTopViewModel(ListViewItem listViewItem) => listViewItem?.DataContext?.GetType().Name == "TopViewModel";

    #region Events

    protected override void OnAttached()
    {
        base.OnAttached();

        // SelectionChanged is removed again in OnDetaching, so the behavior stops receiving
        // selections from a list it has left.
        AssociatedObject.SelectionChanged += OnListViewSelectedItemChanged;
    }

    protected override void OnDetaching()
    {
        base.OnDetaching();

        AssociatedObject.SelectionChanged -= OnListViewSelectedItemChanged;
    }

    #endregion
}
