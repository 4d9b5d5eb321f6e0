/*
 * Accumulates body-match lines and their counts across search batches, and supplies the small
 * function objects and resumable-code steps used by a cancellable task that produces an outline
 * result. BodyFilterReportBuilder folds each batch into a (lines, report) pair. Its first call
 * derives a line displacement from the basis and counts kept and skipped lines. Later calls merge
 * the new lines with the old ones by line number and recompute the counts. The single-method
 * FSharpFunc subclasses are stateless predicates and key selectors, each exposed through a shared
 * Instance for ListModule calls. AwaitTreesStep and OutlineAwaitContinuation suspend on a task
 * yielding outline trees plus an optional note, and the result setters finish the state machine by
 * storing its result.
 */
using System;
using System.Collections.Frozen;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Analysis;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using Vallavan.Services.ModelContextProtocol.Data;
using Vallavan.Services.ModelContextProtocol.Tools;
using Vallavan.Services.WorkspaceQuery;
using OutlineResult = Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult>;
using OutlineTreesAndNote = System.Tuple<Microsoft.FSharp.Collections.FSharpList<Vallavan.Services.WorkspaceQuery.OutlineTree>, Microsoft.FSharp.Core.FSharpOption<string>>;
using MatchLinesAndReport = System.Tuple<Microsoft.FSharp.Collections.FSharpList<Vallavan.Services.WorkspaceQuery.BodyMatchLine>, Vallavan.Services.WorkspaceQuery.BodyFilterReport>;

namespace Telemetry
{
    using OutlineStateData = IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<OutlineResult, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<OutlineResult>>;
    using OutlineStateMachine = Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<OutlineResult, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<OutlineResult>>>;
    using OutlineCode = Microsoft.FSharp.Core.CompilerServices.ResumableCode<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<OutlineResult, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<OutlineResult>>, OutlineResult>;

    internal static partial class BodyMatchFilters
    {
        internal sealed partial class BodyFilterReportBuilder : FSharpFunc<FSharpOption<MatchLinesAndReport>, FSharpOption<MatchLinesAndReport>>
        {
            /// <summary>
            /// Folds the batch held in newLines, newTotal and contextLines into the accumulated
            /// pair. A None input starts a fresh report, and a Some input is merged with the batch;
            /// either way the result is Some.
            /// </summary>
            public override FSharpOption<MatchLinesAndReport> Invoke(FSharpOption<MatchLinesAndReport> previous)
            {
                // F# represents None as null, so a null argument is the first-batch case.
                if (previous is null)
                {
                    int lineDisplacement;

                    // The displacement is chosen only here, on the first batch; later merges copy
                    // it from the earlier report.
                    switch (effectiveBasis)
                    {
                        case McpLineBasis.File:
                            lineDisplacement = fileStartLine;
                            break;
                        case McpLineBasis.Procedure:
                            // Procedure basis uses the negated end line of the procedure at
                            // ProcedureIndex, so an end line of 120 gives a displacement of -120.
                            lineDisplacement = -OutlineQueryHelpers.LineOfProcEnd(procRanges, lineOffsets, ProcedureIndex);
                            break;
                        case McpLineBasis.Object:
                            lineDisplacement = 0;
                            break;
                        default:
                            // Any basis value other than the three handled raises
                            // MatchFailureException, the F# incomplete-match error, instead of
                            // producing a report.
                            throw new MatchFailureException(
                                "C:\\workspace\\repos\\vallavan-prism\\PrismForAL\\src\\Services\\ModelContextProtocol\\Tools\\SearchObjectOutlineTool.fs",
                                4155,
                                70
                            );
                    }

                    // Kept counts lines whose isContext is false, while skipped counts lines whose
                    // isSkipped is true. The two predicates read different fields, so one line may
                    // count in both totals or in neither.
                    var kept = ListModule.Filter(UnflaggedLineFilter.Instance, newLines).Length;
                    var skipped = ListModule.Filter(FlaggedLineFilter.Instance, newLines).Length;

                    // On the first batch, matchesKept is the local kept count and matchesTotal is
                    // newTotal unchanged.
                    var firstReport = new BodyFilterReport(kept, newTotal, contextLines, lineDisplacement, basisLabel, skipped);

                    return FSharpOption<MatchLinesAndReport>.Some(new MatchLinesAndReport(newLines, firstReport));
                }

                var report = previous.Value.Item2;
                var lines = previous.Value.Item1;

                // Previous lines are appended before the new ones, grouped by lineNo, collapsed to
                // one line per group and sorted by ascending lineNo. As a result, a line number
                // present in both batches appears only once in the merged list.
                var merged =
                    ListModule.SortBy(
                        LineNumberKey.Instance,
                        ListModule.Map(
                            GroupedLineMerger.Instance,
                            ListModule.GroupBy(
                                LineNumberSelector.Instance,
                                ListModule.Append(lines, newLines)
                            )
                        )
                    );

                // Counting over the merged list means an overlapping line number is counted once,
                // not once per batch.
                var mergedKept = ListModule.Filter(UnflaggedLineCounter.Instance, merged).Length;
                var mergedSkipped = ListModule.Filter(FlaggedSortedLineFilter.Instance, merged).Length;
                var newKept = ListModule.Filter(UnflaggedNewLineFilter.Instance, newLines).Length;

                // Total is the kept lines after the merge, plus matches the earlier report had
                // dropped, plus matches this batch dropped. For example, previous 3 kept of 5, new
                // 2 kept of 4, and 4 kept after merging (one overlap) give 4 + 2 + 2 = 8.
                var total = mergedKept + (report.matchesTotal - report.matchesKept) + (newTotal - newKept);
                // The merged report keeps the larger of the two context-line counts.
                var context = report.contextLines < contextLines ? contextLines : report.contextLines;

                // Displacement and basis label come from the previous report, so the
                // effectiveBasis seen on later batches does not change them.
                var mergedReport = new BodyFilterReport(mergedKept, total, context, report.lineDisplacement, report.lineBasis, mergedSkipped);

                return FSharpOption<MatchLinesAndReport>.Some(new MatchLinesAndReport(merged, mergedReport));
            }
        }

