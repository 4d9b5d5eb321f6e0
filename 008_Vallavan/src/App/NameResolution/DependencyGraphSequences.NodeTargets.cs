/*
 * Lazily walks frozen dependency graphs as F# sequences, and adapts comparers and predicates to F#
 * function types. Each sequence class is a resumable state machine on FSharp.Core's
 * GeneratedSequenceBase. Its GenerateNext is called once per MoveNext; it returns 1 after storing
 * a value in current and 0 when finished. Between calls, progress lives in the State field and the
 * held enumerators. Close disposes anything still held when enumeration stops early.
 * GetFreshEnumerator copies the captured inputs into a new instance, so two enumerations never
 * share progress.
 */
using System;
using System.Collections.Frozen;
using System.Collections.Generic;
using System.Diagnostics;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using Vallavan.Index;

namespace App.NameResolution;

internal static partial class DependencyGraphSequences
{
    internal sealed partial class FilteredSourceSequence : GeneratedSequenceBase<Unit>
    {
        /// <summary>
        /// Returns the value stored in current, which the base class reads after each step that
        /// returned 1.
        /// </summary>
        [DebuggerNonUserCode]
        public override Unit LastGenerated => current;

        /// <summary>
        /// Builds a new instance with the same filter, source and graph, so a second enumeration
        /// does not continue this one's progress. It passes a default kind and null or zero for the
        /// remaining arguments.
        /// </summary>
        [DebuggerNonUserCode]
        public override IEnumerator<Unit> GetFreshEnumerator()
        {
            FSharpFunc<ObjectDependencyKind, bool> filter = this.filter;
            int source = this.source;
            FrozenDictionary<int, FrozenDictionary<ObjectDependencyKind, FrozenSet<ObjectGraphNode>>> graph = this.graph;
            ObjectDependencyKind dependencyType = default;
            return new FilteredSourceSequence(filter, source, graph, dependencyType, null, null, 0, null);
        }
    }

