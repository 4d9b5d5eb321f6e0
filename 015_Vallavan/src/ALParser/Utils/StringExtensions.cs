using Microsoft.FSharp.Core;

namespace ALParser.Utils;

/// <summary>String helpers of the lexer.</summary>
[CompilationMapping(SourceConstructFlags.Module)]
public static class StringExtensions
{
    /// <summary>
    /// The index of the last occurrence of the character at or before startIndex, or 0 when there is
    /// none (never negative, so it can start a span).
    /// </summary>
    public static int NdLastIndexOf(this string text, char value, int startIndex)
    {
        int index = text.LastIndexOf(value, startIndex);
        return index < 0 ? 0 : index;
    }
}