        /// <summary>
        /// Predicate that is true for lines whose isContext is false; it feeds the first-batch kept
        /// count.
        /// </summary>
        [Serializable]
        internal sealed class UnflaggedLineFilter : FSharpFunc<BodyMatchLine, bool>
        {
            internal UnflaggedLineFilter()
            {
            }

            public override bool Invoke(BodyMatchLine line)
            {
                return !line.isContext;
            }

            internal static readonly UnflaggedLineFilter Instance = new UnflaggedLineFilter();
        }

        /// <summary>
        /// Predicate that is true for lines whose isSkipped is true; it feeds the first-batch
        /// skipped count.
        /// </summary>
        [Serializable]
        internal sealed class FlaggedLineFilter : FSharpFunc<BodyMatchLine, bool>
        {
            internal FlaggedLineFilter()
            {
            }

            public override bool Invoke(BodyMatchLine line)
            {
                return line.isSkipped;
            }

            internal static readonly FlaggedLineFilter Instance = new FlaggedLineFilter();
        }

        /// <summary>
        /// Key selector that returns lineNo, used by GroupBy to bring together copies of the same
        /// line from both batches.
        /// </summary>
        [Serializable]
        internal sealed class LineNumberSelector : FSharpFunc<BodyMatchLine, int>
        {
            internal LineNumberSelector()
            {
            }

            public override int Invoke(BodyMatchLine line)
            {
                return line.lineNo;
            }

            internal static readonly LineNumberSelector Instance = new LineNumberSelector();
        }

        /// <summary>
        /// Collapses all lines sharing one line number into a single BodyMatchLine.
        /// </summary>
        [Serializable]
        internal sealed class GroupedLineMerger : FSharpFunc<Tuple<int, FSharpList<BodyMatchLine>>, BodyMatchLine>
        {
            internal GroupedLineMerger()
            {
            }

            public override BodyMatchLine Invoke(Tuple<int, FSharpList<BodyMatchLine>> group)
            {
                var groupLines = group.Item2;
                // Head would throw on an empty list, but every group GroupBy produces has at least
                // one member. The head supplies lineNo, text and isSkipped, so when both batches
                // hold a line, those fields come from the copy that appears first in the appended
                // list.
                var head = ListModule.Head(groupLines);

                // The third constructor argument is computed by OutlineQueryHelpers.AllLinesMatch
                // over every member of the group, not taken from the head alone.
                return new BodyMatchLine(head.lineNo, head.text, OutlineQueryHelpers.AllLinesMatch(groupLines), head.isSkipped);
            }

            internal static readonly GroupedLineMerger Instance = new GroupedLineMerger();
        }

        /// <summary>
        /// Sort key that returns lineNo, giving the merged list ascending line order.
        /// </summary>
        [Serializable]
        internal sealed class LineNumberKey : FSharpFunc<BodyMatchLine, int>
        {
            internal LineNumberKey()
            {
            }

