// Stand-in for AutomaticGraphLayout.Drawing (not served here): a drawing edge and its attributes.
namespace Microsoft.Msagl.Drawing;

public class Edge : IDrawingObject
{
    public Edge(Node sourceNode, Node targetNode)
    {
        SourceNode = sourceNode;
        TargetNode = targetNode;
    }

    public Node SourceNode { get; }
    public Node TargetNode { get; }
    public EdgeAttr Attr { get; } = new();

    /// <summary>The layout edge, set by the viewer; its Curve is what is drawn.</summary>
    public Microsoft.Msagl.Core.Layout.Edge GeometryEdge { get; set; }
}

public sealed class EdgeAttr
{
    public Color Color { get; set; } = Color.Black;
    public double LineWidth { get; set; } = 1;
    public ArrowStyle ArrowheadAtTarget { get; set; } = ArrowStyle.Normal;
}

public enum ArrowStyle
{
    None,
    Normal
}
