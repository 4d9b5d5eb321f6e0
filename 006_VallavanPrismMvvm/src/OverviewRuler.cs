using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using Vallavan.Prism.Mvvm.Interfaces;
using Vallavan.Prism.Mvvm.ViewModels.Tree;

namespace Vallavan.Prism.Mvvm
{
    /// <summary>
    /// Marks the selection and each bookmark of a list on the track of the list's own vertical
    /// scrollbar, each where it sits proportionally in the list.
    /// </summary>
    public sealed class OverviewRuler : FrameworkElement
    {
        const double ClickTolerance = 4;
        const double MarkHeight = 2;

        /// <summary>
        /// The markers are computed from the items, not bound: which items are bookmarked changes without
        /// the items collection changing, so binding them would go stale. Every ruler listening recomputes.
        /// </summary>
        static event EventHandler Invalidated;

        public OverviewRuler()
        {
            // The panel overlays the scrollbar, so it must not take the presses. Clicks on marks
            // are caught on the list in OnPreviewMouseLeftButtonDown instead.
            IsHitTestVisible = false;
            Focusable = false;
            Loaded += (_, _) =>
            {
                // Removed before it is added, so a second Loaded without an Unloaded does not
                // subscribe twice to the static event.
                Invalidated -= OnInvalidated;
                Invalidated += OnInvalidated;
                Attach(List);
                QueueUpdate();
            };
            Unloaded += (_, _) =>
            {
                Invalidated -= OnInvalidated;
                Detach(List);
            };
            IsVisibleChanged += (_, _) => QueueUpdate();
        }

        public static readonly DependencyProperty ListProperty = DependencyProperty.Register(
            nameof(List), typeof(ListBox), typeof(OverviewRuler),
            new PropertyMetadata(null, (d, e) => ((OverviewRuler)d).OnListChanged((ListBox)e.OldValue, (ListBox)e.NewValue)));

        public ListBox List
        {
            get => (ListBox)GetValue(ListProperty);
            set => SetValue(ListProperty, value);
        }

        IReadOnlyList<OverviewMark> marks = Array.Empty<OverviewMark>();
        public IReadOnlyList<OverviewMark> Marks => marks;

        /// <summary>Recomputes every ruler that has a list. The items do not notify when a bookmark
        /// changes, so whatever changes them has to call this.</summary>
        public static void Invalidate() => Invalidated?.Invoke(null, EventArgs.Empty);

        /// <summary>
        /// Where the bookmarked items, and the selection within the selected item, are, as a fraction of
        /// the list. Each item counts for its <see cref="ILineItem.LineCount"/>; items that are not line
        /// items count for one.
        /// </summary>
        public static IReadOnlyList<OverviewMark> MarksOf(IList items, int selectedIndex)
        {
            int count = items.Count;
            if (count == 0)
                return Array.Empty<OverviewMark>();

            double totalLines = 0;
            for (int i = 0; i < count; i++)
                totalLines += LineCountOf(items[i]);

            var result = new List<OverviewMark>();
            OverviewMark? selection = null;
            double lines = 0;
            for (int i = 0; i < count; i++)
            {
                var item = items[i];
                int itemLines = LineCountOf(item);
                if (IsBookmarked(item))
                    result.Add(new OverviewMark((lines + itemLines / 2.0) / totalLines, OverviewMarkKind.Bookmark, i));
                if (i == selectedIndex)
                {
                    // A selected line past the item's end is clamped to its last line. The +.5
                    // centres the mark on that line: line 2 of a 10-line item starting at 40 of
                    // 100 gives 42.5 / 100.
                    double line = item is ILineItem line_item && line_item.SelectedLine >= 0
                        ? Math.Min(line_item.SelectedLine, itemLines - 1) + .5
                        : itemLines / 2.0;
                    selection = new OverviewMark((lines + line) / totalLines, OverviewMarkKind.Selection, i);
                }
                lines += itemLines;
            }
            if (selection is { } mark)
                result.Add(mark); // last, so the selection is what hit testing finds where they overlap
            return result;
        }

