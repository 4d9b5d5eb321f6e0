/*
 * Lazily walks frozen dependency maps keyed by node or id. DependentIdSequence yields the source
 * ids recorded against a target, either across all kinds or for one kind, keeping only those that
 * dependencyGraph.acceptsTriple approves. KindFilterSequence and FilteredSourceSequence yield one
 * unit value per set member whose kind passes a predicate, so only their length carries
 * information. Each sequence keeps its position in an integer state plus enumerator fields:
 * GenerateNext resumes from that state, and Close disposes whatever is still open, inner
 * enumerator before outer. UsageAggregateMapper is a stateless function that turns a key and flags
 * pair into an ObjectGraphUsageAggregate.
 */
using System;
using System.Collections.Frozen;
using System.Collections.Generic;
using System.Diagnostics;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using Vallavan.Basis;
using Vallavan.Index;

namespace App.NameResolution;

internal static partial class DependencyGraphSequences
{
    internal sealed partial class DependentIdSequence : GeneratedSequenceBase<int>
    {
        /// <summary>
        /// States: 0 not started, 1 between kinds, 2 and 3 inside one kind's set, 4 and 5 inside
        /// the single requested kind's set, 6 finished. Returning 1 means current holds a new id
        /// and 0 means the sequence is done. The next parameter is never assigned here.
        /// </summary>
        public override int GenerateNext(ref IEnumerable<int> next)
        {
            if (state == 0)
            {
                // A target absent from the graph gives an empty sequence that finishes on the
                // first call.
                if (!graph.TryGetValue(target, out var kinds))
                {
                    state = 6;
                    current = 0;
                    return 0;
                }
                // A null dependencyType walks every kind's set; a value restricts the walk to that
                // one kind's set, states 4 and 5.
                if (dependencyType == null)
                {
                    @enum = ((IEnumerable<KeyValuePair<ObjectDependencyKind, FrozenSet<int>>>)kinds).GetEnumerator();
                    state = 1;
                }
                else
                {
                    // Kept in a field because later calls resume in state 5 and still need the
                    // kind for acceptsTriple.
                    filterKind = dependencyType.Value;
                    if (!kinds.TryGetValue(filterKind, out var sources))
                    {
                        // The requested kind has no set for this target, so the sequence is empty
                        // and the field is cleared.
                        filterKind = default;
                        state = 6;
                        current = 0;
                        return 0;
                    }
                    enum1 = ((IEnumerable<int>)sources).GetEnumerator();
                    state = 4;
                }
            }
            if (state >= 1 && state <= 3)
            {
                while (true)
                {
                    // State 1 means no inner enumerator is open. States 2 and 3 continue draining
                    // enum0 from where the last yield stopped.
                    if (state != 1)
                    {
                        while (enum0.MoveNext())
                        {
                            var source = enum0.Current;
                            // Ids that acceptsTriple rejects for this source, kind and target are
                            // skipped without yielding. For example, with kinds A holding 1 and 2
                            // and B holding 3, and 2 rejected, the yields are 1 then 3.
                            if (dependencyGraph.acceptsTriple(source, currentKind, target))
                            {
                                // State 3 makes the next call continue inside the same set instead
                                // of moving to the next kind.
                                state = 3;
                                current = source;
                                return 1;
                            }
                        }
                        // The state is set back to 1 before Dispose, so that if Dispose throws,
                        // Close only has the outer enumerator left to release.
                        state = 1;
                        enum0?.Dispose();
                        enum0 = null;
                        currentKind = default;
                    }
                    if (!@enum.MoveNext())
                    {
                        break;
                    }
                    var entry = @enum.Current;
                    // currentKind must stay set while enum0 is being drained, because every
                    // acceptsTriple call in the inner loop reads it.
                    currentKind = entry.Key;
                    enum0 = ((IEnumerable<int>)entry.Value).GetEnumerator();
                    state = 2;
                }
                // State 6 is set before disposing, so a throwing Dispose does not leave Close
                // retrying the same enumerator.
                state = 6;
                @enum?.Dispose();
                @enum = null;
            }
            else if (state == 4 || state == 5)
            {
                // This is the single-kind path, and it resumes the same way through state 5.
                while (enum1.MoveNext())
                {
                    var source = enum1.Current;
                    if (dependencyGraph.acceptsTriple(source, filterKind, target))
                    {
                        state = 5;
                        current = source;
                        return 1;
                    }
                }
                state = 6;
                enum1?.Dispose();
                enum1 = null;
                filterKind = default;
            }
            // Every exhausted path ends here with the finished state and a zero value.
            state = 6;
            current = 0;
            return 0;
        }

