namespace Vallavan.Workspace;

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using FSharp.Control;
using AsyncSeq = FSharp.Control.AsyncSeq;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.IO;
using Serilog;
using Vallavan.Basis;
using Vallavan.FileSystem;
using Vallavan.Syntax.Xliff;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;
using u = Microsoft.FSharp.Core.Unit;

/// <summary>
/// Provides functionality for scanning and loading translation files within a workspace, including reading, indexing,
/// and managing translation data from various sources.
/// </summary>
[RequireQualifiedAccess]
[CompilationMapping(SourceConstructFlags.Module)]
public static partial class WorkspaceTranslationScanner
{
    [CompilationMapping(SourceConstructFlags.Value)]
    internal static Vallavan.Basis.ATrace trace
    {
        get
        {
            // All defaults below come from one shared ScannerStatics holder, so changing it
            // affects every scan.
            return PackageCacheAsync.ScannerStatics.Tracer;
        }
    }

    [CompilationMapping(SourceConstructFlags.Value)]
    public static Vallavan.FileSystem.PathRecursionDepth DefaultScanDepth
    {
        get
        {
            return PackageCacheAsync.ScannerStatics.DefaultScanDepth;
        }
    }

    /// <summary>
    /// Bundles the index mode, LZ4 stream mode, recycle flag, lazy memory stream manager and save
    /// kind used by OpenTranslationStream.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Value)]
    internal static ScanOptions<WorkspaceTranslationScanner.IndexFileMode, WorkspaceTranslationScanner.LZ4StreamMode, bool, System.Lazy<Microsoft.IO.RecyclableMemoryStreamManager>, WorkspaceTranslationScanner.SaveKind> defaultOptions
    {
        get
        {
            return PackageCacheAsync.ScannerStatics.StreamSettings;
        }
    }

    [CompilationMapping(SourceConstructFlags.Value)]
    internal static WorkspaceTranslationScanner.IndexFileMode DefaultIndexFileMode
    {
        get
        {
            return PackageCacheAsync.ScannerStatics.DefaultIndexFileMode;
        }
    }

    [CompilationMapping(SourceConstructFlags.Value)]
    internal static WorkspaceTranslationScanner.LZ4StreamMode DefaultLz4StreamMode
    {
        get
        {
            return PackageCacheAsync.ScannerStatics.DefaultLz4Mode;
        }
    }

    [CompilationMapping(SourceConstructFlags.Value)]
    internal static WorkspaceTranslationScanner.SaveKind DefaultSaveKind
    {
        get
        {
            return PackageCacheAsync.ScannerStatics.DefaultSaveKind;
        }
    }

    /// <summary>
    /// Asynchronously opens a readable stream for an XML Localization Interchange File Format (XLIFF) translation file.
    /// </summary>
    /// <param name="fileProvider">
    /// The file provider used to access files and directories.
    /// </param>
    /// <param name="xlfPath">
    /// The path to the XLIFF or LZ4-compressed XLIFF translation file to open for reading.
    /// </param>
    /// <returns>
    /// An FSharpAsync computation that, when run, yields a readable stream for the translation file.
    /// </returns>
    public static FSharpAsync<Stream> openReadTranslationStreamAsync(IFileProvider fileProvider, FilePath xlfPath)
    {
        // Delay means the file is opened only when the computation runs, and again on each run.
        return DefaultAsyncBuilder.Delay<Stream>(new OpenReadStreamComputation(fileProvider, xlfPath));
    }

    public static FSharpOption<Vallavan.FileSystem.FileName> tryGetIndexFileName(Vallavan.FileSystem.IFileProvider fileProvider, Vallavan.FileSystem.FilePath xlfFilePath, WorkspaceTranslationScanner.LocationKind locationKind)
    {
        // An index file name exists only for location kind tag 1; every other kind gives None.
        if (locationKind.Tag != 1)
        {
            return null;
        }

        Vallavan.FileSystem.FilePath indexPath;
        // An ".xlf.lz4" path gets the extension from Path.GetExtension(".xlf.snapshot"), which is
        // ".snapshot", so "a.xlf.lz4" becomes "a.xlf.snapshot".
        if (xlfFilePath.HasExtension(".xlf.lz4", fileProvider.Comparison))
        {
            indexPath = xlfFilePath.ChangeExtension(System.IO.Path.GetExtension(".xlf.snapshot"));
        }
        else
        {
            // Any other path gets its extension replaced by ".xlf.snapshot" for the index file name.
            indexPath = xlfFilePath.ChangeExtension(".xlf.snapshot");
        }

        FilePath filePath = indexPath;

        return Microsoft.FSharp.Core.FSharpOption<Vallavan.FileSystem.FileName>.Some(Vallavan.FileSystem.FileName.NewFile(filePath));
    }

