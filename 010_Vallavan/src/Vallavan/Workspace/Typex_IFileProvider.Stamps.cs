using Microsoft.FSharp.Core;
using Vallavan.FileSystem;

namespace Vallavan.Workspace;

public static partial class Typex_IFileProvider
{
    /// <summary>The stamp of a file through the provider (see GetFileStamp).</summary>
    [CompilationArgumentCounts(new int[] { 1, 1 })]
    public static FileStamp ComputeStamp(IFileProvider @this, FilePath filePath) => GetFileStamp(@this, filePath);

    [CompilationArgumentCounts(new int[] { 1, 1 })]
    internal static FileStamp FileStampFor(IFileProvider @this, FilePath filePath) => GetFileStamp(@this, filePath);

    /// <summary>The physical path of a file the provider holds; None when it has none or no such file.</summary>
    public static FSharpOption<FilePath> TryGetPhysicalPath(IFileProvider @this, FilePath filePath) =>
        @this.TryGet(FileName.NewFile(filePath)) is { Value: Vallavan.FileSystem.FileSystemInfo.File f } ? f.item.Alias : null;
}
