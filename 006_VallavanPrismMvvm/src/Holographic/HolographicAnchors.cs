/*
 * Draws relation edges onto a WPF canvas once table cards and their column rows are on it.
 * HolographicRenderCtx supplies the canvas, a card element per table name, a row element per
 * (table, column) and a per-relation style callback. DrawAll groups relations by table pair and
 * draws one Bezier per pair from the source column row to the target column row. Each curve gets
 * endpoint dots, and an ×N badge when several relations share the pair. Positions come from
 * TransformToAncestor and ActualWidth/ActualHeight, so elements must already be children of the
 * canvas and laid out.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Shapes;
using Path = System.Windows.Shapes.Path;

namespace Vallavan.Prism.Mvvm.Holographic;

/// <summary>
/// Visual settings for one drawn edge; the defaults give a solid black 1.5-wide line with black
/// dots of radius 4.
/// </summary>
public sealed class HolographicEdgeStyle
{
    /// <summary>
    /// Thickness is the base width; DrawAll adds up to 2 more when several relations share a table
    /// pair.
    /// </summary>
    public Brush Stroke = Brushes.Black; public double Thickness = 1.5;

    /// <summary>
    /// A null dash array draws a solid line.
    /// </summary>
    public DoubleCollection Dash = null;

    public Effect Effect = null;

    public Brush ExitDot = Brushes.Black, EntryDot = Brushes.Black; public double DotRadius = 4;
}

public sealed class HolographicRenderCtx
{
    public Canvas Canvas;

    public Border BgLayer;

    /// <summary>
    /// Keys must match a relation's table and column names exactly; a missing row means that pair
    /// is not drawn.
    /// </summary>
    public Dictionary<(string Table, string Column), FrameworkElement> Rows = new Dictionary<(string, string), FrameworkElement>();

    public Dictionary<string, FrameworkElement> Cards = new Dictionary<string, FrameworkElement>();

    /// <summary>
    /// Called once per table pair, with the group's representative relation only.
    /// </summary>
    public System.Func<HolographicRelation, HolographicEdgeStyle> StyleOf = (HolographicRelation _) => new HolographicEdgeStyle();
}

internal static class HolographicFieldEdges
{
    /// <summary>
    /// Returns the element's top-left corner in canvas coordinates plus its rendered size;
    /// TransformToAncestor needs the canvas to be an ancestor of el.
    /// </summary>
    private static (Point topLeft, double w, double h) BoundsIn(Canvas canvas, FrameworkElement el)
    {
        var topLeft = el.TransformToAncestor(canvas).Transform(new Point(0, 0));
        return (topLeft, el.ActualWidth, el.ActualHeight);
    }

    public static void DrawAll(HolographicSchemaModel m, HolographicRenderCtx ctx)
    {
        var canvas = ctx.Canvas;
        // one visual edge per linked table pair, terminating on the related columns
        var groups = m.Relations
            .GroupBy(r => (r.FromTable, r.ToTable))
            .Select(g => { var list = g.ToList(); return (rep: list[list.Count / 2], all: list); });
        // The representative is the middle relation of each group (index Count/2, e.g. the second
        // of three), and it alone decides which column rows the edge joins and which style it
        // uses.
        foreach (var (rep, all) in groups)
        {
            // If either card or either of the representative's rows is missing, the whole pair is
            // skipped, even when other relations in the group have rows.
            if (!ctx.Cards.TryGetValue(rep.FromTable, out var fc) ||
                !ctx.Cards.TryGetValue(rep.ToTable, out var tc) ||
                !ctx.Rows.TryGetValue((rep.FromTable, rep.FromColumn), out var fr) ||
                !ctx.Rows.TryGetValue((rep.ToTable, rep.ToColumn), out var tr))
                continue;
            var s = ctx.StyleOf(rep);
            var (fcTL, fcw, fch) = BoundsIn(canvas, fc);
            var (tcTL, tcw, tch) = BoundsIn(canvas, tc);
            var (frTL, _, frh) = BoundsIn(canvas, fr);
            var (trTL, _, trh) = BoundsIn(canvas, tr);
            // exit/enter ON THE COLUMN that participates: right edge → left edge, row-to-row
            var fromCardCx = fcTL.X + fcw / 2;
            // The side is picked from card centers: if the target card's center is at or right of
            // the source's, the edge leaves the source's right edge and enters the target's left
            // edge; otherwise both sides are mirrored.
            var srcRight = tcTL.X + tcw / 2 >= fromCardCx;
            var exitX = srcRight ? fcTL.X + fcw : fcTL.X;
            var entryX = srcRight ? tcTL.X : tcTL.X + tcw;
            // Endpoints sit at the vertical middle of the participating column rows, not of the
            // cards.
            var exitY = frTL.Y + frh / 2;
            var entryY = trTL.Y + trh / 2;

            void Dot(Point p, Brush fill)
            {
                var d = new Ellipse { Width = s.DotRadius * 2, Height = s.DotRadius * 2, Fill = fill, Stroke = s.Stroke, StrokeThickness = 1 };
                Canvas.SetLeft(d, p.X - s.DotRadius);
                Canvas.SetTop(d, p.Y - s.DotRadius);
                canvas.Children.Add(d);
            }

            var count = all.Count;
            // Width grows with the number of relations: 1.5 + min(2, (count−1)·0.6), e.g. 1
            // relation gives 1.5, 3 give 2.7, and 5 or more are capped at 3.5.
            var dx = s.Thickness + System.Math.Min(2, (count - 1) * 0.6);
            var outward = srcRight ? 1 : -1;
            // Control points lie h = max(36, 0.45·|entryX−exitX|) horizontally outward from each
            // end, so the curve leaves and enters level; e.g. a 200-unit gap gives h = 90, while
            // short gaps still bend by 36.
            var h = System.Math.Max(36, System.Math.Abs(entryX - exitX) * 0.45);
            var c1 = new Point(exitX, exitY);
            var c2 = new Point(entryX, entryY);
            var p1 = new Point(exitX + outward * h, exitY);
            var p2 = new Point(entryX - outward * h, entryY);
            var fig = new PathFigure { StartPoint = c1, IsFilled = false };
            fig.Segments.Add(new BezierSegment(p1, p2, c2, true));
            var linePath = new Path { Data = new PathGeometry { Figures = { fig } }, Stroke = s.Stroke, StrokeThickness = dx, StrokeDashArray = s.Dash, Effect = s.Effect, StrokeStartLineCap = PenLineCap.Round, StrokeEndLineCap = PenLineCap.Round };
            canvas.Children.Add(linePath);
            // Dots are added after the path, so with equal ZIndex they render on top of the line
            // ends.
            Dot(c1, s.ExitDot); Dot(c2, s.EntryDot);
            if (count > 1)
            {
                // Cubic Bezier point at t = 0.5, with weights 1/8, 3/8, 3/8 and 1/8, so the badge
                // sits at the curve's midpoint.
                var mid = new Point(0.125 * c1.X + 0.375 * p1.X + 0.375 * p2.X + 0.125 * c2.X, 0.125 * c1.Y + 0.375 * p1.Y + 0.375 * p2.Y + 0.125 * c2.Y);
                var badge = new Border
                {
                    CornerRadius = new CornerRadius(8),
                    Background = new SolidColorBrush(Color.FromArgb(0xCC, 0x0F, 0x15, 0x30)),
                    BorderBrush = new SolidColorBrush(Color.FromArgb(0xAA, 0xA7, 0x8B, 0xFA)),
                    BorderThickness = new Thickness(1),
                    Padding = new Thickness(6, 1, 6, 1),
                    ToolTip = "FK columns: " + string.Join(", ", all.Select(x => x.FromColumn)),
                    Child = new TextBlock { Text = "×" + count, FontSize = 10, FontWeight = FontWeights.SemiBold, Foreground = new SolidColorBrush(Color.FromRgb(0xE0, 0xE7, 0xFF)), FontFamily = new FontFamily("Segoe UI Variable Text, Segoe UI") }
                };
                // Measuring with unlimited space sets DesiredSize before layout, which lets the
                // badge be centered on mid right away.
                badge.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                Canvas.SetLeft(badge, mid.X - badge.DesiredSize.Width / 2);
                Canvas.SetTop(badge, mid.Y - badge.DesiredSize.Height / 2);
                canvas.Children.Add(badge);
            }
        }
    }
}
