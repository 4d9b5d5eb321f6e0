using System;
using System.Text.Json.Serialization;

namespace Vallavan.Services.FeatureTelemetry;

/// <summary>The object an event is about: its pseudonymized name and its object type.</summary>
[Serializable]
public sealed class TelemetryObject
{
    internal string nameValue;
    internal Vallavan.Syntax.ObjectType typeValue;

    [JsonPropertyName("name")] public string Name => nameValue;
    [JsonPropertyName("type")] public Vallavan.Syntax.ObjectType Type => typeValue;

    public TelemetryObject(string name, Vallavan.Syntax.ObjectType type)
    {
        nameValue = name;
        typeValue = type;
    }
}
