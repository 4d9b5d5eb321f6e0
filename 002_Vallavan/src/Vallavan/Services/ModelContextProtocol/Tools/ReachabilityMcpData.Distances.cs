/*
 * Computes reachability distance maps, from graph node id to hop count, for a tree of reachability
 * expressions, using function objects that plug into the F# async machinery. EvaluateThunk
 * branches on the expression kind. A leaf resolves a path URI to a graph node and searches from
 * it. An 'or' evaluates every child and hands the list to a merge continuation. An 'and' evaluates
 * its non-negated children first and combines them with the negated ones afterwards. DistanceStep,
 * MinDistanceMerger and FurthestIntersector fold search steps and maps into distances, and
 * failures travel as a Result carrying an McpError and an optional message.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Graph;
using Vallavan.Index.Symbol;
using Vallavan.License;
using Vallavan.Services.ModelContextProtocol.Data;
using Vallavan.Syntax.PrismPath;
using System;
using System.Diagnostics;
using System.Threading;

namespace Vallavan.Services.ModelContextProtocol.Tools;

public static partial class ReachabilityMcpData
{
    /// <summary>
    /// Completes an async activation with a prebuilt result, either a list of distance maps or an
    /// error; nothing is computed when it is invoked.
    /// </summary>
    [Serializable]
    internal sealed class SuccessResultReturn :
        FSharpFunc<
            AsyncActivation<
                FSharpResult<
                    FSharpList<FSharpMap<int, int>>,
                    Tuple<McpError, FSharpOption<string>>>>,
        AsyncReturn>
    {
        /// <summary>
        /// The result handed back on every invocation, set once by the constructor.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpResult<
            FSharpList<FSharpMap<int, int>>,
            Tuple<McpError, FSharpOption<string>>> value;

        [DebuggerNonUserCode]
        internal SuccessResultReturn(
            FSharpResult<
                FSharpList<FSharpMap<int, int>>,
                Tuple<McpError, FSharpOption<string>>> value)
        {
            this.value = value;
        }

        /// <summary>
        /// Sends the stored value down the activation's success path, so the waiting continuation
        /// receives it unchanged, whether it is Ok maps or an Error.
        /// </summary>
        public override AsyncReturn Invoke(
            AsyncActivation<
                FSharpResult<
                    FSharpList<FSharpMap<int, int>>,
                    Tuple<McpError, FSharpOption<string>>>> ctxt)
        {
            return
                AsyncActivation<
                    FSharpResult<
                        FSharpList<FSharpMap<int, int>>,
                        Tuple<McpError, FSharpOption<string>>>>
                .Success(ctxt, value);
        }
    }

    /// <summary>
    /// Behaves exactly like SuccessResultReturn: invoking it completes the context successfully
    /// with the captured result.
    /// </summary>
    [Serializable]
    internal sealed class SuccessResultReturnDuplicate :
        FSharpFunc<
            AsyncActivation<
                FSharpResult<
                    FSharpList<FSharpMap<int, int>>,
                    Tuple<McpError, FSharpOption<string>>>>,
        AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpResult<
            FSharpList<FSharpMap<int, int>>,
            Tuple<McpError, FSharpOption<string>>> value;

        [DebuggerNonUserCode]
        internal SuccessResultReturnDuplicate(
            FSharpResult<
                FSharpList<FSharpMap<int, int>>,
                Tuple<McpError, FSharpOption<string>>> value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(
            AsyncActivation<
                FSharpResult<
                    FSharpList<FSharpMap<int, int>>,
                    Tuple<McpError, FSharpOption<string>>>> ctxt)
        {
            return
                AsyncActivation<
                    FSharpResult<
                        FSharpList<FSharpMap<int, int>>,
                        Tuple<McpError, FSharpOption<string>>>>
                .Success(ctxt, value);
        }
    }

    /// <summary>
    /// Folder that turns a sequence of graph search steps into a map from each reached node to the
    /// smallest depth it was reached at, leaving out the start node.
    /// </summary>
    [Serializable]
    internal sealed class DistanceStep :
        OptimizedClosures.FSharpFunc<
            FSharpMap<int, int>,
            GraphSearchStep,
            FSharpMap<int, int>>
    {
        /// <summary>
        /// Picks which end of each traversed edge counts as the reached node: Out uses the target,
        /// and every other direction uses the source.
        /// </summary>
        public FlowDirection direction;

        /// <summary>
        /// Node the search started from; it is never written into the map, so it stays absent
        /// rather than appearing with distance zero.
        /// </summary>
        public int originNode;

        [DebuggerNonUserCode]
        internal DistanceStep(
            FlowDirection direction,
            int originNode)
        {
            this.direction = direction;
            this.originNode = originNode;
        }

        public override FSharpMap<int, int> Invoke(
            FSharpMap<int, int> distances,
            GraphSearchStep step)
        {
            // Frontier steps carry no edge and return the map as is; only Traversal steps can add
            // or lower a distance.
            if (step is GraphSearchStep.FrontierNode)
            {
            }
            else
            {
                var traversal = (GraphSearchStep.Traversal)step;
                var targetNode = traversal.targetNode;
                var sourceNode = traversal.sourceNode;
                var depth = traversal.depth;
                int i;
                // An Out search walks forward, so the newly reached node is the edge target; the
                // default branch takes the source for any other direction.
                switch (direction)
                {
                    case FlowDirection.Out:
                        i = targetNode;
                        break;
                    default:
                        i = sourceNode;
                        break;
                }

                var node = i;
                // Edges that lead back to the origin are ignored, so cycles never give the origin
                // an entry.
                if (node == originNode)
                {
                    return distances;
                }

                var known = MapModule.TryFind(node, distances);
                if (known != null)
                {
                    // Keeps the minimum. With {7→2}, a step reaching 7 at depth 3 returns the map
                    // unchanged, while one at depth 1 produces {7→1}. An equal depth also keeps
                    // the existing entry.
                    if (known.Value <= depth)
                    {
                        return distances;
                    }
                }

                // FSharpMap is immutable, so Add returns a new map with the entry inserted or
                // overwritten, and the fold must carry the returned value forward.
                return distances.Add(node, depth);
            }

            return distances;
        }
    }

    /// <summary>
    /// Three-argument folder over (node, distance) pairs that merges them into an accumulator,
    /// keeping the smaller distance when a node is already present.
    /// </summary>
    [Serializable]
    internal sealed class MinDistanceMerger :
        OptimizedClosures.FSharpFunc<
            FSharpMap<int, int>,
            int,
            int,
            FSharpMap<int, int>>
    {
        [DebuggerNonUserCode]
        internal MinDistanceMerger()
        {
        }

        public override FSharpMap<int, int> Invoke(
            FSharpMap<int, int> acc,
            int node,
            int distance)
        {
            // Example: with acc {4→3}, folding (4,1) gives {4→1}, folding (4,5) leaves {4→3}, and
            // folding (9,2) adds {9→2}.
            var known = MapModule.TryFind(node, acc);
            if (known != null)
            {
                if (known.Value <= distance)
                {
                    return acc;
                }
            }

            return acc.Add(node, distance);
        }

        /// <summary>
        /// The merger holds no state, so one shared instance serves every fold.
        /// </summary>
        internal static readonly MinDistanceMerger
            SharedMinMerger = new();

    }

    /// <summary>
    /// Folder that intersects the folded map with right. Nodes missing from right are dropped, and
    /// nodes found in both keep the larger of their two distances.
    /// </summary>
    [Serializable]
    internal sealed class FurthestIntersector :
        OptimizedClosures.FSharpFunc<
            FSharpMap<int, int>,
            int,
            int,
            FSharpMap<int, int>>
    {
        /// <summary>
        /// Map that each folded entry is looked up in; only nodes found here reach the accumulator.
        /// </summary>
        public FSharpMap<int, int> right;

        [DebuggerNonUserCode]
        internal FurthestIntersector(
            FSharpMap<int, int> right)
        {
            this.right = right;
        }

        public override FSharpMap<int, int> Invoke(
            FSharpMap<int, int> acc,
            int node,
            int distance)
        {
            // Example: folding {1→2, 3→1} into an empty accumulator against right {1→5} gives
            // {1→5}, because node 3 is absent from right and is skipped.
            var other = MapModule.TryFind(node, right);
            if (other != null)
            {
                var value = other.Value;
                // Takes the greater distance, so a shared node reports the farther of its two
                // distances; on a tie both values are the same.
                return acc.Add(node, (distance >= value) ? distance : value);
            }

            return acc;
        }
    }

    [Serializable]
    internal sealed partial class ExcludedNodePredicate :
        OptimizedClosures.FSharpFunc<int, int, bool>
    {
        /// <summary>
        /// Map captured at construction, for use by this predicate over two integers.
        /// </summary>
        public FSharpMap<int, int> excludedMap;

        [DebuggerNonUserCode]
        internal ExcludedNodePredicate(
            FSharpMap<int, int> excludedMap)
        {
            this.excludedMap = excludedMap;
        }
    }

    /// <summary>
    /// Deferred evaluator for one ReachabilityExpr node. Invoking it with unit picks a computation
    /// by the expression's tag and returns it unstarted; when run, it yields either a node→distance
    /// map or an McpError with an optional message.
    /// </summary>
    [Serializable]
    internal sealed class EvaluateThunk :
        FSharpFunc<
                Unit,
            FSharpAsync<
                FSharpResult<
                    FSharpMap<int, int>,
                    Tuple<McpError, FSharpOption<string>>>>>
    {
        /// <summary>
        /// The symbol index, graph service and cancellation token are passed unchanged to every
        /// child evaluator and to the leaf resolver.
        /// </summary>
        public WorkspaceSymbolIndex symbols;

        public ICodeGraphService graphService;

        public CancellationToken ct;

        /// <summary>
        /// The expression being evaluated; its tag selects the branch in Invoke.
        /// </summary>
        public ReachabilityExpr expr;

        [DebuggerNonUserCode]
        internal EvaluateThunk(
            WorkspaceSymbolIndex symbols,
            ICodeGraphService graphService,
            CancellationToken ct,
            ReachabilityExpr expr)
        {
            this.symbols = symbols;
            this.graphService = graphService;
            this.ct = ct;
            this.expr = expr;
        }

        public override
        FSharpAsync<
            FSharpResult<
                FSharpMap<int, int>,
                Tuple<McpError, FSharpOption<string>>>>
        Invoke(
            Unit unitVar)
        {
            switch (expr.Tag)
            {
                case ReachabilityExpr.Tags.Leaf:
                    {
                        // Delay defers LeafNodeResolver, so path parsing and node lookup happen
                        // only when the async runs, not when the thunk is invoked.
                        var leafComputation =
                            ExtraTopLevelOperators.DefaultAsyncBuilder
                              .Delay(new LeafNodeResolver(
                                        symbols,
                                        graphService,
                                        ct,
                                        ((ReachabilityExpr.Leaf)expr)._prismPathUri,
                                        ((ReachabilityExpr.Leaf)expr)._direction));
                        // TryWithComputation catches exceptions thrown while the leaf is resolved
                        // or searched, and the async built by MapEvalException handles them, so
                        // they do not escape this computation.
                        return AsyncPrimitives.MakeAsync(
                                new TryWithComputation(leafComputation));
                    }
                case ReachabilityExpr.Tags.Or:
                    {
                        var or = (ReachabilityExpr.Or)expr;
                        var children = or._children;
                        // Every child of an 'or' is evaluated by OrChildEvaluator with the same
                        // dependencies, and evalChildren produces the async list of child results.
                        var childResults =
                            evalChildren(
                                new OrChildEvaluator(
                                    symbols,
                                    graphService,
                                    ct),
                                children);

                        // BindListContinuation waits for the child results and then passes the
                        // whole list to MergeNearestMapsContinuation.
                        return
                            AsyncPrimitives.MakeAsync(
                                new BindListContinuation(childResults, MergeNearestMapsContinuation.Instance));
                    }
                case ReachabilityExpr.Tags.And:
                    {
                        var and = (ReachabilityExpr.And)expr;
                        var children = and._children;
                        // Splits the children into two groups. Filter keeps those that are not
                        // negated, for immediate evaluation, while Choose picks the negated ones
                        // through NegatedChildSelector.
                        var positiveChildren =
                            ListModule.Filter(
                                NonNegatedChildPredicate.Instance,
                                children);

                        var negatedChildren =
                            ListModule.Choose(NegatedChildSelector.Instance, children);

                        // Only the positive children are evaluated at this point. The negated ones
                        // are handed, still unevaluated, to the continuation together with the
                        // dependencies it needs.
                        var childResults =
                            evalChildren(
                                new AndChildEvaluator(
                                    symbols,
                                    graphService,
                                    ct),
                                positiveChildren);

                        // The continuation receives the positive children's results once
                        // AndCombineComputation has them, and it also holds the negated children.
                        var continuation = new ChildrenIntersectionContinuation(symbols, graphService, ct, negatedChildren);
                        return
                            AsyncPrimitives.MakeAsync(
                                    new AndCombineComputation(
                                        childResults,
                                        continuation));
                    }
                // Any tag other than Leaf, Or or And ends up here. A 'not' outside an 'and'
                // therefore yields an InvalidRequest error instead of a distance map.
                default:
                    {
                        var error =
                            FSharpResult<
                                FSharpMap<int, int>,
                                Tuple<McpError, FSharpOption<string>>>
                              .NewError(
                                    new Tuple<McpError, FSharpOption<string>>(
                                        McpError.InvalidRequest,
                                        FSharpOption<string>
                                          .Some("A 'not' node is only valid as a direct child of an 'and' node.")));

                        // The error is wrapped in InvalidNotComputation so this branch returns an
                        // async, like the others do, without touching the graph.
                        return
                            AsyncPrimitives.MakeAsync(
                                new InvalidNotComputation(error));
                    }
            }
        }
    }

    /// <summary>
    /// Exception handler for TryWith. It returns Some for every exception, so each one is handled
    /// by the async that MapEvalException builds for it.
    /// </summary>
    [Serializable]
    internal sealed class ExceptionToNoneHandler :
        FSharpFunc<
            Exception,
            FSharpOption<
                FSharpAsync<
                    FSharpResult<
                        FSharpMap<int, int>,
                        Tuple<
                            McpError,
                            FSharpOption<string>>>>>>
    {
        [DebuggerNonUserCode]
        internal ExceptionToNoneHandler()
        {
        }

        public override
        FSharpOption<
            FSharpAsync<
                FSharpResult<
                    FSharpMap<int, int>,
                    Tuple<
                        McpError,
                        FSharpOption<string>>>>>
        Invoke(
            Exception x)
        {
            return
                FSharpOption<
                    FSharpAsync<
                        FSharpResult<
                            FSharpMap<int, int>,
                            Tuple<
                                McpError,
                                FSharpOption<string>>>>>
              .Some(
                    MapEvalException(x));
        }

        /// <summary>
        /// The handler is stateless, so every TryWithComputation reuses this single instance.
        /// </summary>
        internal static readonly ExceptionToNoneHandler
            SharedExceptionHandler = new();

    }

    /// <summary>
    /// Async step that runs the computation inside AsyncPrimitives.TryWith, using the shared
    /// exception handler and continuing into the given activation.
    /// </summary>
    [Serializable]
    internal sealed class TryWithComputation :
        FSharpFunc<
            AsyncActivation<
                FSharpResult<
                    FSharpMap<int, int>,
                    Tuple<McpError, FSharpOption<string>>>>,
        AsyncReturn>
    {
        /// <summary>
        /// The delayed leaf computation whose exceptions are caught.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<
            FSharpResult<
                FSharpMap<int, int>,
                Tuple<McpError, FSharpOption<string>>>> computation;

        [DebuggerNonUserCode]
        internal TryWithComputation(
            FSharpAsync<
                FSharpResult<
                    FSharpMap<int, int>,
                    Tuple<McpError, FSharpOption<string>>>> computation)
        {
            this.computation = computation;
        }

        public override
        AsyncReturn
        Invoke(
             AsyncActivation<
                FSharpResult<
                    FSharpMap<int, int>,
                    Tuple<McpError, FSharpOption<string>>>> ctxt)
        {
            var tryWith = AsyncPrimitives.TryWith(ctxt, computation, ExceptionToNoneHandler.SharedExceptionHandler);
            return tryWith;
        }
    }

    /// <summary>
    /// Resolves a leaf's path URI to a graph node id, then runs a distance search from that node in
    /// the leaf's direction.
    /// </summary>
    [Serializable]
    internal sealed class LeafNodeResolver :
        FSharpFunc<
                Unit,
            FSharpAsync<
                FSharpResult<
                    FSharpMap<int, int>,
                    Tuple<McpError, FSharpOption<string>>>>>
    {
        public WorkspaceSymbolIndex symbols;

        public ICodeGraphService graphService;

        public CancellationToken ct;

        /// <summary>
        /// May be null; Invoke substitutes an empty string before parsing.
        /// </summary>
        public string prismPathUri;

        public FlowMcpData.FlowDirection direction;

        [DebuggerNonUserCode]
        internal LeafNodeResolver(
            WorkspaceSymbolIndex symbols,
            ICodeGraphService graphService,
            CancellationToken ct,
            string prismPathUri,
            FlowMcpData.FlowDirection direction)
        {
            this.symbols = symbols;
            this.graphService = graphService;
            this.ct = ct;
            this.prismPathUri = prismPathUri;
            this.direction = direction;
        }

        public override
        FSharpAsync<
            FSharpResult<
                FSharpMap<int, int>,
                Tuple<McpError, FSharpOption<string>>>>
        Invoke(
            Unit unitVar)
        {
            // string.Equals with a null second argument is true only when prismPathUri is null, so
            // parseUriString never receives null.
            var isNull = string.Equals(prismPathUri, default(string));
            var path = PrismPathModule.parseUriString(
                    isNull ? string.Empty : prismPathUri,
                    true);

            // The node lookup is asynchronous and yields a Result, so the search cannot begin
            // until it completes.
            var nodeResult =
                PrismToolServiceHelper
                 .getGraphNodeIdAsync(
                        path,
                        symbols,
                        graphService);

            var func =
                new DistanceSearchContinuation(
                    graphService,
                    ct,
                    direction);

            // BindDistanceContinuation runs the lookup and passes its Result, whether node id or
            // error, to DistanceSearchContinuation.
            return AsyncPrimitives.MakeAsync(new BindDistanceContinuation(nodeResult, func));
        }
    }

    [Serializable]
    internal sealed partial class DistanceSearchContinuation :
        FSharpFunc<
            FSharpResult<
                int,
                Tuple<McpError, FSharpOption<string>>>,
            FSharpAsync<
                FSharpResult<
                    FSharpMap<int, int>,
                    Tuple<McpError, FSharpOption<string>>>>>
    {
        /// <summary>
        /// The graph service, token and direction are captured so the continuation can search once
        /// the node-id Result arrives; it accepts the whole Result, including the error case.
        /// </summary>
        public ICodeGraphService graphService;

        public CancellationToken ct;

        public FlowMcpData.FlowDirection direction;

        [DebuggerNonUserCode]
        internal DistanceSearchContinuation(
            ICodeGraphService graphService,
            CancellationToken ct,
            FlowMcpData.FlowDirection direction)
        {
            this.graphService = graphService;
            this.ct = ct;
            this.direction = direction;
        }
    }
}
