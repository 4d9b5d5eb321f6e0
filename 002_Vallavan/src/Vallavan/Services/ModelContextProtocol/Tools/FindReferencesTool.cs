/*
 * Implements the find_references MCP tool. It parses a Prism Path, resolves it to one declaration
 * in the workspace symbol index and searches every object for usages. It then attaches line text
 * and line values to the usages, filters them by line pattern and declaration scope, and sorts and
 * counts them. Finally it renders them as a module/object tree, a module summary or bare metrics.
 * FindReferencesAsync only short-circuits an already cancelled token. FindReferencesCoreAsync runs
 * the pipeline, and the static helpers build the usage filter, scope predicate, sort key and final
 * result. The symbol index and logger are the only shared state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Analysis;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using ModelContextProtocol.Server;
using Serilog;
using Vallavan.Basis;
using Vallavan.Index.Symbol;
using Vallavan.Semantics;
using Vallavan.Services.ModelContextProtocol.Data;
using Vallavan.Services.WorkspaceQuery;
using Telemetry;

namespace Vallavan.Services.ModelContextProtocol.Tools;
using Key = UsageForest.Key;
using Node = UsageForest.Node;

[McpServerToolType]
public sealed partial class FindReferencesTool (WorkspaceSymbolIndex symbols, ILogger logger) {

    /// <summary>
    /// The primary-constructor parameters are re-exposed as internal read-only fields so other code
    /// in the assembly can read the same index and logger.
    /// </summary>
    internal readonly WorkspaceSymbolIndex symbols = symbols;
    internal readonly ILogger logger = logger;

    [McpServerTool (Name = "find_references",
        IconSource = "data:image/svg+xml;base64,PHN2ZyB3aWR0aD0iMTYiIGhlaWdodD0iMTYiIHZpZXdCb3g9IjAgMCAxNiAxNiIgZmlsbD0ibm9uZSIgeG1sbnM9Imh0dHA6Ly93d3cudzMub3JnLzIwMDAvc3ZnIj48cGF0aCBkPSJNNCAyQzIuODk1NDMgMiAyIDIuODk1NDMgMiA0VjhDMiA5LjEwNDU3IDIuODk1NDMgMTAgNCAxMEg1VjlINEMzLjQ0NzcyIDkgMyA4LjU1MjI4IDMgOFY0QzMgMy40NDc3MiAzLjQ0NzcyIDMgNCAzSDhDOC41NTIyOCAzIDkgMy40NDc3MiA5IDRWOEM5IDguNTUyMjggOC41NTIyOCA5IDggOVYxMEM5LjEwNDU3IDEwIDEwIDkuMTA0NTcgMTAgOFY0QzEwIDIuODk1NDMgOS4xMDQ1NyAyIDggMkg0Wk0xMSA2VjdIMTJDMTIuNTUyMyA3IDEzIDcuNDQ3NzIgMTMgOFYxMkMxMyAxMi41NTIzIDEyLjU1MjMgMTMgMTIgMTNIOEM3LjQ0NzcyIDEzIDcgMTIuNTUyMyA3IDEyVjhDNyA3LjQ0NzcyIDcuNDQ3NzIgNyA4IDdWNkM2Ljg5NTQzIDYgNiA2Ljg5NTQzIDYgOFYxMkM2IDEzLjEwNDYgNi44OTU0MyAxNCA4IDE0SDEyQzEzLjEwNDYgMTQgMTQgMTMuMTA0NiAxNCAxMlY4QzE0IDYuODk1NDMgMTMuMTA0NiA2IDEyIDZIMTFaIiBmaWxsPSIjQzhDNkM0Ii8+PC9zdmc+",
        Destructive = false,
        Idempotent = true,
        OpenWorld = false,
        ReadOnly = true,
        UseStructuredContent = true)]
    [Description (
        "The where-used answer for AL: every usage of a field, procedure, table, enum value or variable, " +
        "resolved through record variables, Rec, with blocks and extensions — text search misses these and " +
        "matches same-named members of other objects. GIVEN a Prism Path URI — declaration- or object-level — " +
        "RETURNS every reference site in the workspace, grouped module → object → declaration → code line, " +
        "with semantic usage flags and trimmed line text (includeLineText=false saves tokens). An object-level " +
        "path returns references to the object itself, NOT the union of its members' references. " +
        "TRANSFERFIELDS, message-parameter and CLEAR references are omitted unless their include flag is set; " +
        "'scopeFilter' and 'lineTextRegex' apply before counting and paging. " +
        "Start with outputFormat='metrics' to size the result, then 'summary' or 'tree'. Filter semantics and " +
        "examples: mcp://tools/guide/find_references. Objects and declarations carry prismPathUri where one " +
        "resolves, so this tool takes no includePrismPaths.")]
    public Task<McpData.Result<FindReferencesMcpData.FindReferencesResult>> FindReferencesAsync (FindReferencesMcpData.Request request, CancellationToken ct) {
        // A token that is already cancelled yields a cancelled task before any parsing or index
        // work starts; otherwise the async core does all the work.
        if (ct.IsCancellationRequested)
            return Task.FromCanceled<McpData.Result<FindReferencesMcpData.FindReferencesResult>> (ct);
        return FindReferencesCoreAsync (request, ct);
    }

    /// <summary>
    /// Resolves the Prism Path to its declaration, searches every object for usages, attaches the
    /// line of each code-level usage, filters by scope and line pattern, orders and pages the
    /// links, and renders the requested format.
    /// </summary>
    internal async Task<McpData.Result<FindReferencesMcpData.FindReferencesResult>> FindReferencesCoreAsync (FindReferencesMcpData.Request request, CancellationToken ct) {
        // Everything below runs inside one try, so any exception other than cancellation becomes
        // an UnknownError failure rather than escaping the tool.
        try {
            // A parse failure is returned as it is, only re-typed by castFailure to this tool's
            // result type.
            var parsed = PrismToolServiceHelper.tryParsePrismPath (request.PrismPathUri);
            if (parsed is not McpData.Result<Vallavan.Syntax.PrismPath.PrismPath>.Success success)
                return McpErrorModule.castFailure<Vallavan.Syntax.PrismPath.PrismPath, FindReferencesMcpData.FindReferencesResult> (parsed);
            // A lookup error is classified by isDeclarationMissing. A message that says something
            // was not found maps to DeclarationNotFound, and any other message maps to
            // InvalidPath.
            var lookup = PrismPathIndexLookup.lookupPrismPath (success.data, symbols, null);
            if (lookup.IsError)
                return McpErrorModule.failureWith<FindReferencesMcpData.FindReferencesResult> (lookup.ErrorValue,
                    isDeclarationMissing (lookup.ErrorValue) ? McpError.DeclarationNotFound : McpError.InvalidPath);
            // Only a declaration can be searched for usages, so a path that resolves to a graph
            // node is rejected as InvalidPath.
            if (lookup.ResultValue is not PrismPathLookupResult.Declaration declaration)
                return McpErrorModule.failureWith<FindReferencesMcpData.FindReferencesResult> ("The Prism Path names a graph node, not a declaration.", McpError.InvalidPath);
            DeclarationReference target = declaration.Item;
            // lineRegex stays None when no pattern is given. An invalid pattern stops the request
            // with InvalidPattern, and the details name the lineTextRegex parameter and the
            // compile error.
            FSharpOption<Regex> lineRegex = null;
            if (request.LineTextRegex != null) {
                var compiled = TextSearchPattern.TryVerbatimRegex (request.LineTextRegex.Value, null);
                if (compiled.IsError)
                    return McpErrorModule.failureWithOpt<FindReferencesMcpData.FindReferencesResult> (
                        FSharpOption<string>.Some (McpPatternText.invalidPatternDetails ("lineTextRegex", request.LineTextRegex.Value, compiled.ErrorValue)), McpError.InvalidPattern);
                lineRegex = FSharpOption<Regex>.Some (compiled.ResultValue);
            }
            // Scope kinds are converted through their integer values, so McpSymbolKind and
            // SymbolKind must keep matching numbers. A missing filter stays None and means no
            // scope restriction.
            FSharpOption<FSharpList<SymbolKind>> scopeFilter = request.ScopeFilter == null ? null
                : FSharpOption<FSharpList<SymbolKind>>.Some (ListModule.Map (FuncConvert.FromFunc ((McpSymbolKind k) => (SymbolKind) (int) k), request.ScopeFilter.Value));
            // Defaults: tree output and line text included.
            var outputFormat = request.OutputFormat?.Value ?? FindReferencesMcpData.McpReferenceOutputFormat.Tree;
            bool includeLineText = OptionModule.DefaultValue (true, request.IncludeLineText);

            // The search targets this single declaration across all objects. The usage-flag
            // switches from buildResultFilter are passed in as the result filter, so excluded
            // kinds of usage never reach the counts.
            var search = new DeclarationReferenceSearchOptions (DeclarationTarget.NewSingle (target), target.TryObjectSymbol (symbols),
                SearchObjectFilter.All, FSharpValueOption<bool>.ValueNone, buildResultFilter (request));
            var found = await UsagesQuery.findAsync (new UsagesQueryOptions (symbols, search, true, ct, logger)).Invoke (ct);
            // Each object the query skipped is reported with its kind, name, optional id and
            // module, and a hint that its references are missing until the workspace is reloaded.
            var skipped = found.SkippedObjects.Select (s => {
                var o = symbols.Object (s.ObjectSymbol);
                return new FindReferencesMcpData.SkippedObject ((McpObjectKind) (int) o.ObjectType, o.Name, o.Id.IsSome ? FSharpOption<int>.Some (o.Id.Item) : null,
                    o.ModuleId, s.Reason + " Its references are missing; reload_workspace re-reads the workspace.");
            }).ToList ();

            // Each code-level usage gets the text of its line, which the line pattern and the
            // rendered code lines read.
            var resolved = ListModule.OfSeq (found.Usages.Where (l => l.TryContextFreeObjectSymbol (symbols).IsSome));
            // Usages without a context-free object symbol were dropped just above, so every later
            // .Item read of that symbol has a value. The machine fills texts with each line key's
            // text and returns fileLines, which maps the same keys to an integer.
            var lineTable = new ReferenceClosures.LineTableMachine { syms = symbols, logger = logger, links = resolved };
            var fileLines = await lineTable.RunAsync (ct);
            // Only external reference links whose key has text are rebuilt, taking the fileLines
            // value and the text. Every other link passes through unchanged, with no line text for
            // the pattern to match.
            var withText = resolved.Select (link => ReferenceClosures.lineKey (symbols, link) is { IsSome: true } key
                && lineTable.texts.TryGetValue (key.Item, out string text) && link is Link.ExternalReferenceLink e
                ? Link.NewExternalReferenceLink (new LinkInfo (e.Item.Object, e.Item.Local, e.Item.Resolution, e.Item.View, e.Item.ShowInBaseObject,
                    e.Item.ShownIn, FSharpValueOption<int>.NewValueSome (fileLines[key.Item]), e.Item.IsSkipped, FSharpValueOption<string>.NewValueSome (text)))
                : link).ToList ();

            // scoped is false when the filter is missing or empty after scopePredicate's cleanup.
            // A link with no declaration is then kept only when no scope is in force.
            FSharpFunc<DeclarationReference, bool> inScope = scopePredicate (scopeFilter);
            bool scoped = inScope is not ReferenceClosures.AcceptAllFilter;
            var filtered = withText.Where (link => ReferenceClosures.lineMatches (lineRegex, link)
                && (UsageForest.declarationOf (link) is { IsSome: true } d ? inScope.Invoke (d.Item.Item1) : !scoped)).ToList ();
            // Links sort by renderOrderKey under F# structural tuple comparison; ties keep their
            // order because OrderBy is stable.
            var ordered = ListModule.OfSeq (filtered.OrderBy (link => renderOrderKey (symbols, link), LanguagePrimitives.FastGenericComparer<Tuple<int, int, string, FSharpList<int>>> ()));
            // Counts are taken over the whole filtered list before paging. For example, 250 usages
            // in 3 objects of 2 modules give 250, 3 and 2 on every page.
            int totalCount = ordered.Length;
            int objectCount = ordered.Select (l => l.TryContextFreeObjectSymbol (symbols).Item).Distinct ().Count ();
            int moduleCount = ordered.Select (l => symbols.ModuleId (l.TryContextFreeObjectSymbol (symbols).Item)).Distinct ().Count ();

            // Summary output defaults to 100 per page and the other formats to
            // McpPagination.DefaultLimit. The request's paging is resolved against that default.
            var range = McpPagination.resolveWith (outputFormat == FindReferencesMcpData.McpReferenceOutputFormat.Summary ? 100 : McpPagination.DefaultLimit, request.Paging);
            FSharpList<Link> usages = ordered;
            FSharpSet<int> pageTruncatedObjects = SetModule.Empty<int> ();
            // Only the tree format pages links here; summary pages module summaries later in
            // buildResult, and metrics sends no links. An object is marked page-truncated when the
            // page holds fewer of its usages than the full list. For example, 10 of its 30 usages
            // on the page marks it truncated.
            if (outputFormat == FindReferencesMcpData.McpReferenceOutputFormat.Tree) {
                usages = McpPagination.apply (range.Limit, range.Offset, ordered);
                var onPage = usages.GroupBy (l => l.TryContextFreeObjectSymbol (symbols).Item).ToDictionary (g => g.Key, g => g.Count ());
                var inAll = ordered.GroupBy (l => l.TryContextFreeObjectSymbol (symbols).Item).ToDictionary (g => g.Key, g => g.Count ());
                pageTruncatedObjects = SetModule.OfSeq (onPage.Where (kv => kv.Value < inAll[kv.Key]).Select (kv => kv.Key));
            }
            else if (outputFormat == FindReferencesMcpData.McpReferenceOutputFormat.Metrics)
                usages = FSharpList<Link>.Empty;
            // unfilteredCount is set only when line or scope filtering changed the count.
            // skippedObjects is set only when some object was skipped.
            return McpData.Result<FindReferencesMcpData.FindReferencesResult>.NewSuccess (buildResult (
                totalCount, objectCount, moduleCount,
                found.Usages.Length != totalCount ? FSharpOption<int>.Some (found.Usages.Length) : null,
                skipped.Count > 0 ? FSharpOption<FSharpList<FindReferencesMcpData.SkippedObject>>.Some (ListModule.OfSeq (skipped)) : null,
                range.Limit, range.Offset, includeLineText, outputFormat, scopeFilter, lineRegex, pageTruncatedObjects, fileLines, usages, symbols));
        }
        catch (Exception ex) when (!Ex.isCancel (ex)) {
            // Cancellation is excluded by the catch filter and propagates. Other failures are
            // logged with the requested path, tolerating a null logger, and returned with their
            // detail.
            logger?.Warning (ex, "find_references failed for {Path}", request.PrismPathUri);
            return McpErrorModule.failureWith<FindReferencesMcpData.FindReferencesResult> (McpErrorModule.detailOf (ex), McpError.UnknownError);
        }
    }

    /// <summary>
    /// Switches absent from the request default to false. The four values are handed to
    /// CodeUsageFilter in this order, and the search applies that filter to each link.
    /// </summary>
    internal static FSharpFunc<Link, bool> buildResultFilter (FindReferencesMcpData.Request request) {
        bool assignmentTargetOnly = OptionModule.DefaultValue (false, request.AssignmentTargetOnly);
        bool includeTransferFields = OptionModule.DefaultValue (false, request.IncludeTransferFields);
        bool includeMessageParameters = OptionModule.DefaultValue (false, request.IncludeMessageParameters);
        bool includeClearRecord = OptionModule.DefaultValue (false, request.IncludeClearRecord);
        return new ReferenceClosures.CodeUsageFilter (assignmentTargetOnly, includeTransferFields, includeMessageParameters, includeClearRecord);
    }

    /// <summary>
    /// Three message shapes count as a missing declaration: any message containing "not found" in
    /// any case, and messages starting exactly with "No " or "Unresolvable reference". For example,
    /// "Field Amount not found" is missing, while "Invalid segment" falls to InvalidPath.
    /// </summary>
    internal static bool isDeclarationMissing (string message) {
        if (message.Contains ("not found", StringComparison.OrdinalIgnoreCase) || message.StartsWith ("No ", StringComparison.Ordinal))
            return true;
        return message.StartsWith ("Unresolvable reference", StringComparison.Ordinal);
    }

    /// <summary>
    /// A missing filter, or one left empty after NonNoneKindFilter, yields the AcceptAllFilter
    /// singleton. Callers test for that type to tell that no scope applies. For example, a filter
    /// left empty after that step behaves exactly like no filter at all.
    /// </summary>
    internal static FSharpFunc<DeclarationReference, bool> scopePredicate (FSharpOption<FSharpList<SymbolKind>> scopeFilter) {
        if (scopeFilter == null)
            return ReferenceClosures.AcceptAllFilter.Instance;
        FSharpList<SymbolKind> kinds = ListModule.Filter (ReferenceClosures.NonNoneKindFilter.Instance, scopeFilter.Value);
        if (kinds.IsEmpty)
            return ReferenceClosures.AcceptAllFilter.Instance;
        return new ReferenceClosures.DeclarationKindFilter (kinds);
    }

    /// <summary>
    /// A link without an object symbol gets a key of int.MaxValue twice, so it sorts after every
    /// resolved link. Otherwise the key comes from objectOrderKey with no extra argument.
    /// </summary>
    internal static Tuple<int, int, string, FSharpList<int>> renderOrderKey (WorkspaceSymbolIndex syms, Link link) {
        FSharpValueOption<int> objectSymbol = link.TryContextFreeObjectSymbol (syms);
        if (!objectSymbol.IsSome)
            return new Tuple<int, int, string, FSharpList<int>> (int.MaxValue, int.MaxValue, "", FSharpList<int>.Empty);
        return ReferenceResultRenderer.objectOrderKey (syms, link, objectSymbol, null);
    }

    /// <summary>
    /// Each supported flag maps to its data counterpart one to one; any value without a case throws
    /// ArgumentException naming the flag.
    /// </summary>
    internal static FindReferencesMcpData.CodeUsageFlag toUsageFlagData (CodeUsageFlags flag) {
        switch (flag) {
            case CodeUsageFlags.FieldTransfer:
                return FindReferencesMcpData.CodeUsageFlag.FieldTransfer;
            case CodeUsageFlags.AssignmentTarget:
                return FindReferencesMcpData.CodeUsageFlag.AssignmentTarget;
            case CodeUsageFlags.MessageParameter:
                return FindReferencesMcpData.CodeUsageFlag.MessageParameter;
            case CodeUsageFlags.Clear:
                return FindReferencesMcpData.CodeUsageFlag.Clear;
            case CodeUsageFlags.RecordTemporary:
                return FindReferencesMcpData.CodeUsageFlag.RecordTemporary;
            case CodeUsageFlags.ParameterByReference:
                return FindReferencesMcpData.CodeUsageFlag.ParameterByReference;
            default:
                throw new ArgumentException ("Unsupported code usage flag: " + flag.ToString (), "flag");
        }
    }

    /// <summary>
    /// Returns the line-table work unstarted, as a function of a cancellation token wrapping a
    /// configured LineTableMachine. Nothing runs until that function is invoked.
    /// </summary>
    internal static FSharpFunc<CancellationToken, Task<IReadOnlyDictionary<(int, int), int>>> resolveFileLinesAsync (WorkspaceSymbolIndex syms, ILogger logger, FSharpList<Link> links) {
        var machine = new ReferenceClosures.LineTableMachine ();
        machine.syms = syms;
        machine.logger = logger;
        machine.links = links;
        return new ReferenceClosures.LineTableRunner (machine);
    }

    internal static FindReferencesMcpData.FindReferencesResult buildResult (
        int totalCount,
        int objectCount,
        int moduleCount,
        FSharpOption<int> unfilteredCount,
        FSharpOption<FSharpList<FindReferencesMcpData.SkippedObject>> skippedObjects,
        int limit,
        int offset,
        bool includeLineText,
        FindReferencesMcpData.McpReferenceOutputFormat outputFormat,
        FSharpOption<FSharpList<SymbolKind>> scopeFilter,
        FSharpOption<Regex> lineRegex,
        FSharpSet<int> pageTruncatedObjects,
        IReadOnlyDictionary<(int, int), int> fileLines,
        FSharpList<Link> usages,
        WorkspaceSymbolIndex syms) {
        // The forest is built from the links passed in, which for tree output is only the current
        // page. The object and module selectors reuse the same scope predicate, pattern and line
        // tables as the filtering step.
        Forest<Key, Node> forest = UsageForest.build (new List<Link> (usages), syms, true);
        FSharpFunc<DeclarationReference, bool> inScope = scopePredicate (scopeFilter);
        FSharpFunc<Key, FSharpOption<FindReferencesMcpData.ObjectNode>> objectNode =
            new ReferenceClosures.ObjectNodeSelector (includeLineText, lineRegex, pageTruncatedObjects, fileLines, syms, forest, inScope);
        FSharpFunc<Key, FSharpOption<FindReferencesMcpData.ModuleNode>> moduleNode =
            new ReferenceClosures.ModuleNodeSelector (syms, forest, objectNode);
        // Summary pages module summaries, so its paging counts summaries (page.Item2) while
        // totalCount still counts every filtered link. Metrics reports totalCount unpaged with
        // neither tree nor summary. The tree pages over totalCount because its links were already
        // cut to the page.
        switch (outputFormat) {
            case FindReferencesMcpData.McpReferenceOutputFormat.Summary: {
                Tuple<FSharpList<FindReferencesMcpData.ModuleSummary>, int> page =
                    ReferenceResultRenderer.pageSummaries (limit, offset,
                        ReferenceResultRenderer.summarizeModules (includeLineText, lineRegex, fileLines, syms, forest, inScope, null));
                int summaryCount = page.Item2;
                FSharpList<FindReferencesMcpData.ModuleSummary> modules = page.Item1;
                return new FindReferencesMcpData.FindReferencesResult (
                    McpPagination.result (summaryCount, limit, offset),
                    null,
                    FSharpOption<FindReferencesMcpData.ReferenceSummaryResult>.Some (new FindReferencesMcpData.ReferenceSummaryResult (totalCount, modules)),
                    unfilteredCount,
                    skippedObjects,
                    objectCount,
                    moduleCount);
            }
            case FindReferencesMcpData.McpReferenceOutputFormat.Metrics:
                return new FindReferencesMcpData.FindReferencesResult (
                    McpPagination.unpaged (totalCount),
                    null,
                    null,
                    unfilteredCount,
                    skippedObjects,
                    objectCount,
                    moduleCount);
            default:
                return new FindReferencesMcpData.FindReferencesResult (
                    McpPagination.result (totalCount, limit, offset),
                    FSharpOption<FSharpList<FindReferencesMcpData.ModuleNode>>.Some (ReferenceResultRenderer.collectModuleNodes (syms, forest, moduleNode, null)),
                    null,
                    unfilteredCount,
                    skippedObjects,
                    objectCount,
                    moduleCount);
        }
    }
}