        /// <summary>
        /// Repeats until state 6, releasing the inner enumerator and then the outer one. Each case
        /// advances the state before calling Dispose, so an exception does not repeat that step.
        /// The exception is saved, cleanup continues, and the last one caught is rethrown after all
        /// enumerators are released.
        /// </summary>
        public override void Close()
        {
            Exception error = null;
            while (state != 6)
            {
                try
                {
                    // States 0 and 6 have no case because nothing is open in them; they fall
                    // through to the final state.
                    switch (state)
                    {
                        case 1:
                            state = 6;
                            @enum?.Dispose();
                            break;
                        case 2:
                        case 3:
                            state = 1;
                            enum0?.Dispose();
                            state = 6;
                            @enum?.Dispose();
                            break;
                        case 4:
                        case 5:
                            state = 6;
                            enum1?.Dispose();
                            break;
                    }
                    state = 6;
                    current = 0;
                }
                catch (Exception ex)
                {
                    error = ex;
                }
            }
            if (error != null)
            {
                throw error;
            }
        }

        /// <summary>
        /// True only in states where an enumerator may still be open, which tells the caller that
        /// Close has work to do.
        /// </summary>
        public override bool CheckClose => state >= 1 && state <= 5;

        [DebuggerNonUserCode]
        public override int LastGenerated => current;

        [DebuggerNonUserCode]
        public override IEnumerator<int> GetFreshEnumerator()
        {
            // Builds a new sequence with the same target, kind and graph but starting at state 0
            // with no enumerators, so each enumeration starts from the beginning.
            return new DependentIdSequence(dependencyGraph, target, dependencyType, graph, default, default, null, null, null, 0, 0);
        }
    }

    [Serializable]
    internal sealed class UsageAggregateMapper : FSharpFunc<KeyValuePair<int, Flags64<ObjectDependencyKind>>, ObjectGraphUsageAggregate>
    {
        [DebuggerNonUserCode]
        internal UsageAggregateMapper()
        {
        }

        public override ObjectGraphUsageAggregate Invoke(KeyValuePair<int, Flags64<ObjectDependencyKind>> kv)
        {
            // Maps one to one: the pair's key becomes the id and its value becomes the flag set.
            return new ObjectGraphUsageAggregate(kv.Key, kv.Value);
        }

        /// <summary>
        /// A shared instance is enough because Invoke keeps no state.
        /// </summary>
        internal static readonly UsageAggregateMapper Instance = new UsageAggregateMapper();
    }

    /// <summary>
    /// Counts members of a node's kind sets whose kind passes filter. States: 0 not started, 1
    /// between kinds, 2 and 3 inside a set, 4 finished.
    /// </summary>
    [Serializable]
    internal sealed class KindFilterSequence : GeneratedSequenceBase<Microsoft.FSharp.Core.Unit>
    {
        public ObjectGraphNode node;
        public FSharpFunc<ObjectDependencyKind, bool> filter;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FrozenDictionary<ObjectGraphNode, FrozenDictionary<ObjectDependencyKind, FrozenSet<int>>> graph;
        /// <summary>
        /// The key of the set currently being drained; the predicate reads it once per member.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public ObjectDependencyKind kind;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public IEnumerator<KeyValuePair<ObjectDependencyKind, FrozenSet<int>>> @enum;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public IEnumerator<int> enum0;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public int state;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Core.Unit current;

