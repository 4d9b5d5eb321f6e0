using System;
using ModelContextProtocol.Server;
using Vallavan.Services.ModelContextProtocol.Tools;

namespace Vallavan.Services.ModelContextProtocol.Resources
{
    /// <summary>
    /// Resource that exposes diagnostic information about the workspace state.
    /// </summary>
    [Serializable]
    [McpServerResourceType]
    public sealed class DiagnosticsResource
    {
        /// <summary>
        /// Both providers come from the constructor, so the resource reads workspace and graph
        /// state on each request rather than holding a copy.
        /// </summary>
        internal IMcpWorkspaceProvider workspaceProvider;
        internal McpGraphServiceProvider graphProvider;

        /// <summary>
        /// The MCP server builds this type through its resource registration and supplies both
        /// providers from its services.
        /// </summary>
        public DiagnosticsResource(IMcpWorkspaceProvider workspaceProvider, McpGraphServiceProvider graphProvider)
        {
            this.workspaceProvider = workspaceProvider;
            this.graphProvider = graphProvider;
        }
    }
}
