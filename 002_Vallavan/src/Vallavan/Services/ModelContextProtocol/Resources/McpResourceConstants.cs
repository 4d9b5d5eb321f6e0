/*
 * Declares the resource name strings as const fields and republishes, as static properties, what
 * ResourceConstantsCache computes by reflecting over those same fields. Because that cache keeps
 * only public const string fields of this class, every const added at this level becomes part of
 * All. The nested Uris class is a separate type, so its URI strings stay out. Reading any of the
 * properties starts this class's static initialization, which pulls the values from
 * ResourceConstantsCache and so runs its static constructor first.
 */
using System;
using System.Reflection;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Telemetry;

namespace Vallavan.Services.ModelContextProtocol.Resources;

/// <summary>
/// Constants for MCP resource names and URIs.
/// </summary>
public static class McpResourceConstants
{
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public const string ServerInformation = "server_information";

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public const string ToolGuide = "tools_guide";

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public const string ToolGuideSection = "tools_guide_section";

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public const string ToolInputEnumerations = "tools_input_enumerations";

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public const string Vocabulary = "vocabulary";

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public const string WorkspaceInfo = "workspace_info";

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public const string WorkspaceSymbolsStatus = "workspace_symbols_status";

    /// <summary>
    /// The identifier matches Uris.CodeGraphStatus, but the two fields are distinct: this one holds
    /// the resource name, the nested one holds the URI.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public const string CodeGraphStatus = "workspace_codegraph_status";

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public const string DiagnosticsSummary = "workspace_diagnostics_summary";

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public const string DiagnosticsDetail = "workspace_diagnostics_detail";

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public const string ModuleFiles = "workspace_modules_files";

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public const string License = "license";

    public static FSharpList<string> All { get; }
        = ResourceConstantsCache.ConstantValuesList;


    /// <summary>
    /// This and the three properties below are the cache's own objects, not copies, so writing into
    /// the ResourceConstantValues array also changes what ResourceConstantsCache holds.
    /// </summary>
    internal static Type ResourceConstantsType { get; }
        = ResourceConstantsCache.ResourceConstantsType;

    internal static FieldInfo[] ResourceConstantFields { get; }
        = ResourceConstantsCache.ConstantFields;

    internal static string[] ResourceConstantValues { get; }
        = ResourceConstantsCache.ConstantValues;

    /// <summary>
    /// Equals the length of ResourceConstantFields and ResourceConstantValues, the twelve const
    /// strings above.
    /// </summary>
    internal static int ResourceConstantCount { get; }
        = ResourceConstantsCache.ConstantCount;


    /// <summary>
    /// URI constants for MCP resources.
    /// </summary>
    public static class Uris
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public const string WorkspaceSymbolsStatus = "mcp://workspace/symbols/status";

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public const string CodeGraphStatus = "mcp://workspace/codegraph/status";

        /// <summary>
        /// Named LicenseStatus here while the outer License constant holds the bare name "license".
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public const string LicenseStatus = "mcp://license/status";
    }
}
