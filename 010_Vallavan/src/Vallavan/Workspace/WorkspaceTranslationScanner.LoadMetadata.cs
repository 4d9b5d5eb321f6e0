/*
 * Builds the asynchronous workflow that loads one translation file's metadata, along with the
 * small function objects that make up that workflow and its cleanup path. The load body either
 * binds an opened stream directly to metadata, or combines a delayed stream load, an optional
 * index-file step and a cached-load step that share one mutable result cell. The remaining classes
 * turn success, error and cancellation into three-case choices and pass them, with a compensation
 * computation, to shared dispatch helpers. This lets an inner computation, started under the
 * enclosing workflow's cancellation token, report back through that workflow's own continuations.
 */
using System;
using System.IO;
using System.Threading;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.FileSystem;

namespace Vallavan.Workspace;

public static partial class WorkspaceTranslationScanner {
    internal sealed partial class TranslationFileLoadBody : FSharpFunc<Unit, FSharpAsync<TranslationFileMetadata>> {
        /// <summary>
        /// The pipeline is chosen by loadKind's first union case, which uses the direct stream
        /// path; every other case builds the indexed path. Only openReadTranslationStreamAsync and
        /// tryGetIndexFileName are called while building, and the other steps are wrapped in Delay
        /// or MakeAsync so they run when the returned async runs.
        /// </summary>
        public override FSharpAsync<TranslationFileMetadata> Invoke(Unit unitVar) {
            if (loadKind.Tag == 0) {
                FSharpAsync<Stream> streamAsync = WorkspaceTranslationScanner.openReadTranslationStreamAsync(fileProvider, filePath);
                // The direct path involves no index cell and no index step: BindStreamToMetadata
                // alone receives the stream async and the file's identifiers.
                return AsyncPrimitives.MakeAsync<TranslationFileMetadata>(new BindStreamToMetadata(moduleId, filePath, sources, targets, streamAsync));
            }

            // Delay postpones creating OpenTranslationStreamStep's async until loadMetadata itself
            // is run. It is handed to LoadMetadataCached below rather than being started here.
            FSharpAsync<TranslationFileMetadata> loadMetadata = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<TranslationFileMetadata>(new OpenTranslationStreamStep(moduleId, fileProvider, filePath, sources, targets));
            // This ref cell starts as None (null in .NET) and is the one mutable value passed to
            // both IndexFileUpdater and LoadMetadataCached. Replacing it with separate cells would
            // disconnect the index step from the cached load.
            FSharpRef<FSharpOption<TranslationFileMetadata>> loadedIndex = new FSharpRef<FSharpOption<TranslationFileMetadata>>(null);

            // An index file name is looked up only when indexFileMode is its first union case.
            // Otherwise, or when the lookup yields None, indexFileName stays null and no index
            // step is built.
            FSharpOption<FileName> indexFileName = indexFileMode.Tag == 0
                ? WorkspaceTranslationScanner.tryGetIndexFileName(fileProvider, filePath, locationKind)
                : null;

            FSharpAsync<Unit> synchronizeIndex;
            if (indexFileName is not null) {
                FileName indexName = indexFileName.Value;
                // The update step is delayed and passed to IndexFileSynchronizer as a value, so
                // building it here does not touch the index file.
                FSharpAsync<Unit> updateIndex = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new IndexFileUpdater(moduleId, fileProvider, locationKind, logger, loadedIndex, indexName));
                synchronizeIndex = AsyncPrimitives.MakeAsync<Unit>(new IndexFileSynchronizer(fileProvider, loadKind, locationKind, logger, indexName, updateIndex));
            } else {
                // Zero is a no-op unit async, so IndexedMetadataRunner receives the same shape
                // whether or not an index file name was found.
                synchronizeIndex = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }

