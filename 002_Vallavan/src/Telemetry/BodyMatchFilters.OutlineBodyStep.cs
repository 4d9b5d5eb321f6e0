/*
 * Starts an outline request by resolving the object address; if the address names nothing, the
 * task ends at once with the resolver's error. Otherwise it builds the outline closure with the
 * paging, the summary flag and one message list that every later step shares. When
 * preprocessor-skipped regions overlap the object, their line ranges are read first and reported
 * as an advisory, and then the same outline closure runs. Each await (outline query, body filter,
 * graph insights) goes through awaitThen or a small state machine, which either continues at once
 * or leaves an awaiter for AsyncResumptionInfo to hook. The last step renders the paged trees and
 * returns the text together with every message gathered along the way.
 */
using System;
using System.Collections.Frozen;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using Vallavan.Services.ModelContextProtocol.Data;
using Vallavan.Services.ModelContextProtocol.Tools;
using Vallavan.Services.WorkspaceQuery;
using OutlineResult = Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult>;
using TreesAndNote = System.Tuple<Microsoft.FSharp.Collections.FSharpList<Vallavan.Services.WorkspaceQuery.OutlineTree>, Microsoft.FSharp.Core.FSharpOption<string>>;
using ProcedureInsights = Microsoft.FSharp.Core.FSharpOption<System.Collections.Frozen.FrozenDictionary<int, Vallavan.Services.WorkspaceQuery.ProcedureInsightMetrics>>;

namespace Telemetry
{
    using OutlineStateData = IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<OutlineResult, AsyncTaskMethodBuilder<OutlineResult>>;
    using OutlineStateMachine = ResumableStateMachine<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<OutlineResult, AsyncTaskMethodBuilder<OutlineResult>>>;
    using OutlineCode = ResumableCode<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<OutlineResult, AsyncTaskMethodBuilder<OutlineResult>>, OutlineResult>;

    /// <summary>
    /// The steps of the search_object_outline task that first run when the request starts: object
    /// resolution, the awaits of the outline query, the body filter and the graph insights, and the
    /// final rendering.
    /// </summary>
    internal static partial class BodyMatchFilters
    {
        /// <summary>
        /// Resolves the requested object; an address that names nothing ends the task with the
        /// resolver's error. Otherwise the paging (pages of 200 by default), the summary flag and the
        /// shared message list are fixed and the outline proper runs.
        /// </summary>
        [Serializable]
        internal sealed class OutlineBodyStep : FSharpFunc<Unit, OutlineCode>
        {
            /// <summary>
            /// Set only by the constructor and read once in Invoke; tool.symbols provides both the
            /// resolver's index and the object node.
            /// </summary>
            public SearchObjectOutlineTool tool;
            public OutlineMcpData.Request request;
            public CancellationToken ct;

            internal OutlineBodyStep(SearchObjectOutlineTool tool, OutlineMcpData.Request request, CancellationToken ct)
            {
                this.tool = tool;
                this.request = request;
                this.ct = ct;
            }

            public override OutlineCode Invoke(Unit unitVar)
            {
                // resolveSymbol returns a result value, and the error case carries a pair whose
                // two items are passed to failureWithOpt in swapped order (second item first).
                var resolved = Vallavan.Services.ModelContextProtocol.Tools.McpObjectAddress.resolveSymbol(request.objectAddress, tool.symbols);
                if (resolved.IsError)
                {
                    var error = McpErrorModule.failureWithOpt<OutlineMcpData.AlOutlineResult>(resolved.ErrorValue.Item2, resolved.ErrorValue.Item1);
                    // The failure becomes the task's result through OutlineResultAssigner, so no
                    // outline, file read or message work follows.
                    return new OutlineCode(new OutlineResultAssigner(error).Invoke);
                }
                // This integer symbol is the key for every later index lookup, including the base
                // object, the id and the graph metrics.
                int objectSymbol = resolved.ResultValue;
                var node = tool.symbols.Object(objectSymbol);
                var paging = McpPagination.resolveWith(200, request.paging);
                // output is an F# option, so a missing output makes format null and the request is
                // treated as a full outline, not a summary.
                var format = request.output?.Value.format;
                bool isSummary = format != null && format.Value == McpOutlineFormat.Summary;
                // The kind is converted through int, so the outline kind relies on McpObjectKind
                // sharing numeric values with the node's ObjectType. The new message list is the
                // one that advisories and warnings are appended to and that is finally returned.
                var outline = new OutlineClosure(tool, request, ct, objectSymbol, (McpObjectKind)(int)node.ObjectType, node.Name, paging, isSummary, new List<string>());
                // Null here means the object could not be located or no skipped region overlaps
                // it; in both cases the outline runs straight away without a file read.
                var regions = inactiveRegions(tool.symbols, objectSymbol);
                if (regions is null)
                    return outline.Invoke(null);
                // The skipped regions are offsets; their lines come from the object's file.
                var read = BodyScan.tryReadInactiveLineRangesAsync(tool.symbols.FileProvider, regions.Item1, regions.Item2, ct);
                // The read's awaiter is wrapped in AwaitStep, and InactiveLinesAdvisory appends
                // its message before invoking the same outline closure, so both paths converge on
                // one outline run.
                return new OutlineCode(new AwaitStep(read.GetAwaiter(), new InactiveLinesAdvisory(outline)).Invoke);
            }

