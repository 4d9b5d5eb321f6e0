using Microsoft.FSharp.Core;

namespace Vallavan.Graph;

/// <summary>
/// Classifies node labels into groups: procedural scope, page operations, record events and their
/// two disjoint subsets, and Rimd record operations. Each membership test is a pattern match over a
/// fixed list of labels, so a new NodeLabel case belongs to no group until someone adds it to the
/// relevant lists. RimdOperationOf and CertaintyOf split each insert, modify or delete dispatch
/// label into an operation and a trigger certainty, and the Rimd predicates are built on
/// RimdOperationOf. DescriptionOf supplies display text for dispatch labels.
/// </summary>
public static class Typex_NodeLabel_Classification
{
    /// <summary>
    /// Only procedures and triggers count as procedural scope labels; every other
    /// ProceduralNodeLabel yields false.
    /// </summary>
    public static bool IsProceduralScopeLabel(ProceduralNodeLabel label) => label is ProceduralNodeLabel.Procedure
        or ProceduralNodeLabel.Trigger;

    /// <summary>
    /// Delegates to NodeKind.Of, so the kind comes from there and not from the label lists in this
    /// class.
    /// </summary>
    public static NodeKind KindOf(NodeLabel label) => NodeKind.Of(label);

    /// <summary>
    /// Covers thirteen page, report and XmlPort dispatch labels. ExecuteReportDispatch,
    /// ImportXmlPortDispatch, ExportXmlPortDispatch and XmlPortFieldValidationDispatch have
    /// descriptions below but are not in this set.
    /// </summary>
    public static bool IsPageOperationLabel(NodeLabel label) => label is NodeLabel.RunPageDispatch or NodeLabel.ClosePageDispatch or
        NodeLabel.InsertRecordDispatch or NodeLabel.ModifyRecordDispatch or
        NodeLabel.DeleteRecordDispatch or NodeLabel.NewRecordDispatch or NodeLabel.FieldLookupDispatch or
        NodeLabel.FieldDrillDownDispatch or NodeLabel.PageFieldValidationDispatch or NodeLabel.ActionDispatch or
        NodeLabel.RequestPageDispatch or NodeLabel.RunReportDispatch or NodeLabel.RunXmlPortDispatch;

    /// <summary>
    /// The union of IsRecordMutationLabel's ten table events and IsSubscriptionLabel's thirteen
    /// page events, 23 labels in all, written out in full. A label added to either subset must also
    /// be added here, or the union and the subsets will disagree.
    /// </summary>
    public static bool IsRecordEventLabel(NodeLabel label) => label is NodeLabel.OnBeforeInsertEventDispatch
        or NodeLabel.OnAfterInsertEventDispatch or NodeLabel.OnBeforeModifyEventDispatch
        or NodeLabel.OnAfterModifyEventDispatch or NodeLabel.OnBeforeDeleteEventDispatch
        or NodeLabel.OnAfterDeleteEventDispatch or NodeLabel.OnBeforeRenameEventDispatch
        or NodeLabel.OnAfterRenameEventDispatch or NodeLabel.OnBeforeValidateDatabaseEventDispatch
        or NodeLabel.OnAfterValidateDatabaseEventDispatch or NodeLabel.OnOpenPageEventDispatch
        or NodeLabel.OnClosePageEventDispatch or NodeLabel.OnAfterGetCurrRecordEventDispatch
        or NodeLabel.OnAfterGetRecordEventDispatch or NodeLabel.OnNewRecordEventDispatch
        or NodeLabel.OnInsertRecordEventDispatch or NodeLabel.OnModifyRecordEventDispatch
        or NodeLabel.OnDeleteRecordEventDispatch or NodeLabel.OnQueryClosePageEventDispatch
        or NodeLabel.OnBeforeValidatePageEventDispatch or NodeLabel.OnAfterValidatePageEventDispatch
        or NodeLabel.OnBeforeActionEventDispatch or NodeLabel.OnAfterActionEventDispatch;

    /// <summary>
    /// The ten table-level before and after events for insert, modify, delete, rename and database
    /// validation; each of them is also a record event label.
    /// </summary>
    public static bool IsRecordMutationLabel(NodeLabel label) => label is NodeLabel.OnBeforeInsertEventDispatch
        or NodeLabel.OnAfterInsertEventDispatch or NodeLabel.OnBeforeModifyEventDispatch
        or NodeLabel.OnAfterModifyEventDispatch or NodeLabel.OnBeforeDeleteEventDispatch
        or NodeLabel.OnAfterDeleteEventDispatch or NodeLabel.OnBeforeRenameEventDispatch
        or NodeLabel.OnAfterRenameEventDispatch or NodeLabel.OnBeforeValidateDatabaseEventDispatch
        or NodeLabel.OnAfterValidateDatabaseEventDispatch;

