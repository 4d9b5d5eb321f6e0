namespace Vallavan.Services.ModelContextProtocol.Data;

using System.Text.RegularExpressions;
using Microsoft.FSharp.Core;

/// <summary>Texts about the regular-expression patterns the tools take.</summary>
[CompilationMapping(SourceConstructFlags.Module)]
public static class McpPatternText
{
    /// <summary>
    /// The pattern with its regex metacharacters escaped, when it holds a grouping or other
    /// metacharacter that a caller probably meant literally (e.g. "Sales-Post (Yes/No)"); None when
    /// escaping changes nothing.
    /// </summary>
    public static FSharpOption<string> literalSuggestion(string pattern)
    {
        if (string.IsNullOrEmpty(pattern) || pattern.IndexOfAny(new[] { '(', ')', '[', ']', '{', '}' }) < 0)
            return null;
        string escaped = Regex.Escape(pattern).Replace("\\ ", " ");
        return escaped == pattern ? null : FSharpOption<string>.Some(escaped);
    }

    /// <summary>Why a pattern argument was refused, with the literal form when one helps.</summary>
    public static string invalidPatternDetails(string argumentName, string pattern, string error)
    {
        string details = "'" + argumentName + "' is not a valid regular expression (\"" + pattern + "\"): " + error + ".";
        return literalSuggestion(pattern) is { Value: var literal }
            ? details + " To match the text literally, escape its metacharacters: \"" + literal + "\"."
            : details;
    }
}
