using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using System;
using System.Collections.Frozen;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics;
using Vallavan.Basis;
using Agent = Vallavan.Basis.Agent;
using Vallavan.Graph;
using Vallavan.Graph.Server;
using App.Comparison;
using Microsoft.FSharp.Control;

namespace GraphServerAsync
{
  internal static partial class GraphServerClosures
  {
    [Serializable]
    internal sealed class ConstantInsightsFunc : FSharpFunc<AsyncActivation<ImmutableArray<Insight>>, AsyncReturn>
    {
      public ImmutableArray<Insight> insights;

      [DebuggerNonUserCode]
      internal ConstantInsightsFunc(ImmutableArray<Insight> insights)
      {
        this.insights = insights;
      }

      public override AsyncReturn Invoke(AsyncActivation<ImmutableArray<Insight>> ctxt)
      {
        return AsyncActivation<ImmutableArray<Insight>>.Success(ctxt, insights);
      }
    }

    [Serializable]
    internal sealed class BindInsightsFunc : FSharpFunc<AsyncActivation<ImmutableArray<Insight>>, AsyncReturn>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpAsync<ImmutableArray<Insight>> computation;

      [DebuggerNonUserCode]
      internal BindInsightsFunc(FSharpAsync<ImmutableArray<Insight>> computation)
      {
        this.computation = computation;
      }

      public override AsyncReturn Invoke(AsyncActivation<ImmutableArray<Insight>> ctxt)
      {
        return AsyncPrimitives.Bind<ImmutableArray<Insight>, ImmutableArray<Insight>>(ctxt, computation, ImmutableInsightsIdentity.Instance);
      }
    }

    [Serializable]
    internal sealed partial class SingleInsightQueryFunc : FSharpFunc<Unit, FSharpAsync<ImmutableArray<Insight>>>
    {
      public GraphServerService @this;

      public InsightQuery query;
        internal SingleInsightQueryFunc(GraphServerService @this, InsightQuery query) { this.@this = @this; this.query = query; }

      public override FSharpAsync<ImmutableArray<Insight>> Invoke(Unit unitVar)
      {
        FSharpAsync<ImmutableArray<Insight>> computation = @this.graphClient.Value.FindImmediateInsightsSingleAsync(GraphServerMessageOps.CreateToken(@this, null), query);
        return AsyncPrimitives.MakeAsync<ImmutableArray<Insight>>(new BindInsightsFunc(computation));
      }
    }

    [Serializable]
    internal sealed class ReplyFailureHandler : FSharpFunc<Exception, FSharpOption<FSharpAsync<Unit>>>
    {
      public Agent.Reply<FrozenDictionary<int, FrozenSet<Insight>>> reply;

      [DebuggerNonUserCode]
      internal ReplyFailureHandler(Agent.Reply<FrozenDictionary<int, FrozenSet<Insight>>> reply)
      {
        this.reply = reply;
      }

      public override FSharpOption<FSharpAsync<Unit>> Invoke(Exception x)
      {
        reply.Fail(x);
        return FSharpOption<FSharpAsync<Unit>>.Some(ExtraTopLevelOperators.DefaultAsyncBuilder.Zero());
      }
    }

    [Serializable]
    internal sealed class TryWithReplyFunc : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
      public Agent.Reply<FrozenDictionary<int, FrozenSet<Insight>>> reply;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpAsync<Unit> computation;

      [DebuggerNonUserCode]
      internal TryWithReplyFunc(Agent.Reply<FrozenDictionary<int, FrozenSet<Insight>>> reply, FSharpAsync<Unit> computation)
      {
        this.reply = reply;
        this.computation = computation;
      }