    /// <summary>
    /// The thirteen page-level events. None of them overlaps IsRecordMutationLabel, so every record
    /// event label satisfies exactly one of the two subset tests.
    /// </summary>
    public static bool IsSubscriptionLabel(NodeLabel label) => label is NodeLabel.OnOpenPageEventDispatch
        or NodeLabel.OnClosePageEventDispatch or NodeLabel.OnAfterGetCurrRecordEventDispatch
        or NodeLabel.OnAfterGetRecordEventDispatch or NodeLabel.OnNewRecordEventDispatch
        or NodeLabel.OnInsertRecordEventDispatch or NodeLabel.OnModifyRecordEventDispatch
        or NodeLabel.OnDeleteRecordEventDispatch or NodeLabel.OnQueryClosePageEventDispatch
        or NodeLabel.OnBeforeValidatePageEventDispatch or NodeLabel.OnAfterValidatePageEventDispatch
        or NodeLabel.OnBeforeActionEventDispatch or NodeLabel.OnAfterActionEventDispatch;

    /// <summary>
    /// ReadDispatch gives Some Read and so returns true, RenameDispatch gives Some Rename and so
    /// returns false, and InitDispatch gives ValueNone and so returns false.
    /// </summary>
    public static bool IsNonRenameRimdAccess(NodeLabel label)
    {
        var operation = RimdOperationOf(label);
        // The && short-circuits, so Item is read only when the option holds a value.
        return operation.IsValueSome && !operation.Item.Equals(RimdPlus.Rename);
    }

    /// <summary>
    /// True for exactly the eleven labels that RimdOperationOf maps: one read, three each for
    /// insert, modify and delete, and one rename.
    /// </summary>
    public static bool HasRimdOperation(NodeLabel label) => RimdOperationOf(label).IsValueSome;

    /// <summary>
    /// Folds the True, False and Maybe variants of each insert, modify and delete label into a
    /// single operation and drops the certainty, which CertaintyOf reports. For example,
    /// InsertMaybeDispatch gives Insert. InitDispatch and every non-record label give ValueNone.
    /// </summary>
    public static FSharpValueOption<RimdPlus> RimdOperationOf(NodeLabel label) => label switch
    {
        NodeLabel.ReadDispatch => FSharpValueOption<RimdPlus>.NewValueSome(RimdPlus.Read),
        NodeLabel.InsertTrueDispatch or NodeLabel.InsertFalseDispatch or NodeLabel.InsertMaybeDispatch => FSharpValueOption<RimdPlus>.NewValueSome(RimdPlus.Insert),
        NodeLabel.ModifyTrueDispatch or NodeLabel.ModifyFalseDispatch or NodeLabel.ModifyMaybeDispatch => FSharpValueOption<RimdPlus>.NewValueSome(RimdPlus.Modify),
        NodeLabel.DeleteTrueDispatch or NodeLabel.DeleteFalseDispatch or NodeLabel.DeleteMaybeDispatch => FSharpValueOption<RimdPlus>.NewValueSome(RimdPlus.Delete),
        NodeLabel.RenameDispatch => FSharpValueOption<RimdPlus>.NewValueSome(RimdPlus.Rename),
        _ => FSharpValueOption<RimdPlus>.ValueNone
    };

    /// <summary>
    /// The other half of that split: the nine insert, modify and delete variants give True, False
    /// or Maybe by suffix, matching the "run trigger", "do not run trigger" and "maybe run trigger"
    /// descriptions. ReadDispatch and RenameDispatch give ValueNone even though they have an
    /// operation.
    /// </summary>
    public static FSharpValueOption<Certainty> CertaintyOf(NodeLabel label) => label switch
    {
        NodeLabel.InsertTrueDispatch or NodeLabel.ModifyTrueDispatch or NodeLabel.DeleteTrueDispatch => FSharpValueOption<Certainty>.NewValueSome(Certainty.True),
        NodeLabel.InsertFalseDispatch or NodeLabel.ModifyFalseDispatch or
            NodeLabel.DeleteFalseDispatch => FSharpValueOption<Certainty>.NewValueSome(Certainty.False),
        NodeLabel.InsertMaybeDispatch or NodeLabel.ModifyMaybeDispatch or NodeLabel.DeleteMaybeDispatch => FSharpValueOption<Certainty>.NewValueSome(Certainty.Maybe),
        _ => FSharpValueOption<Certainty>.ValueNone
    };

