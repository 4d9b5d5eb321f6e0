/*
 * Fills in a six-part node key from a GraphNode wherever the caller passed ValueNone, and builds
 * all-ValueNone tuples of the same shape to start from. Values the caller gives win, and the
 * node's values only fill the gaps. BuildNodeKeyCopy runs the same steps as BuildNodeKey and so
 * gives the same key for the same inputs. Both methods always return ValueSome, so a caller never
 * gets an absent key from them.
 */
using System;
using System.Collections.Immutable;
using Microsoft.FSharp.Core;
using Vallavan.Basis;
using Vallavan.Graph;
using Vallavan.Syntax;
using NodeKey = (Microsoft.FSharp.Core.FSharpValueOption<System.Guid>, Microsoft.FSharp.Core.FSharpValueOption<Vallavan.Syntax.ObjectReference>, Microsoft.FSharp.Core.FSharpValueOption<Vallavan.Graph.NodeLabel>, Microsoft.FSharp.Core.FSharpValueOption<int>, Microsoft.FSharp.Core.FSharpValueOption<int>, Microsoft.FSharp.Core.FSharpValueOption<Vallavan.Graph.NodeLabel>);

namespace App.Comparison
{
    internal static class NodeKeyBuilders
    {
        /// <summary>
        /// Returns six ValueNone options for any six type arguments; with the NodeKey types this is
        /// a key with no part known yet.
        /// </summary>
        internal static (FSharpValueOption<T1>, FSharpValueOption<T2>, FSharpValueOption<T3>, FSharpValueOption<T4>, FSharpValueOption<T5>, FSharpValueOption<T6>) CreateEmptyTuple<T1, T2, T3, T4, T5, T6>()
        {
            return (FSharpValueOption<T1>.ValueNone, FSharpValueOption<T2>.ValueNone, FSharpValueOption<T3>.ValueNone, FSharpValueOption<T4>.ValueNone, FSharpValueOption<T5>.ValueNone, FSharpValueOption<T6>.ValueNone);
        }

        /// <summary>
        /// The result tuple is ordered module id, object reference, label, local key, local key id,
        /// local key label, which differs from the parameter order, so callers that build or read
        /// it by position must follow the tuple order.
        /// </summary>
        internal static FSharpValueOption<NodeKey> BuildNodeKey(
            GraphNode x,
            FSharpValueOption<ObjectReference> oref,
            FSharpValueOption<Guid> moduleId,
            FSharpValueOption<NodeLabel> localKeyLabel,
            FSharpValueOption<int> localKeyId,
            FSharpValueOption<int> localKey,
            FSharpValueOption<NodeLabel> label,
            Unit unitVar)
        {
            // Module id falls back to x.ModuleId only when the caller passed none; if both are
            // ValueNone the part stays ValueNone.
            var matchingModuleId = moduleId;
            if (moduleId.IsNone)
            {
                var nodeModuleId = x.ModuleId;
                if (nodeModuleId.IsSome)
                    matchingModuleId = nodeModuleId;
            }

            var matchingOref = oref;
            if (oref.IsNone)
            {
                var objectType = x.ObjectType;
                var objectName = x.ObjectName;
                // A reference is built only when x has both an object type and an object name; if
                // either is missing and the caller gave none, the part stays ValueNone.
                if (objectType.IsSome && objectName.IsSome)
                {
                    // The name becomes a one-part qualified name whose Position is built from four
                    // zeros, so the reference carries no real source location.
                    var identifier = new Identifier(Typex_String.Intern(objectName.Item), new Position(0, 0, 0, 0));
                    var reference = Reference.NewNameReference(new QualifiedName(ImmutableArray.Create<Identifier>(identifier)));
                    matchingOref = FSharpValueOption<ObjectReference>.NewValueSome(Typex_ObjectReference.FromTypeAndReference(objectType.Item, reference));
                }
            }

            // The label is never ValueNone in the result, because x.Label fills it whenever the
            // caller gave none.
            var matchingLabel =
                label.IsNone
                    ? FSharpValueOption<NodeLabel>.NewValueSome(x.Label)
                    : label;

            FSharpValueOption<int> matchingLocalKey;
            FSharpValueOption<int> matchingLocalKeyId;
            FSharpValueOption<NodeLabel> matchingLocalKeyLabel;
            // The three local-key parts move as a group: with localKey ValueNone, x.LocalKey Some
            // 3 and x.Id 17, the result holds (Some 3, Some 17, Some x.Label) and drops any caller
            // localKeyId or localKeyLabel. In every other case the caller's three values pass
            // through unchanged, even when they are ValueNone.
            if (localKey.IsNone && x.LocalKey.IsSome)
            {
                matchingLocalKey = x.LocalKey;
                matchingLocalKeyId = FSharpValueOption<int>.NewValueSome(x.Id);
                matchingLocalKeyLabel = FSharpValueOption<NodeLabel>.NewValueSome(x.Label);
            }
            else
            {
                matchingLocalKey = localKey;
                matchingLocalKeyId = localKeyId;
                matchingLocalKeyLabel = localKeyLabel;
            }

            return FSharpValueOption<NodeKey>.NewValueSome((matchingModuleId, matchingOref, matchingLabel, matchingLocalKey, matchingLocalKeyId, matchingLocalKeyLabel));
        }

