/*
 * Extracts selected entries of a package zip archive into a target directory, using FSharpFunc
 * subclasses that the F# async primitives invoke. PackageExtractionWorkflow, given a cancellation
 * token, walks the archive entries one at a time through PackageEntryExtractor and then runs a
 * delayed finalize step. For each entry, the extractor writes only symbol-reference, manifest, AL
 * and XLIFF entries that stay inside the target directory, and it reports progress for every
 * entry. The progress, symbol-file and AL-unit ref cells are passed by reference to the extractor,
 * the entry writer and the finalize step, so all of them share one set of cells.
 * CancellationAwareStep and its helpers read the ambient async cancellation token and start a
 * computation with completion, error and cancel handlers, each of which is given the same
 * compensation async.
 */
using System;
using System.Collections.Generic;
using System.IO.Compression;
using System.Threading;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Serilog;
using Vallavan.Basis;
using Vallavan.FileSystem;

namespace Vallavan.Workspace;

public static partial class PackageCache
{
    /// <summary>
    /// Error continuation for a computation started by CancellableComputation3. It carries the
    /// compensation and the caller's three continuations so that a failure can be routed through
    /// StartWithCompensationAlt.
    /// </summary>
    internal sealed class ComputationErrorHandler : FSharpFunc<Exception, Unit>
    {
        /// <summary>
        /// All four fields come from the constructor; the same four values are also given to the
        /// cancel and completion handlers.
        /// </summary>
        public FSharpAsync<Unit> compensation;
        public FSharpFunc<Unit, Unit> onNext;
        public FSharpFunc<Exception, Unit> onError;
        public FSharpFunc<OperationCanceledException, Unit> onCancel;

        internal ComputationErrorHandler(
            FSharpAsync<Unit> compensation,
            FSharpFunc<Unit, Unit> onNext,
            FSharpFunc<Exception, Unit> onError,
            FSharpFunc<OperationCanceledException, Unit> onCancel)
        {
            this.compensation = compensation;
            this.onNext = onNext;
            this.onError = onError;
            this.onCancel = onCancel;
        }

        /// <summary>
        /// Wraps the exception as the second case of the three-way choice, so
        /// StartWithCompensationAlt can tell a failure apart from success and cancellation.
        /// </summary>
        public override Unit Invoke(Exception exn)
        {
            StartWithCompensationAlt<Unit, Exception, OperationCanceledException>(
                compensation,
                FSharpChoice<Unit, Exception, OperationCanceledException>.NewChoice2Of3(exn),
                onNext,
                onError,
                onCancel);
            // F# unit is represented as null in .NET, so returning null is how this returns unit.
            return null;
        }
    }

    /// <summary>
    /// Cancel continuation that mirrors ComputationErrorHandler but tags the outcome as the third
    /// choice case. This keeps cancellation distinct from ordinary errors when it is passed on with
    /// the compensation.
    /// </summary>
    internal sealed class ComputationCancelHandler : FSharpFunc<OperationCanceledException, Unit>
    {
        public FSharpAsync<Unit> compensation;
        public FSharpFunc<Unit, Unit> onNext;
        public FSharpFunc<Exception, Unit> onError;
        public FSharpFunc<OperationCanceledException, Unit> onCancel;

        internal ComputationCancelHandler(
            FSharpAsync<Unit> compensation,
            FSharpFunc<Unit, Unit> onNext,
            FSharpFunc<Exception, Unit> onError,
            FSharpFunc<OperationCanceledException, Unit> onCancel)
        {
            this.compensation = compensation;
            this.onNext = onNext;
            this.onError = onError;
            this.onCancel = onCancel;
        }

        public override Unit Invoke(OperationCanceledException exn)
        {
            StartWithCompensationAlt<Unit, Exception, OperationCanceledException>(
                compensation,
                FSharpChoice<Unit, Exception, OperationCanceledException>.NewChoice3Of3(exn),
                onNext,
                onError,
                onCancel);
            return null;
        }
    }

    /// <summary>
    /// Body handed to FromContinuations: it receives the outer async's success, error and cancel
    /// continuations as one tuple, and it starts the inner computation with handlers that know
    /// about them.
    /// </summary>
    internal sealed class CancellableComputation3
        : FSharpFunc<Tuple<FSharpFunc<Unit, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>>, Unit>
    {
        public FSharpAsync<Unit> computation;
        public FSharpAsync<Unit> compensation;
        public CancellationToken ct;

        internal CancellableComputation3(FSharpAsync<Unit> computation, FSharpAsync<Unit> compensation, CancellationToken ct)
        {
            this.computation = computation;
            this.compensation = compensation;
            this.ct = ct;
        }

        public override Unit Invoke(
            Tuple<FSharpFunc<Unit, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>> continuations)
        {
            var onNext = continuations.Item1;
            var onError = continuations.Item2;
            var onCancel = continuations.Item3;

            // Passing Some(ct) makes the inner computation run under the token captured by
            // CancellationAwareStep rather than the default token. Each of the three handlers gets
            // the compensation and all three outer continuations.
            FSharpAsync.StartWithContinuations<Unit>(
                computation,
                new CompletionContinuation(compensation, onNext, onError, onCancel),
                new ComputationErrorHandler(compensation, onNext, onError, onCancel),
                new ComputationCancelHandler(compensation, onNext, onError, onCancel),
                FSharpOption<CancellationToken>.Some(ct));
            return null;
        }
    }

