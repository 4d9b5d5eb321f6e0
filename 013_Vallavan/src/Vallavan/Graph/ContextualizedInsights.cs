/*
 * Pairs a frozen map from integer keys to frozen sets of Insight values with a NodeForest of
 * GraphNode, and gives that pair value semantics so it can be compared and used as a key in hashed
 * collections. The constructor stores both arguments as given, and the two properties return them
 * unchanged. Equality checks the map first and looks at the forest only when the maps match.
 * Hashing folds in the forest first and then the map, so the order of those two steps matters.
 */
using System;
using System.Collections.Frozen;
using System.Runtime.CompilerServices;
using Microsoft.FSharp.Core;

#nullable enable annotations

#pragma warning disable MA0048, CA1050

namespace Vallavan.Graph
{
    /// <summary>
    /// A type encapsulating insights from contextual analysis.
    /// </summary>
    [Serializable]
    public sealed class ContextualizedInsights : IEquatable<ContextualizedInsights>, global::System.Collections.IStructuralEquatable
    {

        /// <summary>
        /// Backing field for PropagatedInsights. It is hidden from debugger variable windows. Being
        /// internal, the Equals overloads can read it directly on the other instance.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal FrozenDictionary<int, FrozenSet<Insight>> insightSetsByKey;

        /// <summary>
        /// Backing field for Forest, hidden from the debugger in the same way. Both Equals
        /// overloads reach it on the other instance after the maps have matched.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal NodeForest<GraphNode> nodeForest;

        /// <summary>
        /// Sets of propagated insights by key.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        public FrozenDictionary<int, FrozenSet<Insight>> PropagatedInsights
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get { return insightSetsByKey; }
        }

        /// <summary>
        /// NodeForest of graph nodes.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        public NodeForest<GraphNode> Forest
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get { return nodeForest; }
        }

        /// <summary>
        /// DynamicDependency asks the trimmer to keep this type's fields and properties. Neither
        /// argument is checked, so a null or empty map is stored as it is.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Graph.ContextualizedInsights))]
        public ContextualizedInsights(FrozenDictionary<int, FrozenSet<Insight>> propagatedInsights, NodeForest<GraphNode> forest)
        {
            this.insightSetsByKey = propagatedInsights;
            this.nodeForest = forest;
        }

        /// <summary>
        /// Formats the value as a human-readable string.
        /// </summary>
        public override string ToString() =>
            $"ContextualizedInsights {{ PropagatedInsights = {this.PropagatedInsights}, Forest = {this.Forest} }}";

        /// <summary>
        /// Returns the hash code for the instance.
        /// </summary>
        public int GetHashCode(global::System.Collections.IEqualityComparer comp)
        {
            if (this is object)
            {
                // h starts at 0, so the first step reduces to the constant plus the forest hash.
                // For example, a forest hash of 10 gives -1640531517. The second step shifts that
                // h left by 6 and right by 2 before adding the map hash, so the forest's
                // contribution is mixed rather than simply added.
                int h = 0;
                h = -1640531527 + (nodeForest.GetHashCode(comp) + ((h << 6) + (h >> 2)));
                // The map is hashed through F# generic hashing with the same comparer that the
                // comparer-based Equals passes to F# generic equality. Equal instances under that
                // comparer are meant to land on equal hashes.
                h = -1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FrozenDictionary<int, FrozenSet<global::Vallavan.Graph.Insight>>>(comp, insightSetsByKey) + ((h << 6) + (h >> 2)));
                return h;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Returns the hash code for the instance.
        /// </summary>
        public sealed override int GetHashCode() => GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);

        /// <summary>
        /// Comparer-based equality reached through IStructuralEquatable. Two nulls are equal, and a
        /// null and a non-null are not. Otherwise the maps are compared with comp, and the forests
        /// are compared with the forest's own comparer overload only if the maps matched.
        /// </summary>
        public bool Equals(ContextualizedInsights obj, System.Collections.IEqualityComparer comp)
        {
            if (this is object)
            {
                if (obj is object)
                {
                    if ((global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FrozenDictionary<int, FrozenSet<Insight>>>(comp, insightSetsByKey, obj.insightSetsByKey)))
                    {
                        return (nodeForest.Equals(obj.nodeForest, comp));
                    }
                    else
                    {
                        return false;
                    }

                }
                else
                {
                    return false;
                }

            }
            else
            {
                if (obj is object)
                {
                    return false;
                }
                else
                {
                    return true;
                }

            }
        }

        /// <summary>
        /// Check structural equality of the value. Equivalent to <c>Equals(obj, LanguagePrimitives.GenericEqualityComparer)</c>.
        /// </summary>
        public bool Equals(object obj, global::System.Collections.IEqualityComparer comp) => this.Equals(obj as ContextualizedInsights, comp);

        /// <summary>
        /// Follows the same null rules and map-then-forest order as the comparer overload. It uses
        /// F# generic equality without a comparer for the map and the forest's parameterless
        /// Equals. The object overload below sends any argument that is not a
        /// ContextualizedInsights here as null, which yields false.
        /// </summary>
        public bool Equals(ContextualizedInsights obj)
        {
            if (this is object)
            {
                if (obj is object)
                {
                    if ((global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FrozenDictionary<int, FrozenSet<global::Vallavan.Graph.Insight>>>(insightSetsByKey, obj.insightSetsByKey)))
                    {
                        return (nodeForest.Equals(obj.nodeForest));
                    }
                    else
                    {
                        return false;
                    }

                }
                else
                {
                    return false;
                }

            }
            else
            {
                if (obj is object)
                {
                    return false;
                }
                else
                {
                    return true;
                }

            }
        }

        /// <summary>
        /// Check structural equality of the value. Equivalent to <c>Equals(obj, LanguagePrimitives.GenericEqualityComparer)</c>.
        /// </summary>
        public sealed override bool Equals(object obj) => this.Equals(obj as ContextualizedInsights);
    }
}
