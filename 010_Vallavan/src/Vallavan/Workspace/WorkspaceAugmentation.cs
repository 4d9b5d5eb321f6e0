using System;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.FileSystem;

namespace Vallavan.Workspace;

/// <summary>
/// What the package cache settings add to a workspace: the files of package folders outside the
/// workspace (None when every folder lies inside it), and the package folders of each module.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed record WorkspaceAugmentation(FSharpOption<IFileProvider> FileProvider, FSharpFunc<FilePath, FSharpList<PackageCachePathResolution>> PackageCachePathResolver);
