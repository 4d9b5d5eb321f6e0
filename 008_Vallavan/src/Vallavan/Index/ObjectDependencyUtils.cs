/*
 * Converts between trigger events and the dependency kinds used in the object dependency graph,
 * and renders kinds as text. Database and page trigger events map forward to subscription kinds,
 * and a missing event becomes the catch-all AnyEventSubscription. The reverse mappings cover only
 * the kinds that a field-level trigger can carry. objectDependencyTypesWithCatchAll adds catch-all
 * kinds to a flag set whenever a matching specific kind is present. Values outside a mapping raise
 * an exception instead of falling back to a default.
 */
using Microsoft.FSharp.Core;
using Vallavan.Basis;
using System;

namespace Vallavan.Index;

public static class ObjectDependencyUtils
{
    /// <summary>
    /// Maps an optional database trigger event to its subscription kind. ValueNone means no
    /// particular event was named, so it maps to AnyEventSubscription. Example: OnAfterRenameEvent
    /// gives OnAfterRenameEventSubscription.
    /// </summary>
    public static ObjectDependencyKind databaseTriggerEventOptionToObjectDependencyType(FSharpValueOption<DatabaseTriggerEvent> triggerEventOption)
    {
        if (triggerEventOption.IsNone)
        {
            return ObjectDependencyKind.AnyEventSubscription;
        }
        else if (triggerEventOption.Value == DatabaseTriggerEvent.OnBeforeInsertEvent)
        {
            return ObjectDependencyKind.OnBeforeInsertEventSubscription;
        }
        else if (triggerEventOption.Value == DatabaseTriggerEvent.OnBeforeModifyEvent)
        {
            return ObjectDependencyKind.OnBeforeModifyEventSubscription;
        }
        else if (triggerEventOption.Value == DatabaseTriggerEvent.OnBeforeDeleteEvent)
        {
            return ObjectDependencyKind.OnBeforeDeleteEventSubscription;
        }
        else if (triggerEventOption.Value == DatabaseTriggerEvent.OnBeforeRenameEvent)
        {
            return ObjectDependencyKind.OnBeforeRenameEventSubscription;
        }
        else if (triggerEventOption.Value == DatabaseTriggerEvent.OnBeforeValidateEvent)
        {
            return ObjectDependencyKind.OnBeforeValidateEventSubscription;
        }
        else if (triggerEventOption.Value == DatabaseTriggerEvent.OnAfterInsertEvent)
        {
            return ObjectDependencyKind.OnAfterInsertEventSubscription;
        }
        else if (triggerEventOption.Value == DatabaseTriggerEvent.OnAfterModifyEvent)
        {
            return ObjectDependencyKind.OnAfterModifyEventSubscription;
        }
        else if (triggerEventOption.Value == DatabaseTriggerEvent.OnAfterDeleteEvent)
        {
            return ObjectDependencyKind.OnAfterDeleteEventSubscription;
        }
        else if (triggerEventOption.Value == DatabaseTriggerEvent.OnAfterRenameEvent)
        {
            return ObjectDependencyKind.OnAfterRenameEventSubscription;
        }
        else if (triggerEventOption.Value == DatabaseTriggerEvent.OnAfterValidateEvent)
        {
            return ObjectDependencyKind.OnAfterValidateEventSubscription;
        }
        else
        {
            // Any event value not listed above throws MatchFailureException, so a new
            // DatabaseTriggerEvent member needs its own branch here.
            throw new MatchFailureException("C:\\workspace\\repos\\vallavan-prism\\PrismForAL\\src\\Index\\ObjectGraphDependency.fs", 115, 14);
        }
    }

    /// <summary>
    /// Reverses the mapping only for the two validate kinds, the ones a table field trigger can
    /// produce. Every other kind, including database ones such as OnBeforeInsertEventSubscription,
    /// fails.
    /// </summary>
    public static DatabaseTriggerEvent toDatabaseFieldTriggerEvent(ObjectDependencyKind dependencyType)
    {
        if (dependencyType == ObjectDependencyKind.OnBeforeValidateEventSubscription)
        {
            return DatabaseTriggerEvent.OnBeforeValidateEvent;
        }
        else if (dependencyType == ObjectDependencyKind.OnAfterValidateEventSubscription)
        {
            return DatabaseTriggerEvent.OnAfterValidateEvent;
        }
        else
        {
            // PrintFormatToStringThenFail formats the kind with %A into an "Unexpected
            // discriminator" message and throws, so this branch never returns a value.
            return PrintfModule.PrintFormatToStringThenFail<DatabaseTriggerEvent, DatabaseTriggerEvent>(new PrintfFormat<DatabaseTriggerEvent, Unit, string, DatabaseTriggerEvent, ObjectDependencyKind>("Unexpected discriminator: %A%P()", new object[] { dependencyType }, new Type[] { typeof(ObjectDependencyKind) }));
        }
    }

