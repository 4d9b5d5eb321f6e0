/*
 * Builds an F# async try-finally out of closure objects, and wraps the workspace recording run in
 * a tracing activity. TryFinallyAsync reads the ambient cancellation token and binds it to
 * CancellableCompensation. That closure gives FSharpAsync.FromContinuations a continuation-based
 * runner. CompensationRunner starts the main computation with that token, and however the
 * computation ends, the matching Compensated closure passes the outcome, the compensation and the
 * caller's three continuations to CompensationOps.RunCompensation. The Compensation closures hold
 * a first outcome plus the continuations and pair it with the compensation's own outcome for
 * ReportCombinedOutcome.
 */
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

namespace PackageCacheAsync
{
    internal static partial class RecorderAsyncClosures
    {
        /// <summary>
        /// Continuation used when the compensation ends normally. It holds the main computation's
        /// three-way result and the caller's continuations, and reports both outcomes together.
        /// TError is constrained to Exception to match the Exception-typed error continuation.
        /// </summary>
        [global::System.Serializable]
        internal sealed class CompensationCompleted<TSuccess, TError, TCancel> : FSharpFunc<Unit, Unit> where TError : global::System.Exception
        {
            /// <summary>
            /// Main computation's outcome: Choice1Of3 holds a success value, Choice2Of3 an error
            /// and Choice3Of3 a cancellation.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpChoice<TSuccess, TError, TCancel> compResult;
            /// <summary>
            /// Caller's success continuation, taking the TSuccess value.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<TSuccess, Unit> tupledArg0;
            /// <summary>
            /// Caller's error continuation; it is typed on Exception rather than TError, so any
            /// exception, including one raised by the compensation, can be handed to it.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<global::System.Exception, Unit> tupledArg1;
            /// <summary>
            /// Caller's cancellation continuation, taking the TCancel value.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<TCancel, Unit> tupledArg2;

            /// <summary>
            /// Only stores the four captured values; nothing runs until Invoke is called.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal CompensationCompleted(FSharpChoice<TSuccess, TError, TCancel> compResult, FSharpFunc<TSuccess, Unit> tupledArg0, FSharpFunc<global::System.Exception, Unit> tupledArg1, FSharpFunc<TCancel, Unit> tupledArg2)
            {
                this.compResult = compResult;
                this.tupledArg0 = tupledArg0;
                this.tupledArg1 = tupledArg1;
                this.tupledArg2 = tupledArg2;
            }

            /// <summary>
            /// The compensation produced unit, so its outcome is Choice1Of3 holding null, which is
            /// how F# represents unit. Both choices and all three continuations go to
            /// ReportCombinedOutcome.
            /// </summary>
            public override Unit Invoke(Unit _unit__)
            {
                global::App.PackageCacheMessages.CompensationOps.ReportCombinedOutcome<TSuccess, TError, TCancel, global::System.Exception, global::System.Exception>(compResult, FSharpChoice<Unit, global::System.Exception, global::System.Exception>.NewChoice1Of3(null), tupledArg0, tupledArg1, tupledArg2);
                // Returning null returns unit; any reporting has already happened inside the call
                // above.
                return null;
            }
        }

        /// <summary>
        /// Continuation used when the compensation raises an exception. It has the same captured
        /// state as CompensationCompleted, but the compensation's outcome is that exception.
        /// </summary>
        [global::System.Serializable]
        internal sealed class CompensationFailed<TSuccess, TError, TCancel> : FSharpFunc<global::System.Exception, Unit> where TError : global::System.Exception
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpChoice<TSuccess, TError, TCancel> compResult;
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<TSuccess, Unit> tupledArg0;
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<global::System.Exception, Unit> tupledArg1;
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<TCancel, Unit> tupledArg2;

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal CompensationFailed(FSharpChoice<TSuccess, TError, TCancel> compResult, FSharpFunc<TSuccess, Unit> tupledArg0, FSharpFunc<global::System.Exception, Unit> tupledArg1, FSharpFunc<TCancel, Unit> tupledArg2)
            {
                this.compResult = compResult;
                this.tupledArg0 = tupledArg0;
                this.tupledArg1 = tupledArg1;
                this.tupledArg2 = tupledArg2;
            }

