/*
 * Builds an asynchronous client call that fetches the insights for one commit and start node from
 * a graph server, plus the pieces that freeze a per-node insight map into an async result.
 * FindImmediateInsightsClosure opens a tracing Activity and hands it to InsightRequestBuilder.
 * That builder tags the span, pulls the optional Rimd fields out of the query and waits for the
 * ambient cancellation token. InsightRequestClosure then builds the request URI and issues the
 * GET. DeserializeJsonClosure parses the response body into a JsonElement, and
 * JsonElementsToInsights turns each array element into an Insight. Every class is an FSharpFunc
 * whose Invoke is run by FSharp.Core's AsyncPrimitives when the async is started, so no network or
 * parsing work happens until then.
 */
namespace GraphServerAsync;

internal static partial class ClientStatics
{
  /// <summary>
  /// Wraps an already-built async that yields the frozen insight map and returns it unchanged
  /// whenever it is invoked with unit. This makes a ready computation fit where a unit-taking
  /// continuation is expected.
  /// </summary>
  [global::System.Serializable]
  internal sealed class ReturnComputation2 : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::System.Collections.Frozen.FrozenDictionary<int, global::System.Collections.Frozen.FrozenSet<global::Vallavan.Graph.Insight>>>>
  {
    /// <summary>
    /// The async that Invoke returns. Its value is set once by the constructor.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public global::Microsoft.FSharp.Control.FSharpAsync<global::System.Collections.Frozen.FrozenDictionary<int, global::System.Collections.Frozen.FrozenSet<global::Vallavan.Graph.Insight>>> computation2;

    [global::System.Diagnostics.DebuggerNonUserCode]
    internal ReturnComputation2(global::Microsoft.FSharp.Control.FSharpAsync<global::System.Collections.Frozen.FrozenDictionary<int, global::System.Collections.Frozen.FrozenSet<global::Vallavan.Graph.Insight>>> computation2)
    {
      this.computation2 = computation2;
    }

    /// <summary>
    /// Ignores the unit argument and returns the same stored async every time, so running it twice
    /// runs that computation twice.
    /// </summary>
    public override global::Microsoft.FSharp.Control.FSharpAsync<global::System.Collections.Frozen.FrozenDictionary<int, global::System.Collections.Frozen.FrozenSet<global::Vallavan.Graph.Insight>>> Invoke(global::Microsoft.FSharp.Core.Unit unitVar0)
    {
      return computation2;
    }
  }

  /// <summary>
  /// Sequences two steps: first the unit-producing computation1, then part2, whose async gives the
  /// activation's frozen map. AsyncPrimitives.Bind chains them under the caller's activation, so
  /// cancellation and exceptions from either step reach ctxt.
  /// </summary>
  [global::System.Serializable]
  internal sealed class BindAsync : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::System.Collections.Frozen.FrozenDictionary<int, global::System.Collections.Frozen.FrozenSet<global::Vallavan.Graph.Insight>>>, global::Microsoft.FSharp.Control.AsyncReturn>
  {
    /// <summary>
    /// First step. Only its completion matters, because it produces unit.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation1;

    /// <summary>
    /// Continuation that runs after computation1 succeeds and supplies the async whose result
    /// becomes the final frozen map.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::System.Collections.Frozen.FrozenDictionary<int, global::System.Collections.Frozen.FrozenSet<global::Vallavan.Graph.Insight>>>> part2;

    [global::System.Diagnostics.DebuggerNonUserCode]
    internal BindAsync(global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation1, global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::System.Collections.Frozen.FrozenDictionary<int, global::System.Collections.Frozen.FrozenSet<global::Vallavan.Graph.Insight>>>> part2)
    {
      this.computation1 = computation1;
      this.part2 = part2;
    }