    /// <summary>
    /// Maps an optional page trigger event to its subscription kind, and ValueNone maps to
    /// AnyEventSubscription. The validate events map to the same kinds as the database validate
    /// events, so a kind such as OnBeforeValidateEventSubscription alone does not tell whether a
    /// table or a page raised it.
    /// </summary>
    public static ObjectDependencyKind pageTriggerEventOptionToObjectDependencyType(FSharpValueOption<PageTriggerEvent> triggerEventOption)
    {
        if (triggerEventOption.IsNone)
        {
            return ObjectDependencyKind.AnyEventSubscription;
        }

        switch (triggerEventOption.Value)
        {
            case PageTriggerEvent.OnOpenPageEvent:
                return ObjectDependencyKind.OnOpenPageEventSubscription;
            case PageTriggerEvent.OnClosePageEvent:
                return ObjectDependencyKind.OnClosePageEventSubscription;
            case PageTriggerEvent.OnAfterGetCurrRecordEvent:
                return ObjectDependencyKind.OnAfterGetCurrRecordEventSubscription;
            case PageTriggerEvent.OnAfterGetRecordEvent:
                return ObjectDependencyKind.OnAfterGetRecordEventSubscription;
            case PageTriggerEvent.OnNewRecordEvent:
                return ObjectDependencyKind.OnNewRecordEventSubscription;
            case PageTriggerEvent.OnInsertRecordEvent:
                return ObjectDependencyKind.OnInsertRecordEventSubscription;
            case PageTriggerEvent.OnModifyRecordEvent:
                return ObjectDependencyKind.OnModifyRecordEventSubscription;
            case PageTriggerEvent.OnDeleteRecordEvent:
                return ObjectDependencyKind.OnDeleteRecordEventSubscription;
            case PageTriggerEvent.OnQueryClosePageEvent:
                return ObjectDependencyKind.OnQueryClosePageEventSubscription;
            case PageTriggerEvent.OnBeforeValidateEvent:
                return ObjectDependencyKind.OnBeforeValidateEventSubscription;
            case PageTriggerEvent.OnAfterValidateEvent:
                return ObjectDependencyKind.OnAfterValidateEventSubscription;
            case PageTriggerEvent.OnBeforeActionEvent:
                return ObjectDependencyKind.OnBeforeActionEventSubscription;
            case PageTriggerEvent.OnAfterActionEvent:
                return ObjectDependencyKind.OnAfterActionEventSubscription;
            default:
                // An unlisted page event throws MatchFailureException instead of returning a
                // default kind.
                throw new MatchFailureException("C:\\workspace\\repos\\vallavan-prism\\PrismForAL\\src\\Index\\ObjectGraphDependency.fs", 138, 14);
        }
    }

    /// <summary>
    /// Reverses the page mapping for the four field-level kinds only: the validate pair and the
    /// action pair. The validate kinds are also accepted by toDatabaseFieldTriggerEvent, and the
    /// caller decides which event type it needs.
    /// </summary>
    public static PageTriggerEvent toPageFieldTriggerEvent(ObjectDependencyKind dependencyType)
    {
        switch (dependencyType)
        {
            case ObjectDependencyKind.OnBeforeValidateEventSubscription:
                return PageTriggerEvent.OnBeforeValidateEvent;
            case ObjectDependencyKind.OnAfterValidateEventSubscription:
                return PageTriggerEvent.OnAfterValidateEvent;
            case ObjectDependencyKind.OnBeforeActionEventSubscription:
                return PageTriggerEvent.OnBeforeActionEvent;
            case ObjectDependencyKind.OnAfterActionEventSubscription:
                return PageTriggerEvent.OnAfterActionEvent;
            default:
                // Any other kind fails with an "Unexpected discriminator" message. For example,
                // OnOpenPageEventSubscription cannot be turned back into a page event here.
                return PrintfModule.PrintFormatToStringThenFail<PageTriggerEvent, PageTriggerEvent>(new PrintfFormat<PageTriggerEvent, Unit, string, PageTriggerEvent, ObjectDependencyKind>("Unexpected discriminator: %A%P()", new object[] { dependencyType }, new Type[] { typeof(ObjectDependencyKind) }));
        }
    }

