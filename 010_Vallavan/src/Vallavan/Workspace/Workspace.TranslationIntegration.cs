/*
 * Function objects that make up an asynchronous workflow for loading a translation index file,
 * plus a cleanup step that runs after a metadata computation however it ends.
 * TryLoadIndexComputation opens a verbose trace activity and passes it to TryLoadIndexBody,
 * together with the module id, file provider, path, location kind and logger. TryLoadIndexBody
 * tags the activity and resolves the index file name. It then either completes with no metadata,
 * or opens the file and binds an XLIFF snapshot load through ValidateModuleIdBinder, paired with
 * an IndexStreamDisposer workflow. The completion, error and cancel handlers carry a compensation
 * workflow and the caller's three continuations, encoding each outcome as a three-way choice. The
 * remaining small classes build unit workflows that finish at once or after a given computation.
 */
using System;
using System.Diagnostics;
using System.IO;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Serilog;
using Vallavan.Basis;
using Vallavan.FileSystem;

namespace Vallavan.Workspace;

public static partial class WorkspaceTranslationScanner
{
    [Serializable]
    internal sealed partial class AsyncUnitStart : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        /// <summary>
        /// Single shared instance: the type holds no state, so AsyncUnitFactory reuses it for every
        /// workflow it builds.
        /// </summary>
        internal static readonly WorkspaceTranslationScanner.AsyncUnitStart Instance = new WorkspaceTranslationScanner.AsyncUnitStart();
    }

    /// <summary>
    /// Takes the unit result of an earlier step and returns a fresh workflow around the shared
    /// AsyncUnitStart body; SequencedAsyncBody uses it as its continuation.
    /// </summary>
    [Serializable]
    internal sealed class AsyncUnitFactory : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal AsyncUnitFactory()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg3)
        {
            return AsyncPrimitives.MakeAsync<Unit>(WorkspaceTranslationScanner.AsyncUnitStart.Instance);
        }

        internal static readonly WorkspaceTranslationScanner.AsyncUnitFactory Instance = new WorkspaceTranslationScanner.AsyncUnitFactory();
    }

    /// <summary>
    /// Workflow body that runs the stored computation first and continues with the workflow from
    /// AsyncUnitFactory only if that computation succeeds; Bind hands an exception or cancellation
    /// straight to the activation's own continuations.
    /// </summary>
    [Serializable]
    internal sealed class SequencedAsyncBody : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerNonUserCode]
        internal SequencedAsyncBody(FSharpAsync<Unit> computation)
        {
            this.computation = computation;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, WorkspaceTranslationScanner.AsyncUnitFactory.Instance);
        }
    }

    /// <summary>
    /// Completes the activation immediately with unit, which is represented as null, without
    /// scheduling further work.
    /// </summary>
    [Serializable]
    internal sealed class UnitSuccessBody : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerNonUserCode]
        internal UnitSuccessBody()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, (Unit)null);
        }

        internal static readonly WorkspaceTranslationScanner.UnitSuccessBody Instance = new WorkspaceTranslationScanner.UnitSuccessBody();
    }

    /// <summary>
    /// Ignores its unit argument and wraps the shared UnitSuccessBody, giving a workflow that
    /// finishes at once with unit.
    /// </summary>
    [Serializable]
    internal sealed class UnitSuccessFactory : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode]
        internal UnitSuccessFactory()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg4)
        {
            return AsyncPrimitives.MakeAsync<Unit>(WorkspaceTranslationScanner.UnitSuccessBody.Instance);
        }

        internal static readonly WorkspaceTranslationScanner.UnitSuccessFactory Instance = new WorkspaceTranslationScanner.UnitSuccessFactory();
    }

    /// <summary>
    /// Same shape as SequencedAsyncBody, but its continuation is UnitSuccessFactory, so the
    /// workflow finishes with unit right after the computation and adds no further step.
    /// </summary>
    [Serializable]
    internal sealed class SequencedUnitBody : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerNonUserCode]
        internal SequencedUnitBody(FSharpAsync<Unit> computation)
        {
            this.computation = computation;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, WorkspaceTranslationScanner.UnitSuccessFactory.Instance);
        }
    }

    /// <summary>
    /// Entry point of the index load: calling Invoke builds the traced workflow, and the work
    /// itself happens when the caller runs the returned async.
    /// </summary>
    [Serializable]
    internal sealed class TryLoadIndexComputation : FSharpFunc<Unit, FSharpAsync<FSharpOption<TranslationFileMetadata>>>
    {
        /// <summary>
        /// Inputs captured at construction and passed unchanged to a new TryLoadIndexBody on each
        /// Invoke.
        /// </summary>
        public Guid moduleId;

        public IFileProvider fileProvider;

        public FilePath filePath;

        public WorkspaceTranslationScanner.LocationKind locationKind;

        public ILogger logger;

        [DebuggerNonUserCode]
        internal TryLoadIndexComputation(Guid moduleId, IFileProvider fileProvider, FilePath filePath, WorkspaceTranslationScanner.LocationKind locationKind, ILogger logger)
        {
            this.moduleId = moduleId;
            this.fileProvider = fileProvider;
            this.filePath = filePath;
            this.locationKind = locationKind;
            this.logger = logger;
        }

        public override FSharpAsync<FSharpOption<TranslationFileMetadata>> Invoke(Unit unitVar)
        {
            // The activity starts when Invoke runs, not when the returned workflow starts. Using
            // disposes it when the workflow ends by success, error or cancellation, so the span
            // covers the whole load.
            Activity activity = WorkspaceTranslationScanner.trace.Verbose("TryLoadIndex");
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Using<Activity, FSharpOption<TranslationFileMetadata>>(activity, new WorkspaceTranslationScanner.TryLoadIndexBody(moduleId, fileProvider, filePath, locationKind, logger));
        }
    }

    /// <summary>
    /// Body that runs inside the trace span: it decides between "no index", "index name but no
    /// file" and "load the file", and returns a workflow for the chosen case.
    /// </summary>
    [Serializable]
    internal sealed class TryLoadIndexBody : FSharpFunc<Activity, FSharpAsync<FSharpOption<TranslationFileMetadata>>>
    {
        public Guid moduleId;

        public IFileProvider fileProvider;

        public FilePath filePath;

        public WorkspaceTranslationScanner.LocationKind locationKind;

        public ILogger logger;

        [DebuggerNonUserCode]
        internal TryLoadIndexBody(Guid moduleId, IFileProvider fileProvider, FilePath filePath, WorkspaceTranslationScanner.LocationKind locationKind, ILogger logger)
        {
            this.moduleId = moduleId;
            this.fileProvider = fileProvider;
            this.filePath = filePath;
            this.locationKind = locationKind;
            this.logger = logger;
        }

        public override FSharpAsync<FSharpOption<TranslationFileMetadata>> Invoke(Activity span)
        {
            // Tags record which file, location kind and module the span belongs to, so traces for
            // different modules can be told apart.
            Typex_OTel.SetTag(span, "file.name", (object)filePath.Name);
            Typex_OTel.SetTag(span, "location.kind", (object)locationKind);
            Typex_OTel.SetTag(span, "module.id", (object)moduleId);
            // None, represented as null, means no index name applies to this path and location
            // kind; in that case the provider is never asked about any file.
            FSharpOption<FileName> fSharpOption = WorkspaceTranslationScanner.tryGetIndexFileName(fileProvider, filePath, locationKind);
            FSharpOption<TranslationFileMetadata> fSharpOption2;
            if (fSharpOption == null)
            {
                fSharpOption2 = null;
                // No index name: the workflow completes at once with None rather than failing.
                return AsyncPrimitives.MakeAsync<FSharpOption<TranslationFileMetadata>>(new WorkspaceTranslationScanner.OptionSuccessBody(fSharpOption2));
            }
            FSharpOption<FileName> fSharpOption3 = fSharpOption;
            FileName fileName = fSharpOption3.Value;
            // Checking existence first turns a missing index into a None result instead of an
            // exception from OpenRead.
            if (fileProvider.Exists(fileName))
            {
                // The stream is opened now, while the workflow is being built rather than run.
                // Closing it relies on the IndexStreamDisposer workflow built below, so the
                // returned workflow has to be run for the stream to be released.
                Stream item = fileProvider.OpenRead(fileName);
                // The snapshot load is created from the open stream but not yet run; its result is
                // bound through ValidateModuleIdBinder with the module id and logger.
                FSharpAsync<FSharpOption<TranslationFileMetadata>> item2 = AsyncPrimitives.MakeAsync<FSharpOption<TranslationFileMetadata>>(new WorkspaceTranslationScanner.ValidateModuleIdBinder(moduleId, logger, XliffDocumentSnapshot.loadAsync(item)));
                // Delay keeps the disposal from happening here; the stream is only disposed when
                // this workflow is started.
                FSharpAsync<Unit> item3 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new WorkspaceTranslationScanner.IndexStreamDisposer(item));
                // Both the load and the disposal go to DeferredScanAsync, and the outer Delay
                // means neither begins until the caller runs the result.
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FSharpOption<TranslationFileMetadata>>(new WorkspaceTranslationScanner.DeferredScanAsync(item2, item3));
            }
            fSharpOption2 = null;
            // An index name with no file behind it ends like no name at all: no metadata and no
            // error.
            return AsyncPrimitives.MakeAsync<FSharpOption<TranslationFileMetadata>>(new WorkspaceTranslationScanner.SomeValueReturn(fSharpOption2));
        }
    }

    /// <summary>
    /// Completes at once with the stored option, which may be None (null) when no index applies.
    /// </summary>
    [Serializable]
    internal sealed class OptionSuccessBody : FSharpFunc<AsyncActivation<FSharpOption<TranslationFileMetadata>>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpOption<TranslationFileMetadata> value;

        [DebuggerNonUserCode]
        internal OptionSuccessBody(FSharpOption<TranslationFileMetadata> value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpOption<TranslationFileMetadata>> ctxt)
        {
            return AsyncActivation<FSharpOption<TranslationFileMetadata>>.Success(ctxt, value);
        }
    }

    /// <summary>
    /// Behaves like UnitSuccessBody: completes the activation immediately with unit.
    /// </summary>
    [Serializable]
    internal sealed class EmptySuccessBody : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerNonUserCode]
        internal EmptySuccessBody()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, (Unit)null);
        }

        internal static readonly WorkspaceTranslationScanner.EmptySuccessBody Instance = new WorkspaceTranslationScanner.EmptySuccessBody();
    }

    /// <summary>
    /// Delayed cleanup step that owns the index stream opened by TryLoadIndexBody.
    /// </summary>
    [Serializable]
    internal sealed class IndexStreamDisposer : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public Stream indexStream;

        [DebuggerNonUserCode]
        internal IndexStreamDisposer(Stream indexStream)
        {
            this.indexStream = indexStream;
        }
        /// <summary>
        /// A null stream is skipped. Disposal runs synchronously when the delayed workflow starts,
        /// and the Zero workflow then completes with unit.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar) { indexStream?.Dispose(); return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero(); }
    }

    /// <summary>
    /// Success continuation for the compensation step. The main outcome is already held in
    /// compResult, and this adds the compensation's success as Choice1Of3 before handing both, with
    /// the three continuations, to DispatchCompensatedResult.
    /// </summary>
    [Serializable]
    internal sealed class CompensationSuccessHandler<TResult, TError, TCancel> : FSharpFunc<Unit, Unit> where TError : Exception
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpChoice<TResult, TError, TCancel> compResult;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<TResult, Unit> tupledArg0;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Exception, Unit> tupledArg1;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<TCancel, Unit> tupledArg2;

        [DebuggerNonUserCode]
        internal CompensationSuccessHandler(FSharpChoice<TResult, TError, TCancel> compResult, FSharpFunc<TResult, Unit> tupledArg0, FSharpFunc<Exception, Unit> tupledArg1, FSharpFunc<TCancel, Unit> tupledArg2)
        {
            this.compResult = compResult;
            this.tupledArg0 = tupledArg0;
            this.tupledArg1 = tupledArg1;
            this.tupledArg2 = tupledArg2;
        }

        public override Unit Invoke(Unit unitVar0)
        {
            WorkspaceTranslationScanner.DispatchCompensatedResult<TResult, TError, TCancel, Exception, Exception>(compResult, FSharpChoice<Unit, Exception, Exception>.NewChoice1Of3((Unit)null), tupledArg0, tupledArg1, tupledArg2);
            // Returning null is how the unit value is returned from an F# function object.
            return null;
        }
    }

    /// <summary>
    /// Failure continuation for the compensation step: the exception it raised becomes Choice2Of3
    /// next to the main outcome.
    /// </summary>
    [Serializable]
    internal sealed class CompensationFailureHandler<TResult, TError, TCancel> : FSharpFunc<Exception, Unit> where TError : Exception
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpChoice<TResult, TError, TCancel> compResult;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<TResult, Unit> tupledArg0;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Exception, Unit> tupledArg1;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<TCancel, Unit> tupledArg2;

        [DebuggerNonUserCode]
        internal CompensationFailureHandler(FSharpChoice<TResult, TError, TCancel> compResult, FSharpFunc<TResult, Unit> tupledArg0, FSharpFunc<Exception, Unit> tupledArg1, FSharpFunc<TCancel, Unit> tupledArg2)
        {
            this.compResult = compResult;
            this.tupledArg0 = tupledArg0;
            this.tupledArg1 = tupledArg1;
            this.tupledArg2 = tupledArg2;
        }

        public override Unit Invoke(Exception exn)
        {
            // Both outcomes are passed together, so DispatchCompensatedResult sees the main result
            // and the compensation's exception side by side.
            WorkspaceTranslationScanner.DispatchCompensatedResult<TResult, TError, TCancel, Exception, Exception>(compResult, FSharpChoice<Unit, Exception, Exception>.NewChoice2Of3(exn), tupledArg0, tupledArg1, tupledArg2);
            return null;
        }
    }

    /// <summary>
    /// Cancellation continuation for the compensation step: the cancellation becomes Choice3Of3
    /// next to the main outcome.
    /// </summary>
    [Serializable]
    internal sealed class CancelChoiceForwarder<TResult, TError, TCancel> : FSharpFunc<OperationCanceledException, Unit> where TError : Exception
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpChoice<TResult, TError, TCancel> compResult;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<TResult, Unit> tupledArg0;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Exception, Unit> tupledArg1;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<TCancel, Unit> tupledArg2;

        [DebuggerNonUserCode]
        internal CancelChoiceForwarder(FSharpChoice<TResult, TError, TCancel> compResult, FSharpFunc<TResult, Unit> tupledArg0, FSharpFunc<Exception, Unit> tupledArg1, FSharpFunc<TCancel, Unit> tupledArg2)
        {
            this.compResult = compResult;
            this.tupledArg0 = tupledArg0;
            this.tupledArg1 = tupledArg1;
            this.tupledArg2 = tupledArg2;
        }

        public override Unit Invoke(OperationCanceledException exn)
        {
            // Unlike the success and failure handlers, the last type argument here is
            // OperationCanceledException, so the cancellation keeps its own type in the third
            // case.
            WorkspaceTranslationScanner.DispatchCompensatedResult<TResult, TError, TCancel, Exception, OperationCanceledException>(compResult, FSharpChoice<Unit, Exception, OperationCanceledException>.NewChoice3Of3(exn), tupledArg0, tupledArg1, tupledArg2);
            return null;
        }
    }

    /// <summary>
    /// Continuation for a metadata computation that finished with a value. It wraps x, which may be
    /// None, as Choice1Of3 and passes it with the compensation and the three continuations to
    /// RunCompensationOutcome.
    /// </summary>
    [Serializable]
    internal sealed class MetadataCompletionHandler : FSharpFunc<FSharpOption<TranslationFileMetadata>, Unit>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> compensation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<FSharpOption<TranslationFileMetadata>, Unit> onNext;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Exception, Unit> onError;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<OperationCanceledException, Unit> onCancel;

        [DebuggerNonUserCode]
        internal MetadataCompletionHandler(FSharpAsync<Unit> compensation, FSharpFunc<FSharpOption<TranslationFileMetadata>, Unit> onNext, FSharpFunc<Exception, Unit> onError, FSharpFunc<OperationCanceledException, Unit> onCancel)
        {
            this.compensation = compensation;
            this.onNext = onNext;
            this.onError = onError;
            this.onCancel = onCancel;
        }

        public override Unit Invoke(FSharpOption<TranslationFileMetadata> x)
        {
            // The same four values are forwarded on every path; only the case of the choice
            // differs between this handler and MetadataErrorHandler.
            WorkspaceTranslationScanner.RunCompensationOutcome<FSharpOption<TranslationFileMetadata>, Exception, OperationCanceledException>(compensation, FSharpChoice<FSharpOption<TranslationFileMetadata>, Exception, OperationCanceledException>.NewChoice1Of3(x), onNext, onError, onCancel);
            return null;
        }
    }

    /// <summary>
    /// Continuation for a metadata computation that raised an exception. It wraps the exception as
    /// Choice2Of3, so this path also reaches RunCompensationOutcome with the same compensation.
    /// </summary>
    [Serializable]
    internal sealed class MetadataErrorHandler : FSharpFunc<Exception, Unit>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> compensation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<FSharpOption<TranslationFileMetadata>, Unit> onNext;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Exception, Unit> onError;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<OperationCanceledException, Unit> onCancel;

        [DebuggerNonUserCode]
        internal MetadataErrorHandler(FSharpAsync<Unit> compensation, FSharpFunc<FSharpOption<TranslationFileMetadata>, Unit> onNext, FSharpFunc<Exception, Unit> onError, FSharpFunc<OperationCanceledException, Unit> onCancel)
        {
            this.compensation = compensation;
            this.onNext = onNext;
            this.onError = onError;
            this.onCancel = onCancel;
        }

        public override Unit Invoke(Exception exn)
        {
            // The original exception is not rethrown here; it travels inside the choice, and what
            // happens to it is left to RunCompensationOutcome.
            WorkspaceTranslationScanner.RunCompensationOutcome<FSharpOption<TranslationFileMetadata>, Exception, OperationCanceledException>(compensation, FSharpChoice<FSharpOption<TranslationFileMetadata>, Exception, OperationCanceledException>.NewChoice2Of3(exn), onNext, onError, onCancel);
            return null;
        }
    }

    [Serializable]
    internal sealed partial class CancelContinuation : FSharpFunc<OperationCanceledException, Unit>
    {
        /// <summary>
        /// Holds the same four values as the completion and error handlers, so the cancel path sees
        /// the same compensation and continuations.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> compensation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<FSharpOption<TranslationFileMetadata>, Unit> onNext;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Exception, Unit> onError;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<OperationCanceledException, Unit> onCancel;
    }
}
