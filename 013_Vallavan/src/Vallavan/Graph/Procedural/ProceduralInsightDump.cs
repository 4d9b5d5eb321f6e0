/*
 * Holds shared System.Text.Json serializer settings: both option sets leave out null properties
 * and differ only in indentation, so callers choose compact or readable output by picking one.
 */
using System.Text.Json;
using System.Text.Json.Serialization;
using Vallavan.Basis;

namespace Vallavan.Graph.Procedural;

internal static class ProceduralInsightDump
{
    private static int proceduralInsightDumpCounter = 0;

    // compact JSON format (no indentation)
    internal static readonly JsonSerializerOptions CompactJsonOptions = new()
    {
        DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull,
        WriteIndented = false
    };

    // indented JSON format
    internal static readonly JsonSerializerOptions DumpJsonOptions = new()
    {
        DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull,
        WriteIndented = true
    };
}