    /// <summary>
    /// Adds the catch-all kinds implied by the specific kinds in the set and never removes a flag.
    /// Example: {ReturnTypeLocal, Variable} becomes {ReturnTypeLocal, Variable, AnyReturnType}. A
    /// set holding only AnyEventSubscription comes back unchanged.
    /// </summary>
    public static Flags64<ObjectDependencyKind> objectDependencyTypesWithCatchAll(Flags64<ObjectDependencyKind> dependencyTypes)
    {
        var dependencyTypes2 = dependencyTypes;

        if (dependencyTypes2[ObjectDependencyKind.ReturnTypeGlobal] || dependencyTypes2[ObjectDependencyKind.ReturnTypeInternal] || dependencyTypes2[ObjectDependencyKind.ReturnTypeLocal] || dependencyTypes2[ObjectDependencyKind.ReturnTypeProtected])
        {
            // Add returns the updated set and does not change it in place, so the result is
            // assigned back before the next check reads it.
            dependencyTypes2 = dependencyTypes2.Add(ObjectDependencyKind.AnyReturnType);
        }

        // The checks cover all twenty-one specific subscription kinds that the database and page
        // mappings above can produce; only AnyEventSubscription itself is left out.
        if (dependencyTypes2[ObjectDependencyKind.OnBeforeInsertEventSubscription]
            || dependencyTypes2[ObjectDependencyKind.OnBeforeModifyEventSubscription]
            || dependencyTypes2[ObjectDependencyKind.OnBeforeRenameEventSubscription]
            || dependencyTypes2[ObjectDependencyKind.OnBeforeDeleteEventSubscription]
            || dependencyTypes2[ObjectDependencyKind.OnAfterInsertEventSubscription]
            || dependencyTypes2[ObjectDependencyKind.OnAfterModifyEventSubscription]
            || dependencyTypes2[ObjectDependencyKind.OnAfterRenameEventSubscription]
            || dependencyTypes2[ObjectDependencyKind.OnAfterDeleteEventSubscription]
            || dependencyTypes2[ObjectDependencyKind.OnBeforeValidateEventSubscription]
            || dependencyTypes2[ObjectDependencyKind.OnAfterValidateEventSubscription]
            || dependencyTypes2[ObjectDependencyKind.OnOpenPageEventSubscription]
            || dependencyTypes2[ObjectDependencyKind.OnClosePageEventSubscription]
            || dependencyTypes2[ObjectDependencyKind.OnAfterGetCurrRecordEventSubscription]
            || dependencyTypes2[ObjectDependencyKind.OnAfterGetRecordEventSubscription]
            || dependencyTypes2[ObjectDependencyKind.OnNewRecordEventSubscription]
            || dependencyTypes2[ObjectDependencyKind.OnInsertRecordEventSubscription]
            || dependencyTypes2[ObjectDependencyKind.OnModifyRecordEventSubscription]
            || dependencyTypes2[ObjectDependencyKind.OnDeleteRecordEventSubscription]
            || dependencyTypes2[ObjectDependencyKind.OnQueryClosePageEventSubscription]
            || dependencyTypes2[ObjectDependencyKind.OnBeforeActionEventSubscription]
            || dependencyTypes2[ObjectDependencyKind.OnAfterActionEventSubscription])
        {
            dependencyTypes2 = dependencyTypes2.Add(ObjectDependencyKind.AnyEventSubscription);
        }

        return dependencyTypes2;
    }



