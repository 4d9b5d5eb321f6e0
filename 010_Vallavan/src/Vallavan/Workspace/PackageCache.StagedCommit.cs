/*
 * Hand-built F# async workflows for putting an extracted package into the cache, written as
 * function objects that bind to each other through AsyncPrimitives. The staged commit creates a
 * uniquely named staging directory next to the final package directory and opens a tracing span.
 * It hands deferred extraction work to a guard step and turns any failure into a false result
 * after logging it. The finalize workflow runs an optional symbol split, then reports
 * MountedPackage progress, then marks extraction progress completed and logs it, strictly in that
 * order. Steps share mutable FSharpRef cells, so what one step writes is what the next step reads.
 */
namespace Vallavan.Workspace;
#nullable enable
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Serilog;
using Vallavan.Basis;
using Vallavan.FileSystem;
#nullable disable
    public static partial class PackageCache
    {
        /// <summary>
        /// Runs computation1 in the caller's activation context, then feeds its unit result to
        /// part2. The combined computation finishes with whatever part2's async produces, like
        /// "let! () = computation1" followed by "return! part2 ()".
        /// </summary>
        internal sealed class AsyncBindStep2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            public FSharpAsync<Unit> computation1;
            public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

            internal AsyncBindStep2(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
            {
                this.computation1 = computation1;
                this.part2 = part2;
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) =>
                AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
        }

        /// <summary>
        /// The deferred finalize body. Its fields capture what Invoke needs to build the split,
        /// report and complete chain.
        /// </summary>
        internal sealed class PackageFinalizeWorkflow : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            public IFileProvider targetFileProvider;
            public FilePath targetDirectory;
            public FSharpFunc<PackageCacheProcessingStatus, FSharpAsync<Unit>> progress;
            public ILogger logger;
            /// <summary>
            /// These three ref cells are shared with other steps and are read when Invoke runs, not
            /// at construction. Values set by earlier extraction steps are therefore seen here.
            /// </summary>
            public FSharpRef<ProgressIndex> packageExtractionProgress;
            public FSharpRef<bool> symbolFileWritten;
            public FSharpRef<bool> containsAlCompilationUnits;
            public int total;

            internal PackageFinalizeWorkflow(IFileProvider targetFileProvider, FilePath targetDirectory, FSharpFunc<PackageCacheProcessingStatus, FSharpAsync<Unit>> progress, ILogger logger, FSharpRef<ProgressIndex> packageExtractionProgress, FSharpRef<bool> symbolFileWritten, FSharpRef<bool> containsAlCompilationUnits, int total)
            {
                this.targetFileProvider = targetFileProvider;
                this.targetDirectory = targetDirectory;
                this.progress = progress;
                this.logger = logger;
                this.packageExtractionProgress = packageExtractionProgress;
                this.symbolFileWritten = symbolFileWritten;
                this.containsAlCompilationUnits = containsAlCompilationUnits;
                this.total = total;
            }

            public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
                FSharpAsync<Unit> splitStep;

                // The split runs only for the case "symbol file written and no AL compilation
                // units". For example, true/false splits, while true/true, false/false and
                // false/true all take the Zero branch, which completes at once with unit.
                if (symbolFileWritten.contents && !containsAlCompilationUnits.contents)
                {
                    // The provider is scoped to the target directory, so the split resolves
                    // "SymbolReference.json" inside it.
                    IFileProvider targetProvider = Typex_IFileProviderExtensions_2.ScopeToPath(targetFileProvider, targetDirectory);
                    FSharpAsync<Unit> split = splitSymbolObjectsIntoSeparateFilesAsync(targetProvider, targetDirectory, "SymbolReference.json", true, progress, logger);
                    // Wraps the split so its result is awaited and then replaced by a plain
                    // completed unit.
                    splitStep = AsyncPrimitives.MakeAsync<Unit>(new AwaitThenEmptyStep(split));
                }
                else
                {
                    splitStep = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                }

                // Delay keeps ReportMountedPackageStep.Invoke, and so the progress callback call,
                // from running until this point in the sequence is reached.
                FSharpAsync<Unit> reportStep = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new ReportMountedPackageStep(progress, logger, packageExtractionProgress, total));
                FSharpFunc<Unit, FSharpAsync<Unit>> next = new ReturnSecondComputation(reportStep);

                // Binding splitStep to next makes the progress report start only after any split
                // has finished.
                return AsyncPrimitives.MakeAsync<Unit>(new AsyncBindStep2(splitStep, next));
            }
        }

        /// <summary>
        /// Stateless step that succeeds immediately. Null is how F# Unit is passed from C#. One
        /// shared instance is enough because it holds no state.
        /// </summary>
        internal sealed class CompletedUnitAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            internal static readonly CompletedUnitAsync Instance = new CompletedUnitAsync();

            internal CompletedUnitAsync()
            {
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) =>
                AsyncActivation<Unit>.Success(ctxt, null);
        }

        /// <summary>
        /// Continuation that ignores its unit input and returns the already-completed async from
        /// CompletedUnitAsync.
        /// </summary>
        internal sealed class EmptyAsyncStep2 : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            internal static readonly EmptyAsyncStep2 Instance = new EmptyAsyncStep2();

            internal EmptyAsyncStep2()
            {
            }

            public override FSharpAsync<Unit> Invoke(Unit _arg14) =>
                AsyncPrimitives.MakeAsync<Unit>(CompletedUnitAsync.Instance);
        }

        /// <summary>
        /// Awaits computation, then hands off to EmptyAsyncStep2, so callers get a unit async
        /// whatever computation's continuation would have been.
        /// </summary>
        internal sealed class AwaitThenEmptyStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            public FSharpAsync<Unit> computation;

            internal AwaitThenEmptyStep(FSharpAsync<Unit> computation)
            {
                this.computation = computation;
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) =>
                AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, EmptyAsyncStep2.Instance);
        }

        /// <summary>
        /// Calls the progress callback with MountedPackage to get its async. It then wraps that
        /// async so completion is recorded only after the report has run.
        /// </summary>
        internal sealed class ReportMountedPackageStep : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            public FSharpFunc<PackageCacheProcessingStatus, FSharpAsync<Unit>> progress;
            public ILogger logger;
            public FSharpRef<ProgressIndex> packageExtractionProgress;
            public int total;

            internal ReportMountedPackageStep(FSharpFunc<PackageCacheProcessingStatus, FSharpAsync<Unit>> progress, ILogger logger, FSharpRef<ProgressIndex> packageExtractionProgress, int total)
            {
                this.progress = progress;
                this.logger = logger;
                this.packageExtractionProgress = packageExtractionProgress;
                this.total = total;
            }

            public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
                FSharpAsync<Unit> report = progress.Invoke(PackageCacheProcessingStatus.MountedPackage);
                return AsyncPrimitives.MakeAsync<Unit>(new ExtractionCompletionStep(logger, packageExtractionProgress, total, report));
            }
        }

        /// <summary>
        /// Final step of the finalize chain. It updates the shared progress cell and logs, and does
        /// not report progress again.
        /// </summary>
        internal sealed class MarkExtractionCompleteStep : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            public ILogger logger;
            public FSharpRef<ProgressIndex> packageExtractionProgress;
            public int total;

            internal MarkExtractionCompleteStep(ILogger logger, FSharpRef<ProgressIndex> packageExtractionProgress, int total)
            {
                this.logger = logger;
                this.packageExtractionProgress = packageExtractionProgress;
                this.total = total;
            }

            public override FSharpAsync<Unit> Invoke(Unit _arg15)
            {
                // Reads the current ProgressIndex from the shared cell and stores its Completed
                // value back into the same cell. Every holder of this ref sees the completed state
                // afterwards.
                packageExtractionProgress.contents = packageExtractionProgress.Value.Completed;
                // Logging comes after the cell update, so the log reflects the completed index.
                // The trailing null argument is passed as it stands.
                LogExtractionProgress(logger, total, packageExtractionProgress, null);
                // Zero finishes this step with unit once logging is done.
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
        }

        /// <summary>
        /// Binds the progress-report async to MarkExtractionCompleteStep. A new completion step is
        /// created on each Invoke, capturing the same logger, ref cell and total.
        /// </summary>
        internal sealed class ExtractionCompletionStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            public ILogger logger;
            public FSharpRef<ProgressIndex> packageExtractionProgress;
            public int total;
            public FSharpAsync<Unit> computation;

            internal ExtractionCompletionStep(ILogger logger, FSharpRef<ProgressIndex> packageExtractionProgress, int total, FSharpAsync<Unit> computation)
            {
                this.logger = logger;
                this.packageExtractionProgress = packageExtractionProgress;
                this.total = total;
                this.computation = computation;
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) =>
                AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, new MarkExtractionCompleteStep(logger, packageExtractionProgress, total));
        }

        /// <summary>Bundles per-call options for <see cref="extractAndCommitStagedAsync"/> callers.</summary>
        public sealed class StagedCommitOptions
        {
            internal Version prismVersion;
            internal string parentPhysicalDir;
            internal string finalLeafName;
            internal long packageFileLength;
            internal DateTimeOffset packageFileLastWrite;
            internal PackageSignature packageFileSignature;
            internal int entryCount;
            internal Module manifest;
            internal FSharpFunc<PackageCacheProcessingStatus, FSharpAsync<Unit>> progress2;
            internal ILogger logger2;

            public Version PrismVersion => prismVersion;

            public string ParentPhysicalDir => parentPhysicalDir;

            public string FinalLeafName => finalLeafName;

            public long PackageFileLength => packageFileLength;

            public DateTimeOffset PackageFileLastWrite => packageFileLastWrite;

            public PackageSignature PackageFileSignature => packageFileSignature;

            public int EntryCount => entryCount;

            public Module Manifest => manifest;

            public FSharpFunc<PackageCacheProcessingStatus, FSharpAsync<Unit>> Progress => progress2;

            public ILogger Logger => logger2;

            /// <summary>
            /// Stores every argument as given, without checks. The staged commit body later calls
            /// members of Logger and Manifest directly, so both must be non-null for it to work.
            /// </summary>
            public StagedCommitOptions(Version prismVersion, string parentPhysicalDir, string finalLeafName, long packageFileLength, DateTimeOffset packageFileLastWrite, PackageSignature packageFileSignature, int entryCount, Module manifest, FSharpFunc<PackageCacheProcessingStatus, FSharpAsync<Unit>> progress, ILogger logger)
            {
                this.prismVersion = prismVersion;
                this.parentPhysicalDir = parentPhysicalDir;
                this.finalLeafName = finalLeafName;
                this.packageFileLength = packageFileLength;
                this.packageFileLastWrite = packageFileLastWrite;
                this.packageFileSignature = packageFileSignature;
                this.entryCount = entryCount;
                this.manifest = manifest;
                progress2 = progress;
                logger2 = logger;
            }

            /// <summary>
            /// Lists this object's members by name. The text is for reading, not for parsing.
            /// </summary>
            public override string ToString() =>
                $"StagedCommitOptions {{ PrismVersion = {this.PrismVersion}, ParentPhysicalDir = {this.ParentPhysicalDir}, FinalLeafName = {this.FinalLeafName}, PackageFileLength = {this.PackageFileLength}, PackageFileLastWrite = {this.PackageFileLastWrite}, PackageFileSignature = {this.PackageFileSignature}, EntryCount = {this.EntryCount}, Manifest = {this.Manifest}, Progress = {this.Progress}, Logger = {this.Logger} }}";
        }

        /// <summary>
        /// Entry workflow for a staged commit. It opens a trace span and runs the body under Using,
        /// so the span is disposed when the body's async ends, by success, false return or
        /// exception.
        /// </summary>
        internal sealed class ExtractAndCommitStagedWorkflow : FSharpFunc<Unit, FSharpAsync<bool>>
        {
            public StagedCommitOptions options;
            public ZipArchive archive;

            internal ExtractAndCommitStagedWorkflow(StagedCommitOptions options, ZipArchive archive)
            {
                this.options = options;
                this.archive = archive;
            }

            /// <summary>
            /// The span is started on each Invoke, so running the returned async twice opens two
            /// spans.
            /// </summary>
            public override FSharpAsync<bool> Invoke(Unit unitVar)
            {
                Activity span = trace.Info("extractAndCommitStagedAsync");

                return ExtraTopLevelOperators.DefaultAsyncBuilder.Using<Activity, bool>(span, new StagedCommitBody(options, archive));
            }
        }

        internal sealed class StagedCommitBody : FSharpFunc<Activity, FSharpAsync<bool>>
        {
            public StagedCommitOptions options;
            public ZipArchive archive;

            internal StagedCommitBody(StagedCommitOptions options, ZipArchive archive)
            {
                this.options = options;
                this.archive = archive;
            }

            public override FSharpAsync<bool> Invoke(Activity span)
            {
                // The span is used through ?. throughout, so a null span from trace.Info leaves
                // tagging, and later exception recording, as no-ops.
                span?.SetTag("module.id", options.Manifest.moduleGuid);
                span?.SetTag("module.name", options.Manifest.moduleName);
                span?.SetTag("module.version", options.Manifest.versionText);

                // The final package path sits under ParentPhysicalDir and is only built here. It
                // is passed on to the later steps.
                string finalAbs =
                    Path.Combine(options.ParentPhysicalDir, options.FinalLeafName);

                // For example, FinalLeafName "Pkg" gives "Pkg.tmp-" followed by 32 hex digits,
                // because the "N" format drops hyphens. The fresh Guid keeps staging directories
                // of separate calls apart, even for the same package.
                string stagingLeaf =
                    $"{options.FinalLeafName}.tmp-{Guid.NewGuid():N}";

                // Staging lives in the same parent directory as the final path.
                string stagingAbs =
                    Path.Combine(options.ParentPhysicalDir, stagingLeaf);

                bool dirOk;

                try
                {
                    // CreateDirectory does nothing when the directory already exists, so an
                    // existing parent or staging path is not an error here.
                    Directory.CreateDirectory(options.ParentPhysicalDir);
                    Directory.CreateDirectory(stagingAbs);
                    dirOk = true;
                }
                catch (Exception ex)
                {
                    options.Logger.Error(ex, "Could not create staging directory {dir}.", stagingAbs);
                    dirOk = false;
                }

                // Returns false through the Using wrapper, so the span is still disposed. No
                // extraction or commit work is attempted.
                if (!dirOk)
                    return AsyncPrimitives.MakeAsync<bool>(ReturnFalseAsync.Instance);

                // The provider is rooted at the staging directory and granted Read, Write, Create,
                // Move and Delete. Extraction through it is confined to that directory. The five
                // trailing null arguments are passed as they stand.
                IFileProvider stagingFp =
                    new PhysicalFileProvider(
                        PhysicalFileProviderOptions.Create(
                            FilePath.New(new[] { stagingAbs }),
                            options.Logger,
                            ListModule.OfArray(new[]
                            {
                                AccessControl.Read,
                                AccessControl.Write,
                                AccessControl.Create,
                                AccessControl.Move,
                                AccessControl.Delete
                            }),
                            null,
                            null,
                            null,
                            null,
                            null));

                // Delay defers ExtractArchiveStep until the guard step runs the computation, so
                // nothing is extracted while the workflow is only being built.
                FSharpAsync<bool> extractAndCommit =
                    ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<bool>(new ExtractArchiveStep(options, archive, finalAbs, stagingAbs, stagingFp));

                // The guard receives the deferred extraction together with the span and both
                // paths, and it produces the workflow's bool result.
                return AsyncPrimitives.MakeAsync<bool>(new PackageCommitGuard(options, span, finalAbs, stagingAbs, extractAndCommit));
            }
        }

        /// <summary>
        /// Stateless step that completes immediately with false. It is shared by the
        /// directory-failure path and the exception handler.
        /// </summary>
        internal sealed class ReturnFalseAsync : FSharpFunc<AsyncActivation<bool>, AsyncReturn>
        {
            internal static readonly ReturnFalseAsync Instance = new ReturnFalseAsync();

            internal ReturnFalseAsync()
            {
            }

            public override AsyncReturn Invoke(AsyncActivation<bool> ctxt) =>
                AsyncActivation<bool>.Success(ctxt, false);
        }

        /// <summary>
        /// Has the shape of an F# try-with filter: a Some result means the exception is handled by
        /// running the returned async. This handler returns Some for every exception, so any
        /// failure ends as a false result instead of propagating.
        /// </summary>
        internal sealed class CommitExceptionHandler : FSharpFunc<Exception, FSharpOption<FSharpAsync<bool>>>
        {
            public StagedCommitOptions options;
            public Activity span;
            public string finalAbs;
            public string stagingAbs;

            internal CommitExceptionHandler(StagedCommitOptions options, Activity span, string finalAbs, string stagingAbs)
            {
                this.options = options;
                this.span = span;
                this.finalAbs = finalAbs;
                this.stagingAbs = stagingAbs;
            }

            public override FSharpOption<FSharpAsync<bool>> Invoke(Exception ex)
            {
                // Records the exception on the span, if there is one, before logging it with both
                // paths. The attempt to remove the staging directory comes after that.
                span?.AddException(ex);
                options.Logger.Error(ex, "Staged extract/commit failed for {final}; cleaning {staging}.", finalAbs, stagingAbs);
                // The cleanup call is made before the false result is returned, so a caller that
                // sees false does so after cleanup has been attempted.
                TryDeleteStagingDirectory(options, stagingAbs, null);

                return FSharpOption<FSharpAsync<bool>>.Some(AsyncPrimitives.MakeAsync<bool>(ReturnFalseAsync.Instance));
            }
        }
    }