        /// <summary>
        /// A line item reporting zero or fewer lines still takes one line, so totalLines is never
        /// zero for a non-empty list.
        /// </summary>
        static int LineCountOf(object item) => item is ILineItem line_item ? Math.Max(1, line_item.LineCount) : 1;

        /// <summary>The item, or its data when it is a tree node: bookmarks live on the model.</summary>
        static bool IsBookmarked(object item) => (item is ObservableTreeNode node ? node.Data : item) is IBookmarkable { IsBookmarked: true };

        /// <summary>Pixels from the track's top to <paramref name="fraction"/> of the extent: with a thumb,
        /// the spot sits where the thumb's centre is when that part of the list is in the middle of the
        /// viewport; without one, proportionally down the track.</summary>
        public static double TrackOffset(double fraction, double extent, double viewport, double trackLength, double thumbLength)
        {
            // With nothing to scroll, or a thumb that is missing or fills the track, the thumb
            // maps to nothing, so the spot goes proportionally down the track.
            if (extent <= viewport || thumbLength <= 0 || thumbLength >= trackLength)
                return fraction * trackLength;
            // Maps the spot so it sits at the thumb's centre when that part is mid-viewport. E.g.
            // extent 1000, viewport 200, fraction 0.5 gives (500 - 100) / 800 = 0.5; clamped so
            // the first and last half-viewport pin to the track ends.
            double fraction_of_scroll = Math.Clamp((fraction * extent - viewport / 2) / (extent - viewport), 0, 1);
            return thumbLength / 2 + fraction_of_scroll * (trackLength - thumbLength);
        }

        /// <summary>The panel-local height of a mark at <paramref name="fraction"/> of the list, or NaN
        /// when the panel has no track yet.</summary>
        public double MarkYOf(double fraction) =>
            TrackBounds() is { } track ? MarkY(track, new OverviewMark(fraction, OverviewMarkKind.Selection, -1)) : double.NaN;

        ScrollViewer viewer;
        ScrollBar bar;
        ListBox attachedList;
        Rect lastTrack;
        INotifyPropertyChanged observedSelection;
        bool updateQueued;

        /// <summary>The track in the panel's own coordinates, or null while either is not laid out.</summary>
        Rect? TrackBounds()
        {
            if (!IsVisible || bar is not { IsVisible: true, Track.ActualHeight: > 0 } scroll_bar)
                return null;
            var track = scroll_bar.Track;
            double top = track.TranslatePoint(new Point(), this).Y;
            double left = scroll_bar.TranslatePoint(new Point(), this).X;
            return new Rect(left, top, scroll_bar.ActualWidth, track.ActualHeight);
        }

        void OnListChanged(ListBox oldList, ListBox newList)
        {
            Detach(oldList);
            // Attaching waits for Loaded while the ruler is not loaded, so an unloaded ruler holds
            // no handlers on the list.
            if (IsLoaded)
                Attach(newList);
            QueueUpdate();
        }

        void Attach(ListBox list)
        {
            if (list == null || list == attachedList)
                return;
            // Only one list is attached at a time; the previous one is released first.
            Detach(attachedList);
            attachedList = list;
            ((INotifyCollectionChanged)list.Items).CollectionChanged += OnItemsChanged;
            list.SelectionChanged += OnSelectionChanged;
            list.AddHandler(ScrollViewer.ScrollChangedEvent, new ScrollChangedEventHandler(OnScrollChanged));
            list.AddHandler(PreviewMouseLeftButtonDownEvent, new MouseButtonEventHandler(OnPreviewMouseLeftButtonDown));
            ObserveSelection(list.SelectedItem);
        }

