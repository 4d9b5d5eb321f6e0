/*
 * Derives workspace diagnostics from the symbol index and the code graph. It finds dependencies
 * that no indexed module satisfies, grouped by missing id together with the modules that use them.
 * It reports whether a built graph recorded syntax or name-resolution translation errors, and it
 * maps nested-project advisories into flat info records.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Graph;
using Vallavan.Index.Symbol;
using Vallavan.Workspace;

namespace Vallavan.Services.WorkspaceQuery
{
    public static partial class DiagnosticsQuery
    {
        /// <summary>
        /// The modules that a module of the workspace depends on but the index does not hold, each
        /// once, with the modules that use it; ordered by publisher, name and id.
        /// </summary>
        internal static FSharpList<UnresolvedModuleInfo> computeUnresolvedModules(WorkspaceSymbolIndex symbols)
        {
            // Keyed by dependency id, so a module required by several modules yields one entry;
            // the first dependency record seen supplies its publisher, name and version.
            var missing = new Dictionary<Guid, (ModuleDependency dependency, List<Guid> usedBy)>();
            foreach (Module module in symbols.AllModules)
                foreach (ModuleDependency dependency in module.Dependencies)
                {
                    // A dependency counts as missing only when the index has no module with its
                    // id; names and versions are not compared.
                    if (symbols.TryGetModule(dependency.Id) != null)
                        continue;
                    if (!missing.TryGetValue(dependency.Id, out var entry))
                        missing[dependency.Id] = entry = (dependency, new List<Guid>());
                    // A module that lists the same dependency twice is added twice here; the
                    // Distinct below removes the repeat.
                    entry.usedBy.Add(module.Id);
                }
            // Ordinal ordering with the id as the last tie-breaker keeps the output stable: two
            // entries with equal publisher and name are ordered by Guid.
            return ListModule.OfSeq(missing.Values
                .OrderBy(e => e.dependency.Publisher, StringComparer.Ordinal)
                .ThenBy(e => e.dependency.Name, StringComparer.Ordinal)
                .ThenBy(e => e.dependency.Id)
                .Select(e => new UnresolvedModuleInfo(e.dependency.Id, e.dependency.Publisher, e.dependency.Name, e.dependency.Version,
                    ListModule.OfSeq(e.usedBy.Distinct().OrderBy(g => g)))));
        }

        /// <summary>True when the code graph is built and some objects failed to translate.</summary>
        internal static bool hasCodeGraphTranslationIssues(FSharpOption<ICodeGraphService> graphService) =>
            graphService != null && graphService.Value.GraphIndex is { Value: var index }
            && (index.SyntaxTranslationErrors.Count > 0 || index.NameResolutionTranslationErrors.Count > 0);

        internal sealed partial class NestedProjectAdvisoryMapper
        {
            /// <summary>
            /// Both paths are reduced to their Name and the severity to its ToString text, so the
            /// record holds only strings and flags.
            /// </summary>
            public override NestedProjectAdvisoryInfo Invoke(NestedProjectAdvisory advisory) =>
                new NestedProjectAdvisoryInfo(advisory.ParentModuleDir.Name, advisory.NestedAppJsonPath.Name,
                    advisory.hasAlFiles, advisory.hasPackageReferences, advisory.severity.ToString());
        }
    }
}