    /// <summary>
    /// Second half of the token bind: once the current token is known, this produces an async that
    /// runs the computation and its compensation under that token.
    /// </summary>
    internal sealed class CompensatedComputation : FSharpFunc<CancellationToken, FSharpAsync<Unit>>
    {
        public FSharpAsync<Unit> computation;
        public FSharpAsync<Unit> compensation;

        internal CompensatedComputation(FSharpAsync<Unit> computation, FSharpAsync<Unit> compensation)
        {
            this.computation = computation;
            this.compensation = compensation;
        }

        public override FSharpAsync<Unit> Invoke(CancellationToken ct)
            => FSharpAsync.FromContinuations<Unit>(CreateCancellableContinuations(computation, compensation, ct));
    }

    /// <summary>
    /// Binds the token-reading async to the binder, so the binder receives the token value only
    /// when the workflow actually runs.
    /// </summary>
    internal sealed class CancellationTokenBinder2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<CancellationToken> computation;
        public FSharpFunc<CancellationToken, FSharpAsync<Unit>> binder;

        internal CancellationTokenBinder2(
            FSharpAsync<CancellationToken> computation,
            FSharpFunc<CancellationToken, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            => AsyncPrimitives.Bind<Unit, CancellationToken>(ctxt, computation, binder);
    }

    /// <summary>
    /// Entry point of the compensation pattern, invoked with unit. The resulting async first reads
    /// the running workflow's cancellation token and then starts the computation with handlers that
    /// carry the compensation.
    /// </summary>
    internal sealed class CancellationAwareStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpAsync<Unit> computation;
        public FSharpAsync<Unit> compensation;