            /// <summary>
            /// The file of the object and the preprocessor-skipped regions of its compilation unit
            /// that overlap the object; null when there are none.
            /// </summary>
            static Tuple<Vallavan.FileSystem.FileName, FSharpList<Tuple<int, int>>> inactiveRegions(Vallavan.Index.Symbol.WorkspaceSymbolIndex symbols, int objectSymbol)
            {
                // A null result means the index holds no located object for this symbol, which
                // skips the advisory entirely.
                var located = symbols.TryAlObject(objectSymbol);
                if (located is null)
                    return null;
                var (unit, info) = located.Value;
                // Both bounds are character offsets into the object's file and are used as an
                // inclusive span.
                int start = info.StartPosition.StartIndex, stop = info.StopPosition.StopIndex;
                var overlapping = new List<Tuple<int, int>>();
                foreach (var skipped in unit.SkippedCode)
                    if (skipped.Item.StartOffset <= stop && skipped.Item.EndOffset >= start)
                        overlapping.Add(new Tuple<int, int>(skipped.Item.StartOffset, skipped.Item.EndOffset));
                // An empty result becomes null rather than an empty list, so the caller can skip
                // the file read altogether; the file name comes from the object's file stamp path.
                return overlapping.Count == 0 ? null : new(Vallavan.FileSystem.FileName.NewFile(info.Filestamp.Path), ListModule.OfSeq(overlapping));
            }
        }

        /// <summary>
        /// Reports the lines (1-based) that sit in preprocessor-inactive branches, whose
        /// declarations the outline cannot show, then runs the outline.
        /// </summary>
        [Serializable]
        internal sealed class InactiveLinesAdvisory : FSharpFunc<FSharpValueOption<FSharpList<Tuple<int, int>>>, OutlineCode>
        {
            /// <summary>
            /// This is the closure built in OutlineBodyStep, so its messages field is the shared
            /// list.
            /// </summary>
            public OutlineClosure outline;

            internal InactiveLinesAdvisory(OutlineClosure outline)
            {
                this.outline = outline;
            }

            public override OutlineCode Invoke(FSharpValueOption<FSharpList<Tuple<int, int>>> lines)
            {
                // A failed or empty read (ValueNone, or Some with no ranges) adds no message, and
                // the outline still runs.
                if (lines.IsSome && !lines.Item.IsEmpty)
                {
                    // The ranges arrive 0-based and both ends are shifted by one before
                    // RangeFormatter renders them; for example (9, 11) is formatted as the pair
                    // (10, 12), and the formatted ranges are joined with commas.
                    var ranges = string.Join(", ", lines.Item.Select(r => RangeFormatter.Instance.Invoke(new Tuple<int, int>(r.Item1 + 1, r.Item2 + 1))));
                    // Because this is appended before the outline runs, this advisory always comes
                    // before any message added by later steps.
                    outline.messages.Add("Lines " + ranges + " of this object are in preprocessor-inactive branches; declarations there are absent from the outline.");
                }
                // null is passed as the Unit argument.
                return outline.Invoke(null);
            }
        }

