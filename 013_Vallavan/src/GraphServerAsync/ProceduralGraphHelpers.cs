/*
 * Provides helpers for walking a procedural graph: two predicate function objects each shared
 * through a single Instance, a lazy sequence of Procedure node indices, and a factory for fresh
 * integer lists. DeclarationNodeSequence keeps its position in State, holding an open enumerator
 * between GenerateNext calls. GetFreshEnumerator starts a new copy in state 0, so separate
 * enumerations do not disturb each other.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using Vallavan.Graph;
using Vallavan.Graph.Procedural;

namespace GraphServerAsync {

    static partial class ProceduralGraphHelpers {

        [Serializable]
        internal sealed partial class PropertyPredicate : FSharpFunc<ProceduralNodeProperty, bool> {
            [DebuggerNonUserCode]
            internal PropertyPredicate() {
            }

            /// <summary>
            /// Single shared instance, so callers reuse this object instead of constructing a new
            /// predicate each time.
            /// </summary>
            internal static readonly PropertyPredicate Instance = new PropertyPredicate();
        }

        [Serializable]
        internal sealed partial class PropertyPredicateAlt : FSharpFunc<ProceduralNodeProperty, bool> {
            [DebuggerNonUserCode]
            internal PropertyPredicateAlt() {
            }

            /// <summary>
            /// Single shared instance of the alternate predicate, reused the same way.
            /// </summary>
            internal static readonly PropertyPredicateAlt Instance = new PropertyPredicateAlt();
        }

        [Serializable]
        internal sealed partial class DeclarationNodeSequence : GeneratedSequenceBase<int> {
            /// <summary>
            /// Graph whose model supplies the nodes looked up by index.
            /// </summary>
            public ProceduralGraph @this;
            /// <summary>
            /// Candidate node indices, each of which must be a valid index into the graph model's
            /// Nodes.
            /// </summary>
            public ImmutableArray<int> declarationNodes;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IEnumerator<int> @enum;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public int State;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public int current;

            /// <summary>
            /// Scans declarationNodes for the next index whose node label is Procedure, stores it
            /// in current and returns 1. Once the array runs out it disposes the enumerator and
            /// returns 0. For indices [4, 7, 9] where only node 7 is a Procedure, the first call
            /// yields 7 and the second finishes.
            /// </summary>
            public override int GenerateNext(ref IEnumerable<int> next) {
                bool iterate;
                switch (State) {
                    case 1:
                        iterate = false;
                        break;
                    case 2:
                        iterate = true;
                        break;
                    case 3:
                        current = default(int);
                        return 0;
                    default:
                        // The first call opens the enumerator over the array.
                        @enum = ((IEnumerable<int>) declarationNodes).GetEnumerator();
                        State = 1;
                        iterate = true;
                        break;
                }

                if (iterate) {
                    while (@enum.MoveNext()) {
                        int nodeIndex = @enum.Current;
                        ProceduralNode node = this.@this.graphModel.Nodes[nodeIndex];
                        ProceduralNodeLabel label = node.nodeLabel;
                        if (label == ProceduralNodeLabel.Procedure) {
                            // State 2 makes the next call resume this same loop at the following
                            // index.
                            State = 2;
                            current = nodeIndex;
                            return 1;
                        }
                    }
                }

                // Disposing and clearing the enumerator here leaves CheckClose reporting that
                // nothing is left open.
                State = 3;
                LanguagePrimitives.IntrinsicFunctions.Dispose(@enum);
                @enum = null;
                State = 3;
                current = default(int);
                return 0;
            }

            /// <summary>
            /// True only in states 1 and 2, while an enumerator may still be open and needs
            /// disposing when enumeration stops early.
            /// </summary>
            public override bool CheckClose {
                get {
                    switch (State) {
                        case 0:
                        case 3:
                            return false;
                        default:
                            return true;
                    }
                }
            }

            public override int LastGenerated {
                [DebuggerNonUserCode]
                get { return current; }
            }

            [DebuggerNonUserCode]
            public override IEnumerator<int> GetFreshEnumerator() {
                // Starts a new sequence over the same graph and array, with no enumerator and
                // state 0.
                return new DeclarationNodeSequence(this.@this, declarationNodes, null, 0, default(int));
            }
        }

        internal static class EmptyListFactory {
            /// <summary>
            /// Ignores its argument and returns a new empty list on every call, so no two callers
            /// share a list.
            /// </summary>
            internal static List<int> Invoke(int _) {
                return new List<int>();
            }
        }
    }
}
