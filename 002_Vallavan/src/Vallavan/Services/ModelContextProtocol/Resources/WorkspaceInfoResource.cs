using System;
using ModelContextProtocol.Server;
using Vallavan.Services.ModelContextProtocol.Tools;

namespace Vallavan.Services.ModelContextProtocol.Resources
{
    /// <summary>
    /// Resource that exposes information about the current workspace.
    /// </summary>
    [Serializable]
    [McpServerResourceType]
    public sealed class WorkspaceInfoResource
    {
        internal IMcpWorkspaceProvider workspaceProvider;

        /// <summary>
        /// Only the workspace provider is needed; this resource does not touch the code graph.
        /// </summary>
        public WorkspaceInfoResource(IMcpWorkspaceProvider workspaceProvider)
        {
            this.workspaceProvider = workspaceProvider;
        }
    }
}
