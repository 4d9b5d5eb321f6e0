/*
 * Holds frozen lookup tables that map page and report triggers to integer entries, as two
 * immutable record types with structural equality, hashing and F# style printing. A page index
 * keeps seven int-keyed maps, four maps keyed by DeclarationNameDispatchKey and two keyed by page
 * events; a report index keeps three int-keyed maps and one name-keyed map. TryFindFieldLevelNode
 * is the only lookup shown: it turns a runtime node name into a NodeLabel, resolves the object
 * symbol to a single basis object through the workspace symbol index, then reads whichever map the
 * label selects. The maps are frozen, so the contents of a stored map cannot change once it is
 * built.
 */
using global::System;
using global::System.Collections;
using global::System.Collections.Frozen;
using global::System.Collections.Generic;
using global::System.Diagnostics;
using global::System.Diagnostics.CodeAnalysis;
using App.Comparison;
using Microsoft.FSharp.Core;
using Vallavan.Index;
using Vallavan.Index.Symbol;
using Vallavan.Syntax;

namespace Vallavan.Graph;

/// <summary>
/// F# record for a page's dispatch tables, with one map per trigger kind. Integer-keyed maps cover
/// object-level triggers, DeclarationNameDispatchKey maps cover field and action triggers, and the
/// two event maps are keyed by PageEvent and PageFieldEvent.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class PageDispatchIndex : IEquatable<PageDispatchIndex>, IStructuralEquatable
{
    /// <summary>
    /// Backing field for Run; the DebuggerBrowsable attribute hides it so the debugger shows the
    /// public property instead of listing each map twice.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FrozenDictionary<int, int> RunMap;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FrozenDictionary<int, int> ClosePageMap;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FrozenDictionary<int, int> InsertRecordMap;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FrozenDictionary<int, int> ModifyRecordMap;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FrozenDictionary<int, int> DeleteRecordMap;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FrozenDictionary<int, int> NewRecordMap;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FrozenDictionary<int, int> AfterGetRecordMap;

    /// <summary>
    /// The four name-keyed maps are what TryFindFieldLevelNode passes to CreateFieldNameLookup when
    /// the node label names a lookup, drill-down, validation or action dispatch.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FrozenDictionary<DeclarationNameDispatchKey, int> FieldLookupMap;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FrozenDictionary<DeclarationNameDispatchKey, int> FieldDrillDownMap;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FrozenDictionary<DeclarationNameDispatchKey, int> FieldValidationMap;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FrozenDictionary<DeclarationNameDispatchKey, int> ActionMap;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FrozenDictionary<PageEvent, int> EventMap;

    /// <summary>
    /// Keys combine a base object number, an upper-cased field or action name and a trigger event,
    /// built that way in TryFindFieldLevelNode; a key stored with a differently cased name would
    /// not be found.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FrozenDictionary<PageFieldEvent, int> FieldEventMap;

    /// <summary>
    /// The CompilationMapping index gives the record field order, 0 through 12 here, matching the
    /// constructor's parameter order and the order F# reflection and printing use.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public FrozenDictionary<int, int> Run
    {
        [DebuggerNonUserCode]
        get
        {
            return RunMap;
        }
    }

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public FrozenDictionary<int, int> ClosePage
    {
        [DebuggerNonUserCode]
        get
        {
            return ClosePageMap;
        }
    }

    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public FrozenDictionary<int, int> InsertRecord
    {
        [DebuggerNonUserCode]
        get
        {
            return InsertRecordMap;
        }
    }

    [CompilationMapping(SourceConstructFlags.Field, 3)]
    public FrozenDictionary<int, int> ModifyRecord
    {
        [DebuggerNonUserCode]
        get
        {
            return ModifyRecordMap;
        }
    }

    [CompilationMapping(SourceConstructFlags.Field, 4)]
    public FrozenDictionary<int, int> DeleteRecord
    {
        [DebuggerNonUserCode]
        get
        {
            return DeleteRecordMap;
        }
    }

    [CompilationMapping(SourceConstructFlags.Field, 5)]
    public FrozenDictionary<int, int> NewRecord
    {
        [DebuggerNonUserCode]
        get
        {
            return NewRecordMap;
        }
    }

    [CompilationMapping(SourceConstructFlags.Field, 6)]
    public FrozenDictionary<int, int> AfterGetRecord
    {
        [DebuggerNonUserCode]
        get
        {
            return AfterGetRecordMap;
        }
    }

    [CompilationMapping(SourceConstructFlags.Field, 7)]
    public FrozenDictionary<DeclarationNameDispatchKey, int> FieldLookup
    {
        [DebuggerNonUserCode]
        get
        {
            return FieldLookupMap;
        }
    }

    [CompilationMapping(SourceConstructFlags.Field, 8)]
    public FrozenDictionary<DeclarationNameDispatchKey, int> FieldDrillDown
    {
        [DebuggerNonUserCode]
        get
        {
            return FieldDrillDownMap;
        }
    }

    [CompilationMapping(SourceConstructFlags.Field, 9)]
    public FrozenDictionary<DeclarationNameDispatchKey, int> FieldValidation
    {
        [DebuggerNonUserCode]
        get
        {
            return FieldValidationMap;
        }
    }

    [CompilationMapping(SourceConstructFlags.Field, 10)]
    public FrozenDictionary<DeclarationNameDispatchKey, int> Action
    {
        [DebuggerNonUserCode]
        get
        {
            return ActionMap;
        }
    }

    [CompilationMapping(SourceConstructFlags.Field, 11)]
    public FrozenDictionary<PageEvent, int> Event
    {
        [DebuggerNonUserCode]
        get
        {
            return EventMap;
        }
    }

    [CompilationMapping(SourceConstructFlags.Field, 12)]
    public FrozenDictionary<PageFieldEvent, int> FieldEvent
    {
        [DebuggerNonUserCode]
        get
        {
            return FieldEventMap;
        }
    }

    /// <summary>
    /// Assigns each argument unchanged, with no null checks, so a null map is stored as given.
    /// DynamicDependency keeps every field and property of the type when the constructor is kept by
    /// the trimmer, which the reflection-based printing and equality need.
    /// </summary>
    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(PageDispatchIndex))]
    public PageDispatchIndex(FrozenDictionary<int, int> run, FrozenDictionary<int, int> closePage, FrozenDictionary<int, int> insertRecord, FrozenDictionary<int, int> modifyRecord, FrozenDictionary<int, int> deleteRecord, FrozenDictionary<int, int> newRecord, FrozenDictionary<int, int> afterGetRecord, FrozenDictionary<DeclarationNameDispatchKey, int> fieldLookup, FrozenDictionary<DeclarationNameDispatchKey, int> fieldDrillDown, FrozenDictionary<DeclarationNameDispatchKey, int> fieldValidation, FrozenDictionary<DeclarationNameDispatchKey, int> action, FrozenDictionary<PageEvent, int> @event, FrozenDictionary<PageFieldEvent, int> fieldEvent)
    {
        RunMap = run;
        ClosePageMap = closePage;
        InsertRecordMap = insertRecord;
        ModifyRecordMap = modifyRecord;
        DeleteRecordMap = deleteRecord;
        NewRecordMap = newRecord;
        AfterGetRecordMap = afterGetRecord;
        FieldLookupMap = fieldLookup;
        FieldDrillDownMap = fieldDrillDown;
        FieldValidationMap = fieldValidation;
        ActionMap = action;
        EventMap = @event;
        FieldEventMap = fieldEvent;
    }

    /// <summary>
    /// The "%+A" format prints the record structurally with field names, walking each map's
    /// entries.
    /// </summary>
    public override string ToString()
    {
        return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<PageDispatchIndex, string>, Unit, string, string, PageDispatchIndex>("%+A")).Invoke(this);
    }

    /// <summary>
    /// The whole hash comes from GetPageDispatchHashCode with the given comparer; keep it in step
    /// with the comparer-based Equals so equal indexes hash alike.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
        if (this != null)
        {
            return DispatchIndexHelpers.GetPageDispatchHashCode(comp, this, null);
        }

        return 0;
    }

    /// <summary>
    /// Uses F#'s generic equality comparer so the default hash agrees with the structural Equals
    /// overloads.
    /// </summary>
    public sealed override int GetHashCode()
    {
        return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// Compares Run, ClosePage, InsertRecord, ModifyRecord and DeleteRecord here with the supplied
    /// comparer and stops at the first mismatch; only when all five match is the rest of the
    /// comparison handed to ArePageDispatchesEqual.
    /// </summary>
    public bool Equals(PageDispatchIndex? obj, IEqualityComparer comp)
    {
        if (this != null)
        {
            if (obj != null)
            {
                if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FrozenDictionary<int, int>>(comp, RunMap, obj.RunMap))
                {
                    if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FrozenDictionary<int, int>>(comp, ClosePageMap, obj.ClosePageMap))
                    {
                        if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FrozenDictionary<int, int>>(comp, InsertRecordMap, obj.InsertRecordMap))
                        {
                            if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FrozenDictionary<int, int>>(comp, ModifyRecordMap, obj.ModifyRecordMap))
                            {
                                if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FrozenDictionary<int, int>>(comp, DeleteRecordMap, obj.DeleteRecordMap))
                                {
                                    return DispatchIndexHelpers.ArePageDispatchesEqual(this, obj, comp, null);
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

            return false;
        }

        return obj == null;
    }

    /// <summary>
    /// A null argument or one of another type returns false before the typed overload is reached.
    /// </summary>
    public bool Equals(object? obj, IEqualityComparer comp)
    {
        object obj2 = obj;
        PageDispatchIndex? obj3 = obj2 as PageDispatchIndex;

        if (obj3 != null)
        {
            return this.Equals(obj3, comp);
        }

        return false;
    }

    /// <summary>
    /// Returns ValueSome with a map's integer entry, or ValueNone when the node name is unknown,
    /// the object symbol does not resolve to exactly one basis object, the label matches neither a
    /// field map nor a trigger event, or the key is absent. For example, a name labelled
    /// FieldLookupDispatch with object symbol resolving to basis object 7 applies
    /// CreateFieldNameLookup(field, 7) to FieldLookupMap.
    /// </summary>
    public FSharpValueOption<int> TryFindFieldLevelNode(string runtimeNodeName, Identifier @field, int objectSymbol, WorkspaceSymbolIndex symbols)
    {
        // The runtime node name must first be known to the node label table; an unknown name ends
        // the lookup with ValueNone.
        FSharpOption<NodeLabel> fSharpOption = SemanticMeta.nodeLabels.bth.TryFind(runtimeNodeName);
        
        if (fSharpOption != null)
        {
            FSharpOption<NodeLabel> fSharpOption2 = fSharpOption;
            NodeLabel value = fSharpOption2.Value;
            // Lookups are keyed by the basis object, not by objectSymbol itself, so the symbol has
            // to resolve to exactly one basis object.
            FSharpValueOption<int> fSharpValueOption = symbols.TryExactlyOneBasisObject(objectSymbol);
            
            // For FSharpValueOption a Tag of 0 is ValueNone, so this branch runs only when a basis
            // object was found.
            if (fSharpValueOption.Tag != 0)
            {
                int value2 = fSharpValueOption.Item;
                FrozenDictionary<DeclarationNameDispatchKey, int> fieldMap;
                
                // The four field-map labels share one path and differ only in which map the name
                // lookup reads; any other label falls through to the trigger-event case.
                switch (value)
                {
                    case NodeLabel.FieldLookupDispatch:
                        fieldMap = FieldLookupMap;
                        return DispatchIndexHelpers.CreateFieldNameLookup(@field, value2).Invoke(fieldMap);
                    case NodeLabel.FieldDrillDownDispatch:
                        fieldMap = FieldDrillDownMap;
                        return DispatchIndexHelpers.CreateFieldNameLookup(@field, value2).Invoke(fieldMap);
                    case NodeLabel.PageFieldValidationDispatch:
                        fieldMap = FieldValidationMap;
                        return DispatchIndexHelpers.CreateFieldNameLookup(@field, value2).Invoke(fieldMap);
                    case NodeLabel.ActionDispatch:
                        fieldMap = ActionMap;
                        return DispatchIndexHelpers.CreateFieldNameLookup(@field, value2).Invoke(fieldMap);
                    default:
                        {
                            // Labels that are not field-map dispatches may still stand for a page
                            // trigger event; if not, the result is ValueNone.
                            FSharpValueOption<PageTriggerEvent> fSharpValueOption2 = DispatchIndexHelpers.TryGetPageTriggerEvent(value);
                            
                            // Tag 1 is ValueSome, so a trigger event was found for this label.
                            if (fSharpValueOption2.Tag == 1)
                            {
                                PageTriggerEvent item = fSharpValueOption2.Item;
                                // Page field events are keyed by base object number, the field's
                                // (or action's) upper-cased name and event together, as a table's field
                                // events are. An event for the same field on a different base object never matches.
                                PageFieldEvent key = new PageFieldEvent(value2, @field.Name.ToUpperInvariant(), item);
                                IReadOnlyDictionary<PageFieldEvent, int> fieldEvents = FieldEventMap;
                                // TryGetValue is turned into an F# option, where null stands for
                                // None, and the found value is then rewrapped as a value option
                                // for the caller.
                                FSharpOption<int>? fSharpOption3 = fieldEvents.TryGetValue(key, out int found) ? FSharpOption<int>.Some(found) : null;
                                
                                if (fSharpOption3 != null)
                                {
                                    FSharpOption<int> fSharpOption4 = fSharpOption3;
                                    return FSharpValueOption<int>.NewValueSome(fSharpOption4.Value);
                                }

                                // The key was absent from FieldEventMap.
                                return FSharpValueOption<int>.ValueNone;
                            }

                            return FSharpValueOption<int>.ValueNone;
                        }
                }
            }

            // The object symbol did not resolve to exactly one basis object.
            return FSharpValueOption<int>.ValueNone;
        }

        // The runtime node name has no node label.
        return FSharpValueOption<int>.ValueNone;
    }

    /// <summary>
    /// Default equality compares Run, ClosePage and InsertRecord inline with F#'s ER semantics,
    /// then hands the remaining comparison to ArePageDispatchesStrictlyEqual.
    /// </summary>
    public bool Equals(PageDispatchIndex? obj)
    {
        if (this != null)
        {
            if (obj != null)
            {
                if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FrozenDictionary<int, int>>(RunMap, obj.RunMap))
                {
                    if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FrozenDictionary<int, int>>(ClosePageMap, obj.ClosePageMap))
                    {
                        if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FrozenDictionary<int, int>>(InsertRecordMap, obj.InsertRecordMap))
                        {
                            return DispatchIndexHelpers.ArePageDispatchesStrictlyEqual(this, obj, null);
                        }

                        return false;
                    }

                    return false;
                }

                return false;
            }

            return false;
        }

        return obj == null;
    }

    /// <summary>
    /// Non-matching types and null give false; equal instances also hash alike through GetHashCode.
    /// </summary>
    public sealed override bool Equals(object? obj)
    {
        object obj2 = obj;
        PageDispatchIndex? obj3 = obj2 as PageDispatchIndex;

        if (obj3 != null)
        {
            return this.Equals(obj3);
        }

        return false;
    }
}

