/*
 * Reads typed values out of the property lists held by index symbol nodes, and converts symbol
 * nodes into the syntax-level shapes used elsewhere. Most static helpers share one pattern. Each
 * builds a small FSharpFunc picker that wraps one Vallavan.Syntax.Extensions lookup for a single
 * PropertySymbolNode, reverses the container's property list, and lets SeqModule.TryPick return
 * the first hit, so a later property overrides an earlier one. GetBooleanProperty,
 * TryGetObsoleteState, GetObsoleteState and GetNamedIdReference build on these scans by
 * interpreting what they find, supplying defaults or joining two scans. PropertySet wraps one list
 * for repeated lookups but scans it in stored order, and the remaining helpers map symbol kinds
 * and turn variable, parameter and field nodes into identifiers.
 */
namespace Vallavan.Index.Symbol;

public static partial class Typex_SymbolNodes
{
    /// <summary>
    /// Maps a symbol kind to the step kind used for a path, or to ValueNone when the kind has no
    /// step of its own. Several symbol kinds share one step: for example PageControl and Control
    /// both give Control. Any value that no case names throws, so a new SymbolKind member needs a
    /// case here before it can reach this method.
    /// </summary>
    public static global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Syntax.PrismPath.PrismPathStepKind> ToPrismPathStepKind(SymbolKind kind)
    {
        switch (kind)
        {
            // Any has no step kind, and yields the same ValueNone as the object kinds below.
            case SymbolKind.Any:
                return global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Syntax.PrismPath.PrismPathStepKind>.ValueNone;
            // Object-level kinds and their extensions all yield ValueNone, so from this result
            // alone a caller cannot tell an object node from Any.
            case SymbolKind.Table:
            case SymbolKind.TableExtension:
            case SymbolKind.Page:
            case SymbolKind.PageExtension:
            case SymbolKind.Report:
            case SymbolKind.ReportExtension:
            case SymbolKind.Codeunit:
            case SymbolKind.XmlPort:
            case SymbolKind.Query:
            case SymbolKind.ControlAddIn:
            case SymbolKind.Enum:
            case SymbolKind.EnumExtension:
            case SymbolKind.PageCustomization:
            case SymbolKind.Profile:
            case SymbolKind.ProfileExtension:
            case SymbolKind.DotNet:
            case SymbolKind.Interface:
            case SymbolKind.PermissionSet:
            case SymbolKind.PermissionSetExtension:
            case SymbolKind.Entitlement:
                return global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Syntax.PrismPath.PrismPathStepKind>.ValueNone;
            // From here on each member-level kind is wrapped in ValueSome; FSharpValueOption is a
            // struct, so no heap object is created per call.
            case SymbolKind.Field:
                return global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Syntax.PrismPath.PrismPathStepKind>.NewValueSome(global::Vallavan.Syntax.PrismPath.PrismPathStepKind.Field);
            case SymbolKind.SystemField:
                return global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Syntax.PrismPath.PrismPathStepKind>.NewValueSome(global::Vallavan.Syntax.PrismPath.PrismPathStepKind.SystemField);
            // Five distinct change kinds collapse onto the single Modify step, so the returned
            // step kind does not say which of them produced it.
            case SymbolKind.ModifyField:
            case SymbolKind.PageControlChange:
            case SymbolKind.PageActionChange:
            case SymbolKind.ModifyElement:
            case SymbolKind.PageViewChange:
                return global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Syntax.PrismPath.PrismPathStepKind>.NewValueSome(global::Vallavan.Syntax.PrismPath.PrismPathStepKind.Modify);
            case SymbolKind.Key:
                return global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Syntax.PrismPath.PrismPathStepKind>.NewValueSome(global::Vallavan.Syntax.PrismPath.PrismPathStepKind.Key);
            case SymbolKind.FieldGroup:
                return global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Syntax.PrismPath.PrismPathStepKind>.NewValueSome(global::Vallavan.Syntax.PrismPath.PrismPathStepKind.FieldGroup);
            case SymbolKind.Procedure:
                return global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Syntax.PrismPath.PrismPathStepKind>.NewValueSome(global::Vallavan.Syntax.PrismPath.PrismPathStepKind.Procedure);
            case SymbolKind.Variable:
                return global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Syntax.PrismPath.PrismPathStepKind>.NewValueSome(global::Vallavan.Syntax.PrismPath.PrismPathStepKind.Variable);
            case SymbolKind.Parameter:
                return global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Syntax.PrismPath.PrismPathStepKind>.NewValueSome(global::Vallavan.Syntax.PrismPath.PrismPathStepKind.Parameter);
            case SymbolKind.Trigger:
                return global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Syntax.PrismPath.PrismPathStepKind>.NewValueSome(global::Vallavan.Syntax.PrismPath.PrismPathStepKind.Trigger);
            // Plain and page-specific views, controls and actions are merged pairwise: View and
            // PageView both give View, and likewise for the next two groups.
            case SymbolKind.View:
            case SymbolKind.PageView:
                return global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Syntax.PrismPath.PrismPathStepKind>.NewValueSome(global::Vallavan.Syntax.PrismPath.PrismPathStepKind.View);
            case SymbolKind.Control:
            case SymbolKind.PageControl:
                return global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Syntax.PrismPath.PrismPathStepKind>.NewValueSome(global::Vallavan.Syntax.PrismPath.PrismPathStepKind.Control);
            case SymbolKind.Action:
            case SymbolKind.PageAction:
                return global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Syntax.PrismPath.PrismPathStepKind>.NewValueSome(global::Vallavan.Syntax.PrismPath.PrismPathStepKind.Action);
            // Report and query columns share Column, and the next group does the same for data
            // items, so the report or query origin is lost in the step kind.
            case SymbolKind.ReportColumn:
            case SymbolKind.QueryColumn:
                return global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Syntax.PrismPath.PrismPathStepKind>.NewValueSome(global::Vallavan.Syntax.PrismPath.PrismPathStepKind.Column);
            case SymbolKind.ReportDataItem:
            case SymbolKind.QueryDataItem:
                return global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Syntax.PrismPath.PrismPathStepKind>.NewValueSome(global::Vallavan.Syntax.PrismPath.PrismPathStepKind.DataItem);
            // Each XmlPort element and attribute kind keeps its own distinct step kind, unlike the
            // merged groups above.
            case SymbolKind.XmlPortTableElement:
                return global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Syntax.PrismPath.PrismPathStepKind>.NewValueSome(global::Vallavan.Syntax.PrismPath.PrismPathStepKind.TableElement);
            case SymbolKind.XmlPortTextElement:
                return global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Syntax.PrismPath.PrismPathStepKind>.NewValueSome(global::Vallavan.Syntax.PrismPath.PrismPathStepKind.TextElement);
            case SymbolKind.XmlPortFieldElement:
                return global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Syntax.PrismPath.PrismPathStepKind>.NewValueSome(global::Vallavan.Syntax.PrismPath.PrismPathStepKind.FieldElement);
            case SymbolKind.XmlPortTextAttribute:
                return global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Syntax.PrismPath.PrismPathStepKind>.NewValueSome(global::Vallavan.Syntax.PrismPath.PrismPathStepKind.TextAttribute);
            case SymbolKind.XmlPortFieldAttribute:
                return global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Syntax.PrismPath.PrismPathStepKind>.NewValueSome(global::Vallavan.Syntax.PrismPath.PrismPathStepKind.FieldAttribute);
            case SymbolKind.EnumValue:
                return global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Syntax.PrismPath.PrismPathStepKind>.NewValueSome(global::Vallavan.Syntax.PrismPath.PrismPathStepKind.EnumValue);
            case SymbolKind.QueryFilter:
                return global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Syntax.PrismPath.PrismPathStepKind>.NewValueSome(global::Vallavan.Syntax.PrismPath.PrismPathStepKind.Filter);
            case SymbolKind.Event:
                return global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Syntax.PrismPath.PrismPathStepKind>.NewValueSome(global::Vallavan.Syntax.PrismPath.PrismPathStepKind.Event);
            // Also reached for an integer cast to SymbolKind that matches no named member;
            // ToString then shows that number in the message.
            default:
                throw new global::System.Exception("Unknown ordinal value of IndexNodeType: " + kind.ToString());
        }
    }

