/*
 * Wire record for an endpoint: its state, a port that may be absent, and a ready flag.
 */
namespace Vallavan.Remoting.Interface.Models.Rpc;

public record RpcMcpEndpoint
{
    public RpcMcpEndpointState State { get; init; }

    public int? Port { get; init; }

    public bool IsReady { get; init; }
}

public enum RpcMcpEndpointState
{
    NotOpen,

    NotServing,

    Serving
}
