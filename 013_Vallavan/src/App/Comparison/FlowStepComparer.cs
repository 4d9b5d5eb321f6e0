/*
 * Orders FlowStep values field by field: nodeId first, then nextNodeId, then depthLevel, with
 * isCompleted as the last tie-breaker. Both methods return the first nonzero field comparison, so
 * a result of zero means all four fields match.
 */
using Microsoft.FSharp.Core;
using Vallavan.Graph.Procedural;

namespace App.Comparison;

internal static class FlowStepComparer
{
    internal static int CompareSteps(FlowStep @this, FlowStep obj, Unit unitVar)
    {
            // Later fields are consulted only when every earlier field ties.
            int num3 = @this.nodeId.CompareTo(obj.nodeId);
            if (num3 == 0)
            {
                num3 = @this.nextNodeId.CompareTo(obj.nextNodeId);
                if (num3 == 0)
                {
                    num3 = @this.depthLevel.CompareTo(obj.depthLevel);
                    if (num3 == 0)
                    {
                        // Booleans map to 1 or 0, so an incomplete step sorts before a completed
                        // one: false against true gives 0 - 1 = -1.
                        return (@this.isCompleted ? 1 : 0) - (obj.isCompleted ? 1 : 0);
                    }
                    else
                    {
                        return num3;
                    }
                }
                else
                {
                    return num3;
                }
            }
            else
            {
                return num3;
            }
        }

    internal static int EqualsSteps(FlowStep @this, object obj, FlowStep objTemp, Unit unitVar)
    {
            // A null obj returns 1, placing this step after the missing one; otherwise the fields
            // of objTemp, not obj, are compared.
            if ((FlowStep)obj != null){
                int num3 = @this.nodeId.CompareTo(objTemp.nodeId);
                if (num3 == 0)
                {
                    num3 = @this.nextNodeId.CompareTo(objTemp.nextNodeId);
                    if (num3 == 0)
                    {
                        num3 = @this.depthLevel.CompareTo(objTemp.depthLevel);
                        if (num3 == 0)
                        {
                            return (@this.isCompleted ? 1 : 0) - (objTemp.isCompleted ? 1 : 0);
                        }
                        else
                        {
                            return num3;
                        }
                    }
                    else
                    {
                        return num3;
                    }
                }
                else
                {
                    return num3;
                }}
            else
            {
                return 1;
            }
        }
}
