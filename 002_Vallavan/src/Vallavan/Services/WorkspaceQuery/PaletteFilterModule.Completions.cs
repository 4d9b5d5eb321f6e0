/*
 * Offers completions for the filter token at the end of the palette text. The token's key picks
 * the candidates: fixed word lists for kinds, roles, flags, subtypes, page types and the from, ext
 * and in keys, or values drawn from the symbol index's object nodes for m, ns and of. Fixed lists
 * are ranked through CompleteFromGroups, and index values through CompleteCandidates, which is
 * capped by limit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Basis;
using Vallavan.Index.Symbol;

namespace Vallavan.Services.WorkspaceQuery;

public static partial class PaletteFilterModule
{
    static Tuple<PaletteCompletionGroup, string, string> Candidate(PaletteCompletionGroup group, string value, string description) => new(group, value, description);

    /// <summary>
    /// The completions of the filter token being typed at the end of the text (`k:ta`, `of:"Sales`): the values its
    /// key takes, from the fixed words or from the index (modules, namespaces, object names), ranked by what is
    /// typed so far. None when the text does not end in a token or its key is unknown.
    /// </summary>
    public static FSharpList<PaletteCompletion> completions(WorkspaceSymbolIndex symbols, string text, int limit)
    {
        var match = unfinishedToken.Match(text);
        if (!match.Success) return FSharpList<PaletteCompletion>.Empty;
        // The key is lowercased, so "K:" and "k:" pick the same candidates.
        var key = match.Groups["key"].Value.ToLowerInvariant();
        // Leading quotes are stripped, so a partly quoted value such as `of:"Sales` is ranked on
        // Sales.
        var typed = match.Groups["value"].Value.TrimStart('"');
        var fuzzy = FuzzyQuery.Parse(typed);
        FSharpList<PaletteCompletion> Fixed(IEnumerable<Tuple<PaletteCompletionGroup, string, string>> candidates) =>
            CompleteFromGroups(key, typed, fuzzy, ListModule.OfSeq(candidates));
        // Index candidates are deduplicated by their first item, and the first occurrence is kept.
        FSharpList<PaletteCompletion> Named(IEnumerable<Tuple<string, string>> candidates) =>
            CompleteCandidates(limit, key, fuzzy, candidates.DistinctBy(FirstItemSelector.Instance.Invoke));
        // A null index gives no objects, so m, ns and of then complete from an empty list.
        var objects = symbols?.ObjectNodes.AsEnumerable() ?? [];
        // A key not listed here gives no completions; for m and ns, objects with no module or
        // namespace are skipped.
        return key switch
        {
            KindKey => Fixed(kindChoices.Select(choice => Candidate(choice.Group, choice.Token, choice.Description))),
            "is" => Fixed(roleWords.Select(role => Candidate(PaletteCompletionGroup.Roles, role.Item1, role.Item3))
                .Concat(PaletteFlags.isFlags.Select(flag => Candidate(PaletteCompletionGroup.Flags, flag.Item1.Word, flag.Item2)))),
            "subtype" => Fixed(PaletteFlags.subtypes.Select(subtype => Candidate(PaletteCompletionGroup.CodeunitSubtypes, PaletteFlagId.NewSubtype(subtype).Word, $"Subtype = {subtype}"))),
            "pagetype" => Fixed(PaletteFlags.pageTypes.Select(pageType => Candidate(PaletteCompletionGroup.PageTypes, pageType.ToLowerInvariant(), $"PageType = {pageType}"))),
            "from" => Fixed([Candidate(PaletteCompletionGroup.Filters, "app", "The workspace's own code"), Candidate(PaletteCompletionGroup.Filters, "deps", "Its dependencies")]),
            "ext" => Fixed([Candidate(PaletteCompletionGroup.Filters, "on", "Extension objects too"), Candidate(PaletteCompletionGroup.Filters, "off", "No extension objects")]),
            "in" => Fixed([Candidate(PaletteCompletionGroup.Filters, "view", "Only the objects in view")]),
            "m" => Named(objects.Select(new ModuleNameSelector(symbols).Invoke).Where(name => name != null).Select(name => ModuleNameLabeler.Instance.Invoke(name.Value))),
            "ns" => Named(objects.Select(NamespaceNameSelector.Instance.Invoke).Where(name => name != null).Select(name => NamespaceLabeler.Instance.Invoke(name.Value))),
            "of" => Named(objects.Select(NodeLabelPair.Instance.Invoke)),
            _ => FSharpList<PaletteCompletion>.Empty,
        };
    }
}
