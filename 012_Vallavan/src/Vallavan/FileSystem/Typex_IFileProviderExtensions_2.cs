namespace Vallavan.FileSystem;

using System.IO;
using Microsoft.FSharp.Core;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;
using K4os.Compression.LZ4;
using K4os.Compression.LZ4.Streams;

/// <summary>
/// Module functions that extend file providers with root lookup, scoping and compressed writing.
/// </summary>
[global::Microsoft.FSharp.Core.AutoOpen]
[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Module)]
public static class Typex_IFileProviderExtensions_2{
    /// <summary>
    ///   Returns some `FilePath` for common file providers, e.g. `PhysicalFileProvider`.
    ///   The path can be `null`. Do not mutate the path, use one of the APIs built
    ///   on top of this property.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationArgumentCounts(new int[] { 1, 0 })]
    public static FSharpOption<FilePath> GetRootPath(IFileProvider provider) {
        // A physical provider exposes its root directly, so no lookup is needed.
        if (provider is PhysicalFileProvider physical) {
            return FSharpOption<FilePath>.Some(physical.root);
        }
        // Any other provider is asked to resolve the empty directory path; its resolved path is
        // the root, and a provider that cannot resolve it yields no root.
        FSharpOption<FileName> rootDirectory = Typex_IFileProvider.ResolveName(provider, FileName.NewDirectory(FilePath.NewFilePath("")));
        if (rootDirectory != null) {
            FileName directory = rootDirectory.Value;
            return FSharpOption<FilePath>.Some(directory.Path);
        }
        else
            return null;
    }/// <summary>
     ///   Returns a file provider for the specified directory within the current one.
     ///   An empty path returns the current file provider itself.
     /// </summary>
    [global::Microsoft.FSharp.Core.CompilationArgumentCounts(new int[] { 1, 1 })]
    public static IFileProvider ScopeToPath(IFileProvider @this, FilePath path) => (path.item == "") ? @this : new DownFileProvider(@this, path);/// <summary>
     ///   Returns a file provider that shows the current one under the specified mount path,
     ///   however many names it has.
     /// </summary>
    [global::Microsoft.FSharp.Core.CompilationArgumentCounts(new int[] { 1, 1 })]
    public static IFileProvider MountAt(IFileProvider @this, FilePath path) => UpFileProvider.New(@this, path);/// <summary>
                                                                                                                                      ///   Returns a stream that LZ4-compresses the data written to the specified file.
                                                                                                                                      /// </summary>
    [global::Microsoft.FSharp.Core.CompilationArgumentCounts(new int[] { 1, 2 })]
    public static Stream OpenLz4Stream(IFileProvider @this, FileName fileName, [global::Microsoft.FSharp.Core.OptionalArgument] FSharpOption<LZ4Level> level) {
        LZ4Level c;
        if (level != null) {
            LZ4Level d = level.Value;
            c = d;
        }
        else
            c = LZ4Level.L00_FAST;
        // The default is the fastest level, used whenever the caller passes no level.
        LZ4Level a = c;
        // The target is opened truncated, so any earlier content of the file is lost before
        // compressed data is written.
        Stream b = Typex_IFileProvider.OpenWriteTruncated(@this, fileName);
        // The returned stream wraps the file stream; disposing it flushes the compressed data and
        // closes the file.
        return LZ4Stream.Encode(b, a);
    }

    /// <summary>A stream LZ4-compressing what is written to the file (<see cref="OpenLz4Stream"/>).</summary>
    public static Stream OpenLz4Writer(IFileProvider @this, FileName fileName, [global::Microsoft.FSharp.Core.OptionalArgument] FSharpOption<LZ4Level> level) => OpenLz4Stream(@this, fileName, level);

    /// <summary>The provider's root path, when it has one (<see cref="GetRootPath"/>).</summary>
    public static FSharpOption<FilePath> TryGetRootPath(IFileProvider provider) => GetRootPath(provider);
}
