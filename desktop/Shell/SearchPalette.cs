using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Serilog;
using Vallavan.Index.Symbol;
using Vallavan.Prism.Mvvm.ViewModels.Windows;
using Vallavan.Services.WorkspaceQuery;
using Vallavan.Syntax.PrismPath;

namespace Vallavan.Prism.Desktop;

/// <summary>
/// The search palette over an open workspace's symbols: each request of the palette is answered by 002's palette engine: the
/// filter tokens (PaletteFilterModule.parse) and the completions of the one being typed, the typed text (ParsedQueryModule.parse), the objects
/// (PaletteObjectSearch) and the members (PaletteMemberIndex, PaletteMemberSearch) of the loaded index;
/// the preview of a result is its source (SourceQuery.lookUpSourceCode), and opening it shows that source in a window.
/// </summary>
public static class SearchPalette
{
    const int PageSize = 50;

    public static void Show(WorkspaceSymbolIndex symbols, IDialogService dialogs, IEscapeClosesWindow escapeClosesWindow)
    {
        var members = PaletteMemberIndex.build(symbols);
        var palette = new SearchPaletteViewModel(
            (request, ct) => Search(symbols, members, request, ct),
            // Opening a result shows its declaration's source.
            async hit =>
            {
                if (hit.Target is PrismPath path) await SourceWindow.ShowAsync(path, symbols, dialogs, escapeClosesWindow);
                else dialogs.InformationDialog(hit.Name, hit.Detail ?? "");
            },
            Log.Logger, escapeClosesWindow,
            // The preview is the declaration's source, as get_source_code answers it.
            previewFor: async (hit, ct) => hit.Target is PrismPath path
                && await FSharpAsync.StartAsTask(SourceQuery.lookUpSourceCode(path, symbols, false), null, ct) is { IsOk: true } found
                    ? found.ResultValue.Source : "");
        ShellWindow.Show(palette).Closed += (_, _) => palette.LogPaintTimes();
    }

    /// <summary>
    /// One answer of the palette: the objects and the members the query finds, each group with a Show more row
    /// while more matched than the request's page shows, and a notice naming the tokens no key understood.
    /// </summary>
    public static SearchPaletteResults Search(WorkspaceSymbolIndex symbols, PaletteMember[] members, SearchPaletteRequest request, CancellationToken ct)
    {
        // A prism: query (the G shortcut) names one declaration; its row opens the source there.
        if (request.Query.StartsWith("prism:", StringComparison.OrdinalIgnoreCase))
        {
            PrismPath path;
            try { path = PrismPathModule.parseUriString(request.Query.Trim(), true); }
            catch (Exception error) { return new SearchPaletteResults([], error.Message); }
            return new SearchPaletteResults([Group("Prism Path", [new SearchPaletteHit(path.UriString, null, null, null, path) { Kind = "Path" }], 1)], null!);
        }

        // A token being typed at the end is offered its values, and is not yet a filter.
        var completions = PaletteFilterModule.completions(symbols, request.Query, 12);
        var (filter, text) = PaletteFilterModule.parse(completions.IsEmpty ? request.Query : PaletteFilterModule.dropUnfinishedToken(request.Query));
        var query = ParsedQueryModule.parse(text);
        int limit = PageSize * (request.More + 1);
        // The desktop program has no editor, so no object is in view.
        var inView = FuncConvert.FromFunc<ObjectSymbolIndexNode, bool>(_ => false);
        bool InScope(ObjectSymbolIndexNode node) => PaletteFilterModule.objectScope(symbols, inView, filter, node);
        bool TypeWanted(ObjectSymbolIndexNode node) => filter.ObjectTypes.IsEmpty || filter.ObjectTypes.Contains(node.ObjectType);
        // Member kinds, roles and of: ask for members; object kinds alone ask for objects only.
        bool memberish = !filter.MemberKinds.IsEmpty || !filter.Roles.IsEmpty || !filter.Of.IsEmpty;
        var groups = new List<SearchPaletteGroup>();
        // The completions come first; choosing one makes it a filter.
        if (!completions.IsEmpty)
        {
            groups.Add(new SearchPaletteGroup("Filters", [.. completions.Select(completion =>
                new SearchPaletteHit(completion.Token, completion.Description, null, null, new SearchPaletteToken(completion.Token)) { Kind = completion.Group.Title })],
                false, completions.Length, SearchPaletteGroupKind.Results));
        }

        if (!memberish || !filter.ObjectTypes.IsEmpty)
        {
            var accept = FuncConvert.FromFunc<ObjectSymbolIndexNode, bool>(node => TypeWanted(node) && InScope(node)
                && (filter.Flags.IsEmpty || SetModule.ForAll(FuncConvert.FromFunc<PaletteFlagId, bool>(flag => PaletteFlags.ofObject(node).Any(carried => carried.Id.Equals(flag))), filter.Flags)));
            var (hits, accepted) = PaletteObjectSearch.runCounted(symbols, PaletteUsage.None, accept, query, limit, ct);
            groups.Add(Group("Objects", [.. hits.Select(hit => new SearchPaletteHit(hit.Object.Name,
                hit.Object.Id.IsSome ? $"{hit.Object.ObjectType} {hit.Object.Id.Item}" : $"{hit.Object.ObjectType}", null, null, SymbolsQuery.objectHeaderPath(hit.Object))
            { Kind = hit.Object.ObjectType.ToString(), ObjectName = hit.Object.Name, ObjectPath = SymbolsQuery.objectHeaderPath(hit.Object) })], accepted));
        }

        if (memberish || filter.ObjectTypes.IsEmpty)
        {
            var accept = FuncConvert.FromFunc<PaletteMember, bool>(member =>
                PaletteFilterModule.acceptsMember(filter, member) && TypeWanted(member.Object) && InScope(member.Object));
            var (hits, matched) = PaletteMemberSearch.runCounted(members, PaletteUsage.None, accept, query, limit, ct);
            groups.Add(Group("Members", [.. hits.Select(hit => new SearchPaletteHit(hit.Member.Name, hit.Member.Object.Name, null, null, hit.Member.Path)
            { Kind = hit.Member.Kind.ToString(), ObjectName = hit.Member.Object.Name, ObjectPath = SymbolsQuery.objectHeaderPath(hit.Member.Object) })], matched));
        }

        return new SearchPaletteResults(groups, filter.Invalid.IsEmpty ? null! : "Not understood: " + string.Join(", ", filter.Invalid));
    }

    static SearchPaletteGroup Group(string title, List<SearchPaletteHit> hits, int total)
    {
        if (total > hits.Count) hits.Add(new SearchPaletteHit("Show more", null, null, null, new SearchPaletteShowMore()));
        return new SearchPaletteGroup(title, hits, false, total);
    }
}
