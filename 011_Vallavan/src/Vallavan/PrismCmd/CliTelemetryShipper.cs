using System.Threading;
using Vallavan.Services.FeatureTelemetry;
using Vallavan.Workspace;

namespace Vallavan.PrismCmd
{
    public sealed partial class CliTelemetryShipper
    {
        /// <summary>
        /// How far the timing defaults are written; TelemetryShipperWorkflows raises it after each
        /// field and checks it before a workflow reads one.
        /// </summary>
        internal static int Revision;

        internal CliTelemetryShipper(FeatureTelemetryCollector collector, CancellationTokenSource cancellation)
        {
            this.collector = collector;
            this.cancellation = cancellation;
        }

        /// <summary>
        /// The arguments of the MCP-server-started event: the command line as host, the
        /// transport, and the kind of workspace (never its path).
        /// </summary>
        internal static object StartedArguments(string transport, WorkspaceSourceRef sourceRef) => new
        {
            Host = "cli",
            Transport = transport,
            Workspace = sourceRef.IsDirectory ? "directory" : "workspaceFile",
        };
    }
}
