/*
 * Reads XLIFF XML into an immutable model, turning translation units into source, target and note
 * records. File elements are kept only when their source and target languages pass the
 * accepted-language filters. Documents load asynchronously from a stream, and the files of a
 * loaded document can also be read as an async sequence. Loading from a path opens a stream and
 * runs the load through a continuation chain, so disposing the stream always follows the parse,
 * whether it succeeded, failed or was canceled. The outcomes of the parse and of the disposal are
 * then merged into one result for the caller.
 */
namespace Vallavan.Syntax.Xliff;

using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using AsyncSeq = global::FSharp.Control.AsyncSeq;
using AsyncSeqExtensions = global::FSharp.Control.AsyncSeqExtensions;
using Basis;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;

[global::Microsoft.FSharp.Core.RequireQualifiedAccess]
[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Module)]
public static partial class XliffDomParser
{
    /// <summary>
    /// The text comes from XElement.Value, which joins the text of all descendants, so any inline
    /// markup inside the target is flattened into plain text.
    /// </summary>
    public static XliffTarget parseTarget(XElement xtarget) =>
        new
        (
            xtarget.Value ?? "",
            Typex_Xml_Xliff.attrOptional(xtarget.Attribute("state")),
            Typex_Xml_Xliff.attrOptional(xtarget.Attribute("state-qualifier")),
            Typex_Xml_Xliff.attrOptional(xtarget.Attribute("resname"))
        );

    /// <summary>
    /// xml:lang is looked up in the XML namespace, so an unprefixed lang attribute is not read;
    /// priority goes through the integer helper rather than staying a string.
    /// </summary>
    public static XliffNote parseNote(XElement xnote) =>
        new
        (
            xnote.Value ?? "",
            Typex_Xml_Xliff.attrOptional(xnote.Attribute(XNamespace.Xml + "lang")),
            Typex_Xml_Xliff.attrOptionalInt(xnote.Attribute("priority")),
            Typex_Xml_Xliff.attrOptional(xnote.Attribute("from")),
            Typex_Xml_Xliff.attrOptional(xnote.Attribute("annotates"))
        );

    /// <summary>
    /// Notes keep document order, and an empty input yields an empty array rather than null.
    /// </summary>
    public static ImmutableArray<XliffNote> parseNotes(IEnumerable<XElement> xnotes) =>
        xnotes.Select(parseNote).ToImmutableArray();

    public static XliffTranslationUnit parseTranslationUnit(XElement xtransUnit)
    {
        var id = Typex_Xml_Xliff.attrOptional(xtransUnit.Attribute("id")).Value;
        var translate = Typex_Xml_Xliff.attrOptionalBool(xtransUnit.Attribute("translate"));
        // Element returns only the first direct source child, so any further source elements in
        // the unit are ignored.
        var xsource = xtransUnit.Element(XliffTerms.source);
        // If there is no source, we keep it empty. We don't want to enforce the schema
        var source = xsource is null ? new XliffSource(null) : new XliffSource(xsource.Value);
        var xtarget = xtransUnit.Element(XliffTerms.target);
        // A missing target becomes null, which is how an F# option represents None.
        var target = xtarget is null ? null : FSharpOption<XliffTarget>.Some(parseTarget(xtarget));
        // Only direct note children of the unit are collected, in document order.
        var notes = parseNotes(xtransUnit.Elements(XliffTerms.note));
        return new XliffTranslationUnit(id, translate, source, target, notes);
    }

    /// <summary>
    /// Returns null, the None option, when either language filter rejects the file, so callers must
    /// check before using the result.
    /// </summary>
    public static FSharpOption<XliffFile> tryParseFile(XElement xfile, AcceptedLanguages sources, AcceptedLanguages targets)
    {
        var sourceAttr = Typex_Xml_Xliff.attrOptional(xfile.Attribute("source-language"));
        var sourceLang = LanguageTagModule.withDefault(
            LanguageTagModule.DefaultXliffSourceLanguage,
            sourceAttr.IsSome ? new LanguageTag(sourceAttr.Value) : LanguageTagModule.DefaultXliffSourceLanguage);
        // When the attribute is absent, the target language stays ValueNone, and the target filter
        // decides whether such a file is accepted.
        var targetAttr = Typex_Xml_Xliff.attrOptional(xfile.Attribute("target-language"));
        var targetLang = targetAttr.IsSome
            ? FSharpValueOption<LanguageTag>.NewValueSome(new LanguageTag(targetAttr.Value))
            : FSharpValueOption<LanguageTag>.ValueNone;
        // Both filters must accept; the body is parsed only after that, so rejected files never
        // have their units read.
        if (sources.Accepts(sourceLang) && targets.AcceptsOptional(targetLang))
        {
            return FSharpOption<XliffFile>.Some(new XliffFile(
                Typex_Xml_Xliff.attrOptional(xfile.Attribute("original")).Value,
                sourceLang,
                Typex_Xml_Xliff.attrOptional(xfile.Attribute("datatype")).Value,
                targetLang,
                SnapshotHashSet<TranslationNodeId>.Empty,
                parseBody(xfile.Element(XliffTerms.body))));
        }
        return null;
    }

