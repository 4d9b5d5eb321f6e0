/*
 * Answers the workspace info resource as JSON from the current snapshot's symbol index, and
 * returns the readiness payload instead while the workspace is not ready.
 */
using System;
using global::ModelContextProtocol.Server;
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

        public WorkspaceInfoResource(IMcpWorkspaceProvider workspaceProvider)
        {
            this.workspaceProvider = workspaceProvider;
        }

        [McpServerResource(
            UriTemplate = "mcp://workspace/info",
            Name = McpResourceConstants.WorkspaceInfo,
            Title = "Workspace Info",
            MimeType = "application/json")]
        [System.ComponentModel.Description("The workspace path, its object, module and namespace counts, and when its snapshot was taken.")]
        public string GetWorkspaceInfo()
        {
            Microsoft.FSharp.Core.FSharpOption<string> notReady = ResourceReadiness.tryNotReadyJson("Workspace info", workspaceProvider);
            if (notReady != null)
                return notReady.Value;
            Vallavan.Index.Symbol.WorkspaceSymbolIndex index = workspaceProvider.Snapshot.SymbolIndex;
            Microsoft.FSharp.Core.FSharpOption<Vallavan.Workspace.WorkspaceSourceRef> source = index.SourceRef;
            // With no SourceRef the path is an empty string. When the source ref has a SourcePath,
            // its Name is used, and otherwise its Descriptor. The property pattern matches only a
            // non-null option, that is, Some.
            string path = source == null ? "" : source.Value.SourcePath is { Value: var sourcePath } ? sourcePath.Name : source.Value.Descriptor;
            // The namespace count is the size of Namespaces.all, while the other counts and the
            // timestamp are read directly from the index.
            return ResourceSerializer.toJson(new WorkspaceInfo(path, index.ObjectCount, index.ModuleCount, index.Namespaces.all.Count, index.Timestamp));
        }
    }
}
