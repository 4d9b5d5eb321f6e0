using System;
using System.Collections.Specialized;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Threading;
using Vallavan.Prism.Mvvm.Interfaces;

namespace Vallavan.Prism.Mvvm;
/// <summary>A panel that presents one view per object and lays the views out as
/// lines of text.</summary>
/// <remarks>
/// A line's height begins as the estimate for its type, taken from the first item of
/// that type that is measured, and becomes the object's own height once the object is
/// measured. Items that declare themselves lines (ILineItem) span several lines. Every
/// realised line is measured at an unbounded width. Items that the Lines element draws
/// get no container; their heights are asked of it.
/// </remarks>
public sealed class ObjectLinesPanel : VirtualizingPanel, IScrollInfo
{
  private readonly Dictionary<object, double> heights = new(ReferenceEqualityComparer.Instance);
  /// <summary>The height of one line where no measurement of its type has been seen.</summary>
  private const double DefaultLineHeight = 29;
  /// <summary>Passes at most in which realised lines whose heights changed are measured
  /// again, so that a layout which never settles cannot hang the view.</summary>
  private const int MaxSettlePasses = 8;

  /// <summary>An element that draws some of the items itself, hosted over the lines.</summary>
  public static readonly System.Windows.DependencyProperty LinesProperty = System.Windows.DependencyProperty.Register(nameof(Lines), typeof(System.Windows.FrameworkElement), typeof(ObjectLinesPanel), new System.Windows.FrameworkPropertyMetadata(null, System.Windows.FrameworkPropertyMetadataOptions.AffectsMeasure, OnLinesChanged));
  public System.Windows.FrameworkElement? Lines
  {
    get { return (System.Windows.FrameworkElement?)GetValue(LinesProperty); }
    set { SetValue(LinesProperty, value); }
  }

  private static void OnLinesChanged(System.Windows.DependencyObject d, System.Windows.DependencyPropertyChangedEventArgs e)
  {
    var panel = (ObjectLinesPanel)d;
    var layer = panel.layer;
    // Only the visual child is dropped here; the new element is added on the next measure, which
    // AffectsMeasure on the property causes.
    if (layer is not null) panel.RemoveVisualChild(layer);
    panel.layer = null;
    panel.topsCurrent = false;
  }

  /// <summary>The Lines element as a group of lines the panel measures and arranges.</summary>
  private IDrawnLines? Drawn => Lines as IDrawnLines;
  private bool IsDrawn(object item) { var d = Drawn; return d is not null && d.Draws(item); }

  /// <summary>Brings measurement up to date with changes made elsewhere without
  /// waiting for a layout pass.</summary>
  public void InvalidateLines()
  {
    topsCurrent = false;
    InvalidateMeasure();
  }

  // --- the layer: the Lines element, hosted as the first visual child.

  private System.Windows.FrameworkElement? layer;
  /// <summary>
  /// The layer is counted ahead of the base children, so GetVisualChild shifts every base index by
  /// one while it is present.
  /// </summary>
  protected override int VisualChildrenCount => base.VisualChildrenCount + (layer is null ? 0 : 1);
  protected override System.Windows.Media.Visual GetVisualChild(int index)
  {
    var layer = this.layer;
    if (layer is null) return base.GetVisualChild(index);
    return index == 0 ? layer : base.GetVisualChild(index - 1);
  }

  private ItemCollection? Items => ItemsControl.GetItemsOwner(this)?.Items;
  private IRecyclingItemContainerGenerator Generator => (IRecyclingItemContainerGenerator)ItemContainerGenerator;

  /// <summary>How many lines an item spans: one, unless it declares a run of them.</summary>
  private static int LinesOf(object item)
    => item is ILineItem spans ? Math.Max(1, spans.LineCount) : 1;

