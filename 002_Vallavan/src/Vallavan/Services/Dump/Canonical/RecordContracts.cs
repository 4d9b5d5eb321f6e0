using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Serialization;
using Microsoft.FSharp.Core;

namespace Vallavan.Services.Dump.Canonical;

/// <summary>
/// The shape of a canonical stream file: its first line is the <see cref="StreamHeader"/>, every
/// further line one record, serialized with <see cref="recordJsonOptions"/>.
/// </summary>
[CompilationMapping(SourceConstructFlags.Module)]
public static class RecordContracts
{
    /// <summary>Set: the records form a set, written sorted by sort key then text. Sequence: equal
    /// keys keep the order they were appended in.</summary>
    public enum OrderingSemantics
    {
        Set,
        Sequence
    }

    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class StreamHeader
    {
        [JsonConstructor]
        public StreamHeader(string stream, int schema, string[] sortKey, OrderingSemantics orderingSemantics)
        {
            Stream = stream;
            Schema = schema;
            SortKey = sortKey ?? [];
            OrderingSemantics = orderingSemantics;
        }

        [JsonPropertyName("stream"), JsonPropertyOrder(0)] public string Stream { get; }
        [JsonPropertyName("schema"), JsonPropertyOrder(1)] public int Schema { get; }
        [JsonPropertyName("sortKey"), JsonPropertyOrder(2)] public string[] SortKey { get; }
        [JsonPropertyName("orderingSemantics"), JsonPropertyOrder(3)] public OrderingSemantics OrderingSemantics { get; }
    }

    static JsonSerializerOptions options(bool indented)
    {
        var o = new JsonSerializerOptions
        {
            WriteIndented = indented,
            PropertyNamingPolicy = JsonNamingPolicy.CamelCase,
            Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
            DefaultIgnoreCondition = JsonIgnoreCondition.Never,
        };
        o.Converters.Add(new JsonStringEnumConverter(JsonNamingPolicy.CamelCase));
        o.MakeReadOnly(true);
        return o;
    }

    /// <summary>One record per line: compact, camel-case names, enums as camel-case text.</summary>
    public static JsonSerializerOptions recordJsonOptions { get; } = options(false);

    /// <summary>The manifest and the reports: as the records, indented.</summary>
    public static JsonSerializerOptions manifestJsonOptions { get; } = options(true);
}
