namespace Vallavan.Prism.Mvvm.Helpers;

using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;

/// <summary>
/// Stateless helpers that reach WPF internals through UnsafeAccessor, so each call binds by member
/// name and fails at run time if that member is absent.
/// </summary>
public static class ListViewHelper
{
    /// <summary>
    /// Upper bound on correction passes; a position function that never converges stops after four
    /// scrolls instead of looping.
    /// </summary>
    private const int MaxScrollPasses = 4;

    /// <summary>
    /// Binds to the non-public ItemsHost getter; the result can be null before the template has
    /// produced a panel.
    /// </summary>
    [UnsafeAccessor(UnsafeAccessorKind.Method, Name = "get_ItemsHost")]
    private static extern Panel ItemsHost(ItemsControl @this);

    /// <summary>
    /// Binds to the panel's non-public EnsureGenerator, which hooks the generator to the panel's
    /// Children.
    /// </summary>
    [UnsafeAccessor(UnsafeAccessorKind.Method, Name = "EnsureGenerator")]
    private static extern void EnsureGenerator(Panel @this);

    /// <summary>
    /// Binds to the protected BringIndexIntoView, which realizes the container at the index without
    /// a public scroll API.
    /// </summary>
    [UnsafeAccessor(UnsafeAccessorKind.Method, Name = "BringIndexIntoView")]
    private static extern void BringIndexIntoView(VirtualizingPanel @this, int index);

    /// <summary>
    /// Retrieves the internal <see cref="Panel"/> host of an <see cref="ItemsControl"/>.
    /// </summary>
    public static Panel ItemsHostOf(this ItemsControl itemsControl) => ItemsHost(itemsControl);

    /// <summary>
    /// Materializes and returns the <see cref="ListViewItem"/> container that
    /// corresponds to the specified view model on the UI thread.
    /// </summary>
    /// <param name="listView">The <see cref="ListView"/> hosting the container.</param>
    /// <param name="viewModel">The data item whose container should be retrieved.</param>
    /// <param name="result">
    /// When this method returns <see langword="true"/>, contains the resolved
    /// <see cref="ListViewItem"/>; otherwise <see langword="null"/>.
    /// </param>
    /// <returns>
    /// <see langword="true"/> if the container was found and realized;
    /// otherwise <see langword="false"/>.
    /// </returns>
    public static bool TryGetListViewItemFromItem(this ListView listView, object viewModel, [NotNullWhen(true)] out ListViewItem? result)
    {
        // The fast path returns a container that is already realized and skips the layout work
        // below.
        if (((ItemsControl)listView).ItemContainerGenerator.ContainerFromItem(viewModel) is ListViewItem container)
        {
            result = container;

            return true;
        }

        // ApplyTemplate replays the template step, so that the ItemsPresenter and
        // the virtualizing panel it hosts are in place before the host is resolved
        // below

        _ = listView.ApplyTemplate();

        // The name "ItemsHost" is looked up in the control template, so only templates that name
        // their presenter this way take this branch.
        if (((Control)listView).Template.FindName("ItemsHost", listView) is ItemsPresenter presenter)
        {
            _ = presenter.ApplyTemplate();
        }
        else
        {
            // Without a presenter (not the stock template), fall back to laying out
            // the whole ListView so that the host below is measured and arranged

            listView.UpdateLayout();
        }

        // A host that is not virtualizing leaves the panel null, and the generator and scroll
        // steps below are then skipped.
        VirtualizingPanel? nullablePanel = ItemsHost(listView) as VirtualizingPanel;

        if (nullablePanel != null)
        {
            // Ensure the panel's generator is hooked up to its Children before
            // requesting a container

            EnsureGenerator(nullablePanel);
        }

        // Items not in the list return false here, before any scrolling happens.
        int index = listView.Items.IndexOf(viewModel);

        if (index < 0)
        {
            result = null;

            return false;
        }

        if (nullablePanel != null)
        {
            // Bring the item into the realized (buffer) window so the container
            // is materialized, then request it from the generator

            BringIndexIntoView(nullablePanel, index);
        }

        // The container can still be null, for example when the panel is not virtualizing and has
        // not generated this index, so this path also returns false.
        if (listView.ItemContainerGenerator.ContainerFromIndex(index) is ListViewItem created)
        {
            result = created;

            return true;
        }

        result = null;

        return false;
    }

    /// <summary>
    /// Upper bound on how long a hold keeps the horizontal offset anchored once the item has
    /// settled.
    /// </summary>
    private static readonly TimeSpan HoldLimit = TimeSpan.FromSeconds(3);

    /// <summary>
    /// One hold per ScrollViewer, keyed weakly so that a discarded list does not stay alive through
    /// this table.
    /// </summary>
    private static readonly ConditionalWeakTable<ScrollViewer, CancellationTokenSource> Holds = [];