            /// <summary>
            /// The exception is placed in Choice2Of3, so the choice's second and third type
            /// arguments are both Exception.
            /// </summary>
            public override Unit Invoke(global::System.Exception exn)
            {
                global::App.PackageCacheMessages.CompensationOps.ReportCombinedOutcome<TSuccess, TError, TCancel, global::System.Exception, global::System.Exception>(compResult, FSharpChoice<Unit, global::System.Exception, global::System.Exception>.NewChoice2Of3(exn), tupledArg0, tupledArg1, tupledArg2);
                return null;
            }
        }

        /// <summary>
        /// Continuation used when the compensation is cancelled. The last type argument is
        /// OperationCanceledException, so Choice3Of3 keeps the precise exception type.
        /// </summary>
        [global::System.Serializable]
        internal sealed class CompensationCancelled<TSuccess, TError, TCancel> : FSharpFunc<global::System.OperationCanceledException, Unit> where TError : global::System.Exception
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpChoice<TSuccess, TError, TCancel> compResult;
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<TSuccess, Unit> tupledArg0;
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<global::System.Exception, Unit> tupledArg1;
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<TCancel, Unit> tupledArg2;

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal CompensationCancelled(FSharpChoice<TSuccess, TError, TCancel> compResult, FSharpFunc<TSuccess, Unit> tupledArg0, FSharpFunc<global::System.Exception, Unit> tupledArg1, FSharpFunc<TCancel, Unit> tupledArg2)
            {
                this.compResult = compResult;
                this.tupledArg0 = tupledArg0;
                this.tupledArg1 = tupledArg1;
                this.tupledArg2 = tupledArg2;
            }