        /// <summary>
        /// Continues with the finished outline query: each extension that could not be merged is
        /// reported, then the trees go through the selection clauses.
        /// </summary>
        [Serializable]
        internal sealed class OutlineResultHandler : FSharpFunc<OutlineQueryResult, OutlineCode>
        {
            /// <summary>
            /// These fields are handed on unchanged to SearchObjectOutlineClosure, together with
            /// the trees from the query result.
            /// </summary>
            public SearchObjectOutlineTool tool;
            public CancellationToken ct;
            public int objectSymbol;
            public McpObjectKind mcpObjectKind;
            public string objectName;
            public PageRange<int, int> paging;
            public bool isSummary;
            public List<string> messages;
            public FSharpList<CompiledClause> clauses;

            internal OutlineResultHandler(SearchObjectOutlineTool tool, CancellationToken ct, int objectSymbol, McpObjectKind mcpObjectKind, string objectName, PageRange<int, int> paging, bool isSummary, List<string> messages, FSharpList<CompiledClause> clauses)
            {
                this.tool = tool;
                this.ct = ct;
                this.objectSymbol = objectSymbol;
                this.mcpObjectKind = mcpObjectKind;
                this.objectName = objectName;
                this.paging = paging;
                this.isSummary = isSummary;
                this.messages = messages;
                this.clauses = clauses;
            }

            public override OutlineCode Invoke(OutlineQueryResult result)
            {
                // Skipped extensions do not end the request; each one adds one message naming the
                // extension object through symbols.Name and quoting its error message.
                foreach (var skipped in result.SkippedExtensions)
                {
                    messages.Add("Extension object " + tool.symbols.Name(skipped.Object) + " was left out of the outline: " + skipped.Error.Message);
                }
                // Only result.Trees goes forward; the selection clauses are applied by
                // SearchObjectOutlineClosure.
                return new SearchObjectOutlineClosure(tool, ct, objectSymbol, mcpObjectKind, objectName, paging, isSummary, messages, clauses, result.Trees).Invoke(null);
            }
        }

        /// <summary>
        /// Awaits a task on the outline state machine, checking cancellation first; a finished task
        /// continues at once, otherwise the awaiter is stored and the machine suspends.
        /// </summary>
        internal static bool awaitThen<T>(ref OutlineStateMachine sm, TaskAwaiter<T> awaiter, FSharpFunc<T, OutlineCode> continuation)
        {
            // Cancellation is checked before every await. The exception it throws is caught in
            // AsyncResumptionInfo.MoveNext and faults the task.
            sm.Data.CancellationToken.ThrowIfCancellationRequested();
            // The awaiter is boxed in a ref cell so that the resumption lambda reads the same
            // awaiter later, after the machine has been suspended and moved again.
            var cell = new FSharpRef<TaskAwaiter<T>>(awaiter);
            // GetResult rethrows a failure of the awaited task, and the continuation's code then
            // runs on the same state machine, with its return value telling whether the whole code
            // finished.
            var resume = new ResumptionFunc<OutlineStateData>((ref OutlineStateMachine m) => continuation.Invoke(cell.contents.GetResult()).Invoke(ref m));
            if (cell.contents.IsCompleted)
            {
                // When the task has already completed, the continuation runs synchronously and its
                // true or false result is returned as is.
                return resume.Invoke(ref sm);
            }
            // The awaiter is stored as plain data; MoveNext hooks it only if it implements
            // ICriticalNotifyCompletion, which TaskAwaiter does. The resumption function is
            // replaced so that the next MoveNext runs the continuation.
            sm.ResumptionDynamicInfo.ResumptionData = cell.contents;
            sm.ResumptionDynamicInfo.ResumptionFunc = resume;
            // false tells the driver that the code has not finished and must wait for the stored
            // awaiter.
            return false;
        }

        /// <summary>
        /// Holds the outline query's awaiter and its continuation until the state machine invokes
        /// this step.
        /// </summary>
        [Serializable]
        internal sealed class OutlineAwaitStep
        {
            public TaskAwaiter<OutlineQueryResult> awaiter;
            public FSharpFunc<OutlineQueryResult, OutlineCode> continuation;

            public OutlineAwaitStep(TaskAwaiter<OutlineQueryResult> awaiter, FSharpFunc<OutlineQueryResult, OutlineCode> continuation)
            {
                this.awaiter = awaiter;
                this.continuation = continuation;
            }

