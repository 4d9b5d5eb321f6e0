using Microsoft.FSharp.Core;

namespace Vallavan.Prism.Mvvm.ViewModels.Pages;

/// <summary>
/// What the MCP server page remembers between runs: the last port used, and the client and transport
/// last chosen for the configuration snippet (each unset until first saved).
/// </summary>
public interface IMcpServerPreferences
{
    FSharpValueOption<ushort> LastUsedPort { get; }

    FSharpValueOption<string> LastConfigClient { get; }

    FSharpValueOption<bool> LastConfigTransportIsHttp { get; }

    void SaveLastUsedPort(ushort port);

    void SaveLastConfigClient(string clientKey);

    void SaveLastConfigTransportIsHttp(bool isHttp);
}
