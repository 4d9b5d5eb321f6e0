using System.Collections.Generic;
using System.Text;

namespace Vallavan.Basis;

public static partial class Typex_String_StringTokenization
{
    /// <summary>The text of the ranges, one after the other (so the text and newline tokens of some lines give those lines).</summary>
    public static string JoinTokens(string @this, IEnumerable<StringRange> ranges)
    {
        var result = new StringBuilder();
        foreach (var range in ranges)
        {
            if (!range.IsEmpty)
            {
                result.Append(@this, range.StartIndex, range.Length);
            }
        }
        return result.ToString();
    }
}
