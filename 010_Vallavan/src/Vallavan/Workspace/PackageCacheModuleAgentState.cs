/*
 * Two tagged unions describe a package cache module agent: its work state and, when that state is
 * Failed, the reason. Each value carries an integer tag that picks its case. The tag selects the
 * nested case class, indexes the caseNames table for ToString and Descriptor, and is checked first
 * in every equality test. Cases with no data (Initial, Ready, Stopped) are shared single
 * instances, while cases with data are made fresh by their New factory. Payload gathers a case's
 * data into an array so ToString, Equals and GetHashCode can treat all cases alike.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Workspace;

/// <summary>
/// The work state of a package cache module agent: not started, processing its package, ready (extracted and committed), failed, or stopped.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
public abstract partial class PackageCacheModuleAgentState : IEquatable<PackageCacheModuleAgentState>, IStructuralEquatable
{
    /// <summary>
    /// Equal to one of the Tags constants and used as an index into caseNames, so the order of
    /// cases, constants and names must agree.
    /// </summary>
    internal readonly int _tag;

    /// <summary>
    /// Internal, so types outside this assembly can't add cases.
    /// </summary>
    internal PackageCacheModuleAgentState(int _tag)
    {
        this._tag = _tag;
    }

    public int Tag => _tag;

    public static class Tags
    {
        public const int Initial = 0;
        public const int ProcessingPackage = 1;
        public const int Ready = 2;
        public const int Failed = 3;
        public const int Stopped = 4;
    }

    /// <summary>
    /// One shared instance serves every Initial value; Ready and Stopped follow the same pattern.
    /// </summary>
    internal static readonly PackageCacheModuleAgentState _unique_Initial = new _Initial();
    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static PackageCacheModuleAgentState Initial => _unique_Initial;
    public bool IsInitial => _tag == 0;

    [Serializable]
    public sealed class _Initial : PackageCacheModuleAgentState
    {
        internal _Initial() : base(0) { }
    }

    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static PackageCacheModuleAgentState NewProcessingPackage(PackageCacheProcessingStatus item) => new ProcessingPackage(item);
    public bool IsProcessingPackage => _tag == 1;

    [Serializable]
    public sealed class ProcessingPackage : PackageCacheModuleAgentState
    {
        internal readonly PackageCacheProcessingStatus item;
        internal ProcessingPackage(PackageCacheProcessingStatus item) : base(1)
        {
            this.item = item;
        }
        public PackageCacheProcessingStatus Item => item;
    }

    internal static readonly PackageCacheModuleAgentState _unique_Ready = new _Ready();
    [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
    public static PackageCacheModuleAgentState Ready => _unique_Ready;
    public bool IsReady => _tag == 2;

    [Serializable]
    public sealed class _Ready : PackageCacheModuleAgentState
    {
        internal _Ready() : base(2) { }
    }

    [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
    public static PackageCacheModuleAgentState NewFailed(PackageCacheModuleAgentFailure item) => new Failed(item);
    public bool IsFailed => _tag == 3;

    [Serializable]
    public sealed class Failed : PackageCacheModuleAgentState
    {
        internal readonly PackageCacheModuleAgentFailure item;
        internal Failed(PackageCacheModuleAgentFailure item) : base(3)
        {
            this.item = item;
        }
        public PackageCacheModuleAgentFailure Item => item;
    }

    internal static readonly PackageCacheModuleAgentState _unique_Stopped = new _Stopped();
    [CompilationMapping(SourceConstructFlags.UnionCase, 4)]
    public static PackageCacheModuleAgentState Stopped => _unique_Stopped;
    public bool IsStopped => _tag == 4;

    [Serializable]
    public sealed class _Stopped : PackageCacheModuleAgentState
    {
        internal _Stopped() : base(4) { }
    }

    /// <summary>
    /// Builds a new array on each read: one element for ProcessingPackage and Failed, none for the
    /// other cases.
    /// </summary>
    private object[] Payload => _tag switch
    {
        1 => new object[] { ((ProcessingPackage)this).item },
        3 => new object[] { ((Failed)this).item },
        _ => System.Array.Empty<object>(),
    };

    private static readonly string[] caseNames = { "Initial", "ProcessingPackage", "Ready", "Failed", "Stopped" };

    /// <summary>
    /// Ready prints as Ready. A Failed value prints as Failed, a space, then its failure's own
    /// ToString. A null payload prints as an empty string.
    /// </summary>
    public override string ToString() => Payload.Length == 0 ? caseNames[_tag] : caseNames[_tag] + " " + string.Join(" ", System.Linq.Enumerable.Select(Payload, p => p?.ToString()));

    public bool Equals(PackageCacheModuleAgentState obj, IEqualityComparer comp)
    {
        // Different tags end the check at once; equal tags mean both payload arrays have the same
        // length, which the loop below relies on.
        if (obj is null || _tag != obj._tag) return false;
        object[] a = Payload, b = obj.Payload;
        for (int i = 0; i < a.Length; i++)
            if (!LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, a[i], b[i])) return false;
        return true;
    }
    /// <summary>
    /// Plain Equals uses the ER comparer; the two-argument form lets a structural comparer supply
    /// its own rules for the payload.
    /// </summary>
    public bool Equals(PackageCacheModuleAgentState obj) => Equals(obj, LanguagePrimitives.GenericEqualityERComparer);
    public override bool Equals(object obj) => obj is PackageCacheModuleAgentState other && Equals(other);
    public bool Equals(object obj, IEqualityComparer comp) => obj is PackageCacheModuleAgentState other && Equals(other, comp);
    public int GetHashCode(IEqualityComparer comp)
    {
        // Seeds the hash with the tag, so a case with no payload hashes to its tag: Initial gives
        // 0, Ready 2, Stopped 4.
        int hash = _tag;
        // For each payload element, the running hash is shifted left 6 and right 2, and both
        // results are summed with the element's hash and a fixed constant. With one element, the
        // result depends on both the tag and that element's hash.
        foreach (object p in Payload) hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, p) + ((hash << 6) + (hash >> 2)));
        return hash;
    }
    public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    /// <summary>The state's case name, with the processing step or the failure where there is one.</summary>
    public string Descriptor => this switch
    {
        ProcessingPackage p => "ProcessingPackage(" + p.item.Descriptor + ")",
        Failed f => "Failed(" + f.item.Descriptor + ")",
        _ => caseNames[_tag],
    };

}

/// <summary>
/// Why a package cache module agent failed: opening the package, parsing its manifest, finding the cache entry polluted, committing the extraction, or anything else (Unknown).
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
public abstract partial class PackageCacheModuleAgentFailure : IEquatable<PackageCacheModuleAgentFailure>, IStructuralEquatable
{
    /// <summary>
    /// Tag for the failure cases, again matching Tags and indexing this union's caseNames.
    /// </summary>
    internal readonly int _tag;

    internal PackageCacheModuleAgentFailure(int _tag)
    {
        this._tag = _tag;
    }

    public int Tag => _tag;

    public static class Tags
    {
        public const int Unknown = 0;
        public const int OpenPackageError = 1;
        public const int ParsePackageManifestError = 2;
        public const int CachePollutionError = 3;
        public const int PackageCommitError = 4;
    }

    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static PackageCacheModuleAgentFailure NewUnknown(Exception item) => new Unknown(item);
    public bool IsUnknown => _tag == 0;

    [Serializable]
    public sealed class Unknown : PackageCacheModuleAgentFailure
    {
        internal readonly Exception item;
        internal Unknown(Exception item) : base(0)
        {
            this.item = item;
        }
        public Exception Item => item;
    }

    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static PackageCacheModuleAgentFailure NewOpenPackageError(Exception item) => new OpenPackageError(item);
    public bool IsOpenPackageError => _tag == 1;

    [Serializable]
    public sealed class OpenPackageError : PackageCacheModuleAgentFailure
    {
        internal readonly Exception item;
        internal OpenPackageError(Exception item) : base(1)
        {
            this.item = item;
        }
        public Exception Item => item;
    }

    [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
    public static PackageCacheModuleAgentFailure NewParsePackageManifestError(Exception item) => new ParsePackageManifestError(item);
    public bool IsParsePackageManifestError => _tag == 2;

    [Serializable]
    public sealed class ParsePackageManifestError : PackageCacheModuleAgentFailure
    {
        internal readonly Exception item;
        internal ParsePackageManifestError(Exception item) : base(2)
        {
            this.item = item;
        }
        public Exception Item => item;
    }

    [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
    public static PackageCacheModuleAgentFailure NewCachePollutionError(Exception item) => new CachePollutionError(item);
    public bool IsCachePollutionError => _tag == 3;

    [Serializable]
    public sealed class CachePollutionError : PackageCacheModuleAgentFailure
    {
        internal readonly Exception item;
        internal CachePollutionError(Exception item) : base(3)
        {
            this.item = item;
        }
        public Exception Item => item;
    }

    [CompilationMapping(SourceConstructFlags.UnionCase, 4)]
    public static PackageCacheModuleAgentFailure NewPackageCommitError(Exception item) => new PackageCommitError(item);
    public bool IsPackageCommitError => _tag == 4;

    [Serializable]
    public sealed class PackageCommitError : PackageCacheModuleAgentFailure
    {
        internal readonly Exception item;
        internal PackageCommitError(Exception item) : base(4)
        {
            this.item = item;
        }
        public Exception Item => item;
    }

    /// <summary>
    /// Each valid tag gives a one-element array holding the case's exception; the empty default is
    /// reached only by a tag outside 0 to 4.
    /// </summary>
    private object[] Payload => _tag switch
    {
        0 => new object[] { ((Unknown)this).item },
        1 => new object[] { ((OpenPackageError)this).item },
        2 => new object[] { ((ParsePackageManifestError)this).item },
        3 => new object[] { ((CachePollutionError)this).item },
        4 => new object[] { ((PackageCommitError)this).item },
        _ => System.Array.Empty<object>(),
    };

    /// <summary>
    /// In tag order, so caseNames[3] is CachePollutionError.
    /// </summary>
    private static readonly string[] caseNames = { "Unknown", "OpenPackageError", "ParsePackageManifestError", "CachePollutionError", "PackageCommitError" };

    public override string ToString() => Payload.Length == 0 ? caseNames[_tag] : caseNames[_tag] + " " + string.Join(" ", System.Linq.Enumerable.Select(Payload, p => p?.ToString()));

    /// <summary>The exception every case carries.</summary>
    public Exception Exception => (Exception)Payload[0];


    /// <summary>
    /// Compares the tag and the single exception through the comparer. Exception doesn't override
    /// Equals, so two failures of the same case match only when they hold the same exception
    /// object, unless the exception type overrides Equals.
    /// </summary>
    public bool Equals(PackageCacheModuleAgentFailure obj, IEqualityComparer comp) =>
        obj is not null && _tag == obj._tag && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, Payload[0], obj.Payload[0]);
    public bool Equals(PackageCacheModuleAgentFailure obj) => Equals(obj, LanguagePrimitives.GenericEqualityERComparer);
    public override bool Equals(object obj) => obj is PackageCacheModuleAgentFailure other && Equals(other);
    public bool Equals(object obj, IEqualityComparer comp) => obj is PackageCacheModuleAgentFailure other && Equals(other, comp);
    /// <summary>
    /// Delegates hashing to PackageCacheAgents.HashModuleFailure, passing the comparer, this value
    /// and null.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp) => global::Vallavan.Workspace.PackageCacheAgents.HashModuleFailure(comp, this, null);
    public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    /// <summary>
    /// Case name, a colon and the exception's message: a CachePollutionError holding an exception
    /// with message "bad hash" gives "CachePollutionError: bad hash". The state's Descriptor wraps
    /// that as "Failed(CachePollutionError: bad hash)". A null exception makes this throw.
    /// </summary>
    public string Descriptor => caseNames[_tag] + ": " + ((Exception)Payload[0]).Message;

}
