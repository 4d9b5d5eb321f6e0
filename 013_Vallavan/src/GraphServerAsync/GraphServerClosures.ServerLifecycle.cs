/*
 * Builds the async workflow that shuts the graph server down, and supplies small function objects
 * that turn lifecycle and query requests into GraphServerServiceMessage values.
 * ServerBoundAsyncFactory takes a deferred deactivation step, wraps it in TrySwallowAsync, and
 * binds it to a continuation that runs the step setting the service status to Exit. SuccessReturn,
 * SuccessComputation and BindComputation run an inner async and then complete with unit. Each
 * mapper class holds the arguments of one request; when handed an Agent.Reply, it packs them with
 * that reply into the matching message case.
 */
#nullable enable

namespace GraphServerAsync;

using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Basis;
using Agent = Vallavan.Basis.Agent;
using Vallavan.Graph;
using Vallavan.Graph.Server;
using Vallavan.Graph.Sparql;
using Vallavan.License;
using System;
using System.Collections.Frozen;
using System.Collections.Immutable;
using System.Threading;
using System.Threading.Channels;

	static partial class GraphServerClosures {
		internal sealed partial class ServerBoundAsyncFactory : FSharpFunc<Unit, FSharpAsync<Unit>> {
			internal ServerBoundAsyncFactory(GraphServerService @this)
			{
			    this.@this = @this;
			}
			/// <summary>
			/// Only builds the workflow here; no deactivation or status change happens until the
			/// returned async is run.
			/// </summary>
			public override FSharpAsync<Unit> Invoke(Unit unitVar) {
				// Delay defers DeactivateStep.Invoke until the workflow runs, so
				// DeactivateAndResetStateAsync is not called while the workflow is being built.
				FSharpAsync<Unit> deactivate = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new DeactivateStep(this.@this));
				FSharpAsync<Unit> guarded = AsyncPrimitives.MakeAsync<Unit>(new TrySwallowAsync(deactivate));
				// Also delayed, so the status write in ExitStatusStep happens only when this part
				// of the chain is reached, not when Invoke is called.
				FSharpAsync<Unit> exitStatus = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new ExitStatusStep(this.@this));
				// ReturnComputation wraps exitStatus so it fits the continuation shape the bind
				// expects; the unit result of the guarded step is its input.
				FSharpFunc<Unit, FSharpAsync<Unit>> continuation = new ReturnComputation(exitStatus);
				// The order is guarded deactivation first, then the Exit status step as its
				// continuation.
				return AsyncPrimitives.MakeAsync<Unit>(new BindSequentialAsync(guarded, continuation));
			}
		}

		/// <summary>
		/// Ends an async activation at once with the unit result, so a continuation built on it
		/// adds no further work.
		/// </summary>
		[Serializable]
		internal sealed class SuccessReturn : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
			internal SuccessReturn() {
			}

			public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
				// F# represents the unit value as null in .NET, so passing null here is the unit
				// result.
				return AsyncActivation<Unit>.Success(ctxt, null);
			}

			/// <summary>
			/// The class keeps no state, so one shared instance serves every caller.
			/// </summary>
			internal static readonly SuccessReturn Completed = new SuccessReturn();
		}

		/// <summary>
		/// Continuation that ignores its unit input and yields an async that completes immediately;
		/// BindComputation uses it to finish after its inner computation.
		/// </summary>
		[Serializable]
		internal sealed class SuccessComputation : FSharpFunc<Unit, FSharpAsync<Unit>> {
			internal SuccessComputation() {
			}

			public override FSharpAsync<Unit> Invoke(Unit unitVar) {
				return AsyncPrimitives.MakeAsync<Unit>(SuccessReturn.Completed);
			}

			internal static readonly SuccessComputation Instance = new SuccessComputation();
		}

		/// <summary>
		/// Runs a captured async inside the caller's activation and then completes with unit, the
		/// same effect as awaiting it and returning nothing.
		/// </summary>
		[Serializable]
		internal sealed class BindComputation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
			public FSharpAsync<Unit> computation;

			internal BindComputation(FSharpAsync<Unit> computation) {
				this.computation = computation;
			}

			public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
				// Bind runs computation first and passes its unit result to
				// SuccessComputation.Instance, which completes without further work.
				return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, SuccessComputation.Instance);
			}
		}

		[Serializable]
		internal sealed partial class DeactivateStep : FSharpFunc<Unit, FSharpAsync<Unit>> {
			public GraphServerService @this;
			internal DeactivateStep(GraphServerService @this)
			{
			    this.@this = @this;
			}

			/// <summary>
			/// Called only when the Delay in ServerBoundAsyncFactory is forced, i.e. when the
			/// shutdown workflow starts running.
			/// </summary>
			public override FSharpAsync<Unit> Invoke(Unit unitVar) {
				// A Progress created with no handler and no subscriber, so any progress reported
				// during deactivation is dropped.
				FSharpAsync<Unit> deactivate = this.@this.DeactivateAndResetStateAsync(new Progress<ProgressInfo>());
				return AsyncPrimitives.MakeAsync<Unit>(new BindComputation(deactivate));
			}
		}

		[Serializable]
		internal sealed partial class ExitStatusStep : FSharpFunc<Unit, FSharpAsync<Unit>> {
			public GraphServerService @this;
			internal ExitStatusStep(GraphServerService @this)
			{
			    this.@this = @this;
			}

			public override FSharpAsync<Unit> Invoke(Unit unitVar) {
				// The status is written synchronously at the moment this step is invoked, before
				// the returned async is even started.
				this.@this.status.Set(CodeGraphStatus.Exit, null, null);
				// Zero is an async that completes with unit, so the Exit step ends the chain
				// without further work.
				return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
			}
		}

		/// <summary>
		/// Pairs a SPARQL query string and its set of accepted result formats with the reply that
		/// will receive the result stream.
		/// </summary>
		[Serializable]
		internal sealed class SparqlQueryMapper : FSharpFunc<Agent.Reply<SparqlResultsStream>, GraphServerServiceMessage> {
			public string query;
			public FSharpSet<SparqlResultsFormat> accept;

			internal SparqlQueryMapper(string query, FSharpSet<SparqlResultsFormat> accept) {
				this.query = query;
				this.accept = accept;
			}

			/// <summary>
			/// Each call builds a new message, but every message built by one instance shares the
			/// same captured query and accept set.
			/// </summary>
			public override GraphServerServiceMessage Invoke(Agent.Reply<SparqlResultsStream> reply) {
				return GraphServerServiceMessage.NewSparqlQuery(query, accept, reply);
			}
		}

		/// <summary>
		/// Carries the detail level and start progress sink into a Start message; the reply gets
		/// unit once the service has handled it.
		/// </summary>
		[Serializable]
		internal sealed class StartMapper : FSharpFunc<Agent.Reply<Unit>, GraphServerServiceMessage> {
			public CodeGraphDetail detail;
			public IProgress<CodeGraphStartProgressInfo> progress;

			internal StartMapper(CodeGraphDetail detail, IProgress<CodeGraphStartProgressInfo> progress) {
				this.detail = detail;
				this.progress = progress;
			}

			public override GraphServerServiceMessage Invoke(Agent.Reply<Unit> reply) {
				return GraphServerServiceMessage.NewStart(detail, progress, reply);
			}
		}

		/// <summary>
		/// Carries the stop progress sink into a Stop message whose reply gets unit.
		/// </summary>
		[Serializable]
		internal sealed class StopMapper : FSharpFunc<Agent.Reply<Unit>, GraphServerServiceMessage> {
			public IProgress<ProgressInfo> progress;

			internal StopMapper(IProgress<ProgressInfo> progress) {
				this.progress = progress;
			}

			public override GraphServerServiceMessage Invoke(Agent.Reply<Unit> reply) {
				return GraphServerServiceMessage.NewStop(progress, reply);
			}
		}

		/// <summary>
		/// Carries a stream of node ids and an optional stop token; the reply receives a channel
		/// reader of GraphNodePath values.
		/// </summary>
		[Serializable]
		internal sealed class ContextualizeNodesMapper : FSharpFunc<Agent.Reply<ChannelReader<GraphNodePath>>, GraphServerServiceMessage> {
			public DataStream<int> nodeStream;
			public FSharpOption<CancellationToken> readerStopToken;

			internal ContextualizeNodesMapper(DataStream<int> nodeStream, FSharpOption<CancellationToken> readerStopToken) {
				this.nodeStream = nodeStream;
				this.readerStopToken = readerStopToken;
			}

			/// <summary>
			/// The message takes the reply before the stop token, so argument order differs from
			/// the constructor.
			/// </summary>
			public override GraphServerServiceMessage Invoke(Agent.Reply<ChannelReader<GraphNodePath>> reply) {
				return GraphServerServiceMessage.NewContextualizeNodes(nodeStream, reply, readerStopToken);
			}
		}

		/// <summary>
		/// Captures the origin, direction, detail, optional limit and optional stop token for a
		/// node search whose results arrive as node ids on a channel reader.
		/// </summary>
		[Serializable]
		internal sealed class FindNodesMapper : FSharpFunc<Agent.Reply<ChannelReader<int>>, GraphServerServiceMessage> {
			public int originNode;
			public FlowDirection direction;
			public CodeGraphDetail detail;
			public FSharpOption<int> limit;
			public FSharpOption<CancellationToken> readerStopToken;

			internal FindNodesMapper(int originNode, FlowDirection direction, CodeGraphDetail detail, FSharpOption<int> limit, FSharpOption<CancellationToken> readerStopToken) {
				this.originNode = originNode;
				this.direction = direction;
				this.detail = detail;
				this.limit = limit;
				this.readerStopToken = readerStopToken;
			}

			/// <summary>
			/// The reply goes in fifth position, between limit and readerStopToken, as the message
			/// case expects.
			/// </summary>
			public override GraphServerServiceMessage Invoke(Agent.Reply<ChannelReader<int>> reply) {
				return GraphServerServiceMessage.NewFindNodes(originNode, direction, detail, limit, reply, readerStopToken);
			}
		}

		/// <summary>
		/// Carries a set of node ids and a closure direction; the reply receives a set of node ids
		/// rather than a stream.
		/// </summary>
		[Serializable]
		internal sealed class FindMinimalNodesMapper : FSharpFunc<Agent.Reply<FSharpSet<int>>, GraphServerServiceMessage> {
			public FSharpSet<int> nodeIds;
			public FlowDirection closureDirection;
			public FSharpOption<CancellationToken> readerStopToken;

			internal FindMinimalNodesMapper(FSharpSet<int> nodeIds, FlowDirection closureDirection, FSharpOption<CancellationToken> readerStopToken) {
				this.nodeIds = nodeIds;
				this.closureDirection = closureDirection;
				this.readerStopToken = readerStopToken;
			}

			public override GraphServerServiceMessage Invoke(Agent.Reply<FSharpSet<int>> reply) {
				return GraphServerServiceMessage.NewFindMinimalNodes(nodeIds, closureDirection, reply, readerStopToken);
			}
		}

		/// <summary>
		/// Captures limit and maxDepth as separate options; the reply receives a channel reader of
		/// GraphSearchStep values.
		/// </summary>
		[Serializable]
		internal sealed class FindGraphMapper : FSharpFunc<Agent.Reply<ChannelReader<GraphSearchStep>>, GraphServerServiceMessage> {
			public int originNode;
			public FlowDirection direction;
			public FSharpOption<int> limit;
			public FSharpOption<int> maxDepth;
			public FSharpOption<CancellationToken> readerStopToken;

			internal FindGraphMapper(int originNode, FlowDirection direction, FSharpOption<int> limit, FSharpOption<int> maxDepth, FSharpOption<CancellationToken> readerStopToken) {
				this.originNode = originNode;
				this.direction = direction;
				this.limit = limit;
				this.maxDepth = maxDepth;
				this.readerStopToken = readerStopToken;
			}

			public override GraphServerServiceMessage Invoke(Agent.Reply<ChannelReader<GraphSearchStep>> reply) {
				return GraphServerServiceMessage.NewFindGraphAsync(originNode, direction, limit, maxDepth, reply, readerStopToken);
			}
		}

		/// <summary>
		/// Carries one base object id; the reply receives a frozen map from node id to frozen
		/// insight sets.
		/// </summary>
		[Serializable]
		internal sealed class FindImmediateInsightsMapper : FSharpFunc<Agent.Reply<FrozenDictionary<int, FrozenSet<Insight>>>, GraphServerServiceMessage> {
			public int baseObject;

			internal FindImmediateInsightsMapper(int baseObject) {
				this.baseObject = baseObject;
			}

			public override GraphServerServiceMessage Invoke(Agent.Reply<FrozenDictionary<int, FrozenSet<Insight>>> reply) {
				return GraphServerServiceMessage.NewFindImmediateInsightsAsync(baseObject, reply);
			}
		}

		/// <summary>
		/// Carries a single InsightQuery; the reply receives an immutable array of insights.
		/// </summary>
		[Serializable]
		internal sealed class FindSingleInsightMapper : FSharpFunc<Agent.Reply<ImmutableArray<Insight>>, GraphServerServiceMessage> {
			public InsightQuery query;

			internal FindSingleInsightMapper(InsightQuery query) {
				this.query = query;
			}

			public override GraphServerServiceMessage Invoke(Agent.Reply<ImmutableArray<Insight>> reply) {
				return GraphServerServiceMessage.NewFindImmediateInsightsSingleAsync(query, reply);
			}
		}

		/// <summary>
		/// Carries a list of integer pairs; the reply gets the same frozen map shape as
		/// FindImmediateInsightsMapper.
		/// </summary>
		[Serializable]
		internal sealed class FindDeclarationInsightsMapper : FSharpFunc<Agent.Reply<FrozenDictionary<int, FrozenSet<Insight>>>, GraphServerServiceMessage> {
			public FSharpList<ValueTuple<int, int>> declarations;

			internal FindDeclarationInsightsMapper(FSharpList<ValueTuple<int, int>> declarations) {
				this.declarations = declarations;
			}

			public override GraphServerServiceMessage Invoke(Agent.Reply<FrozenDictionary<int, FrozenSet<Insight>>> reply) {
				return GraphServerServiceMessage.NewFindDeclarationInsightsAsync(declarations, reply);
			}
		}

		/// <summary>
		/// Carries the two end nodes and detail level; the reply receives the path's node ids on a
		/// channel reader.
		/// </summary>
		[Serializable]
		internal sealed class ShortestPathMapper : FSharpFunc<Agent.Reply<ChannelReader<int>>, GraphServerServiceMessage> {
			public int fromNode;
			public int toNode;
			public CodeGraphDetail detail;
			public FSharpOption<CancellationToken> readerStopToken;

			internal ShortestPathMapper(int fromNode, int toNode, CodeGraphDetail detail, FSharpOption<CancellationToken> readerStopToken) {
				this.fromNode = fromNode;
				this.toNode = toNode;
				this.detail = detail;
				this.readerStopToken = readerStopToken;
			}

			public override GraphServerServiceMessage Invoke(Agent.Reply<ChannelReader<int>> reply) {
				return GraphServerServiceMessage.NewFindShortestPathAsync(fromNode, toNode, detail, reply, readerStopToken);
			}
		}

		/// <summary>
		/// Carries only an origin node and optional stop token; the reply receives node ids on a
		/// channel reader.
		/// </summary>
		[Serializable]
		internal sealed class CommitsMapper : FSharpFunc<Agent.Reply<ChannelReader<int>>, GraphServerServiceMessage> {
			public int originNode;
			public FSharpOption<CancellationToken> readerStopToken;

			internal CommitsMapper(int originNode, FSharpOption<CancellationToken> readerStopToken) {
				this.originNode = originNode;
				this.readerStopToken = readerStopToken;
			}

			public override GraphServerServiceMessage Invoke(Agent.Reply<ChannelReader<int>> reply) {
				return GraphServerServiceMessage.NewFindCommitsAsync(originNode, reply, readerStopToken);
			}
		}

		/// <summary>
		/// Carries an origin node and a table id; the reply receives RimdingAnalysisResult values
		/// on a channel reader.
		/// </summary>
		[Serializable]
		internal sealed class RimdMapper : FSharpFunc<Agent.Reply<ChannelReader<RimdingAnalysisResult>>, GraphServerServiceMessage> {
			public int originNode;
			public int table;
			public FSharpOption<CancellationToken> readerStopToken;

			internal RimdMapper(int originNode, int table, FSharpOption<CancellationToken> readerStopToken) {
				this.originNode = originNode;
				this.table = table;
				this.readerStopToken = readerStopToken;
			}

			public override GraphServerServiceMessage Invoke(Agent.Reply<ChannelReader<RimdingAnalysisResult>> reply) {
				return GraphServerServiceMessage.NewFindRimdAsync(originNode, table, reply, readerStopToken);
			}
		}

		/// <summary>
		/// Takes no query arguments beyond the optional stop token, so every message it builds
		/// differs only in its reply.
		/// </summary>
		[Serializable]
		internal sealed class ProcedureUsageMapper : FSharpFunc<Agent.Reply<ChannelReader<OnPremProcedureUsage>>, GraphServerServiceMessage> {
			public FSharpOption<CancellationToken> readerStopToken;

			internal ProcedureUsageMapper(FSharpOption<CancellationToken> readerStopToken) {
				this.readerStopToken = readerStopToken;
			}

			public override GraphServerServiceMessage Invoke(Agent.Reply<ChannelReader<OnPremProcedureUsage>> reply) {
				// The reply comes before the stop token in the message, matching the other
				// streaming cases.
				return GraphServerServiceMessage.NewFindOnPremProcedureUsages(reply, readerStopToken);
			}
		}
	}
