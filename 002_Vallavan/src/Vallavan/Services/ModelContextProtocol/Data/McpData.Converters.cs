/*
 * Holds the JSON converters for tool results and RDF output. ResultJsonConverter writes the tagged
 * envelope by hand, passing the data and the error code back through the caller's options so their
 * own converters apply. RdfOutputJsonConverter takes its writing from McpDuConverter. Both throw
 * on read, so a payload containing either type cannot be deserialised.
 */
using System;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Vallavan.Services.ModelContextProtocol.Data;

public static partial class McpData
{
    /// <summary>
    /// Writes a result as the envelope tagged by <c>kind</c>: <c>{"kind":"success","data":…}</c>,
    /// or <c>{"kind":"failure","code":…,"permanent":…,"error":…}</c> followed by
    /// <c>errorDetails</c>, <c>retryAfterSeconds</c> and <c>pollUri</c> when they have a value
    /// (an absent one is left out of the object).
    /// </summary>
    public sealed class ResultJsonConverter<T> : JsonConverter<Result<T>>
    {
        public override Result<T> Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options) =>
            throw new NotSupportedException("A tool result is only written.");

        public override void Write(Utf8JsonWriter writer, Result<T> value, JsonSerializerOptions options)
        {
            writer.WriteStartObject();
            // Anything that is not a Success is cast to Failure.
            if (value is Result<T>.Success success)
            {
                writer.WriteString("kind", "success");
                writer.WritePropertyName("data");
                JsonSerializer.Serialize(writer, success.data, options);
            }
            else
            {
                var failure = (Result<T>.Failure)value;
                writer.WriteString("kind", "failure");
                writer.WritePropertyName("code");
                // Serialised through the options, so the code's own converter writes it.
                JsonSerializer.Serialize(writer, failure.code, options);
                writer.WriteBoolean("permanent", failure.permanent);
                // A null error is written as a JSON null.
                writer.WriteString("error", failure.error);
                // An F# None option is null, so these checks leave absent fields out; a Some value
                // is unwrapped through Value.
                if (failure.errorDetails != null)
                    writer.WriteString("errorDetails", failure.errorDetails.Value);
                if (failure.retryAfterSeconds != null)
                    writer.WriteNumber("retryAfterSeconds", failure.retryAfterSeconds.Value);
                if (failure.pollUri != null)
                    writer.WriteString("pollUri", failure.pollUri.Value);
            }
            writer.WriteEndObject();
        }
    }

    /// <summary>
    /// Writes RDF output as <c>{"kind":"turtle","turtleData":…}</c> or
    /// <c>{"kind":"jsonLd","jsonLdData":{…}}</c>.
    /// </summary>
    public sealed class RdfOutputJsonConverter : McpDuConverter<RdfOutput>
    {
        public RdfOutputJsonConverter() : base(McpDuConverter.DefaultDiscriminator) { }

        public override RdfOutput Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options) =>
            throw new NotSupportedException("RDF output is only written.");
    }
}
