/*
 * Builds the asynchronous steps the package cache uses to undo a failed commit and to unpack a zip
 * archive into a target directory. Each step is an F# function object that keeps its inputs in
 * public fields and returns or starts an F# async. Commit recovery runs a guarded step built
 * around a rollback that deletes the commit file, then yields false. Extraction opens a trace
 * activity and reports the entry count through the progress callback. It then extracts while a
 * one-second timer reports progress read from a shared ref cell. The choice continuations and the
 * completion continuation pass an earlier outcome, tagged as success, error or cancellation, to
 * compensation helpers along with the caller's three continuations.
 */
using System;
using System.Diagnostics;
using System.IO.Compression;
using System.Threading;
using Serilog;
using Vallavan.Basis;
using Vallavan.FileSystem;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;

namespace Vallavan.Workspace;

public static partial class PackageCache {
  
  // Package cache transaction commit
  partial class CommitRecovery : FSharpFunc<Unit, FSharpAsync<bool>> {
    /// <summary>
    /// The options, commitFileName and ex fields come from the other part of this class. Calling
    /// Invoke runs nothing yet, because each piece is wrapped in Delay or MakeAsync. The file
    /// deletion only happens once the returned async is started.
    /// </summary>
    public override FSharpAsync<bool> Invoke(Unit _arg6) {
      // Delay defers RollbackCommit.Invoke, so its logging and deletion wait until this
      // computation is run, not when it is built here.
      var resource = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new RollbackCommit(options, commitFileName));
      // TryWithRollback is given the caught exception ex along with the delayed rollback, so that
      // step has the original failure at hand.
      var computation = AsyncPrimitives.MakeAsync(new TryWithRollback(options, commitFileName, ex, resource));
      // The singleton factory yields an async whose activation succeeds with false, which is the
      // final value of the recovery.
      var computation1 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(FalseAsyncFactory.Instance);
      FSharpFunc<Unit, FSharpAsync<bool>> binder = new ReturnComputation2(computation1);
      // SequenceBind runs the guarded rollback first and hands its result to ReturnComputation2,
      // which continues with the computation that returns false.
      return AsyncPrimitives.MakeAsync(new SequenceBind(computation, binder));
    }
  }
  
  /// <summary>
  /// This activation body first runs computation. Once that succeeds, it continues with a
  /// CommitRecovery for the same options, file name and exception, so the bool that recovery
  /// produces becomes the result.
  /// </summary>
  class BindCommitRecovery : FSharpFunc<AsyncActivation<bool>, AsyncReturn> {
    public CommitOptions options;
    public FileName commitFileName;
    public Exception ex;
    public FSharpAsync<Unit> computation;
    
    public BindCommitRecovery(CommitOptions options, FileName commitFileName, Exception ex, FSharpAsync<Unit> computation) : base() {
        this.options = options;
        this.commitFileName = commitFileName;
        this.ex = ex;
        this.computation = computation;
      }
    
    public override AsyncReturn Invoke(AsyncActivation<bool> ctxt) {
      return AsyncPrimitives.Bind(ctxt, computation, new CommitRecovery(options, commitFileName, ex));
    }
  }
  
  class RollbackCommit : FSharpFunc<Unit, FSharpAsync<Unit>> {
    public CommitOptions options;
    public FileName commitFileName;
    
    public RollbackCommit(CommitOptions options, FileName commitFileName) : base() {
        this.options = options;
        this.commitFileName = commitFileName;
      }
    
    /// <summary>
    /// Deletes the commit file through fileProvider2 with PathRecursionDepth.Bottom, logging before
    /// and after. The second message is written only if Delete returns without throwing. Zero
    /// returns an already completed unit async, because all the work is done synchronously inside
    /// Invoke.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(Unit unitVar) {
      options.serilogLogger.Information<FileName>("Rolling back package cache commit; deleting commit file: {directory}.", this.commitFileName);
      options.fileProvider2.Delete(this.commitFileName, PathRecursionDepth.Bottom);
      options.serilogLogger.Information("Package cache commit rolled back.");
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }
  }
  
  /// <summary>
  /// A shared, stateless instance. Invoke builds a fresh async each time, and starting it completes
  /// with false through ReturnFalseActivation.
  /// </summary>
  class FalseAsyncFactory : FSharpFunc<Unit, FSharpAsync<bool>> {
    public static readonly FalseAsyncFactory Instance = new FalseAsyncFactory();
    
    FalseAsyncFactory() : base() {}
    
    public override FSharpAsync<bool> Invoke(Unit unitVar) {
      return AsyncPrimitives.MakeAsync(ReturnFalseActivation.Instance);
    }
  }
  
  /// <summary>
  /// This activation uses only the continuation context and immediately signals success with false.
  /// </summary>
  class ReturnFalseActivation : FSharpFunc<AsyncActivation<bool>, AsyncReturn> {
    public static readonly ReturnFalseActivation Instance = new ReturnFalseActivation();
    
    ReturnFalseActivation() : base() {}
    
    public override AsyncReturn Invoke(AsyncActivation<bool> ctxt) {
      return AsyncActivation<bool>.Success(ctxt, false);
    }
  }

  // Package extraction
  class ExtractPackageArchive : FSharpFunc<Unit, FSharpAsync<Unit>> {
    public ZipArchive packageArchive;
    public IFileProvider targetFileProvider;
    public FilePath targetDirectory;
    public FSharpFunc<PackageCacheProcessingStatus, FSharpAsync<Unit>> progress;
    public ILogger logger;
    
    public ExtractPackageArchive(ZipArchive packageArchive, IFileProvider targetFileProvider, FilePath targetDirectory, FSharpFunc<PackageCacheProcessingStatus, FSharpAsync<Unit>> progress, ILogger logger) : base() {
        this.packageArchive = packageArchive;
        this.targetFileProvider = targetFileProvider;
        this.targetDirectory = targetDirectory;
        this.progress = progress;
        this.logger = logger;
      }
    
    /// <summary>
    /// This is where extraction starts. The trace activity begins when this delayed function runs.
    /// Using disposes the activity when the body's async finishes, whether it succeeds, fails or is
    /// cancelled, so the activity spans the whole extraction.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(Unit unitVar) {
      Activity activity = trace.Info("extractPackageArchiveAsync");
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Using(
        activity,
        new ExtractPackageArchiveBody(packageArchive, targetFileProvider, targetDirectory, progress, logger)
        );
    }
  }

  /// <summary>
  /// This body runs inside the activity scope and never reads its Activity argument. It first sends
  /// ExtractingPackageFiles with the archive's entry count, directory entries included, for example
  /// 120 for an archive of 120 entries. Extraction begins only after that progress async completes.
  /// </summary>
  class ExtractPackageArchiveBody : FSharpFunc<Activity, FSharpAsync<Unit>> {
    public ZipArchive packageArchive;
    public IFileProvider targetFileProvider;
    public FilePath targetDirectory;
    public FSharpFunc<PackageCacheProcessingStatus, FSharpAsync<Unit>> progress;
    public ILogger logger;
    
    public ExtractPackageArchiveBody(ZipArchive packageArchive, IFileProvider targetFileProvider, FilePath targetDirectory, FSharpFunc<PackageCacheProcessingStatus, FSharpAsync<Unit>> progress, ILogger logger) : base() {
        this.packageArchive = packageArchive;
        this.targetFileProvider = targetFileProvider;
        this.targetDirectory = targetDirectory;
        this.progress = progress;
        this.logger = logger;
      }
    
    public override FSharpAsync<Unit> Invoke(Activity _arg1) {
      // progress.Invoke runs here but only builds the async. The reported work happens when
      // ExtractPackageBinding binds it.
      var computation = progress.Invoke(PackageCacheProcessingStatus.NewExtractingPackageFiles(packageArchive.Entries.Count));
      return AsyncPrimitives.MakeAsync(new ExtractPackageBinding(packageArchive, targetFileProvider, targetDirectory, progress, logger, computation));
    }
  }
  
  class ExtractPackageContents : FSharpFunc<Unit, FSharpAsync<Unit>> {
    public ZipArchive packageArchive;
    public IFileProvider targetFileProvider;
    public FilePath targetDirectory;
    public FSharpFunc<PackageCacheProcessingStatus, FSharpAsync<Unit>> progress;
    public ILogger logger;
    
    public ExtractPackageContents(ZipArchive packageArchive, IFileProvider targetFileProvider, FilePath targetDirectory, FSharpFunc<PackageCacheProcessingStatus, FSharpAsync<Unit>> progress, ILogger logger) : base() {
        this.packageArchive = packageArchive;
        this.targetFileProvider = targetFileProvider;
        this.targetDirectory = targetDirectory;
        this.progress = progress;
        this.logger = logger;
      }
    
    /// <summary>
    /// Sets up the shared extraction state and returns a delayed computation. The timer, however,
    /// is created and started as soon as Invoke runs, before the returned async is started.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(Unit _arg2) {
      // The same entry count is kept twice: as uint for ProgressIndex, and as int (total1) for
      // logging and for the reporter.
      uint total = (UInt32)this.packageArchive.Entries.Count;
      // This ref cell is shared by reference between the extraction state and the timer's
      // reporter. It starts at 0 of a known total, for example 0 of 120. On each tick the reporter
      // sees whatever the extraction has written to it.
      FSharpRef<ProgressIndex> progressIndex = new FSharpRef<ProgressIndex>(new ProgressIndex(Convert.ToUInt32(0), (FSharpValueOption<uint>)FSharpValueOption<UInt32>.NewValueSome(total)));
      // complete and timerElapsed both start false and are handed only to PackageExtractionState.
      // Neither is given to the timer callback.
      FSharpRef<Boolean> complete = new FSharpRef<Boolean>(false);
      FSharpRef<Boolean> timerElapsed = new FSharpRef<Boolean>(false);
      int total1 = this.packageArchive.Entries.Count;
      logger.Information<int>("Starting to extract package contents from package with {total} files.", total1);
      
      // The timer fires first after 1000 ms and then every 1000 ms on a thread-pool thread,
      // concurrently with extraction, until it is disposed. An extraction shorter than one second
      // sends no tick at all. The state argument is null because ProgressReporter carries its own
      // data.
      var resource = new Timer(new TimerCallback(new ProgressReporter(this.logger, progressIndex, total1).Invoke), null, 1000, 1000);

      // FSharpAsync.CancellationToken is itself an async that yields the token of the running
      // computation. The extraction state therefore receives that computation, not a token value.
      var cancellationToken = FSharpAsync.CancellationToken;
      var computation = AsyncPrimitives.MakeAsync(new PackageExtractionState(this.packageArchive, this.targetFileProvider, this.targetDirectory, this.progress, this.logger, progressIndex, complete, timerElapsed, total1, cancellationToken));
      // The running timer is handed on inside a delayed ProgressTimerHolder, whose Invoke runs
      // only when CancellationAwareStep starts it.
      var computation1 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new ProgressTimerHolder(resource));
      // CancellationAwareStep receives the extraction computation and the timer step. Because of
      // the delay, neither one is started until the returned async runs.
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new CancellationAwareStep(computation, computation1));
    }
  }

  /// <summary>
  /// This activation runs the initial progress report and continues with ExtractPackageContents
  /// when the report completes. An exception or cancellation from the progress callback means
  /// extraction never starts.
  /// </summary>
  class ExtractPackageBinding : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
    public ZipArchive packageArchive;
    public IFileProvider targetFileProvider;
    public FilePath targetDirectory;
    public FSharpFunc<PackageCacheProcessingStatus, FSharpAsync<Unit>> progress;
    public ILogger logger;
    public FSharpAsync<Unit> computation;
    
    public ExtractPackageBinding(ZipArchive packageArchive, IFileProvider targetFileProvider, FilePath targetDirectory, FSharpFunc<PackageCacheProcessingStatus, FSharpAsync<Unit>> progress, ILogger logger, FSharpAsync<Unit> computation) : base() {
        this.packageArchive = packageArchive;
        this.targetFileProvider = targetFileProvider;
        this.targetDirectory = targetDirectory;
        this.progress = progress;
        this.logger = logger;
        this.computation = computation;
      }
    
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
      return AsyncPrimitives.Bind(ctxt, computation, new ExtractPackageContents(packageArchive, targetFileProvider, targetDirectory, progress, logger));
    }
  }

  /// <summary>
  /// A shared activation that completes at once with unit, which F# represents as null here.
  /// </summary>
  class UnitSuccessActivation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
    public static readonly UnitSuccessActivation Instance = new UnitSuccessActivation();
    
    UnitSuccessActivation() : base() {}
    
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
      return AsyncActivation<Unit>.Success(ctxt, (Unit)null);
    }
  }

  partial class ProgressTimerHolder : FSharpFunc<Unit, FSharpAsync<Unit>> {
    /// <summary>
    /// Holds the progress timer from ExtractPackageContents, already running when stored, for this
    /// function's Invoke in the other part of the class.
    /// </summary>
    public Timer resource;
    
    public ProgressTimerHolder(Timer resource) : base() {
        this.resource = resource;
      }
  }

  /// <summary>
  /// Continuation for a compensation step that succeeded. It forwards the earlier outcome
  /// compResult unchanged to RouteCompensatedOutcome, together with Choice1Of3 of unit and the
  /// caller's three continuations.
  /// </summary>
  class ChoiceOneContinuation<TResult, TError, TCancel> : FSharpFunc<Unit, Unit> where TError : Exception {
    public FSharpChoice<TResult, TError, TCancel> compResult;
    public FSharpFunc<TResult, Unit> tupledArg0;
    public FSharpFunc<Exception, Unit> tupledArg1;
    public FSharpFunc<TCancel, Unit> tupledArg2;
    
    public ChoiceOneContinuation(FSharpChoice<TResult, TError, TCancel> compResult, FSharpFunc<TResult, Unit> tupledArg0, FSharpFunc<Exception, Unit> tupledArg1, FSharpFunc<TCancel, Unit> tupledArg2) : base() {
        this.compResult = compResult;
        this.tupledArg0 = tupledArg0;
        this.tupledArg1 = tupledArg1;
        this.tupledArg2 = tupledArg2;
      }
    
    public override Unit Invoke(Unit unitVar0) {
      PackageCache.RouteCompensatedOutcome<TResult, TError, TCancel, Exception, Exception>(this.compResult, FSharpChoice<Unit, Exception, Exception>.NewChoice1Of3((Unit)null), this.tupledArg0, this.tupledArg1, this.tupledArg2);
      return null;
    }
  }
  
  /// <summary>
  /// Continuation for a compensation step that failed. It forwards the same way but passes the
  /// compensation's exception as Choice2Of3, so both the original outcome and the new error reach
  /// RouteCompensatedOutcome.
  /// </summary>
  class ChoiceTwoContinuation<TResult, TError, TCancel> : FSharpFunc<Exception, Unit> where TError : Exception {
    public FSharpChoice<TResult, TError, TCancel> compResult;
    public FSharpFunc<TResult, Unit> tupledArg0;
    public FSharpFunc<Exception, Unit> tupledArg1;
    public FSharpFunc<TCancel, Unit> tupledArg2;
    
    public ChoiceTwoContinuation(FSharpChoice<TResult, TError, TCancel> compResult, FSharpFunc<TResult, Unit> tupledArg0, FSharpFunc<Exception, Unit> tupledArg1, FSharpFunc<TCancel, Unit> tupledArg2) : base() {
        this.compResult = compResult;
        this.tupledArg0 = tupledArg0;
        this.tupledArg1 = tupledArg1;
        this.tupledArg2 = tupledArg2;
      }

    public override Unit Invoke(Exception exn) {
      PackageCache.RouteCompensatedOutcome<TResult, TError, TCancel, Exception, Exception>(this.compResult, FSharpChoice<Unit, Exception, Exception>.NewChoice2Of3(exn), this.tupledArg0, this.tupledArg1, this.tupledArg2);
      return null;
    }
  }
  
  /// <summary>
  /// Counterpart for a cancelled compensation step. The third case carries an
  /// OperationCanceledException, so RouteCompensatedOutcome uses that type instead of Exception for
  /// its last type parameter.
  /// </summary>
  class ChoiceThreeContinuation<TResult, TError, TCancel> : FSharpFunc<OperationCanceledException, Unit> where TError : Exception {
    public FSharpChoice<TResult, TError, TCancel> compResult;
    public FSharpFunc<TResult, Unit> tupledArg0;
    public FSharpFunc<Exception, Unit> tupledArg1;
    public FSharpFunc<TCancel, Unit> tupledArg2;
    
    public ChoiceThreeContinuation(FSharpChoice<TResult, TError, TCancel> compResult, FSharpFunc<TResult, Unit> tupledArg0, FSharpFunc<Exception, Unit> tupledArg1, FSharpFunc<TCancel, Unit> tupledArg2) : base() {
        this.compResult = compResult;
        this.tupledArg0 = tupledArg0;
        this.tupledArg1 = tupledArg1;
        this.tupledArg2 = tupledArg2;
      }

    public override Unit Invoke(OperationCanceledException exn) {
      PackageCache.RouteCompensatedOutcome<TResult, TError, TCancel, Exception, OperationCanceledException>(compResult, FSharpChoice<Unit, Exception, OperationCanceledException>.NewChoice3Of3(exn), tupledArg0, tupledArg1, tupledArg2);
      return null;
    }
  }
  
  /// <summary>
  /// Success continuation of a main computation. The unit value it receives becomes Choice1Of3 and
  /// goes to StartWithCompensationAlt, together with the compensation async and the three
  /// continuations.
  /// </summary>
  class CompletionContinuation : FSharpFunc<Unit, Unit> {
    public FSharpAsync<Unit> compensation;
    public FSharpFunc<Unit, Unit> onNext;
    public FSharpFunc<Exception, Unit> onError;
    public FSharpFunc<OperationCanceledException, Unit> onCancel;
    
    public CompletionContinuation(FSharpAsync<Unit> compensation, FSharpFunc<Unit, Unit> onNext, FSharpFunc<Exception, Unit> onError, FSharpFunc<OperationCanceledException, Unit> onCancel) : base() {
        this.compensation = compensation;
        this.onNext = onNext;
        this.onError = onError;
        this.onCancel = onCancel;
      }
    
    public override Unit Invoke(Unit x) {
      // After this hand-off, StartWithCompensationAlt drives the compensation and any later
      // continuation; Invoke itself just returns null as unit.
      PackageCache.StartWithCompensationAlt<Unit, Exception, OperationCanceledException>(this.compensation, FSharpChoice<Unit, Exception, OperationCanceledException>.NewChoice1Of3(x), this.onNext, this.onError, this.onCancel);
      return null;
    }
  }
}
