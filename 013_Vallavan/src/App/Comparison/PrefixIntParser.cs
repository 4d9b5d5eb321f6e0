/*
 * Finds the first occurrence of a prefix in a line and parses the space-delimited token right
 * after it as an integer; null is returned as the F# None.
 */
namespace App.Comparison;

using Microsoft.FSharp.Core;

static class PrefixIntParser
{
    internal static FSharpOption<int> ParseIntAfterPrefix(string line, string prefix)
    {
        var prefixIndex = line.IndexOf(prefix);
        if (prefixIndex == -1)
        {
            return null;
        }

        var insertionPoint = prefixIndex + prefix.Length;
        if (insertionPoint >= line.Length)
        {
            return null;
        }

        // For example, line "read 42 rows" with prefix "read " gives Some 42; without the trailing
        // space, the first token is empty and parsing fails.
        var remaining = line[insertionPoint..];
        var tokens = remaining.Split(" ");
        if (tokens.Length == 0)
        {
            return null;
        }

        var firstToken = tokens[0];
        if (!int.TryParse(firstToken, out var tripleCount))
        {
            return null;
        }
        else
        {
            return FSharpOption<int>.Some(tripleCount);
        }
    }
}
