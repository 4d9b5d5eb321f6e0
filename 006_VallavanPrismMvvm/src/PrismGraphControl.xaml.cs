using Microsoft.Msagl.Drawing;
using Microsoft.Msagl.WpfGraphControl;
using Vallavan.Prism.Mvvm.Helpers;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

namespace Vallavan.Prism.Mvvm
{
  using Graph = Microsoft.Msagl.Drawing.Graph;

  public partial class PrismGraphControl : ScrollViewer
  {
    public static readonly DependencyProperty GraphProperty =
      DependencyProperty.Register(nameof(Graph), typeof(Graph), typeof(PrismGraphControl),
                                  new PropertyMetadata(null, (d, args) => { (d as PrismGraphControl)?.SetGraph(); }));

    public static readonly DependencyProperty GraphViewerProperty =
      DependencyProperty.Register(nameof(GraphViewer), typeof(GraphViewer), typeof(PrismGraphControl),
                                  new PropertyMetadata(default, (dp, args) =>
                                  {
                                  }));

    public static readonly DependencyProperty RunLayoutAsyncProperty =
      DependencyProperty.Register(nameof(RunLayoutAsync), typeof(bool), typeof(PrismGraphControl),
                                  new PropertyMetadata(false,
                                                       (dp, args) =>
                                                       {
                                                         // This only forwards when a viewer exists. The
                                                         // constructor always creates one, so later changes
                                                         // reach MSAGL. A value set before construction
                                                         // finishes is not pushed to the viewer.
                                                         if (dp.GetValue(GraphViewerProperty) is GraphViewer graphViewer)
                                                         {
                                                           graphViewer.RunLayoutAsync = Convert.ToBoolean(args.NewValue);
                                                         }
                                                       }));

    public static readonly DependencyProperty IsLayoutInProgressProperty =
      DependencyProperty.Register(nameof(IsLayoutInProgress), typeof(bool), typeof(PrismGraphControl),
                                  new PropertyMetadata(false, (dp, args) =>
                                  {
                                  }));

    static readonly DependencyProperty ViewerObjectUnderCursorProperty =
      DependencyProperty.Register(nameof(ViewerObjectUnderCursor), typeof(IViewerObject), typeof(PrismGraphControl),
                                  new PropertyMetadata(default, (dp, args) =>
                                  {
                                    // The cursor position is recorded relative to this control
                                    // whenever the hovered object changes, including when it
                                    // changes to null.
                                    var pos = Mouse.GetPosition(dp as PrismGraphControl);
                                    dp.SetCurrentValue(ViewerObjectPositionUnderCursorProperty, pos);
                                  }));

    static readonly DependencyProperty ViewerObjectPositionUnderCursorProperty =
      DependencyProperty.Register(nameof(ViewerObjectPositionUnderCursor), typeof(Point), typeof(PrismGraphControl),
                                  new PropertyMetadata(default(Point)));

    static readonly DependencyProperty IsWatermarkEnabledProperty =
      DependencyProperty.Register(nameof(IsWatermarkEnabled), typeof(bool), typeof(PrismGraphControl),
                                  new PropertyMetadata(false, (dp, args) =>
                                  {
                                  }));

    // Nav zoom-out factor applied at peak of the bow-tie animation. 0.95 = 5%
    // out at the animation's midpoint, which is enough to push peripheral
    // nodes off screen during a seek without making the whole graph look
    // unzoomed. Use 0.90 if you want a more dramatic fly-out; 0.98 a subtler
    // hop.
    const double ZoomOutFactor = 0.95;

    // Threshold for 'cinema reveal' animation. Graphs whose decluttered
    // output produces more than this many nodes get an instant snap
    // pan/zoom instead of the bow-tie — the from-cache seek of a loading
    // folder would otherwise flip past so many files that the user
    // couldn't see what was happening. Small local folders stay under
    // this threshold and keep the cinematic orientation behavior.
    const int AnimatedPanNodeThreshold = 500;

    // Anchor values captured at animation start. FocusX / FocusY are where
    // the source's focus node sits; _navTargetFocusX / Y is where the
    // destination's focus node sits.
    Action _navOnCompleted;

