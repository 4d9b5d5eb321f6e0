using Vallavan.Graph;
using Vallavan.Index.Symbol;

namespace Vallavan.Services.ModelContextProtocol.Tools
{
    public static partial class PrismToolServiceHelper
    {
        /// <summary>The current graph service; throws when it is not available (see graphFromAvailability).</summary>
        public static ICodeGraphService requireGraphService(McpGraphServiceProvider graphProvider) =>
            graphFromAvailability(graphProvider.Availability);

        /// <summary>The graph service built for this symbol index; throws when it is not available.</summary>
        public static ICodeGraphService requireGraphServiceFor(McpGraphServiceProvider graphProvider, WorkspaceSymbolIndex symbols) =>
            graphFromAvailability(graphProvider.AvailabilityFor(symbols));

        /// <summary>
        /// True for an id the graph knows: node ids run from 0 to NodeCount - 1, so a negative id or
        /// one from an older, larger graph is refused.
        /// </summary>
        public static bool isValidNodeId(ICodeGraphService graphService, int nodeId) =>
            nodeId >= 0 && nodeId < graphService.NodeCount;
    }
}
