using System.Collections.Generic;
using Microsoft.FSharp.Core;

namespace Vallavan.Basis;

public static partial class Typex_String
{
    /// <summary>The one shared instance of the text, so equal names share their storage.</summary>
    public static string Intern(string a) => a is null ? null : string.Intern(a);

    /// <summary><see cref="Quote"/> under a second name.</summary>
    public static string Quoted(string @this, Quoting quoting, FSharpOption<char> escapeChar) => Quote(@this, quoting, escapeChar);

    /// <summary><see cref="RemoveSuffix"/> under a second name.</summary>
    public static string WithoutSuffix(string @this, string pattern) => RemoveSuffix(@this, pattern);

    /// <summary>The lines of the text (<see cref="SplitLines"/>).</summary>
    public static IEnumerable<string> Lines(string a) => SplitLines(a);

    /// <summary>A string value given as a quoted name, without its quotes (<see cref="UnwrapDoubleQuotes"/>).</summary>
    public static string WithoutDoubleQuotes(string a) => UnwrapDoubleQuotes(a);

    /// <summary>
    /// The indentation common to the lines: the least count over the lines that hold more than
    /// indentation (blank lines do not count), 0 when there is none.
    /// </summary>
    internal static int CommonIndentation(FSharpFunc<string, int> indentation, IEnumerable<string> lines)
    {
        int? least = null;
        foreach (var line in lines)
        {
            int n = indentation.Invoke(line);
            if (n < line.Length && (least is null || n < least)) least = n;
        }
        return least ?? 0;
    }

    /// <summary>A text block without its common indentation (<see cref="Dedent"/>).</summary>
    public static string Dedented(string a) => Dedent(a);
}
