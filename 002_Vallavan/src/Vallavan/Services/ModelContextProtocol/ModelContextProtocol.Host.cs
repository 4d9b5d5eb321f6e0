/*
 * Declares the MCP host contract: start on a given port, stop, report running state and port,
 * expose optional workspace and code graph providers, and dispose asynchronously.
 */
namespace Vallavan.Services.ModelContextProtocol;

using System;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Services.ModelContextProtocol.Tools;

/// <summary>
/// Interface for MCP host service lifecycle management.
/// </summary>
public interface IMcpHostService : IAsyncDisposable {
    bool IsRunning { get; }
    FSharpValueOption<ushort> Port { get; }
    FSharpAsync<Unit> StartAsync(ushort port);
    FSharpAsync<Unit> StopAsync();
    IMcpWorkspaceProvider? WorkspaceProvider { get; }
    IMcpCodeGraphProvider? CodeGraphProvider { get; }
}
