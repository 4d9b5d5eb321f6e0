// Stand-in for AutomaticGraphLayout.WpfGraphControl (not served here): the WPF graph viewer, written
// from PrismGraphControl's calls. Setting Graph lays the drawing graph out with the served
// AutomaticGraphLayout package (the graph's own layout settings, else a layered layout), on a worker
// thread when RunLayoutAsync is set, raises LayoutStarted and LayoutComplete (whose handlers may still
// change the edge curves), then draws nodes, labels, edges and arrowheads on GraphCanvas and fits the
// view. The canvas transform mirrors Y (the layout's Y axis grows up). The wheel zooms about the mouse,
// a left drag on empty space pans, and the mouse events and the object under the cursor are reported.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using Microsoft.Msagl.Core.Geometry.Curves;
using Microsoft.Msagl.Core.Layout;
using Microsoft.Msagl.Drawing;
using Microsoft.Msagl.Layout.Layered;
using Microsoft.Msagl.Miscellaneous;
using DrawingEdge = Microsoft.Msagl.Drawing.Edge;
using DrawingGraph = Microsoft.Msagl.Drawing.Graph;
using DrawingNode = Microsoft.Msagl.Drawing.Node;
using GeometryEdge = Microsoft.Msagl.Core.Layout.Edge;
using GeometryNode = Microsoft.Msagl.Core.Layout.Node;
using MsaglPoint = Microsoft.Msagl.Core.Geometry.Point;
using Point = System.Windows.Point;
using WpfPath = System.Windows.Shapes.Path;

namespace Microsoft.Msagl.WpfGraphControl;

/// <summary>
/// Lays out and draws an MSAGL drawing graph on a WPF canvas and turns panel mouse input into pan,
/// zoom and hover reports; BindToPanel has to be called for the graph to be fitted or for any mouse
/// input to arrive, since SetInitialTransform returns early without a panel. Each Graph assignment
/// increments layoutVersion, so a worker-thread layout that finishes after a newer assignment is
/// dropped. A fit requested while the panel has no size waits in fitPending until SizeChanged.
/// Hover detection reads the ViewerObject placed in the Tag of each drawn path; labels are not
/// hit-testable, so they never hide the node beneath them.
/// </summary>
public class GraphViewer
{
    private const double FitMargin = 10;
    private const double WheelZoomStep = 1.25;

    private readonly Dictionary<DrawingNode, Size> labelSizes = new();
    private DrawingGraph graph;
    private Panel panel;
    private double fitScale = 1;
    private bool fitPending;
    private int layoutVersion;
    private Point? panStart;
    private Matrix panStartMatrix;

    public Canvas GraphCanvas { get; } = new() { RenderTransform = new MatrixTransform() };

    public bool RunLayoutAsync { get; set; }

    public IViewerObject ObjectUnderMouseCursor { get; private set; }

    public event EventHandler LayoutStarted;
    public event EventHandler LayoutComplete;
    public event EventHandler<ObjectUnderMouseCursorChangedEventArgs> ObjectUnderMouseCursorChanged;
    public event EventHandler<MsaglMouseEventArgs> MouseDown;
    public event EventHandler<MsaglMouseEventArgs> MouseUp;
    public event EventHandler<MsaglMouseEventArgs> MouseMove;

    public DrawingGraph Graph
    {
        get => graph;
        set
        {
            graph = value;
            ProcessGraph();
        }
    }

    /// <summary>The current scale relative to the scale that fits the whole graph.</summary>
    public double ZoomFactor =>
        GraphCanvas.RenderTransform is MatrixTransform mt ? Math.Abs(mt.Matrix.M11) / fitScale : 1;

    /// <summary>Hosts the canvas in <paramref name="hostPanel"/> and takes the panel's mouse input.</summary>
    public void BindToPanel(Panel hostPanel)
    {
        panel = hostPanel;
        panel.ClipToBounds = true;
        panel.Background ??= Brushes.Transparent;
        panel.Children.Add(GraphCanvas);
        panel.SizeChanged += (_, _) =>
        {
            if (fitPending)
            {
                SetInitialTransform();
            }
        };
        panel.MouseDown += OnPanelMouseDown;
        panel.MouseUp += OnPanelMouseUp;
        panel.MouseMove += OnPanelMouseMove;
        panel.MouseWheel += OnPanelMouseWheel;
    }

