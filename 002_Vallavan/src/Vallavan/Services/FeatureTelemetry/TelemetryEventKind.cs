/*
 * Defines the fixed telemetry event kinds as shared instances, each with a name, a counted flag
 * and a set of search outcomes. Every kind is built through Sent, uncounted with no outcomes,
 * except ObjectIndexViewSettings, which is counted. All lists the instances in declaration order.
 * Equality and hashing look at the name only, so the flag and the outcomes never make two kinds
 * differ.
 */
using System;
using System.Collections.Immutable;
using System.Text.Json.Serialization;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Services.FeatureTelemetry;

/// <summary>
/// A kind of telemetry event, sent under its Name. A counted kind is only added to the usage
/// counts (reported by UsageSummary); SearchOutcomes lists the outcomes TriggerOutcome reports for
/// it. Kinds compare by Name.
/// </summary>
[Serializable]
public sealed class TelemetryEventKind : IEquatable<TelemetryEventKind>
{
    internal string name;
    internal bool isCounted;
    internal FSharpSet<SearchOutcome> searchOutcomes;

    /// <summary>
    /// Internal, so kinds are created only inside this assembly.
    /// </summary>
    internal TelemetryEventKind(string name, bool isCounted, FSharpSet<SearchOutcome> searchOutcomes)
    {
        this.name = name;
        this.isCounted = isCounted;
        this.searchOutcomes = searchOutcomes;
    }

    internal static TelemetryEventKind Sent(string name) => new(name, false, SetModule.Empty<SearchOutcome>());

    [JsonPropertyName("name")] public string Name => name;
    public bool IsCounted => isCounted;
    public FSharpSet<SearchOutcome> SearchOutcomes => searchOutcomes;

    public static TelemetryEventKind Ping { get; } = Sent("Ping");
    public static TelemetryEventKind Exit { get; } = Sent("Exit");
    public static TelemetryEventKind UsageSummary { get; } = Sent("UsageSummary");
    public static TelemetryEventKind EndedSessionEnd { get; } = Sent("EndedSessionEnd");
    public static TelemetryEventKind EndedCrash { get; } = Sent("EndedCrash");
    public static TelemetryEventKind EndedHardCrash { get; } = Sent("EndedHardCrash");
    public static TelemetryEventKind EndedHang { get; } = Sent("EndedHang");
    public static TelemetryEventKind EndedUnexpectedShutdown { get; } = Sent("EndedUnexpectedShutdown");
    public static TelemetryEventKind EndedEndTask { get; } = Sent("EndedEndTask");
    public static TelemetryEventKind McpServerStarted { get; } = Sent("McpServerStarted");
    public static TelemetryEventKind McpServerStopped { get; } = Sent("McpServerStopped");
    public static TelemetryEventKind McpUsageSummary { get; } = Sent("McpUsageSummary");
    public static TelemetryEventKind OpenTransferFieldsDialog { get; } = Sent("OpenTransferFieldsDialog");
    /// <summary>Fired on every change of the object index view settings, so it is only counted.</summary>
    public static TelemetryEventKind ObjectIndexViewSettings { get; } = new("ObjectIndexViewSettings", true, SetModule.Empty<SearchOutcome>());

    /// <summary>
    /// Static property initialisers run in textual order, so All must stay below the kinds it
    /// lists; placed above them it would capture null entries. A new kind appears in All only when
    /// it is added here by hand.
    /// </summary>
    public static ImmutableArray<TelemetryEventKind> All { get; } = ImmutableArray.Create(
        Ping, Exit, UsageSummary, EndedSessionEnd, EndedCrash, EndedHardCrash, EndedHang, EndedUnexpectedShutdown, EndedEndTask,
        McpServerStarted, McpServerStopped, McpUsageSummary, OpenTransferFieldsDialog, ObjectIndexViewSettings);

    public override string ToString() => name;

    /// <summary>
    /// Ordinal and case-sensitive, so "Ping" and "ping" are different kinds.
    /// </summary>
    public bool Equals(TelemetryEventKind obj) => obj is not null && string.Equals(name, obj.name);

    public override bool Equals(object obj) => obj is TelemetryEventKind other && Equals(other);

    /// <summary>
    /// A null name hashes to 0.
    /// </summary>
    public override int GetHashCode() => name is null ? 0 : name.GetHashCode();
}
