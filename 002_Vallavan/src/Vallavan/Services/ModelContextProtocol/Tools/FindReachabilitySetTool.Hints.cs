/*
 * Builds an optional explanatory hint for a reachability query that found nothing, and assembles
 * reachability result pages. Each leaf of the expression is a path and a flow direction. It is
 * parsed, resolved to a graph node id and checked for missing flow, and any hint text goes into
 * one list that every step of the chain shares. A join step then turns that list into a single
 * optional string. The ReachabilityResults helpers build empty or paged success results and turn
 * graph-service failures into a missing set.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.ExceptionServices;
using System.Text.Json.Serialization;
using System.Threading;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Graph;
using Vallavan.Index.Symbol;
using Vallavan.Services.ModelContextProtocol.Tools;
using Vallavan.Services.ModelContextProtocol.Data;
using Vallavan.Syntax.PrismPath;

namespace Vallavan.Services.ModelContextProtocol.Tools {
    public static partial class ReachabilityMcpData {
        /// <summary>
        /// Holds everything the hint computation needs, so the whole leaf walk is built only when
        /// this function is invoked with unit, not when it is created.
        /// </summary>
        [Serializable]
        internal sealed class EmptyHintThunk : FSharpFunc<global::Microsoft.FSharp.Core.Unit, FSharpAsync<FSharpOption<string>>> {
            public WorkspaceSymbolIndex symbols;

            public ICodeGraphService graphService;

            public ReachabilityExpr expr;

            /// <summary>
            /// Only the no-flow check receives this token; the node lookup call further down is
            /// made without it.
            /// </summary>
            public CancellationToken ct;

            [DebuggerNonUserCode]
            internal EmptyHintThunk(WorkspaceSymbolIndex symbols, ICodeGraphService graphService, ReachabilityExpr expr, CancellationToken ct) {
                this.symbols = symbols;
                this.graphService = graphService;
                this.expr = expr;
                this.ct = ct;
            }

            /// <summary>
            /// Each invocation starts from a new hints list, so running the returned computation
            /// again does not mix in hints from an earlier run.
            /// </summary>
            public override FSharpAsync<FSharpOption<string>> Invoke(global::Microsoft.FSharp.Core.Unit unitVar) {
                List<string> hints = new List<string>();
                // Leaves are processed one after another by the async For, and every processor
                // appends to the same hints list. Hint order therefore follows the order of
                // collectLeaves.
                FSharpAsync<global::Microsoft.FSharp.Core.Unit> item = ExtraTopLevelOperators.DefaultAsyncBuilder.For<Tuple<string, FlowMcpData.FlowDirection>>(ReachabilityMcpData.collectLeaves(expr), new LeafHintProcessor(symbols, graphService, ct, hints));
                // Delay matters here because the hints list is still empty at this point.
                // JoinHintsComputation reads the list only when the delayed step runs, after the
                // loop has filled it.
                FSharpAsync<FSharpOption<string>> item2 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new JoinHintsComputation(hints));
                // The join step is bound after the leaf loop, so it runs only once every leaf has
                // finished adding hints.
                return AsyncPrimitives.MakeAsync<FSharpOption<string>>(new BindContinuation(item, new ConstantComputation(item2)));
            }
        }

        /// <summary>
        /// One instance serves the whole loop and is invoked once per leaf tuple. Every invocation
        /// appends to the same hints list it was given.
        /// </summary>
        [Serializable]
        internal sealed class LeafHintProcessor : FSharpFunc<Tuple<string, FlowMcpData.FlowDirection>, FSharpAsync<global::Microsoft.FSharp.Core.Unit>> {
            public WorkspaceSymbolIndex symbols;

            public ICodeGraphService graphService;

            public CancellationToken ct;

            public List<string> hints;

            [DebuggerNonUserCode]
            internal LeafHintProcessor(WorkspaceSymbolIndex symbols, ICodeGraphService graphService, CancellationToken ct, List<string> hints) {
                this.symbols = symbols;
                this.graphService = graphService;
                this.ct = ct;
                this.hints = hints;
            }

            /// <summary>
            /// Item1 is the leaf's path text and Item2 is the direction that flow is checked in for
            /// that leaf.
            /// </summary>
            public override FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(Tuple<string, FlowMcpData.FlowDirection> leaf) {
                string item = leaf.Item1;
                FlowMcpData.FlowDirection item2 = leaf.Item2;
                McpData.Result<PrismPath> parsed = PrismToolServiceHelper.tryParsePrismPath(item);
                // A leaf whose path fails to parse adds no hint and does not stop the remaining
                // leaves.
                if (!(parsed is McpData.Result<PrismPath>.Success success)) {
                    return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                }

                // The lookup yields either a node id or an error tuple. NoFlowHintContinuation
                // turns an error into a skipped leaf.
                FSharpAsync<FSharpResult<int, Tuple<McpError, FSharpOption<string>>>> item3 = PrismToolServiceHelper.getGraphNodeIdAsync(success._data, symbols, graphService);
                // Wrapping the lookup in MakeAsync defers both the lookup and the hint check until
                // the loop runs this leaf's step.
                return AsyncPrimitives.MakeAsync<global::Microsoft.FSharp.Core.Unit>(new NodeLookupContinuation(graphService, ct, hints, item2, item3));
            }
        }

        /// <summary>
        /// Ignores its unit argument and always hands back the same prebuilt computation. This lets
        /// an already built async value serve as the second half of a bind.
        /// </summary>
        [Serializable]
        internal sealed class ConstantComputation : FSharpFunc<global::Microsoft.FSharp.Core.Unit, FSharpAsync<FSharpOption<string>>> {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<FSharpOption<string>> computation2;

            [DebuggerNonUserCode]
            internal ConstantComputation(FSharpAsync<FSharpOption<string>> computation2) {
                this.computation2 = computation2;
            }

            public override FSharpAsync<FSharpOption<string>> Invoke(global::Microsoft.FSharp.Core.Unit unitVar0) {
                return computation2;
            }
        }

        /// <summary>
        /// Sequences two computations: computation1 runs to completion, then its unit result is
        /// passed to part2, and the outcome of part2 becomes the overall result.
        /// </summary>
        [Serializable]
        internal sealed class BindContinuation : FSharpFunc<AsyncActivation<FSharpOption<string>>, AsyncReturn> {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation1;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<global::Microsoft.FSharp.Core.Unit, FSharpAsync<FSharpOption<string>>> part2;

            [DebuggerNonUserCode]
            internal BindContinuation(FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation1, FSharpFunc<global::Microsoft.FSharp.Core.Unit, FSharpAsync<FSharpOption<string>>> part2) {
                this.computation1 = computation1;
                this.part2 = part2;
            }

            public override AsyncReturn Invoke(AsyncActivation<FSharpOption<string>> ctxt) {
                return AsyncPrimitives.Bind(ctxt, computation1, part2);
            }
        }

        /// <summary>
        /// Receives the node lookup result for one leaf. The direction stored here is the leaf's
        /// own direction, captured before the lookup started.
        /// </summary>
        [Serializable]
        internal sealed class NoFlowHintContinuation : FSharpFunc<FSharpResult<int, Tuple<McpError, FSharpOption<string>>>, FSharpAsync<global::Microsoft.FSharp.Core.Unit>> {
            public ICodeGraphService graphService;

            public CancellationToken ct;

            public List<string> hints;

            public FlowMcpData.FlowDirection direction;

            [DebuggerNonUserCode]
            internal NoFlowHintContinuation(ICodeGraphService graphService, CancellationToken ct, List<string> hints, FlowMcpData.FlowDirection direction) {
                this.graphService = graphService;
                this.ct = ct;
                this.hints = hints;
                this.direction = direction;
            }

            public override FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(FSharpResult<int, Tuple<McpError, FSharpOption<string>>> lookup) {
                // If the node lookup fails, that leaf is skipped without a hint. The lookup error
                // is not raised to the caller.
                if (lookup.IsError) {
                    return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                }

                int resultValue = lookup.ResultValue;
                // The leaf's flow direction is converted to the graph's own direction type before
                // the no-flow check is made.
                FSharpAsync<FSharpOption<string>> item = PrismToolServiceHelper.tryNoFlowHintAsync(resultValue, ReachabilityMcpData.toGraphDirection(direction), graphService, ct);
                // The hint check and the append to the shared list are chained, so a leaf's hint
                // is added before the loop moves to the next leaf.
                return AsyncPrimitives.MakeAsync<global::Microsoft.FSharp.Core.Unit>(new HintBindContinuation(hints, item));
            }
        }

        /// <summary>
        /// Binds the pending node lookup to a NoFlowHintContinuation that carries the same list,
        /// token and direction. This is how the lookup result reaches the hint check.
        /// </summary>
        [Serializable]
        internal sealed class NodeLookupContinuation : FSharpFunc<AsyncActivation<global::Microsoft.FSharp.Core.Unit>, AsyncReturn> {
            public ICodeGraphService graphService;

            public CancellationToken ct;

            public List<string> hints;

            public FlowMcpData.FlowDirection direction;

            /// <summary>
            /// The node lookup for one leaf, created by LeafHintProcessor and started only when
            /// this activation is invoked.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<FSharpResult<int, Tuple<McpError, FSharpOption<string>>>> computation;

            [DebuggerNonUserCode]
            internal NodeLookupContinuation(ICodeGraphService graphService, CancellationToken ct, List<string> hints, FlowMcpData.FlowDirection direction, FSharpAsync<FSharpResult<int, Tuple<McpError, FSharpOption<string>>>> computation) {
                this.graphService = graphService;
                this.ct = ct;
                this.hints = hints;
                this.direction = direction;
                this.computation = computation;
            }

            public override AsyncReturn Invoke(AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt) {
                return AsyncPrimitives.Bind(ctxt, computation, new NoFlowHintContinuation(graphService, ct, hints, direction));
            }
        }

        /// <summary>
        /// Final step for one leaf. It takes the optional hint text and updates the shared list in
        /// place, and its own async result is always unit.
        /// </summary>
        [Serializable]
        internal sealed class HintAppender : FSharpFunc<FSharpOption<string>, FSharpAsync<global::Microsoft.FSharp.Core.Unit>> {
            public List<string> hints;

            [DebuggerNonUserCode]
            internal HintAppender(List<string> hints) {
                this.hints = hints;
            }

            public override FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(FSharpOption<string> hint) {
                // A null FSharpOption is None, meaning the no-flow check had nothing to say for
                // this leaf.
                if (hint != null) {
                    FSharpOption<string> obj = hint;
                    string value = obj.Value;
                    // Duplicate hints are dropped, so leaves that produce the same text give only
                    // one hint. A None result adds nothing.
                    if (!hints.Contains(value)) {
                        value = obj.Value;
                        hints.Add(value);
                        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                    }
                }

                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
        }

        /// <summary>
        /// Runs the no-flow hint computation and passes its optional text to a HintAppender over
        /// the same list.
        /// </summary>
        [Serializable]
        internal sealed class HintBindContinuation : FSharpFunc<AsyncActivation<global::Microsoft.FSharp.Core.Unit>, AsyncReturn> {
            public List<string> hints;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<FSharpOption<string>> computation;

            [DebuggerNonUserCode]
            internal HintBindContinuation(List<string> hints, FSharpAsync<FSharpOption<string>> computation) {
                this.hints = hints;
                this.computation = computation;
            }

            public override AsyncReturn Invoke(AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt) {
                return AsyncPrimitives.Bind(ctxt, computation, new HintAppender(hints));
            }
        }

        /// <summary>
        /// Runs after the loop and reads the list as the leaves left it, so hint order matches the
        /// order in which leaves were processed.
        /// </summary>
        [Serializable]
        internal sealed class JoinHintsComputation : FSharpFunc<global::Microsoft.FSharp.Core.Unit, FSharpAsync<FSharpOption<string>>> {
            public List<string> hints;

            [DebuggerNonUserCode]
            internal JoinHintsComputation(List<string> hints) {
                this.hints = hints;
            }

            public override FSharpAsync<FSharpOption<string>> Invoke(global::Microsoft.FSharp.Core.Unit unitVar) {
                FSharpOption<string> value;
                // If no leaf produced a hint, the result is None rather than an empty string, so
                // callers can tell "no hint" apart from a blank one.
                if (hints.Count == 0) {
                    value = null;
                    return AsyncPrimitives.MakeAsync<FSharpOption<string>>(new ReturnEmptyHintActivation(value));
                }

                // Hints are joined with single spaces. For example, "A." and "B." become "A. B.".
                value = new FSharpOption<string>(string.Join(" ", hints));
                return AsyncPrimitives.MakeAsync<FSharpOption<string>>(new ReturnJoinedHintActivation(value));
            }
        }

        /// <summary>
        /// Completes the activation with the value fixed at construction. In the empty-hint path
        /// that value is None.
        /// </summary>
        [Serializable]
        internal sealed class ReturnEmptyHintActivation : FSharpFunc<AsyncActivation<FSharpOption<string>>, AsyncReturn> {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpOption<string> value;

            [DebuggerNonUserCode]
            internal ReturnEmptyHintActivation(FSharpOption<string> value) {
                this.value = value;
            }

            public override AsyncReturn Invoke(AsyncActivation<FSharpOption<string>> ctxt) {
                return AsyncActivation<FSharpOption<string>>.Success(ctxt, value);
            }
        }

        /// <summary>
        /// Completes the activation with the already joined hint. Holding the value as a field
        /// keeps the join out of the continuation itself.
        /// </summary>
        [Serializable]
        internal sealed class ReturnJoinedHintActivation : FSharpFunc<AsyncActivation<FSharpOption<string>>, AsyncReturn> {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpOption<string> value;

            [DebuggerNonUserCode]
            internal ReturnJoinedHintActivation(FSharpOption<string> value) {
                this.value = value;
            }

            public override AsyncReturn Invoke(AsyncActivation<FSharpOption<string>> ctxt) {
                return AsyncActivation<FSharpOption<string>>.Success(ctxt, value);
            }
        }

        /// <summary>
        /// The JSON text of each member is fixed by its JsonStringEnumMemberName attribute.
        /// Renaming a member in code leaves the wire form unchanged, while editing the attribute
        /// string changes what clients receive. The Description text is part of what clients are
        /// shown.
        /// </summary>
        [Description("Kind of graph node that can appear in a reachability result. Procedural flow is anchored on Procedure and Trigger declarations and passes through RuntimeDispatch nodes, but those are not the only kinds it reaches — it can also terminate at a StaticMethod (notably Database.Commit). Anything else that participates in flow is reported as Other; 'Other' is a residual bucket, not a statement that the node is uninteresting, so read its 'name' and 'prismPathUri' to identify it. This value set may gain members in a future schemaVersion, so treat an unrecognised value as Other rather than failing.")]
        [JsonConverter(typeof(ValidatingJsonStringEnumConverterFactory))]
        [Serializable]
        public enum ResultKind {
            [Description("A declared procedure.")]
            [JsonStringEnumMemberName("Procedure")]
            Procedure,
            [Description("A declared trigger.")]
            [JsonStringEnumMemberName("Trigger")]
            Trigger,
            [Description("A runtime/dispatch node (e.g. ModifyTrueDispatch, RunCodeunitDispatch) rather than a declared procedure or trigger.")]
            [JsonStringEnumMemberName("RuntimeDispatch")]
            RuntimeDispatch,
            [Description("A built-in data-type method that flow can reach, such as Database.Commit. Corresponds to the :StaticMethod vocabulary class and the '/staticmethod/' Prism Path segment.")]
            [JsonStringEnumMemberName("StaticMethod")]
            StaticMethod,
            [Description("Any other node that participates in procedural flow — a residual bucket. Identify the specific node from its 'name' and 'prismPathUri'.")]
            [JsonStringEnumMemberName("Other")]
            Other
        }
    }
}
namespace Analysis {
    /// <summary>
    /// Helpers that turn graph data and paging input into McpData results for the reachability
    /// tool.
    /// </summary>
    internal static class ReachabilityResults {
        /// <summary>
        /// Always returns Success with an empty item list. Finding no rows is not treated as an
        /// error.
        /// </summary>
        internal static McpData.Result<ReachabilityMcpData.ReachabilitySetResult> CreateEmptyResult(PageRange<int, int> paging, FSharpOption<string> hint) {
            // An empty result still carries the caller's limit and offset, with a total of zero,
            // so paging metadata stays consistent with non-empty pages. The hint, when present,
            // explains why nothing was found.
            return McpData.Result<ReachabilityMcpData.ReachabilitySetResult>.NewSuccess(new ReachabilityMcpData.ReachabilitySetResult(McpPagination.result(0, paging.Limit, paging.Offset), FSharpList<ReachabilityMcpData.ResultItem>.Empty, hint));
        }

        /// <summary>
        /// Meant as the exception handler for an async computation that yields an optional node
        /// set. It either produces a completed None or lets the exception propagate.
        /// </summary>
        internal static FSharpAsync<FSharpOption<FSharpSet<int>>> CatchGraphServiceException(Exception exception) {
            // A graph-service failure becomes a successful None instead of a fault, so the caller
            // can go on without the set.
            if (exception is CodeGraphServiceException) {
                // A null FSharpOption is None, so callers see "no set available" rather than an
                // empty set.
                FSharpOption<FSharpSet<int>> value = null;
                return AsyncPrimitives.MakeAsync<FSharpOption<FSharpSet<int>>>(new Telemetry.ReachabilityAsyncHelpers.OptionSetSuccessReturn(value));
            }

            // Any exception other than CodeGraphServiceException is rethrown with its original
            // stack trace preserved. The return after it is never reached and only satisfies the
            // compiler.
            ExceptionDispatchInfo.Capture(exception).Throw();
            return null;
        }

        /// <summary>
        /// Combines the distance map, the optional minimal set and the candidate paths into one
        /// paged result. includePrismPaths is passed on to the item mapper, which turns each kept
        /// row into a result item.
        /// </summary>
        internal static McpData.Result<ReachabilityMcpData.ReachabilitySetResult> BuildReachabilityResult(FindReachabilitySetTool tool, ReachabilityMcpData.Request request, ICodeGraphService graphService, FSharpMap<int, int> distances, bool includePrismPaths, FSharpOption<FSharpSet<int>> minimalSetOpt, ImmutableArray<GraphNodePath> contextPaths) {
            // The graph index is read once here and shared by every item mapper call, so all items
            // on a page are resolved against the same index.
            WorkspaceCodeGraphIndex value = graphService.GraphIndex.Value;
            // Rows come from contextPaths; NodeDistanceSelector drops any path it maps to None, so
            // only those it keeps are counted. The sort runs before paging, so every page slices
            // one fixed order, and the same request yields the same page.
            FSharpList<global::ReachableNode<int, GraphNodePath, FSharpOption<bool>, ReachabilityMcpData.ResultKind, string, int>> list = SeqModule.ToList(SeqModule.SortBy(Telemetry.ReachabilityAsyncHelpers.ResultToTupleMapper.Instance, SeqModule.Choose(new Telemetry.ReachabilityAsyncHelpers.NodeDistanceSelector(distances, minimalSetOpt), contextPaths)));
            // 200 is the page size passed to resolveWith along with the request's paging. The
            // offset and limit used below come from the range it resolves.
            PageRange<int, int> paging = McpPagination.resolveWith(200, request.paging);
            // Total is taken before paging, so pagination metadata reports the full match count.
            // With 450 matches, limit 200 and offset 400, the total is 450 while the page holds 50
            // items.
            int length = list.Length;
            // Mapping happens after paging, so only the rows on the requested page are converted
            // to result items. With 450 rows and limit 200, at most 200 rows are mapped.
            FSharpList<ReachabilityMcpData.ResultItem> list2 = ListModule.Map(new Telemetry.ReachabilityAsyncHelpers.ResultItemMapper(tool, includePrismPaths, value), McpPagination.apply(paging.Limit, paging.Offset, list));
            // The hint is always None on this path, even when filtering leaves no rows. A hinted
            // empty result is produced only through CreateEmptyResult.
            return McpData.Result<ReachabilityMcpData.ReachabilitySetResult>.NewSuccess(new ReachabilityMcpData.ReachabilitySetResult(McpPagination.result(length, paging.Limit, paging.Offset), list2, null));
        }
    }
}
