/*
 * Declares each MCP tool name as a public const string and exposes lookup data that
 * ToolConstantsStore builds. That data is the full list of names found by reflection, the category
 * of each name, and the sets of tools that require or may use the code graph. ToolConstantsStore
 * reads these fields both by reflection, for All, and by name, for the category map and the
 * code-graph lists. Reading a static property here starts ToolConstantsStore's initialization.
 * Reading a const alone does not, because the compiler copies const values into the calling code.
 */
using System;
using System.Reflection;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Telemetry;

namespace Vallavan.Services.ModelContextProtocol.Tools;

/// <summary>
/// Constants for MCP tool names.
/// </summary>
public static class McpToolConstants
{
    /// <summary>
    /// Each value is the key used in Categories and the sets, so changing one changes those keys;
    /// code in other assemblies keeps the old value until it is recompiled, since consts are
    /// embedded at compile time.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public const string LocationToPrismPath = "location_to_prism_path";

    /// <summary>
    /// In RequiresCodeGraph although its category is NodeResolution, unlike LocationToPrismPath,
    /// which shares the category but is in neither code-graph set.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public const string NodeIdsToPrismPaths = "node_ids_to_prism_paths";

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public const string ObjectToSource = "object_to_source";

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public const string GetSourceCode = "get_source_code";

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public const string FindSymbols = "find_symbols";

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public const string FindReferences = "find_references";

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public const string FindFlows = "find_flows";

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public const string FindCommits = "find_commits";

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public const string FindUserActions = "find_user_actions";

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public const string FindEventPublishers = "find_event_publishers";

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public const string FindRimd = "find_rimd";

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public const string FindShortestPath = "find_shortest_path";

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public const string FindReachabilitySet = "find_reachability_set";

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public const string ContextualizeNodes = "contextualize_nodes";

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public const string FindObjectDependencies = "find_object_dependencies";

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public const string FindExtensions = "find_extensions";

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public const string ListModules = "list_modules";

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public const string GetModule = "get_module";

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public const string GetModuleGraph = "get_module_graph";

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public const string ListNamespaces = "list_namespaces";

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public const string FindNamespaceDependencies = "find_namespace_dependencies";

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public const string ReloadWorkspace = "reload_workspace";

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public const string SubmitMcpFeedback = "submit_mcp_feedback";

    /// <summary>
    /// The only member of OptionalCodeGraph; its category is SourceCode.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public const string SearchObjectOutline = "search_object_outline";

    /// <summary>
    /// This and ReadResource fall under the Workspace category together with ReloadWorkspace.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public const string ListResources = "list_resources";

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public const string ReadResource = "read_resource";

    /// <summary>
    /// Lists every public const string at this class level in reflection order, so a new const is
    /// included here without further changes.
    /// </summary>
    public static FSharpList<string> All { get; }
        = ToolConstantsStore.AllNames;


    /// <summary>
    /// These internal properties hand out ToolConstantsStore's own objects rather than copies;
    /// ConstantFields[i] and ConstantValues[i] describe the same field.
    /// </summary>
    internal static Type ConstantsType { get; }
        = ToolConstantsStore.ConstantsType;

    internal static FieldInfo[] ConstantFields { get; }
        = ToolConstantsStore.ConstantFields;

    internal static string[] ConstantValues { get; }
        = ToolConstantsStore.ConstantValues;

    internal static int ConstantCount { get; }
        = ToolConstantsStore.ConstantCount;

    /// <summary>
    /// Indexing with a name that has no entry throws KeyNotFoundException, while TryFind returns an
    /// empty option instead. For example, Categories["get_module_graph"] is Modules, which
    /// McpToolCategoryModule.toDisplayName turns into "Modules".
    /// </summary>
    public static FSharpMap<string, McpToolCategory> Categories { get; }
        = ToolConstantsStore.CategoryMap;


    /// <summary>
    /// Nine names; Contains("find_rimd") is true and Contains("find_symbols") is false, since
    /// membership is listed by hand rather than taken from Categories.
    /// </summary>
    public static FSharpSet<string> RequiresCodeGraph { get; }
        = ToolConstantsStore.CodeGraphRequiredSet;


    /// <summary>
    /// The same nine names as RequiresCodeGraph, kept in their declared order with FindFlows first
    /// instead of sorted.
    /// </summary>
    internal static FSharpList<string> CodeGraphRequiredList { get; }
        = ToolConstantsStore.CodeGraphRequiredList;


    /// <summary>
    /// One element, SearchObjectOutline, and disjoint from RequiresCodeGraph.
    /// </summary>
    public static FSharpSet<string> OptionalCodeGraph { get; }
        = ToolConstantsStore.CodeGraphOptionalSet;


    /// <summary>
    /// The single-element list that OptionalCodeGraph was built from, in declared order.
    /// </summary>
    internal static FSharpList<string> CodeGraphOptionalList { get; }
        = ToolConstantsStore.CodeGraphOptionalList;

}
