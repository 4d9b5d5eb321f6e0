/*
 * Answers queries over a procedural node graph: it filters nodes by label and parent chain, lists
 * nodes reached from an origin that flow into commits or into record operations of a table, and
 * spreads insights along flow edges. Propagation keeps one bit array per node in a dictionary,
 * where bit i stands for insights[i]. PropagateWorklist takes nodes from a queue, ANDs their bits
 * with each target's cached mask from GetKillMask, ORs the result into the target's bits, and
 * re-queues any target that gained a bit, until the queue is empty. The caller must put a bit
 * array in state for every node it queues, since PropagateWorklist reads state[nodeId] directly.
 */
using System;
using System.Collections;
using System.Collections.Frozen;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Numerics;
using Microsoft.FSharp.Core;
using Vallavan.License;

namespace Vallavan.Graph.Procedural;

[RequireQualifiedAccess, CompilationMapping(SourceConstructFlags.Module)]
public static partial class ProceduralModelInsights
{
    /// <summary>
    /// Commit insights are accepted at a node only when its TryCommitBehaviorProperty is None, and
    /// every other tag is accepted everywhere. Its parameter order (model, node, insight) matches
    /// the filter shape that GetKillMask and SeedInitialInsight invoke.
    /// </summary>
    public static bool commitBehaviorFilter(ProceduralModel model, int nodeId, Insight insight)
    {
        return insight.Tag switch
        {
            Insight.Tags.Commit => model.nodeArray[nodeId].TryCommitBehaviorProperty.IsNone,
            _ => true,
        };
    }

