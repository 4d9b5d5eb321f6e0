/*
 * Holds the tool's per-instance state (a workspace symbol index, a logger and a graph service
 * provider) together with the shared match-all pattern used by clause compilation; the static
 * constructor resets the BodyMatchFilters counter to zero.
 */
namespace Vallavan.Services.ModelContextProtocol.Tools
{
    using System;
    using System.Text.RegularExpressions;
    using Serilog;
    using Vallavan.Index.Symbol;
    using global::ModelContextProtocol.Server;
    using global::Telemetry;

    [Serializable]
    [McpServerToolType]
    public sealed partial class SearchObjectOutlineTool
    {
        internal WorkspaceSymbolIndex symbols;

        internal ILogger logger;

        internal McpGraphServiceProvider graphProvider;

        internal static Regex matchAllMembers;

        internal static int InitGuard;

        static SearchObjectOutlineTool()
        {
            BodyMatchFilters.Counter = 0;
        }
    }
}
