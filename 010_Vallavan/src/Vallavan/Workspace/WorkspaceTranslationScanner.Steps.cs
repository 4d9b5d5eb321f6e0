using System;
using System.IO;
using System.Threading;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Serilog;
using Vallavan.FileSystem;
using Vallavan.Syntax.Xliff;

namespace Vallavan.Workspace;

public static partial class WorkspaceTranslationScanner
{
    /// <summary>The compensation finished normally: the step's own outcome is reported.</summary>
    internal sealed class ChoiceSuccessContinuation<TResult, TError, TCancel>(FSharpChoice<TResult, TError, TCancel> compResult, FSharpFunc<TResult, Unit> onSuccess, FSharpFunc<Exception, Unit> onError, FSharpFunc<TCancel, Unit> onCancel)
        : FSharpFunc<Unit, Unit> where TError : Exception
    {
        public override Unit Invoke(Unit unitVar)
        {
            DispatchCompensatedReport<TResult, TError, TCancel, Exception, Exception>(compResult, FSharpChoice<Unit, Exception, Exception>.NewChoice1Of3(null), onSuccess, onError, onCancel);
            return null;
        }
    }

    /// <summary>The compensation failed: its error joins the step's outcome.</summary>
    internal sealed class ChoiceExceptionContinuation<TResult, TError, TCancel>(FSharpChoice<TResult, TError, TCancel> compResult, FSharpFunc<TResult, Unit> onSuccess, FSharpFunc<Exception, Unit> onError, FSharpFunc<TCancel, Unit> onCancel)
        : FSharpFunc<Exception, Unit> where TError : Exception
    {
        public override Unit Invoke(Exception exn)
        {
            DispatchCompensatedReport<TResult, TError, TCancel, Exception, Exception>(compResult, FSharpChoice<Unit, Exception, Exception>.NewChoice2Of3(exn), onSuccess, onError, onCancel);
            return null;
        }
    }

    /// <summary>The compensation was cancelled: reported as an error wrapping the cancellation.</summary>
    internal sealed class ChoiceCancelContinuation2<TResult, TError, TCancel>(FSharpChoice<TResult, TError, TCancel> compResult, FSharpFunc<TResult, Unit> onSuccess, FSharpFunc<Exception, Unit> onError, FSharpFunc<TCancel, Unit> onCancel)
        : FSharpFunc<OperationCanceledException, Unit> where TError : Exception
    {
        public override Unit Invoke(OperationCanceledException exn)
        {
            DispatchCompensatedReport<TResult, TError, TCancel, Exception, OperationCanceledException>(compResult, FSharpChoice<Unit, Exception, OperationCanceledException>.NewChoice3Of3(exn), onSuccess, onError, onCancel);
            return null;
        }
    }

    /// <summary>
    /// Starts the computation under ct; whatever its outcome, the compensation runs next and the
    /// merged outcome reaches exactly one of the three continuations.
    /// </summary>
    internal sealed class MetadataStarter(FSharpAsync<TranslationFileMetadata> computation, FSharpAsync<Unit> compensation, CancellationToken ct)
        : FSharpFunc<Tuple<FSharpFunc<TranslationFileMetadata, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>>, Unit>
    {
        public override Unit Invoke(Tuple<FSharpFunc<TranslationFileMetadata, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>> continuations)
        {
            var (onNext, onError, onCancel) = continuations;
            void report(FSharpChoice<TranslationFileMetadata, Exception, OperationCanceledException> outcome) =>
                RunCompensatedReport(compensation, outcome, onNext, onError, onCancel);
            FSharpAsync.StartWithContinuations(
                computation,
                FSharpFunc<TranslationFileMetadata, Unit>.FromConverter(x => { report(FSharpChoice<TranslationFileMetadata, Exception, OperationCanceledException>.NewChoice1Of3(x)); return null; }),
                FSharpFunc<Exception, Unit>.FromConverter(e => { report(FSharpChoice<TranslationFileMetadata, Exception, OperationCanceledException>.NewChoice2Of3(e)); return null; }),
                FSharpFunc<OperationCanceledException, Unit>.FromConverter(c => { report(FSharpChoice<TranslationFileMetadata, Exception, OperationCanceledException>.NewChoice3Of3(c)); return null; }),
                FSharpOption<CancellationToken>.Some(ct));
            return null;
        }
    }

