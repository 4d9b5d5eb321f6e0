/*
 * Runs a graph query service as a message-driven agent that forwards work to one of two backing
 * code graph services, chosen by detail level at start. Each public method wraps its arguments and
 * a reply slot in an AdaptiveGraphServiceMessage and posts it through PostAndAsyncReply. The agent
 * runs ProcessMessageAsync for each message, and DispatchAsync sends Start and Stop to lifecycle
 * handlers and every query case to QueryAsync. The lifecycle handlers and QueryAsync answer by
 * calling Ok or Fail on the reply. The handlers share the status object, the selectedService
 * option and the two lazily created services. Start must succeed before queries or Stop, because
 * they require Active status and read selectedService.
 */
using System;
using System.Collections.Frozen;
using System.Collections.Immutable;
using System.Threading;
using System.Threading.Channels;
using System.Threading.Tasks;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Basis;
using Agent = Vallavan.Basis.Agent;
using Vallavan.Graph.Sparql;
using Vallavan.License;

namespace Vallavan.Graph
{
    partial class AdaptiveGraphService : IAsyncDisposable
    {
        /// <summary>
        /// Disposes only the backing services whose lazy value was actually created, so disposal
        /// never builds a service that was never selected.
        /// </summary>
        async ValueTask IAsyncDisposable.DisposeAsync()
        {
            if (fullDetailService.IsValueCreated)
                await fullDetailService.Value.DisposeAsync();

            if (proceduralDetailService.IsValueCreated)
                await proceduralDetailService.Value.DisposeAsync();
        }

        /// <summary>
        /// Does no work itself: the awaited result is whatever StartServiceAsync passes to
        /// reply.Ok, or the exception it passes to reply.Fail.
        /// </summary>
        public FSharpAsync<Unit> StartAsync(CodeGraphDetail detail, IProgress<CodeGraphStartProgressInfo> progress) =>
            PostAsync<Unit>(reply => AdaptiveGraphServiceMessage.NewStart(detail, progress, reply));

        public FSharpAsync<Unit> StopAsync(IProgress<ProgressInfo> progress) =>
            PostAsync<Unit>(reply => AdaptiveGraphServiceMessage.NewStop(progress, reply));

        /// <summary>
        /// The origin, direction, detail, limit and readerStopToken are carried unchanged in the
        /// message and handed to the selected service by DispatchAsync.
        /// </summary>
        public FSharpAsync<ChannelReader<int>> FindNodesAsync(int originNode, FlowDirection direction, CodeGraphDetail detail, FSharpOption<int> limit, FSharpOption<CancellationToken> readerStopToken) =>
            PostAsync<ChannelReader<int>>(reply => AdaptiveGraphServiceMessage.NewFindNodes(originNode, direction, detail, limit, reply, readerStopToken));

        public FSharpAsync<FSharpSet<int>> FindMinimalNodesAsync(FSharpSet<int> nodeIds, FlowDirection closureDirection, FSharpOption<CancellationToken> readerStopToken) =>
            PostAsync<FSharpSet<int>>(reply => AdaptiveGraphServiceMessage.NewFindMinimalNodes(nodeIds, closureDirection, reply, readerStopToken));

        public FSharpAsync<ChannelReader<GraphNodePath>> ContextualizeNodesAsync(DataStream<int> nodeStream, FSharpOption<CancellationToken> readerStopToken) =>
            PostAsync<ChannelReader<GraphNodePath>>(reply => AdaptiveGraphServiceMessage.NewContextualizeNodes(nodeStream, reply, readerStopToken));

        public FSharpAsync<ChannelReader<GraphSearchStep>> FindGraphAsync(int originNode, FlowDirection direction, FSharpOption<int> limit, FSharpOption<int> maxDepth, FSharpOption<CancellationToken> readerStopToken) =>
            PostAsync<ChannelReader<GraphSearchStep>>(reply => AdaptiveGraphServiceMessage.NewFindGraphAsync(originNode, direction, limit, maxDepth, reply, readerStopToken));

        public FSharpAsync<FrozenDictionary<int, FrozenSet<Insight>>> FindImmediateInsightsAsync(int baseObject) =>
            PostAsync<FrozenDictionary<int, FrozenSet<Insight>>>(reply => AdaptiveGraphServiceMessage.NewFindImmediateInsightsAsync(baseObject, reply));

