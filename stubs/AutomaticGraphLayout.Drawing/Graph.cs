// Stand-in for AutomaticGraphLayout.Drawing (not served here): the drawing graph, written from its
// callers (ProvenanceGraphViewModel, PrismGraphControl and the graph viewer stand-in). Nodes are keyed by
// id; AddEdge creates the nodes it names when they are missing. GeometryGraph holds the layout that the
// viewer computes with the served AutomaticGraphLayout package.
using System.Collections.Generic;
using Microsoft.Msagl.Core.Layout;

namespace Microsoft.Msagl.Drawing;

public class Graph
{
    private readonly Dictionary<string, Node> nodeMap = new();
    private readonly List<Node> nodes = new();
    private readonly List<Edge> edges = new();

    public GraphAttr Attr { get; } = new();

    /// <summary>The layout settings the viewer uses; null lets the viewer choose a layered layout.</summary>
    public LayoutAlgorithmSettings LayoutAlgorithmSettings { get; set; }

    /// <summary>The laid-out geometry, set by the viewer after layout.</summary>
    public GeometryGraph GeometryGraph { get; set; }

    public IEnumerable<Node> Nodes => nodes;
    public IEnumerable<Edge> Edges => edges;
    public int NodeCount => nodes.Count;

    /// <summary>Returns the node with this id, creating it (labelled with its id) when missing.</summary>
    public Node AddNode(string id)
    {
        if (!nodeMap.TryGetValue(id, out var node))
        {
            node = new Node(id);
            nodeMap.Add(id, node);
            nodes.Add(node);
        }

        return node;
    }

    public Edge AddEdge(string source, string target)
    {
        var edge = new Edge(AddNode(source), AddNode(target));
        edges.Add(edge);
        return edge;
    }
}

public sealed class GraphAttr
{
    public Color BackgroundColor { get; set; } = Color.White;
}
