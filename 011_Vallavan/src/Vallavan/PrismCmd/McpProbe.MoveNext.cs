/*
 * Implements the probe as a resumable state machine. It connects to an already running desktop
 * program, checks its version, asks for the workspace's MCP endpoint and turns the reply into an
 * McpInstanceState. ResumptionPoint marks the await being resumed: 1 after connecting, 2 after the
 * version call and 3 after the endpoint call. The connection is kept in the server and server0
 * fields across suspensions, and it is disposed before the unsupported result is set, before a
 * version failure is rethrown, and after the endpoint call.
 */
using System;
using Microsoft.FSharp.Core;
using Vallavan.Remoting.Interface.Models.Rpc;
using Vallavan.Remoting.Services;

namespace Vallavan.PrismCmd
{
    public static partial class McpProbe
    {
        internal partial struct McpProbeStateMachine
        {
            /// <summary>
            /// Asks a running desktop program about the workspace's MCP host: no GUI answering within
            /// 200 ms is PrismNotRunning, a GUI older than MinServerVersion is PrismUnsupported, and
            /// otherwise its endpoint tells whether the workspace is open and served. The connection is
            /// closed before the state is returned.
            /// </summary>
            public void MoveNext()
            {
                try
                {
                    if (ResumptionPoint == 0)
                    {
                        // If the connect task has already completed, the machine falls through to
                        // point 1 in the same call instead of scheduling a continuation.
                        awaiter1 = Common.tryConnectRunningPrismAsync(200).GetAwaiter();
                        if (!awaiter1.IsCompleted)
                        {
                            ResumptionPoint = 1;
                            Data.MethodBuilder.AwaitUnsafeOnCompleted(ref awaiter1, ref this);
                            return;
                        }
                        ResumptionPoint = 1;
                    }
                    if (ResumptionPoint == 1)
                    {
                        FSharpOption<RemoteServer> connected = awaiter1.GetResult();
                        awaiter1 = default;
                        if (connected is null)
                        {
                            Data.MethodBuilder.SetResult(McpInstanceState.PrismNotRunning);
                            return;
                        }
                        server = connected.Value;
                        awaiter0 = server.GetVersionAsync().GetAwaiter();
                        if (!awaiter0.IsCompleted)
                        {
                            ResumptionPoint = 2;
                            Data.MethodBuilder.AwaitUnsafeOnCompleted(ref awaiter0, ref this);
                            return;
                        }
                        ResumptionPoint = 2;
                    }
                    if (ResumptionPoint == 2)
                    {
                        int version;
                        // A failing version call disposes the connection before the exception is
                        // rethrown to the outer catch, which faults the task.
                        try
                        {
                            version = awaiter0.GetResult();
                        }
                        catch (Exception)
                        {
                            server.Dispose();
                            throw;
                        }
                        awaiter0 = default;
                        // The reported version goes into the result, so a caller can show which
                        // version was too old.
                        if (version < MinServerVersion)
                        {
                            server.Dispose();
                            Data.MethodBuilder.SetResult(McpInstanceState.NewPrismUnsupported(version));
                            return;
                        }
                        // The connection is copied into server0 for the endpoint call, and server0
                        // is the field disposed in the finally below.
                        server0 = server;
                        awaiter = server0.GetMcpEndpointAsync(workspaceUri.ToString(), cancellationToken).GetAwaiter();
                        if (!awaiter.IsCompleted)
                        {
                            ResumptionPoint = 3;
                            Data.MethodBuilder.AwaitUnsafeOnCompleted(ref awaiter, ref this);
                            return;
                        }
                        ResumptionPoint = 3;
                    }
                    RpcMcpEndpoint endpoint;
                    // The finally disposes the connection whether GetResult returns or throws, so
                    // the mapping below runs on a closed connection and uses only the endpoint
                    // data.
                    try
                    {
                        endpoint = awaiter.GetResult();
                    }
                    finally
                    {
                        awaiter = default;
                        server0.Dispose();
                    }
                    // For example, Serving with a null Port and IsReady true gives HostServing(0,
                    // true). NotServing keeps only IsReady, and any other state value maps to
                    // WorkspaceNotOpen.
                    McpInstanceState state = endpoint.State switch
                    {
                        RpcMcpEndpointState.Serving => McpInstanceState.NewHostServing(endpoint.Port ?? 0, endpoint.IsReady),
                        RpcMcpEndpointState.NotServing => McpInstanceState.NewHostStopped(endpoint.IsReady),
                        _ => McpInstanceState.WorkspaceNotOpen,
                    };
                    Data.MethodBuilder.SetResult(state);
                }
                catch (Exception error)
                {
                    Data.MethodBuilder.SetException(error);
                }
            }
        }
    }
}
