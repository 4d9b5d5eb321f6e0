/*
 * Builds three F# async workflows for a ProceduralGraphServer out of explicit FSharpFunc objects,
 * each one a single step that the async machinery calls in turn. The first path creates a
 * ProceduralGraphClient and runs FindImmediateInsightsAsync for one InsightQuery inside Using, so
 * the client is disposed when the workflow ends. It then returns the ImmutableArray unchanged
 * through BindInsights, ReturnInsights and SucceedWithInsights. The second path checks that the
 * server status is Active and starts a child that completes a reply with the insights for the
 * distinct target nodes of a declaration list; the workflow itself finishes with unit and does not
 * wait for that child. The third path makes the same status check and hands a fresh client to
 * ShortestPathStreamer. The TryWith wrappers call Fail on their reply when the wrapped computation
 * throws, and then complete normally.
 */
namespace GraphServerAsync
{
  internal static partial class AsyncClosures {
    /// <summary>
    /// Runs the stored unit computation in the caller's activation and, when it succeeds, passes
    /// its unit result to QueryUnitAsyncProvider.Instance, which produces the next async step. Any
    /// exception from the computation goes through Bind to the error path of ctxt and never reaches
    /// that continuation.
    /// </summary>
    [System.Serializable]
    internal sealed class UnitAsyncBinder :
      Microsoft.FSharp.Core.FSharpFunc<
        Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>,
        Microsoft.FSharp.Control.AsyncReturn> {
      /// <summary>
      /// This is the async that Invoke binds. It is set once in the constructor and hidden from
      /// debugger variable views.
      /// </summary>
      [System.Diagnostics.DebuggerBrowsable(
        System.Diagnostics.DebuggerBrowsableState.Never)]
      public Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>
        computation;

      [System.Diagnostics.DebuggerNonUserCode()]
      internal UnitAsyncBinder(
        Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>
          computation) {
        this.computation = computation;

      }

      /// <summary>
      /// Called with the activation whose success continuation receives the final unit. It returns
      /// whatever AsyncReturn token Bind produces.
      /// </summary>
      public override Microsoft.
        FSharp.Control.AsyncReturn
        Invoke(
          Microsoft.FSharp.
            Control.AsyncActivation<Microsoft.FSharp.Core.Unit>
            ctxt) {
        return Microsoft.FSharp.Control.AsyncPrimitives.
          Bind<
            Microsoft.FSharp.Core.Unit,
            Microsoft.FSharp.Core.Unit>(
            ctxt,
            this.computation,
            Microsoft.FSharp.Core.FSharpFunc<
              Microsoft.FSharp.Core.Unit,
              Microsoft.FSharp.Control.FSharpAsync<
                Microsoft.FSharp.Core.Unit>>.FromConverter(QueryUnitAsyncProvider.Instance));
      }
    }
    /// <summary>
    /// Delayed body for a single insight query. It reads proceduralGraph.Value and options.cbv when
    /// Invoke runs, not when this object is built, so each invocation works on the server state of
    /// that moment.
    /// </summary>
    [System.Serializable]
    internal sealed class GraphClientInsightQuery :
      Microsoft.FSharp.Core.FSharpFunc<
        Microsoft.FSharp.Core.Unit,
        Microsoft.FSharp.Control.FSharpAsync<
          System.Collections.Immutable.ImmutableArray<Vallavan.Graph.Insight>>> {
      /// <summary>
      /// Server that supplies the graph and options for each new client. This path only reads it.
      /// </summary>
      public Vallavan.Graph.ProceduralGraphServer
        @this;
      /// <summary>
      /// Query passed unchanged to FindImmediateInsightsStep.
      /// </summary>
      public Vallavan.Graph.InsightQuery query;
      internal GraphClientInsightQuery(Vallavan.Graph.ProceduralGraphServer @this, Vallavan.Graph.InsightQuery query) {
        this.@this = @this;
        this.query = query;
      }

      public override Microsoft.FSharp.Control.FSharpAsync<System.Collections.
        Immutable.ImmutableArray<Vallavan.Graph.Insight>
        >Invoke(
          Microsoft.FSharp.Core.
            Unit
            unitVar) {
        // A new client is created on every invocation. It must not escape the Using scope below,
        // because Using disposes it once the inner workflow has finished.
        var graphClient =
          new Vallavan.Graph.Server.ProceduralGraphClient(
            this.@this.proceduralGraph.Value, this.@this.options.cbv);
        // Using disposes the client when the FindImmediateInsightsStep workflow succeeds, throws
        // or is cancelled. The array produced inside becomes the result of this async.
        return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Using<
          Vallavan.Graph.Server.ProceduralGraphClient,
          System.Collections.Immutable.ImmutableArray<Vallavan.Graph.Insight>>(
          graphClient,
          new FindImmediateInsightsStep(this.query));
      }
    }