    /// <summary>
    /// Pairs the variable's declared identifier with the td member of its typ. The identifier is
    /// read through the IDeclarationSymbolNode&lt;T&gt; view of the node.
    /// </summary>
    public static global::Vallavan.Syntax.TypedIdentifier VariableToTypedIdentifier<T>(global::Vallavan.Index.Symbol.VariableSymbolNode<T> variable) {
        return new global::Vallavan.Syntax.TypedIdentifier(((global::Vallavan.Index.Symbol.IDeclarationSymbolNode<T>)variable).Identifier, variable.typ.td);
    }

    /// <summary>
    /// Same shape as VariableToTypedIdentifier, applied to a parameter node, with its type again
    /// taken from typ.td.
    /// </summary>
    public static global::Vallavan.Syntax.TypedIdentifier ParameterToTypedIdentifier<T>(global::Vallavan.Index.Symbol.ParameterSymbolNode<T> parameter) {
        return new global::Vallavan.Syntax.TypedIdentifier(((global::Vallavan.Index.Symbol.IDeclarationSymbolNode<T>)parameter).Identifier, parameter.typ.td);
    }

    /// <summary>
    /// Returns only the declared identifier of a field, without its type; FieldToTypedIdentifier
    /// below adds the type.
    /// </summary>
    public static global::Vallavan.Syntax.Identifier FieldToIdentifier<T>(global::Vallavan.Index.Symbol.FieldSymbolNode<T> field) {
        return ((global::Vallavan.Index.Symbol.IDeclarationSymbolNode<T>)field).Identifier;
    }

