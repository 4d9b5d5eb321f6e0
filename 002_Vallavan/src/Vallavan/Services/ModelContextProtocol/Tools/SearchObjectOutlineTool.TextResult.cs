/*
 * Produces the text form of an object outline. It optionally loads per-procedure graph metrics for
 * the object and resolves the object's base name and id. It then turns the compiled clauses into
 * per-member projection lookups and passes all of this to AlOutlineWriter.render. The rendered
 * text is returned with pagination data and the collected messages.
 */
using System.Collections.Frozen;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

using Vallavan.Graph;
using Vallavan.Services.ModelContextProtocol.Data;
using Vallavan.Services.WorkspaceQuery;

namespace Vallavan.Services.ModelContextProtocol.Tools;

public partial class SearchObjectOutlineTool
{
  /// <summary>
  /// Returns null, which F# reads as None, when the provider does not report the graph service as
  /// available or the service has no graph index. Otherwise it runs an insights query for this
  /// object and returns the results as metrics keyed by declaration.
  /// </summary>
  internal static async Task<FSharpOption<FrozenDictionary<int, ProcedureInsightMetrics>>> loadGraphMetricsAsync(
    SearchObjectOutlineTool self, int objectSymbol, CancellationToken ct)
  {
    switch (self.graphProvider.AvailabilityFor(self.symbols))
    {
      case GraphServiceAvailability.Available { item: ICodeGraphService service }:
        var maybeCg = service.GraphIndex;
        if (maybeCg is null)
          return null;

        var cg = maybeCg.Value;

        // The query is scoped to a set that holds only objectSymbol, so metrics cover just this
        // object.
        var options = new InsightsQueryOptions(
          service,
          cg,
          objectSymbol,
          FrozenSet.ToFrozenSet([objectSymbol]),
          ct,
          self.logger);

        // The token goes into both the query options and StartAsTask, so cancellation reaches the
        // F# async workflow.
        var results = await FSharpAsync.StartAsTask(
          InsightsQuery.findAsync(options),
          null,
          FSharpOption<CancellationToken>.Some(ct));
        return FSharpOption<FrozenDictionary<int, ProcedureInsightMetrics>>.Some(
          InsightsQuery.toMetricsByDecl(FrozenSet<int>.Empty, results));
      default:
        return null;
    }
  }

  private static async Task<McpData.Result<OutlineMcpData.AlOutlineResult>> renderTextResultAsync(
    SearchObjectOutlineTool @this,
    int objectSymbol,
    McpObjectKind mcpObjectKind,
    string objectName,
    bool showGlobalVars,
    bool wantsGraph,
    FSharpOption<Vallavan.Syntax.PrismPath.PrismPath> basePrismPath,
    PageRange<int, int> paging,
    List<string> messages,
    FSharpList<CompiledClause> compiledClauses,
    Dictionary<AlOutlineWriter.MemberKey, HashSet<int>> clauseMatchIndexes,
    int totalCount,
    FSharpList<OutlineTree> pagedTrees,
    CancellationToken ct)
  {
    // Stops before any graph or rendering work if the request is already cancelled.
    ct.ThrowIfCancellationRequested();

    var graphMetrics = await loadGraphMetricsAsync(@this, objectSymbol, ct);

    // A missing graph is only reported when the caller asked for graph data; the same flag tells
    // the writer that metrics were omitted.
    var graphUnavailable = wantsGraph && graphMetrics is null;
    if (graphUnavailable)
    {
      messages.Add(
        "'GraphInsights' projection requested but the code graph is unavailable in this snapshot — graph metrics omitted.");
    }

    var baseSymbol = @this.symbols.TryBaseObjectSymbol(objectSymbol);
    var baseObjectName = baseSymbol.IsSome
      ? FSharpOption<string>.Some(@this.symbols.Name(baseSymbol.Item))
      : null;

    var projectionMap = buildProjectionMap(compiledClauses, clauseMatchIndexes, pagedTrees);

    // Members absent from projectionMap get None for detail groups and an empty expand list, so
    // the writer falls back to its defaults.
    var outlineWriterOptions = new AlOutlineWriter.AlOutlineOptions(
      FuncConvert.FromFunc<AlOutlineWriter.MemberKey, FSharpOption<FSharpList<McpDetailGroup>>>(key =>
        projectionMap.TryGetValue(key, out var d)
          ? d.Item1
          : null),
      FuncConvert.FromFunc<AlOutlineWriter.MemberKey, FSharpList<McpExpand>>(key =>
        projectionMap.TryGetValue(key, out var e)
          ? e.Item2
          : FSharpList<McpExpand>.Empty),
      clauseFilter(compiledClauses),
      kindHasExpandFilter(compiledClauses),
      showGlobalVars,
      graphMetrics,
      mcpObjectKind,
      graphUnavailable,
      AlOutlineWriter.triggerPathLookup(@this.symbols, objectSymbol));

    // The symbol's optional id is rewrapped as an int option for render.
    var objectId = @this.symbols.Id(objectSymbol);

    var resultText = AlOutlineWriter.render(
      mcpObjectKind,
      objectName,
      objectId.IsSome ? FSharpOption<int>.Some(objectId.Item) : null,
      baseObjectName,
      basePrismPath,
      objectSymbol,
      pagedTrees,
      @this.symbols,
      outlineWriterOptions);

    // Pagination is computed from the unpaged totalCount and the request's limit and offset.
    return McpData.Result<OutlineMcpData.AlOutlineResult>.NewSuccess(
      new OutlineMcpData.AlOutlineResult(
        McpPagination.result(totalCount, paging.Limit, paging.Offset),
        resultText,
        null,
        SeqModule.ToList(messages)));
  }
}
