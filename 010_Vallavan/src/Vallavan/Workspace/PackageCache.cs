/*
 * Offers package cache operations as F# async workflows, enumerables and async sequences. Most
 * public methods pass an object holding their arguments to the default async builder's Delay, so
 * no file, stream or archive is touched until the returned async is started, and each start runs
 * that object afresh. The enumerable and async-sequence methods likewise only build sequence
 * objects. Internal helpers adapt progress reporters, build symbol file names, and merge a
 * computation's outcome with that of a compensation step run after it, reporting through exactly
 * one of a success, error or cancel callback.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Threading;
using FSharp.Control;
using AsyncSeq = FSharp.Control.AsyncSeq;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Serilog;
using Vallavan.FileSystem;
using Vallavan.Basis;

namespace Vallavan.Workspace
{
    [RequireQualifiedAccess]
    public static partial class PackageCache
    {
        /// <summary>
        /// Expression-bodied, so each read fetches the current Trace from the package cache
        /// defaults instead of a value captured once.
        /// </summary>
        internal static ATrace trace => global::PackageCacheAsync.PackageCacheDefaults.Trace;

        /// <summary>
        /// The reporter returned is a Progress&lt;U&gt; whose handler is the Invoke of a
        /// ProgressMapper built from the original reporter and map. Progress&lt;U&gt; posts each
        /// report to the synchronization context captured when it is constructed, so handlers may
        /// run later and on another thread, not inline with Report.
        /// </summary>
        internal static IProgress<U> mapProgress<T, U>(IProgress<T> progress, FSharpFunc<U, T> map)
        {
            return new Progress<U>(new ProgressMapper<T, U>(progress, map).Invoke);
        }

        /// <summary>
        /// Every adapted reporter shares the one StatusMapper instance for the conversion between
        /// the two status types.
        /// </summary>
        internal static IProgress<PackageProcessingStatus> asPackageProcessingStatus(IProgress<PackageCacheProcessingStatus> progress)
        {
            return mapProgress<PackageCacheProcessingStatus, PackageProcessingStatus>(progress, StatusMapper.Instance);
        }

        /// <summary>
        /// Creates a mapping from package GUIDs to manifest paths.
        /// </summary>
        public static FSharpAsync<IMultiMap<Guid, Tuple<FilePath, Module>>> createPackageMapAsync(
            IFileProvider fileProvider,
            IProgress<Tuple<FilePath, ProgressIndex>> progress)
        {
            // The file provider is not scanned here; the builder object does the work each time
            // the returned async runs, reporting per-manifest progress through the given reporter.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<IMultiMap<Guid, Tuple<FilePath, Module>>>(
                new PackageMapBuilder(fileProvider, progress));
        }

        /// <summary>
        /// This method splits out all partitions of symbol objects into separate files.
        /// </summary>
        public static FSharpAsync<Unit> splitSymbolObjectsIntoSeparateFilesAsync(
            IFileProvider localFileProvider,
            FilePath globalScope,
            string symbolFileName,
            bool calculateProgress,
            FSharpFunc<PackageCacheProcessingStatus, FSharpAsync<Unit>> progress,
            ILogger logger)
        {
            // All arguments are captured for the split step; symbol files are written only when
            // the returned async runs, with progress sent through the async progress function.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(
                new SplitSymbolsStart(localFileProvider, globalScope, symbolFileName, calculateProgress, progress, logger));
        }

        public static FSharpAsync<Unit> saveCommitToStreamAsync(PackageCommit commit, Stream stream)
        {
            // Nothing is written to the stream until the returned async is started.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new CommitStreamSaver(commit, stream));
        }

        public static FSharpAsync<PackageCommit> loadCommitFromStreamAsync(Stream stream, ILogger logger)
        {
            // Reads the commit from the stream only when the returned async runs.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<PackageCommit>(new LoadCommitFromStream(stream));
        }

        public static FSharpAsync<FSharpResult<PackageCommit, Exception>> tryLoadCommitFromStreamAsync(Stream stream, ILogger logger)
        {
            // The result carries either the loaded commit or an Exception.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FSharpResult<PackageCommit, Exception>>(
                new LoadCommitWorkflow(stream, logger));
        }

        public static FSharpAsync<bool> commitPackageCacheAsync(CommitOptions options)
        {
            // The boolean produced when the workflow runs is whatever the commit workflow built
            // from the options yields.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<bool>(new CommitSpecificPackageWorkflow(options));
        }

        public static FSharpAsync<Unit> extractPackageArchiveAsync(
            ZipArchive packageArchive,
            IFileProvider targetFileProvider,
            FilePath targetDirectory,
            FSharpFunc<PackageCacheProcessingStatus, FSharpAsync<Unit>> progress,
            ILogger logger)
        {
            // Entries are extracted under the target directory through the given file provider
            // once the returned async runs.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(
                new ExtractPackageArchive(packageArchive, targetFileProvider, targetDirectory, progress, logger));
        }

        public static FSharpAsync<bool> extractAndCommitStagedAsync(
            StagedCommitOptions options,
            ZipArchive archive)
        {
            // Combines extraction of the archive with the staged commit described by the options,
            // in one deferred workflow yielding a boolean.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<bool>(new ExtractAndCommitStagedWorkflow(options, archive));
        }

        public static FSharpAsync<Unit> extractPackageStreamAsync(
            Stream packageStream,
            IFileProvider targetFileProvider,
            FilePath targetDirectory,
            FSharpFunc<PackageCacheProcessingStatus, FSharpAsync<Unit>> progress,
            ILogger logger)
        {
            // Like the archive variant, but starting from a raw package stream.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(
                new ExtractPackageStreamStep(packageStream, targetFileProvider, targetDirectory, progress, logger));
        }

        /// <summary>
        /// This method returns a list of compilation units from a package cache
        /// folder.
        /// </summary>
        public static FSharpAsync<Tuple<FSharpList<FilePath>, FSharpOption<CompilationUnitTypeUsage>>> listCompilationUnitFilesAsync(
            IFileProvider packageCacheFileProvider,
            FilePath searchPath,
            string agentDescriptor,
            ILogger logger)
        {
            // The result pairs the list of compilation unit paths found under the search path with
            // an optional type-usage value.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Tuple<FSharpList<FilePath>, FSharpOption<CompilationUnitTypeUsage>>>(
                new ListCompilationUnitFilesFunc(packageCacheFileProvider, searchPath, agentDescriptor, logger));
        }

        /// <summary>
        /// Find all manifests of packages in the cache folder.
        /// </summary>
        public static IEnumerable<FilePath> findPackageManifestPaths(IFileProvider cacheProvider, ILogger logger)
        {
            // Only the provider is supplied; every other constructor argument starts empty (nulls,
            // zero and a default FilePath), and the search itself lives in the returned sequence
            // object.
            return new FindManifestPathsSequence(cacheProvider, null, null, null, null, 0, default(FilePath));
        }

        public static FSharpAsync<FSharpResult<PackageCacheScanResult, Exception>> tryCreatePackageCacheResultAsync(
            IFileProvider cacheProvider,
            FilePath manifestPath,
            ILogger logger)
        {
            // The result carries either a scan result for that manifest or an Exception.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FSharpResult<PackageCacheScanResult, Exception>>(
                new TryCreatePackageCacheResultFunc(cacheProvider, manifestPath, logger));
        }

        public static IAsyncEnumerable<PackageCacheScanResult> scanPackageCacheAsync(
            IFileProvider cacheProvider,
            ILogger logger)
        {
            // AsyncSeq.delay defers building the scan sequence until a consumer starts iterating
            // it, and rebuilds it for each iteration.
            return AsyncSeq.delay<PackageCacheScanResult>(new ScanPackageCacheSequence(cacheProvider, logger));
        }

        /// <summary>
        /// The Unit argument is ignored; the name comes only from the current progress index, e.g.
        /// Index 7 gives "7.prism-symbol".
        /// </summary>
        internal static string BuildSymbolFileName(FSharpRef<ProgressIndex> progressIndex, Unit unit)
        {
            uint index = progressIndex.Value.Index;
            return string.Concat(index.ToString(), ".prism-symbol");
        }

        /// <summary>
        /// True only when every character passes CharFilter and the name has no "..". An empty name
        /// passes, because ForAll over no characters is true and "" contains no "..".
        /// </summary>
        internal static bool IsValidSymbolName(string name)
        {
            if (SeqModule.ForAll<char>(CharFilter.Instance, name))
            {
                return !name.Contains("..");
            }

            return false;
        }

        /// <summary>
        /// The usedNames dictionary is updated in place, so passing the same dictionary for every
        /// name keeps the names distinct. The key joins the type name and name. For type "T" and
        /// name "Foo": the first call stores 1 and yields "Foo.prism-symbol", the second stores 2
        /// and yields "Foo_2.prism-symbol". The final Replace collapses the doubled dot left by a
        /// name ending in ".", so "Foo." becomes "Foo.prism-symbol".
        /// </summary>
        internal static string MakeUniqueSymbolFileName(IDictionary<string, int> usedNames, string objectTypeName, string name)
        {
            string usedNamesKey = objectTypeName + name;
            string finalName;

            if (usedNames.ContainsKey(usedNamesKey))
            {
                int count = usedNames[usedNamesKey] + 1;
                usedNames[usedNamesKey] = count;
                finalName = name + "_" + count.ToString(CultureInfo.InvariantCulture);
            }
            else
            {
                usedNames[usedNamesKey] = 1;
                finalName = name;
            }

            return (finalName + ".prism-symbol").Replace("..", ".");
        }

        /// <summary>
        /// The compensation outcome is checked first and can override the computation's own result;
        /// the computation outcome is dispatched only when compensation succeeded. Exactly one
        /// callback runs.
        /// </summary>
        internal static void ResolveOutcomes<TSuccess, TError, TCancel, TCompensationError, TCompensationCancel>(
            FSharpChoice<TSuccess, TError, TCancel> computationOutcome,
            FSharpChoice<Unit, TCompensationError, TCompensationCancel> compensationOutcome,
            FSharpFunc<TSuccess, Unit> onSuccess,
            FSharpFunc<Exception, Unit> onError,
            FSharpFunc<TCancel, Unit> onCancel)
            where TError : Exception
            where TCompensationError : Exception
            where TCompensationCancel : Exception
        {
            // A cancelled compensation goes to onError, not onCancel, wrapped in a new Exception
            // with the cancellation as its inner exception.
            if (compensationOutcome is FSharpChoice<Unit, TCompensationError, TCompensationCancel>.Choice3Of3 compensationCancelled)
            {
                onError.Invoke(new Exception("Unexpected cancellation.", compensationCancelled.Item));
                return;
            }

            if (compensationOutcome is FSharpChoice<Unit, TCompensationError, TCompensationCancel>.Choice2Of3 compensationFailed)
            {
                // When both failed, the AggregateException lists the computation's error first and
                // the compensation's second. Otherwise the compensation error is reported alone,
                // even if the computation succeeded or was cancelled.
                if (computationOutcome is FSharpChoice<TSuccess, TError, TCancel>.Choice2Of3 computationFailed)
                    onError.Invoke(new AggregateException(new Exception[] { computationFailed.Item, compensationFailed.Item }));
                else
                    onError.Invoke(compensationFailed.Item);
                return;
            }

            // Reached only after a successful compensation, so the computation's own outcome
            // decides the callback.
            switch (computationOutcome)
            {
                case FSharpChoice<TSuccess, TError, TCancel>.Choice2Of3 failed:
                    onError.Invoke(failed.Item);
                    break;
                case FSharpChoice<TSuccess, TError, TCancel>.Choice3Of3 cancelled:
                    onCancel.Invoke(cancelled.Item);
                    break;
                case FSharpChoice<TSuccess, TError, TCancel>.Choice1Of3 succeeded:
                    onSuccess.Invoke(succeeded.Item);
                    break;
            }
        }

        /// <summary>
        /// Starts the compensation at once with StartWithContinuations, handing each of its three
        /// possible endings to a continuation object that also holds the computation outcome and
        /// all three callbacks. The null token option means the default cancellation token is used
        /// rather than any token of the computation.
        /// </summary>
        internal static void RunCompensation<TSuccess, TError, TCancel>(
            FSharpAsync<Unit> compensation,
            FSharpChoice<TSuccess, TError, TCancel> computationOutcome,
            FSharpFunc<TSuccess, Unit> onSuccess,
            FSharpFunc<Exception, Unit> onError,
            FSharpFunc<TCancel, Unit> onCancel)
            where TError : Exception
        {
            FSharpAsync.StartWithContinuations<Unit>(
                compensation,
                new OnSuccessContinuation<TSuccess, TError, TCancel>(computationOutcome, onSuccess, onError, onCancel),
                new OnErrorContinuation<TSuccess, TError, TCancel>(computationOutcome, onSuccess, onError, onCancel),
                new OnCancelContinuation<TSuccess, TError, TCancel>(computationOutcome, onSuccess, onError, onCancel),
                null);
        }

        /// <summary>
        /// Nothing runs here. The function returned takes the success, error and cancellation
        /// continuations as one tuple, the shape Async.FromContinuations accepts, and is built from
        /// the computation, compensation and token.
        /// </summary>
        internal static FSharpFunc<Tuple<FSharpFunc<Unit, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>>, Unit> PrepareCancellableComputation(
            FSharpAsync<Unit> computation,
            FSharpAsync<Unit> compensation,
            CancellationToken ct)
        {
            return new CompensationArgs(computation, compensation, ct);
        }

        /// <summary>
        /// Its body matches ResolveOutcomes case for case, so both resolve every pair of outcomes
        /// the same way, including the wrapping of a cancelled compensation and the
        /// AggregateException order.
        /// </summary>
        internal static void ResolveOutcomesChecked<TSuccess, TError, TCancel, TCompensationError, TCompensationCancel>(
            FSharpChoice<TSuccess, TError, TCancel> computationOutcome,
            FSharpChoice<Unit, TCompensationError, TCompensationCancel> compensationOutcome,
            FSharpFunc<TSuccess, Unit> onSuccess,
            FSharpFunc<Exception, Unit> onError,
            FSharpFunc<TCancel, Unit> onCancel)
            where TError : Exception
            where TCompensationError : Exception
            where TCompensationCancel : Exception
        {
            if (compensationOutcome is FSharpChoice<Unit, TCompensationError, TCompensationCancel>.Choice3Of3 compensationCancelled)
            {
                onError.Invoke(new Exception("Unexpected cancellation.", compensationCancelled.Item));
                return;
            }

            if (compensationOutcome is FSharpChoice<Unit, TCompensationError, TCompensationCancel>.Choice2Of3 compensationFailed)
            {
                if (computationOutcome is FSharpChoice<TSuccess, TError, TCancel>.Choice2Of3 computationFailed)
                    onError.Invoke(new AggregateException(new Exception[] { computationFailed.Item, compensationFailed.Item }));
                else
                    onError.Invoke(compensationFailed.Item);
                return;
            }

            switch (computationOutcome)
            {
                case FSharpChoice<TSuccess, TError, TCancel>.Choice2Of3 failed:
                    onError.Invoke(failed.Item);
                    break;
                case FSharpChoice<TSuccess, TError, TCancel>.Choice3Of3 cancelled:
                    onCancel.Invoke(cancelled.Item);
                    break;
                case FSharpChoice<TSuccess, TError, TCancel>.Choice1Of3 succeeded:
                    onSuccess.Invoke(succeeded.Item);
                    break;
            }
        }

        /// <summary>
        /// Same structure as RunCompensation, but the compensation's endings go to the TryFinally
        /// continuation objects; the null token option again selects the default cancellation
        /// token.
        /// </summary>
        internal static void RunCompensationWithFallback<TSuccess, TError, TCancel>(
            FSharpAsync<Unit> compensation,
            FSharpChoice<TSuccess, TError, TCancel> computationOutcome,
            FSharpFunc<TSuccess, Unit> onSuccess,
            FSharpFunc<Exception, Unit> onError,
            FSharpFunc<TCancel, Unit> onCancel)
            where TError : Exception
        {
            FSharpAsync.StartWithContinuations<Unit>(
                compensation,
                new TryFinallySuccess<TSuccess, TError, TCancel>(computationOutcome, onSuccess, onError, onCancel),
                new TryFinallyException<TSuccess, TError, TCancel>(computationOutcome, onSuccess, onError, onCancel),
                new TryFinallyCancel<TSuccess, TError, TCancel>(computationOutcome, onSuccess, onError, onCancel),
                null);
        }

        /// <summary>
        /// Same tuple-of-continuations shape as PrepareCancellableComputation, but backed by an
        /// AsyncRunWithContinuations object.
        /// </summary>
        internal static FSharpFunc<Tuple<FSharpFunc<Unit, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>>, Unit> PrepareCancellableComputationChecked(
            FSharpAsync<Unit> computation,
            FSharpAsync<Unit> compensation,
            CancellationToken ct)
        {
            return new AsyncRunWithContinuations(computation, compensation, ct);
        }
    }
}