    /// <summary>
    /// Yields one unit for each int id in graph[node][dependencyType] that Owner.acceptsTriple
    /// accepts as (id, kind, node), so the sequence's length is the count of accepted ids. Example:
    /// the set {4, 9} with only 9 accepted gives exactly one value.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class NodeTargetsSequence : GeneratedSequenceBase<Unit>
    {
        public ObjectDependencyGraph Owner;

        public ObjectGraphNode node;

        public ObjectDependencyKind dependencyType;

        /// <summary>
        /// Keyed by node, then by kind, giving a set of int ids; only the one set selected by node
        /// and dependencyType is read.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FrozenDictionary<ObjectGraphNode, FrozenDictionary<ObjectDependencyKind, FrozenSet<int>>> graph;

        /// <summary>
        /// Enumerator over the selected set. It is held only while State is 1 or 2, and is disposed
        /// and set to null once the sequence ends.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public IEnumerator<int> @enum;

        /// <summary>
        /// 0 means not started, 1 enumerating, 2 paused after a yield and 3 finished; CheckClose
        /// and Close depend on this numbering.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public int State;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Unit current;

        /// <summary>
        /// Stores every argument as given. GetFreshEnumerator passes a null enumerator and state 0,
        /// so the graph lookup happens on the first step.
        /// </summary>
        public NodeTargetsSequence(ObjectDependencyGraph owner, ObjectGraphNode node, ObjectDependencyKind dependencyType, FrozenDictionary<ObjectGraphNode, FrozenDictionary<ObjectDependencyKind, FrozenSet<int>>> graph, IEnumerator<int> @enum, int state, Unit current)
        {
            this.Owner = owner;
            this.node = node;
            this.dependencyType = dependencyType;
            this.graph = graph;
            this.@enum = @enum;
            this.State = state;
            this.current = current;
        }

        /// <summary>
        /// Performs at most one graph lookup per enumeration, then advances through the set until
        /// one id is accepted or the set runs out. The next parameter is never assigned.
        /// </summary>
        public override int GenerateNext(ref IEnumerable<Unit> next)
        {
            // A finished sequence keeps returning 0 without touching the graph or the enumerator.
            if (State == 3)
            {
                current = null;
                return 0;
            }

            if (State != 1)
            {
                if (State != 2)
                {
                    // A missing node and a missing kind both end the sequence as empty; no
                    // enumerator exists yet, so nothing needs disposing.
                    if (!graph.TryGetValue(node, out var byKind) || !byKind.TryGetValue(dependencyType, out var sources))
                    {
                        State = 3;
                        current = null;
                        return 0;
                    }

                    @enum = ((IEnumerable<int>)sources).GetEnumerator();
                    State = 1;
                }

                // Resuming from state 2 enters here and continues with the element after the last
                // accepted one.
                while (@enum.MoveNext())
                {
                    // Rejected ids are skipped without yielding, so a single call may use up many
                    // elements.
                    if (Owner.acceptsTriple<int, ObjectDependencyKind, ObjectGraphNode>(@enum.Current, dependencyType, node))
                    {
                        // State 2 makes the next call skip the lookup and go straight back into
                        // this loop.
                        State = 2;
                        current = null;
                        return 1;
                    }
                }
            }

            // State is marked finished before Dispose, so a throwing Dispose still leaves the
            // instance terminal.
            State = 3;
            LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<int>>(@enum);
            @enum = null;
            current = null;
            return 0;
        }

        /// <summary>
        /// Runs when enumeration stops early. Any exception is caught, the loop checks State again,
        /// and the last caught exception is rethrown only after State reaches 3.
        /// </summary>
        public override void Close()
        {
            Exception error = null;
            while (State != 3)
            {
                try
                {
                    if (State == 1 || State == 2)
                    {
                        // Setting 3 before Dispose makes the loop condition fail even if Dispose
                        // throws, so the disposal is never attempted twice.
                        State = 3;
                        LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<int>>(@enum);
                    }

                    State = 3;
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
        /// True only in states 1 and 2, the states in which an enumerator is held and Close has
        /// something to dispose.
        /// </summary>
        public override bool CheckClose
        {
            get
            {
                switch (State)
                {
                    case 1:
                    case 2:
                        return true;
                    default:
                        return false;
                }
            }
        }

        [DebuggerNonUserCode]
        public override Unit LastGenerated => current;

        /// <summary>
        /// Copies owner, node, kind and graph into a new instance at state 0, so its lookup and
        /// enumerator are independent of this one.
        /// </summary>
        [DebuggerNonUserCode]
        public override IEnumerator<Unit> GetFreshEnumerator()
        {
            ObjectDependencyGraph owner = this.Owner;
            ObjectGraphNode node = this.node;
            ObjectDependencyKind dependencyType = this.dependencyType;
            FrozenDictionary<ObjectGraphNode, FrozenDictionary<ObjectDependencyKind, FrozenSet<int>>> graph = this.graph;
            return new NodeTargetsSequence(owner, node, dependencyType, graph, null, 0, null);
        }
    }

    /// <summary>
    /// Mirror of NodeTargetsSequence keyed from the other side. It reads the node set
    /// graph[source][dependencyType] and yields one unit for each node that acceptsTriple accepts
    /// as (source, kind, node). Example: source 5 with targets {a, b} and only b accepted yields
    /// one value.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class SourceTargetsSequence : GeneratedSequenceBase<Unit>
    {
        public ObjectDependencyGraph Owner;

        public ObjectDependencyKind dependencyType;

        public int source;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FrozenDictionary<int, FrozenDictionary<ObjectDependencyKind, FrozenSet<ObjectGraphNode>>> graph;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public IEnumerator<ObjectGraphNode> @enum;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public int State;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Unit current;

        public SourceTargetsSequence(ObjectDependencyGraph owner, ObjectDependencyKind dependencyType, int source, FrozenDictionary<int, FrozenDictionary<ObjectDependencyKind, FrozenSet<ObjectGraphNode>>> graph, IEnumerator<ObjectGraphNode> @enum, int state, Unit current)
        {
            this.Owner = owner;
            this.dependencyType = dependencyType;
            this.source = source;
            this.graph = graph;
            this.@enum = @enum;
            this.State = state;
            this.current = current;
        }

        public override int GenerateNext(ref IEnumerable<Unit> next)
        {
            if (State == 3)
            {
                current = null;
                return 0;
            }

            if (State != 1)
            {
                if (State != 2)
                {
                    // If either lookup level is missing, the sequence is empty and no enumerator
                    // is created.
                    if (!graph.TryGetValue(source, out var byKind) || !byKind.TryGetValue(dependencyType, out var targets))
                    {
                        State = 3;
                        current = null;
                        return 0;
                    }

                    @enum = ((IEnumerable<ObjectGraphNode>)targets).GetEnumerator();
                    State = 1;
                }

                // Re-entered from state 2 on each resume, continuing the same target enumerator.
                while (@enum.MoveNext())
                {
                    if (Owner.acceptsTriple<int, ObjectDependencyKind, ObjectGraphNode>(source, dependencyType, @enum.Current))
                    {
                        State = 2;
                        current = null;
                        return 1;
                    }
                }
            }

            // Exhausted targets: the state is set to finished before disposal, as in
            // NodeTargetsSequence.
            State = 3;
            LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<ObjectGraphNode>>(@enum);
            @enum = null;
            current = null;
            return 0;
        }

        /// <summary>
        /// Same early-stop cleanup as NodeTargetsSequence, over the node enumerator.
        /// </summary>
        public override void Close()
        {
            Exception error = null;
            while (State != 3)
            {
                try
                {
                    if (State == 1 || State == 2)
                    {
                        State = 3;
                        LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<ObjectGraphNode>>(@enum);
                    }

                    State = 3;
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

        public override bool CheckClose
        {
            get
            {
                switch (State)
                {
                    case 1:
                    case 2:
                        return true;
                    default:
                        return false;
                }
            }
        }

        [DebuggerNonUserCode]
        public override Unit LastGenerated => current;

        [DebuggerNonUserCode]
        public override IEnumerator<Unit> GetFreshEnumerator()
        {
            ObjectDependencyGraph owner = this.Owner;
            ObjectDependencyKind dependencyType = this.dependencyType;
            int source = this.source;
            FrozenDictionary<int, FrozenDictionary<ObjectDependencyKind, FrozenSet<ObjectGraphNode>>> graph = this.graph;
            return new SourceTargetsSequence(owner, dependencyType, source, graph, null, 0, null);
        }
    }

    /// <summary>
    /// An F# predicate on dependency kinds that accepts every kind.
    /// </summary>
    [Serializable]
    internal sealed class AcceptAllKinds : FSharpFunc<ObjectDependencyKind, bool>
    {
        /// <summary>
        /// One shared instance is enough because the predicate holds no state.
        /// </summary>
        internal static readonly AcceptAllKinds Instance = new AcceptAllKinds();

        [DebuggerNonUserCode]
        internal AcceptAllKinds()
        {
        }

        /// <summary>
        /// Ignores its argument.
        /// </summary>
        public override bool Invoke(ObjectDependencyKind kind)
        {
            return true;
        }
    }

    /// <summary>
    /// Yields every node found under any kind in graph[symbol] that seenNodes does not contain at
    /// the moment it is checked. Example: {A: {n1, n2}, B: {n2, n3}} with seenNodes {n2} yields n1
    /// and n3, in the frozen collections' enumeration order.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ReachableNodesSequence : GeneratedSequenceBase<ObjectGraphNode>
    {
        /// <summary>
        /// Only read here, never changed. It is shared by reference with fresh enumerators, so
        /// nodes added between steps filter later candidates.
        /// </summary>
        public HashSet<ObjectGraphNode> seenNodes;

        public int symbol;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FrozenDictionary<int, FrozenDictionary<ObjectDependencyKind, FrozenSet<ObjectGraphNode>>> graph;

        /// <summary>
        /// Outer enumerator over the kind-to-node-set pairs for symbol; it is held in states 1 to
        /// 3.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public IEnumerator<KeyValuePair<ObjectDependencyKind, FrozenSet<ObjectGraphNode>>> @enum;

        /// <summary>
        /// Inner enumerator over the current kind's node set; it is held in states 2 and 3.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public IEnumerator<ObjectGraphNode> enum0;

        /// <summary>
        /// 0 means not started, 1 between kinds, 2 inner enumerator created, 3 paused after
        /// yielding a node and 4 finished.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public int State;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public ObjectGraphNode current;

        public ReachableNodesSequence(HashSet<ObjectGraphNode> seenNodes, int symbol, FrozenDictionary<int, FrozenDictionary<ObjectDependencyKind, FrozenSet<ObjectGraphNode>>> graph, IEnumerator<KeyValuePair<ObjectDependencyKind, FrozenSet<ObjectGraphNode>>> @enum, IEnumerator<ObjectGraphNode> enum0, int state, ObjectGraphNode current)
        {
            this.seenNodes = seenNodes;
            this.symbol = symbol;
            this.graph = graph;
            this.@enum = @enum;
            this.enum0 = enum0;
            this.State = state;
            this.current = current;
        }

        /// <summary>
        /// Runs two nested loops, kinds outside and nodes inside, and returns from inside the inner
        /// loop on each unseen node. This gives one node per call.
        /// </summary>
        public override int GenerateNext(ref IEnumerable<ObjectGraphNode> next)
        {
            if (State == 4)
            {
                current = null;
                return 0;
            }

            if (State != 1)
            {
                if (State != 2 && State != 3)
                {
                    // An unknown symbol gives an empty sequence, with no enumerator to dispose.
                    if (!graph.TryGetValue(symbol, out var byKind))
                    {
                        State = 4;
                        current = null;
                        return 0;
                    }

                    @enum = ((IEnumerable<KeyValuePair<ObjectDependencyKind, FrozenSet<ObjectGraphNode>>>)byKind).GetEnumerator();
                    State = 1;
                }

                // After a yield, resumeInner makes the outer loop run without advancing, so the
                // same kind's node set continues from the next node.
                bool resumeInner = State == 3;
                bool leaveInner = State == 2;
                while (leaveInner || resumeInner || @enum.MoveNext())
                {
                    if (!leaveInner)
                    {
                        if (!resumeInner)
                        {
                            // Starts the node set of the kind just reached; state 2 records that
                            // an inner enumerator must now be disposed.
                            enum0 = ((IEnumerable<ObjectGraphNode>)@enum.Current.Value).GetEnumerator();
                            State = 2;
                        }

                        resumeInner = false;
                        while (enum0.MoveNext())
                        {
                            ObjectGraphNode candidate = enum0.Current;
                            // Membership is the only filter. Nothing is added to seenNodes here,
                            // so a node listed under two kinds is yielded once for each kind.
                            if (!seenNodes.Contains(candidate))
                            {
                                State = 3;
                                current = candidate;
                                return 1;
                            }
                        }
                    }

                    // When the inner set is exhausted, it is disposed and the state drops back to
                    // 1 before the outer loop moves to the next kind.
                    leaveInner = false;
                    State = 1;
                    LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<ObjectGraphNode>>(enum0);
                    enum0 = null;
                }
            }

            // All kinds are exhausted: the outer enumerator is disposed and the state stays at 4
            // from then on.
            State = 4;
            LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<KeyValuePair<ObjectDependencyKind, FrozenSet<ObjectGraphNode>>>>(@enum);
            @enum = null;
            current = null;
            return 0;
        }

        /// <summary>
        /// Disposal happens in two stages, inner first with State set to 1, then outer. If the
        /// inner Dispose throws, the next pass still disposes the outer enumerator before the
        /// exception is rethrown.
        /// </summary>
        public override void Close()
        {
            Exception error = null;
            while (State != 4)
            {
                try
                {
                    if (State == 2 || State == 3)
                    {
                        State = 1;
                        LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<ObjectGraphNode>>(enum0);
                    }

                    if (State == 1)
                    {
                        State = 4;
                        LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<KeyValuePair<ObjectDependencyKind, FrozenSet<ObjectGraphNode>>>>(@enum);
                    }

                    State = 4;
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
        /// True in states 1 to 3, where at least the outer enumerator is held.
        /// </summary>
        public override bool CheckClose
        {
            get
            {
                switch (State)
                {
                    case 1:
                    case 2:
                    case 3:
                        return true;
                    default:
                        return false;
                }
            }
        }

        [DebuggerNonUserCode]
        public override ObjectGraphNode LastGenerated => current;

        /// <summary>
        /// The new instance shares the same seenNodes set but starts at state 0 with no
        /// enumerators.
        /// </summary>
        [DebuggerNonUserCode]
        public override IEnumerator<ObjectGraphNode> GetFreshEnumerator()
        {
            HashSet<ObjectGraphNode> seenNodes = this.seenNodes;
            int symbol = this.symbol;
            FrozenDictionary<int, FrozenDictionary<ObjectDependencyKind, FrozenSet<ObjectGraphNode>>> graph = this.graph;
            return new ReachableNodesSequence(seenNodes, symbol, graph, null, null, 0, null);
        }
    }

    /// <summary>
    /// Adapts an IComparer to a two-argument F# function. The OptimizedClosures base lets callers
    /// pass both nodes in one Invoke. The result's sign is the comparer's.
    /// </summary>
    [Serializable]
    internal sealed class NodeComparisonFunction : OptimizedClosures.FSharpFunc<ObjectGraphNode, ObjectGraphNode, int>
    {
        public IComparer<ObjectGraphNode> comparer;

        [DebuggerNonUserCode]
        internal NodeComparisonFunction(IComparer<ObjectGraphNode> comparer)
        {
            this.comparer = comparer;
        }

        public override int Invoke(ObjectGraphNode a, ObjectGraphNode b)
        {
            return comparer.Compare(a, b);
        }
    }

    /// <summary>
    /// Behaves the same as NodeComparisonFunction; only the parameter names differ.
    /// </summary>
    [Serializable]
    internal sealed class NodeXYComparisonFunction : OptimizedClosures.FSharpFunc<ObjectGraphNode, ObjectGraphNode, int>
    {
        public IComparer<ObjectGraphNode> comparer;

        [DebuggerNonUserCode]
        internal NodeXYComparisonFunction(IComparer<ObjectGraphNode> comparer)
        {
            this.comparer = comparer;
        }

        public override int Invoke(ObjectGraphNode x, ObjectGraphNode y)
        {
            return comparer.Compare(x, y);
        }
    }

    [Serializable]
    internal sealed partial class NodeInSetPredicate : FSharpFunc<ObjectGraphNode, bool>
    {
        /// <summary>
        /// Keeps the set passed to the constructor by reference, so later changes made through the
        /// caller's reference are visible here.
        /// </summary>
        public HashSet<ObjectGraphNode> nodesToSortAsSet;

        [DebuggerNonUserCode]
        internal NodeInSetPredicate(HashSet<ObjectGraphNode> nodesToSortAsSet)
        {
            this.nodesToSortAsSet = nodesToSortAsSet;
        }
    }
}
