namespace Vallavan.Remoting.Services;

using System.Threading;
using System.Threading.Tasks;
using Serilog;
using Vallavan.Remoting.Interface.Services;

/// <summary>
/// The command line's side of the connection: what the desktop program may ask of the client that
/// connected to it.
/// </summary>
public sealed class RemotingClient : IPrismForALClient
{
    /// <summary>
    /// The protocol this client speaks: version 3 added GetMcpEndpoint, the newest call it makes.
    /// </summary>
    const int Version = 3;

    public Task<int> GetVersionAsync(CancellationToken cancellationToken = default) =>
        Task.FromResult(Version);

    /// <summary>
    /// A command-line client has no editor to attach to the workspace; it only logs the request.
    /// </summary>
    public Task OpenWorkspaceAsync(string workspace, CancellationToken cancellationToken = default)
    {
        Log.Information("The desktop program asked to open workspace {Workspace}", workspace);
        return Task.CompletedTask;
    }

    public Task<string> GetClientTypeAsync(CancellationToken cancellationToken = default) =>
        Task.FromResult("cli");
}