            internal bool Invoke(ref OutlineStateMachine sm) => awaitThen(ref sm, awaiter, continuation);
        }

        /// <summary>
        /// Same as OutlineAwaitStep, but for the graph-insights task, whose result may be None.
        /// </summary>
        [Serializable]
        internal sealed class AwaitResumeStep
        {
            public TaskAwaiter<ProcedureInsights> awaiter;
            public FSharpFunc<ProcedureInsights, OutlineCode> continuation;

            public AwaitResumeStep(TaskAwaiter<ProcedureInsights> awaiter, FSharpFunc<ProcedureInsights, OutlineCode> continuation)
            {
                this.awaiter = awaiter;
                this.continuation = continuation;
            }

            internal bool Invoke(ref OutlineStateMachine sm) => awaitThen(ref sm, awaiter, continuation);
        }

        /// <summary>
        /// Drives the outline state machine: runs the current resumption, completes the task with
        /// the stored result, or hooks the awaiter a suspended step left behind.
        /// </summary>
        [Serializable]
        internal sealed class AsyncResumptionInfo : ResumptionDynamicInfo<OutlineStateData>
        {
            public AsyncResumptionInfo(ResumptionFunc<OutlineStateData> initial) : base(initial)
            {
            }

            public override void MoveNext(ref OutlineStateMachine sm)
            {
                try
                {
                    // Clearing the data first ensures that a step which returns false without
                    // awaiting does not cause an awaiter from an earlier suspension to be hooked
                    // again.
                    sm.ResumptionDynamicInfo.ResumptionData = null;
                    // true means the code ran to its end, and the result left in sm.Data.Result
                    // completes the task.
                    if (ResumptionFunc.Invoke(ref sm))
                    {
                        sm.Data.MethodBuilder.SetResult(sm.Data.Result);
                    }
                    else if (sm.ResumptionDynamicInfo.ResumptionData is ICriticalNotifyCompletion awaiter)
                    {
                        // This registers the machine to be moved again when the awaiter completes;
                        // at that point ResumptionFunc is the one awaitThen stored, so execution
                        // continues at the continuation.
                        sm.Data.MethodBuilder.AwaitUnsafeOnCompleted(ref awaiter, ref sm);
                    }
                }
                catch (Exception e)
                {
                    // Any exception, including cancellation and failures rethrown by GetResult,
                    // faults the task instead of escaping MoveNext.
                    sm.Data.MethodBuilder.SetException(e);
                }
            }

            public override void SetStateMachine(ref OutlineStateMachine sm, IAsyncStateMachine state)
            {
                sm.Data.MethodBuilder.SetStateMachine(state);
            }
        }

        /// <summary>
        /// Runs the body filter of the clauses that have one over the already filtered trees.
        /// </summary>
        internal struct BodyFilterStateMachine : IAsyncStateMachine
        {
            public SearchObjectOutlineTool tool;
            public CancellationToken ct;
            public int objectSymbol;
            public FSharpList<CompiledClause> compiledClauses;
            public FSharpList<OutlineTree> filteredTrees;
            public FSharpList<CompiledClause> clausesWithBody;
            public IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<TreesAndNote, AsyncTaskMethodBuilder<TreesAndNote>> Data;
            private TaskAwaiter<TreesAndNote> awaiter;
            private bool started;

            public void MoveNext()
            {
                try
                {
                    // started separates the first call from a resumption; on resumption the stored
                    // awaiter has completed, and only its result is read below.
                    if (!started)
                    {
                        started = true;
                        // Both the full compiled clause list and the subset that has body filters
                        // are passed, along with the trees that already passed the selection
                        // clauses.
                        awaiter = applyBodyFilterFilteringAsync(tool, objectSymbol, compiledClauses, clausesWithBody, filteredTrees, ct).GetAwaiter();
                        if (!awaiter.IsCompleted)
                        {
                            // This suspends; the builder calls MoveNext again when the task
                            // completes, and that call falls through to SetResult.
                            Data.MethodBuilder.AwaitUnsafeOnCompleted(ref awaiter, ref this);
                            return;
                        }
                    }
                    // GetResult rethrows a failure of the body filter, which the catch turns into
                    // a faulted task.
                    Data.MethodBuilder.SetResult(awaiter.GetResult());
                }
                catch (Exception e)
                {
                    Data.MethodBuilder.SetException(e);
                }
            }