            /// <summary>
            /// The same call as in the sibling closures, except that the compensation outcome is
            /// Choice3Of3 carrying the cancellation exception.
            /// </summary>
            public override Unit Invoke(global::System.OperationCanceledException exn)
            {
                global::App.PackageCacheMessages.CompensationOps.ReportCombinedOutcome<TSuccess, TError, TCancel, global::System.Exception, global::System.OperationCanceledException>(compResult, FSharpChoice<Unit, global::System.Exception, global::System.OperationCanceledException>.NewChoice3Of3(exn), tupledArg0, tupledArg1, tupledArg2);
                return null;
            }
        }

        /// <summary>
        /// Success continuation for the main computation. It and its two siblings differ only in
        /// which case of the choice they build before handing off to RunCompensation.
        /// </summary>
        [global::System.Serializable]
        internal sealed class CompensatedSuccess : FSharpFunc<Unit, Unit>
        {
            /// <summary>
            /// Async to run after the main computation. CompensationRunner gives the same instance
            /// to all three closures, so it is passed on for every ending.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> compensation;
            /// <summary>
            /// Caller's success continuation. CompensationRunner passes its onSuccess here under
            /// this name.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<Unit, Unit> onNext;
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<global::System.Exception, Unit> onError;
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<global::System.OperationCanceledException, Unit> onCancel;

            /// <summary>
            /// Only stores the captured values; the compensation is not started here.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal CompensatedSuccess(FSharpAsync<Unit> compensation, FSharpFunc<Unit, Unit> onNext, FSharpFunc<global::System.Exception, Unit> onError, FSharpFunc<global::System.OperationCanceledException, Unit> onCancel)
            {
                this.compensation = compensation;
                this.onNext = onNext;
                this.onError = onError;
                this.onCancel = onCancel;
            }

            /// <summary>
            /// The unit result becomes Choice1Of3. The caller's continuations are not invoked from
            /// here directly; RunCompensation receives them together with the compensation and the
            /// outcome.
            /// </summary>
            public override Unit Invoke(Unit x)
            {
                global::App.PackageCacheMessages.CompensationOps.RunCompensation<Unit, global::System.Exception, global::System.OperationCanceledException>(compensation, FSharpChoice<Unit, global::System.Exception, global::System.OperationCanceledException>.NewChoice1Of3(x), onNext, onError, onCancel);
                return null;
            }
        }

        /// <summary>
        /// Error continuation for the main computation. It captures the same state as
        /// CompensatedSuccess.
        /// </summary>
        [global::System.Serializable]
        internal sealed class CompensatedError : FSharpFunc<global::System.Exception, Unit>
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> compensation;
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<Unit, Unit> onNext;
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<global::System.Exception, Unit> onError;
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<global::System.OperationCanceledException, Unit> onCancel;

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal CompensatedError(FSharpAsync<Unit> compensation, FSharpFunc<Unit, Unit> onNext, FSharpFunc<global::System.Exception, Unit> onError, FSharpFunc<global::System.OperationCanceledException, Unit> onCancel)
            {
                this.compensation = compensation;
                this.onNext = onNext;
                this.onError = onError;
                this.onCancel = onCancel;
            }

            /// <summary>
            /// The exception from the main computation travels as Choice2Of3, so RunCompensation
            /// can tell it apart from success and from cancellation.
            /// </summary>
            public override Unit Invoke(global::System.Exception exn)
            {
                global::App.PackageCacheMessages.CompensationOps.RunCompensation<Unit, global::System.Exception, global::System.OperationCanceledException>(compensation, FSharpChoice<Unit, global::System.Exception, global::System.OperationCanceledException>.NewChoice2Of3(exn), onNext, onError, onCancel);
                return null;
            }
        }

        /// <summary>
        /// Cancellation continuation for the main computation. It captures the same state as its
        /// two siblings.
        /// </summary>
        [global::System.Serializable]
        internal sealed class CompensatedCancel : FSharpFunc<global::System.OperationCanceledException, Unit>
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> compensation;
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<Unit, Unit> onNext;
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<global::System.Exception, Unit> onError;
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<global::System.OperationCanceledException, Unit> onCancel;

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal CompensatedCancel(FSharpAsync<Unit> compensation, FSharpFunc<Unit, Unit> onNext, FSharpFunc<global::System.Exception, Unit> onError, FSharpFunc<global::System.OperationCanceledException, Unit> onCancel)
            {
                this.compensation = compensation;
                this.onNext = onNext;
                this.onError = onError;
                this.onCancel = onCancel;
            }

            /// <summary>
            /// The cancellation exception goes into Choice3Of3, keeping its
            /// OperationCanceledException type for the caller's onCancel.
            /// </summary>
            public override Unit Invoke(global::System.OperationCanceledException exn)
            {
                global::App.PackageCacheMessages.CompensationOps.RunCompensation<Unit, global::System.Exception, global::System.OperationCanceledException>(compensation, FSharpChoice<Unit, global::System.Exception, global::System.OperationCanceledException>.NewChoice3Of3(exn), onNext, onError, onCancel);
                return null;
            }
        }

        /// <summary>
        /// Function with the shape FSharpAsync.FromContinuations expects: it is invoked with one
        /// tuple holding the success, error and cancel continuations of the async being built.
        /// </summary>
        [global::System.Serializable]
        internal sealed class CompensationRunner : FSharpFunc<global::System.Tuple<FSharpFunc<Unit, Unit>, FSharpFunc<global::System.Exception, Unit>, FSharpFunc<global::System.OperationCanceledException, Unit>>, Unit>
        {
            /// <summary>
            /// Main work, whose outcome is routed through one of the Compensated closures.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> computation;
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> compensation;
            /// <summary>
            /// Token taken from the enclosing async when the binder ran, so the inner computation
            /// observes the same cancellation as its parent.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::System.Threading.CancellationToken ct;

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal CompensationRunner(FSharpAsync<Unit> computation, FSharpAsync<Unit> compensation, global::System.Threading.CancellationToken ct)
            {
                this.computation = computation;
                this.compensation = compensation;
                this.ct = ct;
            }

            /// <summary>
            /// Unpacks the tuple so that each continuation can be captured separately by the three
            /// closures.
            /// </summary>
            public override Unit Invoke(global::System.Tuple<FSharpFunc<Unit, Unit>, FSharpFunc<global::System.Exception, Unit>, FSharpFunc<global::System.OperationCanceledException, Unit>> tupledArg)
            {
                FSharpFunc<Unit, Unit> onSuccess = tupledArg.Item1;
                FSharpFunc<global::System.Exception, Unit> onError = tupledArg.Item2;
                FSharpFunc<global::System.OperationCanceledException, Unit> onCancel = tupledArg.Item3;
                // StartWithContinuations begins computation on the current thread and sends each
                // way it can end to one closure. All three closures carry the same compensation
                // and continuations. Passing Some(ct) ties the computation to the captured token
                // instead of the default one.
                global::Microsoft.FSharp.Control.FSharpAsync.StartWithContinuations<Unit>(computation, new RecorderAsyncClosures.CompensatedSuccess(compensation, onSuccess, onError, onCancel), new RecorderAsyncClosures.CompensatedError(compensation, onSuccess, onError, onCancel), new RecorderAsyncClosures.CompensatedCancel(compensation, onSuccess, onError, onCancel), FSharpOption<global::System.Threading.CancellationToken>.Some(ct));
                // Returns right after starting; completion arrives later through the
                // continuations.
                return null;
            }
        }

        /// <summary>
        /// Binder that receives the ambient cancellation token and builds the async that runs
        /// computation and then compensation.
        /// </summary>
        [global::System.Serializable]
        internal sealed class CancellableCompensation : FSharpFunc<global::System.Threading.CancellationToken, FSharpAsync<Unit>>
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> computation;
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> compensation;

            /// <summary>
            /// Stores both asyncs. Neither one starts until the async returned from Invoke is run.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal CancellableCompensation(FSharpAsync<Unit> computation, FSharpAsync<Unit> compensation)
            {
                this.computation = computation;
                this.compensation = compensation;
            }

            /// <summary>
            /// FromContinuations wraps the runner, so the resulting async finishes only when one of
            /// the continuations it supplies is called.
            /// </summary>
            public override FSharpAsync<Unit> Invoke(global::System.Threading.CancellationToken ct)
            {
                // The token is an argument to BuildCompensationRunner, so each run uses the token
                // that was current when this binder was invoked.
                return global::Microsoft.FSharp.Control.FSharpAsync.FromContinuations<Unit>(global::App.PackageCacheMessages.CompensationOps.BuildCompensationRunner(computation, compensation, ct));
            }
        }

        /// <summary>
        /// Async body that runs computation to obtain a CancellationToken, then passes it to binder
        /// and continues in the given activation.
        /// </summary>
        [global::System.Serializable]
        internal sealed class BindCancellationToken : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpAsync<global::System.Threading.CancellationToken> computation;
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<global::System.Threading.CancellationToken, FSharpAsync<Unit>> binder;

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal BindCancellationToken(FSharpAsync<global::System.Threading.CancellationToken> computation, FSharpFunc<global::System.Threading.CancellationToken, FSharpAsync<Unit>> binder)
            {
                this.computation = computation;
                this.binder = binder;
            }

            /// <summary>
            /// Bind threads ctxt through both steps, so the async that binder returns finishes in
            /// the caller's activation.
            /// </summary>
            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                return global::Microsoft.FSharp.Control.AsyncPrimitives.Bind<Unit, global::System.Threading.CancellationToken>(ctxt, computation, binder);
            }
        }

        /// <summary>
        /// Entry point for the try-finally. Each Invoke builds a fresh async, and the cancellation
        /// token is read only when that async runs.
        /// </summary>
        [global::System.Serializable]
        internal sealed class TryFinallyAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> computation;
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> compensation;

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal TryFinallyAsync(FSharpAsync<Unit> computation, FSharpAsync<Unit> compensation)
            {
                this.computation = computation;
                this.compensation = compensation;
            }

            /// <summary>
            /// The unit argument is ignored; only the two captured asyncs matter.
            /// </summary>
            public override global::Microsoft.FSharp.Control.FSharpAsync<Unit> Invoke(Unit unitVar)
            {
                // FSharpAsync.CancellationToken is an async that yields the token of whatever
                // computation is running it.
                global::Microsoft.FSharp.Control.FSharpAsync<global::System.Threading.CancellationToken> cancellationToken = global::Microsoft.FSharp.Control.FSharpAsync.CancellationToken;
                // The binder is built here but does nothing until the token arrives.
                FSharpFunc<global::System.Threading.CancellationToken, FSharpAsync<Unit>> binder = new RecorderAsyncClosures.CancellableCompensation(computation, compensation);
                // MakeAsync turns the bind body into an FSharpAsync value the caller can compose
                // or start.
                return global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Unit>(new RecorderAsyncClosures.BindCancellationToken(cancellationToken, binder));
            }
        }

        /// <summary>
        /// Async body that completes immediately with unit. It captures nothing, so one shared
        /// Instance is enough.
        /// </summary>
        [global::System.Serializable]
        internal sealed class SuccessActivation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal SuccessActivation() { }

            /// <summary>
            /// Signals success straight to the activation, without scheduling any work.
            /// </summary>
            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                // Null is the unit value that the success continuation receives.
                return AsyncActivation<Unit>.Success(ctxt, null);
            }

            /// <summary>
            /// Shared instance used by ReturnUnitAsync2.
            /// </summary>
            internal static readonly SuccessActivation Instance = new SuccessActivation();
        }

        /// <summary>
        /// Binder that ignores its unit input and returns an async completing with unit. It is
        /// stateless and shared through Instance.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ReturnUnitAsync2 : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal ReturnUnitAsync2() { }

            public override FSharpAsync<Unit> Invoke(Unit unitArg)
            {
                // Wraps the shared SuccessActivation, so no new body object is created per call.
                return global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Unit>(SuccessActivation.Instance);
            }

            internal static readonly ReturnUnitAsync2 Instance = new ReturnUnitAsync2();
        }

        /// <summary>
        /// Async body that runs computation and then continues with ReturnUnitAsync2, so its result
        /// is always unit once computation succeeds.
        /// </summary>
        [global::System.Serializable]
        internal sealed class BindUnitAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            /// <summary>
            /// Async run first; its unit result is ignored by the binder.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> computation;

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal BindUnitAsync(FSharpAsync<Unit> computation)
            {
                this.computation = computation;
            }

            /// <summary>
            /// Bind continues in ctxt, so an error or cancellation from computation is reported
            /// there, the way Bind normally reports them.
            /// </summary>
            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                return global::Microsoft.FSharp.Control.AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, ReturnUnitAsync2.Instance);
            }
        }

        /// <summary>
        /// Delayed body of the recording async. It captures the recorder and the workspace path
        /// and, when invoked, sets up tracing before handing off to RecordWorkspaceAction.
        /// </summary>
        [global::System.Serializable]
        internal sealed class RecordWorkspaceBody : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            /// <summary>
            /// Recorder whose work runs inside the traced scope.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public Vallavan.Workspace.Recorder.WorkspaceRecorder recorder;
            /// <summary>
            /// Workspace file path passed unchanged to RecordWorkspaceAction.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public Vallavan.FileSystem.FilePath codeWorkspacePath;

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal RecordWorkspaceBody(Vallavan.Workspace.Recorder.WorkspaceRecorder recorder, Vallavan.FileSystem.FilePath codeWorkspacePath)
            {
                this.recorder = recorder;
                this.codeWorkspacePath = codeWorkspacePath;
            }

            /// <summary>
            /// Runs each time the async is started, so the check and the trace activity happen per
            /// run.
            /// </summary>
            public override FSharpAsync<Unit> Invoke(Unit _unit__)
            {
                // Volatile.Read makes the check see the latest value another thread wrote to the
                // recorder's static field. With 0 the branch raises an error through
                // FailStaticInit; with 1 or more it goes on to tracing.
                if (global::System.Threading.Volatile.Read(ref Vallavan.Workspace.Recorder.WorkspaceRecorder.DebugDepthHint) < 1)
                {
                    global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit();
                }
                else { }
                // Starts a trace activity named RecordWorkspaceAsync before the Using below, so
                // the activity covers the whole recording.
                global::System.Diagnostics.Activity activity = Vallavan.Workspace.Recorder.WorkspaceRecorder.trace.Info("RecordWorkspaceAsync");
                // Using disposes the activity when the inner async ends, whether through success,
                // error or cancellation.
                return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Using<global::System.Diagnostics.Activity, Unit>(activity, new RecorderAsyncClosures.RecordWorkspaceAction(recorder, codeWorkspacePath));
            }
        }

        [global::System.Serializable]
        internal sealed partial class RecordWorkspaceAction : FSharpFunc<global::System.Diagnostics.Activity, FSharpAsync<Unit>>
        {
            /// <summary>
            /// Recorder handed over from RecordWorkspaceBody.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public Vallavan.Workspace.Recorder.WorkspaceRecorder recorder;
            /// <summary>
            /// Workspace path handed over from RecordWorkspaceBody.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public Vallavan.FileSystem.FilePath codeWorkspacePath;

            /// <summary>
            /// Only stores the values; the activity arrives later as the argument to this function.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal RecordWorkspaceAction(Vallavan.Workspace.Recorder.WorkspaceRecorder recorder, Vallavan.FileSystem.FilePath codeWorkspacePath)
            {
                this.recorder = recorder;
                this.codeWorkspacePath = codeWorkspacePath;
            }
        }
    }
}