    /// <summary>
    /// Delay makes each start of the returned async do a fresh load, and the async's own
    /// cancellation token is passed to LoadAsync, so canceling the async aborts the XML read. The
    /// stream is neither rewound nor disposed here.
    /// </summary>
    public static FSharpAsync<XliffDocument> loadDocumentFromStreamAsync(Stream xliffStream, AcceptedLanguages sources, AcceptedLanguages targets)
    {
        var builder = ExtraTopLevelOperators.DefaultAsyncBuilder;
        return builder.Delay(FuncConvert.FromFunc((Unit unitVar) =>
            builder.Bind(FSharpAsync.CancellationToken, FuncConvert.FromFunc((CancellationToken cancellationToken) =>
                builder.Bind(
                    FSharpAsync.AwaitTask(XDocument.LoadAsync(xliffStream, LoadOptions.None, cancellationToken)),
                    FuncConvert.FromFunc((XDocument xdoc) =>
                    {
                        var doc = parseDocument(xdoc, sources, targets);
                        return builder.Return(doc);
                    }))))));
    }

    /// <summary>
    /// Nothing is read until the sequence is enumerated, and the whole document is parsed before
    /// the first file is produced; files are then yielded one at a time in document order.
    /// </summary>
    public static IAsyncEnumerable<XliffFile> loadDocumentFilesFromStreamAsync(Stream xliffStream, AcceptedLanguages sources, AcceptedLanguages targets) =>
        AsyncSeq.delay(FuncConvert.FromFunc((Unit unitVar) =>
        {
            var docAsync = loadDocumentFromStreamAsync(xliffStream, sources, targets);
            return AsyncSeqExtensions.asyncSeq.Bind(docAsync, FuncConvert.FromFunc((XliffDocument doc) =>
                AsyncSeqExtensions.asyncSeq.For(doc.Files, FuncConvert.FromFunc((XliffFile f) => AsyncSeq.singleton(f)))));
        }));

    /// <summary>
    /// Every source and target language is accepted, so no file element is filtered out.
    /// </summary>
    public static FSharpAsync<XliffDocument> loadDocumentFromFileAsync(string fileName)
    {
        var builder = ExtraTopLevelOperators.DefaultAsyncBuilder;
        return builder.Delay(FuncConvert.FromFunc((Unit unitVar) =>
        {
            // Opening happens inside Delay, so each run opens its own stream.
            var stream = File.OpenRead(fileName);
            var document = loadDocumentFromStreamAsync(stream, AcceptedLanguages.All, AcceptedLanguages.All);
            // This is the compensation step; it only disposes the stream and returns unit.
            var disposeStream = builder.Delay(FuncConvert.FromFunc((Unit disposeVar) =>
            {
                stream.Dispose();
                return builder.Return<Unit>(null);
            }));
            // Rather than a plain bind, FromContinuations with CreateStartFunction is used so that
            // disposal runs after the load on success, failure and cancellation alike.
            return builder.Delay(FuncConvert.FromFunc((Unit delayVar) =>
                builder.Bind(FSharpAsync.CancellationToken, FuncConvert.FromFunc((CancellationToken ct) =>
                    FSharpAsync.FromContinuations(CreateStartFunction(document, disposeStream, ct))))));
        }));
    }

