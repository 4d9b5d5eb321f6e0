using System.Collections.Generic;
using Vallavan.Semantics;
using Vallavan.Syntax;

namespace Helpers
{
    /// <summary>
    /// The positional-node fold's node maker under the name the Folding closures call it by; the
    /// work is Folding.PositionalFoldHelpers.SpanningNodes's.
    /// </summary>
    internal static class PositionFolder
    {
        /// <summary>One node spanning the positions, holding the given nodes (see Folding.PositionalFoldHelpers.SpanningNodes).</summary>
        internal static IEnumerable<PositionalNode> SpanningNodes(NodePath ctx, IEnumerable<Position> p, IEnumerable<PositionalNode> children) => Folding.PositionalFoldHelpers.SpanningNodes(ctx, p, children);
    }
}
