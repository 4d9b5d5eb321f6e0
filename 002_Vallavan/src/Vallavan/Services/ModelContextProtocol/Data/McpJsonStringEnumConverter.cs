/*
 * Converts an enum to and from JSON strings through two lookup tables that the static constructor
 * builds once for each enum type. Each declared member's label is its JsonStringEnumMemberName
 * when it has one, and otherwise its own name. Read accepts only string tokens that exactly match
 * a label, and otherwise throws InvalidStringEnumValueException listing the valid labels. Write
 * looks up the label and falls back to ToString for values with no table entry. The factory
 * creates one converter for each enum type it is asked about.
 */
using Microsoft.FSharp.Core;
using System.Collections.Frozen;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Vallavan.Services.ModelContextProtocol.Data;

/// <summary>
/// Enum converter with tighter semantics than the stock <see cref="JsonStringEnumConverter{TEnum}"/> converter.
/// Members are read and written by their <see cref="JsonStringEnumMemberNameAttribute"/> label when present,
/// else by the member name unchanged.
/// This converter rejects non-string tokens and unknown labels.
/// </summary>
public sealed class McpJsonStringEnumConverter<T> : JsonConverter<T>
    where T : struct, Enum {
    static readonly FrozenDictionary<string, T> readMap;
    static readonly FrozenDictionary<T, string> writeMap;
    static readonly string validValuesStr;

    static McpJsonStringEnumConverter() {
        // Declared enum members are public static fields, while the enum's backing value field is
        // an instance field and so is not picked up here.
        var pairs = typeof(T)
            .GetFields(BindingFlags.Static | BindingFlags.Public)
            .Select(field =>
                field.GetCustomAttribute<JsonStringEnumMemberNameAttribute>() switch {
                    null => KeyValuePair.Create(field.Name, (T)field.GetValue(null)!),
                    var attribute => KeyValuePair.Create(attribute.Name, (T)field.GetValue(null)!)
                })
            .ToArray();

        // Ordinal keys make reads case-sensitive: with a label "Table", the input "table" is
        // rejected.
        readMap = pairs.ToFrozenDictionary(StringComparer.Ordinal);
        writeMap = pairs.Select(pair => KeyValuePair.Create(pair.Value, pair.Key)).ToFrozenDictionary();
        // Precomputed so that both error messages can list the labels, for example 'A', 'B'.
        validValuesStr = string.Join(", ", pairs.Select(pair => $"'{pair.Key}'"));
    }

    public override T Read(ref Utf8JsonReader reader, Type _, JsonSerializerOptions __) {
        // Numbers, null, objects and arrays are all rejected before any lookup.
        if (reader.TokenType != JsonTokenType.String)
            throw new InvalidStringEnumValueException(
                $"Invalid {typeof(T).Name} value: a JSON {reader.TokenType} where a string is expected. Valid values: {McpJsonStringEnumConverter<T>.validValuesStr}.");
        var token = reader.GetString()!;
        return readMap.TryGetValue(
            token,
            out var tval)
            ? tval
            : throw new InvalidStringEnumValueException(
                $"Invalid {typeof(T).Name} value '{token}'. Valid values: {McpJsonStringEnumConverter<T>.validValuesStr}.");
    }

    public override void Write(Utf8JsonWriter writer, T value, JsonSerializerOptions _) =>
        writer.WriteStringValue(
            writeMap.TryGetValue(
                value,
                out var wire)
                ? wire
                : value.ToString());
}

/// <summary>
/// Creates a <see cref="McpJsonStringEnumConverter{T}"/> for the requested enum type.
/// </summary>
public class ValidatingJsonStringEnumConverterFactory : JsonConverterFactory {

    public override bool CanConvert(Type typeToConvert) => typeToConvert.IsEnum;

    /// <summary>
    /// CanConvert admits only enum types, which satisfies the struct and Enum constraint for
    /// MakeGenericType.
    /// </summary>
    public override JsonConverter? CreateConverter(Type typeToConvert, JsonSerializerOptions _options) =>
        Activator.CreateInstance(typeof(McpJsonStringEnumConverter<>).MakeGenericType([typeToConvert])) as JsonConverter;
}
