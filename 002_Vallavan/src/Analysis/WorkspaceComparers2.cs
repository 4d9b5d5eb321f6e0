using System.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Services.WorkspaceQuery;

namespace Analysis;

/// <summary>
/// Field-by-field comparison of two action nodes of the same case: a leaf by name (ordinal),
/// caption and source; a group by name (ordinal) and its nested items.
/// </summary>
internal static class WorkspaceComparers2
{
    internal static int CompareActionNode(ActionNode @this, ActionNode obj, Unit unitVar) =>
        CompareActionNodeWith(LanguagePrimitives.GenericComparer, @this, obj, unitVar);

    internal static int CompareActionNodeWith(IComparer comp, ActionNode @this, ActionNode obj, Unit unitVar)
    {
        if (@this is ActionNode.Leaf leaf)
        {
            var other = (ActionNode.Leaf)obj;
            int num = string.CompareOrdinal(leaf._name, other._name);
            if (num != 0)
                return num;
            num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, leaf._caption, other._caption);
            if (num != 0)
                return num;
            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, leaf._source, other._source);
        }
        var group = (ActionNode.Group)@this;
        var otherGroup = (ActionNode.Group)obj;
        int byName = string.CompareOrdinal(group._name, otherGroup._name);
        if (byName != 0)
            return byName;
        return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, group._items, otherGroup._items);
    }
}
