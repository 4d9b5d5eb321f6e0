/*
 * Wire form of WorkspaceDiagnosticsRequest, carrying workspace and file as raw strings.
 */
namespace Vallavan.Remoting.Interface.Models.Rpc;

public record RpcWorkspaceDiagnosticsRequest
{
    public string Workspace { get; init; }

    public string File { get; init; }
}