    /// <summary>
    /// Body of the Using block. It receives the live client, asks it for the insights of the stored
    /// query and returns them as they are, so it adds no filtering, sorting or copying.
    /// </summary>
    [System.Serializable]
    internal sealed class FindImmediateInsightsStep :
      Microsoft.FSharp.Core.FSharpFunc<
        Vallavan.Graph.Server.ProceduralGraphClient,
        Microsoft.FSharp.Control.FSharpAsync<
          System.Collections.Immutable.ImmutableArray<Vallavan.Graph.Insight>>> {
      /// <summary>
      /// Query captured from GraphClientInsightQuery. It is read when Invoke runs.
      /// </summary>
      public Vallavan.Graph.InsightQuery query;

      [System.Diagnostics.DebuggerNonUserCode()]
      internal FindImmediateInsightsStep(
        Vallavan.Graph.InsightQuery
          query) {
        this.query = query;

      }

      public override Microsoft.FSharp.Control.FSharpAsync<System.Collections.
        Immutable.ImmutableArray<Vallavan.Graph.Insight>
        >Invoke(
          Vallavan.Graph.
            Server.ProceduralGraphClient
            graphClient) {
        // This call only obtains the async. Any work it defers runs when BindInsights binds it,
        // and that happens inside the Using scope while the client is still undisposed.
        var computation =
          graphClient.FindImmediateInsightsAsync(query);
        // MakeAsync turns the BindInsights activation function into an ordinary Async value, so
        // Using can bind it like any other workflow.
        return Microsoft.FSharp.Control.AsyncPrimitives.
          MakeAsync<
            System.Collections.Immutable.ImmutableArray<Vallavan.Graph.Insight>>
          (Microsoft.FSharp.Core.FSharpFunc<
            Microsoft.FSharp.Control.AsyncActivation<System.Collections.Immutable.
            ImmutableArray<Vallavan.Graph.Insight>>,
            Microsoft.FSharp.Control.AsyncReturn>
            .FromConverter(new BindInsights(computation)));
      }
    }

    /// <summary>
    /// Stateless return step, the same as "return insights". It wraps the array received from the
    /// bind in an async that succeeds with that same array. An empty or default array passes
    /// through untouched.
    /// </summary>
    [System.Serializable]
    internal sealed class ReturnInsights :
      Microsoft.FSharp.Core.FSharpFunc<
        System.Collections.Immutable.ImmutableArray<Vallavan.Graph.Insight>,
        Microsoft.FSharp.Control.FSharpAsync<
          System.Collections.Immutable.ImmutableArray<Vallavan.Graph.Insight>>> {
      /// <summary>
      /// A single shared instance serves every BindInsights, because the type has no fields and
      /// Invoke depends only on its argument.
      /// </summary>
      internal static readonly ReturnInsights SharedInstance = new ReturnInsights();

      [System.Diagnostics.DebuggerNonUserCode()]
      internal ReturnInsights() {
      }

      public override Microsoft.FSharp.Control.FSharpAsync<System.Collections.
        Immutable.ImmutableArray<Vallavan.Graph.Insight>
        >Invoke(
          System.Collections.Immutable.
            ImmutableArray<Vallavan.Graph.Insight>
            insights) {
        // A new SucceedWithInsights is allocated per result, because it must capture that specific
        // array.
        return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<System.
          Collections.Immutable.ImmutableArray<Vallavan.Graph.Insight>
          >(Microsoft.FSharp.Core.FSharpFunc<
            Microsoft.FSharp.Control.AsyncActivation<System.Collections.Immutable.
            ImmutableArray<Vallavan.Graph.Insight>>,
            Microsoft.FSharp.Control.AsyncReturn>.FromConverter(
            new SucceedWithInsights(insights)));
      }
    }

    /// <summary>
    /// Activation function that ends the insight workflow by passing the captured array to the
    /// success continuation of ctxt.
    /// </summary>
    [System.Serializable]
    internal sealed class SucceedWithInsights :
      Microsoft.FSharp.Core.FSharpFunc<
        Microsoft.FSharp.Control.AsyncActivation<System.Collections.Immutable.
          ImmutableArray<Vallavan.Graph.Insight>
          >,
        Microsoft.FSharp.Control.AsyncReturn> {
      /// <summary>
      /// Array captured when ReturnInsights runs. ImmutableArray is a struct that wraps the
      /// underlying array reference, so storing it does not copy the items.
      /// </summary>
      public System.Collections.Immutable.
        ImmutableArray<Vallavan.Graph.Insight>
        insights;

      [System.Diagnostics.DebuggerNonUserCode()]
      internal SucceedWithInsights(
        System.Collections.
          Immutable.ImmutableArray<Vallavan.Graph.Insight>
          insights) {
        this.insights = insights;

      }

      public override Microsoft.
        FSharp.Control.AsyncReturn
        Invoke(
          Microsoft.FSharp.
            Control.AsyncActivation<System.Collections.Immutable.
              ImmutableArray<Vallavan.Graph.Insight>
              >
            ctxt) {
        // Success delivers the array as the result of the whole insight workflow and so of the
        // Using block around it.
        return Microsoft.FSharp.Control.AsyncActivation<
          System.Collections.Immutable.ImmutableArray<Vallavan.Graph.Insight>
          >.Success
          (
            ctxt,
            this.
              insights);
      }
    }

