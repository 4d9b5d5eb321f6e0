using System.Text.Json;
using System.Text.Json.Serialization;

namespace GraphServerAsync;

/// <summary>
/// The serializer settings the insight dump shares: compact (one JSON value per line) and indented
/// (the summary file); both leave null properties out of the written JSON.
/// </summary>
internal static class JsonOptionsCache
{
    internal static readonly JsonSerializerOptions CompactBaseOptions = new()
    {
        DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull,
        WriteIndented = false
    };

    internal static readonly JsonSerializerOptions IndentedBaseOptions = new()
    {
        DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull,
        WriteIndented = true
    };

    internal static JsonSerializerOptions CompactOptions => CompactBaseOptions;

    internal static JsonSerializerOptions IndentedOptions => IndentedBaseOptions;
}
