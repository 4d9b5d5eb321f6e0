using System;
using Microsoft.FSharp.Core;
using Vallavan.FileSystem;

namespace Vallavan.Workspace;

public abstract partial class WorkspaceSourceRef
{
    /// <summary>The path the source was opened from; a bare file provider has none.</summary>
    public FSharpOption<FilePath> SourcePath => this switch
    {
        Directory directory => FSharpOption<FilePath>.Some(directory.Item),
        WorkspaceFile workspaceFile => FSharpOption<FilePath>.Some(workspaceFile.Item1),
        SinglePackage package => FSharpOption<FilePath>.Some(package.Item),
        SingleCompilationUnit unit => FSharpOption<FilePath>.Some(unit.Item2),
        _ => null,
    };

    /// <summary>The URI of the source's path, when the path is absolute.</summary>
    public FSharpOption<Uri> WorkspaceUri =>
        SourcePath is { Value: var path } && Uri.TryCreate(path.Name, UriKind.Absolute, out Uri uri)
            ? FSharpOption<Uri>.Some(uri)
            : null;

    /// <summary>The last segment of the source's path, e.g. "MyApp" for a folder /src/MyApp.</summary>
    public FSharpOption<string> ShortName =>
        SourcePath is { Value: var path } && System.IO.Path.GetFileName(path.Name.TrimEnd('/', '\\')) is { Length: > 0 } name
            ? FSharpOption<string>.Some(name)
            : null;
}