    internal sealed partial class ErrorResultActivation
    {
        public TranslationFileMetadata result;

        internal ErrorResultActivation(TranslationFileMetadata result) => this.result = result;
    }

    /// <summary>A file that failed to load becomes metadata carrying the error, not an exception.</summary>
    internal sealed class ErrorMetadataAsync(Guid moduleId, FilePath filePath, Exception ex) : FSharpFunc<Unit, FSharpAsync<TranslationFileMetadata>>
    {
        public override FSharpAsync<TranslationFileMetadata> Invoke(Unit unitVar) =>
            AsyncPrimitives.MakeAsync(new ErrorResultActivation(new TranslationFileMetadata(filePath, moduleId, FSharpResult<XliffDocument, Exception>.NewError(ex))));
    }

    internal sealed class ComputationPassThrough(FSharpAsync<TranslationFileMetadata> computation) : FSharpFunc<Unit, FSharpAsync<TranslationFileMetadata>>
    {
        public override FSharpAsync<TranslationFileMetadata> Invoke(Unit unitVar) => computation;
    }

    internal sealed class SequentialBinder(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<TranslationFileMetadata>> part2)
        : FSharpFunc<AsyncActivation<TranslationFileMetadata>, AsyncReturn>
    {
        public override AsyncReturn Invoke(AsyncActivation<TranslationFileMetadata> ctxt) => AsyncPrimitives.Bind(ctxt, computation1, part2);
    }

    /// <summary>
    /// Answers from the index loaded into <paramref name="loadedIndex"/> when there is one.
    /// Otherwise the file's metadata is read from the XLIFF file and saved as the new index; a
    /// failed save is logged and costs only speed.
    /// </summary>
    internal sealed class LoadMetadataCached(IFileProvider fileProvider, LocationKind locationKind, ILogger logger, FSharpAsync<TranslationFileMetadata> loadMetadata, FSharpRef<FSharpOption<TranslationFileMetadata>> loadedIndex)
        : FSharpFunc<Unit, FSharpAsync<TranslationFileMetadata>>
    {
        public override FSharpAsync<TranslationFileMetadata> Invoke(Unit unitVar)
        {
            var cached = loadedIndex.contents;
            if (cached != null)
                return AsyncPrimitives.MakeAsync(new ReturnMetadataResult(cached.Value));
            return AsyncPrimitives.MakeAsync(FSharpFunc<AsyncActivation<TranslationFileMetadata>, AsyncReturn>.FromConverter(ctxt =>
                AsyncPrimitives.Bind(ctxt, loadMetadata, FSharpFunc<TranslationFileMetadata, FSharpAsync<TranslationFileMetadata>>.FromConverter(metadata =>
                {
                    var save = FSharpAsync.Catch(saveIndexAsync(fileProvider, metadata, locationKind));
                    return AsyncPrimitives.MakeAsync(FSharpFunc<AsyncActivation<TranslationFileMetadata>, AsyncReturn>.FromConverter(ctxt2 =>
                        AsyncPrimitives.Bind(ctxt2, save, FSharpFunc<FSharpChoice<Unit, Exception>, FSharpAsync<TranslationFileMetadata>>.FromConverter(saved =>
                        {
                            if (saved is FSharpChoice<Unit, Exception>.Choice2Of2 failed)
                                logger.Debug(failed.Item, "Could not save translation index for {FileName}.", metadata.File.Name);
                            return AsyncPrimitives.MakeAsync(new ReturnMetadataResult(metadata));
                        }))));
                }))));
        }
    }

    /// <summary>
    /// Runs after an unreadable index was deleted: a strict metadata load fails with the index
    /// error, every other kind goes on without the index.
    /// </summary>
    internal sealed class StrictModeLoadFailure(LoadKind loadKind, Exception ex) : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            if (loadKind.IsMetadataStrict)
                throw new InvalidDataException("Could not load translation index.", ex);
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Translation units read through a trans-unit index of the file. No trans-unit index is built
    /// for workspace files yet (<see cref="transUnitIndexes"/> stays empty), so this answers None and
    /// the caller parses the stream.
    /// </summary>
    internal static FSharpOption<XliffTranslationUnitParseResult[]> tryReadIndexedTranslationUnits(IFileProvider fileProvider, FilePath xlfPath, Stream stream, TranslationSearchOptions options) => null;
}
