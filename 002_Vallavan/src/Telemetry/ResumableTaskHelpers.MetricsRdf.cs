/*
 * Builds text with one line per tool label with a positive count, giving that count as a metric
 * under the execution base.
 */
using System;
using System.Text;
using System.Threading.Tasks;
using Microsoft.FSharp.Collections;
using Vallavan.Basis;
using Vallavan.Services.ModelContextProtocol.Data;
using static Vallavan.Services.ModelContextProtocol.Data.McpData;

namespace Telemetry;

internal static partial class ResumableTaskHelpers
{
    static async Task<Result<RdfOutput>> RdfOutput(
        FSharpList<Tuple<ToolSemanticMeta.ToolLabel, int>> metrics
    )
    {
        var sb = new StringBuilder();

        StringBuilderOperators.op_PlusDivideEquals(sb, "");

        foreach (var (label, count) in metrics)
        {
            // Counts of zero or below are skipped, so an empty or all-zero list yields no metric
            // lines.
            if (count > 0)
                StringBuilderOperators.op_PlusDivideEquals(sb, $"  <{ConnegResolver.ExecutionBase}metric/{label}> {count} .\n");
        }

        // Nothing is awaited, so the returned task is already complete.
        return Result.Value(new RdfOutput(sb.ToString()));
    }
}
