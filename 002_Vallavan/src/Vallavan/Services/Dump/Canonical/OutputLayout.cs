using System.IO;
using Microsoft.FSharp.Core;

namespace Vallavan.Services.Dump.Canonical;

/// <summary>Where a dump's files go under its root.</summary>
[CompilationMapping(SourceConstructFlags.Module)]
public static class OutputLayout
{
    /// <summary>Creates the folder a file is about to be written to.</summary>
    public static void ensureParentDirectory(string filePath)
    {
        string dir = Path.GetDirectoryName(filePath);
        if (!string.IsNullOrEmpty(dir))
            Directory.CreateDirectory(dir);
    }
}
