using System;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Reflection;

namespace Vallavan.Services.ModelContextProtocol.Data;

/// <summary>
/// MCP JSON for discriminated unions: object form with a discriminator property holding the camelCase case name,
/// followed by the case's fields.
/// </summary>
public abstract class McpDuConverter<T>(string? discriminatorName = McpDuConverter.DefaultDiscriminator) : JsonConverter<T> {

    internal UnionCaseInfo[]? cases;

    /// <summary>
    /// Discriminator property name the converter was configured with.
    /// </summary>
    public string? Discriminator { get => discriminatorName; }

    /// <summary>
    /// Reads the object form <see cref="Write"/> produces: the discriminator names the case (camelCase),
    /// each field is read by its wire name as its declared type, and an absent or null optional
    /// field is None. An unknown case or a missing required field is a <see cref="JsonException"/>.
    /// </summary>
    public override T Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options) {
        using var document = JsonDocument.ParseValue(ref reader);
        var root = document.RootElement;
        if (root.ValueKind != JsonValueKind.Object || !root.TryGetProperty(discriminatorName, out var tag) || tag.ValueKind != JsonValueKind.String)
            throw new JsonException($"Expected an object with a string '{discriminatorName}' property for {typeof(T).Name}.");
        cases ??= McpDuConverter.cachedCases.Invoke(typeof(T));
        var name = tag.GetString();
        var caseInfo = Array.Find(cases, c => string.Equals(McpDuConverter.camelCase(c.Name), name))
            ?? throw new JsonException($"Unknown {discriminatorName} '{name}' for {typeof(T).Name}; expected one of: {string.Join(", ", Array.ConvertAll(cases, c => McpDuConverter.camelCase(c.Name)))}.");
        var fields = caseInfo.GetFields();
        var values = new object[fields.Length];
        for (var i = 0; i < fields.Length; i++) {
            var field = fields[i];
            var wireName = McpDuConverter.fieldWireName(field);
            var present = root.TryGetProperty(wireName, out var value) && value.ValueKind != JsonValueKind.Null;
            if (McpDuConverter.isOption(field.PropertyType))
                values[i] = present
                    ? McpDuConverter.someOf(field.PropertyType, value.Deserialize(McpDuConverter.optionInner(field.PropertyType), options))
                    : McpDuConverter.noneOf(field.PropertyType);
            else if (present)
                values[i] = value.Deserialize(field.PropertyType, options);
            else
                throw new JsonException($"Missing '{wireName}' for {discriminatorName} '{name}' of {typeof(T).Name}.");
        }
        return (T)FSharpValue.MakeUnion(caseInfo, values, FSharpOption<BindingFlags>.Some(BindingFlags.Public | BindingFlags.NonPublic));
    }

    /// <summary>
    /// Builds the custom JSON by serializing the case and each of its field values.
    /// Optional (<see cref="FSharpOption{T}"/> / <see cref="FSharpValueOption{T}"/>) fields are emitted as their contained value when present; when absent
    /// they are emitted as JSON <c>null</c>.
    /// </summary>
    public override void Write(Utf8JsonWriter writer, T value, JsonSerializerOptions options) {
        // Non-public flags let this work for unions whose case representation is private or
        // internal.
        var (caseInfo, fieldValues) = FSharpValue.GetUnionFields(
            value,
            typeof(T),
            FSharpOption<BindingFlags>.Some(BindingFlags.Public | BindingFlags.NonPublic));

        // Start JSON object
        writer.WriteStartObject();
        // The discriminator is written first, so readers that sniff the type from the first
        // property see it before any field.
        writer.WriteString(discriminatorName, McpDuConverter.camelCase(caseInfo.Name));

        // Serialize each field
        var fields = caseInfo.GetFields();
        for (var i = 0; i < fields.Length; i++) {
            var field = fields[i];
            var fieldValue = fieldValues[i];

            // Handle Option<'T> / ValueOption<'T> fields by unwrapping the contained value but never omit the key.
            if (McpDuConverter.isOption(field.PropertyType)) {
                // Both option shapes take one generic argument, the contained type passed to the
                // serializer below.
                var innerType = field.PropertyType.GetGenericArguments()[0];
                // A None value may be represented as null at runtime; the union type is passed
                // explicitly so it can still be resolved.
                var (optCase, optValues) = Microsoft.FSharp.Reflection.FSharpValue.GetUnionFields(fieldValue, field.PropertyType, null);
                if (string.Equals(optCase.Name, "Some") || string.Equals(optCase.Name, "ValueSome")) {
                    writer.WritePropertyName(McpDuConverter.fieldWireName(field));
                    JsonSerializer.Serialize(writer, optValues[0], innerType, options);
                } else {
                    // None / ValueNone: write explicit null so optional fields stay present on the wire.
                    writer.WriteNull(McpDuConverter.fieldWireName(field));
                }
            } else {
                // Write normally
                writer.WritePropertyName(McpDuConverter.fieldWireName(field));
                // The declared field type, not the runtime type, selects the converter, so derived
                // values are written as the declared type.
                JsonSerializer.Serialize(writer, fieldValue, field.PropertyType, options);
            }
        }

        // End JSON object
        writer.WriteEndObject();
    }
}
