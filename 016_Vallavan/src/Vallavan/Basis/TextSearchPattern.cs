/*
 * Builds .NET regular expressions for text search. Regex turns a wildcard pattern into an anchored
 * regex after reshaping it by search kind. TryVerbatimRegex compiles a raw pattern and returns
 * syntax errors as a result value instead of throwing. Both ignore case unless told otherwise.
 */
using System;
using System.Text.RegularExpressions;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Basis;

[Serializable]
public sealed class TextSearchPattern
{
    public static Regex Regex(
        TextSearchKind kind,
        string pattern,
        [OptionalArgument] FSharpOption<bool> ignoreCase,
        [OptionalArgument] FSharpOption<bool> compiled)
    {
        string normalized;
        if (kind.IsSubstringWithWildcards)
        {
            normalized = $"*{pattern}*";
        }
        else if (kind.IsCharacterSequence)
        {
            // "abc" becomes "*a*b*c*": a 7-character array of stars with the pattern's characters
            // at the odd indexes, which matches those characters in order with anything between
            // them.
            var result = ArrayModule.Create<char>(pattern.Length * 2 + 1, '*');
            for (int i = 0; i < pattern.Length; i++)
                result[i * 2 + 1] = pattern[i];
            normalized = new string(result);
        }
        else
        {
            normalized = pattern;
        }

        var escaped = System.Text.RegularExpressions.Regex.Escape(normalized);
        // Escaping makes every metacharacter literal, and then the escaped * and ? are turned back
        // into wildcards, so "a?c" ends up as ^a.c$.
        var converted = escaped.Replace(@"\*", ".*").Replace(@"\?", ".");
        // The anchors require the whole input to match, which is why the substring kind wraps the
        // pattern in stars.
        var regexPattern = "^" + converted + "$";

        var ignoreCaseFast = ignoreCase == null || ignoreCase.Value ? RegexOptions.IgnoreCase : RegexOptions.None;

        return new Regex(
            regexPattern,
            ignoreCaseFast | (compiled != null && compiled.Value ? RegexOptions.Compiled : RegexOptions.None));
    }

    public static FSharpResult<Regex, string> TryVerbatimRegex(
        string pattern,
        [OptionalArgument] FSharpOption<bool> ignoreCase)
    {
        try
        {
            var r = new Regex(
                pattern,
                (ignoreCase == null || ignoreCase.Value ? RegexOptions.IgnoreCase : RegexOptions.None)
                | RegexOptions.CultureInvariant
                | RegexOptions.NonBacktracking);
            return FSharpResult<Regex, string>.NewOk(r);
        }
        catch (ArgumentException ex)
        {
            return FSharpResult<Regex, string>.NewError(ex.Message);
        }
        catch (NotSupportedException ex)
        {
            return FSharpResult<Regex, string>.NewError(ex.Message);
        }
    }
}
