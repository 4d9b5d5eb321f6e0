using System.Collections;
using System.Collections.Generic;
using Microsoft.FSharp.Core;
using Vallavan.Semantics;
using Vallavan.Syntax;

namespace Folding
{
    /// <summary>
    /// The lazy sequences CodeHelpers hands out over a node path; each enumeration walks the path
    /// again.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Module)]
    internal static class PathEnumerators
    {
        /// <summary>
        /// The path itself, then each parent up to and including Top.
        /// </summary>
        internal sealed class AncestorPathEnumerator : IEnumerable<NodePath>
        {
            readonly NodePath cursor;

            internal AncestorPathEnumerator(NodePath cursor, NodePath up, int pc, NodePath current) => this.cursor = cursor;

            public IEnumerator<NodePath> GetEnumerator()
            {
                for (FSharpValueOption<NodePath> next = FSharpValueOption<NodePath>.NewValueSome(cursor); next.IsSome; next = next.Item.TryUp)
                    yield return next.Item;
            }

            IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
        }

        /// <summary>
        /// The identifiers of the member-access chain the path stands in, outermost qualifier
        /// first: at the step of <c>A.B</c> inside <c>A.B.C</c> it gives A, B, C; at a scope access
        /// (<c>Codeunit::X</c>) the name right of it. Any other path gives nothing.
        /// </summary>
        internal sealed class PathIdentifierEnumerator : IEnumerable<Identifier>
        {
            readonly NodePath nodePath;

            internal PathIdentifierEnumerator(NodePath nodePath, int pc, Identifier current) => this.nodePath = nodePath;

            public IEnumerator<Identifier> GetEnumerator()
            {
                if (nodePath is NodePath.ScopeStep scope)
                {
                    foreach (var qualifier in Qualifiers(scope.Item.Node.Rhs))
                        yield return qualifier;
                    yield break;
                }
                if (nodePath is not NodePath.DotStep first)
                    yield break;
                foreach (var qualifier in Qualifiers(first.Item.Node.Lhs))
                    yield return qualifier;
                yield return first.Item.Node.Rhs;
                for (var up = first.Item.Up; up is NodePath.DotStep dot; up = dot.Item.Up)
                    yield return dot.Item.Node.Rhs;
            }

            static IEnumerable<Identifier> Qualifiers(Expression expression)
            {
                switch (expression)
                {
                    case Expression.Identifier name:
                        yield return name.Item;
                        break;
                    case Expression.BinaryOp { Item.Item2: BinaryOperator.Dot } dot:
                        foreach (var qualifier in Qualifiers(dot.Item.Item1))
                            yield return qualifier;
                        foreach (var qualifier in Qualifiers(dot.Item.Item3))
                            yield return qualifier;
                        break;
                }
            }

            IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
        }
    }
}