    /// <summary>
    /// Binds the insight async returned by the client and continues with ReturnInsights, so the
    /// overall result is exactly the array the client produced. If the client query throws,
    /// ReturnInsights is skipped and the exception takes the error path of ctxt instead.
    /// </summary>
    [System.Serializable]
    internal sealed class BindInsights :
      Microsoft.FSharp.Core.FSharpFunc<
        Microsoft.FSharp.Control.AsyncActivation<System.Collections.Immutable.
          ImmutableArray<Vallavan.Graph.Insight>
          >,
        Microsoft.FSharp.Control.AsyncReturn> {
      /// <summary>
      /// Pending client query, hidden from debugger views. It is bound once for each Invoke.
      /// </summary>
      [System.Diagnostics.DebuggerBrowsable(
        System.Diagnostics.DebuggerBrowsableState.Never)]
      public Microsoft.FSharp.Control.FSharpAsync<System.Collections.Immutable.
        ImmutableArray<Vallavan.Graph.Insight>
        >computation;

      [System.Diagnostics.DebuggerNonUserCode()]
      internal BindInsights(
        Microsoft.FSharp.Control.FSharpAsync<System.Collections.Immutable.
          ImmutableArray<Vallavan.Graph.Insight>
          >
          computation) {
        this.computation = computation;

      }

      public override Microsoft.
        FSharp.Control.AsyncReturn
        Invoke(
          Microsoft.FSharp.
            Control.AsyncActivation<System.Collections.Immutable.
              ImmutableArray<Vallavan.Graph.Insight>
              >
            ctxt) {
        // The continuation is the shared ReturnInsights instance, so this step allocates no
        // closure after the bind.
        return Microsoft.FSharp.Control.AsyncPrimitives.
          Bind<
            System.Collections.Immutable.ImmutableArray<Vallavan.Graph.Insight>,
            System.Collections.Immutable.ImmutableArray<Vallavan.Graph.Insight>
            >(
            ctxt,
            this.computation,
            Microsoft.FSharp.Core.FSharpFunc<
              System.Collections.Immutable.ImmutableArray<Vallavan.Graph.Insight>,
              Microsoft.FSharp.Control.FSharpAsync<System.Collections.Immutable.
                ImmutableArray<Vallavan.Graph.Insight>
                >>.FromConverter(ReturnInsights.SharedInstance));
      }
    }

    /// <summary>
    /// Exception handler for TryWithReplyFailure. Every exception is passed to the reply's Fail
    /// method, and returning Some marks it as handled. The surrounding workflow then succeeds with
    /// unit instead of rethrowing. For example, if the guarded computation throws
    /// InvalidOperationException, Fail is called with that exception and the TryWith completes
    /// normally.
    /// </summary>
    [System.Serializable]
    internal sealed class FailReplyOnError :
      Microsoft.FSharp.Core.FSharpFunc<
        System.Exception,
        Microsoft.FSharp.Core.FSharpOption<
          Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>> {
      /// <summary>
      /// Reply handed in by TryWithReplyFailure. This handler only calls Fail on it.
      /// </summary>
      public Vallavan.Basis.Agent.Reply<System.Collections.Frozen.
        FrozenDictionary<int, System.Collections.Frozen.FrozenSet<Vallavan.Graph.Insight>>
        >reply;

      [System.Diagnostics.DebuggerNonUserCode()]
      internal FailReplyOnError(
        Vallavan.Basis.Agent.Reply<System.Collections.Frozen.
          FrozenDictionary<int, System.Collections.Frozen.FrozenSet<Vallavan.Graph.Insight>>
          >
          reply) {
        this.reply = reply;

      }

      public override Microsoft.FSharp.Core.
        FSharpOption<Microsoft.FSharp.Control.FSharpAsync<Microsoft.
          FSharp.Core.Unit>>
        Invoke(
          System.Exception
            x) {
        // Fail runs before the handler result is returned, so the reply has already been given the
        // exception by the time the empty async is bound.
        reply.Fail(x);
        // Zero is the empty unit async. Because the handler never returns None, which TryWith
        // would treat as "rethrow", no exception of any type is passed on.
        return Microsoft.FSharp.Core.FSharpOption<Microsoft.FSharp.Control.
          FSharpAsync<Microsoft.FSharp.Core.Unit>
          >.Some(
            Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.
              Zero());
      }
    }

    /// <summary>
    /// Runs computation under TryWith with FailReplyOnError as the handler, giving the effect of
    /// try ... with ex -&gt; reply.Fail ex around a unit workflow whose reply carries an insight
    /// map. Cancellation is not delivered as an exception in F# async, so it does not reach this
    /// handler.
    /// </summary>
    [System.Serializable]
    internal sealed class TryWithReplyFailure :
      Microsoft.FSharp.Core.FSharpFunc<
        Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>,
        Microsoft.FSharp.Control.AsyncReturn> {
      /// <summary>
      /// Reply given to a fresh FailReplyOnError on each invocation.
      /// </summary>
      public Vallavan.Basis.Agent.Reply<System.Collections.Frozen.
        FrozenDictionary<int, System.Collections.Frozen.FrozenSet<Vallavan.Graph.Insight>>
        >reply;
      /// <summary>
      /// Guarded unit workflow, hidden from debugger views.
      /// </summary>
      [System.Diagnostics.DebuggerBrowsable(
        System.Diagnostics.DebuggerBrowsableState.Never)]
      public Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>
        computation;

      [System.Diagnostics.DebuggerNonUserCode()]
      internal TryWithReplyFailure(
        Vallavan.Basis.Agent.Reply<System.Collections.Frozen.
          FrozenDictionary<int, System.Collections.Frozen.FrozenSet<Vallavan.Graph.Insight>>
          >
          reply,
        Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>
          computation) {
        this.reply = reply;
        this.computation = computation;

      }

      public override Microsoft.
        FSharp.Control.AsyncReturn
        Invoke(
          Microsoft.FSharp.
            Control.AsyncActivation<Microsoft.FSharp.Core.Unit>
            ctxt) {
        // After any failure, the Some returned by the handler makes the whole TryWith succeed with
        // unit. On success, the result of computation passes straight through.
        return Microsoft.FSharp.Control.AsyncPrimitives.
          TryWith<
            Microsoft.FSharp.Core.Unit>(
            ctxt,
            this.computation,
            Microsoft.FSharp.Core.FSharpFunc<
              System.Exception,
              Microsoft.FSharp.Core.FSharpOption<
                Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>
                >>.FromConverter(new FailReplyOnError(reply)));
      }
    }