  /// <summary>An item's height. A drawn line's is asked of the drawing; any other item's
  /// is the height measured when it was laid out, or the estimate for its type.</summary>
  private double HeightOf(object item)
    => Drawn is { } drawn && drawn.Draws(item) ? drawn.HeightOf(item)
       : heights.TryGetValue(item, out var height) ? height
       : (lineHeights.TryGetValue(item.GetType(), out var estimate) ? estimate : DefaultLineHeight) * LinesOf(item);

  /// <summary>tops[i] is item i's top; the last entry is the total height. Rebuilt rather
  /// than patched.</summary>
  private double[] tops = new double[1];
  private bool topsCurrent;
  private void EnsureTops()
  {
    if (topsCurrent) return;
    var items = Items;
    var count = items is not null ? items.Count : 0;
    // The array always holds one more entry than there are items, so tops[i + 1] - tops[i] is item
    // i's height for every index.
    if (tops.Length != count + 1) tops = new double[count + 1];
    var y = 0.0;
    for (var i = 0; i < count; i++)
    {
      tops[i] = y;
      y += HeightOf(items![i]);
    }
    tops[count] = y;
    topsCurrent = true;
  }

  /// <summary>The index whose span contains y.</summary>
  private int IndexAt(double y)
  {
    var lo = 0;
    // hi is the last item index; with no items it is -1, the loop is skipped and the Max keeps the
    // result at 0.
    var hi = tops.Length - 2;
    while (lo < hi)
    {
      // Rounding up keeps lo moving when hi = lo + 1, so the search always ends. The result is the
      // last index whose top is at most y, so a y beyond the total height gives the last item.
      var mid = (lo + hi + 1) / 2;
      if (tops[mid] <= y) lo = mid; else hi = mid - 1;
    }
    return Math.Max(0, lo);
  }

  // --- scrolling state ---

  private double offset;
  private bool atEnd;
  private double horizontalOffset;
  private double extentWidth;
  private Size viewport;
  private ScrollViewer? scrollOwner;

  private double MaxOffset
  {
    get { var extent = tops[^1]; return Math.Max(0, extent - viewport.Height); }
  }

  /// <summary>How much beyond the viewport to keep realised before and after it: the
  /// owner's VirtualizingPanel.CacheLength, resolved to pixels from its unit.</summary>
  private (double Before, double After) Ahead()
  {
    var host = ItemsControl.GetItemsOwner(this);
    if (host is null) return (0, 0);
    var cache = VirtualizingPanel.GetCacheLength(host);
    var pixels = VirtualizingPanel.GetCacheLengthUnit(host) switch
    {
      VirtualizationCacheLengthUnit.Item => DefaultLineHeight,
      VirtualizationCacheLengthUnit.Page => viewport.Height,
      _ => 1,
    };
    return (cache.CacheBeforeViewport * pixels, cache.CacheAfterViewport * pixels);
  }

