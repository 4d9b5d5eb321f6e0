/*
 * Runs a text search over workspace objects as a two-stage producer/consumer pipeline. Candidate
 * objects are picked by the scope filter, ordered by object type and reference id, and reported to
 * the sink. A scan stage then loads each object's source in parallel, turns matching lines into
 * line links and writes one block per object into an unbounded channel. A resolve stage drains
 * that channel in parallel, resolves link context and emits links to the sink. TextQueryState is
 * shared by both stages: its matched-line counter and exhausted flag cap output at maxLines, and
 * its searched-object counter tracks progress.
 */
using System.Collections.Immutable;
using System.Diagnostics;
using System.Threading.Channels;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Basis;
using Vallavan.Basis.Net;
using Vallavan.Index.Symbol;
using Vallavan.Semantics;
using Vallavan.Syntax;
using Vallavan.Workspace;
using Telemetry;

namespace Vallavan.Services.WorkspaceQuery;

[RequireQualifiedAccess]
internal static class TextQueryPipeline
{
    internal static int scanParallelism => TextQueryRuntime.ConcurrencyLimit;
    internal static int resolveParallelism => TextQueryRuntime.PartitionWidth;
    /// <summary>
    /// Orders by the tuple (object type, reference id), so objects group by type and then by
    /// number. References whose ReferenceId gives 0 compare as 0 within their type.
    /// </summary>
    internal static IImmutableList<int> sortObjects(WorkspaceSymbolIndex symbols, IEnumerable<int> objects) =>
        SeqModule.SortBy(FuncConvert.FromFunc<int, Tuple<int, int>>(obj =>
        {
            var alObjectRef = symbols.Object(obj).QualifiedNameReference;
            ObjectType objectType = alObjectRef.Object.Type;
            int alObjectSymbol = ReferenceId(alObjectRef.Object);
            return new Tuple<int, int>((int)objectType, alObjectSymbol);
        }), objects).ToImmutableList();
    internal static async Task<TextQuerySourceCodeBlockInfo> loadObjectSourceAsync(
            WorkspaceSymbolIndex symbols, int objectRef)
    {
        var includedSourceFile = await FSharpAsync.StartImmediateAsTask(Typex_WorkspaceSymbolIndex.LoadObjectSourceAsync(symbols, objectRef), null);
        var compilationUnit = symbols.CompilationUnit(objectRef);
        string source = await FSharpAsync.StartImmediateAsTask(includedSourceFile.Source.ReadTextAsync(), null);

        var sourceFragment = new SourceCodeFragment(source, new StringRange(0, source.Length), 0);
        return new TextQuerySourceCodeBlockInfo(compilationUnit, objectRef, sourceFragment);
    }
    internal static TextQueryFlatLinksBlockInfo scanSourceForLinks(
            WorkspaceSymbolIndex symbols, Func<string, bool> isPatternMatch,
            int maxLineCount, TextQueryState state, CancellationToken ct,
            TextQuerySourceCodeBlockInfo input)
    {
        var fragment = input.fragment;
        int absoluteLineNumber = fragment.startLineNo;
        var linkList = new List<Link>();
        // SeqModule.Find throws if no object in the unit resolves to refId. The exception reaches
        // the scan stage's catch, where it is logged and rethrown.
        var alObject = SeqModule.Find(
            FuncConvert.FromFunc<AlObjectInfo, bool>(x => symbols.ContextFreeObjectSymbol(new QualifiedObjectReference(input.unitInfo.ModuleId, x.NameReference)) == input.refId),
            input.unitInfo.AlObjects);
        // This offset of the object within its unit turns fragment-relative indices into unit
        // offsets for the skipped-code check.
        var alObjectOffset = alObject.StartPosition.StartIndex;
        // The flag is read before scanning, so a block is marked exhausted only if the cap was
        // already reached before this object started. The resolve stage then skips context search
        // for that block.
        bool wasExhaustedBefore = System.Threading.Volatile.Read(ref state.Exhausted) != 0;
        foreach (var line in fragment.Lines)
        {
            ct.ThrowIfCancellationRequested();
            if (!isPatternMatch(line.lineText))
            {
                absoluteLineNumber++;
                continue;
            }
            // The shared counter keeps counting past the cap. With maxLineCount 100, the 101st
            // match sets Exhausted and is dropped, which is why the total is clamped later.
            int lineCount = Interlocked.Increment(ref state.LineCount);
            if (lineCount > maxLineCount)
            {
                Volatile.Write(ref state.Exhausted, 1);
                absoluteLineNumber++;
                continue;
            }
            // The loop stops one character short of the end, so an all-whitespace line such as
            // three spaces keeps its last character. An empty line skips the loop.
            int leadingWsCount = 0;
            // void lines can be empty string
            while (leadingWsCount < line.lineText.Length - 1 && char.IsWhiteSpace(line.lineText[leadingWsCount]))
            {
                leadingWsCount++;
            }
            // Example: fragment start 0, line start 40 and four leading spaces give 44; a
            // 20-character line then ends at 60.
            int startIndex = fragment.fragmentRange.StartIndex + line.startIndex + leadingWsCount;
            int endIndex = startIndex + line.lineText.Length - leadingWsCount;
            bool containsComment = HasSkippedCodeOverlap(alObjectOffset, startIndex, endIndex, input.unitInfo.SkippedCode);
            var qref = symbols.Object(input.refId).QualifiedNameReference;
            var linkInfo = LinkInfo.Create(qref, Link.NewCodeLineLink(startIndex), null, null);
            // The LinkInfo is rebuilt to attach the line number, the comment flag and the raw line
            // text.
            linkList.Add(Link.NewExternalReferenceLink(new LinkInfo(
                linkInfo.Object,
                linkInfo.Local,
                linkInfo.Resolution,
                linkInfo.View,
                linkInfo.ShowInBaseObject,
                linkInfo.ShownIn,
                FSharpValueOption<int>.NewValueSome(absoluteLineNumber),
                FSharpValueOption<bool>.NewValueSome(containsComment),
                FSharpValueOption<string>.NewValueSome(line.lineText))));
            absoluteLineNumber++;
        }
        return new TextQueryFlatLinksBlockInfo(input.unitInfo, input.refId, SeqModule.ToList(linkList), wasExhaustedBefore);
    }
    internal static async Task runAsync(
            TextQueryOptions options, TextQueryProgressSink sink, string descriptor, Func<string, bool> isPatternMatch, TextQueryState state, CancellationToken ct)
    {
        var logger = options.diagLogger;
        var symbols = options.symbolIndex;
        ct.ThrowIfCancellationRequested();
        var objects = symbols.ObjectSymbols;
        // A set removes duplicates, so an object listed twice is scanned once.
        var candidateObjects = ImmutableHashSet.ToImmutableHashSet(SeqModule.Filter(options.scopeFilter, objects));
        logger.Debug("{descriptor:l} found {count} candidate objects", descriptor, candidateObjects.Count);
        ct.ThrowIfCancellationRequested();
        var sortedCandidateObjects = sortObjects(symbols, candidateObjects);
        logger.Debug("{descriptor:l} sorted {count} candidate objects", descriptor, sortedCandidateObjects.Count);
        ct.ThrowIfCancellationRequested();
        // Several objects can share a compilation unit, so this count can be smaller than the
        // object count.
        var candidateCompilationUnits = ImmutableHashSet.ToImmutableHashSet(SeqModule.Map(FuncConvert.FromFunc<int, CompilationUnitInfo>(symbols.CompilationUnit), sortedCandidateObjects));
        logger.Debug("{descriptor:l} established {count} candidate compilation units", descriptor, candidateCompilationUnits.Count);
        // The sink receives the candidates before any scanning begins.
        sink.setCandidatesFn.Invoke(
            new Tuple<IImmutableSet<int>, IImmutableList<int>, IImmutableSet<CompilationUnitInfo>>(
                candidateObjects, sortedCandidateObjects, candidateCompilationUnits));

        ct.ThrowIfCancellationRequested();
        // The channel is unbounded, so scanners never wait on slower resolvers.
        var channel = System.Threading.Channels.Channel.CreateUnbounded<TextQueryFlatLinksBlockInfo>(new UnboundedChannelOptions { SingleReader = false, SingleWriter = false });
        var writer = channel.Writer;
        var reader = channel.Reader;
        var scanTask = Task.Run(async () =>
        {
            try
            {
                await Parallel.ForEachAsync(sortedCandidateObjects,
                        new ParallelOptions
                        {
                            MaxDegreeOfParallelism = scanParallelism,
                            CancellationToken = ct,
                            TaskScheduler = PrismTaskScheduler.Instance
                        },
                        async (objectRef, _) =>
                        {
                            TextQuerySourceCodeBlockInfo batch;
                            try
                            {
                                batch = await loadObjectSourceAsync(symbols, objectRef);
                                var flatBlock = scanSourceForLinks(symbols, isPatternMatch, options.maxLines, state, ct, batch);
                                await writer.WriteAsync(flatBlock, ct);
                            }
                            catch (OperationCanceledException)
                            {
                                throw;
                            }
                            catch (Exception e)
                            {
                                var objectInfo = symbols.Object(objectRef).QualifiedNameReference.Object;
                                logger.Error(e, "{descriptor:l} scan failed for object {Object}", descriptor, objectInfo.Type + " " + objectInfo.Reference);
                                // Rethrowing makes Parallel.ForEachAsync stop the remaining
                                // iterations and fail the scan task.
                                throw;
                            }
                        });
            }
            finally
            {
                // Completing the writer in finally lets ReadAllAsync finish, so the resolve stage
                // ends even after a failed or cancelled scan.
                writer.Complete();
            }
            // The total is set only after a successful scan and is clamped because the counter
            // overshoots the cap.
            var emittedLines = Math.Min(Volatile.Read(ref state.LineCount), options.maxLines);
            sink.setTotalFn.Invoke((uint)emittedLines);
        });

        var resolveTask = Task.Run(async () =>
        {
            // Blocks are resolved as they arrive, while scanning is still running.
            await Parallel.ForEachAsync(
                reader.ReadAllAsync(ct),
                new ParallelOptions
                {
                    MaxDegreeOfParallelism = resolveParallelism,
                    CancellationToken = ct,
                    TaskScheduler = PrismTaskScheduler.Instance,
                },
                async (TextQueryFlatLinksBlockInfo batch, CancellationToken _) =>
                {
                    await resolveAndEmitAsync(options, sink, logger, descriptor, state, batch);
                });
        });
        // Waits for both stages and surfaces an exception from either.
        await Task.WhenAll(scanTask, resolveTask);
        logger.Debug("{descriptor:l} pipeline completed", descriptor);
    }

