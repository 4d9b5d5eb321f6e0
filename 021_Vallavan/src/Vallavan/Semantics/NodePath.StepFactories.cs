/*
 * Provides the NodePath cases with tags 33 to 65. Each case gets a static factory that wraps a
 * Step payload in the matching nested case class, and an IsXxx property that recognises that case
 * only by its Tag. A factory does nothing beyond the constructor call, and a test reads nothing
 * but Tag. So each pair relies on the case class reporting the same number its test compares
 * against. Callers build paths with NewXxx, later branch on IsXxx, and then cast to reach the
 * payload.
 */
using Vallavan.Semantics;
using Vallavan.Syntax;
using static Vallavan.Syntax.Extensions;
using System.Diagnostics;

namespace Vallavan.Semantics;

public abstract partial class NodePath
{
    // ---- ConditionStep ----
    [DebuggerNonUserCode]
    public static NodePath NewConditionStep(Step<Condition> item)
    {
        // The factory returns the base NodePath, not the case class, so callers build and store
        // any step under one type. Case-specific data is reached by testing the tag and then
        // casting.
        return new NodePath.ConditionStep(item);
    }
    /// <summary>
    /// DebuggerNonUserCode makes the debugger step over these one-line members. DebuggerBrowsable
    /// Never keeps the many IsXxx flags out of watch windows, where only the actual case would be
    /// of interest.
    /// </summary>
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsConditionStep
    {
        // Each IsXxx test compares only Tag, so every literal must be unique across all NodePath
        // cases and must equal the Tag that the matching case instance reports. Reusing a number
        // makes two tests true for one value. Changing a number silently breaks every test that
        // relies on it.
        [DebuggerNonUserCode]
        get { return Tag == 33; }
    }

    // ---- RequestPageStep ----
    [DebuggerNonUserCode]
    public static NodePath NewRequestPageStep(Step<Vallavan.Semantics.RequestPageStep> item)
    {
        // The type argument is written in full as Vallavan.Semantics.RequestPageStep because,
        // inside NodePath, the simple name resolves to the nested case class
        // NodePath.RequestPageStep. That class is a different type from the payload.
        return new NodePath.RequestPageStep(item);
    }
    /// <summary>
    /// 34 equals NodeTags.RequestPage.
    /// </summary>
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsRequestPageStep
    {
        // Tags in this file rise by one per case, in declaration order, from 33 for ConditionStep
        // to 65 for EventSubscriberStep. Keeping that order makes a clash easy to spot when a case
        // is added or moved.
        [DebuggerNonUserCode]
        get { return Tag == 34; }
    }

