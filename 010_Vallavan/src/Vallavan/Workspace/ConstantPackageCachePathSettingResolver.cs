using System;
using Microsoft.FSharp.Core;
using Vallavan.FileSystem;

namespace Vallavan.Workspace;

/// <summary>
/// A setting resolver that answers one fixed setting for every module and for the workspace, so
/// no settings file is read.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.ObjectType)]
public sealed class ConstantPackageCachePathSettingResolver : IPackageCachePathSettingResolver
{
    internal readonly PackagePathSettingResolution resolution;

    public ConstantPackageCachePathSettingResolver(PackagePathSettingResolution resolution) => this.resolution = resolution;

    public static IPackageCachePathSettingResolver New(PackagePathSettingResolution resolution) => new ConstantPackageCachePathSettingResolver(resolution);

    public PackagePathSettingResolution ResolveSetting(FilePath modulePath) => resolution;

    public PackagePathSettingResolution ResolveWorkspaceLevelSetting() => resolution;
}
