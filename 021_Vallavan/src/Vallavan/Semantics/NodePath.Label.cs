/*
 * Turns one step of a node path into a short readable label, picking the text by the step's
 * concrete subclass. Steps that carry a name hand a kind word and an identifier to the shared
 * formatting helpers along with the caller's verbose flag. Steps with no name of their own give a
 * fixed word. Two local helpers wrap identifiers as F# value options so every named arm can call
 * the same identifier formatter. A second member forwards a chooser to the path's own Choose.
 */
namespace Vallavan.Semantics {
    using System;
    using System.Linq;
    using Microsoft.FSharp.Core;
    using PathLabel = global::Helpers.CodeHelpers;

    public abstract partial class NodePath {
        /// <summary>
        /// Gives the label for this step alone, not for the whole path. The verbose flag is not
        /// read here; it goes unchanged to the helper that formats each named arm.
        /// </summary>
        public string Label(bool verbose) {
            return this switch {
                NodePath.Top s => PathLabel.Format(verbose, "Top", s.item),
                NodePath.ObjectStep s => PathLabel.Format(verbose, "Object", ObjectText(s.item.Node.NameReference)),
                NodePath.ProcedureStep s => PathLabel.FormatIdentifier(verbose, "Procedure",
                    Some(Vallavan.Syntax.Extensions.ProcedureSignature(s.item.Node).Item3)),
                NodePath.EventStep s => PathLabel.FormatIdentifier(verbose, "Event", Some(s.item.Node)),
                NodePath.TypeDefinitionStep _ => "Type definition",
                NodePath.DotStep _ => "Dot",
                NodePath.WithDoStep _ => "WithDo",
                NodePath.AssignStep _ => "Assign",
                NodePath.TriggerStep s => PathLabel.FormatIdentifier(verbose, "Trigger", Some(s.item.Node.Identifier)),
                NodePath.ScopeStep _ => "Scope",
                NodePath.IsAsStep _ => "IsAs",
                NodePath.CallStep s => PathLabel.FormatIdentifier(verbose, "Call", Some(s.item.Node.Function)),
                NodePath.FieldStep s => PathLabel.Format(verbose, "Field",
                    string.Concat("#", s.item.Node.Item1.ToString(null, System.Globalization.CultureInfo.InvariantCulture), "=", s.item.Node.Item2.Name)),
                NodePath.SystemFieldStep s => PathLabel.Format(verbose, "SystemField",
                    string.Concat("#", s.item.Node.Index.ToString(null, System.Globalization.CultureInfo.InvariantCulture), "=", s.item.Node.Name)),
                NodePath.FieldModificationStep s => PathLabel.FormatIdentifier(verbose, "FieldModification", Some(s.item.Node)),
                NodePath.KeyStep s => PathLabel.FormatIdentifier(verbose, "Key", Some(s.item.Node.Identifier)),
                NodePath.FieldGroupStep s => PathLabel.FormatIdentifier(verbose, "FieldGroup", Some(s.item.Node.Identifier)),
                NodePath.FieldGroupModificationStep s => PathLabel.FormatIdentifier(verbose, "FieldGroupModification", Some(s.item.Node.Identifier)),
                NodePath.RootPropertyStep s => PathLabel.FormatIdentifier(verbose, "RootProperty", Vallavan.Syntax.Extensions.PropertyName(s.item.Node)),
                NodePath.PropertyStep s => PathLabel.FormatIdentifier(verbose, "Property", Vallavan.Syntax.Extensions.PropertyName(s.item.Node)),
                NodePath.LinkPropertyStep s => PathLabel.FormatIdentifier(verbose, "LinkProperty", Vallavan.Syntax.Extensions.PropertyName(s.item.Node)),
                NodePath.CalcFormulaPropertyStep s => PathLabel.FormatIdentifier(verbose, "CalcFormulaProperty",
                    Some(Vallavan.Syntax.Extensions.CalcFormulaName(s.item.Node.Formula))),
                NodePath.ExpressionPropertyStep s => PathLabel.FormatIdentifier(verbose, "ExpressionProperty", Vallavan.Syntax.Extensions.PropertyName(s.item.Node)),
                NodePath.EnumLiteralPropertyStep s => PathLabel.FormatIdentifier(verbose, "EnumLiteralProperty", Vallavan.Syntax.Extensions.PropertyName(s.item.Node.Property)),
                NodePath.OptionLiteralPropertyStep s => PathLabel.FormatIdentifier(verbose, "OptionLiteralProperty", Vallavan.Syntax.Extensions.PropertyName(s.item.Node.Property)),
                NodePath.PageFieldReferencePropertyStep s => PathLabel.FormatIdentifier(verbose, "PageFieldReferenceProperty", Vallavan.Syntax.Extensions.PropertyName(s.item.Node)),
                NodePath.OrderByPropertyStep s => PathLabel.FormatIdentifier(verbose, "OrderByProperty", Vallavan.Syntax.Extensions.PropertyName(s.item.Node)),
                NodePath.ViewPropertyStep s => PathLabel.FormatIdentifier(verbose, "ViewProperty", Vallavan.Syntax.Extensions.PropertyName(s.item.Node)),
                NodePath.FieldListPropertyStep s => PathLabel.FormatIdentifier(verbose, "FieldListProperty", Vallavan.Syntax.Extensions.PropertyName(s.item.Node)),
                NodePath.TableRelationStep s => "TableRelation " + s.item.Node.RelatedTableField.ToAlString(null),
                NodePath.ConditionStep s => PathLabel.FormatIdentifier(verbose, "Condition", Some(s.item.Node.Field)),
                NodePath.ReportDataItemStep s => PathLabel.FormatIdentifier(verbose, "ReportDataItem", Some(s.item.Node.DataItem)),
                NodePath.ReportColumnStep s => PathLabel.FormatIdentifier(verbose, "ReportColumn", Some(s.item.Node)),
                NodePath.ReportLayoutStep s => PathLabel.FormatIdentifier(verbose, "ReportLayout", Some(s.item.Node)),
                NodePath.ReportLabelStep s => PathLabel.FormatIdentifier(verbose, "ReportLabel", Some(s.item.Node)),
                NodePath.ReportAddColumnsStep s => PathLabel.FormatIdentifier(verbose, "ReportAddColumns", Some(s.item.Node.Anchor)),
                NodePath.ReportAddDataItemsStep s => PathLabel.FormatIdentifier(verbose, "ReportAddDataItems", Some(s.item.Node.Anchor)),
                NodePath.ReportModifyElementStep s => PathLabel.FormatIdentifier(verbose, "ReportModifyElement", Some(s.item.Node)),
                NodePath.QueryDataItemStep s => PathLabel.FormatIdentifier(verbose, "QueryDataItem", Some(s.item.Node.Name)),
                NodePath.QueryColumnStep s => PathLabel.FormatIdentifier(verbose, "QueryColumn", Some(s.item.Node.Name)),
                NodePath.QueryFilterStep s => PathLabel.FormatIdentifier(verbose, "QueryFilter", Some(s.item.Node)),
                NodePath.XmlPortTableElementStep s => PathLabel.FormatIdentifier(verbose, "XmlPortTableElement", Some(s.item.Node.Name)),
                NodePath.XmlPortTextElementStep s => PathLabel.FormatIdentifier(verbose, "XmlPortTextElement", Some(s.item.Node)),
                NodePath.XmlPortTextAttributeStep s => PathLabel.FormatIdentifier(verbose, "XmlPortTextAttribute", Some(s.item.Node)),
                NodePath.XmlPortFieldElementStep s => PathLabel.FormatIdentifier(verbose, "XmlPortFieldElement", Some(s.item.Node)),
                NodePath.XmlPortFieldAttributeStep s => PathLabel.FormatIdentifier(verbose, "XmlPortFieldAttribute", Some(s.item.Node)),
                NodePath.PageControlStep s => PathLabel.FormatIdentifier(verbose, "PageControl",
                    Some(Vallavan.Syntax.Extensions.ControlName(s.item.Node.Control))),
                NodePath.PageControlAreaStep s => PathLabel.FormatIdentifier(verbose, "PageControlArea", Some(s.item.Node)),
                NodePath.PageControlChangeStep s => PathLabel.FormatIdentifier(verbose, "PageControlChange",
                    Some(Vallavan.Syntax.Extensions.ControlChangeName(s.item.Node.Change))),
                NodePath.PageActionStep s => PathLabel.FormatIdentifier(verbose, "PageAction",
                    Some(Vallavan.Syntax.Extensions.ActionName(s.item.Node.Action))),
                NodePath.PageActionRefStep s => PathLabel.FormatIdentifier(verbose, "PageActionReference",
                    Some(s.item.Node.ActionReference)),
                NodePath.PageActionAreaStep s => PathLabel.FormatIdentifier(verbose, "PageActionArea", Some(s.item.Node)),
                NodePath.PageActionChangeStep s => PathLabel.FormatIdentifier(verbose, "PageActionChange",
                    Some(Vallavan.Syntax.Extensions.ActionChangeName(s.item.Node.Change))),
                NodePath.PageViewStep s => PathLabel.FormatIdentifier(verbose, "PageView", Some(s.item.Node)),
                NodePath.PageViewChangeStep s => PathLabel.FormatIdentifier(verbose, "PageViewChange",
                    ToValueOption(Vallavan.Syntax.Extensions.PageViewChangeName(s.item.Node.Change))),
                NodePath.AnalysisViewStep s => PathLabel.FormatIdentifier(verbose, "AnalysisView", Some(s.item.Node)),
                NodePath.AnalysisViewChangeStep s => PathLabel.FormatIdentifier(verbose, "AnalysisViewChange",
                    ToValueOption(Vallavan.Syntax.Extensions.AnalysisViewChangeName(s.item.Node.Change))),
                NodePath.VariableDeclarationsStep _ => "VariableDelarations",
                NodePath.VariableStep s => PathLabel.FormatIdentifier(verbose, "Variable", Some(s.item.Node.TypedIdentifier.Identifier)),
                NodePath.ParameterStep s => PathLabel.FormatIdentifier(verbose, "Parameter", Some(s.item.Node.TypedIdentifier.Identifier)),
                NodePath.RequestPageStep _ => "RequestPage",
                NodePath.EnumValueStep s => PathLabel.FormatIdentifier(verbose, "EnumValue", Some(s.item.Node)),
                NodePath.OptionValueStep s => PathLabel.FormatIdentifier(verbose, "OptionValue", ToValueOption(s.item.Node.Identifier)),
                NodePath.DotNetAssemblyStep s => PathLabel.FormatIdentifier(verbose, "DotNetAssembly", Some(s.item.Node)),
                NodePath.DotNetTypeStep s => PathLabel.FormatIdentifier(verbose, "DotNetType", Some(s.item.Node.Identifier)),
                NodePath.EventSubscriberStep s => PathLabel.FormatIdentifier(verbose, "EventSubscriber", Some(s.item.Node.Identifier)),
                _ => throw new InvalidOperationException()
            };

            // Wraps an identifier that is always present as a value-some. Arms whose node holds a
            // plain identifier then have the same argument type as arms whose name may be missing.
            static FSharpValueOption<Vallavan.Syntax.Identifier> Some(Vallavan.Syntax.Identifier identifier) =>
                FSharpValueOption<Vallavan.Syntax.Identifier>.NewValueSome(identifier);

            // Turns an F# reference option into the struct value option that FormatIdentifier
            // takes. F# represents None of FSharpOption as null, so a null input becomes ValueNone
            // and anything else becomes ValueSome of its Value. The label then has no name part
            // where none was found, and Value is never read on null.
            static FSharpValueOption<Vallavan.Syntax.Identifier> ToValueOption(FSharpOption<Vallavan.Syntax.Identifier> option) =>
                option == null
                    ? FSharpValueOption<Vallavan.Syntax.Identifier>.ValueNone
                    : FSharpValueOption<Vallavan.Syntax.Identifier>.NewValueSome(option.Value);

            // Gives the object's type name, then one space, then the reference text (its id or
            // its qualified name).
            static string ObjectText(Vallavan.Syntax.ObjectReference reference) =>
                string.Concat(
                    Vallavan.Syntax.Typex_ObjectReference.GetTypeName(reference),
                    " ",
                    reference.Reference.ToString());
        }

        /// <summary>
        /// Hands the chooser unchanged to this path's Choose and returns its result, a value option
        /// of the chooser's result type.
        /// </summary>
        public FSharpValueOption<t> TryPickV<t>(FSharpFunc<NodePath, FSharpValueOption<t>> chooser) => this.Choose(chooser);
    }
}
