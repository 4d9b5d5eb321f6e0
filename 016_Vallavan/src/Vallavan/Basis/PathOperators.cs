using System.IO;
using Microsoft.FSharp.Core;

namespace Vallavan.Basis;

/// <summary>Operations on path strings.</summary>
[CompilationMapping(SourceConstructFlags.Module)]
public static class PathOperators
{
    /// <summary>
    /// The directory the given number of levels above the path (a trailing separator does not
    /// count as a level); null once past the root.
    /// </summary>
    public static string up(int levels, string path)
    {
        string current = Path.TrimEndingDirectorySeparator(path);
        for (int i = 0; i < levels && current != null; i++)
        {
            current = Path.GetDirectoryName(current);
        }
        return current;
    }
}