    double _navOrigScale;
    double _navOverviewScale;
    double _navSourceFocusX;
    double _navSourceFocusY;
    double _navTargetFocusX;
    double _navTargetFocusY;
    double _navYSign;
    EventHandler _panTickHandler;
    DateTime _panStartUtc;
    static readonly TimeSpan NavAnimationDuration = TimeSpan.FromMilliseconds(750);

    private Image _transitionOverlay;

    // Step factor for a single zoom-button press. 1.25x per click reads as a
    // deliberately noticeable step — a mouse-wheel nudge is typically ~1.25x
    // as well, so buttons and wheel feel consistent.
    const double ZoomButtonStep = 1.25;

    // Zoom-button animation. Captures zoom-about-point state at start; each
    // rendering frame re-zooms about the same canvas point so the focus stays
    // put while the factor interpolates from start to target.
    EventHandler _zoomTickHandler;
    DateTime _zoomStartUtc;
    double _zoomStartFactor;
    double _zoomTargetFactor;
    Point _zoomCenter;
    static readonly TimeSpan ZoomAnimationDuration = TimeSpan.FromMilliseconds(180);

    /// <summary>
    /// When true, <see cref="AnimatePanToGraphPoint"/> and
    /// <see cref="AnimateZoomBy"/> interpolate over their configured
    /// durations (cinema nav + zoom-button ease). When false, both
    /// collapse to snap — single-frame transform write — for users who
    /// prefer the old behavior or for smaller graphs that don't benefit
    /// from the choreography.
    /// </summary>
    public bool EnableAnimations { get; set; } = true;

    public PrismGraphControl()
    {
      InitializeComponent();

      GraphViewer = new GraphViewer { GraphCanvas = { Background = Brushes.Transparent } };
      GraphViewer.BindToPanel(dockPanel);

      // Apply sampled bezier smoothing on every layout pass. Subscribed via
      // event (not Rx observable) because we need it to fire synchronously
      // inside MSAGL's LayoutComplete handler, not just observably after.
      GraphViewer.LayoutComplete += (_, _) => SmoothEdgeCurves.Apply(GraphViewer);

      // A fresh cancellation token is handed to the data context on each Loaded. Unloaded
      // cancels it, which signals the data context to release the control.
      var subs = new SerialDisposable();
      var subscriptions = new CompositeDisposable { subs };

      subscriptions.Add(UnloadedObservable.Subscribe(x =>
                                                     {
                                                       // Rendering handlers are static-event subscriptions,
                                                       // so both animations are detached here. Otherwise
                                                       // CompositionTarget would keep this control alive
                                                       // after unload.
                                                       StopPanAnimation();
                                                       StopZoomAnimation();
                                                       // Only the current load's token is cancelled. The
                                                       // other subscriptions stay, so a control that is
                                                       // loaded again calls UseGraphControl again.
                                                       subs.Disposable = null;
                                                     }));

      subscriptions.Add(LoadedObservable.Subscribe(x =>
                                                   {
                                                     if (DataContext is IPrismGraphControlDataContext dataContext)
                                                     {
                                                       var cancellation = new CancellationDisposable();
                                                       subs.Disposable = cancellation;
                                                       dataContext.UseGraphControl(this, cancellation.Token);
                                                     }
                                                   }));

      subscriptions.Add(ObjectUnderCursorChangedObservable.Subscribe(x => { ViewerObjectUnderCursor = GraphViewer.ObjectUnderMouseCursor; }));

      subscriptions.Add(LayoutStartedObservable.Subscribe(x => { SetCurrentValue(IsLayoutInProgressProperty, true); }));

      subscriptions.Add(LayoutCompleteObservable.Subscribe(x => { SetCurrentValue(IsLayoutInProgressProperty, false); }));

      // The flag is shared between the down and up handlers. A right-button press arms it, and the
      // next mouse-up raises RightMouseUp. Any later non-right press clears it.
      var rightClickGraph = false;

      subscriptions.Add(MouseDownObservable.Subscribe(x => { rightClickGraph = x.EventArgs.RightButtonIsPressed; }));

      subscriptions.Add(MouseUpObservable.Subscribe(x =>
                                                    {
                                                      if (rightClickGraph)
                                                      {
                                                        RightMouseUp?.Invoke(this, EventArgs.Empty);
                                                      }
                                                    }));
    }

