/*
 * Climbs a node path from one step toward its root, Top, through the parent link that every other
 * step kind keeps in item.up. UpOf is the one place that maps a step kind to its parent, and
 * TryUp, Choose, ModuleId, DeclarationReferencesImpl and PathLabel all climb through it or through
 * TryUp. Each climb must stop at Top, because UpOf throws for Top. Choose returns the first step
 * that gives a value, and ModuleId reads the module stored on Top. DeclarationReferencesImpl finds
 * the first step that declares something and hands it to AddDeclarationReference, and PathLabel
 * joins the step labels from the top down.
 */
using System.Collections.Immutable;
using Microsoft.FSharp.Core;
using Vallavan.Index.Symbol;
using Vallavan.Syntax;

namespace Vallavan.Semantics;

public abstract partial class NodePath
{
    /// <summary>
    /// The parent of this step; Top, the root, has none.
    /// </summary>
    public FSharpValueOption<NodePath> TryUp => this switch
    {
        Top => FSharpValueOption<NodePath>.ValueNone,
        _ => FSharpValueOption<NodePath>.NewValueSome(UpOf(this)),
    };

    /// <summary>
    /// Every step kind except Top needs an arm here. Top and any unlisted kind reach the default
    /// arm and throw InvalidOperationException, so callers must test for Top before asking for a
    /// parent. A new step kind without an arm here makes every climb that passes through it throw.
    /// </summary>
    static NodePath UpOf(NodePath path) => path switch
    {
        ObjectStep s => s.item.up,
        VariableDeclarationsStep s => s.item.up,
        VariableStep s => s.item.up,
        ParameterStep s => s.item.up,
        ProcedureStep s => s.item.up,
        EventStep s => s.item.up,
        TypeDefinitionStep s => s.item.up,
        DotStep s => s.item.up,
        WithDoStep s => s.item.up,
        AssignStep s => s.item.up,
        TriggerStep s => s.item.up,
        ScopeStep s => s.item.up,
        IsAsStep s => s.item.up,
        CallStep s => s.item.up,
        FieldStep s => s.item.up,
        SystemFieldStep s => s.item.up,
        FieldModificationStep s => s.item.up,
        KeyStep s => s.item.up,
        FieldGroupStep s => s.item.up,
        FieldGroupModificationStep s => s.item.up,
        RootPropertyStep s => s.item.up,
        PropertyStep s => s.item.up,
        LinkPropertyStep s => s.item.up,
        CalcFormulaPropertyStep s => s.item.up,
        ExpressionPropertyStep s => s.item.up,
        EnumLiteralPropertyStep s => s.item.up,
        OptionLiteralPropertyStep s => s.item.up,
        PageFieldReferencePropertyStep s => s.item.up,
        OrderByPropertyStep s => s.item.up,
        ViewPropertyStep s => s.item.up,
        FieldListPropertyStep s => s.item.up,
        TableRelationStep s => s.item.up,
        ConditionStep s => s.item.up,
        RequestPageStep s => s.item.up,
        ReportDataItemStep s => s.item.up,
        ReportColumnStep s => s.item.up,
        ReportLayoutStep s => s.item.up,
        ReportLabelStep s => s.item.up,
        ReportAddColumnsStep s => s.item.up,
        ReportAddDataItemsStep s => s.item.up,
        ReportModifyElementStep s => s.item.up,
        QueryDataItemStep s => s.item.up,
        QueryColumnStep s => s.item.up,
        QueryFilterStep s => s.item.up,
        XmlPortTableElementStep s => s.item.up,
        XmlPortTextElementStep s => s.item.up,
        XmlPortTextAttributeStep s => s.item.up,
        XmlPortFieldElementStep s => s.item.up,
        XmlPortFieldAttributeStep s => s.item.up,
        PageControlStep s => s.item.up,
        PageControlAreaStep s => s.item.up,
        PageControlChangeStep s => s.item.up,
        PageActionStep s => s.item.up,
        PageActionRefStep s => s.item.up,
        PageActionAreaStep s => s.item.up,
        PageActionChangeStep s => s.item.up,
        PageViewStep s => s.item.up,
        PageViewChangeStep s => s.item.up,
        AnalysisViewStep s => s.item.up,
        AnalysisViewChangeStep s => s.item.up,
        EnumValueStep s => s.item.up,
        OptionValueStep s => s.item.up,
        DotNetAssemblyStep s => s.item.up,
        DotNetTypeStep s => s.item.up,
        EventSubscriberStep s => s.item.up,
        _ => throw new System.InvalidOperationException(),
    };

