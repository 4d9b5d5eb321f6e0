/*
 * Wraps a module's detail in a success result by passing the tool's converter the module, the
 * counter's current value, an origin and provenance looked up by module id, the detail level and
 * the optional props entry.
 */
namespace Analysis
{
  using Microsoft.FSharp.Core;
  using Vallavan.Workspace;
  using Vallavan.Services.ModelContextProtocol.Tools;
  using McpData = Vallavan.Services.ModelContextProtocol.Data.McpData;
  using F = Vallavan.Services.ModelContextProtocol.Tools.GetModuleMcpData;

  /// <summary>
  /// The result is always a success, and the int counter is read once, so later changes to the ref
  /// do not alter this detail.
  /// </summary>
  internal static class ModuleDetailFactory
  {
    /// <summary>
    /// Origin is None when TryGetModuleSource returns null.
    /// </summary>
    internal static McpData.Result<F.ModuleDetail> BuildModuleDetail(GetModuleTool a, Vallavan.Services.ModelContextProtocol.Tools.GetModuleMcpData.DetailLevel detailLevel, Module m, FSharpRef<int> objectCount, FSharpOption<F.DirectoryAppPropsEntry> propsEntry) =>
      McpData.Result<F.ModuleDetail>.NewSuccess(a.toDetail(m, objectCount.contents,
        // Determine module origin
        a.symbols.TryGetModuleSource(m.Id) is { } x
          ? FSharpOption<McpData.ModuleOrigin>.Some(PrismToolServiceHelper.toMcpModuleOrigin(x.Value))
          : null
        , PrismToolServiceHelper.sourceProvenanceOf(a.symbols, m.Id)
        , detailLevel, propsEntry));
  }
}