            // The cached step receives both the delayed stream load and the shared cell, which is
            // how it relates to whatever IndexFileUpdater stores.
            FSharpAsync<TranslationFileMetadata> cachedMetadata = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<TranslationFileMetadata>(new LoadMetadataCached(fileProvider, locationKind, logger, loadMetadata, loadedIndex));
            FSharpFunc<Unit, FSharpAsync<TranslationFileMetadata>> wrapper = new MetadataComputationWrapper(cachedMetadata);
            return AsyncPrimitives.MakeAsync<TranslationFileMetadata>(new IndexedMetadataRunner(synchronizeIndex, wrapper));
        }
    }

    /// <summary>
    /// This continuation completes an activation with F# unit, which .NET represents as null.
    /// Because it holds no fields, one shared Instance serves every caller.
    /// </summary>
    internal sealed class UnitSuccessContinuation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
        internal UnitSuccessContinuation() {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }

        internal static readonly UnitSuccessContinuation Instance = new UnitSuccessContinuation();
    }

    internal sealed partial class StreamHolder : FSharpFunc<Unit, FSharpAsync<Unit>> {
        /// <summary>
        /// This may be null, and Invoke allows for that.
        /// </summary>
        public Stream stream;

        internal StreamHolder(Stream stream) {
            this.stream = stream;
        }
        /// <summary>
        /// Disposes the held stream if there is one, then returns the no-op unit async, so the
        /// object can stand as a cleanup step whose own result is unit.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar) { stream?.Dispose(); return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero(); }
    }

    /// <summary>
    /// Success path for a unit-returning step, such as a compensation. It pairs the already-known
    /// outcome compResult with a first-case choice holding unit and defers to
    /// DispatchCompensatedCompletion with the three callbacks.
    /// </summary>
    internal sealed class ChoiceResultHandler<TResult, TException, TCancel> : FSharpFunc<Unit, Unit> where TException : Exception {
        public FSharpChoice<TResult, TException, TCancel> compResult;
        public FSharpFunc<TResult, Unit> tupledArg0;
        public FSharpFunc<Exception, Unit> tupledArg1;
        public FSharpFunc<TCancel, Unit> tupledArg2;

        internal ChoiceResultHandler(FSharpChoice<TResult, TException, TCancel> compResult, FSharpFunc<TResult, Unit> tupledArg0, FSharpFunc<Exception, Unit> tupledArg1, FSharpFunc<TCancel, Unit> tupledArg2) {
            this.compResult = compResult;
            this.tupledArg0 = tupledArg0;
            this.tupledArg1 = tupledArg1;
            this.tupledArg2 = tupledArg2;
        }

        public override Unit Invoke(Unit unitVar0) {
            // The null passed to NewChoice1Of3 is the unit value. The fifth type argument is
            // Exception here, whereas CancellationHandler uses OperationCanceledException.
            DispatchCompensatedCompletion<TResult, TException, TCancel, Exception, Exception>(compResult, FSharpChoice<Unit, Exception, Exception>.NewChoice1Of3(null), tupledArg0, tupledArg1, tupledArg2);
            return null;
        }
    }

    /// <summary>
    /// Failure counterpart of ChoiceResultHandler: it carries the same fields and reports the
    /// step's exception as the second choice case.
    /// </summary>
    internal sealed class ChoiceExceptionHandler<TResult, TException, TCancel> : FSharpFunc<Exception, Unit> where TException : Exception {
        public FSharpChoice<TResult, TException, TCancel> compResult;
        public FSharpFunc<TResult, Unit> tupledArg0;
        public FSharpFunc<Exception, Unit> tupledArg1;
        public FSharpFunc<TCancel, Unit> tupledArg2;

        internal ChoiceExceptionHandler(FSharpChoice<TResult, TException, TCancel> compResult, FSharpFunc<TResult, Unit> tupledArg0, FSharpFunc<Exception, Unit> tupledArg1, FSharpFunc<TCancel, Unit> tupledArg2) {
            this.compResult = compResult;
            this.tupledArg0 = tupledArg0;
            this.tupledArg1 = tupledArg1;
            this.tupledArg2 = tupledArg2;
        }

        public override Unit Invoke(Exception exn) {
            DispatchCompensatedCompletion<TResult, TException, TCancel, Exception, Exception>(compResult, FSharpChoice<Unit, Exception, Exception>.NewChoice2Of3(exn), tupledArg0, tupledArg1, tupledArg2);
            return null;
        }
    }

    /// <summary>
    /// Cancellation counterpart: the step's OperationCanceledException is reported as the third
    /// choice case, alongside the unchanged compResult.
    /// </summary>
    internal sealed class CancellationHandler<TResult, TException, TCancel> : FSharpFunc<OperationCanceledException, Unit> where TException : Exception {
        public FSharpChoice<TResult, TException, TCancel> compResult;
        public FSharpFunc<TResult, Unit> tupledArg0;
        public FSharpFunc<Exception, Unit> tupledArg1;
        public FSharpFunc<TCancel, Unit> tupledArg2;

        internal CancellationHandler(FSharpChoice<TResult, TException, TCancel> compResult, FSharpFunc<TResult, Unit> tupledArg0, FSharpFunc<Exception, Unit> tupledArg1, FSharpFunc<TCancel, Unit> tupledArg2) {
            this.compResult = compResult;
            this.tupledArg0 = tupledArg0;
            this.tupledArg1 = tupledArg1;
            this.tupledArg2 = tupledArg2;
        }

        public override Unit Invoke(OperationCanceledException exn) {
            DispatchCompensatedCompletion<TResult, TException, TCancel, Exception, OperationCanceledException>(compResult, FSharpChoice<Unit, Exception, OperationCanceledException>.NewChoice3Of3(exn), tupledArg0, tupledArg1, tupledArg2);
            return null;
        }
    }

    /// <summary>
    /// Success wrapper around the outer onNext. It places the metadata in the first choice case and
    /// passes it, the compensation and all three outer callbacks to RunCompensatedContinuations.
    /// ErrorContinuation3 and CancelContinuation2 do the same with the second and third cases.
    /// </summary>
    internal sealed class MetadataContinuation : FSharpFunc<TranslationFileMetadata, Unit> {
        public FSharpAsync<Unit> compensation;
        public FSharpFunc<TranslationFileMetadata, Unit> onNext;
        public FSharpFunc<Exception, Unit> onError;
        public FSharpFunc<OperationCanceledException, Unit> onCancel;

        internal MetadataContinuation(FSharpAsync<Unit> compensation, FSharpFunc<TranslationFileMetadata, Unit> onNext, FSharpFunc<Exception, Unit> onError, FSharpFunc<OperationCanceledException, Unit> onCancel) {
            this.compensation = compensation;
            this.onNext = onNext;
            this.onError = onError;
            this.onCancel = onCancel;
        }

        public override Unit Invoke(TranslationFileMetadata x) {
            RunCompensatedContinuations<TranslationFileMetadata, Exception, OperationCanceledException>(compensation, FSharpChoice<TranslationFileMetadata, Exception, OperationCanceledException>.NewChoice1Of3(x), onNext, onError, onCancel);
            return null;
        }
    }

    /// <summary>
    /// Wraps the inner computation's exception as the second case. The outer onError is not called
    /// directly, so compensation is passed along on this path too.
    /// </summary>
    internal sealed class ErrorContinuation3 : FSharpFunc<Exception, Unit> {
        public FSharpAsync<Unit> compensation;
        public FSharpFunc<TranslationFileMetadata, Unit> onNext;
        public FSharpFunc<Exception, Unit> onError;
        public FSharpFunc<OperationCanceledException, Unit> onCancel;

        internal ErrorContinuation3(FSharpAsync<Unit> compensation, FSharpFunc<TranslationFileMetadata, Unit> onNext, FSharpFunc<Exception, Unit> onError, FSharpFunc<OperationCanceledException, Unit> onCancel) {
            this.compensation = compensation;
            this.onNext = onNext;
            this.onError = onError;
            this.onCancel = onCancel;
        }

        public override Unit Invoke(Exception exn) {
            RunCompensatedContinuations<TranslationFileMetadata, Exception, OperationCanceledException>(compensation, FSharpChoice<TranslationFileMetadata, Exception, OperationCanceledException>.NewChoice2Of3(exn), onNext, onError, onCancel);
            return null;
        }
    }

    /// <summary>
    /// Wraps an inner cancellation as the third case and routes it through
    /// RunCompensatedContinuations, just like the other two outcomes.
    /// </summary>
    internal sealed class CancelContinuation2 : FSharpFunc<OperationCanceledException, Unit> {
        public FSharpAsync<Unit> compensation;
        public FSharpFunc<TranslationFileMetadata, Unit> onNext;
        public FSharpFunc<Exception, Unit> onError;
        public FSharpFunc<OperationCanceledException, Unit> onCancel;

        internal CancelContinuation2(FSharpAsync<Unit> compensation, FSharpFunc<TranslationFileMetadata, Unit> onNext, FSharpFunc<Exception, Unit> onError, FSharpFunc<OperationCanceledException, Unit> onCancel) {
            this.compensation = compensation;
            this.onNext = onNext;
            this.onError = onError;
            this.onCancel = onCancel;
        }

        public override Unit Invoke(OperationCanceledException exn) {
            RunCompensatedContinuations<TranslationFileMetadata, Exception, OperationCanceledException>(compensation, FSharpChoice<TranslationFileMetadata, Exception, OperationCanceledException>.NewChoice3Of3(exn), onNext, onError, onCancel);
            return null;
        }
    }

    /// <summary>
    /// Callback given to FromContinuations. It receives the enclosing async's success, error and
    /// cancel continuations as a tuple, and it starts the inner computation with wrappers around
    /// them.
    /// </summary>
    internal sealed class MetadataWorkflowContinuations : FSharpFunc<Tuple<FSharpFunc<TranslationFileMetadata, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>>, Unit> {
        public FSharpAsync<TranslationFileMetadata> computation;
        public FSharpAsync<Unit> compensation;
        public CancellationToken ct;

        internal MetadataWorkflowContinuations(FSharpAsync<TranslationFileMetadata> computation, FSharpAsync<Unit> compensation, CancellationToken ct) {
            this.computation = computation;
            this.compensation = compensation;
            this.ct = ct;
        }

        public override Unit Invoke(Tuple<FSharpFunc<TranslationFileMetadata, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>> tupledArg) {
            FSharpFunc<TranslationFileMetadata, Unit> onNext = tupledArg.Item1;
            FSharpFunc<Exception, Unit> onError = tupledArg.Item2;
            FSharpFunc<OperationCanceledException, Unit> onCancel = tupledArg.Item3;
            // The captured token is passed explicitly, so cancelling the enclosing workflow also
            // cancels this separately started run. All three outcomes pass through
            // RunCompensatedContinuations, so the compensation reaches each path.
            FSharpAsync.StartWithContinuations<TranslationFileMetadata>(
                computation,
                new MetadataContinuation(compensation, onNext, onError, onCancel),
                new ErrorContinuation3(compensation, onNext, onError, onCancel),
                new CancelContinuation2(compensation, onNext, onError, onCancel),
                FSharpOption<CancellationToken>.Some(ct));
            return null;
        }
    }

    /// <summary>
    /// Turns a cancellation token into a FromContinuations async, using the callback that
    /// CreateMetadataWorkflow builds from computation, compensation and that token.
    /// </summary>
    internal sealed class CancellableComputation2 : FSharpFunc<CancellationToken, FSharpAsync<TranslationFileMetadata>> {
        public FSharpAsync<TranslationFileMetadata> computation;
        public FSharpAsync<Unit> compensation;

        internal CancellableComputation2(FSharpAsync<TranslationFileMetadata> computation, FSharpAsync<Unit> compensation) {
            this.computation = computation;
            this.compensation = compensation;
        }

        public override FSharpAsync<TranslationFileMetadata> Invoke(CancellationToken ct) {
            return FSharpAsync.FromContinuations<TranslationFileMetadata>(CreateMetadataWorkflow(computation, compensation, ct));
        }
    }

    internal sealed class CancellationTokenBinder : FSharpFunc<AsyncActivation<TranslationFileMetadata>, AsyncReturn> {
        public FSharpAsync<CancellationToken> computation;
        public FSharpFunc<CancellationToken, FSharpAsync<TranslationFileMetadata>> binder;

        internal CancellationTokenBinder(FSharpAsync<CancellationToken> computation, FSharpFunc<CancellationToken, FSharpAsync<TranslationFileMetadata>> binder) {
            this.computation = computation;
            this.binder = binder;
        }

        /// <summary>
        /// Binds the token-producing async to binder inside the current activation, so the binder's
        /// async continues with ctxt's continuations.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<TranslationFileMetadata> ctxt) {
            return AsyncPrimitives.Bind<TranslationFileMetadata, CancellationToken>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Entry step of the compensated run, which is built fresh on each invocation. The chain is:
    /// Invoke, then CancellationTokenBinder, then CancellableComputation2 receiving the token, then
    /// FromContinuations, then StartWithContinuations running computation.
    /// </summary>
    internal sealed class CancellableMetadataComputation : FSharpFunc<Unit, FSharpAsync<TranslationFileMetadata>> {
        public FSharpAsync<TranslationFileMetadata> computation;
        public FSharpAsync<Unit> compensation;

        internal CancellableMetadataComputation(FSharpAsync<TranslationFileMetadata> computation, FSharpAsync<Unit> compensation) {
            this.computation = computation;
            this.compensation = compensation;
        }

        public override FSharpAsync<TranslationFileMetadata> Invoke(Unit unitVar) {
            // FSharpAsync.CancellationToken yields the token of whichever workflow is running this
            // step, rather than a new token. Reading it inside the workflow therefore ties the
            // inner start to the caller's cancellation.
            FSharpAsync<CancellationToken> tokenAsync = FSharpAsync.CancellationToken;
            FSharpFunc<CancellationToken, FSharpAsync<TranslationFileMetadata>> binder = new CancellableComputation2(computation, compensation);
            return AsyncPrimitives.MakeAsync<TranslationFileMetadata>(new CancellationTokenBinder(tokenAsync, binder));
        }
    }
}