        public FSharpAsync<ImmutableArray<Insight>> FindImmediateInsightsAsync(InsightQuery query) =>
            PostAsync<ImmutableArray<Insight>>(reply => AdaptiveGraphServiceMessage.NewFindImmediateInsightsSingleAsync(query, reply));

        public FSharpAsync<FrozenDictionary<int, FrozenSet<Insight>>> FindDeclarationInsightsAsync(FSharpList<ValueTuple<int, int>> declarations) =>
            PostAsync<FrozenDictionary<int, FrozenSet<Insight>>>(reply => AdaptiveGraphServiceMessage.NewFindDeclarationInsightsAsync(declarations, reply));

        public FSharpAsync<ChannelReader<int>> FindShortestPathAsync(int fromNode, int toNode, CodeGraphDetail detail, FSharpOption<CancellationToken> readerStopToken) =>
            PostAsync<ChannelReader<int>>(reply => AdaptiveGraphServiceMessage.NewFindShortestPathAsync(fromNode, toNode, detail, reply, readerStopToken));

        public FSharpAsync<ChannelReader<int>> FindCommitsAsync(int originNode, FSharpOption<CancellationToken> readerStopToken) =>
            PostAsync<ChannelReader<int>>(reply => AdaptiveGraphServiceMessage.NewFindCommitsAsync(originNode, reply, readerStopToken));

        public FSharpAsync<ChannelReader<RimdingAnalysisResult>> FindRimdAsync(int originNode, int table, FSharpOption<CancellationToken> readerStopToken) =>
            PostAsync<ChannelReader<RimdingAnalysisResult>>(reply => AdaptiveGraphServiceMessage.NewFindRimdAsync(originNode, table, reply, readerStopToken));

        public FSharpAsync<ChannelReader<OnPremProcedureUsage>> FindOnPremProcedureUsages(FSharpOption<CancellationToken> readerStopToken) =>
            PostAsync<ChannelReader<OnPremProcedureUsage>>(reply => AdaptiveGraphServiceMessage.NewFindOnPremProcedureUsagesAsync(reply, readerStopToken));

        /// <summary>
        /// Reads selectedService.Value directly, so it gives a meaningful answer only after a Start
        /// call has stored a selected service.
        /// </summary>
        public FSharpOption<ISparqlService> Sparql => selectedService.Value.Sparql;

        /// <summary>
        /// Converts the C# message factory into an F# function for PostAndAsyncReply, passing null
        /// for its optional second argument.
        /// </summary>
        private FSharpAsync<T> PostAsync<T>(Func<Agent.Reply<T>, AdaptiveGraphServiceMessage> createMessage) =>
            this.PostAndAsyncReply(FuncConvert.FromFunc(createMessage), null);

        /// <summary>
        /// Delay defers calling DispatchAsync until the agent runs the returned async, so building
        /// this value dispatches nothing.
        /// </summary>
        internal FSharpAsync<Unit> ProcessMessageAsync(AdaptiveGraphServiceMessage msg) =>
            ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(
                FuncConvert.FromFunc(() => FSharpAsync.AwaitTask(DispatchAsync(msg))));

        /// <summary>
        /// Handles exceptions that escape message processing: it logs the exception on a trace
        /// span, records Failed status together with the exception, and returns the Fail directive.
        /// </summary>
        internal FSharpAsync<Agent.ErrorDirective> OnErrorAsync(Exception ex) =>
            ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(
                FuncConvert.FromFunc(() =>
                {
                    using (var span = trace.Info("OnErrorAsync"))
                    {
                        Typex_OTel.debug(span, "error", ex);

                        status.Set(CodeGraphStatus.Failed, FSharpOption<Exception>.Some(ex), null);

                        return ExtraTopLevelOperators.DefaultAsyncBuilder.Return(Agent.ErrorDirective.Fail);
                    }
                }));

        /// <summary>
        /// Records Exit status when the agent stops; Zero completes the async with unit.
        /// </summary>
        internal FSharpAsync<Unit> OnExitAsync() =>
            ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(
                FuncConvert.FromFunc(() =>
                {
                    status.Set(CodeGraphStatus.Exit, null, null);

                    return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                }));

