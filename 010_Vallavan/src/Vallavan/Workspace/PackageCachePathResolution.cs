using System;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.FileSystem;

namespace Vallavan.Workspace;

/// <summary>
/// Where a module's packages are looked for in the workspace: the module folder, the package
/// folder in the workspace's file provider, and the setting that named it.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed record PackageCachePathResolution(FilePath ModulePath, FilePath PackageCachePath, PackagePathSettingResolution ResolvedSetting);

/// <summary>
/// A package folder configured for a module, before it is placed in the workspace: a physical
/// folder anywhere on disk, or a virtual folder inside the module.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed record PackageCachePathMapping(FilePath ModulePath, ContextualFilePath Path, PackagePathSettingResolution ResolvedSetting);

/// <summary>A path on disk (Physical) or inside the workspace's file provider (Virtual).</summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
public abstract class ContextualFilePath
{
    internal ContextualFilePath() { }

    public abstract int Tag { get; }

    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static ContextualFilePath NewPhysical(FilePath item) => new Physical(item);

    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static ContextualFilePath NewVirtual(FilePath item) => new Virtual(item);

    public bool IsPhysical => Tag == 0;
    public bool IsVirtual => Tag == 1;

    public FilePath Item => this is Physical p ? p.item : ((Virtual)this).item;

    [Serializable]
    public sealed class Physical : ContextualFilePath
    {
        internal readonly FilePath item;
        internal Physical(FilePath item) { this.item = item; }
        public override int Tag => 0;
    }

    [Serializable]
    public sealed class Virtual : ContextualFilePath
    {
        internal readonly FilePath item;
        internal Virtual(FilePath item) { this.item = item; }
        public override int Tag => 1;
    }
}
