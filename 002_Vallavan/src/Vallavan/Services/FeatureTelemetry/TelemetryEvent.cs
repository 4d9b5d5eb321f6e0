using System;
using System.Text.Json.Serialization;
using Microsoft.FSharp.Core;

namespace Vallavan.Services.FeatureTelemetry;

/// <summary>
/// One event as it is sent: its id, the kind's name, the pseudonymized workspace and object, and
/// the arguments the trigger passed.
/// </summary>
[Serializable]
public sealed class TelemetryEvent
{
    internal Ulid evk;
    internal string evl;
    internal FSharpValueOption<string> evm;
    internal FSharpValueOption<TelemetryObject> evn;
    internal FSharpValueOption<object> evo;

    [JsonPropertyName("id")] public Ulid Id => evk;
    [JsonPropertyName("kind")] public string Kind => evl;
    [JsonPropertyName("workspace")] public FSharpValueOption<string> Workspace => evm;
    [JsonPropertyName("object")] public FSharpValueOption<TelemetryObject> Object => evn;
    [JsonPropertyName("arguments")] public FSharpValueOption<object> Arguments => evo;

    public TelemetryEvent(Ulid id, string kind, FSharpValueOption<string> workspace, FSharpValueOption<TelemetryObject> @object, FSharpValueOption<object> arguments)
    {
        evk = id;
        evl = kind;
        evm = workspace;
        evn = @object;
        evo = arguments;
    }
}
