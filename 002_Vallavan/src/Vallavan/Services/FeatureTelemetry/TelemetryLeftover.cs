/*
 * Carries one saved batch of telemetry events together with its version, schema, source, tracked
 * flag, OS process id, start and save times and an optional end mark. In the shown code the fields
 * are set only by the constructor, and each getter exposes one field under the JSON name on its
 * attribute.
 */
using System;
using System.Text.Json.Serialization;
using Microsoft.FSharp.Core;

namespace Vallavan.Services.FeatureTelemetry;

[Serializable]
public sealed class TelemetryLeftover
{
    internal string versionText;
    internal int schemaNumber;
    internal TelemetrySource sourceInfo;
    /// <summary>
    /// Holds the caller's array itself, not a copy, so later changes to that array show through
    /// Events.
    /// </summary>
    internal TelemetryEvent[] eventList;
    internal bool trackedFlag;
    internal int osProcessIdValue;
    internal DateTimeOffset startedAt;
    internal DateTimeOffset savedAt;
    internal FSharpValueOption<ProcessEndMark> endingMark;

    [JsonPropertyName("version")]    public string Version => versionText;
    [JsonPropertyName("schema")]     public int Schema => schemaNumber;
    [JsonPropertyName("source")]     public TelemetrySource Source => sourceInfo;
    [JsonPropertyName("events")]     public TelemetryEvent[] Events => eventList;
    [JsonPropertyName("tracked")]    public bool Tracked => trackedFlag;
    [JsonPropertyName("os-process")] public int OsProcessId => osProcessIdValue;
    [JsonPropertyName("started")]    public DateTimeOffset Started => startedAt;
    [JsonPropertyName("saved")]      public DateTimeOffset Saved => savedAt;
    [JsonPropertyName("ending")]     public FSharpValueOption<ProcessEndMark> Ending => endingMark;

    /// <summary>
    /// The parameter names match the property names. System.Text.Json uses that match to bind this
    /// constructor on load, since none of the properties has a setter.
    /// </summary>
    public TelemetryLeftover(string version, int schema, TelemetrySource source, TelemetryEvent[] events, bool tracked, int osProcessId, DateTimeOffset started, DateTimeOffset saved, FSharpValueOption<ProcessEndMark> ending)
    {
        versionText = version;
        schemaNumber = schema;
        sourceInfo = source;
        eventList = events;
        trackedFlag = tracked;
        osProcessIdValue = osProcessId;
        startedAt = started;
        savedAt = saved;
        // ValueNone stands for no end mark. How it is written to JSON depends on the serializer
        // options in use.
        endingMark = ending;
    }
}
