using System.Diagnostics.Metrics;
using Microsoft.FSharp.Core;

namespace Vallavan.Basis;

/// <summary>
/// The meters the program records its counters and histograms on, one per area.
/// </summary>
[CompilationMapping(SourceConstructFlags.Module)]
public static class PrismMetrics
{
    [CompilationMapping(SourceConstructFlags.Module)]
    public static class Mcp
    {
        public static readonly Meter Meter = new Meter("Vallavan.Prism.Mcp");
    }

    [CompilationMapping(SourceConstructFlags.Module)]
    public static class Index
    {
        public static readonly Meter Meter = new Meter("Vallavan.Prism.Index");
    }

    [CompilationMapping(SourceConstructFlags.Module)]
    public static class Workspace
    {
        public static readonly Meter Meter = new Meter("Vallavan.Prism.Workspace");
    }
}
