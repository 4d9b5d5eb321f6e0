/*
 * Implements the list_namespaces tool: it reads the request's options, applies their defaults, and
 * validates the parent namespace and module id. It then picks candidate namespaces from the
 * workspace namespace index and narrows them by declaration, module and name pattern. The
 * survivors are sorted and paged, and each is turned into an entry tagged with a module id. The
 * result also carries a global-scope object count and explanatory notices. Exceptions other than
 * cancellation become UnknownError results instead of escaping.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Analysis;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using ModelContextProtocol.Server;
using Vallavan.Basis;
using Vallavan.Index.Symbol;
using Vallavan.Services.ModelContextProtocol.Data;
using Vallavan.Syntax;

namespace Vallavan.Services.ModelContextProtocol.Tools;

[McpServerToolType]
public class ListNamespacesTool(WorkspaceTools symbols)
{
    /// <summary>
    /// Several modules can hold the same namespace, so MinBy picks the smallest module id; each
    /// namespace therefore reports a single module.
    /// </summary>
    internal ListNamespacesMcpData.NamespaceEntry toEntry(NamespaceSymbolIndex nsIndex, NamespaceName ns) =>
        new(ns.AlString, symbols.ModuleId(nsIndex.ModulesOf(ns).MinBy(id => id).AsInteger));

    /// <summary>
    /// Lists the namespace paths the AL code in the loaded workspace declares
    /// </summary>
    [McpServerTool(Name = "list_namespaces"), Description(Descriptions.ListNamespacesTool)]
    public async Task<McpData.Result<ListNamespacesMcpData.ListNamespacesResult>> Call(
        ListNamespacesMcpData.Request request
    )
    {
        try
        {
            var nsIndex = symbols.Namespaces;
            // When omitted, Recursive defaults to true and DeclaredOnly to false.
            var recursive = OptionModule.DefaultValue(true, request.Recursive);
            var declaredOnly = OptionModule.DefaultValue(false, request.DeclaredOnly);
            // 200 is the default passed to the paging resolver for requests that give no paging.
            var pageRange = McpPagination.resolveWith(200, request.Paging);
            var limit = pageRange.Limit;
            var offset = pageRange.Offset;

            // Holds the first validation error; the ??= below keeps a parent-namespace error ahead
            // of a module error, so only one is reported.
            Tuple<McpError, string> failure = null;

            FSharpOption<NamespaceName> parentNamespaceName = null;
            if (request.ParentNamespace != null)
            {
                var validated = McpValidate.namespaceName("parentNamespaceName", request.ParentNamespace.Value);
                // A valid but empty name leaves parentNamespaceName null, so an empty parent
                // behaves like an omitted one and lists from the root.
                if (validated.IsError)
                    failure = validated.ErrorValue;
                else if (validated.ResultValue.Length != 0)
                    parentNamespaceName = FSharpOption<NamespaceName>.Some(validated.ResultValue);
            }

            FSharpOption<Guid> filterModuleId = null;
            if (request.ModuleId != null)
            {
                var moduleId = request.ModuleId.Value;
                if (symbols.TryGetModule(moduleId) is null)
                    failure ??= Tuple.Create(McpError.ModuleNotFound, $"No module with id '{moduleId}' exists in the workspace.");
                else
                    filterModuleId = FSharpOption<Guid>.Some(moduleId);
            }

            if (failure != null)
                return McpErrorModule.failureWith<ListNamespacesMcpData.ListNamespacesResult>(failure.Item2, failure.Item1);

            IEnumerable<NamespaceName> candidates;
            // No parent and recursive gives every namespace, no parent alone gives the roots, a
            // recursive parent gives its descendants, and otherwise only its direct children.
            if (parentNamespaceName == null)
                candidates = recursive ? nsIndex.All : nsIndex.Root;
            else if (recursive)
                candidates = NamespaceHierarchy.Descendants(nsIndex, parentNamespaceName.Value);
            else
                candidates = nsIndex.Children(parentNamespaceName.Value);
            // The candidate list is materialized before filtering because its count later feeds
            // unfilteredCount.
            var all = candidates.ToList();

            var filtered = declaredOnly ? all.Where(nsIndex.Declared.Contains).ToList() : all;

            if (filterModuleId != null)
            {
                var moduleId = filterModuleId.Value;
                // Recursive through Children, so a namespace is kept if it or any descendant holds
                // the module; an intermediate namespace therefore survives when only its children
                // belong to the module.
                bool declaresInModule(NamespaceName ns) =>
                    (nsIndex.TryGetModules(ns) is { IsSome: true } modules && modules.Item.Contains(moduleId))
                    || nsIndex.Children(ns).Any(declaresInModule);
                filtered = filtered.Where(declaresInModule).ToList();
            }

            Regex regex = null;
            if (request.NameRegex != null)
            {
                var pattern = request.NameRegex.Value;
                // A bad pattern returns InvalidPattern at once, after the parent and module checks
                // have already passed.
                var compiled = TextSearchPattern.TryVerbatimRegex(pattern, null);
                if (compiled.IsError)
                    return McpErrorModule.failureWithOpt<ListNamespacesMcpData.ListNamespacesResult>(
                        FSharpOption<string>.Some(McpPatternText.invalidPatternDetails("nameRegex", pattern, compiled.ErrorValue)),
                        McpError.InvalidPattern);
                regex = compiled.ResultValue;
            }

            var matched = regex == null ? filtered : filtered.Where(ns => regex.IsMatch(ns.AlString)).ToList();

            // Case-insensitive order first, then ordinal as a tiebreak, so the output is
            // deterministic: "abc" and "Abc" both compare as "ABC", and "Abc" comes first because
            // 'A' (65) is below 'a' (97).
            var sorted = matched
                .OrderBy(ns => ns.AlString.ToUpperInvariant(), StringComparer.Ordinal)
                .ThenBy(ns => ns.AlString, StringComparer.Ordinal)
                .ToList();
            var totalCount = sorted.Count;
            // Only reported when filters removed something: 10 candidates with 4 matching gives
            // Some(10), while 10 of 10 gives null.
            var unfilteredCount = all.Count == totalCount ? null : FSharpOption<int>.Some(all.Count);

            // Paging runs on the sorted list before mapping, so toEntry only runs for the returned
            // page.
            var entries = ListModule.OfSeq(
                McpPagination.apply(limit, offset, ListModule.OfSeq(sorted)).Select(ns => toEntry(nsIndex, ns)));

            // Only the module filter narrows this count; the parent, declaredOnly and regex
            // filters do not.
            var globalObjectCount = filterModuleId == null
                ? nsIndex.GlobalObjects.Count
                : nsIndex.GlobalObjects.Count(o => symbols.ModuleId(o) == filterModuleId.Value);

            var moduleIdText = filterModuleId == null ? "the workspace" : $"module '{filterModuleId.Value}'";

            // The module filter is left out on purpose because it does narrow globalObjectCount,
            // so it needs no warning.
            var hasCriteria = declaredOnly || request.NameRegex != null || parentNamespaceName != null;

            string unknownParent = null;
            if (parentNamespaceName != null && !nsIndex.All.Contains(parentNamespaceName.Value))
                unknownParent = parentNamespaceName.Value.AlString;

            var notices = new List<string>();
            if (unknownParent != null)
                notices.Add($"No namespace named '{unknownParent}' exists in the workspace, so there are no children to list. Call list_namespaces without 'parentNamespaceName' to see the available namespaces.");
            if (globalObjectCount > 0)
            {
                // Skipped for an unknown parent, since the notice above already explains the empty
                // result.
                if (totalCount == 0 && unknownParent == null)
                    notices.Add($"No namespaces matched the query, but {moduleIdText} still holds objects in the global (no namespace) scope. AL code that declares no namespace (typical in BC versions prior to namespace support, or in apps that opt out of namespaces) is reported via 'globalObjectCount' rather than as a namespace entry.");
                if (hasCriteria)
                    notices.Add($"'globalObjectCount' counts every object in {moduleIdText} that declares no namespace at all; 'pattern', 'parentNamespaceName' and 'declaredOnly' do not narrow it, so it does not describe the namespaces listed here.");
            }
            // Notices are joined into a single string, and the field stays null when there are
            // none.
            var notice = notices.Count == 0 ? null : FSharpOption<string>.Some(string.Join(" ", notices));

            var result = new ListNamespacesMcpData.ListNamespacesResult(
                McpPagination.result(totalCount, limit, offset),
                unfilteredCount,
                globalObjectCount,
                entries,
                notice);
            return McpData.Result<ListNamespacesMcpData.ListNamespacesResult>.NewSuccess(result);
        }
        catch (Exception ex) when (!Ex.isCancel(ex))
        {
            // Cancellation is excluded by the filter, so it propagates to the caller; any other
            // exception becomes an UnknownError result with the exception's details.
            return McpErrorModule.failureWith<ListNamespacesMcpData.ListNamespacesResult>(
                McpErrorModule.detailOf(ex), McpError.UnknownError);
        }
    }
}