    /// <summary>
    /// Starts computation1 under ctxt and, when it completes, feeds its unit result to part2. The
    /// async part2 returns then completes ctxt.
    /// </summary>
    public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::System.Collections.Frozen.FrozenDictionary<int, global::System.Collections.Frozen.FrozenSet<global::Vallavan.Graph.Insight>>> ctxt)
    {
      return global::Microsoft.FSharp.Control.AsyncPrimitives.Bind<global::System.Collections.Frozen.FrozenDictionary<int, global::System.Collections.Frozen.FrozenSet<global::Vallavan.Graph.Insight>>, global::Microsoft.FSharp.Core.Unit>(ctxt, computation1, part2);
    }
  }

  /// <summary>
  /// Function from an id to the Insight stored under that id in a shared mutable dictionary.
  /// Entries added to the dictionary after construction are visible to later lookups.
  /// </summary>
  [global::System.Serializable]
  internal sealed class InsightLookup : global::Microsoft.FSharp.Core.FSharpFunc<int, global::Vallavan.Graph.Insight>
  {
    /// <summary>
    /// Map read on each lookup. It is held by reference and not copied.
    /// </summary>
    public global::System.Collections.Generic.Dictionary<int, global::Vallavan.Graph.Insight> initial;

    [global::System.Diagnostics.DebuggerNonUserCode]
    internal InsightLookup(global::System.Collections.Generic.Dictionary<int, global::Vallavan.Graph.Insight> initial)
    {
      this.initial = initial;
    }

    /// <summary>
    /// Uses the Dictionary indexer, so an id with no entry throws KeyNotFoundException instead of
    /// returning a default. Callers must pass only ids already present.
    /// </summary>
    public override global::Vallavan.Graph.Insight Invoke(int idRef)
    {
      return initial[idRef];
    }
  }

  /// <summary>
  /// Turns the mutable per-node map of insight sets into an immutable FrozenDictionary of
  /// FrozenSets at the moment Invoke runs, then wraps it in an async that succeeds with that
  /// snapshot.
  /// </summary>
  [global::System.Serializable]
  internal sealed class PropagationState : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::System.Collections.Frozen.FrozenDictionary<int, global::System.Collections.Frozen.FrozenSet<global::Vallavan.Graph.Insight>>>>
  {
    /// <summary>
    /// Activity kept with the state. Invoke does not read it.
    /// </summary>
    public global::System.Diagnostics.Activity span;

    /// <summary>
    /// Working map from an int key to a mutable set of insights. It is read only when Invoke builds
    /// the frozen copy.
    /// </summary>
    public global::System.Collections.Generic.Dictionary<int, global::System.Collections.Generic.HashSet<global::Vallavan.Graph.Insight>> propagated;

    [global::System.Diagnostics.DebuggerNonUserCode]
    internal PropagationState(global::System.Diagnostics.Activity span, global::System.Collections.Generic.Dictionary<int, global::System.Collections.Generic.HashSet<global::Vallavan.Graph.Insight>> propagated)
    {
      this.span = span;
      this.propagated = propagated;
    }

    /// <summary>
    /// The conversion happens when this continuation is invoked, not at construction. Insights
    /// added to propagated before that point are included, and ones added after it are not, because
    /// frozen collections copy their input.
    /// </summary>
    public override global::Microsoft.FSharp.Control.FSharpAsync<global::System.Collections.Frozen.FrozenDictionary<int, global::System.Collections.Frozen.FrozenSet<global::Vallavan.Graph.Insight>>> Invoke(global::Microsoft.FSharp.Core.Unit unitVar)
    {
      // Each key is kept as is, and each HashSet becomes a FrozenSet. Example: {1: {a, b}, 3: {}}
      // becomes {1: {a, b}, 3: {}}, so empty sets survive as empty entries. An empty map gives an
      // empty frozen dictionary.
      var frozen = global::System.Collections.Frozen.FrozenDictionary.ToFrozenDictionary(propagated, KeySelector.Invoke, FrozenSetSelector.Invoke);
      // The snapshot is already computed, so the async only reports success with it and does no
      // further work when started.
      return global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync(new ReturnPropagated(frozen));
    }
  }

  /// <summary>
  /// Key selector for ToFrozenDictionary. It returns each pair's int key unchanged.
  /// </summary>
  [global::System.Serializable]
  [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
  [global::System.Runtime.CompilerServices.SpecialName]
  [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
  internal static class KeySelector
  {
    internal static int Invoke(global::System.Collections.Generic.KeyValuePair<int, global::System.Collections.Generic.HashSet<global::Vallavan.Graph.Insight>> pair)
    {
      return pair.Key;
    }
  }

  /// <summary>
  /// Value selector for ToFrozenDictionary. It copies each pair's HashSet into a FrozenSet.
  /// </summary>
  [global::System.Serializable]
  [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
  [global::System.Runtime.CompilerServices.SpecialName]
  [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
  internal static class FrozenSetSelector
  {
    internal static global::System.Collections.Frozen.FrozenSet<global::Vallavan.Graph.Insight> Invoke(global::System.Collections.Generic.KeyValuePair<int, global::System.Collections.Generic.HashSet<global::Vallavan.Graph.Insight>> pair)
    {
      // Passing a null comparer makes ToFrozenSet use the default equality comparer for Insight,
      // not any comparer the source HashSet was built with.
      return global::System.Collections.Frozen.FrozenSet.ToFrozenSet<global::Vallavan.Graph.Insight>((global::System.Collections.Generic.IEnumerable<global::Vallavan.Graph.Insight>)pair.Value, (global::System.Collections.Generic.IEqualityComparer<global::Vallavan.Graph.Insight>)null);
    }
  }

  /// <summary>
  /// Async body that completes at once with a frozen insight map captured at construction.
  /// </summary>
  [global::System.Serializable]
  internal sealed class ReturnPropagated : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::System.Collections.Frozen.FrozenDictionary<int, global::System.Collections.Frozen.FrozenSet<global::Vallavan.Graph.Insight>>>, global::Microsoft.FSharp.Control.AsyncReturn>
  {
    /// <summary>
    /// Snapshot handed to the continuation. Because it is frozen, no later change can occur between
    /// construction and delivery.
    /// </summary>
    public global::System.Collections.Frozen.FrozenDictionary<int, global::System.Collections.Frozen.FrozenSet<global::Vallavan.Graph.Insight>> propagated;

    [global::System.Diagnostics.DebuggerNonUserCode]
    internal ReturnPropagated(global::System.Collections.Frozen.FrozenDictionary<int, global::System.Collections.Frozen.FrozenSet<global::Vallavan.Graph.Insight>> propagated)
    {
      this.propagated = propagated;
    }

    /// <summary>
    /// Calls the activation's success continuation directly, so no thread switch or awaiting
    /// happens here.
    /// </summary>
    public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::System.Collections.Frozen.FrozenDictionary<int, global::System.Collections.Frozen.FrozenSet<global::Vallavan.Graph.Insight>>> ctxt)
    {
      return global::Microsoft.FSharp.Control.AsyncActivation<global::System.Collections.Frozen.FrozenDictionary<int, global::System.Collections.Frozen.FrozenSet<global::Vallavan.Graph.Insight>>>.Success(ctxt, propagated);
    }
  }

  /// <summary>
  /// Entry point for one insight request. Invoking it with unit builds the traced async that
  /// queries the server for the insights of commitNodeId under query.
  /// </summary>
  [global::System.Serializable]
  internal sealed class FindImmediateInsightsClosure : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Graph.Insight>>>
  {
    /// <summary>
    /// Client that supplies server info, the GET helper and span tagging for the request.
    /// </summary>
    public global::Vallavan.Graph.Server.GraphHttpClient client;

    /// <summary>
    /// Commit node id. It is sent as a query parameter and set as the span tag "commit.id".
    /// </summary>
    public int commitNodeId;

    /// <summary>
    /// Insight query. Its StartNode, InsightKind and, for the Rimd case, its extra fields shape the
    /// request URI.
    /// </summary>
    public global::Vallavan.Graph.InsightQuery query;

    [global::System.Diagnostics.DebuggerNonUserCode]
    internal FindImmediateInsightsClosure(global::Vallavan.Graph.Server.GraphHttpClient client, int commitNodeId, global::Vallavan.Graph.InsightQuery query)
    {
      this.client = client;
      this.commitNodeId = commitNodeId;
      this.query = query;
    }

    public override global::Microsoft.FSharp.Control.FSharpAsync<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Graph.Insight>> Invoke(global::Microsoft.FSharp.Core.Unit unitVar)
    {
      global::Microsoft.FSharp.Control.FSharpAsyncBuilder defaultAsyncBuilder = global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder;
      // Guard on a static counter of GraphHttpClient: work continues only once it has reached at
      // least 3, otherwise FailStaticInit is called before the trace member is used.
      if (global::System.Threading.Volatile.Read(ref global::Vallavan.Graph.Server.GraphHttpClient.operationCounter) < 3)
      {
        global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit();
      }

      // Using disposes the Activity from trace.Info when the inner async finishes, whether it
      // succeeds, fails or is cancelled, so the span covers the whole request and parse. The span
      // is passed to InsightRequestBuilder as its argument.
      return defaultAsyncBuilder.Using<global::System.Diagnostics.Activity, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Graph.Insight>>(global::Vallavan.Graph.Server.GraphHttpClient.trace.Info("FindImmediateInsightsSingleAsync"), (global::Microsoft.FSharp.Core.FSharpFunc<global::System.Diagnostics.Activity, global::Microsoft.FSharp.Control.FSharpAsync<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Graph.Insight>>>)new global::GraphServerAsync.ClientStatics.InsightRequestBuilder(client, commitNodeId, query));
    }
  }

  /// <summary>
  /// Receives the open span, tags it, extracts the Rimd-only query fields into reference cells, and
  /// binds the ambient cancellation token into InsightRequestClosure.
  /// </summary>
  [global::System.Serializable]
  internal sealed class InsightRequestBuilder : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Diagnostics.Activity, global::Microsoft.FSharp.Control.FSharpAsync<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Graph.Insight>>>
  {
    public global::Vallavan.Graph.Server.GraphHttpClient client;

    public int commitNodeId;

    public global::Vallavan.Graph.InsightQuery query;

    [global::System.Diagnostics.DebuggerNonUserCode]
    internal InsightRequestBuilder(global::Vallavan.Graph.Server.GraphHttpClient client, int commitNodeId, global::Vallavan.Graph.InsightQuery query)
    {
      this.client = client;
      this.commitNodeId = commitNodeId;
      this.query = query;
    }

    /// <summary>
    /// Runs once per request, inside the Using scope, so every tag set here lands on the span that
    /// Using later disposes.
    /// </summary>
    public override global::Microsoft.FSharp.Control.FSharpAsync<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Graph.Insight>> Invoke(global::System.Diagnostics.Activity span)
    {
      // Adds the client's server-info tags first. The commit and start ids are added after them.
      client.addServerInfoTags(span);
      global::Vallavan.Basis.Typex_OTel.SetTag(span, "commit.id", (object)commitNodeId);
      // Start node is read once here and reused both for the "start.id" tag and, through the
      // closure, for the "startNodeId" URI parameter, so the two always agree.
      int startNode = query.StartNode;
      global::Vallavan.Basis.Typex_OTel.SetTag(span, "start.id", (object)startNode);
      // Four mutable cells start as None (null is FSharpOption's None) and are filled by the
      // branch below. The closure captures the cells themselves and reads .contents when it builds
      // the URI.
      global::Microsoft.FSharp.Core.FSharpRef<global::Microsoft.FSharp.Core.FSharpOption<int>> rimdOperations = new global::Microsoft.FSharp.Core.FSharpRef<global::Microsoft.FSharp.Core.FSharpOption<int>>(null);
      global::Microsoft.FSharp.Core.FSharpRef<global::Microsoft.FSharp.Core.FSharpOption<string>> rimdTableName = new global::Microsoft.FSharp.Core.FSharpRef<global::Microsoft.FSharp.Core.FSharpOption<string>>(null);
      global::Microsoft.FSharp.Core.FSharpRef<global::Microsoft.FSharp.Core.FSharpOption<global::System.Guid>> rimdTableModule = new global::Microsoft.FSharp.Core.FSharpRef<global::Microsoft.FSharp.Core.FSharpOption<global::System.Guid>>(null);
      global::Microsoft.FSharp.Core.FSharpRef<global::Microsoft.FSharp.Core.FSharpOption<int>> rimdNodeSelector = new global::Microsoft.FSharp.Core.FSharpRef<global::Microsoft.FSharp.Core.FSharpOption<int>>(null);
      // Only the Rimd case of InsightQuery carries operations, table name, table module and node
      // selector. Every other case leaves all four as None.
      if (query.Tag == global::Vallavan.Graph.InsightQuery.Tags.Rimd)
      {
        global::Vallavan.Graph.InsightQuery.Rimd rimdCase = (global::Vallavan.Graph.InsightQuery.Rimd)query;
        global::Vallavan.Graph.RimdInsightQuery rimdQuery = rimdCase._query;
        // OperationsValue and NodeSelectorValue are cast to int and wrapped in Some, so for a Rimd
        // query both are always present.
        rimdOperations.contents = global::Microsoft.FSharp.Core.FSharpOption<int>.Some((int)rimdQuery.OperationsValue);
        // Table name and module are copied as the query's own options, so a Rimd query may still
        // leave either of them as None.
        rimdTableName.contents = rimdQuery.TableNameValue;
        rimdTableModule.contents = rimdQuery.TableModuleValue;
        rimdNodeSelector.contents = global::Microsoft.FSharp.Core.FSharpOption<int>.Some((int)rimdQuery.NodeSelectorValue);
      }
      else
      {
        // Non-Rimd path. All four cells are None, so only predicateUri, commitNodeId, insightKind
        // and startNodeId take values for the URI.
        rimdOperations.contents = null;
        rimdTableName.contents = null;
        rimdTableModule.contents = null;
        rimdNodeSelector.contents = null;
      }

      // Async.CancellationToken yields the token of whatever async context eventually runs this
      // computation, not a token fixed at build time.
      global::Microsoft.FSharp.Control.FSharpAsync<global::System.Threading.CancellationToken> cancellationToken = global::Microsoft.FSharp.Control.FSharpAsync.CancellationToken;
      // Everything the URI needs is captured here: the client, ids, query, span and the four Rimd
      // cells.
      global::Microsoft.FSharp.Core.FSharpFunc<global::System.Threading.CancellationToken, global::Microsoft.FSharp.Control.FSharpAsync<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Graph.Insight>>> binder = new global::GraphServerAsync.ClientStatics.InsightRequestClosure(client, commitNodeId, query, span, startNode, rimdOperations, rimdTableName, rimdTableModule, rimdNodeSelector);
      // Once the token is available, it is fed to InsightRequestClosure, which builds and issues
      // the request.
      return global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Graph.Insight>>((global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Graph.Insight>>, global::Microsoft.FSharp.Control.AsyncReturn>)new global::GraphServerAsync.ClientStatics.CancellationBindAsync(cancellationToken, binder));
    }
  }

  /// <summary>
  /// Builds the insights URI from the captured values, records it on the span, starts the GET, and
  /// chains the response stream into JSON parsing that uses the same cancellation token.
  /// </summary>
  [global::System.Serializable]
  internal sealed class InsightRequestClosure : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Threading.CancellationToken, global::Microsoft.FSharp.Control.FSharpAsync<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Graph.Insight>>>
  {
    public global::Vallavan.Graph.Server.GraphHttpClient client;

    public int commitNodeId;

    public global::Vallavan.Graph.InsightQuery query;

    public global::System.Diagnostics.Activity span;

    /// <summary>
    /// Start node taken from query.StartNode by the builder. It is sent as "startNodeId".
    /// </summary>
    public int startNodeId;

    /// <summary>
    /// Shared cell holding Some operations value only for Rimd queries. The same cell pattern holds
    /// for the three fields below.
    /// </summary>
    public global::Microsoft.FSharp.Core.FSharpRef<global::Microsoft.FSharp.Core.FSharpOption<int>> rimdOperations;

    public global::Microsoft.FSharp.Core.FSharpRef<global::Microsoft.FSharp.Core.FSharpOption<string>> rimdTableName;

    public global::Microsoft.FSharp.Core.FSharpRef<global::Microsoft.FSharp.Core.FSharpOption<global::System.Guid>> rimdTableModule;

    public global::Microsoft.FSharp.Core.FSharpRef<global::Microsoft.FSharp.Core.FSharpOption<int>> rimdNodeSelector;

    [global::System.Diagnostics.DebuggerNonUserCode]
    internal InsightRequestClosure(global::Vallavan.Graph.Server.GraphHttpClient client, int commitNodeId, global::Vallavan.Graph.InsightQuery query, global::System.Diagnostics.Activity span, int startNodeId, global::Microsoft.FSharp.Core.FSharpRef<global::Microsoft.FSharp.Core.FSharpOption<int>> rimdOperations, global::Microsoft.FSharp.Core.FSharpRef<global::Microsoft.FSharp.Core.FSharpOption<string>> rimdTableName, global::Microsoft.FSharp.Core.FSharpRef<global::Microsoft.FSharp.Core.FSharpOption<global::System.Guid>> rimdTableModule, global::Microsoft.FSharp.Core.FSharpRef<global::Microsoft.FSharp.Core.FSharpOption<int>> rimdNodeSelector)
    {
      this.client = client;
      this.commitNodeId = commitNodeId;
      this.query = query;
      this.span = span;
      this.startNodeId = startNodeId;
      this.rimdOperations = rimdOperations;
      this.rimdTableName = rimdTableName;
      this.rimdTableModule = rimdTableModule;
      this.rimdNodeSelector = rimdNodeSelector;
    }

    /// <summary>
    /// The cancellation token comes from the async context. It is used only by the JSON
    /// deserialisation step, not by the URI build.
    /// </summary>
    public override global::Microsoft.FSharp.Control.FSharpAsync<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Graph.Insight>> Invoke(global::System.Threading.CancellationToken cancellationToken)
    {
      global::System.Uri requestUri;
      {
        // Host name and base path come from the client's server info at the time this runs.
        global::Vallavan.Graph.Server.GraphServerInfo serverInfo = this.client.serverInfo;
        // The base is serverInfo.BasePath combined with "insights". Each nested call wraps the
        // previous one, so the innermost runs first and parameters are chained in this order:
        // predicateUri, commitNodeId, insightKind, startNodeId through op_AmpEquals, then the four
        // Rimd options through op_AmpQmarkEquals. Example: commit 42, kind value 2, start 7 gives
        // commitNodeId 42, insightKind 2, startNodeId 7. predicateUri is the al namespace URI
        // followed by the literal for EdgeLabel.ProceduralFlow.
        requestUri = global::Vallavan.Basis.UrisModule.op_AmpQmarkEquals<int>(global::Vallavan.Basis.UrisModule.op_AmpQmarkEquals<global::System.Guid>(global::Vallavan.Basis.UrisModule.op_AmpQmarkEquals<string>(global::Vallavan.Basis.UrisModule.op_AmpQmarkEquals<int>(global::Vallavan.Basis.UrisModule.op_AmpEquals(global::Vallavan.Basis.UrisModule.op_AmpEquals(global::Vallavan.Basis.UrisModule.op_AmpEquals(global::Vallavan.Basis.UrisModule.op_AmpEquals(new global::System.Uri(serverInfo.HostName, global::System.IO.Path.Combine(serverInfo.BasePath, "insights")), "predicateUri", (object)new global::System.Uri(global::Vallavan.Graph.Rdf.RdfNamespaces.al.uri + global::Vallavan.Graph.SemanticMeta.edgeLabels.Literal(global::Vallavan.Graph.EdgeLabel.ProceduralFlow))), "commitNodeId", (object)commitNodeId), "insightKind", (object)(int)query.InsightKind), "startNodeId", (object)startNodeId), "rimdOperations", rimdOperations.contents), "rimdTableName", rimdTableName.contents), "rimdTableModule", rimdTableModule.contents), "rimdNodeSelector", rimdNodeSelector.contents);
        // Records the exact URI on the span so the traced request can be matched to what was sent.
        global::Vallavan.Basis.Typex_OTel.SetTag(span, "request_uri", (object)requestUri);
      }

      // Only an async description of the GET. The request is issued when StreamBindAsync runs it.
      global::Microsoft.FSharp.Control.FSharpAsync<global::System.IO.Stream> computation = this.client.httpGetAsync(requestUri);
      // Continuation that parses the response stream, capturing the token obtained above.
      global::Microsoft.FSharp.Core.FSharpFunc<global::System.IO.Stream, global::Microsoft.FSharp.Control.FSharpAsync<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Graph.Insight>>> binder = new global::GraphServerAsync.ClientStatics.DeserializeJsonClosure(cancellationToken);
      // Sequences the GET and the parse, so the parse never starts before a stream is available,
      // and a failed GET skips the parse.
      return global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Graph.Insight>>((global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Graph.Insight>>, global::Microsoft.FSharp.Control.AsyncReturn>)new global::GraphServerAsync.ClientStatics.StreamBindAsync(computation, binder));
    }
  }

  /// <summary>
  /// Binds the ambient CancellationToken async to a continuation that produces the insight array.
  /// </summary>
  [global::System.Serializable]
  internal sealed class CancellationBindAsync : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Graph.Insight>>, global::Microsoft.FSharp.Control.AsyncReturn>
  {
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public global::Microsoft.FSharp.Control.FSharpAsync<global::System.Threading.CancellationToken> computation;

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public global::Microsoft.FSharp.Core.FSharpFunc<global::System.Threading.CancellationToken, global::Microsoft.FSharp.Control.FSharpAsync<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Graph.Insight>>> binder;

    [global::System.Diagnostics.DebuggerNonUserCode]
    internal CancellationBindAsync(global::Microsoft.FSharp.Control.FSharpAsync<global::System.Threading.CancellationToken> computation, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Threading.CancellationToken, global::Microsoft.FSharp.Control.FSharpAsync<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Graph.Insight>>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Graph.Insight>> ctxt)
    {
      // Runs the token-reading computation under ctxt and passes the token to binder, whose async
      // completes ctxt with the insights.
      return global::Microsoft.FSharp.Control.AsyncPrimitives.Bind<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Graph.Insight>, global::System.Threading.CancellationToken>(ctxt, computation, binder);
    }
  }

  /// <summary>
  /// Reads the HTTP response stream as UTF-8 JSON into a JsonElement and then converts it into
  /// insights.
  /// </summary>
  [global::System.Serializable]
  internal sealed class DeserializeJsonClosure : global::Microsoft.FSharp.Core.FSharpFunc<global::System.IO.Stream, global::Microsoft.FSharp.Control.FSharpAsync<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Graph.Insight>>>
  {
    /// <summary>
    /// Token passed to JsonSerializer.DeserializeAsync, so cancelling the enclosing async can stop
    /// reading the body.
    /// </summary>
    public global::System.Threading.CancellationToken cancellationToken;

    [global::System.Diagnostics.DebuggerNonUserCode]
    internal DeserializeJsonClosure(global::System.Threading.CancellationToken cancellationToken)
    {
      this.cancellationToken = cancellationToken;
    }

    public override global::Microsoft.FSharp.Control.FSharpAsync<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Graph.Insight>> Invoke(global::System.IO.Stream responseStream)
    {
      global::System.IO.Stream utf8Json = responseStream;
      // Same static-counter guard as the entry closure, here with a threshold of 5, before
      // jsonSerializerOptions is read.
      if (global::System.Threading.Volatile.Read(ref global::Vallavan.Graph.Server.GraphHttpClient.operationCounter) < 5)
      {
        global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit();
      }

      // The whole body is parsed into one JsonElement using the client's shared serializer
      // options. The ValueTask is turned into a Task so Async.AwaitTask can wait on it, and parse
      // errors surface as exceptions of this async.
      global::Microsoft.FSharp.Control.FSharpAsync<global::System.Text.Json.JsonElement> computation = global::Microsoft.FSharp.Control.FSharpAsync.AwaitTask<global::System.Text.Json.JsonElement>(global::System.Text.Json.JsonSerializer.DeserializeAsync<global::System.Text.Json.JsonElement>(utf8Json, global::Vallavan.Graph.Server.GraphHttpClient.jsonSerializerOptions, cancellationToken).AsTask());
      // Uses the single shared instance, since the converter has no fields of its own.
      global::Microsoft.FSharp.Core.FSharpFunc<global::System.Text.Json.JsonElement, global::Microsoft.FSharp.Control.FSharpAsync<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Graph.Insight>>> binder = global::GraphServerAsync.ClientStatics.JsonElementsToInsights.Instance;
      // Runs the parse and then the conversion, so the converter always receives a fully parsed
      // JsonElement.
      return global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Graph.Insight>>((global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Graph.Insight>>, global::Microsoft.FSharp.Control.AsyncReturn>)new global::GraphServerAsync.ClientStatics.JsonBindAsync(computation, binder));
    }
  }

  /// <summary>
  /// Converts a JSON array of insight objects into an ImmutableArray of Insight, keeping the
  /// array's element order.
  /// </summary>
  [global::System.Serializable]
  internal sealed class JsonElementsToInsights : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Text.Json.JsonElement, global::Microsoft.FSharp.Control.FSharpAsync<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Graph.Insight>>>
  {
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal JsonElementsToInsights()
    {
    }

    /// <summary>
    /// EnumerateArray throws InvalidOperationException if the root element is not a JSON array, so
    /// a non-array response fails this async. An empty array yields an empty result.
    /// </summary>
    public override global::Microsoft.FSharp.Control.FSharpAsync<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Graph.Insight>> Invoke(global::System.Text.Json.JsonElement elements)
    {
      // The capacity of 10 is only a starting size. For example, a 12-element response grows the
      // builder past it without losing elements.
      global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Graph.Insight>.Builder builder = global::System.Collections.Immutable.ImmutableArray.CreateBuilder<global::Vallavan.Graph.Insight>(10);
      // Loops over each array element in order and appends the parsed Insight to the shared
      // builder. An exception from parsing any element stops the loop and fails the computation.
      global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation = global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.For<global::System.Text.Json.JsonElement>((global::System.Collections.Generic.IEnumerable<global::System.Text.Json.JsonElement>)elements.EnumerateArray(), (global::Microsoft.FSharp.Core.FSharpFunc<global::System.Text.Json.JsonElement, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>)new global::GraphServerAsync.ClientStatics.InsightAppender(builder));
      // Delayed so the builder is read only after the loop has finished adding to it. It is passed
      // to BuilderToAsync, which shares the same builder instance.
      global::Microsoft.FSharp.Control.FSharpAsync<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Graph.Insight>> computation2 = global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Graph.Insight>>((global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Graph.Insight>>>)new global::GraphServerAsync.ClientStatics.BuilderToAsync(builder));
      // Wraps the delayed result step as a unit continuation so it can follow the loop.
      global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Graph.Insight>>> part2 = new global::GraphServerAsync.ClientStatics.ConstantComputation(computation2);
      // The loop runs first and the result step second. Reordering these two would read the
      // builder before any insight was added.
      return global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Graph.Insight>>((global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Graph.Insight>>, global::Microsoft.FSharp.Control.AsyncReturn>)new global::GraphServerAsync.ClientStatics.BindContinuation(computation, part2));
    }

    /// <summary>
    /// Shared stateless instance used by every deserialisation.
    /// </summary>
    internal static readonly global::GraphServerAsync.ClientStatics.JsonElementsToInsights Instance = new global::GraphServerAsync.ClientStatics.JsonElementsToInsights();
  }

  /// <summary>
  /// Binds the JsonElement-producing parse to the continuation that converts it into insights.
  /// </summary>
  [global::System.Serializable]
  internal sealed class JsonBindAsync : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Graph.Insight>>, global::Microsoft.FSharp.Control.AsyncReturn>
  {
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public global::Microsoft.FSharp.Control.FSharpAsync<global::System.Text.Json.JsonElement> computation;

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public global::Microsoft.FSharp.Core.FSharpFunc<global::System.Text.Json.JsonElement, global::Microsoft.FSharp.Control.FSharpAsync<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Graph.Insight>>> binder;

    [global::System.Diagnostics.DebuggerNonUserCode]
    internal JsonBindAsync(global::Microsoft.FSharp.Control.FSharpAsync<global::System.Text.Json.JsonElement> computation, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Text.Json.JsonElement, global::Microsoft.FSharp.Control.FSharpAsync<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Graph.Insight>>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Graph.Insight>> ctxt)
    {
      // Runs the parse under ctxt, then hands the JsonElement to binder, whose async completes
      // ctxt.
      return global::Microsoft.FSharp.Control.AsyncPrimitives.Bind<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Graph.Insight>, global::System.Text.Json.JsonElement>(ctxt, computation, binder);
    }
  }

  /// <summary>
  /// Binds the HTTP GET's response stream to the continuation that parses it.
  /// </summary>
  [global::System.Serializable]
  internal sealed class StreamBindAsync : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Graph.Insight>>, global::Microsoft.FSharp.Control.AsyncReturn>
  {
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public global::Microsoft.FSharp.Control.FSharpAsync<global::System.IO.Stream> computation;

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public global::Microsoft.FSharp.Core.FSharpFunc<global::System.IO.Stream, global::Microsoft.FSharp.Control.FSharpAsync<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Graph.Insight>>> binder;

    [global::System.Diagnostics.DebuggerNonUserCode]
    internal StreamBindAsync(global::Microsoft.FSharp.Control.FSharpAsync<global::System.IO.Stream> computation, global::Microsoft.FSharp.Core.FSharpFunc<global::System.IO.Stream, global::Microsoft.FSharp.Control.FSharpAsync<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Graph.Insight>>> binder)
    {
      this.computation = computation;
      this.binder = binder;
    }

    public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Graph.Insight>> ctxt)
    {
      // Starts the GET under ctxt. When the stream arrives it goes to binder, and a failure or
      // cancellation of the GET goes straight to ctxt.
      return global::Microsoft.FSharp.Control.AsyncPrimitives.Bind<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Graph.Insight>, global::System.IO.Stream>(ctxt, computation, binder);
    }
  }

  /// <summary>
  /// Loop body for the JSON array. It parses one element and appends it to the builder that is
  /// shared with the result step.
  /// </summary>
  [global::System.Serializable]
  internal sealed class InsightAppender : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Text.Json.JsonElement, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>
  {
    /// <summary>
    /// Builder shared with the result step. Appends here are what that step later reads.
    /// </summary>
    public global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Graph.Insight>.Builder builder;

    [global::System.Diagnostics.DebuggerNonUserCode]
    internal InsightAppender(global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Graph.Insight>.Builder builder)
    {
      this.builder = builder;
    }

    /// <summary>
    /// Runs once per array element, in array order, so the built array matches the response order.
    /// </summary>
    public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::System.Text.Json.JsonElement elem)
    {
      // GraphServiceJsonParser.parseInsight builds the Insight from one JSON object. Any exception
      // it throws ends the loop.
      global::Vallavan.Graph.Insight o = global::Vallavan.Graph.Server.GraphServiceJsonParser.parseInsight(elem);
      builder.Add(o);
      // The append has already happened synchronously, so the body returns an empty async that
      // only lets the loop continue.
      return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }
  }

  [global::System.Serializable]
  internal sealed partial class ConstantComputation : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Graph.Insight>>>
  {
    /// <summary>
    /// The delayed async that reads the builder after the loop. It is held so it can be returned as
    /// the continuation's result.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public global::Microsoft.FSharp.Control.FSharpAsync<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Graph.Insight>> computation2;

    [global::System.Diagnostics.DebuggerNonUserCode]
    internal ConstantComputation(global::Microsoft.FSharp.Control.FSharpAsync<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Graph.Insight>> computation2)
    {
      this.computation2 = computation2;
    }
  }
}