    /// <summary>
    /// Delayed body that answers a declaration-insight request in the background. It validates the
    /// server status, starts the reply completion as a child and returns without waiting for it.
    /// </summary>
    [System.Serializable]
    internal sealed class CompleteDeclarationsReply :
      Microsoft.FSharp.Core.FSharpFunc<
        Microsoft.FSharp.Core.Unit,
        Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> {
      /// <summary>
      /// Server whose status is checked and whose graph and options later build the client.
      /// </summary>
      public Vallavan.Graph.ProceduralGraphServer
        @this;
      /// <summary>
      /// Reply that ReplyModule.completeAsync completes with the insight map computed from the
      /// declarations.
      /// </summary>
      public Vallavan.Basis.Agent.Reply<System.Collections.Frozen.
        FrozenDictionary<int, System.Collections.Frozen.FrozenSet<Vallavan.Graph.Insight>>
        >reply;
      /// <summary>
      /// Declaration pairs. Only the second item of each pair is read along this path.
      /// </summary>
      public Microsoft.FSharp.Collections.FSharpList<System.ValueTuple<int, int>
        >declarations;
      internal CompleteDeclarationsReply(Vallavan.Graph.ProceduralGraphServer @this, Vallavan.Basis.Agent.Reply<System.Collections.Frozen.FrozenDictionary<int, System.Collections.Frozen.FrozenSet<Vallavan.Graph.Insight>>> reply, Microsoft.FSharp.Collections.FSharpList<System.ValueTuple<int, int>> declarations) {
        this.@this = @this;
        this.reply = reply;
        this.declarations = declarations;
      }

      public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.
        Core.Unit
        >Invoke(
          Microsoft.FSharp.Core.
            Unit
            unitVar) {
        // Checks through CodeGraphServiceStatusAssertionException.Assert that status.status is
        // Active. The check runs when Invoke is called, before the reply is touched or any child
        // is started.
        Vallavan.Graph.CodeGraphServiceStatusAssertionException.Assert(
          (Vallavan.Graph.CodeGraphStatus.Active),
          this.@this.status.status);
        // completeAsync receives a delayed lookup, so the client and its query are created only
        // when the completing async actually runs, not at this point.
        var
          agentStartPromise =
            Vallavan.Basis.Agent.ReplyModule.completeAsync(
              reply,
              Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<
                System.Collections.Frozen.FrozenDictionary<int, System.Collections.Frozen.FrozenSet<Vallavan.Graph.Insight>>>(
                new FindDeclarationInsightsUsing(this.@this, declarations)));
        // StartChild with a None timeout starts the completion as a child of the current workflow
        // when it is bound. Ignore then drops the handle that could await the child, so this
        // workflow does not wait for the lookup or its outcome. The child still shares the
        // cancellation token of the parent.
        var computation =
          Microsoft.FSharp.Control.FSharpAsync.Ignore(
            Microsoft.FSharp.Control.FSharpAsync.StartChild(
              agentStartPromise,
              (Microsoft.FSharp.Core.FSharpOption<int>)null));
        // BindUnitAsync binds the step that starts the child and then finishes through
        // ReturnUnitAsync with unit.
        return Microsoft.FSharp.Control.AsyncPrimitives.
          MakeAsync<Microsoft.FSharp.Core.Unit>(new BindUnitAsync(computation));
      }
    }

    /// <summary>
    /// Activation function that completes at once with unit.
    /// </summary>
    [System.Serializable]
    internal sealed class SucceedUnit :
      Microsoft.FSharp.Core.FSharpFunc<
        Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>,
        Microsoft.FSharp.Control.AsyncReturn> {
      /// <summary>
      /// One shared instance is enough because the type carries no state.
      /// </summary>
      internal static readonly SucceedUnit SharedInstance = new SucceedUnit();

      [System.Diagnostics.DebuggerNonUserCode()]
      internal SucceedUnit() {
      }

      public override Microsoft.
        FSharp.Control.AsyncReturn
        Invoke(
          Microsoft.FSharp.
            Control.AsyncActivation<Microsoft.FSharp.Core.Unit>
            ctxt) {
        // F# unit is represented by null at runtime, so the cast null is the unit result.
        return Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.
          Unit>.Success(
          ctxt,
          (Microsoft.FSharp.Core.Unit)null);
      }
    }

    /// <summary>
    /// Continuation for BindUnitAsync. It ignores its unit argument and returns an async that
    /// completes at once through the shared SucceedUnit.
    /// </summary>
    [System.Serializable]
    internal sealed class ReturnUnitAsync :
      Microsoft.FSharp.Core.FSharpFunc<
        Microsoft.FSharp.Core.Unit,
        Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> {
      /// <summary>
      /// Shared because the type has no fields.
      /// </summary>
      internal static readonly ReturnUnitAsync SharedInstance = new ReturnUnitAsync();

      [System.Diagnostics.DebuggerNonUserCode()]
      internal ReturnUnitAsync() {
      }

      public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.
        Core.Unit
        >Invoke(
          Microsoft.FSharp.Core.
            Unit
            unitVar) {
        return Microsoft.FSharp.Control.AsyncPrimitives.
          MakeAsync<Microsoft.FSharp.Core.Unit>(SucceedUnit.SharedInstance);
      }
    }