    /// <summary>
    /// The compensation outcome is checked first. A canceled compensation becomes an error wrapping
    /// the cancellation. A failed compensation replaces the computation's result, except that two
    /// failures are merged: if the parse throws an XmlException and disposal then throws an
    /// IOException, onError receives an AggregateException holding both.
    /// </summary>
    internal static void DispatchCompensationResult<TResult, TError, TCancel, TCompensationError, TCompensationCancel>(
            FSharpChoice<TResult, TError, TCancel> computationResult,
            FSharpChoice<Unit, TCompensationError, TCompensationCancel> compensationResult,
            FSharpFunc<TResult, Unit> onSuccess,
            FSharpFunc<Exception, Unit> onError,
            FSharpFunc<TCancel, Unit> onCancel)
        where TError : Exception
        where TCompensationError : Exception
        where TCompensationCancel : Exception
    {
        switch (compensationResult)
        {
            case FSharpChoice<Unit, TCompensationError, TCompensationCancel>.Choice3Of3 compensationCanceled:
                onError.Invoke(new Exception("Unexpected cancellation.", compensationCanceled.Item));
                return;
            case FSharpChoice<Unit, TCompensationError, TCompensationCancel>.Choice2Of3 compensationFailed:
                if (computationResult is FSharpChoice<TResult, TError, TCancel>.Choice2Of3 computationFailed)
                {
                    onError.Invoke(new AggregateException(computationFailed.Item, compensationFailed.Item));
                }
                else
                {
                    onError.Invoke(compensationFailed.Item);
                }
                return;
        }

        // Reached only when the compensation succeeded, so the computation's own outcome is
        // forwarded unchanged to the matching continuation.
        switch (computationResult)
        {
            case FSharpChoice<TResult, TError, TCancel>.Choice2Of3 failed:
                onError.Invoke(failed.Item);
                return;
            case FSharpChoice<TResult, TError, TCancel>.Choice3Of3 canceled:
                onCancel.Invoke(canceled.Item);
                return;
            case FSharpChoice<TResult, TError, TCancel>.Choice1Of3 succeeded:
                onSuccess.Invoke(succeeded.Item);
                return;
        }
    }

    /// <summary>
    /// Runs the compensation while holding the already-known computation outcome, then passes both
    /// to DispatchCompensationResult from whichever continuation fires.
    /// </summary>
    internal static void StartWithCompensation<TResult, TError, TCancel>(
            FSharpAsync<Unit> compensation,
            FSharpChoice<TResult, TError, TCancel> computationResult,
            FSharpFunc<TResult, Unit> onSuccess,
            FSharpFunc<Exception, Unit> onError,
            FSharpFunc<TCancel, Unit> onCancel)
        where TError : Exception
    {
        // No token is passed, so the compensation is not tied to the caller's token and disposal
        // can still proceed after the caller has canceled.
        FSharpAsync.StartWithContinuations(
            compensation,
            FuncConvert.FromAction((Unit unitVar) =>
                DispatchCompensationResult(computationResult, FSharpChoice<Unit, Exception, Exception>.NewChoice1Of3(null), onSuccess, onError, onCancel)),
            FuncConvert.FromAction((Exception exn) =>
                DispatchCompensationResult(computationResult, FSharpChoice<Unit, Exception, Exception>.NewChoice2Of3(exn), onSuccess, onError, onCancel)),
            FuncConvert.FromAction((OperationCanceledException exn) =>
                DispatchCompensationResult(computationResult, FSharpChoice<Unit, Exception, OperationCanceledException>.NewChoice3Of3(exn), onSuccess, onError, onCancel)),
            null);
    }

    /// <summary>
    /// Builds the function that FromContinuations expects: it receives the caller's three
    /// continuations, starts the computation under the caller's token and routes each of its three
    /// outcomes through StartWithCompensation.
    /// </summary>
    internal static FSharpFunc<Tuple<FSharpFunc<XliffDocument, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>>, Unit> CreateStartFunction(
            FSharpAsync<XliffDocument> computation,
            FSharpAsync<Unit> compensation,
            CancellationToken ct) =>
        FuncConvert.FromAction((Tuple<FSharpFunc<XliffDocument, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>> continuations) =>
        {
            // The continuations arrive as a tuple in success, error, cancel order.
            var (onSuccess, onError, onCancel) = continuations;
            FSharpAsync.StartWithContinuations(
                computation,
                FuncConvert.FromAction((XliffDocument result) =>
                    StartWithCompensation(compensation, FSharpChoice<XliffDocument, Exception, OperationCanceledException>.NewChoice1Of3(result), onSuccess, onError, onCancel)),
                FuncConvert.FromAction((Exception exn) =>
                    StartWithCompensation(compensation, FSharpChoice<XliffDocument, Exception, OperationCanceledException>.NewChoice2Of3(exn), onSuccess, onError, onCancel)),
                FuncConvert.FromAction((OperationCanceledException exn) =>
                    StartWithCompensation(compensation, FSharpChoice<XliffDocument, Exception, OperationCanceledException>.NewChoice3Of3(exn), onSuccess, onError, onCancel)),
                FSharpOption<CancellationToken>.Some(ct));
        });
}