    /// <summary>
    /// Each read of these properties builds a fresh cold observable. The event handler is attached
    /// on subscribe and detached when that subscription is disposed.
    /// </summary>
    public IObservable<EventPattern<RoutedEventArgs>> LoadedObservable =>
      Observable.FromEventPattern<RoutedEventHandler, RoutedEventArgs>(h => Loaded += h, h => Loaded -= h);

    public IObservable<EventPattern<RoutedEventArgs>> UnloadedObservable =>
      Observable.FromEventPattern<RoutedEventHandler, RoutedEventArgs>(h => Unloaded += h, h => Unloaded -= h);

    public IObservable<EventPattern<ObjectUnderMouseCursorChangedEventArgs>> ObjectUnderCursorChangedObservable =>
      Observable.FromEventPattern<ObjectUnderMouseCursorChangedEventArgs>(h => GraphViewer.ObjectUnderMouseCursorChanged += h,
                                                                          h => GraphViewer.ObjectUnderMouseCursorChanged -= h);

    public IObservable<EventPattern<MsaglMouseEventArgs>> MouseDownObservable =>
      Observable.FromEventPattern<MsaglMouseEventArgs>(h => GraphViewer.MouseDown += h, h => GraphViewer.MouseDown -= h);

    public IObservable<EventPattern<MsaglMouseEventArgs>> MouseUpObservable =>
      Observable.FromEventPattern<MsaglMouseEventArgs>(h => GraphViewer.MouseUp += h, h => GraphViewer.MouseUp -= h);

    public IObservable<EventPattern<MsaglMouseEventArgs>> MouseMoveObservable =>
      Observable.FromEventPattern<MsaglMouseEventArgs>(h => GraphViewer.MouseMove += h, h => GraphViewer.MouseMove -= h);

    /// <summary>
    /// For each press, emits the offset of every move from that press point until the next
    /// mouse-up. Example: down at (10,10), move to (15,7) gives (5, −3).
    /// </summary>
    public IObservable<(int dx, int dy)> MouseDragDeltaObservable =>
      MouseDownObservable.SelectMany(down => MouseMoveObservable.TakeUntil(MouseUpObservable),
                                     (down, move) => new
                                                     {
                                                       down,
                                                       move
                                                     })
                         .Select(a => new
                                      {
                                        a,
                                        dx = a.move.EventArgs.X - a.down.EventArgs.X
                                      })
                         .Select(a => new
                                      {
                                        a,
                                        dy = a.a.move.EventArgs.Y - a.a.down.EventArgs.Y
                                      })
                         .Select(a => (dx: a.a.dx, dy: a.dy));

    public IObservable<EventPattern<EventArgs>> LayoutStartedObservable =>
      Observable.FromEventPattern<EventHandler, EventArgs>(h => GraphViewer.LayoutStarted += h,
                                                           h => GraphViewer.LayoutStarted -= h);

    public IObservable<EventPattern<EventArgs>> LayoutCompleteObservable =>
      Observable.FromEventPattern<EventHandler, EventArgs>(h => GraphViewer.LayoutComplete += h,
                                                           h => GraphViewer.LayoutComplete -= h);

    /// <summary>
    /// Raised when a user right-clicks on the Graph control.
    /// </summary>
    public event EventHandler RightMouseUp;

