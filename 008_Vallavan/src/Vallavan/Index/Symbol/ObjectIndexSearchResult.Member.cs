/*
 * Adds two lookups over a found search result: the symbol kind of the member it points at, and
 * that member's name when the found node is a declaration. TrySymbolKind works only from the union
 * tag. Identifier goes through FoundNode, which pulls the payload out of each case. Several tags
 * share one kind: 0 and 10 both give Procedure, and 8 and 9 both give Trigger, so the kind alone
 * does not tell which case was found. Tags missing from the switch, such as 2 to 7, fall to
 * ValueNone.
 */
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Index.Symbol;

public abstract partial class ObjectIndexSearchResult<c>
{
    /// <summary>The symbol kind of the member found; ValueNone for the parts of a member (annotations,
    /// types, variables, parameters, properties, layouts, labels, view changes, request pages).</summary>
    public FSharpValueOption<SymbolKind> TrySymbolKind => _tag switch
    {
        0 => FSharpValueOption<SymbolKind>.NewValueSome(SymbolKind.Procedure),
        1 => FSharpValueOption<SymbolKind>.NewValueSome(SymbolKind.Event),
        8 => FSharpValueOption<SymbolKind>.NewValueSome(SymbolKind.Trigger),
        9 => FSharpValueOption<SymbolKind>.NewValueSome(SymbolKind.Trigger),
        10 => FSharpValueOption<SymbolKind>.NewValueSome(SymbolKind.Procedure),
        11 => FSharpValueOption<SymbolKind>.NewValueSome(SymbolKind.Event),
        12 => FSharpValueOption<SymbolKind>.NewValueSome(SymbolKind.Field),
        13 => FSharpValueOption<SymbolKind>.NewValueSome(SymbolKind.FieldModify),
        14 => FSharpValueOption<SymbolKind>.NewValueSome(SymbolKind.SystemField),
        15 => FSharpValueOption<SymbolKind>.NewValueSome(SymbolKind.FieldGroup),
        16 => FSharpValueOption<SymbolKind>.NewValueSome(SymbolKind.Key),
        17 => FSharpValueOption<SymbolKind>.NewValueSome(SymbolKind.EnumValue),
        18 => FSharpValueOption<SymbolKind>.NewValueSome(SymbolKind.DotNetAssembly),
        19 => FSharpValueOption<SymbolKind>.NewValueSome(SymbolKind.DotNetType),
        20 => FSharpValueOption<SymbolKind>.NewValueSome(SymbolKind.Control),
        21 => FSharpValueOption<SymbolKind>.NewValueSome(SymbolKind.Control),
        22 => FSharpValueOption<SymbolKind>.NewValueSome(SymbolKind.ControlModify),
        23 => FSharpValueOption<SymbolKind>.NewValueSome(SymbolKind.ControlModify),
        24 => FSharpValueOption<SymbolKind>.NewValueSome(SymbolKind.Action),
        25 => FSharpValueOption<SymbolKind>.NewValueSome(SymbolKind.Action),
        26 => FSharpValueOption<SymbolKind>.NewValueSome(SymbolKind.ActionModify),
        27 => FSharpValueOption<SymbolKind>.NewValueSome(SymbolKind.ActionModify),
        28 => FSharpValueOption<SymbolKind>.NewValueSome(SymbolKind.View),
        29 => FSharpValueOption<SymbolKind>.NewValueSome(SymbolKind.View),
        31 => FSharpValueOption<SymbolKind>.NewValueSome(SymbolKind.AnalysisView),
        32 => FSharpValueOption<SymbolKind>.NewValueSome(SymbolKind.AnalysisView),
        35 => FSharpValueOption<SymbolKind>.NewValueSome(SymbolKind.ReportDataItem),
        36 => FSharpValueOption<SymbolKind>.NewValueSome(SymbolKind.ReportDataItemModify),
        37 => FSharpValueOption<SymbolKind>.NewValueSome(SymbolKind.ReportDataItemModify),
        40 => FSharpValueOption<SymbolKind>.NewValueSome(SymbolKind.ReportColumn),
        41 => FSharpValueOption<SymbolKind>.NewValueSome(SymbolKind.QueryDataItem),
        42 => FSharpValueOption<SymbolKind>.NewValueSome(SymbolKind.QueryColumn),
        43 => FSharpValueOption<SymbolKind>.NewValueSome(SymbolKind.QueryFilter),
        45 => FSharpValueOption<SymbolKind>.NewValueSome(SymbolKind.XmlPortTableElement),
        46 => FSharpValueOption<SymbolKind>.NewValueSome(SymbolKind.XmlPortTextElement),
        47 => FSharpValueOption<SymbolKind>.NewValueSome(SymbolKind.XmlPortFieldElement),
        48 => FSharpValueOption<SymbolKind>.NewValueSome(SymbolKind.XmlPortTextAttribute),
        49 => FSharpValueOption<SymbolKind>.NewValueSome(SymbolKind.XmlPortFieldAttribute),
        _ => FSharpValueOption<SymbolKind>.ValueNone,
    };