            public void SetStateMachine(IAsyncStateMachine stateMachine) => Data.MethodBuilder.SetStateMachine(stateMachine);
        }

        /// <summary>
        /// Loads the per-procedure graph metrics of the object (None when the graph is unavailable).
        /// </summary>
        internal struct InsightsStateMachine : IAsyncStateMachine
        {
            public SearchObjectOutlineTool Tool;
            public CancellationToken ct;
            public int objectSymbol;
            public IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<ProcedureInsights, AsyncTaskMethodBuilder<ProcedureInsights>> Data;
            private TaskAwaiter<ProcedureInsights> awaiter;
            private bool started;

            public void MoveNext()
            {
                try
                {
                    if (!started)
                    {
                        started = true;
                        // The loader's None (graph unavailable) passes through as a normal result,
                        // not as an error.
                        awaiter = SearchObjectOutlineTool.loadGraphMetricsAsync(Tool, objectSymbol, ct).GetAwaiter();
                        if (!awaiter.IsCompleted)
                        {
                            Data.MethodBuilder.AwaitUnsafeOnCompleted(ref awaiter, ref this);
                            return;
                        }
                    }
                    // The metrics are reached either synchronously or on the resumed call, and
                    // GetResult rethrows a load failure into the catch below.
                    Data.MethodBuilder.SetResult(awaiter.GetResult());
                }
                catch (Exception e)
                {
                    Data.MethodBuilder.SetException(e);
                }
            }

            public void SetStateMachine(IAsyncStateMachine stateMachine) => Data.MethodBuilder.SetStateMachine(stateMachine);
        }

        internal sealed partial class OutlineBuilderClosure
        {
            /// <summary>
            /// Renders the paged trees as the AL skeleton with the clauses' projections and the
            /// graph metrics (a warning is added when graph data was wanted but none came back).
            /// </summary>
            public override OutlineCode Invoke(ProcedureInsights graphMetrics)
            {
                var symbols = Tool.symbols;
                // The warning and the graphUnavailable option are set only when graph data was
                // requested; when it was not requested, a None result is silent.
                bool graphUnavailable = wantsGraph && graphMetrics is null;
                if (graphUnavailable)
                {
                    messages.Add("'GraphInsights' projection requested but the code graph is unavailable in this snapshot — graph metrics omitted.");
                }
                var baseSymbol = symbols.TryBaseObjectSymbol(objectSymbol);
                // The base object's name is given only when the object has a base symbol;
                // otherwise the writer receives None.
                var baseObjectName = baseSymbol.IsSome ? FSharpOption<string>.Some(symbols.Name(baseSymbol.Item)) : null;
                // Projections are keyed by member. The two lookups below fall back to None for
                // detail groups and to an empty list for expands when a member has no entry.
                var projectionMap = SearchObjectOutlineTool.buildProjectionMap(compiledClauses, clauseMatchIndexes, pagedTrees);
                var options = new AlOutlineWriter.AlOutlineOptions(
                    FuncConvert.FromFunc<AlOutlineWriter.MemberKey, FSharpOption<FSharpList<McpDetailGroup>>>(key => projectionMap.TryGetValue(key, out var d) ? d.Item1 : null),
                    FuncConvert.FromFunc<AlOutlineWriter.MemberKey, FSharpList<McpExpand>>(key => projectionMap.TryGetValue(key, out var e) ? e.Item2 : FSharpList<McpExpand>.Empty),
                    new ClauseFilter(compiledClauses),
                    new KindHasExpandFilter(compiledClauses),
                    showGlobalVars,
                    graphMetrics,
                    mcpObjectKind,
                    graphUnavailable,
                    AlOutlineWriter.triggerPathLookup(symbols, objectSymbol));
                var objectId = symbols.Id(objectSymbol);
                // The optional object id is converted to an F# option, and the same paged trees
                // and symbol index feed both the writer and the options built above.
                var text = AlOutlineWriter.render(mcpObjectKind, objectName, objectId.IsSome ? FSharpOption<int>.Some(objectId.Item) : null, baseObjectName, basePrismPath, objectSymbol, pagedTrees, symbols, options);
                // SeqModule.ToList copies the shared messages at this point, so the result holds
                // every advisory and warning added up to now, in order. The pagination summary
                // comes from totalCount and the paging's limit and offset.
                var result = OutlineResult.NewSuccess(new OutlineMcpData.AlOutlineResult(McpPagination.result(totalCount, paging.Limit, paging.Offset), text, null, SeqModule.ToList(messages)));
                // The success result is stored through ResultStateSetter, which lets
                // AsyncResumptionInfo complete the task with it.
                return new OutlineCode(new ResultStateSetter(result).Invoke);
            }
        }