    /// <summary>
    /// Asynchronously saves translation index metadata to persistent storage based on the specified location kind.
    /// </summary>
    /// <param name="fileProvider">
    /// An <see cref="Vallavan.FileSystem.IFileProvider"/> used to access files and directories for saving the index.
    /// </param>
    /// <param name="metadata">
    /// A <see cref="TranslationFileMetadata"/> object containing the translation index metadata to save.
    /// </param>
    /// <param name="locationKind">
    /// A <see cref="WorkspaceTranslationScanner.LocationKind"/> value indicating where to persist the index metadata:
    /// as a sidecar file alongside the translation, or embedded within the translation file itself.
    /// </param>
    /// <returns>
    /// An <see cref="Microsoft.FSharp.Control.FSharpAsync{T}"/> representing the asynchronous saving operation.
    /// </returns>
    public static FSharpAsync<u> saveIndexAsync(Vallavan.FileSystem.IFileProvider fileProvider, TranslationFileMetadata metadata, WorkspaceTranslationScanner.LocationKind locationKind)
    {
        // Nothing is written until the returned computation is run.
        return DefaultAsyncBuilder.Delay<Microsoft.FSharp.Core.Unit>(new WorkspaceTranslationScanner.SaveIndexComputation(fileProvider, metadata, locationKind));
    }

    /// <summary>
    /// Attempts to load translation index metadata from a specified file, with options for locating the index
    /// data.
    /// </summary>
    /// <param name="moduleId">
    /// Module identifier used to locate and release a shared TransUnitIndexStore.
    /// </param>
    /// <param name="fileProvider">
    /// File provider used to locate and read the translation index file.
    /// </param>
    /// <param name="filePath">
    /// Path to the translation file from which to load the index metadata.
    /// </param>
    /// <param name="locationKind">
    /// Specifies whether the index metadata is external (.xlf.snapshot) or embedded within the file.
    /// </param>
    /// <param name="logger">
    /// Optional logger for diagnostics.
    /// </param>
    /// <returns>
    /// An <see cref="FSharpOption{T}"/> containing the loaded <see cref="TranslationFileMetadata"/> if the file exists
    /// and can be successfully read; otherwise, <see langword="null"/>.
    /// </returns>
    public static FSharpAsync<FSharpOption<TranslationFileMetadata>> tryLoadIndexAsync(System.Guid moduleId, Vallavan.FileSystem.IFileProvider fileProvider, Vallavan.FileSystem.FilePath filePath, WorkspaceTranslationScanner.LocationKind locationKind, Serilog.ILogger logger)
    {
        // The moduleId selects the shared index store entry to look up and release.
        return DefaultAsyncBuilder.Delay<FSharpOption<TranslationFileMetadata>>(new WorkspaceTranslationScanner.TryLoadIndexComputation(moduleId, fileProvider, filePath, locationKind, logger));
    }

    /// <summary>
    /// Scans the specified directory for XLIFF translation files (.xlf) and returns their paths as a lazily evaluated
    /// sequence.
    /// </summary>
    /// <param name="fileProvider">
    /// An object that provides access to the file system for scanning XLIFF translation files.
    /// </param>
    /// <param name="translationsPath">
    /// The path to the directory containing XLIFF translation files to scan.
    /// </param>
    /// <param name="locationKind">
    /// The source location kind from which to retrieve translation file paths.
    /// </param>
    /// <param name="overrideDepth">
    /// An optional maximum directory depth to scan. If None, the default scan depth is used.
    /// </param>
    /// <returns>
    /// An IEnumerable of FilePath representing the file paths of XLIFF translation files found within the specified
    /// directory.
    /// </returns>
    public static IEnumerable<FilePath> scanTranslationFilesAsync(
        IFileProvider fileProvider, FilePath translationsPath, WorkspaceTranslationScanner.LocationKind locationKind,
        FSharpOption<PathRecursionDepth> overrideDepth)
    {
        // The enumerable starts with no current child path and zero progress; scanning is lazy and
        // begins only when it is enumerated.
        FilePath childPath = default;
        WorkspaceTranslationScanner.TranslationFileEnumerable enumerable = new WorkspaceTranslationScanner.TranslationFileEnumerable(fileProvider, translationsPath, locationKind, overrideDepth, null, null, 0, childPath);

        return enumerable;
    }