        /// <summary>
        /// Start and Stop change the lifecycle state, and every other known case is forwarded
        /// through QueryAsync with a lambda that calls the matching method on the selected service.
        /// </summary>
        private Task DispatchAsync(AdaptiveGraphServiceMessage msg)
        {
            switch (msg)
            {
                case AdaptiveGraphServiceMessage.Start start:
                    return StartServiceAsync(start.detail, start.progress, start.reply);

                case AdaptiveGraphServiceMessage.Stop stop:
                    return StopServiceAsync(stop.progress, stop.reply);

                case AdaptiveGraphServiceMessage.FindNodes findNodes:
                    return QueryAsync(findNodes.reply, service =>
                        service.FindNodesAsync(findNodes.originNode, findNodes.direction, findNodes.detail, findNodes.limit, findNodes.readerStopToken));

                case AdaptiveGraphServiceMessage.FindMinimalNodes findMinimal:
                    return QueryAsync(findMinimal.reply, service =>
                        service.FindMinimalNodesAsync(findMinimal.nodeIds, findMinimal.closureDirection, findMinimal.readerStopToken));

                case AdaptiveGraphServiceMessage.ContextualizeNodes contextualize:
                    return QueryAsync(contextualize.reply, service =>
                        service.ContextualizeNodesAsync(contextualize.nodeStream, contextualize.readerStopToken));

                case AdaptiveGraphServiceMessage.FindGraphAsync findGraph:
                    return QueryAsync(findGraph.reply, service =>
                        service.FindGraphAsync(findGraph.originNode, findGraph.direction, findGraph.limit, findGraph.maxDepth, findGraph.readerStopToken));

                case AdaptiveGraphServiceMessage.FindImmediateInsightsAsync immediateInsights:
                    return QueryAsync(immediateInsights.reply, service =>
                        service.FindImmediateInsightsAsync(immediateInsights.baseObject));

                case AdaptiveGraphServiceMessage.FindImmediateInsightsSingleAsync singleInsights:
                    return QueryAsync(singleInsights.reply, service =>
                        service.FindImmediateInsightsAsync(singleInsights.query));

                case AdaptiveGraphServiceMessage.FindDeclarationInsightsAsync declarationInsights:
                    return QueryAsync(declarationInsights.reply, service =>
                        service.FindDeclarationInsightsAsync(declarationInsights.declarations));

                case AdaptiveGraphServiceMessage.FindShortestPathAsync shortestPath:
                    return QueryAsync(shortestPath.reply, service =>
                        service.FindShortestPathAsync(shortestPath.fromNode, shortestPath.toNode, shortestPath.detail, shortestPath.readerStopToken));

                case AdaptiveGraphServiceMessage.FindCommitsAsync commits:
                    return QueryAsync(commits.reply, service =>
                        service.FindCommitsAsync(commits.originNode, commits.readerStopToken));

                case AdaptiveGraphServiceMessage.FindRimdAsync rimd:
                    return QueryAsync(rimd.reply, service =>
                        service.FindRimdAsync(rimd.originNode, rimd.table, rimd.readerStopToken));

                // Sparql is an F# option whose None value is null in .NET, hence the null check;
                // the throw happens inside QueryAsync's try block, so it reaches the caller
                // through reply.Fail instead of OnErrorAsync.
                case AdaptiveGraphServiceMessage.SparqlQuery sparqlQuery:
                    return QueryAsync(sparqlQuery.reply, service =>
                    {
                        FSharpOption<ISparqlService> sparql = service.Sparql;

                        if (sparql == null)
                            throw new CodeGraphServiceSparqlQueryException("SPARQL not supported at this detail level", sparqlQuery.query, null);

                        return sparql.Value.ExecuteSparqlAsync(sparqlQuery.query, sparqlQuery.accept);
                    });

                case AdaptiveGraphServiceMessage.FindOnPremProcedureUsagesAsync onPremUsages:
                    return QueryAsync(onPremUsages.reply, service =>
                        service.FindOnPremProcedureUsages(onPremUsages.readerStopToken));

                // An unrecognised message completes at once and no reply is ever sent for it.
                default:
                    return Task.CompletedTask;
            }
        }

