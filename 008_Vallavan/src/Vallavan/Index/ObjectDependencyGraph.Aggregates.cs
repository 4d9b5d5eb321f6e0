using System.Collections.Generic;
using System.Collections.Immutable;
using Vallavan.Basis;

namespace Vallavan.Index
{
  public sealed partial class ObjectDependencyGraph
  {
    /// <summary>
    /// The outbound edges of source grouped by target: one aggregate per target node holding every
    /// kind that links the two, targets in the order they are first met.
    /// </summary>
    public ImmutableArray<ObjectGraphUsingAggregate> UsingsAsAggregates(int source)
    {
      if (!usings.TryGetValue(source, out var byKind))
        return ImmutableArray<ObjectGraphUsingAggregate>.Empty;
      var kinds = new Dictionary<ObjectGraphNode, Flags64<ObjectDependencyKind>>(options.nodeComparer);
      var order = new List<ObjectGraphNode>();
      foreach (var entry in byKind)
        foreach (var target in entry.Value)
        {
          if (!kinds.TryGetValue(target, out var flags))
          {
            flags = Flags64<ObjectDependencyKind>.Empty;
            order.Add(target);
          }
          kinds[target] = flags.Add(entry.Key);
        }
      var result = ImmutableArray.CreateBuilder<ObjectGraphUsingAggregate>(order.Count);
      foreach (var target in order)
        result.Add(new ObjectGraphUsingAggregate(target, kinds[target]));
      return result.MoveToImmutable();
    }

    /// <summary>
    /// The inbound edges of target grouped by source symbol: one aggregate per source holding every
    /// kind that links the two, sources in the order they are first met.
    /// </summary>
    public ImmutableArray<ObjectGraphUsageAggregate> UsagesAsAggregates(ObjectGraphNode target)
    {
      if (!usages.TryGetValue(target, out var byKind))
        return ImmutableArray<ObjectGraphUsageAggregate>.Empty;
      var kinds = new Dictionary<int, Flags64<ObjectDependencyKind>>();
      var order = new List<int>();
      foreach (var entry in byKind)
        foreach (var source in entry.Value)
        {
          if (!kinds.TryGetValue(source, out var flags))
          {
            flags = Flags64<ObjectDependencyKind>.Empty;
            order.Add(source);
          }
          kinds[source] = flags.Add(entry.Key);
        }
      var result = ImmutableArray.CreateBuilder<ObjectGraphUsageAggregate>(order.Count);
      foreach (var source in order)
        result.Add(App.NameResolution.DependencyGraphSequences.UsageAggregateMapper.Instance.Invoke(new KeyValuePair<int, Flags64<ObjectDependencyKind>>(source, kinds[source])));
      return result.MoveToImmutable();
    }
  }
}
