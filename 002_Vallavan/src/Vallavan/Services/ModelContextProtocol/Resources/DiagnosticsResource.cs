/*
 * Answers the workspace diagnostics summary resource as JSON. It first asks ResourceReadiness for
 * a not-ready payload and returns that if one comes back. Otherwise it reads the current symbol
 * index, has DiagnosticsQuery.aggregate combine it with the code-graph service for that index and
 * the provider's nested-project advisories, and serializes the totals together with the list of
 * detail sections.
 */
using System;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using ModelContextProtocol.Server;
using Vallavan.Index.Symbol;
using Vallavan.Services.WorkspaceQuery;
using Vallavan.Services.ModelContextProtocol.Tools;

namespace Vallavan.Services.ModelContextProtocol.Resources
{
    /// <summary>
    /// Resource that exposes diagnostic information about the workspace state.
    /// </summary>
    [Serializable]
    [McpServerResourceType]
    public sealed class DiagnosticsResource
    {
        internal IMcpWorkspaceProvider workspaceProvider;
        internal McpGraphServiceProvider graphProvider;

        public DiagnosticsResource(IMcpWorkspaceProvider workspaceProvider, McpGraphServiceProvider graphProvider)
        {
            this.workspaceProvider = workspaceProvider;
            this.graphProvider = graphProvider;
        }

        /// <summary>
        /// Counts and flags of the current index, with the detail sections to read next; the
        /// not-ready JSON while the workspace loads.
        /// </summary>
        [McpServerResource(UriTemplate = "mcp://workspace/diagnostics/summary", Name = McpResourceConstants.DiagnosticsSummary, Title = "Workspace Diagnostics Summary", MimeType = "application/json")]
        [System.ComponentModel.Description("Workspace health summary: counts of compilation unit errors, files, unresolved modules, runtime package discoveries and nested projects, and whether the CodeGraph has translation issues. Read mcp://workspace/diagnostics/detail/{section} for one of the listed sections.")]
        public string GetDiagnosticsSummary()
        {
            // A Some result is the whole response, and None arrives in C# as null, so the null
            // test is how the method carries on once the workspace is ready.
            FSharpOption<string> notReady = ResourceReadiness.tryNotReadyJson("Workspace diagnostics", workspaceProvider);
            if (notReady != null)
                return notReady.Value;
            // The index is taken once into a local so the aggregate, the graph-service lookup and
            // the file count all use the same index instance.
            WorkspaceSymbolIndex index = workspaceProvider.Symbols;
            WorkspaceDiagnosticsSummary d = DiagnosticsQuery.aggregate(index, graphProvider.ServiceFor(index), workspaceProvider.NestedProjectAdvisories);
            // Every value except the file count comes from the aggregate, and the file count is
            // the length of index.CompilationUnitFiles. The arguments are positional, so their
            // order must match the DiagnosticsSummaryInfo constructor.
            return ResourceSerializer.toJson(new DiagnosticsSummaryInfo(
                d.CompilationUnitErrorCount, SeqModule.Length(index.CompilationUnitFiles), d.UnresolvedModuleCount, d.RuntimePackageDiscoveryCount,
                d.HasCodeGraphTranslationIssues, d.HasDiagnosticIssues, d.NestedProjectCount, d.HasNestedProjectIssues, DiagnosticsHelpers.sections));
        }
    }
}
