/*
 * Builds a multimap from package GUID to each package file's path and manifest module, by
 * enumerating package files through an IFileProvider and extracting each manifest asynchronously
 * in sequence. A progress counter and the map are shared by the per-file step, which reports the
 * current index before each extraction. The scan runs inside a trace Activity that is disposed
 * when the async completes. The file also settles a computation's outcome once a compensation
 * async has run, holds the record of options for committing a package, and has small adapters that
 * map progress and status values.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Serilog;
using Vallavan.Basis;
using Vallavan.FileSystem;
using Activity = System.Diagnostics.Activity;

namespace Vallavan.Workspace;

public static partial class PackageCache
{
  /// <summary>
  /// Picks which callback receives the final outcome once both the main result and the compensation
  /// result are known. Compensation cancellation wins over everything and is reported as an error,
  /// not a cancellation. Compensation failure comes next. Only when compensation succeeded does the
  /// main result's own success, error or cancel case get through.
  /// </summary>
  internal static void DispatchCompensationResult<T, TError, TCancel, TCompError, TCompCancel>(FSharpChoice<T, TError, TCancel> result, FSharpChoice<Unit, TCompError, TCompCancel> compensationResult, FSharpFunc<T, Unit> onSuccess, FSharpFunc<Exception, Unit> onError, FSharpFunc<TCancel, Unit> onCancel) where TError : Exception where TCompError : Exception where TCompCancel : Exception
  {
    if (compensationResult is FSharpChoice<Unit, TCompError, TCompCancel>.Choice3Of3 compensationCancelled)
    {
      // Cancellation of the compensation is wrapped so the onError path sees it, with the cancel
      // value kept as the inner exception.
      onError.Invoke(new Exception("Unexpected cancellation.", compensationCancelled.Item));
      return;
    }

    // If both steps failed, the two errors are combined, with the main error first. For example,
    // an I/O error plus a cleanup error give an AggregateException holding both. If only the
    // compensation failed, a main success or cancellation is dropped and only the compensation
    // error is reported.
    if (compensationResult is FSharpChoice<Unit, TCompError, TCompCancel>.Choice2Of3 compensationFailed)
    {
      if (result is FSharpChoice<T, TError, TCancel>.Choice2Of3 failed)
      {
        onError.Invoke(new AggregateException(new Exception[] { failed.Item, compensationFailed.Item }));
      }
      else
      {
        onError.Invoke(compensationFailed.Item);
      }

      return;
    }

    if (result is FSharpChoice<T, TError, TCancel>.Choice2Of3 error)
    {
      onError.Invoke(error.Item);
    }
    else if (result is FSharpChoice<T, TError, TCancel>.Choice3Of3 cancelled)
    {
      onCancel.Invoke(cancelled.Item);
    }
    else
    {
      // Reaching here means the result is neither the error case nor the cancel case, so the cast
      // to the success case cannot fail.
      onSuccess.Invoke(((FSharpChoice<T, TError, TCancel>.Choice1Of3)result).Item);
    }
  }

  /// <summary>
  /// Runs the compensation async and hands compResult and the three callbacks to each continuation
  /// object, so the outcome can be dispatched however the compensation ends. The trailing null
  /// leaves the optional cancellation token unset.
  /// </summary>
  internal static void StartCompensatedAsync<T, TError, TCancel>(FSharpAsync<Unit> compensation, FSharpChoice<T, TError, TCancel> compResult, FSharpFunc<T, Unit> onSuccess, FSharpFunc<Exception, Unit> onError, FSharpFunc<TCancel, Unit> onCancel) where TError : Exception
  {
    FSharpAsync.StartWithContinuations<Unit>(
      compensation,
      new OnSuccessContinuation<T, TError, TCancel>(compResult, onSuccess, onError, onCancel),
      new OnErrorContinuation<T, TError, TCancel>(compResult, onSuccess, onError, onCancel),
      new OnCancelContinuation<T, TError, TCancel>(compResult, onSuccess, onError, onCancel),
      null);
  }

  /// <summary>
  /// Wraps the computation, the compensation and the token in a function object that takes the
  /// success, error and cancel callbacks as one tuple.
  /// </summary>
  internal static FSharpFunc<Tuple<FSharpFunc<FSharpResult<PackageCacheScanResult, Exception>, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>>, Unit> CreateScanWorkflow(FSharpAsync<FSharpResult<PackageCacheScanResult, Exception>> computation, FSharpAsync<Unit> compensation, CancellationToken ct)
  {
    return new StartWithContinuationsStep(computation, compensation, ct);
  }

  [Serializable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class CommitOptions
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Version version;

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    [DebuggerNonUserCode]
    public Version PrismVersion => version;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal IFileProvider fileProvider2;

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    [DebuggerNonUserCode]
    public IFileProvider TargetFileProvider => fileProvider2;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FilePath directory;

    [CompilationMapping(SourceConstructFlags.Field, 2)]
    [DebuggerNonUserCode]
    public FilePath TargetDirectory => directory;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal long fileLength;

    [CompilationMapping(SourceConstructFlags.Field, 3)]
    [DebuggerNonUserCode]
    public long PackageFileLength => fileLength;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal DateTimeOffset fileLastWrite;

    [CompilationMapping(SourceConstructFlags.Field, 4)]
    [DebuggerNonUserCode]
    public DateTimeOffset PackageFileLastWrite => fileLastWrite;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal PackageSignature fileSignature;

    [CompilationMapping(SourceConstructFlags.Field, 5)]
    [DebuggerNonUserCode]
    public PackageSignature PackageFileSignature => fileSignature;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int entries;

    [CompilationMapping(SourceConstructFlags.Field, 6)]
    [DebuggerNonUserCode]
    public int EntryCount => entries;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Module manifestModule;

    [CompilationMapping(SourceConstructFlags.Field, 7)]
    [DebuggerNonUserCode]
    public Module Manifest => manifestModule;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpFunc<PackageCacheProcessingStatus, FSharpAsync<Unit>> progressCallback;

    [CompilationMapping(SourceConstructFlags.Field, 8)]
    [DebuggerNonUserCode]
    public FSharpFunc<PackageCacheProcessingStatus, FSharpAsync<Unit>> Progress => progressCallback;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal ILogger serilogLogger;

    [CompilationMapping(SourceConstructFlags.Field, 9)]
    [DebuggerNonUserCode]
    public ILogger Logger => serilogLogger;

    /// <summary>
    /// The DynamicDependency attribute keeps all fields and properties of this type from being
    /// trimmed, which the reflection-based ToString below relies on.
    /// </summary>
    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(CommitOptions))]
    public CommitOptions(Version prismVersion, IFileProvider targetFileProvider, FilePath targetDirectory, long packageFileLength, DateTimeOffset packageFileLastWrite, PackageSignature packageFileSignature, int entryCount, Module manifest, FSharpFunc<PackageCacheProcessingStatus, FSharpAsync<Unit>> progress, ILogger logger)
    {
      version = prismVersion;
      fileProvider2 = targetFileProvider;
      directory = targetDirectory;
      fileLength = packageFileLength;
      fileLastWrite = packageFileLastWrite;
      fileSignature = packageFileSignature;
      entries = entryCount;
      manifestModule = manifest;
      progressCallback = progress;
      serilogLogger = logger;
    }

    /// <summary>
    /// Formats the whole record with the "%+A" structured printer, so each property appears with
    /// its name.
    /// </summary>
    public override string ToString() => ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<CommitOptions, string>, Unit, string, string, CommitOptions>("%+A")).Invoke(this);
  }

  [Serializable]
  internal sealed class StatusMapper : FSharpFunc<PackageProcessingStatus, PackageCacheProcessingStatus>
  {
    [DebuggerNonUserCode]
    internal StatusMapper()
    {
    }

    public override PackageCacheProcessingStatus Invoke(PackageProcessingStatus Item) => PackageCacheProcessingStatus.NewPackageProcessing(Item);

    internal static readonly StatusMapper Instance = new StatusMapper();
  }

  [Serializable]
  internal sealed class PackageMapBuilder : FSharpFunc<Unit, FSharpAsync<IMultiMap<Guid, Tuple<FilePath, Module>>>>
  {
    public IFileProvider fileProvider;

    public IProgress<Tuple<FilePath, ProgressIndex>> progress;

    [DebuggerNonUserCode]
    internal PackageMapBuilder(IFileProvider fileProvider, IProgress<Tuple<FilePath, ProgressIndex>> progress)
    {
      this.fileProvider = fileProvider;
      this.progress = progress;
    }

    public override FSharpAsync<IMultiMap<Guid, Tuple<FilePath, Module>>> Invoke(Unit unitVar)
    {
      // The Activity is started when Invoke is called, not when the async runs. Using disposes it
      // when the scan ends, whether it succeeds or fails.
      Activity operation = PackageCache.trace.Info("createPackageMapAsync");
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Using<Activity, IMultiMap<Guid, Tuple<FilePath, Module>>>(operation, new PackageMapScanner(fileProvider, progress));
    }
  }

  [Serializable]
  internal sealed class PackageMapScanner : FSharpFunc<Activity, FSharpAsync<IMultiMap<Guid, Tuple<FilePath, Module>>>>
  {
    public IFileProvider fileProvider;

    public IProgress<Tuple<FilePath, ProgressIndex>> progress;

    [DebuggerNonUserCode]
    internal PackageMapScanner(IFileProvider fileProvider, IProgress<Tuple<FilePath, ProgressIndex>> progress)
    {
      this.fileProvider = fileProvider;
      this.progress = progress;
    }

    public override FSharpAsync<IMultiMap<Guid, Tuple<FilePath, Module>>> Invoke(Activity _arg1)
    {
      // Keys are compared with the default Guid comparer. Multiple package files with the same
      // GUID are all kept under that key.
      IMultiMap<Guid, Tuple<FilePath, Module>> map = new MultiMap<Guid, Tuple<FilePath, Module>>(EqualityComparer<Guid>.Default);
      // The paths are listed up front only to learn the total count for progress. The loop below
      // enumerates the provider again rather than reusing this list.
      FSharpList<FilePath> packagePaths = SeqModule.ToList(Typex_IFileProvider.EnumerateFilePaths(fileProvider, FilePath.Empty, PathRecursionDepth.Bottom, WorkspaceFilePatterns.PackageFilePathPattern));
      // The counter starts at index 0 with the total attached. For example, with 3 package files
      // the first report shows 0 of 3.
      FSharpRef<ProgressIndex> progressCounter = new FSharpRef<ProgressIndex>(new ProgressIndex(0u, FSharpValueOption<uint>.NewValueSome((uint)packagePaths.Length)));
      // Processes each package file in turn through PackageScanStep. Each step shares this map and
      // counter, so the files run one after another and never in parallel.
      FSharpAsync<Unit> computation1 = ExtraTopLevelOperators.DefaultAsyncBuilder.For(Typex_IFileProvider.EnumerateFilePaths(fileProvider, FilePath.Empty, PathRecursionDepth.Bottom, WorkspaceFilePatterns.PackageFilePathPattern), new PackageScanStep(fileProvider, progress, map, progressCounter));
      // Delay builds the async that yields the map. It is bound after the loop, so the map is
      // returned only after every file has been processed.
      FSharpAsync<IMultiMap<Guid, Tuple<FilePath, Module>>> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new MapProvider(map));
      return AsyncPrimitives.MakeAsync<IMultiMap<Guid, Tuple<FilePath, Module>>>(new BindAsyncFunc(computation1, new ComputationThunk(computation)));
    }
  }

  [Serializable]
  internal sealed class PackageScanStep : FSharpFunc<FilePath, FSharpAsync<Unit>>
  {
    public IFileProvider fileProvider;

    public IProgress<Tuple<FilePath, ProgressIndex>> progress;

    public IMultiMap<Guid, Tuple<FilePath, Module>> map;

    public FSharpRef<ProgressIndex> progressCounter;

    [DebuggerNonUserCode]
    internal PackageScanStep(IFileProvider fileProvider, IProgress<Tuple<FilePath, ProgressIndex>> progress, IMultiMap<Guid, Tuple<FilePath, Module>> map, FSharpRef<ProgressIndex> progressCounter)
    {
      this.fileProvider = fileProvider;
      this.progress = progress;
      this.map = map;
      this.progressCounter = progressCounter;
    }

    public override FSharpAsync<Unit> Invoke(FilePath packagePath)
    {
      // Progress is reported before the extraction starts, with the counter's current value. So
      // the index is the number of files handled before this one.
      progress.Report(new Tuple<FilePath, ProgressIndex>(packagePath, progressCounter.contents));
      IFileAccessor accessor = new FileProviderFileAccessor(fileProvider, packagePath);
      // The status handler passed here ignores every status, so progress reported during manifest
      // extraction is not forwarded anywhere by this scan.
      FSharpAsync<FSharpResult<Tuple<Module, FSharpOption<PackageSignature>, string>, Exception>> computation2 = Package.extractPackageManifestFromAccessorAsync(accessor, StatusToAsyncHandler.Instance);
      return AsyncPrimitives.MakeAsync<Unit>(new PackageResultBinder(progress, map, progressCounter, packagePath, computation2));
    }
  }

  [Serializable]
  internal sealed class ComputationThunk : FSharpFunc<Unit, FSharpAsync<IMultiMap<Guid, Tuple<FilePath, Module>>>>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<IMultiMap<Guid, Tuple<FilePath, Module>>> computation2;

    [DebuggerNonUserCode]
    internal ComputationThunk(FSharpAsync<IMultiMap<Guid, Tuple<FilePath, Module>>> computation2)
    {
      this.computation2 = computation2;
    }

    public override FSharpAsync<IMultiMap<Guid, Tuple<FilePath, Module>>> Invoke(Unit unitVar0) => computation2;
  }

  [Serializable]
  internal sealed class BindAsyncFunc : FSharpFunc<AsyncActivation<IMultiMap<Guid, Tuple<FilePath, Module>>>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation1;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<IMultiMap<Guid, Tuple<FilePath, Module>>>> part2;

    [DebuggerNonUserCode]
    internal BindAsyncFunc(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<IMultiMap<Guid, Tuple<FilePath, Module>>>> part2)
    {
      this.computation1 = computation1;
      this.part2 = part2;
    }

    public override AsyncReturn Invoke(AsyncActivation<IMultiMap<Guid, Tuple<FilePath, Module>>> ctxt) => AsyncPrimitives.Bind(ctxt, computation1, part2);
  }

  [Serializable]
  internal sealed class StatusToAsyncHandler : FSharpFunc<PackageProcessingStatus, FSharpAsync<Unit>>
  {
    [DebuggerNonUserCode]
    internal StatusToAsyncHandler()
    {
    }

    public override FSharpAsync<Unit> Invoke(PackageProcessingStatus _arg1) => ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(EmptyAsyncThunk.ZeroInstance);

    internal static readonly StatusToAsyncHandler Instance = new StatusToAsyncHandler();
  }

  [Serializable]
  internal sealed partial class EmptyAsyncThunk : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    [DebuggerNonUserCode]
    internal EmptyAsyncThunk()
    {
    }
  }

  [SpecialName]
  [Serializable]
  [CompilationMapping(SourceConstructFlags.Closure)]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  internal sealed class ProgressMapper<T, U>
  {
    public IProgress<T> progress;

    public FSharpFunc<U, T> map;

    public ProgressMapper(IProgress<T> progress, FSharpFunc<U, T> map)
    {
      this.progress = progress;
      this.map = map;
    }

    internal void Invoke(U x)
    {
      // Calls map once for each reported value, and Report receives whatever map returns.
      progress.Report(map.Invoke(x));
    }
  }
}
