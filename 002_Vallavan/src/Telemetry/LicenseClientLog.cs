/*
 * Holds one shared tracer named "TrialLicenseClient" for license-client logging, plus a mutable
 * static counter.
 */
using Microsoft.FSharp.Core;
using Vallavan.Basis;

namespace Telemetry;

internal static class LicenseClientLog
{
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly ATrace Log;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static int Tally;

    /// <summary>
    /// Runs once, before Log or Tally is first used, so every caller shares the same tracer.
    /// </summary>
    static LicenseClientLog()
    {
        Log = Tracers.atrace("TrialLicenseClient");
    }
}
