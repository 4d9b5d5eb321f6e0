/*
 * Holds one feature's telemetry metrics as a set with one entry per event kind, and moves that set
 * to and from JSON. Initialize builds one metric for each kind in TelemetryEventKind.All from
 * shared starting values, and Empty and Full are two presets of it. Saving and loading use
 * FeatureTelemetry.JsonSerializerOptions, so the file format follows those options. Equality,
 * hashing and ordering all defer to the F# set, which compares its elements rather than
 * references.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Services.FeatureTelemetry;

[Serializable]
public sealed class FeatureMetricsSnapshot : IEquatable<FeatureMetricsSnapshot>, IComparable<FeatureMetricsSnapshot>, IComparable
{
    /// <summary>
    /// The backing set is an F# set, so it holds no duplicates and keeps its elements in comparison
    /// order. That is why set equality and comparison do not depend on insertion order.
    /// </summary>
    internal FSharpSet<TelemetryEventKindMetric> metricsSet;

    [JsonPropertyName("metrics")] public FSharpSet<TelemetryEventKindMetric> Metrics => metricsSet;

    /// <summary>
    /// The parameter name matches the Metrics property. Because the property has no setter,
    /// System.Text.Json builds instances through this constructor when loading.
    /// </summary>
    public FeatureMetricsSnapshot(FSharpSet<TelemetryEventKindMetric> metrics)
    {
        metricsSet = metrics;
    }

    public static FeatureMetricsSnapshot Initialize(int usages, FSharpValueOption<DateTimeOffset> firstAt, FSharpValueOption<string> firstVersion, FSharpValueOption<DateTimeOffset> lastAt, FSharpValueOption<string> lastVersion, bool dismissed)
        => new FeatureMetricsSnapshot(new FSharpSet<TelemetryEventKindMetric>(
            TelemetryEventKind.All.Select(kind =>
                TelemetryEventKindMetric.Initialize(kind, usages, firstAt, firstVersion, lastAt, lastVersion, dismissed))));

    /// <summary>
    /// Each read builds a new snapshot with zero usages, no first or last time or version, and not
    /// dismissed. Full differs only in having one usage and dismissed set to true.
    /// </summary>
    public static FeatureMetricsSnapshot Empty =>
        Initialize(0, FSharpValueOption<DateTimeOffset>.ValueNone, FSharpValueOption<string>.ValueNone, FSharpValueOption<DateTimeOffset>.ValueNone, FSharpValueOption<string>.ValueNone, false);

    public static FeatureMetricsSnapshot Full =>
        Initialize(1, FSharpValueOption<DateTimeOffset>.ValueNone, FSharpValueOption<string>.ValueNone, FSharpValueOption<DateTimeOffset>.ValueNone, FSharpValueOption<string>.ValueNone, true);

    public async Task<Unit> SaveAsync(string path, [OptionalArgument] FSharpOption<CancellationToken> cancellationToken = null)
    {
        // A null option is F# None, which falls back to CancellationToken.None.
        var token = cancellationToken?.Value ?? CancellationToken.None;
        var json = JsonSerializer.Serialize(this, FeatureTelemetry.JsonSerializerOptions);
        await File.WriteAllTextAsync(path, json, token);
        // Null is the runtime value of F# unit.
        return null;
    }

    public async Task<Unit> SaveAsync(Stream stream, [OptionalArgument] FSharpOption<CancellationToken> cancellationToken = null)
    {
        var token = cancellationToken?.Value ?? CancellationToken.None;
        await JsonSerializer.SerializeAsync(stream, this, FeatureTelemetry.JsonSerializerOptions, token);
        return null;
    }

    public static async Task<FeatureMetricsSnapshot> LoadAsync(string path, [OptionalArgument] FSharpOption<CancellationToken> cancellationToken = null)
    {
        var token = cancellationToken?.Value ?? CancellationToken.None;
        // The file stream is disposed when the method ends, whereas the stream overload leaves
        // disposal to the caller.
        await using var stream = File.OpenRead(path);
        // This yields null if the file holds the JSON literal null.
        var snapshot = await JsonSerializer.DeserializeAsync<FeatureMetricsSnapshot>(stream, FeatureTelemetry.JsonSerializerOptions, token);
        return snapshot;
    }

    public static async Task<FeatureMetricsSnapshot> LoadAsync(Stream stream, [OptionalArgument] FSharpOption<CancellationToken> cancellationToken = null)
    {
        var token = cancellationToken?.Value ?? CancellationToken.None;
        var snapshot = await JsonSerializer.DeserializeAsync<FeatureMetricsSnapshot>(stream, FeatureTelemetry.JsonSerializerOptions, token);
        return snapshot;
    }

    public bool Equals(FeatureMetricsSnapshot other)
        => other is not null && metricsSet.Equals(other.metricsSet);

    public override bool Equals(object obj)
        => obj is FeatureMetricsSnapshot other && Equals(other);

    public override int GetHashCode()
        => -1640531527 + metricsSet.GetHashCode();

    public int CompareTo(FeatureMetricsSnapshot other)
        => other is null ? 1 : ((IComparable)metricsSet).CompareTo(other.metricsSet);

    public int CompareTo(object obj)
        => CompareTo((FeatureMetricsSnapshot)obj);
}
