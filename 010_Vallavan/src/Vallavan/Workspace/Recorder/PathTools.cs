using System.IO;
using Microsoft.FSharp.Core;

namespace Vallavan.Workspace.Recorder;

/// <summary>Paths of a recording turned into paths under a playback folder.</summary>
[CompilationMapping(SourceConstructFlags.Module)]
public static class PathTools
{
    public static bool isDirectorySeparatorOrAlternativeChar(char c) =>
        c == Path.DirectorySeparatorChar || c == Path.AltDirectorySeparatorChar || c == '\\' || c == '/';

    /// <summary>
    /// A recorded (possibly absolute, possibly Windows) path as a relative path with '/'
    /// separators: the drive letter becomes the first segment ("C:\a\b" gives "C/a/b", "/a/b"
    /// gives "a/b"); a relative path only has its separators unified.
    /// </summary>
    public static string asVirtualPath(string path)
    {
        string unified = path.Replace('\\', '/');
        if (unified.Length >= 2 && unified[1] == ':' && char.IsLetter(unified[0]))
            unified = unified[0] + "/" + unified.Substring(2);
        return unified.TrimStart('/');
    }
}
