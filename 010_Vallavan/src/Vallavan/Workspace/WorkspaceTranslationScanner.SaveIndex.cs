/*
 * Provides the asynchronous pieces for saving a translation index: opening a traced scope, running
 * work that always passes through a compensation step, and handing back a rewound stream.
 * SaveIndexComputation starts a verbose "SaveIndex" activity and runs IndexSaveScope inside an
 * async Using, so the activity is disposed when that body ends. CompensatedWorkflow reads the
 * ambient cancellation token when it runs, then builds an async with FromContinuations that starts
 * the computation under that token. Each of the computation's three outcomes (success, error,
 * cancellation) is wrapped as a three-way choice and passed to StartWithCompensation together with
 * the compensation async and the caller's continuations. The Choice, Error and Cancellation
 * continuation classes play the same role for DispatchTripleOutcome, each tagging its outcome with
 * a different Choice case.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Basis;
using Vallavan.FileSystem;

namespace Vallavan.Workspace
{
    public static partial class WorkspaceTranslationScanner
    {
        internal sealed partial class ChoiceContinuationState<a, b, c> : FSharpFunc<Unit, Unit> where b : Exception
        {
            /// <summary>
            /// Reports a unit success by passing Choice1Of3 with a null payload (F#'s runtime value
            /// for Unit), the stored result and the three handlers to DispatchTripleOutcome;
            /// returning null is likewise the Unit result.
            /// </summary>
            public override Unit Invoke(Unit unit)
            {
                DispatchTripleOutcome<a, b, c, Exception, Exception>(compResult, FSharpChoice<Unit, Exception, Exception>.NewChoice1Of3(null), tupledArg0, tupledArg1, tupledArg2);
                return null;
            }
        }

        /// <summary>
        /// Error path paired with ChoiceContinuationState: it carries the same stored result and
        /// handlers, but tags the outcome as the second choice case.
        /// </summary>
        [Serializable]
        internal sealed class ErrorContinuation2<TValue, TError, TCancel> : FSharpFunc<Exception, Unit> where TError : Exception
        {
            /// <summary>
            /// The earlier three-way result, passed unchanged to DispatchTripleOutcome next to the
            /// new outcome.
            /// </summary>
            public FSharpChoice<TValue, TError, TCancel> compResult;
            /// <summary>
            /// The handlers are typed for the TValue payload, for any Exception and for the TCancel
            /// payload; DispatchTripleOutcome chooses which one is called.
            /// </summary>
            public FSharpFunc<TValue, Unit> tupledArg0;
            public FSharpFunc<Exception, Unit> tupledArg1;
            public FSharpFunc<TCancel, Unit> tupledArg2;

            internal ErrorContinuation2(FSharpChoice<TValue, TError, TCancel> compResult, FSharpFunc<TValue, Unit> tupledArg0, FSharpFunc<Exception, Unit> tupledArg1, FSharpFunc<TCancel, Unit> tupledArg2)
            {
                this.compResult = compResult;
                this.tupledArg0 = tupledArg0;
                this.tupledArg1 = tupledArg1;
                this.tupledArg2 = tupledArg2;
            }

            public override Unit Invoke(Exception exn)
            {
                // Wrapping the exception as Choice2Of3 keeps it distinguishable from a success or
                // a cancellation when it reaches DispatchTripleOutcome.
                DispatchTripleOutcome<TValue, TError, TCancel, Exception, Exception>(compResult, FSharpChoice<Unit, Exception, Exception>.NewChoice2Of3(exn), tupledArg0, tupledArg1, tupledArg2);
                return null;
            }
        }

        /// <summary>
        /// Cancellation path of the same trio; it accepts only OperationCanceledException and tags
        /// it as the third choice case.
        /// </summary>
        [Serializable]
        internal sealed class CancellationContinuation2<TValue, TError, TCancel> : FSharpFunc<OperationCanceledException, Unit> where TError : Exception
        {
            public FSharpChoice<TValue, TError, TCancel> compResult;
            public FSharpFunc<TValue, Unit> tupledArg0;
            public FSharpFunc<Exception, Unit> tupledArg1;
            public FSharpFunc<TCancel, Unit> tupledArg2;

            internal CancellationContinuation2(FSharpChoice<TValue, TError, TCancel> compResult, FSharpFunc<TValue, Unit> tupledArg0, FSharpFunc<Exception, Unit> tupledArg1, FSharpFunc<TCancel, Unit> tupledArg2)
            {
                this.compResult = compResult;
                this.tupledArg0 = tupledArg0;
                this.tupledArg1 = tupledArg1;
                this.tupledArg2 = tupledArg2;
            }

            public override Unit Invoke(OperationCanceledException exn)
            {
                // The fifth type argument is OperationCanceledException rather than Exception, so
                // the cancellation keeps its exact type in the choice value.
                DispatchTripleOutcome<TValue, TError, TCancel, Exception, OperationCanceledException>(compResult, FSharpChoice<Unit, Exception, OperationCanceledException>.NewChoice3Of3(exn), tupledArg0, tupledArg1, tupledArg2);
                return null;
            }
        }

        /// <summary>
        /// Success continuation handed to StartWithContinuations by CompensatedContinuationTuple;
        /// it forwards the outcome to the compensation step rather than straight to onNext.
        /// </summary>
        [Serializable]
        internal sealed class SuccessContinuation : FSharpFunc<Unit, Unit>
        {
            /// <summary>
            /// The async passed to StartWithCompensation with every outcome. The three handlers are
            /// the caller's continuations, taken from the FromContinuations callback.
            /// </summary>
            public FSharpAsync<Unit> compensation;
            public FSharpFunc<Unit, Unit> onNext;
            public FSharpFunc<Exception, Unit> onError;
            public FSharpFunc<OperationCanceledException, Unit> onCancel;

            internal SuccessContinuation(FSharpAsync<Unit> compensation, FSharpFunc<Unit, Unit> onNext, FSharpFunc<Exception, Unit> onError, FSharpFunc<OperationCanceledException, Unit> onCancel)
            {
                this.compensation = compensation;
                this.onNext = onNext;
                this.onError = onError;
                this.onCancel = onCancel;
            }

            public override Unit Invoke(Unit x)
            {
                // Choice1Of3 carries the unit result, so StartWithCompensation still knows the
                // computation succeeded.
                StartWithCompensation<Unit, Exception, OperationCanceledException>(compensation, FSharpChoice<Unit, Exception, OperationCanceledException>.NewChoice1Of3(x), onNext, onError, onCancel);
                return null;
            }
        }

        /// <summary>
        /// Error continuation of the trio; the exception is forwarded as Choice2Of3 along with the
        /// compensation and the caller's handlers.
        /// </summary>
        [Serializable]
        internal sealed class ErrorContinuation4 : FSharpFunc<Exception, Unit>
        {
            public FSharpAsync<Unit> compensation;
            public FSharpFunc<Unit, Unit> onNext;
            public FSharpFunc<Exception, Unit> onError;
            public FSharpFunc<OperationCanceledException, Unit> onCancel;

            internal ErrorContinuation4(FSharpAsync<Unit> compensation, FSharpFunc<Unit, Unit> onNext, FSharpFunc<Exception, Unit> onError, FSharpFunc<OperationCanceledException, Unit> onCancel)
            {
                this.compensation = compensation;
                this.onNext = onNext;
                this.onError = onError;
                this.onCancel = onCancel;
            }

            public override Unit Invoke(Exception exn)
            {
                StartWithCompensation<Unit, Exception, OperationCanceledException>(compensation, FSharpChoice<Unit, Exception, OperationCanceledException>.NewChoice2Of3(exn), onNext, onError, onCancel);
                return null;
            }
        }

        /// <summary>
        /// Cancellation continuation of the trio; the OperationCanceledException is forwarded as
        /// Choice3Of3, the same way as the other two outcomes.
        /// </summary>
        [Serializable]
        internal sealed class CancelContinuation3 : FSharpFunc<OperationCanceledException, Unit>
        {
            public FSharpAsync<Unit> compensation;
            public FSharpFunc<Unit, Unit> onNext;
            public FSharpFunc<Exception, Unit> onError;
            public FSharpFunc<OperationCanceledException, Unit> onCancel;

            internal CancelContinuation3(FSharpAsync<Unit> compensation, FSharpFunc<Unit, Unit> onNext, FSharpFunc<Exception, Unit> onError, FSharpFunc<OperationCanceledException, Unit> onCancel)
            {
                this.compensation = compensation;
                this.onNext = onNext;
                this.onError = onError;
                this.onCancel = onCancel;
            }

            public override Unit Invoke(OperationCanceledException exn)
            {
                StartWithCompensation<Unit, Exception, OperationCanceledException>(compensation, FSharpChoice<Unit, Exception, OperationCanceledException>.NewChoice3Of3(exn), onNext, onError, onCancel);
                return null;
            }
        }

        /// <summary>
        /// The callback that FromContinuations invokes with the caller's success, error and cancel
        /// continuations, packed as a tuple.
        /// </summary>
        [Serializable]
        internal sealed class CompensatedContinuationTuple : FSharpFunc<Tuple<FSharpFunc<Unit, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>>, Unit>
        {
            public FSharpAsync<Unit> computation;
            public FSharpAsync<Unit> compensation;
            public CancellationToken CancellationToken;

            internal CompensatedContinuationTuple(FSharpAsync<Unit> computation, FSharpAsync<Unit> compensation, CancellationToken cancellationToken)
            {
                this.computation = computation;
                this.compensation = compensation;
                this.CancellationToken = cancellationToken;
            }

            public override Unit Invoke(Tuple<FSharpFunc<Unit, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>> tupledArg)
            {
                FSharpFunc<Unit, Unit> onNext = tupledArg.Item1;
                FSharpFunc<Exception, Unit> onError = tupledArg.Item2;
                FSharpFunc<OperationCanceledException, Unit> onCancel = tupledArg.Item3;
                // Passes the token explicitly as Some, so the computation runs under the token
                // captured by CompensatedWorkflow. Each outcome lands in a continuation that also
                // carries the compensation.
                FSharpAsync.StartWithContinuations<Unit>(
                    computation,
                    new SuccessContinuation(compensation, onNext, onError, onCancel),
                    new ErrorContinuation4(compensation, onNext, onError, onCancel),
                    new CancelContinuation3(compensation, onNext, onError, onCancel),
                    FSharpOption<CancellationToken>.Some(this.CancellationToken));
                // Null is the Unit return; the real result reaches the caller only through the
                // continuations.
                return null;
            }
        }

        /// <summary>
        /// Used as the binder after the current token has been read: given that token, it builds
        /// the async that runs the computation and then the compensation.
        /// </summary>
        [Serializable]
        internal sealed class CompensatedAsyncFactory : FSharpFunc<CancellationToken, FSharpAsync<Unit>>
        {
            public FSharpAsync<Unit> computation;
            public FSharpAsync<Unit> compensation;

            internal CompensatedAsyncFactory(FSharpAsync<Unit> computation, FSharpAsync<Unit> compensation)
            {
                this.computation = computation;
                this.compensation = compensation;
            }

            public override FSharpAsync<Unit> Invoke(CancellationToken ct)
            {
                // The resulting async completes only when one of the caller's continuations is
                // called from the compensation path.
                return FSharpAsync.FromContinuations<Unit>(CreateCompensatedContinuations(computation, compensation, ct));
            }
        }

        /// <summary>
        /// Sequences two steps inside one async activation: first obtain the token, then run the
        /// async the binder builds from it.
        /// </summary>
        [Serializable]
        internal sealed class CancellationTokenBinder3 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            public FSharpAsync<CancellationToken> computation;
            public FSharpFunc<CancellationToken, FSharpAsync<Unit>> binder;

            internal CancellationTokenBinder3(FSharpAsync<CancellationToken> computation, FSharpFunc<CancellationToken, FSharpAsync<Unit>> binder)
            {
                this.computation = computation;
                this.binder = binder;
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                // Bind runs the token computation in ctxt, passes its value to binder and
                // continues with the async the binder returns.
                return AsyncPrimitives.Bind<Unit, CancellationToken>(ctxt, computation, binder);
            }
        }

        /// <summary>
        /// Entry point for a computation with compensation: calling Invoke only builds the async;
        /// nothing runs until that async is started.
        /// </summary>
        [Serializable]
        internal sealed class CompensatedWorkflow : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            public FSharpAsync<Unit> computation;
            public FSharpAsync<Unit> compensation;

            internal CompensatedWorkflow(FSharpAsync<Unit> computation, FSharpAsync<Unit> compensation)
            {
                this.computation = computation;
                this.compensation = compensation;
            }

            public override FSharpAsync<Unit> Invoke(Unit unit)
            {
                // FSharpAsync.CancellationToken yields the token of whoever runs the async. The
                // token is therefore read at run time, not when the workflow is built, and
                // cancelling the caller reaches the computation.
                FSharpAsync<CancellationToken> cancellationTokenAsync = FSharpAsync.CancellationToken;
                FSharpFunc<CancellationToken, FSharpAsync<Unit>> binder = new CompensatedAsyncFactory(computation, compensation);
                // MakeAsync wraps the bind as an async value, so it can be started by the caller's
                // async machinery like any other async.
                return AsyncPrimitives.MakeAsync<Unit>(new CancellationTokenBinder3(cancellationTokenAsync, binder));
            }
        }

        /// <summary>
        /// Hands a filled stream to an async consumer. The stream is rewound each time the result
        /// is produced.
        /// </summary>
        [Serializable]
        internal sealed class ResultStreamComputation : FSharpFunc<Unit, FSharpAsync<Stream>>
        {
            public Stream memoryStream;

            internal ResultStreamComputation(Stream memoryStream)
            {
                this.memoryStream = memoryStream;
            }

            public override FSharpAsync<Stream> Invoke(Unit unit)
            {
                // Without rewinding, a stream just written is positioned at its end. For example,
                // after writing 120 bytes Position is 120, and a reader would get zero bytes.
                memoryStream.Position = 0;
                // The stream itself, not a copy, is the async's result, so the consumer shares its
                // position.
                return AsyncPrimitives.MakeAsync<Stream>(new StreamResultContinuation(memoryStream));
            }
        }

        /// <summary>
        /// Completes the async at once with the stored stream, reporting success through ctxt.
        /// </summary>
        [Serializable]
        internal sealed class StreamResultContinuation : FSharpFunc<AsyncActivation<Stream>, AsyncReturn>
        {
            public Stream memoryStream;

            internal StreamResultContinuation(Stream memoryStream)
            {
                this.memoryStream = memoryStream;
            }

            public override AsyncReturn Invoke(AsyncActivation<Stream> ctxt)
            {
                return AsyncActivation<Stream>.Success(ctxt, memoryStream);
            }
        }

        /// <summary>
        /// Despite its name, it also completes with Success and the stored value. Unlike
        /// ResultStreamComputation, it leaves Position unchanged.
        /// </summary>
        [Serializable]
        internal sealed class FailedStreamAsync : FSharpFunc<AsyncActivation<Stream>, AsyncReturn>
        {
            public Stream value;

            internal FailedStreamAsync(Stream value)
            {
                this.value = value;
            }

            public override AsyncReturn Invoke(AsyncActivation<Stream> ctxt)
            {
                return AsyncActivation<Stream>.Success(ctxt, value);
            }
        }

        /// <summary>
        /// Deferred start of an index save. The activity is created only when Invoke is called, so
        /// each run gets its own trace scope.
        /// </summary>
        [Serializable]
        internal sealed class SaveIndexComputation : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            public IFileProvider fileProvider;
            public TranslationFileMetadata metadata;
            public LocationKind locationKind;

            internal SaveIndexComputation(IFileProvider fileProvider, TranslationFileMetadata metadata, LocationKind locationKind)
            {
                this.fileProvider = fileProvider;
                this.metadata = metadata;
                this.locationKind = locationKind;
            }

            public override FSharpAsync<Unit> Invoke(Unit unit)
            {
                ATrace scannerTrace = trace;
                // Opens a verbose-level activity named "SaveIndex" from the scanner's shared
                // trace.
                Activity activity = scannerTrace.Verbose("SaveIndex");
                // Using disposes the activity when the async built by IndexSaveScope completes,
                // fails or is cancelled, so the trace scope covers the whole save.
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Using<Activity, Unit>(activity, new IndexSaveScope(fileProvider, metadata, locationKind));
            }
        }

        [Serializable]
        internal sealed partial class IndexSaveScope : FSharpFunc<Activity, FSharpAsync<Unit>>
        {
            /// <summary>
            /// The provider, file metadata and location kind are the ones passed to
            /// SaveIndexComputation, carried unchanged into the body that runs inside the activity.
            /// </summary>
            public IFileProvider fileProvider;
            public TranslationFileMetadata metadata;
            public LocationKind locationKind;

            internal IndexSaveScope(IFileProvider fileProvider, TranslationFileMetadata metadata, LocationKind locationKind)
            {
                this.fileProvider = fileProvider;
                this.metadata = metadata;
                this.locationKind = locationKind;
            }
        }
    }
}