    /// <summary>Fits the laid-out graph into the panel, centred, with the Y axis mirrored.</summary>
    public void SetInitialTransform()
    {
        var geometry = graph?.GeometryGraph;
        if (geometry == null || panel == null)
        {
            return;
        }

        var width = panel.ActualWidth;
        var height = panel.ActualHeight;
        if (width < 1 || height < 1)
        {
            fitPending = true;
            return;
        }

        fitPending = false;
        var box = geometry.BoundingBox;
        fitScale = Math.Min(width / (box.Width + 2 * FitMargin), height / (box.Height + 2 * FitMargin));
        if (double.IsNaN(fitScale) || double.IsInfinity(fitScale) || fitScale <= 0)
        {
            fitScale = 1;
        }

        GraphCanvas.RenderTransform = new MatrixTransform(fitScale, 0, 0, -fitScale,
                                                          width / 2 - fitScale * box.Center.X,
                                                          height / 2 + fitScale * box.Center.Y);
    }

    /// <summary>
    /// Sets the zoom to <paramref name="zoomFactor"/> times the fitting scale, keeping the canvas point
    /// <paramref name="centerOnCanvas"/> where it is on screen.
    /// </summary>
    public void ZoomAbout(double zoomFactor, Point centerOnCanvas)
    {
        if (GraphCanvas.RenderTransform is not MatrixTransform mt)
        {
            return;
        }

        var m = mt.Matrix;
        var ySign = m.M22 < 0 ? -1.0 : 1.0;
        var onScreen = m.Transform(centerOnCanvas);
        var scale = fitScale * zoomFactor;
        GraphCanvas.RenderTransform = new MatrixTransform(scale, 0, 0, ySign * scale,
                                                          onScreen.X - scale * centerOnCanvas.X,
                                                          onScreen.Y - ySign * scale * centerOnCanvas.Y);
    }

    private void ProcessGraph()
    {
        var version = ++layoutVersion;
        GraphCanvas.Children.Clear();
        SetObjectUnderMouseCursor(null);
        if (graph == null)
        {
            return;
        }

        var drawingGraph = graph;
        var geometry = CreateGeometryGraph(drawingGraph);
        var settings = drawingGraph.LayoutAlgorithmSettings ?? new SugiyamaLayoutSettings();
        LayoutStarted?.Invoke(this, EventArgs.Empty);
        if (!RunLayoutAsync)
        {
            LayoutHelpers.CalculateLayout(geometry, settings, null);
            FinishLayout(drawingGraph, geometry);
            return;
        }

        var dispatcher = Dispatcher.CurrentDispatcher;
        Task.Run(() => LayoutHelpers.CalculateLayout(geometry, settings, null))
            .ContinueWith(task => dispatcher.BeginInvoke(() =>
            {
                // A layout of a graph that was replaced meanwhile is dropped; a failed layout raises
                // its error on the UI thread.
                task.GetAwaiter().GetResult();
                if (version == layoutVersion)
                {
                    FinishLayout(drawingGraph, geometry);
                }
            }), TaskScheduler.Default);
    }

    private void FinishLayout(DrawingGraph drawingGraph, GeometryGraph geometry)
    {
        drawingGraph.GeometryGraph = geometry;
        LayoutComplete?.Invoke(this, EventArgs.Empty);
        Draw(drawingGraph);
        SetInitialTransform();
    }

    private GeometryGraph CreateGeometryGraph(DrawingGraph drawingGraph)
    {
        labelSizes.Clear();
        var geometry = new GeometryGraph();
        foreach (var node in drawingGraph.Nodes)
        {
            var labelSize = MeasureLabel(node.Label);
            labelSizes[node] = labelSize;
            var width = labelSize.Width + 2 * node.Attr.LabelMargin;
            var height = labelSize.Height + 2 * node.Attr.LabelMargin;
            ICurve boundary = node.Attr.XRadius > 0 || node.Attr.YRadius > 0
                ? CurveFactory.CreateRectangleWithRoundedCorners(width, height, node.Attr.XRadius, node.Attr.YRadius, new MsaglPoint())
                : CurveFactory.CreateRectangle(width, height, new MsaglPoint());
            node.GeometryNode = new GeometryNode(boundary, node);
            geometry.Nodes.Add(node.GeometryNode);
        }

        foreach (var edge in drawingGraph.Edges)
        {
            edge.GeometryEdge = new GeometryEdge(edge.SourceNode.GeometryNode, edge.TargetNode.GeometryNode)
            {
                UserData = edge,
                LineWidth = edge.Attr.LineWidth
            };
            if (edge.Attr.ArrowheadAtTarget != ArrowStyle.None)
            {
                edge.GeometryEdge.EdgeGeometry.TargetArrowhead = new Arrowhead();
            }

            geometry.Edges.Add(edge.GeometryEdge);
        }

        return geometry;
    }

