/*
 * Turns positioned JSON objects from a symbol file into AL syntax nodes for table keys, table
 * fields and page controls. Each closure holds the shared JsonSymbolObjectAstParser and, where
 * needed, one JSON element. Its Invoke walks the element's properties once, matching names
 * case-insensitively, and collects them into local option values. It then builds the result node
 * with the element's positions. Nested content such as Properties, Controls, Actions and type
 * definitions goes back to parser methods, and ParseControl reaches ControlParseStep again, so
 * control trees are parsed recursively. Names a closure does not know go to unhandledProperty with
 * a label naming the node kind.
 */
namespace AlJsonParsing
{
    using Microsoft.FSharp.Collections;
    using Microsoft.FSharp.Control;
    using Microsoft.FSharp.Core;
    using Vallavan.ALParser;
    using Vallavan.Basis;
    using Vallavan.Syntax;
    using Vallavan.SymbolReference;
    using Vallavan.SymbolReference.Parser;
    using System;
    using System.Collections.Immutable;
    using System.Diagnostics;
    using System.Linq;

    internal static partial class ParserClosures
    {
        internal sealed partial class KeyClosure : FSharpFunc<Unit, Key>
        {
            /// <summary>
            /// Builds a Key from the captured element. Matching is case-insensitive, so "id" and
            /// "ID" both hit the first branch. When a name appears twice the later value wins,
            /// because each branch simply overwrites its local. A missing FieldNames leaves an
            /// empty list and a missing Properties leaves Property.PropertyEmpty. The key's
            /// identifier comes from newId on the optional name, so a key without Name still gets
            /// whatever newId produces for ValueNone.
            /// </summary>
            public override Key Invoke(Unit unitVar0)
            {
                var id = FSharpValueOption<int>.ValueNone;
                var name = FSharpValueOption<JsonPositionedValue<string>>.ValueNone;
                var fieldNames = ListModule.Empty<Identifier>();
                var properties = Property.PropertyEmpty;
                foreach (var property2 in element.EnumerateObject())
                {
                    var text2 = property2.Name;
                    if (string.Equals("Id", text2, StringComparison.OrdinalIgnoreCase))
                    {
                        id = FSharpValueOption<int>.NewValueSome(property2.Value.GetInt32());
                        continue;
                    }
                    else if (string.Equals("Name", text2, StringComparison.OrdinalIgnoreCase))
                    {
                        name = FSharpValueOption<JsonPositionedValue<string>>.NewValueSome(property2.Value.GetPositionedString());
                        continue;
                    }
                    else if (string.Equals("FieldNames", text2, StringComparison.OrdinalIgnoreCase))
                    {
                        // Each entry of the FieldNames array is read as a positioned string and
                        // turned into an Identifier through IdentifierFactory2. The resulting
                        // sequence is then materialised as an F# list.
                        fieldNames = SeqModule.ToList(this.@this.ParsePositionedStringArray(property2.Value, new IdentifierFactory2(this.@this)));
                        continue;
                    }
                    else if (string.Equals("Properties", text2, StringComparison.OrdinalIgnoreCase))
                    {
                        properties = this.@this.ParseProperties(property2.Value);
                        continue;
                    }
                    else
                    {
                        // Reports the property under the label "Key" and keeps going, so an
                        // unexpected member does not stop the rest of the key from being parsed.
                        this.@this.unhandledProperty("Key", property2);
                        continue;
                    }
                }

                var keyName = this.@this.newId(name);
                // The positions attached to the key are those of the whole JSON object, not of any
                // single member.
                return Key.NewKey((true, keyName, fieldNames, properties, Typex_Json_Al.ElementPositions(element)));
            }
        }
        /// <summary>
        /// Adapts newId to the one-name-per-call shape that ParsePositionedStringArray expects.
        /// Each positioned string is wrapped in ValueSome before newId is called, so every array
        /// entry yields its own identifier carrying its own position.
        /// </summary>
        [Serializable]
        internal sealed class IdentifierFactory2 : FSharpFunc<JsonPositionedValue<string>, Identifier>
        {
            public JsonSymbolObjectAstParser @this;
            internal IdentifierFactory2(JsonSymbolObjectAstParser this_) { this.@this = this_; }
            public override Identifier Invoke(JsonPositionedValue<string> name)
            {
                return this.@this.newId(FSharpValueOption<JsonPositionedValue<string>>.NewValueSome(name));
            }
        }
        /// <summary>
        /// An F# function value that returns its argument unchanged. The single shared Instance
        /// means no new object is allocated each time a pass-through mapper is needed.
        /// </summary>
        [Serializable]
        internal sealed class IdentityMapper : FSharpFunc<JsonPositionedValue<string>, JsonPositionedValue<string>>
        {
            [DebuggerNonUserCode]
            internal IdentityMapper()
            {
            }
            public override JsonPositionedValue<string> Invoke(JsonPositionedValue<string> x)
            {
                return x;
            }
            internal static readonly IdentityMapper Instance = new IdentityMapper();
        }
        /// <summary>
        /// Parses one table field from the captured element into a Field carrying its id,
        /// identifier, type definition, properties and element positions.
        /// </summary>
        [Serializable]
        internal sealed class FieldParseStep : FSharpFunc<Unit, Field>
        {
            public JsonSymbolObjectAstParser @this;
            public JsonPositionedElement element;
            internal FieldParseStep(JsonSymbolObjectAstParser this_, JsonPositionedElement element_) { this.@this = this_; this.element = element_; }
            public override Field Invoke(Unit unitVar0)
            {
                var id = FSharpValueOption<int>.ValueNone;
                var name = FSharpValueOption<JsonPositionedValue<string>>.ValueNone;
                // Locals start empty, so any member absent from the JSON simply stays ValueNone or
                // empty.
                var properties = Property.PropertyEmpty;
                var typeDefinition = FSharpValueOption<TypeDefinition>.ValueNone;
                var type = FSharpValueOption<TypeToken>.ValueNone;
                var arrayDimensions = FSharpValueOption<string>.ValueNone;
                var subtype = FSharpValueOption<Typex_JsonSymbolAstRelatedTypes.Subtype>.ValueNone;
                var optionMembers = FSharpValueOption<JsonPositionedValue<string>>.ValueNone;
                // Unknown names are reported under "Field" and skipped. Duplicates overwrite
                // earlier values, the same as in the key parser.
                foreach (var property2 in element.EnumerateObject())
                {
                    var text2 = property2.Name;
                    if (string.Equals("Id", text2, StringComparison.OrdinalIgnoreCase))
                    {
                        id = FSharpValueOption<int>.NewValueSome(property2.Value.GetInt32());
                        continue;
                    }
                    else if (string.Equals("Name", text2, StringComparison.OrdinalIgnoreCase))
                    {
                        name = FSharpValueOption<JsonPositionedValue<string>>.NewValueSome(property2.Value.GetPositionedString());
                        continue;
                    }
                    else if (string.Equals("Properties", text2, StringComparison.OrdinalIgnoreCase))
                    {
                        properties = this.@this.ParseProperties(property2.Value);
                        continue;
                    }
                    else if (string.Equals("TypeDefinition", text2, StringComparison.OrdinalIgnoreCase))
                    {
                        typeDefinition = this.@this.ParseTypeDefinition(property2.Value);
                        continue;
                    }
                    else if (string.Equals("Type", text2, StringComparison.OrdinalIgnoreCase))
                    {
                        // TypeTokenParser.tryParse yields ValueNone for text it cannot parse,
                        // which leaves type unset exactly as if the member were absent.
                        type = TypeTokenParser.tryParse(property2.Value.GetString());
                        continue;
                    }
                    else if (string.Equals("ArrayDimensions", text2, StringComparison.OrdinalIgnoreCase))
                    {
                        // ArrayDimensions, Subtype and OptionMembers are only consulted when the
                        // type is built from Type below. When a TypeDefinition member exists they
                        // are collected but have no effect.
                        arrayDimensions = FSharpValueOption<string>.NewValueSome(property2.Value.GetString());
                        continue;
                    }
                    else if (string.Equals("Subtype", text2, StringComparison.OrdinalIgnoreCase))
                    {
                        subtype = FSharpValueOption<Typex_JsonSymbolAstRelatedTypes.Subtype>.NewValueSome(this.@this.ParseSubtypeDefinition(property2.Value));
                        continue;
                    }
                    else if (string.Equals("OptionMembers", text2, StringComparison.OrdinalIgnoreCase))
                    {
                        optionMembers = FSharpValueOption<JsonPositionedValue<string>>.NewValueSome(property2.Value.GetPositionedString());
                        continue;
                    }
                    else
                    {
                        this.@this.unhandledProperty("Field", property2);
                        continue;
                    }
                }

                // The field id is read straight from the option, so a field object is expected to
                // carry an Id member.
                var id2 = id.Value;
                var name2 = this.@this.newId(name);
                // The type is chosen in order of preference. A parsed TypeDefinition wins;
                // otherwise the Type token is combined with array dimensions, subtype and option
                // members; otherwise parsing fails. For example, a field with both TypeDefinition
                // and Type uses only TypeDefinition.
                TypeDefinition tupleParam;
                if (typeDefinition.IsSome)
                {
                    tupleParam = typeDefinition.Value;
                }
                else if (type.IsSome)
                {
                    tupleParam = this.@this.Nav2018TypeDefinition(type.Value, arrayDimensions, subtype, optionMembers);
                }
                else
                {
                    // Neither form of type was found, so this raises an exception whose message is
                    // "Could not parse type: " followed by the parser object formatted with %A.
                    tupleParam = PrintfModule.PrintFormatToStringThenFail<TypeDefinition, TypeDefinition>(new PrintfFormat<TypeDefinition, Unit, string, TypeDefinition, JsonSymbolObjectAstParser>("Could not parse type: %A%P()", new object[] { this.@this }, new Type[] { typeof(JsonSymbolObjectAstParser) }));
                }

                var typedef = tupleParam;
                // The id, identifier and type are packed as one tuple, ahead of the properties and
                // the whole element's positions.
                return Field.NewField((Tuple.Create(id2, name2, typedef), properties, Typex_Json_Al.ElementPositions(element)));
            }
        }
        /// <summary>
        /// Parses one page control and returns it inside ControlChoice, either as an area or as a
        /// control depending on the Kind code.
        /// </summary>
        [Serializable]
        internal sealed class ControlParseStep : FSharpFunc<Unit, ControlChoice>
        {
            public JsonSymbolObjectAstParser @this;
            public JsonPositionedElement element;
            internal ControlParseStep(JsonSymbolObjectAstParser this_, JsonPositionedElement element_) { this.@this = this_; this.element = element_; }
            public override ControlChoice Invoke(Unit unitVar0)
            {
                var id = FSharpValueOption<int>.ValueNone;
                // Name is held in a mutable reference cell because LazyIdentifierFactory captures
                // it. The lazy identifier reads the cell when forced, which happens only after the
                // loop below has finished filling it.
                FSharpRef<FSharpValueOption<JsonPositionedValue<string>>> name = new FSharpRef<FSharpValueOption<JsonPositionedValue<string>>>(FSharpValueOption<JsonPositionedValue<string>>.ValueNone);
                var kind = FSharpValueOption<ControlKind>.ValueNone;
                var properties = Property.PropertyEmpty;
                var controls = PageControl.PageControlEmpty;
                var actions = PageAction.PageActionEmpty;
                var typeDefinition = FSharpValueOption<TypeDefinition>.ValueNone;
                var relatedPagePartId = FSharpValueOption<Typex_JsonSymbolAstRelatedTypes.Subtype>.ValueNone;
                var relatedControlAddIn = FSharpValueOption<string>.ValueNone;
                foreach (var property2 in element.EnumerateObject())
                {
                    var text2 = property2.Name;
                    if (string.Equals("Id", text2, StringComparison.OrdinalIgnoreCase))
                    {
                        id = FSharpValueOption<int>.NewValueSome(property2.Value.GetInt32());
                        continue;
                    }
                    else if (string.Equals("Name", text2, StringComparison.OrdinalIgnoreCase))
                    {
                        name.contents = FSharpValueOption<JsonPositionedValue<string>>.NewValueSome(property2.Value.GetPositionedString());
                        continue;
                    }
                    else if (string.Equals("Kind", text2, StringComparison.OrdinalIgnoreCase))
                    {
                        // Kind arrives as a number and is mapped through
                        // Typex_ControlKind.TryFromNumber. An unrecognised number is logged with
                        // the raw JSON value and leaves kind as ValueNone.
                        kind = Typex_ControlKind.TryFromNumber(property2.Value.GetInt32());
                        if (kind.IsNone)
                        {
                            this.@this.logger.Error("Unknown control kind {kind}", property2.Value);
                            continue;
                        }
                        else
                        {
                            continue;
                        }
                    }
                    else if (string.Equals("Properties", text2, StringComparison.OrdinalIgnoreCase))
                    {
                        properties = this.@this.ParseProperties(property2.Value);
                        continue;
                    }
                    else if (string.Equals("Controls", text2, StringComparison.OrdinalIgnoreCase))
                    {
                        // Nested Controls and Actions recurse through the parser, so child
                        // controls come back through ParseControl and this same closure type.
                        controls = this.@this.ParseControls(property2.Value);
                        continue;
                    }
                    else if (string.Equals("Actions", text2, StringComparison.OrdinalIgnoreCase))
                    {
                        actions = this.@this.ParseActions(property2.Value);
                        continue;
                    }
                    else if (string.Equals("TypeDefinition", text2, StringComparison.OrdinalIgnoreCase))
                    {
                        typeDefinition = this.@this.ParseTypeDefinition(property2.Value);
                        continue;
                    }
                    else if (string.Equals("RelatedPagePartId", text2, StringComparison.OrdinalIgnoreCase))
                    {
                        // RelatedPagePartId is parsed with the same subtype parser used for field
                        // subtypes. Its TryReference is what the part branch below reads.
                        relatedPagePartId = FSharpValueOption<Typex_JsonSymbolAstRelatedTypes.Subtype>.NewValueSome(this.@this.ParseSubtypeDefinition(property2.Value));
                        continue;
                    }
                    else if (string.Equals("RelatedControlAddIn", text2, StringComparison.OrdinalIgnoreCase))
                    {
                        relatedControlAddIn = FSharpValueOption<string>.NewValueSome(property2.Value.GetString());
                        continue;
                    }
                    else if (string.Equals("RelatedControlAddInPublicKey", text2, StringComparison.OrdinalIgnoreCase))
                    {
                        // These three members are accepted and skipped without a report to
                        // unhandledProperty. The ChartPartId used by the chart branch below is
                        // looked up in the parsed Properties, not taken from this top-level
                        // member.
                        continue;
                    }
                    else if (string.Equals("SystemPartKind", text2, StringComparison.OrdinalIgnoreCase))
                    {
                        continue;
                    }
                    else if (string.Equals("ChartPartId", text2, StringComparison.OrdinalIgnoreCase))
                    {
                        continue;
                    }
                    else
                    {
                        this.@this.unhandledProperty("Control", property2);
                        continue;
                    }
                }

                // name2 defers newId until a branch reads name2.Value. Each return path reads it
                // once, so one identifier is created per control.
                var name2 = LazyExtensions.Create(new LazyIdentifierFactory(this.@this, name));
                {
                    // Each branch below turns the kind into a different node. A kind that matches
                    // none of them falls through to the MatchFailureException at the end.
                    var tupleParam = kind;
                    // A missing "Kind", and a kind code that Typex_ControlKind.TryFromNumber does not
                    // recognise, both end up here and are treated as an area.
                    if (tupleParam.IsNone || tupleParam.Value == ControlKind.Area)
                    {
                        // An area keeps only its name, child controls, properties and positions.
                        // Any Actions or type data read above are dropped for this kind.
                        return ControlChoice.NewArea(PageControlArea.NewPageControlArea((name2.Value, controls, properties, Typex_Json_Al.ElementPositions(element))));
                    }
                    else if (tupleParam.Value == ControlKind.Group || tupleParam.Value == ControlKind.CueGroup || tupleParam.Value == ControlKind.Repeater || tupleParam.Value == ControlKind.Fixed || tupleParam.Value == ControlKind.Grid)
                    {
                        {
                            PageGroupKind kind2;
                            // The enclosing test admits only these five kinds, so each maps to the
                            // PageGroupKind of the same name and the default arm is not reached.
                            switch (tupleParam.Value)
                            {
                                case ControlKind.Group:
                                    kind2 = PageGroupKind.Group;
                                    break;
                                case ControlKind.CueGroup:
                                    kind2 = PageGroupKind.CueGroup;
                                    break;
                                case ControlKind.Repeater:
                                    kind2 = PageGroupKind.Repeater;
                                    break;
                                case ControlKind.Fixed:
                                    kind2 = PageGroupKind.Fixed;
                                    break;
                                case ControlKind.Grid:
                                    kind2 = PageGroupKind.Grid;
                                    break;
                                default:
                                    throw new Exception("Unexpected discriminator");
                            }

                            var kind3 = kind2;
                            // Groups are the only kind built here that carries both child controls
                            // and actions.
                            return ControlChoice.NewControl(PageControl.NewPageControl((ConcretePageControl.NewPageGroupControl(kind3, name2.Value, properties, controls, actions), Typex_Json_Al.ElementPositions(element))));
                        }
                    }
                    else if (tupleParam.Value == ControlKind.Part)
                    {
                        {
                            // A part refers to a page through the reference held in
                            // RelatedPagePartId. This kind expects that member to be present and
                            // to hold a reference.
                            var tupleParam_1 = relatedPagePartId.Value.TryReference;
                            return ControlChoice.NewControl(PageControl.NewPageControl((ConcretePageControl.NewPagePart(name2.Value, new ObjectReference(ObjectType.Page, tupleParam_1.Value), properties), Typex_Json_Al.ElementPositions(element))));
                        }
                    }
                    else if (tupleParam.Value == ControlKind.SystemPart)
                    {
                        // The system part's identifier is taken from the string property named
                        // "PartType" in the parsed properties.
                        return ControlChoice.NewControl(PageControl.NewPageControl((ConcretePageControl.NewSystemPartControl(name2.Value, this.@this.valueIdentifierByStringProperty(properties, "PartType"), properties), Typex_Json_Al.ElementPositions(element))));
                    }
                    else if (tupleParam.Value == ControlKind.Field)
                    {
                        // TryFindProperty gives null when no source expression property exists. In
                        // that case the code falls through to the empty-expression field below.
                        var tupleParam_2 = Extensions.TryFindProperty(properties, this.@this.SOURCE_EXPRESSION);
                        if (tupleParam_2 != null)
                        {
                            {
                                var tupleParam_3 = tupleParam_2;
                                if (tupleParam_3.Value is Property.StringProperty stringProperty)
                                {
                                    {
                                        var tupleParam_4 = stringProperty.Item;
                                        var exp = tupleParam_4.Item2;
                                        var tupleParam_5 = tupleParam_4.Item3;
                                        var positions = tupleParam_5;
                                        // The source expression is removed from the properties
                                        // because it moves into the field control's own expression
                                        // slot; otherwise it would be stored twice.
                                        properties = Extensions.WithoutProperty(properties, this.@this.SOURCE_EXPRESSION);
                                        var epos = positions[0];
                                        var startIndex = epos.StartIndex;
                                        // The expression text is passed to
                                        // AlParser.ParseExpression together with the start index
                                        // of its first recorded position. That same position is
                                        // stored with the field control.
                                        var expression = AlParser.ParseExpression(exp, startIndex);
                                        return ControlChoice.NewControl(PageControl.NewPageControl((ConcretePageControl.NewFieldControl(name2.Value, expression, properties, positions[0]), Typex_Json_Al.ElementPositions(element))));
                                    }
                                }
                            }
                        }

                        // Reached when the source expression is absent or is not a string
                        // property. The control then gets ExpressionEmpty and an all-zero
                        // position.
                        return ControlChoice.NewControl(PageControl.NewPageControl((ConcretePageControl.NewFieldControl(name2.Value, Expression.ExpressionEmpty, properties, new Position(0, 0, 0, 0)), Typex_Json_Al.ElementPositions(element))));
                    }
                    else if (tupleParam.Value == ControlKind.Label)
                    {
                        return ControlChoice.NewControl(PageControl.NewPageControl((ConcretePageControl.NewLabelControl(name2.Value, properties), Typex_Json_Al.ElementPositions(element))));
                    }
                    else if (tupleParam.Value == ControlKind.UserControl)
                    {
                        {
                            // A user control points at a control add-in by name. When
                            // RelatedControlAddIn is absent, the fixed placeholder text is used as
                            // the name so a reference can still be built.
                            var tupleParam_7 = relatedControlAddIn;
                            string ref2;
                            string refControlId;
                            if (tupleParam_7.IsSome)
                            {
                                refControlId = tupleParam_7.Value;
                            }
                            else
                            {
                                refControlId = "<Could not find reference in symbol file>";
                            }

                            ref2 = refControlId;
                            // The name is interned and wrapped as a one-part qualified name with a
                            // zero position, since it comes from a plain string with no source
                            // location.
                            return ControlChoice.NewControl(PageControl.NewPageControl((ConcretePageControl.NewUserControl(name2.Value, new ObjectReference(ObjectType.ControlAddIn, Reference.NewNameReference(new QualifiedName(ImmutableArray.Create(new Identifier(Typex_String.Intern(ref2), new Position(0, 0, 0, 0)))))), properties), Typex_Json_Al.ElementPositions(element))));
                        }
                    }
                    else if (tupleParam.Value == ControlKind.ChartPart)
                    {
                        // As with system parts, the chart identifier is looked up as the string
                        // property "ChartPartId" inside the parsed properties.
                        return ControlChoice.NewControl(PageControl.NewPageControl((ConcretePageControl.NewChartPartControl(name2.Value, this.@this.valueIdentifierByStringProperty(properties, "ChartPartId"), properties), Typex_Json_Al.ElementPositions(element))));
                    }
                }

                // Raised for a kind value that none of the branches above handles.
                throw new MatchFailureException("C:\\workspace\\repos\\vallavan-prism\\PrismForAL\\src\\SymbolReference\\JsonSymbolObjectAstParser.fs", 1895, 18);
            }
        }
        /// <summary>
        /// Supplies the deferred identifier for ControlParseStep. It reads the shared reference
        /// cell at call time and passes its current option to newId.
        /// </summary>
        [Serializable]
        internal sealed class LazyIdentifierFactory : FSharpFunc<Unit, Identifier>
        {
            public JsonSymbolObjectAstParser @this;
            public FSharpRef<FSharpValueOption<JsonPositionedValue<string>>> name;
            internal LazyIdentifierFactory(JsonSymbolObjectAstParser this_, FSharpRef<FSharpValueOption<JsonPositionedValue<string>>> name_) { this.@this = this_; this.name = name_; }
            public override Identifier Invoke(Unit unitVar)
            {
                return this.@this.newId(name.contents);
            }
        }
        /// <summary>
        /// Parses a JSON array of controls and expects the merged result to be an area.
        /// </summary>
        [Serializable]
        internal sealed class ControlAreasParseStep : FSharpFunc<Unit, PageControlArea>
        {
            public JsonSymbolObjectAstParser @this;
            public JsonPositionedElement element;
            internal ControlAreasParseStep(JsonSymbolObjectAstParser this_, JsonPositionedElement element_) { this.@this = this_; this.element = element_; }
            public override PageControlArea Invoke(Unit unitVar0)
            {
                // ParseArray applies ControlParser to each element, and ControlChoice.Merge
                // combines the results into an optional single choice.
                var tupleParam = ControlChoice.Merge(this.@this.ParseArray(element, new ControlParser(this.@this)));
                if (tupleParam.IsSome)
                {
                    // A merged Area returns its inner PageControlArea. A merged Control leaves the
                    // if and reaches the exception below.
                    var errArea = tupleParam.Value;
                    if (errArea is ControlChoice.Area area)
                    {
                        return area.item;
                    }
                }
                else
                {
                    // An empty merge result gives the empty area instead of an error.
                    return PageControlArea.PageControlAreaEmpty;
                }

                throw new Exception("Unexpected control; expected control area.");
            }
        }
        /// <summary>
        /// Forwards each array element to ParseControl, letting ParseArray call back into the
        /// parser one element at a time.
        /// </summary>
        [Serializable]
        internal sealed class ControlParser : FSharpFunc<JsonPositionedElement, ControlChoice>
        {
            public JsonSymbolObjectAstParser @this;
            internal ControlParser(JsonSymbolObjectAstParser this_) { this.@this = this_; }
            public override ControlChoice Invoke(JsonPositionedElement element)
            {
                return this.@this.ParseControl(element);
            }
        }
        /// <summary>
        /// Works like ControlAreasParseStep but for nested controls: the same array parse and
        /// merge, except that only a Control result is accepted. An empty result gives
        /// PageControlEmpty and an Area raises the exception below.
        /// </summary>
        [Serializable]
        internal sealed class ControlsParseStep : FSharpFunc<Unit, PageControl>
        {
            public JsonSymbolObjectAstParser @this;
            public JsonPositionedElement element;
            internal ControlsParseStep(JsonSymbolObjectAstParser this_, JsonPositionedElement element_) { this.@this = this_; this.element = element_; }
            public override PageControl Invoke(Unit unitVar0)
            {
                var tupleParam = ControlChoice.Merge(this.@this.ParseArray(element, new ControlElementParser(this.@this)));
                if (tupleParam.IsSome)
                {
                    var errControl = tupleParam.Value;
                    if (errControl is ControlChoice.Control control)
                    {
                        return control.item;
                    }
                }
                else
                {
                    return PageControl.PageControlEmpty;
                }

                throw new Exception("Unexpected control area; expected control.");
            }
        }
        /// <summary>
        /// Forwards each element to ParseControl for ControlsParseStep, doing the same as
        /// ControlParser.
        /// </summary>
        [Serializable]
        internal sealed class ControlElementParser : FSharpFunc<JsonPositionedElement, ControlChoice>
        {
            public JsonSymbolObjectAstParser @this;
            internal ControlElementParser(JsonSymbolObjectAstParser this_) { this.@this = this_; }
            public override ControlChoice Invoke(JsonPositionedElement element)
            {
                return this.@this.ParseControl(element);
            }
        }
    }
}
