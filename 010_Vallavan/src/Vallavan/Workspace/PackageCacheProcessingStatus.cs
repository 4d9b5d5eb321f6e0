/*
 * Tracks how far a package has got on its way into the package cache, as a closed set of cases
 * that share one integer tag. Each case is a sealed nested subclass whose constructor passes a
 * fixed tag to the base. The case with no payload is one shared instance, and every other case is
 * built through its New factory. The Is properties, Payload and the caseNames lookup in ToString
 * all branch on that tag. The first case wraps a PackageProcessingStatus, so one value can also
 * report the earlier, package-reading stages.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Basis;
using Vallavan.FileSystem;

namespace Vallavan.Workspace;

/// <summary>
/// Where the extraction of a package into the package cache stands: reading the package, the commit (or its failure), extracting its files (how many, then each with its progress), partitioning its symbol file, and mounted.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
public abstract partial class PackageCacheProcessingStatus
{
    /// <summary>
    /// Set once by the constructor and never changed afterwards. Every Is test, the Payload switch
    /// and the caseNames index trust this value to match the runtime subclass.
    /// </summary>
    internal readonly int _tag;

    /// <summary>
    /// The constructor is internal, so only the nested cases in this assembly can derive from the
    /// class. That keeps the set of cases closed.
    /// </summary>
    internal PackageCacheProcessingStatus(int _tag)
    {
        this._tag = _tag;
    }

    public int Tag => _tag;

    /// <summary>
    /// Each constant must equal the base(n) argument of its case and the position of its name in
    /// caseNames. Renumbering one without the others breaks the casts in Payload and the text from
    /// ToString.
    /// </summary>
    public static class Tags
    {
        public const int PackageProcessing = 0;
        public const int PackageTransactionCommit = 1;
        public const int ExtractingPackageFiles = 2;
        public const int ExtractingPackageFile = 3;
        public const int PartitioningSymbolFile = 4;
        public const int MountedPackage = 5;
    }

    /// <summary>
    /// The factory returns the base type, so callers test the case through Tag or the Is properties
    /// rather than through the subclass.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]

    public static PackageCacheProcessingStatus NewPackageProcessing(PackageProcessingStatus item) => new PackageProcessing(item);
    public bool IsPackageProcessing => _tag == 0;

    [Serializable]
    public sealed class PackageProcessing : PackageCacheProcessingStatus
    {
        internal readonly PackageProcessingStatus item;
        internal PackageProcessing(PackageProcessingStatus item) : base(0)
        {
            this.item = item;
        }
        public PackageProcessingStatus Item => item;
    }

    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]

    public static PackageCacheProcessingStatus NewPackageTransactionCommit(FSharpResult<PackageCommit, Exception> item) => new PackageTransactionCommit(item);
    public bool IsPackageTransactionCommit => _tag == 1;

    [Serializable]
    public sealed class PackageTransactionCommit : PackageCacheProcessingStatus
    {
        /// <summary>
        /// A failed commit is held as an Error value carrying its exception rather than thrown, so
        /// the failure travels through the status stream like any other stage.
        /// </summary>
        internal readonly FSharpResult<PackageCommit, Exception> item;
        internal PackageTransactionCommit(FSharpResult<PackageCommit, Exception> item) : base(1)
        {
            this.item = item;
        }
        public FSharpResult<PackageCommit, Exception> Item => item;
    }

    [CompilationMapping(SourceConstructFlags.UnionCase, 2)]

    public static PackageCacheProcessingStatus NewExtractingPackageFiles(int item) => new ExtractingPackageFiles(item);
    public bool IsExtractingPackageFiles => _tag == 2;

    [Serializable]
    public sealed class ExtractingPackageFiles : PackageCacheProcessingStatus
    {
        internal readonly int item;
        internal ExtractingPackageFiles(int item) : base(2)
        {
            this.item = item;
        }
        public int Item => item;
    }

    [CompilationMapping(SourceConstructFlags.UnionCase, 3)]

    public static PackageCacheProcessingStatus NewExtractingPackageFile(FilePath item1, ProgressIndex item2) => new ExtractingPackageFile(item1, item2);
    public bool IsExtractingPackageFile => _tag == 3;

    [Serializable]
    public sealed class ExtractingPackageFile : PackageCacheProcessingStatus
    {
        internal readonly FilePath item1;
        internal readonly ProgressIndex item2;
        internal ExtractingPackageFile(FilePath item1, ProgressIndex item2) : base(3)
        {
            this.item1 = item1;
            this.item2 = item2;
        }
        public FilePath Item1 => item1;
        public ProgressIndex Item2 => item2;
    }

    [CompilationMapping(SourceConstructFlags.UnionCase, 4)]

    public static PackageCacheProcessingStatus NewPartitioningSymbolFile(FilePath _objectPath, ProgressIndex item2) => new PartitioningSymbolFile(_objectPath, item2);
    public bool IsPartitioningSymbolFile => _tag == 4;

    [Serializable]
    public sealed class PartitioningSymbolFile : PackageCacheProcessingStatus
    {
        internal readonly FilePath _objectPath;
        internal readonly ProgressIndex item2;
        internal PartitioningSymbolFile(FilePath _objectPath, ProgressIndex item2) : base(4)
        {
            this._objectPath = _objectPath;
            this.item2 = item2;
        }
        public FilePath ObjectPath => _objectPath;
        public ProgressIndex Item2 => item2;
    }

    /// <summary>
    /// Created once when the type is initialised, and MountedPackage returns this same object each
    /// time it is read, so reporting this case allocates nothing.
    /// </summary>
    internal static readonly PackageCacheProcessingStatus _unique_MountedPackage = new _MountedPackage();
    [CompilationMapping(SourceConstructFlags.UnionCase, 5)]
    public static PackageCacheProcessingStatus MountedPackage => _unique_MountedPackage;
    public bool IsMountedPackage => _tag == 5;

    [Serializable]
    public sealed class _MountedPackage : PackageCacheProcessingStatus
    {
        internal _MountedPackage() : base(5) { }
    }

    /// <summary>
    /// Builds a new array on every call. The casts rely on the tag matching the subclass.
    /// MountedPackage (tag 5) falls to the empty array, which makes ToString print the bare case
    /// name.
    /// </summary>
    private object[] Payload => _tag switch
    {
        0 => new object[] { ((PackageProcessing)this).item },
        1 => new object[] { ((PackageTransactionCommit)this).item },
        2 => new object[] { ((ExtractingPackageFiles)this).item },
        3 => new object[] { ((ExtractingPackageFile)this).item1, ((ExtractingPackageFile)this).item2 },
        4 => new object[] { ((PartitioningSymbolFile)this)._objectPath, ((PartitioningSymbolFile)this).item2 },
        _ => System.Array.Empty<object>(),
    };

    private static readonly string[] caseNames = { "PackageProcessing", "PackageTransactionCommit", "ExtractingPackageFiles", "ExtractingPackageFile", "PartitioningSymbolFile", "MountedPackage" };

    /// <summary>
    /// An ExtractingPackageFiles value holding 3 prints as "ExtractingPackageFiles 3", and
    /// MountedPackage prints as "MountedPackage". A null payload element is passed to Join as null
    /// and adds nothing between the spaces.
    /// </summary>
    public override string ToString() => Payload.Length == 0 ? caseNames[_tag] : caseNames[_tag] + " " + string.Join(" ", System.Linq.Enumerable.Select(Payload, p => p?.ToString()));


    /// <summary>
    /// The readable text comes from Typex_PackageProcessingStatuses.DescribeCacheStatus, not from
    /// ToString.
    /// </summary>
    public string Descriptor => Typex_PackageProcessingStatuses.DescribeCacheStatus(this);

    /// <summary>
    /// Two values with different tags are unequal without looking at their payloads, and a null
    /// argument is never equal. For the same tag, the payload check is left to
    /// PackageComparers.ProcessingStatusEquals.
    /// </summary>
    public bool Equals(PackageCacheProcessingStatus obj) => obj is not null && _tag == obj._tag && App.PackageCacheMessages.PackageComparers.ProcessingStatusEquals(this, obj, null);
    public override bool Equals(object obj) => obj is PackageCacheProcessingStatus other && Equals(other);
    /// <summary>
    /// The hash is produced by PackageComparers with the generic equality comparer, so any change
    /// to what ProcessingStatusEquals compares must be matched there.
    /// </summary>
    public override int GetHashCode() => App.PackageCacheMessages.PackageComparers.GetProcessingStatusHashCode(LanguagePrimitives.GenericEqualityComparer, this, null);

}
