using Microsoft.FSharp.Core;

namespace Vallavan.Basis;

/// <summary>
/// The telemetry level in force for the process; spans more detailed than it are not started.
/// </summary>
[CompilationMapping(SourceConstructFlags.Module)]
public static class TelemetryEnv
{
    public static TelemetryLevel Level { get; set; } = TelemetryLevel.Information;

    public static bool IsEnabled(TelemetryLevel level) => level <= Level;
}
