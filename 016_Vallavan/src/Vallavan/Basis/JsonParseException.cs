using System.Text.Json;

namespace Vallavan.Basis;

/// <summary>A JSON reading error, with where the reader stood in the input (byte offset) and on what token.</summary>
public sealed class JsonParseException : JsonException
{
    public JsonParseException(ref Utf8JsonReader reader, string message)
        : base($"{message} at byte {reader.TokenStartIndex} (token {reader.TokenType})", null, null, reader.TokenStartIndex)
    {
    }
}