  protected override Size MeasureOverride(Size availableSize)
  {
    // Reading InternalChildren makes the base panel bring its generator into being before
    // Generator is used.
    _ = InternalChildren;
    // Taken up the first time there is anything to show, and kept until the Lines
    // element is replaced; measured to the viewport and arranged over everything.
    if (layer is null && Lines is { } overlay) { layer = overlay; AddVisualChild(overlay); }

    // An infinite size becomes 0 so the viewport and MaxOffset stay finite when the panel is not
    // hosted in a ScrollViewer.
    viewport = new Size(double.IsInfinity(availableSize.Width) ? 0 : availableSize.Width,
                        double.IsInfinity(availableSize.Height) ? 0 : availableSize.Height);
    var items = Items;
    if (items is null || items.Count == 0)
    {
      // With no items every container is recycled (the range 0..-1 is empty) and tops shrinks to
      // the single zero total, so MaxOffset and the extents read 0.
      RecycleOutside(0, -1); topsCurrent = false; EnsureTops();
      offset = 0; scrollOwner?.InvalidateScrollInfo();
      return new Size(0, 0);
    }

    EnsureTops();
    // Follows the end while it is there; otherwise the offset is kept within range.
    if (atEnd) offset = MaxOffset; else offset = Math.Clamp(offset, 0, MaxOffset);
    var anchor = IndexAt(offset);
    var anchorLocal = offset - tops[anchor];
    var ahead = Ahead();

    // Containers outside the cache go on every pass; the cache itself is only
    // realised on the pass scheduled to build it.
    var (backAhead, forwardAhead) = ahead;
    var headroom = buildingAhead ? ahead : (0.0, 0.0);
    for (var pass = 0; pass < MaxSettlePasses; pass++)
    {
      // Recycling uses the full cache window on every pass, so containers already built ahead
      // survive a pass that does not rebuild them, and only those beyond the cache are dropped.
      RecycleOutside(IndexAt(offset - backAhead), IndexAt(offset + viewport.Height + forwardAhead));
      // Only the first pass may extend into the cache; later passes re-measure the viewport alone,
      // so a layout that keeps moving does not keep realising the margin.
      var headroomWindow = pass == 0 ? headroom : (0.0, 0.0);
      var window = (IndexAt(offset + viewport.Height + headroomWindow.Item2), 0);
      for (var i = IndexAt(offset - headroomWindow.Item1); i <= window.Item1; i++)
        if (Drawn is { } shared && shared.Draws(items[i]))
        {
          if (pass == 0) extentWidth = Math.Max(extentWidth, shared.Prepare(items[i]));
        }
        else Realize(i);

      // Measure every realised line; once no height has moved, the layout has settled.
      var measuredHeightsChanged = false;
      for (var i = 0; i < InternalChildren.Count; i++)
        measuredHeightsChanged |= MeasureLine(InternalChildren[i],
          items[((IItemContainerGenerator)Generator).IndexFromGeneratorPosition(new GeneratorPosition(i, 0))]);
      if (!measuredHeightsChanged) break;
      topsCurrent = false;
      EnsureTops();
      // The anchor line keeps its top-relative offset across passes, so lines above the viewport
      // that measure taller than estimated do not shift what is on screen. With tops[anchor] going
      // from 290 to 310 and anchorLocal 12, the offset moves from 302 to 322.
      offset = atEnd ? MaxOffset : Math.Clamp(tops[anchor] + anchorLocal, 0, MaxOffset);
    }
    // A finished build records the offset it covered; any other pass asks for a build, which
    // ScheduleAhead skips when one is pending or the offset has not moved.
    if (buildingAhead) { buildingAhead = false; builtAheadAt = offset; }
    else ScheduleAhead();

    ((System.Windows.UIElement?)layer)?.Measure(viewport);
    scrollOwner?.InvalidateScrollInfo();
    return viewport;
  }

  /// <summary>Measures a realised line at an unbounded size and returns whether its
  /// height, or the estimate for its type, moved.</summary>
  private bool MeasureLine(System.Windows.UIElement child, object item)
  {
    child.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
    extentWidth = Math.Max(extentWidth, child.DesiredSize.Width);
    var height = child.DesiredSize.Height;
    // The height is compared before it is stored, so an item measured for the first time counts as
    // changed whenever it differs from its estimate by 0.01 or more.
    var changed = Math.Abs(HeightOf(item) - height) >= 0.01;
    // Stored per item, not per type: two items of one type may measure differently.
    heights[item] = height;
    // The first measurement of a type becomes the estimate for its unmeasured items.
    if (lineHeights.TryAdd(item.GetType(), height / LinesOf(item))) changed = true;
    return changed;
  }