    /// <summary>
    /// The first value the chooser gives, trying this step first and then each parent up to Top;
    /// ValueNone when no step gives one.
    /// </summary>
    public FSharpValueOption<T> Choose<T>(FSharpFunc<NodePath, FSharpValueOption<T>> chooser)
    {
        // The loop has no condition and ends only through the return below. The cursor starts at
        // this step, so the chooser sees the innermost step first.
        for (var cursor = this; ; cursor = UpOf(cursor))
        {
            // The chooser also runs on Top, so a value held only at the root is still found.
            var chosen = chooser.Invoke(cursor);
            // The Top test must come before the loop advances, since UpOf(Top) would throw. For
            // example, on a path Top, ProcedureStep, VariableStep with a chooser that matches
            // procedures, the VariableStep gives ValueNone and the ProcedureStep gives Some. That
            // Some is returned and Top is never visited. If nothing matches, the ValueNone from
            // Top is returned.
            if (chosen.IsSome || cursor is Top)
                return chosen;
        }
    }

    /// <summary>
    /// The module of the object this path lies in, read from the path's Top.
    /// </summary>
    public System.Guid ModuleId
    {
        // The climb runs again on every read, so its cost grows with the depth of the path.
        get
        {
            var cursor = this;
            // The loop exits only when the cursor is Top, so the cast below cannot fail.
            while (cursor is not Top)
                cursor = UpOf(cursor);
            return ((Top)cursor).item.Module;
        }
    }

