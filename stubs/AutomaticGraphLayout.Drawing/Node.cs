// Stand-in for AutomaticGraphLayout.Drawing (not served here): a drawing node, its attributes and label.
namespace Microsoft.Msagl.Drawing;

public class Node : IDrawingObject
{
    public Node(string id)
    {
        Id = id;
        Label = new Label(id);
    }

    public string Id { get; }
    public NodeAttr Attr { get; } = new();
    public Label Label { get; }

    public string LabelText
    {
        get => Label.Text;
        set => Label.Text = value;
    }

    /// <summary>The layout node, set by the viewer.</summary>
    public Microsoft.Msagl.Core.Layout.Node GeometryNode { get; set; }
}

public sealed class NodeAttr
{
    public Shape Shape { get; set; } = Shape.Box;
    public double XRadius { get; set; }
    public double YRadius { get; set; }
    public double LabelMargin { get; set; } = 1;
    public Color FillColor { get; set; } = Color.White;
    public Color Color { get; set; } = Color.Black;
    public double LineWidth { get; set; } = 1;
}

public sealed class Label
{
    public Label(string text)
    {
        Text = text;
    }

    public string Text { get; set; }
    public Color FontColor { get; set; } = Color.Black;
    public double FontSize { get; set; } = 12;
}

/// <summary>The node's outline; the viewer draws a box (rounded by XRadius and YRadius).</summary>
public enum Shape
{
    Box
}
