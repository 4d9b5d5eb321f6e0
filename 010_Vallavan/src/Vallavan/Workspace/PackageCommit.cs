using System;
using System.Collections;
using App.PackageCacheMessages;
using Microsoft.FSharp.Core;

namespace Vallavan.Workspace;

/// <summary>
/// The commit record of a package extracted into the package cache (the cache entry's
/// ".prism-commit" file): the program version that wrote it, the package file's length (Sequence),
/// the commit time (CreatedAt), the package file's last write time (CommittedAt), the package
/// file's signature, the entry's folder (Name), the number of entries extracted (Revision), and the
/// module's id and version (Hash).
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class PackageCommit : IEquatable<PackageCommit>, IStructuralEquatable, IComparable<PackageCommit>, IComparable, IStructuralComparable
{
    public PackageCommit(Version version, long sequence, DateTimeOffset createdAt, DateTimeOffset committedAt, PackageSignature signature, string name, int revision, Guid id, string hash)
    {
        Version = version;
        Sequence = sequence;
        CreatedAt = createdAt;
        CommittedAt = committedAt;
        Signature = signature;
        Name = name;
        Revision = revision;
        Id = id;
        Hash = hash;
    }

    public Version Version { get; }
    public long Sequence { get; }
    public DateTimeOffset CreatedAt { get; }
    public DateTimeOffset CommittedAt { get; }
    public PackageSignature Signature { get; }
    public string Name { get; }
    public int Revision { get; }
    public Guid Id { get; }
    public string Hash { get; }

    /// <summary>The program version the commit was written by; AtOrBefore_2_1 when the commit file has none.</summary>
    public PackageCommitVersion CommitVersion => Version is null ? PackageCommitVersion.AtOrBefore_2_1 : PackageCommitVersion.NewAt(Version);

    public int CompareTo(PackageCommit obj) => obj is null ? 1 : PackageComparers.CompareCommitsByVersion(this, obj, null);
    public int CompareTo(object obj) => CompareTo((PackageCommit)obj);
    public int CompareTo(object obj, IComparer comp) => obj is null ? 1 : PackageComparers.CompareCommitsByVersionWithComparer(comp, this, (PackageCommit)obj, null);
    public bool Equals(PackageCommit obj) => obj is not null && PackageComparers.CommitsEqual(this, obj, null);
    public override bool Equals(object obj) => obj is PackageCommit other && Equals(other);
    public bool Equals(object obj, IEqualityComparer comp) => obj is PackageCommit other && PackageComparers.CommitsEqualWithComparer(this, other, comp, null);
    public override int GetHashCode() => PackageComparers.GetCommitHashCode(LanguagePrimitives.GenericEqualityComparer, this, null);
    public int GetHashCode(IEqualityComparer comp) => PackageComparers.GetCommitHashCode(comp, this, null);

    public override string ToString() => Name + " " + Hash + " (" + Signature + ")";
}
