using System;

namespace Vallavan.Index.Symbol;

/// <summary>
/// The index sizes reported with telemetry (WorkspaceSymbolIndex.TelemetryStatistics): compilation
/// units that failed, compilation units, modules and objects.
/// </summary>
[Serializable]
public sealed class TelemetryCounts<a, b, c, d>
{
    public TelemetryCounts(a compilationUnitErrors, b compilationUnits, c modules, d objects)
    {
        CompilationUnitErrors = compilationUnitErrors;
        CompilationUnits = compilationUnits;
        Modules = modules;
        Objects = objects;
    }

    public a CompilationUnitErrors { get; }
    public b CompilationUnits { get; }
    public c Modules { get; }
    public d Objects { get; }
}