    /// <summary>
    /// Gives the display label for a kind. The return-type kinds carry their visibility in
    /// parentheses, and the subscription kinds read as EventSubscription{TriggerEvent=...} with the
    /// trailing Event dropped. Example: OnAfterGetCurrRecordEventSubscription gives
    /// EventSubscription{TriggerEvent=OnAfterGetCurrRecord}. XmlPortTableElement shows as
    /// TableElement, the two catch-alls end in (*), and any unlisted value fails with an "Unknown
    /// discriminator" message.
    /// </summary>
    public static string toString(ObjectDependencyKind typ) =>
        typ switch
        {
            ObjectDependencyKind.ObjectReferenceProperty => "ObjectReferenceProperty",
            ObjectDependencyKind.SourceTableProperty => "SourceTableProperty",
            ObjectDependencyKind.InterfaceImplementationProperty => "InterfaceImplementationProperty",
            ObjectDependencyKind.PageCustomizationProperty => "PageCustomizationProperty",
            ObjectDependencyKind.TableRelationProperty => "TableRelationProperty",
            ObjectDependencyKind.PermissionProperty => "PermissionProperty",
            ObjectDependencyKind.CalcFormulaProperty => "CalcFormulaProperty",
            ObjectDependencyKind.Variable => "Variable",
            ObjectDependencyKind.Parameter => "Parameter",
            ObjectDependencyKind.ReturnTypeLocal => "ReturnType (local)",
            ObjectDependencyKind.ReturnTypeProtected => "ReturnType (protected)",
            ObjectDependencyKind.ReturnTypeInternal => "ReturnType (internal)",
            ObjectDependencyKind.ReturnTypeGlobal => "ReturnType (global)",
            ObjectDependencyKind.Field => "Field",
            ObjectDependencyKind.CodeObjectName => "CodeObjectName",
            ObjectDependencyKind.CodeObjectId => "CodeObjectId",
            ObjectDependencyKind.OnBeforeInsertEventSubscription => "EventSubscription{TriggerEvent=OnBeforeInsert}",
            ObjectDependencyKind.OnBeforeModifyEventSubscription => "EventSubscription{TriggerEvent=OnBeforeModify}",
            ObjectDependencyKind.OnBeforeDeleteEventSubscription => "EventSubscription{TriggerEvent=OnBeforeDelete}",
            ObjectDependencyKind.OnBeforeRenameEventSubscription => "EventSubscription{TriggerEvent=OnBeforeRename}",
            ObjectDependencyKind.OnBeforeValidateEventSubscription => "EventSubscription{TriggerEvent=OnBeforeValidate}",
            ObjectDependencyKind.OnAfterInsertEventSubscription => "EventSubscription{TriggerEvent=OnAfterInsert}",
            ObjectDependencyKind.OnAfterModifyEventSubscription => "EventSubscription{TriggerEvent=OnAfterModify}",
            ObjectDependencyKind.OnAfterDeleteEventSubscription => "EventSubscription{TriggerEvent=OnAfterDelete}",
            ObjectDependencyKind.OnAfterRenameEventSubscription => "EventSubscription{TriggerEvent=OnAfterRename}",
            ObjectDependencyKind.OnAfterValidateEventSubscription => "EventSubscription{TriggerEvent=OnAfterValidate}",
            ObjectDependencyKind.OnOpenPageEventSubscription => "EventSubscription{TriggerEvent=OnOpenPage}",
            ObjectDependencyKind.OnClosePageEventSubscription => "EventSubscription{TriggerEvent=OnClosePage}",
            ObjectDependencyKind.OnAfterGetCurrRecordEventSubscription => "EventSubscription{TriggerEvent=OnAfterGetCurrRecord}",
            ObjectDependencyKind.OnAfterGetRecordEventSubscription => "EventSubscription{TriggerEvent=OnAfterGetRecord}",
            ObjectDependencyKind.OnNewRecordEventSubscription => "EventSubscription{TriggerEvent=OnNewRecord}",
            ObjectDependencyKind.OnInsertRecordEventSubscription => "EventSubscription{TriggerEvent=OnInsertRecord}",
            ObjectDependencyKind.OnModifyRecordEventSubscription => "EventSubscription{TriggerEvent=OnModifyRecord}",
            ObjectDependencyKind.OnDeleteRecordEventSubscription => "EventSubscription{TriggerEvent=OnDeleteRecord}",
            ObjectDependencyKind.OnQueryClosePageEventSubscription => "EventSubscription{TriggerEvent=OnQueryClosePage}",
            ObjectDependencyKind.OnBeforeActionEventSubscription => "EventSubscription{TriggerEvent=OnBeforeAction}",
            ObjectDependencyKind.OnAfterActionEventSubscription => "EventSubscription{TriggerEvent=OnAfterAction}",
            ObjectDependencyKind.Extension => "Extension",
            ObjectDependencyKind.Customization => "Customization",
            ObjectDependencyKind.Implementation => "Implementation",
            ObjectDependencyKind.ReportDataItem => "ReportDataItem",
            ObjectDependencyKind.QueryDataItem => "QueryDataItem",
            ObjectDependencyKind.XmlPortTableElement => "TableElement",
            ObjectDependencyKind.PagePart => "PagePart",
            ObjectDependencyKind.ControlAddIn => "ControlAddIn",
            ObjectDependencyKind.AnyReturnType => "AnyReturnType (*)",
            ObjectDependencyKind.AnyEventSubscription => "AnyEventSubscription (*)",
            ObjectDependencyKind.InterfaceExtension => "InterfaceExtension",
            _ => PrintfModule.PrintFormatToStringThenFail<string, string>(new PrintfFormat<string, Unit, string, string, ObjectDependencyKind>("Unknown discriminator %A%P()", new object[] { typ }, new Type[] { typeof(ObjectDependencyKind) }))
        };
}
