using System;
using ModelContextProtocol.Server;
using Vallavan.Services.ModelContextProtocol.Tools;

namespace Vallavan.Services.ModelContextProtocol.Resources
{
    /// <summary>
    /// Resource that exposes general information about the server, including update availability and identification.
    /// </summary>
    [Serializable]
    [McpServerResourceType]
    public sealed class ServerInformationResource
    {
        /// <summary>
        /// The update-check source sits beside the workspace provider so server information can
        /// report update availability as well as identification.
        /// </summary>
        internal IMcpWorkspaceProvider workspaceProvider;
        internal McpUpdateCheckSource updateCheck;

        /// <summary>
        /// Both arguments come from the MCP server's services when the resource type is registered.
        /// </summary>
        public ServerInformationResource(IMcpWorkspaceProvider workspaceProvider, McpUpdateCheckSource updateCheck)
        {
            this.workspaceProvider = workspaceProvider;
            this.updateCheck = updateCheck;
        }
    }
}
