/*
 * Finds a ReadyToRun manifest's entry in a zip archive through a chain of F# async closures, and
 * defines task state machines that read the start of a package stream. ComputeAsync gets the
 * ambient cancellation token, and CreateWithToken wraps the entry search in FromContinuations so
 * CompensatedFindEntryStarter can run it with three continuations. Each continuation tags its
 * outcome as success, error or cancellation and hands it to RunCompensationThen together with the
 * compensation and the caller's continuations. BindManifestEntry passes a manifest result to
 * ManifestEntryResolver, which yields Some entry or None. ReadBufferStateMachine rewinds the
 * stream and returns the bytes read, up to matchPos of them.
 */
using System;
using System.Buffers;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text.Json.Serialization;
using System.Threading;
using IcedTasks;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using Vallavan.FileSystem;

namespace Vallavan.Workspace;

public static partial class Package
{
    internal sealed partial class ManifestResultObserver : FSharpFunc<FSharpOption<ReadyToRunArchiveEntry>, Unit>
    {
        /// <summary>
        /// Success path of the started computation: the found-or-empty option is wrapped as the
        /// first choice case, so the outcome stays distinct from errors and cancellations.
        /// </summary>
        public override Unit Invoke(FSharpOption<ReadyToRunArchiveEntry> x)
        {
            // The compensation and all three outer continuations are handed over together, so
            // RunCompensationThen is given the tagged outcome and both the cleanup and the place
            // to route the result.
            Package.RunCompensationThen<FSharpOption<ReadyToRunArchiveEntry>, Exception, OperationCanceledException>(
                compensation,
                FSharpChoice<FSharpOption<ReadyToRunArchiveEntry>, Exception, OperationCanceledException>.NewChoice1Of3(x),
                onNext,
                onError,
                onCancel);
            // F# represents the Unit value as null, so returning null is the normal unit result.
            return null;
        }
    }

    /// <summary>
    /// Error path counterpart of ManifestResultObserver; it carries the same four captured values
    /// so a failure goes through the same compensation routing as a success.
    /// </summary>
    internal sealed class ErrorContinuation : FSharpFunc<Exception, Unit>
    {
        /// <summary>
        /// Async cleanup step that RunCompensationThen receives whatever the outcome.
        /// </summary>
        public FSharpAsync<Unit> compensation;
        public FSharpFunc<FSharpOption<ReadyToRunArchiveEntry>, Unit> onNext;
        public FSharpFunc<Exception, Unit> onError;
        public FSharpFunc<OperationCanceledException, Unit> onCancel;

        /// <summary>
        /// All four values are captured at construction because StartWithContinuations calls Invoke
        /// later, with only the exception as input.
        /// </summary>
        internal ErrorContinuation(
            FSharpAsync<Unit> compensation,
            FSharpFunc<FSharpOption<ReadyToRunArchiveEntry>, Unit> onNext,
            FSharpFunc<Exception, Unit> onError,
            FSharpFunc<OperationCanceledException, Unit> onCancel)
        {
            this.compensation = compensation;
            this.onNext = onNext;
            this.onError = onError;
            this.onCancel = onCancel;
        }

        public override Unit Invoke(Exception exn)
        {
            // Choice2Of3 marks the exception as a failure rather than a result, so
            // RunCompensationThen can pick the error continuation after compensating.
            Package.RunCompensationThen<FSharpOption<ReadyToRunArchiveEntry>, Exception, OperationCanceledException>(
                compensation,
                FSharpChoice<FSharpOption<ReadyToRunArchiveEntry>, Exception, OperationCanceledException>.NewChoice2Of3(exn),
                onNext,
                onError,
                onCancel);
            return null;
        }
    }

    /// <summary>
    /// Cancellation path counterpart; it keeps OperationCanceledException separate from ordinary
    /// exceptions by using the third choice case.
    /// </summary>
    internal sealed class CancelContinuation2 : FSharpFunc<OperationCanceledException, Unit>
    {
        public FSharpAsync<Unit> compensation;
        public FSharpFunc<FSharpOption<ReadyToRunArchiveEntry>, Unit> onNext;
        public FSharpFunc<Exception, Unit> onError;
        public FSharpFunc<OperationCanceledException, Unit> onCancel;

