namespace Telemetry;

using Vallavan.Services.ModelContextProtocol.Tools;

/// <summary>
/// The item-path pair of find_rimd: each item reports its runtime node and the nodes of its
/// invocation sites, and the rewriter sets the paths of the same nodes.
/// </summary>
internal static class ItemPathRegistry
{
    internal static readonly InsightMcpData.ItemPaths<FindRimdMcpData.ResultItem> ResultItemPaths =
        new(FindRimdMcpData.ResultItemNodeIds.Instance, FindRimdMcpData.RemapResultItemProcedurals.Instance);
}