        /// <summary>
        /// Gives the same result as CreateEmptyTuple: six ValueNone options.
        /// </summary>
        internal static (FSharpValueOption<T1>, FSharpValueOption<T2>, FSharpValueOption<T3>, FSharpValueOption<T4>, FSharpValueOption<T5>, FSharpValueOption<T6>) CreateEmptyKeyTuple<T1, T2, T3, T4, T5, T6>()
        {
            return (FSharpValueOption<T1>.ValueNone, FSharpValueOption<T2>.ValueNone, FSharpValueOption<T3>.ValueNone, FSharpValueOption<T4>.ValueNone, FSharpValueOption<T5>.ValueNone, FSharpValueOption<T6>.ValueNone);
        }

        /// <summary>
        /// Applies BuildNodeKey's fallback rules step for step; changing one method without the
        /// other makes the two build different keys from the same node.
        /// </summary>
        internal static FSharpValueOption<NodeKey> BuildNodeKeyCopy(
            GraphNode x,
            FSharpValueOption<ObjectReference> oref,
            FSharpValueOption<Guid> moduleId,
            FSharpValueOption<NodeLabel> localKeyLabel,
            FSharpValueOption<int> localKeyId,
            FSharpValueOption<int> localKey,
            FSharpValueOption<NodeLabel> label,
            Unit unitVar)
        {
            var matchingModuleId = moduleId;
            if (moduleId.IsNone)
            {
                var nodeModuleId = x.ModuleId;
                if (nodeModuleId.IsSome)
                    matchingModuleId = nodeModuleId;
            }

            var matchingOref = oref;
            if (oref.IsNone)
            {
                var objectType = x.ObjectType;
                var objectName = x.ObjectName;
                if (objectType.IsSome && objectName.IsSome)
                {
                    var identifier = new Identifier(Typex_String.Intern(objectName.Item), new Position(0, 0, 0, 0));
                    var reference = Reference.NewNameReference(new QualifiedName(ImmutableArray.Create<Identifier>(identifier)));
                    matchingOref = FSharpValueOption<ObjectReference>.NewValueSome(Typex_ObjectReference.FromTypeAndReference(objectType.Item, reference));
                }
            }

            var matchingLabel =
                label.IsNone
                    ? FSharpValueOption<NodeLabel>.NewValueSome(x.Label)
                    : label;

            FSharpValueOption<int> matchingLocalKey;
            FSharpValueOption<int> matchingLocalKeyId;
            FSharpValueOption<NodeLabel> matchingLocalKeyLabel;
            if (localKey.IsNone && x.LocalKey.IsSome)
            {
                matchingLocalKey = x.LocalKey;
                matchingLocalKeyId = FSharpValueOption<int>.NewValueSome(x.Id);
                matchingLocalKeyLabel = FSharpValueOption<NodeLabel>.NewValueSome(x.Label);
            }
            else
            {
                matchingLocalKey = localKey;
                matchingLocalKeyId = localKeyId;
                matchingLocalKeyLabel = localKeyLabel;
            }

            return FSharpValueOption<NodeKey>.NewValueSome((matchingModuleId, matchingOref, matchingLabel, matchingLocalKey, matchingLocalKeyId, matchingLocalKeyLabel));
        }
    }
}
