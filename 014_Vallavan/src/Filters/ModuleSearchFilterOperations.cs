using System;
using System.Text.RegularExpressions;
using Microsoft.FSharp.Core;
using Vallavan.Basis;
using Vallavan.Syntax;

namespace Filters;

internal static partial class ModuleSearchFilterOperations {
    /// <summary>Build a module search filter from a search expression and the
    /// version-interval match found in it: a text-only filter when the interval
    /// is empty or holds an unparsable version, a version-only filter when
    /// nothing but the interval is given, and a combined filter otherwise.</summary>
    internal static ModuleSearchFilter ParseFilter(TextSearchKind kind, FSharpOption<bool> ignoreCase, FSharpOption<bool> compiled, string expression, Match match, Unit unitVar) {
        // When not stated, matching is case-insensitive and not compiled.
        FSharpOption<bool> ignoreCaseArg = FSharpOption<bool>.Some(Operators.DefaultArg<bool>(ignoreCase, true));
        FSharpOption<bool> compiledArg = FSharpOption<bool>.Some(Operators.DefaultArg<bool>(compiled, false));
        Group lowerGroup = match.Groups["lower"];
        Group upperGroup = match.Groups["upper"];
        FSharpOption<Version> lower = lowerGroup.Success ? ModuleSearchFilter.tryParseVersion(lowerGroup.Value) : null;
        FSharpOption<Version> upper = upperGroup.Success ? ModuleSearchFilter.tryParseVersion(upperGroup.Value) : null;
        bool unparsable = (lowerGroup.Success && lower is null) || (upperGroup.Success && upper is null);
        // An unparsable bound makes the whole expression, interval text included, a plain text
        // search rather than dropping that bound.
        if (unparsable || (lower is null && upper is null)) {
            return ModuleSearchFilter.NewTextOnly(TextSearchPattern.Regex(kind, expression, ignoreCaseArg, compiledArg));
        }
        // The version interval is cut out of the expression and the rest is trimmed, so "foo
        // 1.2..3" searches for "foo" with bounds 1.2 and 3.
        string remainder = (expression.Substring(0, match.Index) + expression.Substring(match.Index + match.Length)).Trim();
        // A bare interval such as "1.0.." leaves no text, so only the version window filters.
        if (string.IsNullOrWhiteSpace(remainder)) {
            return ModuleSearchFilter.NewVersionOnly(lower, upper);
        }
        return ModuleSearchFilter.NewTextAndVersion(TextSearchPattern.Regex(kind, remainder, ignoreCaseArg, compiledArg), lower, upper);
    }
}