            public override int Invoke(BodyMatchLine line)
            {
                return line.lineNo;
            }

            internal static readonly LineNumberKey Instance = new LineNumberKey();
        }

        /// <summary>
        /// Same non-context test as UnflaggedLineFilter, applied here to the merged list for
        /// mergedKept.
        /// </summary>
        [Serializable]
        internal sealed class UnflaggedLineCounter : FSharpFunc<BodyMatchLine, bool>
        {
            internal UnflaggedLineCounter()
            {
            }

            public override bool Invoke(BodyMatchLine line)
            {
                return !line.isContext;
            }

            internal static readonly UnflaggedLineCounter Instance = new UnflaggedLineCounter();
        }

        /// <summary>
        /// Same isSkipped test, applied to the merged list for mergedSkipped.
        /// </summary>
        [Serializable]
        internal sealed class FlaggedSortedLineFilter : FSharpFunc<BodyMatchLine, bool>
        {
            internal FlaggedSortedLineFilter()
            {
            }

            public override bool Invoke(BodyMatchLine line)
            {
                return line.isSkipped;
            }

            internal static readonly FlaggedSortedLineFilter Instance = new FlaggedSortedLineFilter();
        }

        /// <summary>
        /// Same non-context test, applied to the new batch alone for newKept, which is subtracted
        /// from newTotal to find the matches this batch dropped.
        /// </summary>
        [Serializable]
        internal sealed class UnflaggedNewLineFilter : FSharpFunc<BodyMatchLine, bool>
        {
            internal UnflaggedNewLineFilter()
            {
            }

            public override bool Invoke(BodyMatchLine line)
            {
                return !line.isContext;
            }

            internal static readonly UnflaggedNewLineFilter Instance = new UnflaggedNewLineFilter();
        }

        /// <summary>
        /// Continuation that runs once the awaited task yielding outline trees and an optional note
        /// has completed.
        /// </summary>
        [Serializable]
        internal sealed class OutlineAwaitContinuation
        {
            /// <summary>
            /// Curried resume function: it takes the trees, then the note, and yields the resumable
            /// code to run next.
            /// </summary>
            public FSharpFunc<FSharpList<OutlineTree>, FSharpFunc<FSharpOption<string>, OutlineCode>> ResumeFunc;

            /// <summary>
            /// The awaiter is held through an FSharpRef, so this continuation reads the same cell
            /// that AwaitTreesStep created.
            /// </summary>
            public FSharpRef<TaskAwaiter<OutlineTreesAndNote>> awaiter;

            public OutlineAwaitContinuation(
                FSharpFunc<FSharpList<OutlineTree>, FSharpFunc<FSharpOption<string>, OutlineCode>> resumeFunc,
                FSharpRef<TaskAwaiter<OutlineTreesAndNote>> awaiter)
            {
                ResumeFunc = resumeFunc;
                this.awaiter = awaiter;
            }

            internal bool Invoke(ref OutlineStateMachine sm)
            {
                // GetResult rethrows the task's exception if the task faulted or was canceled.
                var result = awaiter.Value.GetResult();

                // InvokeFast applies both curried arguments in one call. The returned bool is the
                // resumed code's own completion flag.
                return FSharpFunc<FSharpList<OutlineTree>, FSharpOption<string>>
                    .InvokeFast(ResumeFunc, result.Item1, result.Item2)
                    .Invoke(ref sm);
            }
        }

        /// <summary>
        /// Await step that either continues synchronously or parks the state machine on the
        /// outline-tree task.
        /// </summary>
        [Serializable]
        internal sealed class AwaitTreesStep
        {
            public TaskAwaiter<OutlineTreesAndNote> awaiter;

            public FSharpFunc<FSharpList<OutlineTree>, FSharpFunc<FSharpOption<string>, OutlineCode>> ResumeFunc;

            public AwaitTreesStep(
                TaskAwaiter<OutlineTreesAndNote> awaiter,
                FSharpFunc<FSharpList<OutlineTree>, FSharpFunc<FSharpOption<string>, OutlineCode>> resumeFunc)
            {
                this.awaiter = awaiter;
                ResumeFunc = resumeFunc;
            }

