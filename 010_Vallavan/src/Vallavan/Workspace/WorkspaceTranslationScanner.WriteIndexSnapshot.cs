/*
 * Builds the asynchronous step that writes an index snapshot for one translation file inside a
 * tracing span, along with the continuation objects that let that write run with a cleanup step
 * attached to each of its outcomes. IndexSaveScope tags the span, resolves the index file name,
 * opens it for overwrite and picks a verified or a plain save, and the stream's disposal becomes
 * the compensation. CancellableWithCompensation reads the running workflow's cancellation token
 * and, through BindCancellationToken3 and CancellableComputation3, turns the computation and
 * compensation into an async built with FromContinuations. UnitWorkflowContinuations then starts
 * the save with that token and wraps each of the caller's three continuations in a handler that
 * forwards the outcome and the compensation to RunCompensationWithContinuations. The three generic
 * continuation classes do the same kind of packaging: each pairs a stored three-way result with a
 * new outcome for DispatchCompensatedOutcome.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using FSharp.Control;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Basis;
using Vallavan.FileSystem;
using C = Microsoft.FSharp.Core.ExtraTopLevelOperators;

namespace Vallavan.Workspace {
    public static partial class WorkspaceTranslationScanner
    {
        internal sealed partial class IndexSaveScope : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Diagnostics.Activity, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>
        {
            /// <summary>
            /// Runs with the span as its argument and returns the workflow that performs the write,
            /// or an empty workflow when no index file name can be resolved. Tagging and opening
            /// the stream happen as soon as Invoke is called. The save and the disposal stay inside
            /// the returned async.
            /// </summary>
            public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::System.Diagnostics.Activity span)
            {
                // Tags are set before the file name lookup, so the span carries the file name,
                // location kind and module id even when the lookup finds nothing and the method
                // returns the empty workflow.
                Typex_OTel.SetTag(span, "file.name", metadata.TranslationFile.Name);
                Typex_OTel.SetTag(span, "location.kind", locationKind);
                Typex_OTel.SetTag(span, "module.id", metadata.OwnerModuleId);
                // F# represents None as null, so the null test below is the Some check. A null
                // result means no index file exists for this location kind, and control falls
                // through to Zero.
                global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.FileSystem.FileName> fsharpOption = global::Vallavan.Workspace.WorkspaceTranslationScanner.tryGetIndexFileName(fileProvider, metadata.TranslationFile, locationKind);
                if (fsharpOption != null)
                {
                    global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.FileSystem.FileName> fsharpOption2 = fsharpOption;
                    global::Vallavan.FileSystem.FileName value = fsharpOption2.Value;
                    // OpenOverwrite is called here, outside any async, so the stream is already
                    // open when the save and disposal workflows are built. Both of those workflows
                    // capture this same Stream instance.
                    global::System.IO.Stream indexStream = global::Vallavan.FileSystem.Typex_IFileProvider.OpenOverwrite(fileProvider, value);
                    global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation;
                    // Only union tag 1 of SaveKind selects the verified save. Any other tag, for
                    // example 0, takes the plain saveAsync branch.
                    if (global::Vallavan.Workspace.WorkspaceTranslationScanner.defaultOptions.SaveKind.Tag == 1)
                    {
                        // The chosen save is wrapped as the body of a new async through MakeAsync.
                        // Both branches leave an FSharpAsync<Unit> in computation, so the code
                        // after the if does not depend on which save was picked.
                        FSharpAsync<Unit> item = global::Vallavan.Workspace.XliffDocumentSnapshot.verifiedSaveAsync(indexStream, metadata);
                        computation = AsyncPrimitives.MakeAsync<Unit>(new WorkspaceTranslationScanner.SequencedUnitBody(item));
                    }
                    else
                    {
                        FSharpAsync<Unit> item2 = global::Vallavan.Workspace.XliffDocumentSnapshot.saveAsync(indexStream, metadata);
                        computation = AsyncPrimitives.MakeAsync<Unit>(new WorkspaceTranslationScanner.SequencedAsyncBody(item2));
                    }
                    // Delay keeps Dispose from running now. The stream is closed only when the
                    // compensation workflow itself is executed, via IndexStreamDelay.
                    Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> compensation = C.DefaultAsyncBuilder.Delay<global::Microsoft.FSharp.Core.Unit>(new WorkspaceTranslationScanner.IndexStreamDelay(indexStream));
                    // This Delay postpones building the token-reading chain until the returned
                    // async runs. As a result, the cancellation token read inside belongs to
                    // whoever starts that async.
                    return C.DefaultAsyncBuilder.Delay<global::Microsoft.FSharp.Core.Unit>(new WorkspaceTranslationScanner.CancellableWithCompensation(computation, compensation));
                }
                // No index file name was found: return an async that completes with unit without
                // touching any file.
                return C.DefaultAsyncBuilder.Zero();
            }
        }

        /// <summary>
        /// Async body that completes its activation straight away with unit. It holds no fields, so
        /// the single shared CompletedInstance is equivalent to a fresh one.
        /// </summary>
        [global::System.Serializable]
        internal sealed class CompletedUnitFunc : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>
        {
            internal static readonly global::Vallavan.Workspace.WorkspaceTranslationScanner.CompletedUnitFunc CompletedInstance = new global::Vallavan.Workspace.WorkspaceTranslationScanner.CompletedUnitFunc();

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal CompletedUnitFunc()
            {
            }

            public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt)
            {
                // Unit is null at runtime in F#, so passing null reports success carrying the unit
                // value.
                return global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>.Success(ctxt, null);
            }
        }

        /// <summary>
        /// Delayed body of the compensation: it holds the index stream opened in IndexSaveScope and
        /// closes it when invoked.
        /// </summary>
        [global::System.Serializable]
        internal sealed class IndexStreamDelay : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>
        {
            public global::System.IO.Stream indexStream;

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal IndexStreamDelay(global::System.IO.Stream indexStream)
            {
                this.indexStream = indexStream;
            }
            /// <summary>
            /// The null-conditional call turns a null stream into a no-op. After Dispose it returns
            /// Zero, so the compensation completes with unit and adds no further work.
            /// </summary>
            public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::Microsoft.FSharp.Core.Unit unitVar) { indexStream?.Dispose(); return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero(); }
        }

        /// <summary>
        /// Continuation that, when invoked with unit, pairs its stored three-way result with a
        /// Choice1Of3 outcome. It hands both, with its three continuations, to
        /// DispatchCompensatedOutcome. b must derive from Exception, matching tupledArg1, whose
        /// argument type is Exception rather than b.
        /// </summary>
        [global::System.Serializable]
        internal sealed class CompensatedSuccessContinuation<a, b, c>
        : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>
        where b : global::System.Exception
        {
            /// <summary>
            /// Result captured when this continuation was created; it is passed on unchanged each
            /// time Invoke runs.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Core.FSharpChoice<a, b, c> compResult;

            /// <summary>
            /// Continuations for the first, second and third cases of a result, in that order. The
            /// second accepts any Exception.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Core.FSharpFunc<a, global::Microsoft.FSharp.Core.Unit> tupledArg0;

            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Core.FSharpFunc<global::System.Exception, global::Microsoft.FSharp.Core.Unit> tupledArg1;

            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Core.FSharpFunc<c, global::Microsoft.FSharp.Core.Unit> tupledArg2;

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal CompensatedSuccessContinuation(global::Microsoft.FSharp.Core.FSharpChoice<a, b, c> compResult, global::Microsoft.FSharp.Core.FSharpFunc<a, global::Microsoft.FSharp.Core.Unit> tupledArg0, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Exception, global::Microsoft.FSharp.Core.Unit> tupledArg1, global::Microsoft.FSharp.Core.FSharpFunc<c, global::Microsoft.FSharp.Core.Unit> tupledArg2)
            {
                this.compResult = compResult;
                this.tupledArg0 = tupledArg0;
                this.tupledArg1 = tupledArg1;
                this.tupledArg2 = tupledArg2;
            }

            public override global::Microsoft.FSharp.Core.Unit Invoke(global::Microsoft.FSharp.Core.Unit unitVar0)
            {
                // The outcome passed on is Choice1Of3 with a null payload, since unit is null at
                // runtime. The last two type arguments set both exception slots of that outcome to
                // Exception.
                global::Vallavan.Workspace.WorkspaceTranslationScanner.DispatchCompensatedOutcome<a, b, c, global::System.Exception, global::System.Exception>(compResult, global::Microsoft.FSharp.Core.FSharpChoice<global::Microsoft.FSharp.Core.Unit, global::System.Exception, global::System.Exception>.NewChoice1Of3(null), tupledArg0, tupledArg1, tupledArg2);
                return null;
            }
        }

        /// <summary>
        /// Same shape as the unit continuation above, but invoked with an exception, which it wraps
        /// as Choice2Of3 before forwarding it with the stored result.
        /// </summary>
        [global::System.Serializable]
        internal sealed class CompensatedFailureContinuation<a, b, c>
        : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Exception, global::Microsoft.FSharp.Core.Unit>
        where b : global::System.Exception
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Core.FSharpChoice<a, b, c> compResult;

            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Core.FSharpFunc<a, global::Microsoft.FSharp.Core.Unit> tupledArg0;

            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Core.FSharpFunc<global::System.Exception, global::Microsoft.FSharp.Core.Unit> tupledArg1;

            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Core.FSharpFunc<c, global::Microsoft.FSharp.Core.Unit> tupledArg2;

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal CompensatedFailureContinuation(global::Microsoft.FSharp.Core.FSharpChoice<a, b, c> compResult, global::Microsoft.FSharp.Core.FSharpFunc<a, global::Microsoft.FSharp.Core.Unit> tupledArg0, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Exception, global::Microsoft.FSharp.Core.Unit> tupledArg1, global::Microsoft.FSharp.Core.FSharpFunc<c, global::Microsoft.FSharp.Core.Unit> tupledArg2)
            {
                this.compResult = compResult;
                this.tupledArg0 = tupledArg0;
                this.tupledArg1 = tupledArg1;
                this.tupledArg2 = tupledArg2;
            }

            public override global::Microsoft.FSharp.Core.Unit Invoke(global::System.Exception exn)
            {
                // The exception object is forwarded unchanged as the second case. Nothing is
                // caught or rethrown here.
                global::Vallavan.Workspace.WorkspaceTranslationScanner.DispatchCompensatedOutcome<a, b, c, global::System.Exception, global::System.Exception>(compResult, global::Microsoft.FSharp.Core.FSharpChoice<global::Microsoft.FSharp.Core.Unit, global::System.Exception, global::System.Exception>.NewChoice2Of3(exn), tupledArg0, tupledArg1, tupledArg2);
                return null;
            }
        }

        /// <summary>
        /// Cancellation counterpart: it receives an OperationCanceledException and forwards it as
        /// Choice3Of3 with the stored result and continuations.
        /// </summary>
        [global::System.Serializable]
        internal sealed class CompensatedCancelContinuation<a, b, c>
        : global::Microsoft.FSharp.Core.FSharpFunc<global::System.OperationCanceledException, global::Microsoft.FSharp.Core.Unit>
        where b : global::System.Exception
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Core.FSharpChoice<a, b, c> compResult;

            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Core.FSharpFunc<a, global::Microsoft.FSharp.Core.Unit> tupledArg0;

            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Core.FSharpFunc<global::System.Exception, global::Microsoft.FSharp.Core.Unit> tupledArg1;

            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Core.FSharpFunc<c, global::Microsoft.FSharp.Core.Unit> tupledArg2;

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal CompensatedCancelContinuation(global::Microsoft.FSharp.Core.FSharpChoice<a, b, c> compResult, global::Microsoft.FSharp.Core.FSharpFunc<a, global::Microsoft.FSharp.Core.Unit> tupledArg0, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Exception, global::Microsoft.FSharp.Core.Unit> tupledArg1, global::Microsoft.FSharp.Core.FSharpFunc<c, global::Microsoft.FSharp.Core.Unit> tupledArg2)
            {
                this.compResult = compResult;
                this.tupledArg0 = tupledArg0;
                this.tupledArg1 = tupledArg1;
                this.tupledArg2 = tupledArg2;
            }

            public override global::Microsoft.FSharp.Core.Unit Invoke(global::System.OperationCanceledException exn)
            {
                // Here the last type argument is OperationCanceledException instead of Exception,
                // so the outcome keeps its cancellation type rather than being widened.
                global::Vallavan.Workspace.WorkspaceTranslationScanner.DispatchCompensatedOutcome<a, b, c, global::System.Exception, global::System.OperationCanceledException>(compResult, global::Microsoft.FSharp.Core.FSharpChoice<global::Microsoft.FSharp.Core.Unit, global::System.Exception, global::System.OperationCanceledException>.NewChoice3Of3(exn), tupledArg0, tupledArg1, tupledArg2);
                return null;
            }
        }

        /// <summary>
        /// Wraps the outer success continuation. When the save finishes, it does not call onNext
        /// itself; it forwards a Choice1Of3 outcome, the compensation and all three outer
        /// continuations to RunCompensationWithContinuations.
        /// </summary>
        [global::System.Serializable]
        internal sealed class CompensatedSuccessHandler : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>
        {
            /// <summary>
            /// Cleanup workflow handed over together with each outcome.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> compensation;

            /// <summary>
            /// All three outer continuations are kept, because RunCompensationWithContinuations
            /// receives every one of them, whichever outcome this handler reports.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit> onNext;

            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Core.FSharpFunc<global::System.Exception, global::Microsoft.FSharp.Core.Unit> onError;

            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Core.FSharpFunc<global::System.OperationCanceledException, global::Microsoft.FSharp.Core.Unit> onCancel;

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal CompensatedSuccessHandler(global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> compensation, global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit> onNext, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Exception, global::Microsoft.FSharp.Core.Unit> onError, global::Microsoft.FSharp.Core.FSharpFunc<global::System.OperationCanceledException, global::Microsoft.FSharp.Core.Unit> onCancel)
            {
                this.compensation = compensation;
                this.onNext = onNext;
                this.onError = onError;
                this.onCancel = onCancel;
            }

            public override global::Microsoft.FSharp.Core.Unit Invoke(global::Microsoft.FSharp.Core.Unit x)
            {
                // x is the unit result of the save, passed through as the first case of the
                // outcome.
                global::Vallavan.Workspace.WorkspaceTranslationScanner.RunCompensationWithContinuations<global::Microsoft.FSharp.Core.Unit, global::System.Exception, global::System.OperationCanceledException>(compensation, global::Microsoft.FSharp.Core.FSharpChoice<global::Microsoft.FSharp.Core.Unit, global::System.Exception, global::System.OperationCanceledException>.NewChoice1Of3(x), onNext, onError, onCancel);
                return null;
            }
        }

        /// <summary>
        /// Error counterpart of CompensatedSuccessHandler: it tags the exception as Choice2Of3 and
        /// routes it through RunCompensationWithContinuations, together with the compensation and
        /// the same three continuations.
        /// </summary>
        [global::System.Serializable]
        internal sealed class CompensatedErrorHandler : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Exception, global::Microsoft.FSharp.Core.Unit>
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> compensation;

            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit> onNext;

            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Core.FSharpFunc<global::System.Exception, global::Microsoft.FSharp.Core.Unit> onError;

            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Core.FSharpFunc<global::System.OperationCanceledException, global::Microsoft.FSharp.Core.Unit> onCancel;

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal CompensatedErrorHandler(global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> compensation, global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit> onNext, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Exception, global::Microsoft.FSharp.Core.Unit> onError, global::Microsoft.FSharp.Core.FSharpFunc<global::System.OperationCanceledException, global::Microsoft.FSharp.Core.Unit> onCancel)
            {
                this.compensation = compensation;
                this.onNext = onNext;
                this.onError = onError;
                this.onCancel = onCancel;
            }

            public override global::Microsoft.FSharp.Core.Unit Invoke(global::System.Exception exn)
            {
                global::Vallavan.Workspace.WorkspaceTranslationScanner.RunCompensationWithContinuations<global::Microsoft.FSharp.Core.Unit, global::System.Exception, global::System.OperationCanceledException>(compensation, global::Microsoft.FSharp.Core.FSharpChoice<global::Microsoft.FSharp.Core.Unit, global::System.Exception, global::System.OperationCanceledException>.NewChoice2Of3(exn), onNext, onError, onCancel);
                return null;
            }
        }

        /// <summary>
        /// Cancellation counterpart: the OperationCanceledException goes in as Choice3Of3, keeping
        /// its own type in the third slot.
        /// </summary>
        [global::System.Serializable]
        internal sealed class CompensatedCancelHandler : global::Microsoft.FSharp.Core.FSharpFunc<global::System.OperationCanceledException, global::Microsoft.FSharp.Core.Unit>
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> compensation;

            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit> onNext;

            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Core.FSharpFunc<global::System.Exception, global::Microsoft.FSharp.Core.Unit> onError;

            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Core.FSharpFunc<global::System.OperationCanceledException, global::Microsoft.FSharp.Core.Unit> onCancel;

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal CompensatedCancelHandler(global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> compensation, global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit> onNext, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Exception, global::Microsoft.FSharp.Core.Unit> onError, global::Microsoft.FSharp.Core.FSharpFunc<global::System.OperationCanceledException, global::Microsoft.FSharp.Core.Unit> onCancel)
            {
                this.compensation = compensation;
                this.onNext = onNext;
                this.onError = onError;
                this.onCancel = onCancel;
            }

            public override global::Microsoft.FSharp.Core.Unit Invoke(global::System.OperationCanceledException exn)
            {
                global::Vallavan.Workspace.WorkspaceTranslationScanner.RunCompensationWithContinuations<global::Microsoft.FSharp.Core.Unit, global::System.Exception, global::System.OperationCanceledException>(compensation, global::Microsoft.FSharp.Core.FSharpChoice<global::Microsoft.FSharp.Core.Unit, global::System.Exception, global::System.OperationCanceledException>.NewChoice3Of3(exn), onNext, onError, onCancel);
                return null;
            }
        }

        /// <summary>
        /// Callback in the shape FSharpAsync.FromContinuations expects. It receives the outer
        /// workflow's success, error and cancel continuations as one tuple and starts the save with
        /// each of them wrapped.
        /// </summary>
        [global::System.Serializable]
        internal sealed class UnitWorkflowContinuations : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Exception, global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Core.FSharpFunc<global::System.OperationCanceledException, global::Microsoft.FSharp.Core.Unit>>, global::Microsoft.FSharp.Core.Unit>
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation;

            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> compensation;

            /// <summary>
            /// Token captured from the outer workflow when it ran. Starting the inner save with it
            /// means cancelling the outer token also reaches the save.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::System.Threading.CancellationToken ct;

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal UnitWorkflowContinuations(global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> compensation, global::System.Threading.CancellationToken ct)
            {
                this.computation = computation;
                this.compensation = compensation;
                this.ct = ct;
            }

            public override global::Microsoft.FSharp.Core.Unit Invoke(global::System.Tuple<global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Exception, global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Core.FSharpFunc<global::System.OperationCanceledException, global::Microsoft.FSharp.Core.Unit>> tupledArg)
            {
                // Item1, Item2 and Item3 are the outer success, error and cancel continuations, in
                // that order.
                global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit> item = tupledArg.Item1;
                global::Microsoft.FSharp.Core.FSharpFunc<global::System.Exception, global::Microsoft.FSharp.Core.Unit> item2 = tupledArg.Item2;
                global::Microsoft.FSharp.Core.FSharpFunc<global::System.OperationCanceledException, global::Microsoft.FSharp.Core.Unit> item3 = tupledArg.Item3;
                // StartWithContinuations begins the save immediately on the current thread. Each
                // of its three endings goes to a handler carrying the same compensation and outer
                // continuations, so the compensation is handed over however the save ends. Passing
                // Some(ct) rather than None ties the save to the captured token instead of the
                // default one.
                global::Microsoft.FSharp.Control.FSharpAsync.StartWithContinuations<global::Microsoft.FSharp.Core.Unit>(computation, new WorkspaceTranslationScanner.CompensatedSuccessHandler(compensation, item, item2, item3), new WorkspaceTranslationScanner.CompensatedErrorHandler(compensation, item, item2, item3), new WorkspaceTranslationScanner.CompensatedCancelHandler(compensation, item, item2, item3), global::Microsoft.FSharp.Core.FSharpOption<global::System.Threading.CancellationToken>.Some(ct));
                return null;
            }
        }

        /// <summary>
        /// Binder that receives the cancellation token read from the running workflow. It returns a
        /// FromContinuations async for the stored computation and its compensation.
        /// </summary>
        [global::System.Serializable]
        internal sealed class CancellableComputation3 : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Threading.CancellationToken, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation;

            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> compensation;

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal CancellableComputation3(global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> compensation)
            {
                this.computation = computation;
                this.compensation = compensation;
            }

            public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::System.Threading.CancellationToken ct)
            {
                // The callback handed to FromContinuations comes from CreateUnitWorkflowRunner,
                // which is given the same computation, compensation and token.
                return global::Microsoft.FSharp.Control.FSharpAsync.FromContinuations<global::Microsoft.FSharp.Core.Unit>(global::Vallavan.Workspace.WorkspaceTranslationScanner.CreateUnitWorkflowRunner(computation, compensation, ct));
            }
        }

        /// <summary>
        /// Async body that first runs the token-reading computation and then passes its result to
        /// binder within the same activation.
        /// </summary>
        [global::System.Serializable]
        internal sealed class BindCancellationToken3 : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Control.FSharpAsync<global::System.Threading.CancellationToken> computation;

            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Core.FSharpFunc<global::System.Threading.CancellationToken, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> binder;

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal BindCancellationToken3(global::Microsoft.FSharp.Control.FSharpAsync<global::System.Threading.CancellationToken> computation, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Threading.CancellationToken, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> binder)
            {
                this.computation = computation;
                this.binder = binder;
            }

            /// <summary>
            /// AsyncPrimitives.Bind runs computation under ctxt, feeds the resulting token to
            /// binder and continues with the async that binder returns. The continuations in ctxt
            /// therefore finish the whole chain.
            /// </summary>
            public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt)
            {
                return global::Microsoft.FSharp.Control.AsyncPrimitives.Bind<global::Microsoft.FSharp.Core.Unit, global::System.Threading.CancellationToken>(ctxt, computation, binder);
            }
        }

        /// <summary>
        /// Delayed function used by IndexSaveScope. When run, it builds an async that reads the
        /// current cancellation token and then runs the computation and its compensation through
        /// CancellableComputation3.
        /// </summary>
        [global::System.Serializable]
        internal sealed class CancellableWithCompensation : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation;

            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> compensation;

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal CancellableWithCompensation(global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> compensation)
            {
                this.computation = computation;
                this.compensation = compensation;
            }

            public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::Microsoft.FSharp.Core.Unit unitVar)
            {
                // FSharpAsync.CancellationToken yields the token of whichever workflow runs this
                // async. The token is therefore read at run time, not when IndexSaveScope built
                // these objects.
                global::Microsoft.FSharp.Control.FSharpAsync<global::System.Threading.CancellationToken> computation = global::Microsoft.FSharp.Control.FSharpAsync.CancellationToken;
                global::Microsoft.FSharp.Core.FSharpFunc<global::System.Threading.CancellationToken, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> binder = new WorkspaceTranslationScanner.CancellableComputation3(this.computation, this.compensation);
                // MakeAsync turns the bind body into an FSharpAsync. Taken together, these steps
                // read the token and then return the FromContinuations async built for that token.
                return global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::Microsoft.FSharp.Core.Unit>(new global::Vallavan.Workspace.WorkspaceTranslationScanner.BindCancellationToken3(computation, binder));
            }
        }

        internal sealed partial class AsyncUnitStart : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal AsyncUnitStart()
            {
            }

            /// <summary>
            /// Completes its activation at once with unit (null), like CompletedUnitFunc, but each
            /// instance is created separately rather than shared through a static field.
            /// </summary>
            public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt)
            {
                return global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>.Success(ctxt, null);
            }
        }
    }
}
