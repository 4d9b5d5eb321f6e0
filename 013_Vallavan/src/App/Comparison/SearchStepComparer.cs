/*
 * Orders two GraphSearchStep values of the same case field by field. A Traversal compares
 * _sourceNode, then _targetNode, then _depth, and any other step is taken as a FrontierNode that
 * compares _node, then _count. Each field comparison yields -1, 0 or 1, and a difference stops the
 * chain at once. The two methods compute the same ordering, and neither reads unitVar.
 */
using Microsoft.FSharp.Core;
using Vallavan.Graph;
namespace App.Comparison
{
    internal static class SearchStepComparer
    {
        internal static int CompareSearchSteps(GraphSearchStep @this, GraphSearchStep obj, Unit unitVar)
        {
            GraphSearchStep.Traversal traversal;
            GraphSearchStep.Traversal value;
            int result;
            int left, right;
            if (@this is GraphSearchStep.Traversal)
            {
                traversal = (GraphSearchStep.Traversal)@this;
                value = (GraphSearchStep.Traversal)obj;
                left = traversal._sourceNode;
                right = value._sourceNode;
                // The 1-or-0 difference avoids subtraction overflow; sourceNode 3 against 1 gives
                // 1 - 0 = 1, which returns at once.
                result = ((left > right) ? 1 : 0) - ((left < right) ? 1 : 0);
                if (result < 0)
                {
                    return result;
                }
                if (result > 0)
                {
                    return result;
                }
                left = traversal._targetNode;
                right = value._targetNode;
                result = ((left > right) ? 1 : 0) - ((left < right) ? 1 : 0);
                if (result < 0)
                {
                    return result;
                }
                if (result > 0)
                {
                    return result;
                }
                // Reached only when both source and target nodes tie, so depth is the last
                // tie-breaker, and equal depths make the steps compare as 0.
                left = traversal._depth;
                right = value._depth;
                return (((left > right) ? 1 : 0) - ((left < right) ? 1 : 0));
            }
            // Every GraphSearchStep that is not a Traversal is cast to FrontierNode here.
            GraphSearchStep.FrontierNode frontierNode = (GraphSearchStep.FrontierNode)@this;
            GraphSearchStep.FrontierNode frontierNode2 = (GraphSearchStep.FrontierNode)obj;
            left = frontierNode._node;
            right = frontierNode2._node;
            result = ((left > right) ? 1 : 0) - ((left < right) ? 1 : 0);
            if (result < 0)
            {
                return result;
            }
            if (result > 0)
            {
                return result;
            }
            // _count decides only between frontier entries for the same _node; for _node 6 and 6
            // with _count 2 against 5, the result is 0 - 1 = -1.
            left = frontierNode._count;
            right = frontierNode2._count;
            return (((left > right) ? 1 : 0) - ((left < right) ? 1 : 0));
        }
        /// <summary>
        /// Same keys and order as CompareSearchSteps, so a change to one ordering has to be
        /// mirrored here or the two will disagree.
        /// </summary>
        internal static int CompareSearchStepsOrdinal(GraphSearchStep @this, GraphSearchStep objTemp, Unit unitVar)
        {
            GraphSearchStep.Traversal traversal;
            GraphSearchStep.Traversal value;
            int result;
            int left, right;
            if (@this is GraphSearchStep.Traversal)
            {
                traversal = (GraphSearchStep.Traversal)@this;
                value = (GraphSearchStep.Traversal)objTemp;
                left = traversal._sourceNode;
                right = value._sourceNode;
                result = ((left > right) ? 1 : 0) - ((left < right) ? 1 : 0);
                if (result < 0)
                {
                    return result;
                }
                if (result > 0)
                {
                    return result;
                }
                left = traversal._targetNode;
                right = value._targetNode;
                result = ((left > right) ? 1 : 0) - ((left < right) ? 1 : 0);
                if (result < 0)
                {
                    return result;
                }
                if (result > 0)
                {
                    return result;
                }
                left = traversal._depth;
                right = value._depth;
                return (((left > right) ? 1 : 0) - ((left < right) ? 1 : 0));
            }
            GraphSearchStep.FrontierNode frontierNode = (GraphSearchStep.FrontierNode)@this;
            GraphSearchStep.FrontierNode frontierNode2 = (GraphSearchStep.FrontierNode)objTemp;
            left = frontierNode._node;
            right = frontierNode2._node;
            result = ((left > right) ? 1 : 0) - ((left < right) ? 1 : 0);
            if (result < 0)
            {
                return result;
            }
            if (result > 0)
            {
                return result;
            }
            left = frontierNode._count;
            right = frontierNode2._count;
            return (((left > right) ? 1 : 0) - ((left < right) ? 1 : 0));
        }
    }
}
