/*
 * Decides whether a new palette query can reuse the previous result's matched member indices
 * instead of rescanning every member. Reuse needs the same scope, new text that extends the old
 * text, and the exact same member array instance.
 */
using System.Text.RegularExpressions;
using Microsoft.FSharp.Core;
using Vallavan.Basis;
using Vallavan.Syntax;
using Telemetry;

namespace Vallavan.Services.WorkspaceQuery;

public static partial class PaletteNarrowing
{
    internal static Regex whitespace => PaletteData.QueryRegex;

    /// <summary>
    /// True when the parsed query's tag is 0 or Fuzzy.
    /// </summary>
    internal static bool isFuzzy(string text) => ParsedQueryModule.parse(text).Tag is 0 or ParsedQuery.Tags.Fuzzy;

    internal static FSharpOption<PaletteMatches> narrowable(FSharpOption<PaletteMatches> previous, string scope, string text) => !(previous is null) && string.Equals(previous.Value.scopeName, scope) && extends(previous.Value.matchText, text) ? FSharpOption<PaletteMatches>.Some(previous.Value) : null;

    public static FSharpValueOption<int[]> memberCandidates(FSharpOption<PaletteMatches> previous, string scope, string text, PaletteMember[] members)
    {
        // The reference check guards against a rebuilt member array. Old indices would point into
        // a different array, so any change of instance falls back to ValueNone and a full scan.
        return narrowable(previous, scope, text) is { Value: var a } && a.matchedMembers.IsValueSome && ReferenceEquals(a.matchedMembers.Item.Item1, members) ? FSharpValueOption<int[]>.NewValueSome(a.matchedMembers.Item.Item2) : FSharpValueOption<int[]>.ValueNone;
    }
}
