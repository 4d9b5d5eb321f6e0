/*
 * Builds, once through static field initializers and a static constructor, the lookup data that
 * McpToolConstants republishes. That data is every public const string field of McpToolConstants
 * found by reflection, their values as an array and as an F# list, a map from tool name to
 * McpToolCategory, and two fixed sets of tool names tied to the code graph. C# runs the field
 * initializers in textual order before the static constructor body, so each code-graph list exists
 * before the set built from it. The category map is written out by hand, so a new const appears in
 * AllNames at once but has no category until a pair is added below.
 */
using System;
using System.Reflection;
using Microsoft.FSharp.Collections;
using Vallavan.Services.ModelContextProtocol.Tools;

namespace Telemetry;

internal static class ToolConstantsStore
{
    /// <summary>
    /// Every tool name found by reflection, in the order GetFields returned the fields;
    /// McpToolConstants.All hands out this same list.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly FSharpList<string> AllNames;

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly Type ConstantsType;

    /// <summary>
    /// Index-aligned with ConstantValues: ConstantFields[i] is the field whose value is stored at
    /// ConstantValues[i].
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly FieldInfo[] ConstantFields;

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly string[] ConstantValues;

    /// <summary>
    /// Equal to the length of both arrays; it is zero only when the type declares no public const
    /// strings.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly int ConstantCount;

    /// <summary>
    /// Keys are the tool name strings, not field names, so a lookup of "find_rimd" yields Insights.
    /// Each of the 26 shown tool constants has exactly one entry.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly FSharpMap<string, McpToolCategory> CategoryMap;

    /// <summary>
    /// Nested Cons calls build the list inside out, so it reads in the written order: FindFlows
    /// first, FindRimd last, nine names. Membership does not follow CategoryMap: besides the four
    /// CodeGraph-category tools it holds NodeIdsToPrismPaths (NodeResolution) and the four Insights
    /// tools.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly FSharpList<string> CodeGraphRequiredList
        = FSharpList<string>
            .Cons(McpToolConstants.FindFlows,
        FSharpList<string>
            .Cons(McpToolConstants.FindShortestPath,
        FSharpList<string>
            .Cons(McpToolConstants.FindReachabilitySet,
        FSharpList<string>
            .Cons(McpToolConstants.ContextualizeNodes,
        FSharpList<string>
            .Cons(McpToolConstants.NodeIdsToPrismPaths,
        FSharpList<string>
            .Cons(McpToolConstants.FindCommits,
        FSharpList<string>
            .Cons(McpToolConstants.FindUserActions,
        FSharpList<string>
            .Cons(McpToolConstants.FindEventPublishers,
        FSharpList<string>
            .Cons(McpToolConstants.FindRimd,
        FSharpList<string>
            .Empty)))))))));
    /// <summary>
    /// Built from the list above, which its initializer has already set; an F# set iterates in
    /// sorted key order rather than list order and would merge a repeated name into one element.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly FSharpSet<string> CodeGraphRequiredSet
        = new FSharpSet<string>(CodeGraphRequiredList);

    /// <summary>
    /// A single name, SearchObjectOutline, whose category in CategoryMap is SourceCode rather than
    /// CodeGraph.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly FSharpList<string> CodeGraphOptionalList
        = FSharpList<string>
            .Cons(McpToolConstants.SearchObjectOutline,
        FSharpList<string>
            .Empty);
    /// <summary>
    /// Same construction as CodeGraphRequiredSet, giving a one-element set used for membership
    /// tests.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly FSharpSet<string> CodeGraphOptionalSet
        = new FSharpSet<string>(CodeGraphOptionalList);