        internal CancellationAwareStep(FSharpAsync<Unit> computation, FSharpAsync<Unit> compensation)
        {
            this.computation = computation;
            this.compensation = compensation;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // FSharpAsync.CancellationToken is an async that yields the token of whatever workflow
            // runs it, so the lookup happens at run time and not when this step is built.
            var getCancellationToken = FSharpAsync.CancellationToken;
            var binder = new CompensatedComputation(computation, compensation);
            return AsyncPrimitives.MakeAsync<Unit>(new CancellationTokenBinder2(getCancellationToken, binder));
        }
    }

    /// <summary>
    /// Periodic progress logger sharing the extraction progress cell with the entry extractor.
    /// </summary>
    internal sealed class ProgressReporter
    {
        public ILogger logger;
        public FSharpRef<ProgressIndex> packageExtractionProgress;
        public int total;

        public ProgressReporter(ILogger logger, FSharpRef<ProgressIndex> packageExtractionProgress, int total)
        {
            this.logger = logger;
            this.packageExtractionProgress = packageExtractionProgress;
            this.total = total;
        }

        /// <summary>
        /// The signature matches TimerCallback's, and the state argument is ignored.
        /// </summary>
        internal void Invoke(object state)
        {
            // Once the shared progress reports completion, later calls log nothing.
            if (!packageExtractionProgress.Value.HasCompleted)
                LogExtractionProgress(logger, total, packageExtractionProgress, null);
        }
    }

    /// <summary>
    /// Per-entry body of the extraction loop. It decides whether an entry is written, where it
    /// goes, and what progress is reported for it.
    /// </summary>
    internal sealed class PackageEntryExtractor : FSharpFunc<ZipArchiveEntry, FSharpAsync<Unit>>
    {
        public IFileProvider targetFileProvider;
        public FilePath targetDirectory;
        public FSharpFunc<PackageCacheProcessingStatus, FSharpAsync<Unit>> progress;
        public FSharpRef<ProgressIndex> packageExtractionProgress;
        /// <summary>
        /// The two flag cells are only forwarded to ZipEntryWriter here; they are not read or set
        /// in this class.
        /// </summary>
        public FSharpRef<bool> symbolFileWritten;
        public FSharpRef<bool> containsAlCompilationUnits;
        public CancellationToken cancellationToken;

        internal PackageEntryExtractor(
            IFileProvider targetFileProvider,
            FilePath targetDirectory,
            FSharpFunc<PackageCacheProcessingStatus, FSharpAsync<Unit>> progress,
            FSharpRef<ProgressIndex> packageExtractionProgress,
            FSharpRef<bool> symbolFileWritten,
            FSharpRef<bool> containsAlCompilationUnits,
            CancellationToken cancellationToken)
        {
            this.targetFileProvider = targetFileProvider;
            this.targetDirectory = targetDirectory;
            this.progress = progress;
            this.packageExtractionProgress = packageExtractionProgress;
            this.symbolFileWritten = symbolFileWritten;
            this.containsAlCompilationUnits = containsAlCompilationUnits;
            this.cancellationToken = cancellationToken;
        }

        public override FSharpAsync<Unit> Invoke(ZipArchiveEntry entry)
        {
            // The checks below and the target path all use the decoded name, so a traversal
            // segment hidden by encoding is still seen as "..".
            var name = Package.decodeUrlString(entry.FullName);

            var fileName = FileName.NewFile(targetDirectory.Combine(name));

            // Compares the whole decoded name, so only a root-level entry matches:
            // "SymbolReference.json" does, but "meta/SymbolReference.json" does not. By contrast,
            // the manifest check uses the last name and matches at any depth.
            var isSymbolReferencePath =
                string.Equals(
                    name,
                    "SymbolReference.json",
                    StringComparison.OrdinalIgnoreCase);

            var isAlPath = fileName.Path.HasExtension(".al", PathComparison.CaseInsensitive);

            // 'NavxManifest.xml' must always be written with package extraction in order to create a consistent app-cache.
            var isNavxManifest = fileName.Path.HasLastName("NavxManifest.xml", PathComparison.CaseInsensitive);

            var isXliffPath = fileName.Path.HasExtension(".xlf", PathComparison.CaseInsensitive);

            // Example: "src/Table.al" is kept as an AL file, "docs/readme.txt" is skipped because
            // it has none of the four kinds, and "../x.al" is rejected by the directory check even
            // though it is an AL file.
            var shouldExtract =
                StaysInsideTargetDirectory(name)
                && (isSymbolReferencePath || isNavxManifest || isXliffPath || isAlPath);

            // XLIFF entries are written to a path whose extension is changed to ".xlf.lz4"; every
            // other kept entry uses its decoded path unchanged.
            var targetFileName =
                isXliffPath
                    ? FileName.NewFile(fileName.Path.ChangeExtension(".xlf.lz4"))
                    : fileName;

            FSharpAsync<Unit> extractEntry;
            if (shouldExtract)
            {
                // Reads the progress cell's contents now, when this entry's async is built.
                // ZipEntryWriter receives the resulting async and decides when to run it.
                var reportExtracting =
                    progress.Invoke(
                        PackageCacheProcessingStatus.NewExtractingPackageFile(
                            targetFileName.Path,
                            packageExtractionProgress.contents));

                extractEntry =
                    AsyncPrimitives.MakeAsync<Unit>(
                        new ZipEntryWriter(
                            targetFileProvider,
                            symbolFileWritten,
                            containsAlCompilationUnits,
                            cancellationToken,
                            entry,
                            isSymbolReferencePath,
                            isAlPath,
                            isXliffPath,
                            targetFileName,
                            reportExtracting));
            }
            else
            {
                // Skipped entries get an async that completes at once with unit, so they still
                // flow into the progress step below.
                extractEntry = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }

            // Delay postpones building the report until it runs, which is after extraction. It is
            // told whether the entry was extracted and which target path was used.
            var reportProgress =
                ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(
                    new ReportExtractionProgress(progress, packageExtractionProgress, shouldExtract, targetFileName));

            // Runs extraction and then the progress report for this entry. If extraction fails,
            // the bind never reaches the report.
            return AsyncPrimitives.MakeAsync<Unit>(
                new SequencedAsyncStep(extractEntry, new ReturnedComputationStep(reportProgress)));
        }

        /// <summary>
        /// Rejects empty names, rooted names (as judged by the current platform) and any name
        /// containing a ".." segment, checking both slash styles. Example: "a/../../x" fails, while
        /// "a/..b" passes because "..b" is not exactly "..".
        /// </summary>
        private static bool StaysInsideTargetDirectory(string name)
        {
            if (string.IsNullOrEmpty(name) || System.IO.Path.IsPathRooted(name))
                return false;

            foreach (var segment in name.Split('/', '\\'))
            {
                if (segment == "..")
                    return false;
            }

            return true;
        }
    }

    /// <summary>
    /// Continuation that ignores its unit argument and returns a prebuilt async. It is used as the
    /// second part of a bind.
    /// </summary>
    internal sealed class ReturnComputation3 : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpAsync<Unit> computation2;

        internal ReturnComputation3(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar0) => computation2;
    }

    /// <summary>
    /// Runs computation1 and, only after it succeeds, calls part2 to obtain and run the next async.
    /// </summary>
    internal sealed class SequencedComputation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation1;
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        internal SequencedComputation(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            => AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
    }

    /// <summary>
    /// Top-level extraction run for one archive, started with the token that its entry writers
    /// receive.
    /// </summary>
    internal sealed class PackageExtractionWorkflow : FSharpFunc<CancellationToken, FSharpAsync<Unit>>
    {
        public ZipArchive packageArchive;
        public IFileProvider targetFileProvider;
        public FilePath targetDirectory;
        public FSharpFunc<PackageCacheProcessingStatus, FSharpAsync<Unit>> progress;
        public ILogger logger;
        public FSharpRef<ProgressIndex> packageExtractionProgress;
        public FSharpRef<bool> symbolFileWritten;
        public FSharpRef<bool> containsAlCompilationUnits;
        public int total;

        internal PackageExtractionWorkflow(
            ZipArchive packageArchive,
            IFileProvider targetFileProvider,
            FilePath targetDirectory,
            FSharpFunc<PackageCacheProcessingStatus, FSharpAsync<Unit>> progress,
            ILogger logger,
            FSharpRef<ProgressIndex> packageExtractionProgress,
            FSharpRef<bool> symbolFileWritten,
            FSharpRef<bool> containsAlCompilationUnits,
            int total)
        {
            this.packageArchive = packageArchive;
            this.targetFileProvider = targetFileProvider;
            this.targetDirectory = targetDirectory;
            this.progress = progress;
            this.logger = logger;
            this.packageExtractionProgress = packageExtractionProgress;
            this.symbolFileWritten = symbolFileWritten;
            this.containsAlCompilationUnits = containsAlCompilationUnits;
            this.total = total;
        }

        public override FSharpAsync<Unit> Invoke(CancellationToken cancellationToken)
        {
            // Entries are taken in archive order; the For loop processes them one at a time, so
            // each entry's progress and writes finish before the next entry starts.
            IEnumerable<ZipArchiveEntry> entries = packageArchive.Entries;

            // Every entry shares one extractor instance, and therefore the same ref cells and
            // token.
            var extractEntries =
                ExtraTopLevelOperators.DefaultAsyncBuilder.For<ZipArchiveEntry>(
                    entries,
                    new PackageEntryExtractor(
                        targetFileProvider,
                        targetDirectory,
                        progress,
                        packageExtractionProgress,
                        symbolFileWritten,
                        containsAlCompilationUnits,
                        cancellationToken));

            // Delay means the finalize workflow is created only when the sequence reaches it,
            // after every entry has been handled. It receives the same ref cells and the expected
            // total.
            var finalize =
                ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(
                    new PackageFinalizeWorkflow(
                        targetFileProvider,
                        targetDirectory,
                        progress,
                        logger,
                        packageExtractionProgress,
                        symbolFileWritten,
                        containsAlCompilationUnits,
                        total));

            // Extraction and finalize are chained by bind, so an exception in any entry skips
            // finalize.
            return AsyncPrimitives.MakeAsync<Unit>(
                new SequencedComputation(extractEntries, new ReturnComputation3(finalize)));
        }
    }

    internal sealed partial class PackageExtractionState : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public ZipArchive packageArchive;
        public IFileProvider targetFileProvider;
        public FilePath targetDirectory;
        public FSharpFunc<PackageCacheProcessingStatus, FSharpAsync<Unit>> progress;
        public ILogger logger;
        public FSharpRef<ProgressIndex> packageExtractionProgress;
        public FSharpRef<bool> symbolFileWritten;
        public FSharpRef<bool> containsAlCompilationUnits;
        public int total;
        /// <summary>
        /// An async that produces a cancellation token; apart from this, the fields mirror
        /// PackageExtractionWorkflow's captured values.
        /// </summary>
        public FSharpAsync<CancellationToken> computation;

        internal PackageExtractionState(
            ZipArchive packageArchive,
            IFileProvider targetFileProvider,
            FilePath targetDirectory,
            FSharpFunc<PackageCacheProcessingStatus, FSharpAsync<Unit>> progress,
            ILogger logger,
            FSharpRef<ProgressIndex> packageExtractionProgress,
            FSharpRef<bool> symbolFileWritten,
            FSharpRef<bool> containsAlCompilationUnits,
            int total,
            FSharpAsync<CancellationToken> computation)
        {
            this.packageArchive = packageArchive;
            this.targetFileProvider = targetFileProvider;
            this.targetDirectory = targetDirectory;
            this.progress = progress;
            this.logger = logger;
            this.packageExtractionProgress = packageExtractionProgress;
            this.symbolFileWritten = symbolFileWritten;
            this.containsAlCompilationUnits = containsAlCompilationUnits;
            this.total = total;
            this.computation = computation;
        }
    }
}
