/*
 * Provides the small async steps the package cache is built from: disposal compensations, binds
 * that chain extraction and commit work, and the scan over cached packages. Package streams are
 * opened through Package.openPackageAsync with each package status mapped to a cache status, and
 * then extracted into a target directory. The staged extraction catches its own failures and turns
 * them into a bool result. A commit marker is written as indented JSON into an extracted package's
 * directory and read back when the cache is scanned. The scan walks the manifest paths one at a
 * time, pairs each parsed module with its commit result and yields only the entries that load.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Serilog;
using Vallavan.Basis;
using Vallavan.FileSystem;

namespace Vallavan.Workspace;

using CacheScanResult = FSharpResult<PackageCacheScanResult, Exception>;

public static partial class PackageCache
{
    /// <summary>
    /// Disposes a resource that may be null and returns an already finished async; the release
    /// happens as soon as a step calls this, before the returned async runs.
    /// </summary>
    private static FSharpAsync<Unit> DisposeAsyncStep(IDisposable resource)
    {
        resource?.Dispose();
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }

    internal sealed partial class PackageArchiveDelay
    {
        /// <summary>Releases the opened package archive (and a ready-to-run wrapper's resources).</summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // Invoke gets null because its argument is unit, and the archive is released before
            // Zero is returned.
            new PackageCacheAsync.PackageDiagnostics.PackageArchiveDisposer(packageArchive).Invoke(null);
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    partial class ProgressTimerHolder
    {
        public override FSharpAsync<Unit> Invoke(Unit unitVar) => DisposeAsyncStep(resource);
    }

    internal sealed partial class CopyToOutputStreamStep
    {
        /// <summary>
        /// Releases the output stream once the step that wrote it is over, and a null stream is
        /// skipped.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar) => DisposeAsyncStep(outstream);
    }

    internal sealed partial class SymbolStreamHolder
    {
        public override FSharpAsync<Unit> Invoke(Unit unitVar) => DisposeAsyncStep(symbolReferenceStream);
    }

    internal sealed partial class PartitionStreamDelay
    {
        public override FSharpAsync<Unit> Invoke(Unit unitVar) => DisposeAsyncStep(partitionSegmentStream);
    }

    internal sealed partial class JsonWriterStep
    {
        /// <summary>
        /// Disposing the Utf8JsonWriter also commits any JSON it still buffers before releasing it.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar) => DisposeAsyncStep(writer);
    }

    internal partial class Utf8WriterWorkflow
    {
        public override FSharpAsync<Unit> Invoke(Unit unitVar) => DisposeAsyncStep(writer);
    }

    /// <summary>Releases an archive entry's stream once it has been copied.</summary>
    [Serializable]
    internal sealed class StreamHolder2 : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public Stream instream;

        internal StreamHolder2(Stream instream) => this.instream = instream;

        public override FSharpAsync<Unit> Invoke(Unit unitVar) => DisposeAsyncStep(instream);
    }

    internal sealed partial class CharFilter
    {
        /// <summary>
        /// A character that may stand in a file name on every platform: no control character and
        /// none of the characters Windows reserves.
        /// </summary>
        public override bool Invoke(char c) => !char.IsControl(c) && "<>:\"/\\|?*".IndexOf(c) < 0;
    }

    /// <summary>Runs a computation and then its compensation, under the running token.</summary>
    [Serializable]
    internal sealed class ContinuationAsync : FSharpFunc<CancellationToken, FSharpAsync<Unit>>
    {
        public FSharpAsync<Unit> computation;
        public FSharpAsync<Unit> compensation;

        internal ContinuationAsync(FSharpAsync<Unit> computation, FSharpAsync<Unit> compensation)
        {
            this.computation = computation;
            this.compensation = compensation;
        }

        /// <summary>
        /// FromContinuations hands the success, error and cancel continuations to the handler that
        /// BuildContinuations makes from both asyncs and the token.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(CancellationToken ct) =>
            FSharpAsync.FromContinuations(BuildContinuations(computation, compensation, ct));
    }

    /// <summary>
    /// Runs the output copy of one entry after its "extracting" status has been reported.
    /// </summary>
    [Serializable]
    internal sealed class ZipEntryWriter : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public IFileProvider targetFileProvider;
        /// <summary>
        /// Reference cells rather than plain booleans, so anything the extraction step records in
        /// them stays visible to whoever created the cells once this entry is done.
        /// </summary>
        public FSharpRef<bool> symbolFileWritten;
        public FSharpRef<bool> containsAlCompilationUnits;
        public CancellationToken cancellationToken;
        public ZipArchiveEntry entry;
        public bool isSymbolReference;
        public bool isAlCompilationUnit;
        public bool isTranslationFile;
        public FileName destinationFile;
        /// <summary>
        /// The status report that must finish before the entry is copied.
        /// </summary>
        public FSharpAsync<Unit> computation;

        internal ZipEntryWriter(IFileProvider targetFileProvider, FSharpRef<bool> symbolFileWritten, FSharpRef<bool> containsAlCompilationUnits, CancellationToken cancellationToken, ZipArchiveEntry entry, bool isSymbolReference, bool isAlCompilationUnit, bool isTranslationFile, FileName destinationFile, FSharpAsync<Unit> computation)
        {
            this.targetFileProvider = targetFileProvider;
            this.symbolFileWritten = symbolFileWritten;
            this.containsAlCompilationUnits = containsAlCompilationUnits;
            this.cancellationToken = cancellationToken;
            this.entry = entry;
            this.isSymbolReference = isSymbolReference;
            this.isAlCompilationUnit = isAlCompilationUnit;
            this.isTranslationFile = isTranslationFile;
            this.destinationFile = destinationFile;
            this.computation = computation;
        }

        /// <summary>
        /// Bind runs the report first and then continues with ExtractEntryStep, passing every
        /// captured value on unchanged.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) =>
            AsyncPrimitives.Bind(ctxt, computation, new ExtractEntryStep(targetFileProvider, symbolFileWritten, containsAlCompilationUnits, cancellationToken, entry, isSymbolReference, isAlCompilationUnit, isTranslationFile, destinationFile));
    }

    /// <summary>Runs a computation with its compensation under the running token.</summary>
    [Serializable]
    internal sealed class CancellableWithCompensation : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpAsync<Unit> computation;
        public FSharpAsync<Unit> compensation;

        internal CancellableWithCompensation(FSharpAsync<Unit> computation, FSharpAsync<Unit> compensation)
        {
            this.computation = computation;
            this.compensation = compensation;
        }

        /// <summary>
        /// Delay keeps the pairing inert until the returned async is started, so building the step
        /// has no side effects.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar) =>
            ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new ComputationWithCompensation(computation, compensation));
    }

    /// <summary>The staged extraction: extract into the staging folder, commit it there, publish it.</summary>
    [Serializable]
    internal sealed class ExtractArchiveStep : FSharpFunc<Unit, FSharpAsync<bool>>
    {
        public StagedCommitOptions options;
        public ZipArchive archive;
        /// <summary>
        /// Absolute paths of the published folder and of the staging folder the entries are written
        /// into first.
        /// </summary>
        public string finalAbs;
        public string stagingAbs;
        public IFileProvider stagingProvider;

        internal ExtractArchiveStep(StagedCommitOptions options, ZipArchive archive, string finalAbs, string stagingAbs, IFileProvider stagingProvider)
        {
            this.options = options;
            this.archive = archive;
            this.finalAbs = finalAbs;
            this.stagingAbs = stagingAbs;
            this.stagingProvider = stagingProvider;
        }

        /// <summary>
        /// The extract-and-commit computation is created only when this closure is invoked, and its
        /// bool result is passed on unchanged.
        /// </summary>
        public override FSharpAsync<bool> Invoke(Unit unitVar) => ExtractThenCommit(options, archive, finalAbs, stagingAbs, stagingProvider);
    }

    /// <summary>Turns a failure of the staged extraction into a cleaned-up false result.</summary>
    [Serializable]
    internal sealed class PackageCommitGuard : FSharpFunc<AsyncActivation<bool>, AsyncReturn>
    {
        public StagedCommitOptions options;
        public Activity span;
        public string finalAbs;
        public string stagingAbs;
        public FSharpAsync<bool> computation;

        internal PackageCommitGuard(StagedCommitOptions options, Activity span, string finalAbs, string stagingAbs, FSharpAsync<bool> computation)
        {
            this.options = options;
            this.span = span;
            this.finalAbs = finalAbs;
            this.stagingAbs = stagingAbs;
            this.computation = computation;
        }

        /// <summary>
        /// TryWith catches exceptions from the staged work and passes them, with the span and both
        /// folder paths, to CommitExceptionHandler, which supplies the bool result instead.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<bool> ctxt) =>
            AsyncPrimitives.TryWith(ctxt, computation, new CommitExceptionHandler(options, span, finalAbs, stagingAbs));
    }

    /// <summary>
    /// Opens the package in the stream and extracts it into the target directory, reporting each
    /// package status as a cache status; the archive is released when the extraction ends.
    /// </summary>
    [Serializable]
    internal sealed class ExtractPackageStreamStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public Stream packageStream;
        public IFileProvider targetFileProvider;
        public FilePath targetDirectory;
        public FSharpFunc<PackageCacheProcessingStatus, FSharpAsync<Unit>> progress;
        public ILogger logger;

        internal ExtractPackageStreamStep(Stream packageStream, IFileProvider targetFileProvider, FilePath targetDirectory, FSharpFunc<PackageCacheProcessingStatus, FSharpAsync<Unit>> progress, ILogger logger)
        {
            this.packageStream = packageStream;
            this.targetFileProvider = targetFileProvider;
            this.targetDirectory = targetDirectory;
            this.progress = progress;
            this.logger = logger;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            Stream packageStream = this.packageStream;
            IFileProvider targetFileProvider = this.targetFileProvider;
            FilePath targetDirectory = this.targetDirectory;
            FSharpFunc<PackageCacheProcessingStatus, FSharpAsync<Unit>> progress = this.progress;
            ILogger logger = this.logger;
            // The info-level activity lasts until the whole open-and-extract finishes.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Using(
                trace.Info("extractPackageStreamAsync"),
                FuncConvert.FromFunc<Activity, FSharpAsync<Unit>>(span =>
                {
                    // Adapts the cache progress callback: Package reports in its own statuses, and
                    // StatusMapper turns each one into the cache equivalent before it is
                    // forwarded.
                    FSharpFunc<PackageProcessingStatus, FSharpAsync<Unit>> packageProgress =
                        FuncConvert.FromFunc<PackageProcessingStatus, FSharpAsync<Unit>>(status => progress.Invoke(StatusMapper.Instance.Invoke(status)));
                    // Only builds the open computation; OpenArchiveWorkflow runs it and receives
                    // the span for tracing.
                    FSharpAsync<FSharpResult<PackageArchive, Exception>> open = Package.openPackageAsync(packageStream, packageProgress);
                    return AsyncPrimitives.MakeAsync(new OpenArchiveWorkflow(targetFileProvider, targetDirectory, progress, logger, span, open));
                }));
        }
    }

    /// <summary>Loads a commit, turning a failure into a logged error result.</summary>
    [Serializable]
    internal sealed class LoadCommitWorkflow : FSharpFunc<Unit, FSharpAsync<FSharpResult<PackageCommit, Exception>>>
    {
        public Stream stream;
        public ILogger logger;

        internal LoadCommitWorkflow(Stream stream, ILogger logger)
        {
            this.stream = stream;
            this.logger = logger;
        }

        public override FSharpAsync<FSharpResult<PackageCommit, Exception>> Invoke(Unit unitVar)
        {
            FSharpAsyncBuilder builder = ExtraTopLevelOperators.DefaultAsyncBuilder;
            ILogger logger = this.logger;
            // A successful load is wrapped in Ok here, which leaves the exception path to the
            // TryWith below.
            FSharpAsync<FSharpResult<PackageCommit, Exception>> load = builder.Bind(
                loadCommitFromStreamAsync(stream, logger),
                FuncConvert.FromFunc<PackageCommit, FSharpAsync<FSharpResult<PackageCommit, Exception>>>(commit =>
                    builder.Return(FSharpResult<PackageCommit, Exception>.NewOk(commit))));
            // An exception from the load is logged as a warning and returned as an Error, so a
            // broken commit file gives a result instead of failing the caller.
            return builder.TryWith(load, FuncConvert.FromFunc<Exception, FSharpAsync<FSharpResult<PackageCommit, Exception>>>(ex =>
            {
                logger.Warning(ex, "Could not load package cache commit.");
                return builder.Return(FSharpResult<PackageCommit, Exception>.NewError(ex));
            }));
        }
    }

    /// <summary>
    /// Completes the awaiting activation at once with the stored commit, without doing any
    /// asynchronous work.
    /// </summary>
    [Serializable]
    internal sealed class CommitReturn : FSharpFunc<AsyncActivation<PackageCommit>, AsyncReturn>
    {
        public PackageCommit commit;

        internal CommitReturn(PackageCommit commit) => this.commit = commit;

        public override AsyncReturn Invoke(AsyncActivation<PackageCommit> ctxt) => AsyncActivation<PackageCommit>.Success(ctxt, commit);
    }

    /// <summary>
    /// Writes the commit marker of an extracted package into its target directory and reports the
    /// committed status; a failure reports the error, then removes the marker again and gives false.
    /// </summary>
    [Serializable]
    internal sealed class CommitSpecificPackageWorkflow : FSharpFunc<Unit, FSharpAsync<bool>>
    {
        public CommitOptions options;

        internal CommitSpecificPackageWorkflow(CommitOptions options) => this.options = options;

        public override FSharpAsync<bool> Invoke(Unit unitVar)
        {
            FSharpAsyncBuilder builder = ExtraTopLevelOperators.DefaultAsyncBuilder;
            CommitOptions options = this.options;
            // The marker is written inside the target directory under
            // PackageConstants.PackageCacheCommitFileName.
            FileName commitFileName = FileName.NewFile(options.TargetDirectory.Combine(new[] { PackageConstants.PackageCacheCommitFileName }));
            // Records the package file's length, last write time and signature, the entry count,
            // and the module's id and version text, stamped with the current local time and
            // offset.
            PackageCommit commit = new PackageCommit(
                options.PrismVersion,
                options.PackageFileLength,
                DateTimeOffset.Now,
                options.PackageFileLastWrite,
                options.PackageFileSignature,
                options.TargetDirectory.Name,
                options.EntryCount,
                options.Manifest.moduleGuid,
                options.Manifest.versionText);
            // Delay defers opening the file until the async runs, so an error from
            // OpenWriteTruncated is raised inside the TryWith below rather than while the workflow
            // is being built.
            FSharpAsync<bool> commitAndNotify = builder.Delay(FuncConvert.FromFunc<Unit, FSharpAsync<bool>>(_ =>
            {
                // A truncating open overwrites any marker already present instead of appending to
                // it.
                Stream stream = options.TargetFileProvider.OpenWriteTruncated(commitFileName);
                // Using disposes the marker stream after saveCommitToStreamAsync completes or
                // fails.
                FSharpAsync<Unit> write = builder.Using(stream, FuncConvert.FromFunc<Stream, FSharpAsync<Unit>>(s => saveCommitToStreamAsync(commit, s)));
                // BindThenNotifyCommit runs the write before the commit is reported, so the report
                // follows a completed write.
                return AsyncPrimitives.MakeAsync(new BindThenNotifyCommit(options, commit, write));
            }));
            return builder.Using(
                trace.Info("commitPackageCacheAsync"),
                FuncConvert.FromFunc<Activity, FSharpAsync<bool>>(span =>
                    builder.TryWith(commitAndNotify, FuncConvert.FromFunc<Exception, FSharpAsync<bool>>(ex =>
                    {
                        // The failure is logged with the marker's path before progress hears about
                        // it.
                        options.serilogLogger.Error(ex, "Could not commit package cache entry {file}.", commitFileName.Path.Name);
                        FSharpAsync<Unit> notify = options.progressCallback.Invoke(PackageCacheProcessingStatus.NewPackageTransactionCommit(FSharpResult<PackageCommit, Exception>.NewError(ex)));
                        // The failed-commit notification runs first, and BindCommitRecovery then
                        // continues with the marker path and the exception.
                        return AsyncPrimitives.MakeAsync(new BindCommitRecovery(options, commitFileName, ex, notify));
                    }))));
        }
    }

    internal partial class CancellableCommitWriter
    {
        /// <summary>
        /// Writes the commit as the JSON object the commit loader reads, and flushes it under the
        /// running token; the writer is released afterwards.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(CancellationToken cancellationToken)
        {
            // Indented output writes one property per line; the writer keeps its output in a
            // buffer until it is flushed.
            Utf8JsonWriter writer = new Utf8JsonWriter(stream, new JsonWriterOptions { Indented = true });
            writer.WriteStartObject();
            // A null version leaves the PrismVersion key out rather than writing a JSON null.
            if (commit.Version != null)
            {
                writer.WriteString("PrismVersion", commit.Version.ToString());
            }
            writer.WriteNumber("PackageFileLength", commit.Sequence);
            writer.WriteString("Timestamp", commit.CreatedAt);
            writer.WriteString("PackageFileLastWrite", commit.CommittedAt);
            // commit.Signature must not be null here, since its Item is read directly.
            writer.WriteString("PackageFileSignature", commit.Signature.Item);
            writer.WriteString("Destination", commit.Name);
            writer.WriteNumber("EntryCount", commit.Revision);
            writer.WriteString("ModuleId", commit.Id);
            writer.WriteString("ModuleVersion", commit.Hash);
            writer.WriteEndObject();
            // Only this flush moves the buffered JSON into the stream, and it runs under the
            // running token.
            FSharpAsync<Unit> flush = FSharpAsync.AwaitTask(writer.FlushAsync(cancellationToken));
            FSharpAsync<Unit> release = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new Utf8WriterWorkflow(writer));
            // CompensatedWorkflow pairs the flush with the writer's release, so the writer is
            // disposed after the flush.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new CompensatedWorkflow(flush, release));
        }
    }

    /// <summary>Continues a scan entry with its manifest text.</summary>
    [Serializable]
    internal sealed class ManifestTextBindStep : FSharpFunc<AsyncActivation<CacheScanResult>, AsyncReturn>
    {
        public IFileProvider cacheProvider;
        public FilePath manifestPath;
        public ILogger logger;
        public FileName commitFileName;
        public FSharpAsync<string> computation;

        internal ManifestTextBindStep(IFileProvider cacheProvider, FilePath manifestPath, ILogger logger, FileName commitFileName, FSharpAsync<string> computation)
        {
            this.cacheProvider = cacheProvider;
            this.manifestPath = manifestPath;
            this.logger = logger;
            this.commitFileName = commitFileName;
            this.computation = computation;
        }

        /// <summary>
        /// The manifest text is awaited first, and CommitFileContinuation then receives it together
        /// with the captured provider, path, logger and marker name.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<CacheScanResult> ctxt) =>
            AsyncPrimitives.Bind(ctxt, computation, new CommitFileContinuation { cacheProvider = cacheProvider, manifestPath = manifestPath, logger = logger, commitFileName = commitFileName });
    }

    internal sealed partial class CommitFileContinuation
    {
        /// <summary>
        /// Parses the manifest and reads the entry's commit marker; a missing or unreadable marker
        /// is kept as the entry's commit error.
        /// </summary>
        public override FSharpAsync<CacheScanResult> Invoke(string manifestText)
        {
            FSharpAsyncBuilder builder = ExtraTopLevelOperators.DefaultAsyncBuilder;
            IFileProvider cacheProvider = this.cacheProvider;
            FilePath manifestPath = this.manifestPath;
            ILogger logger = this.logger;
            FileName commitFileName = this.commitFileName;
            // A manifest that fails to parse makes this async fail, and nothing here catches it.
            return builder.Bind(
                NavxManifestXmlParser.parseAsync(manifestText),
                FuncConvert.FromFunc<Module, FSharpAsync<CacheScanResult>>(module =>
                {
                    // A missing marker becomes an Error value rather than an exception, so the
                    // entry is still returned and carries that error.
                    FSharpAsync<FSharpResult<PackageCommit, Exception>> commit = cacheProvider.Exists(commitFileName)
                        ? builder.Using(cacheProvider.OpenRead(commitFileName), FuncConvert.FromFunc<Stream, FSharpAsync<FSharpResult<PackageCommit, Exception>>>(s => tryLoadCommitFromStreamAsync(s, logger)))
                        : builder.Return(FSharpResult<PackageCommit, Exception>.NewError(new FileNotFoundException("Package cache entry has no commit marker.", commitFileName.Path.Name)));
                    // Both marker outcomes produce an Ok scan result, and the entry's directory is
                    // the manifest's parent folder.
                    return builder.Bind(commit, FuncConvert.FromFunc<FSharpResult<PackageCommit, Exception>, FSharpAsync<CacheScanResult>>(c =>
                        builder.Return(CacheScanResult.NewOk(new PackageCacheScanResult(manifestPath.Parent, module, c)))));
                }));
        }
    }

    /// <summary>
    /// Finishes the awaiting activation right away with the result it was built with.
    /// </summary>
    [Serializable]
    internal sealed class ReturnStoredScanResult : FSharpFunc<AsyncActivation<CacheScanResult>, AsyncReturn>
    {
        public CacheScanResult value;

        internal ReturnStoredScanResult(CacheScanResult value) => this.value = value;

        public override AsyncReturn Invoke(AsyncActivation<CacheScanResult> ctxt) => AsyncActivation<CacheScanResult>.Success(ctxt, value);
    }

    /// <summary>
    /// Every package cache entry that has a readable manifest, in cache order; entries whose
    /// manifest fails are logged and left out.
    /// </summary>
    [Serializable]
    internal sealed class ScanPackageCacheSequence : FSharpFunc<Unit, IAsyncEnumerable<PackageCacheScanResult>>
    {
        public IFileProvider cacheProvider;
        public ILogger logger;

        internal ScanPackageCacheSequence(IFileProvider cacheProvider, ILogger logger)
        {
            this.cacheProvider = cacheProvider;
            this.logger = logger;
        }

        /// <summary>
        /// Each call starts a fresh enumeration over the cache.
        /// </summary>
        public override IAsyncEnumerable<PackageCacheScanResult> Invoke(Unit unitVar) => ScanAsync(cacheProvider, logger);

        /// <summary>
        /// EnumeratorCancellation routes a token given through WithCancellation into this
        /// parameter, and the token is passed on to every entry's task.
        /// </summary>
        private static async IAsyncEnumerable<PackageCacheScanResult> ScanAsync(IFileProvider cacheProvider, ILogger logger, [EnumeratorCancellation] CancellationToken cancellationToken = default)
        {
            // Entries are handled one after another; the next manifest is read only after the
            // previous result has been yielded or skipped.
            foreach (FilePath manifestPath in findPackageManifestPaths(cacheProvider, logger))
            {
                // Task creation options are null, and the token is passed explicitly, so
                // cancelling the enumeration cancels the entry being read.
                CacheScanResult result = await FSharpAsync.StartAsTask(tryCreatePackageCacheResultAsync(cacheProvider, manifestPath, logger), null, FSharpOption<CancellationToken>.Some(cancellationToken));
                // Error results are dropped without a trace at this point, so the sequence holds
                // only entries that loaded.
                if (result.IsOk)
                {
                    yield return result.ResultValue;
                }
            }
        }
    }

    /// <summary>Starts a scan entry's computation, with its compensation, under the given token.</summary>
    [Serializable]
    internal sealed class StartWithContinuationsStep : FSharpFunc<Tuple<FSharpFunc<CacheScanResult, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>>, Unit>
    {
        public FSharpAsync<CacheScanResult> computation;
        public FSharpAsync<Unit> compensation;
        public CancellationToken ct;

        internal StartWithContinuationsStep(FSharpAsync<CacheScanResult> computation, FSharpAsync<Unit> compensation, CancellationToken ct)
        {
            this.computation = computation;
            this.compensation = compensation;
            this.ct = ct;
        }

        public override Unit Invoke(Tuple<FSharpFunc<CacheScanResult, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>> continuations)
        {
            FSharpAsync<Unit> compensation = this.compensation;
            FSharpFunc<CacheScanResult, Unit> onNext = continuations.Item1;
            FSharpFunc<Exception, Unit> onError = continuations.Item2;
            FSharpFunc<OperationCanceledException, Unit> onCancel = continuations.Item3;
            // Each of the three outcomes is wrapped in a Choice and handed to
            // StartCompensatedAsync along with the compensation and all three continuations, so
            // the compensation takes part however the computation ends.
            FSharpAsync.StartWithContinuations(
                computation,
                FuncConvert.FromAction<CacheScanResult>(x => StartCompensatedAsync(compensation, FSharpChoice<CacheScanResult, Exception, OperationCanceledException>.NewChoice1Of3(x), onNext, onError, onCancel)),
                FuncConvert.FromAction<Exception>(ex => StartCompensatedAsync(compensation, FSharpChoice<CacheScanResult, Exception, OperationCanceledException>.NewChoice2Of3(ex), onNext, onError, onCancel)),
                FuncConvert.FromAction<OperationCanceledException>(ex => StartCompensatedAsync(compensation, FSharpChoice<CacheScanResult, Exception, OperationCanceledException>.NewChoice3Of3(ex), onNext, onError, onCancel)),
                FSharpOption<CancellationToken>.Some(ct));
            // null is the unit return value; the computation keeps running after this returns.
            return null;
        }
    }

    internal sealed partial class BindCancellationToken6
    {
        /// <summary>
        /// Yields the running cancellation token.
        /// </summary>
        public FSharpAsync<CancellationToken> computation;
        /// <summary>
        /// Receives that token and builds the work that uses it.
        /// </summary>
        public FSharpFunc<CancellationToken, FSharpAsync<Unit>> binder;

        internal BindCancellationToken6(FSharpAsync<CancellationToken> computation, FSharpFunc<CancellationToken, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }
    }
}
