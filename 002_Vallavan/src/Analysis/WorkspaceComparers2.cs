/*
 * Compares action nodes and layout fields field by field and returns the first nonzero result.
 * Both action node cases compare their names ordinally first. After that, a leaf compares caption
 * and source, and a group compares its nested items, each through the supplied comparer. Layout
 * fields compare from the extension name through the field class. Two equality helpers test the
 * same fields: one uses F#'s ER equality, and the other uses a supplied comparer and starts later
 * in the field list. The overloads without a comparer pass F#'s generic comparer.
 */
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
            // obj is cast to the same case without a check, so passing a leaf and a group throws
            // InvalidCastException. The cases must already match when this is called.
            var other = (ActionNode.Leaf)obj;
            // The ordinal comparison does not depend on culture and may return any negative or
            // positive number, not only -1 or 1.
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
        // As for leaves, a group's name is compared ordinally before anything else.
        int byName = string.CompareOrdinal(group._name, otherGroup._name);
        if (byName != 0)
            return byName;
        // The nested items decide only when the two group names are equal.
        return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, group._items, otherGroup._items);
    }

    // The layout field fields after isFromExtension, in declaration order.
    internal static int CompareLayoutField(LayoutField @this, LayoutField obj, Unit unitVar) =>
        CompareLayoutFieldWith(LanguagePrimitives.GenericComparer, @this, obj, unitVar);

    internal static int CompareLayoutFieldWith(IComparer comp, LayoutField @this, LayoutField obj, Unit unitVar)
    {
        int num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, @this.extensionNameValue, obj.extensionNameValue);
        // The flags map to 0 and 1, so false sorts before true: false against true gives -1, and
        // true against false gives 1.
        if (num == 0) num = (@this.showMandatoryValue ? 1 : 0) - (obj.showMandatoryValue ? 1 : 0);
        if (num == 0) num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, @this.sourceValue, obj.sourceValue);
        if (num == 0) num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, @this.extensionMoveSourcesValue, obj.extensionMoveSourcesValue);
        if (num == 0) num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, @this.extensionMoveItemsValue, obj.extensionMoveItemsValue);
        if (num == 0) num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, @this.fieldClassValue, obj.fieldClassValue);
        return num;
    }

    // Equality of the fields the caller has not checked yet.
    internal static bool EqualLayoutFields(LayoutField @this, LayoutField obj, Unit unitVar) =>
        @this.isFromExtensionValue == obj.isFromExtensionValue
        && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(@this.extensionNameValue, obj.extensionNameValue)
        && @this.showMandatoryValue == obj.showMandatoryValue
        && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(@this.sourceValue, obj.sourceValue)
        && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(@this.extensionMoveSourcesValue, obj.extensionMoveSourcesValue)
        && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(@this.extensionMoveItemsValue, obj.extensionMoveItemsValue)
        && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(@this.fieldClassValue, obj.fieldClassValue);

    /// <summary>
    /// Unlike EqualLayoutFields, this starts at showMandatory and checks neither isFromExtension
    /// nor the extension name. A true result here says nothing about those two fields.
    /// </summary>
    internal static bool EqualLayoutFieldsWith(LayoutField @this, LayoutField obj, IEqualityComparer comp, Unit unitVar) =>
        @this.showMandatoryValue == obj.showMandatoryValue
        && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this.sourceValue, obj.sourceValue)
        && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this.extensionMoveSourcesValue, obj.extensionMoveSourcesValue)
        && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this.extensionMoveItemsValue, obj.extensionMoveItemsValue)
        && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this.fieldClassValue, obj.fieldClassValue);
}