    /// <summary>
    /// With no table filter every node passes. Otherwise the nearest node labelled Table, at or
    /// above the record-operation node, is checked by name and then by the id of its enclosing
    /// Module. A part of the filter that is absent is skipped.
    /// </summary>
    internal static bool matchesTableFilter(ProceduralModel model, int rimdRuntimeNodeId, RimdInsightQuery rimdQuery)
    {
        if (!rimdQuery.HasTableFilter)
        {
            return true;
        }

        // The start node is tested before its parents, so a node that is itself a Table counts as
        // its own table; with no Table on the chain, FailParentNotFound is returned from instead.
        int tableNode = FindAncestorIndex(model, rimdRuntimeNodeId,
            FuncConvert.FromFunc<int, bool>(n => model.nodeArray[n].nodeLabel == ProceduralNodeLabel.Table));

        // Names match ignoring case, so a query for "orders" accepts a table named "ORDERS".
        if (rimdQuery.TableNameValue != null &&
            !string.Equals(rimdQuery.TableNameValue.Value, model.nodeArray[tableNode].NameProperty, StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }

        if (rimdQuery.TableModuleValue == null)
        {
            return true;
        }

        // Compares Guids: the query's module against the IdProperty of the nearest Module at or
        // above the table.
        return rimdQuery.TableModuleValue.Value == GetTableId(model, tableNode, null);
    }

    public static IEnumerable<int> findCommits(ProceduralModel model, int origin)
    {
        // search from origin
        foreach (int nodeId in ProceduralModelFlows.bfs(model, origin, FlowDirection.Out))
        {
            // only include procedurals that flow into a commit
            if (model.nodeArray[nodeId].outboundFlowIds.Any(model.IsCommit))
            {
                // Yields lazily in the order bfs produces nodes; a node with several commit
                // targets is still yielded once, because Any stops at the first.
                yield return nodeId;
            }
        }
    }

    public static IEnumerable<RimdingAnalysisResult> findRimd(ProceduralModel model, int origin, int tableNode)
    {
        // One result per matching outbound target, so a node with two record operations of the
        // table yields two results.
        IEnumerable<RimdingAnalysisResult> ResultsForNode(int nodeId)
        {
            foreach (int e in model.nodeArray[nodeId].outboundFlowIds)
            {
                ProceduralNode n = model.nodeArray[e];
                // record operations must be from this table
                if (Typex_NodeLabel_Classification.RimdOperationOf((NodeLabel)n.nodeLabel).IsSome && IsRimdOfTable(tableNode, model, e))
                {
                    // The result carries the source node's id with the target's label, not the
                    // record-operation node's id.
                    yield return new RimdingAnalysisResult(nodeId, (NodeLabel)n.nodeLabel);
                }
            }
        }

        // search from origin
        return ProceduralModelFlows.bfs(model, origin, FlowDirection.Out).SelectMany(ResultsForNode);
    }

    /// <summary>
    /// Returns true only when the insight was not yet stored for this node. Sets created here
    /// compare by reference, so two distinct Insight objects that are equal by value are both kept.
    /// </summary>
    internal static bool RecordInsight(Dictionary<int, HashSet<Insight>> state, int nodeId, Insight insight)
    {
        if (state.TryGetValue(nodeId, out HashSet<Insight> insightsAtNode))
        {
            return insightsAtNode.Add(insight);
        }

        var newEntry = new HashSet<Insight>(ReferenceEqualityComparer.Instance);
        state[nodeId] = newEntry;
        return newEntry.Add(insight);
    }

    internal static ImmutableArray<int> GetPropagationTargets(FlowDirection propagationDirection, ProceduralModel model, int nodeId)
    {
        switch (propagationDirection)
        {
            case FlowDirection.In:
                return model.nodeArray[nodeId].inboundFlowIds;
            case FlowDirection.Out:
                return model.nodeArray[nodeId].outboundFlowIds;
            default:
                // Only In and Out are handled; any other enum value throws.
                throw new MatchFailureException("src/Graph/ProceduralModelInsights.fs", 116, 22);
        }
    }

    /// <summary>
    /// Returns the stored array itself, so callers that OR into it change the state in place; a new
    /// array has wordCount zeroed words.
    /// </summary>
    internal static ulong[] GetOrCreateBits(int wordCount, Dictionary<int, ulong[]> state, int nodeId)
    {
        if (state.TryGetValue(nodeId, out ulong[] bits))
        {
            return bits;
        }

        ulong[] newBits = new ulong[wordCount];
        state[nodeId] = newBits;
        return newBits;
    }

    /// <summary>
    /// The word is bitIndex / 64 and the bit is bitIndex mod 64: for 70 that is word 1, mask 1
    /// &lt;&lt; 6. The bit is set either way, and the result is true only if it was clear before.
    /// </summary>
    internal static bool TrySetBit(ulong[] bits, int bitIndex)
    {
        int wordIdx = bitIndex >> 6;
        ulong mask = 1UL << (bitIndex & 63);
        ulong oldWord = bits[wordIdx];
        bits[wordIdx] = oldWord | mask;
        return (oldWord & mask) == 0UL;
    }

    /// <summary>
    /// ORs src into dest and reports whether any word of dest changed. Each step loads
    /// Vector&lt;ulong&gt;.Count words but advances by vecWidth, so the two must agree for every
    /// word to be covered exactly once.
    /// </summary>
    internal static bool OrBitsVectorized(int wordCount, int vecWidth, ulong[] dest, ulong[] src)
    {
        bool modified = false;

        // SIMD over the whole vectors, scalar over the remainder
        int vecEnd = (wordCount / vecWidth) * vecWidth;
        // With wordCount 10 and vecWidth 4, vecEnd is 8: two vector steps cover words 0 to 7 and
        // the scalar loop handles words 8 and 9.
        int i = 0;
        while (i < vecEnd)
        {
            var old = new Vector<ulong>(dest, i);
            var merged = old | new Vector<ulong>(src, i);
            // Vector equality compares every lane, so a change in any one word sets modified.
            if (!old.Equals(merged)) modified = true;
            merged.CopyTo(dest, i);
            i += vecWidth;
        }
        while (i < wordCount)
        {
            ulong oldWord = dest[i];
            ulong mergedWord = oldWord | src[i];
            dest[i] = mergedWord;
            if (mergedWord != oldWord) modified = true;
            i++;
        }

        return modified;
    }

    /// <summary>
    /// Set bits mark insights that the filter accepts at nodeId, so ANDing with this mask keeps
    /// only those. The mask is built once per node and cached, so the filter runs at most bitCount
    /// times per node. insights needs at least bitCount entries, and bitCount must fit in wordCount
    /// * 64 bits.
    /// </summary>
    internal static ulong[] GetKillMask(ProceduralModel model, Insight[] insights, int bitCount, int wordCount,
        Dictionary<int, ulong[]> killMasks, int nodeId,
        FSharpFunc<ProceduralModel, FSharpFunc<int, FSharpFunc<Insight, bool>>> filter)
    {
        if (killMasks.TryGetValue(nodeId, out ulong[] mask))
        {
            return mask;
        }

        ulong[] newMask = new ulong[wordCount];
        for (int i = 0; i < bitCount; i++)
        {
            if (FSharpFunc<ProceduralModel, int>.InvokeFast(filter, model, nodeId, insights[i]))
            {
                int wordIdx = i >> 6;
                // For i = 65 this sets bit 1 of word 1.
                newMask[wordIdx] = newMask[wordIdx] | (1UL << (i & 63));
            }
        }

        killMasks[nodeId] = newMask;
        return newMask;
    }

    /// <summary>
    /// Bits are only ever set, never cleared, so a node is re-queued only when it gains a bit,
    /// which bounds the work at bitCount gains per node. inQueue keeps each node in the queue at
    /// most once at a time. acceptPropagation must be Some, because its Value is read before the
    /// loop.
    /// </summary>
    internal static void PropagateWorklist(FlowDirection propagationDirection, ProceduralModel model, FSharpFunc<int, bool> limit,
        FSharpOption<FSharpFunc<ProceduralModel, FSharpFunc<int, FSharpFunc<Insight, bool>>>> acceptPropagation,
        Insight[] insights, int bitCount, int wordCount, Dictionary<int, ulong[]> state, int vecWidth,
        Dictionary<int, ulong[]> killMasks, Queue<int> pending, HashSet<int> inQueue, Unit unitVar)
    {
        FSharpFunc<ProceduralModel, FSharpFunc<int, FSharpFunc<Insight, bool>>> filter = acceptPropagation.Value;

        while (pending.Count > 0)
        {
            int nodeId = pending.Dequeue();
            inQueue.Remove(nodeId);
            // Read at dequeue time, so bits gained while the node waited in the queue are passed
            // on too.
            ulong[] originState = state[nodeId];

            foreach (int nextNodeId in GetPropagationTargets(propagationDirection, model, nodeId))
            {
                // only propagate insights if they match criteria
                if (!limit.Invoke(nextNodeId))
                {
                    continue;
                }

                // only insights accepted at the next node may pass
                ulong[] killMask = GetKillMask(model, insights, bitCount, wordCount, killMasks, nextNodeId, filter);
                // state propagation
                ulong[] dest = GetOrCreateBits(wordCount, state, nextNodeId);
                bool modified = false;

                // SIMD over the whole vectors, scalar over the remainder
                int vecEnd = (wordCount / vecWidth) * vecWidth;
                int i = 0;
                while (i < vecEnd)
                {
                    // Example: origin 0b1011, mask 0b0011, dest 0b0100 gives src 0b0011 and merged
                    // 0b0111, so dest changed.
                    var src = new Vector<ulong>(originState, i) & new Vector<ulong>(killMask, i);
                    var old = new Vector<ulong>(dest, i);
                    var merged = old | src;
                    if (!old.Equals(merged)) modified = true;
                    merged.CopyTo(dest, i);
                    i += vecWidth;
                }
                while (i < wordCount)
                {
                    ulong src = originState[i] & killMask[i];
                    ulong oldWord = dest[i];
                    ulong mergedWord = oldWord | src;
                    dest[i] = mergedWord;
                    if (mergedWord != oldWord) modified = true;
                    i++;
                }

                // If the target is already queued, no second entry is needed, since it reads its
                // updated bits when dequeued.
                if (modified && inQueue.Add(nextNodeId))
                {
                    pending.Enqueue(nextNodeId);
                }
            }
        }
    }

    /// <summary>
    /// None is represented as null, so with no filter every insight is seeded. Otherwise the filter
    /// is asked about the insight at its own NodeId. Duplicates collapse according to the set's
    /// comparer.
    /// </summary>
    internal static void SeedInitialInsight(ProceduralModel model,
        FSharpOption<FSharpFunc<ProceduralModel, FSharpFunc<int, FSharpFunc<Insight, bool>>>> acceptPropagation,
        HashSet<Insight> initialInsights, Insight insight)
    {
        if (acceptPropagation == null)
        {
            initialInsights.Add(insight);
            return;
        }

        if (FSharpFunc<ProceduralModel, int>.InvokeFast(acceptPropagation.Value, model, insight.NodeId, insight))
        {
            initialInsights.Add(insight);
        }
    }

    /// <summary>
    /// Tests the node itself first, then follows parentId upward, and returns ValueNone when a node
    /// with no parent also fails the predicate.
    /// </summary>
    internal static FSharpValueOption<int> FindMatchingAncestor(ProceduralModel model, FSharpFunc<int, bool> predicate, int node)
    {
        while (true)
        {
            if (predicate.Invoke(node))
            {
                return FSharpValueOption<int>.NewValueSome(node);
            }

            // follow chain up!
            FSharpOption<int> parent = model.nodeArray[node].parentId;
            if (parent == null)
            {
                return FSharpValueOption<int>.ValueNone;
            }

            node = parent.Value;
        }
    }

    internal static int FindAncestorIndex(ProceduralModel model, int startNode, FSharpFunc<int, bool> predicate)
    {
        FSharpValueOption<int> found = FindMatchingAncestor(model, predicate, startNode);
        if (found.IsSome)
        {
            return found.Item;
        }

        return FailParentNotFound(startNode, null);
    }

    /// <summary>
    /// Returns the IdProperty of the nearest Module at or above tableNodeId.
    /// </summary>
    internal static Guid GetTableId(ProceduralModel model, int tableNodeId, Unit unitVar0)
    {
        int moduleNode = FindAncestorIndex(model, tableNodeId,
            FuncConvert.FromFunc<int, bool>(n => model.nodeArray[n].nodeLabel == ProceduralNodeLabel.Module));
        return model.nodeArray[moduleNode].IdProperty;
    }

    /// <summary>
    /// query must be the Rimd case, or the cast throws. A covered node adds insights only if its
    /// label is a record operation, maps to an operation value, that value's bits are all set in
    /// the query's operations, and it passes the table filter. Results follow the set's enumeration
    /// order.
    /// </summary>
    internal static void CollectRimdInsights(InsightQuery query, ProceduralModel model, FrozenSet<int> coverage,
        ImmutableArray<Insight>.Builder results, Unit unitVar)
    {
        RimdInsightQuery rimdQ = ((InsightQuery.Rimd)query).query;

        foreach (int rimdNodeId in coverage)
        {
            ProceduralNode rimdNode = model.nodeArray[rimdNodeId];
            if (!Typex_NodeLabel_Classification.RimdOperationOf((NodeLabel)rimdNode.nodeLabel).IsSome)
            {
                continue;
            }

            FSharpValueOption<RimdOperations> ops = RimdOperationsModule.TryOf((NodeLabel)rimdNode.nodeLabel);
            if (ops.IsNone)
            {
                continue;
            }

            // HasFlag is true only when every bit of the node's operation is also set in the
            // query's operations.
            if (!rimdQ.OperationsValue.HasFlag(ops.Item) || !matchesTableFilter(model, rimdNodeId, rimdQ))
            {
                continue;
            }

            switch (rimdQ.NodeSelectorValue)
            {
                case RimdInsightNodeSelector.Runtime:
                    results.Add(Insight.NewRimd(rimdNodeId, FSharpValueOption<int>.ValueNone));
                    break;
                case RimdInsightNodeSelector.RuntimeAndProcedural:
                    // Nearest procedurals are searched against inbound flows within coverage. If
                    // there are none, a runtime-only insight is added instead, so each passing
                    // node adds at least one insight.
                    FrozenSet<int> nearestProcedurals = ProceduralModelFlows.findNearestProcedurals(model, rimdNodeId, coverage, FlowDirection.In);
                    if (nearestProcedurals.Count == 0)
                    {
                        results.Add(Insight.NewRimd(rimdNodeId, FSharpValueOption<int>.ValueNone));
                        break;
                    }

                    foreach (int procId in nearestProcedurals)
                    {
                        results.Add(Insight.NewRimd(rimdNodeId, FSharpValueOption<int>.NewValueSome(procId)));
                    }
                    break;
                default:
                    throw new MatchFailureException("src/Graph/ProceduralModelInsights.fs", 422, 38);
            }
        }
    }

    /// <summary>
    /// Only the direct parent counts here, unlike matchesTableFilter, which walks up to the nearest
    /// Table.
    /// </summary>
    internal static bool IsRimdOfTable(int tableNode, ProceduralModel model, int rimdNodeId)
    {
        FSharpOption<int> parent = model.nodeArray[rimdNodeId].parentId;
        return parent != null && parent.Value == tableNode;
    }

    /// <summary>
    /// Pairs a node id with an insight; equality, hashing and ordering all compare the node first
    /// and then the insight.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.ObjectType)]
    public readonly struct PropagatedInsight : IEquatable<PropagatedInsight>, IStructuralEquatable, IComparable<PropagatedInsight>, IComparable, IStructuralComparable
    {
        internal readonly int node;

        internal readonly Insight insight;

        public int Node => node;

        public Insight Insight => insight;

        [DynamicDependency(
            DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields |
            DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties,
            typeof(PropagatedInsight))]
        public PropagatedInsight(int node, Insight insight)
        {
            this.node = node;
            this.insight = insight;
        }

        public override string ToString()
        {
            return $"PropagatedInsight {{ Node = {this.Node}, Insight = {this.Insight} }}";
        }

        public int CompareTo(PropagatedInsight obj)
        {
            int c = node.CompareTo(obj.node);
            if (c != 0)
            {
                return c;
            }

            // Without a given comparer, the insight is compared with the generic comparer.
            return insight.CompareTo((object)obj.insight, LanguagePrimitives.GenericComparer);
        }

        public int CompareTo(object obj)
        {
            return CompareTo((PropagatedInsight)obj);
        }

        public int CompareTo(object obj, IComparer comp)
        {
            var other = (PropagatedInsight)obj;
            int c = node.CompareTo(other.node);
            if (c != 0)
            {
                return c;
            }

            return insight.CompareTo((object)other.insight, comp);
        }

        public int GetHashCode(IEqualityComparer comp)
        {
            int hash = 0;
            // Mixes the insight's hash, then the node id, with shift-and-add steps, so equal pairs
            // hash alike and swapped parts usually do not.
            hash = -1640531527 + (insight.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (node + ((hash << 6) + (hash >> 2)));
            return hash;
        }

        public override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        public bool Equals(PropagatedInsight obj, IEqualityComparer comp)
        {
            if (node != obj.node)
            {
                return false;
            }

            return insight.Equals(obj.insight, comp);
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            return obj is PropagatedInsight other && Equals(other, comp);
        }

        /// <summary>
        /// Uses the insight's own Equals instead of a supplied comparer.
        /// </summary>
        public bool Equals(PropagatedInsight obj)
        {
            if (node != obj.node)
            {
                return false;
            }

            return insight.Equals(obj.insight);
        }

        public override bool Equals(object obj)
        {
            return obj is PropagatedInsight other && Equals(other);
        }
    }
}