  private UIElement Realize(int index)
  {
    var generator = Generator;
    var position = generator.GeneratorPositionFromIndex(index);
    // A nonzero Offset means the index is not realised and falls after the realised container at
    // position.Index, so the new child goes into the slot after it.
    var slot = position.Offset == 0 ? position.Index : position.Index + 1;
    using (generator.StartAt(position, GeneratorDirection.Forward, true))
    {
      var child = (UIElement)generator.GenerateNext(out var isNew);
      // A recycled container may come back already in place; it is inserted and prepared again
      // only when it is new or not at the expected slot.
      if (isNew || slot >= InternalChildren.Count || !ReferenceEquals(InternalChildren[slot], child))
      {
        if (slot >= InternalChildren.Count) AddInternalChild(child);
        else InsertInternalChild(slot, child);
        generator.PrepareItemContainer(child);
        // A recycled container can hold descendants whose measure was invalidated while its
        // ancestors still look measured, and measuring the container would then stop short of
        // them.
        InvalidatePathsToUnmeasured(child);
      }
      return child;
    }
  }

  /// <summary>Invalidates the measure of every element above one whose measure is not
  /// valid, so that measuring the container reaches it. Returns whether the subtree
  /// holds anything unmeasured.</summary>
  private static bool InvalidatePathsToUnmeasured(DependencyObject root)
  {
    var any = false;
    for (var i = 0; i < VisualTreeHelper.GetChildrenCount(root); i++)
      any |= InvalidatePathsToUnmeasured(VisualTreeHelper.GetChild(root, i));
    if (root is not System.Windows.UIElement element) return any;
    if (any) element.InvalidateMeasure();
    // The element's own state is returned, not any, so a parent is invalidated only when some
    // child is itself unmeasured.
    return element.IsMeasureValid is false;
  }

  /// <summary>Recycles every container outside first..last, and every container of an
  /// item that the Lines element draws.</summary>
  private void RecycleOutside(int first, int last)
  {
    var generator = Generator;
    var items = Items;
    // Walks backwards so removing child i leaves the generator positions of the children still to
    // visit unchanged.
    for (var i = InternalChildren.Count - 1; i >= 0; i--)
    {
      var position = new GeneratorPosition(i, 0);
      var index = generator.IndexFromGeneratorPosition(position);
      // Drawn items are recycled even inside the window because the Lines element paints them; a
      // container would duplicate them.
      if (index >= first && index <= last && items is not null && !IsDrawn(items[index])) continue;
      generator.Recycle(position, 1);
      RemoveInternalChildRange(i, 1);
    }
  }

  /// <summary>The cache beyond the viewport is built in a later measure pass, scheduled
  /// at background priority: once per offset, and at most one at a time.</summary>
  private bool buildingAhead;
  private DispatcherOperation? aheadOperation;
  private double builtAheadAt = double.NaN;
  private void ScheduleAhead()
  {
    // builtAheadAt starts as NaN, which Equals no offset, so the first measure after creation or
    // an items change always schedules a build.
    if (aheadOperation is not null || builtAheadAt.Equals(offset)) return;
    var (before, after) = Ahead();
    // A cache length of zero on both sides never schedules a pass.
    if (before <= 0 && after <= 0) return;
    aheadOperation = Dispatcher.BeginInvoke(DispatcherPriority.Background, () =>
    {
      // Cleared before the measure is requested, so the measure that follows can schedule the next
      // build.
      aheadOperation = null;
      buildingAhead = true;
      InvalidateMeasure();
    });
  }

