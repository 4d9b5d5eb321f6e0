/*
 * Builds the F# async pieces that copy a source stream into a memory stream and produce a Stream,
 * reporting failures on a tracing Activity. CopyStreamToMemoryAsync starts the copy and
 * AwaitUnitBind awaits it. CopyStreamAsync wraps a unit computation in a try-with that marks the
 * span and rethrows. CopyThenReturnStream runs a unit computation and then the stream computation
 * supplied through StreamComputationReturn. DeferredStreamAsync reads the caller's cancellation
 * token and builds a FromContinuations async, and StartWithContinuationsFunc starts the stream
 * computation so that its result, error or cancellation reaches RunWithCompensation together with
 * a compensation async, such as the disposal that MemoryStreamHolder yields.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Basis;

namespace Vallavan.Workspace
{
    public static partial class WorkspaceTranslationScanner
    {
        /// <summary>
        /// Success path of a started stream computation. It tags the value and hands it to
        /// RunWithCompensation instead of calling onNext directly, so the compensation is handled
        /// on this outcome too.
        /// </summary>
        [Serializable]
        internal sealed class StreamSuccessContinuation : FSharpFunc<Stream, Unit> {
            /// <summary>
            /// The same four fields appear in all three continuation classes, so success, error and
            /// cancellation share one compensation and one set of outer continuations.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> compensation;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<Stream, Unit> onNext;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<Exception, Unit> onError;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<OperationCanceledException, Unit> onCancel;

            [DebuggerNonUserCode]
            internal StreamSuccessContinuation(FSharpAsync<Unit> compensation, FSharpFunc<Stream, Unit> onNext, FSharpFunc<Exception, Unit> onError, FSharpFunc<OperationCanceledException, Unit> onCancel)
            {
                this.compensation = compensation;
                this.onNext = onNext;
                this.onError = onError;
                this.onCancel = onCancel;
            }
            /// <summary>
            /// Wraps the stream as Choice1Of3 so RunWithCompensation can tell the success case from
            /// the other two. The null return is the Unit value.
            /// </summary>
            public override Unit Invoke(Stream x)
            {
                WorkspaceTranslationScanner.RunWithCompensation<Stream, Exception, OperationCanceledException>(compensation, FSharpChoice<Stream, Exception, OperationCanceledException>.NewChoice1Of3(x), onNext, onError, onCancel);
                return null;
            }
        }

        /// <summary>
        /// Error path of a started stream computation. It mirrors StreamSuccessContinuation but
        /// carries the exception.
        /// </summary>
        [Serializable]
        internal sealed class ErrorContinuation : FSharpFunc<Exception, Unit> {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> compensation;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<Stream, Unit> onNext;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<Exception, Unit> onError;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<OperationCanceledException, Unit> onCancel;

            [DebuggerNonUserCode]
            internal ErrorContinuation(FSharpAsync<Unit> compensation, FSharpFunc<Stream, Unit> onNext, FSharpFunc<Exception, Unit> onError, FSharpFunc<OperationCanceledException, Unit> onCancel)
            {
                this.compensation = compensation;
                this.onNext = onNext;
                this.onError = onError;
                this.onCancel = onCancel;
            }
            /// <summary>
            /// Choice2Of3 marks the exception case. The exception is passed as an object and is not
            /// rethrown here.
            /// </summary>
            public override Unit Invoke(Exception exn)
            {
                WorkspaceTranslationScanner.RunWithCompensation<Stream, Exception, OperationCanceledException>(compensation, FSharpChoice<Stream, Exception, OperationCanceledException>.NewChoice2Of3(exn), onNext, onError, onCancel);
                return null;
            }
        }

        /// <summary>
        /// Cancellation path of a started stream computation. It mirrors the other two
        /// continuations so that cancellation also goes through the compensation.
        /// </summary>
        [Serializable]
        internal sealed class CancellationContinuation : FSharpFunc<OperationCanceledException, Unit> {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> compensation;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<Stream, Unit> onNext;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<Exception, Unit> onError;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<OperationCanceledException, Unit> onCancel;

            [DebuggerNonUserCode]
            internal CancellationContinuation(FSharpAsync<Unit> compensation, FSharpFunc<Stream, Unit> onNext, FSharpFunc<Exception, Unit> onError, FSharpFunc<OperationCanceledException, Unit> onCancel)
            {
                this.compensation = compensation;
                this.onNext = onNext;
                this.onError = onError;
                this.onCancel = onCancel;
            }
            /// <summary>
            /// Choice3Of3 marks the cancellation case, carrying the OperationCanceledException
            /// received from the async runtime.
            /// </summary>
            public override Unit Invoke(OperationCanceledException exn)
            {
                WorkspaceTranslationScanner.RunWithCompensation<Stream, Exception, OperationCanceledException>(compensation, FSharpChoice<Stream, Exception, OperationCanceledException>.NewChoice3Of3(exn), onNext, onError, onCancel);
                return null;
            }
        }

        /// <summary>
        /// Takes the three outer continuations that FromContinuations supplies and starts the
        /// stream computation with wrappers that route every outcome through RunWithCompensation.
        /// </summary>
        [Serializable]
        internal sealed class StartWithContinuationsFunc : FSharpFunc<Tuple<FSharpFunc<Stream, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>>, Unit> {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<Stream> computation;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> compensation;

            /// <summary>
            /// Passed as Some to StartWithContinuations, so the started computation observes this
            /// token and not the default one.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public CancellationToken ct;

            [DebuggerNonUserCode]
            internal StartWithContinuationsFunc(FSharpAsync<Stream> computation, FSharpAsync<Unit> compensation, CancellationToken ct)
            {
                this.computation = computation;
                this.compensation = compensation;
                this.ct = ct;
            }
            /// <summary>
            /// The tuple holds the success, error and cancellation continuations in that order,
            /// matching the argument shape that FromContinuations uses.
            /// </summary>
            public override Unit Invoke(Tuple<FSharpFunc<Stream, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>> tupledArg)
            {
                FSharpFunc<Stream, Unit> onNext = tupledArg.Item1;
                FSharpFunc<Exception, Unit> onError = tupledArg.Item2;
                FSharpFunc<OperationCanceledException, Unit> onCancel = tupledArg.Item3;
                // Each wrapper gets the same compensation and continuations. Which wrapper runs
                // depends only on how the computation ends.
                FSharpAsync.StartWithContinuations<Stream>(computation, new WorkspaceTranslationScanner.StreamSuccessContinuation(compensation, onNext, onError, onCancel), new WorkspaceTranslationScanner.ErrorContinuation(compensation, onNext, onError, onCancel), new WorkspaceTranslationScanner.CancellationContinuation(compensation, onNext, onError, onCancel), FSharpOption<CancellationToken>.Some(ct));
                return null;
            }
        }

        /// <summary>
        /// Given a cancellation token, builds an async whose body CreateStreamContinuations
        /// produces from the stored computation, compensation and that token.
        /// </summary>
        [Serializable]
        internal sealed class CancellableStreamAsyncFactory : FSharpFunc<CancellationToken, FSharpAsync<Stream>> {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<Stream> computation;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> compensation;

            [DebuggerNonUserCode]
            internal CancellableStreamAsyncFactory(FSharpAsync<Stream> computation, FSharpAsync<Unit> compensation)
            {
                this.computation = computation;
                this.compensation = compensation;
            }
            /// <summary>
            /// A new FromContinuations async is built on each call, so each token gets its own
            /// start of the computation.
            /// </summary>
            public override FSharpAsync<Stream> Invoke(CancellationToken ct)
            {
                return FSharpAsync.FromContinuations<Stream>(WorkspaceTranslationScanner.CreateStreamContinuations(computation, compensation, ct));
            }
        }

        /// <summary>
        /// Async body that runs the token-producing computation and feeds its result to the binder.
        /// If the first step fails, the binder is never called.
        /// </summary>
        [Serializable]
        internal sealed class BindCancellationTokenActivation : FSharpFunc<AsyncActivation<Stream>, AsyncReturn> {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<CancellationToken> computation;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<CancellationToken, FSharpAsync<Stream>> binder;

            [DebuggerNonUserCode]
            internal BindCancellationTokenActivation(FSharpAsync<CancellationToken> computation, FSharpFunc<CancellationToken, FSharpAsync<Stream>> binder)
            {
                this.computation = computation;
                this.binder = binder;
            }
            public override AsyncReturn Invoke(AsyncActivation<Stream> ctxt)
            {
                return AsyncPrimitives.Bind<Stream, CancellationToken>(ctxt, computation, binder);
            }
        }

        /// <summary>
        /// Delayed builder for the stream async. Nothing is built until Invoke runs, so the token
        /// is read at run time and not when the closure is created.
        /// </summary>
        [Serializable]
        internal sealed class DeferredStreamAsync : FSharpFunc<Unit, FSharpAsync<Stream>> {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<Stream> computation;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> compensation;

            [DebuggerNonUserCode]
            internal DeferredStreamAsync(FSharpAsync<Stream> computation, FSharpAsync<Unit> compensation)
            {
                this.computation = computation;
                this.compensation = compensation;
            }
            public override FSharpAsync<Stream> Invoke(Unit unitVar)
            {
                // FSharpAsync.CancellationToken yields the token of the async that is running, so
                // the inner start inherits the caller's cancellation.
                FSharpAsync<CancellationToken> part = FSharpAsync.CancellationToken;
                FSharpFunc<CancellationToken, FSharpAsync<Stream>> binder = new WorkspaceTranslationScanner.CancellableStreamAsyncFactory(computation, compensation);
                // Binds the ambient token into CancellableStreamAsyncFactory. For example, if the
                // caller runs under token T, the computation is started with T.
                return AsyncPrimitives.MakeAsync<Stream>(new WorkspaceTranslationScanner.BindCancellationTokenActivation(part, binder));
            }
        }

        /// <summary>
        /// Exception handler for the try-with in CopyStreamAsync. It records the failure on the
        /// span and then lets the same exception continue outward.
        /// </summary>
        [Serializable]
        internal sealed class ExceptionTelemetryRecorder : FSharpFunc<Exception, FSharpOption<FSharpAsync<Unit>>> {
            public Activity span;

            public Stream memoryStream;

            [DebuggerNonUserCode]
            internal ExceptionTelemetryRecorder(Activity span, Stream memoryStream)
            {
                this.span = span;
                this.memoryStream = memoryStream;
            }
            public override FSharpOption<FSharpAsync<Unit>> Invoke(Exception ex)
            {
                // Passes the span and the exception to Typex_OTel.SetError before rethrowing, so
                // the span reflects the failure even though the exception is not handled here.
                Typex_OTel.SetError(span, ex);
                // ExceptionDispatchInfo.Throw rethrows the original exception and keeps its stack
                // trace, instead of starting a new trace as throw ex would.
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex).Throw();
                // Never reached, because Throw always throws. It gives the method an ending that
                // the C# return type accepts.
                throw new Exception("Unreachable code detected.");
            }
        }

        /// <summary>
        /// Async body that runs a unit computation inside TryWith. Any exception from it goes to
        /// ExceptionTelemetryRecorder, which records the exception and rethrows it.
        /// </summary>
        [Serializable]
        internal sealed class CopyStreamAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
            public Activity span;

            public Stream memoryStream;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> computation;

            [DebuggerNonUserCode]
            internal CopyStreamAsync(Activity span, Stream memoryStream, FSharpAsync<Unit> computation)
            {
                this.span = span;
                this.memoryStream = memoryStream;
                this.computation = computation;
            }
            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                // The span and memory stream are passed on when the handler is built, once for
                // each run of this body.
                return AsyncPrimitives.TryWith<Unit>(ctxt, computation, new WorkspaceTranslationScanner.ExceptionTelemetryRecorder(span, memoryStream));
            }
        }

        /// <summary>
        /// Continuation that ignores its unit input and returns the stored stream computation. It
        /// is used as the second half of a bind after the unit step.
        /// </summary>
        [Serializable]
        internal sealed class StreamComputationReturn : FSharpFunc<Unit, FSharpAsync<Stream>> {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<Stream> computation2;

            [DebuggerNonUserCode]
            internal StreamComputationReturn(FSharpAsync<Stream> computation2)
            {
                this.computation2 = computation2;
            }
            public override FSharpAsync<Stream> Invoke(Unit unitVar0)
            {
                return computation2;
            }
        }

        /// <summary>
        /// Async body that runs a unit computation and then the stream computation produced by
        /// part2. Its result is the stream.
        /// </summary>
        [Serializable]
        internal sealed class CopyThenReturnStream : FSharpFunc<AsyncActivation<Stream>, AsyncReturn> {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> computation1;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<Unit, FSharpAsync<Stream>> part2;

            [DebuggerNonUserCode]
            internal CopyThenReturnStream(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Stream>> part2)
            {
                this.computation1 = computation1;
                this.part2 = part2;
            }
            public override AsyncReturn Invoke(AsyncActivation<Stream> ctxt)
            {
                // If computation1 fails or is cancelled, part2 is never invoked, so the stream
                // computation does not start.
                return AsyncPrimitives.Bind<Stream, Unit>(ctxt, computation1, part2);
            }
        }

        /// <summary>
        /// Async body that completes at once with unit.
        /// </summary>
        [Serializable]
        internal sealed class CompletedUnitActivation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
            [DebuggerNonUserCode]
            internal CompletedUnitActivation()
            {
            }
            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                return AsyncActivation<Unit>.Success(ctxt, null);
            }

            /// <summary>
            /// Stateless, so a single shared instance is reused.
            /// </summary>
            internal static readonly WorkspaceTranslationScanner.CompletedUnitActivation Instance = new WorkspaceTranslationScanner.CompletedUnitActivation();
        }

        /// <summary>
        /// Continuation that ignores its input and returns an async completing at once with unit.
        /// It serves as the trailing step of AwaitUnitBind.
        /// </summary>
        [Serializable]
        internal sealed class UnitToUnitAsyncFunc : FSharpFunc<Unit, FSharpAsync<Unit>> {
            [DebuggerNonUserCode]
            internal UnitToUnitAsyncFunc()
            {
            }
            public override FSharpAsync<Unit> Invoke(Unit _arg4)
            {
                return AsyncPrimitives.MakeAsync<Unit>(WorkspaceTranslationScanner.CompletedUnitActivation.Instance);
            }

            internal static readonly WorkspaceTranslationScanner.UnitToUnitAsyncFunc Instance = new WorkspaceTranslationScanner.UnitToUnitAsyncFunc();
        }

        /// <summary>
        /// Runs the given unit computation and then completes with unit. It only sequences the wait
        /// and adds no value of its own.
        /// </summary>
        [Serializable]
        internal sealed class AwaitUnitBind : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> computation;

            [DebuggerNonUserCode]
            internal AwaitUnitBind(FSharpAsync<Unit> computation)
            {
                this.computation = computation;
            }
            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, WorkspaceTranslationScanner.UnitToUnitAsyncFunc.Instance);
            }
        }

        /// <summary>
        /// Delayed step that copies the source stream into the memory stream while honouring the
        /// cancellation token.
        /// </summary>
        [Serializable]
        internal sealed class CopyStreamToMemoryAsync : FSharpFunc<Unit, FSharpAsync<Unit>> {
            public CancellationToken cancellationToken;

            public Stream stream;

            public Stream memoryStream;

            [DebuggerNonUserCode]
            internal CopyStreamToMemoryAsync(CancellationToken cancellationToken, Stream stream, Stream memoryStream)
            {
                this.cancellationToken = cancellationToken;
                this.stream = stream;
                this.memoryStream = memoryStream;
            }
            public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
                // CopyToAsync starts when Invoke runs. It reads from the source's current position
                // to its end and writes at the memory stream's current position, which leaves that
                // position after the copied bytes. Faults and cancellation of the task surface
                // through AwaitTask.
                FSharpAsync<Unit> computation = FSharpAsync.AwaitTask(stream.CopyToAsync(memoryStream, cancellationToken));
                // Wrapping the task in AwaitUnitBind makes the step finish only after the copy
                // task completes.
                return AsyncPrimitives.MakeAsync<Unit>(new WorkspaceTranslationScanner.AwaitUnitBind(computation));
            }
        }

        /// <summary>
        /// Async body that completes at once with unit. It behaves the same as
        /// CompletedUnitActivation.
        /// </summary>
        [Serializable]
        internal sealed class SuccessUnitActivation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
            [DebuggerNonUserCode]
            internal SuccessUnitActivation()
            {
            }
            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                return AsyncActivation<Unit>.Success(ctxt, null);
            }

            /// <summary>
            /// Stateless, so a single shared instance is reused.
            /// </summary>
            internal static readonly WorkspaceTranslationScanner.SuccessUnitActivation Instance = new WorkspaceTranslationScanner.SuccessUnitActivation();
        }

        /// <summary>
        /// Thunk that disposes the held memory stream and then completes. Its result fits the unit
        /// async shape of a compensation step.
        /// </summary>
        [Serializable]
        internal sealed class MemoryStreamHolder : FSharpFunc<Unit, FSharpAsync<Unit>> {
            public Stream memoryStream;

            [DebuggerNonUserCode]
            internal MemoryStreamHolder(Stream memoryStream)
            {
                this.memoryStream = memoryStream;
            }
            /// <summary>
            /// The null-conditional skips disposal when no stream is held. Zero returns an async
            /// that completes with unit.
            /// </summary>
            public override FSharpAsync<Unit> Invoke(Unit unitVar) { memoryStream?.Dispose(); return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero(); }
        }

        [Serializable]
        internal sealed partial class ChoiceContinuationState<a, b, c> : FSharpFunc<Unit, Unit> where b : Exception {
            /// <summary>
            /// Outcome of a computation, tagged as value (a), error (b) or cancellation (c).
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpChoice<a, b, c> compResult;

            /// <summary>
            /// Continuation for the value case, taking the a payload.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<a, Unit> tupledArg0;

            /// <summary>
            /// Typed as Exception and not b. Because b is constrained to Exception, an error
            /// payload can be passed to it without a cast.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<Exception, Unit> tupledArg1;

            /// <summary>
            /// Continuation for the third case, taking the c payload.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<c, Unit> tupledArg2;

            [DebuggerNonUserCode]
            internal ChoiceContinuationState(FSharpChoice<a, b, c> compResult, FSharpFunc<a, Unit> tupledArg0, FSharpFunc<Exception, Unit> tupledArg1, FSharpFunc<c, Unit> tupledArg2)
            {
                this.compResult = compResult;
                this.tupledArg0 = tupledArg0;
                this.tupledArg1 = tupledArg1;
                this.tupledArg2 = tupledArg2;
            }
        }
    }
}
