/*
 * Builds one shared JSON serializer options object once, on the class's first use.
 */
using global::System;
using global::System.Text.Json;

namespace Telemetry
{
    internal static class JsonOptions
    {
        internal static readonly JsonSerializerOptions SerializerOptions;
        internal static int Counter;
        static JsonOptions()
        {
            // Web defaults give camelCase property names and case-insensitive matching when
            // reading.
            SerializerOptions = new JsonSerializerOptions(JsonSerializerDefaults.Web);
        }
    }
}
