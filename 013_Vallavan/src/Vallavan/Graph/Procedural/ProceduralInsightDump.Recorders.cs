namespace Vallavan.Graph.Procedural;

using System;
using System.Collections.Frozen;
using System.Collections.Generic;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Basis;
using Vallavan.Graph;

public static partial class ProceduralInsightDump
{
    /// <summary>Compares the per-kind counts (commits, event publishers, user actions, rimd) in order.</summary>
    internal static int cgg(InsightDumpSummary @this, InsightDumpSummary obj, Unit _unit)
    {
        int c = @this.commitsValue.CompareTo(obj.commitsValue);
        if (c == 0) c = @this.eventPublishersValue.CompareTo(obj.eventPublishersValue);
        if (c == 0) c = @this.userActionsValue.CompareTo(obj.userActionsValue);
        if (c == 0) c = @this.rimdValue.CompareTo(obj.rimdValue);
        return Math.Sign(c);
    }

    /// <summary>The same tail comparison for the structural-comparer path; kept in step with cgg.</summary>
    internal static int cgi(InsightDumpSummary @this, InsightDumpSummary obj, Unit _unit) => cgg(@this, obj, _unit);

    /// <summary>Writes one compact JSON value per line (NDJSON), replacing the file.</summary>
    internal static void writeNdjson<T>(string path, FSharpList<T> records)
    {
        using var writer = new System.IO.StreamWriter(path, false, new System.Text.UTF8Encoding(false));
        foreach (T record in records)
            writer.WriteLine(System.Text.Json.JsonSerializer.Serialize(record, jsonOptions));
    }

    /// <summary>Writes the summary as one indented JSON document, replacing the file.</summary>
    internal static void writeSummary(string path, InsightDumpSummary summary) =>
        System.IO.File.WriteAllText(path, System.Text.Json.JsonSerializer.Serialize(summary, summaryJsonOptions), new System.Text.UTF8Encoding(false));

    internal sealed partial class GraphNodeToObjectSymbol
    {
        /// <summary>An object node maps to its object symbol through the reverse object index; other nodes pick nothing.</summary>
        public override FSharpValueOption<int> Invoke(GraphNode node) =>
            node is GraphNode.Object o && graphIndex.bwv.TryGetValue(o._nodeId, out int objectSymbol)
                ? FSharpValueOption<int>.NewValueSome(objectSymbol)
                : FSharpValueOption<int>.ValueNone;
    }

    internal sealed partial class RecordContextObjects
    {
        /// <summary>
        /// Resolves the insight node's context object in the forest; only objects of the extended
        /// set (the object and its extensions) get records, named after the node's Generic ancestors.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(KeyValuePair<int, FrozenSet<Insight>> kv)
        {
            FSharpValueOption<GraphNode> node = Forest.tryFind(kv.Key, forest);
            if (!node.IsSome)
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            FSharpValueOption<int> objectSymbol = resolveObjectSymbol(graphIndex, forest, node.Item);
            if (!objectSymbol.IsSome || !extendedObjectSet.Contains(objectSymbol.Item))
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            ObjectRecord obj = toObjectRecord(symbols, objectSymbol.Item);
            List<string> segments = new List<string>();
            CollectSegments(segments, forest, node.Item);
            segments.Reverse();
            string procName = string.Join(".", segments);
            return ExtraTopLevelOperators.DefaultAsyncBuilder.For<Insight>(kv.Value,
                new ObjectInsightRecorder(graphIndex, symbols, seenRecords, allRecords, forest, objectHasInsights,
                    obj.objectNameValue, obj.objectKindValue, obj.moduleNameValue, obj.moduleIdValue, procName));
        }
    }

    internal sealed partial class ObjectInsightRecorder
    {
        /// <summary>
        /// Adds one record per distinct (object, procedure, kind, table, label); a Rimd insight names
        /// the object of its runtime node as table and the runtime node's label.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Insight insight)
        {
            string kind = insight switch
            {
                Insight.Commit => "Commit",
                Insight.UserAction => "UserAction",
                Insight.EventPublisher => "EventPublisher",
                _ => "Rimd",
            };
            string rimdTable = null, rimdLabel = null;
            if (insight is Insight.Rimd rimd)
            {
                FSharpValueOption<GraphNode> runtime = Forest.tryFind(rimd._runtime, forest);
                if (runtime.IsSome)
                {
                    if (runtime.Item is GraphNode.Runtime r)
                        rimdLabel = r._label.ToString();
                    FSharpValueOption<int> table = resolveObjectSymbol(graphIndex, forest, runtime.Item);
                    if (table.IsSome)
                        rimdTable = toObjectRecord(symbols, table.Item).objectNameValue;
                }
            }
            if (seenRecords.Add((objName, objKind, modName, modId, procName, kind, rimdTable, rimdLabel)))
            {
                allRecords.Add(new InsightRecord(objName, objKind, modName, modId, procName, kind, rimdTable, rimdLabel));
                objectHasInsights.contents = true;
            }
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }
}
