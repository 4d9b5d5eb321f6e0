/*
 * Reads XLIFF XML forward-only with an XmlReader, and only looks at file elements whose original,
 * source language and target language pass the caller's filters. readTranslationUnits lazily
 * yields translation units whose id matches the prefix and whose target text is not blank, each
 * paired with the accepted file it sits in. loadDocumentMetadataFromStreamAsync makes one pass
 * that collects the accepted files, the ids of units marked translate="yes", the version and the
 * encoding. The file loader decodes LZ4 when the name calls for it and ties the disposal of its
 * streams to the end of the computation.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Linq;
using K4os.Compression.LZ4.Streams;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Basis;

namespace Vallavan.Syntax.Xliff;

[RequireQualifiedAccess]
[CompilationMapping(SourceConstructFlags.Module)]
public static class XliffStreamingParser
{
    // Extracts an XLIFF file part by part from a given stream
    // incl. basic filter functionality

    internal static IEnumerable<XliffTranslationUnitParseResult> readTranslationUnits(XmlReader reader, TranslationSearchOptions options, CancellationToken cancellationToken)
    {
        var idPrefix = options.Originals.PrefixString;
        var xliffFile = null as XliffFile;
        var onNextNode = false;

        // After Skip or XNode.ReadFrom the reader already sits on the next node, so calling Read
        // again would pass over that node unseen; in that case the loop only checks for EOF.
        while (onNextNode ? !reader.EOF : reader.Read())
        {
            onNextNode = false;

            switch (reader.NodeType)
            {
                case XmlNodeType.Element when reader.MatchesElement(XliffTerms.transUnit):
                {
                    cancellationToken.ThrowIfCancellationRequested();

                    var id = reader.GetAttribute("id");
                    // A missing id, or one that does not start with the prefix (compared ignoring
                    // case), makes the reader skip the whole unit subtree unparsed.
                    if (id == null || !id.StartsWith(idPrefix, StringComparison.OrdinalIgnoreCase))
                    {
                        reader.Skip(); onNextNode = true;
                        break;
                    }

                    // ReadFrom consumes the entire element and leaves the reader on the node after
                    // it, hence the flag.
                    var node = XNode.ReadFrom(reader); onNextNode = true;
                    var tu = XliffDomParser.parseTranslationUnit((XElement)node);

                    // Units met before any accepted file element are dropped, and those with no
                    // target are dropped too; a rejected file's units never reach here because its
                    // whole subtree was skipped.
                    if (tu.target is { } target && xliffFile is { } file)
                    {
                        // A target that is empty or only whitespace is treated as untranslated and
                        // not yielded.
                        if (!string.IsNullOrWhiteSpace(target.Value.text))
                        {
                            yield return new XliffTranslationUnitParseResult(tu, file);
                        }
                    }
                    break;
                }

                case XmlNodeType.Element when reader.MatchesElement(XliffTerms.file):
                {
                    var datatype = reader.GetAttribute("datatype");
                    var originalLanguage = LanguageTagModule.withDefault(LanguageTagModule.DefaultXliffSourceLanguage, new LanguageTag(reader.GetAttribute("source-language")));
                    var translationLanguage = LanguageTag.TryOf(reader.GetAttribute("target-language"));

                    var file = new XliffFile(reader.GetAttribute("original"), originalLanguage, datatype, translationLanguage, SnapshotHashSet<TranslationNodeId>.Empty, XliffBody.Unknown);
                    // All three filters must accept, otherwise the file element and everything
                    // inside it is skipped.
                    if (!(options.Formats.Accepts(file.title.AsSpan()) && options.Sources.Accepts(file.sourceLanguage) && options.Targets.AcceptsOptional(file.targetLanguage))) {
                        reader.Skip(); onNextNode = true;
                        break;
                    }

                    // Following units attach to this file until the next accepted file element
                    // replaces it.
                    xliffFile = file;

                    break;
                }

                default: break;
            }
        }
    }

    public static IAsyncEnumerable<XliffTranslationUnitParseResult> parseTranslationUnitsAsync(Stream xliffStream, TranslationSearchOptions options)
    {
        return EnumerateTranslationUnitsAsync(xliffStream, options);
    }

    /// <summary>
    /// The iterator is lazy, so the empty-stream check and the reader creation happen on the first
    /// MoveNextAsync, not at the call; EnumeratorCancellation lets a token given through
    /// WithCancellation reach the loop.
    /// </summary>
    private static async IAsyncEnumerable<XliffTranslationUnitParseResult> EnumerateTranslationUnitsAsync(Stream xliffStream, TranslationSearchOptions options, [EnumeratorCancellation] CancellationToken cancellationToken = default)
    {
        // If casting the input xml throws up, we want to return some developer-friendly exception to check the integrity of the input file.
        if (xliffStream.Length == 0)
            throw new EmptyTranslationStreamException();

        // The reader is disposed when enumeration finishes or the enumerator is disposed early.
        using var reader = XmlReader.Create(xliffStream);
        foreach (var unit in readTranslationUnits(reader, options, cancellationToken))
        {
            yield return unit;
        }
    }

    public static FSharpAsync<XliffDocument> loadDocumentMetadataFromStreamAsync(Stream xliffStream, AcceptedOriginals originals, AcceptedLanguages sources, AcceptedLanguages targets)
    {
        // Delay defers all the work, including the empty check, until the async is started, and
        // repeats it on each start.
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(FSharpFunc<Unit, FSharpAsync<XliffDocument>>.FromConverter(_ =>
        {
            if (xliffStream.Length == 0)
                throw new EmptyTranslationStreamException();

            string xliffVersion = "";
            var files = ImmutableArray.CreateBuilder<XliffFile>(1);
            string? encoding = null;
            var currentFile = null as XliffFile;
            var onNextNode = false;

            using var reader = XmlReader.Create(xliffStream);

            while (onNextNode ? !reader.EOF : reader.Read())
            {
                    onNextNode = false;

                    switch (reader.NodeType)
                    {
                        case XmlNodeType.Element when XName.Get(reader.Name, reader.NamespaceURI) == XliffTerms.transUnit:
                        {
                            // Units outside an accepted file are ignored, and the reader descends
                            // into them normally.
                            if (currentFile is not { } f)
                                break;

                            // A missing translate attribute counts as not required; only "yes",
                            // ignoring case, marks the unit.
                            bool translationRequired = reader.GetAttribute("translate") is { } translate && "yes".Equals(translate, StringComparison.OrdinalIgnoreCase);

                            if (translationRequired)
                            {
                                var id = reader.GetAttribute("id");
                                // Only the first node of the id is stored; the result of Add is
                                // unused, and the subtree is skipped since nothing inside it is
                                // needed.
                                var __added = f.translatables.Add(TranslationIdParser.parseFirstNode(id));
                                reader.Skip(); onNextNode = true;
                                break;
                            };
                            
                            break;
                        }

                        case XmlNodeType.Element when XName.Get(reader.Name, reader.NamespaceURI) == XliffTerms.file:
                        {
                            var datatype = reader.GetAttribute("datatype");
                            var originalLanguage = LanguageTagModule.withDefault(LanguageTagModule.DefaultXliffSourceLanguage, new LanguageTag(reader.GetAttribute("source-language")));
                            var translationLanguage = LanguageTag.TryOf(reader.GetAttribute("target-language"));

                            // Each accepted file gets its own new set, which the unit case fills
                            // while this file is current.
                            var file = new XliffFile(reader.GetAttribute("original"), originalLanguage, datatype, translationLanguage, new SnapshotHashSet<TranslationNodeId>(FSharpOption<IEqualityComparer<TranslationNodeId>>.None), XliffBody.Unknown);
                            if (!(originals.Accepts(file.title.AsSpan()) && sources.Accepts(file.sourceLanguage) && targets.AcceptsOptional(file.targetLanguage))) {
                                reader.Skip(); onNextNode = true;
                                break;
                            }

                            currentFile = file;
                            files.Add(file);

                            break;
                        }

                        case XmlNodeType.Element when XName.Get(reader.Name, reader.NamespaceURI) == XliffTerms.xliff:
                        {
                            // GetAttribute returns null when the root has no version, replacing
                            // the empty default.
                            xliffVersion = reader.GetAttribute("version");
                            break;
                        }

                        case XmlNodeType.XmlDeclaration:
                        {
                            // The XML declaration's pseudo-attributes are readable through
                            // GetAttribute, so encoding stays null without a declaration.
                            encoding = reader.GetAttribute("encoding");
                            break;
                        }

                        default: break;
                    }
            }

            foreach (var file in files)
            {
                // Each set is snapshotted only after the whole stream is read, so every unit has
                // been added first.
                file.translatables.Snapshot();
            }

            var document = new XliffDocument(xliffVersion, encoding, files.ToImmutable());
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Return(document);
        }));
    }

    public static FSharpAsync<XliffDocument> loadDocumentMetadataFromFileAsync(string fileName, AcceptedLanguages sources, AcceptedLanguages targets)
    {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(FSharpFunc<Unit, FSharpAsync<XliffDocument>>.FromConverter(_ =>
        {
            // The file is opened inside Delay, so each run opens its own stream.
            var rawStream = File.OpenRead(fileName);
            var originals = AcceptedOriginals.All;

            FSharpAsync<XliffDocument> source;
            // A case-sensitive suffix check: "x.LZ4" is read as plain XML.
            if (fileName.EndsWith(".lz4"))
            {
                var resource = LZ4Stream.Decode(rawStream);
                // The decoder wrapper is disposed when the inner computation ends, before the
                // outer wrapper disposes the raw file stream.
                source = DisposeAfterAsync(loadDocumentMetadataFromStreamAsync(resource, originals, sources, targets), resource);
            }
            else
            {
                source = loadDocumentMetadataFromStreamAsync(rawStream, originals, sources, targets);
            }

            return DisposeAfterAsync(source, rawStream);
        }));
    }

    /// <summary>
    /// Matches when reader.Name equals the local name and the namespace URI equals the name's
    /// namespace.
    /// </summary>
    internal static bool MatchesElement(this XmlReader reader, XName name)
    {
        return reader.Name == name.LocalName && reader.NamespaceURI == name.NamespaceName;
    }

    /// <summary>
    /// Reads the ambient F# cancellation token and runs the computation as a task under it, so
    /// disposal follows completion, failure or cancellation.
    /// </summary>
    private static FSharpAsync<XliffDocument> DisposeAfterAsync(FSharpAsync<XliffDocument> computation, IAsyncDisposable resource)
    {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(
            FSharpAsync.CancellationToken,
            FSharpFunc<CancellationToken, FSharpAsync<XliffDocument>>.FromConverter(ct =>
                FSharpAsync.AwaitTask(RunAndDisposeAsync(computation, resource, ct))));
    }

    private static async Task<XliffDocument> RunAndDisposeAsync(FSharpAsync<XliffDocument> computation, IAsyncDisposable resource, CancellationToken ct)
    {
        XliffDocument result = default!;
        Exception? failure = null;
        OperationCanceledException? cancellation = null;

        try
        {
            // Exceptions are stored instead of thrown so the resource is still disposed whatever
            // happens.
            result = await FSharpAsync.StartAsTask(computation, null, FSharpOption<CancellationToken>.Some(ct));
        }
        catch (OperationCanceledException exn)
        {
            cancellation = exn;
        }
        catch (Exception exn)
        {
            failure = exn;
        }

        try
        {
            await resource.DisposeAsync();
        }
        catch (OperationCanceledException cancelException)
        {
            // A cancellation while disposing is wrapped in a plain Exception, not passed on as
            // cancellation.
            throw new Exception("Unexpected cancellation.", cancelException);
        }
        catch (Exception compException) when (failure != null)
        {
            // When both the computation and the disposal fail, both are raised together; a
            // disposal failure after success or cancellation propagates unchanged.
            throw new AggregateException(failure, compException);
        }

        // Capture().Throw() rethrows with the original stack trace; a failure takes precedence
        // over a cancellation.
        if (failure != null)
            ExceptionDispatchInfo.Capture(failure).Throw();
        if (cancellation != null)
            ExceptionDispatchInfo.Capture(cancellation).Throw();

        // Reached only when the computation completed and disposal succeeded.
        return result;
    }
}
