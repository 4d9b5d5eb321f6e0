using System.Collections.Immutable;
using System.Text;
using Vallavan.Graph;

namespace App.Comparison;

/// <summary>Text of a graph node path, for GraphNodePath.ToString.</summary>
internal static class GraphNodePathText
{
    /// <summary>Appends the path's nodes in order, one indented line each.</summary>
    internal static void AppendNodeLines(StringBuilder builder, ImmutableArray<GraphNode> nodes)
    {
        foreach (var node in nodes)
        {
            builder.Append("  ").AppendLine(node.ToString());
        }
    }
}