    /// <summary>
    /// Adds the declaration that each step declares, from this step up to Top, innermost first.
    /// Steps that declare nothing are passed over.
    /// </summary>
    internal void DeclarationReferencesImpl(ImmutableArray<DeclarationReference>.Builder acc, WorkspaceSymbolIndex index)
    {
        // Only the concrete _ProcedureDeclaration form of a procedure declares anything; other
        // procedure nodes fall to None. The report data item, query data item and XML port table
        // element steps resolve their type now, through ObjectSymbol and the index. For a page
        // control, the sub-object is Some only when SubObjectReference is set and TryFindQualified
        // finds it. In every other case it is null, which F# reads as None.
        FSharpOption<DeclarationReference> declared = this switch
        {
            VariableStep s => DeclarationReference.NewVariableDeclarationReference(s.item.node.TypedIdentifier, s.item.node.Scope),
            ParameterStep s => DeclarationReference.NewParameterDeclarationReference(s.item.node.TypedIdentifier, s.item.node.Evaluation),
            ProcedureStep { item.node: ProcedureDeclaration._ProcedureDeclaration p } =>
                DeclarationReference.NewProcedureDeclarationReference(p.Item.Item1),
            EventStep s => DeclarationReference.NewEventDeclarationReference(s.item.node),
            TriggerStep s => DeclarationReference.NewTriggerDeclarationReference(TriggerType.OfName(s.item.node.Identifier.Name), s.item.node.Identifier),
            FieldStep s => DeclarationReference.NewFieldDeclarationReference(new TypedIdentifier(s.item.node.Item2, s.item.node.Item3)),
            SystemFieldStep s => DeclarationReference.NewSystemFieldDeclarationReference(s.item.node),
            FieldModificationStep s => DeclarationReference.NewFieldModificationDeclarationReference(s.item.node),
            KeyStep s => DeclarationReference.NewKeyDeclarationReference(s.item.node.Identifier),
            EnumValueStep s => DeclarationReference.NewEnumValueDeclarationReference(s.item.node),
            PageViewStep s => DeclarationReference.NewPageViewDeclarationReference(s.item.node),
            AnalysisViewStep s => DeclarationReference.NewAnalysisViewDeclarationReference(s.item.node),
            ReportDataItemStep s => DeclarationReference.NewReportDataItemDeclarationReference(new TypedIdentifier(s.item.node.DataItem, s.item.node.TypeDefinition(ObjectSymbol, index))),
            ReportColumnStep s => DeclarationReference.NewReportColumnDeclarationReference(s.item.node),
            ReportModifyElementStep s => DeclarationReference.NewReportModifyElementDeclarationReference(s.item.node),
            QueryDataItemStep s => DeclarationReference.NewQueryDataItemDeclarationReference(new TypedIdentifier(s.item.node.Name, TypeDefinition(s.item.node.TableReference, ObjectSymbol, index))),
            QueryColumnStep s => DeclarationReference.NewQueryColumnDeclarationReference(s.item.node.Name, s.item.node.DataItemTable, ObjectSymbol, s.item.node.Field, s.item.node.Method),
            QueryFilterStep s => DeclarationReference.NewQueryFilterDeclarationReference(s.item.node),
            XmlPortTextElementStep s => DeclarationReference.NewXmlPortTextElementDeclarationReference(s.item.node),
            XmlPortFieldElementStep s => DeclarationReference.NewXmlPortFieldElementDeclarationReference(s.item.node),
            XmlPortTextAttributeStep s => DeclarationReference.NewXmlPortTextAttributeDeclarationReference(s.item.node),
            XmlPortFieldAttributeStep s => DeclarationReference.NewXmlPortFieldAttributeDeclarationReference(s.item.node),
            XmlPortTableElementStep s => DeclarationReference.NewXmlPortTableElementDeclarationReference(new TypedIdentifier(s.item.node.Name, s.item.node.TypeDefinition(ObjectSymbol, index))),
            // A group declares nothing, as an area does not: controls and actions are named
            // uniquely in their object, and their paths name no group.
            PageActionStep { item.node.Action: not ConcretePageAction.PageActionGroup } s => DeclarationReference.NewPageActionDeclarationReference(Vallavan.Syntax.Extensions.ActionName(s.item.node.Action)),
            PageControlStep { item.node.Control: not ConcretePageControl.PageGroupControl } s => DeclarationReference.NewPageControlDeclarationReference(new PageControlNode(Vallavan.Syntax.Extensions.ControlName(s.item.node.Control),
                s.item.node.SubObjectReference != null && TryFindQualified(s.item.node.SubObjectReference.Value, index) is { IsSome: true } content
                    ? FSharpOption<Workspace.QualifiedObjectReference>.Some(content.Value) : null)),
            // Only a modify declares its control or action; an added one declares itself, a move nothing.
            PageControlChangeStep { item.node.Change: ConcreteControlChange.Modify m } =>
                DeclarationReference.NewPageControlChangeDeclarationReference(PageControlOrAreaNode.NewControl(m.Item.Item1)),
            PageActionChangeStep { item.node.Change: ConcreteActionChange.Modify m } =>
                DeclarationReference.NewPageActionChangeDeclarationReference(PageActionOrAreaNode.NewAction(m.Item.name)),
            _ => FSharpOption<DeclarationReference>.None,
        };
        // An F# option None is null, so this tests for Some. When a step declares something,
        // AddDeclarationReference receives the step, the builder and the index, and this method
        // does not recurse further. When the step declares nothing and is not Top, the search
        // moves to the parent. At Top with nothing declared, the builder is left unchanged.
        if (declared != null)
            global::Helpers.CodeHelpers.AddDeclarationReference(this, acc, index, declared.Value);
        else if (this is not Top)
            UpOf(this).DeclarationReferencesImpl(acc, index);
    }

}

/// <summary>Labels of node paths.</summary>
public static class Typex_NodePath
{
    /// <summary>
    /// The path's own label (see NodePath.Label); with parents, the labels of every step from the
    /// top down to this one, joined by the separator (" > " when none is given).
    /// </summary>
    public static string PathLabel(this NodePath path, bool verbose, bool withParents, string separator)
    {
        // Without parents, the result is the step's own label alone and no separator is used.
        if (!withParents)
            return path.Label(verbose);
        var labels = new System.Collections.Generic.List<string>();
        // TryUp gives ValueNone only at Top, so the loop adds Top's label and then stops. Labels
        // are gathered innermost first.
        for (FSharpValueOption<NodePath> p = FSharpValueOption<NodePath>.NewValueSome(path); p.IsSome; p = p.Value.TryUp)
            labels.Add(p.Value.Label(verbose));
        // The reversal puts the labels in top-down order. For example, with Top labelled A, a
        // procedure step labelled B and a variable step labelled C, the labels are gathered as C,
        // B, A, reversed to A, B, C, and joined as "A > B > C".
        labels.Reverse();
        // Only a null separator is replaced by " > "; any other string is used as given.
        return string.Join(separator ?? " > ", labels);
    }
}
