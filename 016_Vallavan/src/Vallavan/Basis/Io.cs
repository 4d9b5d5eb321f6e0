using System.IO;
using Microsoft.FSharp.Core;

namespace Vallavan.Basis;

/// <summary>Plain file-system steps without access checks (hence UNSAFE).</summary>
[CompilationMapping(SourceConstructFlags.Module)]
public static class Io
{
    /// <summary>Makes the directory, with any missing parents, unless it exists; true when it was made.</summary>
    public static bool mkdirOptUNSAFE(string path)
    {
        if (Directory.Exists(path)) return false;
        Directory.CreateDirectory(path);
        return true;
    }
}
