using Microsoft.Msagl.Core.Geometry.Curves;
using Microsoft.Msagl.WpfGraphControl;

namespace Vallavan.Prism.Mvvm;

/// <summary>
/// Sampled Bézier smoothing of the laid-out edges: each routed edge curve is sampled at even lengths
/// and replaced by a chain of cubic Bézier segments through the samples (Catmull-Rom tangents), so
/// that bends read as soft curves. The ends stay where the router put them, on the node boundary and
/// at the arrowhead base; straight edges are left as they are.
/// </summary>
public static class SmoothEdgeCurves
{
    private const int Samples = 12;

    public static void Apply(GraphViewer viewer)
    {
        if (viewer?.Graph is not { } graph)
        {
            return;
        }

        foreach (var edge in graph.Edges)
        {
            if (edge.GeometryEdge is { Curve: { } curve and not LineSegment } geometryEdge && curve.Length > 0)
            {
                geometryEdge.Curve = Smooth(curve);
            }
        }
    }

    private static Curve Smooth(ICurve curve)
    {
        var points = new Microsoft.Msagl.Core.Geometry.Point[Samples + 1];
        for (var i = 0; i <= Samples; i++)
        {
            points[i] = i == 0 ? curve.Start
                      : i == Samples ? curve.End
                      : curve[curve.GetParameterAtLength(curve.Length * i / Samples)];
        }

        var smooth = new Curve();
        for (var i = 0; i < Samples; i++)
        {
            var before = points[Math.Max(i - 1, 0)];
            var from = points[i];
            var to = points[i + 1];
            var after = points[Math.Min(i + 2, Samples)];
            smooth.AddSegment(new CubicBezierSegment(from, from + (to - before) / 6, to - (after - from) / 6, to));
        }

        return smooth;
    }
}