    /// <summary>
    /// Binds the stored unit async and then continues with ReturnUnitAsync. In
    /// CompleteDeclarationsReply the stored async is the StartChild-and-Ignore step, so the
    /// caller's activation succeeds right after the child has started.
    /// </summary>
    [System.Serializable]
    internal sealed class BindUnitAsync :
      Microsoft.FSharp.Core.FSharpFunc<
        Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>,
        Microsoft.FSharp.Control.AsyncReturn> {
      /// <summary>
      /// Unit workflow to bind, hidden from debugger views.
      /// </summary>
      [System.Diagnostics.DebuggerBrowsable(
        System.Diagnostics.DebuggerBrowsableState.Never)]
      public Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>
        computation;

      [System.Diagnostics.DebuggerNonUserCode()]
      internal BindUnitAsync(
        Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>
          computation) {
        this.computation = computation;

      }

      public override Microsoft.
        FSharp.Control.AsyncReturn
        Invoke(
          Microsoft.FSharp.
            Control.AsyncActivation<Microsoft.FSharp.Core.Unit>
            ctxt) {
        return Microsoft.FSharp.Control.AsyncPrimitives.
          Bind<
            Microsoft.FSharp.Core.Unit,
            Microsoft.FSharp.Core.Unit>(
            ctxt,
            this.computation,
            Microsoft.FSharp.Core.FSharpFunc<
              Microsoft.FSharp.Core.Unit,
              Microsoft.FSharp.Control.FSharpAsync<
                Microsoft.FSharp.Core.Unit>>.FromConverter(ReturnUnitAsync.SharedInstance));
      }
    }

    /// <summary>
    /// Delayed lookup that runs inside completeAsync. It builds a client from the server's graph
    /// and options at that moment and wraps FindDistinctNodeInsights in Using, so the client is
    /// disposed once the map is produced or the lookup fails.
    /// </summary>
    [System.Serializable]
    internal sealed class FindDeclarationInsightsUsing :
      Microsoft.FSharp.Core.FSharpFunc<
        Microsoft.FSharp.Core.Unit,
        Microsoft.FSharp.Control.FSharpAsync<System.Collections.Frozen.
          FrozenDictionary<int, System.Collections.Frozen.FrozenSet<Vallavan.Graph.Insight>>
          >> {
    /// <summary>
    /// Only captures the server and the declaration list. Nothing is evaluated until Invoke runs.
    /// </summary>
    internal FindDeclarationInsightsUsing(Vallavan.Graph.ProceduralGraphServer @this, Microsoft.FSharp.Collections.FSharpList<System.ValueTuple<int, int>> declarations) {
      this.@this = @this; this.declarations = declarations;
    }

      public Vallavan.Graph.ProceduralGraphServer
        @this;
      public Microsoft.FSharp.Collections.FSharpList<System.ValueTuple<int, int>
        >declarations;

      public override Microsoft.FSharp.Control.FSharpAsync<System.Collections.
        Frozen.FrozenDictionary<int, System.Collections.Frozen.FrozenSet<Vallavan.Graph.Insight>>
        >Invoke(
          Microsoft.FSharp.Core.
            Unit
            unitVar) {
        // Because of the Delay in CompleteDeclarationsReply, this client is created inside the
        // child that completeAsync runs, not when the request arrives.
        var graphClient =
          new Vallavan.Graph.Server.ProceduralGraphClient(
            this.@this.proceduralGraph.Value, this.@this.options.cbv);
        // Using scopes the client to the map query. The resulting FrozenDictionary becomes the
        // value that completeAsync receives.
        return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Using<
          Vallavan.Graph.Server.ProceduralGraphClient,
          System.Collections.Frozen.FrozenDictionary<int, System.Collections.Frozen.FrozenSet<Vallavan.Graph.Insight>>>(
          graphClient,
          new FindDistinctNodeInsights(declarations));
      }
    }

