/*
 * Supplies the hashing and equality routines for the cases of ObjectIndexSearchResult<T>, a union
 * whose cases carry either one item or an item plus an (int, int) position. HashWithComparer
 * switches on the runtime case, seeds the hash with a per-case tag and folds in the payload
 * through MixHash, so the case itself takes part in the hash. EqualsWithComparer and
 * StructurallyEquals switch on the left operand's case and cast the right operand to that same
 * case, so a caller must establish that both values share a case before calling either. The first
 * delegates field equality to a supplied IEqualityComparer, while the second uses F#'s
 * equivalence-relation equality with no comparer. ListsEqual is a separate element-by-element walk
 * over two F# lists.
 */
using System.Collections;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Vallavan.Index.Symbol;
using HashCompare = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare;

namespace App.Comparison {
/// <summary>
/// Groups the per-case hashing and equality helpers as static methods; nothing here keeps state
/// between calls, so the methods can be called in any order.
/// </summary>
internal static class ObjectIndexSearchComparers {
/// <summary>
/// Offset added on every mix; changing it shifts every hash this class produces but has no effect
/// on any equality result.
/// </summary>
private const int HashSeed = -1640531527;

/// <summary>
/// Combines a running hash with one item's hash: the running value is shifted left 6 and
/// arithmetic-shifted right 2, the two are added, then itemHash and HashSeed are added, all
/// wrapping on overflow since C# int arithmetic is unchecked by default. Example: hash = 3 and
/// itemHash = 10 give 192 + 0 + 10 = 202, so the result is HashSeed + 202. Because the two
/// arguments are treated differently, MixHash(a, b) and MixHash(b, a) generally differ, so argument
/// order is part of the hash.
/// </summary>
private static int MixHash(int hash, int itemHash) {
    return HashSeed + (itemHash + ((hash << 6) + (hash >> 2)));
}

/// <summary>
/// Hashes any value through F#'s generic structural hashing, passing comp along so that nested
/// values which need a comparer use the one the caller supplied.
/// </summary>
private static int HashOf<TValue>(IEqualityComparer comp, TValue value) {
    return HashCompare.GenericHashWithComparerIntrinsic<TValue>(comp, value);
}

/// <summary>
/// Hash for a case with a single payload: the case tag serves as the starting hash and the item's
/// hash is mixed in once. Example: tag 2 with item hash h yields HashSeed + (h + 128), since 2
/// &lt;&lt; 6 is 128 and 2 &gt;&gt; 2 is 0.
/// </summary>
private static int HashSingle<TNode>(IEqualityComparer comp, int tag, TNode node) {
    return MixHash(tag, HashOf(comp, node));
}

/// <summary>
/// Hash for a case with a node and an (int, int) position: the position is mixed into the tag first
/// and the node second, so swapping the two steps would change every pair-case hash. The position
/// is hashed as a whole tuple rather than as two separate ints.
/// </summary>
private static int HashPair<TNode>(IEqualityComparer comp, int tag, TNode node, (int, int) position) {
    return MixHash(MixHash(tag, HashOf(comp, position)), HashOf(comp, node));
}

/// <summary>
/// Field equality under the caller's comparer; it pairs with HashOf, which takes the same comparer,
/// so EqualsWithComparer and HashWithComparer follow one notion of equality when given the same
/// comparer.
/// </summary>
private static bool EqualsWith<TValue>(IEqualityComparer comp, TValue left, TValue right) {
    return HashCompare.GenericEqualityWithComparerIntrinsic<TValue>(comp, left, right);
}

/// <summary>
/// Comparer-free equality using F#'s equivalence-relation semantics, under which a floating-point
/// NaN equals itself, unlike the partial-equivalence equality used in ListsEqual.
/// </summary>
private static bool StrictEquals<TValue>(TValue left, TValue right) {
    return HashCompare.GenericEqualityERIntrinsic<TValue>(left, right);
}

/// <summary>
/// Computes the hash of one union value by matching its runtime case and handing its fields to
/// HashSingle or HashPair with a fixed tag. Tags run 1 to 49 in case order, with ProcedureIndex
/// taking 0; a new case needs its own unused tag and a branch here and in both equality methods
/// ahead of the default branch, or it will reach the ProcedureIndex cast.
/// </summary>
internal static int HashWithComparer<T>(IEqualityComparer comp, ObjectIndexSearchResult<T> @this, Unit unitVar) {
switch (@this) {
// Pair cases pass item1 as the node and item2 as the position, so item2 in these cases is the
// (int, int) value that HashPair expects.
case ObjectIndexSearchResult<T>.EventIndex x:
    return HashPair(comp, 1, x.item1, x.item2);
case ObjectIndexSearchResult<T>.AnnotationIndex x:
    // Single-payload cases carry one field, item, and skip the position step entirely.
    return HashSingle(comp, 2, x.item);
// Tag numbers feed only the hash, not equality: reordering or reusing them changes hash values and
// can make different cases collide, but never changes which values compare equal.
case ObjectIndexSearchResult<T>.TypeDefinitionIndex x:
    return HashSingle(comp, 3, x.item);
case ObjectIndexSearchResult<T>.ReturnTypeIndex x:
    return HashSingle(comp, 4, x.item);
case ObjectIndexSearchResult<T>.VariableIndex x:
    return HashPair(comp, 5, x.item1, x.item2);
case ObjectIndexSearchResult<T>.ParameterIndex x:
    return HashSingle(comp, 6, x.item);
case ObjectIndexSearchResult<T>.PropertyIndex x:
    return HashPair(comp, 7, x.item1, x.item2);
case ObjectIndexSearchResult<T>.TriggerIndex x:
    return HashPair(comp, 8, x.item1, x.item2);
case ObjectIndexSearchResult<T>.NestedTriggerIndex x:
    return HashPair(comp, 9, x.item1, x.item2);
case ObjectIndexSearchResult<T>.NestedProcedureIndex x:
    return HashPair(comp, 10, x.item1, x.item2);
case ObjectIndexSearchResult<T>.NestedEventIndex x:
    return HashPair(comp, 11, x.item1, x.item2);
case ObjectIndexSearchResult<T>.FieldIndex x:
    return HashPair(comp, 12, x.item1, x.item2);
case ObjectIndexSearchResult<T>.ModifyFieldIndex x:
    return HashPair(comp, 13, x.item1, x.item2);
case ObjectIndexSearchResult<T>.SystemFieldIndex x:
    return HashSingle(comp, 14, x.item);
case ObjectIndexSearchResult<T>.FieldGroupIndex x:
    return HashPair(comp, 15, x.item1, x.item2);
case ObjectIndexSearchResult<T>.KeyIndex x:
    return HashPair(comp, 16, x.item1, x.item2);
case ObjectIndexSearchResult<T>.EnumValueIndex x:
    return HashPair(comp, 17, x.item1, x.item2);
case ObjectIndexSearchResult<T>.DotNetAssemblyIndex x:
    return HashSingle(comp, 18, x.item);
case ObjectIndexSearchResult<T>.DotNetTypeIndex x:
    return HashPair(comp, 19, x.item1, x.item2);
case ObjectIndexSearchResult<T>.ConcretePageControlIndex x:
    return HashSingle(comp, 20, x.item);
case ObjectIndexSearchResult<T>.PageControlIndex x:
    return HashPair(comp, 21, x.item1, x.item2);
case ObjectIndexSearchResult<T>.ConcreteModifyControlIndex x:
    return HashSingle(comp, 22, x.item);
case ObjectIndexSearchResult<T>.ModifyControlIndex x:
    return HashPair(comp, 23, x.item1, x.item2);
case ObjectIndexSearchResult<T>.ConcretePageActionIndex x:
    return HashSingle(comp, 24, x.item);
case ObjectIndexSearchResult<T>.PageActionIndex x:
    return HashPair(comp, 25, x.item1, x.item2);
case ObjectIndexSearchResult<T>.ConcreteModifyActionIndex x:
    return HashSingle(comp, 26, x.item);
case ObjectIndexSearchResult<T>.ModifyActionIndex x:
    return HashPair(comp, 27, x.item1, x.item2);
case ObjectIndexSearchResult<T>.PageViewIndex x:
    return HashPair(comp, 28, x.item1, x.item2);
case ObjectIndexSearchResult<T>.ModifyPageViewIndex x:
    return HashSingle(comp, 29, x.item);
case ObjectIndexSearchResult<T>.PageViewChangeIndex x:
    return HashPair(comp, 30, x.item1, x.item2);
case ObjectIndexSearchResult<T>.AnalysisViewIndex x:
    return HashPair(comp, 31, x.item1, x.item2);
case ObjectIndexSearchResult<T>.ModifyAnalysisViewIndex x:
    return HashPair(comp, 32, x.item1, x.item2);
case ObjectIndexSearchResult<T>.RequestPageIndex x:
    return HashPair(comp, 33, x.item1, x.item2);
case ObjectIndexSearchResult<T>.ReportExtensionRequestPageIndex x:
    return HashSingle(comp, 34, x.item);
case ObjectIndexSearchResult<T>.ReportDataItemIndex x:
    return HashPair(comp, 35, x.item1, x.item2);
case ObjectIndexSearchResult<T>.ConcreteModifyReportDataItemIndex x:
    return HashSingle(comp, 36, x.item);
case ObjectIndexSearchResult<T>.ModifyReportDataItemIndex x:
    return HashPair(comp, 37, x.item1, x.item2);
case ObjectIndexSearchResult<T>.ReportLayoutIndex x:
    return HashSingle(comp, 38, x.item);
case ObjectIndexSearchResult<T>.ReportLabelIndex x:
    return HashSingle(comp, 39, x.item);
case ObjectIndexSearchResult<T>.ReportColumnIndex x:
    return HashPair(comp, 40, x.item1, x.item2);
case ObjectIndexSearchResult<T>.QueryDataItemIndex x:
    return HashSingle(comp, 41, x.item);
case ObjectIndexSearchResult<T>.QueryColumnIndex x:
    return HashSingle(comp, 42, x.item);
case ObjectIndexSearchResult<T>.QueryFilterIndex x:
    return HashSingle(comp, 43, x.item);
case ObjectIndexSearchResult<T>.AbstractXmlPortNodeIndex x:
    return HashSingle(comp, 44, x.item);
case ObjectIndexSearchResult<T>.XmlPortTableElementIndex x:
    return HashPair(comp, 45, x.item1, x.item2);
case ObjectIndexSearchResult<T>.XmlPortTextElementIndex x:
    return HashPair(comp, 46, x.item1, x.item2);
case ObjectIndexSearchResult<T>.XmlPortFieldElementIndex x:
    return HashPair(comp, 47, x.item1, x.item2);
case ObjectIndexSearchResult<T>.XmlPortTextAttributeIndex x:
    return HashPair(comp, 48, x.item1, x.item2);
case ObjectIndexSearchResult<T>.XmlPortFieldAttributeIndex x:
    return HashPair(comp, 49, x.item1, x.item2);
// Any value not matched above is taken to be ProcedureIndex; the explicit cast throws
// InvalidCastException for any other case rather than hashing it under tag 0.
default: {
    var procedure = (ObjectIndexSearchResult<T>.ProcedureIndex) @this;
    // With tag 0 both shifts in the first MixHash contribute nothing, so the first step is simply
    // HashSeed plus the position hash, and the node is mixed into that.
    return HashPair(comp, 0, procedure.item1, procedure.item2);
}
}
}

internal static bool EqualsWithComparer<T>(ObjectIndexSearchResult<T> @this, ObjectIndexSearchResult<T> obj, IEqualityComparer comp, Unit unitVar) {
switch (@this) {
case ObjectIndexSearchResult<T>.EventIndex x: {
    // Example: with @this an EventIndex and obj a ParameterIndex, this cast throws
    // InvalidCastException rather than letting the method return false.
    var y = (ObjectIndexSearchResult<T>.EventIndex) obj;
    return EqualsWith(comp, x.item1, y.item1) && EqualsWith(comp, x.item2, y.item2);
}
case ObjectIndexSearchResult<T>.AnnotationIndex x: {
    // Single-payload cases compare only item, since there is no position to check.
    var y = (ObjectIndexSearchResult<T>.AnnotationIndex) obj;
    return EqualsWith(comp, x.item, y.item);
}
case ObjectIndexSearchResult<T>.TypeDefinitionIndex x: {
    var y = (ObjectIndexSearchResult<T>.TypeDefinitionIndex) obj;
    return EqualsWith(comp, x.item, y.item);
}
case ObjectIndexSearchResult<T>.ReturnTypeIndex x: {
    var y = (ObjectIndexSearchResult<T>.ReturnTypeIndex) obj;
    return EqualsWith(comp, x.item, y.item);
}
case ObjectIndexSearchResult<T>.VariableIndex x: {
    var y = (ObjectIndexSearchResult<T>.VariableIndex) obj;
    return EqualsWith(comp, x.item1, y.item1) && EqualsWith(comp, x.item2, y.item2);
}
case ObjectIndexSearchResult<T>.ParameterIndex x: {
    var y = (ObjectIndexSearchResult<T>.ParameterIndex) obj;
    return EqualsWith(comp, x.item, y.item);
}
case ObjectIndexSearchResult<T>.PropertyIndex x: {
    var y = (ObjectIndexSearchResult<T>.PropertyIndex) obj;
    return EqualsWith(comp, x.item1, y.item1) && EqualsWith(comp, x.item2, y.item2);
}
case ObjectIndexSearchResult<T>.TriggerIndex x: {
    var y = (ObjectIndexSearchResult<T>.TriggerIndex) obj;
    return EqualsWith(comp, x.item1, y.item1) && EqualsWith(comp, x.item2, y.item2);
}
case ObjectIndexSearchResult<T>.NestedTriggerIndex x: {
    var y = (ObjectIndexSearchResult<T>.NestedTriggerIndex) obj;
    return EqualsWith(comp, x.item1, y.item1) && EqualsWith(comp, x.item2, y.item2);
}
case ObjectIndexSearchResult<T>.NestedProcedureIndex x: {
    var y = (ObjectIndexSearchResult<T>.NestedProcedureIndex) obj;
    return EqualsWith(comp, x.item1, y.item1) && EqualsWith(comp, x.item2, y.item2);
}
case ObjectIndexSearchResult<T>.NestedEventIndex x: {
    var y = (ObjectIndexSearchResult<T>.NestedEventIndex) obj;
    return EqualsWith(comp, x.item1, y.item1) && EqualsWith(comp, x.item2, y.item2);
}
case ObjectIndexSearchResult<T>.FieldIndex x: {
    var y = (ObjectIndexSearchResult<T>.FieldIndex) obj;
    return EqualsWith(comp, x.item1, y.item1) && EqualsWith(comp, x.item2, y.item2);
}
case ObjectIndexSearchResult<T>.ModifyFieldIndex x: {
    var y = (ObjectIndexSearchResult<T>.ModifyFieldIndex) obj;
    return EqualsWith(comp, x.item1, y.item1) && EqualsWith(comp, x.item2, y.item2);
}
case ObjectIndexSearchResult<T>.SystemFieldIndex x: {
    var y = (ObjectIndexSearchResult<T>.SystemFieldIndex) obj;
    return EqualsWith(comp, x.item, y.item);
}
case ObjectIndexSearchResult<T>.FieldGroupIndex x: {
    var y = (ObjectIndexSearchResult<T>.FieldGroupIndex) obj;
    return EqualsWith(comp, x.item1, y.item1) && EqualsWith(comp, x.item2, y.item2);
}
case ObjectIndexSearchResult<T>.KeyIndex x: {
    var y = (ObjectIndexSearchResult<T>.KeyIndex) obj;
    return EqualsWith(comp, x.item1, y.item1) && EqualsWith(comp, x.item2, y.item2);
}
case ObjectIndexSearchResult<T>.EnumValueIndex x: {
    var y = (ObjectIndexSearchResult<T>.EnumValueIndex) obj;
    return EqualsWith(comp, x.item1, y.item1) && EqualsWith(comp, x.item2, y.item2);
}
case ObjectIndexSearchResult<T>.DotNetAssemblyIndex x: {
    var y = (ObjectIndexSearchResult<T>.DotNetAssemblyIndex) obj;
    return EqualsWith(comp, x.item, y.item);
}
case ObjectIndexSearchResult<T>.DotNetTypeIndex x: {
    var y = (ObjectIndexSearchResult<T>.DotNetTypeIndex) obj;
    return EqualsWith(comp, x.item1, y.item1) && EqualsWith(comp, x.item2, y.item2);
}
case ObjectIndexSearchResult<T>.ConcretePageControlIndex x: {
    var y = (ObjectIndexSearchResult<T>.ConcretePageControlIndex) obj;
    return EqualsWith(comp, x.item, y.item);
}
case ObjectIndexSearchResult<T>.PageControlIndex x: {
    var y = (ObjectIndexSearchResult<T>.PageControlIndex) obj;
    return EqualsWith(comp, x.item1, y.item1) && EqualsWith(comp, x.item2, y.item2);
}
case ObjectIndexSearchResult<T>.ConcreteModifyControlIndex x: {
    var y = (ObjectIndexSearchResult<T>.ConcreteModifyControlIndex) obj;
    return EqualsWith(comp, x.item, y.item);
}
case ObjectIndexSearchResult<T>.ModifyControlIndex x: {
    var y = (ObjectIndexSearchResult<T>.ModifyControlIndex) obj;
    return EqualsWith(comp, x.item1, y.item1) && EqualsWith(comp, x.item2, y.item2);
}
case ObjectIndexSearchResult<T>.ConcretePageActionIndex x: {
    var y = (ObjectIndexSearchResult<T>.ConcretePageActionIndex) obj;
    return EqualsWith(comp, x.item, y.item);
}
case ObjectIndexSearchResult<T>.PageActionIndex x: {
    var y = (ObjectIndexSearchResult<T>.PageActionIndex) obj;
    return EqualsWith(comp, x.item1, y.item1) && EqualsWith(comp, x.item2, y.item2);
}
case ObjectIndexSearchResult<T>.ConcreteModifyActionIndex x: {
    var y = (ObjectIndexSearchResult<T>.ConcreteModifyActionIndex) obj;
    return EqualsWith(comp, x.item, y.item);
}
case ObjectIndexSearchResult<T>.ModifyActionIndex x: {
    var y = (ObjectIndexSearchResult<T>.ModifyActionIndex) obj;
    return EqualsWith(comp, x.item1, y.item1) && EqualsWith(comp, x.item2, y.item2);
}
case ObjectIndexSearchResult<T>.PageViewIndex x: {
    var y = (ObjectIndexSearchResult<T>.PageViewIndex) obj;
    return EqualsWith(comp, x.item1, y.item1) && EqualsWith(comp, x.item2, y.item2);
}
case ObjectIndexSearchResult<T>.ModifyPageViewIndex x: {
    var y = (ObjectIndexSearchResult<T>.ModifyPageViewIndex) obj;
    return EqualsWith(comp, x.item, y.item);
}
case ObjectIndexSearchResult<T>.PageViewChangeIndex x: {
    var y = (ObjectIndexSearchResult<T>.PageViewChangeIndex) obj;
    return EqualsWith(comp, x.item1, y.item1) && EqualsWith(comp, x.item2, y.item2);
}
case ObjectIndexSearchResult<T>.AnalysisViewIndex x: {
    var y = (ObjectIndexSearchResult<T>.AnalysisViewIndex) obj;
    return EqualsWith(comp, x.item1, y.item1) && EqualsWith(comp, x.item2, y.item2);
}
case ObjectIndexSearchResult<T>.ModifyAnalysisViewIndex x: {
    var y = (ObjectIndexSearchResult<T>.ModifyAnalysisViewIndex) obj;
    return EqualsWith(comp, x.item1, y.item1) && EqualsWith(comp, x.item2, y.item2);
}
case ObjectIndexSearchResult<T>.RequestPageIndex x: {
    var y = (ObjectIndexSearchResult<T>.RequestPageIndex) obj;
    return EqualsWith(comp, x.item1, y.item1) && EqualsWith(comp, x.item2, y.item2);
}
case ObjectIndexSearchResult<T>.ReportExtensionRequestPageIndex x: {
    var y = (ObjectIndexSearchResult<T>.ReportExtensionRequestPageIndex) obj;
    return EqualsWith(comp, x.item, y.item);
}
case ObjectIndexSearchResult<T>.ReportDataItemIndex x: {
    var y = (ObjectIndexSearchResult<T>.ReportDataItemIndex) obj;
    return EqualsWith(comp, x.item1, y.item1) && EqualsWith(comp, x.item2, y.item2);
}
case ObjectIndexSearchResult<T>.ConcreteModifyReportDataItemIndex x: {
    var y = (ObjectIndexSearchResult<T>.ConcreteModifyReportDataItemIndex) obj;
    return EqualsWith(comp, x.item, y.item);
}
case ObjectIndexSearchResult<T>.ModifyReportDataItemIndex x: {
    var y = (ObjectIndexSearchResult<T>.ModifyReportDataItemIndex) obj;
    return EqualsWith(comp, x.item1, y.item1) && EqualsWith(comp, x.item2, y.item2);
}
case ObjectIndexSearchResult<T>.ReportLayoutIndex x: {
    var y = (ObjectIndexSearchResult<T>.ReportLayoutIndex) obj;
    return EqualsWith(comp, x.item, y.item);
}
case ObjectIndexSearchResult<T>.ReportLabelIndex x: {
    var y = (ObjectIndexSearchResult<T>.ReportLabelIndex) obj;
    return EqualsWith(comp, x.item, y.item);
}
case ObjectIndexSearchResult<T>.ReportColumnIndex x: {
    var y = (ObjectIndexSearchResult<T>.ReportColumnIndex) obj;
    return EqualsWith(comp, x.item1, y.item1) && EqualsWith(comp, x.item2, y.item2);
}
case ObjectIndexSearchResult<T>.QueryDataItemIndex x: {
    var y = (ObjectIndexSearchResult<T>.QueryDataItemIndex) obj;
    return EqualsWith(comp, x.item, y.item);
}
case ObjectIndexSearchResult<T>.QueryColumnIndex x: {
    var y = (ObjectIndexSearchResult<T>.QueryColumnIndex) obj;
    return EqualsWith(comp, x.item, y.item);
}
case ObjectIndexSearchResult<T>.QueryFilterIndex x: {
    var y = (ObjectIndexSearchResult<T>.QueryFilterIndex) obj;
    return EqualsWith(comp, x.item, y.item);
}
case ObjectIndexSearchResult<T>.AbstractXmlPortNodeIndex x: {
    var y = (ObjectIndexSearchResult<T>.AbstractXmlPortNodeIndex) obj;
    return EqualsWith(comp, x.item, y.item);
}
case ObjectIndexSearchResult<T>.XmlPortTableElementIndex x: {
    var y = (ObjectIndexSearchResult<T>.XmlPortTableElementIndex) obj;
    return EqualsWith(comp, x.item1, y.item1) && EqualsWith(comp, x.item2, y.item2);
}
case ObjectIndexSearchResult<T>.XmlPortTextElementIndex x: {
    var y = (ObjectIndexSearchResult<T>.XmlPortTextElementIndex) obj;
    return EqualsWith(comp, x.item1, y.item1) && EqualsWith(comp, x.item2, y.item2);
}
case ObjectIndexSearchResult<T>.XmlPortFieldElementIndex x: {
    var y = (ObjectIndexSearchResult<T>.XmlPortFieldElementIndex) obj;
    return EqualsWith(comp, x.item1, y.item1) && EqualsWith(comp, x.item2, y.item2);
}
case ObjectIndexSearchResult<T>.XmlPortTextAttributeIndex x: {
    var y = (ObjectIndexSearchResult<T>.XmlPortTextAttributeIndex) obj;
    return EqualsWith(comp, x.item1, y.item1) && EqualsWith(comp, x.item2, y.item2);
}
case ObjectIndexSearchResult<T>.XmlPortFieldAttributeIndex x: {
    var y = (ObjectIndexSearchResult<T>.XmlPortFieldAttributeIndex) obj;
    return EqualsWith(comp, x.item1, y.item1) && EqualsWith(comp, x.item2, y.item2);
}
// As in HashWithComparer, the fallthrough is reserved for ProcedureIndex, and both operands are
// cast here, so either one being another case throws.
default: {
    var x = (ObjectIndexSearchResult<T>.ProcedureIndex) @this;
    var y = (ObjectIndexSearchResult<T>.ProcedureIndex) obj;
    return EqualsWith(comp, x.item1, y.item1) && EqualsWith(comp, x.item2, y.item2);
}
}
}

/// <summary>
/// Compares two F# lists element by element with default generic equality and no comparer,
/// returning true only when both have the same length and equal heads at every position. Two empty
/// lists compare equal, and the walk stops at the first mismatch or length difference.
/// </summary>
internal static bool ListsEqual<T>(FSharpList<T> xs, FSharpList<T> ys) {
    // An F# list cell whose TailOrNull is null is the empty list, so this loop runs while xs still
    // holds an element.
    while (xs.TailOrNull != null) {
        // xs still has an element but ys has none, so ys is shorter and the lists cannot be equal.
        if (ys.TailOrNull == null) {
            return false;
        }
        // GenericEqualityIntrinsic uses F#'s partial-equivalence semantics, so a NaN element makes
        // the lists unequal even when both lists hold it at the same position.
        if (!HashCompare.GenericEqualityIntrinsic<T>(xs.HeadOrDefault, ys.HeadOrDefault)) {
            return false;
        }
        // Both cursors advance together; they are local parameter variables, so reassigning them
        // leaves the caller's lists as they were.
        xs = xs.TailOrNull;
        ys = ys.TailOrNull;
    }
    // xs is exhausted here, so the lists are equal only if ys is exhausted too. Example: [1; 2]
    // against [1; 2; 3] passes both head checks, leaves xs empty and ys holding 3, and returns
    // false.
    return ys.TailOrNull == null;
}

internal static bool StructurallyEquals<T>(ObjectIndexSearchResult<T> @this, ObjectIndexSearchResult<T> obj, Unit unitVar) {
switch (@this) {
// Pair cases again short-circuit: item2 is compared only when item1 already matched.
case ObjectIndexSearchResult<T>.EventIndex x: {
    var y = (ObjectIndexSearchResult<T>.EventIndex) obj;
    return StrictEquals(x.item1, y.item1) && StrictEquals(x.item2, y.item2);
}
case ObjectIndexSearchResult<T>.AnnotationIndex x: {
    var y = (ObjectIndexSearchResult<T>.AnnotationIndex) obj;
    // Single-payload cases reduce to one strict comparison of item.
    return StrictEquals(x.item, y.item);
}
case ObjectIndexSearchResult<T>.TypeDefinitionIndex x: {
    var y = (ObjectIndexSearchResult<T>.TypeDefinitionIndex) obj;
    return StrictEquals(x.item, y.item);
}
case ObjectIndexSearchResult<T>.ReturnTypeIndex x: {
    var y = (ObjectIndexSearchResult<T>.ReturnTypeIndex) obj;
    return StrictEquals(x.item, y.item);
}
case ObjectIndexSearchResult<T>.VariableIndex x: {
    var y = (ObjectIndexSearchResult<T>.VariableIndex) obj;
    return StrictEquals(x.item1, y.item1) && StrictEquals(x.item2, y.item2);
}
case ObjectIndexSearchResult<T>.ParameterIndex x: {
    var y = (ObjectIndexSearchResult<T>.ParameterIndex) obj;
    return StrictEquals(x.item, y.item);
}
case ObjectIndexSearchResult<T>.PropertyIndex x: {
    var y = (ObjectIndexSearchResult<T>.PropertyIndex) obj;
    return StrictEquals(x.item1, y.item1) && StrictEquals(x.item2, y.item2);
}
case ObjectIndexSearchResult<T>.TriggerIndex x: {
    var y = (ObjectIndexSearchResult<T>.TriggerIndex) obj;
    return StrictEquals(x.item1, y.item1) && StrictEquals(x.item2, y.item2);
}
case ObjectIndexSearchResult<T>.NestedTriggerIndex x: {
    var y = (ObjectIndexSearchResult<T>.NestedTriggerIndex) obj;
    return StrictEquals(x.item1, y.item1) && StrictEquals(x.item2, y.item2);
}
case ObjectIndexSearchResult<T>.NestedProcedureIndex x: {
    var y = (ObjectIndexSearchResult<T>.NestedProcedureIndex) obj;
    return StrictEquals(x.item1, y.item1) && StrictEquals(x.item2, y.item2);
}
case ObjectIndexSearchResult<T>.NestedEventIndex x: {
    var y = (ObjectIndexSearchResult<T>.NestedEventIndex) obj;
    return StrictEquals(x.item1, y.item1) && StrictEquals(x.item2, y.item2);
}
case ObjectIndexSearchResult<T>.FieldIndex x: {
    var y = (ObjectIndexSearchResult<T>.FieldIndex) obj;
    return StrictEquals(x.item1, y.item1) && StrictEquals(x.item2, y.item2);
}
case ObjectIndexSearchResult<T>.ModifyFieldIndex x: {
    var y = (ObjectIndexSearchResult<T>.ModifyFieldIndex) obj;
    return StrictEquals(x.item1, y.item1) && StrictEquals(x.item2, y.item2);
}
case ObjectIndexSearchResult<T>.SystemFieldIndex x: {
    var y = (ObjectIndexSearchResult<T>.SystemFieldIndex) obj;
    return StrictEquals(x.item, y.item);
}
case ObjectIndexSearchResult<T>.FieldGroupIndex x: {
    var y = (ObjectIndexSearchResult<T>.FieldGroupIndex) obj;
    return StrictEquals(x.item1, y.item1) && StrictEquals(x.item2, y.item2);
}
case ObjectIndexSearchResult<T>.KeyIndex x: {
    var y = (ObjectIndexSearchResult<T>.KeyIndex) obj;
    return StrictEquals(x.item1, y.item1) && StrictEquals(x.item2, y.item2);
}
case ObjectIndexSearchResult<T>.EnumValueIndex x: {
    var y = (ObjectIndexSearchResult<T>.EnumValueIndex) obj;
    return StrictEquals(x.item1, y.item1) && StrictEquals(x.item2, y.item2);
}
case ObjectIndexSearchResult<T>.DotNetAssemblyIndex x: {
    var y = (ObjectIndexSearchResult<T>.DotNetAssemblyIndex) obj;
    return StrictEquals(x.item, y.item);
}
case ObjectIndexSearchResult<T>.DotNetTypeIndex x: {
    var y = (ObjectIndexSearchResult<T>.DotNetTypeIndex) obj;
    return StrictEquals(x.item1, y.item1) && StrictEquals(x.item2, y.item2);
}
case ObjectIndexSearchResult<T>.ConcretePageControlIndex x: {
    var y = (ObjectIndexSearchResult<T>.ConcretePageControlIndex) obj;
    return StrictEquals(x.item, y.item);
}
case ObjectIndexSearchResult<T>.PageControlIndex x: {
    var y = (ObjectIndexSearchResult<T>.PageControlIndex) obj;
    return StrictEquals(x.item1, y.item1) && StrictEquals(x.item2, y.item2);
}
case ObjectIndexSearchResult<T>.ConcreteModifyControlIndex x: {
    var y = (ObjectIndexSearchResult<T>.ConcreteModifyControlIndex) obj;
    return StrictEquals(x.item, y.item);
}
case ObjectIndexSearchResult<T>.ModifyControlIndex x: {
    var y = (ObjectIndexSearchResult<T>.ModifyControlIndex) obj;
    return StrictEquals(x.item1, y.item1) && StrictEquals(x.item2, y.item2);
}
case ObjectIndexSearchResult<T>.ConcretePageActionIndex x: {
    var y = (ObjectIndexSearchResult<T>.ConcretePageActionIndex) obj;
    return StrictEquals(x.item, y.item);
}
case ObjectIndexSearchResult<T>.PageActionIndex x: {
    var y = (ObjectIndexSearchResult<T>.PageActionIndex) obj;
    return StrictEquals(x.item1, y.item1) && StrictEquals(x.item2, y.item2);
}
case ObjectIndexSearchResult<T>.ConcreteModifyActionIndex x: {
    var y = (ObjectIndexSearchResult<T>.ConcreteModifyActionIndex) obj;
    return StrictEquals(x.item, y.item);
}
case ObjectIndexSearchResult<T>.ModifyActionIndex x: {
    var y = (ObjectIndexSearchResult<T>.ModifyActionIndex) obj;
    return StrictEquals(x.item1, y.item1) && StrictEquals(x.item2, y.item2);
}
case ObjectIndexSearchResult<T>.PageViewIndex x: {
    var y = (ObjectIndexSearchResult<T>.PageViewIndex) obj;
    return StrictEquals(x.item1, y.item1) && StrictEquals(x.item2, y.item2);
}
case ObjectIndexSearchResult<T>.ModifyPageViewIndex x: {
    var y = (ObjectIndexSearchResult<T>.ModifyPageViewIndex) obj;
    return StrictEquals(x.item, y.item);
}
case ObjectIndexSearchResult<T>.PageViewChangeIndex x: {
    var y = (ObjectIndexSearchResult<T>.PageViewChangeIndex) obj;
    return StrictEquals(x.item1, y.item1) && StrictEquals(x.item2, y.item2);
}
case ObjectIndexSearchResult<T>.AnalysisViewIndex x: {
    var y = (ObjectIndexSearchResult<T>.AnalysisViewIndex) obj;
    return StrictEquals(x.item1, y.item1) && StrictEquals(x.item2, y.item2);
}
case ObjectIndexSearchResult<T>.ModifyAnalysisViewIndex x: {
    var y = (ObjectIndexSearchResult<T>.ModifyAnalysisViewIndex) obj;
    return StrictEquals(x.item1, y.item1) && StrictEquals(x.item2, y.item2);
}
case ObjectIndexSearchResult<T>.RequestPageIndex x: {
    var y = (ObjectIndexSearchResult<T>.RequestPageIndex) obj;
    return StrictEquals(x.item1, y.item1) && StrictEquals(x.item2, y.item2);
}
case ObjectIndexSearchResult<T>.ReportExtensionRequestPageIndex x: {
    var y = (ObjectIndexSearchResult<T>.ReportExtensionRequestPageIndex) obj;
    return StrictEquals(x.item, y.item);
}
case ObjectIndexSearchResult<T>.ReportDataItemIndex x: {
    var y = (ObjectIndexSearchResult<T>.ReportDataItemIndex) obj;
    return StrictEquals(x.item1, y.item1) && StrictEquals(x.item2, y.item2);
}
case ObjectIndexSearchResult<T>.ConcreteModifyReportDataItemIndex x: {
    var y = (ObjectIndexSearchResult<T>.ConcreteModifyReportDataItemIndex) obj;
    return StrictEquals(x.item, y.item);
}
case ObjectIndexSearchResult<T>.ModifyReportDataItemIndex x: {
    var y = (ObjectIndexSearchResult<T>.ModifyReportDataItemIndex) obj;
    return StrictEquals(x.item1, y.item1) && StrictEquals(x.item2, y.item2);
}
case ObjectIndexSearchResult<T>.ReportLayoutIndex x: {
    var y = (ObjectIndexSearchResult<T>.ReportLayoutIndex) obj;
    return StrictEquals(x.item, y.item);
}
case ObjectIndexSearchResult<T>.ReportLabelIndex x: {
    var y = (ObjectIndexSearchResult<T>.ReportLabelIndex) obj;
    return StrictEquals(x.item, y.item);
}
case ObjectIndexSearchResult<T>.ReportColumnIndex x: {
    var y = (ObjectIndexSearchResult<T>.ReportColumnIndex) obj;
    return StrictEquals(x.item1, y.item1) && StrictEquals(x.item2, y.item2);
}
case ObjectIndexSearchResult<T>.QueryDataItemIndex x: {
    var y = (ObjectIndexSearchResult<T>.QueryDataItemIndex) obj;
    return StrictEquals(x.item, y.item);
}
case ObjectIndexSearchResult<T>.QueryColumnIndex x: {
    var y = (ObjectIndexSearchResult<T>.QueryColumnIndex) obj;
    return StrictEquals(x.item, y.item);
}
case ObjectIndexSearchResult<T>.QueryFilterIndex x: {
    var y = (ObjectIndexSearchResult<T>.QueryFilterIndex) obj;
    return StrictEquals(x.item, y.item);
}
case ObjectIndexSearchResult<T>.AbstractXmlPortNodeIndex x: {
    var y = (ObjectIndexSearchResult<T>.AbstractXmlPortNodeIndex) obj;
    return StrictEquals(x.item, y.item);
}
case ObjectIndexSearchResult<T>.XmlPortTableElementIndex x: {
    var y = (ObjectIndexSearchResult<T>.XmlPortTableElementIndex) obj;
    return StrictEquals(x.item1, y.item1) && StrictEquals(x.item2, y.item2);
}
case ObjectIndexSearchResult<T>.XmlPortTextElementIndex x: {
    var y = (ObjectIndexSearchResult<T>.XmlPortTextElementIndex) obj;
    return StrictEquals(x.item1, y.item1) && StrictEquals(x.item2, y.item2);
}
case ObjectIndexSearchResult<T>.XmlPortFieldElementIndex x: {
    var y = (ObjectIndexSearchResult<T>.XmlPortFieldElementIndex) obj;
    return StrictEquals(x.item1, y.item1) && StrictEquals(x.item2, y.item2);
}
case ObjectIndexSearchResult<T>.XmlPortTextAttributeIndex x: {
    var y = (ObjectIndexSearchResult<T>.XmlPortTextAttributeIndex) obj;
    return StrictEquals(x.item1, y.item1) && StrictEquals(x.item2, y.item2);
}
case ObjectIndexSearchResult<T>.XmlPortFieldAttributeIndex x: {
    var y = (ObjectIndexSearchResult<T>.XmlPortFieldAttributeIndex) obj;
    return StrictEquals(x.item1, y.item1) && StrictEquals(x.item2, y.item2);
}
// Fallthrough for ProcedureIndex, reached by any case not matched above; both casts throw if
// either value is another case.
default: {
    var x = (ObjectIndexSearchResult<T>.ProcedureIndex) @this;
    var y = (ObjectIndexSearchResult<T>.ProcedureIndex) obj;
    return StrictEquals(x.item1, y.item1) && StrictEquals(x.item2, y.item2);
}
}
}
}
}