    private static Size MeasureLabel(Microsoft.Msagl.Drawing.Label label)
    {
        var text = new FormattedText(label.Text ?? string.Empty, CultureInfo.CurrentUICulture, FlowDirection.LeftToRight,
                                     new Typeface(SystemFonts.MessageFontFamily.Source), label.FontSize, Brushes.Black, 1.0);
        return new Size(Math.Max(text.WidthIncludingTrailingWhitespace, 1), Math.Max(text.Height, 1));
    }

    private void Draw(DrawingGraph drawingGraph)
    {
        GraphCanvas.Children.Clear();
        if (panel != null)
        {
            panel.Background = ToBrush(drawingGraph.Attr.BackgroundColor);
        }

        foreach (var edge in drawingGraph.Edges)
        {
            var curve = edge.GeometryEdge?.Curve;
            if (curve == null)
            {
                continue;
            }

            var viewerEdge = new ViewerObject(edge);
            var stroke = ToBrush(edge.Attr.Color);
            GraphCanvas.Children.Add(new WpfPath
            {
                Data = ToGeometry(curve),
                Stroke = stroke,
                StrokeThickness = edge.Attr.LineWidth,
                Tag = viewerEdge
            });
            var arrowhead = edge.GeometryEdge.EdgeGeometry.TargetArrowhead;
            if (arrowhead != null)
            {
                GraphCanvas.Children.Add(new WpfPath
                {
                    Data = ArrowheadGeometry(curve.End, arrowhead.TipPosition, arrowhead.Width),
                    Fill = stroke,
                    Tag = viewerEdge
                });
            }
        }

        foreach (var node in drawingGraph.Nodes)
        {
            var geometryNode = node.GeometryNode;
            var viewerNode = new ViewerObject(node);
            GraphCanvas.Children.Add(new WpfPath
            {
                Data = ToGeometry(geometryNode.BoundaryCurve),
                Fill = ToBrush(node.Attr.FillColor),
                Stroke = ToBrush(node.Attr.Color),
                StrokeThickness = node.Attr.LineWidth,
                Tag = viewerNode
            });

            // The label is flipped back upright against the canvas's Y mirror: its top edge sits at
            // the upper end of the label box in layout coordinates.
            var size = labelSizes[node];
            var label = new TextBlock
            {
                Text = node.Label.Text,
                FontSize = node.Label.FontSize,
                Foreground = ToBrush(node.Label.FontColor),
                TextAlignment = TextAlignment.Center,
                Width = size.Width,
                IsHitTestVisible = false,
                RenderTransform = new ScaleTransform(1, -1)
            };
            Canvas.SetLeft(label, geometryNode.Center.X - size.Width / 2);
            Canvas.SetTop(label, geometryNode.Center.Y + size.Height / 2);
            GraphCanvas.Children.Add(label);
        }
    }

    private static Geometry ArrowheadGeometry(MsaglPoint start, MsaglPoint tip, double width)
    {
        var direction = tip - start;
        if (direction.Length < 1e-9)
        {
            return Geometry.Empty;
        }

        var side = direction.Rotate90Ccw().Normalize() * (width / 2);
        var figure = new PathFigure { StartPoint = ToPoint(start + side), IsClosed = true, IsFilled = true };
        figure.Segments.Add(new System.Windows.Media.LineSegment(ToPoint(tip), true));
        figure.Segments.Add(new System.Windows.Media.LineSegment(ToPoint(start - side), true));
        return new PathGeometry(new[] { figure });
    }

