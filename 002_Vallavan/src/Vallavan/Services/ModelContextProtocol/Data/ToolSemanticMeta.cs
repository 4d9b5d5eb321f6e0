using Vallavan.Graph;

namespace Vallavan.Services.ModelContextProtocol.Data;

/// <summary>
/// Semantic metadata for MCP tool output labels.
/// </summary>
public static class ToolSemanticMeta
{
    /// <summary>
    /// The subject for module graph literals.
    /// </summary>
    public const string ModuleGraphSubject = "moduleGraph";

    /// <summary>
    /// Labels used in MCP tool output.
    /// </summary>
    public enum ToolLabel
    {
        /// <summary>
        /// Each member's literal is the text label emitted in tool output; renaming one changes
        /// what clients see, while the numeric values stay fixed.
        /// </summary>
        [SemanticLiteral("unexplored", PropertyType = PropertyType.Flag)]
        Unexplored = 0,
        [SemanticLiteral("hint", PropertyType = PropertyType.Hint)]
        Hint = 1,
        [SemanticLiteral("unresolved", PropertyType = PropertyType.Flag)]
        Unresolved = 2,
        [SemanticLiteral("noPath", PropertyType = PropertyType.Flag)]
        NoPath = 3,
        /// <summary>
        /// NonNegativeInt labels carry a count or length of zero or more, unlike Flag labels, which
        /// only mark presence.
        /// </summary>
        [SemanticLiteral("pathLength", PropertyType = PropertyType.NonNegativeInt)]
        PathLength = 4,
        [SemanticLiteral("moduleCount", PropertyType = PropertyType.NonNegativeInt)]
        ModuleCount = 5,
        [SemanticLiteral("dependencyCount", PropertyType = PropertyType.NonNegativeInt)]
        DependencyCount = 6,
        [SemanticLiteral("unresolvedModuleCount", PropertyType = PropertyType.NonNegativeInt)]
        UnresolvedModuleCount = 7,
    }

    /// <summary>
    /// Indexed semantic metadata for the tool labels.
    /// </summary>
    public static IndexedSemanticMetadata<ToolLabel> toolLabels { get; } = SemanticLiteralEnumeration.index<ToolLabel>();
}