  protected override Size ArrangeOverride(Size finalSize)
  {
    EnsureTops();
    var generator = Generator;
    for (var i = 0; i < InternalChildren.Count; i++)
    {
      var index = generator.IndexFromGeneratorPosition(new GeneratorPosition(i, 0));
      // A container whose index is gone, -1 after removal, is left unarranged.
      if (index < 0 || index >= tops.Length - 1) continue;
      InternalChildren[i].Arrange(new Rect(-horizontalOffset, tops[index] - offset,
        Math.Max(finalSize.Width, Math.Max(extentWidth, InternalChildren[i].DesiredSize.Width)),
        tops[index + 1] - tops[index]));
    }
    if (layer is { } overlay && Drawn is { } drawn && Items is { Count: > 0 } items)
    {
      // Every drawn line that shows, with its place relative to the viewport.
      var visible = new List<DrawnLine>();
      var last = IndexAt(offset + viewport.Height);
      for (var i = IndexAt(offset); i <= last; i++)
        if (drawn.Draws(items[i])) visible.Add(new DrawnLine(items[i], i, tops[i] - offset, tops[i + 1] - tops[i]));
      // The drawing reports the width it needs; the extent grows to it.
      var width = drawn.Show(visible);
      if (width > extentWidth) { extentWidth = width; scrollOwner?.InvalidateScrollInfo(); }
      overlay.Arrange(new Rect(-horizontalOffset, 0,
        Math.Max(finalSize.Width + horizontalOffset, extentWidth), finalSize.Height));
    }
    else ((System.Windows.UIElement?)layer)?.Arrange(new Rect(finalSize));
    return finalSize;
  }

  protected override void OnItemsChanged(object sender, ItemsChangedEventArgs args)
  {
    switch (args.Action)
    {
      case NotifyCollectionChangedAction.Remove:
      case NotifyCollectionChangedAction.Replace:
        // Only the containers are dropped; the generator has already removed the items, and stored
        // heights of removed items are kept until a Reset.
        RemoveInternalChildRange(args.Position.Index, args.ItemUICount);
        break;
      case NotifyCollectionChangedAction.Move:
        RemoveInternalChildRange(args.OldPosition.Index, args.ItemUICount);
        break;
      case NotifyCollectionChangedAction.Reset:
        // A Reset also drops the measured heights but keeps lineHeights, so per-type estimates
        // carry over to the new items.
        heights.Clear();
        offset = 0;
        atEnd = false;
        horizontalOffset = 0;
        extentWidth = 0;
        break;
    }
    topsCurrent = false;
    // An items change invalidates the built cache even at an unchanged offset.
    builtAheadAt = double.NaN;
    base.OnItemsChanged(sender, args);
  }

  /// <summary>The height of each type of line, from the first item of that type that was
  /// measured: the estimate for every item of the type that has not been measured yet.</summary>
  private readonly Dictionary<Type, double> lineHeights = new();

  /// <summary>Scrolls so that the given offset into the item's line sits at the given
  /// fraction down the viewport, measuring again until the position holds.</summary>
  public void ScrollIndexTo(int index, double lineOffset, double fromTop)
  {
    SetHorizontalOffset(0);
    // Each pass may change heights above the target as lines get measured, so the target is worked
    // out again until it moves by less than 0.01 or settle passes are used.
    for (var pass = 0; pass < settle; pass++)
    {
      EnsureTops();
      if (index < 0 || index >= tops.Length - 1) return;
      // The container's top margin is counted in.
      var container = ItemsControl.GetItemsOwner(this)?.ItemContainerGenerator.ContainerFromIndex(index) as FrameworkElement;
      var margin = container is not null ? container.Margin.Top : 0;
      // Measured against the hosting ScrollViewer where it contains the panel.
      double viewportTop, viewportHeight;
      if (scrollOwner is { } owner && owner.IsAncestorOf(this))
      {
        // Adds the panel's distance below the top of the owner, so fromTop is a fraction of what
        // the owner shows rather than of the panel alone.
        viewportTop = TranslatePoint(new Point(), owner).Y;
        viewportHeight = owner.ActualHeight;
      }
      else
      {
        viewportTop = 0;
        viewportHeight = viewport.Height;
      }
      var target = Math.Clamp(tops[index] + margin + viewportTop + lineOffset - viewportHeight * fromTop,
        0, MaxOffset);
      if (Math.Abs(target - offset) < 0.01) return;
      SetVerticalOffset(target);
      // Measures now, so the next pass sees the measured heights rather than estimates.
      UpdateLayout();
    }
  }

