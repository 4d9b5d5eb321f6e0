/*
 * Describes a workspace load with three immutable record types. PackageExtraction pairs a
 * package's progress with a weight. LoadProgress pairs a stage with an overall fraction and
 * optional detail text, and its factories place each stage in a fixed band of 0.0 to 1.0.
 * ExtractingPackages folds a sequence of PackageExtraction values into one weighted ProgressIndex
 * before mapping it into that band. The first two types compare, hash and test equality field by
 * field; WorkspaceDiscoveryOptions only carries the settings a load runs with and formats itself.
 */
namespace Vallavan.Workspace
{
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Serilog;
using IcedTasks;
using Vallavan.Basis;
using Vallavan.FileSystem;

/// <summary>
/// A package's extraction progress and its weight in the extraction total.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class PackageExtraction : 
    IEquatable<PackageExtraction>,
    IStructuralEquatable,
    IComparable<PackageExtraction>,
    IComparable,
    IStructuralComparable
{
    /// <summary>
    /// Backing field for Progress; the first key in ordering and equality.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly ProgressIndex progressIndex;

    /// <summary>
    /// Backing field for Weight; unsigned, so it is never negative, and it only breaks ties after
    /// progress.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly uint packageWeight;

/// <summary>
/// Completed work versus the announced total.
/// </summary>
    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public ProgressIndex Progress
    {
        [DebuggerNonUserCode]
        get
        {
            return this.progressIndex;
        }
    }

/// <summary>
/// The package's weight in the extraction total.
/// </summary>
    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public uint Weight
    {
        [DebuggerNonUserCode]
        get
        {
            return this.packageWeight;
        }
    }

/// <summary>
/// Stores both values as given with no validation; a weight of zero is accepted here and raised to
/// one only inside LoadProgress.ExtractingPackages.
/// </summary>
[DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(PackageExtraction))]
    public PackageExtraction(ProgressIndex progress, uint weight)
    {
        this.progressIndex = progress;
        this.packageWeight = weight;
    }

    /// <summary>
    /// Uses the F# "%+A" structured format, so the text lists the record's fields and values.
    /// </summary>
    public override string ToString()
    {
        return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<PackageExtraction, string>>(new PrintfFormat<FSharpFunc<PackageExtraction, string>, Unit, string, string, PackageExtraction>("%+A")).Invoke(this);
    }

    /// <summary>
    /// Orders by progress first and by weight only when the progress values compare equal; a null
    /// argument sorts before any instance, so the result is 1.
    /// </summary>
    public int CompareTo(PackageExtraction? obj)
    {
        if(this is object)
        {
            if(obj is object)
            {
                int c;
                {
                    c = this.progressIndex.CompareTo(obj.progressIndex);
                    if(0 != c)
                    {
                        return c;
                    }
                }
                {
                    // The weights are compared rather than subtracted, because subtracting
                    // unsigned values would wrap around. For weights 3 and 7 the expression gives
                    // 0 - 1 = -1, and for equal weights it gives 0.
                    uint item = this.packageWeight;
                    uint item2 = obj.packageWeight;
                    return (item > item2 ? 1 : 0) - (item < item2 ? 1 : 0);
                }
            }
            else
            {
                return 1;
            }
        }
        else
        {
            if(obj is object)
            {
                return -1;
            }
            else
            {
                return 0;
            }
        }
    }

    /// <summary>
    /// Casts and delegates to the typed overload, so an argument of another type throws
    /// InvalidCastException instead of returning a result.
    /// </summary>
    public int CompareTo(object? obj)
    {
        return this.CompareTo((PackageExtraction?)obj);
    }

    /// <summary>
    /// Same ordering as the typed overload; comp is not passed on, so progress is compared with its
    /// own CompareTo. obj must be null or a PackageExtraction, or the cast throws.
    /// </summary>
    public int CompareTo(object obj, IComparer comp)
    {
        PackageExtraction? obj2 = (PackageExtraction?)obj;
        if(this is object)
        {
            if(obj is object)
            {
                int c;
                {
                    c = this.progressIndex.CompareTo(obj2.progressIndex);
                    if(0 != c)
                    {
                        return c;
                    }
                }
                {
                    uint item = this.packageWeight;
                    uint item2 = obj2.packageWeight;
                    return (item > item2 ? 1 : 0) - (item < item2 ? 1 : 0);
                }
            }
            else
            {
                return 1;
            }
        }
        else
        {
            if(obj is object)
            {
                return -1;
            }
            else
            {
                return 0;
            }
        }
    }