        internal CancelContinuation2(
            FSharpAsync<Unit> compensation,
            FSharpFunc<FSharpOption<ReadyToRunArchiveEntry>, Unit> onNext,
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
            // Choice3Of3 tags cancellation, which keeps it apart from the Choice2Of3 error case.
            Package.RunCompensationThen<FSharpOption<ReadyToRunArchiveEntry>, Exception, OperationCanceledException>(
                compensation,
                FSharpChoice<FSharpOption<ReadyToRunArchiveEntry>, Exception, OperationCanceledException>.NewChoice3Of3(exn),
                onNext,
                onError,
                onCancel);
            return null;
        }
    }

    /// <summary>
    /// Starter given to FromContinuations: it receives the caller's success, error and cancel
    /// continuations as one tuple and starts the inner computation wired to the three compensating
    /// observers.
    /// </summary>
    internal sealed class CompensatedFindEntryStarter : FSharpFunc<Tuple<FSharpFunc<FSharpOption<ReadyToRunArchiveEntry>, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>>, Unit>
    {
        /// <summary>
        /// Inner search whose outcome is routed through the compensation before it reaches the
        /// caller.
        /// </summary>
        public FSharpAsync<FSharpOption<ReadyToRunArchiveEntry>> computation;
        public FSharpAsync<Unit> compensation;
        /// <summary>
        /// Token read from the enclosing async, passed on so the inner computation shares its
        /// cancellation.
        /// </summary>
        public CancellationToken ct;

        internal CompensatedFindEntryStarter(
            FSharpAsync<FSharpOption<ReadyToRunArchiveEntry>> computation,
            FSharpAsync<Unit> compensation,
            CancellationToken ct)
        {
            this.computation = computation;
            this.compensation = compensation;
            this.ct = ct;
        }

        public override Unit Invoke(Tuple<FSharpFunc<FSharpOption<ReadyToRunArchiveEntry>, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>> tupledArg)
        {
            // Unpacks the tuple that FromContinuations supplies; the order is success, error,
            // cancel.
            FSharpFunc<FSharpOption<ReadyToRunArchiveEntry>, Unit> onNext = tupledArg.Item1;
            FSharpFunc<Exception, Unit> onError = tupledArg.Item2;
            FSharpFunc<OperationCanceledException, Unit> onCancel = tupledArg.Item3;
            // One observer per outcome is created, each holding the same compensation and outer
            // continuations, so a single code path handles cleanup for every way the computation
            // can end.
            FSharpAsync.StartWithContinuations<FSharpOption<ReadyToRunArchiveEntry>>(
                computation,
                new ManifestResultObserver(compensation, onNext, onError, onCancel),
                new ErrorContinuation(compensation, onNext, onError, onCancel),
                new CancelContinuation2(compensation, onNext, onError, onCancel),
                FSharpOption<CancellationToken>.Some(ct));
            return null;
        }
    }

    /// <summary>
    /// Binder run once the cancellation token is known; it turns the token into the compensated
    /// async, so the token is fixed before the inner computation starts.
    /// </summary>
    internal sealed class CreateWithToken : FSharpFunc<CancellationToken, FSharpAsync<FSharpOption<ReadyToRunArchiveEntry>>>
    {
        public FSharpAsync<FSharpOption<ReadyToRunArchiveEntry>> computation;
        public FSharpAsync<Unit> compensation;

        internal CreateWithToken(FSharpAsync<FSharpOption<ReadyToRunArchiveEntry>> computation, FSharpAsync<Unit> compensation)
        {
            this.computation = computation;
            this.compensation = compensation;
        }

        public override FSharpAsync<FSharpOption<ReadyToRunArchiveEntry>> Invoke(CancellationToken ct)
        {
            // The starter is built per token, so each run captures the token current at that
            // moment.
            return FSharpAsync.FromContinuations<FSharpOption<ReadyToRunArchiveEntry>>(
                Package.BuildCompensatedFindEntryStarter(computation, compensation, ct));
        }
    }

