using System.IO;
using Microsoft.FSharp.Core;
using Vallavan.FileSystem;

namespace Vallavan.Workspace.Recorder;

[CompilationMapping(SourceConstructFlags.Module)]
public static class WorkspacePath
{
    /// <summary>True when the path is the folder itself or lies below it.</summary>
    public static bool isUnderPath(string folder, FilePath path)
    {
        FilePath folderPath = FilePath.New(Path.GetFullPath(folder));
        return folderPath.Equals(path) || folderPath.IsAncestorOf(path, PathComparison.Platform);
    }
}