    /// <summary>
    /// Reduces the declarations to their distinct target nodes, asks the client for the insights of
    /// all of them in one call, and returns the resulting map unchanged.
    /// </summary>
    [System.Serializable]
    internal sealed class FindDistinctNodeInsights :
      Microsoft.FSharp.Core.FSharpFunc<
        Vallavan.Graph.Server.ProceduralGraphClient,
        Microsoft.FSharp.Control.FSharpAsync<
          System.Collections.Frozen.FrozenDictionary<int, System.Collections.Frozen.FrozenSet<Vallavan.Graph.Insight>>>> {
      /// <summary>
      /// Declaration pairs captured from FindDeclarationInsightsUsing.
      /// </summary>
      public Microsoft.FSharp.Collections.FSharpList<System.ValueTuple<int, int>
        >declarations;

      [System.Diagnostics.DebuggerNonUserCode()]
      internal FindDistinctNodeInsights(
        Microsoft.FSharp.Collections.FSharpList<System.ValueTuple<int, int>
          >
          declarations) {
        this.declarations = declarations;

      }

      public override Microsoft.FSharp.Control.FSharpAsync<System.Collections.
        Frozen.FrozenDictionary<int, System.Collections.Frozen.FrozenSet<Vallavan.Graph.Insight>>
        >Invoke(
          Vallavan.Graph.
            Server.ProceduralGraphClient
            graphClient) {
        // Map takes Item2 through SelectToNode, and Distinct keeps the first occurrence of each
        // node in list order. For [(1, 7); (2, 7); (3, 9)] the query list is [7; 9]. An empty
        // declaration list gives an empty query list.
        var toNodes =
          Microsoft.FSharp.Collections.ListModule.Distinct<int>(
            Microsoft.FSharp.Collections.ListModule.Map<System.ValueTuple<int, int>, int>(SelectToNode.SharedInstance, declarations));
        // The list overload of FindImmediateInsightsAsync yields a FrozenDictionary keyed by node.
        // The async is bound later by BindInsightMap, while the client is still inside Using.
        var computation =
          graphClient.FindImmediateInsightsAsync(toNodes);
        // MakeAsync turns BindInsightMap into an Async value that Using can bind.
        return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<System.
          Collections.Frozen.FrozenDictionary<int, System.Collections.Frozen.FrozenSet<Vallavan.Graph.Insight>>
          >(Microsoft.FSharp.Core.FSharpFunc<
            Microsoft.FSharp.Control.AsyncActivation<System.Collections.Frozen.
            FrozenDictionary<int, System.Collections.Frozen.FrozenSet<Vallavan.Graph.Insight>>
              >,
            Microsoft.FSharp.Control.AsyncReturn>.FromConverter(
            new BindInsightMap(computation)));
      }
    }

    /// <summary>
    /// Projection used by FindDistinctNodeInsights. It returns the second item of a declaration
    /// pair and ignores the first, so (4, 12) gives 12.
    /// </summary>
    [System.Serializable]
    internal sealed class SelectToNode :
      Microsoft.FSharp.Core.FSharpFunc<System.ValueTuple<int, int>, int> {
      /// <summary>
      /// Shared because the projection is stateless.
      /// </summary>
      internal static readonly SelectToNode SharedInstance = new SelectToNode();

      [System.Diagnostics.DebuggerNonUserCode()]
      internal SelectToNode() {
      }

      public override int Invoke(
        System.ValueTuple<int, int>
          declaration) {
        return declaration.Item2;
      }
    }

    /// <summary>
    /// Stateless return step for the map path. It wraps the received FrozenDictionary in an async
    /// that succeeds with the same instance, just as ReturnInsights does for the array path.
    /// </summary>
    [System.Serializable]
    internal sealed class ReturnInsightMapAsync :
      Microsoft.FSharp.Core.FSharpFunc<
        System.Collections.Frozen.FrozenDictionary<int, System.Collections.Frozen.FrozenSet<
          Vallavan.Graph.Insight>>,
        Microsoft.FSharp.Control.FSharpAsync<System.Collections.Frozen.
          FrozenDictionary<int, System.Collections.Frozen.FrozenSet<Vallavan.Graph.Insight>>
          >> {
      /// <summary>
      /// A single instance is reused by every BindInsightMap.
      /// </summary>
      internal static readonly ReturnInsightMapAsync SharedInstance = new ReturnInsightMapAsync();

      [System.Diagnostics.DebuggerNonUserCode()]
      internal ReturnInsightMapAsync() {
      }

      public override Microsoft.FSharp.Control.FSharpAsync<System.Collections.
        Frozen.FrozenDictionary<int, System.Collections.Frozen.FrozenSet<Vallavan.Graph.Insight>>
        >Invoke(
          System.Collections.
            Frozen.
            FrozenDictionary<
              int,
              System.Collections.Frozen.FrozenSet<Vallavan.Graph.Insight>>
            insights) {
        return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<System.
          Collections.Frozen.FrozenDictionary<int, System.Collections.Frozen.FrozenSet<Vallavan.Graph.Insight>>
          >(Microsoft.FSharp.Core.FSharpFunc<
            Microsoft.FSharp.Control.AsyncActivation<System.Collections.Frozen.
            FrozenDictionary<int, System.Collections.Frozen.FrozenSet<Vallavan.Graph.Insight>>
              >,
            Microsoft.FSharp.Control.AsyncReturn>.FromConverter(
            new SucceedWithInsightMap(insights)));
      }
    }

    /// <summary>
    /// Activation function that passes the captured map to the success continuation of ctxt. This
    /// ends FindDistinctNodeInsights and yields the value completeAsync receives.
    /// </summary>
    [System.Serializable]
    internal sealed class SucceedWithInsightMap :
      Microsoft.FSharp.Core.FSharpFunc<
        Microsoft.FSharp.Control.AsyncActivation<System.Collections.Frozen.
          FrozenDictionary<int, System.Collections.Frozen.FrozenSet<Vallavan.Graph.Insight>>
          >,
        Microsoft.FSharp.Control.AsyncReturn> {
      /// <summary>
      /// Map returned by the client. FrozenDictionary and FrozenSet expose no mutating members, so
      /// whoever reads the reply cannot alter it through this reference.
      /// </summary>
      public System.Collections.Frozen.
        FrozenDictionary<int, System.Collections.Frozen.FrozenSet<Vallavan.Graph.Insight>>
        insights;

      [System.Diagnostics.DebuggerNonUserCode()]
      internal SucceedWithInsightMap(
        System.Collections.
          Frozen.
          FrozenDictionary<
            int,
            System.Collections.
              Frozen.FrozenSet<Vallavan.Graph.Insight>>
            insights) {
        this.insights = insights;

      }

      public override Microsoft.
        FSharp.Control.AsyncReturn
        Invoke(
          Microsoft.FSharp.
            Control.AsyncActivation<System.Collections.Frozen.
              FrozenDictionary<int, System.Collections.Frozen.FrozenSet<Vallavan.Graph.Insight>>
              >
            ctxt) {
        return Microsoft.FSharp.Control.AsyncActivation<
          System.Collections.Frozen.FrozenDictionary<int, System.Collections.Frozen.FrozenSet<
            Vallavan.Graph.Insight>>>.Success(
          ctxt,
          this.insights);
      }
    }

