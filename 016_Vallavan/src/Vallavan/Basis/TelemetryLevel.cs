/*
 * Telemetry levels as signed integers: Information is zero, Error and Warning lie below it, and
 * Debug and Verbose lie above.
 */
using System;
using Microsoft.FSharp.Core;

namespace Vallavan.Basis;

[Serializable]
[CompilationMapping(SourceConstructFlags.ObjectType)]
public enum TelemetryLevel {
    Error       = -2,
    Warning     = -1,
    Information = 0,
    Debug       = 1,
    Verbose     = 2
}