    /// <summary>
    /// Field nodes carry their type in typeDefinition rather than typ, so the type part comes from
    /// typeDefinition.td.
    /// </summary>
    public static global::Vallavan.Syntax.TypedIdentifier FieldToTypedIdentifier<T>(global::Vallavan.Index.Symbol.FieldSymbolNode<T> field) {
        return new global::Vallavan.Syntax.TypedIdentifier(((global::Vallavan.Index.Symbol.IDeclarationSymbolNode<T>)field).Identifier, field.typeDefinition.td);
    }

    /// <summary>
    /// Captures the container's current property list in a PropertySet. FSharpList is immutable, so
    /// lookups on the set always see the list as it was at this call.
    /// </summary>
    public static global::Vallavan.Index.Symbol.Typex_SymbolNodes.PropertySet<T> GetPropertySet<T>(global::Vallavan.Index.Symbol.IPropertyContainerSymbolNode<T> container) {
        return new global::Vallavan.Index.Symbol.Typex_SymbolNodes.PropertySet<T>(container.Properties);
    }

    /// <summary>
    /// General form of the Find helpers below: the caller supplies the picker, and the first Some
    /// it returns ends the scan. The list is reversed first, so when nodes A then B both yield a
    /// value, B's value is returned. An empty list, or no node yielding a value, gives None, which
    /// F# represents as null.
    /// </summary>
    public static global::Microsoft.FSharp.Core.FSharpOption<TResult> TryPickProperty<T, TResult>(global::Vallavan.Index.Symbol.IPropertyContainerSymbolNode<T> @this, global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Index.Symbol.PropertySymbolNode<T>, global::Microsoft.FSharp.Core.FSharpOption<TResult>> picker) {
        global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Index.Symbol.PropertySymbolNode<T>> properties = @this.Properties;
        return global::Microsoft.FSharp.Collections.SeqModule.TryPick<global::Vallavan.Index.Symbol.PropertySymbolNode<T>, TResult>(picker, global::Microsoft.FSharp.Collections.SeqModule.Reverse<global::Vallavan.Index.Symbol.PropertySymbolNode<T>>(properties));
    }

    /// <summary>
    /// Returns the integer that Extensions.TryFindIntegerProperty yields for the last node in list
    /// order that yields one. The result is None when no node does.
    /// </summary>
    public static global::Microsoft.FSharp.Core.FSharpOption<int> FindIntegerProperty<T>(global::Vallavan.Index.Symbol.IPropertyContainerSymbolNode<T> @this, string name) {
        // A new lookup object is built per call because it carries the requested name; the
        // stateless pickers further down are shared instead.
        global::Vallavan.Index.Symbol.Typex_SymbolNodes.IntegerPropertyLookup<T> lookup = new global::Vallavan.Index.Symbol.Typex_SymbolNodes.IntegerPropertyLookup<T>(name);
        global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Index.Symbol.PropertySymbolNode<T>> properties = @this.Properties;
        return global::Microsoft.FSharp.Collections.SeqModule.TryPick<global::Vallavan.Index.Symbol.PropertySymbolNode<T>, int>(lookup, global::Microsoft.FSharp.Collections.SeqModule.Reverse<global::Vallavan.Index.Symbol.PropertySymbolNode<T>>(properties));
    }

    /// <summary>
    /// String counterpart of FindIntegerProperty, with the same rule that the latest matching node
    /// in the list wins.
    /// </summary>
    public static global::Microsoft.FSharp.Core.FSharpOption<string> FindStringProperty<T>(global::Vallavan.Index.Symbol.IPropertyContainerSymbolNode<T> @this, string name) {
        global::Vallavan.Index.Symbol.Typex_SymbolNodes.StringPropertyLookup<T> lookup = new global::Vallavan.Index.Symbol.Typex_SymbolNodes.StringPropertyLookup<T>(name);
        global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Index.Symbol.PropertySymbolNode<T>> properties = @this.Properties;
        return global::Microsoft.FSharp.Collections.SeqModule.TryPick<global::Vallavan.Index.Symbol.PropertySymbolNode<T>, string>(lookup, global::Microsoft.FSharp.Collections.SeqModule.Reverse<global::Vallavan.Index.Symbol.PropertySymbolNode<T>>(properties));
    }