    private static Geometry ToGeometry(ICurve curve)
    {
        if (curve is RoundedRect roundedRect)
        {
            curve = roundedRect.Curve;
        }

        var figure = new PathFigure { StartPoint = ToPoint(curve.Start), IsFilled = true };
        AddSegments(figure, curve);
        figure.IsClosed = curve is Polyline { Closed: true } || (curve.Start - curve.End).Length < 1e-6;
        return new PathGeometry(new[] { figure });
    }

    private static void AddSegments(PathFigure figure, ICurve curve)
    {
        switch (curve)
        {
            case Curve composite:
                foreach (var segment in composite.Segments)
                {
                    AddSegments(figure, segment);
                }

                break;
            case Microsoft.Msagl.Core.Geometry.Curves.LineSegment line:
                figure.Segments.Add(new System.Windows.Media.LineSegment(ToPoint(line.End), true));
                break;
            case CubicBezierSegment bezier:
                figure.Segments.Add(new BezierSegment(ToPoint(bezier.B(1)), ToPoint(bezier.B(2)), ToPoint(bezier.B(3)), true));
                break;
            case Polyline polyline:
                figure.Segments.Add(new PolyLineSegment(polyline.PolylinePoints.Skip(1).Select(p => ToPoint(p.Point)), true));
                break;
            default:
                // Arcs and other curves are drawn through points sampled along their parameter.
                const int samples = 16;
                var points = Enumerable.Range(1, samples)
                                       .Select(i => ToPoint(curve[curve.ParStart + (curve.ParEnd - curve.ParStart) * i / samples]));
                figure.Segments.Add(new PolyLineSegment(points, true));
                break;
        }
    }

    private static Point ToPoint(MsaglPoint point) => new(point.X, point.Y);

    private static Brush ToBrush(Microsoft.Msagl.Drawing.Color color)
    {
        var brush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(color.A, color.R, color.G, color.B));
        brush.Freeze();
        return brush;
    }

    private MsaglMouseEventArgs ToMsaglArgs(MouseEventArgs e)
    {
        var position = e.GetPosition(panel);
        return new MsaglMouseEventArgs((int)position.X, (int)position.Y, e.RightButton == MouseButtonState.Pressed);
    }

    private void OnPanelMouseDown(object sender, MouseButtonEventArgs e)
    {
        MouseDown?.Invoke(this, ToMsaglArgs(e));
        if (e.ChangedButton == MouseButton.Left && ObjectUnderMouseCursor == null
            && GraphCanvas.RenderTransform is MatrixTransform mt)
        {
            panStart = e.GetPosition(panel);
            panStartMatrix = mt.Matrix;
            panel.CaptureMouse();
        }
    }

    private void OnPanelMouseUp(object sender, MouseButtonEventArgs e)
    {
        MouseUp?.Invoke(this, ToMsaglArgs(e));
        if (panStart != null && e.ChangedButton == MouseButton.Left)
        {
            panStart = null;
            panel.ReleaseMouseCapture();
        }
    }

    private void OnPanelMouseMove(object sender, MouseEventArgs e)
    {
        if (panStart is { } start)
        {
            var delta = e.GetPosition(panel) - start;
            var m = panStartMatrix;
            m.Translate(delta.X, delta.Y);
            GraphCanvas.RenderTransform = new MatrixTransform(m);
        }
        else
        {
            SetObjectUnderMouseCursor((e.OriginalSource as FrameworkElement)?.Tag as IViewerObject);
        }

        MouseMove?.Invoke(this, ToMsaglArgs(e));
    }

    private void OnPanelMouseWheel(object sender, MouseWheelEventArgs e)
    {
        var factor = e.Delta > 0 ? WheelZoomStep : 1 / WheelZoomStep;
        ZoomAbout(ZoomFactor * factor, e.GetPosition(GraphCanvas));
        e.Handled = true;
    }

    private void SetObjectUnderMouseCursor(IViewerObject viewerObject)
    {
        if (ReferenceEquals(viewerObject?.DrawingObject, ObjectUnderMouseCursor?.DrawingObject))
        {
            return;
        }

        ObjectUnderMouseCursor = viewerObject;
        ObjectUnderMouseCursorChanged?.Invoke(this, new ObjectUnderMouseCursorChangedEventArgs());
    }

    private sealed class ViewerObject : IViewerObject
    {
        public ViewerObject(IDrawingObject drawingObject)
        {
            DrawingObject = drawingObject;
        }

        public IDrawingObject DrawingObject { get; }
    }
}
