/*
 * Tracks when each outbound flow was last sent and announces every recording. record stamps the
 * flow with the current local time in a concurrent dictionary, then fires an F# event that
 * subscribers reach through Recorded. The dictionary, the event source and its published view live
 * as static state in Telemetry.ActivityState, and tryLastSent reads a stamp back.
 */
using System;
using System.Diagnostics;
using System.Collections.Concurrent;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
namespace Vallavan.Services
{
[RequireQualifiedAccess]
[CompilationMapping(SourceConstructFlags.Module)]
public static class OutboundActivity
{
    /// <summary>
    /// Overwrites any earlier stamp for the same flow before triggering, so a handler that calls
    /// tryLastSent sees the new time. Handlers run synchronously on the caller's thread.
    /// </summary>
    public static void record(RecordedFlow flow)
    {
        lastSent[flow] = DateTimeOffset.Now;
        recorded.Trigger(flow);
    }

    [CompilationMapping(SourceConstructFlags.Value)]
    internal static ConcurrentDictionary<RecordedFlow, DateTimeOffset> lastSent => global::Telemetry.ActivityState.LastSent;

    [CompilationMapping(SourceConstructFlags.Value)]
    internal static FSharpEvent<RecordedFlow> recorded => global::Telemetry.ActivityState.RecordedSource;

    [CompilationMapping(SourceConstructFlags.Value)]
    public static IEvent<FSharpHandler<RecordedFlow>, RecordedFlow> Recorded => global::Telemetry.ActivityState.RecordedEvent;

    public static FSharpOption<DateTimeOffset> tryLastSent(RecordedFlow flow)
    {
        DateTimeOffset value;
        // A flow that was never recorded gives None, which F# represents as null.
        return lastSent.TryGetValue(flow, out value) ? FSharpOption<DateTimeOffset>.Some(value) : null;
    }
}
}
namespace Telemetry
{
    internal static class ActivityState
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly ConcurrentDictionary<Vallavan.Services.RecordedFlow, DateTimeOffset> LastSent;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly FSharpEvent<Vallavan.Services.RecordedFlow> RecordedSource;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly Microsoft.FSharp.Control.IEvent<Microsoft.FSharp.Control.FSharpHandler<Vallavan.Services.RecordedFlow>, Vallavan.Services.RecordedFlow> RecordedEvent;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static int Counter;

        static ActivityState()
        {
            LastSent = new ConcurrentDictionary<Vallavan.Services.RecordedFlow, DateTimeOffset>();
            RecordedSource = new FSharpEvent<Vallavan.Services.RecordedFlow>();
            // Reads recorded, which returns RecordedSource, so this line must stay after
            // RecordedSource is assigned. Otherwise Publish would be called on null and the type
            // initializer would fail.
            RecordedEvent = Vallavan.Services.OutboundActivity.recorded.Publish;
        }
    }
}