    /// <summary>
    /// Returns display text for dispatch labels and null for any other label, so callers must
    /// handle null. The text is not unique: PageFieldValidationDispatch and
    /// TableFieldValidationDispatch both give "Validate field", so a label cannot be recovered from
    /// its text.
    /// </summary>
    public static string DescriptionOf(NodeLabel label) => label switch
    {
        NodeLabel.RunPageDispatch => "Run page",
        NodeLabel.ClosePageDispatch => "Closing page",
        NodeLabel.InsertRecordDispatch => "Insert new record in page",
        NodeLabel.ModifyRecordDispatch => "Modify record in page",
        NodeLabel.DeleteRecordDispatch => "Delete record in page",
        NodeLabel.NewRecordDispatch => "Create new record in page",
        NodeLabel.FieldLookupDispatch => "Lookup field value",
        NodeLabel.FieldDrillDownDispatch => "Drill-down field",
        NodeLabel.PageFieldValidationDispatch => "Validate field",
        NodeLabel.ActionDispatch => "Run action",
        NodeLabel.RequestPageDispatch => "Run report or XmlPort request page",
        NodeLabel.RunReportDispatch => "Run report",
        NodeLabel.ExecuteReportDispatch => "Execute report",
        NodeLabel.RunXmlPortDispatch => "Run XmlPort",
        NodeLabel.ImportXmlPortDispatch => "Import XmlPort",
        NodeLabel.ExportXmlPortDispatch => "Export XmlPort",
        NodeLabel.XmlPortFieldValidationDispatch => "Validate XmlPort field",
        NodeLabel.ReadQueryColumnsDispatch => "Read all columns from query",
        NodeLabel.ExecuteQueryDispatch => "Execute query",
        NodeLabel.OpenQueryDispatch => "Open query",
        NodeLabel.RunQueryDispatch => "Run query",
        NodeLabel.RunCodeunitDispatch => "Run codeunit",
        NodeLabel.OnBeforeInsertEventDispatch => "On before insert record event",
        NodeLabel.OnAfterInsertEventDispatch => "On after insert record event",
        NodeLabel.OnBeforeModifyEventDispatch => "On before modify record event",
        NodeLabel.OnAfterModifyEventDispatch => "On after modify record event",
        NodeLabel.OnBeforeDeleteEventDispatch => "On before delete record event",
        NodeLabel.OnAfterDeleteEventDispatch => "On after delete record event",
        NodeLabel.OnBeforeRenameEventDispatch => "On before rename record event",
        NodeLabel.OnAfterRenameEventDispatch => "On after rename record event",
        NodeLabel.OnBeforeValidateDatabaseEventDispatch => "On before validate table field event",
        NodeLabel.OnAfterValidateDatabaseEventDispatch => "On after validate table field event",
        NodeLabel.OnOpenPageEventDispatch => "On open page event",
        NodeLabel.OnClosePageEventDispatch => "On close page event",
        NodeLabel.OnAfterGetCurrRecordEventDispatch => "On after get curr record event",
        NodeLabel.OnAfterGetRecordEventDispatch => "On after get record event",
        NodeLabel.OnNewRecordEventDispatch => "On new record event",
        NodeLabel.OnInsertRecordEventDispatch => "On insert record event",
        NodeLabel.OnModifyRecordEventDispatch => "On modify record event",
        NodeLabel.OnDeleteRecordEventDispatch => "On delete record event",
        NodeLabel.OnQueryClosePageEventDispatch => "On query close page event",
        NodeLabel.OnBeforeValidatePageEventDispatch => "On before validate page field event",
        NodeLabel.OnAfterValidatePageEventDispatch => "On after validate page field  event",
        NodeLabel.OnBeforeActionEventDispatch => "On before action event",
        NodeLabel.OnAfterActionEventDispatch => "On after action event",
        NodeLabel.InitDispatch => "Init record",
        NodeLabel.ReadDispatch => "Read record",
        NodeLabel.InsertTrueDispatch => "Insert record (run trigger)",
        NodeLabel.InsertFalseDispatch => "Insert record (do not run trigger)",
        NodeLabel.InsertMaybeDispatch => "Insert record (maybe run trigger)",
        NodeLabel.ModifyTrueDispatch => "Modify record (run trigger)",
        NodeLabel.ModifyFalseDispatch => "Modify record (do not run trigger)",
        NodeLabel.ModifyMaybeDispatch => "Modify record (maybe run trigger)",
        NodeLabel.DeleteTrueDispatch => "Delete record (run trigger)",
        NodeLabel.DeleteFalseDispatch => "Delete record (do not run trigger)",
        NodeLabel.DeleteMaybeDispatch => "Delete record (maybe run trigger)",
        NodeLabel.RenameDispatch => "Rename record",
        NodeLabel.TableFieldValidationDispatch => "Validate field",
        _ => null
    };

    /// <summary>The record operation a node label performs, as RimdOperationOf.</summary>
    public static FSharpValueOption<RimdPlus> RecordOperationOf(NodeLabel label) => RimdOperationOf(label);
}
