using System.Text.Json;

namespace Vallavan.Services.ModelContextProtocol.Data;

/// <summary>
/// A JSON string that names no member of an enum. As a <see cref="JsonException"/> it reaches
/// the tool's error result as an invalid request, with the allowed values of the property.
/// </summary>
public sealed class InvalidStringEnumValueException(string message) : JsonException(message);
