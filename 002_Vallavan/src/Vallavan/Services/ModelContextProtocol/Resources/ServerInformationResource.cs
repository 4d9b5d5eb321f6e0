/*
 * Answers the server information resource as JSON. It gathers build identity from PrismEnv, the
 * git SHA and schema version, the snapshot time and the outcome of the update check. Unlike the
 * workspace resources it makes no readiness check, so it answers while the workspace is still
 * loading. It puts DateTime.MinValue wherever no build time or snapshot exists.
 */
using System;
using Microsoft.FSharp.Core;
using Vallavan.Basis;
using Vallavan.License;
using global::ModelContextProtocol.Server;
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
        internal IMcpWorkspaceProvider workspaceProvider;
        internal McpUpdateCheckSource updateCheck;

        public ServerInformationResource(IMcpWorkspaceProvider workspaceProvider, McpUpdateCheckSource updateCheck)
        {
            this.workspaceProvider = workspaceProvider;
            this.updateCheck = updateCheck;
        }

        [McpServerResource(
            UriTemplate = "mcp://server/information",
            Name = McpResourceConstants.ServerInformation,
            Title = "Server Information",
            MimeType = "application/json")]
        [System.ComponentModel.Description("Server identity (company, product, version, git SHA, build time), the time of the workspace snapshot it serves, and whether a newer release is published.")]
        public string GetServerInformation()
        {
            // The release the server would update to: a newer stable, else a newer preview.
            FSharpOption<PublishedRelease> newer = null;
            // This stays None, which is null in C#, unless the update check has completed, so an
            // unknown state stays distinct from false.
            FSharpOption<bool> updateAvailable = null;
            // The read function takes F# unit, which is passed as null. Any status other than
            // Checked leaves both newer and updateAvailable as None.
            if (updateCheck.read.Invoke(null) is ProductVersionStatus.Checked check)
            {
                // A stable update wins over a preview, and for any other release state newer stays
                // None. For example, PreviewUpdateAvailable sets newer to its preview release, so
                // updateAvailable becomes Some(true) and the version and release-notes link both
                // come from that preview.
                if (check.release.Tag == ReleaseState.Tags.StableUpdateAvailable)
                    newer = FSharpOption<PublishedRelease>.Some(check.product.Stable);
                else if (check.release is ReleaseState.PreviewUpdateAvailable preview)
                    newer = FSharpOption<PublishedRelease>.Some(preview.preview);
                // A Checked status that matches neither update case yields Some(false).
                updateAvailable = FSharpOption<bool>.Some(newer != null);
            }
            FSharpValueOption<DateTime> built = PrismEnv.BuildTimestamp;
            return ResourceSerializer.toJson(new ServerInformation(
                PrismEnv.CompanyName, PrismEnv.ProductName, PrismEnv.InformationalVersion, PrismEnv.ProductVersion,
                ServerInformationMetadata.getGitSha(), ServerInformationMetadata.SchemaVersion, PrismEnv.PublisherHash,
                built.IsSome ? built.Value : DateTime.MinValue,
                workspaceProvider.TrySnapshot == null ? DateTime.MinValue : workspaceProvider.TrySnapshot.Value.SymbolIndex.Timestamp,
                newer == null ? null : FSharpOption<string>.Some(newer.Value.Version.ToString()),
                updateAvailable,
                newer == null ? null : FSharpOption<string>.Some(newer.Value.ReleaseNotesLink)));
        }
    }
}