    /// <summary>
    /// Initiates a control-initiated RightMouseUp, for cases where
    /// operational state requires the same behaviors as if the user
    /// had actually right-clicked.
    /// </summary>
    public void RaiseRightMouseUp()
    {
      RightMouseUp?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// Raised when the <see cref="Graph"/> dependency property is set,
    /// signaling to any observers that the underlying MSAGL Graph backing
    /// this control has been replaced wholesale. Used by per-instance
    /// state that's tied to node attributes (e.g., tip-pulse flags) so
    /// it can re-seed for the new node set without watching every event
    /// the parent view-model fires.
    /// </summary>
    public event EventHandler GraphReplaced;

    [Category("Graph")]
    public Graph Graph
    {
      get => (Graph)GetValue(GraphProperty);
      set => SetValue(GraphProperty, value);
    }

    [Category("Graph")]
    public GraphViewer GraphViewer
    {
      get => (GraphViewer)GetValue(GraphViewerProperty);

      private set => SetValue(GraphViewerProperty, value);
    }

    [Category("Graph")]
    public bool RunLayoutAsync
    {
      get => (bool)GetValue(RunLayoutAsyncProperty);

      set => SetValue(RunLayoutAsyncProperty, value);
    }

    /// <summary>
    /// Provides the layout is not complete.
    /// </summary>
    [Category("Graph")]
    public bool IsLayoutInProgress
    {
      get => (bool)GetValue(IsLayoutInProgressProperty);

      set => SetValue(IsLayoutInProgressProperty, value);
    }

    [Category("Graph")]
    public IViewerObject ViewerObjectUnderCursor
    {
      get => (IViewerObject)GetValue(ViewerObjectUnderCursorProperty);

      set => SetValue(ViewerObjectUnderCursorProperty, value);
    }

    [Category("Graph")]
    public Point ViewerObjectPositionUnderCursor
    {
      get => (Point)GetValue(ViewerObjectPositionUnderCursorProperty);

      set => SetValue(ViewerObjectPositionUnderCursorProperty, value);
    }

    [Category("Graph")]
    public bool IsWatermarkEnabled
    {
      get => (bool)GetValue(IsWatermarkEnabledProperty);

      set => SetValue(IsWatermarkEnabledProperty, value);
    }


    public void SaveToPngFile(string fileName, Helpers.DpiScale dpiScale = Helpers.DpiScale.X1)
    {
      // The watermark is forced on only for the capture and restored afterwards, even if saving
      // throws.
      var wasEnabled = IsWatermarkEnabled;
      IsWatermarkEnabled = true;

      // Invoke runs the save synchronously on the control's dispatcher, so the file is written
      // before this method returns.
      Dispatcher.Invoke(() =>
                        {
                          try
                          {
                            imageCapture.SaveElementToPngFile(fileName, dpiScale);
                          }
                          finally
                          {
                            IsWatermarkEnabled = wasEnabled;
                          }
                        });
    }


    /// <summary>
    /// Capture the currently bound graph control surface and install it as a high-Z overlay
    /// on <c>imageCapture</c>. Call this immediately before any operation that swaps the
    /// underlying MSAGL graph (e.g. parameterized layout), so the user sees a static snapshot
    /// of the prior tree while the new layout is computed and animated.
    /// </summary>
    public void BeginGraphTransition()
    {
      // Drop any prior overlay first — repeated transitions in quick succession shouldn't
      // stack overlays.
      if (_transitionOverlay != null)
      {
        imageCapture.Children.Remove(_transitionOverlay);
        _transitionOverlay = null;
      }

      var viewSize = imageCapture.ActualWidth;
      var viewSizeY = imageCapture.ActualHeight;
      // A zero-sized element cannot be rendered to a bitmap. Before first layout no overlay is
      // installed, and EndGraphTransition then no-ops.
      if (viewSize < 1 || viewSizeY < 1)
      {
        return;
      }

      try
      {
        var dpi = VisualTreeHelper.GetDpi(this);
        // The bitmap is sized in device pixels, rounded up, so the snapshot matches the screen at
        // non-100% DPI. Example: 801 DIPs at 1.5 scale gives 1202 pixels.
        var pixelWidth = (int)Math.Ceiling(viewSize * dpi.DpiScaleX);
        var pixelHeight = (int)Math.Ceiling(viewSizeY * dpi.DpiScaleY);

        var bmp = new RenderTargetBitmap(pixelWidth, pixelHeight,
                                          dpi.PixelsPerInchX, dpi.PixelsPerInchY,
                                          PixelFormats.Pbgra32);
        bmp.Render(imageCapture);
        // Frozen so the bitmap is immutable and cheap for the Image to hold.
        bmp.Freeze();

        var overlay = new Image
                           {
                             Source = bmp,
                             Stretch = Stretch.None,
                             HorizontalAlignment = HorizontalAlignment.Stretch,
                             VerticalAlignment = VerticalAlignment.Stretch,
                             IsHitTestVisible = false,
                             SnapsToDevicePixels = true
                           };
        // The maximum Z-index keeps the snapshot above the dock panel and the canvas layers.
        // Because it is not hit-test visible, input still reaches the live graph beneath it.
        Panel.SetZIndex(overlay, int.MaxValue);

        imageCapture.Children.Add(overlay);
        _transitionOverlay = overlay;
      }
      catch
      {
        _transitionOverlay = null;
      }
    }

    /// <summary>
    /// Fade out and remove the transition overlay that <see cref="BeginGraphTransition"/>
    /// installed. Safe to call when no overlay is active — no-ops in that case.
    /// </summary>
    public void EndGraphTransition()
    {
      if (_transitionOverlay == null)
      {
        return;
      }

      var overlay = _transitionOverlay;

      // Dispatch the fade asynchronously at Render priority, so it does not start
      // from inside a caller that is itself running in an animation's Completed callback.
      Dispatcher.BeginInvoke(DispatcherPriority.Render, new Action(() =>
      {
        // The overlay may have been replaced or removed between dispatch and execution
        // (e.g. a fast second seek started a new transition). Bail if we're no longer
        // the active overlay.
        if (!ReferenceEquals(_transitionOverlay, overlay))
        {
          return;
        }

        var fade = new DoubleAnimation
                   {
                     From = 1,
                     To = 0,
                     Duration = TimeSpan.FromMilliseconds(180),
                     BeginTime = TimeSpan.FromMilliseconds(20)
                   };
        fade.Completed += (_, __) =>
                          {
                            if (ReferenceEquals(_transitionOverlay, overlay))
                            {
                              imageCapture.Children.Remove(overlay);
                              _transitionOverlay = null;
                            }
                          };

        overlay.BeginAnimation(UIElement.OpacityProperty, fade);
      }));
    }

    /// <summary>
    /// Pan the viewport to bring the given MSAGL graph-space coordinate to the center of
    /// the visible area. Used by the memory trail to focus the post-layout scene on an
    /// anchor branch node, so the newly relevant region is centered and any peripheral /
    /// older portion of the tree falls off-screen as part of the visual transition.
    ///
    /// No-op if the graph viewer or its transform isn't ready yet. Preserves current
    /// scale (no rezoom — the transition feel is "scroll to anchor", not "fit content").
    /// </summary>
    public void AnimatePanToGraphPoint(double graphX, double graphY, Action onCompleted = null)
    {
      var gv = GraphViewer;
      var canvas = gv?.GraphCanvas;
      if (gv == null || canvas == null)
      {
        return;
      }

      // Only a MatrixTransform can be read for scale and offset. Any other transform type, or
      // none, leaves the view untouched and onCompleted is not called.
      if (!(canvas.RenderTransform is MatrixTransform mt))
      {
        return;
      }

      var m = mt.Matrix;
      var scaleX = Math.Abs(m.M11);
      // A near-zero scale would make the focus division below blow up, so treat the canvas as not
      // ready yet.
      if (scaleX < 1e-9)
      {
        return;
      }

      // MSAGL applies a vertical mirror — its Y axis grows up while WPF's grows down.
      // We learn the mirror's sign from M22 (negative when the transform inverts Y) and
      // re-apply it in any new transform we set. ProcessWheelDelta in GraphViewer uses
      // the same convention: it divides delta by M11 only and lets WPF's M22 sign
      // handle the inversion at render time.
      var yMirror = m.M22 < 0 ? -1.0 : 1.0;
      // The Y scale keeps the X magnitude but carries the mirror's sign. Every transform written
      // below rebuilds M22 from this, so the flip survives the pan.
      var scaleY = yMirror * scaleX;

      var viewCenterX = ActualWidth / 2;
      var viewCenterY = ActualHeight / 2;

      // For huge graphs or when the user has disabled animations, snap to the
      // destination transform in a single frame. The cinema reveal is great for
      // tight folders but unusable at SDK scale.
      var isHugeGraph = (gv.Graph?.NodeCount ?? 0) >= AnimatedPanNodeThreshold;
      if (!EnableAnimations || isHugeGraph)
      {
        // Snap case: center − scale·point puts the target point at the viewport center at the
        // current scale. onCompleted runs synchronously before this method returns.
        var snapTranslateX = viewCenterX - scaleX * graphX;
        var snapTranslateY = viewCenterY - scaleY * graphY;
        canvas.RenderTransform = new MatrixTransform(scaleX, 0, 0, scaleY, snapTranslateX, snapTranslateY);
        onCompleted?.Invoke();
        return;
      }

      // Bow-tie pivot trick: zoom out (at midpoint) around the *source* focus
      // node, then zoom back in around the *destination* focus node. The path
      // visually pivots around the source's position — peripheral nodes lift
      // off the source like the dead center of a bow-tie, sweep alongside as
      // the camera moves, and settle off-screen toward the destination's
      // direction. No translate needed in 2D; the zoom IS the pivot.
      var sourceFocusX = (viewCenterX - m.OffsetX) / scaleX;
      // Inverts translate = center − scale·focus to find which graph point is at the viewport
      // center right now. Dividing by the signed Y scale undoes MSAGL's mirror. Example: center
      // 400, offset 100, scale 2 gives focus 150.
      var sourceFocusY = (viewCenterY - m.OffsetY) / scaleY;
      var overviewScale = scaleX * ZoomOutFactor;

      // Cancels any pan already running before its fields are overwritten, so two frame handlers
      // never write the transform at once. A superseded pan's onCompleted is dropped, not invoked.
      StopPanAnimation();
      _navOrigScale = scaleX;
      _navOverviewScale = overviewScale;
      _navYSign = yMirror;
      _navSourceFocusX = sourceFocusX;
      _navSourceFocusY = sourceFocusY;
      _navTargetFocusX = graphX;
      _navTargetFocusY = graphY;
      _navOnCompleted = onCompleted;
      _panStartUtc = DateTime.UtcNow;
      _panTickHandler = OnNavFrame;
      CompositionTarget.Rendering += _panTickHandler;
    }

    void OnNavFrame(object sender, EventArgs e)
    {
      // The viewer or canvas can disappear mid-animation. The animation stops without invoking
      // onCompleted.
      var canvas = GraphViewer?.GraphCanvas;
      if (canvas == null)
      {
        StopPanAnimation();
        return;
      }

      var elapsed = DateTime.UtcNow - _panStartUtc;
      // Progress is clamped to 1 so a late frame lands exactly on the end state instead of
      // overshooting.
      var t = Math.Min(1.0, elapsed.TotalMilliseconds / NavAnimationDuration.TotalMilliseconds);

      // Apex-normalized scale interpolation:
      //
      //   t = 0.0 → scale = OrigScale     (source focus visually centered)
      //   t = 0.5 → scale = OverviewScale (zoomed out, peripheral nodes flung
      //                                    off near the source position)
      //   t = 1.0 → scale = OrigScale     (target focus visually centered)
      //
      // sin(π·t) is 0 at both endpoints, 1 at t = 0.5. Linear timing on the
      // parameter; sine on scale gives smooth deceleration toward each
      // endpoint, which makes the apex linger naturally.
      var scale = _navOrigScale + (_navOverviewScale - _navOrigScale) * Math.Sin(Math.PI * t);

      // Focus interpolation uses a CubicEaseInOut so that the source→target
      // pan happens during the middle of the trip, when the graph is already
      // zoomed out and the pan is invisible. Linear focus would be visible
      // throughout the animation, which defeats the bow-tie's purpose.
      var positionT = EaseInOutCubic(t);
      var focusX = Lerp(_navSourceFocusX, _navTargetFocusX, positionT);
      var focusY = Lerp(_navSourceFocusY, _navTargetFocusY, positionT);

      // Re-derive translate each frame so the focus stays at viewport center
      // as scale interpolates. Sized to whichever transform the canvas holds.
      var viewCenterX = ActualWidth / 2;
      var viewCenterY = ActualHeight / 2;
      var frameScaleY = _navYSign * scale;
      var translateX = viewCenterX - scale * focusX;
      var translateY = viewCenterY - frameScaleY * focusY;
      // The new transform is written only while the canvas still holds a MatrixTransform. If
      // something else replaced it mid-flight, that transform is left alone while the clock keeps
      // running to completion.
      if (canvas.RenderTransform is MatrixTransform)
      {
        canvas.RenderTransform = new MatrixTransform(scale, 0, 0, frameScaleY, translateX, translateY);
      }

      if (t >= 1.0)
      {
        // The callback is cleared and the handler detached before invoking. That way a callback
        // that starts a new pan does not have its fresh state torn down by this frame's cleanup.
        var cb = _navOnCompleted;
        _navOnCompleted = null;
        StopPanAnimation();
        cb?.Invoke();
      }
    }

    static double Lerp(double a, double b, double t) => a + (b - a) * t;

    /// <summary>
    /// Cubic ease-in-out: 4t³ for the first half, mirrored for the second, so it is continuous at t
    /// = 0.5 (both halves give 0.5) and its slope is zero at both ends. Example: t = 0.25 gives
    /// 0.0625, t = 0.75 gives 0.9375.
    /// </summary>
    static double EaseInOutCubic(double t) => t < 0.5
                                                ? 4 * t * t * t
                                                : 1 - (Math.Pow(-2 * t + 2, 3) / 2);

    void StopPanAnimation()
    {
      if (_panTickHandler != null)
      {
        CompositionTarget.Rendering -= _panTickHandler;
        _panTickHandler = null;
      }
    }

    /// <summary>
    /// Read-only view of the current zoom + pan + Y-flip state, captured in
    /// graph-space coordinates so the same view can be restored to a different
    /// graph of the same scale. Used by parameterized layout to remember
    /// per-layout camera state across switches.
    /// </summary>
    public readonly record struct ViewportSnapshot(double Scale,
                                                   double FocusX,
                                                   double FocusY,
                                                   double YSign,
                                                   bool IsValid);

    /// <summary>
    /// Captures the current viewport as a graph-space focus + scale. The
    /// focus is the MSAGL graph coordinate at the visible-window center; the
    /// scale is the current X zoom factor (MSAGL keeps Y in lockstep but
    /// with a sign flip which we record separately). Returns
    /// <see cref="ViewportSnapshot.IsValid"/> = false if the canvas
    /// transform isn't ready.
    /// </summary>
    public ViewportSnapshot CaptureViewport()
    {
      var canvas = GraphViewer?.GraphCanvas;
      if (!(canvas?.RenderTransform is MatrixTransform mt))
      {
        // The default snapshot has IsValid false, which RestoreViewport ignores.
        return default;
      }

      var m = mt.Matrix;
      var scaleX = Math.Abs(m.M11);
      if (scaleX < 1e-9)
      {
        return default;
      }

      var yMirror = m.M22 < 0 ? -1.0 : 1.0;
      var scaleY = yMirror * scaleX;
      var viewCenterX = ActualWidth / 2;
      var viewCenterY = ActualHeight / 2;
      // Same center inversion as the nav animation. Feeding this snapshot to RestoreViewport
      // reproduces the same transform on a view of the same size.
      var focusX = (viewCenterX - m.OffsetX) / scaleX;
      var focusY = (viewCenterY - m.OffsetY) / scaleY;

      return new ViewportSnapshot(scaleX, focusX, focusY, yMirror, true);
    }

    /// <summary>
    /// Applies a previously-captured viewport to the current canvas. The
    /// snapshot's focus stays at the same visual position in the viewport
    /// (its center), and the scale is used as-is. If the new graph is
    /// substantially bigger or smaller than the one the snapshot was taken
    /// against, the focus may not be in the same neighborhood of the new
    /// graph and the snapshot may place the viewport in a blank region —
    /// callers that want fit-to-content fallback should snapshot only when
    /// the new graph contains the bound node.
    /// </summary>
    public void RestoreViewport(ViewportSnapshot snap,
                                double? overrideFocusX = null,
                                double? overrideFocusY = null)
    {
      if (!snap.IsValid)
      {
        return;
      }

      var canvas = GraphViewer?.GraphCanvas;
      if (canvas == null)
      {
        return;
      }

      var scale = snap.Scale;
      // Despite its name, this value holds the signed Y scale, not just the sign.
      var yMirror = snap.YSign * scale;

      // An override replaces the focus on that axis only. The other axis still comes from the
      // snapshot.
      var focusX = overrideFocusX ?? snap.FocusX;
      var focusY = overrideFocusY ?? snap.FocusY;

      var viewCenterX = ActualWidth / 2;
      var viewCenterY = ActualHeight / 2;
      var translateX = viewCenterX - scale * focusX;
      var translateY = viewCenterY - yMirror * focusY;

      canvas.RenderTransform = new MatrixTransform(scale, 0, 0, yMirror, translateX, translateY);
    }

    /// <summary>
    /// Immediate "fit content + reset Y flip" — for the toolbar's Home button.
    /// Stops any in-flight zoom animation first so the button isn't fighting
    /// an interpolation tick.
    /// </summary>
    public void FitToContent()
    {
      // Home must win over an eased zoom still in flight. Otherwise the next tick would overwrite
      // the fitted transform.
      StopZoomAnimation();
      GraphViewer?.SetInitialTransform();
    }

    /// <summary>
    /// Eased zoom by <paramref name="factor"/> around the viewport center.
    /// A new call during an in-flight zoom retargets it from the current
    /// zoom factor rather than stacking a second animation.
    /// </summary>
    public void AnimateZoomBy(double factor)
    {
      // Returns without starting or retargeting a zoom when the canvas cannot be mapped from this
      // control.
      if (!TryGetZoomCenter(out var gv, out var center) || gv == null)
      {
        return;
      }

      _zoomCenter = center;
      // The start is the live zoom factor, which may sit partway through a running animation. That
      // lets rapid presses compound: two clicks give 1.25 × 1.25 = 1.5625 from wherever the zoom
      // stood.
      _zoomStartFactor = gv.ZoomFactor;
      _zoomTargetFactor = _zoomStartFactor * factor;
      _zoomStartUtc = DateTime.UtcNow;

      // Only one Rendering subscription is ever held. A repeat call just rewrites the start,
      // target and clock fields that the running tick reads, so the zoom retargets from the
      // current factor.
      if (_zoomTickHandler == null)
      {
        _zoomTickHandler = OnZoomFrame;
        CompositionTarget.Rendering += _zoomTickHandler;
      }
    }

    // -------- Helpers ------------------------------------------------------

    /// <summary>
    /// Snapshot the GraphViewer + viewport-center-in-canvas-space so the per-frame
    /// zoom math operates against a single tuple. Returns false if either piece
    /// of the graph or transform isn't ready yet (e.g. the control hasn't laid
    /// out, or the graph hasn't been bound).
    /// </summary>
    bool TryGetZoomCenter(out GraphViewer viewer, out Point centerOnCanvas)
    {
      centerOnCanvas = default;
      viewer = GraphViewer;
      var canvas = viewer?.GraphCanvas;
      if (viewer == null || canvas == null)
      {
        return false;
      }

      var centerOnControl = new Point(ActualWidth / 2, ActualHeight / 2);
      try
      {
        // The viewport center is converted into canvas coordinates once, at press time. Every
        // frame zooms about that same canvas point.
        centerOnCanvas = TranslatePoint(centerOnControl, canvas);
        return true;
      }
      catch
      {
        // TranslatePoint can throw if either element doesn't share a visual
        // tree with the other — bail rather than crash on an unlaid-out host.
        return false;
      }
    }

    void OnZoomFrame(object sender, EventArgs e)
    {
      var viewer = GraphViewer;
      if (viewer == null)
      {
        StopZoomAnimation();
        return;
      }

      var elapsed = DateTime.UtcNow - _zoomStartUtc;
      var t = Math.Min(1.0, elapsed.TotalMilliseconds / ZoomAnimationDuration.TotalMilliseconds);
      // Ease-out cubic: t = 0.5 gives 0.875, so most of the change happens early and the zoom
      // settles gently.
      var eased = 1.0 - Math.Pow(1.0 - t, 3); // EaseOutCubic

      // Geometric (log-space) interpolation: linear-space factor reads as
      // "swap from one zoom to another" rather than "glide to the next step."
      // The ratio formulation also makes multi-click rapid presses feel like
      // one continuous motion as the target retargets.
      var currentFactor = _zoomStartFactor * Math.Pow(_zoomTargetFactor / _zoomStartFactor, eased);
      viewer.ZoomAbout(currentFactor, _zoomCenter);

      if (t >= 1.0)
      {
        StopZoomAnimation();
      }
    }

    void StopZoomAnimation()
    {
      if (_zoomTickHandler != null)
      {
        CompositionTarget.Rendering -= _zoomTickHandler;
        _zoomTickHandler = null;
      }
    }

    /// <summary>
    /// This runs from the Graph property callback. GraphReplaced is raised only after the viewer
    /// already holds the new graph.
    /// </summary>
    private void SetGraph()
    {
      // Setting the Graph onto the GraphViewer will trigger rerender of the graph diagram
      GraphViewer.Graph = Graph;

      // Notify instance-scoped state holders (notably the tip-pulse
      // animator's per-instance "highlight-this-node" flag dict) that
      // the underlying MSAGL Graph object is wholly different. Their
      // cached node attributes no longer correspond to anything in the
      // new rendering, so they should clear and re-seed.
      GraphReplaced?.Invoke(this, EventArgs.Empty);
    }
  }
}
