namespace Vallavan.Services.ModelContextProtocol.Tools;

using System.ComponentModel;

using System.Threading.Tasks;

using global::ModelContextProtocol.Server;

using CancellationToken = global::System.Threading.CancellationToken;

using Microsoft.FSharp.Core;

using Vallavan.Index.Symbol;
using Vallavan.Services.ModelContextProtocol.Data;

using static System.Threading.Tasks.Task;
using Vallavan.Syntax;


/// <summary>MCP tool for namespaces.</summary>
[McpServerToolType, Sealed]
public sealed class ListNamespacesTool
{
    /// <summary>
    /// Filled in after construction; both entry points dereference it without a null check, so it
    /// must be set before any tool call.
    /// </summary>
    internal WorkspaceSymbolIndex symbols = null!;

    [
        McpServerTool(
            Name = "list_namespaces",
            Destructive = false,
            Idempotent = true,
            OpenWorld = false,
            ReadOnly = true,
            IconSource = "data:image/svg+xml;base64,PHN2ZyB3aWR0aD0iMTYiIGhlaWdodD0iMTYiIHZpZXdCb3g9IjAgMCAxNiAxNiIgZmlsbD0ibm9uZSIgeG1sbnM9Imh0dHA6Ly93d3cudzMub3JnLzIwMDAvc3ZnIj48cGF0aCBkPSJNMiA0LjVWNkg1LjU4NTc5QzUuNzE4MzkgNiA1Ljg0NTU3IDUuOTQ3MzIgNS45MzkzNCA1Ljg1MzU1TDcuMjkyODkgNC41TDUuOTM5MzQgMy4xNDY0NUM1Ljg0NTU3IDMuMDUyNjggNS43MTgzOSAzIDUuNTg1NzkgM0gzLjVDMi42NzE1NyAzIDIgMy42NzE1NyAyIDQuNVpNMSA0LjVDMSAzLjExOTI5IDIuMTE5MjkgMiAzLjUgMkg1LjU4NTc5QzUuOTgzNjEgMiA2LjM2NTE0IDIuMTU4MDQgNi42NDY0NSAyLjQzOTM0TDguMjA3MTEgNEgxMi41QzEzLjg4MDcgNCAxNSA1LjExOTI5IDE1IDYuNVYxMS41QzE1IDEyLjg4MDcgMTMuODgwNyAxNCAxMi41IDE0SDMuNUMyLjExOTI5IDE0IDEgMTIuODgwNyAxIDExLjVWNC41Wk0yIDdWMTEuNUMyIDEyLjMyODQgMi42NzE1NyAxMyAzLjUgMTNIMTIuNUMxMy4zMjg0IDEzIDE0IDEyLjMyODQgMTQgMTEuNVY2LjVDMTQgNS42NzE1NyAxMy4zMjg0IDUgMTIuNSA1SDguMjA3MTFMNi42NDY0NSA2LjU2MDY2QzYuMzY1MTQgNi44NDE5NyA1Ljk4MzYxIDcgNS41ODU3OSA3SDJaIiBmaWxsPSIjQzhDNkM0Ii8+PC9zdmc+",
            UseStructuredContent = true),
        Description("Lists namespaces in the workspace. Returns all namespaces by default (recursive, including inferred parent namespaces). Use declaredOnly=true to return only namespaces with objects directly defined in them. Use recursive=false for root namespaces only, or set parentNamespaceName for children of a specific namespace. Supports name regex filtering, module filtering, and paging. Each namespace includes its object count, child namespace count, and contributing modules.")
    ]
    public Task<McpData.Result<ListNamespacesMcpData.ListNamespacesResult>> ListNamespacesAsync(
        ListNamespacesMcpData.Request request,
        CancellationToken ct)
    {
        // A token already cancelled yields a cancelled task rather than a result; nothing after
        // this point observes the token.
        if (ct.IsCancellationRequested)
            return Task.FromCanceled<McpData.Result<ListNamespacesMcpData.ListNamespacesResult>>(ct);

        // Missing request fields take their values from the request's default value.
        var input = extract(request, z(ListNamespacesMcpData.Request.DefaultValue, static m => m.Default));

        var nsIndex = symbols.namespaces();
        // The graph decides whether a parent name exists, so a name the graph does not contain is
        // rejected even if it parses.
        var graph = graphNamespaces(nsIndex, false);

        // Resolve parent scope.
        FSharpValueOption<NamespaceName> parentScope;
        // Null means no parent scope. Any other string, even an empty one, is split on dots and
        // must name a vertex of the graph.
        if (input.PropertyParentNamespaceName != null)
        {
            var nameStr = input.PropertyParentNamespaceName;
            var parts = Basis.StringPart.splitByDot(nameStr);
            var allParts = Basis.DataModelConversionPatternExtensions.Map(parts, static p => p.Value);
            var ns = toNamespaceName(allParts);
            if (graph.ContainsVertex(ns))
                parentScope = FSharpValueOption<NamespaceName>.Some(ns);
            else
                return FromResult(McpData.Result<ListNamespacesMcpData.ListNamespacesResult>.NewError($"Namespace '{nameStr}' not found in the workspace."));
        }
        else
        {
            parentScope = FSharpValueOption<NamespaceName>.None;
        }

        // Closes over this call's index so the slicer can turn each chosen name into an entry
        // without knowing the index.
        ListNamespacesMcpData.NamespaceEntry toResult(NamespaceName ns) => toEntry(nsIndex, ns);

        // Paging is applied after the parent, recursion, declared-only, regex and module filters,
        // so offset and limit count filtered namespaces only.
        var (sliceItems, sliceTook, sliceHasMore) = slice(
            graph,
            parentScope,
            input.PropertyRecursive,
            input.PropertyDeclaredOnly,
            input.PropertyNameRegex,
            input.PropertyModuleName,
            input.PropertyOffset,
            input.PropertyLimit,
            toResult);

        // Offset and limit are echoed back with the slice so a caller can ask for the next page.
        var response = Result<ListNamespacesMcpData.ListNamespacesResult>(ListNamespacesMcpData.pack(sliceItems, sliceTook, sliceHasMore, input.PropertyOffset, input.PropertyLimit));
        return FromResult(McpData.Result<ListNamespacesMcpData.ListNamespacesResult>.NewValue(response));
    }

    /// <summary>
    /// The child count comes from the index, not from the filtered listing, so it can be higher
    /// than what a filtered listing returns.
    /// </summary>
    internal ListNamespacesMcpData.NamespaceEntry toEntry(NamespaceSymbolIndex nsIndex, NamespaceName ns)
    {
        var objCount = nsIndex.Objects(ns).Count;
        var childCount = Microsoft.FSharp.Collections.SeqModule.Length<NamespaceName>(nsIndex.Children(ns));
        // A namespace with no module record reports an empty module list rather than an error.
        var mods = nsIndex.TryGetModules(ns) is var modules && modules.IsSome ? Microsoft.FSharp.Collections.ListModule.OfSeq<System.Guid>(modules.Value) : Microsoft.FSharp.Collections.ListModule.Empty<System.Guid>();
        var isDeclared = nsIndex.Declared.Contains(ns);
        return new ListNamespacesMcpData.NamespaceEntry(ns.AlString, isDeclared, objCount, childCount, mods);
    }
}
