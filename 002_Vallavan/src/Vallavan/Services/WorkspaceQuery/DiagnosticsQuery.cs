/*
 * Builds a workspace diagnostics summary from a symbol index, an optional code graph service and a
 * list of nested project advisories. aggregate gathers the compilation unit error count, the
 * unresolved modules, a count of failed runtime package discoveries and the graph translation
 * flag. It maps each advisory to its info form through one shared mapper instance.
 */
using System;

using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

using Vallavan.Basis;
using Vallavan.Graph;
using Vallavan.Index.Symbol;
using Vallavan.Syntax;
using Vallavan.Workspace;


namespace Vallavan.Services.WorkspaceQuery
{
    public static partial class DiagnosticsQuery
    {
        internal static int countRuntimePackageDiscoveries(WorkspaceSymbolIndex symbols)
        {
            var discoveries = symbols.Discoveries;

            // An F# list is empty when its tail is null, so an empty discovery list returns zero
            // at once.
            if (discoveries.TailOrNull == null) return 0;

            var count = 0;
            var xs = discoveries;

            while (xs.TailOrNull != null)
            {
                var discovery = xs.HeadOrDefault;

                if (discovery is WorkspaceDiscovery.PackageModule pkgModule)
                {
                    var result = pkgModule.Item7;

                    // Only package module discoveries whose result failed with a
                    // RuntimePackageFormatNotSupportedException somewhere in the exception tree
                    // are counted; the checked addition throws OverflowException instead of
                    // wrapping.
                    if (result.IsError &&
                        Typex_Exception.HasInTree<RuntimePackageFormatNotSupportedException>(result.ErrorValue))
                        count = checked(count + 1);
                }

                xs = xs.TailOrNull;
            }

            return count;
        }

        public static WorkspaceDiagnosticsSummary aggregate(
            WorkspaceSymbolIndex symbols,
            FSharpOption<ICodeGraphService> graphService,
            FSharpList<NestedProjectAdvisory> nestedProjectAdvisories
        ) => new WorkspaceDiagnosticsSummary(
            symbols.CompilationUnitErrorCount,
            computeUnresolvedModules(symbols),
            countRuntimePackageDiscoveries(symbols),
            hasCodeGraphTranslationIssues(graphService),
            ListModule.Map(NestedProjectAdvisoryMapper.Shared, nestedProjectAdvisories)
        );

        [Serializable]
        internal sealed partial class NestedProjectAdvisoryMapper : FSharpFunc<NestedProjectAdvisory, NestedProjectAdvisoryInfo>
        {
            internal NestedProjectAdvisoryMapper()
            {
            }

            /// <summary>
            /// aggregate reuses this one instance for every mapping call.
            /// </summary>
            internal static readonly NestedProjectAdvisoryMapper Shared = new NestedProjectAdvisoryMapper();
        }

    }

}
