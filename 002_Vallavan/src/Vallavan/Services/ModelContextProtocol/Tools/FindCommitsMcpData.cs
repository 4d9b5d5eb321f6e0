using Microsoft.FSharp.Core;

namespace Vallavan.Services.ModelContextProtocol.Tools
{
  public static partial class FindCommitsMcpData
  {
    /// <summary>
    /// A COMMIT site is a procedural node; an insight without one is an insight kind this tool does
    /// not handle.
    /// </summary>
    public static ResultItem ofResolvedInsight(InsightMcpData.ResolvedInsight r) =>
      new ResultItem(InsightMcpData.requireNode("procedural", r.ProceduralNode), r.ProceduralPrismPathUri);
  }
}
