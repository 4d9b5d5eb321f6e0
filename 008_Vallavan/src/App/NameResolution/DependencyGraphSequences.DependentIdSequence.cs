using System.Collections.Frozen;
using System.Collections.Generic;
using System.Diagnostics;
using Microsoft.FSharp.Core;
using Vallavan.Index;

namespace App.NameResolution;

internal static partial class DependencyGraphSequences
{
    /// <summary>
    /// The inputs and the iteration state of the sources-of-a-target sequence whose state machine
    /// is in DependencyGraphSequences.DependentIdSteps.cs: the graph it belongs to (for its triple filter), the
    /// target, the optional kind, the reverse map, the kind being walked and the requested kind,
    /// the three enumerators, the state and the current id.
    /// </summary>
    internal sealed partial class DependentIdSequence
    {
        public ObjectDependencyGraph dependencyGraph;
        public ObjectGraphNode target;
        public FSharpOption<ObjectDependencyKind> dependencyType;
        public FrozenDictionary<ObjectGraphNode, FrozenDictionary<ObjectDependencyKind, FrozenSet<int>>> graph;
        public ObjectDependencyKind currentKind;
        public ObjectDependencyKind filterKind;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public IEnumerator<KeyValuePair<ObjectDependencyKind, FrozenSet<int>>> @enum;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public IEnumerator<int> enum0;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public IEnumerator<int> enum1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public int state;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public int current;

        public DependentIdSequence(ObjectDependencyGraph dependencyGraph, ObjectGraphNode target, FSharpOption<ObjectDependencyKind> dependencyType, FrozenDictionary<ObjectGraphNode, FrozenDictionary<ObjectDependencyKind, FrozenSet<int>>> graph, ObjectDependencyKind currentKind, ObjectDependencyKind filterKind, IEnumerator<KeyValuePair<ObjectDependencyKind, FrozenSet<int>>> @enum, IEnumerator<int> enum0, IEnumerator<int> enum1, int state, int current)
        {
            this.dependencyGraph = dependencyGraph;
            this.target = target;
            this.dependencyType = dependencyType;
            this.graph = graph;
            this.currentKind = currentKind;
            this.filterKind = filterKind;
            this.@enum = @enum;
            this.enum0 = enum0;
            this.enum1 = enum1;
            this.state = state;
            this.current = current;
        }
    }
}