  /// <summary>How many passes a reveal may take before it stops where it is.</summary>
  private const int settle = 9;

  protected override void BringIndexIntoView(int index)
  {
    EnsureTops();
    if (index < 0 || index >= tops.Length - 1) return;
    if (tops[index] < offset) SetVerticalOffset(tops[index]);
    else if (tops[index + 1] > offset + viewport.Height) SetVerticalOffset(Math.Min(tops[index], tops[index + 1] - viewport.Height));
    UpdateLayout();
  }

  public bool CanVerticallyScroll { get; set; }
  public bool CanHorizontallyScroll { get; set; }
  public double ExtentWidth { get { return extentWidth; } }
  public double ExtentHeight { get { var extent = tops[^1]; return extent; } }
  public double ViewportWidth { get { return viewport.Width; } }
  public double ViewportHeight { get { return viewport.Height; } }
  public double HorizontalOffset { get { return horizontalOffset; } }
  public double VerticalOffset { get { return offset; } }
  public ScrollViewer? ScrollOwner { get { return scrollOwner; } set { scrollOwner = value; } }

  private static double WheelDelta => SystemParameters.WheelScrollLines > 0 ? 16 * SystemParameters.WheelScrollLines : 48;

  public void LineUp() { SetVerticalOffset(offset - 16); }
  public void LineDown() { SetVerticalOffset(offset + 16); }
  public void PageUp() { SetVerticalOffset(offset - viewport.Height); }
  public void PageDown() { SetVerticalOffset(offset + viewport.Height); }
  public void MouseWheelUp() { SetVerticalOffset(offset - WheelDelta); }
  public void MouseWheelDown() { SetVerticalOffset(offset + WheelDelta); }

  public void LineLeft() { SetHorizontalOffset(horizontalOffset - 16); }
  public void LineRight() { SetHorizontalOffset(horizontalOffset + 16); }
  public void PageLeft() { SetHorizontalOffset(horizontalOffset - viewport.Width); }
  public void PageRight() { SetHorizontalOffset(horizontalOffset + viewport.Width); }
  public void MouseWheelLeft() { SetHorizontalOffset(horizontalOffset - WheelDelta); }
  public void MouseWheelRight() { SetHorizontalOffset(horizontalOffset + WheelDelta); }

  public void SetVerticalOffset(double value)
  {
    EnsureTops();
    // The end is followed as the extent changes while the offset is there; scrolling
    // off it stops following.
    atEnd = MaxOffset > 0 && value >= MaxOffset - 0.01;
    value = Math.Clamp(value, 0, MaxOffset);
    if (value.Equals(offset)) return;
    offset = value;
    InvalidateMeasure();
    scrollOwner?.InvalidateScrollInfo();
  }

  public void SetHorizontalOffset(double value)
  {
    value = Math.Clamp(value, 0, Math.Max(0, extentWidth - viewport.Width));
    if (value.Equals(horizontalOffset)) return;
    horizontalOffset = value;
    InvalidateArrange();
    scrollOwner?.InvalidateScrollInfo();
  }

  public Rect MakeVisible(Visual visual, Rect rectangle)
  {
    if (rectangle.IsEmpty || visual is null || !IsAncestorOf(visual)) return Rect.Empty;
    var target = visual.TransformToAncestor(this).TransformBounds(rectangle);
    var dy = 0.0;
    if (target.Top < 0) dy = target.Top;
    else if (target.Bottom > viewport.Height) dy = Math.Min(target.Bottom - viewport.Height, target.Top);
    // Scrolls only left, to bring the left edge in; a rectangle past the right edge is left as it
    // is.
    var dx = Math.Min(target.Left, 0);
    SetVerticalOffset(offset + dy);
    SetHorizontalOffset(horizontalOffset + dx);
    target.Offset(-dx, -dy);
    return target;
  }
}
