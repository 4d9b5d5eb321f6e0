/*
 * Ordering, equality and hashing for the four GraphNode cases: Object, Generic, Runtime and
 * Module, where Module is taken as whatever case is left. Every comparer and equality method casts
 * the second node to the first node's case. It then walks that case's fields in a fixed order and
 * stops at the first difference. For Generic nodes the node id and label are checked in
 * CompareNodes or CompareNodesWithComparer, and the label result is handed to CompareGenericTail
 * or CompareGenericWithComparer to finish with the name, local key, flow flag and publisher
 * option. The plain variants use F#'s generic comparer and equality, while the WithComparer
 * variants pass a caller-supplied comparer into the option and Guid fields; MatchesNodeKey and
 * EmptyOptionTuple are separate helpers.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Graph;

namespace App.Comparison
{
    internal static class GraphNodeComparers
    {
        /// <summary>
        /// Finishes a Generic comparison once the node ids are equal. n is the label result, and it
        /// can only be 0 or 1 here because the caller already returned any negative result. A 1 is
        /// returned at once, so only nodes with equal labels reach the field checks: name, local
        /// key, flow flag, then publisher.
        /// </summary>
        internal static int CompareGenericTail(GraphNode.Generic thisCast, GraphNode.Generic objCast, int n, Unit unitVar)
        {
            if (n > 0)
            {
                return n;
            }

            // The shared F# generic comparer compares the option fields, because this variant
            // takes no comparer from its caller.
            var compareStarter = LanguagePrimitives.GenericComparer;

            var compareTemp = thisCast._name.CompareTo(objCast._name, compareStarter);
            if (compareTemp != 0)
            {
                return compareTemp;
            }

            compareTemp = thisCast._localKey.CompareTo(objCast._localKey, compareStarter);
            if (compareTemp != 0)
            {
                return compareTemp;
            }

            // Each boolean becomes 0 or 1 and the two are subtracted, so false sorts before true:
            // a flow node against a non-flow node gives 1 - 0 = 1.
            compareTemp = (thisCast._isFlowNode ? 1 : 0) - (objCast._isFlowNode ? 1 : 0);
            if (compareTemp != 0)
            {
                return compareTemp;
            }

            // The publisher option decides the result, which is 0 only when every earlier field
            // matched as well.
            return thisCast._isPublisher.CompareTo(objCast._isPublisher, compareStarter);
        }

        internal static int CompareNodes(GraphNode @this, GraphNode obj, Unit unitVar)
        {
            switch (@this)
            {
                case GraphNode.Object pat:
                {
                    var pat1 = (GraphNode.Object)obj;
                    // The form (a > b) - (a < b) yields -1, 0 or 1 without the overflow a plain a
                    // - b could hit. For ids 5 and 3 it gives 1 - 0 = 1, whereas int.MinValue - 1
                    // would wrap around to a positive value.
                    var compareTemp = (pat._nodeId > pat1._nodeId ? 1 : 0) - (pat._nodeId < pat1._nodeId ? 1 : 0);
                    if (compareTemp != 0)
                    {
                        return compareTemp;
                    }

                    compareTemp = (pat._objectType > pat1._objectType ? 1 : 0) - (pat._objectType < pat1._objectType ? 1 : 0);
                    if (compareTemp != 0)
                    {
                        return compareTemp;
                    }

                    // Names compare by ordinal character codes, so the order does not depend on
                    // culture; CompareOrdinal also accepts null and sorts it before any string.
                    return string.CompareOrdinal(pat._name, pat1._name);
                }
                // Generic nodes compare by id and label here; the remaining fields are left to
                // CompareGenericTail.
                case GraphNode.Generic pat:
                {
                    var pat1 = (GraphNode.Generic)obj;
                    var compareTemp = (pat._nodeId > pat1._nodeId ? 1 : 0) - (pat._nodeId < pat1._nodeId ? 1 : 0);
                    if (compareTemp != 0)
                    {
                        return compareTemp;
                    }

                    compareTemp = (pat._label > pat1._label ? 1 : 0) - (pat._label < pat1._label ? 1 : 0);
                    // Only a negative label result returns here, and 0 or 1 goes on to the tail.
                    // For labels 2 and 1 the result is 1, which the tail returns unchanged; for
                    // equal labels the tail moves on to the name.
                    if (compareTemp < 0)
                    {
                        return compareTemp;
                    }

                    return CompareGenericTail(pat, pat1, compareTemp, null);
                }
                case GraphNode.Runtime pat:
                {
                    var pat1 = (GraphNode.Runtime)obj;
                    var compareTemp = (pat._nodeId > pat1._nodeId ? 1 : 0) - (pat._nodeId < pat1._nodeId ? 1 : 0);
                    if (compareTemp != 0)
                    {
                        return compareTemp;
                    }

                    // Runtime nodes carry only an id and a label, so the label settles the order.
                    return (pat._label > pat1._label ? 1 : 0) - (pat._label < pat1._label ? 1 : 0);
                }
                default:
                {
                    // Every case not matched above lands here, and the cast to Module throws if
                    // the node is of some other case.
                    var pat = (GraphNode.Module)@this;
                    var pat1 = (GraphNode.Module)obj;
                    var compareTemp = (pat._nodeId > pat1._nodeId ? 1 : 0) - (pat._nodeId < pat1._nodeId ? 1 : 0);
                    if (compareTemp != 0)
                    {
                        return compareTemp;
                    }

                    // Module ids are Guids, compared through F#'s generic comparison with the
                    // default comparer.
                    return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Guid>(LanguagePrimitives.GenericComparer, pat._moduleId, pat1._moduleId);
                }
            }
        }

        /// <summary>
        /// Runs the same field walk as CompareGenericTail, but passes comp to the name, local key
        /// and publisher comparisons so the caller's comparer reaches the option values. n follows
        /// the same rule: a 1 returns at once.
        /// </summary>
        internal static int CompareGenericWithComparer(IComparer comp, GraphNode.Generic thisCastu, GraphNode.Generic thatCastu, int n, Unit unitVar)
        {
            if (n > 0)
            {
                return n;
            }

            var compareTemp = thisCastu._name.CompareTo(thatCastu._name, comp);
            if (compareTemp != 0)
            {
                return compareTemp;
            }

            compareTemp = thisCastu._localKey.CompareTo(thatCastu._localKey, comp);
            if (compareTemp != 0)
            {
                return compareTemp;
            }

            compareTemp = (thisCastu._isFlowNode ? 1 : 0) - (thatCastu._isFlowNode ? 1 : 0);
            if (compareTemp != 0)
            {
                return compareTemp;
            }

            return thisCastu._isPublisher.CompareTo(thatCastu._isPublisher, comp);
        }

        /// <summary>
        /// Mirrors CompareNodes step for step. comp is used only for the Generic option fields and
        /// the Module Guid; ids, labels, object types and Object names keep their fixed integer and
        /// ordinal comparisons.
        /// </summary>
        internal static int CompareNodesWithComparer(IComparer comp, GraphNode @this, GraphNode objTemp, Unit unitVar)
        {
            switch (@this)
            {
                case GraphNode.Object casecast:
                {
                    var casecast1 = (GraphNode.Object)objTemp;
                    var compareTemp = (casecast._nodeId > casecast1._nodeId ? 1 : 0) - (casecast._nodeId < casecast1._nodeId ? 1 : 0);
                    if (compareTemp != 0)
                    {
                        return compareTemp;
                    }

                    compareTemp = (casecast._objectType > casecast1._objectType ? 1 : 0) - (casecast._objectType < casecast1._objectType ? 1 : 0);
                    if (compareTemp != 0)
                    {
                        return compareTemp;
                    }

                    return string.CompareOrdinal(casecast._name, casecast1._name);
                }
                case GraphNode.Generic casecast:
                {
                    var casecast1 = (GraphNode.Generic)objTemp;
                    var compareTemp = (casecast._nodeId > casecast1._nodeId ? 1 : 0) - (casecast._nodeId < casecast1._nodeId ? 1 : 0);
                    if (compareTemp != 0)
                    {
                        return compareTemp;
                    }

                    compareTemp = (casecast._label > casecast1._label ? 1 : 0) - (casecast._label < casecast1._label ? 1 : 0);
                    // A negative label result returns at once; 0 or 1 goes to
                    // CompareGenericWithComparer, which returns a 1 without looking further.
                    if (compareTemp < 0)
                    {
                        return compareTemp;
                    }

                    return CompareGenericWithComparer(comp, casecast, casecast1, compareTemp, null);
                }
                case GraphNode.Runtime casecast:
                {
                    var casecast1 = (GraphNode.Runtime)objTemp;
                    var compareTemp = (casecast._nodeId > casecast1._nodeId ? 1 : 0) - (casecast._nodeId < casecast1._nodeId ? 1 : 0);
                    if (compareTemp != 0)
                    {
                        return compareTemp;
                    }

                    return (casecast._label > casecast1._label ? 1 : 0) - (casecast._label < casecast1._label ? 1 : 0);
                }
                default:
                {
                    var casecast = (GraphNode.Module)@this;
                    var casecast1 = (GraphNode.Module)objTemp;
                    var compareTemp = (casecast._nodeId > casecast1._nodeId ? 1 : 0) - (casecast._nodeId < casecast1._nodeId ? 1 : 0);
                    if (compareTemp != 0)
                    {
                        return compareTemp;
                    }

                    return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Guid>(comp, casecast._moduleId, casecast1._moduleId);
                }
            }
        }

        /// <summary>
        /// Folds a node's fields into a running int: each step adds a fixed constant, the field's
        /// hash and (hash &lt;&lt; 6) + (hash &gt;&gt; 2) of the previous value. The seed differs
        /// by case (Object 1, Generic 2, Runtime 3, Module 0), so nodes of different cases with the
        /// same field values tend to hash apart. The fields are the ones NodesEqualWithComparer
        /// checks, taken in reverse order, so for a consistent comp, nodes it calls equal get equal
        /// hashes.
        /// </summary>
        internal static int GetNodeHashCodeWithComparer(IEqualityComparer comp, GraphNode @this, Unit unitVar)
        {
            switch (@this)
            {
                case GraphNode.Object pat:
                {
                    var hash = 1;
                    var name = pat._name;
                    // A null name adds 0 instead of calling GetHashCode. Starting from hash 1, the
                    // shift part is 64 + 0 = 64, so this step gives the constant plus the name
                    // hash plus 64. In C#'s default unchecked context, overflow wraps rather than
                    // throwing.
                    hash = -1640531527 + ((name == null ? 0 : name.GetHashCode()) + ((hash << 6) + (hash >> 2)));
                    // The object type is folded in as its underlying integer value.
                    hash = -1640531527 + ((int)pat._objectType + ((hash << 6) + (hash >> 2)));
                    hash = -1640531527 + (pat._nodeId + ((hash << 6) + (hash >> 2)));
                    return hash;
                }
                case GraphNode.Generic pat:
                {
                    var hash = 2;
                    // The option fields are hashed through comp, which keeps the hash in line with
                    // the comparer that the WithComparer equality uses.
                    hash = -1640531527 + (pat._isPublisher.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                    // The flow flag adds 1 when set and 0 when clear.
                    hash = -1640531527 + ((pat._isFlowNode ? 1 : 0) + ((hash << 6) + (hash >> 2)));
                    hash = -1640531527 + (pat._localKey.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                    hash = -1640531527 + (pat._name.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                    hash = -1640531527 + ((int)pat._label + ((hash << 6) + (hash >> 2)));
                    hash = -1640531527 + (pat._nodeId + ((hash << 6) + (hash >> 2)));
                    return hash;
                }
                case GraphNode.Runtime pat:
                {
                    var hash = 3;
                    hash = -1640531527 + ((int)pat._label + ((hash << 6) + (hash >> 2)));
                    hash = -1640531527 + (pat._nodeId + ((hash << 6) + (hash >> 2)));
                    return hash;
                }
                default:
                {
                    var pat = (GraphNode.Module)@this;
                    var hash = 0;
                    // The Guid is hashed through comp; with seed 0 the first shift part is (0 <<
                    // 6) + (0 >> 2) = 0.
                    hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Guid>(comp, pat._moduleId) + ((hash << 6) + (hash >> 2)));
                    hash = -1640531527 + (pat._nodeId + ((hash << 6) + (hash >> 2)));
                    return hash;
                }
            }
        }

        internal static bool NodesEqualWithComparer(GraphNode @this, GraphNode obj, IEqualityComparer comp, Unit unitVar)
        {
            switch (@this)
            {
                case GraphNode.Object pat:
                {
                    var pat1 = (GraphNode.Object)obj;
                    if (pat._nodeId == pat1._nodeId)
                    {
                        if (pat._objectType == pat1._objectType)
                        {
                            // Static string.Equals is ordinal and accepts nulls: two null names
                            // are equal, and null never equals a non-null name.
                            return string.Equals(pat._name, pat1._name);
                        }
                        return false;
                    }
                    return false;
                }
                case GraphNode.Generic pat:
                {
                    var pat1 = (GraphNode.Generic)obj;
                    if (pat._nodeId == pat1._nodeId)
                    {
                        if (pat._label == pat1._label)
                        {
                            if (pat._name.Equals(pat1._name, comp))
                            {
                                if (pat._localKey.Equals(pat1._localKey, comp))
                                {
                                    if (pat._isFlowNode == pat1._isFlowNode)
                                    {
                                        return pat._isPublisher.Equals(pat1._isPublisher, comp);
                                    }
                                    return false;
                                }
                                return false;
                            }
                            return false;
                        }
                        return false;
                    }
                    return false;
                }
                case GraphNode.Runtime pat:
                {
                    var pat1 = (GraphNode.Runtime)obj;
                    if (pat._nodeId == pat1._nodeId)
                    {
                        return pat._label == pat1._label;
                    }
                    return false;
                }
                default:
                {
                    var pat = (GraphNode.Module)@this;
                    var pat1 = (GraphNode.Module)obj;
                    if (pat._nodeId == pat1._nodeId)
                    {
                        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Guid>(comp, pat._moduleId, pat1._moduleId);
                    }
                    return false;
                }
            }
        }

        /// <summary>
        /// Decides whether two key descriptions name the same node, with each value passed as an
        /// other/this pair. Node ids and labels must be equal, and names must be both absent or
        /// both present and equal ignoring case. Positions must likewise be both absent or both
        /// equal, and the flow flags must match. For example, "Step" and "STEP" at position 4
        /// match, but a name against no name, or position 4 against no position, does not.
        /// </summary>
        internal static bool MatchesNodeKey(FSharpValueOption<int> otherPos, FSharpValueOption<int> pos, NodeLabel otherLabel, NodeLabel nodeLabel, int otherNodeId, int nodeId, FSharpValueOption<string> otherName, FSharpValueOption<string> name, bool otherIsFlowNode, bool isFlowNode, Unit unitVar)
        {
            if (nodeId == otherNodeId && nodeLabel == otherLabel)
            {
                bool namesMatch;
                if (name.IsNone)
                {
                    namesMatch = otherName.IsNone;
                }
                else
                {
                    // OrdinalIgnoreCase ignores letter case without applying any culture's rules.
                    namesMatch = otherName.IsSome && string.Equals(name.Item, otherName.Item, StringComparison.OrdinalIgnoreCase);
                }

                if (namesMatch)
                {
                    bool positionsMatch;
                    // Two absent positions count as a match, in the same way as two absent names.
                    if (pos.IsNone)
                    {
                        positionsMatch = otherPos.IsNone;
                    }
                    else
                    {
                        positionsMatch = otherPos.IsSome && pos.Item == otherPos.Item;
                    }

                    if (positionsMatch)
                    {
                        return isFlowNode == otherIsFlowNode;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Builds a value tuple of four empty value options, one for each type argument; because
        /// ValueOption is a struct, none of them needs a heap allocation.
        /// </summary>
        internal static (FSharpValueOption<T1>, FSharpValueOption<T2>, FSharpValueOption<T3>, FSharpValueOption<T4>) EmptyOptionTuple<T1, T2, T3, T4>()
        {
            return (FSharpValueOption<T1>.ValueNone, FSharpValueOption<T2>.ValueNone, FSharpValueOption<T3>.ValueNone, FSharpValueOption<T4>.ValueNone);
        }

        /// <summary>
        /// Runs the same checks as NodesEqualWithComparer but takes no comparer; the option and
        /// Guid fields go through F#'s generic equality instead of a supplied IEqualityComparer.
        /// </summary>
        internal static bool NodesEqual(GraphNode @this, GraphNode obj, Unit unitVar)
        {
            switch (@this)
            {
                case GraphNode.Object pat:
                {
                    var pat1 = (GraphNode.Object)obj;
                    if (pat._nodeId == pat1._nodeId)
                    {
                        if (pat._objectType == pat1._objectType)
                        {
                            return string.Equals(pat._name, pat1._name);
                        }
                        return false;
                    }
                    return false;
                }
                case GraphNode.Generic pat:
                {
                    var pat1 = (GraphNode.Generic)obj;
                    if (pat._nodeId == pat1._nodeId)
                    {
                        if (pat._label == pat1._label)
                        {
                            if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpValueOption<string>>(pat._name, pat1._name))
                            {
                                if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpValueOption<int>>(pat._localKey, pat1._localKey))
                                {
                                    if (pat._isFlowNode == pat1._isFlowNode)
                                    {
                                        return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpValueOption<bool>>(pat._isPublisher, pat1._isPublisher);
                                    }
                                    return false;
                                }
                                return false;
                            }
                            return false;
                        }
                        return false;
                    }
                    return false;
                }
                case GraphNode.Runtime pat:
                {
                    var pat1 = (GraphNode.Runtime)obj;
                    if (pat._nodeId == pat1._nodeId)
                    {
                        return pat._label == pat1._label;
                    }
                    return false;
                }
                default:
                {
                    var pat = (GraphNode.Module)@this;
                    var pat1 = (GraphNode.Module)obj;
                    if (pat._nodeId == pat1._nodeId)
                    {
                        return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Guid>(pat._moduleId, pat1._moduleId);
                    }
                    return false;
                }
            }
        }
    }
}