    /// <summary>
    /// Mixes the weight first and then the progress hash into a running value, shifting the
    /// previous value left by 6 and right by 2 each time. Because res starts at 0, the first step
    /// reduces to the constant plus the weight. comp is not used.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
        if(this is object)
        {
            {
                int res = 0;
                {
                    res = -1640531527 + (int)this.packageWeight + ((res << 6) + (res >> 2));
                }
                {
                    res = -1640531527 + this.progressIndex.GetHashCode() + ((res << 6) + (res >> 2));
                }
                return res;
            }
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// Routes through the comparer overload so both hash paths give the same value.
    /// </summary>
    public sealed override int GetHashCode()
    {
        return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// Equal only when the progress values are equal and the weights match exactly; comp is ignored
    /// and progress uses its own Equals.
    /// </summary>
    public bool Equals(PackageExtraction? obj, IEqualityComparer comp)
    {
        if(this is object)
        {
            if(obj is object)
            {
                if(this.progressIndex.Equals(obj.progressIndex))
                {
                    return this.packageWeight == obj.packageWeight;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }
        else
        {
            return !(obj is object);
        }
    }

    /// <summary>
    /// Any argument that is not a PackageExtraction, null included, yields false rather than
    /// throwing.
    /// </summary>
    public bool Equals(object? obj, IEqualityComparer comp)
    {
        PackageExtraction? other = obj as PackageExtraction;
        if(other is object)
        {
            return this.Equals(other, comp);
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Same field-by-field test as the comparer overload, so both equality paths agree.
    /// </summary>
    public bool Equals(PackageExtraction? obj)
    {
        if(this is object)
        {
            if(obj is object)
            {
                if(this.progressIndex.Equals(obj.progressIndex))
                {
                    return this.packageWeight == obj.packageWeight;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }
        else
        {
            return !(obj is object);
        }
    }

    /// <summary>
    /// Returns false for null or a different type, then defers to the typed Equals.
    /// </summary>
    public sealed override bool Equals(object? obj)
    {
        PackageExtraction? other = obj as PackageExtraction;
        if(other is object)
        {
            return this.Equals(other);
        }
        else
        {
            return false;
        }
    }
}

/// <summary>
/// Snapshot of a workspace load: which stage it is in, how far along the whole load is, and
/// optional text for a sub-step. Build it through the static factories, which keep the fraction
/// consistent with the stage.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class LoadProgress : 
    IEquatable<LoadProgress>,
    IStructuralEquatable,
    IComparable<LoadProgress>,
    IComparable,
    IStructuralComparable
{
    /// <summary>
    /// Stage case carrying its own counters; the first key in ordering and equality.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly LoadStage loadStage;

    /// <summary>
    /// Overall position from 0.0 to 1.0 as set by the factories; the constructor does not clamp it.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly double loadFraction;

    /// <summary>
    /// Optional detail text; only BuildingIndex fills it, with the same value it stores in the
    /// stage.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly FSharpOption<string> detailMessage;

    /// <summary>
    /// The kind and magnitude of work in progress.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public LoadStage Stage
    {
        [DebuggerNonUserCode]
        get
        {
            return this.loadStage;
        }
    }

/// <summary>
/// Progress across the whole load, between 0.0 and 1.0.
/// </summary>
    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public double Fraction
    {
        [DebuggerNonUserCode]
        get
        {
            return this.loadFraction;
        }
    }

/// <summary>
/// A sub-step within a long phase, if any.
/// </summary>
    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public FSharpOption<string> Detail
    {
        [DebuggerNonUserCode]
        get
        {
            return this.detailMessage;
        }
    }

    /// <summary>
    /// Stores the three values unchanged; callers using it directly must keep the fraction within
    /// the band of the stage.
    /// </summary>
    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(LoadProgress))]
    public LoadProgress(LoadStage stage, double fraction, FSharpOption<string> detail)
    {
        this.loadStage = stage;
        this.loadFraction = fraction;
        this.detailMessage = detail;
    }

    public override string ToString()
    {
        return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<LoadProgress, string>>(new PrintfFormat<FSharpFunc<LoadProgress, string>, Unit, string, string, LoadProgress>("%+A")).Invoke(this);
    }

    public int CompareTo(LoadProgress? obj)
    {
        if(this is object)
        {
            if(obj is object)
            {
                int c;
                {
                    // Stage decides order first, through F# generic comparison of the stage cases.
                    c = this.loadStage.CompareTo(obj.loadStage, LanguagePrimitives.GenericComparer);
                    if(0 != c)
                    {
                        return c;
                    }
                }
                {
                    double item = this.loadFraction;
                    double item2 = obj.loadFraction;
                    // The first three tests cover ordinary numbers. Only when a NaN makes all of
                    // them false does the F# generic comparer decide the order.
                    c = (item < item2) ? -1 : ((item > item2) ? 1 : ((item == item2) ? 0 : LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<double>(LanguagePrimitives.GenericComparer, item, item2)));
                    if(0 != c)
                    {
                        return c;
                    }
                }
                // Last tie-breaker: the detail options compared generically, with None ordered
                // before Some.
                return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(LanguagePrimitives.GenericComparer, this.detailMessage, obj.detailMessage);
            }
            else
            {
                return 1;
            }
        }
        else
        {
            if(obj is object)
            {
                return -1;
            }
            else
            {
                return 0;
            }
        }
    }

    public int CompareTo(object? obj)
    {
        return this.CompareTo((LoadProgress?)obj);
    }

    /// <summary>
    /// Same ordering as the typed overload, but comp is passed to the stage, fraction and detail
    /// comparisons. obj must be null or a LoadProgress.
    /// </summary>
    public int CompareTo(object obj, IComparer comp)
    {
        LoadProgress? obj2 = (LoadProgress?)obj;
        if(this is object)
        {
            if(obj is object)
            {
                int c;
                {
                    c = this.loadStage.CompareTo(obj2.loadStage, comp);
                    if(0 != c)
                    {
                        return c;
                    }
                }
                {
                    double item = this.loadFraction;
                    double item2 = obj2.loadFraction;
                    c = (item < item2) ? -1 : ((item > item2) ? 1 : ((item == item2) ? 0 : LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<double>(comp, item, item2)));
                    if(0 != c)
                    {
                        return c;
                    }
                }
                return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(comp, this.detailMessage, obj2.detailMessage);
            }
            else
            {
                return 1;
            }
        }
        else
        {
            if(obj is object)
            {
                return -1;
            }
            else
            {
                return 0;
            }
        }
    }

    /// <summary>
    /// Hashes in reverse field order, detail then fraction then stage, each step mixing the running
    /// value with the same shift pattern used by PackageExtraction.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
        if(this is object)
        {
            {
                int res = 0;
                {
                    res = -1640531527 + LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<string>>(comp, this.detailMessage) + ((res << 6) + (res >> 2));
                }
                {
                    res = -1640531527 + LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<double>(comp, this.loadFraction) + ((res << 6) + (res >> 2));
                }
                {
                    res = -1640531527 + this.loadStage.GetHashCode(comp) + ((res << 6) + (res >> 2));
                }
                return res;
            }
        }
        else
        {
            return 0;
        }
    }

    public sealed override int GetHashCode()
    {
        return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// Compares the fraction with plain ==, so two NaN fractions count as unequal here, whereas the
    /// parameterless Equals treats them as equal.
    /// </summary>
    public bool Equals(LoadProgress? obj, IEqualityComparer comp)
    {
        if(this is object)
        {
            if(obj is object)
            {
                if(this.loadStage.Equals(obj.loadStage, comp))
                {
                    if(this.loadFraction == obj.loadFraction)
                    {
                        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<string>>(comp, this.detailMessage, obj.detailMessage);
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }
        else
        {
            return !(obj is object);
        }
    }

    public bool Equals(object? obj, IEqualityComparer comp)
    {
        LoadProgress? other = obj as LoadProgress;
        if(other is object)
        {
            return this.Equals(other, comp);
        }
        else
        {
            return false;
        }
    }

/// <summary>
/// Status before anything has been catalogued.
/// </summary>
    public static LoadProgress Discovering
    {
        get
        {
            // Each access builds a new instance; equality is structural, so comparing against it
            // with Equals still works.
            return new LoadProgress(LoadStage.Discovering, 0.0, null);
        }
    }
/// <summary>
/// Catalogued <paramref name="index"/> of <paramref name="total"/> modules within the discovering phase.
/// </summary>
    public static LoadProgress DiscoveringModules(int index, int total)
    {
        // Discovery uses the band 0.0 to 0.03. For 5 of 10 modules, 0.03 * 5 / 10 = 0.015. A total
        // below 1 is treated as 1, so total 0 never divides by zero. The ratio is not capped, so
        // an index above total goes past 0.03.
        return new LoadProgress(LoadStage.NewDiscoveringModules(index, total), 0.03 * (((double)index) / ((double)((total >= 1) ? (total) : (1)))), null);
    }
/// <summary>
/// Started extracting <paramref name="packages"/>.
/// </summary>
    public static LoadProgress ExtractingPackages(IEnumerable<PackageExtraction> packages)
    {
        // Materialises the sequence once, because it is walked twice: once to aggregate and once
        // to count completed packages.
        FSharpList<PackageExtraction> packageList = SeqModule.ToList<PackageExtraction>(packages);
        // Starts from 0 done out of a known total of 0, and each package's share is added to it.
        ProgressIndex aggregated = new ProgressIndex(0u, FSharpValueOption<uint>.NewValueSome(0u));
        foreach(PackageExtraction package in packageList)
        {
            // Every package counts for at least one unit, so a zero weight cannot make a package
            // vanish from the total.
            uint weight = Math.Max(1u, package.Weight);
            FSharpValueOption<uint> total = package.Progress.Total;
            uint scaled;
            // Scales progress into weight units, capping the index at the total. Example: weight
            // 10 at 3 of 4 gives 3 * 10 / 4 = 7 after integer division. The product is taken in
            // ulong so it cannot overflow uint. An unknown or zero total contributes 0 done.
            if(total.IsValueSome && total.Item > 0u)
            {
                scaled = (uint)((ulong)Math.Min(package.Progress.Index, total.Item) * (ulong)weight / total.Item);
            }
            else
            {
                scaled = 0u;
            }
            // Adds this package's scaled progress together with its weight as the total, so the
            // aggregate becomes a weighted sum across packages.
            aggregated = aggregated.Add(ProgressIndex.New(scaled, FSharpOption<uint>.Some(weight)));
        }
        // Counts the packages the completion predicate accepts, which gives the first counter of
        // the stage.
        int extractedPackagesCount = ListModule.Filter<PackageExtraction>((FSharpFunc<PackageExtraction, bool>)PackageCacheAsync.PackageExtractionFilters.CompletedExtractionPredicate.Instance, packageList).Length;
        // Extraction uses the band 0.05 to 0.10, scaled by the aggregate percentage. A zero
        // aggregated total gives 0.0 instead of asking Percentage. The stage records completed of
        // all packages alongside the weighted aggregate.
        return new LoadProgress(LoadStage.NewExtractingPackages(ProgressIndex.New((uint)extractedPackagesCount, FSharpOption<uint>.Some((uint)packageList.Length)), aggregated), 0.05 + 0.05 * ((aggregated.TotalOrZero == 0u) ? (0.0) : (aggregated.Percentage)), null);
    }
/// <summary>
/// Started resolving.
/// </summary>
    public static LoadProgress Resolving
    {
        get
        {
            // Resolving starts at 0.03, where the discovery band ends.
            return new LoadProgress(LoadStage.Resolving, 0.03, null);
        }
    }
/// <summary>
/// Resolved <paramref name="resolved"/> of <paramref name="total"/> modules within the resolving phase.
/// </summary>
    public static LoadProgress ResolvingModules(int resolved, int total)
    {
        // Resolution uses the band 0.03 to 0.05. For 3 of 4 modules, 0.03 + 0.02 * 0.75 = 0.045. A
        // total below 1 is treated as 1, and the ratio is not capped.
        return new LoadProgress(LoadStage.NewResolvingModules(resolved, total), 0.03 + 0.02 * (((double)resolved) / ((double)((total >= 1) ? (total) : (1)))), null);
    }
/// <summary>
/// Scanned <paramref name="index"/> of <paramref name="total"/>.
/// </summary>
    public static LoadProgress Scanning(int index, int total)
    {
        // The fraction stays at 0.1 whatever the counts; index and total are kept only in the
        // stage.
        return new LoadProgress(LoadStage.NewScanning(index, total), 0.1, null);
    }
/// <summary>
/// Indexed <paramref name="index"/> of <paramref name="total"/>; partial progress within indexing.
/// </summary>
    public static LoadProgress Indexing(int index, int total)
    {
        // Indexing covers 0.1 to 0.9 and is the only factory here that caps its ratio at 1. For 50
        // of 200, 0.1 + 0.8 * 0.25 = 0.3. An index past total stays at 0.9.
        return new LoadProgress(LoadStage.NewIndexing(index, total), 0.1 + 0.8 * Math.Min(1.0, ((double)index) / ((double)((total >= 1) ? (total) : (1)))), null);
    }
/// <summary>
/// Building the index, within the given phase.
/// </summary>
    public static LoadProgress BuildingIndex(FSharpOption<string> phase)
    {
        // Fixed at 0.9, where indexing ends; the phase is stored both in the stage and as Detail.
        return new LoadProgress(LoadStage.NewBuildingIndex(phase), 0.9, phase);
    }
/// <summary>
/// Loaded.
/// </summary>
    public static LoadProgress Complete
    {
        get
        {
            // The only factory that reports the full 1.0.
            return new LoadProgress(LoadStage.Complete, 1.0, null);
        }
    }


    /// <summary>
    /// Unlike the comparer overload, two NaN fractions are equal here. The stage and detail checks
    /// use the default structural equality.
    /// </summary>
    public bool Equals(LoadProgress? obj)
    {
        if(this is object)
        {
            if(obj is object)
            {
                if(this.loadStage.Equals(obj.loadStage))
                {
                    if(this.loadFraction == obj.loadFraction || (double.IsNaN(this.loadFraction) && double.IsNaN(obj.loadFraction)))
                    {
                        return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<string>>(this.detailMessage, obj.detailMessage);
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }
        else
        {
            return !(obj is object);
        }
    }

    /// <summary>
    /// Returns false for null or a different type before delegating to the typed Equals.
    /// </summary>
    public sealed override bool Equals(object? obj)
    {
        LoadProgress? other = obj as LoadProgress;
        if(other is object)
        {
            return this.Equals(other);
        }
        else
        {
            return false;
        }
    }
}

/// <summary>
/// Options that scope and instrument a workspace load.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class WorkspaceDiscoveryOptions
{
    /// <summary>
    /// Which source to load; None is allowed and is passed on as is.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly FSharpOption<WorkspaceSourceRef> sourceReference;

    /// <summary>
    /// Reader for every file the load touches.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly IFileProvider fileSource;

    /// <summary>
    /// Agent queried when module names are resolved against packages.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly IPackageCacheAgent packageCacheAgent;

    /// <summary>
    /// Limit on how far package-to-package expansion goes.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly PackageResolutionDepth resolutionDepth;

    /// <summary>
    /// Flag that switches module resolution to the package cache.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly bool usesPackageCache;

    /// <summary>
    /// Function giving the candidate cache path resolutions for a file path; it may return an empty
    /// list.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly FSharpFunc<FilePath, FSharpList<PackageCachePathResolution>> cachePathResolver;

    /// <summary>
    /// Logger the load writes diagnostics to.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly ILogger diagnosticLog;

    /// <summary>
    /// When Some, the given Random shuffles discovery order; None keeps the natural order.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly FSharpOption<Random> discoveryRandomizer;

    /// <summary>
    /// Set of module formats the load is allowed to read.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly ModuleFormats acceptedFormats;

/// <summary>
/// The source reference to load, if any.
/// </summary>
    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public FSharpOption<WorkspaceSourceRef> SourceRef
    {
        [DebuggerNonUserCode]
        get
        {
            return this.sourceReference;
        }
    }

/// <summary>
/// File system the load reads from.
/// </summary>
    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public IFileProvider FileProvider
    {
        [DebuggerNonUserCode]
        get
        {
            return this.fileSource;
        }
    }

/// <summary>
/// Agent consulted for package-module resolution.
/// </summary>
    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public IPackageCacheAgent PackageCache
    {
        [DebuggerNonUserCode]
        get
        {
            return this.packageCacheAgent;
        }
    }

/// <summary>
/// Bounds package-to-package expansion depth.
/// </summary>
    [CompilationMapping(SourceConstructFlags.Field, 3)]
    public PackageResolutionDepth PackageResolutionDepth
    {
        [DebuggerNonUserCode]
        get
        {
            return this.resolutionDepth;
        }
    }

/// <summary>
/// Whether modules are resolved using the package cache.
/// </summary>
    [CompilationMapping(SourceConstructFlags.Field, 4)]
    public bool IsResolvingModulesUsingPackageCache
    {
        [DebuggerNonUserCode]
        get
        {
            return this.usesPackageCache;
        }
    }

/// <summary>
/// Maps a file path to the package cache path resolutions that may apply.
/// </summary>
    [CompilationMapping(SourceConstructFlags.Field, 5)]
    public FSharpFunc<FilePath, FSharpList<PackageCachePathResolution>> PackageCachePathResolver
    {
        [DebuggerNonUserCode]
        get
        {
            return this.cachePathResolver;
        }
    }

/// <summary>
/// Scoped logger for the load.
/// </summary>
    [CompilationMapping(SourceConstructFlags.Field, 6)]
    public ILogger Logger
    {
        [DebuggerNonUserCode]
        get
        {
            return this.diagnosticLog;
        }
    }

/// <summary>
/// Randomizes the discovery order when set.
/// </summary>
    [CompilationMapping(SourceConstructFlags.Field, 7)]
    public FSharpOption<Random> RandomizeDiscoveryOrder
    {
        [DebuggerNonUserCode]
        get
        {
            return this.discoveryRandomizer;
        }
    }

/// <summary>
/// The module formats this load accepts.
/// </summary>
    [CompilationMapping(SourceConstructFlags.Field, 8)]
    public ModuleFormats AcceptedModuleFormats
    {
        [DebuggerNonUserCode]
        get
        {
            return this.acceptedFormats;
        }
    }

/// <summary>
/// Stores all nine settings without checks; unlike the other two records, the type declares no
/// equality or ordering of its own.
/// </summary>
[DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(WorkspaceDiscoveryOptions))]
    public WorkspaceDiscoveryOptions(FSharpOption<WorkspaceSourceRef> sourceRef, IFileProvider fileProvider, IPackageCacheAgent packageCache, PackageResolutionDepth packageResolutionDepth, bool isResolvingModulesUsingPackageCache, FSharpFunc<FilePath, FSharpList<PackageCachePathResolution>> packageCachePathResolver, ILogger logger, FSharpOption<Random> randomizeDiscoveryOrder, ModuleFormats acceptedModuleFormats)
    {
        this.sourceReference = sourceRef;
        this.fileSource = fileProvider;
        this.packageCacheAgent = packageCache;
        this.resolutionDepth = packageResolutionDepth;
        this.usesPackageCache = isResolvingModulesUsingPackageCache;
        this.cachePathResolver = packageCachePathResolver;
        this.diagnosticLog = logger;
        this.discoveryRandomizer = randomizeDiscoveryOrder;
        this.acceptedFormats = acceptedModuleFormats;
    }

    /// <summary>
    /// Formats with the F# "%+A" structured printer, which lists every option field, including the
    /// function and logger values.
    /// </summary>
    public override string ToString()
    {
        return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<WorkspaceDiscoveryOptions, string>>(new PrintfFormat<FSharpFunc<WorkspaceDiscoveryOptions, string>, Unit, string, string, WorkspaceDiscoveryOptions>("%+A")).Invoke(this);
    }
}
}
