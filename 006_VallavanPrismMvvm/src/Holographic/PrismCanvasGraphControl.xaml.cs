using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using Vallavan.Prism.Mvvm.Holographic;

namespace Vallavan.Prism.Mvvm.Holographic;
/// <summary>
/// Pan/Zoom-fähige Doc-Kontrolle auf Canvas-Basis. Keine MSAGL-Abhängigkeit.
///
/// Interaktion (AutoCAD-Stil):
///   MouseWheel         → Zoom auf Cursorposition
///   MouseMiddleButton  → Pan (Ziehen mit mittlerer Maustaste)
///   Strg + Linksdrag   → Pan (Alternative)
///   Dbl-Click          → Fit-to-Window
/// </summary>
public partial class PrismCanvasGraphControl
{
    // Zoomgrenzen
    private const double MinScale = 0.1;
    private const double MaxScale = 8.0;
    private const double ZoomStep = 1.15;

    /// <summary>
    /// Null whenever no pan is running. Non-null means the mouse is captured and a drag is active.
    /// </summary>
    private Point? _panOriginScreen;
    private Matrix _panStartMatrix;
    /// <summary>
    /// Size.Empty has a negative-infinity width, so the Width &gt; 0 checks treat the control as
    /// empty until RenderHolographic runs.
    /// </summary>
    private Size _contentSize = Size.Empty;

    public PrismCanvasGraphControl()
    {
        InitializeComponent();
        // Without this, Focus() on Loaded has no effect.
        Focusable = true;

        // Loaded feuert garantiert einmal beim Anzeigen
        Loaded     += (_,_) => Focus();
        MouseWheel += OnMouseWheel;
        MouseDown  += OnMouseDown;
        MouseMove  += OnMouseMove;
        MouseUp    += OnMouseUp;
        MouseDoubleClick += OnMouseDoubleClick;
        SizeChanged += (_, _) =>
        {
            // Fit-to-window nur neu berechnen wenn Inhalt vorhanden ist
            if (_contentSize.Width > 0) FitToWindow();
        };
    }

    // ── Öffentliche API ───────────────────────────────────────────────────────

