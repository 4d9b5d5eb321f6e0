using Microsoft.FSharp.Core;

namespace Vallavan.Graph;

/// <summary>
/// Groups predicates and lookups over NodeLabel. Each label set is spelled out in full, so a new
/// label belongs to no set until it is added by hand.
/// </summary>
public static class Typex_NodeLabel_Classification
{
    /// <summary>
    /// Only the addition and subtraction operators count as procedural scope labels; every other
    /// ProceduralNodeLabel yields false.
    /// </summary>
    public static bool IsProceduralScopeLabel(ProceduralNodeLabel label) => label is ProceduralNodeLabel.AdditionOperator
        or ProceduralNodeLabel.SubtractionOperator;

    public static NodeKind KindOf(NodeLabel label) => NodeKind.Of(label);

    /// <summary>
    /// Besides the Page* operations, this set also takes AlRunReport and AlRunXmlPort, but not
    /// AlExecuteReport or the XmlPort import and export labels.
    /// </summary>
    public static bool IsPageOperationLabel(NodeLabel label) => label is NodeLabel.RunPageDispatch or NodeLabel.ClosePageDispatch or
        NodeLabel.PageBrowse or NodeLabel.InsertRecordDispatch or NodeLabel.ModifyRecordDispatch or
        NodeLabel.DeleteRecordDispatch or NodeLabel.NewRecordDispatch or NodeLabel.PageLookupField or
        NodeLabel.PageDrillDown or NodeLabel.PageValidateField or NodeLabel.PageRunAction or
        NodeLabel.PageRunReport or NodeLabel.AlRunReport or NodeLabel.AlRunXmlPort;

    /// <summary>
    /// This is exactly the union of the table events in IsRecordMutationLabel and the page events
    /// in IsSubscriptionLabel, so the three lists must be edited together.
    /// </summary>
    public static bool IsRecordEventLabel(NodeLabel label) => label is NodeLabel.TableOnBeforeInsertEvent
        or NodeLabel.TableOnAfterInsertEvent or NodeLabel.TableOnBeforeModifyEvent
        or NodeLabel.TableOnAfterModifyEvent or NodeLabel.TableOnBeforeDeleteEvent
        or NodeLabel.TableOnAfterDeleteEvent or NodeLabel.TableOnBeforeRenameEvent
        or NodeLabel.TableOnAfterRenameEvent or NodeLabel.TableOnBeforeValidateEvent
        or NodeLabel.TableOnAfterValidateEvent or NodeLabel.PageOnOpenPageEvent
        or NodeLabel.PageOnClosePageEvent or NodeLabel.PageOnAfterGetCurrRecordEvent
        or NodeLabel.PageOnAfterGetRecordEvent or NodeLabel.PageOnNewRecordEvent
        or NodeLabel.PageOnInsertRecordEvent or NodeLabel.PageOnModifyRecordEvent
        or NodeLabel.PageOnDeleteRecordEvent or NodeLabel.PageOnQueryClosePageEvent
        or NodeLabel.PageOnBeforeValidateEvent or NodeLabel.PageOnAfterValidateEvent
        or NodeLabel.PageOnBeforeActionEvent or NodeLabel.PageOnAfterActionEvent;

    /// <summary>
    /// Holds the ten Table*Event labels, before and after each of insert, modify, delete, rename
    /// and validate. It checks the event label, not the AL access labels that RimdOperationOf maps.
    /// </summary>
    public static bool IsRecordMutationLabel(NodeLabel label) => label is NodeLabel.TableOnBeforeInsertEvent
        or NodeLabel.TableOnAfterInsertEvent or NodeLabel.TableOnBeforeModifyEvent
        or NodeLabel.TableOnAfterModifyEvent or NodeLabel.TableOnBeforeDeleteEvent
        or NodeLabel.TableOnAfterDeleteEvent or NodeLabel.TableOnBeforeRenameEvent
        or NodeLabel.TableOnAfterRenameEvent or NodeLabel.TableOnBeforeValidateEvent
        or NodeLabel.TableOnAfterValidateEvent;