    /// <summary>
    /// Async body that awaits the token computation and passes its result to the binder; it is the
    /// step that joins ComputeAsync and CreateWithToken.
    /// </summary>
    internal sealed class BindToken : FSharpFunc<AsyncActivation<FSharpOption<ReadyToRunArchiveEntry>>, AsyncReturn>
    {
        public FSharpAsync<CancellationToken> computation;
        public FSharpFunc<CancellationToken, FSharpAsync<FSharpOption<ReadyToRunArchiveEntry>>> binder;

        internal BindToken(
            FSharpAsync<CancellationToken> computation,
            FSharpFunc<CancellationToken, FSharpAsync<FSharpOption<ReadyToRunArchiveEntry>>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        /// <summary>
        /// Runs the token computation in the current activation and continues with the binder's
        /// async.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<FSharpOption<ReadyToRunArchiveEntry>> ctxt)
        {
            return AsyncPrimitives.Bind<FSharpOption<ReadyToRunArchiveEntry>, CancellationToken>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Entry point of the compensated search: it is invoked with unit and returns an async that,
    /// when run, reads the token and then runs the search with compensation.
    /// </summary>
    internal sealed class ComputeAsync : FSharpFunc<Unit, FSharpAsync<FSharpOption<ReadyToRunArchiveEntry>>>
    {
        public FSharpAsync<FSharpOption<ReadyToRunArchiveEntry>> computation;
        public FSharpAsync<Unit> compensation;

        internal ComputeAsync(FSharpAsync<FSharpOption<ReadyToRunArchiveEntry>> computation, FSharpAsync<Unit> compensation)
        {
            this.computation = computation;
            this.compensation = compensation;
        }

        public override FSharpAsync<FSharpOption<ReadyToRunArchiveEntry>> Invoke(Unit unitVar)
        {
            // FSharpAsync.CancellationToken yields the token of whichever async runs this, not a
            // fixed token.
            FSharpAsync<CancellationToken> tokenAsync = FSharpAsync.CancellationToken;
            FSharpFunc<CancellationToken, FSharpAsync<FSharpOption<ReadyToRunArchiveEntry>>> binder = new CreateWithToken(computation, compensation);
            return AsyncPrimitives.MakeAsync<FSharpOption<ReadyToRunArchiveEntry>>(new BindToken(tokenAsync, binder));
        }
    }

    /// <summary>
    /// Turns a parsed manifest into an optional archive entry by looking up the manifest's
    /// EntryName in the archive that holds manifestArchive.
    /// </summary>
    internal sealed class ManifestEntryResolver : FSharpFunc<ReadyToRunManifest, FSharpAsync<FSharpOption<ReadyToRunArchiveEntry>>>
    {
        public ZipArchiveEntry manifestArchive;

        internal ManifestEntryResolver(ZipArchiveEntry manifestArchive)
        {
            this.manifestArchive = manifestArchive;
        }

        public override FSharpAsync<FSharpOption<ReadyToRunArchiveEntry>> Invoke(ReadyToRunManifest manifest)
        {
            // The lookup uses the parent archive of the manifest's own entry, so the named entry
            // must live in the same zip.
            ZipArchiveEntry entry = manifestArchive.Archive.GetEntry(manifest.EntryName);
            // GetEntry returns null for a name with no entry; that case becomes None, not an
            // exception.
            if (entry == null)
            {
                // A null FSharpOption is None, so this async completes with no entry.
                return AsyncPrimitives.MakeAsync<FSharpOption<ReadyToRunArchiveEntry>>(new ReturnEmptyResult(null));
            }

            // The manifest is paired with its archive entry so later steps have both the metadata
            // and the data.
            FSharpOption<ReadyToRunArchiveEntry> found =
                FSharpOption<ReadyToRunArchiveEntry>.Some(new ReadyToRunArchiveEntry(manifest, entry));
            return AsyncPrimitives.MakeAsync<FSharpOption<ReadyToRunArchiveEntry>>(new ReturnFoundResult(found));
        }
    }

    /// <summary>
    /// Async body that waits for the manifest computation and then resolves the entry through
    /// ManifestEntryResolver.
    /// </summary>
    internal sealed class BindManifestEntry : FSharpFunc<AsyncActivation<FSharpOption<ReadyToRunArchiveEntry>>, AsyncReturn>
    {
        public ZipArchiveEntry manifestArchive;
        public FSharpAsync<ReadyToRunManifest> computation;

        internal BindManifestEntry(ZipArchiveEntry manifestArchive, FSharpAsync<ReadyToRunManifest> computation)
        {
            this.manifestArchive = manifestArchive;
            this.computation = computation;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpOption<ReadyToRunArchiveEntry>> ctxt)
        {
            return AsyncPrimitives.Bind<FSharpOption<ReadyToRunArchiveEntry>, ReadyToRunManifest>(
                ctxt, computation, new ManifestEntryResolver(manifestArchive));
        }
    }

    /// <summary>
    /// Completes the activation at once with a stored option; with null it yields None.
    /// </summary>
    internal sealed class ReturnEmptyResult : FSharpFunc<AsyncActivation<FSharpOption<ReadyToRunArchiveEntry>>, AsyncReturn>
    {
        public FSharpOption<ReadyToRunArchiveEntry> value;

        internal ReturnEmptyResult(FSharpOption<ReadyToRunArchiveEntry> value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpOption<ReadyToRunArchiveEntry>> ctxt)
        {
            return AsyncActivation<FSharpOption<ReadyToRunArchiveEntry>>.Success(ctxt, value);
        }
    }

    /// <summary>
    /// Same behaviour as ReturnEmptyResult, used for the Some case.
    /// </summary>
    internal sealed class ReturnFoundResult : FSharpFunc<AsyncActivation<FSharpOption<ReadyToRunArchiveEntry>>, AsyncReturn>
    {
        public FSharpOption<ReadyToRunArchiveEntry> value;

        internal ReturnFoundResult(FSharpOption<ReadyToRunArchiveEntry> value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpOption<ReadyToRunArchiveEntry>> ctxt)
        {
            return AsyncActivation<FSharpOption<ReadyToRunArchiveEntry>>.Success(ctxt, value);
        }
    }

    internal partial struct AnalysePackageFormatStateMachine : IAsyncStateMachine, IResumableStateMachine<TaskStateMachineData<PackageFormatAnalysisResult>>
    {
        /// <summary>
        /// Builder state and result for the analysis task; the interface property below exposes it
        /// for reads and writes.
        /// </summary>
        public TaskStateMachineData<PackageFormatAnalysisResult> Data;
        /// <summary>
        /// Marks which await the machine resumes after.
        /// </summary>
        public int ResumptionPoint;
        public Stream packageStream;
        /// <summary>
        /// Activity field held across awaits.
        /// </summary>
        public Activity resource;
        public Activity span;
        /// <summary>
        /// Stream position value kept in the state machine across awaits.
        /// </summary>
        public long initialPos;
        /// <summary>
        /// Three separate awaiter fields, one per awaited byte-array task, kept so each can be
        /// resumed after suspension.
        /// </summary>
        public TaskAwaiter<ImmutableArray<byte>> awaiter;
        public TaskAwaiter<ImmutableArray<byte>> awaiter0;
        public TaskAwaiter<ImmutableArray<byte>> awaiter1;

        /// <summary>
        /// Forwards to the builder, which needs the boxed machine when the first await suspends.
        /// </summary>
        public void SetStateMachine(IAsyncStateMachine state)
        {
            Data.MethodBuilder.SetStateMachine(state);
        }

        int IResumableStateMachine<TaskStateMachineData<PackageFormatAnalysisResult>>.ResumptionPoint => ResumptionPoint;

        TaskStateMachineData<PackageFormatAnalysisResult> IResumableStateMachine<TaskStateMachineData<PackageFormatAnalysisResult>>.Data
        {
            get => Data;
            set => Data = value;
        }
    }

    /// <summary>
    /// Task state machine that reads the start of packageStream into an immutable byte array.
    /// </summary>
    internal struct ReadBufferStateMachine : IAsyncStateMachine, IResumableStateMachine<TaskStateMachineData<ImmutableArray<byte>>>
    {
        public TaskStateMachineData<ImmutableArray<byte>> Data;
        public int ResumptionPoint;
        public Stream packageStream;
        /// <summary>
        /// Number of bytes to request from position zero; it is used as an int length.
        /// </summary>
        public long matchPos;
        public byte[] buf;
        public ValueTaskAwaiter<int> awaiter;

        /// <summary>
        /// Moves through at most two states: the start, and resumption point 1 after a pending
        /// read.
        /// </summary>
        public void MoveNext()
        {
            Exception error = null;
            try
            {
                // Any value other than 1 means first entry, so setup and the read are issued only
                // once.
                if (ResumptionPoint != 1)
                {
                    // Rewinds to the start, whatever earlier reads did to the position.
                    packageStream.Position = 0L;
                    buf = ArrayModule.ZeroCreate<byte>((int)matchPos);
                    // A single ReadAsync with the default token, so this read cannot be cancelled
                    // and may return fewer than matchPos bytes.
                    awaiter = packageStream.ReadAsync(buf.AsMemory(0, (int)matchPos), default(CancellationToken)).GetAwaiter();
                    if (!awaiter.IsCompleted)
                    {
                        // Records where to resume; the builder calls MoveNext again when the read
                        // completes.
                        ResumptionPoint = 1;
                        Data.MethodBuilder.AwaitUnsafeOnCompleted(ref awaiter, ref this);
                        return;
                    }
                }

                // Reached directly when the read finished at once, or on resumption.
                int read = awaiter.GetResult();
                // Only the bytes actually read are kept: with matchPos 4 and a two-byte stream,
                // read is 2 and the result holds 2 bytes, not 4.
                Data.Result = ImmutableArray.CreateRange(SeqModule.Take(read, (IEnumerable<byte>)buf));
                // Clears the awaiter and buffer so the finished machine holds no references to
                // them.
                awaiter = default;
                buf = null;
                Data.MethodBuilder.SetResult(Data.Result);
            }
            catch (Exception ex)
            {
                // Exceptions are captured rather than thrown so they end up on the returned task.
                error = ex;
            }

            if (error != null)
            {
                // Faults the task with the captured exception.
                Data.MethodBuilder.SetException(error);
            }
        }

        public void SetStateMachine(IAsyncStateMachine state)
        {
            Data.MethodBuilder.SetStateMachine(state);
        }

        int IResumableStateMachine<TaskStateMachineData<ImmutableArray<byte>>>.ResumptionPoint => ResumptionPoint;

        TaskStateMachineData<ImmutableArray<byte>> IResumableStateMachine<TaskStateMachineData<ImmutableArray<byte>>>.Data
        {
            get => Data;
            set => Data = value;
        }
    }

    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal partial struct CheckPackageStateMachine : IAsyncStateMachine, IResumableStateMachine<TaskStateMachineData<Unit>>
    {
        /// <summary>
        /// Builder state for a task with no meaningful result, since the result type is Unit.
        /// </summary>
        public TaskStateMachineData<Unit> Data;
        public int ResumptionPoint;
        /// <summary>
        /// Path of the package file to check.
        /// </summary>
        public FilePath path;
        /// <summary>
        /// File stream field kept in the state machine across awaits.
        /// </summary>
        public FileStream resource;
        /// <summary>
        /// Awaiter for a package format analysis result.
        /// </summary>
        public TaskAwaiter<PackageFormatAnalysisResult> awaiter;
        /// <summary>
        /// Awaiter for an operation that produces no value.
        /// </summary>
        public ValueTaskAwaiter awaiter0;
        /// <summary>
        /// Optional exception stored as a field, so it is kept across a resumption point.
        /// </summary>
        public FSharpOption<Exception> savedExn;
    }
}