    /// <summary>
    /// Rendert das Holographic-Schema auf dem Canvas.
    /// Normales Pan & Zoom bleibt aktiv — keine separaten Modi.
    /// </summary>
    public void RenderHolographic(HolographicSchemaModel model)
    {
        var ctx = new HolographicRenderCtx();
        HolographicRenderer.Render(model, GraphCanvas, BgLayer, ctx);

        // Content size comes from the Width and Height the renderer assigns to the canvas, not
        // from the measured size.
        _contentSize = new Size(GraphCanvas.Width, GraphCanvas.Height);
        GraphCanvas.UpdateLayout();

        // Kanten malen sobald der Canvas gemessen wurde (ein Dispatcher-Tick)
        Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Loaded,
            new Action(() =>
            {
                GraphCanvas.UpdateLayout();   // sicherstellen dass alle Feldpositionen stimmen
                // Edges read field positions, so they are drawn only after this Loaded-priority
                // layout pass.
                HolographicRenderer.DrawFieldEdges(model, ctx);
                FitToWindow();
            }));
    }

    public void FitToWindow()
    {
        if (_contentSize.Width <= 0 || _contentSize.Height <= 0) return;
        if (ActualWidth <= 0 || ActualHeight <= 0) return;

        const double pad = 32;
        // The padding is 32 in total, 16 per side. With an 800x600 viewport and 1600x900 content,
        // sx = 768/1600 = 0.48 and sy = 568/900 ≈ 0.63, so s = 0.48, clamped to 0.1–8.
        double sx = (ActualWidth  - pad) / _contentSize.Width;
        double sy = (ActualHeight - pad) / _contentSize.Height;
        double s  = Math.Max(MinScale, Math.Min(MaxScale, Math.Min(sx, sy)));

        // Zentrierung explizit berechnen (kein Flip — AutoCAD-Style: Y-down)
        double cx = _contentSize.Width  * s;
        double cy = _contentSize.Height * s;
        // Continuing the example: the content is 768x432 on screen, so tx = (800-768)/2 = 16 and
        // ty = (600-432)/2 = 84.
        double tx = (ActualWidth  - cx) / 2.0;
        double ty = (ActualHeight - cy) / 2.0;

        CanvasTransform.SetCurrentValue(MatrixTransform.MatrixProperty,
            new Matrix(s, 0, 0, s, tx, ty));
    }

    // ── Zoom ─────────────────────────────────────────────────────────────────

    private void OnMouseWheel(object sender, MouseWheelEventArgs e)
    {
        Point cursor = e.GetPosition(this);
        // Each wheel event gives one step, whatever the Delta size. Zoom-out uses the reciprocal,
        // so one step in and one out returns to the same scale.
        double factor = e.Delta > 0 ? ZoomStep : 1.0 / ZoomStep;
        ZoomAt(cursor, factor);
        e.Handled = true;
    }

    /// <summary>
    /// Zoom auf einer Bildschirmposition. Keine Flip-Kompensation —
    /// AutoCAD-Style: Y-down von Anfang an, kein horizontaler Flip.
    /// </summary>
    private void ZoomAt(Point atScreen, double factor)
    {
        Matrix m = CanvasTransform.Matrix;
        double newScale = m.M11 * factor;
        // M11 is read as the scale because every matrix set here has equal X and Y scale and no
        // rotation. Steps that would cross a limit are dropped rather than clamped.
        if (newScale < MinScale || newScale > MaxScale) return;

        // Einfach am Punkt scalieren — kein Flip, || M22 == positiv
        m.ScaleAt(factor, factor, atScreen.X, atScreen.Y);
        CanvasTransform.SetCurrentValue(MatrixTransform.MatrixProperty, m);
    }

    // ── Pan ───────────────────────────────────────────────────────────────────

    private void OnMouseDown(object sender, MouseButtonEventArgs e)
    {
        // Any other press returns unhandled, so child elements still receive it.
        bool startPan = e.ChangedButton == MouseButton.Middle
                     || (e.ChangedButton == MouseButton.Left
                         && Keyboard.Modifiers.HasFlag(ModifierKeys.Control));

        if (!startPan) return;

        _panOriginScreen = e.GetPosition(this);
        _panStartMatrix  = CanvasTransform.Matrix;
        // Capture keeps move and up events arriving when the cursor leaves the control.
        CaptureMouse();
        SetCurrentValue(CursorProperty, Cursors.SizeAll);
        e.Handled = true;
    }

    private void OnMouseMove(object sender, MouseEventArgs e)
    {
        if (_panOriginScreen is not Point origin) return;

        Point current = e.GetPosition(this);
        double dx = current.X - origin.X;
        double dy = current.Y - origin.Y;

        // The offset is added to the matrix saved at press time, not accumulated per move, so
        // scale is kept and no drift builds up.
        Matrix m = _panStartMatrix;
        m.OffsetX += dx;
        m.OffsetY += dy;
        CanvasTransform.SetCurrentValue(MatrixTransform.MatrixProperty, m);
    }

    private void OnMouseUp(object sender, MouseButtonEventArgs e)
    {
        // Releasing any button ends a running pan.
        if (_panOriginScreen == null) return;
        _panOriginScreen = null;
        ReleaseMouseCapture();
        SetCurrentValue(CursorProperty, Cursors.Arrow);
        e.Handled = true;
    }

    private void OnMouseDoubleClick(object sender, MouseButtonEventArgs e)
    {
        // Doppelklick → Zoom-to-fit
        if (e.ChangedButton != MouseButton.Left) return;
        FitToWindow();
        e.Handled = true;
    }
    // ── Animated zoom (externally triggered) ─────────────────────────────────
    private static readonly TimeSpan ZoomAnimationDuration = TimeSpan.FromMilliseconds(180);

    /// <summary>
    /// Non-null exactly while subscribed to CompositionTarget.Rendering, which prevents subscribing
    /// twice.
    /// </summary>
    private System.EventHandler _zoomTickHandler;
    private DateTime _zoomStartUtc;
    private double _zoomStartScale;
    private double _zoomTargetScale;
    private Point _zoomCenter;

    /// <summary>
    /// Animates zoom by a factor (>1 = zoom in, &lt;1 = zoom out) around the viewport center,
    /// using CompositionTarget.Rendering for smooth 60fps interpolation.
    /// </summary>
    public void AnimateZoomBy(double factor)
    {
        double currentScale = CanvasTransform.Matrix.M11;
        // Example: at scale 7.5 with factor 1.15 the target clamps to 8.0. A target already at a
        // limit returns early.
        double target = Math.Max(MinScale, Math.Min(MaxScale, currentScale * factor));
        if (Math.Abs(target - currentScale) < 1e-6)
            return;

        _zoomCenter = new Point(ActualWidth / 2.0, ActualHeight / 2.0);
        _zoomStartScale = currentScale;
        _zoomTargetScale = target;
        _zoomStartUtc = DateTime.UtcNow;

        // A call during an animation restarts the timing from the current scale and keeps the
        // single subscription.
        if (_zoomTickHandler == null)
        {
            _zoomTickHandler = OnZoomFrame;
            System.Windows.Media.CompositionTarget.Rendering += _zoomTickHandler;
        }
    }

    private void OnZoomFrame(object sender, EventArgs e)
    {
        var elapsed = DateTime.UtcNow - _zoomStartUtc;
        double t = Math.Min(1.0, elapsed.TotalMilliseconds / ZoomAnimationDuration.TotalMilliseconds);
        // Ease-out cubic: 1 - (1-t)^3
        double eased = 1.0 - Math.Pow(1.0 - t, 3);
        // Interpolation is geometric, so zoom speed feels even. With start 1, target 4 and eased
        // 0.5, the scale is 2.
        double currentScale = _zoomStartScale * Math.Pow(_zoomTargetScale / _zoomStartScale, eased);
        // ZoomAt expects a factor relative to the current matrix, so the absolute scale is turned
        // into a ratio.
        double relative = currentScale / CanvasTransform.Matrix.M11;
        ZoomAt(_zoomCenter, relative);

        if (t >= 1.0)
        {
            System.Windows.Media.CompositionTarget.Rendering -= _zoomTickHandler;
            _zoomTickHandler = null;
        }
    }
}
