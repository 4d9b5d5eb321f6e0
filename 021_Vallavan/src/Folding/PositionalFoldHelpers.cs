using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Semantics;
using Vallavan.Syntax;

namespace Folding;

/// <summary>
/// Helpers of the positional-node fold: a node for a syntax element that spans its positions and
/// holds the nodes found inside it, and the label a position is printed with.
/// </summary>
internal static class PositionalFoldHelpers
{
    /// <summary>
    /// One node at <paramref name="ctx"/> from the first position's start to the last position's
    /// stop, with the given nodes as its children (in order). An element without positions adds no
    /// node of its own: its children are passed on as they are.
    /// </summary>
    internal static IEnumerable<PositionalNode> SpanningNodes(NodePath ctx, IEnumerable<Position> p, IEnumerable<PositionalNode> children)
    {
        Position[] positions = p as Position[] ?? p.ToArray();
        if (positions.Length == 0)
            return children;
        PositionalNode node = new PositionalNode(ctx, positions[0], null, positions[positions.Length - 1], ListModule.OfSeq(children));
        return new[] { node };
    }

    /// <summary>"label line:column [start..stop)", e.g. <c>start 3:5 [40..52)</c>.</summary>
    internal static string PositionLabel(string label, Position position) =>
        label + " " + position.Line.ToString(CultureInfo.InvariantCulture) + ":" + position.Column.ToString(CultureInfo.InvariantCulture)
        + " [" + position.StartIndex.ToString(CultureInfo.InvariantCulture) + ".." + position.StopIndex.ToString(CultureInfo.InvariantCulture) + ")";
}
