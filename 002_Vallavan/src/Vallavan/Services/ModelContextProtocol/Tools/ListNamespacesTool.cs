/*
 * Implements the list_namespaces MCP tool over the workspace symbol index. A request is read with
 * defaults (recursive on, declaredOnly off, paging resolved against 200), and its parent namespace
 * and module id are validated. Candidates then come from the index and are narrowed by the
 * declared set, module membership and a name regex. They are sorted, paged and turned into entries
 * by toEntry, with notices about objects in the global scope. Bad input returns a failure result;
 * any exception other than cancellation becomes an UnknownError result, while cancellation still
 * propagates.
 */
namespace Vallavan.Services.ModelContextProtocol.Tools;

using System.ComponentModel;

using System.Threading.Tasks;

using global::ModelContextProtocol.Server;

using CancellationToken = global::System.Threading.CancellationToken;

using Microsoft.FSharp.Core;

using Vallavan.Index.Symbol;
using Vallavan.Services.ModelContextProtocol.Data;

using static System.Threading.Tasks.Task;
using System.Linq;
using Vallavan.Syntax;


/// <summary>MCP tool for namespaces.</summary>
[McpServerToolType, Sealed]
public sealed class ListNamespacesTool
{
    /// <summary>
    /// Set by the constructor; the namespace index and the module lookups are read from it.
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
        // An already-cancelled token returns a cancelled task before any index work.
        if (ct.IsCancellationRequested)
            return Task.FromCanceled<McpData.Result<ListNamespacesMcpData.ListNamespacesResult>>(ct);
        try
        {
            var nsIndex = symbols.Namespaces;
            // A missing Recursive option counts as true and a missing DeclaredOnly as false.
            var recursive = OptionModule.DefaultValue(true, request.Recursive);
            var declaredOnly = OptionModule.DefaultValue(false, request.DeclaredOnly);
            // The same limit and offset feed both the slicing below and the paging info reported
            // in the result.
            var pageRange = McpPagination.resolveWith(200, request.Paging);
            var limit = pageRange.Limit;
            var offset = pageRange.Offset;

            // The first validation error recorded wins because later checks use ??=.
            System.Tuple<McpError, string> failure = null;

            // A null FSharpOption is None. A parent that validates to a zero-length name stays
            // None, so it lists like a request with no parent.
            FSharpOption<NamespaceName> parentNamespaceName = null;
            if (request.ParentNamespace != null)
            {
                var validated = McpValidate.namespaceName("parentNamespaceName", request.ParentNamespace.Value);
                if (validated.IsError)
                    failure = validated.ErrorValue;
                else if (validated.ResultValue.Length != 0)
                    parentNamespaceName = FSharpOption<NamespaceName>.Some(validated.ResultValue);
            }

            // An unknown module id is recorded as ModuleNotFound only if the parent check has not
            // already failed.
            FSharpOption<System.Guid> filterModuleId = null;
            if (request.ModuleId != null)
            {
                var moduleId = request.ModuleId.Value;
                if (symbols.TryGetModule(moduleId) is null)
                    failure ??= System.Tuple.Create(McpError.ModuleNotFound, $"No module with id '{moduleId}' exists in the workspace.");
                else
                    filterModuleId = FSharpOption<System.Guid>.Some(moduleId);
            }

            // Both checks run before this return, but only the first failure is reported; Item2 is
            // the message and Item1 the error code.
            if (failure != null)
                return FromResult(McpErrorModule.failureWith<ListNamespacesMcpData.ListNamespacesResult>(failure.Item2, failure.Item1));

            // Yields every descendant in depth-first preorder, excluding ns itself. For example, A
            // with children A.B and A.C, where A.B has A.B.D, gives A.B, A.B.D, A.C.
            System.Collections.Generic.IEnumerable<NamespaceName> descendants(NamespaceName ns) =>
                nsIndex.Children(ns).SelectMany(child => descendants(child).Prepend(child));
            System.Collections.Generic.IEnumerable<NamespaceName> candidates;
            // No parent gives all namespaces or only roots; with a parent, recursive gives all its
            // descendants, otherwise its direct children.
            if (parentNamespaceName == null)
                candidates = recursive ? nsIndex.all : nsIndex.roots;
            else if (recursive)
                candidates = descendants(parentNamespaceName.Value);
            else
                candidates = nsIndex.Children(parentNamespaceName.Value);
            // The list is materialized once; its count is the pre-filter total later compared with
            // totalCount.
            var all = candidates.ToList();

            var filtered = declaredOnly ? all.Where(nsIndex.declared.Contains).ToList() : all;

            if (filterModuleId != null)
            {
                var moduleId = filterModuleId.Value;
                // A namespace passes if its own modules include the id or any descendant passes.
                // Inferred parent namespaces therefore survive when a child is declared in that
                // module.
                bool declaresInModule(NamespaceName ns) =>
                    (nsIndex.TryGetModules(ns) is { IsSome: true } modules && modules.Item.Contains(moduleId))
                    || nsIndex.Children(ns).Any(declaresInModule);
                filtered = filtered.Where(declaresInModule).ToList();
            }

            System.Text.RegularExpressions.Regex regex = null;
            if (request.NameRegex != null)
            {
                var pattern = request.NameRegex.Value;
                // The pattern is only compiled after the validation checks have passed and the
                // declared and module filters have run.
                var compiled = Vallavan.Basis.TextSearchPattern.TryVerbatimRegex(pattern, null);
                if (compiled.IsError)
                    return FromResult(McpErrorModule.failureWithOpt<ListNamespacesMcpData.ListNamespacesResult>(
                        FSharpOption<string>.Some(McpPatternText.invalidPatternDetails("nameRegex", pattern, compiled.ErrorValue)),
                        McpError.InvalidPattern));
                regex = compiled.ResultValue;
            }

            // Regex.IsMatch finds a match anywhere in the name unless the pattern itself anchors
            // it.
            var matched = regex == null ? filtered : filtered.Where(ns => regex.IsMatch(ns.AlString)).ToList();

            // Case-insensitive by upper-cased text, then ordinal, so pages keep a stable order.
            var sorted = matched
                .OrderBy(ns => ns.AlString.ToUpperInvariant(), System.StringComparer.Ordinal)
                .ThenBy(ns => ns.AlString, System.StringComparer.Ordinal)
                .ToList();
            // totalCount is taken after every filter but before paging. The sort above orders Abc,
            // abc, ABD: the first two share the key ABC, and ordinal order puts 'A' before 'a'.
            var totalCount = sorted.Count;
            // Reported only when a filter removed something.
            var unfilteredCount = all.Count == totalCount ? null : FSharpOption<int>.Some(all.Count);

            // Only namespaces on the requested page are passed to toEntry, so the per-namespace
            // index lookups are limited to that page.
            var entries = Microsoft.FSharp.Collections.ListModule.OfSeq(
                McpPagination.apply(limit, offset, Microsoft.FSharp.Collections.ListModule.OfSeq(sorted)).Select(ns => toEntry(nsIndex, ns)));

            // Counts objects that declare no namespace, either across the workspace or only those
            // whose module matches the filter. The other filters do not narrow it.
            var globalObjectCount = filterModuleId == null
                ? nsIndex.globalObjects.Count
                : nsIndex.globalObjects.Count(o => symbols.ModuleId(o) == filterModuleId.Value);

            var moduleIdText = filterModuleId == null ? "the workspace" : $"module '{filterModuleId.Value}'";
            // The module filter is left out here because globalObjectCount already honours it.
            var hasCriteria = declaredOnly || request.NameRegex != null || parentNamespaceName != null;

            string unknownParent = null;
            // A parent that validates but is not in the index is not an error; the result is
            // simply empty and gains a notice.
            if (parentNamespaceName != null && !nsIndex.all.Contains(parentNamespaceName.Value))
                unknownParent = parentNamespaceName.Value.AlString;

            var notices = new System.Collections.Generic.List<string>();
            if (unknownParent != null)
                notices.Add($"No namespace named '{unknownParent}' exists in the workspace, so there are no children to list. Call list_namespaces without 'parentNamespaceName' to see the available namespaces.");
            if (globalObjectCount > 0)
            {
                // This notice appears only when nothing matched and the empty result is not
                // already explained by an unknown parent.
                if (totalCount == 0 && unknownParent == null)
                    notices.Add($"No namespaces matched the query, but {moduleIdText} still holds objects in the global (no namespace) scope. AL code that declares no namespace (typical in BC versions prior to namespace support, or in apps that opt out of namespaces) is reported via 'globalObjectCount' rather than as a namespace entry.");
                if (hasCriteria)
                    notices.Add($"'globalObjectCount' counts every object in {moduleIdText} that declares no namespace at all; 'pattern', 'parentNamespaceName' and 'declaredOnly' do not narrow it, so it does not describe the namespaces listed here.");
            }
            // Notices are joined with spaces into one string, or None when there are none.
            var notice = notices.Count == 0 ? null : FSharpOption<string>.Some(string.Join(" ", notices));

            return FromResult(McpData.Result<ListNamespacesMcpData.ListNamespacesResult>.NewSuccess(new ListNamespacesMcpData.ListNamespacesResult(
                McpPagination.result(totalCount, limit, offset), unfilteredCount, globalObjectCount, entries, notice)));
        }
        catch (System.Exception ex) when (!Vallavan.Basis.Ex.isCancel(ex))
        {
            // The exception detail is passed back as the failure message under UnknownError.
            return FromResult(McpErrorModule.failureWith<ListNamespacesMcpData.ListNamespacesResult>(
                McpErrorModule.detailOf(ex), McpError.UnknownError));
        }
    }

    public ListNamespacesTool(WorkspaceSymbolIndex symbols) => this.symbols = symbols;

    /// <summary>
    /// Builds one list entry; unlike the result's paging counts, these values ignore the request's
    /// filters.
    /// </summary>
    internal ListNamespacesMcpData.NamespaceEntry toEntry(NamespaceSymbolIndex nsIndex, NamespaceName ns)
    {
        var objCount = nsIndex.Objects(ns).Count;
        // Counts only direct children, not all descendants.
        var childCount = Microsoft.FSharp.Collections.SeqModule.Length<NamespaceName>(nsIndex.Children(ns));
        // A namespace with no recorded modules gets an empty list rather than None.
        var mods = nsIndex.TryGetModules(ns) is var modules && modules.IsSome ? Microsoft.FSharp.Collections.ListModule.OfSeq<System.Guid>(modules.Value) : Microsoft.FSharp.Collections.ListModule.Empty<System.Guid>();
        var isDeclared = nsIndex.declared.Contains(ns);
        return new ListNamespacesMcpData.NamespaceEntry(ns.AlString, isDeclared, objCount, childCount, mods);
    }
}
