using System.Text;
using Microsoft.FSharp.Core;

namespace Vallavan.Services.ModelContextProtocol.Data;

/// <summary>Texts about the regular expressions tools accept.</summary>
[CompilationMapping(SourceConstructFlags.Module)]
public static class McpPatternText
{
    const string GroupingCharacters = "()[]{}";

    /// <summary>
    /// The pattern with every unescaped grouping character escaped, so it matches the text
    /// literally; None when the pattern has no such character.
    /// </summary>
    public static FSharpOption<string> literalSuggestion(string pattern)
    {
        var escaped = new StringBuilder(pattern.Length + 4);
        var changed = false;
        for (var i = 0; i < pattern.Length; i++)
        {
            var c = pattern[i];
            if (c == '\\' && i + 1 < pattern.Length)
            {
                escaped.Append(c).Append(pattern[++i]);
                continue;
            }
            if (GroupingCharacters.IndexOf(c) >= 0)
            {
                escaped.Append('\\');
                changed = true;
            }
            escaped.Append(c);
        }
        return changed ? FSharpOption<string>.Some(escaped.ToString()) : null;
    }

    /// <summary>
    /// The error details of a request field whose pattern does not compile: the field, the
    /// pattern, the parser's message and, when it helps, the literal form.
    /// </summary>
    public static string invalidPatternDetails(string field, string pattern, string error)
    {
        var details = $"{field} \"{pattern}\" is not a valid regular expression: {error}";
        return literalSuggestion(pattern) is { } literal
            ? $"{details} To match the text literally, escape its grouping characters: \"{literal.Value}\"."
            : details;
    }
}
