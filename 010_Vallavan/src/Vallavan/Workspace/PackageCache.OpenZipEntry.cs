/*
 * Builds the asynchronous steps that open a zip archive entry, copy its bytes to an output stream,
 * record what was copied, and report extraction progress. Opening awaits the entry's stream and,
 * for symbol references, wraps it in a NulTerminatedStream before passing it on. Copying binds
 * that stream to a buffered copy; the shared reference cells for compilation units and the symbol
 * file are set only after the copy finishes, and the copy is paired with a compensation built
 * around the input stream. Progress reporting advances a shared progress index and, when
 * extraction succeeded, passes the destination path to the caller's progress callback. Each step
 * is a function object that keeps its inputs as fields, and the steps are chained through
 * AsyncPrimitives.Bind and MakeAsync so a later step runs only when the earlier computation
 * succeeds.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Basis;
using Vallavan.FileSystem;

#nullable disable
namespace Vallavan.Workspace;

public static partial class PackageCache
{
  internal sealed partial class BindCancellationToken6 : 
    FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    /// <summary>
    /// Runs the stored computation, which yields a cancellation token, and passes that token to the
    /// stored binder within the same activation. If the first step fails or is cancelled, the
    /// binder is never invoked.
    /// </summary>
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) => AsyncPrimitives.Bind<Unit, System.Threading.CancellationToken>(ctxt, this.computation, this.binder);
  }

  /// <summary>
  /// Pairs a main computation with a compensation computation and hands both to ContinuationAsync,
  /// together with the cancellation token in force when this step runs.
  /// </summary>
  [Serializable]
  internal sealed class ComputationWithCompensation : 
    FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> compensation;
    [DebuggerNonUserCode]
    internal ComputationWithCompensation(FSharpAsync<Unit> computation, FSharpAsync<Unit> compensation)
    {
      this.computation = computation;
      this.compensation = compensation;
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      // FSharpAsync.CancellationToken reads the token of the running async workflow at execution
      // time, not at construction time, so the binder sees whatever token the caller started the
      // workflow with.
      FSharpAsync<System.Threading.CancellationToken> cancellationToken = FSharpAsync.CancellationToken;
      FSharpFunc<System.Threading.CancellationToken, FSharpAsync<Unit>> binder = (FSharpFunc<System.Threading.CancellationToken, FSharpAsync<Unit>>) new PackageCache.ContinuationAsync(this.computation, this.compensation);
      // MakeAsync only wraps the steps, so nothing is read or run until the returned async is
      // started.
      return AsyncPrimitives.MakeAsync<Unit>((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>) new PackageCache.BindCancellationToken6(cancellationToken, binder));
    }
  }

  /// <summary>
  /// Continuation that receives the opened entry stream, copies it into outstream, and then updates
  /// the shared flags. The reference cells are shared with the caller, so their updated contents
  /// are visible to the caller after the workflow completes.
  /// </summary>
  [Serializable]
  internal sealed class CopyStreamStep : 
    FSharpFunc<Stream, FSharpAsync<Unit>>
  {
    /// <summary>
    /// Reference cell shared across steps; it is set to true after a symbol-reference entry has
    /// been copied and is never reset to false in these steps.
    /// </summary>
    public FSharpRef<bool> symbolFileWritten;
    /// <summary>
    /// Reference cell shared across steps; it is set to true after an entry flagged as an AL
    /// compilation unit has been copied and is never reset to false in these steps.
    /// </summary>
    public FSharpRef<bool> containsAlCompilationUnits;
    public System.Threading.CancellationToken cancellationToken;
    public bool isSymbolReference;
    public bool isAlCompilationUnit;
    public Stream outstream;
    [DebuggerNonUserCode]
    internal CopyStreamStep(
      FSharpRef<bool> symbolFileWritten,
      FSharpRef<bool> containsAlCompilationUnits,
      System.Threading.CancellationToken cancellationToken,
      bool isSymbolReference,
      bool isAlCompilationUnit,
      Stream outstream)
    {
      this.symbolFileWritten = symbolFileWritten;
      this.containsAlCompilationUnits = containsAlCompilationUnits;
      this.cancellationToken = cancellationToken;
      this.isSymbolReference = isSymbolReference;
      this.isAlCompilationUnit = isAlCompilationUnit;
      this.outstream = outstream;
    }

    public override FSharpAsync<Unit> Invoke(Stream instream)
    {
      // CopyToAsync starts the copy as soon as it is called, which is when this continuation is
      // invoked; AwaitTask only observes it. The copy uses a 4096-byte buffer, and the token can
      // cancel it mid-copy.
      FSharpAsync<Unit> fsharpAsync1 = FSharpAsync.AwaitTask(instream.CopyToAsync(this.outstream, 4096 /*0x1000*/, this.cancellationToken));
      // The flag updates are bound after the copy. If the copy throws or is cancelled, the marking
      // step never runs and both cells keep whatever values they had.
      FSharpAsync<Unit> fsharpAsync2 = AsyncPrimitives.MakeAsync<Unit>((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>) new PackageCache.MarkAlUnitThenContinue(this.symbolFileWritten, this.containsAlCompilationUnits, this.isSymbolReference, this.isAlCompilationUnit, fsharpAsync1));
      // Reusing fsharpAsync1 is harmless: the previous line has already captured the copy in
      // fsharpAsync2. Delay defers building the StreamHolder2 step over instream until the
      // compensation is actually run.
      fsharpAsync1 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>((FSharpFunc<Unit, FSharpAsync<Unit>>) new PackageCache.StreamHolder2(instream));
      // Delay keeps the copy-and-mark computation and its compensation from being combined until
      // the returned async is run.
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>((FSharpFunc<Unit, FSharpAsync<Unit>>) new PackageCache.ComputationWithCompensation(fsharpAsync2, fsharpAsync1));
    }
  }

  /// <summary>
  /// First stage of the copy pipeline. It awaits the stream-producing computation and forwards the
  /// resulting stream, along with the same flags, token and output stream, to CopyStreamStep.
  /// </summary>
  [Serializable]
  internal sealed class CopyAfterOpenStep : 
    FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    public FSharpRef<bool> symbolFileWritten;
    public FSharpRef<bool> containsAlCompilationUnits;
    public System.Threading.CancellationToken cancellationToken;
    public bool isSymbolReference;
    public bool isAlCompilationUnit;
    public Stream outstream;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Stream> computation;
    [DebuggerNonUserCode]
    internal CopyAfterOpenStep(
      FSharpRef<bool> symbolFileWritten,
      FSharpRef<bool> containsAlCompilationUnits,
      System.Threading.CancellationToken cancellationToken,
      bool isSymbolReference,
      bool isAlCompilationUnit,
      Stream outstream,
      FSharpAsync<Stream> computation)
    {
      this.symbolFileWritten = symbolFileWritten;
      this.containsAlCompilationUnits = containsAlCompilationUnits;
      this.cancellationToken = cancellationToken;
      this.isSymbolReference = isSymbolReference;
      this.isAlCompilationUnit = isAlCompilationUnit;
      this.outstream = outstream;
      this.computation = computation;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      FSharpAsync<Stream> computation = this.computation;
      FSharpFunc<Stream, FSharpAsync<Unit>> fsharpFunc = (FSharpFunc<Stream, FSharpAsync<Unit>>) new PackageCache.CopyStreamStep(this.symbolFileWritten, this.containsAlCompilationUnits, this.cancellationToken, this.isSymbolReference, this.isAlCompilationUnit, this.outstream);
      // Bind runs the copy step only after computation yields a stream; a failure while opening
      // skips the copy and the flag updates entirely.
      return AsyncPrimitives.Bind<Unit, Stream>(ctxt, computation, fsharpFunc);
    }
  }

  /// <summary>
  /// Decides which stream later steps read from, based only on whether the entry is a symbol
  /// reference.
  /// </summary>
  [Serializable]
  internal sealed class WrapEntryStreamStep : FSharpFunc<Stream, FSharpAsync<Stream>>
  {
    public bool isSymbolReference;

    [DebuggerNonUserCode]
    internal WrapEntryStreamStep(bool isSymbolReference) => this.isSymbolReference = isSymbolReference;

    public override FSharpAsync<Stream> Invoke(Stream stream)
    {
      // For a symbol reference, the opened stream is read through a NulTerminatedStream wrapper;
      // every other entry is passed on unchanged.
      if (this.isSymbolReference)
      {
        Stream stream1 = (Stream) new NulTerminatedStream(stream);
        return AsyncPrimitives.MakeAsync<Stream>((FSharpFunc<AsyncActivation<Stream>, AsyncReturn>) new PackageCache.SuccessStreamValue(stream1));
      }
      // Non-symbol entries complete with the raw entry stream exactly as it was opened.
      return AsyncPrimitives.MakeAsync<Stream>((FSharpFunc<AsyncActivation<Stream>, AsyncReturn>) new PackageCache.SuccessStream(stream));
    }
  }

  /// <summary>
  /// Awaits the entry's opened stream and then applies WrapEntryStreamStep, so every consumer
  /// receives a stream that has already been chosen or wrapped.
  /// </summary>
  [Serializable]
  internal sealed class OpenEntryThenWrapStep : 
    FSharpFunc<AsyncActivation<Stream>, AsyncReturn>
  {
    public bool isSymbolReference;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Stream> computation;

    [DebuggerNonUserCode]
    internal OpenEntryThenWrapStep(bool isSymbolReference, FSharpAsync<Stream> computation)
    {
      this.isSymbolReference = isSymbolReference;
      this.computation = computation;
    }

    public override AsyncReturn Invoke(AsyncActivation<Stream> ctxt)
    {
      FSharpAsync<Stream> computation = this.computation;
      FSharpFunc<Stream, FSharpAsync<Stream>> fsharpFunc = (FSharpFunc<Stream, FSharpAsync<Stream>>) new PackageCache.WrapEntryStreamStep(this.isSymbolReference);
      // If opening fails, Bind propagates the failure and WrapEntryStreamStep is never called.
      return AsyncPrimitives.Bind<Stream, Stream>(ctxt, computation, fsharpFunc);
    }
  }

  /// <summary>
  /// Entry point for reading one archive entry. It takes a unit argument, so it can be delayed, and
  /// the entry is opened only when the delayed step runs.
  /// </summary>
  [Serializable]
  internal sealed class OpenZipEntryStep : 
    FSharpFunc<Unit, FSharpAsync<Stream>>
  {
    public System.Threading.CancellationToken cancellationToken;
    public ZipArchiveEntry entry;
    public bool isSymbolReference;

    [DebuggerNonUserCode]
    internal OpenZipEntryStep(System.Threading.CancellationToken cancellationToken, ZipArchiveEntry entry, bool isSymbolReference)
    {
      this.cancellationToken = cancellationToken;
      this.entry = entry;
      this.isSymbolReference = isSymbolReference;
    }

    public override FSharpAsync<Stream> Invoke(Unit unitVar)
    {
      // OpenAsync begins opening the entry as soon as Invoke runs, using the captured token.
      // AwaitTask turns the resulting task into the computation that OpenEntryThenWrapStep binds
      // on.
      FSharpAsync<Stream> computation = FSharpAsync.AwaitTask<Stream>(this.entry.OpenAsync(this.cancellationToken));
      return AsyncPrimitives.MakeAsync<Stream>((FSharpFunc<AsyncActivation<Stream>, AsyncReturn>) new PackageCache.OpenEntryThenWrapStep(this.isSymbolReference, computation));
    }
  }

  /// <summary>
  /// Completes the activation with the stored stream; WrapEntryStreamStep uses it for the wrapped
  /// symbol-reference stream.
  /// </summary>
  [Serializable]
  internal sealed class SuccessStreamValue : 
    FSharpFunc<AsyncActivation<Stream>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public Stream value;

    [DebuggerNonUserCode]
    internal SuccessStreamValue(Stream value) => this.value = value;

    public override AsyncReturn Invoke(AsyncActivation<Stream> ctxt)
    {
      AsyncActivation<Stream> ctxt1 = ctxt;
      Stream value = this.value;
      return AsyncActivation<Stream>.Success(ctxt1, value);
    }
  }

  /// <summary>
  /// Completes the activation with the stored stream; WrapEntryStreamStep uses it for the unwrapped
  /// stream of non-symbol entries.
  /// </summary>
  [Serializable]
  internal sealed class SuccessStream : 
    FSharpFunc<AsyncActivation<Stream>, AsyncReturn>
  {
    public Stream stream;

    [DebuggerNonUserCode]
    internal SuccessStream(Stream stream) => this.stream = stream;

    public override AsyncReturn Invoke(AsyncActivation<Stream> ctxt)
    {
      AsyncActivation<Stream> ctxt1 = ctxt;
      Stream stream = this.stream;
      return AsyncActivation<Stream>.Success(ctxt1, stream);
    }
  }

  /// <summary>
  /// Ignores its unit argument and returns the stored computation, which lets an existing async
  /// serve as the second half of SequenceComputations.
  /// </summary>
  [Serializable]
  internal sealed class ReturnComputation4 : 
    FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation2;

    [DebuggerNonUserCode]
    internal ReturnComputation4(FSharpAsync<Unit> computation2) => this.computation2 = computation2;

    public override FSharpAsync<Unit> Invoke(Unit unitVar0) => this.computation2;
  }

  /// <summary>
  /// Runs computation1 to completion and then runs part2 with its unit result, in the same
  /// activation.
  /// </summary>
  [Serializable]
  internal sealed class SequenceComputations : 
    FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation1;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

    [DebuggerNonUserCode]
    internal SequenceComputations(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
    {
      this.computation1 = computation1;
      this.part2 = part2;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      FSharpAsync<Unit> computation1 = this.computation1;
      FSharpFunc<Unit, FSharpAsync<Unit>> part2 = this.part2;
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
    }
  }

  /// <summary>
  /// Continuation run after the copy has finished. It records the AL compilation unit flag first,
  /// then the symbol file flag, in that fixed order.
  /// </summary>
  [Serializable]
  internal sealed class MarkAlCompilationUnit : 
    FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public FSharpRef<bool> symbolFileWritten;
    public FSharpRef<bool> containsAlCompilationUnits;
    public bool isSymbolReference;
    public bool isAlCompilationUnit;

    [DebuggerNonUserCode]
    internal MarkAlCompilationUnit(
      FSharpRef<bool> symbolFileWritten,
      FSharpRef<bool> containsAlCompilationUnits,
      bool isSymbolReference,
      bool isAlCompilationUnit)
    {
      this.symbolFileWritten = symbolFileWritten;
      this.containsAlCompilationUnits = containsAlCompilationUnits;
      this.isSymbolReference = isSymbolReference;
      this.isAlCompilationUnit = isAlCompilationUnit;
    }

    public override FSharpAsync<Unit> Invoke(Unit _arg12)
    {
      FSharpAsync<Unit> fsharpAsync1;
      // Both branches produce an empty computation, so the only difference between them is the
      // flag write. The write happens inside Invoke, which is already after the copy has
      // succeeded.
      if (this.isAlCompilationUnit)
      {
        this.containsAlCompilationUnits.contents = true;
        fsharpAsync1 = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      }
      else
        fsharpAsync1 = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      FSharpAsync<Unit> computation1 = fsharpAsync1;
      // Delay keeps the symbol-file check from running while this method builds the sequence; it
      // runs only when the sequence reaches it, after computation1.
      FSharpAsync<Unit> fsharpAsync2 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>((FSharpFunc<Unit, FSharpAsync<Unit>>) new PackageCache.MarkSymbolFileWritten(this.symbolFileWritten, this.isSymbolReference));
      FSharpFunc<Unit, FSharpAsync<Unit>> fsharpFunc = (FSharpFunc<Unit, FSharpAsync<Unit>>) new PackageCache.ReturnComputation4(fsharpAsync2);
      // Sequencing through ReturnComputation4 makes the symbol-file step run strictly after the
      // compilation-unit step has completed.
      return AsyncPrimitives.MakeAsync<Unit>((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>) new PackageCache.SequenceComputations(computation1, fsharpFunc));
    }
  }

  /// <summary>
  /// Binds the copy computation to MarkAlCompilationUnit, so the flags change only after the copy
  /// completes successfully.
  /// </summary>
  [Serializable]
  internal sealed class MarkAlUnitThenContinue : 
    FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    public FSharpRef<bool> symbolFileWritten;
    public FSharpRef<bool> containsAlCompilationUnits;
    public bool isSymbolReference;
    public bool isAlCompilationUnit;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;

    [DebuggerNonUserCode]
    internal MarkAlUnitThenContinue(
      FSharpRef<bool> symbolFileWritten,
      FSharpRef<bool> containsAlCompilationUnits,
      bool isSymbolReference,
      bool isAlCompilationUnit,
      FSharpAsync<Unit> computation)
    {
      this.symbolFileWritten = symbolFileWritten;
      this.containsAlCompilationUnits = containsAlCompilationUnits;
      this.isSymbolReference = isSymbolReference;
      this.isAlCompilationUnit = isAlCompilationUnit;
      this.computation = computation;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      FSharpAsync<Unit> computation = this.computation;
      FSharpFunc<Unit, FSharpAsync<Unit>> fsharpFunc = (FSharpFunc<Unit, FSharpAsync<Unit>>) new PackageCache.MarkAlCompilationUnit(this.symbolFileWritten, this.containsAlCompilationUnits, this.isSymbolReference, this.isAlCompilationUnit);
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, fsharpFunc);
    }
  }

  /// <summary>
  /// Final marking step; it sets symbolFileWritten to true only for symbol-reference entries and
  /// otherwise does nothing.
  /// </summary>
  [Serializable]
  internal sealed class MarkSymbolFileWritten : 
    FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public FSharpRef<bool> symbolFileWritten;
    public bool isSymbolReference;

    [DebuggerNonUserCode]
    internal MarkSymbolFileWritten(FSharpRef<bool> symbolFileWritten, bool isSymbolReference)
    {
      this.symbolFileWritten = symbolFileWritten;
      this.isSymbolReference = isSymbolReference;
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      // Both paths return an empty computation; only a symbol reference changes the shared cell.
      if (this.isSymbolReference)
      {
        this.symbolFileWritten.contents = true;
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      }
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }
  }

  /// <summary>
  /// Advances the shared extraction counter for one entry and reports it through the progress
  /// callback when the extraction succeeded.
  /// </summary>
  [Serializable]
  internal sealed class ReportExtractionProgress : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public FSharpFunc<PackageCacheProcessingStatus, FSharpAsync<Unit>> progress;
    public FSharpRef<ProgressIndex> packageExtractionProgress;
    public bool isExtractOk;
    public FileName destinationFile;

    [DebuggerNonUserCode]
    internal ReportExtractionProgress(
      FSharpFunc<PackageCacheProcessingStatus, FSharpAsync<Unit>> progress,
      FSharpRef<ProgressIndex> packageExtractionProgress,
      bool isExtractOk,
      FileName destinationFile)
    {
      this.progress = progress;
      this.packageExtractionProgress = packageExtractionProgress;
      this.isExtractOk = isExtractOk;
      this.destinationFile = destinationFile;
    }

    public override FSharpAsync<Unit> Invoke(Unit unitVar)
    {
      // The index advances before isExtractOk is checked, so a failed entry still moves the
      // counter forward; the report on the next lines carries the incremented value.
      this.packageExtractionProgress.contents = this.packageExtractionProgress.contents.Increment;
      // A failed extraction produces no progress report, although its increment has already been
      // applied.
      if (!this.isExtractOk)
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      // The status carries the destination file's path together with the updated index read back
      // from the cell.
      FSharpAsync<Unit> computation = this.progress.Invoke(PackageCacheProcessingStatus.NewExtractingPackageFile(this.destinationFile.Path, this.packageExtractionProgress.contents));
      // The callback's computation is bound to a step that completes with unit, so the caller sees
      // unit once the callback finishes.
      return AsyncPrimitives.MakeAsync<Unit>((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>) new PackageCache.ContinueWithCompletedUnit(computation));
    }
  }

  /// <summary>
  /// Completes an activation immediately with unit; it holds no state, so one shared instance is
  /// enough.
  /// </summary>
  [Serializable]
  internal sealed class CompletedUnitStep : 
    FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerNonUserCode]
    internal CompletedUnitStep()
    {
    }

    /// <summary>
    /// A null Unit value is how the unit result is represented here.
    /// </summary>
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) => AsyncActivation<Unit>.Success(ctxt, (Unit) null);

    /// <summary>
    /// Single shared instance reused by ReturnCompletedUnitStep instead of creating a new object
    /// each time.
    /// </summary>
    internal static readonly PackageCache.CompletedUnitStep CompletedUnitInstance = new PackageCache.CompletedUnitStep();
  }

  [Serializable]
  internal sealed class ReturnCompletedUnitStep : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    [DebuggerNonUserCode]
    internal ReturnCompletedUnitStep()
    {
    }

    /// <summary>
    /// Every call returns an async built over the same shared CompletedUnitStep, which completes
    /// without doing any work.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(Unit _arg13) => AsyncPrimitives.MakeAsync<Unit>((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>) PackageCache.CompletedUnitStep.CompletedUnitInstance);

    /// <summary>
    /// Single shared instance that ContinueWithCompletedUnit passes as its continuation.
    /// </summary>
    internal static readonly PackageCache.ReturnCompletedUnitStep ReturnCompletedUnitInstance = new PackageCache.ReturnCompletedUnitStep();
  }

  /// <summary>
  /// Runs the stored computation and then completes with unit through the shared
  /// ReturnCompletedUnitStep.
  /// </summary>
  [Serializable]
  internal sealed class ContinueWithCompletedUnit : 
    FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;

    [DebuggerNonUserCode]
    internal ContinueWithCompletedUnit(FSharpAsync<Unit> computation) => this.computation = computation;

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      FSharpAsync<Unit> computation = this.computation;
      FSharpFunc<Unit, FSharpAsync<Unit>> completedUnit = (FSharpFunc<Unit, FSharpAsync<Unit>>) PackageCache.ReturnCompletedUnitStep.ReturnCompletedUnitInstance;
      // If the computation fails or is cancelled, Bind skips the continuation and propagates that
      // outcome instead of unit.
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, completedUnit);
    }
  }

  /// <summary>
  /// Ignores its unit argument and returns the stored computation, for use as the continuation half
  /// of a sequence.
  /// </summary>
  [Serializable]
  internal sealed class ReturnSecondComputation : 
    FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation2;

    [DebuggerNonUserCode]
    internal ReturnSecondComputation(FSharpAsync<Unit> computation2) => this.computation2 = computation2;

    public override FSharpAsync<Unit> Invoke(Unit unitVar0) => this.computation2;
  }
}
