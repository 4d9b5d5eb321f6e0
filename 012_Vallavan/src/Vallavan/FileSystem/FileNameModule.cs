using Microsoft.FSharp.Core;

namespace Vallavan.FileSystem;

/// <summary>Functions over file names.</summary>
[CompilationMapping(SourceConstructFlags.Module)]
public static class FileNameModule
{
    /// <summary>The same kind of name at the mapped path.</summary>
    public static FileName Map(FSharpFunc<FilePath, FilePath> mapping, FileName fileName) => fileName.With(mapping.Invoke(fileName.Path));
}
