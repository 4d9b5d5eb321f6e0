/*
 * Supports a reachability tool over the code graph, whose query is a tree of leaf, 'or', 'and' and
 * 'not' nodes. validate checks the tree's shape before any evaluation, and resolveMinimalDirection
 * picks the direction used for minimality. Reachability results are maps from an int node key to a
 * hop count: distancesFromOrigin builds one from graph search steps, unionNearest merges two for
 * 'or', and intersectFurthest combines two for 'and'. The async entry points only wrap helper
 * objects in delayed F# computations, so no work runs until the async is started. Other helpers
 * collect leaf directions and paths, name and classify graph nodes, and turn path exceptions into
 * InvalidPath failures.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Threading;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Graph;
using Vallavan.Index.Symbol;
using Vallavan.Services.ModelContextProtocol.Data;
using Vallavan.Syntax.PrismPath;
using McpFailure = System.Tuple<Vallavan.Services.ModelContextProtocol.Data.McpError, Microsoft.FSharp.Core.FSharpOption<string>>;
using DistanceMap = Microsoft.FSharp.Collections.FSharpMap<int, int>;

namespace Vallavan.Services.ModelContextProtocol.Tools;

/// <summary>Additional MCP data for reachability (directional path-containment closure).</summary>
[RequireQualifiedAccess]
public static partial class ReachabilityMcpData
{
    /// <summary>
    /// Validate structural rules before any evaluation or document resolution.
    /// </summary>
    public static FSharpResult<Unit, McpFailure> validate(bool isDirectAndChild, ReachabilityExpr expr)
    {
        // The flag says whether expr sits directly under an 'and'; only that position may hold a
        // 'not'.
        switch (expr)
        {
            case ReachabilityExpr.Not node:
                if (isDirectAndChild)
                {
                    // The child is checked with false, so a nested 'not' fails: in And[Leaf,
                    // Not(Not Leaf)] the inner Not sees false and returns the error.
                    return validate(false, node.child);
                }
                return FSharpResult<Unit, McpFailure>.NewError(
                    new McpFailure(McpError.InvalidRequest, FSharpOption<string>.Some("A 'not' node is only valid as a direct child of an 'and' node.")));
            case ReachabilityExpr.Or node:
                if (node.children.IsEmpty)
                {
                    return FSharpResult<Unit, McpFailure>.NewError(
                        new McpFailure(McpError.InvalidRequest, FSharpOption<string>.Some("An 'or' node needs at least one child.")));
                }
                // Children of an 'or' are never direct 'and' children, so Or[Not x] is rejected
                // even when the 'or' itself sits inside an 'and'.
                return validateAll(false, node.children);
            case ReachabilityExpr.And node:
                // An 'and' with no children also fails here, because HasPositiveChild returns
                // false for an empty list.
                if (!HasPositiveChild(node.children))
                {
                    return FSharpResult<Unit, McpFailure>.NewError(
                        new McpFailure(McpError.InvalidRequest, FSharpOption<string>.Some("An 'and' node must contain at least one non-'not' child; 'not' has no bounded meaning without a positive sibling to subtract from.")));
                }
                // Only here do children get true, so And[Leaf, Not Leaf] passes while And[Not
                // Leaf] was already rejected above.
                return validateAll(true, node.children);
            default:
                // Leaves and any other node need no structural check.
                return FSharpResult<Unit, McpFailure>.NewOk(null);
        }
    }

    /// <summary>
    /// Validates the children in list order and stops at the first failure, so only the earliest
    /// error is reported. An empty list passes.
    /// </summary>
    internal static FSharpResult<Unit, McpFailure> validateAll(bool isDirectAndChild, FSharpList<ReachabilityExpr> children)
    {
        foreach (var child in children)
        {
            var result = validate(isDirectAndChild, child);
            if (result.IsError)
            {
                // The error value is wrapped again in a new result of the same type and returned
                // unchanged.
                return FSharpResult<Unit, McpFailure>.NewError(result.ErrorValue);
            }
        }
        return FSharpResult<Unit, McpFailure>.NewOk(null);
    }

    internal static FSharpAsync<FSharpResult<FSharpList<DistanceMap>, McpFailure>> evalChildren(
        FSharpFunc<ReachabilityExpr, FSharpAsync<FSharpResult<DistanceMap, McpFailure>>> evalOne,
        FSharpList<ReachabilityExpr> children)
    {
        // Delay defers the work: ChildEvaluator receives the per-child evaluator and the list, and
        // runs only when the async is started.
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FSharpResult<FSharpList<DistanceMap>, McpFailure>>(
            new ChildEvaluator(evalOne, children));
    }

    /// <summary>Map reachability flow direction onto the code graph query direction.</summary>
    public static Vallavan.License.FlowDirection toGraphDirection(FlowMcpData.FlowDirection direction)
    {
        // Translates between two separate FlowDirection enums that have the same In and Out
        // members.
        switch (direction)
        {
            case FlowMcpData.FlowDirection.In:
                return Vallavan.License.FlowDirection.In;
            case FlowMcpData.FlowDirection.Out:
                return Vallavan.License.FlowDirection.Out;
            default:
                // Any value other than In or Out, such as an undefined cast, throws instead of
                // picking a default.
                throw new ArgumentOutOfRangeException(nameof(direction));
        }
    }

    internal static DistanceMap distancesFromOrigin(Vallavan.License.FlowDirection direction, int originNode, System.Collections.Generic.IEnumerable<GraphSearchStep> steps)
    {
        // Folds the steps in sequence order into a map that starts empty; DistanceStep, given the
        // direction and origin node, decides how each step changes the map.
        return SeqModule.Fold<GraphSearchStep, DistanceMap>(
            new DistanceStep(direction, originNode), MapModule.Empty<int, int>(), steps);
    }

    /// <summary>Nearest first arrival on disjunction (OR).</summary>
    internal static DistanceMap unionNearest(DistanceMap left, DistanceMap right)
    {
        // Uses left as the starting map and folds every entry of right into it through the shared
        // merger.
        return MapModule.Fold<int, int, DistanceMap>(MinDistanceMerger.SharedMinMerger, left, right);
    }

    /// <summary>Furthest first arrival on containment (AND).</summary>
    internal static DistanceMap intersectFurthest(DistanceMap left, DistanceMap right)
    {
        // Starts from an empty map and visits only left's entries, with right held by the
        // intersector, so a key that appears only in right is never added by this fold.
        return MapModule.Fold<int, int, DistanceMap>(new FurthestIntersector(right), MapModule.Empty<int, int>(), left);
    }

    /// <summary>Evaluate reachability (hop count per reachable object).</summary>
    /// <param name="symbols">Workspace symbol index.</param>
    /// <param name="graphService">Code graph service.</param>
    /// <param name="ct">Cancellation.</param>
    /// <param name="expr">Parsed and validated reachability expression.</param>
    public static FSharpAsync<FSharpResult<DistanceMap, McpFailure>> evaluateAsync(
        WorkspaceSymbolIndex symbols, ICodeGraphService graphService, CancellationToken ct, ReachabilityExpr expr)
    {
        // Like evalChildren, this only builds a deferred computation; EvaluateThunk captures the
        // index, the graph service, the token and the expression until the async is started.
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FSharpResult<DistanceMap, McpFailure>>(
            new EvaluateThunk(symbols, graphService, ct, expr));
    }

    /// <summary>Map a graph node's leaf label to a flat object kind (defaults to 'other').</summary>
    public static ResultKind toResultKind(NodeLabel label)
    {
        switch (label)
        {
            case NodeLabel.Procedure:
                return ResultKind.Procedure;
            case NodeLabel.Trigger:
                return ResultKind.Trigger;
            case NodeLabel.StaticMethod:
                return ResultKind.StaticMethod;
            default:
                // Labels other than the three named ones map to RuntimeDispatch when their
                // classification is runtime, and to Other otherwise.
                if (Typex_NodeLabel_Classification.KindOf(label).IsRuntime)
                {
                    return ResultKind.RuntimeDispatch;
                }
                return ResultKind.Other;
        }
    }

    /// <summary>Display name of a graph node (method name or runtime label).</summary>
    public static string nodeName(GraphNode node)
    {
        switch (node)
        {
            case GraphNode.Object objectNode:
                return objectNode.name;
            case GraphNode.Generic genericNode:
                var name = genericNode.name;
                // A generic node without a name gives an empty string rather than null, as does
                // any node kind not matched above.
                return name.IsSome ? name.Value : "";
            case GraphNode.Runtime runtimeNode:
                NodeLabel label = runtimeNode.label;
                // Runtime nodes have no name of their own, so the label's text stands in.
                return label.ToString();
            default:
                return "";
        }
    }

    /// <summary>Leaf directions in the tree.</summary>
    public static FSharpSet<FlowMcpData.FlowDirection> collectLeafDirections(ReachabilityExpr expr)
    {
        // Returns a set, so repeated directions collapse: Or[Leaf In, Leaf In, Leaf Out] gives
        // {In, Out}.
        switch (expr)
        {
            case ReachabilityExpr.Leaf leaf:
                return SetModule.Singleton(leaf.direction);
            case ReachabilityExpr.Or node:
                return unionDirections(node.children);
            case ReachabilityExpr.And node:
                return unionDirections(node.children);
            case ReachabilityExpr.Not node:
                // A 'not' contributes its child's directions, just as a positive node would.
                return collectLeafDirections(node.child);
            default:
                return SetModule.Empty<FlowMcpData.FlowDirection>();
        }
    }

    private static FSharpSet<FlowMcpData.FlowDirection> unionDirections(FSharpList<ReachabilityExpr> children)
    {
        var directions = SetModule.Empty<FlowMcpData.FlowDirection>();
        // Each child's set comes from DirectionSetMapper and is unioned into the running set,
        // starting from empty.
        foreach (var childDirections in ListModule.Map<ReachabilityExpr, FSharpSet<FlowMcpData.FlowDirection>>(DirectionSetMapper.Instance, children))
        {
            directions = directions + childDirections;
        }
        return directions;
    }

    /// <summary>All leaves in the tree (resolved path URI and direction), for per-query diagnostics.</summary>
    public static FSharpList<Tuple<string, FlowMcpData.FlowDirection>> collectLeaves(ReachabilityExpr expr)
    {
        // Walks the tree in child order and returns a list rather than a set, with 'not' passing
        // through to its child.
        switch (expr)
        {
            case ReachabilityExpr.Leaf leaf:
                return FSharpList<Tuple<string, FlowMcpData.FlowDirection>>.Cons(
                    new Tuple<string, FlowMcpData.FlowDirection>(leaf.prismPathUri, leaf.direction),
                    FSharpList<Tuple<string, FlowMcpData.FlowDirection>>.Empty);
            case ReachabilityExpr.Or node:
                return ListModule.Collect<ReachabilityExpr, Tuple<string, FlowMcpData.FlowDirection>>(LeafCollector.Instance, node.children);
            case ReachabilityExpr.And node:
                return ListModule.Collect<ReachabilityExpr, Tuple<string, FlowMcpData.FlowDirection>>(LeafCollector.Instance, node.children);
            case ReachabilityExpr.Not node:
                return collectLeaves(node.child);
            default:
                return FSharpList<Tuple<string, FlowMcpData.FlowDirection>>.Empty;
        }
    }

    /// <summary>Optional hint when the final answer set is empty.</summary>
    public static FSharpAsync<FSharpOption<string>> emptyResultHintAsync(
        WorkspaceSymbolIndex symbols, ICodeGraphService graphService, ReachabilityExpr expr, CancellationToken ct)
    {
        // Deferred like the other async entry points; EmptyHintThunk does the work once the async
        // is started.
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FSharpOption<string>>(
            new EmptyHintThunk(symbols, graphService, expr, ct));
    }

    /// <summary>
    /// Minimal direction: explicit minimalDirection,
    /// then implied from leaves (single direction); mixed in/out leaves require explicit minimalDirection.
    /// </summary>
    /// <param name="request">Reachability invocation (after parse).</param>
    public static FSharpResult<FlowMcpData.FlowDirection, McpFailure> resolveMinimalDirection(Request request)
    {
        FSharpOption<FlowMcpData.FlowDirection> minimal = request.minimalDirection;
        // An F# None option is represented as null, so a non-null value means the request set
        // minimalDirection, which overrides anything the leaves imply.
        if (minimal != null)
        {
            return FSharpResult<FlowMcpData.FlowDirection, McpFailure>.NewOk(minimal.Value);
        }
        FSharpList<FlowMcpData.FlowDirection> directions = SetModule.ToList(collectLeafDirections(request.expression));
        // Directions come from a set, so Or[Leaf Out, Leaf Out] gives one entry and Out is chosen.
        if (directions.Length == 1)
        {
            return FSharpResult<FlowMcpData.FlowDirection, McpFailure>.NewOk(directions.Head);
        }
        // With both In and Out leaves the set holds two entries, and the caller must supply
        // minimalDirection.
        return FSharpResult<FlowMcpData.FlowDirection, McpFailure>.NewError(
            new McpFailure(McpError.InvalidRequest, FSharpOption<string>.Some("Cannot infer a minimality direction: 'expression' mixes 'in' and 'out' leaves. Set 'minimalDirection' explicitly to \"in\" or \"out\".")));
    }

    /// <summary>
    /// Returns true at the first child that is not a 'not', so only a list made entirely of 'not'
    /// children, or an empty list, yields false.
    /// </summary>
    internal static bool HasPositiveChild(FSharpList<ReachabilityExpr> list)
    {
        foreach (var child in list)
        {
            if (!(child is ReachabilityExpr.Not))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Turns the two path exception types into InvalidPath failures returned as completed asyncs.
    /// </summary>
    internal static FSharpAsync<FSharpResult<DistanceMap, McpFailure>> MapEvalException(Exception exception)
    {
        FSharpResult<DistanceMap, McpFailure> result;
        switch (exception)
        {
            case PrismPathParseException parseException:
                result = FSharpResult<DistanceMap, McpFailure>.NewError(
                    new McpFailure(McpError.InvalidPath, FSharpOption<string>.Some(parseException.Message)));
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Return(result);
            case PrismPathValidationException validationException:
                // Each validation error is formatted by ValidationErrorFormatter and the results
                // are joined with ", " into a single message.
                string errors = string.Join(", ", SeqModule.Map<PrismPathValidationError, string>(
                    ValidationErrorFormatter.Instance, validationException.Errors));
                result = FSharpResult<DistanceMap, McpFailure>.NewError(
                    new McpFailure(McpError.InvalidPath, FSharpOption<string>.Some(errors)));
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Return(result);
            default:
                // Any other exception is rethrown with its original stack trace preserved.
                ExceptionDispatchInfo.Capture(exception).Throw();
                // Throw never returns, so this line is never reached; it only gives the method a
                // return path.
                return null;
        }
    }
}
