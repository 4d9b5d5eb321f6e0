/*
 * Gives the reachability expression tree structural equality and ordering, and supplies the async
 * steps the evaluator chains together. These steps evaluate a list of children one after another,
 * combine the maps of negated children and remove their nodes from an intersection, and wrap a
 * bind or a ready result as an F# async computation. Expressions compare first by case tag, then
 * by their fields. The child steps pass on the first McpFailure they meet unchanged, so an error
 * in any child becomes the error of the whole.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Services.ModelContextProtocol.Data;
using McpFailure = System.Tuple<Vallavan.Services.ModelContextProtocol.Data.McpError, Microsoft.FSharp.Core.FSharpOption<string>>;
using DistanceMap = Microsoft.FSharp.Collections.FSharpMap<int, int>;

namespace Vallavan.Services.ModelContextProtocol.Tools;

// Structural equality and ordering of the expression tree, and the child and exclusion steps of
// the evaluator.
public static partial class ReachabilityMcpData
{
    public abstract partial class ReachabilityExpr
    {
        /// <summary>The case tags, in the order the cases are declared.</summary>
        public static class Tags
        {
            /// <summary>
            /// CompareTo subtracts these values, so reordering them changes how the cases sort.
            /// </summary>
            public const int Leaf = 0;
            public const int And = 1;
            public const int Or = 2;
            public const int Not = 3;
        }

        /// <summary>
        /// Passes GenericEqualityERComparer on to the child comparisons; leaves compare without it.
        /// </summary>
        public bool Equals(ReachabilityExpr obj) => Equals(obj, LanguagePrimitives.GenericEqualityERComparer);

        public bool Equals(ReachabilityExpr obj, IEqualityComparer comp)
        {
            // Equal tags are checked first, so the casts of obj to the same case below cannot
            // fail.
            if (obj is null || _tag != obj._tag)
                return false;
            switch (this)
            {
                case Leaf leaf:
                    var otherLeaf = (Leaf)obj;
                    // Leaf paths compare ordinally and case-sensitively, and two null paths are
                    // equal.
                    return string.Equals(leaf._prismPathUri, otherLeaf._prismPathUri) && leaf._direction == otherLeaf._direction;
                case And and:
                    return and._children.Equals(((And)obj)._children, comp);
                case Or or:
                    return or._children.Equals(((Or)obj)._children, comp);
                default:
                    // Only Not remains after the three cases above, so the fall-through casts both
                    // sides to Not.
                    return ((Not)this)._child.Equals(((Not)obj)._child, comp);
            }
        }

        public int CompareTo(object obj, IComparer comp)
        {
            // An object that is not a ReachabilityExpr fails this cast with InvalidCastException;
            // null casts to null and sorts below this.
            var other = (ReachabilityExpr)obj;
            if (other is null)
                return 1;
            // Different cases order by tag difference, so And against Not gives 1 - 3 = -2; the
            // same case goes on to CompareExprs.
            return _tag != other._tag ? _tag - other._tag : CompareExprs(this, other, comp);
        }
    }

    /// <summary>
    /// Compares two expressions of the same case field by field: a leaf by path, then direction; a
    /// combinator by its children in order. A null comparer means the generic one.
    /// </summary>
    internal static int CompareExprs(ReachabilityExpr left, ReachabilityExpr right, IComparer comp)
    {
        comp ??= LanguagePrimitives.GenericComparer;
        switch (left)
        {
            case ReachabilityExpr.Leaf leaf:
                var otherLeaf = (ReachabilityExpr.Leaf)right;
                // Leaves ignore comp: the path compares ordinally, and only on a tie does the
                // direction decide, by its numeric value.
                int byPath = string.CompareOrdinal(leaf._prismPathUri, otherLeaf._prismPathUri);
                return byPath != 0 ? byPath : ((int)leaf._direction).CompareTo((int)otherLeaf._direction);
            case ReachabilityExpr.And and:
                // Child lists compare element by element through comp.
                return and._children.CompareTo(((ReachabilityExpr.And)right)._children, comp);
            case ReachabilityExpr.Or or:
                return or._children.CompareTo(((ReachabilityExpr.Or)right)._children, comp);
            default:
                return ((ReachabilityExpr.Not)left)._child.CompareTo(((ReachabilityExpr.Not)right)._child, comp);
        }
    }

    /// <summary>Evaluates the children in order, one map each; the first error stops the walk.</summary>
    internal sealed partial class ChildEvaluator
    {
        /// <summary>
        /// evalOne evaluates a single expression; the children are taken in list order.
        /// </summary>
        internal ChildEvaluator(FSharpFunc<ReachabilityExpr, FSharpAsync<FSharpResult<DistanceMap, McpFailure>>> evalOne, FSharpList<ReachabilityExpr> children)
        {
            this.evalOne = evalOne;
            this.children = children;
        }

        public override FSharpAsync<FSharpResult<FSharpList<DistanceMap>, McpFailure>> Invoke(Unit unitVar)
        {
            var builder = ExtraTopLevelOperators.DefaultAsyncBuilder;
            // An empty list succeeds with no maps, and this case also ends the recursion.
            if (children.IsEmpty)
                return builder.Return(FSharpResult<FSharpList<DistanceMap>, McpFailure>.NewOk(FSharpList<DistanceMap>.Empty));
            FSharpList<ReachabilityExpr> tail = children.Tail;
            // The head is evaluated before the tail is started, so the children run one at a time.
            // For [a; b; c] with b failing, c is never evaluated and the result is b's error. On
            // success the head's map is consed onto the tail's maps, which keeps the list order.
            return builder.Bind(evalOne.Invoke(children.Head), FuncConvert.FromFunc((FSharpResult<DistanceMap, McpFailure> head) =>
                head.IsError
                    ? builder.Return(FSharpResult<FSharpList<DistanceMap>, McpFailure>.NewError(head.ErrorValue))
                    : builder.Bind(evalChildren(evalOne, tail), FuncConvert.FromFunc((FSharpResult<FSharpList<DistanceMap>, McpFailure> rest) =>
                        builder.Return(rest.IsError
                            ? rest
                            : FSharpResult<FSharpList<DistanceMap>, McpFailure>.NewOk(FSharpList<DistanceMap>.Cons(head.ResultValue, rest.ResultValue)))))));
        }
    }

    /// <summary>True for a node that no negated child reaches.</summary>
    internal sealed partial class ExcludedNodePredicate
    {
        /// <summary>
        /// The distance is ignored: only the node's membership in the excluded map decides.
        /// </summary>
        public override bool Invoke(int node, int distance) => !excludedMap.ContainsKey(node);
    }

    /// <summary>
    /// Removes from the intersection every node a negated child reaches; the remaining nodes keep
    /// their distances. An error of a negated child is passed on.
    /// </summary>
    internal sealed partial class ExcludeNodesContinuation
    {
        public override FSharpAsync<FSharpResult<DistanceMap, McpFailure>> Invoke(FSharpResult<FSharpList<DistanceMap>, McpFailure> negated)
        {
            var builder = ExtraTopLevelOperators.DefaultAsyncBuilder;
            if (negated.IsError)
                return builder.Return(FSharpResult<DistanceMap, McpFailure>.NewError(negated.ErrorValue));
            // The negated maps are folded with unionNearest, starting from an empty map; with no
            // negated children nothing is removed.
            DistanceMap excluded = MapModule.Empty<int, int>();
            foreach (DistanceMap map in negated.ResultValue)
                excluded = unionNearest(excluded, map);
            // Example: intersected {1→0, 2→1, 5→2} with negated maps {2→3} and {5→1} leaves {1→0}.
            // The kept distances come from intersected, never from the negated maps.
            return builder.Return(FSharpResult<DistanceMap, McpFailure>.NewOk(MapModule.Filter(new ExcludedNodePredicate(excluded), intersected)));
        }
    }

    /// <summary>Evaluates one (negated) child through the same recursive evaluator.</summary>
    internal sealed class ChildExprEvaluator : FSharpFunc<ReachabilityExpr, FSharpAsync<FSharpResult<DistanceMap, McpFailure>>>
    {
        /// <summary>
        /// The captured index, graph service and token are passed to evaluateAsync for every
        /// expression this evaluates, so all those evaluations share one cancellation token.
        /// </summary>
        public Vallavan.Index.Symbol.WorkspaceSymbolIndex symbols;
        public Vallavan.Graph.ICodeGraphService graphService;
        public System.Threading.CancellationToken ct;

        internal ChildExprEvaluator(Vallavan.Index.Symbol.WorkspaceSymbolIndex symbols, Vallavan.Graph.ICodeGraphService graphService, System.Threading.CancellationToken ct)
        {
            this.symbols = symbols;
            this.graphService = graphService;
            this.ct = ct;
        }

        public override FSharpAsync<FSharpResult<DistanceMap, McpFailure>> Invoke(ReachabilityExpr expr) => evaluateAsync(symbols, graphService, ct, expr);
    }

    /// <summary>Runs the children's evaluation, then hands its result to the binder.</summary>
    internal sealed class BindChildrenAsync : FSharpFunc<AsyncActivation<FSharpResult<DistanceMap, McpFailure>>, AsyncReturn>
    {
        public FSharpAsync<FSharpResult<FSharpList<DistanceMap>, McpFailure>> computation;
        public FSharpFunc<FSharpResult<FSharpList<DistanceMap>, McpFailure>, FSharpAsync<FSharpResult<DistanceMap, McpFailure>>> binder;

        internal BindChildrenAsync(FSharpAsync<FSharpResult<FSharpList<DistanceMap>, McpFailure>> computation, FSharpFunc<FSharpResult<FSharpList<DistanceMap>, McpFailure>, FSharpAsync<FSharpResult<DistanceMap, McpFailure>>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        /// <summary>
        /// AsyncPrimitives.Bind runs computation in the caller's async context and continues with
        /// binder on its result.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<FSharpResult<DistanceMap, McpFailure>> ctxt) =>
            AsyncPrimitives.Bind(ctxt, computation, binder);
    }

    /// <summary>Returns the error for a 'not' met outside an 'and'.</summary>
    internal sealed class InvalidNotComputation : FSharpFunc<AsyncActivation<FSharpResult<DistanceMap, McpFailure>>, AsyncReturn>
    {
        public FSharpResult<DistanceMap, McpFailure> value;

        internal InvalidNotComputation(FSharpResult<DistanceMap, McpFailure> value)
        {
            this.value = value;
        }

        /// <summary>
        /// Completes the async successfully with the stored result value, so the caller receives it
        /// as a returned result and not as an exception.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<FSharpResult<DistanceMap, McpFailure>> ctxt) =>
            AsyncActivation<FSharpResult<DistanceMap, McpFailure>>.Success(ctxt, value);
    }
}
