using Microsoft.FSharp.Core;

namespace Vallavan.FileSystem;

/// <summary>Lookups through wrapping providers, answered in the outer provider's paths.</summary>
internal static class FileSystemLookup
{
    /// <summary>What the wrapped provider knows of the inner name, with the context path in front of its path.</summary>
    internal static FSharpOption<FileSystemInfo> TryGet(UpFileProvider up, FileName innerName)
    {
        var found = up.fileProvider.TryGet(innerName);
        if (found is null) return null;
        return found.Value switch
        {
            FileSystemInfo.File f => FSharpOption<FileSystemInfo>.Some(FileSystemInfo.NewFile(new FileInfo(up.resolvePath(f.item.Path), f.item.Alias, f.item.Length, f.item.LastWriteTime, f.item.IncludedInGitRepository))),
            FileSystemInfo.Directory d => FSharpOption<FileSystemInfo>.Some(FileSystemInfo.NewDirectory(new DirectoryInfo(up.resolvePath(d.item.Path), d.item.Alias, d.item.LastWriteTime, d.item.IncludedInGitRepository))),
            _ => null
        };
    }
}