    /// <summary>
    /// Holds only the Page*Event labels, which are the page half of IsRecordEventLabel.
    /// </summary>
    public static bool IsSubscriptionLabel(NodeLabel label) => label is NodeLabel.PageOnOpenPageEvent
        or NodeLabel.PageOnClosePageEvent or NodeLabel.PageOnAfterGetCurrRecordEvent
        or NodeLabel.PageOnAfterGetRecordEvent or NodeLabel.PageOnNewRecordEvent
        or NodeLabel.PageOnInsertRecordEvent or NodeLabel.PageOnModifyRecordEvent
        or NodeLabel.PageOnDeleteRecordEvent or NodeLabel.PageOnQueryClosePageEvent
        or NodeLabel.PageOnBeforeValidateEvent or NodeLabel.PageOnAfterValidateEvent
        or NodeLabel.PageOnBeforeActionEvent or NodeLabel.PageOnAfterActionEvent;

    /// <summary>
    /// True for read, insert, modify and delete accesses, false for a rename statement and for
    /// labels with no operation.
    /// </summary>
    public static bool IsNonRenameRimdAccess(NodeLabel label)
    {
        var operation = RimdOperationOf(label);
        // Item is read only after IsValueSome is checked, so it is never touched on ValueNone.
        return operation.IsValueSome && !operation.Item.Equals(RimdPlus.Rename);
    }

    public static bool HasRimdOperation(NodeLabel label) => RimdOperationOf(label).IsValueSome;

    /// <summary>
    /// Maps an access label to its operation. The plain, bypass-trigger and maybe forms of insert,
    /// modify and delete all share one operation, and their trigger certainty comes from
    /// CertaintyOf. Every other label yields ValueNone.
    /// </summary>
    public static FSharpValueOption<RimdPlus> RimdOperationOf(NodeLabel label) => label switch
    {
        NodeLabel.AlReadRecord => FSharpValueOption<RimdPlus>.NewValueSome(RimdPlus.Read),
        NodeLabel.AlInsertRecord or NodeLabel.AlInsertRecordBypassTrigger or NodeLabel.AlMaybeInsertRecord => FSharpValueOption<RimdPlus>.NewValueSome(RimdPlus.Insert),
        NodeLabel.AlModifyRecord or NodeLabel.AlModifyRecordBypassTrigger or NodeLabel.AlMaybeModifyRecord => FSharpValueOption<RimdPlus>.NewValueSome(RimdPlus.Modify),
        NodeLabel.AlDeleteRecord or NodeLabel.AlDeleteRecordBypassTrigger or NodeLabel.AlMaybeDeleteRecord => FSharpValueOption<RimdPlus>.NewValueSome(RimdPlus.Delete),
        NodeLabel.RenameRecordTriggerStatement => FSharpValueOption<RimdPlus>.NewValueSome(RimdPlus.Rename),
        _ => FSharpValueOption<RimdPlus>.ValueNone
    };

    /// <summary>
    /// States whether the access runs the table trigger: True for the plain form, False for the
    /// bypass form, Maybe for the maybe form. AlReadRecord and RenameRecordTriggerStatement have an
    /// operation but no certainty, so they yield ValueNone.
    /// </summary>
    public static FSharpValueOption<Certainty> CertaintyOf(NodeLabel label) => label switch
    {
        NodeLabel.AlInsertRecord or NodeLabel.AlModifyRecord or NodeLabel.AlDeleteRecord => FSharpValueOption<Certainty>.NewValueSome(Certainty.True),
        NodeLabel.AlInsertRecordBypassTrigger or NodeLabel.AlModifyRecordBypassTrigger or
            NodeLabel.AlDeleteRecordBypassTrigger => FSharpValueOption<Certainty>.NewValueSome(Certainty.False),
        NodeLabel.AlMaybeInsertRecord or NodeLabel.AlMaybeModifyRecord or NodeLabel.AlMaybeDeleteRecord => FSharpValueOption<Certainty>.NewValueSome(Certainty.Maybe),
        _ => FSharpValueOption<Certainty>.ValueNone
    };

