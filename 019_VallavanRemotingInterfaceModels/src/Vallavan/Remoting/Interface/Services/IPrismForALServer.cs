/*
 * Declares the contract for an asynchronous server that works on workspaces. Every operation
 * returns a task: most yield a PrismForALStatus, the version query yields an int and the endpoint
 * query yields an RpcMcpEndpoint. A nested class holds one string constant per operation name, and
 * each constant's value equals its own identifier.
 */
namespace Vallavan.Remoting.Interface.Services;

using System.Threading;
using System.Threading.Tasks;
using Vallavan.Remoting.Interface.Models;
using Vallavan.Remoting.Interface.Models.Rpc;

public interface IPrismForALServer
{
    /// <summary>
    /// This member and CloseAsync are the only ones without a CancellationToken, so callers cannot
    /// cancel them through this contract.
    /// </summary>
    Task<int> GetVersionAsync();
    Task<PrismForALStatus> CloseAsync();
    Task<PrismForALStatus> CloseWorkspaceAsync(string workspaceUri, CancellationToken cancellationToken);
    Task<PrismForALStatus> GotoDefinitionAsync(RpcObjectDefinition rpcObjectDefinition, CancellationToken cancellationToken);
    Task<PrismForALStatus> ObjectSweepAsync(RpcObjectSweepRequest objectSweepRequest, CancellationToken cancellationToken);
    Task<PrismForALStatus> TracingFailFastAsync(RpcTracingFailFastRequest tracingFailFastRequest, CancellationToken cancellationToken);
    Task<PrismForALStatus> FindObjectUsagesAsync(RpcFindObjectUsagesRequest findObjectUsagesRequest, CancellationToken cancellationToken);
    Task<PrismForALStatus> ImmediateInsightsAsync(RpcImmediateInsightsRequest immediateInsightsRequest, CancellationToken cancellationToken);
    /// <summary>
    /// Overloads GotoDefinitionAsync with the location passed as separate workspace, file, position
    /// and word values instead of an RpcObjectDefinition; both overloads fall under the single
    /// GotoDefinition constant.
    /// </summary>
    Task<PrismForALStatus> GotoDefinitionAsync(string workspaceUri, string fileUri, int line, int character, string word, int wordOffset, CancellationToken cancellationToken);
    Task<PrismForALStatus> WorkspaceDiagnosticsAsync(RpcWorkspaceDiagnosticsRequest workspaceDiagnosticsRequest, CancellationToken cancellationToken);
    Task<PrismForALStatus> NavigateToPrismPathAsync(RpcNavigateToPrismPathRequest navigateToPrismPathRequest, CancellationToken cancellationToken);
    Task<RpcMcpEndpoint> GetMcpEndpointAsync(string workspaceUri, CancellationToken cancellationToken);

    /// <summary>
    /// Holds eleven constants for twelve interface members, since the two GotoDefinitionAsync
    /// overloads share one name.
    /// </summary>
    public static class Methods
    {
        public const string Close = "Close";
        public const string CloseWorkspace = "CloseWorkspace";
        public const string GetVersion = "GetVersion";
        public const string GotoDefinition = "GotoDefinition";
        public const string ObjectSweep = "ObjectSweep";
        public const string TracingFailFast = "TracingFailFast";
        public const string FindObjectUsages = "FindObjectUsages";
        public const string ImmediateInsights = "ImmediateInsights";
        public const string WorkspaceDiagnostics = "WorkspaceDiagnostics";
        public const string NavigateToPrismPath = "NavigateToPrismPath";
        public const string GetMcpEndpoint = "GetMcpEndpoint";
    }
}