    /// <summary>
    /// Expression counterpart of FindIntegerProperty. GetBooleanProperty relies on it for its first
    /// pass, so a change in matching here also changes how booleans are read.
    /// </summary>
    public static global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.Expression> FindExpressionProperty<T>(global::Vallavan.Index.Symbol.IPropertyContainerSymbolNode<T> @this, string name) {
        global::Vallavan.Index.Symbol.Typex_SymbolNodes.ExpressionPropertyLookup<T> lookup = new global::Vallavan.Index.Symbol.Typex_SymbolNodes.ExpressionPropertyLookup<T>(name);
        global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Index.Symbol.PropertySymbolNode<T>> properties = @this.Properties;
        return global::Microsoft.FSharp.Collections.SeqModule.TryPick<global::Vallavan.Index.Symbol.PropertySymbolNode<T>, global::Vallavan.Syntax.Expression>(lookup, global::Microsoft.FSharp.Collections.SeqModule.Reverse<global::Vallavan.Index.Symbol.PropertySymbolNode<T>>(properties));
    }

    /// <summary>
    /// Object-reference counterpart of FindIntegerProperty, with the same rule that the latest
    /// matching node in the list wins.
    /// </summary>
    public static global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.ObjectReference> FindObjectReferenceProperty<T>(global::Vallavan.Index.Symbol.IPropertyContainerSymbolNode<T> @this, string name) {
        global::Vallavan.Index.Symbol.Typex_SymbolNodes.ObjectReferencePropertyLookup<T> lookup = new global::Vallavan.Index.Symbol.Typex_SymbolNodes.ObjectReferencePropertyLookup<T>(name);
        global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Index.Symbol.PropertySymbolNode<T>> properties = @this.Properties;
        return global::Microsoft.FSharp.Collections.SeqModule.TryPick<global::Vallavan.Index.Symbol.PropertySymbolNode<T>, global::Vallavan.Syntax.ObjectReference>(lookup, global::Microsoft.FSharp.Collections.SeqModule.Reverse<global::Vallavan.Index.Symbol.PropertySymbolNode<T>>(properties));
    }

    /// <summary>
    /// Takes no name: Extensions.FindCalcFormulaProperty decides on each node by itself. Because
    /// the picker holds no state, the shared Instance is reused rather than allocated per call.
    /// </summary>
    public static global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.CalcFormula> GetCalcFormula<T>(global::Vallavan.Index.Symbol.IPropertyContainerSymbolNode<T> container) {
        global::Vallavan.Index.Symbol.Typex_SymbolNodes.CalcFormulaPicker<T> picker = global::Vallavan.Index.Symbol.Typex_SymbolNodes.CalcFormulaPicker<T>.Instance;
        global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Index.Symbol.PropertySymbolNode<T>> properties = container.Properties;
        return global::Microsoft.FSharp.Collections.SeqModule.TryPick<global::Vallavan.Index.Symbol.PropertySymbolNode<T>, global::Vallavan.Syntax.CalcFormula>(picker, global::Microsoft.FSharp.Collections.SeqModule.Reverse<global::Vallavan.Index.Symbol.PropertySymbolNode<T>>(properties));
    }

    /// <summary>
    /// Like FindExpressionProperty, but asks each node through Extensions.TryFindExpressionValue
    /// instead. TryGetObsoleteState reads ObsoleteState through this path.
    /// </summary>
    public static global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.Expression> FindExpressionValue<T>(global::Vallavan.Index.Symbol.IPropertyContainerSymbolNode<T> @this, string name) {
        global::Vallavan.Index.Symbol.Typex_SymbolNodes.ExpressionValuePicker<T> picker = new global::Vallavan.Index.Symbol.Typex_SymbolNodes.ExpressionValuePicker<T>(name);
        global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Index.Symbol.PropertySymbolNode<T>> properties = @this.Properties;
        return global::Microsoft.FSharp.Collections.SeqModule.TryPick<global::Vallavan.Index.Symbol.PropertySymbolNode<T>, global::Vallavan.Syntax.Expression>(picker, global::Microsoft.FSharp.Collections.SeqModule.Reverse<global::Vallavan.Index.Symbol.PropertySymbolNode<T>>(properties));
    }