    /// <summary>The name of the member found when its node is a declaration.</summary>
    public FSharpValueOption<Identifier> Identifier =>
        FoundNode is IDeclarationSymbolNode<c> declaration
            ? FSharpValueOption<Identifier>.NewValueSome(declaration.Identifier)
            : FSharpValueOption<Identifier>.ValueNone;

    /// <summary>
    /// Returns the node payload of the case: item1 for cases that hold more than one value, item
    /// for single-value cases, and null for any case not listed. Identifier tests the result with
    /// an is pattern, which never matches null. So an unlisted case, or a payload that does not
    /// implement IDeclarationSymbolNode&lt;c&gt;, yields ValueNone rather than an exception. A new
    /// union case needs an arm here, and one in TrySymbolKind if it has a kind, or it reports no
    /// name and no kind.
    /// </summary>
    object FoundNode => this switch
    {
        ProcedureIndex x => x.item1,
        EventIndex x => x.item1,
        AnnotationIndex x => x.item,
        TypeDefinitionIndex x => x.item,
        ReturnTypeIndex x => x.item,
        VariableIndex x => x.item1,
        ParameterIndex x => x.item,
        PropertyIndex x => x.item1,
        TriggerIndex x => x.item1,
        NestedTriggerIndex x => x.item1,
        NestedProcedureIndex x => x.item1,
        NestedEventIndex x => x.item1,
        FieldIndex x => x.item1,
        ModifyFieldIndex x => x.item1,
        SystemFieldIndex x => x.item,
        FieldGroupIndex x => x.item1,
        KeyIndex x => x.item1,
        EnumValueIndex x => x.item1,
        DotNetAssemblyIndex x => x.item,
        DotNetTypeIndex x => x.item1,
        ConcretePageControlIndex x => x.item,
        PageControlIndex x => x.item1,
        ConcreteModifyControlIndex x => x.item,
        ModifyControlIndex x => x.item1,
        ConcretePageActionIndex x => x.item,
        PageActionIndex x => x.item1,
        ConcreteModifyActionIndex x => x.item,
        ModifyActionIndex x => x.item1,
        PageViewIndex x => x.item1,
        ModifyPageViewIndex x => x.item,
        PageViewChangeIndex x => x.item1,
        AnalysisViewIndex x => x.item1,
        ModifyAnalysisViewIndex x => x.item1,
        RequestPageIndex x => x.item1,
        ReportExtensionRequestPageIndex x => x.item,
        ReportDataItemIndex x => x.item1,
        ConcreteModifyReportDataItemIndex x => x.item,
        ModifyReportDataItemIndex x => x.item1,
        ReportLayoutIndex x => x.item,
        ReportLabelIndex x => x.item,
        ReportColumnIndex x => x.item1,
        QueryDataItemIndex x => x.item,
        QueryColumnIndex x => x.item,
        QueryFilterIndex x => x.item,
        AbstractXmlPortNodeIndex x => x.item,
        XmlPortTableElementIndex x => x.item1,
        XmlPortTextElementIndex x => x.item1,
        XmlPortFieldElementIndex x => x.item1,
        XmlPortTextAttributeIndex x => x.item1,
        XmlPortFieldAttributeIndex x => x.item1,
        _ => null,
    };
}
