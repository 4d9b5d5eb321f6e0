using Microsoft.FSharp.Core;

namespace Vallavan.Basis;

/// <summary>A host of telemetry exporters that can be asked to send what they hold.</summary>
[Interface]
[CompilationMapping(SourceConstructFlags.ObjectType)]
public interface ITelemetryHost
{
    void ForceFlushTelemetry();
}