        /// <summary>
        /// Moves the service from Inactive to Active by starting the backing service that matches
        /// the requested detail.
        /// </summary>
        private async Task StartServiceAsync(CodeGraphDetail detail, IProgress<CodeGraphStartProgressInfo> progress, Agent.Reply<Unit> reply)
        {
            try
            {
                // Throws unless status is Inactive; the catch below only fails the reply, so a
                // second Start leaves the running service and its status untouched.
                CodeGraphServiceStatusAssertionException.Assert(CodeGraphStatus.Inactive, status.status);

                // A procedural detail selects the procedural service and every other detail
                // selects the full service; the first Value access creates that service.
                ICodeGraphService service =
                    detail.IsProcedural
                        ? proceduralDetailService.Value
                        : fullDetailService.Value;

                // Stored before starting so that Stop, queries and the Sparql property can reach
                // the service; it stays set even if the start then fails.
                selectedService = FSharpOption<ICodeGraphService>.Some(service);

                // While the backing service starts, every status change it raises is copied into
                // this service's status, so callers can observe progress.
                FSharpHandler<CodeGraphStatusChangedEvent> onStatusChanged =
                    (sender, ev) => status.Set(ev.status, null, null);

                service.StatusChanged += onStatusChanged;

                try
                {
                    // StartImmediateAsTask runs the F# async as a task starting on the current
                    // thread, and the await waits for the backing start to finish or throw.
                    await FSharpAsync.StartImmediateAsTask(service.StartAsync(detail, progress), null);

                    // Set after the backing start completes, so Active replaces whatever
                    // intermediate status was copied from the backing service's events.
                    status.Set(CodeGraphStatus.Active, null, null);

                    reply.Ok(null);
                }
                finally
                {
                    // Unsubscribes in every outcome, so later events from the backing service no
                    // longer change this service's status.
                    service.StatusChanged -= onStatusChanged;
                }
            }
            catch (CodeGraphServiceStatusAssertionException ex)
            {
                reply.Fail(ex);
            }
            catch (Exception ex)
            {
                reply.Fail(ex);

                status.Set(CodeGraphStatus.Failed, FSharpOption<Exception>.Some(ex), null);
            }
        }

        /// <summary>
        /// Reverses StartServiceAsync: it requires Active status and stops the service that Start
        /// selected.
        /// </summary>
        private async Task StopServiceAsync(IProgress<ProgressInfo> progress, Agent.Reply<Unit> reply)
        {
            try
            {
                CodeGraphServiceStatusAssertionException.Assert(CodeGraphStatus.Active, status.status);

                // The Active check above means a successful Start has already stored this service.
                ICodeGraphService service = selectedService.Value;

                FSharpHandler<CodeGraphStatusChangedEvent> onStatusChanged =
                    (sender, ev) => status.Set(ev.status, null, null);

                service.StatusChanged += onStatusChanged;

                try
                {
                    await FSharpAsync.StartImmediateAsTask(service.StopAsync(progress), null);

                    // Returning to Inactive allows a later Start, which may select the other
                    // backing service.
                    status.Set(CodeGraphStatus.Inactive, null, null);

                    reply.Ok(null);
                }
                finally
                {
                    service.StatusChanged -= onStatusChanged;
                }
            }
            catch (CodeGraphServiceStatusAssertionException ex)
            {
                reply.Fail(ex);
            }
            catch (Exception ex)
            {
                // As in StartServiceAsync, only errors other than the status check mark the
                // service Failed.
                reply.Fail(ex);

                status.Set(CodeGraphStatus.Failed, FSharpOption<Exception>.Some(ex), null);
            }
        }

        /// <summary>
        /// Every query requires Active status and runs against the selected service. Any exception,
        /// including a failed status check or an error from the query itself, goes back to the
        /// caller through reply.Fail and leaves status unchanged, unlike a failed Start or Stop.
        /// </summary>
        private async Task QueryAsync<T>(Agent.Reply<T> reply, Func<ICodeGraphService, FSharpAsync<T>> query)
        {
            try
            {
                CodeGraphServiceStatusAssertionException.Assert(CodeGraphStatus.Active, status.status);

                // The query lambda is invoked inside the try block, so exceptions thrown while
                // building the async are caught as well as those thrown while running it.
                T result = await FSharpAsync.StartImmediateAsTask(query(selectedService.Value), null);

                reply.Ok(result);
            }
            catch (Exception ex)
            {
                reply.Fail(ex);
            }
        }
    }
}