/// <summary>
/// F# record for a report's dispatch tables: three integer-keyed maps for run, request page and
/// execute triggers, and one DeclarationNameDispatchKey map for data items. Unlike the page index,
/// all of its equality and hashing is written out in full here.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class ReportDispatchIndex : IEquatable<ReportDispatchIndex>, IStructuralEquatable
{
    /// <summary>
    /// Backing field for Run, hidden from the debugger in favour of the property.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FrozenDictionary<int, int> RunMap;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FrozenDictionary<int, int> RequestPageMap;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FrozenDictionary<int, int> ExecuteMap;

    /// <summary>
    /// Name-keyed map for data items; it is the only non-integer key type in this record.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FrozenDictionary<DeclarationNameDispatchKey, int> DataItemMap;

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public FrozenDictionary<int, int> Run
    {
        [DebuggerNonUserCode]
        get
        {
            return RunMap;
        }
    }

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public FrozenDictionary<int, int> RequestPage
    {
        [DebuggerNonUserCode]
        get
        {
            return RequestPageMap;
        }
    }

    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public FrozenDictionary<int, int> Execute
    {
        [DebuggerNonUserCode]
        get
        {
            return ExecuteMap;
        }
    }

    [CompilationMapping(SourceConstructFlags.Field, 3)]
    public FrozenDictionary<DeclarationNameDispatchKey, int> DataItem
    {
        [DebuggerNonUserCode]
        get
        {
            return DataItemMap;
        }
    }

    /// <summary>
    /// Stores the four maps as given without null checks; DynamicDependency keeps the fields and
    /// properties for trimming-sensitive reflection.
    /// </summary>
    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ReportDispatchIndex))]
    public ReportDispatchIndex(FrozenDictionary<int, int> run, FrozenDictionary<int, int> requestPage, FrozenDictionary<int, int> execute, FrozenDictionary<DeclarationNameDispatchKey, int> dataItem)
    {
        RunMap = run;
        RequestPageMap = requestPage;
        ExecuteMap = execute;
        DataItemMap = dataItem;
    }

    /// <summary>
    /// Prints the record structurally with field names through F# "%+A" formatting.
    /// </summary>
    public override string ToString()
    {
        return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<ReportDispatchIndex, string>, Unit, string, string, ReportDispatchIndex>("%+A")).Invoke(this);
    }

    /// <summary>
    /// Folds the four map hashes into one value, each step adding a fixed constant, the next map's
    /// hash and the previous value shifted left 6 and right 2.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
        if (this != null)
        {
            int hashCode = 0;
            // Maps are folded in reverse declaration order, DataItem first and Run last, so which
            // map holds which entries affects the result. Starting from 0, a DataItem hash of 10
            // gives -1640531527 + 10 = -1640531517, which the next step shifts and adds in.
            hashCode = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FrozenDictionary<DeclarationNameDispatchKey, int>>(comp, DataItemMap) + ((hashCode << 6) + (hashCode >> 2)));
            hashCode = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FrozenDictionary<int, int>>(comp, ExecuteMap) + ((hashCode << 6) + (hashCode >> 2)));
            hashCode = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FrozenDictionary<int, int>>(comp, RequestPageMap) + ((hashCode << 6) + (hashCode >> 2)));
            hashCode = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FrozenDictionary<int, int>>(comp, RunMap) + ((hashCode << 6) + (hashCode >> 2)));
            // The final value after Run is folded in; the same comparer must be used as in the
            // comparer-based Equals so equal values hash alike.
            return hashCode;
        }

        return 0;
    }

    public sealed override int GetHashCode()
    {
        // Uses F#'s generic equality comparer to match the default structural Equals.
        return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// Compares Run, RequestPage, ExecuteMap and DataItem in declaration order with the supplied
    /// comparer, returning false at the first map that differs.
    /// </summary>
    public bool Equals(ReportDispatchIndex? obj, IEqualityComparer comp)
    {
        if (this != null)
        {
            if (obj != null)
            {
                if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FrozenDictionary<int, int>>(comp, RunMap, obj.RunMap))
                {
                    if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FrozenDictionary<int, int>>(comp, RequestPageMap, obj.RequestPageMap))
                    {
                        if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FrozenDictionary<int, int>>(comp, ExecuteMap, obj.ExecuteMap))
                        {
                            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FrozenDictionary<DeclarationNameDispatchKey, int>>(comp, DataItemMap, obj.DataItemMap);
                        }

                        return false;
                    }

                    return false;
                }

                return false;
            }

            return false;
        }

        return obj == null;
    }

    /// <summary>
    /// Null or a non-report argument yields false without calling the typed overload.
    /// </summary>
    public bool Equals(object? obj, IEqualityComparer comp)
    {
        object obj2 = obj;
        ReportDispatchIndex? obj3 = obj2 as ReportDispatchIndex;

        if (obj3 != null)
        {
            return this.Equals(obj3, comp);
        }

        return false;
    }

    /// <summary>
    /// Same field order as the comparer overload but with F#'s ER equality, which the default
    /// GetHashCode pairs with.
    /// </summary>
    public bool Equals(ReportDispatchIndex? obj)
    {
        if (this != null)
        {
            if (obj != null)
            {
                if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FrozenDictionary<int, int>>(RunMap, obj.RunMap))
                {
                    if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FrozenDictionary<int, int>>(RequestPageMap, obj.RequestPageMap))
                    {
                        if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FrozenDictionary<int, int>>(ExecuteMap, obj.ExecuteMap))
                        {
                            return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FrozenDictionary<DeclarationNameDispatchKey, int>>(DataItemMap, obj.DataItemMap);
                        }

                        return false;
                    }

                    return false;
                }

                return false;
            }

            return false;
        }

        return obj == null;
    }

    /// <summary>
    /// Falls back to false for null or other types; otherwise defers to the typed ER comparison.
    /// </summary>
    public sealed override bool Equals(object? obj)
    {
        object obj2 = obj;
        ReportDispatchIndex? obj3 = obj2 as ReportDispatchIndex;

        if (obj3 != null)
        {
            return this.Equals(obj3);
        }

        return false;
    }
}
