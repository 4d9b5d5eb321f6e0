using System;
using System.Collections.Generic;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Basis;
using Vallavan.Graph;

namespace Vallavan.Services.Dump.Canonical.Insights
{
  public static partial class InsightsStream
  {
    /// <summary>
    /// The dotted name of a procedural node: the names of the named nodes from its root down to
    /// it in the forest; "?" when the forest does not hold the node.
    /// </summary>
    internal static string resolveQualifiedName(int proceduralNodeId, Forest<int, GraphNode> forest)
    {
      FSharpValueOption<GraphNode> node = Forest.tryFind(proceduralNodeId, forest);
      if (!node.IsValueSome)
        return "?";
      var segments = new List<string>();
      CollectNameSegments(segments, forest, node.Item);
      segments.Reverse();
      return string.Join(".", segments);
    }

    internal sealed partial class GraphIndexResolver
    {
      /// <summary>The object symbol of an object node of the graph.</summary>
      public override FSharpValueOption<int> Invoke(GraphNode node) =>
        graphIndex.ReverseObjectIndex.TryGetValue(node.Id, out int symbol)
          ? FSharpValueOption<int>.NewValueSome(symbol)
          : FSharpValueOption<int>.ValueNone;
    }

    internal sealed partial class ForestInsightPropagator
    {
      /// <summary>
      /// Records the insights propagated to one procedural node under the object that node
      /// belongs to; a node outside the forest or under no object adds nothing.
      /// </summary>
      public override FSharpAsync<Unit> Invoke(KeyValuePair<int, System.Collections.Frozen.FrozenSet<Insight>> propagated)
      {
        FSharpValueOption<GraphNode> node = Forest.tryFind(propagated.Key, forest);
        if (!node.IsValueSome)
          return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        FSharpValueOption<int> objectSymbol = resolveObjectSymbol(graphIndex, forest, node.Item);
        if (!objectSymbol.IsValueSome)
          return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        return CollectObjectInsightsAsync(ctx, graphIndex, symbols, objectInsightCounts, allInsights, seen, extendedObjectSet, forest,
          propagated.Key, propagated.Value, objectSymbol, null);
      }
    }

    internal sealed partial class ObjectInsightRecorder
    {
      /// <summary>
      /// One insights row per distinct (object, procedure, kind, Rimd table, Rimd label); the
      /// object's insight count goes up with each new row. A Rimd insight names the table its
      /// runtime node works on and the node's label.
      /// </summary>
      public override FSharpAsync<Unit> Invoke(Insight insight)
      {
        string kind = insight.Tag switch
        {
          0 => "Commit",
          1 => "UserAction",
          2 => "EventPublisher",
          _ => "Rimd",
        };
        string rimdTable = null;
        string rimdLabel = null;
        if (insight is Insight.Rimd rimd)
        {
          FSharpValueOption<GraphNode> runtime = Forest.tryFind(rimd.runtime, forest);
          if (runtime.IsValueSome)
          {
            // A graph gives a runtime node as a Runtime or as a Generic node, each with its label.
            if (runtime.Item is GraphNode.Runtime or GraphNode.Generic)
              rimdLabel = runtime.Item.Label.ToString();
            FSharpValueOption<int> table = resolveObjectSymbol(graphIndex, forest, runtime.Item);
            if (table.IsValueSome)
              rimdTable = symbols.Name(table.Item);
          }
        }
        if (seen.Add(ValueTuple.Create(objKey, procName, kind, rimdTable, rimdLabel)))
        {
          objectInsightCounts[objSym] = objectInsightCounts.GetValueOrDefault(objSym) + 1;
          allInsights.Add(Tuple.Create(new InsightRecord(objKey, procName, kind, rimdTable, rimdLabel, objKind, objName, modName),
            new[] { objKey, procName, kind, rimdTable ?? "", rimdLabel ?? "" }));
        }
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      }
    }
  }
}
