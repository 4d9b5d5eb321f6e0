/*
 * Identifies a version-control source as one of seven cases, each holding a single reference
 * string. The case number sits in a shared tag field set by each case's constructor. Equality
 * first requires the same tag and then defers to the shared comparers, and hashing goes through
 * the same comparers.
 */
using System;
using Microsoft.FSharp.Core;

namespace Vallavan.FileSystem;

/// <summary>
/// Where a file's content comes from under version control: a branch, a work tree, a stash, a
/// commit, a tree, a file or another tree entry, each named by its reference.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
public abstract class VersionInfo
{
    /// <summary>
    /// Tags run from 1 for Branch to 7 for OtherTreeEntry, and no case here uses 0.
    /// </summary>
    internal readonly int _tag;

    internal VersionInfo(int tag) { _tag = tag; }

    public int Tag => _tag;

    [Serializable]
    public sealed class Branch : VersionInfo { internal readonly string item; internal Branch(string item) : base(1) { this.item = item; } public string Item => item; }

    [Serializable]
    public sealed class WorkTree : VersionInfo { internal readonly string item; internal WorkTree(string item) : base(2) { this.item = item; } public string Item => item; }

    [Serializable]
    public sealed class Stash : VersionInfo { internal readonly string item; internal Stash(string item) : base(3) { this.item = item; } public string Item => item; }

    [Serializable]
    public sealed class Commit : VersionInfo { internal readonly string item; internal Commit(string item) : base(4) { this.item = item; } public string Item => item; }

    [Serializable]
    public sealed class Tree : VersionInfo { internal readonly string item; internal Tree(string item) : base(5) { this.item = item; } public string Item => item; }

    [Serializable]
    public sealed class File : VersionInfo { internal readonly string item; internal File(string item) : base(6) { this.item = item; } public string Item => item; }

    [Serializable]
    public sealed class OtherTreeEntry : VersionInfo { internal readonly string item; internal OtherTreeEntry(string item) : base(7) { this.item = item; } public string Item => item; }

    /// <summary>
    /// The tag test comes first, so a Branch and a Commit holding the same string are never equal.
    /// </summary>
    public override bool Equals(object obj) =>
        obj is VersionInfo other && _tag == other._tag && Comparisons.VersionInfoComparers.EquivalentVersionInfo(this, other, null);

    /// <summary>
    /// Hashing and Equals both go through VersionInfoComparers, so a change to one must still leave
    /// equal values with equal hashes.
    /// </summary>
    public override int GetHashCode() => Comparisons.VersionInfoComparers.HashVersionInfo(LanguagePrimitives.GenericEqualityComparer, this, null);
}
