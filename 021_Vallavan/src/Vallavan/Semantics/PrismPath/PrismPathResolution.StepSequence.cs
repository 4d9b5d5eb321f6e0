/*
 * Turns one node-path subpath into the prism-path steps that name it, as a lazily generated
 * sequence whose position is held in the pc field. Each GenerateNext call switches on pc - 1. Any
 * value outside the listed states starts the work: it switches on the subpath's tag, stores one
 * step in current, sets pc to a state number and returns 1. The next call lands on that state,
 * which for nearly every tag ends the sequence by setting pc to 57 and returning 0, so most
 * subpaths give one step and some give none. Procedures are the exception: their identifier is
 * kept in the identifier field so that the following call can add an overload-index step looked up
 * in the symbol index.
 */
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using Vallavan.Index;
using Vallavan.Index.Symbol;
using Vallavan.Syntax;
using Vallavan.Syntax.PrismPath;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Vallavan.Semantics.PrismPath;

public static partial class PrismPathResolution
{
    internal sealed partial class SubpathStepSequence : GeneratedSequenceBase<PrismPathStep>
    {
        /// <summary>
        /// Yields one step per call: it returns 1 with the step in current while steps remain, and
        /// 0 with current reset once the subpath is done. The state machine's position lives only
        /// in pc and identifier, so a call's result depends on which state the previous call left
        /// behind.
        /// </summary>
        public override int GenerateNext(ref IEnumerable<PrismPathStep> next)
        {
            Step<Vallavan.Syntax.AlObject> item;
            Step<VariableStep> item2;
            Step<ParameterStep> item3;
            Vallavan.Syntax.ProcedureDeclaration procedure;
            string name;
            // A state number k set before returning is handled by case k - 1 on the next call. For
            // example, a procedure sets pc to 4 and is resumed in case 3, and an overload step
            // sets pc to 5 and is resumed in case 4. Any pc that maps outside the case labels
            // falls to default, which begins the subpath.
            switch (pc - 1)
            {
                // The entry state: picks the step kind and name from the subpath's tag. Every
                // branch that yields returns at once, and the branches that yield nothing break
                // out to the shared ending below.
                default:
                {
                    switch (subpath.Tag)
                    {
                        case NodePath.NodeTags.Object:
                            item = ((NodePath.ObjectStep)subpath).item;
                            // Only when qnaming's tag is 0 is the object's namespace looked up;
                            // any other tag, or a symbol with no namespace, leaves ns null and
                            // gives an unqualified name.
                            FSharpOption<QualifiedName> ns = qnaming.Tag == 0 ? symbols.TryNamespace(nodePath.ObjectSymbol) : null;
                            // With a namespace, the object's name is appended to the namespace's
                            // identifiers before dot-quoting. For example, namespace identifiers A
                            // and B with object C give a qualified name of three identifiers A, B,
                            // C. Without one, only the bare object name is dot-quoted.
                            name = ns == null
                                       ? PrismPathNameParser.DotQuoteUnqualifiedName(item.Syntax.Name)
                                       : PrismPathNameParser.DotQuoteQualifiedName(new QualifiedName(ns.Value.Identifiers.Add(new Identifier(item.Syntax.Name, new Position(0, 0, 0, 0)))));
                            pc = 1;
                            // The step kind is the object type's numeric value cast to
                            // PrismPathStepKind, so the object-type members of both enums must
                            // keep matching numbers. Unlike the other steps, this one is built
                            // directly instead of through NamedStep.
                            current = new PrismPathStep((PrismPathStepKind)(int)item.Syntax.ObjectType, PrismPathStepValue.NewName(name));
                            return 1;
                        case NodePath.NodeTags.Variable:
                            item2 = ((NodePath.VariableStep)subpath).item;
                            pc = 2;
                            // Variables and parameters are both named from the identifier inside
                            // their typed identifier, not from the type.
                            current = NamedStep(PrismPathStepKind.Variable, item2.Syntax.TypedIdentifier.Identifier.Name);
                            return 1;
                        case NodePath.NodeTags.Parameter:
                            item3 = ((NodePath.ParameterStep)subpath).item;
                            pc = 3;
                            current = NamedStep(PrismPathStepKind.Parameter, item3.Syntax.TypedIdentifier.Identifier.Name);
                            return 1;
                        case NodePath.NodeTags.Procedure:
                            // The procedure's name comes from the third item of its signature.
                            procedure = ((NodePath.ProcedureStep)subpath).item.Syntax;
                            // Kept in a field rather than a local because it must survive until
                            // the next call, where case 3 uses its name and start position to find
                            // the overload.
                            identifier = Vallavan.Syntax.Extensions.ProcedureSignature(procedure).Item3;
                            // State 4 resumes in case 3, which may add a second, overload step
                            // after this name step.
                            pc = 4;
                            current = NamedStep(PrismPathStepKind.Procedure, identifier.Name);
                            return 1;
                        case NodePath.NodeTags.Event:
                            pc = 6;
                            current = NamedStep(PrismPathStepKind.Event, ((NodePath.EventStep)subpath).item.Syntax.Name);
                            return 1;
                        case NodePath.NodeTags.Trigger:
                            pc = 7;
                            current = NamedStep(PrismPathStepKind.Trigger, ((NodePath.TriggerStep)subpath).item.Syntax.Identifier.Name);
                            return 1;
                        case NodePath.NodeTags.Field:
                            pc = 8;
                            // A field is named from the second item of its syntax.
                            current = NamedStep(PrismPathStepKind.Field, ((NodePath.FieldStep)subpath).item.Syntax.Item2.Name);
                            return 1;
                        case NodePath.NodeTags.SystemField:
                            pc = 9;
                            current = NamedStep(PrismPathStepKind.SystemField, ((NodePath.SystemFieldStep)subpath).item.Syntax.Name);
                            return 1;
                        case NodePath.NodeTags.FieldModification:
                            pc = 10;
                            // A field modification yields a Modify step named after the field it
                            // changes.
                            current = NamedStep(PrismPathStepKind.Modify, ((NodePath.FieldModificationStep)subpath).item.Syntax.Name);
                            return 1;
                        case NodePath.NodeTags.Key:
                            pc = 11;
                            current = NamedStep(PrismPathStepKind.Key, ((NodePath.KeyStep)subpath).item.Syntax.Identifier.Name);
                            return 1;
                        case NodePath.NodeTags.LinkProperty:
                        case NodePath.NodeTags.ExpressionProperty:
                        case NodePath.NodeTags.PageFieldReferenceProperty:
                        case NodePath.NodeTags.OrderByProperty:
                        case NodePath.NodeTags.ViewProperty:
                        case NodePath.NodeTags.FieldListProperty:
                        case NodePath.NodeTags.Property:
                        {
                            // Seven tags carry the same property step type under different
                            // wrappers; this match unwraps each to its item. The final arm casts
                            // to PropertyStep, which is the only tag left once the six others are
                            // matched.
                            Step<Vallavan.Syntax.Property> property = subpath switch
                            {
                                NodePath.LinkPropertyStep step => step.item,
                                NodePath.ExpressionPropertyStep step => step.item,
                                NodePath.PageFieldReferencePropertyStep step => step.item,
                                NodePath.OrderByPropertyStep step => step.item,
                                NodePath.ViewPropertyStep step => step.item,
                                NodePath.FieldListPropertyStep step => step.item,
                                _ => ((NodePath.PropertyStep)subpath).item
                            };
                            pc = 14;
                            // All seven wrappers produce the same Property step, so the wrapper
                            // kind leaves no trace in the path.
                            current = NamedStep(PrismPathStepKind.Property, property.Syntax.PropertyName.Name);
                            return 1;
                        }
                        case NodePath.NodeTags.CalcFormulaProperty:
                            pc = 15;
                            // Calc-formula, enum-literal and option-literal steps wrap a property,
                            // so their name is read one level deeper, through Syntax.Property.
                            current = NamedStep(PrismPathStepKind.Property, ((NodePath.CalcFormulaPropertyStep)subpath).item.Syntax.Property.PropertyName.Name);
                            return 1;
                        case NodePath.NodeTags.EnumLiteralProperty:
                            pc = 16;
                            current = NamedStep(PrismPathStepKind.Property, ((NodePath.EnumLiteralPropertyStep)subpath).item.Syntax.Property.PropertyName.Name);
                            return 1;
                        case NodePath.NodeTags.OptionLiteralProperty:
                            pc = 17;
                            current = NamedStep(PrismPathStepKind.Property, ((NodePath.OptionLiteralPropertyStep)subpath).item.Syntax.Property.PropertyName.Name);
                            return 1;
                        case NodePath.NodeTags.RequestPage:
                            pc = 18;
                            // A request page is named by its keyword rather than by an identifier.
                            current = NamedStep(PrismPathStepKind.RequestPage, ((NodePath.RequestPageStep)subpath).item.Syntax.Keyword.Name);
                            return 1;
                        case NodePath.NodeTags.ReportDataItem:
                            pc = 19;
                            current = NamedStep(PrismPathStepKind.DataItem, ((NodePath.ReportDataItemStep)subpath).item.Syntax.DataItem.Name);
                            return 1;
                        case NodePath.NodeTags.ReportColumn:
                            pc = 20;
                            current = NamedStep(PrismPathStepKind.Column, ((NodePath.ReportColumnStep)subpath).item.Syntax.Name);
                            return 1;
                        case NodePath.NodeTags.ReportLayout:
                            pc = 21;
                            current = NamedStep(PrismPathStepKind.Layout, ((NodePath.ReportLayoutStep)subpath).item.Syntax.Name);
                            return 1;
                        case NodePath.NodeTags.ReportLabel:
                            pc = 22;
                            current = NamedStep(PrismPathStepKind.Label, ((NodePath.ReportLabelStep)subpath).item.Syntax.Name);
                            return 1;
                        case NodePath.NodeTags.ReportAddColumns:
                            pc = 23;
                            // Added report columns always give an Add step named after their
                            // anchor.
                            current = NamedStep(PrismPathStepKind.Add, ((NodePath.ReportAddColumnsStep)subpath).item.Syntax.Anchor.Name);
                            return 1;
                        case NodePath.NodeTags.ReportAddDataItems:
                            pc = 24;
                            // Added report data items instead take their kind from the
                            // positioning, via OfAddPositioning, so the kind varies with the
                            // position while the name is still the anchor.
                            current = NamedStep(Typex_PrismPathStepKind.OfAddPositioning(((NodePath.ReportAddDataItemsStep)subpath).item.Syntax.Positioning), ((NodePath.ReportAddDataItemsStep)subpath).item.Syntax.Anchor.Name);
                            return 1;
                        case NodePath.NodeTags.ReportModifyElement:
                            pc = 25;
                            current = NamedStep(PrismPathStepKind.Modify, ((NodePath.ReportModifyElementStep)subpath).item.Syntax.Name);
                            return 1;
                        case NodePath.NodeTags.QueryDataItem:
                            pc = 26;
                            current = NamedStep(PrismPathStepKind.DataItem, ((NodePath.QueryDataItemStep)subpath).item.Syntax.Name.Name);
                            return 1;
                        case NodePath.NodeTags.QueryColumn:
                            pc = 27;
                            current = NamedStep(PrismPathStepKind.Column, ((NodePath.QueryColumnStep)subpath).item.Syntax.Name.Name);
                            return 1;
                        case NodePath.NodeTags.QueryFilter:
                            pc = 28;
                            current = NamedStep(PrismPathStepKind.Filter, ((NodePath.QueryFilterStep)subpath).item.Syntax.Name);
                            return 1;
                        case NodePath.NodeTags.XmlPortTableElement:
                            pc = 29;
                            current = NamedStep(PrismPathStepKind.TableElement, ((NodePath.XmlPortTableElementStep)subpath).item.Syntax.Name.Name);
                            return 1;
                        case NodePath.NodeTags.XmlPortTextElement:
                            pc = 30;
                            current = NamedStep(PrismPathStepKind.TextElement, ((NodePath.XmlPortTextElementStep)subpath).item.Syntax.Name);
                            return 1;
                        case NodePath.NodeTags.XmlPortTextAttribute:
                            pc = 31;
                            current = NamedStep(PrismPathStepKind.TextAttribute, ((NodePath.XmlPortTextAttributeStep)subpath).item.Syntax.Name);
                            return 1;
                        case NodePath.NodeTags.XmlPortFieldElement:
                            pc = 32;
                            current = NamedStep(PrismPathStepKind.FieldElement, ((NodePath.XmlPortFieldElementStep)subpath).item.Syntax.Name);
                            return 1;
                        case NodePath.NodeTags.XmlPortFieldAttribute:
                            pc = 33;
                            current = NamedStep(PrismPathStepKind.FieldAttribute, ((NodePath.XmlPortFieldAttributeStep)subpath).item.Syntax.Name);
                            return 1;
                        case NodePath.NodeTags.PageControl:
                            pc = 34;
                            // A page control's name is taken through the ControlName extension on
                            // the wrapped control.
                            current = NamedStep(PrismPathStepKind.Control, Vallavan.Syntax.Extensions.ControlName(((NodePath.PageControlStep)subpath).item.Syntax.Control).Name);
                            return 1;
                        case NodePath.NodeTags.PageControlArea:
                            pc = 35;
                            current = NamedStep(PrismPathStepKind.Area, ((NodePath.PageControlAreaStep)subpath).item.Syntax.Name);
                            return 1;
                        case NodePath.NodeTags.PageAction:
                            pc = 36;
                            current = NamedStep(PrismPathStepKind.Action, Vallavan.Syntax.Extensions.ActionName(((NodePath.PageActionStep)subpath).item.Syntax.Action).Name);
                            return 1;
                        case NodePath.NodeTags.PageActionRef:
                            pc = 37;
                            // An action reference gives the same Action kind as an action, so the
                            // two cannot be told apart in the path.
                            current = NamedStep(PrismPathStepKind.Action, Vallavan.Syntax.Extensions.ActionName(((NodePath.PageActionRefStep)subpath).item.Syntax.Action).Name);
                            return 1;
                        case NodePath.NodeTags.PageActionArea:
                            pc = 38;
                            current = NamedStep(PrismPathStepKind.Area, ((NodePath.PageActionAreaStep)subpath).item.Syntax.Name);
                            return 1;
                        case NodePath.NodeTags.PageView:
                            pc = 39;
                            current = NamedStep(PrismPathStepKind.View, ((NodePath.PageViewStep)subpath).item.Syntax.Name);
                            return 1;
                        case NodePath.NodeTags.AnalysisView:
                            pc = 40;
                            current = NamedStep(PrismPathStepKind.AnalysisView, ((NodePath.AnalysisViewStep)subpath).item.Syntax.Name);
                            return 1;
                        case NodePath.NodeTags.PageControlChange:
                            {
                                // The control change is one of modify, move or add, tested in that
                                // order.
                                ConcreteControlChange change = ((NodePath.PageControlChangeStep)subpath).item.Syntax.Change;
                                if (change.IsModify)
                                {
                                    pc = 41;
                                    // A modification gives a plain Modify step named after the
                                    // changed control.
                                    current = NamedStep(PrismPathStepKind.Modify, Vallavan.Syntax.Extensions.ControlChangeName(change).Name);
                                    return 1;
                                }
                                if (change.IsMove)
                                {
                                    // A move's kind comes from the first item of its payload, its
                                    // positioning, through OfMovePositioning.
                                    Positioning positioning = ((ConcreteControlChange.Move)change).Item.Item1;
                                    pc = 42;
                                    current = NamedStep(Typex_PrismPathStepKind.OfMovePositioning(positioning), Vallavan.Syntax.Extensions.ControlChangeName(change).Name);
                                    return 1;
                                }
                                // Anything that is neither modify nor move is read as an Add, with
                                // its positioning mapped through OfAddPositioning. The cast throws
                                // if the change is of any other case.
                                Positioning positioning2 = ((ConcreteControlChange.Add)change).Item.Item1;
                                pc = 43;
                                current = NamedStep(Typex_PrismPathStepKind.OfAddPositioning(positioning2), Vallavan.Syntax.Extensions.ControlChangeName(change).Name);
                                return 1;
                            }
                        case NodePath.NodeTags.PageActionChange:
                            {
                                // Same three-way split as the control change above, with
                                // ActionChangeName supplying the name in every branch.
                                ConcreteActionChange change3 = ((NodePath.PageActionChangeStep)subpath).item.Syntax.Change;
                                if (change3.IsModify)
                                {
                                    pc = 44;
                                    current = NamedStep(PrismPathStepKind.Modify, Vallavan.Syntax.Extensions.ActionChangeName(change3).Name);
                                    return 1;
                                }
                                if (change3.IsMove)
                                {
                                    // The positioning is the first item of the move's payload,
                                    // mapped through OfMovePositioning, as for controls.
                                    Positioning positioning3 = ((ConcreteActionChange.Move)change3).Item.Item1;
                                    pc = 45;
                                    current = NamedStep(Typex_PrismPathStepKind.OfMovePositioning(positioning3), Vallavan.Syntax.Extensions.ActionChangeName(change3).Name);
                                    return 1;
                                }
                                // The remaining case is read as an Add, and its positioning picks
                                // the kind through OfAddPositioning.
                                Positioning positioning4 = ((ConcreteActionChange.Add)change3).Item.Item1;
                                pc = 46;
                                current = NamedStep(Typex_PrismPathStepKind.OfAddPositioning(positioning4), Vallavan.Syntax.Extensions.ActionChangeName(change3).Name);
                                return 1;
                            }
                        // A view modification, named from the step's own Identifier. A view add or move gives no
                        // step: it is named by its keyword, which no lookup finds as an anchor, and the views it adds
                        // are named uniquely in the extension, so their path is the extension's view (as find_symbols gives it).
                        case NodePath.NodeTags.PageViewChange:
                            {
                                Step<PageViewChangeStep> item4 = ((NodePath.PageViewChangeStep)subpath).item;
                                // Only IsModify is tested here, so both move and add fall through
                                // to the break.
                                ConcreteViewChange change2 = item4.Syntax.Change;
                                if (change2.IsModify)
                                {
                                    pc = 47;
                                    // The name is the LinkId of the step itself, not a name taken
                                    // from the change.
                                    current = NamedStep(PrismPathStepKind.Modify, item4.Syntax.LinkId.Name);
                                    return 1;
                                }
                                // Leaves the switch with nothing yielded, ending the sequence with
                                // no steps for this subpath.
                                break;
                            }
                        // An analysis view change, split by modify, move and add, named from the step's Identifier.
                        case NodePath.NodeTags.AnalysisViewChange:
                            {
                                Step<AnalysisViewChangeStep> item5 = ((NodePath.AnalysisViewChangeStep)subpath).item;
                                AnalysisViewChange change4 = item5.Syntax.Change;
                                if (change4.IsModify)
                                {
                                    pc = 50;
                                    current = NamedStep(PrismPathStepKind.Modify, item5.Syntax.LinkId.Name);
                                    return 1;
                                }
                                if (change4.IsMove)
                                {
                                    // Here the positioning is a named field of the move case, not
                                    // a tuple item as in the control and action changes.
                                    Positioning positioning7 = ((AnalysisViewChange.Move)change4).positioning;
                                    pc = 51;
                                    current = NamedStep(Typex_PrismPathStepKind.OfMovePositioning(positioning7), item5.Syntax.LinkId.Name);
                                    return 1;
                                }
                                // Whatever is neither modify nor move is read as an Add.
                                Positioning positioning8 = ((AnalysisViewChange.Add)change4).positioning;
                                pc = 52;
                                current = NamedStep(Typex_PrismPathStepKind.OfAddPositioning(positioning8), item5.Syntax.LinkId.Name);
                                return 1;
                            }
                        case NodePath.NodeTags.EnumValue:
                            pc = 53;
                            // Enum values and named option values share the EnumValue kind.
                            current = NamedStep(PrismPathStepKind.EnumValue, ((NodePath.EnumValueStep)subpath).item.Syntax.Name);
                            return 1;
                        case NodePath.NodeTags.OptionValue:
                        {
                            Step<Vallavan.Syntax.OptionValue> item6 = ((NodePath.OptionValueStep)subpath).item;
                            // The identifier is an F# option, and None is represented as null, so
                            // an option value without an identifier yields no step and ends the
                            // sequence.
                            if (item6.Syntax.Identifier != null)
                            {
                                pc = 54;
                                current = NamedStep(PrismPathStepKind.EnumValue, item6.Syntax.Identifier.Value.Name);
                                return 1;
                            }
                            break;
                        }
                        case NodePath.NodeTags.DotNetAssembly:
                            pc = 55;
                            current = NamedStep(PrismPathStepKind.DotNetAssembly, ((NodePath.DotNetAssemblyStep)subpath).item.Syntax.Name);
                            return 1;
                        case NodePath.NodeTags.DotNetType:
                        {
                            Step<DotNetTypeStep> item7 = ((NodePath.DotNetTypeStep)subpath).item;
                            // When the .NET type has an alias, the alias names the step; otherwise
                            // the type's own identifier does.
                            Identifier value2 = (item7.Syntax.Alias == null) ? item7.Syntax.Identifier : item7.Syntax.Alias.Value;
                            pc = 56;
                            current = NamedStep(PrismPathStepKind.DotNetType, value2.Name);
                            return 1;
                        }
                    }
                    // Unmatched tags reach here and end the sequence without yielding: a field group and its
                    // modification among them, as the index keeps no declaration of either, so their path is the object's.
                    break;
                }
                // Reached only on the call after a procedure step, while identifier still holds
                // that procedure's name. The lookup goes through the object's symbols, passing the
                // name together with the identifier's start index, so the index can pick out which
                // overload this declaration is.
                case 3:
                {
                    FSharpValueOption<int> overloadIndex = symbols.Object(nodePath.ObjectSymbol).TryProcedureOverloadIndex(identifier.Name, identifier.Position.StartIndex);
                    // When the index reports an overload number, it is yielded as a second step
                    // carrying an index value rather than a name.
                    if (overloadIndex.IsSome)
                    {
                        // State 5 resumes in case 4, which clears the field and ends the sequence.
                        pc = 5;
                        current = new PrismPathStep(PrismPathStepKind.Overload, PrismPathStepValue.NewIndex(overloadIndex.Value));
                        return 1;
                    }
                    // No overload index: the field is cleared and the sequence ends after the
                    // single name step.
                    identifier = null;
                    break;
                }
                // Follows an overload step: the stored identifier is released before finishing.
                case 4:
                    identifier = null;
                    break;
                // Terminal states: every single-step tag resumes here, and so does the finished
                // state 57, which maps to 56. Each of them falls through to the ending, so calling
                // again after the end keeps returning 0.
                case 0:
                case 1:
                case 2:
                case 5:
                case 6:
                case 7:
                case 8:
                case 9:
                case 10:
                case 11:
                case 12:
                case 13:
                case 14:
                case 15:
                case 16:
                case 17:
                case 18:
                case 19:
                case 20:
                case 21:
                case 22:
                case 23:
                case 24:
                case 25:
                case 26:
                case 27:
                case 28:
                case 29:
                case 30:
                case 31:
                case 32:
                case 33:
                case 34:
                case 35:
                case 36:
                case 37:
                case 38:
                case 39:
                case 40:
                case 41:
                case 42:
                case 43:
                case 44:
                case 45:
                case 46:
                case 47:
                case 48:
                case 49:
                case 50:
                case 51:
                case 52:
                case 53:
                case 54:
                case 55:
                case 56:
                    break;
            }
            // The shared ending: pc 57 marks the sequence as finished and current is reset, so no
            // stale step remains after the final 0.
            pc = 57;
            current = default(PrismPathStep);
            return 0;
        }
    }
}
