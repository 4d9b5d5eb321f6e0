using System;
using System.Threading.Tasks;
using Microsoft.FSharp.Core;
using Vallavan.FileSystem;

namespace Vallavan.Workspace;

/// <summary>
/// A pin on one cached package: while it is held the package is not wiped. Disposing it releases
/// the pin once, however often it is disposed.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.ObjectType)]
public sealed class PackageCachePackageHandle : IPackageCachePackageHandle
{
    internal readonly PackageCacheAgent agent;
    internal readonly FilePath localPath;
    internal readonly FSharpOption<string> holder;
    internal readonly Serilog.ILogger logger;
    internal int disposed;

    public PackageCachePackageHandle(PackageCacheAgent agent, FilePath localPath, FSharpOption<string> holder, Serilog.ILogger logger)
    {
        this.agent = agent;
        this.localPath = localPath;
        this.holder = holder;
        this.logger = logger;
    }

    public FilePath LocalPath => localPath;

    public ValueTask DisposeAsync() => PackageCacheAsync.PackageCacheAgentClosures.PackageReleaseStateMachine(this);
}
