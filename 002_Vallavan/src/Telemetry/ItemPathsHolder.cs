/*
 * Supplies the fixed function objects that plug the event-publisher result type into the shared
 * insight pipeline: one ItemPaths value built from the node-listing and path-attaching functions,
 * a query constructor taking a node number, a pass-through resolution step, and a converter from
 * resolved insights to result items. Each function class keeps one static Instance, so callers
 * share it rather than allocating a new one.
 */
namespace Telemetry;

using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Graph;
using Vallavan.Services.ModelContextProtocol.Tools;
using System.Threading;
using System.Threading.Tasks;

internal static class ItemPathsHolder
{
    /// <summary>
    /// Static readonly, so FindEventPublishersMcpData.itemPaths returns this same object on every
    /// read.
    /// </summary>
    internal static readonly InsightMcpData.ItemPaths<FindEventPublishersMcpData.ResultItem> Paths =
        new(FindEventPublishersMcpData.ToProceduralNodeListFunc.Instance, FindEventPublishersMcpData.WithPrismPathUriFunc.Instance);

    /// <summary>
    /// Lets InsightQuery.NewEventPublisher be passed where an F# function value from int is
    /// expected.
    /// </summary>
    internal sealed class NewEventPublisherQueryFunc : FSharpFunc<int, InsightQuery>
    {
        internal static readonly NewEventPublisherQueryFunc Instance = new();

        public override InsightQuery Invoke(int source) => InsightQuery.NewEventPublisher(source);
    }

    /// <summary>
    /// Does no graph lookup: the graph and cancellation token are ignored, and the input list comes
    /// back unchanged as an already completed task.
    /// </summary>
    internal sealed class ResolveIdentityFunc : OptimizedClosures.FSharpFunc<ICodeGraphService, FSharpList<InsightMcpData.ResolvedInsight>, CancellationToken, Task<FSharpList<InsightMcpData.ResolvedInsight>>>
    {
        internal static readonly ResolveIdentityFunc Instance = new();

        public override Task<FSharpList<InsightMcpData.ResolvedInsight>> Invoke(
            ICodeGraphService graph,
            FSharpList<InsightMcpData.ResolvedInsight> resolved,
            CancellationToken cancellationToken) =>
            Task.FromResult(resolved);
    }

    internal sealed class ToItemsFunc : FSharpFunc<FSharpList<InsightMcpData.ResolvedInsight>, FSharpList<FindEventPublishersMcpData.ResultItem>>
    {
        internal static readonly ToItemsFunc Instance = new();

        public override FSharpList<FindEventPublishersMcpData.ResultItem> Invoke(FSharpList<InsightMcpData.ResolvedInsight> resolved) =>
            FindEventPublishersMcpData.toItems(resolved);
    }
}
