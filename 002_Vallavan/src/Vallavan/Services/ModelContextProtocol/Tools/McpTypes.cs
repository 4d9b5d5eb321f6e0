/*
 * Declares the provider interfaces through which MCP resources and tools read workspace and
 * code-graph state, along with the tool categories and a holder for a license-info function. The
 * resources here use only the snapshot, symbol index and nested-project members of
 * IMcpWorkspaceProvider.
 */
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using System;
using Vallavan.Workspace;

namespace Vallavan.Services.ModelContextProtocol.Tools
{
    #region Interfaces

    /// <summary>
    /// TrySnapshot returns the snapshot as an option, None when there is none, and
    /// ServerInformationResource checks it before reading a timestamp.
    /// </summary>
    public interface IMcpWorkspaceProvider
    {
        WorkspaceSnapshot Snapshot { get; }
        Vallavan.Index.Symbol.WorkspaceSymbolIndex Symbols { get; }
        FSharpOption<WorkspaceSnapshot> TrySnapshot { get; }
        WorkspaceAvailability Availability { get; }
        bool IsReloading { get; }
        FSharpResult<WorkspaceReload, ReloadRefusal> Reload();
        FSharpOption<WorkspaceReload> FindReload(int id);
        FSharpOption<WorkspaceReload> LatestReload { get; }
        FSharpList<Vallavan.Workspace.NestedProjectAdvisory> NestedProjectAdvisories { get; }
    }

    public interface IMcpCodeGraphProvider
    {
        CodeGraphAvailability Availability { get; }
        FSharpOption<Vallavan.Graph.ICodeGraphService> TryGetService();
    }
    #endregion



    #region Enums
    /// Categorisation for MCP tools, used by the
    /// disable file (missing category disables every
    /// tool in that category).
    [global::System.Serializable]
    public enum McpToolCategory
    {
        /// <summary>
        /// Values are implicit, from 0 for NodeResolution up to 9 for Feedback in declaration
        /// order, so inserting a member renumbers every member after it.
        /// </summary>
        NodeResolution,
        SourceCode,
        SymbolSearch,
        CodeGraph,
        Insights,
        ObjectDependencies,
        Modules,
        Namespaces,
        Workspace,
        Feedback,
    }
    #endregion



    #region Classes
    /// <summary>
    /// Stores a function from unit to McpLicenseInfo rather than a value, so the info is produced
    /// each time the function is invoked. Both the constructor and the field are internal.
    /// </summary>
    [global::System.Serializable]
    public sealed class McpLicenseInfoSource
    {
        internal McpLicenseInfoSource(Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Vallavan.Services.ModelContextProtocol.Tools.McpLicenseInfo> build)
        {
            this.build = build;
        }
        internal readonly Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Vallavan.Services.ModelContextProtocol.Tools.McpLicenseInfo> build;
    }
    #endregion
}
