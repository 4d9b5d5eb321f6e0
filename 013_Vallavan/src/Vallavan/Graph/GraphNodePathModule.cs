using System.Collections.Generic;
using System.Linq;
using Microsoft.FSharp.Core;

namespace Vallavan.Graph;

/// <summary>
/// Reads a node path from its bottom: the node the path was made for, then its containers up to
/// the module. A top-down path holds that node last, a bottom-up path first.
/// </summary>
[CompilationMapping(SourceConstructFlags.Module)]
public static class GraphNodePathModule
{
    /// <summary>The nodes from the bottom (the contextualized node) up to the top.</summary>
    public static IEnumerable<GraphNode> bottomUp(GraphNodePath path) =>
        path is GraphNodePath.BottomUp u ? u.Item : ((GraphNodePath.TopDown)path).Item.Reverse();

    /// <summary>The contextualized node itself; an empty path throws.</summary>
    public static GraphNode bottom(GraphNodePath path) => bottomUp(path).First();

    public static int bottomId(GraphNodePath path) => bottom(path).Id;
}
