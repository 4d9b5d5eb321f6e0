/*
 * Narrows a list of resolved insights to those whose runtime block lies in a given namespace. It
 * gathers the block indices into a set, looks up their owning namespaces in one batch, then keeps
 * or drops each insight by that lookup.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Index.Symbol;
using Vallavan.Services.ModelContextProtocol.Data;
using Vallavan.Syntax;

namespace Vallavan.Services.ModelContextProtocol.Tools;

public static partial class InsightMcpData
{
    // ---------- namespace resolution ----------

    private static async global::System.Threading.Tasks.Task<FSharpList<ResolvedInsight>> filterByNamespaceAsync(
        WorkspaceSymbolIndex symbols,
        NamespaceName namespaceName,
        global::Vallavan.Graph.ICodeGraphService graphService,
        FSharpList<ResolvedInsight> resolved,
        global::System.Threading.CancellationToken ct)
    {
        // The set drops duplicate indices, so each block is resolved only once. Insights without a
        // runtime node add nothing to it.
        FSharpSet<int> blockIndices = new FSharpSet<int>(ListModule.Choose(
            FSharpFunc<ResolvedInsight, FSharpOption<int>>.FromConverter(r => r.RuntimeNodeValue),
            resolved));

        ct.ThrowIfCancellationRequested();
        FSharpFunc<int, FSharpOption<NamespaceName>> namespaceOf =
            await resolveOwningNamespacesAsync(symbols, graphService, blockIndices, ct);

        return ListModule.Filter(
            FSharpFunc<ResolvedInsight, bool>.FromConverter(r =>
            {
                // F# None is null at runtime, so the type pattern fails for an insight that has no
                // block. That insight is then dropped.
                FSharpOption<NamespaceName> n = (r.RuntimeNodeValue is FSharpOption<int> b) ? namespaceOf.Invoke(b.Value) : null;
                return n is not null && LanguagePrimitives.HashCompare.GenericEqualityIntrinsic(n.Value, namespaceName);
            }),
            resolved);
    }
}
