/*
 * Builds the cancellable, resumable body of an insight run as a chain of F# function objects, all
 * stepped on one shared ResumableStateMachine passed by ref. ExecuteAsyncInput wraps
 * PrismPathComputation in a try/with step whose handler turns any non-cancellation exception into
 * an UnknownError result and rethrows cancellation. PrismPathComputation parses the path and
 * returns early with the parse failure. Otherwise it resolves a graph service and awaits the graph
 * node id, passing the result to GraphNodeIdContinuation. Each step copies into its own fields the
 * run arguments that later steps still need.
 */
namespace Vallavan.Services.ModelContextProtocol.Tools
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.ExceptionServices;
    using System.Threading;
    using System.Threading.Tasks;
    using Microsoft.FSharp.Collections;
    using Microsoft.FSharp.Control;
    using Microsoft.FSharp.Core;
    using Microsoft.FSharp.Core.CompilerServices;
    using Vallavan.Basis;
    using Vallavan.Graph;
    using Vallavan.Services.ModelContextProtocol.Data;
    using Vallavan.Index.Symbol;
    using PrismPath = Vallavan.Syntax.PrismPath.PrismPath;

    public static partial class InsightMcpData
    {
        /// <summary>Runs the generator that builds the resumable body, then steps it on the state machine.</summary>
        internal sealed class ResumableStepInvoker<Item>
        {
            /// <summary>
            /// Calling this with unit produces the body; Invoke builds it and runs it right away on
            /// the caller's state machine.
            /// </summary>
            public FSharpFunc<Unit, ResumableCode<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<McpData.Result<InsightResultSet<Item>>, AsyncTaskMethodBuilder<McpData.Result<InsightResultSet<Item>>>>, McpData.Result<InsightResultSet<Item>>>> generator;

            public ResumableStepInvoker(FSharpFunc<Unit, ResumableCode<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<McpData.Result<InsightResultSet<Item>>, AsyncTaskMethodBuilder<McpData.Result<InsightResultSet<Item>>>>, McpData.Result<InsightResultSet<Item>>>> generator)
            {
                this.generator = generator;
            }

            /// <summary>
            /// Returns what the body's ResumableCode returns: true when it ran to completion, false
            /// when it suspended at an await and will be resumed later.
            /// </summary>
            internal bool Invoke(ref ResumableStateMachine<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<McpData.Result<InsightResultSet<Item>>, AsyncTaskMethodBuilder<McpData.Result<InsightResultSet<Item>>>>> sm)
            {
                // Because sm is passed by ref, the resumption point and result the body records
                // are written to the caller's machine and not to a copy.
                return generator.Invoke(null).Invoke(ref sm);
            }
        }

        /// <summary>Turns any non-cancellation exception into an unknown-error failure; cancellation is rethrown.</summary>
        internal sealed class CatchExceptionHandler<Item> : FSharpFunc<Exception, ResumableCode<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<McpData.Result<InsightResultSet<Item>>, AsyncTaskMethodBuilder<McpData.Result<InsightResultSet<Item>>>>, McpData.Result<InsightResultSet<Item>>>>
        {
            /// <summary>
            /// The handler has no fields, so this one instance serves every run with the same Item
            /// type.
            /// </summary>
            internal static readonly CatchExceptionHandler<Item> Instance = new CatchExceptionHandler<Item>();

            internal CatchExceptionHandler()
            {
            }

            public override ResumableCode<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<McpData.Result<InsightResultSet<Item>>, AsyncTaskMethodBuilder<McpData.Result<InsightResultSet<Item>>>>, McpData.Result<InsightResultSet<Item>>> Invoke(Exception ex)
            {
                // Exceptions that Ex.isCancel reports as cancellation skip this branch and are
                // rethrown below, so a cancelled run ends as cancelled rather than as a failure
                // result.
                if (!Ex.isCancel(ex))
                {
                    // The exception's detail text is kept in the failure, so the caller gets an
                    // UnknownError result carrying it instead of a thrown exception.
                    McpData.Result<InsightResultSet<Item>> failure = McpErrorModule.failureWith<InsightResultSet<Item>>(McpErrorModule.detailOf(ex), McpError.UnknownError);
                    // FailureStep completes the run with this failure as its result, so the
                    // handler's code finishes the state machine in place of the computation that
                    // threw.
                    return new ResumableCode<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<McpData.Result<InsightResultSet<Item>>, AsyncTaskMethodBuilder<McpData.Result<InsightResultSet<Item>>>>, McpData.Result<InsightResultSet<Item>>>(new FailureStep<Item>(failure).Invoke);
                }
                // ExceptionDispatchInfo rethrows the same exception object with its original stack
                // trace intact, which a plain throw of ex would reset.
                ExceptionDispatchInfo.Capture(ex).Throw();
                // Throw never returns, so this line is never reached; it only satisfies the return
                // type.
                return null;
            }
        }

        /// <summary>Runs a computation under a catch handler.</summary>
        internal sealed class TryWithStep<Item>
        {
            /// <summary>
            /// The protected part of the run; in this file it is always the ResumableStepInvoker
            /// that wraps PrismPathComputation.
            /// </summary>
            public ResumableCode<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<McpData.Result<InsightResultSet<Item>>, AsyncTaskMethodBuilder<McpData.Result<InsightResultSet<Item>>>>, McpData.Result<InsightResultSet<Item>>> computation;
            /// <summary>
            /// Receives any exception the computation raises and returns the code that replaces the
            /// rest of the run.
            /// </summary>
            public FSharpFunc<Exception, ResumableCode<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<McpData.Result<InsightResultSet<Item>>, AsyncTaskMethodBuilder<McpData.Result<InsightResultSet<Item>>>>, McpData.Result<InsightResultSet<Item>>>> catchHandler;

            public TryWithStep(ResumableCode<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<McpData.Result<InsightResultSet<Item>>, AsyncTaskMethodBuilder<McpData.Result<InsightResultSet<Item>>>>, McpData.Result<InsightResultSet<Item>>> computation, FSharpFunc<Exception, ResumableCode<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<McpData.Result<InsightResultSet<Item>>, AsyncTaskMethodBuilder<McpData.Result<InsightResultSet<Item>>>>, McpData.Result<InsightResultSet<Item>>>> catchHandler)
            {
                this.computation = computation;
                this.catchHandler = catchHandler;
            }

            internal bool Invoke(ref ResumableStateMachine<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<McpData.Result<InsightResultSet<Item>>, AsyncTaskMethodBuilder<McpData.Result<InsightResultSet<Item>>>>> sm)
            {
                // TryWithDynamic runs the computation under the handler. If the computation
                // suspends at an await, the resumed part stays guarded too, so an exception thrown
                // after resumption still reaches catchHandler.
                return ResumableCode.TryWithDynamic<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<McpData.Result<InsightResultSet<Item>>, AsyncTaskMethodBuilder<McpData.Result<InsightResultSet<Item>>>>, McpData.Result<InsightResultSet<Item>>>(ref sm, computation, catchHandler);
            }
        }

        /// <summary>The arguments of an insight run; builds its body wrapped in the shared exception handler.</summary>
        internal sealed class ExecuteAsyncInput<Item> : FSharpFunc<Unit, ResumableCode<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<McpData.Result<InsightResultSet<Item>>, AsyncTaskMethodBuilder<McpData.Result<InsightResultSet<Item>>>>, McpData.Result<InsightResultSet<Item>>>>
        {
            /// <summary>
            /// The same index is used to resolve the graph service and to look up the node id.
            /// </summary>
            public WorkspaceSymbolIndex symbols;
            public McpGraphServiceProvider graphProvider;
            /// <summary>
            /// Raw prism path text; it is only parsed once the body runs, so a malformed path
            /// becomes a failure result instead of an exception at construction.
            /// </summary>
            public string path;
            public FSharpOption<InsightLevel> level;
            public FSharpOption<bool> includePrismPaths;
            public FSharpOption<McpPagination.PageOptions> paging;
            /// <summary>
            /// Maps an int to the insight query; only carried through here and handed on to
            /// GraphNodeIdContinuation.
            /// </summary>
            public FSharpFunc<int, InsightQuery> buildQuery;
            /// <summary>
            /// Curried: graph service, then the resolved insights, then a cancellation token,
            /// returning a task with the kept insights.
            /// </summary>
            public FSharpFunc<ICodeGraphService, FSharpFunc<FSharpList<ResolvedInsight>, FSharpFunc<CancellationToken, Task<FSharpList<ResolvedInsight>>>>> filter;
            /// <summary>
            /// Converts resolved insights into the caller's Item type.
            /// </summary>
            public FSharpFunc<FSharpList<ResolvedInsight>, FSharpList<Item>> toItems;
            public ItemPaths<Item> itemPaths;
            /// <summary>
            /// The run's token; it is forwarded through every step and supplied to the node id
            /// await.
            /// </summary>
            public CancellationToken ct;

            internal ExecuteAsyncInput(WorkspaceSymbolIndex symbols, McpGraphServiceProvider graphProvider, string path, FSharpOption<InsightLevel> level, FSharpOption<bool> includePrismPaths, FSharpOption<McpPagination.PageOptions> paging, FSharpFunc<int, InsightQuery> buildQuery, FSharpFunc<ICodeGraphService, FSharpFunc<FSharpList<ResolvedInsight>, FSharpFunc<CancellationToken, Task<FSharpList<ResolvedInsight>>>>> filter, FSharpFunc<FSharpList<ResolvedInsight>, FSharpList<Item>> toItems, ItemPaths<Item> itemPaths, CancellationToken ct)
            {
                this.symbols = symbols;
                this.graphProvider = graphProvider;
                this.path = path;
                this.level = level;
                this.includePrismPaths = includePrismPaths;
                this.paging = paging;
                this.buildQuery = buildQuery;
                this.filter = filter;
                this.toItems = toItems;
                this.itemPaths = itemPaths;
                this.ct = ct;
            }

            /// <summary>
            /// Ignores unitVar; a fresh computation and handler pair is built on each call.
            /// </summary>
            public override ResumableCode<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<McpData.Result<InsightResultSet<Item>>, AsyncTaskMethodBuilder<McpData.Result<InsightResultSet<Item>>>>, McpData.Result<InsightResultSet<Item>>> Invoke(Unit unitVar)
            {
                // The body is created here but not run. Its Invoke, which parses the path and
                // resolves the graph service, executes only when the try step runs it.
                FSharpFunc<Unit, ResumableCode<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<McpData.Result<InsightResultSet<Item>>, AsyncTaskMethodBuilder<McpData.Result<InsightResultSet<Item>>>>, McpData.Result<InsightResultSet<Item>>>> body = new PrismPathComputation<Item>(symbols, graphProvider, path, level, includePrismPaths, paging, buildQuery, filter, toItems, itemPaths, ct);
                // Wrapping the body in ResumableStepInvoker delays PrismPathComputation.Invoke
                // until the try step runs. An exception from parsing or from
                // requireGraphServiceFor is therefore caught by the handler and does not escape to
                // whoever builds this code.
                var computation = new ResumableCode<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<McpData.Result<InsightResultSet<Item>>, AsyncTaskMethodBuilder<McpData.Result<InsightResultSet<Item>>>>, McpData.Result<InsightResultSet<Item>>>(new ResumableStepInvoker<Item>(body).Invoke);
                FSharpFunc<Exception, ResumableCode<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<McpData.Result<InsightResultSet<Item>>, AsyncTaskMethodBuilder<McpData.Result<InsightResultSet<Item>>>>, McpData.Result<InsightResultSet<Item>>>> catchHandler = CatchExceptionHandler<Item>.Instance;
                // Order matters: computation is guarded by catchHandler, so the whole run,
                // including every later await, ends either with a Result or a rethrown
                // cancellation.
                return new ResumableCode<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<McpData.Result<InsightResultSet<Item>>, AsyncTaskMethodBuilder<McpData.Result<InsightResultSet<Item>>>>, McpData.Result<InsightResultSet<Item>>>(new TryWithStep<Item>(computation, catchHandler).Invoke);
            }
        }

        /// <summary>Parses the prism path, requires a graph service and awaits the graph node id for it.</summary>
        internal sealed class PrismPathComputation<Item> : FSharpFunc<Unit, ResumableCode<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<McpData.Result<InsightResultSet<Item>>, AsyncTaskMethodBuilder<McpData.Result<InsightResultSet<Item>>>>, McpData.Result<InsightResultSet<Item>>>>
        {
            public WorkspaceSymbolIndex symbols;
            public McpGraphServiceProvider graphProvider;
            public string path;
            public FSharpOption<InsightLevel> level;
            public FSharpOption<bool> includePrismPaths;
            public FSharpOption<McpPagination.PageOptions> paging;
            public FSharpFunc<int, InsightQuery> buildQuery;
            public FSharpFunc<ICodeGraphService, FSharpFunc<FSharpList<ResolvedInsight>, FSharpFunc<CancellationToken, Task<FSharpList<ResolvedInsight>>>>> filter;
            public FSharpFunc<FSharpList<ResolvedInsight>, FSharpList<Item>> toItems;
            public ItemPaths<Item> itemPaths;
            public CancellationToken ct;

            internal PrismPathComputation(WorkspaceSymbolIndex symbols, McpGraphServiceProvider graphProvider, string path, FSharpOption<InsightLevel> level, FSharpOption<bool> includePrismPaths, FSharpOption<McpPagination.PageOptions> paging, FSharpFunc<int, InsightQuery> buildQuery, FSharpFunc<ICodeGraphService, FSharpFunc<FSharpList<ResolvedInsight>, FSharpFunc<CancellationToken, Task<FSharpList<ResolvedInsight>>>>> filter, FSharpFunc<FSharpList<ResolvedInsight>, FSharpList<Item>> toItems, ItemPaths<Item> itemPaths, CancellationToken ct)
            {
                this.symbols = symbols;
                this.graphProvider = graphProvider;
                this.path = path;
                this.level = level;
                this.includePrismPaths = includePrismPaths;
                this.paging = paging;
                this.buildQuery = buildQuery;
                this.filter = filter;
                this.toItems = toItems;
                this.itemPaths = itemPaths;
                this.ct = ct;
            }

            /// <summary>
            /// Ignores unitVar; all inputs come from the fields.
            /// </summary>
            public override ResumableCode<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<McpData.Result<InsightResultSet<Item>>, AsyncTaskMethodBuilder<McpData.Result<InsightResultSet<Item>>>>, McpData.Result<InsightResultSet<Item>>> Invoke(Unit unitVar)
            {
                // A path that cannot be parsed yields a Failure result here, with no exception
                // thrown.
                McpData.Result<PrismPath> parsed = PrismToolServiceHelper.tryParsePrismPath(path);
                if (parsed is McpData.Result<PrismPath>.Failure)
                {
                    // The failure is converted from Result<PrismPath> to the run's result type, so
                    // the parse error is reported as the run's result.
                    McpData.Result<InsightResultSet<Item>> failure = McpErrorModule.castFailure<PrismPath, InsightResultSet<Item>>(parsed);
                    // ResultFailureStep finishes the run with that failure, so no graph service is
                    // resolved and nothing is awaited.
                    return new ResumableCode<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<McpData.Result<InsightResultSet<Item>>, AsyncTaskMethodBuilder<McpData.Result<InsightResultSet<Item>>>>, McpData.Result<InsightResultSet<Item>>>(new ResultFailureStep<Item>(failure).Invoke);
                }

                // Reached only when parsing did not fail; the parsed PrismPath is read from the
                // Success case.
                PrismPath prismPath = ((McpData.Result<PrismPath>.Success)parsed)._data;
                // Any non-cancellation exception raised while resolving the service is turned into
                // an UnknownError result by the handler that guards this body.
                ICodeGraphService graphService = PrismToolServiceHelper.requireGraphServiceFor(graphProvider, symbols);
                // F# Async values are cold, so this lookup has not started yet; it begins when the
                // await step runs it.
                FSharpAsync<FSharpResult<int, Tuple<McpError, FSharpOption<string>>>> nodeIdAsync = PrismToolServiceHelper.getGraphNodeIdAsync(prismPath, symbols, graphService);
                // GraphNodeIdAwaitable wraps the Async as a function from a token to an awaiter,
                // so the token is supplied at the await, not here.
                FSharpFunc<CancellationToken, TaskAwaiter<FSharpResult<int, Tuple<McpError, FSharpOption<string>>>>> awaitNodeId = new GraphNodeIdAwaitable(nodeIdAsync);
                // The continuation receives graphService and the remaining arguments; path and
                // graphProvider are not passed on because this step has consumed them.
                FSharpFunc<FSharpResult<int, Tuple<McpError, FSharpOption<string>>>, ResumableCode<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<McpData.Result<InsightResultSet<Item>>, AsyncTaskMethodBuilder<McpData.Result<InsightResultSet<Item>>>>, McpData.Result<InsightResultSet<Item>>>> continuation = new GraphNodeIdContinuation<Item>(symbols, level, includePrismPaths, paging, buildQuery, filter, toItems, itemPaths, ct, graphService);
                // CancellableAwaitStep awaits the node id, which is either Ok with an int or Error
                // with an McpError and optional detail text, and hands it to the continuation on
                // the same state machine, suspending if the lookup has not finished.
                return new ResumableCode<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<McpData.Result<InsightResultSet<Item>>, AsyncTaskMethodBuilder<McpData.Result<InsightResultSet<Item>>>>, McpData.Result<InsightResultSet<Item>>>(new CancellableAwaitStep<Item>(awaitNodeId, continuation).Invoke);
            }
        }

        /// <summary>Continues an insight run once the graph node id of the query target is known.</summary>
        internal sealed partial class GraphNodeIdContinuation<Item> : FSharpFunc<FSharpResult<int, Tuple<McpError, FSharpOption<string>>>, ResumableCode<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<McpData.Result<InsightResultSet<Item>>, AsyncTaskMethodBuilder<McpData.Result<InsightResultSet<Item>>>>, McpData.Result<InsightResultSet<Item>>>>
        {
            public WorkspaceSymbolIndex symbols;
            public FSharpOption<InsightLevel> level;
            public FSharpOption<bool> includePrismPaths;
            public FSharpOption<McpPagination.PageOptions> paging;
            public FSharpFunc<int, InsightQuery> buildQuery;
            public FSharpFunc<ICodeGraphService, FSharpFunc<FSharpList<ResolvedInsight>, FSharpFunc<CancellationToken, Task<FSharpList<ResolvedInsight>>>>> filter;
            public FSharpFunc<FSharpList<ResolvedInsight>, FSharpList<Item>> toItems;
            public ItemPaths<Item> itemPaths;
            public CancellationToken ct;
            /// <summary>
            /// Resolved once in PrismPathComputation and carried here, so later steps use the same
            /// service instance that produced the node id.
            /// </summary>
            public ICodeGraphService graphService;

            internal GraphNodeIdContinuation(WorkspaceSymbolIndex symbols, FSharpOption<InsightLevel> level, FSharpOption<bool> includePrismPaths, FSharpOption<McpPagination.PageOptions> paging, FSharpFunc<int, InsightQuery> buildQuery, FSharpFunc<ICodeGraphService, FSharpFunc<FSharpList<ResolvedInsight>, FSharpFunc<CancellationToken, Task<FSharpList<ResolvedInsight>>>>> filter, FSharpFunc<FSharpList<ResolvedInsight>, FSharpList<Item>> toItems, ItemPaths<Item> itemPaths, CancellationToken ct, ICodeGraphService graphService)
            {
                this.symbols = symbols;
                this.level = level;
                this.includePrismPaths = includePrismPaths;
                this.paging = paging;
                this.buildQuery = buildQuery;
                this.filter = filter;
                this.toItems = toItems;
                this.itemPaths = itemPaths;
                this.ct = ct;
                this.graphService = graphService;
            }
        }
    }
}
