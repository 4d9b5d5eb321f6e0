namespace Vallavan.Remoting.Services;

using System;
using System.IO.Pipes;
using System.Threading;
using System.Threading.Tasks;
using StreamJsonRpc;
using Vallavan.Remoting.Interface.Models;
using Vallavan.Remoting.Interface.Models.Rpc;
using Vallavan.Remoting.Interface.Services;

/// <summary>
/// A connection to the running desktop program process: JsonRpc over the per-user named pipe that
/// the GUI listens on, calling the <see cref="IPrismForALServer"/> procedures by their wire names
/// and answering the GUI's <see cref="IPrismForALClient"/> calls with a <see cref="RemotingClient"/>.
/// </summary>
public sealed class RemoteServer : IDisposable
{
    readonly NamedPipeClientStream pipe;
    readonly JsonRpc rpc;

    RemoteServer(NamedPipeClientStream pipe, JsonRpc rpc)
    {
        this.pipe = pipe;
        this.rpc = rpc;
    }

    /// <summary>
    /// The pipe name both ends derive the same way: one GUI per user, so the user name keeps two
    /// users on one machine apart.
    /// </summary>
    public static string PipeName => "VallavanPrism.PrismForAL." + Environment.UserName;

    /// <summary>
    /// Connects to the GUI, or returns null when nothing accepts the connection within
    /// <paramref name="timeoutMs"/> milliseconds.
    /// </summary>
    public static async Task<RemoteServer> ConnectAsync(RemotingClient client, int timeoutMs, CancellationToken cancellationToken)
    {
        var pipe = new NamedPipeClientStream(".", PipeName, PipeDirection.InOut, PipeOptions.Asynchronous | PipeOptions.CurrentUserOnly);
        try
        {
            await pipe.ConnectAsync(timeoutMs, cancellationToken);
        }
        catch (TimeoutException)
        {
            pipe.Dispose();
            return null;
        }

        var rpc = new JsonRpc(pipe);
        rpc.AddLocalRpcMethod(IPrismForALClient.Methods.GetVersion, new Func<CancellationToken, Task<int>>(client.GetVersionAsync));
        rpc.AddLocalRpcMethod(IPrismForALClient.Methods.OpenWorkspace, new Func<string, CancellationToken, Task>(client.OpenWorkspaceAsync));
        rpc.AddLocalRpcMethod(IPrismForALClient.Methods.GetClientType, new Func<CancellationToken, Task<string>>(client.GetClientTypeAsync));
        rpc.StartListening();
        return new RemoteServer(pipe, rpc);
    }

    public Task<int> GetVersionAsync() =>
        rpc.InvokeAsync<int>(IPrismForALServer.Methods.GetVersion);

    public Task<PrismForALStatus> CloseAsync() =>
        rpc.InvokeAsync<PrismForALStatus>(IPrismForALServer.Methods.Close);

    public Task<PrismForALStatus> CloseWorkspaceAsync(string workspaceUri, CancellationToken cancellationToken) =>
        Call(IPrismForALServer.Methods.CloseWorkspace, workspaceUri, cancellationToken);

    public Task<PrismForALStatus> GotoDefinitionAsync(ObjectDefinition objectDefinition, CancellationToken cancellationToken) =>
        Call(IPrismForALServer.Methods.GotoDefinition, objectDefinition.ToRpc(), cancellationToken);

    public Task<PrismForALStatus> ObjectSweepAsync(ObjectSweepRequest objectSweepRequest, CancellationToken cancellationToken) =>
        Call(IPrismForALServer.Methods.ObjectSweep, objectSweepRequest.ToRpc(), cancellationToken);

    public Task<PrismForALStatus> TracingFailFastAsync(TracingFailFastRequest tracingFailFastRequest, CancellationToken cancellationToken) =>
        Call(IPrismForALServer.Methods.TracingFailFast, tracingFailFastRequest.ToRpc(), cancellationToken);

    public Task<PrismForALStatus> FindObjectUsagesAsync(FindObjectUsagesRequest findObjectUsagesRequest, CancellationToken cancellationToken) =>
        Call(IPrismForALServer.Methods.FindObjectUsages, findObjectUsagesRequest.ToRpc(), cancellationToken);

    public Task<PrismForALStatus> ImmediateInsightsAsync(ImmediateInsightsRequest immediateInsightsRequest, CancellationToken cancellationToken) =>
        Call(IPrismForALServer.Methods.ImmediateInsights, immediateInsightsRequest.ToRpc(), cancellationToken);

    public Task<PrismForALStatus> WorkspaceDiagnosticsAsync(WorkspaceDiagnosticsRequest workspaceDiagnosticsRequest, CancellationToken cancellationToken) =>
        Call(IPrismForALServer.Methods.WorkspaceDiagnostics, workspaceDiagnosticsRequest.ToRpc(), cancellationToken);

    /// <summary>
    /// The path request has no model counterpart, so it goes out in its wire form.
    /// </summary>
    public Task<PrismForALStatus> NavigateToPrismPathAsync(RpcNavigateToPrismPathRequest navigateToPrismPathRequest, CancellationToken cancellationToken) =>
        Call(IPrismForALServer.Methods.NavigateToPrismPath, navigateToPrismPathRequest, cancellationToken);

    public Task<RpcMcpEndpoint> GetMcpEndpointAsync(string workspaceUri, CancellationToken cancellationToken) =>
        rpc.InvokeWithCancellationAsync<RpcMcpEndpoint>(IPrismForALServer.Methods.GetMcpEndpoint, [workspaceUri], cancellationToken);

    Task<PrismForALStatus> Call(string method, object argument, CancellationToken cancellationToken) =>
        rpc.InvokeWithCancellationAsync<PrismForALStatus>(method, [argument], cancellationToken);

    public void Dispose()
    {
        rpc.Dispose();
        pipe.Dispose();
    }
}
