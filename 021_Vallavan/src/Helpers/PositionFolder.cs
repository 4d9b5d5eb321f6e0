using System.Collections.Generic;
using Vallavan.Semantics;
using Vallavan.Syntax;

namespace Helpers
{
    /// <summary>
    /// The positional-node fold's node maker under the name the Folding closures call it by; the
    /// work is q.aoc.dlu's.
    /// </summary>
    internal static class PositionFolder
    {
        /// <summary>One node spanning the positions, holding the given nodes (see q.aoc.dlu).</summary>
        internal static IEnumerable<PositionalNode> dlu(NodePath ctx, IEnumerable<Position> p, IEnumerable<PositionalNode> children) => q.aoc.dlu(ctx, p, children);
    }
}
