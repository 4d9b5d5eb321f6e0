/*
 * Defines the input contract for a flow-graph search tool: a request record and the direction enum
 * it uses. The attributes on the record set the JSON property names, the property order and the
 * allowed ranges, and the Description texts carry the guidance given to callers. Optional inputs
 * are F# options, which are null at runtime when absent. The JsonIgnore'd Actual* properties turn
 * each absent option into a concrete default, so code that reads the request never has to handle
 * the missing case.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;
using Vallavan.Services.ModelContextProtocol.Data;
using static Vallavan.Services.ModelContextProtocol.Data.McpData;

namespace Vallavan.Services.ModelContextProtocol.Tools;

public static class FlowMcpData
{
    /// <summary>
    /// Re-exposes a hint string owned by the telemetry workflow type, so this class and that
    /// workflow read one shared value.
    /// </summary>
    public static string OpaqueIdsHint => global::Telemetry.FindFlowsWorkflow.IncludeContextHint;

    /// <summary>
    /// Positional record whose property-targeted attributes land on the generated properties, where
    /// System.Text.Json and DataAnnotations validation look for them; JsonPropertyOrder fixes the
    /// serialized field order from 0 to 5.
    /// </summary>
    [Description("Request to find inbound or outbound procedural flow graph to or from a starting point; the result is a set of RDF triples in Turtle or JSON-LD form.")]
    public sealed record Request(
        [property: Description("Prism Path of the node used as the starting point for the flow search. Any node Prism Path is accepted: members (procedure, trigger, field, etc.), runtime dispatch nodes at any level, data types, data-type members, and objects. Data types and objects are container nodes that carry no procedural flow of their own — their members and runtime nodes do — so a flow search starting at one succeeds with an empty graph plus a 'tool:hint' triple naming the paths worth querying instead. Obtain paths from find_symbols (or another tool that returns a prismPathUri) and pass through verbatim; table-level runtime dispatch nodes are the ONLY PrismPaths that may be constructed by the caller (see vocabulary for the full list), and all other nodes must not be constructed or guessed.")]
        [property: JsonPropertyName("prismPathUri"), JsonPropertyOrder(0), PrismPathUri]
        string Path,

        [property: Description("Direction of the flow search. Valid values: 'in' (inbound — find what flows into this node) or 'out' (outbound — find what this node flows into).")]
        [property: JsonPropertyName("direction"), JsonPropertyOrder(1)]
        FlowDirection Direction,

        [property: Description("Optional: maximum number of flow edges to find; 1 to 1000, default 1000. A larger value is rejected by input validation rather than clamped. If you need to explore a larger flow graph, use the returned 'unexplored' flags on nodes at the frontier to iteratively explore further with additional calls to find_flows, increasing the maxFlow or maxDepth limits as needed until you reach the desired coverage."), JsonPropertyName("maxFlow"), JsonPropertyOrder(2), Range(1, 1000)]
        Microsoft.FSharp.Core.FSharpOption<int> MaxFlow,

        [property: Description("Optional: how many hops from the origin to explore; edges deeper than this are not walked, so the maxFlow budget is spent within this depth rather than on edges beyond it. A node whose own edges were left unwalked by either limit carries the 'unexplored' flag."), JsonPropertyName("maxDepth"), JsonPropertyOrder(3), Range(1, Int32.MaxValue)]
        Microsoft.FSharp.Core.FSharpOption<int> MaxDepth,

        [property: Description("Optional: whether to include AST context (node types, names, containment hierarchy) in the result. Default is true, which is the readable shape. False returns bare 'aln:' node IDs carrying no type and no name, so the answer cannot be interpreted without a second call — node_ids_to_prism_paths to address the IDs, or contextualize_nodes for the AST context. Set it false only when you already hold that context or will fetch it separately."), JsonPropertyName("includeContext"), JsonPropertyOrder(4)]
        Microsoft.FSharp.Core.FSharpOption<bool> IncludeContext,

        [property: Description("Optional: output format; default 'turtle'."), JsonPropertyName("format"), JsonPropertyOrder(5)]
        Microsoft.FSharp.Core.FSharpOption<RdfFormat> Format
    )
    {
        // Exposes the fixed ceiling of 1000, the same figure used by the Range attribute on
        // MaxFlow and by the literals in ActualMaxFlow.
        public static int UpperMaxFlow => 1000;
        // An absent MaxFlow gives 1000 and Some 250 gives 250. The Min caps any larger value, so
        // 5000 would become 1000. JsonIgnore keeps this derived value out of the serialized
        // request.
        [JsonIgnore] public int ActualMaxFlow => Math.Min(MaxFlow is null ? 1000 : MaxFlow.Value, 1000);
        // An absent depth maps to Int32.MaxValue, the top of the Range allowed on MaxDepth, so
        // leaving it out sets no depth limit.
        [JsonIgnore] public int ActualMaxDepth => MaxDepth is null ? Int32.MaxValue : MaxDepth.Value;
        // Turtle is the default when Format is absent, which matches what the Format description
        // promises.
        [JsonIgnore] public RdfFormat ActualFormat => Format is null ? RdfFormat.Turtle : Format.Value;
    }

    /// <summary>
    /// The wire names "in" and "out" come from the JsonStringEnumMemberName on each member. The
    /// converter factory attribute makes this enum use that custom converter whenever it is read
    /// from or written to JSON.
    /// </summary>
    [Description("Direction of control flow: 'in' (inbound — what flows into the given node) or 'out' (outbound — what the given node flows into). When this direction is used as a find_reachability_set leaf, the 'given node' is that leaf's own target — to find things that CAN REACH the target, use 'in', not 'out' (see mcp://vocabulary#glossary-leaf-direction).")]
    [JsonConverter(typeof(ValidatingJsonStringEnumConverterFactory))]
    public enum FlowDirection
    {
        [Description("Return the inbound procedural flow to the given node."), JsonStringEnumMemberName("in")]
        In,
        [Description("Return the outbound procedural flow from the given node."), JsonStringEnumMemberName("out")]
        Out
    }
}
