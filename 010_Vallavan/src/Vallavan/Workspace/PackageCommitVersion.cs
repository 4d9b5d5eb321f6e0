using System;
using Microsoft.FSharp.Core;

namespace Vallavan.Workspace;

/// <summary>
/// The version of the program that committed a package to the cache: At(version) when the commit
/// file records it; commits written before versions were recorded count as AtOrBefore_2_1.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
public abstract class PackageCommitVersion
{
    public int Tag { get; }

    private PackageCommitVersion(int tag) { Tag = tag; }

    public static PackageCommitVersion NewAt(Version item) => new At(item);

    public static PackageCommitVersion AtOrBefore_2_1 { get; } = new _AtOrBefore_2_1();

    public bool IsAt => Tag == 0;

    public bool IsAtOrBefore_2_1 => Tag == 1;

    [Serializable]
    public sealed class At : PackageCommitVersion
    {
        internal readonly Version item;

        internal At(Version item) : base(0) { this.item = item; }

        public Version Item => item;
    }

    [Serializable]
    public sealed class _AtOrBefore_2_1 : PackageCommitVersion
    {
        internal _AtOrBefore_2_1() : base(1) { }
    }
}

/// <summary>The program versions that commit versions are compared against.</summary>
[CompilationMapping(SourceConstructFlags.Module)]
public static class PrismCommitVersions
{
    /// <summary>The version a commit without a recorded version is taken to come from.</summary>
    public static Version AtOrBefore_2_1 => global::PackageCacheAsync.PackageCacheDefaults.BaselineVersion;
}
