/*
 * Publishes two MCP resources, each of which serializes a fresh status snapshot to a JSON string
 * on every read. GraphStatusResource reads the code graph provider's availability once. From that
 * one value it derives the readiness status and message. It adds node and edge counts only when
 * the graph is active and a service instance can be obtained, and adds the error text only when
 * the graph has failed. It then passes the GraphStatusInfo record to ResourceSerializer.toJson.
 * LicenseInfoResource calls its source's build function and serializes whatever that returns.
 */
using System;
using System.ComponentModel;
using System.Text.Json.Serialization;
using Microsoft.FSharp.Core;
using ModelContextProtocol.Server;
using Vallavan.Services.ModelContextProtocol.Data;
using Vallavan.Services.ModelContextProtocol.Tools;

namespace Vallavan.Services.ModelContextProtocol.Resources
{
    /// <summary>
    /// The serialized shape of the <c>mcp://workspace/codegraph/status</c> resource. <c>Status</c> uses
    /// the same readiness value set as <c>mcp://workspace/symbols/status</c> and <c>reload_workspace</c>.
    /// The counts are present only when the graph is active; the failure message only when it failed.
    /// </summary>
    [Serializable]
    [Description("Current CodeGraph service status.")]
    public sealed record GraphStatusInfo
    {
        /// <summary>
        /// The optional arguments take F# options, where a null reference is None. Callers pass
        /// null for every field that does not apply to the current state.
        /// </summary>
        public GraphStatusInfo(
            McpData.ReadinessStatus status,
            string message,
            FSharpOption<string> error,
            FSharpOption<int> nodeCount,
            FSharpOption<int> edgeCount)
        {
            Status = status;
            Message = message;
            Error = error;
            NodeCount = nodeCount;
            EdgeCount = edgeCount;
        }

        /// <summary>
        /// The JsonPropertyOrder values 0 to 4 fix the output order as status, message, error,
        /// nodeCount, edgeCount, whatever the declaration order.
        /// </summary>
        [Description("Readiness of the code graph: 'active', 'loading', 'not_started', or 'failed'. The same value set as mcp://workspace/symbols/status and reload_workspace's graphStatus.")]
        [JsonPropertyName("status")]
        [JsonPropertyOrder(0)]
        public McpData.ReadinessStatus Status { get; }

        [Description("Human-readable description of the current state.")]
        [JsonPropertyName("message")]
        [JsonPropertyOrder(1)]
        public string Message { get; }

        /// <summary>
        /// GetGraphStatus fills this only from the Failed availability case.
        /// </summary>
        [Description("Build error message. Present only when status is 'failed'.")]
        [JsonPropertyName("error")]
        [JsonPropertyOrder(2)]
        public FSharpOption<string> Error { get; }

        /// <summary>
        /// NodeCount and EdgeCount are always set together, since GetGraphStatus assigns both from
        /// the same service value.
        /// </summary>
        [Description("Number of nodes in the CodeGraph. Present only when status is 'active'.")]
        [JsonPropertyName("nodeCount")]
        [JsonPropertyOrder(3)]
        public FSharpOption<int> NodeCount { get; }

        [Description("Number of edges in the CodeGraph. Present only when status is 'active'.")]
        [JsonPropertyName("edgeCount")]
        [JsonPropertyOrder(4)]
        public FSharpOption<int> EdgeCount { get; }
    }

    /// <summary>
    /// MCP resource exposing the CodeGraph service status at <c>mcp://workspace/codegraph/status</c>.
    /// </summary>
    [Serializable]
    [McpServerResourceType]
    public sealed class GraphStatusResource
    {
        /// <summary>
        /// The provider is consulted on every resource read and nothing is cached, so each read
        /// reflects the state at that moment.
        /// </summary>
        private readonly IMcpCodeGraphProvider codeGraphProvider;

        public GraphStatusResource(IMcpCodeGraphProvider codeGraphProvider)
        {
            this.codeGraphProvider = codeGraphProvider;
        }

        [McpServerResource(
            UriTemplate = "mcp://workspace/codegraph/status",
            Name = "workspace_codegraph_status",
            Title = "CodeGraph Status",
            MimeType = "application/json")]
        [Description("CodeGraph status: 'active' (with node/edge counts) when the procedural code graph is built and graph tools are usable; 'loading', 'not_started', or 'failed' otherwise. Poll this before calling find_flows, find_commits, find_rimd, or other graph-dependent tools. The status values are the readiness set shared with mcp://workspace/symbols/status.")]
        public string GetGraphStatus()
        {
            // Availability is read once into a local so that the status, the message, the error
            // and the active check all describe the same state, even if the provider changes it
            // during the call.
            var availability = codeGraphProvider.Availability;
            // Null here is F# None, so a field left unassigned is reported as absent.
            FSharpOption<string> error = null;
            FSharpOption<int> nodeCount = null;
            FSharpOption<int> edgeCount = null;
            if (availability.IsActive)
            {
                // An active availability can still yield no service instance here. In that case
                // the counts stay absent while the status is still derived from the availability.
                var codeGraph = codeGraphProvider.TryGetService();
                if (codeGraph != null)
                {
                    nodeCount = FSharpOption<int>.Some(codeGraph.Value.NodeCount);
                    edgeCount = FSharpOption<int>.Some(codeGraph.Value.EdgeCount);
                }
            }
            else if (availability is CodeGraphAvailability.Failed failed)
            {
                // The failure text comes from the error field of the Failed case. The states other
                // than active and failed get no error and no counts.
                error = FSharpOption<string>.Some(failed.error);
            }
            // The readiness value and the message are both derived from the same availability
            // snapshot read above.
            return ResourceSerializer.toJson(new GraphStatusInfo(
                McpData.ReadinessStatusModule.ofCodeGraph(availability),
                CodeGraphStatusMessage.ofAvailability(availability),
                error,
                nodeCount,
                edgeCount));
        }
    }

    /// <summary>
    /// MCP resource exposing the license information at <c>mcp://license/status</c>.
    /// </summary>
    [Serializable]
    [McpServerResourceType]
    public class LicenseInfoResource
    {
        private readonly McpLicenseInfoSource licenseInfo;

        public LicenseInfoResource(McpLicenseInfoSource licenseInfo)
        {
            this.licenseInfo = licenseInfo;
        }

        [McpServerResource(
            UriTemplate = "mcp://license/status",
            Name = "license",
            Title = "License Information",
            MimeType = "application/json")]
        [Description("Lists the tools and resources that need no license, and each gated feature with its enabled flag and the tools and resources it covers. Every tool and resource is registered whatever the license: a tool whose feature is disabled fails the call with code 'feature_not_licensed', and every resource stays readable in any session.")]
        public string GetLicenseInfo()
        {
            // build is an F# function that takes unit, and F# represents the unit value as null,
            // so Invoke(null) is the call with no arguments.
            var source = licenseInfo;
            return ResourceSerializer.toJson(source.build.Invoke(null));
        }
    }
}