            internal bool Invoke(ref OutlineStateMachine sm)
            {
                ref OutlineStateData data = ref sm.Data;
                // Cancellation is checked before the awaiter is inspected, so a canceled token
                // throws even when the task has already finished.
                data.CancellationToken.ThrowIfCancellationRequested();

                var awaiterRef = new FSharpRef<TaskAwaiter<OutlineTreesAndNote>>(awaiter);
                var resume = new ResumptionFunc<OutlineStateData>(new OutlineAwaitContinuation(ResumeFunc, awaiterRef).Invoke);

                // Fast path: an already completed task resumes inline, without suspending.
                if (awaiterRef.Value.IsCompleted)
                {
                    return resume.Invoke(ref sm);
                }

                // Suspend path: storing the awaiter and resume function, then returning false,
                // tells the state machine it has not finished; the stored ResumptionFunc later
                // runs OutlineAwaitContinuation.Invoke.
                sm.ResumptionDynamicInfo.ResumptionData = awaiterRef.Value;
                sm.ResumptionDynamicInfo.ResumptionFunc = resume;
                return false;
            }
        }

        /// <summary>
        /// Key selector that maps an outline tree to the integer from
        /// AlOutlineWriter.sectionRenderOrder.
        /// </summary>
        [Serializable]
        internal sealed class SectionOrderSelector : FSharpFunc<OutlineTree, int>
        {
            internal SectionOrderSelector()
            {
            }

            public override int Invoke(OutlineTree tree)
            {
                return AlOutlineWriter.sectionRenderOrder(tree);
            }

            internal static readonly SectionOrderSelector Instance = new SectionOrderSelector();
        }

        /// <summary>
        /// Final step holding a fixed result to write into the state machine.
        /// </summary>
        [Serializable]
        internal sealed class ResultStateHolder
        {
            public OutlineResult value;

            public ResultStateHolder(OutlineResult value)
            {
                this.value = value;
            }

            internal bool Invoke(ref OutlineStateMachine sm)
            {
                sm.Data.Result = value;
                // Returning true reports that the resumable code completed without suspending.
                return true;
            }
        }

        /// <summary>
        /// Same behaviour as ResultStateHolder: it writes value to sm.Data.Result and reports
        /// completion.
        /// </summary>
        [Serializable]
        internal sealed class ResultStateSetter
        {
            public OutlineResult value;

            public ResultStateSetter(OutlineResult value)
            {
                this.value = value;
            }

            internal bool Invoke(ref OutlineStateMachine sm)
            {
                sm.Data.Result = value;
                return true;
            }
        }

        [Serializable]
        internal sealed partial class OutlineBuilderClosure : FSharpFunc<FSharpOption<FrozenDictionary<int, ProcedureInsightMetrics>>, OutlineCode>
        {
            /// <summary>
            /// Captured state for a function that maps optional frozen per-procedure metrics to the
            /// resumable code building the outline result.
            /// </summary>
            public SearchObjectOutlineTool Tool;
            public int objectSymbol;
            public McpObjectKind mcpObjectKind;
            public string objectName;
            public PageRange<int, int> paging;
            public List<string> messages;
            public FSharpList<CompiledClause> compiledClauses;
            public bool showGlobalVars;
            /// <summary>
            /// Maps each outline member key to a set of integer indexes.
            /// </summary>
            public Dictionary<AlOutlineWriter.MemberKey, HashSet<int>> clauseMatchIndexes;
            public int totalCount;
            public FSharpList<OutlineTree> pagedTrees;
            public FSharpOption<Vallavan.Syntax.PrismPath.PrismPath> basePrismPath;
            public bool wantsGraph;

            /// <summary>
            /// Copies every argument into its matching public field; no validation or copying of
            /// the collections is done.
            /// </summary>
            internal OutlineBuilderClosure(
                SearchObjectOutlineTool tool,
                int objectSymbol,
                McpObjectKind mcpObjectKind,
                string objectName,
                PageRange<int, int> paging,
                List<string> messages,
                FSharpList<CompiledClause> compiledClauses,
                bool showGlobalVars,
                Dictionary<AlOutlineWriter.MemberKey, HashSet<int>> clauseMatchIndexes,
                int totalCount,
                FSharpList<OutlineTree> pagedTrees,
                FSharpOption<Vallavan.Syntax.PrismPath.PrismPath> basePrismPath,
                bool wantsGraph)
            {
                Tool = tool;
                this.objectSymbol = objectSymbol;
                this.mcpObjectKind = mcpObjectKind;
                this.objectName = objectName;
                this.paging = paging;
                this.messages = messages;
                this.compiledClauses = compiledClauses;
                this.showGlobalVars = showGlobalVars;
                this.clauseMatchIndexes = clauseMatchIndexes;
                this.totalCount = totalCount;
                this.pagedTrees = pagedTrees;
                this.basePrismPath = basePrismPath;
                this.wantsGraph = wantsGraph;
            }
        }
    }
}