    /// <summary>
    /// Shared across calls and threads, keyed by string, so concurrent loads see the same index
    /// entries.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Value)]
    internal static ConcurrentDictionary<string, WorkspaceTranslationScanner.TransUnitIndexEntry> transUnitIndexes
    {
        get
        {
            return PackageCacheAsync.ScannerStatics.IndexCache;
        }
    }

    /// <summary>
    /// Asynchronously loads translation units from an XLIFF file and yields parsed results as they become available.
    /// </summary>
    /// <param name="fileProvider">
    /// File provider used to locate and read the XLIFF file containing translation units.
    /// </param>
    /// <param name="xlfPath">
    /// Path to the XLIFF file from which translation units are to be loaded.
    /// </param>
    /// <param name="options">
    /// Search options that specify filters and criteria for including translation units in the load operation.
    /// </param>
    /// <returns>
    /// An asynchronous sequence of XliffTranslationUnitParseResult values, each representing the parse result of a 
    /// translation unit from the file.
    /// </returns>
    public static IAsyncEnumerable<XliffTranslationUnitParseResult> loadTranslationUnitsAsync(IFileProvider fileProvider, FilePath xlfPath, TranslationSearchOptions options)
    {
        // Delayed so the file is opened only when the sequence is first enumerated, and again for
        // each new enumeration.
        return AsyncSeq.delay<XliffTranslationUnitParseResult>(new WorkspaceTranslationScanner.LoadTranslationUnitsSequence(fileProvider, xlfPath, options));
    }

    /// <summary>
    /// Load or index a single translation file, optionally caching metadata and translation units for later use.
    /// </summary>
    /// <param name="moduleId">
    /// Module id used to locate and release a shared TransUnitIndexStore.
    /// </param>
    /// <param name="fileProvider">
    /// The file provider to use for accessing the file system, including locating and reading the translation file.
    /// </param>
    /// <param name="filePath">
    /// The path to the translation file (e.g., .xlf or .lz4) to load or index.
    /// </param>
    /// <param name="loadKind">
    /// Load from source or index (creates a sidecar file or updates embedded).
    /// </param>
    /// <param name="locationKind">
    /// Source of the translations (sidecar file or embedded).
    /// </param>
    /// <param name="indexFileMode">
    /// Indicates whether the index file (.xlf.snapshot) should be loaded or modified (updated or deleted).
    /// </param>
    /// <param name="sources">
    /// Whitelist of acceptable source languages.
    /// </param>
    /// <param name="targets">
    /// Whitelist of acceptable target languages.
    /// </param>
    /// <param name="logger">
    /// Optional logger for diagnostics.
    /// </param>
    /// <returns>
    /// An async computation that, when completed, yields the translation file metadata.
    /// </returns>
    public static FSharpAsync<TranslationFileMetadata> loadTranslationFileAsync(System.Guid moduleId, Vallavan.FileSystem.IFileProvider fileProvider, Vallavan.FileSystem.FilePath filePath, WorkspaceTranslationScanner.LoadKind loadKind, WorkspaceTranslationScanner.LocationKind locationKind, WorkspaceTranslationScanner.IndexFileMode indexFileMode, Vallavan.Syntax.Xliff.AcceptedLanguages sources, Vallavan.Syntax.Xliff.AcceptedLanguages targets, Serilog.ILogger logger)
    {
        // The returned computation does no work until run; each run loads or indexes the file
        // again.
        return DefaultAsyncBuilder.Delay<TranslationFileMetadata>(new WorkspaceTranslationScanner.LoadFileComputation(moduleId, fileProvider, filePath, loadKind, locationKind, indexFileMode, sources, targets, logger));
    }

