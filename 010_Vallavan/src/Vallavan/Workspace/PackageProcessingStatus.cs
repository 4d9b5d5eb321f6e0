/*
 * Reports the stage reached while reading one package file, from start to the parsed manifest
 * outcome. Five of the cases are shared single instances. The last case, built by
 * NewParsingPackageManifestResult, carries either the parsed Module or the exception. Equality and
 * hashing work on the tag and the Payload array, which is empty except in the last case. The
 * status is also nested inside PackageCacheProcessingStatus.PackageProcessing.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Workspace;

/// <summary>
/// Where the reading of a package (.app) file stands: starting, seeking the zip header, searching for and extracting the manifest, parsing it, and the parsed module or the error.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
public abstract partial class PackageProcessingStatus : IEquatable<PackageProcessingStatus>, IStructuralEquatable
{
    /// <summary>
    /// The tag drives the casts in Payload, the caseNames index in ToString, and both equality and
    /// hashing. It must match the base(n) value in each subclass.
    /// </summary>
    internal readonly int _tag;

    internal PackageProcessingStatus(int _tag)
    {
        this._tag = _tag;
    }

    public int Tag => _tag;

    public static class Tags
    {
        public const int Starting = 0;
        public const int SeekingZipHeader = 1;
        public const int SearchingForPackageManifestFile = 2;
        public const int ExtracingPackageManifestFile = 3;
        public const int ParsingPackageManifest = 4;
        public const int ParsingPackageManifestResult = 5;
    }

    /// <summary>
    /// Because each payloadless case exists only once, any two values of that case are the same
    /// object and also compare equal by tag alone.
    /// </summary>
    internal static readonly PackageProcessingStatus _unique_Starting = new _Starting();
    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static PackageProcessingStatus Starting => _unique_Starting;
    public bool IsStarting => _tag == 0;

    [Serializable]
    public sealed class _Starting : PackageProcessingStatus
    {
        internal _Starting() : base(0) { }
    }

    internal static readonly PackageProcessingStatus _unique_SeekingZipHeader = new _SeekingZipHeader();
    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static PackageProcessingStatus SeekingZipHeader => _unique_SeekingZipHeader;
    public bool IsSeekingZipHeader => _tag == 1;

    [Serializable]
    public sealed class _SeekingZipHeader : PackageProcessingStatus
    {
        internal _SeekingZipHeader() : base(1) { }
    }

    internal static readonly PackageProcessingStatus _unique_SearchingForPackageManifestFile = new _SearchingForPackageManifestFile();
    [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
    public static PackageProcessingStatus SearchingForPackageManifestFile => _unique_SearchingForPackageManifestFile;
    public bool IsSearchingForPackageManifestFile => _tag == 2;

    [Serializable]
    public sealed class _SearchingForPackageManifestFile : PackageProcessingStatus
    {
        internal _SearchingForPackageManifestFile() : base(2) { }
    }

    internal static readonly PackageProcessingStatus _unique_ExtracingPackageManifestFile = new _ExtracingPackageManifestFile();
    [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
    public static PackageProcessingStatus ExtracingPackageManifestFile => _unique_ExtracingPackageManifestFile;
    public bool IsExtracingPackageManifestFile => _tag == 3;

    [Serializable]
    public sealed class _ExtracingPackageManifestFile : PackageProcessingStatus
    {
        internal _ExtracingPackageManifestFile() : base(3) { }
    }

    internal static readonly PackageProcessingStatus _unique_ParsingPackageManifest = new _ParsingPackageManifest();
    [CompilationMapping(SourceConstructFlags.UnionCase, 4)]
    public static PackageProcessingStatus ParsingPackageManifest => _unique_ParsingPackageManifest;
    public bool IsParsingPackageManifest => _tag == 4;

    [Serializable]
    public sealed class _ParsingPackageManifest : PackageProcessingStatus
    {
        internal _ParsingPackageManifest() : base(4) { }
    }

    [CompilationMapping(SourceConstructFlags.UnionCase, 5)]

    public static PackageProcessingStatus NewParsingPackageManifestResult(FSharpResult<Module, Exception> item) => new ParsingPackageManifestResult(item);
    public bool IsParsingPackageManifestResult => _tag == 5;

    [Serializable]
    public sealed class ParsingPackageManifestResult : PackageProcessingStatus
    {
        internal readonly FSharpResult<Module, Exception> item;
        internal ParsingPackageManifestResult(FSharpResult<Module, Exception> item) : base(5)
        {
            this.item = item;
        }
        public FSharpResult<Module, Exception> Item => item;
    }

    /// <summary>
    /// Only tag 5 has a payload. All other cases return an empty array, which Equals and
    /// GetHashCode loop over zero times.
    /// </summary>
    private object[] Payload => _tag switch
    {
        5 => new object[] { ((ParsingPackageManifestResult)this).item },
        _ => System.Array.Empty<object>(),
    };

    private static readonly string[] caseNames = { "Starting", "SeekingZipHeader", "SearchingForPackageManifestFile", "ExtracingPackageManifestFile", "ParsingPackageManifest", "ParsingPackageManifestResult" };

    public override string ToString() => Payload.Length == 0 ? caseNames[_tag] : caseNames[_tag] + " " + string.Join(" ", System.Linq.Enumerable.Select(Payload, p => p?.ToString()));

    /// <summary>
    /// Once the tags match, both Payload arrays have the same length, so indexing b[i] stays in
    /// range. Each element is then compared with the comparer given.
    /// </summary>
    public bool Equals(PackageProcessingStatus obj, IEqualityComparer comp)
    {
        if (obj is null || _tag != obj._tag) return false;
        object[] a = Payload, b = obj.Payload;
        for (int i = 0; i < a.Length; i++)
            if (!LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, a[i], b[i])) return false;
        return true;
    }
    public bool Equals(PackageProcessingStatus obj) => Equals(obj, LanguagePrimitives.GenericEqualityERComparer);
    public override bool Equals(object obj) => obj is PackageProcessingStatus other && Equals(other);
    public bool Equals(object obj, IEqualityComparer comp) => obj is PackageProcessingStatus other && Equals(other, comp);
    /// <summary>
    /// The hash starts from the tag, so a payloadless case hashes to its tag number, for example 1
    /// for SeekingZipHeader. For tag 5 with payload hash h, one pass gives -1640531527 + (h + (320
    /// + 1)).
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
        int hash = _tag;
        foreach (object p in Payload) hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, p) + ((hash << 6) + (hash >> 2)));
        return hash;
    }
    /// <summary>
    /// The parameterless overload uses GenericEqualityComparer, while the parameterless Equals uses
    /// the ER comparer. Payloads that those two comparers treat differently could break the usual
    /// hash rules.
    /// </summary>
    public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    /// <summary>The stage as text (see Typex_PackageProcessingStatuses.DescribeProcessingStatus).</summary>
    public string Descriptor => Typex_PackageProcessingStatuses.DescribeProcessingStatus(this);

}
