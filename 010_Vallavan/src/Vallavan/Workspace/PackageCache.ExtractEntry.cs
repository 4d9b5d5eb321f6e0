/*
 * Implements, as hand-built F# async closures, the steps that extract one zip archive entry of a
 * package into a file of the target file provider. ExtractEntryStep opens the destination stream,
 * chains opening the entry and copying it, and passes that copy together with a follow-up step on
 * the same stream to CancellableWithCompensation. The compensation machinery starts a computation
 * with FSharpAsync.StartWithContinuations and sends each of its three outcomes (success, error,
 * cancellation) to StartWithCompensation together with a compensation async. The Continuation*Step
 * classes pass a stored outcome plus a second outcome to RouteChoiceOutcome, which picks among the
 * caller's continuations. Two FSharpRef<bool> flags are handed to the copy step by reference, so
 * any value it stores there is seen by every holder of the same cell.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading;
using System.Xml.XPath;
using FSharp.Control;
using IcedTasks;
using K4os.Compression.LZ4;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Serilog;
using Vallavan;
using Vallavan.Basis;
using Vallavan.FileSystem;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;

namespace Vallavan.Workspace {
public static partial class PackageCache {

internal sealed partial class PackageExtractionState : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {

    /// <summary>
    /// Binds computation, whose result is a CancellationToken, and only after it succeeds builds a
    /// PackageExtractionWorkflow from this state's captured archive, provider, directory, progress
    /// reporters, logger, flags and total, which then receives that token as its argument.
    /// </summary>
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
    return AsyncPrimitives.Bind<Unit, CancellationToken>(ctxt, computation, (FSharpFunc<CancellationToken, FSharpAsync<Unit>>)new PackageExtractionWorkflow(packageArchive, targetFileProvider, targetDirectory, progress, logger, packageExtractionProgress, symbolFileWritten, containsAlCompilationUnits, total));
    }
}

/// <summary>
/// Continuation that ignores its unit argument and returns the same stored async on every call,
/// letting an already built computation stand where Bind expects a function of the previous result.
/// </summary>
[Serializable]
internal sealed class ReturnedComputationStep : FSharpFunc<Unit, FSharpAsync<Unit>> {

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation2;
    [DebuggerNonUserCode]
    internal ReturnedComputationStep(FSharpAsync<Unit> computation2) {
    this.computation2 = computation2;
    }
    public override FSharpAsync<Unit> Invoke(Unit unitVar0) {
    return computation2;
    }
}

/// <summary>
/// Runs computation1 and, once it succeeds, calls part2 with the unit result and continues with the
/// async part2 returns; if computation1 fails or is cancelled, Bind never calls part2.
/// </summary>
[Serializable]
internal sealed class SequencedAsyncStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation1;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, FSharpAsync<Unit>> part2;
    [DebuggerNonUserCode]
    internal SequencedAsyncStep(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2) {
    this.computation1 = computation1;
    this.part2 = part2;
    }
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
    return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
    }
}

/// <summary>
/// State captured for extracting one archive entry; the three is* flags choose how the output is
/// written and are passed on to the open and copy steps.
/// </summary>
[Serializable]
internal sealed class ExtractEntryStep : FSharpFunc<Unit, FSharpAsync<Unit>> {

    public IFileProvider targetFileProvider;
    /// <summary>
    /// Mutable shared cells rather than plain bools, so the copy step works on the same references
    /// the creator of this step holds.
    /// </summary>
    public FSharpRef<bool> symbolFileWritten;
    public FSharpRef<bool> containsAlCompilationUnits;
    public CancellationToken cancellationToken;
    public ZipArchiveEntry entry;
    public bool isSymbolReference;
    public bool isAlCompilationUnit;
    public bool isTranslationFile;
    /// <summary>
    /// Target path inside targetFileProvider; it is opened on each Invoke, so invoking this step
    /// twice opens it twice.
    /// </summary>
    public FileName destinationFile;
    [DebuggerNonUserCode]
    internal ExtractEntryStep(IFileProvider targetFileProvider, FSharpRef<bool> symbolFileWritten, FSharpRef<bool> containsAlCompilationUnits, CancellationToken cancellationToken, ZipArchiveEntry entry, bool isSymbolReference, bool isAlCompilationUnit, bool isTranslationFile, FileName destinationFile) {
    this.targetFileProvider = targetFileProvider;
    this.symbolFileWritten = symbolFileWritten;
    this.containsAlCompilationUnits = containsAlCompilationUnits;
    this.cancellationToken = cancellationToken;
    this.entry = entry;
    this.isSymbolReference = isSymbolReference;
    this.isAlCompilationUnit = isAlCompilationUnit;
    this.isTranslationFile = isTranslationFile;
    this.destinationFile = destinationFile;
    }
    /// <summary>
    /// The output stream is opened synchronously when this continuation is called, not when the
    /// returned async starts, and that one stream instance is given to both the copy step and the
    /// follow-up step.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(Unit _arg7) {
    Stream builderValue;
    // Translation files go through an LZ4 compressing writer at level L00_FAST, while every other
    // entry is written through a plain OpenWrite stream.
    if (isTranslationFile) {
    builderValue = Typex_IFileProviderExtensions_2.OpenLz4Writer(targetFileProvider, destinationFile, FSharpOption<LZ4Level>.Some(LZ4Level.L00_FAST));
    } else {
    builderValue = targetFileProvider.OpenWrite(destinationFile);
    }
    var outstream = builderValue;
    FSharpAsync<Unit> tmp;
    // Delay defers opening the zip entry until the copy step runs it; the token and
    // isSymbolReference are captured so the open step receives them.
    var builder_ = DefaultAsyncBuilder.Delay<Stream>((FSharpFunc<Unit, FSharpAsync<Stream>>)new OpenZipEntryStep(cancellationToken, entry, isSymbolReference));
    // MakeAsync wraps CopyAfterOpenStep as a raw async that gets the delayed entry open, the
    // output stream and the shared flags; tmp is the main computation.
    tmp = AsyncPrimitives.MakeAsync<Unit>((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>)new CopyAfterOpenStep(symbolFileWritten, containsAlCompilationUnits, cancellationToken, isSymbolReference, isAlCompilationUnit, outstream, builder_));
    // Follow-up computation on the same output stream, delayed so nothing touches the stream until
    // it is started.
    var builder__ = DefaultAsyncBuilder.Delay<Unit>((FSharpFunc<Unit, FSharpAsync<Unit>>)new CopyToOutputStreamStep(outstream));
    // The main copy and the follow-up are handed together to CancellableWithCompensation, and the
    // whole is delayed once more so none of it runs until the caller starts the returned async.
    return DefaultAsyncBuilder.Delay<Unit>((FSharpFunc<Unit, FSharpAsync<Unit>>)new CancellableWithCompensation(tmp, builder__));
    }
}

/// <summary>
/// Async that succeeds at once with unit; it holds no state, so the single Instance below is shared
/// by all users.
/// </summary>
[Serializable]
internal sealed class CompletedAsyncStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {

    [DebuggerNonUserCode]
    internal CompletedAsyncStep() {
    }
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
    return AsyncActivation<Unit>.Success(ctxt, (Unit)null);
    }
    internal static readonly CompletedAsyncStep Instance = new CompletedAsyncStep();
}

[Serializable]
internal sealed partial class CopyToOutputStreamStep : FSharpFunc<Unit, FSharpAsync<Unit>> {

    /// <summary>
    /// The output stream opened by ExtractEntryStep, the same instance the copy step writes into.
    /// </summary>
    public Stream outstream;
    [DebuggerNonUserCode]
    internal CopyToOutputStreamStep(Stream outstream) {
    this.outstream = outstream;
    }
}

/// <summary>
/// Success continuation that pairs the stored outcome compResult with a successful Choice1Of3
/// second outcome and hands both, with the caller's three continuations, to RouteChoiceOutcome.
/// </summary>
[Serializable]
internal sealed class ContinuationOnSuccessStep<TSuccess, TError, TCancel> : FSharpFunc<Unit, Unit> where TError : Exception {

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpChoice<TSuccess, TError, TCancel> compResult;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<TSuccess, Unit> tupledArg0;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Exception, Unit> tupledArg1;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<TCancel, Unit> tupledArg2;
    [DebuggerNonUserCode]
    internal ContinuationOnSuccessStep(FSharpChoice<TSuccess, TError, TCancel> compResult, FSharpFunc<TSuccess, Unit> tupledArg0, FSharpFunc<Exception, Unit> tupledArg1, FSharpFunc<TCancel, Unit> tupledArg2) {
    this.compResult = compResult;
    this.tupledArg0 = tupledArg0;
    this.tupledArg1 = tupledArg1;
    this.tupledArg2 = tupledArg2;
    }
    public override Unit Invoke(Unit unitVar0) {
    PackageCache.RouteChoiceOutcome<TSuccess, TError, TCancel, Exception, Exception>(compResult, FSharpChoice<Unit, Exception, Exception>.NewChoice1Of3((Unit)null), tupledArg0, tupledArg1, tupledArg2);
    return null;
    }
}

/// <summary>
/// Error counterpart of the success variant: the second outcome is Choice2Of3 carrying the
/// exception this step receives.
/// </summary>
[Serializable]
internal sealed class ContinuationOnErrorStep<TSuccess, TError, TCancel> : FSharpFunc<Exception, Unit> where TError : Exception {

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpChoice<TSuccess, TError, TCancel> compResult;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<TSuccess, Unit> tupledArg0;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Exception, Unit> tupledArg1;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<TCancel, Unit> tupledArg2;
    [DebuggerNonUserCode]
    internal ContinuationOnErrorStep(FSharpChoice<TSuccess, TError, TCancel> compResult, FSharpFunc<TSuccess, Unit> tupledArg0, FSharpFunc<Exception, Unit> tupledArg1, FSharpFunc<TCancel, Unit> tupledArg2) {
    this.compResult = compResult;
    this.tupledArg0 = tupledArg0;
    this.tupledArg1 = tupledArg1;
    this.tupledArg2 = tupledArg2;
    }
    public override Unit Invoke(Exception exn) {
    PackageCache.RouteChoiceOutcome<TSuccess, TError, TCancel, Exception, Exception>(compResult, FSharpChoice<Unit, Exception, Exception>.NewChoice2Of3(exn), tupledArg0, tupledArg1, tupledArg2);
    return null;
    }
}

/// <summary>
/// Cancel counterpart: the second outcome is Choice3Of3 with the OperationCanceledException, so
/// RouteChoiceOutcome is instantiated with that type for its last case instead of Exception.
/// </summary>
[Serializable]
internal sealed class ContinuationOnCancelStep<TSuccess, TError, TCancel> : FSharpFunc<OperationCanceledException, Unit> where TError : Exception {

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpChoice<TSuccess, TError, TCancel> compResult;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<TSuccess, Unit> tupledArg0;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Exception, Unit> tupledArg1;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<TCancel, Unit> tupledArg2;
    [DebuggerNonUserCode]
    internal ContinuationOnCancelStep(FSharpChoice<TSuccess, TError, TCancel> compResult, FSharpFunc<TSuccess, Unit> tupledArg0, FSharpFunc<Exception, Unit> tupledArg1, FSharpFunc<TCancel, Unit> tupledArg2) {
    this.compResult = compResult;
    this.tupledArg0 = tupledArg0;
    this.tupledArg1 = tupledArg1;
    this.tupledArg2 = tupledArg2;
    }
    public override Unit Invoke(OperationCanceledException exn) {
    PackageCache.RouteChoiceOutcome<TSuccess, TError, TCancel, Exception, OperationCanceledException>(compResult, FSharpChoice<Unit, Exception, OperationCanceledException>.NewChoice3Of3(exn), tupledArg0, tupledArg1, tupledArg2);
    return null;
    }
}

/// <summary>
/// Success continuation for the main computation: wraps the unit result as Choice1Of3 and passes
/// it, with the compensation and the caller's continuations, to StartWithCompensation instead of
/// calling onNext directly.
/// </summary>
[Serializable]
internal sealed class CompensatedSuccessStep : FSharpFunc<Unit, Unit> {

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> compensation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, Unit> onNext;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Exception, Unit> onError;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<OperationCanceledException, Unit> onCancel;
    [DebuggerNonUserCode]
    internal CompensatedSuccessStep(FSharpAsync<Unit> compensation, FSharpFunc<Unit, Unit> onNext, FSharpFunc<Exception, Unit> onError, FSharpFunc<OperationCanceledException, Unit> onCancel) {
    this.compensation = compensation;
    this.onNext = onNext;
    this.onError = onError;
    this.onCancel = onCancel;
    }
    public override Unit Invoke(Unit x) {
    PackageCache.StartWithCompensation<Unit, Exception, OperationCanceledException>(compensation, FSharpChoice<Unit, Exception, OperationCanceledException>.NewChoice1Of3(x), onNext, onError, onCancel);
    return null;
    }
}

/// <summary>
/// Error counterpart: the exception from the main computation becomes Choice2Of3 and goes through
/// StartWithCompensation the same way, so onError is not called here.
/// </summary>
[Serializable]
internal sealed class CompensatedErrorStep : FSharpFunc<Exception, Unit> {

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> compensation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, Unit> onNext;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Exception, Unit> onError;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<OperationCanceledException, Unit> onCancel;
    [DebuggerNonUserCode]
    internal CompensatedErrorStep(FSharpAsync<Unit> compensation, FSharpFunc<Unit, Unit> onNext, FSharpFunc<Exception, Unit> onError, FSharpFunc<OperationCanceledException, Unit> onCancel) {
    this.compensation = compensation;
    this.onNext = onNext;
    this.onError = onError;
    this.onCancel = onCancel;
    }
    public override Unit Invoke(Exception exn) {
    PackageCache.StartWithCompensation<Unit, Exception, OperationCanceledException>(compensation, FSharpChoice<Unit, Exception, OperationCanceledException>.NewChoice2Of3(exn), onNext, onError, onCancel);
    return null;
    }
}

/// <summary>
/// Cancellation counterpart: the OperationCanceledException becomes Choice3Of3, so cancellation
/// also goes through StartWithCompensation rather than straight to onCancel.
/// </summary>
[Serializable]
internal sealed class CompensatedCancelStep : FSharpFunc<OperationCanceledException, Unit> {

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> compensation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, Unit> onNext;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Exception, Unit> onError;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<OperationCanceledException, Unit> onCancel;
    [DebuggerNonUserCode]
    internal CompensatedCancelStep(FSharpAsync<Unit> compensation, FSharpFunc<Unit, Unit> onNext, FSharpFunc<Exception, Unit> onError, FSharpFunc<OperationCanceledException, Unit> onCancel) {
    this.compensation = compensation;
    this.onNext = onNext;
    this.onError = onError;
    this.onCancel = onCancel;
    }
    public override Unit Invoke(OperationCanceledException exn) {
    PackageCache.StartWithCompensation<Unit, Exception, OperationCanceledException>(compensation, FSharpChoice<Unit, Exception, OperationCanceledException>.NewChoice3Of3(exn), onNext, onError, onCancel);
    return null;
    }
}

/// <summary>
/// Function that receives the caller's success, error and cancel continuations as one tuple and
/// starts computation with all three outcomes redirected through the compensation.
/// </summary>
[Serializable]
internal sealed class ContinuationSet : FSharpFunc<Tuple<FSharpFunc<Unit, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>>, Unit> {

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> compensation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public CancellationToken ct;
    [DebuggerNonUserCode]
    internal ContinuationSet(FSharpAsync<Unit> computation, FSharpAsync<Unit> compensation, CancellationToken ct) {
    this.computation = computation;
    this.compensation = compensation;
    this.ct = ct;
    }
    public override Unit Invoke(Tuple<FSharpFunc<Unit, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>> tupledArg) {
    var onNext = tupledArg.Item1;
    var onError = tupledArg.Item2;
    var onCancel = tupledArg.Item3;
    // StartWithContinuations runs the computation on the current thread until its first
    // asynchronous wait and then returns; results arrive only through the three Compensated*Step
    // objects, each carrying the same compensation and caller continuations.
    FSharpAsync.StartWithContinuations<Unit>(computation, (FSharpFunc<Unit, Unit>)new CompensatedSuccessStep(compensation, onNext, onError, onCancel), (FSharpFunc<Exception, Unit>)new CompensatedErrorStep(compensation, onNext, onError, onCancel), (FSharpFunc<OperationCanceledException, Unit>)new CompensatedCancelStep(compensation, onNext, onError, onCancel), FSharpOption<CancellationToken>.Some(ct));
    return null;
    }
}

/// <summary>
/// Turns computation plus compensation into a single async once a cancellation token is supplied,
/// so the token can come from the enclosing workflow.
/// </summary>
[Serializable]
internal sealed class CompensatingAsyncStep : FSharpFunc<CancellationToken, FSharpAsync<Unit>> {

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> computation;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpAsync<Unit> compensation;
    [DebuggerNonUserCode]
    internal CompensatingAsyncStep(FSharpAsync<Unit> computation, FSharpAsync<Unit> compensation) {
    this.computation = computation;
    this.compensation = compensation;
    }
    public override FSharpAsync<Unit> Invoke(CancellationToken ct) {
    // FromContinuations makes the returned async finish only when one of the continuations handed
    // to the tuple built by BuildContinuationTuple, for these two computations and ct, is called.
    return FSharpAsync.FromContinuations<Unit>(PackageCache.BuildContinuationTuple(computation, compensation, ct));
    }
}

}

}