    // ---- ReportDataItemStep ----
    [DebuggerNonUserCode]
    public static NodePath NewReportDataItemStep(Step<Vallavan.Semantics.ReportDataItemStep> item)
    {
        // This payload also shares its name with the case class, hence the qualified type
        // argument. The context builder fills it from the data item's name, its table and the
        // UseTemporary lookup.
        return new NodePath.ReportDataItemStep(item);
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsReportDataItemStep
    {
        // 35 equals NodeTags.ReportDataItem.
        [DebuggerNonUserCode]
        get { return Tag == 35; }
    }

    // ---- ReportColumnStep ----
    [DebuggerNonUserCode]
    public static NodePath NewReportColumnStep(Step<Identifier> item)
    {
        // Cases whose payload is a bare Identifier carry only a name, plus the parent path that
        // the Step holds.
        return new NodePath.ReportColumnStep(item);
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsReportColumnStep
    {
        [DebuggerNonUserCode]
        get { return Tag == 36; }
    }

    // ---- ReportLayoutStep ----
    [DebuggerNonUserCode]
    public static NodePath NewReportLayoutStep(Step<Identifier> item)
    {
        return new NodePath.ReportLayoutStep(item);
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsReportLayoutStep
    {
        // ReportColumn, ReportLayout and ReportLabel all take Step<Identifier>. For such cases the
        // payload type cannot tell them apart, so only Tag, 36, 37 or 38, identifies the case.
        [DebuggerNonUserCode]
        get { return Tag == 37; }
    }

    // ---- ReportLabelStep ----
    [DebuggerNonUserCode]
    public static NodePath NewReportLabelStep(Step<Identifier> item)
    {
        return new NodePath.ReportLabelStep(item);
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsReportLabelStep
    {
        [DebuggerNonUserCode]
        get { return Tag == 38; }
    }

    // ---- ReportAddColumnsStep ----
    [DebuggerNonUserCode]
    public static NodePath NewReportAddColumnsStep(Step<Vallavan.Semantics.ReportAddColumnsStep> item)
    {
        // The context builder builds this payload from an AddColumns change with no table and the
        // object symbol of the current path.
        return new NodePath.ReportAddColumnsStep(item);
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsReportAddColumnsStep
    {
        [DebuggerNonUserCode]
        get { return Tag == 39; }
    }

    // ---- ReportAddDataItemsStep ----
    [DebuggerNonUserCode]
    public static NodePath NewReportAddDataItemsStep(Step<Vallavan.Semantics.ReportAddDataItemsStep> item)
    {
        // 40 equals NodeTags.ReportAddDataItems.
        return new NodePath.ReportAddDataItemsStep(item);
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsReportAddDataItemsStep
    {
        [DebuggerNonUserCode]
        get { return Tag == 40; }
    }

    // ---- ReportModifyElementStep ----
    [DebuggerNonUserCode]
    public static NodePath NewReportModifyElementStep(Step<Identifier> item)
    {
        // Carries only the identifier taken from a Modify data-set change.
        return new NodePath.ReportModifyElementStep(item);
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsReportModifyElementStep
    {
        [DebuggerNonUserCode]
        get { return Tag == 41; }
    }

    // ---- QueryDataItemStep ----
    [DebuggerNonUserCode]
    public static NodePath NewQueryDataItemStep(Step<Vallavan.Semantics.QueryDataItemStep> item)
    {
        // The payload exposes tableReference. The context builder reads it when a query column's
        // immediate parent is this case.
        return new NodePath.QueryDataItemStep(item);
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsQueryDataItemStep
    {
        [DebuggerNonUserCode]
        get { return Tag == 42; }
    }

    // ---- QueryColumnStep ----
    [DebuggerNonUserCode]
    public static NodePath NewQueryColumnStep(Step<Vallavan.Semantics.QueryColumnStep> item)
    {
        // The payload holds the column, the parent data item's table when there is one, and two
        // further values.
        return new NodePath.QueryColumnStep(item);
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsQueryColumnStep
    {
        [DebuggerNonUserCode]
        get { return Tag == 43; }
    }

    // ---- QueryFilterStep ----
    [DebuggerNonUserCode]
    public static NodePath NewQueryFilterStep(Step<Identifier> item)
    {
        // A query filter keeps only its name, unlike data items and columns, which have structured
        // payloads.
        return new NodePath.QueryFilterStep(item);
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsQueryFilterStep
    {
        [DebuggerNonUserCode]
        get { return Tag == 44; }
    }

    // ---- XmlPortTableElementStep ----
    [DebuggerNonUserCode]
    public static NodePath NewXmlPortTableElementStep(Step<Vallavan.Semantics.XmlPortTableElementStep> item)
    {
        // The payload keeps three of the table element's parts, as chosen by the context builder.
        return new NodePath.XmlPortTableElementStep(item);
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsXmlPortTableElementStep
    {
        [DebuggerNonUserCode]
        get { return Tag == 45; }
    }

    // ---- XmlPortTextElementStep ----
    [DebuggerNonUserCode]
    public static NodePath NewXmlPortTextElementStep(Step<Identifier> item)
    {
        // The four XmlPort text and field element and attribute cases all carry a bare Identifier.
        // They are distinguished only by tags 46 to 49.
        return new NodePath.XmlPortTextElementStep(item);
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsXmlPortTextElementStep
    {
        [DebuggerNonUserCode]
        get { return Tag == 46; }
    }

    // ---- XmlPortTextAttributeStep ----
    [DebuggerNonUserCode]
    public static NodePath NewXmlPortTextAttributeStep(Step<Identifier> item)
    {
        return new NodePath.XmlPortTextAttributeStep(item);
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsXmlPortTextAttributeStep
    {
        [DebuggerNonUserCode]
        get { return Tag == 47; }
    }

    // ---- XmlPortFieldElementStep ----
    [DebuggerNonUserCode]
    public static NodePath NewXmlPortFieldElementStep(Step<Identifier> item)
    {
        return new NodePath.XmlPortFieldElementStep(item);
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsXmlPortFieldElementStep
    {
        [DebuggerNonUserCode]
        get { return Tag == 48; }
    }

    // ---- XmlPortFieldAttributeStep ----
    [DebuggerNonUserCode]
    public static NodePath NewXmlPortFieldAttributeStep(Step<Identifier> item)
    {
        return new NodePath.XmlPortFieldAttributeStep(item);
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsXmlPortFieldAttributeStep
    {
        [DebuggerNonUserCode]
        get { return Tag == 49; }
    }

    // ---- PageControlStep ----
    [DebuggerNonUserCode]
    public static NodePath NewPageControlStep(Step<Vallavan.Semantics.PageControlStep> item)
    {
        // The payload holds the control and, for page parts and user controls, the object
        // reference the control shows.
        return new NodePath.PageControlStep(item);
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsPageControlStep
    {
        [DebuggerNonUserCode]
        get { return Tag == 50; }
    }

    // ---- PageControlAreaStep ----
    [DebuggerNonUserCode]
    public static NodePath NewPageControlAreaStep(Step<Identifier> item)
    {
        // 51 equals NodeTags.PageControlArea.
        return new NodePath.PageControlAreaStep(item);
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsPageControlAreaStep
    {
        [DebuggerNonUserCode]
        get { return Tag == 51; }
    }

    // ---- PageControlChangeStep ----
    [DebuggerNonUserCode]
    public static NodePath NewPageControlChangeStep(Step<Vallavan.Semantics.PageControlChangeStep> item)
    {
        // The payload holds the change and a list of identifiers, which is empty except for move
        // changes.
        return new NodePath.PageControlChangeStep(item);
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsPageControlChangeStep
    {
        [DebuggerNonUserCode]
        get { return Tag == 52; }
    }

    // ---- PageActionStep ----
    [DebuggerNonUserCode]
    public static NodePath NewPageActionStep(Step<Vallavan.Semantics.PageActionStep> item)
    {
        // PageActionStep (53) and PageActionRefStep (54) both come from the builder's PageAction
        // callback. Action references get the second tag.
        return new NodePath.PageActionStep(item);
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsPageActionStep
    {
        [DebuggerNonUserCode]
        get { return Tag == 53; }
    }

    // ---- PageActionRefStep ----
    [DebuggerNonUserCode]
    public static NodePath NewPageActionRefStep(Step<Vallavan.Semantics.PageActionRefStep> item)
    {
        return new NodePath.PageActionRefStep(item);
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsPageActionRefStep
    {
        [DebuggerNonUserCode]
        get { return Tag == 54; }
    }

    // ---- PageActionAreaStep ----
    [DebuggerNonUserCode]
    public static NodePath NewPageActionAreaStep(Step<Identifier> item)
    {
        // Action areas carry only their name, as control areas do.
        return new NodePath.PageActionAreaStep(item);
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsPageActionAreaStep
    {
        [DebuggerNonUserCode]
        get { return Tag == 55; }
    }

    // ---- PageActionChangeStep ----
    [DebuggerNonUserCode]
    public static NodePath NewPageActionChangeStep(Step<Vallavan.Semantics.PageActionChangeStep> item)
    {
        // The payload pairs the action change with its directory list, which is empty unless the
        // change is a move.
        return new NodePath.PageActionChangeStep(item);
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsPageActionChangeStep
    {
        [DebuggerNonUserCode]
        get { return Tag == 56; }
    }

    // ---- PageViewStep ----
    [DebuggerNonUserCode]
    public static NodePath NewPageViewStep(Step<Identifier> item)
    {
        return new NodePath.PageViewStep(item);
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsPageViewStep
    {
        [DebuggerNonUserCode]
        get { return Tag == 57; }
    }

    // ---- PageViewChangeStep ----
    [DebuggerNonUserCode]
    public static NodePath NewPageViewChangeStep(Step<Vallavan.Semantics.PageViewChangeStep> item)
    {
        // The payload records the view change with its subjects and its keyword or anchor.
        return new NodePath.PageViewChangeStep(item);
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsPageViewChangeStep
    {
        [DebuggerNonUserCode]
        get { return Tag == 58; }
    }

    // ---- AnalysisViewStep ----
    [DebuggerNonUserCode]
    public static NodePath NewAnalysisViewStep(Step<Identifier> item)
    {
        return new NodePath.AnalysisViewStep(item);
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsAnalysisViewStep
    {
        [DebuggerNonUserCode]
        get { return Tag == 59; }
    }

    // ---- AnalysisViewChangeStep ----
    [DebuggerNonUserCode]
    public static NodePath NewAnalysisViewChangeStep(Step<Vallavan.Semantics.AnalysisViewChangeStep> item)
    {
        // 60 equals NodeTags.AnalysisViewChange; its payload is shaped like PageViewChangeStep's.
        return new NodePath.AnalysisViewChangeStep(item);
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsAnalysisViewChangeStep
    {
        [DebuggerNonUserCode]
        get { return Tag == 60; }
    }

    // ---- EnumValueStep ----
    [DebuggerNonUserCode]
    public static NodePath NewEnumValueStep(Step<Identifier> item)
    {
        // Enum values carry only their name, while option values keep their whole OptionValue
        // node.
        return new NodePath.EnumValueStep(item);
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsEnumValueStep
    {
        [DebuggerNonUserCode]
        get { return Tag == 61; }
    }

    // ---- OptionValueStep ----
    [DebuggerNonUserCode]
    public static NodePath NewOptionValueStep(Step<OptionValue> item)
    {
        // OptionValue, like Condition, needs no qualification because no nested NodePath class has
        // that name.
        return new NodePath.OptionValueStep(item);
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsOptionValueStep
    {
        [DebuggerNonUserCode]
        get { return Tag == 62; }
    }

    // ---- DotNetAssemblyStep ----
    [DebuggerNonUserCode]
    public static NodePath NewDotNetAssemblyStep(Step<Identifier> item)
    {
        // 63 equals NodeTags.DotNetAssembly.
        return new NodePath.DotNetAssemblyStep(item);
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsDotNetAssemblyStep
    {
        [DebuggerNonUserCode]
        get { return Tag == 63; }
    }

    // ---- DotNetTypeStep ----
    [DebuggerNonUserCode]
    public static NodePath NewDotNetTypeStep(Step<Vallavan.Semantics.DotNetTypeStep> item)
    {
        // The payload holds the type name, its optional alias and a reference id computed when the
        // step is built.
        return new NodePath.DotNetTypeStep(item);
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsDotNetTypeStep
    {
        [DebuggerNonUserCode]
        get { return Tag == 64; }
    }

    // ---- EventSubscriberStep ----
    [DebuggerNonUserCode]
    public static NodePath NewEventSubscriberStep(Step<EventSubscriberReference> item)
    {
        // The payload is an EventSubscriberReference.
        return new NodePath.EventSubscriberStep(item);
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsEventSubscriberStep
    {
        // 65 equals NodeTags.EventSubscriber, the last constant.
        [DebuggerNonUserCode]
        get { return Tag == 65; }
    }
}
