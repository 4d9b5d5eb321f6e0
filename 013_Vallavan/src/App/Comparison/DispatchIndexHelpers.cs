/*
 * Computes structural hash codes and equality checks for the table and page dispatch indexes, and
 * maps graph node labels to trigger or event values. The hash functions take each map's hash from
 * F# generic hashing under the caller's comparer and fold it into a running int in a fixed order.
 * Because of that fixed order, reordering or adding a line changes the hash of the same index.
 * Pages have two equality checks: one uses the supplied comparer, and the other uses F#
 * equivalence-relation equality with no comparer. The remaining members wrap LookupFunctions
 * classes as F# function values, so F# code can apply them like curried functions.
 */
using System.Collections;
using System.Collections.Frozen;
using GraphServerAsync;
using Microsoft.FSharp.Core;
using Vallavan.Graph;
using Vallavan.Index;
using Vallavan.Syntax;
using HashCompare = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare;

namespace App.Comparison;

/// <summary>
/// Holds no state of its own, so its members can be called in any order and from any caller.
/// </summary>
internal static class DispatchIndexHelpers
{
    /// <summary>
    /// Hashes seven TableDispatchIndex maps in the order written, starting with fieldEventMap and
    /// ending with initMap.
    /// </summary>
    internal static int GetTableDispatchHashCode(IEqualityComparer comp, TableDispatchIndex index, Unit unitVar)
    {
        var hash = 0;
        // Each step adds the map's hash to the old value shifted left 6 plus the old value shifted
        // right 2, then adds the constant. From hash 0 both shifts are 0, so the first step gives
        // -1640531527 + hash(fieldEventMap). The right shift on int keeps the sign of negative
        // values.
        hash = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic(comp, index.fieldEventMap) + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic(comp, index.eventMap) + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic(comp, index.fieldValidationMap) + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic(comp, index.manipulationMap) + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic(comp, index.renameMap) + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic(comp, index.readMap) + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic(comp, index.initMap) + ((hash << 6) + (hash >> 2)));
        return hash;
    }

    /// <summary>
    /// Returns ValueSome only for the two database validate-event dispatch labels. Any other
    /// NodeLabel gives ValueNone, a struct option that needs no allocation.
    /// </summary>
    internal static FSharpValueOption<DatabaseTriggerEvent> TryGetDatabaseTriggerEvent(NodeLabel label)
    {
        switch (label)
        {
            case NodeLabel.OnBeforeValidateDatabaseEventDispatch:
                return FSharpValueOption<DatabaseTriggerEvent>.NewValueSome(DatabaseTriggerEvent.OnBeforeValidateEvent);
            case NodeLabel.OnAfterValidateDatabaseEventDispatch:
                return FSharpValueOption<DatabaseTriggerEvent>.NewValueSome(DatabaseTriggerEvent.OnAfterValidateEvent);
            default:
                return FSharpValueOption<DatabaseTriggerEvent>.ValueNone;
        }
    }

    /// <summary>
    /// Uses the same mixing as the table version, over thirteen page maps from FieldEventMap to
    /// RunMap. The comparer is passed into every map's hash, so element hashing follows the
    /// caller's mode.
    /// </summary>
    internal static int GetPageDispatchHashCode(IEqualityComparer comp, PageDispatchIndex index, Unit unitVar)
    {
        var hash = 0;
        hash = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic(comp, index.FieldEventMap) + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic(comp, index.EventMap) + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic(comp, index.ActionMap) + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic(comp, index.FieldValidationMap) + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic(comp, index.FieldDrillDownMap) + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic(comp, index.FieldLookupMap) + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic(comp, index.AfterGetRecordMap) + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic(comp, index.NewRecordMap) + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic(comp, index.DeleteRecordMap) + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic(comp, index.ModifyRecordMap) + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic(comp, index.InsertRecordMap) + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic(comp, index.ClosePageMap) + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic(comp, index.RunMap) + ((hash << 6) + (hash >> 2)));
        return hash;
    }

    /// <summary>
    /// Compares page maps pairwise with the given comparer, beginning with NewRecordMap. The
    /// &amp;&amp; chain stops at the first pair that differs, so later maps are never visited in
    /// that case.
    /// </summary>
    internal static bool ArePageDispatchesEqual(PageDispatchIndex index, PageDispatchIndex obj, IEqualityComparer comp, Unit unitVar) =>
        HashCompare.GenericEqualityWithComparerIntrinsic(comp, index.NewRecordMap, obj.NewRecordMap)
        && HashCompare.GenericEqualityWithComparerIntrinsic(comp, index.AfterGetRecordMap, obj.AfterGetRecordMap)
        && HashCompare.GenericEqualityWithComparerIntrinsic(comp, index.FieldLookupMap, obj.FieldLookupMap)
        && HashCompare.GenericEqualityWithComparerIntrinsic(comp, index.FieldDrillDownMap, obj.FieldDrillDownMap)
        && HashCompare.GenericEqualityWithComparerIntrinsic(comp, index.FieldValidationMap, obj.FieldValidationMap)
        && HashCompare.GenericEqualityWithComparerIntrinsic(comp, index.ActionMap, obj.ActionMap)
        && HashCompare.GenericEqualityWithComparerIntrinsic(comp, index.EventMap, obj.EventMap)
        && HashCompare.GenericEqualityWithComparerIntrinsic(comp, index.FieldEventMap, obj.FieldEventMap);

    /// <summary>
    /// Maps the four page dispatch labels to PageTriggerEvent: before and after validate, and
    /// before and after action. Every other label yields ValueNone.
    /// </summary>
    internal static FSharpValueOption<PageTriggerEvent> TryGetPageTriggerEvent(NodeLabel label)
    {
        switch (label)
        {
            case NodeLabel.OnBeforeValidatePageEventDispatch:
                return FSharpValueOption<PageTriggerEvent>.NewValueSome(PageTriggerEvent.OnBeforeValidateEvent);
            case NodeLabel.OnAfterValidatePageEventDispatch:
                return FSharpValueOption<PageTriggerEvent>.NewValueSome(PageTriggerEvent.OnAfterValidateEvent);
            case NodeLabel.OnBeforeActionEventDispatch:
                return FSharpValueOption<PageTriggerEvent>.NewValueSome(PageTriggerEvent.OnBeforeActionEvent);
            case NodeLabel.OnAfterActionEventDispatch:
                return FSharpValueOption<PageTriggerEvent>.NewValueSome(PageTriggerEvent.OnAfterActionEvent);
            default:
                return FSharpValueOption<PageTriggerEvent>.ValueNone;
        }
    }

    /// <summary>
    /// Wraps a NameLookupFunction that captures field and osym as an F# function. Applying it to a
    /// frozen dictionary keyed by DeclarationNameDispatchKey yields an int value option.
    /// </summary>
    internal static FSharpFunc<FrozenDictionary<DeclarationNameDispatchKey, int>, FSharpValueOption<int>> CreateFieldNameLookup(Identifier field, int osym) =>
        new LookupFunctions.NameLookupFunction(field, osym);

    /// <summary>
    /// Takes no comparer: each map pair goes through F# equality in its equivalence-relation mode.
    /// The chain starts with ModifyRecordMap and DeleteRecordMap, then checks the maps that
    /// ArePageDispatchesEqual also compares, and stops at the first mismatch.
    /// </summary>
    internal static bool ArePageDispatchesStrictlyEqual(PageDispatchIndex index, PageDispatchIndex obj, Unit unitVar) =>
        HashCompare.GenericEqualityERIntrinsic(index.ModifyRecordMap, obj.ModifyRecordMap)
        && HashCompare.GenericEqualityERIntrinsic(index.DeleteRecordMap, obj.DeleteRecordMap)
        && HashCompare.GenericEqualityERIntrinsic(index.NewRecordMap, obj.NewRecordMap)
        && HashCompare.GenericEqualityERIntrinsic(index.AfterGetRecordMap, obj.AfterGetRecordMap)
        && HashCompare.GenericEqualityERIntrinsic(index.FieldLookupMap, obj.FieldLookupMap)
        && HashCompare.GenericEqualityERIntrinsic(index.FieldDrillDownMap, obj.FieldDrillDownMap)
        && HashCompare.GenericEqualityERIntrinsic(index.FieldValidationMap, obj.FieldValidationMap)
        && HashCompare.GenericEqualityERIntrinsic(index.ActionMap, obj.ActionMap)
        && HashCompare.GenericEqualityERIntrinsic(index.EventMap, obj.EventMap)
        && HashCompare.GenericEqualityERIntrinsic(index.FieldEventMap, obj.FieldEventMap);

    /// <summary>
    /// Id-keyed counterpart of CreateFieldNameLookup, built on IdLookupFunction for dictionaries
    /// keyed by DeclarationIdDispatchKey.
    /// </summary>
    internal static FSharpFunc<FrozenDictionary<DeclarationIdDispatchKey, int>, FSharpValueOption<int>> CreateFieldIdLookup(Identifier field, int osym) =>
        new LookupFunctions.IdLookupFunction(field, osym);

    /// <summary>
    /// Unlike the other lookups, the returned function gives a reference FSharpOption rather than a
    /// value option. The dictionary passed in is captured by that function.
    /// </summary>
    internal static FSharpFunc<int, FSharpOption<int>> CreateIntOptionLookup(FrozenDictionary<int, int> dict) =>
        new LookupFunctions.SymbolLookupFunction(dict);

    /// <summary>
    /// Fixes the table first and returns a function from NodeLabel to an optional manipulation
    /// dispatch, so one function value serves many labels.
    /// </summary>
    internal static FSharpFunc<NodeLabel, FSharpValueOption<TableManipulationDispatch>> TryGetTableManipulationDispatch(int table) =>
        new LookupFunctions.TableManipulationMapper(table);

    /// <summary>
    /// Same shape as TryGetTableManipulationDispatch, but the function it returns yields an
    /// optional TableEvent.
    /// </summary>
    internal static FSharpFunc<NodeLabel, FSharpValueOption<TableEvent>> TryGetTableEvent(int table) =>
        new LookupFunctions.TableEventMapper(table);

    /// <summary>
    /// Page counterpart of TryGetTableEvent: the page is fixed first, and the returned function
    /// maps labels to an optional PageEvent.
    /// </summary>
    internal static FSharpFunc<NodeLabel, FSharpValueOption<PageEvent>> TryGetPageEvent(int page) =>
        new LookupFunctions.PageEventMapper(page);
}
