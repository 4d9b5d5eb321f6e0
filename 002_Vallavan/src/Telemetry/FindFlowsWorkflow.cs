/*
 * Holds fixed guidance text for when 'aln:' node IDs come back without context, plus a shared
 * counter.
 */
namespace Telemetry;

internal static partial class FindFlowsWorkflow
{
    internal static readonly string IncludeContextHint =
        "includeContext is false, so these 'aln:' node IDs carry no type and no name. " +
        "Resolve them with node_ids_to_prism_paths, add AST context with contextualize_nodes, " +
        "or re-run with includeContext true.";

    /// <summary>
    /// Static and shared across the partial class, starting at zero.
    /// </summary>
    internal static int HintCount;
}
