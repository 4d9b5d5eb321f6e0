using System;
using Microsoft.FSharp.Core;
using Vallavan.FileSystem;

namespace Vallavan.Workspace;

/// <summary>
/// One entry found in the package cache: its directory, the module its manifest describes, and its
/// commit marker, or why the marker could not be read (an entry without a readable commit was not
/// finished).
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class PackageCacheScanResult
{
    internal readonly FilePath directory;
    internal readonly Module module;
    internal readonly FSharpResult<PackageCommit, Exception> commit;

    public PackageCacheScanResult(FilePath directory, Module module, FSharpResult<PackageCommit, Exception> commit)
    {
        this.directory = directory;
        this.module = module;
        this.commit = commit;
    }

    /// <summary>The entry's directory in the cache.</summary>
    public FilePath PackagePath => directory;

    /// <summary>The module the entry's manifest describes.</summary>
    public Module PackageInfo => module;

    public FSharpResult<PackageCommit, Exception> Commit => commit;
}
