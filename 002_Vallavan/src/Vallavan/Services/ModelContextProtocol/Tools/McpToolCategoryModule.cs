/*
 * Maps each McpToolCategory to a label with spaces between words; for example, ObjectDependencies
 * becomes "Object Dependencies".
 */
using System;
using Microsoft.FSharp.Core;

namespace Vallavan.Services.ModelContextProtocol.Tools;

/// <summary>
/// Module for MCP tool category operations.
/// </summary>
public static class McpToolCategoryModule
{
    /// <summary>
    /// Values without an arm of their own, such as a number cast to the enum that names no member,
    /// fall to the discard and return "Other".
    /// </summary>
    public static string toDisplayName(McpToolCategory category) =>
        category switch
        {
        McpToolCategory.NodeResolution => "Node Resolution",
        McpToolCategory.SourceCode => "Source Code",
        McpToolCategory.SymbolSearch => "Symbol Search",
        McpToolCategory.CodeGraph => "Code Graph",
        McpToolCategory.Insights => "Insights",
        McpToolCategory.ObjectDependencies => "Object Dependencies",
        McpToolCategory.Modules => "Modules",
        McpToolCategory.Namespaces => "Namespaces",
        McpToolCategory.Workspace => "Workspace",
        McpToolCategory.Feedback => "Feedback",
        _ => "Other"
        };
}
