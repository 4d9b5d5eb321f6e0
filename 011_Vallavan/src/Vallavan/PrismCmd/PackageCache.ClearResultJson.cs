/*
 * Holds the JSON report of a package cache clear, made of one ClearResultJson with a list of
 * ClearedPackageJson records, along with F# async steps that open the shared package cache and
 * measure its size. OpenCacheAsync picks the cache root and attaches the cache.
 * StartAgentThenReturn then runs the agent's start computation, and CompletedHandleThunk with
 * SuccessContinuation hands back the handle and the default-root flag once that start has
 * finished. ComputeSizeAsync wraps a delayed FileSizeThunk in TryWithZeroThunk, so
 * ZeroOnExceptionHandler and ZeroSizeContinuation turn any failure into a size of 0.
 * PinOwnerFactory turns local pin holder strings into PinOwnerJson records.
 */
namespace Vallavan.PrismCmd;

using System;
using System.Collections;
using System.Diagnostics;
using System.Threading;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.FileSystem;
using Vallavan.Workspace;

public static partial class PackageCache {

    /// <summary>
    /// The JSON report of a package cache clear: the schema version, the cache location it ran
    /// against, whether it was a preview, the selection and outcome counts, the total reclaimed
    /// and one record per package.
    /// </summary>
    [Serializable]
    public sealed class ClearResultJson : IEquatable<ClearResultJson>, IStructuralEquatable {
        [DebuggerBrowsable (DebuggerBrowsableState.Never)]
        internal int outputVersion;
        [DebuggerBrowsable (DebuggerBrowsableState.Never)]
        internal string cachePath;
        [DebuggerBrowsable (DebuggerBrowsableState.Never)]
        internal bool isDefaultCachePath;
        /// <summary>
        /// Holds the constructor's dryRun argument and backs the DryRun property.
        /// </summary>
        [DebuggerBrowsable (DebuggerBrowsableState.Never)]
        internal bool dryRun2;
        [DebuggerBrowsable (DebuggerBrowsableState.Never)]
        internal int selectedCount;
        [DebuggerBrowsable (DebuggerBrowsableState.Never)]
        internal int removedCount;
        [DebuggerBrowsable (DebuggerBrowsableState.Never)]
        internal int skippedCount;
        [DebuggerBrowsable (DebuggerBrowsableState.Never)]
        internal int failedCount;
        [DebuggerBrowsable (DebuggerBrowsableState.Never)]
        internal long reclaimedBytes;
        /// <summary>
        /// An F# immutable list, so the report's package records cannot be added or removed after
        /// construction.
        /// </summary>
        [DebuggerBrowsable (DebuggerBrowsableState.Never)]
        internal FSharpList<ClearedPackageJson> packages;

        /// <summary>The schema version ("outputVersion").</summary>
        public int OutputVersion => outputVersion;

        /// <summary>The cache root the operation was performed against ("cachePath").</summary>
        public string CachePath => cachePath;

        /// <summary>True when "cachePath" is the default cache path ("isDefaultCachePath").</summary>
        public bool IsDefaultCachePath => isDefaultCachePath;

        /// <summary>True for a preview ("dryRun"); false for a real clear.</summary>
        public bool DryRun => dryRun2;

        /// <summary>How many entries matched the selection ("selectedCount").</summary>
        public int SelectedCount => selectedCount;

        /// <summary>How many entries were dropped ("removedCount").</summary>
        public int RemovedCount => removedCount;

        /// <summary>How many selected entries were skipped ("skippedCount").</summary>
        public int SkippedCount => skippedCount;

        /// <summary>How many failed to clear ("failedCount").</summary>
        public int FailedCount => failedCount;

        /// <summary>Total bytes reclaimed across all packages ("reclaimedBytes").</summary>
        public long ReclaimedBytes => reclaimedBytes;

        /// <summary>One record per selected entry ("packages").</summary>
        public FSharpList<ClearedPackageJson> Packages => packages;

