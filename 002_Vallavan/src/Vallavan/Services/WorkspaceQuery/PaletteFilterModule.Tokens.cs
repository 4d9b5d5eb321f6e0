using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Basis;

namespace Vallavan.Services.WorkspaceQuery;

public static partial class PaletteFilterModule
{
    /// The keys <see cref="ApplyKeyValue"/> understands; only these turn typed text into a filter pill.
    internal static readonly string[] FilterKeys = [KindKey, "m", "from", "ns", "ext", "is", "subtype", "pagetype", "in", "of"];

    /// The key and the value of one whole token (`key:value` or `key:"two words"`); None for any other text.
    public static FSharpOption<Tuple<string, string>> keyAndValue(string text)
    {
        var match = token.Match(text.Trim());
        return match.Success && match.Index == 0 && match.Length == text.Trim().Length
            ? FSharpOption<Tuple<string, string>>.Some(new Tuple<string, string>(match.Groups["key"].Value, match.Groups["value"].Value))
            : null;
    }

    /// A word in its singular form, lower case: "Procedures" is "procedure".
    internal static string singular(string word)
    {
        var lower = word.ToLowerInvariant();
        return lower.Length > 1 && lower.EndsWith('s') ? lower[..^1] : lower;
    }

    /// Whether a name is the wanted one or starts with it, ignoring case.
    internal static bool equalsOrPrefix(string wanted, string name) => name.StartsWith(wanted, StringComparison.OrdinalIgnoreCase);

    /// The filter tokens a space has closed at the start of the text, and the text after them.
    public static (string[] taken, string rest) takeFinishedTokens(string text)
    {
        var taken = new List<string>();
        var rest = text;
        while (finishedToken.Match(rest) is { Success: true } match && FilterKeys.Contains(match.Groups["key"].Value.ToLowerInvariant()))
        {
            taken.Add(makeToken(match.Groups["key"].Value, match.Groups["value"].Value));
            rest = rest[match.Length..];
        }
        return ([.. taken], rest);
    }

    /// The text without the token still being typed at its end.
    public static string dropUnfinishedToken(string text) => unfinishedToken.Replace(text, "").TrimEnd();

    /// The words of a data-kind token (`k:table,procedure`); none for any other token.
    public static string[] kindWordsOf(string text) =>
        isKindToken(text) ? keyAndValue(text).Value.Item2.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries) : [];

    /// Splits a palette query into the filter of its tokens and the text that is searched for.
    public static Tuple<PaletteFilter, string> parse(string text)
    {
        var filter = empty;
        foreach (var match in token.Matches(text).Where(match => FilterKeys.Contains(match.Groups["key"].Value.ToLowerInvariant())))
        {
            filter = ApplyKeyValue(filter, match.Groups["key"].Value, match.Groups["value"].Value);
        }
        var rest = token.Replace(text, match => FilterKeys.Contains(match.Groups["key"].Value.ToLowerInvariant()) ? " " : match.Value);
        return new Tuple<PaletteFilter, string>(filter, PaletteNarrowing.whitespace.Replace(rest, " ").Trim());
    }

    internal sealed partial class CompletionRanker
    {
        /// Scores every candidate against the typed value, keeps the ones that match, best first, and at most `limit`.
        public override FSharpList<PaletteCompletion> Invoke(IEnumerable<Tuple<PaletteCompletionGroup, string, string>> candidates)
        {
            var scorer = new FuzzyScorer(fuzzy);
            return ListModule.OfSeq(candidates
                .Select(candidate => (group: candidate.Item1, scored: scorer.Invoke(candidate)))
                .Where(pair => pair.scored != null)
                .OrderBy(pair => RankKeyMapper.Instance.Invoke(pair.scored.Value))
                .Take(limit)
                .Select(pair => MakeCompletion(key, pair.group, pair.scored.Value.Item2, pair.scored.Value.Item3)));
        }
    }
}