      public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
      {
        return AsyncPrimitives.TryWith<Unit>(ctxt, computation, new ReplyFailureHandler(reply));
      }
    }

    [Serializable]
    internal sealed partial class CompleteReplyFunc : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
      public GraphServerService @this;

      public Agent.Reply<FrozenDictionary<int, FrozenSet<Insight>>> reply;

      public FSharpList<ValueTuple<int, int>> declarations;
        internal CompleteReplyFunc(GraphServerService @this, Agent.Reply<FrozenDictionary<int, FrozenSet<Insight>>> reply, FSharpList<ValueTuple<int, int>> declarations) { this.@this = @this; this.reply = reply; this.declarations = declarations; }

      public override FSharpAsync<Unit> Invoke(Unit unitVar)
      {
        CodeGraphStatusRelay status = @this.status;
        CodeGraphStatus value = CodeGraphStatus.Active;
        CodeGraphServiceStatusAssertionException.Assert(value, status.status);
        FSharpAsync<Unit> tmpcomputation;
        FSharpAsync<Unit> computation = Agent.ReplyModule.completeAsync<FrozenDictionary<int, FrozenSet<Insight>>>(reply, ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FrozenDictionary<int, FrozenSet<Insight>>>(new CollectInsightsFunc(@this, declarations)));
        tmpcomputation = FSharpAsync.Ignore<FSharpAsync<Unit>>(FSharpAsync.StartChild<Unit>(computation, null));
        return AsyncPrimitives.MakeAsync<Unit>(new BindUnitFunc(tmpcomputation));
      }
    }

    [Serializable]
    internal sealed class ReturnUnitFunc : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
      internal static readonly ReturnUnitFunc Instance = new ReturnUnitFunc();

      [DebuggerNonUserCode]
      internal ReturnUnitFunc()
      {
      }

      public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
      {
        return AsyncActivation<Unit>.Success(ctxt, null);
      }
    }

    [Serializable]
    internal sealed class ReturnUnitAsyncFunc : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
      internal static readonly ReturnUnitAsyncFunc Instance = new ReturnUnitAsyncFunc();

      [DebuggerNonUserCode]
      internal ReturnUnitAsyncFunc()
      {
      }

      public override FSharpAsync<Unit> Invoke(Unit unitVar)
      {
        return AsyncPrimitives.MakeAsync<Unit>(ReturnUnitFunc.Instance);
      }
    }

    [Serializable]
    internal sealed class BindUnitFunc : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpAsync<Unit> computation;

      [DebuggerNonUserCode]
      internal BindUnitFunc(FSharpAsync<Unit> computation)
      {
        this.computation = computation;
      }

      public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
      {
        return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, ReturnUnitAsyncFunc.Instance);
      }
    }

    [Serializable]
    internal sealed partial class CollectInsightsFunc : FSharpFunc<Unit, FSharpAsync<FrozenDictionary<int, FrozenSet<Insight>>>>
    {
      public GraphServerService @this;

      public FSharpList<ValueTuple<int, int>> declarations;
        internal CollectInsightsFunc(GraphServerService @this, FSharpList<ValueTuple<int, int>> declarations) { this.@this = @this; this.declarations = declarations; }

      public override FSharpAsync<FrozenDictionary<int, FrozenSet<Insight>>> Invoke(Unit unitVar)
      {
        IEnumerable<int> wantedNodes = ListModule.Map<ValueTuple<int, int>, int>(SecondItemSelector.Instance, declarations);
        HashSet<int> wanted = new HashSet<int>(wantedNodes);
        Dictionary<int, FrozenSet<Insight>> found = new Dictionary<int, FrozenSet<Insight>>();
        FSharpAsync<Unit> tmpcomputation;
        IEnumerable<int> objectNodes = ListModule.Distinct<int>(ListModule.Map<ValueTuple<int, int>, int>(FirstItemSelector.Instance, declarations));
        tmpcomputation = ExtraTopLevelOperators.DefaultAsyncBuilder.For<int>(objectNodes, new FetchNodeInsightsFunc(@this, wanted, found));
        FSharpAsync<FrozenDictionary<int, FrozenSet<Insight>>> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FrozenDictionary<int, FrozenSet<Insight>>>(new ToFrozenInsightsFunc(found));
        FSharpFunc<Unit, FSharpAsync<FrozenDictionary<int, FrozenSet<Insight>>>> part2 = new ConstantComputationFunc(computation);
        return AsyncPrimitives.MakeAsync<FrozenDictionary<int, FrozenSet<Insight>>>(new SequenceInsightsFunc(tmpcomputation, part2));
      }
    }

    [Serializable]
    internal sealed class SecondItemSelector : FSharpFunc<ValueTuple<int, int>, int>
    {
      internal static readonly SecondItemSelector Instance = new SecondItemSelector();

      [DebuggerNonUserCode]
      internal SecondItemSelector()
      {
      }

      public override int Invoke(ValueTuple<int, int> pair)
      {
        ValueTuple<int, int> projectionParameter = pair;
        return projectionParameter.Item2;
      }
    }

    [Serializable]
    internal sealed partial class FetchNodeInsightsFunc : FSharpFunc<int, FSharpAsync<Unit>>
    {
      public GraphServerService @this;

      public HashSet<int> wanted;

      public Dictionary<int, FrozenSet<Insight>> found;
        internal FetchNodeInsightsFunc(GraphServerService @this, HashSet<int> wanted, Dictionary<int, FrozenSet<Insight>> found) { this.@this = @this; this.wanted = wanted; this.found = found; }

      public override FSharpAsync<Unit> Invoke(int objectNode)
      {
        FSharpAsync<FrozenDictionary<int, FrozenSet<Insight>>> computation = @this.graphClient.Value.FindImmediateInsightsAsync(GraphServerMessageOps.CreateToken(@this, null), objectNode);
        return AsyncPrimitives.MakeAsync<Unit>(new BindWantedInsightsFunc(wanted, found, computation));
      }
    }

    [Serializable]
    internal sealed class ConstantComputationFunc : FSharpFunc<Unit, FSharpAsync<FrozenDictionary<int, FrozenSet<Insight>>>>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpAsync<FrozenDictionary<int, FrozenSet<Insight>>> computation2;

      [DebuggerNonUserCode]
      internal ConstantComputationFunc(FSharpAsync<FrozenDictionary<int, FrozenSet<Insight>>> computation2)
      {
        this.computation2 = computation2;
      }

      public override FSharpAsync<FrozenDictionary<int, FrozenSet<Insight>>> Invoke(Unit unitVar0)
      {
        return computation2;
      }
    }

    [Serializable]
    internal sealed class SequenceInsightsFunc : FSharpFunc<AsyncActivation<FrozenDictionary<int, FrozenSet<Insight>>>, AsyncReturn>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpAsync<Unit> computation1;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<Unit, FSharpAsync<FrozenDictionary<int, FrozenSet<Insight>>>> part2;

      [DebuggerNonUserCode]
      internal SequenceInsightsFunc(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<FrozenDictionary<int, FrozenSet<Insight>>>> part2)
      {
        this.computation1 = computation1;
        this.part2 = part2;
      }

      public override AsyncReturn Invoke(AsyncActivation<FrozenDictionary<int, FrozenSet<Insight>>> ctxt)
      {
        return AsyncPrimitives.Bind<FrozenDictionary<int, FrozenSet<Insight>>, Unit>(ctxt, computation1, part2);
      }
    }

    [Serializable]
    internal sealed class FirstItemSelector : FSharpFunc<ValueTuple<int, int>, int>
    {
      internal static readonly FirstItemSelector Instance = new FirstItemSelector();

      [DebuggerNonUserCode]
      internal FirstItemSelector()
      {
      }

      public override int Invoke(ValueTuple<int, int> pair)
      {
        ValueTuple<int, int> projectionParameter = pair;
        return projectionParameter.Item1;
      }
    }

    [Serializable]
    internal sealed class StoreWantedEntryFunc : FSharpFunc<KeyValuePair<int, FrozenSet<Insight>>, FSharpAsync<Unit>>
    {
      public HashSet<int> wanted;

      public Dictionary<int, FrozenSet<Insight>> found;

      [DebuggerNonUserCode]
      internal StoreWantedEntryFunc(HashSet<int> wanted, Dictionary<int, FrozenSet<Insight>> found)
      {
        this.wanted = wanted;
        this.found = found;
      }

      public override FSharpAsync<Unit> Invoke(KeyValuePair<int, FrozenSet<Insight>> kv)
      {
        if (wanted.Contains(kv.Key))
        {
          found[kv.Key] = kv.Value;
          return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }

        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      }
    }

    [Serializable]
    internal sealed class StoreWantedInsightsFunc : FSharpFunc<FrozenDictionary<int, FrozenSet<Insight>>, FSharpAsync<Unit>>
    {
      public HashSet<int> wanted;

      public Dictionary<int, FrozenSet<Insight>> found;

      [DebuggerNonUserCode]
      internal StoreWantedInsightsFunc(HashSet<int> wanted, Dictionary<int, FrozenSet<Insight>> found)
      {
        this.wanted = wanted;
        this.found = found;
      }

      public override FSharpAsync<Unit> Invoke(FrozenDictionary<int, FrozenSet<Insight>> insights)
      {
        IEnumerable<KeyValuePair<int, FrozenSet<Insight>>> entries = insights;
        return ExtraTopLevelOperators.DefaultAsyncBuilder.For<KeyValuePair<int, FrozenSet<Insight>>>(entries, new StoreWantedEntryFunc(wanted, found));
      }
    }

    [Serializable]
    internal sealed class BindWantedInsightsFunc : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
      public HashSet<int> wanted;

      public Dictionary<int, FrozenSet<Insight>> found;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpAsync<FrozenDictionary<int, FrozenSet<Insight>>> computation;

      [DebuggerNonUserCode]
      internal BindWantedInsightsFunc(HashSet<int> wanted, Dictionary<int, FrozenSet<Insight>> found, FSharpAsync<FrozenDictionary<int, FrozenSet<Insight>>> computation)
      {
        this.wanted = wanted;
        this.found = found;
        this.computation = computation;
      }

      public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
      {
        return AsyncPrimitives.Bind<Unit, FrozenDictionary<int, FrozenSet<Insight>>>(ctxt, computation, new StoreWantedInsightsFunc(wanted, found));
      }
    }

    [Serializable]
    internal sealed class ToFrozenInsightsFunc : FSharpFunc<Unit, FSharpAsync<FrozenDictionary<int, FrozenSet<Insight>>>>
    {
      public Dictionary<int, FrozenSet<Insight>> found;

      [DebuggerNonUserCode]
      internal ToFrozenInsightsFunc(Dictionary<int, FrozenSet<Insight>> found)
      {
        this.found = found;
      }

      public override FSharpAsync<FrozenDictionary<int, FrozenSet<Insight>>> Invoke(Unit unitVar)
      {
        FrozenDictionary<int, FrozenSet<Insight>> value = FrozenDictionary.ToFrozenDictionary<int, FrozenSet<Insight>>(found, (IEqualityComparer<int>)null);
        return AsyncPrimitives.MakeAsync<FrozenDictionary<int, FrozenSet<Insight>>>(new FrozenInsightsReturn(value));
      }
    }

    [Serializable]
    internal sealed partial class FrozenInsightsReturn : FSharpFunc<AsyncActivation<FrozenDictionary<int, FrozenSet<Insight>>>, AsyncReturn>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FrozenDictionary<int, FrozenSet<Insight>> value;

      [DebuggerNonUserCode]
      internal FrozenInsightsReturn(FrozenDictionary<int, FrozenSet<Insight>> value)
      {
        this.value = value;
      }
    }
  }
}