    /// <summary>
    /// Runs after every field initializer above. It fills the reflection-based fields first and the
    /// category map last, and each field it reads has already been assigned earlier in the body.
    /// </summary>
    static ToolConstantsStore()
    {
        // The full type name is a string, so renaming or moving McpToolConstants surfaces only at
        // run time.
        ConstantsType
            = typeof(ToolConstantsStore)
                .Assembly
                .GetType("Vallavan.Services.ModelContextProtocol.Tools.McpToolConstants");
        // IsLiteral keeps const fields only, and the type check keeps only strings, which makes
        // the cast in the loop below hold.
        ConstantFields
            = Array.FindAll(
                ConstantsType.GetFields(BindingFlags.Static | BindingFlags.Public),
                f => f.IsLiteral && f.FieldType == typeof(string));
        ConstantCount = ConstantFields.Length;
        // A type with no matching fields gets the shared empty array and the loop below does
        // nothing.
        ConstantValues
            = ConstantCount == 0
            ? Array.Empty<string>()
            : new string[ConstantCount];
        // The fields are static, so GetValue is called with a null target.
        for (var i = 0; i < ConstantFields.Length; i++)
            ConstantValues[i] = (string)(ConstantFields[i].GetValue(null));
        // ArrayModule.ToList builds an immutable F# list in array order, so later writes to
        // ConstantValues do not change AllNames.
        AllNames = ArrayModule.ToList(ConstantValues);

        // The outermost Cons is the head, so the pairs are in the written order; MapModule.OfList
        // then sorts by key. If a name appeared twice, the later pair's category would replace the
        // earlier one.
        CategoryMap =
            MapModule.OfList(
            FSharpList<Tuple<string, McpToolCategory>>
                .Cons(
                    new Tuple<string, McpToolCategory>(
                        McpToolConstants.LocationToPrismPath,
                        McpToolCategory.NodeResolution),
                FSharpList<Tuple<string, McpToolCategory>>
                .Cons(
                    new(
                        McpToolConstants.NodeIdsToPrismPaths,
                        McpToolCategory.NodeResolution),
                FSharpList<Tuple<string, McpToolCategory>>
                .Cons(
                    new(
                        McpToolConstants.ObjectToSource,
                        McpToolCategory.SourceCode),
                FSharpList<Tuple<string, McpToolCategory>>
                .Cons(
                    new(
                        McpToolConstants.GetSourceCode,
                        McpToolCategory.SourceCode),
                FSharpList<Tuple<string, McpToolCategory>>
                .Cons(
                    new(
                        McpToolConstants.FindSymbols,
                        McpToolCategory.SymbolSearch),
                FSharpList<Tuple<string, McpToolCategory>>
                .Cons(
                    new(
                        McpToolConstants.FindReferences,
                        McpToolCategory.SymbolSearch),
                FSharpList<Tuple<string, McpToolCategory>>
                .Cons(
                    new(
                        McpToolConstants.FindFlows,
                        McpToolCategory.CodeGraph),
                FSharpList<Tuple<string, McpToolCategory>>
                .Cons(
                    new(
                        McpToolConstants.FindShortestPath,
                        McpToolCategory.CodeGraph),
                FSharpList<Tuple<string, McpToolCategory>>
                .Cons(
                    new(
                        McpToolConstants.FindReachabilitySet,
                        McpToolCategory.CodeGraph),
                FSharpList<Tuple<string, McpToolCategory>>
                .Cons(
                    new(
                        McpToolConstants.ContextualizeNodes,
                        McpToolCategory.CodeGraph),
                FSharpList<Tuple<string, McpToolCategory>>
                .Cons(
                    new(
                        McpToolConstants.FindCommits,
                        McpToolCategory.Insights),
                FSharpList<Tuple<string, McpToolCategory>>
                .Cons(
                    new(
                        McpToolConstants.FindUserActions,
                        McpToolCategory.Insights),
                FSharpList<Tuple<string, McpToolCategory>>
                .Cons(
                    new(
                        McpToolConstants.FindEventPublishers,
                        McpToolCategory.Insights),
                FSharpList<Tuple<string, McpToolCategory>>
                .Cons(
                    new(
                        McpToolConstants.FindRimd,
                        McpToolCategory.Insights),
                FSharpList<Tuple<string, McpToolCategory>>
                .Cons(
                    new(
                        McpToolConstants.FindObjectDependencies,
                        McpToolCategory.ObjectDependencies),
                FSharpList<Tuple<string, McpToolCategory>>
                .Cons(
                    new(
                        McpToolConstants.FindExtensions,
                        McpToolCategory.ObjectDependencies),
                FSharpList<Tuple<string, McpToolCategory>>
                .Cons(
                    new(
                        McpToolConstants.ListModules,
                        McpToolCategory.Modules),
                FSharpList<Tuple<string, McpToolCategory>>
                .Cons(
                    new(
                        McpToolConstants.GetModule,
                        McpToolCategory.Modules),
                FSharpList<Tuple<string, McpToolCategory>>
                .Cons(
                    new(
                        McpToolConstants.GetModuleGraph,
                        McpToolCategory.Modules),
                FSharpList<Tuple<string, McpToolCategory>>
                .Cons(
                    new(
                        McpToolConstants.ListNamespaces,
                        McpToolCategory.Namespaces),
                FSharpList<Tuple<string, McpToolCategory>>
                .Cons(
                    new(
                        McpToolConstants.FindNamespaceDependencies,
                        McpToolCategory.Namespaces),
                FSharpList<Tuple<string, McpToolCategory>>
                .Cons(
                    new(
                        McpToolConstants.ReloadWorkspace,
                        McpToolCategory.Workspace),
                FSharpList<Tuple<string, McpToolCategory>>
                .Cons(
                    new(
                        McpToolConstants.SubmitMcpFeedback,
                        McpToolCategory.Feedback),
                FSharpList<Tuple<string, McpToolCategory>>
                .Cons(
                    new(
                        McpToolConstants.SearchObjectOutline,
                        McpToolCategory.SourceCode),
                FSharpList<Tuple<string, McpToolCategory>>
                .Cons(
                    new(
                        McpToolConstants.ListResources,
                        McpToolCategory.Workspace),
                FSharpList<Tuple<string, McpToolCategory>>
                .Cons(
                    new(
                        McpToolConstants.ReadResource,
                        McpToolCategory.Workspace),
                FSharpList<Tuple<string, McpToolCategory>>
                .Empty)))))))))))))))))))))))))));
    }
}
