using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Vallavan.Prism.Mvvm;

/// <summary>
/// The shared tab-strip chrome: one panel over the content area, joined by inverted fillets to the
/// selected tab below it, with dividers between the other tabs. The selection slides from tab to
/// tab when client area animation is on.
///
/// <para>Place it in the template of a TabControl; it takes no input of its own.</para>
/// </summary>
public sealed class TabStripChrome : FrameworkElement
{
	/// <summary>
	/// Kept equal to FilletRadius so the fillet and the tab corner read as one curve; Shape does
	/// not check the tab is tall or wide enough for them.
	/// </summary>
	private const double PanelRadius = 4;   // the panel's own outer corner
	private const double FilletRadius = 10; // the inverted corner at the selected tab's sides
	private const double TabRadius = 10;    // the selected tab's outer bottom corners; see Shape

	public static readonly DependencyProperty HeaderPanelProperty =
		DependencyProperty.Register(nameof(HeaderPanel), typeof(FrameworkElement), typeof(TabStripChrome),
			new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));

	/// <summary>
	/// These brushes are only drawn, so a change just needs a new render pass.
	/// </summary>
	public static readonly DependencyProperty PanelBrushProperty = Brush(nameof(PanelBrush));
	public static readonly DependencyProperty OutlineBrushProperty = Brush(nameof(OutlineBrush));
	public static readonly DependencyProperty SeparatorBrushProperty = Brush(nameof(SeparatorBrush));

	private static readonly TimeSpan SlideDuration = TimeSpan.FromMilliseconds(200);

	private TabControl tabControl;
	private FrameworkElement hoverSource;

	// The content area and the selected tab, in the space of this element. Zero height means
	// nothing has been located yet.
	private Rect content, selection;

	// The left/right extent actually painted. These chase selection.Left/selection.Right and
	// equal them at rest, but differ while a tab is sliding into place.
	private double shownLeft, shownRight;

	// The left/right extent the slide most recently started from, in the same space as
	// shownLeft/shownRight.
	private double fromLeft, fromRight;

	/// <summary>
	/// TimeSpan.MinValue means the slide starts on the first frame after it is requested, so the
	/// time spent waiting for that frame is not skipped.
	/// </summary>
	private TimeSpan slideStart;
	private bool slidePending; // a selection change has not been measured yet
	private bool sliding;

	// Index of the tab under the cursor, or -1. The dividers on either side of it are left out.
	private int hovered = -1;

	public TabStripChrome()
	{
		// Everything here is drawing, so it stays out of hit testing and focus.
		IsHitTestVisible = false;
		Focusable = false;

		// Hooks are added on load and removed on unload, so a template that is unloaded and loaded
		// again does not subscribe twice.
		Loaded += (_, _) => Attach();
		Unloaded += (_, _) => Detach();
	}

	public FrameworkElement HeaderPanel
	{
		get => (FrameworkElement)GetValue(HeaderPanelProperty);
		set => SetValue(HeaderPanelProperty, value);
	}

	public Brush PanelBrush
	{
		get => (Brush)GetValue(PanelBrushProperty);
		set => SetValue(PanelBrushProperty, value);
	}

	public Brush OutlineBrush
	{
		get => (Brush)GetValue(OutlineBrushProperty);
		set => SetValue(OutlineBrushProperty, value);
	}

	public Brush SeparatorBrush
	{
		get => (Brush)GetValue(SeparatorBrushProperty);
		set => SetValue(SeparatorBrushProperty, value);
	}

	private static DependencyProperty Brush(string name)
		=> DependencyProperty.Register(name, typeof(Brush), typeof(TabStripChrome),
			new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));

	private void Attach()
	{
		// Only a TabControl template parent gives selection and hover tracking; anywhere else
		// there is nothing to locate and nothing is painted.
		tabControl = TemplatedParent as TabControl;

		if (tabControl != null)
			tabControl.SelectionChanged += OnSelectionChanged;

		// The header panel is read once here, so one set after load is not watched for hover until
		// the next load.
		hoverSource = HeaderPanel;

		if (hoverSource != null)
		{
			hoverSource.MouseMove += OnStripMouse;
			hoverSource.MouseLeave += OnStripMouse;
		}

		// LayoutUpdated fires for any layout pass in the tree, so Locate filters out passes that
		// moved nothing here.
		LayoutUpdated += OnLayoutUpdated;
	}

	private void Detach()
	{
		if (tabControl != null)
			tabControl.SelectionChanged -= OnSelectionChanged;

		tabControl = null;

		if (hoverSource != null)
		{
			hoverSource.MouseMove -= OnStripMouse;
			hoverSource.MouseLeave -= OnStripMouse;
		}

		hoverSource = null;

		LayoutUpdated -= OnLayoutUpdated;
		// Drops the per-frame hook so an unloaded control is not kept alive by
		// CompositionTarget.Rendering.
		StopSliding();
	}

	private void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
	{
		// SelectionChanged bubbles up from nested selectors; only the TabControl's own is wanted.
		if (ReferenceEquals(e.OriginalSource, tabControl))
			slidePending = true; // measure on the next layout pass, starting from the old extent
	}

	private void OnStripMouse(object sender, System.Windows.Input.MouseEventArgs e)
	{
		var tab = -1;

		// A linear scan over the tabs on every mouse move; only a change of hovered tab causes a
		// redraw.
		for (var i = 0; tabControl != null && i < tabControl.Items.Count; i++)
		{
			if (tabControl.ItemContainerGenerator.ContainerFromIndex(i) is UIElement item && item.IsMouseOver)
			{
				tab = i;
				break;
			}
		}

		if (tab == hovered)
			return;

		hovered = tab;
		InvalidateVisual();
	}

	private void OnLayoutUpdated(object sender, System.EventArgs e)
	{
		if (!Locate())
			return;

		// Slide to a changed selection when there is an extent to slide from and animations are on;
		// otherwise snap to it, unless a running slide is already tracking it.
		var canSlide = shownRight > shownLeft;

		if (slidePending && canSlide && SystemParameters.ClientAreaAnimation)
		{
			StartSliding();
		}
		else if (!sliding)
		{
			shownLeft = selection.Left;
			shownRight = selection.Right;
		}

		// Cleared even when snapping, so a selection change made with animations off does not
		// slide later.
		slidePending = false;
		InvalidateVisual();
	}

	private bool Locate()
	{
		var header = HeaderPanel;

		// The header panel's parent supplies the lower edge of the content area; a hidden or
		// unparented header gives nothing to draw.
		if (header is not { IsVisible: true } || VisualTreeHelper.GetParent(header) is not FrameworkElement panel)
			return false;

		if (tabControl?.ItemContainerGenerator.ContainerFromIndex(tabControl.SelectedIndex) is not FrameworkElement tab)
			return false;

		var content = new Rect(0, 0, ActualWidth, Bounds(panel).Top);
		var selection = Bounds(tab);

		// Returning false when nothing moved keeps layout passes from starting slides or
		// redrawing.
		if (content == this.content && selection == this.selection)
			return false;

		this.content = content;
		this.selection = selection;
		return true;
	}

	private Rect Bounds(FrameworkElement element) // in the space of this element
		=> element.TransformToVisual(this).TransformBounds(new Rect(element.RenderSize));

	private void StartSliding()
	{
		// Slide from what is painted now, however far through a previous slide it is.
		var from = shownLeft;
		var to = shownRight;

		fromLeft = from;
		fromRight = to;

		// Restarting while sliding keeps the current hook and only resets the start point and the
		// clock.
		slideStart = TimeSpan.MinValue;

		if (!sliding)
			CompositionTarget.Rendering += OnRendering;

		sliding = true;
	}

	private void StopSliding()
	{
		if (sliding)
			CompositionTarget.Rendering -= OnRendering;

		sliding = false;
	}

	private void OnRendering(object sender, System.EventArgs e)
	{
		var now = ((RenderingEventArgs)e).RenderingTime;

		if (slideStart == TimeSpan.MinValue)
			slideStart = now;

		// Dividing TimeSpans gives a double; 100 ms into the 200 ms slide gives t = 0.5.
		var t = Math.Min(1, (now - slideStart) / SlideDuration);
		// Cubic ease-out: t = 0.5 gives 1 - 0.125 = 0.875, so most of the distance is covered
		// early.
		var eased = 1 - Math.Pow(1 - t, 3);

		// Tracks the selection, so it keeps up with a tab that moves while sliding.
		shownLeft = fromLeft + (selection.Left - fromLeft) * eased;
		shownRight = fromRight + (selection.Right - fromRight) * eased;

		if (t >= 1)
			StopSliding();

		InvalidateVisual();
	}

	protected override void OnRender(DrawingContext dc)
	{
		// Nothing is drawn until a selection has been located and has width.
		if (shownRight <= shownLeft || content.Height <= 0)
			return;

		var outline = OutlineBrush is { } brush ? new Pen(brush, 1) : null;

		var panel = Shape(Inset(content), Half(shownLeft), Half(shownRight), Half(selection.Bottom));

		dc.DrawGeometry(PanelBrush, outline, panel);
		DrawSeparators(dc);
	}

	// A divider at the left edge of every visible tab after the first, left out on both sides of
	// the selected tab and of the hovered tab.
	private void DrawSeparators(DrawingContext dc)
	{
		var brush = SeparatorBrush;

		if (brush == null || tabControl == null)
			return;

		var pen = new Pen(brush, 1);
		var selected = tabControl.SelectedIndex;
		var previous = -1; // index of the previous visible item, or -1

		for (var i = 0; i < tabControl.Items.Count; i++)
		{
			if (tabControl.ItemContainerGenerator.ContainerFromIndex(i) is not FrameworkElement item || !item.IsVisible)
				continue;

			// A divider sits between item i and the previous visible one, so it is skipped when
			// either side is the selected or hovered tab.
			if (previous >= 0 && !IsMarked(previous, selected) && !IsMarked(i, selected))
			{
				var bounds = Bounds(item);
				var left = Half(bounds.Left);
				// 30% of the height is left clear at each end; a 30 px tab gets a line from 9 px
				// to 21 px.
				var tall = Math.Round(bounds.Height * .3);
				dc.DrawLine(pen, new Point(left, bounds.Top + tall), new Point(left, bounds.Bottom - tall));
			}

			previous = i;
		}
	}

	private bool IsMarked(int index, int selected) => index == selected || index == hovered;

	// The panel's outline, clockwise from its upper-left corner, with the selected tab hanging below
	// its lower edge and joined to it by inverted fillets. The left fillet and the panel's lower-left
	// corner shrink as the tab nears the panel's left edge.
	//
	//   a        the selected tab's left edge
	//   b        the selected tab's right edge
	//   bottom   the selected tab's lower edge
	//
	private static StreamGeometry Shape(Rect panel, double a, double b, double bottom)
	{
		var right = panel.Right;
		var down = panel.Bottom;
		var left = panel.Left;
		var up = panel.Top;

		var r = PanelRadius;
		var f = FilletRadius;
		var t = TabRadius;

		// w runs from 0 with the tab's left edge on the panel's left edge to 1 once it is r + f =
		// 14 px in; 7 px in gives w = 0.5, n = 2, s = 5.
		var w = Math.Clamp((a - left) / (r + f), 0, 1); // shrink the left corners near the panel's edge
		var n = r * w;
		var s = f * w;

		var geometry = new StreamGeometry();

		using (var g = geometry.Open())
		{
			// The figure starts below the top-left corner so the first arc ends the outline where
			// it began.
			g.BeginFigure(new Point(left, up + r), isFilled: true, isClosed: true);

			Arc(g, left + r, up, r, clockwise: true);                   // top left corner
			g.LineTo(new Point(right - r, up), true, false);
			Arc(g, right, up + r, r, clockwise: true);                  // top right corner
			g.LineTo(new Point(right, down - r), true, false);
			Arc(g, right - r, down, r, clockwise: true);                // bottom right corner
			g.LineTo(new Point(b + f, down), true, false);
			Arc(g, b, down + f, f, clockwise: false);                   // right fillet
			g.LineTo(new Point(b, bottom - t), true, false);
			Arc(g, b - t, bottom, t, clockwise: true);                  // selection bottom right
			g.LineTo(new Point(a + t, bottom), true, false);
			Arc(g, a, bottom - t, t, clockwise: true);                  // selection bottom left
			g.LineTo(new Point(a, down + s), true, false);
			Arc(g, a - s, down, s, clockwise: false);                   // left fillet
			g.LineTo(new Point(left + n, down), true, false);
			Arc(g, left, down - n, n, clockwise: true);                 // bottom left corner
		}

		// Frozen geometry cannot change, so WPF can share it without tracking changes.
		geometry.Freeze();
		return geometry;
	}

	// A circular arc of the given radius from the current point to (x, y).
	private static void Arc(StreamGeometryContext g, double x, double y, double radius, bool clockwise)
	{
		g.ArcTo(new Point(x, y), new Size(radius, radius), 0, isLargeArc: false,
			clockwise ? SweepDirection.Clockwise : SweepDirection.Counterclockwise, isStroked: true, isSmoothJoin: false);
	}

	// The outline, with a 1px width, is offset by half a pixel in each axis
	private static Rect Inset(Rect rect)
		=> new(Half(rect.Left), Half(rect.Top),
			Math.Max(0, Math.Round(rect.Width) - 1), Math.Max(0, Math.Round(rect.Height) - 1));

	// A coordinate on a line 0.5px off the pixel grid, so a 1px pen covers exactly one
	// pixel row or column instead of smearing across two.
	private static double Half(double value) => Math.Round(value) + .5;
}