    /// <summary>
    /// Reads a boolean in two stages. First the named property is looked up as an expression, where
    /// union case 3 gives false and case 4 gives true. Any other case falls through to a second
    /// scan that fetches the whole Property, and only a BooleanProperty case yields a value. If the
    /// first lookup finds nothing, the method returns None at once and the second scan never runs.
    /// </summary>
    public static global::Microsoft.FSharp.Core.FSharpOption<bool> GetBooleanProperty<T>(global::Vallavan.Index.Symbol.IPropertyContainerSymbolNode<T> @this, string name) {
        global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.Expression> expression = global::Vallavan.Index.Symbol.Typex_SymbolNodes.FindExpressionProperty<T>(@this, name);
        // None of FSharpOption is null at run time, so this is the not-found test. It also skips
        // the fallback scan below.
        if (expression == null)
        {
            return null;
        }

        // Tag is the case index of the Expression union. Only cases 3 and 4 are accepted as
        // booleans here, and every other case continues to the fallback.
        switch (expression.Value.Tag)
        {
            case 3:
                return global::Microsoft.FSharp.Core.FSharpOption<bool>.Some(false);
            case 4:
                return global::Microsoft.FSharp.Core.FSharpOption<bool>.Some(true);
        }

        // Second pass over the same reversed list, now returning the whole Property so that its
        // case can be tested instead of its expression.
        global::Vallavan.Index.Symbol.Typex_SymbolNodes.PropertyPicker<T> picker = new global::Vallavan.Index.Symbol.Typex_SymbolNodes.PropertyPicker<T>(name);
        global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Index.Symbol.PropertySymbolNode<T>> properties = @this.Properties;
        global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.Property> found = global::Microsoft.FSharp.Collections.SeqModule.TryPick<global::Vallavan.Index.Symbol.PropertySymbolNode<T>, global::Vallavan.Syntax.Property>(picker, global::Microsoft.FSharp.Collections.SeqModule.Reverse<global::Vallavan.Index.Symbol.PropertySymbolNode<T>>(properties));
        // The expression lookup matched, yet FindProperty may still match nothing. The result is
        // then None instead of an exception.
        if (found == null)
        {
            return null;
        }

        global::Vallavan.Syntax.Property property = found.Value;
        // Case 11 is the one cast to BooleanProperty below, so the cast cannot fail. Any other
        // case returns None.
        if (property.Tag == 11)
        {
            global::Vallavan.Syntax.Property.BooleanProperty booleanProperty = (global::Vallavan.Syntax.Property.BooleanProperty)property;
            // The payload is an identifier, a bool and an array of positions; only the bool in
            // Item2 becomes the result.
            global::System.ValueTuple<global::Vallavan.Syntax.Identifier, bool, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>> item = booleanProperty.Item;
            return global::Microsoft.FSharp.Core.FSharpOption<bool>.Some(item.Item2);
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// None both when there is no Enabled property and when its value cannot be read as a boolean,
    /// so each caller picks its own default.
    /// </summary>
    public static global::Microsoft.FSharp.Core.FSharpOption<bool> IsEnabled<T>(global::Vallavan.Index.Symbol.IPropertyContainerSymbolNode<T> container) {
        return global::Vallavan.Index.Symbol.Typex_SymbolNodes.GetBooleanProperty<T>(container, "Enabled");
    }

    /// <summary>
    /// Looks up ObsoleteState with FindExpressionValue and parses only an identifier expression.
    /// The expression must be union case 2, which is cast to Expression.Identifier, and its Name
    /// goes to ObsoleteState.TryParse. A missing property or any other expression case gives
    /// ValueNone.
    /// </summary>
    public static global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Syntax.ObsoleteState> TryGetObsoleteState<T>(global::Vallavan.Index.Symbol.IPropertyContainerSymbolNode<T> container) {
        global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.Expression> found = global::Vallavan.Index.Symbol.Typex_SymbolNodes.FindExpressionValue<T>(container, "ObsoleteState");
        if (found == null)
        {
            return global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Syntax.ObsoleteState>.ValueNone;
        }

        global::Vallavan.Syntax.Expression expression = found.Value;
        if (expression.Tag == 2)
        {
            global::Vallavan.Syntax.Expression.Identifier identifierExpression = (global::Vallavan.Syntax.Expression.Identifier)expression;
            global::Vallavan.Syntax.Identifier identifier = identifierExpression.Item;
            // The TryParse result is returned as-is, so a name it does not accept also ends as
            // ValueNone.
            return global::Vallavan.Syntax.ObsoleteState.TryParse(identifier.Name);
        }
        else
        {
            return global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Syntax.ObsoleteState>.ValueNone;
        }
    }

    /// <summary>
    /// Never returns "absent". A missing ObsoleteState, one that is not an identifier, or one that
    /// does not parse all fall back to ObsoleteState.No, so callers that need to tell these apart
    /// must use TryGetObsoleteState.
    /// </summary>
    public static global::Vallavan.Syntax.ObsoleteState GetObsoleteState<T>(global::Vallavan.Index.Symbol.IPropertyContainerSymbolNode<T> container) {
        global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Syntax.ObsoleteState> state = global::Vallavan.Index.Symbol.Typex_SymbolNodes.TryGetObsoleteState<T>(container);
        return state.IsSome ? state.Item : global::Vallavan.Syntax.ObsoleteState.No;
    }

    /// <summary>
    /// Builds an object reference from two separate reversed scans. The name comes from
    /// FindSourceTableProperty and the id from TryFindSourceTableIdProperty, each taking its latest
    /// match, so the two may come from different property nodes. Both must be found: a name with no
    /// id, or an id with no name, gives None.
    /// </summary>
    public static global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.ObjectReference> GetNamedIdReference<T>(global::Vallavan.Index.Symbol.IPropertyContainerSymbolNode<T> container) {
        global::Vallavan.Index.Symbol.Typex_SymbolNodes.NamePicker<T> namePicker = global::Vallavan.Index.Symbol.Typex_SymbolNodes.NamePicker<T>.Instance;
        global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Index.Symbol.PropertySymbolNode<T>> properties = container.Properties;
        global::Microsoft.FSharp.Core.FSharpOption<string> name = global::Microsoft.FSharp.Collections.SeqModule.TryPick<global::Vallavan.Index.Symbol.PropertySymbolNode<T>, string>(namePicker, global::Microsoft.FSharp.Collections.SeqModule.Reverse<global::Vallavan.Index.Symbol.PropertySymbolNode<T>>(properties));
        global::Vallavan.Index.Symbol.Typex_SymbolNodes.IdPicker<T> idPicker = global::Vallavan.Index.Symbol.Typex_SymbolNodes.IdPicker<T>.Instance;
        // Re-reads the list for the id scan. SeqModule.Reverse yields a new sequence and leaves
        // the list itself in its stored order.
        properties = container.Properties;
        global::Microsoft.FSharp.Core.FSharpOption<int> id = global::Microsoft.FSharp.Collections.SeqModule.TryPick<global::Vallavan.Index.Symbol.PropertySymbolNode<T>, int>(idPicker, global::Microsoft.FSharp.Collections.SeqModule.Reverse<global::Vallavan.Index.Symbol.PropertySymbolNode<T>>(properties));
        // Both scans always run before this check, even when the name scan already came back
        // empty.
        if (name == null || id == null)
        {
            return null;
        }

        // The id is wrapped as an IdReference and the name is passed separately to
        // Typex_ObjectReference.New.
        return global::Vallavan.Syntax.Typex_ObjectReference.New(name.Value, global::Vallavan.Syntax.Reference.NewIdReference(id.Value));
    }

    [global::System.Serializable, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.ObjectType), global::Microsoft.FSharp.Core.SealedAttribute()]
    public sealed partial class PropertySet<T>
    {
        /// <summary>
        /// The list that all lookups of this set scan. Unlike the static Find helpers, these
        /// TryFind methods do not reverse it, so when two nodes both yield a value the earlier one
        /// is returned. For such a list FindIntegerProperty and TryFindIntegerProperty can
        /// therefore give different results.
        /// </summary>
        internal global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Index.Symbol.PropertySymbolNode<T>> properties;
        public PropertySet(global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Index.Symbol.PropertySymbolNode<T>> properties) {
            this.properties = properties;
        }
        /// <summary>
        /// Builds a finder that carries the name, then scans in stored order. An empty list gives
        /// None.
        /// </summary>
        public global::Microsoft.FSharp.Core.FSharpOption<int> TryFindIntegerProperty(string name) {
            global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Index.Symbol.PropertySymbolNode<T>, global::Microsoft.FSharp.Core.FSharpOption<int>> finder = new global::Vallavan.Index.Symbol.Typex_SymbolNodes.IntegerPropertyFinder<T>(name);
            return global::Microsoft.FSharp.Collections.SeqModule.TryPick<global::Vallavan.Index.Symbol.PropertySymbolNode<T>, int>(finder, this.properties);
        }

        /// <summary>
        /// String counterpart of TryFindIntegerProperty, with the same rule that the first node in
        /// stored order wins.
        /// </summary>
        public global::Microsoft.FSharp.Core.FSharpOption<string> TryFindStringProperty(string name) {
            global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Index.Symbol.PropertySymbolNode<T>, global::Microsoft.FSharp.Core.FSharpOption<string>> finder = new global::Vallavan.Index.Symbol.Typex_SymbolNodes.StringPropertyFinder<T>(name);
            return global::Microsoft.FSharp.Collections.SeqModule.TryPick<global::Vallavan.Index.Symbol.PropertySymbolNode<T>, string>(finder, this.properties);
        }

        /// <summary>
        /// Object-reference counterpart, again returning the first node in stored order that yields
        /// a value.
        /// </summary>
        public global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.ObjectReference> TryFindObjectReferenceProperty(string name) {
            global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Index.Symbol.PropertySymbolNode<T>, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.ObjectReference>> finder = new global::Vallavan.Index.Symbol.Typex_SymbolNodes.ObjectReferencePropertyFinder<T>(name);
            return global::Microsoft.FSharp.Collections.SeqModule.TryPick<global::Vallavan.Index.Symbol.PropertySymbolNode<T>, global::Vallavan.Syntax.ObjectReference>(finder, this.properties);
        }
    }

    /// <summary>
    /// Picker used by PropertySet.TryFindIntegerProperty. It holds the requested name so that a
    /// single FSharpFunc instance can be handed to TryPick.
    /// </summary>
    [global::System.Serializable]
    internal sealed class IntegerPropertyFinder<T> : global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Index.Symbol.PropertySymbolNode<T>, global::Microsoft.FSharp.Core.FSharpOption<int>>
    {
        /// <summary>
        /// Set once by the constructor and read on every Invoke.
        /// </summary>
        public string name;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal IntegerPropertyFinder(string name)
        {
            this.name = name;
        }

        /// <summary>
        /// Passes the syntax node behind the index symbol to Extensions.TryFindIntegerProperty,
        /// which decides whether this node yields a value.
        /// </summary>
        public override global::Microsoft.FSharp.Core.FSharpOption<int> Invoke(global::Vallavan.Index.Symbol.PropertySymbolNode<T> symbol) {
            return global::Vallavan.Syntax.Extensions.TryFindIntegerProperty(symbol.node, name);
        }
    }

    /// <summary>
    /// String picker used by PropertySet.TryFindStringProperty; holds the name and delegates to
    /// Extensions.TryFindStringProperty.
    /// </summary>
    [global::System.Serializable]
    internal sealed class StringPropertyFinder<T> : global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Index.Symbol.PropertySymbolNode<T>, global::Microsoft.FSharp.Core.FSharpOption<string>>
    {
        public string name;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal StringPropertyFinder(string name)
        {
            this.name = name;
        }

        public override global::Microsoft.FSharp.Core.FSharpOption<string> Invoke(global::Vallavan.Index.Symbol.PropertySymbolNode<T> symbol) {
            return global::Vallavan.Syntax.Extensions.TryFindStringProperty(symbol.node, name);
        }
    }

    /// <summary>
    /// Object-reference picker used by PropertySet.TryFindObjectReferenceProperty; holds the name
    /// and delegates to Extensions.TryFindObjectReferenceProperty.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ObjectReferencePropertyFinder<T> : global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Index.Symbol.PropertySymbolNode<T>, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.ObjectReference>>
    {
        public string name;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal ObjectReferencePropertyFinder(string name)
        {
            this.name = name;
        }

        public override global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.ObjectReference> Invoke(global::Vallavan.Index.Symbol.PropertySymbolNode<T> symbol) {
            return global::Vallavan.Syntax.Extensions.TryFindObjectReferenceProperty(symbol.node, name);
        }
    }

    /// <summary>
    /// Picker used by the static FindIntegerProperty. Its Invoke matches IntegerPropertyFinder, and
    /// the order differs only because that helper feeds it a reversed list.
    /// </summary>
    [global::System.Serializable]
    internal sealed class IntegerPropertyLookup<T> : global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Index.Symbol.PropertySymbolNode<T>, global::Microsoft.FSharp.Core.FSharpOption<int>>
    {
        public string name;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal IntegerPropertyLookup(string name)
        {
            this.name = name;
        }

        /// <summary>
        /// Returns None for a node that yields no value, which makes TryPick move on to the next
        /// node.
        /// </summary>
        public override global::Microsoft.FSharp.Core.FSharpOption<int> Invoke(global::Vallavan.Index.Symbol.PropertySymbolNode<T> symbol) {
            return global::Vallavan.Syntax.Extensions.TryFindIntegerProperty(symbol.node, name);
        }
    }

    /// <summary>
    /// Picker used by the static FindStringProperty, delegating to Extensions.TryFindStringProperty
    /// with the stored name.
    /// </summary>
    [global::System.Serializable]
    internal sealed class StringPropertyLookup<T> : global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Index.Symbol.PropertySymbolNode<T>, global::Microsoft.FSharp.Core.FSharpOption<string>>
    {
        public string name;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal StringPropertyLookup(string name)
        {
            this.name = name;
        }

        public override global::Microsoft.FSharp.Core.FSharpOption<string> Invoke(global::Vallavan.Index.Symbol.PropertySymbolNode<T> symbol) {
            return global::Vallavan.Syntax.Extensions.TryFindStringProperty(symbol.node, name);
        }
    }

    /// <summary>
    /// Picker used by FindExpressionProperty and so by the first pass of GetBooleanProperty;
    /// delegates to Extensions.TryFindExpressionProperty.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ExpressionPropertyLookup<T> : global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Index.Symbol.PropertySymbolNode<T>, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.Expression>>
    {
        public string name;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal ExpressionPropertyLookup(string name)
        {
            this.name = name;
        }

        public override global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.Expression> Invoke(global::Vallavan.Index.Symbol.PropertySymbolNode<T> symbol) {
            return global::Vallavan.Syntax.Extensions.TryFindExpressionProperty(symbol.node, name);
        }
    }

    /// <summary>
    /// Picker used by the static FindObjectReferenceProperty, delegating to
    /// Extensions.TryFindObjectReferenceProperty with the stored name.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ObjectReferencePropertyLookup<T> : global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Index.Symbol.PropertySymbolNode<T>, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.ObjectReference>>
    {
        public string name;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal ObjectReferencePropertyLookup(string name)
        {
            this.name = name;
        }

        public override global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.ObjectReference> Invoke(global::Vallavan.Index.Symbol.PropertySymbolNode<T> symbol) {
            return global::Vallavan.Syntax.Extensions.TryFindObjectReferenceProperty(symbol.node, name);
        }
    }

    /// <summary>
    /// Picker used by GetCalcFormula. It carries no name, so one instance per T serves every call.
    /// </summary>
    [global::System.Serializable]
    internal sealed class CalcFormulaPicker<T> : global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Index.Symbol.PropertySymbolNode<T>, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.CalcFormula>>
    {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal CalcFormulaPicker()
        {
        }

        public override global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.CalcFormula> Invoke(global::Vallavan.Index.Symbol.PropertySymbolNode<T> symbol) {
            return global::Vallavan.Syntax.Extensions.FindCalcFormulaProperty(symbol.node);
        }

        /// <summary>
        /// A static field of a generic class exists once per type argument, so each T gets its own
        /// shared picker.
        /// </summary>
        internal static readonly global::Vallavan.Index.Symbol.Typex_SymbolNodes.CalcFormulaPicker<T> Instance = new global::Vallavan.Index.Symbol.Typex_SymbolNodes.CalcFormulaPicker<T>();
    }

    /// <summary>
    /// Picker used by FindExpressionValue; delegates to Extensions.TryFindExpressionValue with the
    /// stored name.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ExpressionValuePicker<T> : global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Index.Symbol.PropertySymbolNode<T>, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.Expression>>
    {
        public string name;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal ExpressionValuePicker(string name)
        {
            this.name = name;
        }

        public override global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.Expression> Invoke(global::Vallavan.Index.Symbol.PropertySymbolNode<T> symbol) {
            return global::Vallavan.Syntax.Extensions.TryFindExpressionValue(symbol.node, name);
        }
    }

    /// <summary>
    /// Picker used by the fallback scan of GetBooleanProperty. It returns the whole Property from
    /// Extensions.FindProperty so that its case can be inspected.
    /// </summary>
    [global::System.Serializable]
    internal sealed class PropertyPicker<T> : global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Index.Symbol.PropertySymbolNode<T>, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.Property>>
    {
        public string name;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal PropertyPicker(string name)
        {
            this.name = name;
        }

        public override global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.Property> Invoke(global::Vallavan.Index.Symbol.PropertySymbolNode<T> symbol) {
            return global::Vallavan.Syntax.Extensions.FindProperty(symbol.node, name);
        }
    }

    /// <summary>
    /// Stateless picker used by GetNamedIdReference for the name part; it asks each node for
    /// Extensions.FindSourceTableProperty.
    /// </summary>
    [global::System.Serializable]
    internal sealed class NamePicker<T> : global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Index.Symbol.PropertySymbolNode<T>, global::Microsoft.FSharp.Core.FSharpOption<string>>
    {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal NamePicker()
        {
        }

        public override global::Microsoft.FSharp.Core.FSharpOption<string> Invoke(global::Vallavan.Index.Symbol.PropertySymbolNode<T> symbol) {
            return global::Vallavan.Syntax.Extensions.FindSourceTableProperty(symbol.node);
        }

        /// <summary>
        /// Shared per T like CalcFormulaPicker.Instance; GetNamedIdReference uses it instead of
        /// allocating per call.
        /// </summary>
        internal static readonly global::Vallavan.Index.Symbol.Typex_SymbolNodes.NamePicker<T> Instance = new global::Vallavan.Index.Symbol.Typex_SymbolNodes.NamePicker<T>();
    }

    /// <summary>
    /// Stateless picker used by GetNamedIdReference for the id part; it asks each node for
    /// Extensions.TryFindSourceTableIdProperty.
    /// </summary>
    [global::System.Serializable]
    internal sealed class IdPicker<T> : global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Index.Symbol.PropertySymbolNode<T>, global::Microsoft.FSharp.Core.FSharpOption<int>>
    {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal IdPicker()
        {
        }

        public override global::Microsoft.FSharp.Core.FSharpOption<int> Invoke(global::Vallavan.Index.Symbol.PropertySymbolNode<T> symbol) {
            return global::Vallavan.Syntax.Extensions.TryFindSourceTableIdProperty(symbol.node);
        }

        /// <summary>
        /// One shared instance per T, reused by every GetNamedIdReference call.
        /// </summary>
        internal static readonly global::Vallavan.Index.Symbol.Typex_SymbolNodes.IdPicker<T> Instance = new global::Vallavan.Index.Symbol.Typex_SymbolNodes.IdPicker<T>();
    }
}