    /// <summary>
    /// Binds the client's map query in the caller's activation and continues with
    /// ReturnInsightMapAsync. A failure in the query skips that continuation and takes the error
    /// path of ctxt.
    /// </summary>
    [System.Serializable]
    internal sealed class BindInsightMap :
      Microsoft.FSharp.Core.FSharpFunc<
        Microsoft.FSharp.Control.AsyncActivation<System.Collections.Frozen.
          FrozenDictionary<int, System.Collections.Frozen.FrozenSet<Vallavan.Graph.Insight>>
          >,
        Microsoft.FSharp.Control.AsyncReturn> {
      /// <summary>
      /// Pending map query, hidden from debugger views.
      /// </summary>
      [System.Diagnostics.DebuggerBrowsable(
        System.Diagnostics.DebuggerBrowsableState.Never)]
      public Microsoft.FSharp.Control.FSharpAsync<System.Collections.Frozen.
        FrozenDictionary<int, System.Collections.Frozen.FrozenSet<Vallavan.Graph.Insight>>
        >computation;

      [System.Diagnostics.DebuggerNonUserCode()]
      internal BindInsightMap(
        Microsoft.FSharp.Control.FSharpAsync<System.Collections.Frozen.
          FrozenDictionary<int, System.Collections.Frozen.FrozenSet<Vallavan.Graph.Insight>>
          >
          computation) {
        this.computation = computation;

      }

      public override Microsoft.
        FSharp.Control.AsyncReturn
        Invoke(
          Microsoft.FSharp.
            Control.AsyncActivation<System.Collections.Frozen.
              FrozenDictionary<int, System.Collections.Frozen.FrozenSet<Vallavan.Graph.Insight>>
              >
            ctxt) {
        return Microsoft.FSharp.Control.AsyncPrimitives.
          Bind<
            System.Collections.Frozen.FrozenDictionary<int, System.Collections.Frozen.FrozenSet<
              Vallavan.Graph.Insight>>,
            System.Collections.Frozen.FrozenDictionary<int, System.Collections.Frozen.FrozenSet<
              Vallavan.Graph.Insight>>>(
            ctxt,
            this.computation,
            Microsoft.FSharp.Core.FSharpFunc<
              System.Collections.Frozen.FrozenDictionary<int, System.Collections.Frozen.FrozenSet<
                Vallavan.Graph.Insight>>,
              Microsoft.FSharp.Control.FSharpAsync<
                System.Collections.Frozen.FrozenDictionary<int, System.Collections.Frozen.
                FrozenSet<Vallavan.Graph.Insight>>>>.FromConverter(ReturnInsightMapAsync.SharedInstance));
      }
    }

    /// <summary>
    /// Exception handler for a reply that carries a ChannelReader of int. Like FailReplyOnError, it
    /// calls Fail with every exception and returns Some of an empty unit async, so the failure goes
    /// to the reply and is not rethrown.
    /// </summary>
    [System.Serializable]
    internal sealed class FailChannelReply :
      Microsoft.FSharp.Core.FSharpFunc<
        System.Exception,
        Microsoft.FSharp.Core.FSharpOption<
          Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>> {
      /// <summary>
      /// Reply that receives the exception. This handler only calls Fail on it.
      /// </summary>
      public Vallavan.Basis.Agent.Reply<System.Threading.Channels.
        ChannelReader<int>
        >reply;

      [System.Diagnostics.DebuggerNonUserCode()]
      internal FailChannelReply(
        Vallavan.Basis.Agent.Reply<System.Threading.Channels.ChannelReader<int>
          >
          reply) {
        this.reply = reply;

      }

      public override Microsoft.FSharp.Core.
        FSharpOption<Microsoft.FSharp.Control.FSharpAsync<Microsoft.
          FSharp.Core.Unit>>
        Invoke(
          System.Exception
            x) {
        // Fail is called before the handler result is returned, so the reply has the exception
        // before the TryWith resumes.
        reply.Fail(x);
        // Some with Zero means the TryWith finishes with unit after any exception type.
        return Microsoft.FSharp.Core.FSharpOption<Microsoft.FSharp.Control.
          FSharpAsync<Microsoft.FSharp.Core.Unit>
          >.Some(
            Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.
              Zero());
      }
    }