        public KindFilterSequence(ObjectGraphNode node, FSharpFunc<ObjectDependencyKind, bool> filter, FrozenDictionary<ObjectGraphNode, FrozenDictionary<ObjectDependencyKind, FrozenSet<int>>> graph, ObjectDependencyKind kind, IEnumerator<KeyValuePair<ObjectDependencyKind, FrozenSet<int>>> @enum, IEnumerator<int> enum0, int state, Microsoft.FSharp.Core.Unit current)
        {
            this.node = node;
            this.filter = filter;
            this.graph = graph;
            this.kind = kind;
            this.@enum = @enum;
            this.enum0 = enum0;
            this.state = state;
            this.current = current;
        }

        /// <summary>
        /// Yields only unit values, so callers can use the number of yields or whether any yield
        /// happened.
        /// </summary>
        public override int GenerateNext(ref IEnumerable<Microsoft.FSharp.Core.Unit> next)
        {
            if (state == 0)
            {
                // A node missing from the graph gives an empty sequence.
                if (!graph.TryGetValue(node, out var kinds))
                {
                    state = 4;
                    current = null;
                    return 0;
                }
                @enum = ((IEnumerable<KeyValuePair<ObjectDependencyKind, FrozenSet<int>>>)kinds).GetEnumerator();
                state = 1;
            }
            if (state >= 1 && state <= 3)
            {
                while (true)
                {
                    if (state != 1)
                    {
                        while (enum0.MoveNext())
                        {
                            // The predicate sees only the kind, never the member. Every member of
                            // a passing kind yields, and a failing kind's set is consumed with no
                            // yields. For example, A holding 1 and 2 and B holding 3, with only A
                            // passing, gives two yields.
                            if (filter.Invoke(kind))
                            {
                                state = 3;
                                current = null;
                                return 1;
                            }
                        }
                        // The state returns to 1 before Dispose, for the same reason as in the id
                        // sequence.
                        state = 1;
                        enum0?.Dispose();
                        enum0 = null;
                        kind = default;
                    }
                    if (!@enum.MoveNext())
                    {
                        break;
                    }
                    var entry = @enum.Current;
                    kind = entry.Key;
                    enum0 = ((IEnumerable<int>)entry.Value).GetEnumerator();
                    state = 2;
                }
                // Finished state is set before the outer Dispose so Close will not dispose it
                // again.
                state = 4;
                @enum?.Dispose();
                @enum = null;
            }
            state = 4;
            current = null;
            return 0;
        }

        /// <summary>
        /// Same cleanup order as the id sequence, ending at state 4 and rethrowing the last saved
        /// exception.
        /// </summary>
        public override void Close()
        {
            Exception error = null;
            while (state != 4)
            {
                try
                {
                    switch (state)
                    {
                        case 1:
                            state = 4;
                            @enum?.Dispose();
                            break;
                        case 2:
                        case 3:
                            state = 1;
                            enum0?.Dispose();
                            state = 4;
                            @enum?.Dispose();
                            break;
                    }
                    state = 4;
                    current = null;
                }
                catch (Exception ex)
                {
                    error = ex;
                }
            }
            if (error != null)
            {
                throw error;
            }
        }

        /// <summary>
        /// States 1 to 3 may hold open enumerators.
        /// </summary>
        public override bool CheckClose => state >= 1 && state <= 3;

        [DebuggerNonUserCode]
        public override Microsoft.FSharp.Core.Unit LastGenerated => current;

        [DebuggerNonUserCode]
        public override IEnumerator<Microsoft.FSharp.Core.Unit> GetFreshEnumerator()
        {
            // Restarts from state 0 with the same node, filter and graph.
            return new KindFilterSequence(node, filter, graph, default, null, null, 0, null);
        }
    }