    /// <summary>
    /// Loads and indexes translation files from a specified directory and its subdirectories.
    /// </summary>
    /// <param name="moduleId">
    /// Module identifier used to locate and release a shared TransUnitIndexStore.
    /// </param>
    /// <param name="fileProvider">
    /// File provider used to access and read files in the file system.
    /// </param>
    /// <param name="translationsPath">
    /// Path to the root directory containing translation files to be loaded and indexed.
    /// </param>
    /// <param name="loadKind">
    /// Specifies whether to load from source or index to. Indexing creates a sidecar file or updates embedded index.
    /// </param>
    /// <param name="locationKind">
    /// Source of the translations, indexes and translation units (sidecar file or embedded).
    /// </param>
    /// <param name="sources">
    /// Whitelist of acceptable source languages.
    /// </param>
    /// <param name="targets">
    /// Whitelist of acceptable target languages.
    /// </param>
    /// <param name="logger">
    /// Optional logger for diagnostics.
    /// </param>
    /// <returns>
    /// IAsyncEnumerable of the translation file metadata of each loaded file.
    /// </returns>
    public static IAsyncEnumerable<TranslationFileMetadata> loadTranslationFilesAsync(
        System.Guid moduleId, IFileProvider fileProvider, FilePath translationsPath,
        LoadKind loadKind, LocationKind locationKind, IndexFileMode indexFileMode,
        AcceptedLanguages sources, AcceptedLanguages targets,
        FSharpOption<PathRecursionDepth> overrideScanDepth, ILogger logger)
    {
        // Files are loaded one after another as the sequence is pulled; stopping enumeration early
        // leaves later files unread.
        return AsyncSeq.delay<TranslationFileMetadata>(new WorkspaceTranslationScanner.LoadFilesEnumerable(moduleId, fileProvider, translationsPath, loadKind, locationKind, indexFileMode, sources, targets, overrideScanDepth, logger));
    }

    /// <summary>
    /// Compensation outcome is checked first: a cancelled or failed clean-up step overrides
    /// whatever the main computation produced, so a successful result is dropped when clean-up
    /// fails.
    /// </summary>
    internal static void DispatchTripleOutcome<TValue, TError, TCancel, TCompensationError, TCompensationCancel>(
        FSharpChoice<TValue, TError, TCancel> computationResult,
        FSharpChoice<u, TCompensationError, TCompensationCancel> compensationResult,
        FSharpFunc<TValue, u> onSuccess,
        FSharpFunc<System.Exception, u> onError,
        FSharpFunc<TCancel, u> onCancel)
        where TError : System.Exception where TCompensationError : System.Exception where TCompensationCancel : System.Exception
    {
        // Cancellation of the clean-up step is reported through onError, not onCancel, wrapped
        // with the cancellation as inner exception; callers waiting only on onCancel will not see
        // it.
        if (compensationResult is FSharpChoice<u, TCompensationError, TCompensationCancel>.Choice3Of3 compensationCancelled)
        {
            onError.Invoke(new System.Exception("Unexpected cancellation.", compensationCancelled.Item));
            return;
        }

        // When both the computation and the clean-up failed, both exceptions are kept in one
        // AggregateException, computation error first, so neither failure is lost.
        if (compensationResult is FSharpChoice<u, TCompensationError, TCompensationCancel>.Choice2Of3 compensationFailed)
        {
            if (computationResult is FSharpChoice<TValue, TError, TCancel>.Choice2Of3 computationFailed)
            {
                onError.Invoke(new System.AggregateException(new System.Exception[] { computationFailed.Item, compensationFailed.Item }));
            }
            else
            {
                onError.Invoke(compensationFailed.Item);
            }

            return;
        }

        // Only reached when clean-up completed normally; the computation's own outcome is then
        // passed to exactly one of the three continuations.
        switch (computationResult)
        {
            case FSharpChoice<TValue, TError, TCancel>.Choice2Of3 computationFailed:
                onError.Invoke(computationFailed.Item);
                break;
            case FSharpChoice<TValue, TError, TCancel>.Choice3Of3 computationCancelled:
                onCancel.Invoke(computationCancelled.Item);
                break;
            case FSharpChoice<TValue, TError, TCancel>.Choice1Of3 computationSucceeded:
                onSuccess.Invoke(computationSucceeded.Item);
                break;
        }
    }

    /// <summary>
    /// Runs the clean-up asynchronously and, once it settles in any of its three ways, hands the
    /// earlier computation result plus the clean-up outcome to the dispatch rules above.
    /// </summary>
    internal static void StartWithCompensation<TValue, TError, TCancel>(FSharpAsync<u> compensation, FSharpChoice<TValue, TError, TCancel> compResult, FSharpFunc<TValue, u> tupledArg0, FSharpFunc<System.Exception, u> tupledArg1, FSharpFunc<TCancel, u> tupledArg2) where TError : System.Exception
    {
        FSharpAsync.StartWithContinuations<u>(compensation, new WorkspaceTranslationScanner.ChoiceContinuationState<TValue, TError, TCancel>(compResult, tupledArg0, tupledArg1, tupledArg2), new WorkspaceTranslationScanner.ErrorContinuation2<TValue, TError, TCancel>(compResult, tupledArg0, tupledArg1, tupledArg2), new WorkspaceTranslationScanner.CancellationContinuation2<TValue, TError, TCancel>(compResult, tupledArg0, tupledArg1, tupledArg2), null);
    }