    /// <summary>
    /// Gives readable text for a label. Any label not listed returns null, so callers must handle
    /// null. PageValidateField and AlValidateRecordField both read "Validate field", so this text
    /// cannot tell them apart.
    /// </summary>
    public static string DescriptionOf(NodeLabel label) => label switch
    {
        NodeLabel.RunPageDispatch => "Run page",
        NodeLabel.ClosePageDispatch => "Closing page",
        NodeLabel.PageBrowse => "Browsing page with source " + "table",
        NodeLabel.InsertRecordDispatch => "Insert new record in page",
        NodeLabel.ModifyRecordDispatch => "Modify record in page",
        NodeLabel.DeleteRecordDispatch => "Delete record in page",
        NodeLabel.NewRecordDispatch => "Create new record in page",
        NodeLabel.PageLookupField => "Lookup field value",
        NodeLabel.PageDrillDown => "Drill-down field",
        NodeLabel.PageValidateField => "Validate field",
        NodeLabel.PageRunAction => "Run action",
        NodeLabel.PageRunReport => "Run report or XmlPort request page",
        NodeLabel.AlRunReport => "Run report",
        NodeLabel.AlExecuteReport => "Execute report",
        NodeLabel.AlRunXmlPort => "Run XmlPort",
        NodeLabel.AlImportXmlPort => "Import XmlPort",
        NodeLabel.AlExportXmlPort => "Export XmlPort",
        NodeLabel.AlValidateXmlPortField => "Validate XmlPort field",
        NodeLabel.AlReadAllColumnsFromQuery => "Read all columns from query",
        NodeLabel.AlExecuteQuery => "Execute query",
        NodeLabel.AlOpenQuery => "Open query",
        NodeLabel.AlRunQuery => "Run query",
        NodeLabel.AlRunCodeunit => "Run codeunit",
        NodeLabel.TableOnBeforeInsertEvent => "On before insert record event",
        NodeLabel.TableOnAfterInsertEvent => "On after insert record event",
        NodeLabel.TableOnBeforeModifyEvent => "On before modify record event",
        NodeLabel.TableOnAfterModifyEvent => "On after modify record event",
        NodeLabel.TableOnBeforeDeleteEvent => "On before delete record event",
        NodeLabel.TableOnAfterDeleteEvent => "On after delete record event",
        NodeLabel.TableOnBeforeRenameEvent => "On before rename record event",
        NodeLabel.TableOnAfterRenameEvent => "On after rename record event",
        NodeLabel.TableOnBeforeValidateEvent => "On before validate table field event",
        NodeLabel.TableOnAfterValidateEvent => "On after validate table field event",
        NodeLabel.PageOnOpenPageEvent => "On open page event",
        NodeLabel.PageOnClosePageEvent => "On close page event",
        NodeLabel.PageOnAfterGetCurrRecordEvent => "On after get curr record event",
        NodeLabel.PageOnAfterGetRecordEvent => "On after get record event",
        NodeLabel.PageOnNewRecordEvent => "On new record event",
        NodeLabel.PageOnInsertRecordEvent => "On insert record event",
        NodeLabel.PageOnModifyRecordEvent => "On modify record event",
        NodeLabel.PageOnDeleteRecordEvent => "On delete record event",
        NodeLabel.PageOnQueryClosePageEvent => "On query close page event",
        NodeLabel.PageOnBeforeValidateEvent => "On before validate page field event",
        NodeLabel.PageOnAfterValidateEvent => "On after validate page field  event",
        NodeLabel.PageOnBeforeActionEvent => "On before action event",
        NodeLabel.PageOnAfterActionEvent => "On after action event",
        NodeLabel.AlInitRecord => "Init record",
        NodeLabel.AlReadRecord => "Read record",
        NodeLabel.AlInsertRecord => "Insert record (run trigger)",
        NodeLabel.AlInsertRecordBypassTrigger => "Insert record (do not run trigger)",
        NodeLabel.AlMaybeInsertRecord => "Insert record (maybe run trigger)",
        NodeLabel.AlModifyRecord => "Modify record (run trigger)",
        NodeLabel.AlModifyRecordBypassTrigger => "Modify record (do not run trigger)",
        NodeLabel.AlMaybeModifyRecord => "Modify record (maybe run trigger)",
        NodeLabel.AlDeleteRecord => "Delete record (run trigger)",
        NodeLabel.AlDeleteRecordBypassTrigger => "Delete record (do not run trigger)",
        NodeLabel.AlMaybeDeleteRecord => "Delete record (maybe run trigger)",
        NodeLabel.RenameRecordTriggerStatement => "Rename record",
        NodeLabel.AlValidateRecordField => "Validate field",
        _ => null
    };

    /// <summary>
    /// This set is separate from the record events above; no label appears in both.
    /// </summary>
    public static bool IsFieldEventLabel(NodeLabel label) => label is NodeLabel.TableFieldOnValidate or
        NodeLabel.TableFieldOnLookup or NodeLabel.PageFieldOnValidate or NodeLabel.PageFieldOnLookup or
        NodeLabel.PageFieldOnDrillDown or NodeLabel.PageFieldOnAssistEdit or NodeLabel.PageFieldOnAfterLookup or
        NodeLabel.PageFieldOnAfterDrillDown or NodeLabel.PageFieldOnControlAddIn or NodeLabel.ReportColumnOnValidate;
}