    internal static async Task resolveAndEmitAsync(
        TextQueryOptions options, TextQueryProgressSink sink, Serilog.ILogger logger, string descriptor, TextQueryState state,
        TextQueryFlatLinksBlockInfo input)
    {
        try
        {
            // Blocks that are exhausted or empty skip context search. Both branches add the
            // block's link count, so progress counts every block's links.
            if (!input.exhaustedFlag && !ListModule.IsEmpty(input.linkList))
            {
                var itemInfo = await FSharpAsync.StartImmediateAsTask(options.symbolIndex.WorkspaceObject(input.refId), null);
                var searchOptions = new LinkContextSearchOptions(
                    input.linkList,
                    options.symbolIndex.ModuleId(input.refId),
                    itemInfo.Item,
                    input.refId,
                    options.symbolIndex,
                    logger);
                sink.incrementFn.Invoke((uint)input.linkList.Length);
                foreach (var link in LinkContextSearch.links(searchOptions))
                {
                    // This checks options.cancelToken rather than the pipeline token. Once it is
                    // cancelled, the loop keeps enumerating but emits nothing more.
                    if (options.cancelToken.IsCancellationRequested)
                        continue;

                    sink.emitLinkFn.Invoke(link);
                }
            }
            else
            {
                sink.incrementFn.Invoke((uint)input.linkList.Length);
            }
        }
        catch (Exception ex)
        {
            var obj = options.symbolIndex.Object(input.refId).QualifiedNameReference.Object;
            logger.Error(ex, "{descriptor:l} resolve/emit failed for object {Object}", descriptor, obj.Type + " " + obj.Reference);
        }
        // The object is counted as searched whether resolution succeeded or failed.
        Interlocked.Increment(ref state.SearchedObjectCount);
    }

    internal static int ReferenceId(ObjectReference oref)
    {
        var reference = oref.Reference;
        // A reference with tag 1 has no numeric id and maps to 0.
        if (reference.Tag == 1)
            return 0;
        return reference.id;
    }

    internal static bool HasSkippedCodeOverlap(int alObjectOffset, int startIndex, int endIndex, FSharpList<SkippedCode> list)
    {
        foreach (var skippedCode in list)
        {
            // Only the two endpoints are tested, each shifted by the object offset into unit
            // coordinates. Skipped code lying strictly inside the line is not detected.
            if (skippedCode.ContainsOffset(startIndex + alObjectOffset) || skippedCode.ContainsOffset(endIndex + alObjectOffset))
                return true;
        }
        return false;
    }
}