    /// <summary>
    /// Scrolls the <paramref name="listView"/> vertically so that the
    /// <paramref name="listViewItem"/> lands at the offset computed by
    /// <paramref name="position"/> from the viewport height, the current offset and
    /// the item's position in the viewport.
    /// </summary>
    public static async Task VerticalScrollToAsync(this ListView listView, ListViewItem listViewItem, Func<double, double, double, double> position)
    {
        ArgumentNullException.ThrowIfNull(listView);
        ArgumentNullException.ThrowIfNull(listViewItem);

        // Assumes the stock ListView template, whose first visual child is a Decorator; other
        // templates throw here.
        Decorator listViewBorder = (VisualTreeHelper.GetChild(listView, 0) as Decorator) ?? throw new InvalidOperationException($"Could not find scrollBorder");

        // Without a ScrollViewer there is no offset to compute, so the item is only brought into
        // view.
        if (TreeHelper.TryVisualDescendant(listViewBorder, out ScrollViewer? scrollViewer) == false)
        {
            listViewItem.BringIntoView();

            return;
        }

        // Two callers can target the one shared scroll, the newer hold replaces
        // the older, which is canceled, so that it does not release later with a
        // stale target and yank the view back

        if (Holds.TryGetValue(scrollViewer, out CancellationTokenSource? superseded))
        {
            superseded.Cancel();
        }

        using CancellationTokenSource hold = new(HoldLimit);

        // Registered before the anchor handler so that any later caller finds and cancels this
        // hold.
        Holds.AddOrUpdate(scrollViewer, hold);

        // A horizontal offset is left from earlier scrolling, many lists stay
        // wider than their viewport after horizontal scrolling, and the vertical
        // measurements then run through that stale horizontal offset, so the hit
        // test (TranslatePoint) misreads the item as somewhere else. The flow runs
        // vertical-only and re-anchors the left end whenever something slides it

        void AnchorLeftEnd(object sender, ScrollChangedEventArgs e)
        {
            // Only this viewer's own events count; ScrollChanged bubbles up from nested scroll
            // viewers.
            if (e.OriginalSource == scrollViewer && scrollViewer.HorizontalOffset > 0)
            {
                scrollViewer.ScrollToLeftEnd();
            }
        }

        scrollViewer.ScrollChanged += AnchorLeftEnd;

        DispatcherOperation? idle = null;

        try
        {
            listViewItem.BringIntoView();

            void SettlePosition()
            {
                // The scroll jump this BringIntoView issues is asynchronous as well,
                // the item's measured position is only valid once it has settled, so
                // the offset is corrected in a bounded number of passes

                for (int pass = 0; pass < MaxScrollPasses; pass++)
                {
                    // The container can be recycled or detached while the scroll settles;
                    // TranslatePoint would throw once it is no longer under this viewer.
                    if (!scrollViewer.IsAncestorOf(listViewItem))
                    {
                        break;
                    }

                    Point itemInViewport = listViewItem.TranslatePoint(new(0, 0), scrollViewer);
                    // Example: with position (h, o, y) => o + y - h / 2, an item at y = 300 in a
                    // 400-high viewport at offset 1000 yields 1100, which centers the item.
                    double verticalOffset = position(scrollViewer.ActualHeight, scrollViewer.ContentVerticalOffset, itemInViewport.Y);

                    // A difference under one pixel counts as settled, which avoids endless
                    // sub-pixel corrections.
                    if (Math.Abs(verticalOffset - scrollViewer.ContentVerticalOffset) < 1)
                    {
                        break;
                    }

                    scrollViewer.ScrollToVerticalOffset(verticalOffset);
                    // Forces layout so that the next pass measures the item at its new position.
                    scrollViewer.UpdateLayout();
                }

                scrollViewer.ScrollToLeftEnd();
            }

            // Loaded priority runs after the pending layout and the BringIntoView jump, so the
            // first measurement is not stale.
            await listViewItem.Dispatcher.BeginInvoke(DispatcherPriority.Loaded, SettlePosition);

            // The hold lasts until the application goes idle, so that the horizontal
            // offset stays anchored while the panel finishes laying out. A canceled or
            // superseded hold aborts the pending wait

            idle = listViewItem.Dispatcher.InvokeAsync(() => { }, DispatcherPriority.ApplicationIdle);

            using CancellationTokenRegistration abort = hold.Token.Register(operation => ((DispatcherOperation)operation!).Abort(), idle);

            // An aborted wait is not an error

            await idle.Task.ConfigureAwait(ConfigureAwaitOptions.ContinueOnCapturedContext | ConfigureAwaitOptions.SuppressThrowing);
        }
        finally
        {
            // Unhooked in every outcome, including cancellation and exceptions, so the handler
            // does not keep the item's scroll pinned left.
            scrollViewer.ScrollChanged -= AnchorLeftEnd;

            // A still pending wait never runs on a now detached item. A hold
            // replaced by a newer one since then no longer belongs to this call,
            // which leaves the mapping alone then

            idle?.Abort();

            // The mapping is removed only if it still refers to this call's hold.
            if (Holds.TryGetValue(scrollViewer, out CancellationTokenSource? held) && held == hold)
            {
                _ = Holds.Remove(scrollViewer);
            }
        }
    }
}
