using System;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.FileSystem;

/// <summary>
/// What a provider is: its type and an id naming it, its address and path comparison, its root
/// directory, the path it is restricted to, and the providers it stands for.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class FileProviderInfo
{
    internal readonly Type metadataType;
    internal readonly string metadataId;
    internal readonly Uri address;
    internal readonly PathComparison comparison;
    internal readonly FSharpOption<DirectoryInfo> rootDirectory;
    internal readonly FSharpOption<FilePath> restrictedRootPath;
    internal readonly FSharpList<FileProviderInfo> aliases;

    public FileProviderInfo(Type metadataType, string metadataId, Uri address, PathComparison comparison, FSharpOption<DirectoryInfo> rootDirectory, FSharpOption<FilePath> restrictedRootPath, FSharpList<FileProviderInfo> aliases)
    {
        this.metadataType = metadataType;
        this.metadataId = metadataId;
        this.address = address;
        this.comparison = comparison;
        this.rootDirectory = rootDirectory;
        this.restrictedRootPath = restrictedRootPath;
        this.aliases = aliases;
    }

    public Type MetadataType => metadataType;
    public string MetadataId => metadataId;
    public Uri Address => address;
    public PathComparison Comparison => comparison;
    public FSharpOption<DirectoryInfo> RootDirectory => rootDirectory;
    public FSharpOption<FilePath> RestrictedRootPath => restrictedRootPath;
    public FSharpList<FileProviderInfo> Aliases => aliases;

    public override string ToString() => metadataId;
}
