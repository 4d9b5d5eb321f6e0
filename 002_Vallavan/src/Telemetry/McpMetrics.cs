/*
 * Declares the MCP tool-call and resource-read counters and duration histograms, each created once
 * on the shared MCP meter when the class is first used, plus a helper that builds name statistics.
 */
namespace Telemetry {
using System.Diagnostics.Metrics;
using System.Text.Json;

using Workspace = Vallavan.Workspace;

using MCP = ModelContextProtocol.Server;

using NameStats = Vallavan.Services.ModelContextProtocol.NameStats;


internal static class McpMetrics
{
	internal static readonly Counter<long> ToolCallCounter =
		Vallavan.Basis.PrismMetrics.Mcp.Meter.CreateCounter<long>(name: "mcp.tool.calls");
	/// <summary>
	/// Durations are recorded in milliseconds, the unit given here; the resource histogram below
	/// uses the same unit.
	/// </summary>
	internal static readonly Histogram<double> ToolDurationHistogram =
		Vallavan.Basis.PrismMetrics.Mcp.Meter.CreateHistogram<double>(name: "mcp.tool.duration", unit: "ms");
	internal static readonly Counter<long> ResourceReadCounter =
		Vallavan.Basis.PrismMetrics.Mcp.Meter.CreateCounter<long>(name: "mcp.resource.reads");
	internal static readonly Histogram<double> ResourceDurationHistogram =
		Vallavan.Basis.PrismMetrics.Mcp.Meter.CreateHistogram<double>(name: "mcp.resource.duration", unit: "ms");

	internal static int CallCount;

	internal static class NameStatsFactory
	{
		/// <summary>
		/// The name argument is ignored, so each call returns a new, separate NameStats.
		/// </summary>
		internal static NameStats Invoke(string name)
		{
			return new NameStats();
		}
	}
}
} // namespace Telemetry