    /// <summary>
    /// Builds the continuation-taking function used for a try/finally style run: the computation
    /// result is captured first, then the compensation runs under the same token.
    /// </summary>
    internal static FSharpFunc<Tuple<FSharpFunc<u, u>, FSharpFunc<System.Exception, u>, FSharpFunc<System.OperationCanceledException, u>>, u> CreateCompensatedContinuations(FSharpAsync<u> computation, FSharpAsync<u> compensation, CancellationToken ct)
    {
        return new WorkspaceTranslationScanner.CompensatedContinuationTuple(computation, compensation, ct);
    }

    /// <summary>
    /// Same precedence rules as DispatchTripleOutcome: clean-up cancellation or failure wins over
    /// the computation result, and double failure yields an AggregateException.
    /// </summary>
    internal static void DispatchTripleOutcomeChecked<TValue, TError, TCancel, TCompensationError, TCompensationCancel>(
        FSharpChoice<TValue, TError, TCancel> computationResult,
        FSharpChoice<u, TCompensationError, TCompensationCancel> compensationResult,
        FSharpFunc<TValue, u> onSuccess,
        FSharpFunc<System.Exception, u> onError,
        FSharpFunc<TCancel, u> onCancel)
        where TError : System.Exception where TCompensationError : System.Exception where TCompensationCancel : System.Exception
    {
        if (compensationResult is FSharpChoice<u, TCompensationError, TCompensationCancel>.Choice3Of3 compensationCancelled)
        {
            onError.Invoke(new System.Exception("Unexpected cancellation.", compensationCancelled.Item));
            return;
        }

        if (compensationResult is FSharpChoice<u, TCompensationError, TCompensationCancel>.Choice2Of3 compensationFailed)
        {
            if (computationResult is FSharpChoice<TValue, TError, TCancel>.Choice2Of3 computationFailed)
            {
                onError.Invoke(new System.AggregateException(new System.Exception[] { computationFailed.Item, compensationFailed.Item }));
            }
            else
            {
                onError.Invoke(compensationFailed.Item);
            }

            return;
        }

        switch (computationResult)
        {
            case FSharpChoice<TValue, TError, TCancel>.Choice2Of3 computationFailed:
                onError.Invoke(computationFailed.Item);
                break;
            case FSharpChoice<TValue, TError, TCancel>.Choice3Of3 computationCancelled:
                onCancel.Invoke(computationCancelled.Item);
                break;
            case FSharpChoice<TValue, TError, TCancel>.Choice1Of3 computationSucceeded:
                onSuccess.Invoke(computationSucceeded.Item);
                break;
        }
    }

    /// <summary>
    /// Counterpart of StartWithCompensation that routes through the ChoiceValue, ChoiceError and
    /// ChoiceCancel continuations.
    /// </summary>
    internal static void RunWithCompensation<TValue, TError, TCancel>(FSharpAsync<u> compensation, FSharpChoice<TValue, TError, TCancel> compResult, FSharpFunc<TValue, u> tupledArg0, FSharpFunc<System.Exception, u> tupledArg1, FSharpFunc<TCancel, u> tupledArg2) where TError : System.Exception
    {
        FSharpAsync.StartWithContinuations<u>(compensation, new WorkspaceTranslationScanner.ChoiceValueContinuation<TValue, TError, TCancel>(compResult, tupledArg0, tupledArg1, tupledArg2), new WorkspaceTranslationScanner.ChoiceErrorContinuation<TValue, TError, TCancel>(compResult, tupledArg0, tupledArg1, tupledArg2), new WorkspaceTranslationScanner.ChoiceCancelContinuation<TValue, TError, TCancel>(compResult, tupledArg0, tupledArg1, tupledArg2), null);
    }

    /// <summary>
    /// Stream-typed variant of CreateCompensatedContinuations, so a stream-producing computation is
    /// followed by its clean-up step.
    /// </summary>
    internal static FSharpFunc<Tuple<FSharpFunc<Stream, u>, FSharpFunc<System.Exception, u>, FSharpFunc<System.OperationCanceledException, u>>, u> CreateStreamContinuations(FSharpAsync<Stream> computation, FSharpAsync<u> compensation, CancellationToken ct)
    {
        return new WorkspaceTranslationScanner.StartWithContinuationsFunc(computation, compensation, ct);
    }

