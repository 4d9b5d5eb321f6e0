using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.FileSystem;
using Vallavan.Index.Symbol;
using Vallavan.Semantics;
using Vallavan.Services.ModelContextProtocol.Data;
using Vallavan.Syntax;
using Vallavan.Workspace;

namespace Vallavan.Services.ModelContextProtocol.Tools
{
  public sealed partial class SearchObjectOutlineTool
  {
    public SearchObjectOutlineTool(
      ISymbolSet symbols)
    {
      this.symbols = symbols;
    }

    ISymbolSet symbols;

    public async Task<McpData.Result<OutlineMcpData.AlOutlineResult>> InvokeAsync(
      OutlineMcpData.Request request, CancellationToken ct)
    {
      var resolver = McpObjectAddress.resolveSymbol(request.objectAddress, symbols);
      // Resolution failures are returned as a tool error result rather than thrown.
      if(resolver.IsError)
        return McpErrorModule.failureWithOpt<OutlineMcpData.AlOutlineResult>(resolver.ErrorValue.Item2, resolver.ErrorValue.Item1);
      var objectSymbol = resolver.ResultValue;
      var objectNode = symbols.Object(objectSymbol);
      var mcpObjectKind = (McpObjectKind)objectNode.ObjectType;
      var objectName = objectNode.Name;
      // Paging defaults to pages of 200 when the request leaves the size unset.
      var paging = McpPagination.resolveWith(200, request.paging);
      // A missing output option leaves isSummary false, giving the full outline.
      var isSummary = request.output?.Value.format == McpOutlineFormat.Summary;
      var messages = new List<string>();
      var objectNodeAlObject = symbols.TryAlObject(objectSymbol);
      var inactiveRegions = objectNodeAlObject is null
        ? null : GetInactiveRegions(objectNodeAlObject.Value);
      // With no overlapping regions, a completed ValueNone task stands in so both branches can be
      // awaited the same way.
      var inactiveLineRanges = await (inactiveRegions is null
        ? Task.FromResult(FSharpValueOption<FSharpList<Tuple<int, int>>>.ValueNone)
        : ReadInactiveRegionLineRange(inactiveRegions));
      return await InactiveRegionsContinuation(request, ct, objectSymbol, mcpObjectKind, objectName, paging, isSummary, messages, inactiveRegions, inactiveLineRanges);

      Task<FSharpValueOption<FSharpList<Tuple<int, int>>>> ReadInactiveRegionLineRange(Tuple<FileName, FSharpList<Tuple<int, int>>> iR)
      {
        var (filename, inactiveRegions) = iR;
        return BodyScan.tryReadInactiveLineRangesAsync(symbols.FileProvider, filename, inactiveRegions, ct);
      }

      Tuple<FileName, FSharpList<Tuple<int, int>>>? GetInactiveRegions(Tuple<CompilationUnitInfo, AlObjectInfo> objectNodeAlObject)
      {
        var objectStart = objectNodeAlObject.Item2.StartPosition.StartIndex;
        var objectStop = objectNodeAlObject.Item2.StopPosition.StopIndex;
        // Skipped regions come from the whole compilation unit, so they are narrowed to those
        // overlapping this object's character span.
        var overlappingRegions = ListModule.Filter(
          FSharpFunc<Tuple<int, int>, bool>.FromConverter(Match),
          ListModule.Map(FSharpFunc<SkippedCode, Tuple<int, int>>.FromConverter(sc =>
          {
            var compilationUnitPosition = sc.Item;
            return new Tuple<int, int>(compilationUnitPosition.StartOffset, compilationUnitPosition.EndOffset);
          }), objectNodeAlObject.Item1.SkippedCode));

        bool Match(Tuple<int, int> tupledArg)
        {
          var regionStart = tupledArg.Item1;
          var regionStop = tupledArg.Item2;
          // Closed-interval overlap test: a region counts if it touches the object at all, e.g.
          // region 40..60 overlaps an object spanning 55..300, and so does a region ending exactly
          // at the object's first index.
          return regionStart <= objectStop && regionStop >= objectStart;
        }
        // TailOrNull is non-null only for a non-empty F# list, so an object with no overlapping
        // skipped regions yields null and the file read is skipped.
        return overlappingRegions.TailOrNull is not null
          ? new Tuple<FileName, FSharpList<Tuple<int, int>>>(FileName.NewFile(objectNodeAlObject.Item2.Filestamp.Path),
            overlappingRegions)
          : null;
      }
    }
  }
}