    [Serializable]
    internal sealed partial class FilteredSourceSequence : GeneratedSequenceBase<Microsoft.FSharp.Core.Unit>
    {
        /// <summary>
        /// Mirrors KindFilterSequence over a map keyed by int source whose sets hold nodes instead
        /// of ids.
        /// </summary>
        public FSharpFunc<ObjectDependencyKind, bool> filter;
        public int source;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FrozenDictionary<int, FrozenDictionary<ObjectDependencyKind, FrozenSet<ObjectGraphNode>>> graph;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public ObjectDependencyKind kind;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public IEnumerator<KeyValuePair<ObjectDependencyKind, FrozenSet<ObjectGraphNode>>> @enum;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public IEnumerator<ObjectGraphNode> enum0;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public int state;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Core.Unit current;

        public FilteredSourceSequence(FSharpFunc<ObjectDependencyKind, bool> filter, int source, FrozenDictionary<int, FrozenDictionary<ObjectDependencyKind, FrozenSet<ObjectGraphNode>>> graph, ObjectDependencyKind kind, IEnumerator<KeyValuePair<ObjectDependencyKind, FrozenSet<ObjectGraphNode>>> @enum, IEnumerator<ObjectGraphNode> enum0, int state, Microsoft.FSharp.Core.Unit current)
        {
            this.filter = filter;
            this.source = source;
            this.graph = graph;
            this.kind = kind;
            this.@enum = @enum;
            this.enum0 = enum0;
            this.state = state;
            this.current = current;
        }

        /// <summary>
        /// Same states as KindFilterSequence: 0 not started, 1 between kinds, 2 and 3 inside a set,
        /// 4 finished.
        /// </summary>
        public override int GenerateNext(ref IEnumerable<Microsoft.FSharp.Core.Unit> next)
        {
            if (state == 0)
            {
                // A source id with no entry gives an empty sequence.
                if (!graph.TryGetValue(source, out var kinds))
                {
                    state = 4;
                    current = null;
                    return 0;
                }
                @enum = ((IEnumerable<KeyValuePair<ObjectDependencyKind, FrozenSet<ObjectGraphNode>>>)kinds).GetEnumerator();
                state = 1;
            }
            if (state >= 1 && state <= 3)
            {
                while (true)
                {
                    if (state != 1)
                    {
                        while (enum0.MoveNext())
                        {
                            // Only the kind is tested, so each member of a passing kind's set
                            // yields one unit value.
                            if (filter.Invoke(kind))
                            {
                                state = 3;
                                current = null;
                                return 1;
                            }
                        }
                        // The state is set back to 1 before disposing the inner enumerator, so
                        // Close never disposes it twice.
                        state = 1;
                        enum0?.Dispose();
                        enum0 = null;
                        kind = default;
                    }
                    if (!@enum.MoveNext())
                    {
                        break;
                    }
                    var entry = @enum.Current;
                    kind = entry.Key;
                    enum0 = ((IEnumerable<ObjectGraphNode>)entry.Value).GetEnumerator();
                    state = 2;
                }
                state = 4;
                @enum?.Dispose();
                @enum = null;
            }
            state = 4;
            current = null;
            return 0;
        }

        /// <summary>
        /// Disposes the inner enumerator and then the outer one, saving any exception and
        /// rethrowing the last one once the state reaches 4.
        /// </summary>
        public override void Close()
        {
            Exception error = null;
            while (state != 4)
            {
                try
                {
                    switch (state)
                    {
                        case 1:
                            state = 4;
                            @enum?.Dispose();
                            break;
                        case 2:
                        case 3:
                            state = 1;
                            enum0?.Dispose();
                            state = 4;
                            @enum?.Dispose();
                            break;
                    }
                    state = 4;
                    current = null;
                }
                catch (Exception ex)
                {
                    error = ex;
                }
            }
            if (error != null)
            {
                throw error;
            }
        }

        /// <summary>
        /// States 1 to 3 are the only ones that can hold an open enumerator.
        /// </summary>
        public override bool CheckClose => state >= 1 && state <= 3;
    }
}