    /// <summary>
    /// Only paths ending in ".xlf.lz4" are accepted; any other extension makes the returned
    /// computation fail with the extension in the message, e.g. "Unknown translation file extension
    /// .xlf".
    /// </summary>
    internal static FSharpAsync<Stream> OpenTranslationStream(FilePath xlfPath, IFileProvider fileProvider, Activity span, CancellationToken cancellationToken, u unitVar)
    {
        if (xlfPath.HasExtension(".xlf.lz4", fileProvider.Comparison))
        {
            WorkspaceTranslationScanner.LZ4StreamMode streamMode = defaultOptions.LZ4StreamMode;

            // Buffer mode keeps reading from the file itself through a 1 MiB (1048576 bytes)
            // buffer; the file handle stays open for as long as the caller holds the returned
            // stream.
            if (streamMode is WorkspaceTranslationScanner.LZ4StreamMode._Buffer)
            {
                Stream fileStream = fileProvider.OpenRead(FileName.NewFile(xlfPath));
                Stream bufferedStream = new BufferedStream(fileStream, 1048576);
                return AsyncPrimitives.MakeAsync<Stream>(new WorkspaceTranslationScanner.BufferedStreamResultAsync(bufferedStream));
            }

            // MemoryCopy reads the whole file into memory so the file handle can be released
            // before the caller starts reading; memory use grows with the file size.
            if (streamMode is WorkspaceTranslationScanner.LZ4StreamMode.MemoryCopy memoryCopy)
            {
                bool recycle = memoryCopy._recycle;
                Stream sourceStream = fileProvider.OpenRead(FileName.NewFile(xlfPath));
                Stream chosenStream;
                // When recycle is set, the target buffer comes from the shared, lazily created
                // RecyclableMemoryStreamManager in the default options instead of a fresh
                // MemoryStream.
                if (recycle)
                {
                    chosenStream = defaultOptions.RecyclableMemoryStreamManager.Value.GetStream();
                }
                else
                {
                    chosenStream = new MemoryStream();
                }

                // The copy runs under the caller's cancellation token and is traced against the
                // given activity span.
                FSharpAsync<u> copyComputation = DefaultAsyncBuilder.Delay<u>(new WorkspaceTranslationScanner.CopyStreamToMemoryAsync(cancellationToken, sourceStream, chosenStream));
                FSharpAsync<u> tracedCopy = AsyncPrimitives.MakeAsync<u>(new WorkspaceTranslationScanner.CopyStreamAsync(span, chosenStream, copyComputation));
                FSharpAsync<Stream> resultComputation = DefaultAsyncBuilder.Delay<Stream>(new WorkspaceTranslationScanner.ResultStreamComputation(chosenStream));
                FSharpFunc<u, FSharpAsync<Stream>> returnHandler = new WorkspaceTranslationScanner.StreamComputationReturn(resultComputation);
                // The memory stream is handed back only after the copy has finished.
                FSharpAsync<Stream> copyThenReturn = AsyncPrimitives.MakeAsync<Stream>(new WorkspaceTranslationScanner.CopyThenReturnStream(tracedCopy, returnHandler));
                // The source file stream is disposed as the clean-up step whether the copy
                // succeeded, failed or was cancelled; the memory stream is not disposed here and
                // belongs to the caller.
                FSharpAsync<u> disposeComputation = DefaultAsyncBuilder.Delay<u>(new WorkspaceTranslationScanner.DisposeComputation(sourceStream));
                return DefaultAsyncBuilder.Delay<Stream>(new WorkspaceTranslationScanner.DeferredStreamAsync(copyThenReturn, disposeComputation));
            }

            // Any other LZ4 stream mode returns the raw file stream unbuffered.
            Stream stream = fileProvider.OpenRead(FileName.NewFile(xlfPath));
            return AsyncPrimitives.MakeAsync<Stream>(new WorkspaceTranslationScanner.StreamResultAsync(stream));
        }

        string fileExtension = System.IO.Path.GetExtension(xlfPath.Name);
        // The format call throws while building the computation, so the failure surfaces before
        // FailedStreamAsync is reached.
        Stream failedStream = PrintfModule.PrintFormatToStringThenFail<Stream, Stream>(new Microsoft.FSharp.Core.PrintfFormat<Stream, u, string, Stream, string>("Unknown translation file extension %s%P()", new object[] { fileExtension }, null));
        return AsyncPrimitives.MakeAsync<Stream>(new WorkspaceTranslationScanner.FailedStreamAsync(failedStream));
    }
}
