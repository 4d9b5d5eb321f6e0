/*
 * Saves and loads JSON snapshots of translation-file metadata, exposing each operation as an F#
 * async built from small closure classes that run one after another. loadAsync opens a trace span,
 * reads the running cancellation token, parses the stream into a JsonDocument, and maps its root
 * through ReadTranslationMetadata, ReadXliffDocument and ReadXliffFile while the document is still
 * alive. WriteDocumentJson emits the same property names those readers expect, so the writer and
 * the readers must change together. verifiedSaveAsync saves into a MemoryStream, rewinds it and
 * loads it back, and pairs that computation with a compensation over the same buffer. The
 * compensation runners start a computation, always start the compensation afterwards, and choose
 * one final continuation from both outcomes.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics;
using System.IO;
using System.Text.Json;
using System.Threading;
using Vallavan.Basis;
using Vallavan.FileSystem;
using Vallavan.Syntax.Xliff;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

namespace Vallavan.Workspace;

[RequireQualifiedAccess]
[CompilationMapping(SourceConstructFlags.Module)]
public static partial class XliffDocumentSnapshot
{
    /// <summary>
    /// As a const, this value is copied into calling code at compile time, so changing it takes
    /// effect in other assemblies only after they are recompiled.
    /// </summary>
    [Literal]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public const string CurrentVersion = "1.0";

    /// <summary>
    /// Each read returns PackageCacheAsync.SnapshotTracing.SnapshotTrace. The spans "saveAsync",
    /// "loadAsync" and "verifiedSaveStream" are all started from this one source.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Value)]
    internal static ATrace trace
    {
        get
        {
            return PackageCacheAsync.SnapshotTracing.SnapshotTrace;
        }
    }

    /// <summary>
    /// Delay means nothing runs when this is called: no span is opened and no token is read until
    /// the returned async is started. Each start opens a fresh span and writes again.
    /// </summary>
    public static FSharpAsync<Unit> saveAsync(Stream stream, TranslationFileMetadata metadata)
    {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new SaveAsyncStart(stream, metadata));
    }

    /// <summary>
    /// Delayed like saveAsync. The stream is parsed from its current position to its end. Nothing
    /// in this chain disposes the stream; only the JsonDocument built from it is disposed, once the
    /// metadata has been read.
    /// </summary>
    public static FSharpAsync<TranslationFileMetadata> loadAsync(Stream stream)
    {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<TranslationFileMetadata>(new LoadAsyncStart(stream));
    }

    /// <summary>
    /// The work happens in a MemoryStream first: save, rewind, load back. The caller's stream is
    /// passed on only to VerifiedLoadedContinuation, after the reload. MemoryCopyDelay, the
    /// compensation, holds only the buffer. Cancellation comes from the token of the running async.
    /// </summary>
    public static FSharpAsync<Unit> verifiedSaveAsync(Stream stream, TranslationFileMetadata metadata)
    {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new VerifiedSaveStart(stream, metadata));
    }

    /// <summary>
    /// Precondition: matchValue must be Ok, because only ResultValue is read. The writer must
    /// currently be inside a JSON object, since WriteStartObject("document") writes a property
    /// name. Each property written here is read back by ReadXliffDocument or ReadXliffFile under
    /// the same name.
    /// </summary>
    internal static void WriteDocumentJson(Utf8JsonWriter writer, FSharpResult<XliffDocument, Exception> matchValue, Unit unitVar)
    {
        var doc = matchValue.ResultValue;
        writer.WriteStartObject("document");
        writer.WriteString("version", doc.Version);
        writer.WriteString("encoding", doc.Encoding);
        writer.WriteStartArray("files");
        foreach (var file in doc.Files)
        {
            writer.WriteStartObject();
            writer.WriteString("datatype", file.Datatype);
            // Only the tag's Name is stored. ReadXliffFile rebuilds the source language with the
            // LanguageTag constructor, so the name must be one that constructor accepts.
            writer.WriteString("sourceLanguage", file.SourceLanguage.Name);
            {
                var target = file.TargetLanguage;
                // When there is no target language the property is omitted rather than written as
                // null. ReadXliffFile tests for it with TryGetProperty and falls back to
                // ValueNone.
                if (target.IsSome)
                {
                    var targetLanguage = target.Value;
                    writer.WriteString("targetLanguage", targetLanguage.Name);
                }
            }

            writer.WriteString("original", file.Original);
            writer.WriteStartArray("objects");
            // Ids are stored as their ToString text and parsed back with
            // TranslationIdParser.parseExactlyOneNode. The two formats must stay compatible, or a
            // saved snapshot will fail to load.
            foreach (var id in file.Objects.Items)
                writer.WriteStringValue(id.ToString());

            writer.WriteEndArray();
            writer.WriteEndObject();
        }

        writer.WriteEndArray();
        writer.WriteEndObject();
    }

    /// <summary>
    /// Decides which single continuation to call once both the computation and its compensation
    /// have finished. Exactly one continuation is called in every case, as FromContinuations
    /// requires. For example, if the save throws an IOException and the compensation throws X,
    /// onError gets AggregateException(IOException, X). If the compensation succeeds instead,
    /// onError gets the IOException itself.
    /// </summary>
    internal static void DispatchCompensationOutcome<TValue, TError, TCancel, TCompError, TCompCancel>(
        FSharpChoice<TValue, TError, TCancel> outcome,
        FSharpChoice<Unit, TCompError, TCompCancel> compensationOutcome,
        FSharpFunc<TValue, Unit> onNext,
        FSharpFunc<Exception, Unit> onError,
        FSharpFunc<TCancel, Unit> onCancel)
        where TError : Exception
        where TCompError : Exception
        where TCompCancel : Exception
    {
        switch (outcome)
        {
            // The computation failed. A compensation failure is combined with the original error,
            // and a compensation cancellation is turned into an error. A clean compensation passes
            // the original exception on unchanged.
            case FSharpChoice<TValue, TError, TCancel>.Choice2Of3 failed:
                if (compensationOutcome is FSharpChoice<Unit, TCompError, TCompCancel>.Choice2Of3 compFailed)
                    onError.Invoke(new AggregateException(failed.Item, compFailed.Item));
                else if (compensationOutcome is FSharpChoice<Unit, TCompError, TCompCancel>.Choice3Of3 compCancelled)
                    onError.Invoke(new Exception("Unexpected cancellation.", compCancelled.Item));
                else
                    onError.Invoke(failed.Item);
                break;
            // The computation was cancelled. Any compensation failure or cancellation becomes an
            // error in place of the cancellation. Only a clean compensation lets onCancel see the
            // original cancellation value.
            case FSharpChoice<TValue, TError, TCancel>.Choice3Of3 cancelled:
                if (compensationOutcome is FSharpChoice<Unit, TCompError, TCompCancel>.Choice2Of3 compFailed2)
                    onError.Invoke(compFailed2.Item);
                else if (compensationOutcome is FSharpChoice<Unit, TCompError, TCompCancel>.Choice3Of3 compCancelled2)
                    onError.Invoke(new Exception("Unexpected cancellation.", compCancelled2.Item));
                else
                    onCancel.Invoke(cancelled.Item);
                break;
            // Neither Choice2Of3 nor Choice3Of3 matched, so the cast to Choice1Of3 holds. Even
            // after a successful computation, a failing or cancelled compensation turns the
            // overall result into an error.
            default:
                var completed = (FSharpChoice<TValue, TError, TCancel>.Choice1Of3)outcome;
                if (compensationOutcome is FSharpChoice<Unit, TCompError, TCompCancel>.Choice2Of3 compFailed3)
                    onError.Invoke(compFailed3.Item);
                else if (compensationOutcome is FSharpChoice<Unit, TCompError, TCompCancel>.Choice3Of3 compCancelled3)
                    onError.Invoke(new Exception("Unexpected cancellation.", compCancelled3.Item));
                else
                    onNext.Invoke(completed.Item);
                break;
        }
    }

    /// <summary>
    /// Runs the compensation after the computation has finished, carrying the computation's outcome
    /// in compResult so the continuations can pass both outcomes to DispatchCompensationOutcome.
    /// </summary>
    internal static void StartCompensatedComputation<TValue, TError, TCancel>(
        FSharpAsync<Unit> compensation,
        FSharpChoice<TValue, TError, TCancel> compResult,
        FSharpFunc<TValue, Unit> onNext,
        FSharpFunc<Exception, Unit> onError,
        FSharpFunc<TCancel, Unit> onCancel)
        where TError : Exception
    {
        // The token is None, so the compensation runs under the default token rather than the
        // token the computation ran with. Cancelling that token therefore does not also cancel the
        // compensation.
        FSharpAsync.StartWithContinuations<Unit>(
            compensation,
            new CompensatedOnNext<TValue, TError, TCancel>(compResult, onNext, onError, onCancel),
            new CompensatedOnError<TValue, TError, TCancel>(compResult, onNext, onError, onCancel),
            new CompensatedOnCancel<TValue, TError, TCancel>(compResult, onNext, onError, onCancel),
            FSharpOption<CancellationToken>.None);
    }

    /// <summary>
    /// Returns the callback that FSharpAsync.FromContinuations calls with its three continuations.
    /// Running it starts the computation under ct and then the compensation.
    /// </summary>
    internal static FSharpFunc<Tuple<FSharpFunc<Unit, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>>, Unit> CompensationContinuations(
        FSharpAsync<Unit> computation,
        FSharpAsync<Unit> compensation,
        CancellationToken ct
    )
    {
        return new StartWithCompensation(computation, compensation, ct);
    }

    /// <summary>
    /// Rebuilds one file entry. GetProperty throws KeyNotFoundException when "datatype",
    /// "sourceLanguage", "original" or "objects" is missing. Only "targetLanguage" may be absent.
    /// </summary>
    internal static XliffFile ReadXliffFile(JsonElement elem)
    {
        string datatype;
        datatype = elem.GetProperty("datatype").GetString();
        LanguageTag sourceLanguage;
        // The source language goes through the constructor, while the target goes through TryOf,
        // whose ValueOption result is stored as it is.
        sourceLanguage = new LanguageTag(elem.GetProperty("sourceLanguage").GetString());
        FSharpValueOption<LanguageTag> targetLanguage;
        if (elem.TryGetProperty("targetLanguage", out var target))
            targetLanguage = LanguageTag.TryOf(target.GetString());
        else
            targetLanguage = FSharpValueOption<LanguageTag>.ValueNone;
        var text = elem.GetProperty("original").GetString();
        // Created with no comparer (None). Every id parsed from "objects" is added before Snapshot
        // is called.
        var set = new SnapshotHashSet<TranslationNodeId>(FSharpOption<IEqualityComparer<TranslationNodeId>>.None);
        foreach (var node in elem.GetProperty("objects").EnumerateArray())
        {
            var nodeStr = node.GetString();
            var id = TranslationIdParser.parseExactlyOneNode(nodeStr.AsSpan());
            set.Add(id);
        }
        // Snapshot is called only once the set is filled, and before the set is handed to
        // XliffFile.
        set.Snapshot();
        // The snapshot stores no body, so every file loaded this way carries XliffBody.Unknown.
        return new XliffFile(text, sourceLanguage, datatype, targetLanguage, set, XliffBody.Unknown);
    }

    /// <summary>
    /// Rebuilds the document summary. "version" and "encoding" are required, while a missing
    /// "files" property yields a document with zero files instead of an error.
    /// </summary>
    internal static XliffDocument ReadXliffDocument(JsonElement elem)
    {
        string version;
        version = elem.GetProperty("version").GetString();
        string encoding;
        encoding = elem.GetProperty("encoding").GetString();
        // The 5 is only the builder's starting capacity. Documents with more files grow it as
        // files are added.
        var builder = ImmutableArray.CreateBuilder<XliffFile>(5);
        var files = JsonActivePatterns.TryGetProperty("files".AsSpan(), elem);
        if (files.IsSome)
        {
            foreach (var fileElem in files.Value.EnumerateArray())
                builder.Add(ReadXliffFile(fileElem));
        }
        return new XliffDocument(version, encoding, builder.ToImmutable());
    }

    /// <summary>
    /// Rebuilds the metadata record. "version", "file" and "module" are required. Exactly one
    /// outcome is then taken: from "error" if present, otherwise from "document".
    /// </summary>
    internal static TranslationFileMetadata ReadTranslationMetadata(JsonElement elem)
    {
        string version;
        version = elem.GetProperty("version").GetString();
        var name = elem.GetProperty("file").GetString();
        // GetGuid throws if "module" is not a string in a form Guid can parse, so a bad module id
        // fails the whole load.
        var id = elem.GetProperty("module").GetGuid();
        FSharpResult<XliffDocument, Exception> result;
        {
            // "error" is checked first, so a snapshot holding both properties loads as an error.
            // Only the message text survives; the rebuilt exception is a plain Exception with no
            // type or stack from the original.
            var e = JsonActivePatterns.TryGetProperty("error".AsSpan(), elem);
            if (e.IsSome)
            {
                var msg = e.Value.GetString();
                result = FSharpResult<XliffDocument, Exception>.NewError(new Exception(msg));
            }
            else
            {
                var d = JsonActivePatterns.TryGetProperty("document".AsSpan(), elem);
                if (d.IsSome)
                {
                    var docElem = d.Value;
                    result = FSharpResult<XliffDocument, Exception>.NewOk(ReadXliffDocument(docElem));
                }
                else
                {
                    // A snapshot with neither property is rejected outright instead of producing a
                    // metadata record with no result.
                    throw new Exception(
                        "Invalid translation file snapshot - neither document nor error element present"
                    );
                }
            }
        }

        // Runs only after the document or error has been read, so a malformed document element
        // throws before the module id is checked.
        assertNonEmptyModuleId(id, name);
        // The stored "file" string becomes a single-segment FilePath.
        return new TranslationFileMetadata(FilePath.New(new string[] { name }), id, result);
    }

    /// <summary>
    /// Uses the same outcome table as DispatchCompensationOutcome, for the verified-save runners.
    /// Exactly one continuation is called per case.
    /// </summary>
    internal static void DispatchVerifiedOutcome<TValue, TError, TCancel, TCompError, TCompCancel>(
        FSharpChoice<TValue, TError, TCancel> outcome,
        FSharpChoice<Unit, TCompError, TCompCancel> compensationOutcome,
        FSharpFunc<TValue, Unit> onNext,
        FSharpFunc<Exception, Unit> onError,
        FSharpFunc<TCancel, Unit> onCancel)
        where TError : Exception
        where TCompError : Exception
        where TCompCancel : Exception
    {
        switch (outcome)
        {
            case FSharpChoice<TValue, TError, TCancel>.Choice2Of3 failed:
                // The save-and-reload computation failed. A failing compensation is combined into
                // an AggregateException, and a cancelled compensation becomes an error.
                if (compensationOutcome is FSharpChoice<Unit, TCompError, TCompCancel>.Choice2Of3 compFailed)
                    onError.Invoke(new AggregateException(failed.Item, compFailed.Item));
                else if (compensationOutcome is FSharpChoice<Unit, TCompError, TCompCancel>.Choice3Of3 compCancelled)
                    onError.Invoke(new Exception("Unexpected cancellation.", compCancelled.Item));
                else
                    onError.Invoke(failed.Item);
                break;
            // A cancelled computation is reported as a cancellation only if the compensation
            // itself finished cleanly.
            case FSharpChoice<TValue, TError, TCancel>.Choice3Of3 cancelled:
                if (compensationOutcome is FSharpChoice<Unit, TCompError, TCompCancel>.Choice2Of3 compFailed2)
                    onError.Invoke(compFailed2.Item);
                else if (compensationOutcome is FSharpChoice<Unit, TCompError, TCompCancel>.Choice3Of3 compCancelled2)
                    onError.Invoke(new Exception("Unexpected cancellation.", compCancelled2.Item));
                else
                    onCancel.Invoke(cancelled.Item);
                break;
            // Successful computation. The compensation's failure or cancellation still overrides
            // it; otherwise onNext receives the value.
            default:
                var completed = (FSharpChoice<TValue, TError, TCancel>.Choice1Of3)outcome;
                if (compensationOutcome is FSharpChoice<Unit, TCompError, TCompCancel>.Choice2Of3 compFailed3)
                    onError.Invoke(compFailed3.Item);
                else if (compensationOutcome is FSharpChoice<Unit, TCompError, TCompCancel>.Choice3Of3 compCancelled3)
                    onError.Invoke(new Exception("Unexpected cancellation.", compCancelled3.Item));
                else
                    onNext.Invoke(completed.Item);
                break;
        }
    }

    /// <summary>
    /// Starts the verified compensation with the computation outcome captured in compResult. The
    /// token is None, so it uses the default token and not the one the computation ran under.
    /// </summary>
    internal static void StartVerifiedCompensation<TValue, TError, TCancel>(
        FSharpAsync<Unit> compensation,
        FSharpChoice<TValue, TError, TCancel> compResult,
        FSharpFunc<TValue, Unit> onNext,
        FSharpFunc<Exception, Unit> onError,
        FSharpFunc<TCancel, Unit> onCancel)
        where TError : Exception
    {
        FSharpAsync.StartWithContinuations<Unit>(
            compensation,
            new VerifiedCompensatedOnNext<TValue, TError, TCancel>(compResult, onNext, onError, onCancel),
            new VerifiedCompensatedOnError<TValue, TError, TCancel>(compResult, onNext, onError, onCancel),
            new VerifiedCompensatedOnCancel<TValue, TError, TCancel>(compResult, onNext, onError, onCancel),
            FSharpOption<CancellationToken>.None);
    }

    /// <summary>
    /// Builds the FromContinuations callback for the verified path. It starts the computation under
    /// ct, then the compensation, then dispatches the combined outcome.
    /// </summary>
    internal static FSharpFunc<Tuple<FSharpFunc<Unit, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>>, Unit> VerifiedCompensationContinuations(
        FSharpAsync<Unit> computation,
        FSharpAsync<Unit> compensation,
        CancellationToken ct
    )
    {
        return new VerifiedCompensationRun(computation, compensation, ct);
    }

    /// <summary>
    /// Runs when saveAsync's delayed async starts: it opens an Info-level span and wraps the rest
    /// in Using, so the span is disposed whether the save succeeds, fails or is cancelled.
    /// </summary>
    internal sealed class SaveAsyncStart : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public Stream stream;
        public TranslationFileMetadata metadata;

        internal SaveAsyncStart(Stream stream, TranslationFileMetadata metadata)
        {
            this.stream = stream;
            this.metadata = metadata;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            Activity activity = trace.Info("saveAsync");
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Using<Activity, Unit>(activity, new SaveAsyncWithSpan(stream, metadata));
        }
    }

    /// <summary>
    /// The body of the span's Using block. It tags the span before any writing begins.
    /// </summary>
    internal sealed class SaveAsyncWithSpan : FSharpFunc<Activity, FSharpAsync<Unit>>
    {
        public Stream stream;
        public TranslationFileMetadata metadata;

        internal SaveAsyncWithSpan(Stream stream, TranslationFileMetadata metadata)
        {
            this.stream = stream;
            this.metadata = metadata;
        }

        public override FSharpAsync<Unit> Invoke(Activity span)
        {
            // The file name and module id are attached to every save span, so a failed save can be
            // traced back to its file.
            Typex_OTel.SetTagSafe(span, "file.name", metadata.File.Name);
            Typex_OTel.SetTagSafe(span, "module.id", metadata.ModuleId);
            // FSharpAsync.CancellationToken is itself an async that yields the token of whichever
            // computation runs it. It is bound in SaveAsyncBindToken and not read here.
            FSharpAsync<CancellationToken> token = FSharpAsync.CancellationToken;
            return AsyncPrimitives.MakeAsync<Unit>(new SaveAsyncBindToken(stream, metadata, token));
        }
    }

    internal sealed partial class SaveAsyncAwaitToken : FSharpFunc<CancellationToken, FSharpAsync<Unit>>
    {
        public Stream stream;
        public TranslationFileMetadata metadata;

        internal SaveAsyncAwaitToken(Stream stream, TranslationFileMetadata metadata)
        {
            this.stream = stream;
            this.metadata = metadata;
        }
    }

    /// <summary>
    /// Binds the running token and passes it, along with the stream and metadata, to
    /// SaveAsyncAwaitToken, which continues the save.
    /// </summary>
    internal sealed class SaveAsyncBindToken : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public Stream stream;
        public TranslationFileMetadata metadata;
        public FSharpAsync<CancellationToken> computation;

        internal SaveAsyncBindToken(Stream stream, TranslationFileMetadata metadata, FSharpAsync<CancellationToken> computation)
        {
            this.stream = stream;
            this.metadata = metadata;
            this.computation = computation;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, CancellationToken>(ctxt, computation, new SaveAsyncAwaitToken(stream, metadata));
        }
    }

    /// <summary>
    /// Completes an activation at once with unit. F# represents unit as null, hence the null
    /// result.
    /// </summary>
    internal sealed class UnitSuccessStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        internal static readonly UnitSuccessStep UnitSuccessInstance = new UnitSuccessStep();

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }
    }

    internal sealed partial class DocumentWriterThunk : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// The writer captured when the thunk is created and used when it runs.
        /// </summary>
        public Utf8JsonWriter writer;

        internal DocumentWriterThunk(Utf8JsonWriter writer)
        {
            this.writer = writer;
        }
    }

    /// <summary>
    /// Continuations for the compensation async. Each one turns the compensation's own outcome into
    /// a Choice case and hands it, with the saved computation outcome, to
    /// DispatchCompensationOutcome.
    /// </summary>
    internal sealed class CompensatedOnNext<TValue, TError, TCancel> : FSharpFunc<Unit, Unit> where TError : Exception
    {
        public FSharpChoice<TValue, TError, TCancel> compResult;
        public FSharpFunc<TValue, Unit> onNext;
        public FSharpFunc<Exception, Unit> onError;
        public FSharpFunc<TCancel, Unit> onCancel;

        internal CompensatedOnNext(FSharpChoice<TValue, TError, TCancel> compResult, FSharpFunc<TValue, Unit> onNext, FSharpFunc<Exception, Unit> onError, FSharpFunc<TCancel, Unit> onCancel)
        {
            this.compResult = compResult;
            this.onNext = onNext;
            this.onError = onError;
            this.onCancel = onCancel;
        }

        public override Unit Invoke(Unit unitVar)
        {
            // The compensation succeeded; Choice1Of3 carries unit (null).
            DispatchCompensationOutcome<TValue, TError, TCancel, Exception, Exception>(compResult, FSharpChoice<Unit, Exception, Exception>.NewChoice1Of3(null), onNext, onError, onCancel);
            return null;
        }
    }

    internal sealed class CompensatedOnError<TValue, TError, TCancel> : FSharpFunc<Exception, Unit> where TError : Exception
    {
        public FSharpChoice<TValue, TError, TCancel> compResult;
        public FSharpFunc<TValue, Unit> onNext;
        public FSharpFunc<Exception, Unit> onError;
        public FSharpFunc<TCancel, Unit> onCancel;

        internal CompensatedOnError(FSharpChoice<TValue, TError, TCancel> compResult, FSharpFunc<TValue, Unit> onNext, FSharpFunc<Exception, Unit> onError, FSharpFunc<TCancel, Unit> onCancel)
        {
            this.compResult = compResult;
            this.onNext = onNext;
            this.onError = onError;
            this.onCancel = onCancel;
        }

        public override Unit Invoke(Exception exn)
        {
            // The compensation threw; its exception travels as Choice2Of3.
            DispatchCompensationOutcome<TValue, TError, TCancel, Exception, Exception>(compResult, FSharpChoice<Unit, Exception, Exception>.NewChoice2Of3(exn), onNext, onError, onCancel);
            return null;
        }
    }

    internal sealed class CompensatedOnCancel<TValue, TError, TCancel> : FSharpFunc<OperationCanceledException, Unit> where TError : Exception
    {
        public FSharpChoice<TValue, TError, TCancel> compResult;
        public FSharpFunc<TValue, Unit> onNext;
        public FSharpFunc<Exception, Unit> onError;
        public FSharpFunc<TCancel, Unit> onCancel;

        internal CompensatedOnCancel(FSharpChoice<TValue, TError, TCancel> compResult, FSharpFunc<TValue, Unit> onNext, FSharpFunc<Exception, Unit> onError, FSharpFunc<TCancel, Unit> onCancel)
        {
            this.compResult = compResult;
            this.onNext = onNext;
            this.onError = onError;
            this.onCancel = onCancel;
        }

        public override Unit Invoke(OperationCanceledException exn)
        {
            // The cancellation type argument is OperationCanceledException here, because that is
            // what the compensation's cancel continuation receives.
            DispatchCompensationOutcome<TValue, TError, TCancel, Exception, OperationCanceledException>(compResult, FSharpChoice<Unit, Exception, OperationCanceledException>.NewChoice3Of3(exn), onNext, onError, onCancel);
            return null;
        }
    }

    /// <summary>
    /// Continuations for the main computation. Whatever the outcome, each one starts the
    /// compensation next, packing the computation's outcome into a Choice so the result can be
    /// chosen only after the compensation finishes.
    /// </summary>
    internal sealed class CompensationOnNext : FSharpFunc<Unit, Unit>
    {
        public FSharpAsync<Unit> compensation;
        public FSharpFunc<Unit, Unit> onNext;
        public FSharpFunc<Exception, Unit> onError;
        public FSharpFunc<OperationCanceledException, Unit> onCancel;

        internal CompensationOnNext(FSharpAsync<Unit> compensation, FSharpFunc<Unit, Unit> onNext, FSharpFunc<Exception, Unit> onError, FSharpFunc<OperationCanceledException, Unit> onCancel)
        {
            this.compensation = compensation;
            this.onNext = onNext;
            this.onError = onError;
            this.onCancel = onCancel;
        }

        public override Unit Invoke(Unit x)
        {
            // Success is wrapped as Choice1Of3 and carried through the compensation.
            StartCompensatedComputation<Unit, Exception, OperationCanceledException>(compensation, FSharpChoice<Unit, Exception, OperationCanceledException>.NewChoice1Of3(x), onNext, onError, onCancel);
            return null;
        }
    }

    internal sealed class CompensationOnError : FSharpFunc<Exception, Unit>
    {
        public FSharpAsync<Unit> compensation;
        public FSharpFunc<Unit, Unit> onNext;
        public FSharpFunc<Exception, Unit> onError;
        public FSharpFunc<OperationCanceledException, Unit> onCancel;

        internal CompensationOnError(FSharpAsync<Unit> compensation, FSharpFunc<Unit, Unit> onNext, FSharpFunc<Exception, Unit> onError, FSharpFunc<OperationCanceledException, Unit> onCancel)
        {
            this.compensation = compensation;
            this.onNext = onNext;
            this.onError = onError;
            this.onCancel = onCancel;
        }

        public override Unit Invoke(Exception exn)
        {
            // The computation's exception is held as Choice2Of3 and not reported yet; it is
            // reported only once the compensation has run.
            StartCompensatedComputation<Unit, Exception, OperationCanceledException>(compensation, FSharpChoice<Unit, Exception, OperationCanceledException>.NewChoice2Of3(exn), onNext, onError, onCancel);
            return null;
        }
    }

    internal sealed class CompensationOnCancel : FSharpFunc<OperationCanceledException, Unit>
    {
        public FSharpAsync<Unit> compensation;
        public FSharpFunc<Unit, Unit> onNext;
        public FSharpFunc<Exception, Unit> onError;
        public FSharpFunc<OperationCanceledException, Unit> onCancel;

        internal CompensationOnCancel(FSharpAsync<Unit> compensation, FSharpFunc<Unit, Unit> onNext, FSharpFunc<Exception, Unit> onError, FSharpFunc<OperationCanceledException, Unit> onCancel)
        {
            this.compensation = compensation;
            this.onNext = onNext;
            this.onError = onError;
            this.onCancel = onCancel;
        }

        public override Unit Invoke(OperationCanceledException exn)
        {
            // A cancelled computation still triggers the compensation, with the cancellation kept
            // as Choice3Of3.
            StartCompensatedComputation<Unit, Exception, OperationCanceledException>(compensation, FSharpChoice<Unit, Exception, OperationCanceledException>.NewChoice3Of3(exn), onNext, onError, onCancel);
            return null;
        }
    }

    /// <summary>
    /// The FromContinuations callback: it unpacks the three outer continuations and starts the
    /// computation with continuations that chain into the compensation.
    /// </summary>
    internal sealed class StartWithCompensation : FSharpFunc<Tuple<FSharpFunc<Unit, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>>, Unit>
    {
        public FSharpAsync<Unit> computation;
        public FSharpAsync<Unit> compensation;
        public CancellationToken ct;

        internal StartWithCompensation(FSharpAsync<Unit> computation, FSharpAsync<Unit> compensation, CancellationToken ct)
        {
            this.computation = computation;
            this.compensation = compensation;
            this.ct = ct;
        }

        public override Unit Invoke(Tuple<FSharpFunc<Unit, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>> continuations)
        {
            var onNext = continuations.Item1;
            var onError = continuations.Item2;
            var onCancel = continuations.Item3;
            // The computation gets the captured ct, so cancelling the surrounding async cancels
            // the computation; the compensation still runs afterwards.
            FSharpAsync.StartWithContinuations<Unit>(
                computation,
                new CompensationOnNext(compensation, onNext, onError, onCancel),
                new CompensationOnError(compensation, onNext, onError, onCancel),
                new CompensationOnCancel(compensation, onNext, onError, onCancel),
                FSharpOption<CancellationToken>.Some(ct));
            return null;
        }
    }

    /// <summary>
    /// Turns the token read at run time into a FromContinuations async over the computation and
    /// compensation pair.
    /// </summary>
    internal sealed class CompensationFromContinuations : FSharpFunc<CancellationToken, FSharpAsync<Unit>>
    {
        public FSharpAsync<Unit> computation;
        public FSharpAsync<Unit> compensation;

        internal CompensationFromContinuations(FSharpAsync<Unit> computation, FSharpAsync<Unit> compensation)
        {
            this.computation = computation;
            this.compensation = compensation;
        }

        public override FSharpAsync<Unit> Invoke(CancellationToken ct)
        {
            return FSharpAsync.FromContinuations<Unit>(CompensationContinuations(computation, compensation, ct));
        }
    }

    /// <summary>
    /// Binds the running token to the binder, so the token is read when the async runs and not when
    /// it is built.
    /// </summary>
    internal sealed class BindCompensationActivation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<CancellationToken> computation;
        public FSharpFunc<CancellationToken, FSharpAsync<Unit>> binder;

        internal BindCompensationActivation(FSharpAsync<CancellationToken> computation, FSharpFunc<CancellationToken, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, CancellationToken>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Delay body that produces an async running the computation and then always the compensation,
    /// under the token current at that moment.
    /// </summary>
    internal sealed class CompensatedComputation : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpAsync<Unit> computation;
        public FSharpAsync<Unit> compensation;

        internal CompensatedComputation(FSharpAsync<Unit> computation, FSharpAsync<Unit> compensation)
        {
            this.computation = computation;
            this.compensation = compensation;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // Reading the token inside Invoke ties it to the run that starts this async, not to
            // whatever created the closure.
            FSharpAsync<CancellationToken> token = FSharpAsync.CancellationToken;
            FSharpFunc<CancellationToken, FSharpAsync<Unit>> binder = new CompensationFromContinuations(computation, compensation);
            return AsyncPrimitives.MakeAsync<Unit>(new BindCompensationActivation(token, binder));
        }
    }

    /// <summary>
    /// Completes immediately with unit; used as the final step after a bind.
    /// </summary>
    internal sealed class UnitCompletionStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        internal static readonly UnitCompletionStep UnitCompletionInstance = new UnitCompletionStep();

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }
    }

    /// <summary>
    /// Shared instance that returns an async completing with unit, used as the binder in
    /// BindToUnitCompletion.
    /// </summary>
    internal sealed class ReturnUnitCompletionStep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal static readonly ReturnUnitCompletionStep ReturnUnitCompletionInstance = new ReturnUnitCompletionStep();

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            return AsyncPrimitives.MakeAsync<Unit>(UnitCompletionStep.UnitCompletionInstance);
        }
    }

    /// <summary>
    /// Runs the computation, then completes with unit, so the sequence finishes only after the
    /// computation has.
    /// </summary>
    internal sealed class BindToUnitCompletion : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;

        internal BindToUnitCompletion(FSharpAsync<Unit> computation)
        {
            this.computation = computation;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, ReturnUnitCompletionStep.ReturnUnitCompletionInstance);
        }
    }

    /// <summary>
    /// Runs when loadAsync's delayed async starts. It opens a Verbose span, a lower level than
    /// saves use, and disposes it through Using however the load ends.
    /// </summary>
    internal sealed class LoadAsyncStart : FSharpFunc<Unit, FSharpAsync<TranslationFileMetadata>>
    {
        public Stream stream;

        internal LoadAsyncStart(Stream stream)
        {
            this.stream = stream;
        }

        public override FSharpAsync<TranslationFileMetadata> Invoke(Unit unitVar)
        {
            Activity activity = trace.Verbose("loadAsync");
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Using<Activity, TranslationFileMetadata>(activity, new LoadAsyncWithSpan(stream));
        }
    }

    /// <summary>
    /// No tags are set on the load span, because the file name and module id are known only after
    /// parsing.
    /// </summary>
    internal sealed class LoadAsyncWithSpan : FSharpFunc<Activity, FSharpAsync<TranslationFileMetadata>>
    {
        public Stream stream;

        internal LoadAsyncWithSpan(Stream stream)
        {
            this.stream = stream;
        }

        public override FSharpAsync<TranslationFileMetadata> Invoke(Activity span)
        {
            FSharpAsync<CancellationToken> token = FSharpAsync.CancellationToken;
            return AsyncPrimitives.MakeAsync<TranslationFileMetadata>(new LoadAsyncBindParse(stream, token));
        }
    }

    /// <summary>
    /// Starts parsing with the token of the running async, so cancelling the load also cancels the
    /// read of the stream.
    /// </summary>
    internal sealed class ParseJsonDocumentAsync : FSharpFunc<CancellationToken, FSharpAsync<TranslationFileMetadata>>
    {
        public Stream stream;

        internal ParseJsonDocumentAsync(Stream stream)
        {
            this.stream = stream;
        }

        public override FSharpAsync<TranslationFileMetadata> Invoke(CancellationToken cancellationToken)
        {
            // Default options: comments and trailing commas are rejected, and nesting depth is
            // limited to the reader default.
            JsonDocumentOptions options = default;
            // ParseAsync reads the stream to its end. Empty or malformed input throws a
            // JsonException, which surfaces as the load's error.
            FSharpAsync<JsonDocument> parse = FSharpAsync.AwaitTask<JsonDocument>(JsonDocument.ParseAsync(stream, options, cancellationToken));
            return AsyncPrimitives.MakeAsync<TranslationFileMetadata>(new BindJsonDocument(parse));
        }
    }

    /// <summary>
    /// Binds the running token, then hands it to ParseJsonDocumentAsync.
    /// </summary>
    internal sealed class LoadAsyncBindParse : FSharpFunc<AsyncActivation<TranslationFileMetadata>, AsyncReturn>
    {
        public Stream stream;
        public FSharpAsync<CancellationToken> computation;

        internal LoadAsyncBindParse(Stream stream, FSharpAsync<CancellationToken> computation)
        {
            this.stream = stream;
            this.computation = computation;
        }

        public override AsyncReturn Invoke(AsyncActivation<TranslationFileMetadata> ctxt)
        {
            return AsyncPrimitives.Bind<TranslationFileMetadata, CancellationToken>(ctxt, computation, new ParseJsonDocumentAsync(stream));
        }
    }

    /// <summary>
    /// Maps the root element to metadata and completes with it. This step must run inside
    /// JsonDocumentUsingStep's Using, because JsonElement values cannot be read after their
    /// JsonDocument is disposed.
    /// </summary>
    internal sealed class MetadataFromJsonStep : FSharpFunc<JsonDocument, FSharpAsync<TranslationFileMetadata>>
    {
        internal static readonly MetadataFromJsonStep MetadataFromJsonInstance = new MetadataFromJsonStep();

        public override FSharpAsync<TranslationFileMetadata> Invoke(JsonDocument json)
        {
            // Any exception from the readers, such as a missing required property, propagates as
            // the load's error.
            TranslationFileMetadata result = ReadTranslationMetadata(json.RootElement);
            return AsyncPrimitives.MakeAsync<TranslationFileMetadata>(new CompletedMetadata(result));
        }
    }

    /// <summary>
    /// Scopes the parsed JsonDocument. It is disposed after MetadataFromJsonStep completes or
    /// throws, releasing its pooled buffers.
    /// </summary>
    internal sealed class JsonDocumentUsingStep : FSharpFunc<JsonDocument, FSharpAsync<TranslationFileMetadata>>
    {
        internal static readonly JsonDocumentUsingStep JsonDocumentUsingInstance = new JsonDocumentUsingStep();

        public override FSharpAsync<TranslationFileMetadata> Invoke(JsonDocument json)
        {
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Using<JsonDocument, TranslationFileMetadata>(json, MetadataFromJsonStep.MetadataFromJsonInstance);
        }
    }

    /// <summary>
    /// Awaits the parse result and passes the JsonDocument to the Using step.
    /// </summary>
    internal sealed class BindJsonDocument : FSharpFunc<AsyncActivation<TranslationFileMetadata>, AsyncReturn>
    {
        public FSharpAsync<JsonDocument> computation;

        internal BindJsonDocument(FSharpAsync<JsonDocument> computation)
        {
            this.computation = computation;
        }

        public override AsyncReturn Invoke(AsyncActivation<TranslationFileMetadata> ctxt)
        {
            return AsyncPrimitives.Bind<TranslationFileMetadata, JsonDocument>(ctxt, computation, JsonDocumentUsingStep.JsonDocumentUsingInstance);
        }
    }

    /// <summary>
    /// Completes the load with the metadata already computed, with no further waiting.
    /// </summary>
    internal sealed class CompletedMetadata : FSharpFunc<AsyncActivation<TranslationFileMetadata>, AsyncReturn>
    {
        public TranslationFileMetadata result;

        internal CompletedMetadata(TranslationFileMetadata result)
        {
            this.result = result;
        }

        public override AsyncReturn Invoke(AsyncActivation<TranslationFileMetadata> ctxt)
        {
            return AsyncActivation<TranslationFileMetadata>.Success(ctxt, result);
        }
    }

    /// <summary>
    /// Runs when verifiedSaveAsync's delayed async starts. It opens its own Info span; the inner
    /// saveAsync and loadAsync runs open their own spans too.
    /// </summary>
    internal sealed class VerifiedSaveStart : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public Stream stream;
        public TranslationFileMetadata metadata;

        internal VerifiedSaveStart(Stream stream, TranslationFileMetadata metadata)
        {
            this.stream = stream;
            this.metadata = metadata;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            Activity activity = trace.Info("verifiedSaveStream");
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Using<Activity, Unit>(activity, new VerifiedSaveWithSpan(stream, metadata));
        }
    }

    internal sealed class VerifiedSaveWithSpan : FSharpFunc<Activity, FSharpAsync<Unit>>
    {
        public Stream stream;
        public TranslationFileMetadata metadata;

        internal VerifiedSaveWithSpan(Stream stream, TranslationFileMetadata metadata)
        {
            this.stream = stream;
            this.metadata = metadata;
        }

        public override FSharpAsync<Unit> Invoke(Activity span)
        {
            // Tagged the same way as saveAsync's span, so both paths can be traced by file and
            // module.
            Typex_OTel.SetTagSafe(span, "file.name", metadata.File.Name);
            Typex_OTel.SetTagSafe(span, "module.id", metadata.ModuleId);
            FSharpAsync<CancellationToken> token = FSharpAsync.CancellationToken;
            return AsyncPrimitives.MakeAsync<Unit>(new VerifiedSaveBindToken(stream, metadata, token));
        }
    }

    /// <summary>
    /// Builds the verified pipeline once the running token is known. The computation is save into a
    /// buffer, rewind, reload; the compensation is MemoryCopyDelay over the same buffer. The two
    /// are run by the verified compensation runners.
    /// </summary>
    internal sealed class VerifiedSaveStreamToken : FSharpFunc<CancellationToken, FSharpAsync<Unit>>
    {
        public Stream stream;
        public TranslationFileMetadata metadata;

        internal VerifiedSaveStreamToken(Stream stream, TranslationFileMetadata metadata)
        {
            this.stream = stream;
            this.metadata = metadata;
        }

        public override FSharpAsync<Unit> Invoke(CancellationToken cancellationToken)
        {
            // One buffer shared by the computation and the compensation. The snapshot is written
            // here first, not to the caller's stream.
            var memory = new MemoryStream();
            // Creating the async only delays the save; it runs when VerifiedCopyBind binds it.
            FSharpAsync<Unit> save = saveAsync(memory, metadata);
            FSharpAsync<Unit> computation = AsyncPrimitives.MakeAsync<Unit>(new VerifiedCopyBind(stream, metadata, cancellationToken, memory, save));
            // Delayed, so the compensation is built only when VerifiedCompensationRun starts it
            // after the computation ends.
            FSharpAsync<Unit> compensation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new MemoryCopyDelay(memory));
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new VerifiedCompensationStart(computation, compensation));
        }
    }

    /// <summary>
    /// Binds the running token, then builds the verified pipeline with it.
    /// </summary>
    internal sealed class VerifiedSaveBindToken : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public Stream stream;
        public TranslationFileMetadata metadata;
        public FSharpAsync<CancellationToken> computation;

        internal VerifiedSaveBindToken(Stream stream, TranslationFileMetadata metadata, FSharpAsync<CancellationToken> computation)
        {
            this.stream = stream;
            this.metadata = metadata;
            this.computation = computation;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, CancellationToken>(ctxt, computation, new VerifiedSaveStreamToken(stream, metadata));
        }
    }

    /// <summary>
    /// Completes an activation immediately with unit.
    /// </summary>
    internal sealed class UnitDoneStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        internal static readonly UnitDoneStep UnitDoneInstance = new UnitDoneStep();

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }
    }

    internal sealed partial class MemoryCopyDelay : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// The buffer that the verified save wrote and reloaded.
        /// </summary>
        public MemoryStream memory;

        internal MemoryCopyDelay(MemoryStream memory)
        {
            this.memory = memory;
        }
    }

    /// <summary>
    /// Continuations for the verified compensation. Each wraps the compensation's own outcome and
    /// passes it, with the saved computation outcome, to DispatchVerifiedOutcome.
    /// </summary>
    internal sealed class VerifiedCompensatedOnNext<TValue, TError, TCancel> : FSharpFunc<Unit, Unit> where TError : Exception
    {
        public FSharpChoice<TValue, TError, TCancel> compResult;
        public FSharpFunc<TValue, Unit> onNext;
        public FSharpFunc<Exception, Unit> onError;
        public FSharpFunc<TCancel, Unit> onCancel;

        internal VerifiedCompensatedOnNext(FSharpChoice<TValue, TError, TCancel> compResult, FSharpFunc<TValue, Unit> onNext, FSharpFunc<Exception, Unit> onError, FSharpFunc<TCancel, Unit> onCancel)
        {
            this.compResult = compResult;
            this.onNext = onNext;
            this.onError = onError;
            this.onCancel = onCancel;
        }

        public override Unit Invoke(Unit unitVar)
        {
            DispatchVerifiedOutcome<TValue, TError, TCancel, Exception, Exception>(compResult, FSharpChoice<Unit, Exception, Exception>.NewChoice1Of3(null), onNext, onError, onCancel);
            return null;
        }
    }

    internal sealed class VerifiedCompensatedOnError<TValue, TError, TCancel> : FSharpFunc<Exception, Unit> where TError : Exception
    {
        public FSharpChoice<TValue, TError, TCancel> compResult;
        public FSharpFunc<TValue, Unit> onNext;
        public FSharpFunc<Exception, Unit> onError;
        public FSharpFunc<TCancel, Unit> onCancel;

        internal VerifiedCompensatedOnError(FSharpChoice<TValue, TError, TCancel> compResult, FSharpFunc<TValue, Unit> onNext, FSharpFunc<Exception, Unit> onError, FSharpFunc<TCancel, Unit> onCancel)
        {
            this.compResult = compResult;
            this.onNext = onNext;
            this.onError = onError;
            this.onCancel = onCancel;
        }

        public override Unit Invoke(Exception exn)
        {
            DispatchVerifiedOutcome<TValue, TError, TCancel, Exception, Exception>(compResult, FSharpChoice<Unit, Exception, Exception>.NewChoice2Of3(exn), onNext, onError, onCancel);
            return null;
        }
    }

    internal sealed class VerifiedCompensatedOnCancel<TValue, TError, TCancel> : FSharpFunc<OperationCanceledException, Unit> where TError : Exception
    {
        public FSharpChoice<TValue, TError, TCancel> compResult;
        public FSharpFunc<TValue, Unit> onNext;
        public FSharpFunc<Exception, Unit> onError;
        public FSharpFunc<TCancel, Unit> onCancel;

        internal VerifiedCompensatedOnCancel(FSharpChoice<TValue, TError, TCancel> compResult, FSharpFunc<TValue, Unit> onNext, FSharpFunc<Exception, Unit> onError, FSharpFunc<TCancel, Unit> onCancel)
        {
            this.compResult = compResult;
            this.onNext = onNext;
            this.onError = onError;
            this.onCancel = onCancel;
        }

        public override Unit Invoke(OperationCanceledException exn)
        {
            DispatchVerifiedOutcome<TValue, TError, TCancel, Exception, OperationCanceledException>(compResult, FSharpChoice<Unit, Exception, OperationCanceledException>.NewChoice3Of3(exn), onNext, onError, onCancel);
            return null;
        }
    }

    /// <summary>
    /// Continuations for the save-and-reload computation. Each starts the verified compensation,
    /// carrying its own outcome, so the buffer step runs after success, failure or cancellation
    /// alike.
    /// </summary>
    internal sealed class VerifiedCompensationOnNext : FSharpFunc<Unit, Unit>
    {
        public FSharpAsync<Unit> compensation;
        public FSharpFunc<Unit, Unit> onNext;
        public FSharpFunc<Exception, Unit> onError;
        public FSharpFunc<OperationCanceledException, Unit> onCancel;

        internal VerifiedCompensationOnNext(FSharpAsync<Unit> compensation, FSharpFunc<Unit, Unit> onNext, FSharpFunc<Exception, Unit> onError, FSharpFunc<OperationCanceledException, Unit> onCancel)
        {
            this.compensation = compensation;
            this.onNext = onNext;
            this.onError = onError;
            this.onCancel = onCancel;
        }

        public override Unit Invoke(Unit x)
        {
            StartVerifiedCompensation<Unit, Exception, OperationCanceledException>(compensation, FSharpChoice<Unit, Exception, OperationCanceledException>.NewChoice1Of3(x), onNext, onError, onCancel);
            return null;
        }
    }

    internal sealed class VerifiedCompensationOnError : FSharpFunc<Exception, Unit>
    {
        public FSharpAsync<Unit> compensation;
        public FSharpFunc<Unit, Unit> onNext;
        public FSharpFunc<Exception, Unit> onError;
        public FSharpFunc<OperationCanceledException, Unit> onCancel;

        internal VerifiedCompensationOnError(FSharpAsync<Unit> compensation, FSharpFunc<Unit, Unit> onNext, FSharpFunc<Exception, Unit> onError, FSharpFunc<OperationCanceledException, Unit> onCancel)
        {
            this.compensation = compensation;
            this.onNext = onNext;
            this.onError = onError;
            this.onCancel = onCancel;
        }

        public override Unit Invoke(Exception exn)
        {
            StartVerifiedCompensation<Unit, Exception, OperationCanceledException>(compensation, FSharpChoice<Unit, Exception, OperationCanceledException>.NewChoice2Of3(exn), onNext, onError, onCancel);
            return null;
        }
    }

    internal sealed class VerifiedCompensationOnCancel : FSharpFunc<OperationCanceledException, Unit>
    {
        public FSharpAsync<Unit> compensation;
        public FSharpFunc<Unit, Unit> onNext;
        public FSharpFunc<Exception, Unit> onError;
        public FSharpFunc<OperationCanceledException, Unit> onCancel;

        internal VerifiedCompensationOnCancel(FSharpAsync<Unit> compensation, FSharpFunc<Unit, Unit> onNext, FSharpFunc<Exception, Unit> onError, FSharpFunc<OperationCanceledException, Unit> onCancel)
        {
            this.compensation = compensation;
            this.onNext = onNext;
            this.onError = onError;
            this.onCancel = onCancel;
        }

        public override Unit Invoke(OperationCanceledException exn)
        {
            StartVerifiedCompensation<Unit, Exception, OperationCanceledException>(compensation, FSharpChoice<Unit, Exception, OperationCanceledException>.NewChoice3Of3(exn), onNext, onError, onCancel);
            return null;
        }
    }

    /// <summary>
    /// FromContinuations callback for the verified path. It starts the computation under ct and
    /// chains every outcome into the compensation.
    /// </summary>
    internal sealed class VerifiedCompensationRun : FSharpFunc<Tuple<FSharpFunc<Unit, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>>, Unit>
    {
        public FSharpAsync<Unit> computation;
        public FSharpAsync<Unit> compensation;
        public CancellationToken ct;

        internal VerifiedCompensationRun(FSharpAsync<Unit> computation, FSharpAsync<Unit> compensation, CancellationToken ct)
        {
            this.computation = computation;
            this.compensation = compensation;
            this.ct = ct;
        }

        public override Unit Invoke(Tuple<FSharpFunc<Unit, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>> continuations)
        {
            var onNext = continuations.Item1;
            var onError = continuations.Item2;
            var onCancel = continuations.Item3;
            FSharpAsync.StartWithContinuations<Unit>(
                computation,
                new VerifiedCompensationOnNext(compensation, onNext, onError, onCancel),
                new VerifiedCompensationOnError(compensation, onNext, onError, onCancel),
                new VerifiedCompensationOnCancel(compensation, onNext, onError, onCancel),
                FSharpOption<CancellationToken>.Some(ct));
            return null;
        }
    }

    /// <summary>
    /// Turns the token read at run time into a FromContinuations async over the verified
    /// computation and compensation.
    /// </summary>
    internal sealed class VerifiedCompensationFromContinuations : FSharpFunc<CancellationToken, FSharpAsync<Unit>>
    {
        public FSharpAsync<Unit> computation;
        public FSharpAsync<Unit> compensation;

        internal VerifiedCompensationFromContinuations(FSharpAsync<Unit> computation, FSharpAsync<Unit> compensation)
        {
            this.computation = computation;
            this.compensation = compensation;
        }

        public override FSharpAsync<Unit> Invoke(CancellationToken ct)
        {
            return FSharpAsync.FromContinuations<Unit>(VerifiedCompensationContinuations(computation, compensation, ct));
        }
    }

    /// <summary>
    /// Binds the running token to the verified binder.
    /// </summary>
    internal sealed class VerifiedCompensationBind : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<CancellationToken> computation;
        public FSharpFunc<CancellationToken, FSharpAsync<Unit>> binder;

        internal VerifiedCompensationBind(FSharpAsync<CancellationToken> computation, FSharpFunc<CancellationToken, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, CancellationToken>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Delay body for the verified pair. It reads the token when run, then starts the computation
    /// and, after it, the compensation.
    /// </summary>
    internal sealed class VerifiedCompensationStart : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpAsync<Unit> computation;
        public FSharpAsync<Unit> compensation;

        internal VerifiedCompensationStart(FSharpAsync<Unit> computation, FSharpAsync<Unit> compensation)
        {
            this.computation = computation;
            this.compensation = compensation;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            FSharpAsync<CancellationToken> token = FSharpAsync.CancellationToken;
            FSharpFunc<CancellationToken, FSharpAsync<Unit>> binder = new VerifiedCompensationFromContinuations(computation, compensation);
            return AsyncPrimitives.MakeAsync<Unit>(new VerifiedCompensationBind(token, binder));
        }
    }

    /// <summary>
    /// Runs after the save into memory has finished. It rewinds the buffer and reloads the snapshot
    /// from it, checking that what was written can be parsed back.
    /// </summary>
    internal sealed class VerifiedCopyAndLoad : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public Stream stream;
        public TranslationFileMetadata metadata;
        public CancellationToken cancellationToken;
        public MemoryStream memory;

        internal VerifiedCopyAndLoad(Stream stream, TranslationFileMetadata metadata, CancellationToken cancellationToken, MemoryStream memory)
        {
            this.stream = stream;
            this.metadata = metadata;
            this.cancellationToken = cancellationToken;
            this.memory = memory;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // saveAsync leaves Position at the end of what it wrote, say 900 bytes. Without this
            // reset loadAsync would parse from 900, find no JSON, and fail.
            memory.Position = 0L;
            // This load runs as its own delayed async, with its own span and token read.
            FSharpAsync<TranslationFileMetadata> loaded = loadAsync(memory);
            return AsyncPrimitives.MakeAsync<Unit>(new VerifiedLoadBind(stream, metadata, cancellationToken, memory, loaded));
        }
    }

    /// <summary>
    /// Runs the save into memory, then VerifiedCopyAndLoad, so the reload never starts before the
    /// save completes.
    /// </summary>
    internal sealed class VerifiedCopyBind : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public Stream stream;
        public TranslationFileMetadata metadata;
        public CancellationToken cancellationToken;
        public MemoryStream memory;
        public FSharpAsync<Unit> computation;

        internal VerifiedCopyBind(Stream stream, TranslationFileMetadata metadata, CancellationToken cancellationToken, MemoryStream memory, FSharpAsync<Unit> computation)
        {
            this.stream = stream;
            this.metadata = metadata;
            this.cancellationToken = cancellationToken;
            this.memory = memory;
            this.computation = computation;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, new VerifiedCopyAndLoad(stream, metadata, cancellationToken, memory));
        }
    }

    internal sealed partial class VerifiedLoadedContinuation : FSharpFunc<TranslationFileMetadata, FSharpAsync<Unit>>
    {
        /// <summary>
        /// The caller's stream, the original metadata, the token and the buffer are carried into
        /// the step that receives the reloaded metadata.
        /// </summary>
        public Stream stream;
        public TranslationFileMetadata metadata;
        public CancellationToken cancellationToken;
        public MemoryStream memory;

        internal VerifiedLoadedContinuation(Stream stream, TranslationFileMetadata metadata, CancellationToken cancellationToken, MemoryStream memory)
        {
            this.stream = stream;
            this.metadata = metadata;
            this.cancellationToken = cancellationToken;
            this.memory = memory;
        }
    }

    /// <summary>
    /// Awaits the reload, then passes the reloaded metadata to VerifiedLoadedContinuation.
    /// </summary>
    internal sealed class VerifiedLoadBind : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public Stream stream;
        public TranslationFileMetadata metadata;
        public CancellationToken cancellationToken;
        public MemoryStream memory;
        public FSharpAsync<TranslationFileMetadata> computation;

        internal VerifiedLoadBind(Stream stream, TranslationFileMetadata metadata, CancellationToken cancellationToken, MemoryStream memory, FSharpAsync<TranslationFileMetadata> computation)
        {
            this.stream = stream;
            this.metadata = metadata;
            this.cancellationToken = cancellationToken;
            this.memory = memory;
            this.computation = computation;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, TranslationFileMetadata>(ctxt, computation, new VerifiedLoadedContinuation(stream, metadata, cancellationToken, memory));
        }
    }

    /// <summary>
    /// Ignores its unit argument and returns the same prebuilt async every time, serving as the
    /// second half of a sequence.
    /// </summary>
    internal sealed class SecondStepComputation : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpAsync<Unit> computation2;

        internal SecondStepComputation(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            return computation2;
        }
    }

    /// <summary>
    /// Runs computation1, then the async produced by part2. Any failure in the first step skips the
    /// second.
    /// </summary>
    internal sealed class SequentialStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation1;
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        internal SequentialStep(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
        }
    }

    internal sealed partial class DiffTextRenderer : FSharpFunc<Unit, Unit>
    {
        /// <summary>
        /// The metadata differences to render, held until the renderer runs.
        /// </summary>
        public IEnumerable<TranslationFileMetadataChecker.MetadataDifference> diff;
        public PrettyTextBuilder TextBuilder;

        internal DiffTextRenderer(IEnumerable<TranslationFileMetadataChecker.MetadataDifference> diff, PrettyTextBuilder textBuilder)
        {
            this.diff = diff;
            this.TextBuilder = textBuilder;
        }
    }

    /// <summary>
    /// Copies the whole buffer into the caller's stream, replacing what was there, using the token
    /// captured when the step was built.
    /// </summary>
    internal sealed class CopyMemoryToStream : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public Stream stream;
        public CancellationToken cancellationToken;
        public MemoryStream memory;

        internal CopyMemoryToStream(Stream stream, CancellationToken cancellationToken, MemoryStream memory)
        {
            this.stream = stream;
            this.cancellationToken = cancellationToken;
            this.memory = memory;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // Any earlier write or read leaves Position at the end, and CopyToAsync copies only
            // from the current position, so without this reset nothing would be copied. The stream
            // must support seeking and writing, because SetLength throws NotSupportedException
            // otherwise.
            memory.Position = 0L;
            // The target is emptied only now, once the snapshot has read back as saved, so the
            // copy replaces the old content instead of overlaying it. A shorter snapshot would
            // otherwise leave old trailing bytes.
            stream.SetLength(0L);
            // The captured token is passed, so cancellation can stop the copy part-way, after the
            // stream has already been truncated.
            FSharpAsync<Unit> copy = FSharpAsync.AwaitTask(memory.CopyToAsync(stream, cancellationToken));
            return AsyncPrimitives.MakeAsync<Unit>(new AwaitCopyCompletion(copy));
        }
    }

    /// <summary>
    /// Completes an activation immediately with unit.
    /// </summary>
    internal sealed class UnitDoneActivation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        internal static readonly UnitDoneActivation Instance = new UnitDoneActivation();

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }
    }

    /// <summary>
    /// Shared binder that ends a chain with unit after the previous step.
    /// </summary>
    internal sealed class UnitDoneStepFunction : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal static readonly UnitDoneStepFunction UnitDoneStepInstance = new UnitDoneStepFunction();

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            return AsyncPrimitives.MakeAsync<Unit>(UnitDoneActivation.Instance);
        }
    }

    /// <summary>
    /// Awaits the copy task and then completes with unit, so the step ends only once every byte has
    /// been handed to the stream.
    /// </summary>
    internal sealed class AwaitCopyCompletion : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;

        internal AwaitCopyCompletion(FSharpAsync<Unit> computation)
        {
            this.computation = computation;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, UnitDoneStepFunction.UnitDoneStepInstance);
        }
    }
}
