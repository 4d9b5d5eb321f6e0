/*
 * Builds the async steps that finish a workspace recording. After a preceding computation, the
 * recorder's writer is flushed, its temporary stream is rewound and copied into a newly opened
 * output stream, and disposing that stream is attached as a compensation. The compensation
 * plumbing has layers: a token binder hands a cancellation token to CancellableStartFunc, which
 * builds a FromContinuations workflow; StartWithContinuationsFunc launches a computation whose
 * success, error and cancel continuations each forward their outcome, with the compensation, to
 * CompensationOps. Other closures chain a settings lookup into the workspace write, return a plain
 * success, or pair two outcomes for reporting.
 */
namespace PackageCacheAsync {
    using System;
    using System.IO;
    using System.Threading;
    using Microsoft.FSharp.Control;
    using Microsoft.FSharp.Core;
    using App.PackageCacheMessages;
    using Vallavan.FileSystem;
    using Vallavan.Workspace;
    using Vallavan.Workspace.Recorder;

    internal static partial class RecorderAsyncClosures {
        internal sealed partial class FlushAndCopyFunc : FSharpFunc<Unit, FSharpAsync<Unit>> {
            /// <summary>
            /// Called with unit once the preceding computation completes. The returned workflow is
            /// delayed, so the copy and the disposal run only when the caller runs or binds it.
            /// </summary>
            public override FSharpAsync<Unit> Invoke(Unit unitVar) {
                // Flushing first pushes text still buffered in the writer into the temporary
                // stream; without it the copy would miss the tail of the recording.
                Recorder.writer.Flush();
                // CopyToAsync reads from the current position, which sits at the end after
                // writing. Rewinding makes the whole recording copy: with 1200 bytes written, all
                // 1200 are copied instead of none.
                Recorder.tempOutputStream.Position = 0L;
                // The factory receives null as its argument, and the stream is opened here at
                // Invoke time, before the returned workflow runs.
                Stream outputStream = Recorder.options.OutputStreamFactory.Invoke(null);
                // The copy task starts as soon as CopyToAsync is called; AwaitTask only waits for
                // it and rethrows its failure inside the workflow.
                FSharpAsync<Unit> copy = FSharpAsync.AwaitTask(Recorder.tempOutputStream.CopyToAsync(outputStream));
                // BindToUnitAsync wraps the awaited copy so it becomes the body of the compensated
                // workflow.
                FSharpAsync<Unit> body = AsyncPrimitives.MakeAsync<Unit>(new BindToUnitAsync(copy));
                // The compensation captures the same outputStream instance, so the stream that
                // received the copy is the one disposed.
                FSharpAsync<Unit> compensation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new CopyToOutputFunc(outputStream));
                // Pairs the body and compensation in a CompensatedWorkflow, delayed so neither is
                // evaluated until the outer workflow runs.
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new CompensatedWorkflow(body, compensation));
            }
        }

        /// <summary>
        /// Runs the captured computation first and, once it yields unit, hands control to a new
        /// FlushAndCopyFunc for the same recorder. Because Bind calls the binder only on success, a
        /// failed or cancelled computation means the flush and copy never start.
        /// </summary>
        [Serializable]
        internal sealed class CopyContinuation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
            public WorkspaceRecorder Recorder;
            public FSharpAsync<Unit> computation;

            internal CopyContinuation(WorkspaceRecorder Recorder, FSharpAsync<Unit> computation) {
                this.Recorder = Recorder;
                this.computation = computation;
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
                return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, new FlushAndCopyFunc(Recorder));
            }
        }

        /// <summary>
        /// Awaits the optional settings value and feeds the result, which may be None, to
        /// WriteCodeWorkspaceAction together with the target path and workspace definition captured
        /// here.
        /// </summary>
        [Serializable]
        internal sealed class SettingsContinuation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
            public WorkspaceRecorder Recorder;
            public FilePath codeWorkspacePath;
            public WorkspaceDefinition codeWorkspace;
            public FSharpAsync<FSharpOption<VsCodeSettings>> computation;

            internal SettingsContinuation(WorkspaceRecorder Recorder, FilePath codeWorkspacePath, WorkspaceDefinition codeWorkspace, FSharpAsync<FSharpOption<VsCodeSettings>> computation) {
                this.Recorder = Recorder;
                this.codeWorkspacePath = codeWorkspacePath;
                this.codeWorkspace = codeWorkspace;
                this.computation = computation;
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
                return AsyncPrimitives.Bind<Unit, FSharpOption<VsCodeSettings>>(ctxt, computation, new WriteCodeWorkspaceAction(Recorder, codeWorkspacePath, codeWorkspace));
            }
        }

        /// <summary>
        /// Stateless continuation that completes its activation with unit, which is represented as
        /// null.
        /// </summary>
        [Serializable]
        internal sealed class SuccessReturn : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
            internal SuccessReturn() {
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
                return AsyncActivation<Unit>.Success(ctxt, null);
            }

            /// <summary>
            /// One shared instance serves every use, since the closure holds no state.
            /// </summary>
            internal static readonly SuccessReturn Instance = new SuccessReturn();
        }

        [Serializable]
        internal sealed partial class CopyToOutputFunc : FSharpFunc<Unit, FSharpAsync<Unit>> {
            /// <summary>
            /// The stream opened in FlushAndCopyFunc; this closure never opens it, it only disposes
            /// it.
            /// </summary>
            public Stream outputStream;

            internal CopyToOutputFunc(Stream outputStream) {
                this.outputStream = outputStream;
            }

            public override FSharpAsync<Unit> Invoke(Unit unitVar) {
                // The compensation of the copy: the output stream is closed once the copy ends.
                outputStream.Dispose();
                // Zero is an empty workflow, so the compensation yields unit right after the
                // disposal.
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
        }

        /// <summary>
        /// Takes the outcome of a first computation (compResult) and pairs it with the outcome of a
        /// second step, encoded as Choice1Of3 for success, Choice2Of3 for an exception and
        /// Choice3Of3 for cancellation. The pair and the caller's three continuations go to
        /// ReportCombinedOutcomeAsync.
        /// </summary>
        [Serializable]
        internal sealed class ChoiceOkHandler<TResult, TError, TCancel> : FSharpFunc<Unit, Unit> where TError : Exception {
            public FSharpChoice<TResult, TError, TCancel> compResult;
            public FSharpFunc<TResult, Unit> onNext;
            public FSharpFunc<Exception, Unit> onError;
            public FSharpFunc<TCancel, Unit> onCancel;

            internal ChoiceOkHandler(FSharpChoice<TResult, TError, TCancel> compResult, FSharpFunc<TResult, Unit> onNext, FSharpFunc<Exception, Unit> onError, FSharpFunc<TCancel, Unit> onCancel) {
                this.compResult = compResult;
                this.onNext = onNext;
                this.onError = onError;
                this.onCancel = onCancel;
            }

            public override Unit Invoke(Unit unitVar) {
                // Unit is represented by null, so Choice1Of3(null) marks the second step as
                // completed successfully.
                CompensationOps.ReportCombinedOutcomeAsync<TResult, TError, TCancel, Exception, Exception>(compResult, FSharpChoice<Unit, Exception, Exception>.NewChoice1Of3(null), onNext, onError, onCancel);
                return null;
            }
        }

        /// <summary>
        /// Error variant of the pairing: the exception raised by the second step travels as
        /// Choice2Of3.
        /// </summary>
        [Serializable]
        internal sealed class ChoiceErrorHandler<TResult, TError, TCancel> : FSharpFunc<Exception, Unit> where TError : Exception {
            public FSharpChoice<TResult, TError, TCancel> compResult;
            public FSharpFunc<TResult, Unit> onNext;
            public FSharpFunc<Exception, Unit> onError;
            public FSharpFunc<TCancel, Unit> onCancel;

            internal ChoiceErrorHandler(FSharpChoice<TResult, TError, TCancel> compResult, FSharpFunc<TResult, Unit> onNext, FSharpFunc<Exception, Unit> onError, FSharpFunc<TCancel, Unit> onCancel) {
                this.compResult = compResult;
                this.onNext = onNext;
                this.onError = onError;
                this.onCancel = onCancel;
            }

            public override Unit Invoke(Exception exn) {
                CompensationOps.ReportCombinedOutcomeAsync<TResult, TError, TCancel, Exception, Exception>(compResult, FSharpChoice<Unit, Exception, Exception>.NewChoice2Of3(exn), onNext, onError, onCancel);
                return null;
            }
        }

        /// <summary>
        /// Cancellation variant: the third type argument becomes OperationCanceledException instead
        /// of Exception, to match the exception this handler receives.
        /// </summary>
        [Serializable]
        internal sealed class ChoiceCancelHandler<TResult, TError, TCancel> : FSharpFunc<OperationCanceledException, Unit> where TError : Exception {
            public FSharpChoice<TResult, TError, TCancel> compResult;
            public FSharpFunc<TResult, Unit> onNext;
            public FSharpFunc<Exception, Unit> onError;
            public FSharpFunc<TCancel, Unit> onCancel;

            internal ChoiceCancelHandler(FSharpChoice<TResult, TError, TCancel> compResult, FSharpFunc<TResult, Unit> onNext, FSharpFunc<Exception, Unit> onError, FSharpFunc<TCancel, Unit> onCancel) {
                this.compResult = compResult;
                this.onNext = onNext;
                this.onError = onError;
                this.onCancel = onCancel;
            }

            public override Unit Invoke(OperationCanceledException exn) {
                CompensationOps.ReportCombinedOutcomeAsync<TResult, TError, TCancel, Exception, OperationCanceledException>(compResult, FSharpChoice<Unit, Exception, OperationCanceledException>.NewChoice3Of3(exn), onNext, onError, onCancel);
                return null;
            }
        }

        /// <summary>
        /// Success continuation of the main computation: its unit result is wrapped as Choice1Of3
        /// and passed with the compensation to RunCompensationAsync, so which outer continuation
        /// finally fires is decided there, not here.
        /// </summary>
        [Serializable]
        internal sealed class ContinuationOnSuccess : FSharpFunc<Unit, Unit> {
            public FSharpAsync<Unit> compensation;
            public FSharpFunc<Unit, Unit> onNext;
            public FSharpFunc<Exception, Unit> onError;
            public FSharpFunc<OperationCanceledException, Unit> onCancel;

            internal ContinuationOnSuccess(FSharpAsync<Unit> compensation, FSharpFunc<Unit, Unit> onNext, FSharpFunc<Exception, Unit> onError, FSharpFunc<OperationCanceledException, Unit> onCancel) {
                this.compensation = compensation;
                this.onNext = onNext;
                this.onError = onError;
                this.onCancel = onCancel;
            }

            public override Unit Invoke(Unit x) {
                CompensationOps.RunCompensationAsync<Unit, Exception, OperationCanceledException>(compensation, FSharpChoice<Unit, Exception, OperationCanceledException>.NewChoice1Of3(x), onNext, onError, onCancel);
                return null;
            }
        }

        /// <summary>
        /// Error continuation: the main computation's exception goes to RunCompensationAsync as
        /// Choice2Of3, together with the same compensation and outer continuations.
        /// </summary>
        [Serializable]
        internal sealed class ContinuationOnError : FSharpFunc<Exception, Unit> {
            public FSharpAsync<Unit> compensation;
            public FSharpFunc<Unit, Unit> onNext;
            public FSharpFunc<Exception, Unit> onError;
            public FSharpFunc<OperationCanceledException, Unit> onCancel;

            internal ContinuationOnError(FSharpAsync<Unit> compensation, FSharpFunc<Unit, Unit> onNext, FSharpFunc<Exception, Unit> onError, FSharpFunc<OperationCanceledException, Unit> onCancel) {
                this.compensation = compensation;
                this.onNext = onNext;
                this.onError = onError;
                this.onCancel = onCancel;
            }

            public override Unit Invoke(Exception exn) {
                CompensationOps.RunCompensationAsync<Unit, Exception, OperationCanceledException>(compensation, FSharpChoice<Unit, Exception, OperationCanceledException>.NewChoice2Of3(exn), onNext, onError, onCancel);
                return null;
            }
        }

        /// <summary>
        /// Cancel continuation: the OperationCanceledException goes to RunCompensationAsync as
        /// Choice3Of3.
        /// </summary>
        [Serializable]
        internal sealed class ContinuationOnCancel : FSharpFunc<OperationCanceledException, Unit> {
            public FSharpAsync<Unit> compensation;
            public FSharpFunc<Unit, Unit> onNext;
            public FSharpFunc<Exception, Unit> onError;
            public FSharpFunc<OperationCanceledException, Unit> onCancel;

            internal ContinuationOnCancel(FSharpAsync<Unit> compensation, FSharpFunc<Unit, Unit> onNext, FSharpFunc<Exception, Unit> onError, FSharpFunc<OperationCanceledException, Unit> onCancel) {
                this.compensation = compensation;
                this.onNext = onNext;
                this.onError = onError;
                this.onCancel = onCancel;
            }

            public override Unit Invoke(OperationCanceledException exn) {
                CompensationOps.RunCompensationAsync<Unit, Exception, OperationCanceledException>(compensation, FSharpChoice<Unit, Exception, OperationCanceledException>.NewChoice3Of3(exn), onNext, onError, onCancel);
                return null;
            }
        }

        /// <summary>
        /// Has the shape FSharpAsync.FromContinuations expects: a function that receives the
        /// success, error and cancel continuations as one tuple.
        /// </summary>
        [Serializable]
        internal sealed class StartWithContinuationsFunc : FSharpFunc<Tuple<FSharpFunc<Unit, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>>, Unit> {
            public FSharpAsync<Unit> computation;
            public FSharpAsync<Unit> compensation;
            /// <summary>
            /// Token under which the computation is started; the computation observes cancellation
            /// through it.
            /// </summary>
            public CancellationToken ct;

            internal StartWithContinuationsFunc(FSharpAsync<Unit> computation, FSharpAsync<Unit> compensation, CancellationToken ct) {
                this.computation = computation;
                this.compensation = compensation;
                this.ct = ct;
            }

            public override Unit Invoke(Tuple<FSharpFunc<Unit, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>> continuations) {
                FSharpFunc<Unit, Unit> onNext = continuations.Item1;
                FSharpFunc<Exception, Unit> onError = continuations.Item2;
                FSharpFunc<OperationCanceledException, Unit> onCancel = continuations.Item3;
                // All three wrappers share one compensation and the same outer continuations, so
                // however the computation ends, its outcome is forwarded with the compensation to
                // RunCompensationAsync.
                FSharpAsync.StartWithContinuations<Unit>(
                    computation,
                    new ContinuationOnSuccess(compensation, onNext, onError, onCancel),
                    new ContinuationOnError(compensation, onNext, onError, onCancel),
                    new ContinuationOnCancel(compensation, onNext, onError, onCancel),
                    FSharpOption<CancellationToken>.Some(ct));
                return null;
            }
        }

        /// <summary>
        /// Maps a cancellation token to a workflow built with FromContinuations from
        /// BuildCompensationRunnerAsync. Taking the token as an argument lets a binder supply the
        /// token of the running workflow.
        /// </summary>
        [Serializable]
        internal sealed class CancellableStartFunc : FSharpFunc<CancellationToken, FSharpAsync<Unit>> {
            public FSharpAsync<Unit> computation;
            public FSharpAsync<Unit> compensation;

            internal CancellableStartFunc(FSharpAsync<Unit> computation, FSharpAsync<Unit> compensation) {
                this.computation = computation;
                this.compensation = compensation;
            }

            public override FSharpAsync<Unit> Invoke(CancellationToken ct) {
                return FSharpAsync.FromContinuations<Unit>(CompensationOps.BuildCompensationRunnerAsync(computation, compensation, ct));
            }
        }

        /// <summary>
        /// Runs a token-producing computation and calls the binder, such as CancellableStartFunc,
        /// with the token only after that computation yields it.
        /// </summary>
        [Serializable]
        internal sealed class BindCancellationTokenFunc : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
            public FSharpAsync<CancellationToken> computation;
            public FSharpFunc<CancellationToken, FSharpAsync<Unit>> binder;

            internal BindCancellationTokenFunc(FSharpAsync<CancellationToken> computation, FSharpFunc<CancellationToken, FSharpAsync<Unit>> binder) {
                this.computation = computation;
                this.binder = binder;
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
                return AsyncPrimitives.Bind<Unit, CancellationToken>(ctxt, computation, binder);
            }
        }

        [Serializable]
        internal sealed partial class CompensatedWorkflow : FSharpFunc<Unit, FSharpAsync<Unit>> {
            /// <summary>
            /// The body and compensation pair; in FlushAndCopyFunc these are the copy into the
            /// output stream and that stream's disposal.
            /// </summary>
            public FSharpAsync<Unit> computation;
            public FSharpAsync<Unit> compensation;
        }
    }
}
