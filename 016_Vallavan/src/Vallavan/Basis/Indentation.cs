using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Basis;

/// <summary>Strings of spaces for indenting, made once per width and kept.</summary>
[CompilationMapping(SourceConstructFlags.Module)]
public static class Indentation
{
    internal static FSharpMap<int, string> indentations;
    internal static int initialized;

    static Indentation()
    {
        _ = AgentRuntime.IndentationSetup.Marker;
    }

    /// <summary>A string of n spaces.</summary>
    public static string At(int n)
    {
        var map = indentations;
        if (map.TryGetValue(n, out var s)) return s;
        s = new string(' ', n);
        indentations = map.Add(n, s);
        return s;
    }
}
