/*
 * Builds the asynchronous steps of a package cache scan: listing a package's compilation unit
 * files, finding manifest paths next to commit marker files, and loading one manifest into a
 * result that holds either a scan result or the exception that stopped it. Each step is a function
 * object that keeps its captured values in public fields, and its Invoke builds an F# async that
 * runs only when the caller starts it. Spans opened in Invoke are passed to the async builder's
 * Using, so they are disposed when the wrapped body ends, whether it succeeds or fails. Manifest
 * loading runs under a try-with handler, so a failure becomes an Error result instead of a faulted
 * async.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using Serilog;
using Vallavan.FileSystem;

namespace Vallavan.Workspace
{
    using CacheScanResult = FSharpResult<PackageCacheScanResult, Exception>;
    using UnitFiles = Tuple<FSharpList<FilePath>, FSharpOption<CompilationUnitTypeUsage>>;

    public static partial class PackageCache
    {
        internal sealed partial class CancellableComputation5 : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            /// <summary>
            /// The computation and compensation fields are handed to CancellableComputation4, which
            /// is bound to the cancellation token of the running async.
            /// </summary>
            public override FSharpAsync<Unit> Invoke(Unit unit)
            {
                // This async yields the token of whichever computation runs it, so the token is
                // known only when the returned async runs, not when Invoke is called.
                FSharpAsync<CancellationToken> cancellationToken = FSharpAsync.CancellationToken;
                FSharpFunc<CancellationToken, FSharpAsync<Unit>> binder = new CancellableComputation4(computation, compensation);
                return AsyncPrimitives.MakeAsync<Unit>(new BindCancellationToken7(cancellationToken, binder));
            }
        }

        /// <summary>
        /// Completes an activation with a unit success; F# represents unit as null, which is why
        /// null is passed.
        /// </summary>
        [Serializable]
        internal sealed class ReturnUnitContinuation3 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            /// <summary>
            /// The class holds no state, so every caller can share this one instance.
            /// </summary>
            internal static readonly ReturnUnitContinuation3 Instance = new ReturnUnitContinuation3();

            internal ReturnUnitContinuation3()
            {
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                return AsyncActivation<Unit>.Success(ctxt, null);
            }
        }

        /// <summary>
        /// Produces an async that finishes at once with unit; BindUnitComputation2 uses it as the
        /// step after its computation.
        /// </summary>
        [Serializable]
        internal sealed class UnitAsyncThunk : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            internal static readonly UnitAsyncThunk Instance = new UnitAsyncThunk();

            internal UnitAsyncThunk()
            {
            }

            public override FSharpAsync<Unit> Invoke(Unit unit)
            {
                return AsyncPrimitives.MakeAsync<Unit>(ReturnUnitContinuation3.Instance);
            }
        }

        /// <summary>
        /// Runs the stored unit computation and then UnitAsyncThunk, so the activation completes
        /// with unit once the computation succeeds.
        /// </summary>
        [Serializable]
        internal sealed class BindUnitComputation2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            public FSharpAsync<Unit> computation;

            internal BindUnitComputation2(FSharpAsync<Unit> computation)
            {
                this.computation = computation;
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, UnitAsyncThunk.Instance);
            }
        }

        /// <summary>
        /// Opens a span around the file listing and returns an async that disposes the span through
        /// Using when the listing body ends.
        /// </summary>
        [Serializable]
        internal sealed class ListCompilationUnitFilesFunc : FSharpFunc<Unit, FSharpAsync<UnitFiles>>
        {
            public IFileProvider packageCacheFileProvider;
            public FilePath searchPath;
            public string agentDescriptor;
            public ILogger logger;

            internal ListCompilationUnitFilesFunc(IFileProvider packageCacheFileProvider, FilePath searchPath, string agentDescriptor, ILogger logger)
            {
                this.packageCacheFileProvider = packageCacheFileProvider;
                this.searchPath = searchPath;
                this.agentDescriptor = agentDescriptor;
                this.logger = logger;
            }

            public override FSharpAsync<UnitFiles> Invoke(Unit unit)
            {
                // The span starts when Invoke is called, not when the returned async finishes, so
                // its duration covers the body that Using runs.
                Activity span = trace.Info("listCompilationUnitFilesAsync");
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Using<Activity, UnitFiles>(
                    span,
                    new ListCompilationUnitFilesBody(packageCacheFileProvider, searchPath, agentDescriptor, logger));
            }
        }

        /// <summary>
        /// Searches the package first for .al source files and falls back to symbol reference files
        /// only when none are found; the search runs inside Invoke, and the returned async only
        /// hands back the finished result.
        /// </summary>
        [Serializable]
        internal sealed class ListCompilationUnitFilesBody : FSharpFunc<Activity, FSharpAsync<UnitFiles>>
        {
            public IFileProvider packageCacheFileProvider;
            public FilePath searchPath;
            public string agentDescriptor;
            public ILogger logger;

            internal ListCompilationUnitFilesBody(IFileProvider packageCacheFileProvider, FilePath searchPath, string agentDescriptor, ILogger logger)
            {
                this.packageCacheFileProvider = packageCacheFileProvider;
                this.searchPath = searchPath;
                this.agentDescriptor = agentDescriptor;
                this.logger = logger;
            }

            public override FSharpAsync<UnitFiles> Invoke(Activity span)
            {
                FSharpList<FilePath> knownFilesOrFallback;
                CompilationUnitTypeUsage filePathPatternUsed;

                // The source pattern is tried first, so a package with both file kinds is always
                // reported as Source.
                FSharpList<FilePath> knownFiles = FindPackageFiles(searchPath, packageCacheFileProvider, logger, agentDescriptor, WorkspaceFilePatterns.ALFilePathPattern);

                if (knownFiles.Length > 0)
                {
                    knownFilesOrFallback = knownFiles;
                    filePathPatternUsed = CompilationUnitTypeUsage.Source;
                }
                else
                {
                    // The message uses the symbol reference pattern because that is the search
                    // about to run.
                    logger.Debug(
                        "{agent:l} no .al files found, falling back to {searchPattern}.",
                        agentDescriptor,
                        WorkspaceFilePatterns.MountableSymbolReferenceFilePathPattern);

                    knownFilesOrFallback = FindPackageFiles(searchPath, packageCacheFileProvider, logger, agentDescriptor, WorkspaceFilePatterns.MountableSymbolReferenceFilePathPattern);
                    filePathPatternUsed = CompilationUnitTypeUsage.Symbol;
                }

                // Null is how F# represents None, so an empty fallback list gives no usage kind.
                // For example, 3 .al files give (those 3, Some Source), 0 .al files and 2 symbol
                // files give (those 2, Some Symbol), and 0 of both give (empty list, None).
                FSharpOption<CompilationUnitTypeUsage> filePathPatternUsedR =
                    knownFilesOrFallback.Length == 0 ? null : FSharpOption<CompilationUnitTypeUsage>.Some(filePathPatternUsed);

                UnitFiles result = new UnitFiles(knownFilesOrFallback, filePathPatternUsedR);
                return AsyncPrimitives.MakeAsync<UnitFiles>(new ReturnValueContinuation(result));
            }
        }

        /// <summary>
        /// Completes an activation with a tuple that was computed before the async was built.
        /// </summary>
        [Serializable]
        internal sealed class ReturnValueContinuation : FSharpFunc<AsyncActivation<UnitFiles>, AsyncReturn>
        {
            public UnitFiles value;

            internal ReturnValueContinuation(UnitFiles value)
            {
                this.value = value;
            }

            public override AsyncReturn Invoke(AsyncActivation<UnitFiles> ctxt)
            {
                return AsyncActivation<UnitFiles>.Success(ctxt, value);
            }
        }

        /// <summary>
        /// A resumable sequence over the cache root: for each direct child directory it lists that
        /// directory's files whose last name is ".prism-commit", and for each one yields the path
        /// of "NavxManifest.xml" in the same directory. States: 0 not started, 1 span open, 2
        /// walking directories, 3 commit enumerator open, 4 item just yielded, 5 finished. For
        /// example, directory "a" holding ".prism-commit" yields "a/NavxManifest.xml", and the
        /// manifest's existence is not checked here.
        /// </summary>
        [Serializable]
        internal sealed class FindManifestPathsSequence : GeneratedSequenceBase<FilePath>
        {
            public IFileProvider cacheProvider;
            public Activity span;
            public FilePathPattern commitFilePattern;
            public IEnumerator<FilePath> directories;
            public IEnumerator<FilePath> commitFiles;
            public int state;
            public FilePath current;

            public FindManifestPathsSequence(IFileProvider cacheProvider, Activity span, FilePathPattern commitFilePattern, IEnumerator<FilePath> directories, IEnumerator<FilePath> commitFiles, int state, FilePath current)
            {
                this.cacheProvider = cacheProvider;
                this.span = span;
                this.commitFilePattern = commitFilePattern;
                this.directories = directories;
                this.commitFiles = commitFiles;
                this.state = state;
                this.current = current;
            }

            /// <summary>
            /// Returns 1 after setting current to the next manifest path, or 0 once the sequence is
            /// finished; states 1 to 4 skip the switch and resume the loop where the last call
            /// stopped.
            /// </summary>
            public override int GenerateNext(ref IEnumerable<FilePath> next)
            {
                switch (state)
                {
                    case 0:
                        span = trace.Info("findPackageManifestPaths");
                        state = 1;
                        commitFilePattern = FilePathPattern.HasLastName(".prism-commit", null);
                        // Depth 1 lists only the cache root's direct children, and the filter
                        // keeps just the directories.
                        directories = System.Linq.Enumerable.Select(System.Linq.Enumerable.Where(cacheProvider.List(FilePath.Empty, PathRecursionDepth.NewDownTo(1u)), n => !n.IsFile), n => n.Path).GetEnumerator();
                        state = 2;
                        break;
                    // A finished sequence keeps returning 0 without touching the disposed
                    // enumerators.
                    case 5:
                        current = default(FilePath);
                        return 0;
                }

                while (directories != null)
                {
                    if (commitFiles == null)
                    {
                        // Once the directories run out, they are disposed and the loop ends, so
                        // the span is closed below.
                        if (!directories.MoveNext())
                        {
                            state = 1;
                            directories.Dispose();
                            directories = null;
                            commitFilePattern = null;
                            break;
                        }

                        // Depth 0 searches only the directory itself and no subdirectories, so a
                        // commit file deeper in the tree is not found.
                        commitFiles = Typex_IFileProvider.EnumerateFilePaths(cacheProvider, directories.Current, PathRecursionDepth.NewDownTo(0u), commitFilePattern).GetEnumerator();
                        state = 3;
                    }

                    if (commitFiles.MoveNext())
                    {
                        FilePath commitFile = commitFiles.Current;
                        state = 4;
                        // The commit file's parent is the package directory, so the manifest path
                        // is that directory's sibling file.
                        current = commitFile.Parent.Combine(new[] { "NavxManifest.xml" });
                        return 1;
                    }

                    // This directory's commit files are used up; commitFiles is cleared so the
                    // next pass moves to the next directory.
                    state = 2;
                    commitFiles.Dispose();
                    commitFiles = null;
                }

                state = 5;
                span?.Dispose();
                span = null;
                current = default(FilePath);
                return 0;
            }

            /// <summary>
            /// Releases resources from the innermost outward (commit enumerator, then directories,
            /// then span), depending on how far enumeration got. Each step advances state before it
            /// disposes, so a Dispose that throws is not run again. The error is kept and rethrown
            /// after the loop reaches state 5.
            /// </summary>
            public override void Close()
            {
                Exception error = null;

                while (state != 5)
                {
                    try
                    {
                        if (state == 3 || state == 4)
                        {
                            state = 2;
                            commitFiles?.Dispose();
                        }

                        if (state == 2)
                        {
                            state = 1;
                            directories?.Dispose();
                        }

                        if (state == 1)
                        {
                            state = 5;
                            span?.Dispose();
                        }

                        state = 5;
                        current = default(FilePath);
                    }
                    catch (Exception ex)
                    {
                        error = ex;
                    }
                }

                if (error != null)
                {
                    throw error;
                }
            }

            /// <summary>
            /// Only a started, unfinished sequence can hold open enumerators or a span that Close
            /// must release.
            /// </summary>
            public override bool CheckClose => state != 0 && state != 5;

            public override FilePath LastGenerated => current;

            /// <summary>
            /// Each fresh enumerator starts at state 0 with only the provider carried over, so it
            /// opens its own span and enumerators.
            /// </summary>
            public override IEnumerator<FilePath> GetFreshEnumerator()
            {
                return new FindManifestPathsSequence(cacheProvider, null, null, null, null, 0, default(FilePath));
            }
        }

        /// <summary>
        /// Opens a span for one manifest load and ties its disposal, through Using, to the end of
        /// the guarded load body.
        /// </summary>
        [Serializable]
        internal sealed class TryCreatePackageCacheResultFunc : FSharpFunc<Unit, FSharpAsync<CacheScanResult>>
        {
            public IFileProvider cacheProvider;
            public FilePath manifestPath;
            public ILogger logger;

            internal TryCreatePackageCacheResultFunc(IFileProvider cacheProvider, FilePath manifestPath, ILogger logger)
            {
                this.cacheProvider = cacheProvider;
                this.manifestPath = manifestPath;
                this.logger = logger;
            }

            public override FSharpAsync<CacheScanResult> Invoke(Unit unit)
            {
                Activity span = trace.Info("tryCreatePackageCacheResultAsync");
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Using<Activity, CacheScanResult>(
                    span,
                    new TryCreatePackageCacheResultBody(cacheProvider, manifestPath, logger));
            }
        }

        [Serializable]
        internal sealed class TryCreatePackageCacheResultBody : FSharpFunc<Activity, FSharpAsync<CacheScanResult>>
        {
            public IFileProvider cacheProvider;
            public FilePath manifestPath;
            public ILogger logger;

            internal TryCreatePackageCacheResultBody(IFileProvider cacheProvider, FilePath manifestPath, ILogger logger)
            {
                this.cacheProvider = cacheProvider;
                this.manifestPath = manifestPath;
                this.logger = logger;
            }

            /// <summary>
            /// The span is tagged with the manifest name before loading starts, so even failed
            /// loads can be traced to their file.
            /// </summary>
            public override FSharpAsync<CacheScanResult> Invoke(Activity span)
            {
                Vallavan.Basis.Typex_OTel.SetTagSafe(span, "manifest.file.path", manifestPath.Name);

                // Delay defers LoadManifestDelayed.Invoke until the async runs inside the
                // try-with, so exceptions thrown while that step is being built are caught as
                // well.
                FSharpAsync<CacheScanResult> body = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<CacheScanResult>(
                    new LoadManifestDelayed(cacheProvider, manifestPath, logger));

                return AsyncPrimitives.MakeAsync<CacheScanResult>(new TryLoadManifestWithHandler(manifestPath, logger, span, body));
            }
        }

        /// <summary>
        /// Converts any exception from loading or parsing a manifest into an Error result, after
        /// marking the span as failed and logging the manifest name.
        /// </summary>
        [Serializable]
        internal sealed class ManifestLoadErrorHandler : FSharpFunc<Exception, FSharpOption<FSharpAsync<CacheScanResult>>>
        {
            public FilePath manifestPath;
            public ILogger logger;
            public Activity span;

            internal ManifestLoadErrorHandler(FilePath manifestPath, ILogger logger, Activity span)
            {
                this.manifestPath = manifestPath;
                this.logger = logger;
                this.span = span;
            }

            public override FSharpOption<FSharpAsync<CacheScanResult>> Invoke(Exception ex)
            {
                Vallavan.Basis.Typex_OTel.SetErrorWithException(span, ex);

                Vallavan.Basis.Typex_ILogger.ErrorSafely(
                    logger,
                    ex,
                    "Error loading or parsing package manifest from package cache: {path}",
                    new object[] { manifestPath.Name });

                CacheScanResult error = CacheScanResult.NewError(ex);
                // Returning Some tells TryWith the exception is handled, so the caller gets the
                // Error result instead of a faulted async.
                return FSharpOption<FSharpAsync<CacheScanResult>>.Some(
                    AsyncPrimitives.MakeAsync<CacheScanResult>(new ReturnStoredScanResult(error)));
            }
        }

        /// <summary>
        /// Runs the delayed manifest load with ManifestLoadErrorHandler as its exception handler,
        /// in the caller's activation.
        /// </summary>
        [Serializable]
        internal sealed class TryLoadManifestWithHandler : FSharpFunc<AsyncActivation<CacheScanResult>, AsyncReturn>
        {
            public FilePath manifestPath;
            public ILogger logger;
            public Activity span;
            public FSharpAsync<CacheScanResult> computation;

            internal TryLoadManifestWithHandler(FilePath manifestPath, ILogger logger, Activity span, FSharpAsync<CacheScanResult> computation)
            {
                this.manifestPath = manifestPath;
                this.logger = logger;
                this.span = span;
                this.computation = computation;
            }

            public override AsyncReturn Invoke(AsyncActivation<CacheScanResult> ctxt)
            {
                return AsyncPrimitives.TryWith<CacheScanResult>(ctxt, computation, new ManifestLoadErrorHandler(manifestPath, logger, span));
            }
        }

        [Serializable]
        internal sealed class LoadManifestDelayed : FSharpFunc<Unit, FSharpAsync<CacheScanResult>>
        {
            public IFileProvider cacheProvider;
            public FilePath manifestPath;
            public ILogger logger;

            internal LoadManifestDelayed(IFileProvider cacheProvider, FilePath manifestPath, ILogger logger)
            {
                this.cacheProvider = cacheProvider;
                this.manifestPath = manifestPath;
                this.logger = logger;
            }

            /// <summary>
            /// Derives the commit file path from the manifest's own directory, so
            /// "pkg/NavxManifest.xml" pairs with "pkg/.prism-commit". The same pairing is used by
            /// FindManifestPathsSequence. The manifest's read async and the commit file name are
            /// then handed to ManifestTextBindStep.
            /// </summary>
            public override FSharpAsync<CacheScanResult> Invoke(Unit unit)
            {
                FilePath cacheRoot = manifestPath.Parent;
                FileName commitFileName = FileName.NewFile(cacheRoot.Combine(new[] { ".prism-commit" }));

                FSharpAsync<string> manifestText = cacheProvider.ReadTextAsync(manifestPath);

                return AsyncPrimitives.MakeAsync<CacheScanResult>(
                    new ManifestTextBindStep(cacheProvider, manifestPath, logger, commitFileName, manifestText));
            }
        }

        [Serializable]
        internal sealed partial class CommitFileContinuation : FSharpFunc<string, FSharpAsync<CacheScanResult>>
        {
            public IFileProvider cacheProvider;
            public FilePath manifestPath;
            public ILogger logger;
            /// <summary>
            /// Names the ".prism-commit" file that sits in the same directory as the manifest at
            /// manifestPath.
            /// </summary>
            public FileName commitFileName;
        }
    }
}
