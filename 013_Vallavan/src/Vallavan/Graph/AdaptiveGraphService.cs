/*
 * Exposes one code-graph service interface in front of two lazily created inner graph services, by
 * running as a channel agent. Each query, start and stop call is turned into an
 * AdaptiveGraphServiceMessage, posted to the agent's queue, and completed through the Reply the
 * message carries, so handling is serialized per message. Read-only members (counts, index,
 * detail, Sparql) and DumpInsightsAsync skip the queue and forward directly to whichever service
 * is currently held in selectedService. Status and its change event come from a shared
 * CodeGraphStatusRelay, and shutdown stops only the inner services that were actually created.
 */
using System;
using System.Collections.Frozen;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Threading;
using System.Threading.Channels;
using System.Threading.Tasks;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Basis;
using Vallavan.Basis.Agent;
using Vallavan.Index;
using Vallavan.License;
using Vallavan.Semantics;
using Vallavan.Workspace;
namespace Vallavan.Graph;

[CompilationMapping(SourceConstructFlags.ObjectType)]
[Serializable]
public sealed partial class AdaptiveGraphService
  : ChannelAgent<AdaptiveGraphServiceMessage>
  , ICodeGraphService
  , IAgentProtocol<AdaptiveGraphServiceMessage>
{
  /// <summary>
  /// Identifier handed in at construction and returned unchanged by ICodeGraphService.Id.
  /// </summary>
  internal CodeGraphServiceId serviceId;
  internal static Trace<AdaptiveGraphService> trace = new Trace<AdaptiveGraphService>(nameof(AdaptiveGraphService));
  /// <summary>
  /// Neither inner service exists until its Lazy is first read through Value, and OnShutdownAsync
  /// relies on IsValueCreated to skip ones never built.
  /// </summary>
  internal Lazy<ICodeGraphService> proceduralDetailService;
  internal Lazy<ICodeGraphService> fullDetailService;
  /// <summary>
  /// A null FSharpOption is F# None: with no selection, the forwarding members return 0 or None
  /// instead of throwing.
  /// </summary>
  internal FSharpOption<ICodeGraphService> selectedService;
  /// <summary>
  /// The status relay holds the current status and the statusChanged event that StatusChanged
  /// subscribers are attached to.
  /// </summary>
  internal CodeGraphStatusRelay status;
  /// <summary>
  /// Returns the interface type, so callers reach the agent only through ICodeGraphService; the two
  /// factory functions receive the same serviceId.
  /// </summary>
  public static ICodeGraphService New(
    CodeGraphServiceId serviceId,
    FSharpFunc<CodeGraphServiceId, ICodeGraphService> createProceduralDetailService,
    FSharpFunc<CodeGraphServiceId, ICodeGraphService> createFullDetailService)
    => new AdaptiveGraphService(serviceId, createProceduralDetailService, createFullDetailService);
  /// <summary>
  /// Delay wraps the call so ProcessMessageAsync does not start until the agent runs the returned
  /// async, not when OnMessageAsync is called.
  /// </summary>
  FSharpAsync<Unit> IAgentProtocol<AdaptiveGraphServiceMessage>.OnMessageAsync(AdaptiveGraphServiceMessage msg)
  {
    return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(
      FuncConvert.FromFunc(() => ProcessMessageAsync(msg)));
  }
  FSharpAsync<ErrorDirective> IAgentProtocol<AdaptiveGraphServiceMessage>.OnErrorAsync(
    AdaptiveGraphServiceMessage _arg1,
    Exception ex)
  {
    // Logs the exception with the failing message's context and returns Resume, so one failing
    // message does not stop the agent from handling later ones.
    async ValueTask<ErrorDirective> ResumeWithWarning()
    {
      await trace.ErrorAsync(
        $"{nameof(IAgentProtocol<AdaptiveGraphServiceMessage>.OnErrorAsync)}(): Handling a message raised an exception: {ex}");
      return ErrorDirective.Resume;
    }
    return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(
      FuncConvert.FromFunc(() => FSharpAsync.AwaitTask(ResumeWithWarning().AsTask())));
  }
  FSharpAsync<Unit> IAgentProtocol<AdaptiveGraphServiceMessage>.OnShutdownAsync()
  {
    async ValueTask<Unit> onShutdownAsync()
    {
      // Reading Value here would create a service just to stop it, so only services already
      // materialized are stopped, procedural first and then full detail, each awaited before the
      // next.
      if (proceduralDetailService is { IsValueCreated: true })
      {
        await FSharpAsync.StartAsTask(proceduralDetailService.Value.StopAsync(progress: null), cancellationToken: default);
      }
      if (fullDetailService is { IsValueCreated: true } )
      {
        await FSharpAsync.StartAsTask(fullDetailService.Value.StopAsync(progress: null), cancellationToken: default);
      }
      return default;
    }
    return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(
      FuncConvert.FromFunc(() => FSharpAsync.AwaitTask(onShutdownAsync().AsTask())));
  }
  /// <summary>
  /// Disposal goes through the public StopAsync, so it is queued as an OnStop message behind any
  /// messages already posted and waits for its reply.
  /// </summary>
  async ValueTask IAgentProtocol<AdaptiveGraphServiceMessage>.OnDisposeAsync()
  {
    await FSharpAsync.StartAsTask(
      ((ICodeGraphService)this).StopAsync(null),
      cancellationToken: default);
  }
  CodeGraphServiceId ICodeGraphService.Id => this.serviceId;
  CodeGraphStatus ICodeGraphService.Status => this.status.status;
  event FSharpHandler<CodeGraphStatusChangedEvent> ICodeGraphService.StatusChanged
  {
    add
    {
      // Handlers are attached to the relay's event Publish, so subscribing and unsubscribing never
      // go through the agent queue.
      var tempStatus = this.status;
      tempStatus.statusChanged.Publish.AddHandler(value);
    }
    remove
    {
      var tempStatus = this.status;
      tempStatus.statusChanged.Publish.RemoveHandler(value);
    }
  }
  /// <summary>
  /// Example: before any service is selected, NodeCount, EdgeCount and EstimatedBytesUsed all read
  /// 0 through the null-conditional fallback.
  /// </summary>
  int ICodeGraphService.NodeCount => this.selectedService?.Value.NodeCount ?? 0;
  int ICodeGraphService.EdgeCount => this.selectedService?.Value.EdgeCount ?? 0;
  long ICodeGraphService.EstimatedBytesUsed => this.selectedService?.Value.EstimatedBytesUsed ?? 0;
  FSharpOption<WorkspaceCodeGraphIndex> ICodeGraphService.GraphIndex
  {
    get
    {
      // Reading the field once into a local keeps the null check and the Value access on the same
      // option even if the field is reassigned in between.
      var selectedService = this.selectedService;
      if (selectedService is null) return null;
      return selectedService.Value.GraphIndex;
    }
  }
  FSharpOption<CodeGraphDetail> ICodeGraphService.Detail
  {
    get
    {
      var selectedService = this.selectedService;
      if (selectedService is null) return null;
      return selectedService.Value.Detail;
    }
  }
  FSharpAsync<Unit> ICodeGraphService.StartAsync(CodeGraphDetail detail, IProgress<CodeGraphStartProgressInfo>? progress)
  {
      // Posts OnStart with the requested detail and progress and completes when the handler
      // replies; this call uses the ambient post token, while StopAsync posts with null.
      return this.PostAndAsyncReply(
        FuncConvert.FromFunc<Reply<Unit>, AdaptiveGraphServiceMessage>(
          reply => AdaptiveGraphServiceMessage.NewOnStart(detail, progress, reply)),
        AgentCancellation.AmbientPostToken);
  }
  FSharpAsync<Unit> ICodeGraphService.StopAsync(IProgress<ProgressInfo>? progress)
  {
    return this.PostAndAsyncReply(
      FuncConvert.FromFunc<Reply<Unit>, AdaptiveGraphServiceMessage>(
        reply => AdaptiveGraphServiceMessage.NewOnStop(progress, reply)),
      null);
  }
  FSharpAsync<ChannelReader<GraphNodePath>> ICodeGraphService.ContextualizeNodesAsync(DataStream<int> nodeStream, FSharpOption<CancellationToken>? readerStopToken)
  {
    // The reply carries a ChannelReader, so the awaited async finishes once the reader is handed
    // over, while path items can keep arriving on it afterwards.
    return this.PostAndAsyncReply(
      FuncConvert.FromFunc<Reply<ChannelReader<GraphNodePath>>, AdaptiveGraphServiceMessage>(
        reply => AdaptiveGraphServiceMessage.NewContextualizeNodes(
          nodeStream,
          readerStopToken,
          reply)),
      AgentCancellation.AmbientPostToken);
  }
  FSharpAsync<ChannelReader<int>> ICodeGraphService.FindNodesAsync(
    int originNode,
    FlowDirection direction,
    CodeGraphDetail detail,
    FSharpOption<int>? limit,
    FSharpOption<CancellationToken>? readerStopToken)
  {
    return this.PostAndAsyncReply(
      FuncConvert.FromFunc<Reply<ChannelReader<int>>, AdaptiveGraphServiceMessage>(
        reply => AdaptiveGraphServiceMessage.NewFindNodes(
          originNode,
          direction,
          detail,
          limit,
          readerStopToken,
          reply)),
      null);
  }
  FSharpAsync<FSharpSet<int>> ICodeGraphService.FindMinimalNodesAsync(
    FSharpSet<int> nodeIds,
    FlowDirection closureDirection,
    FSharpOption<CancellationToken>? readerStopToken)
  {
    return this.PostAndAsyncReply(
      FuncConvert.FromFunc<Reply<FSharpSet<int>>, AdaptiveGraphServiceMessage>(
        reply => AdaptiveGraphServiceMessage.NewFindMinimalNodes(
          nodeIds,
          closureDirection,
          readerStopToken,
          reply)),
      null);
  }
  FSharpAsync<ChannelReader<GraphSearchStep>> ICodeGraphService.FindGraphAsync(
    int originNode,
    FlowDirection direction,
    FSharpOption<int>? limit,
    FSharpOption<int>? maxDepth,
    FSharpOption<CancellationToken>? readerStopToken)
  {
    return this.PostAndAsyncReply(
      FuncConvert.FromFunc<Reply<ChannelReader<GraphSearchStep>>, AdaptiveGraphServiceMessage>(
        reply => AdaptiveGraphServiceMessage.NewFindGraph(
          originNode,
          direction,
          limit,
          maxDepth,
          readerStopToken,
          reply)),
      null);
  }
  FSharpAsync<FrozenDictionary<int, FrozenSet<Insight>>> ICodeGraphService.FindImmediateInsightsAsync(int baseObject)
  {
    return this.PostAndAsyncReply(
      FuncConvert.FromFunc<Reply<FrozenDictionary<int, FrozenSet<Insight>>>, AdaptiveGraphServiceMessage>(
        reply => AdaptiveGraphServiceMessage.NewFindImmediateInsightsWithObject(baseObject, reply)),
      AgentCancellation.AmbientPostToken);
  }
  FSharpAsync<ImmutableArray<Insight>> ICodeGraphService.FindImmediateInsightsAsync(InsightQuery query)
  {
    return this.PostAndAsyncReply(
      FuncConvert.FromFunc<Reply<ImmutableArray<Insight>>, AdaptiveGraphServiceMessage>(
        reply => AdaptiveGraphServiceMessage.NewFindImmediateInsightsWithQuery(query, reply)),
      AgentCancellation.AmbientPostToken);
  }
  FSharpAsync<FrozenDictionary<int,FrozenSet<Insight>>> ICodeGraphService.FindDeclarationInsightsAsync(FSharpList<(int, int)> declarations)
  {
    return this.PostAndAsyncReply(
      FuncConvert.FromFunc<Reply<FrozenDictionary<int, FrozenSet<Insight>>>, AdaptiveGraphServiceMessage>(
        reply => AdaptiveGraphServiceMessage.NewFindDeclarationInsights(declarations, reply)),
      AgentCancellation.AmbientPostToken);
  }
  FSharpAsync<ChannelReader<int>> ICodeGraphService.FindShortestPathAsync(
    int fromNode,
    int toNode,
    CodeGraphDetail detail,
    FSharpOption<CancellationToken>? readerStopToken)
  {
    return this.PostAndAsyncReply(
      FuncConvert.FromFunc<Reply<ChannelReader<int>>, AdaptiveGraphServiceMessage>(
        reply => AdaptiveGraphServiceMessage.NewFindShortestPath(
          fromNode,
          toNode,
          detail,
          readerStopToken,
          reply)),
      null);
  }
  FSharpAsync<ChannelReader<int>> ICodeGraphService.FindCommitsAsync(
    int originNode,
    FSharpOption<CancellationToken>? readerStopToken)
  {
    return this.PostAndAsyncReply(
      FuncConvert.FromFunc<Reply<ChannelReader<int>>, AdaptiveGraphServiceMessage>(
        reply => AdaptiveGraphServiceMessage.NewFindCommits(
          originNode,
          readerStopToken,
          reply)),
      null);
  }
  FSharpAsync<ChannelReader<RimdingAnalysisResult>> ICodeGraphService.FindRimdAsync(int originNode, int table, FSharpOption<CancellationToken>? readerStopToken)
  {
    return this.PostAndAsyncReply(
      FuncConvert.FromFunc<Reply<ChannelReader<RimdingAnalysisResult>>, AdaptiveGraphServiceMessage>(
        reply => AdaptiveGraphServiceMessage.NewFindRimd(
          originNode,
          table,
          readerStopToken,
          reply)),
      null);
  }
  FSharpAsync<ChannelReader<OnPremProcedureUsage>> ICodeGraphService.FindOnPremProcedureUsages(FSharpOption<CancellationToken>? readerStopToken)
  {
    return this.PostAndAsyncReply(
      FuncConvert.FromFunc<Reply<ChannelReader<OnPremProcedureUsage>>, AdaptiveGraphServiceMessage>(
        reply => AdaptiveGraphServiceMessage.NewFindOnPremProcedureUsages(readerStopToken, reply)),
      null);
  }
  /// <summary>
  /// Yields Some only when a service is selected and it also implements ISparqlService; otherwise
  /// None.
  /// </summary>
  FSharpOption<Sparql.ISparqlService> ICodeGraphService.Sparql =>
    this.selectedService?.Value is Sparql.ISparqlService { } service
      ? FSharpOption<Sparql.ISparqlService>.Some(service)
      : null;
  FSharpAsync<Unit> ICodeGraphService.DumpInsightsAsync(IEnumerable<int> objectFilter, string outputDirectory, string workspacePath, IProgress<ProgressInfo> progress)
  {
    // Called directly on the selected service without posting a message; with no selection it
    // returns an async that completes at once with unit.
    return 
      this.selectedService?.Value is { } svc 
        ? svc.DumpInsightsAsync(objectFilter, outputDirectory, workspacePath, progress)
        : ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(
            FuncConvert.FromFunc(() => ExtraTopLevelOperators.DefaultAsyncBuilder.Zero()));
  }
}