        internal sealed partial class AwaitStep
        {
            /// <summary>
            /// This is the awaiter of the inactive-line read and the advisory continuation that
            /// OutlineBodyStep creates.
            /// </summary>
            public TaskAwaiter<FSharpValueOption<FSharpList<Tuple<int, int>>>> awaiter;
            public FSharpFunc<FSharpValueOption<FSharpList<Tuple<int, int>>>, OutlineCode> continuation;
        }

        /// <summary>Continues with the inactive line ranges once their read has finished.</summary>
        [Serializable]
        internal sealed class AwaitInactiveRegionsStep
        {
            public FSharpFunc<FSharpValueOption<FSharpList<Tuple<int, int>>>, OutlineCode> continuation;
            public FSharpRef<TaskAwaiter<FSharpValueOption<FSharpList<Tuple<int, int>>>>> awaiter;

            internal AwaitInactiveRegionsStep(FSharpFunc<FSharpValueOption<FSharpList<Tuple<int, int>>>, OutlineCode> continuation, FSharpRef<TaskAwaiter<FSharpValueOption<FSharpList<Tuple<int, int>>>>> awaiter)
            {
                this.continuation = continuation;
                this.awaiter = awaiter;
            }

            /// <summary>
            /// This step reads the finished awaiter from the ref cell; GetResult rethrows a failure
            /// of the line read, and the continuation then runs on the same machine.
            /// </summary>
            internal bool Invoke(ref OutlineStateMachine sm) => continuation.Invoke(awaiter.contents.GetResult()).Invoke(ref sm);
        }

        /// <summary>One pass of a for-loop over the skipped extensions: the body for the current item.</summary>
        [Serializable]
        internal sealed class EnumeratorStep
        {
            public FSharpFunc<OutlineSkippedExtension, ResumableCode<OutlineStateData, Unit>> body;
            public IEnumerator<OutlineSkippedExtension> enumerator;

            internal EnumeratorStep(FSharpFunc<OutlineSkippedExtension, ResumableCode<OutlineStateData, Unit>> body, IEnumerator<OutlineSkippedExtension> enumerator)
            {
                this.body = body;
                this.enumerator = enumerator;
            }

            /// <summary>
            /// Current is read only after the loop's MoveNext has returned true, so it always
            /// refers to the item of this pass.
            /// </summary>
            internal bool Invoke(ref OutlineStateMachine sm) => body.Invoke(enumerator.Current).Invoke(ref sm);
        }

        /// <summary>The for-loop itself: runs the body while the enumerator has items.</summary>
        [Serializable]
        internal sealed class ResumeStep
        {
            public IEnumerator<OutlineSkippedExtension> enumerator;
            public ResumableCode<OutlineStateData, Unit> loopBody;

            internal ResumeStep(IEnumerator<OutlineSkippedExtension> enumerator, ResumableCode<OutlineStateData, Unit> loopBody)
            {
                this.enumerator = enumerator;
                this.loopBody = loopBody;
            }

            /// <summary>
            /// WhileDynamic calls enumerator.MoveNext as the loop condition. Since the enumerator
            /// lives in a field, a body that suspends resumes at the same item instead of starting
            /// over.
            /// </summary>
            internal bool Invoke(ref OutlineStateMachine sm) =>
                ResumableCode.WhileDynamic(ref sm, FuncConvert.FromFunc(enumerator.MoveNext), loopBody);
        }

        internal sealed partial class ClauseFilter
        {
            /// <summary>
            /// This is the same compiled list that is given to KindHasExpandFilter when the writer
            /// options are built.
            /// </summary>
            public FSharpList<CompiledClause> compiledClauses;

            internal ClauseFilter(FSharpList<CompiledClause> compiledClauses)
            {
                this.compiledClauses = compiledClauses;
            }
        }
    }
}