        /// <summary>
        /// Tells the trimmer to keep every field and property of this type whenever the constructor
        /// is kept, so code that reads the members by reflection still finds them.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(
            System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields |
            System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields |
            System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties |
            System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties,
            typeof (ClearResultJson))]
        public ClearResultJson(int outputVersion, string cachePath, bool isDefaultCachePath, bool dryRun, int selectedCount, int removedCount, int skippedCount, int failedCount, long reclaimedBytes, FSharpList<ClearedPackageJson> packages) {
            // Each argument is stored as given, with no validation, so null strings or lists and
            // counts that do not add up pass straight through to the report.
            this.outputVersion = outputVersion;
            this.cachePath = cachePath;
            this.isDefaultCachePath = isDefaultCachePath;
            this.dryRun2 = dryRun;
            this.selectedCount = selectedCount;
            this.removedCount = removedCount;
            this.skippedCount = skippedCount;
            this.failedCount = failedCount;
            this.reclaimedBytes = reclaimedBytes;
            this.packages = packages;
        }

        /// <summary>
        /// Lists this object's members by name. The text is for reading, not for parsing.
        /// </summary>
        public override string ToString() =>
            $"ClearResultJson {{ OutputVersion = {this.OutputVersion}, CachePath = {this.CachePath}, IsDefaultCachePath = {this.IsDefaultCachePath}, DryRun = {this.DryRun}, SelectedCount = {this.SelectedCount}, RemovedCount = {this.RemovedCount}, SkippedCount = {this.SkippedCount}, FailedCount = {this.FailedCount}, ReclaimedBytes = {this.ReclaimedBytes}, Packages = {this.Packages} }}";

        /// <summary>
        /// The fields are never read here; ComputeClearResultHash does all the hashing with the
        /// given comparer.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp) => ComputeClearResultHash(comp, this, null);

        /// <summary>
        /// Passes F# generic equality as the comparer, so the plain hash and the comparer-based
        /// hash take the same path.
        /// </summary>
        public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

        /// <summary>
        /// A null argument gives false. Because outputVersion is checked first, reports with
        /// different schema versions are unequal without calling the helper. The helper compares
        /// every other field, so a field added to this class counts toward equality only if that
        /// helper compares it.
        /// </summary>
        public bool Equals(ClearResultJson obj, IEqualityComparer comp) =>
            obj != null && outputVersion == obj.outputVersion && ClearResultEqualsWithComparer(this, obj, comp, null);

        public bool Equals(object obj, IEqualityComparer comp) =>
            obj is ClearResultJson other && Equals(other, comp);

        /// <summary>
        /// Unlike the comparer overload above, this one leaves every field comparison,
        /// outputVersion included, to ClearResultEquals.
        /// </summary>
        public bool Equals(ClearResultJson obj) =>
            obj != null && ClearResultEquals(this, obj, null);

        /// <summary>
        /// Any object that is not a ClearResultJson, null included, is unequal.
        /// </summary>
        public override bool Equals(object obj) =>
            obj is ClearResultJson other && Equals(other);
    }

    /// <summary>
    /// One per-package cache-clear record in a <see cref="ClearResultJson"/>: the entry's
    /// identity, its outcome, the bytes it accounts for, its pin holders and any error.
    /// </summary>
    [Serializable]
    public sealed class ClearedPackageJson : IEquatable<ClearedPackageJson>, IStructuralEquatable {
        [DebuggerBrowsable (DebuggerBrowsableState.Never)]
        internal string cacheKey;
        [DebuggerBrowsable (DebuggerBrowsableState.Never)]
        internal string publisher;
        [DebuggerBrowsable (DebuggerBrowsableState.Never)]
        internal string name;
        [DebuggerBrowsable (DebuggerBrowsableState.Never)]
        internal string version;
        [DebuggerBrowsable (DebuggerBrowsableState.Never)]
        internal string outcome;
        [DebuggerBrowsable (DebuggerBrowsableState.Never)]
        internal long sizeInBytes;
        /// <summary>
        /// An array, so unlike the rest of the record its contents can be changed in place by
        /// whoever holds the reference.
        /// </summary>
        [DebuggerBrowsable (DebuggerBrowsableState.Never)]
        internal PinOwnerJson[] pinOwners;
        /// <summary>
        /// Null when there is no failure message.
        /// </summary>
        [DebuggerBrowsable (DebuggerBrowsableState.Never)]
        internal string error;

        /// <summary>The entry's cache key ("cacheKey").</summary>
        public string CacheKey => cacheKey;

        /// <summary>The publisher ("publisher").</summary>
        public string Publisher => publisher;

        /// <summary>The package name ("name").</summary>
        public string Name => name;

        /// <summary>The version ("version").</summary>
        public string Version => version;

        /// <summary>The per-package outcome ("outcome").</summary>
        public string Outcome => outcome;

        /// <summary>The bytes this entry accounts for ("sizeInBytes").</summary>
        public long SizeInBytes => sizeInBytes;

        /// <summary>The holders pinning this entry ("pinOwners").</summary>
        public PinOwnerJson[] PinOwners => pinOwners;

        /// <summary>The failure message, if any ("error").</summary>
        public string Error => error;

        [System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(
            System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields |
            System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields |
            System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties |
            System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties,
            typeof (ClearedPackageJson))]
        public ClearedPackageJson(string cacheKey, string publisher, string name, string version, string outcome, long sizeInBytes, PinOwnerJson[] pinOwners, string error) {
            // Like ClearResultJson, the arguments are stored unchecked, including a null pinOwners
            // array or error.
            this.cacheKey = cacheKey;
            this.publisher = publisher;
            this.name = name;
            this.version = version;
            this.outcome = outcome;
            this.sizeInBytes = sizeInBytes;
            this.pinOwners = pinOwners;
            this.error = error;
        }

        /// <summary>
        /// PinOwners is an array, so interpolation shows the array's type name rather than the
        /// owners it holds.
        /// </summary>
        public override string ToString() =>
            $"ClearedPackageJson {{ CacheKey = {this.CacheKey}, Publisher = {this.Publisher}, Name = {this.Name}, Version = {this.Version}, Outcome = {this.Outcome}, SizeInBytes = {this.SizeInBytes}, PinOwners = {this.PinOwners}, Error = {this.Error} }}";

        /// <summary>
        /// The fields are never read here; ComputeClearedPackageHash does all the hashing.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp) => ComputeClearedPackageHash(comp, this, null);

        public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

        /// <summary>
        /// Leaves every field comparison to ClearedPackageEqualsWithComparer, with no null check or
        /// short-cut of its own.
        /// </summary>
        public bool Equals(ClearedPackageJson obj, IEqualityComparer comp) =>
            ClearedPackageEqualsWithComparer(this, obj, comp, null);

        public bool Equals(object obj, IEqualityComparer comp) =>
            obj is ClearedPackageJson other && Equals(other, comp);

        /// <summary>
        /// The static string.Equals compares ordinally and treats two nulls as equal. The size must
        /// match exactly. The pin owner arrays use F# generic equality, which compares them element
        /// by element rather than by reference, so two separate arrays holding equal owners count
        /// as equal.
        /// </summary>
        public bool Equals(ClearedPackageJson obj) =>
            obj != null
            && string.Equals(cacheKey, obj.cacheKey)
            && string.Equals(publisher, obj.publisher)
            && string.Equals(name, obj.name)
            && string.Equals(version, obj.version)
            && string.Equals(outcome, obj.outcome)
            && sizeInBytes == obj.sizeInBytes
            && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<PinOwnerJson[]>(pinOwners, obj.pinOwners)
            && string.Equals(error, obj.error);

        public override bool Equals(object obj) =>
            obj is ClearedPackageJson other && Equals(other);
    }

    /// <summary>
    /// Resolves the package cache root (the override when present, otherwise the default root),
    /// attaches the shared cache there and starts its agent, yielding the handle and whether the
    /// default root was used.
    /// </summary>
    internal sealed class OpenCacheAsync : FSharpFunc<Unit, FSharpAsync<Tuple<SharedPackageCacheHandle, bool>>> {
        /// <summary>
        /// An F# option, where null stands for None, meaning no override.
        /// </summary>
        public FSharpOption<FilePath> cachePathOverride;
        public Serilog.ILogger logger;

        internal OpenCacheAsync(FSharpOption<FilePath> cachePathOverride, Serilog.ILogger logger) {
            this.cachePathOverride = cachePathOverride;
            this.logger = logger;
        }

        public override FSharpAsync<Tuple<SharedPackageCacheHandle, bool>> Invoke(Unit unitVar) {
            // With an override of Some "/tmp/c", def becomes ("/tmp/c", false), so an override is
            // never reported as the default root. Without one, both the root and the flag come
            // from resolveDefaultRoot.
            var def =
                cachePathOverride is null
                ? SharedPackageCache.resolveDefaultRoot(logger)
                : new Tuple<FilePath, bool>(cachePathOverride.Value, false);
            var isDefault = def.Item2;
            var root = def.Item1;
            // The cache is attached in asynchronous mode with the logger, as soon as Invoke runs
            // and before the returned computation is started.
            var handle = SharedPackageCache.attach(new SharedPackageCacheOptions(root, isDefault, Synchronicity.Asynchronous, logger));
            // This only builds the agent's start computation; the agent starts when
            // StartAgentThenReturn binds it.
            var computation = handle.Agent.StartAsync();
            // The caller gets a computation that yields the handle only after the agent start has
            // finished.
            return AsyncPrimitives.MakeAsync<Tuple<SharedPackageCacheHandle, bool>>(new StartAgentThenReturn(isDefault, handle, computation));
        }
    }

    /// <summary>
    /// Runs after the agent start and returns the handle and flag, in that order, as the result.
    /// </summary>
    internal sealed class CompletedHandleThunk : FSharpFunc<Unit, FSharpAsync<Tuple<SharedPackageCacheHandle, bool>>> {
        public bool isDefault;
        public SharedPackageCacheHandle handle;

        internal CompletedHandleThunk(bool isDefault, SharedPackageCacheHandle handle) {
            this.isDefault = isDefault;
            this.handle = handle;
        }

        public override FSharpAsync<Tuple<SharedPackageCacheHandle, bool>> Invoke(Unit _arg1) {
            // The tuple order is flipped here: def held (root, isDefault), but the result is
            // (handle, isDefault).
            var result = new Tuple<SharedPackageCacheHandle, bool>(handle, isDefault);
            return AsyncPrimitives.MakeAsync<Tuple<SharedPackageCacheHandle, bool>>(new SuccessContinuation(result));
        }
    }

    /// <summary>
    /// Finishes an async activation straight away with a precomputed value, so no further work is
    /// scheduled.
    /// </summary>
    internal sealed class SuccessContinuation : FSharpFunc<AsyncActivation<Tuple<SharedPackageCacheHandle, bool>>, AsyncReturn> {
        public Tuple<SharedPackageCacheHandle, bool> value;

        internal SuccessContinuation(Tuple<SharedPackageCacheHandle, bool> value) {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<Tuple<SharedPackageCacheHandle, bool>> ctxt) =>
            AsyncActivation<Tuple<SharedPackageCacheHandle, bool>>.Success(ctxt, value);
    }

    /// <summary>
    /// Sequences the agent start ahead of returning the handle.
    /// </summary>
    internal sealed class StartAgentThenReturn : FSharpFunc<AsyncActivation<Tuple<SharedPackageCacheHandle, bool>>, AsyncReturn> {
        public bool isDefault;
        public SharedPackageCacheHandle handle;
        public FSharpAsync<Unit> computation;

        internal StartAgentThenReturn(bool isDefault, SharedPackageCacheHandle handle, FSharpAsync<Unit> computation) {
            this.isDefault = isDefault;
            this.handle = handle;
            this.computation = computation;
        }

        /// <summary>
        /// Bind runs the start computation and calls CompletedHandleThunk only if it succeeds; if
        /// it throws, the exception goes to the caller's computation and no handle is returned.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<Tuple<SharedPackageCacheHandle, bool>> ctxt) =>
            AsyncPrimitives.Bind<Tuple<SharedPackageCacheHandle, bool>, Unit>(ctxt, computation, new CompletedHandleThunk(isDefault, handle));
    }

    /// <summary>Maps a local pin holder to its pin-owner record.</summary>
    internal sealed class PinOwnerFactory : FSharpFunc<string, PinOwnerJson> {
        internal PinOwnerFactory() {
        }

        /// <summary>
        /// The holder string fills both the second and the seventh argument, the first is the
        /// literal "local", and every other argument is null.
        /// </summary>
        public override PinOwnerJson Invoke(string holder) =>
            new PinOwnerJson("local", holder, null, null, (int?) null, (int?) null, holder, null, null);

        /// <summary>
        /// A shared instance works because the factory has no state.
        /// </summary>
        internal static readonly PinOwnerFactory Instance = new PinOwnerFactory();
    }

    /// <summary>
    /// Every exception is caught and none is logged. It always returns Some, which tells TryWith
    /// that the exception is handled and the computation should go on with 0.
    /// </summary>
    internal sealed class ZeroOnExceptionHandler : FSharpFunc<Exception, FSharpOption<FSharpAsync<long>>> {
        internal ZeroOnExceptionHandler() {
        }

        public override FSharpOption<FSharpAsync<long>> Invoke(Exception x) =>
            FSharpOption<FSharpAsync<long>>.Some(AsyncPrimitives.MakeAsync<long>(ZeroSizeContinuation.Instance));

        internal static readonly ZeroOnExceptionHandler Instance = new ZeroOnExceptionHandler();
    }

    /// <summary>
    /// Wraps a size computation so that failures become 0.
    /// </summary>
    internal sealed class TryWithZeroThunk : FSharpFunc<AsyncActivation<long>, AsyncReturn> {
        public FSharpAsync<long> computation;

        internal TryWithZeroThunk(FSharpAsync<long> computation) {
            this.computation = computation;
        }

        /// <summary>
        /// Any exception raised while the computation runs goes to ZeroOnExceptionHandler, which
        /// replaces it with 0.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<long> ctxt) =>
            AsyncPrimitives.TryWith<long>(ctxt, computation, ZeroOnExceptionHandler.Instance);
    }

    /// <summary>Measures the size of the agent's cache directory; a failure yields 0.</summary>
    internal sealed class ComputeSizeAsync : FSharpFunc<Unit, FSharpAsync<long>> {
        public IPackageCacheModuleAgent agent;

        internal ComputeSizeAsync(IPackageCacheModuleAgent agent) {
            this.agent = agent;
        }

        public override FSharpAsync<long> Invoke(Unit unitVar) {
            // Delay postpones the GetTotalSizeTask call until the computation runs, so an
            // exception thrown while that task is being created is also caught by the TryWith and
            // does not escape Invoke.
            var computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<long>(new FileSizeThunk(agent));
            // Because failures become 0, a caller cannot tell a failed measurement from an empty
            // cache directory, since both report 0.
            return AsyncPrimitives.MakeAsync<long>(new TryWithZeroThunk(computation));
        }
    }

    internal sealed class FileSizeThunk : FSharpFunc<Unit, FSharpAsync<long>> {
        public IPackageCacheModuleAgent agent;

        internal FileSizeThunk(IPackageCacheModuleAgent agent) {
            this.agent = agent;
        }

        /// <summary>
        /// Measures the agent's LocalPath through its FileProvider, passing no recursion depth and
        /// no cancellation token. A faulted task surfaces here as an exception.
        /// </summary>
        public override FSharpAsync<long> Invoke(Unit unitVar) =>
            FSharpAsync.AwaitTask<long>(global::Vallavan.FileSystem.Typex_IFileProvider.GetTotalSizeTask(
                agent.FileProvider,
                FSharpOption<FilePath>.Some(agent.LocalPath),
                FSharpOption<PathRecursionDepth>.None,
                FSharpOption<CancellationToken>.None));
    }

    internal sealed class ZeroSizeContinuation : FSharpFunc<AsyncActivation<long>, AsyncReturn> {
        internal ZeroSizeContinuation() {
        }

        /// <summary>
        /// Completes with 0 bytes, and this is the only result a failed measurement can have.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<long> ctxt) =>
            AsyncActivation<long>.Success(ctxt, 0L);

        /// <summary>
        /// A shared instance works because the continuation has no state.
        /// </summary>
        internal static readonly ZeroSizeContinuation Instance = new ZeroSizeContinuation();
    }
}
