/*
 * Turns a provenance tree into an MSAGL drawing graph with a layered Sugiyama layout and spline
 * edges. The constructor builds the graph once, so Graph never changes afterwards. BuildNode walks
 * the tree depth-first and gives each distinct node an id "n0", "n1", and so on. It remembers
 * visited nodes, so a node reached twice is drawn once with several incoming edges. Labels and
 * colors depend on the node kind and on whether the node is the root.
 */
namespace Vallavan.Prism.Mvvm.ViewModels.Al.Module;

using System.Collections.Generic;
using Microsoft.Msagl.Core.Layout;
using Microsoft.Msagl.Core.Routing;
using Microsoft.Msagl.Drawing;
using Microsoft.Msagl.Layout.Layered;

public sealed class ProvenanceGraphViewModel : IUnchanging
{
    public ProvenanceGraphViewModel(string propertyName, ProvenanceNodeViewModel root)
    {
        PropertyName = propertyName;
        Graph = BuildGraph(root);
    }

    public string PropertyName { get; }
    /// <summary>
    /// E.g. property name "Version" gives the title "Provenance — Version".
    /// </summary>
    public string WindowTitle => "Provenance — " + PropertyName;

    public Microsoft.Msagl.Drawing.Graph Graph { get; }

    private Microsoft.Msagl.Drawing.Graph BuildGraph(ProvenanceNodeViewModel root)
    {
        var graph = new Microsoft.Msagl.Drawing.Graph
        {
            Attr =
            {
                BackgroundColor = Microsoft.Msagl.Drawing.Color.Transparent
            },
            LayoutAlgorithmSettings = new SugiyamaLayoutSettings
            {
                EdgeRoutingSettings =
                {
                    EdgeRoutingMode = EdgeRoutingMode.SugiyamaSplines
                }
            }
        };

        // Keyed by view model instance. ProvenanceNodeViewModel does not override equality, so two
        // separate nodes with identical text still get separate boxes.
        var visited = new Dictionary<ProvenanceNodeViewModel, string>();
        BuildNode(graph, root, visited, isRoot: true);

        return graph;
    }

    /// <summary>
    /// Counter behind the node ids. Each instance builds only one graph, so ids start at "n0" for
    /// every graph.
    /// </summary>
    private int _nextId;

    private string BuildNode(Microsoft.Msagl.Drawing.Graph graph, ProvenanceNodeViewModel vm,
        Dictionary<ProvenanceNodeViewModel, string> visited, bool isRoot = false)
    {
        // A node seen before returns its existing id, and the caller only adds one more edge to
        // it.
        if (visited.TryGetValue(vm, out var existingId))
        {
            return existingId;
        }

        var id = $"n{_nextId++}";
        // Recorded before the children are visited, so a path that leads back to this node stops
        // at the lookup above instead of recursing again.
        visited[vm] = id;

        var node = graph.AddNode(id);
        node.LabelText = GetNodeLabel(vm, isRoot);
        ApplyNodeStyle(node, vm, isRoot);

        // Each edge runs from parent to child, so arrows point from a value toward the parts it
        // was built from.
        foreach (var child in vm.Children)
        {
            var childId = BuildNode(graph, child, visited);
            var edge = graph.AddEdge(id, childId);
            ApplyEdgeStyle(edge);
        }

        return id;
    }

    /// <summary>
    /// The root property shows "= value" and deeper properties show "→ value". Variable references
    /// also show their source in brackets, e.g. "$(ver)\n→ 1.0\n[environment variable]". Literals
    /// show only their display text, which is already quoted.
    /// </summary>
    private static string GetNodeLabel(ProvenanceNodeViewModel vm, bool isRoot) => vm.Kind switch
    {
        ProvenanceNodeKind.PropertyValue =>
            isRoot
                ? $"{vm.DisplayText}\n= {vm.Value}"
                : $"{vm.DisplayText}\n→ {vm.Value}",
        ProvenanceNodeKind.VariableRef =>
            $"{vm.DisplayText}\n→ {vm.Value}\n[{vm.SourceLabel}]",
        ProvenanceNodeKind.Literal =>
            vm.DisplayText,
        _ => vm.DisplayText
    };

    private static void ApplyNodeStyle(Microsoft.Msagl.Drawing.Node node, ProvenanceNodeViewModel vm, bool isRoot)
    {
        // Every node gets a rounded box with the same margin, whatever its kind.
        node.Attr.Shape = Shape.Box;
        node.Attr.XRadius = 4;
        node.Attr.YRadius = 4;
        node.Attr.LabelMargin = 8;

        // The root property gets a thicker border and a larger font. Variable references and
        // literals each get their own fill and border color, and literals also get a lighter
        // label.
        switch (vm.Kind)
        {
            case ProvenanceNodeKind.PropertyValue:
                if (isRoot)
                {
                    node.Attr.FillColor = new Microsoft.Msagl.Drawing.Color(230, 240, 255);
                    node.Attr.Color = new Microsoft.Msagl.Drawing.Color(60, 120, 216);
                    node.Attr.LineWidth = 2.0;
                    node.Label.FontColor = new Microsoft.Msagl.Drawing.Color(20, 20, 20);
                    node.Label.FontSize = 10;
                }
                else
                {
                    node.Attr.FillColor = new Microsoft.Msagl.Drawing.Color(245, 245, 255);
                    node.Attr.Color = new Microsoft.Msagl.Drawing.Color(120, 120, 200);
                    node.Label.FontColor = new Microsoft.Msagl.Drawing.Color(40, 40, 40);
                    node.Label.FontSize = 9;
                }
                break;

            case ProvenanceNodeKind.VariableRef:
                node.Attr.FillColor = new Microsoft.Msagl.Drawing.Color(255, 240, 230);
                node.Attr.Color = new Microsoft.Msagl.Drawing.Color(216, 120, 60);
                node.Label.FontColor = new Microsoft.Msagl.Drawing.Color(40, 40, 40);
                node.Label.FontSize = 9;
                break;

            case ProvenanceNodeKind.Literal:
                node.Attr.FillColor = new Microsoft.Msagl.Drawing.Color(245, 245, 245);
                node.Attr.Color = new Microsoft.Msagl.Drawing.Color(180, 180, 180);
                node.Label.FontColor = new Microsoft.Msagl.Drawing.Color(100, 100, 100);
                node.Label.FontSize = 9;
                break;
        }
    }


    private static void ApplyEdgeStyle(Microsoft.Msagl.Drawing.Edge edge)
    {
        // All edges share one gray color and a normal arrowhead at the child end.
        edge.Attr.Color = new Microsoft.Msagl.Drawing.Color(150, 150, 150);
        edge.Attr.ArrowheadAtTarget = ArrowStyle.Normal;
    }
}