        void Detach(ListBox list)
        {
            if (list != null && list == attachedList)
            {
                attachedList = null;
                ((INotifyCollectionChanged)list.Items).CollectionChanged -= OnItemsChanged;
                list.SelectionChanged -= OnSelectionChanged;
                // A new delegate removes the handler because delegate equality compares the target
                // and method.
                list.RemoveHandler(ScrollViewer.ScrollChangedEvent, new ScrollChangedEventHandler(OnScrollChanged));
                list.RemoveHandler(PreviewMouseLeftButtonDownEvent, new MouseButtonEventHandler(OnPreviewMouseLeftButtonDown));
            }
            ObserveSelection(null);
            viewer = null;
            SetBar(null);
        }

        /// <summary>
        /// The selection can move within an item without the list's SelectionChanged firing: an
        /// <c>ILineItem</c> raises PropertyChanged for its selected line instead.
        /// </summary>
        void ObserveSelection(object item)
        {
            if (observedSelection != null)
                observedSelection.PropertyChanged -= OnSelectionPropertyChanged;
            // Only items that are both ILineItem and INotifyPropertyChanged are observed; other
            // selections leave nothing subscribed.
            observedSelection = item as ILineItem as INotifyPropertyChanged;
            if (observedSelection != null)
                observedSelection.PropertyChanged += OnSelectionPropertyChanged;
        }

        void OnSelectionPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // A null or empty property name means all properties changed, so it counts as a
            // selected-line change.
            if (string.IsNullOrEmpty(e.PropertyName) || e.PropertyName == nameof(ILineItem.SelectedLine))
                QueueUpdate();
        }

        void SetBar(ScrollBar value)
        {
            if (bar == value)
                return;
            if (bar != null)
                bar.LayoutUpdated -= OnBarLayoutUpdated;
            bar = value;
            if (bar != null)
                bar.LayoutUpdated += OnBarLayoutUpdated;
        }

        /// <summary>Repaints when the track moves under the marks.</summary>
        void OnBarLayoutUpdated(object sender, EventArgs e)
        {
            // A missing track compares as the default rect, so the track appearing or disappearing
            // also repaints.
            var track = TrackBounds() ?? default;
            if (track != lastTrack)
            {
                lastTrack = track;
                InvalidateVisual();
            }
        }

        void OnItemsChanged(object sender, NotifyCollectionChangedEventArgs e) => QueueUpdate();
        void OnInvalidated(object sender, EventArgs e) => QueueUpdate();

        /// <summary>Selection changes bubble up from nested selectors too: only the list's own is
        /// acted on.</summary>
        void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Nested selectors inside items raise SelectionChanged that bubbles to the list.
            if (e.OriginalSource != List)
                return;

