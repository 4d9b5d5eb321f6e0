using System.Text.Json.Nodes;
using Microsoft.FSharp.Core;
using Vallavan.Prism.Mvvm.ViewModels.Pages;

namespace Vallavan.Prism.Desktop;

/// <summary>
/// The MCP page's remembered port, client and transport, kept as one small JSON object in a file
/// of the program's local data folder; an unreadable file counts as nothing saved.
/// </summary>
public sealed class McpServerPreferences(string file) : IMcpServerPreferences
{
    JsonObject Load()
    {
        try { return File.Exists(file) ? JsonNode.Parse(File.ReadAllText(file)) as JsonObject ?? new() : new(); }
        catch (Exception) { return new(); }
    }

    FSharpValueOption<T> Read<T>(string key) =>
        Load()[key] is JsonValue v && v.TryGetValue<T>(out var value) ? FSharpValueOption<T>.NewValueSome(value) : FSharpValueOption<T>.ValueNone;

    void Save<T>(string key, T value)
    {
        var o = Load();
        o[key] = JsonValue.Create(value);
        Directory.CreateDirectory(Path.GetDirectoryName(file)!);
        File.WriteAllText(file, o.ToJsonString());
    }

    public FSharpValueOption<ushort> LastUsedPort => Read<ushort>("lastUsedPort");
    public FSharpValueOption<string> LastConfigClient => Read<string>("lastConfigClient");
    public FSharpValueOption<bool> LastConfigTransportIsHttp => Read<bool>("lastConfigTransportIsHttp");
    public void SaveLastUsedPort(ushort port) => Save("lastUsedPort", port);
    public void SaveLastConfigClient(string clientKey) => Save("lastConfigClient", clientKey);
    public void SaveLastConfigTransportIsHttp(bool isHttp) => Save("lastConfigTransportIsHttp", isHttp);
}