    /// <summary>
    /// Runs computation under TryWith with FailChannelReply as the handler. Any exception from
    /// computation fails the channel reply, and the workflow still ends with unit. Cancellation
    /// bypasses the handler.
    /// </summary>
    [System.Serializable]
    internal sealed class TryWithChannelReply :
      Microsoft.FSharp.Core.FSharpFunc<
        Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>,
        Microsoft.FSharp.Control.AsyncReturn> {
      /// <summary>
      /// Reply given to a new FailChannelReply on each invocation.
      /// </summary>
      public Vallavan.Basis.Agent.Reply<System.Threading.Channels.
        ChannelReader<int>
        >reply;
      /// <summary>
      /// Guarded unit workflow, hidden from debugger views.
      /// </summary>
      [System.Diagnostics.DebuggerBrowsable(
        System.Diagnostics.DebuggerBrowsableState.Never)]
      public Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>
        computation;

      [System.Diagnostics.DebuggerNonUserCode()]
      internal TryWithChannelReply(
        Vallavan.Basis.Agent.Reply<System.Threading.Channels.ChannelReader<int>
          >
          reply,
        Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>
          computation) {
        this.reply = reply;
        this.computation = computation;

      }

      public override Microsoft.
        FSharp.Control.AsyncReturn
        Invoke(
          Microsoft.FSharp.
            Control.AsyncActivation<Microsoft.FSharp.Core.Unit>
            ctxt) {
        // Each invocation builds its own handler, which holds the same reply.
        return Microsoft.FSharp.Control.AsyncPrimitives.
          TryWith<
            Microsoft.FSharp.Core.Unit>(
            ctxt,
            this.computation,
            Microsoft.FSharp.Core.FSharpFunc<
              System.Exception,
              Microsoft.FSharp.Core.FSharpOption<
                Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>
                >>.FromConverter(new FailChannelReply(reply)));
      }
    }

    /// <summary>
    /// Delayed body for a request that carries fromNode, toNode, a channel reply and an optional
    /// stop token. It checks that the server is Active, creates a client and runs
    /// ShortestPathStreamer under Using, so the client is disposed when that workflow ends.
    /// </summary>
    [System.Serializable]
    internal sealed class StreamNodeEdgesUsing :
      Microsoft.FSharp.Core.FSharpFunc<
        Microsoft.FSharp.Core.Unit,
        Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> {
    /// <summary>
    /// Captures the server and the request values. Nothing runs until Invoke is called.
    /// </summary>
    internal StreamNodeEdgesUsing(Vallavan.Graph.ProceduralGraphServer @this, int toNode, Vallavan.Basis.Agent.Reply<System.Threading.Channels.ChannelReader<int>> reply, Microsoft.FSharp.Core.FSharpOption<System.Threading.CancellationToken> readerStopToken, int fromNode) {
      this.@this = @this; this.toNode = toNode; this.reply = reply; this.readerStopToken = readerStopToken; this.fromNode = fromNode;
    }

      /// <summary>
      /// Server whose status is checked and whose graph and options build the client. The streamer
      /// receives only the client.
      /// </summary>
      public Vallavan.Graph.ProceduralGraphServer
        @this;
      /// <summary>
      /// Target node, passed unchanged to ShortestPathStreamer.
      /// </summary>
      public int toNode;
      /// <summary>
      /// Channel reply, passed unchanged to ShortestPathStreamer.
      /// </summary>
      public Vallavan.Basis.Agent.Reply<System.Threading.Channels.
        ChannelReader<int>
        >reply;
      /// <summary>
      /// Optional token. None is represented by null and is passed on unchanged.
      /// </summary>
      public Microsoft.FSharp.Core.FSharpOption<System.Threading.
        CancellationToken
        >readerStopToken;
      /// <summary>
      /// Start node, passed unchanged to ShortestPathStreamer.
      /// </summary>
      public int fromNode;

      public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.
        Core.Unit
        >Invoke(
          Microsoft.FSharp.Core.
            Unit
            unitVar) {
        // The status check runs when Invoke is called, before the client is created.
        Vallavan.Graph.CodeGraphServiceStatusAssertionException.Assert(
          (Vallavan.Graph.CodeGraphStatus.Active),
          this.@this.status.status);
        // A fresh client for each invocation, built from the graph and options read at this
        // moment.
        var graphClient =
          new Vallavan.Graph.Server.ProceduralGraphClient(
            this.@this.proceduralGraph.Value, this.@this.options.cbv);
        // The four request values go to ShortestPathStreamer in the same order as in this class's
        // constructor, without the server. Using disposes the client after the streamer's workflow
        // completes, fails or is cancelled.
        return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Using<
          Vallavan.Graph.Server.ProceduralGraphClient,
          Microsoft.FSharp.Core.Unit>(
          graphClient,
          new ShortestPathStreamer(toNode, reply, readerStopToken, fromNode));
      }
    }

    [System.Serializable]
    internal sealed partial class ShortestPathStreamer :
      Microsoft.FSharp.Core.FSharpFunc<
        Vallavan.Graph.Server.ProceduralGraphClient,
        Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>> {
      /// <summary>
      /// Target node that the streamer works with.
      /// </summary>
      public int toNode;
      /// <summary>
      /// Sets only toNode. With this constructor, reply stays null, readerStopToken stays None
      /// (null) and fromNode stays 0.
      /// </summary>
      internal ShortestPathStreamer(int toNode)
      {
          this.toNode = toNode;
      }
      /// <summary>
      /// Reply that carries the ChannelReader of int.
      /// </summary>
      public Vallavan.Basis.Agent.Reply<System.Threading.Channels.
        ChannelReader<int>
        >reply;
      /// <summary>
      /// Optional stop token. A null value means None.
      /// </summary>
      public Microsoft.FSharp.Core.FSharpOption<System.Threading.
        CancellationToken
        >readerStopToken;
      /// <summary>
      /// Start node. It defaults to 0 when not assigned.
      /// </summary>
      public int fromNode;
    }
  }
}
