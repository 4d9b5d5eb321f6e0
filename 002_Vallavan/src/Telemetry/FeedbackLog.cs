/*
 * Holds a shared Trace for Feedback values, created from the imported activitySource, and a static
 * Sequence counter.
 */
using System.Diagnostics;
using Vallavan.Basis;
using static Vallavan.Basis.PrismActivitySources;

namespace Telemetry;

internal static class FeedbackLog
{
    /// <summary>
    /// Both fields are hidden from debugger variable windows.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly Trace<Vallavan.Services.Feedback.Feedback> FeedbackTrace = new Trace<Vallavan.Services.Feedback.Feedback>(activitySource);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static int Sequence;
}