            ObserveSelection(List?.SelectedItem);
            QueueUpdate();
        }

        /// <summary>Recomputes when the extent or the viewport changes; plain scrolling leaves the
        /// marks where they are.</summary>
        void OnScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            if (e.ExtentHeightChange != 0 || e.ViewportHeightChange != 0)
                QueueUpdate();
        }

        void OnPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Only presses on the scrollbar outside its thumb go to the marks
            if (bar is null || !IsWithin(e.OriginalSource as DependencyObject, bar) ||
                IsWithin(e.OriginalSource as DependencyObject, bar.Track?.Thumb))
                return;

            // Handled only when a mark is hit, so the bar's own paging happens when the press
            // misses every mark.
            e.Handled = ScrollToMarkAt(e.GetPosition(this).Y);
        }

        /// <summary>Brings into view the item of the mark nearest to a panel-local height, if one is
        /// within the click tolerance.</summary>
        public bool ScrollToMarkAt(double y)
        {
            if (List is not { } list || TrackBounds() is not { } track)
                return false;

            OverviewMark? hit = null;
            // Starts at the tolerance so only marks within 4 pixels count. `<=` lets a later mark
            // win a tie, so the selection, which is added last, wins over a bookmark it overlaps.
            double nearest = ClickTolerance;
            foreach (var mark in marks)
            {
                double distance = Math.Abs(MarkY(track, mark) - y);
                if (distance <= nearest)
                {
                    nearest = distance;
                    hit = mark;
                }
            }

            // Marks can be older than the items until the queued update runs, so a stale index is
            // rejected.
            if (hit is not { } target || target.Index >= list.Items.Count)
                return false;

            list.ScrollIntoView(list.Items[target.Index]);
            return true;
        }

        static bool IsWithin(DependencyObject element, DependencyObject ancestor)
        {
            if (ancestor is null)
                return false;
            for (var current = element; current is not null; current = Parent(current))
            {
                if (current == ancestor)
                    return true;
            }
            return false;
        }

        static DependencyObject Parent(DependencyObject element) =>
            element is Visual ? VisualTreeHelper.GetParent(element) : LogicalTreeHelper.GetParent(element);

        void QueueUpdate()
        {
            // Coalesces bursts of changes into one update. Invisible rulers skip updating and
            // requeue from IsVisibleChanged.
            if (updateQueued || !IsVisible)
                return;
            updateQueued = true;
            // Loaded priority runs after layout, so the scroll viewer and its template bar exist
            // by then.
            Dispatcher.BeginInvoke(DispatcherPriority.Loaded, () =>
            {
                updateQueued = false;
                // The ruler may have been unloaded between queueing and running.
                if (IsLoaded)
                    Update();
            });
        }

        void Update()
        {
            if (List is not { } list)
            {
                marks = Array.Empty<OverviewMark>();
                InvalidateVisual();
                return;
            }

            // The first ScrollViewer found depth-first in the list's template is taken as the
            // list's own.
            viewer = FindDescendant<ScrollViewer>(list);
            // The bar is the template part of the list's vertical scroll viewer
            SetBar(viewer?.Template?.FindName("PART_VerticalScrollBar", viewer) as ScrollBar);

            marks = MarksOf(list.Items, list.SelectedIndex);
            // Updates lastTrack so the next LayoutUpdated does not repaint the same track again.
            lastTrack = TrackBounds() ?? default;
            InvalidateVisual();
        }

        /// <summary>Where a mark falls on the track, by the scroll viewer's extent and viewport and
        /// the bar's thumb.</summary>
        double MarkY(Rect track, OverviewMark mark) =>
            track.Top + TrackOffset(
                mark.Fraction, viewer?.ExtentHeight ?? 0, viewer?.ViewportHeight ?? 0,
                track.Height, bar?.Track?.Thumb?.ActualHeight ?? 0);

        static T FindDescendant<T>(DependencyObject parent) where T : DependencyObject
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                var child = VisualTreeHelper.GetChild(parent, i);
                if (child is T result)
                    return result;
                if (FindDescendant<T>(child) is { } descendant)
                    return descendant;
            }
            return null;
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            if (marks.Count == 0 || TrackBounds() is not { } track)
                return;

            var selection = TryFindResource("AccentFillColorDefaultBrush") as Brush ?? SystemColors.HighlightBrush;
            var bookmark = TryFindResource("SystemFillColorSuccessBrush") as Brush ?? SystemColors.HotTrackBrush;
            // Only bookmarks are deduplicated against each other. The selection is always drawn
            // and does not reset the last row.
            double last_line = double.NaN;
            foreach (var mark in marks)
            {
                // Bookmarks that round to the same row are drawn once
                double y = Math.Round(MarkY(track, mark) - MarkHeight / 2);
                if (mark.Kind == OverviewMarkKind.Bookmark)
                {
                    if (y == last_line)
                        continue;
                    last_line = y;
                }

                var brush = mark.Kind == OverviewMarkKind.Selection ? selection : bookmark;
                drawingContext.DrawRectangle(brush, null, new Rect(track.Left, y, track.Width, MarkHeight));
            }
        }
    }
}
