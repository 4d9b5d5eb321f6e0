/*
 * Function objects that turn positioned JSON symbol elements into syntax nodes for properties,
 * permissions and variables. Each one stores the parser and sometimes an element, and does its
 * work only when Invoke is called. The array steps pass a per-element function to ParseArray, and
 * that function calls back into the parser's single-item method; the results are then merged into
 * one node or folded. Parsing a set of variables yields declarations paired with optional access
 * modifiers, which stateless singleton predicates and selectors sort into a protected group and a
 * non-protected group.
 */
using static AlJsonParsing.ParserClosures;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Vallavan.Basis;
using Vallavan.SymbolReference.Parser;

namespace AlJsonParsing;

internal static partial class ParserClosures
{
    /// <summary>
    /// Runs a fold over an array when invoked. Each element is parsed with parse, and the results
    /// are folded left to right from empty, using combine(accumulator)(item). For example, with
    /// integer addition, empty 0 and elements that parse to 1, 2 and 3, the result is ((0+1)+2)+3 =
    /// 6. An empty array returns empty unchanged. Nothing is parsed at construction; the work
    /// repeats on each Invoke.
    /// </summary>
    internal sealed class FoldArrayParseStep<T> : FSharpFunc<Microsoft.FSharp.Core.Unit, T>
    {
        /// <summary>
        /// The parser whose ParseArray supplies the parsed elements.
        /// </summary>
        public JsonSymbolObjectAstParser @this;

        public JsonPositionedElement array;

        public FSharpFunc<JsonPositionedElement, T> parse;

        /// <summary>
        /// Curried folder: it first takes the accumulated value and then the next parsed item, and
        /// returns the new accumulator.
        /// </summary>
        public FSharpFunc<T, FSharpFunc<T, T>> combine;

        /// <summary>
        /// The seed for the fold, which is also the result when the array has no elements.
        /// </summary>
        public T empty;
        internal FoldArrayParseStep(JsonSymbolObjectAstParser this_, JsonPositionedElement array_, FSharpFunc<JsonPositionedElement, T> parse_, FSharpFunc<T, FSharpFunc<T, T>> combine_, T empty_) { this.@this = this_; this.array = array_; this.parse = parse_; this.combine = combine_; this.empty = empty_; }

        public override T Invoke(Microsoft.FSharp.Core.Unit unitVar0)
        {
            return Microsoft.FSharp.Collections.SeqModule.Fold<T, T>(combine, empty, @this.ParseArray(array, parse));
        }
    }

    /// <summary>
    /// Builds a one-element position array on each Invoke from the captured position and the
    /// captured value string. The constructor takes value separately from positionedValue, so the
    /// span uses whatever text is passed in, not necessarily positionedValue.Value.
    /// </summary>
    internal sealed class ValuePositionsFactory : FSharpFunc<Microsoft.FSharp.Core.Unit, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>
    {
        public Vallavan.Basis.JsonPositionedValue<string> positionedValue;

        public string value;

        [System.Diagnostics.DebuggerNonUserCode]
        internal ValuePositionsFactory(Vallavan.Basis.JsonPositionedValue<string> positionedValue, string value)
        {
            this.positionedValue = positionedValue;
            this.value = value;
        }

        public override System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> Invoke(Microsoft.FSharp.Core.Unit unitVar)
        {
            Vallavan.Basis.JsonPosition position = positionedValue.Position;
            return System.Collections.Immutable.ImmutableArray.Create<Vallavan.Syntax.Position>(Vallavan.SymbolReference.Typex_Json_Al.SpanPosition(position, value));
        }
    }

    /// <summary>
    /// Its Invoke matches ValuePositionsFactory step for step, producing one span position from the
    /// captured position and string. Only the type name differs.
    /// </summary>
    internal sealed class BoolValuePositionsFactory : FSharpFunc<Microsoft.FSharp.Core.Unit, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>
    {
        public Vallavan.Basis.JsonPositionedValue<string> positionedValue;

        public string value;

        [System.Diagnostics.DebuggerNonUserCode]
        internal BoolValuePositionsFactory(Vallavan.Basis.JsonPositionedValue<string> positionedValue, string value)
        {
            this.positionedValue = positionedValue;
            this.value = value;
        }

        public override System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> Invoke(Microsoft.FSharp.Core.Unit unitVar)
        {
            Vallavan.Basis.JsonPosition position = positionedValue.Position;
            return System.Collections.Immutable.ImmutableArray.Create<Vallavan.Syntax.Position>(Vallavan.SymbolReference.Typex_Json_Al.SpanPosition(position, value));
        }
    }

    /// <summary>
    /// Character predicate that is true for a comma or any character char.IsDigit accepts. That
    /// includes Unicode decimal digits, not only '0' to '9'. For example, '7' and ',' give true,
    /// while '.' and 'a' give false.
    /// </summary>
    internal sealed class SpecialCharacterCheck : FSharpFunc<char, bool>
    {
        [System.Diagnostics.DebuggerNonUserCode]
        internal SpecialCharacterCheck()
        {
        }

        public override bool Invoke(char c)
        {
            if (char.IsDigit(c))
            {
                return true;
            }
            return c == ',';
        }

        /// <summary>
        /// A single shared instance is enough because the predicate holds no state.
        /// </summary>
        internal static readonly SpecialCharacterCheck Instance = new SpecialCharacterCheck();
    }

    /// <summary>
    /// Parses one name/value property object. SOURCE_EXPRESSION gets a string property whose
    /// positions start with a fixed "EXPRESSION" span. Every other name goes to PropertyFactory
    /// together with the property metadata looked up by identifier name.
    /// </summary>
    internal sealed class PropertyParseStep : FSharpFunc<Microsoft.FSharp.Core.Unit, Vallavan.Syntax.Property>
    {
        public JsonSymbolObjectAstParser @this;

        public JsonPositionedElement element;
        internal PropertyParseStep(JsonSymbolObjectAstParser this_, JsonPositionedElement element_) { this.@this = this_; this.element = element_; }

        public override Vallavan.Syntax.Property Invoke(Microsoft.FSharp.Core.Unit unitVar0)
        {
            // Name and Value are both read before the branch, so each path needs both keys in the
            // element.
            Vallavan.Basis.JsonPositionedValue<string> name = element.GetProperty("Name").GetPositionedString();
            Vallavan.Basis.JsonPositionedValue<string> value = element.GetProperty("Value").GetPositionedString();
            // The identifier is built from the positioned name, so it carries the name's source
            // position.
            Vallavan.Syntax.Identifier identifier = @this.newId(Microsoft.FSharp.Core.FSharpValueOption<Vallavan.Basis.JsonPositionedValue<string>>.NewValueSome(name));
            // The metadata lookup runs for every property but is used only on the
            // non-SOURCE_EXPRESSION path below.
            Microsoft.FSharp.Core.FSharpOption<Vallavan.ALParser.Common.PropertyInfo> propertyInfo = Vallavan.ALParser.Common.PropertyInfos.TryGet(identifier.Name);
            // This comparison is ordinal and case-sensitive, unlike the OrdinalIgnoreCase key
            // matching used in the other steps of this file.
            if (System.String.Equals(name.Value, @this.SOURCE_EXPRESSION))
            {
                // The capacity of 3 is only an initial size. The builder grows if ElementPositions returns more
                // positions.
                System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>.Builder builder = System.Collections.Immutable.ImmutableArray.CreateBuilder<Vallavan.Syntax.Position>(3);
                // The first position is built from the value's position and the fixed text
                // "EXPRESSION", not from the value text itself. The element's own positions follow
                // it.
                builder.Add(Vallavan.SymbolReference.Typex_Json_Al.SpanPosition(value.Position, "EXPRESSION"));
                builder.AddRange(Vallavan.SymbolReference.Typex_Json_Al.ElementPositions(element));
                System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> positions = Vallavan.Basis.BlockBuilder.moveOrCopyToImmutable(builder);
                return Vallavan.Syntax.Property.NewStringProperty(new System.ValueTuple<Vallavan.Syntax.Identifier, string, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>(identifier, value.Value, positions));
            }
            // The final argument is passed as null on this path.
            return App.Syntax.PropertyFactory.CreatePropertyWithMetadata(element, value, identifier, propertyInfo, null);
        }
    }

    /// <summary>
    /// Parses every element of an array property through PropertyParser and merges the resulting
    /// sequence into a single Property with ToPropertySequence.
    /// </summary>
    internal sealed class PropertiesParseStep : FSharpFunc<Microsoft.FSharp.Core.Unit, Vallavan.Syntax.Property>
    {
        public JsonSymbolObjectAstParser @this;

        public JsonPositionedElement element;
        internal PropertiesParseStep(JsonSymbolObjectAstParser this_, JsonPositionedElement element_) { this.@this = this_; this.element = element_; }

        public override Vallavan.Syntax.Property Invoke(Microsoft.FSharp.Core.Unit unitVar0)
        {
            return Vallavan.Syntax.Extensions.ToPropertySequence(@this.ParseArray(element, new PropertyParser(@this)));
        }
    }

    /// <summary>
    /// Adapter that lets ParseArray call the parser's ParseProperty on each array element.
    /// </summary>
    internal sealed class PropertyParser : FSharpFunc<JsonPositionedElement, Vallavan.Syntax.Property>
    {
        public JsonSymbolObjectAstParser @this;
        internal PropertyParser(JsonSymbolObjectAstParser this_) { this.@this = this_; }

        public override Vallavan.Syntax.Property Invoke(JsonPositionedElement element)
        {
            return @this.ParseProperty(element);
        }
    }

    /// <summary>
    /// Parses one permission object. Keys match case-insensitively, and a repeated key overwrites
    /// its earlier value. The object type code becomes a type name, Id becomes an optional
    /// reference, and Value becomes a permission string. The identifier is keyed by that type name
    /// and by where the element starts.
    /// </summary>
    internal sealed class PermissionParseStep : FSharpFunc<Microsoft.FSharp.Core.Unit, Vallavan.Syntax.Permission>
    {
        public JsonSymbolObjectAstParser @this;

        public JsonPositionedElement element;
        internal PermissionParseStep(JsonSymbolObjectAstParser this_, JsonPositionedElement element_) { this.@this = this_; this.element = element_; }

        public override Vallavan.Syntax.Permission Invoke(Microsoft.FSharp.Core.Unit unitVar0)
        {
            // All three stay ValueNone unless their key appears in the object.
            Microsoft.FSharp.Core.FSharpValueOption<JsonPositionedElement> permissionObject = Microsoft.FSharp.Core.FSharpValueOption<JsonPositionedElement>.ValueNone;
            Microsoft.FSharp.Core.FSharpValueOption<int> permissionValue = Microsoft.FSharp.Core.FSharpValueOption<int>.ValueNone;
            Microsoft.FSharp.Core.FSharpValueOption<int> objectId = Microsoft.FSharp.Core.FSharpValueOption<int>.ValueNone;
            foreach (Vallavan.Basis.JsonPositionedProperty property in element.EnumerateObject())
            {
                string propertyName = property.Name;
                if (System.String.Equals("PermissionObject", propertyName, System.StringComparison.OrdinalIgnoreCase))
                {
                    permissionObject = Microsoft.FSharp.Core.FSharpValueOption<JsonPositionedElement>.NewValueSome(property.Value);
                }
                else if (System.String.Equals("Value", propertyName, System.StringComparison.OrdinalIgnoreCase))
                {
                    // Value and Id are read with GetInt32, so they are taken as integers.
                    permissionValue = Microsoft.FSharp.Core.FSharpValueOption<int>.NewValueSome(property.Value.GetInt32());
                }
                else if (System.String.Equals("Id", propertyName, System.StringComparison.OrdinalIgnoreCase))
                {
                    objectId = Microsoft.FSharp.Core.FSharpValueOption<int>.NewValueSome(property.Value.GetInt32());
                }
                else if (!System.String.Equals("Name", propertyName, System.StringComparison.OrdinalIgnoreCase))
                {
                    // Name is skipped without comment. Any key other than the four handled ones is
                    // reported through unhandledProperty, tagged "Permission".
                    @this.unhandledProperty("Permission", property);
                }
            }

            // A missing PermissionObject counts as 0, which the switch maps to "tabledata".
            int objectType = permissionObject.IsSome ? permissionObject.Value.GetInt32() : 0;
            string objectTypeName;
            // Maps the numeric object type to a lowercase name. For example, 8 gives "page" and 5
            // gives "codeunit". The codes 2, 4 and 7, negatives, and anything above 10 all give
            // "<unknown>".
            switch (objectType)
            {
                case 0:
                    objectTypeName = "tabledata";
                    break;
                case 1:
                    objectTypeName = "table";
                    break;
                case 3:
                    objectTypeName = "report";
                    break;
                case 5:
                    objectTypeName = "codeunit";
                    break;
                case 6:
                    objectTypeName = "xmlport";
                    break;
                case 8:
                    objectTypeName = "page";
                    break;
                case 9:
                    objectTypeName = "query";
                    break;
                case 10:
                    objectTypeName = "system";
                    break;
                default:
                    objectTypeName = "<unknown>";
                    break;
            }

            // The element's start index is passed along with the type name, so permissions of the
            // same type at different places get their own identifiers.
            Vallavan.Syntax.Identifier identifier = @this.newIdByNameAndIndex(objectTypeName, element.Extent.StartIndex);
            // An Id of 0 is treated the same as a missing Id, and both yield no reference.
            Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.Reference> reference =
                objectId.IsSome && objectId.Value != 0
                    ? Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.Reference>.Some(Vallavan.Syntax.Reference.NewIdReference(objectId.Value))
                    : null;
            // A missing Value gives the placeholder "?" instead of a built permission string.
            string permissions = permissionValue.IsSome ? Vallavan.SymbolReference.PermissionString.build(permissionValue.Value) : "?";
            Vallavan.Syntax.PermissionInfo permissionInfo = new Vallavan.Syntax.PermissionInfo(identifier, reference, permissions);
            // The permission's positions cover the whole element, not just one of its properties.
            return Vallavan.Syntax.Permission.NewPermission(new System.ValueTuple<Vallavan.Syntax.PermissionInfo, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>(permissionInfo, Vallavan.SymbolReference.Typex_Json_Al.ElementPositions(element)));
        }
    }

    /// <summary>
    /// Parses each array element through SinglePermissionParser and merges the results into one
    /// Permission with ToPermissionSequence.
    /// </summary>
    internal sealed class PermissionsParseStep : FSharpFunc<Microsoft.FSharp.Core.Unit, Vallavan.Syntax.Permission>
    {
        public JsonSymbolObjectAstParser @this;

        public JsonPositionedElement element;
        internal PermissionsParseStep(JsonSymbolObjectAstParser this_, JsonPositionedElement element_) { this.@this = this_; this.element = element_; }

        public override Vallavan.Syntax.Permission Invoke(Microsoft.FSharp.Core.Unit unitVar0)
        {
            return Vallavan.Syntax.Extensions.ToPermissionSequence(@this.ParseArray(element, new SinglePermissionParser(@this)));
        }
    }

    /// <summary>
    /// Adapter that lets ParseArray call the parser's ParsePermission on each array element.
    /// </summary>
    internal sealed class SinglePermissionParser : FSharpFunc<JsonPositionedElement, Vallavan.Syntax.Permission>
    {
        public JsonSymbolObjectAstParser @this;
        internal SinglePermissionParser(JsonSymbolObjectAstParser this_) { this.@this = this_; }

        public override Vallavan.Syntax.Permission Invoke(JsonPositionedElement element)
        {
            return @this.ParsePermission(element);
        }
    }

    /// <summary>
    /// Parses one variable object into a declaration paired with an optional access modifier. Keys
    /// match case-insensitively, and a later duplicate wins. A "Protected" value of true gives Some
    /// Protected, and false resets the modifier to None. The type comes from TypeDefinition first,
    /// then from the Type token combined with ArrayDimensions, Subtype and OptionMembers. With
    /// neither, the step raises an exception.
    /// </summary>
    internal sealed class VariableParseStep : FSharpFunc<Microsoft.FSharp.Core.Unit, System.Tuple<Vallavan.Syntax.VariableDeclaration, FSharpOption<Vallavan.Syntax.VariableAccessModifier>>>
    {
        public JsonSymbolObjectAstParser @this;

        public JsonPositionedElement element;
        internal VariableParseStep(JsonSymbolObjectAstParser this_, JsonPositionedElement element_) { this.@this = this_; this.element = element_; }

        public override System.Tuple<Vallavan.Syntax.VariableDeclaration, FSharpOption<Vallavan.Syntax.VariableAccessModifier>> Invoke(Microsoft.FSharp.Core.Unit unitVar0)
        {
            Microsoft.FSharp.Core.FSharpValueOption<Vallavan.Basis.JsonPositionedValue<string>> name = Microsoft.FSharp.Core.FSharpValueOption<Vallavan.Basis.JsonPositionedValue<string>>.ValueNone;
            Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableAccessModifier> accessModifier = null;
            Microsoft.FSharp.Core.FSharpValueOption<Vallavan.Syntax.TypeDefinition> typeDefinition = Microsoft.FSharp.Core.FSharpValueOption<Vallavan.Syntax.TypeDefinition>.ValueNone;
            Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.Annotation> annotations = Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.Annotation>.Empty;
            Microsoft.FSharp.Core.FSharpValueOption<Vallavan.SymbolReference.Parser.TypeToken> typeToken = Microsoft.FSharp.Core.FSharpValueOption<Vallavan.SymbolReference.Parser.TypeToken>.ValueNone;
            // ArrayDimensions, Subtype and OptionMembers are used only on the Type-token path.
            // When TypeDefinition yields a value, they are ignored.
            Microsoft.FSharp.Core.FSharpValueOption<string> arrayDimensions = Microsoft.FSharp.Core.FSharpValueOption<string>.ValueNone;
            Microsoft.FSharp.Core.FSharpValueOption<Vallavan.SymbolReference.Parser.Typex_JsonSymbolAstRelatedTypes.Subtype> subtype = Microsoft.FSharp.Core.FSharpValueOption<Vallavan.SymbolReference.Parser.Typex_JsonSymbolAstRelatedTypes.Subtype>.ValueNone;
            Microsoft.FSharp.Core.FSharpValueOption<Vallavan.Basis.JsonPositionedValue<string>> optionMembers = Microsoft.FSharp.Core.FSharpValueOption<Vallavan.Basis.JsonPositionedValue<string>>.ValueNone;
            foreach (Vallavan.Basis.JsonPositionedProperty property in element.EnumerateObject())
            {
                string propertyName = property.Name;
                if (System.String.Equals("Name", propertyName, System.StringComparison.OrdinalIgnoreCase))
                {
                    name = Microsoft.FSharp.Core.FSharpValueOption<Vallavan.Basis.JsonPositionedValue<string>>.NewValueSome(property.Value.GetPositionedString());
                }
                else if (System.String.Equals("Protected", propertyName, System.StringComparison.OrdinalIgnoreCase))
                {
                    accessModifier = property.Value.GetBoolean()
                        ? Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableAccessModifier>.Some(Vallavan.Syntax.VariableAccessModifier.Protected)
                        : null;
                }
                else if (System.String.Equals("TypeDefinition", propertyName, System.StringComparison.OrdinalIgnoreCase))
                {
                    // ParseTypeDefinition returns a value option. ValueNone here lets the
                    // Type-token path below decide the type.
                    typeDefinition = @this.ParseTypeDefinition(property.Value);
                }
                else if (System.String.Equals("Attributes", propertyName, System.StringComparison.OrdinalIgnoreCase))
                {
                    // Attributes are parsed through AnnotationParser2 into an F# list that keeps
                    // the array order.
                    annotations = Microsoft.FSharp.Collections.SeqModule.ToList(@this.ParseArray(property.Value, new AnnotationParser2(@this)));
                }
                else if (System.String.Equals("Type", propertyName, System.StringComparison.OrdinalIgnoreCase))
                {
                    // tryParse may give ValueNone. If there is also no usable TypeDefinition, the
                    // variable fails below.
                    typeToken = Vallavan.SymbolReference.Parser.TypeTokenParser.tryParse(property.Value.GetString());
                }
                else if (System.String.Equals("ArrayDimensions", propertyName, System.StringComparison.OrdinalIgnoreCase))
                {
                    arrayDimensions = Microsoft.FSharp.Core.FSharpValueOption<string>.NewValueSome(property.Value.GetString());
                }
                else if (System.String.Equals("Subtype", propertyName, System.StringComparison.OrdinalIgnoreCase))
                {
                    subtype = Microsoft.FSharp.Core.FSharpValueOption<Vallavan.SymbolReference.Parser.Typex_JsonSymbolAstRelatedTypes.Subtype>.NewValueSome(@this.ParseSubtypeDefinition(property.Value));
                }
                else if (System.String.Equals("OptionMembers", propertyName, System.StringComparison.OrdinalIgnoreCase))
                {
                    optionMembers = Microsoft.FSharp.Core.FSharpValueOption<Vallavan.Basis.JsonPositionedValue<string>>.NewValueSome(property.Value.GetPositionedString());
                }
                else
                {
                    // Unknown keys are reported through unhandledProperty, tagged "Variable".
                    // Unlike permissions, this includes no silently skipped key.
                    @this.unhandledProperty("Variable", property);
                }
            }

            Vallavan.Syntax.TypeDefinition variableType;
            // The order sets priority: an explicit TypeDefinition wins over the older Type-token
            // form, even when both keys are present.
            if (typeDefinition.IsSome)
            {
                variableType = typeDefinition.Value;
            }
            else if (typeToken.IsSome)
            {
                variableType = @this.Nav2018TypeDefinition(typeToken.Value, arrayDimensions, subtype, optionMembers);
            }
            else
            {
                // Neither source produced a type. PrintFormatToStringThenFail raises an exception
                // carrying a message formatted with the parser object.
                variableType = Microsoft.FSharp.Core.PrintfModule.PrintFormatToStringThenFail<Vallavan.Syntax.TypeDefinition, Vallavan.Syntax.TypeDefinition>(new Microsoft.FSharp.Core.PrintfFormat<Vallavan.Syntax.TypeDefinition, Microsoft.FSharp.Core.Unit, string, Vallavan.Syntax.TypeDefinition, Vallavan.SymbolReference.Parser.JsonSymbolObjectAstParser>("Could not parse type: %A%P()"
                    , new object[] { @this }, new [] { typeof(Vallavan.SymbolReference.Parser.JsonSymbolObjectAstParser) }));
            }
            // If no Name key was seen, newId receives ValueNone. The positions come from the whole
            // element.
            return new System.Tuple<Vallavan.Syntax.VariableDeclaration, Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableAccessModifier>>(Vallavan.Syntax.VariableDeclaration.NewVariableDeclaration(new System.ValueTuple<FSharpList<Vallavan.Syntax.Annotation>, Vallavan.Syntax.Identifier, Vallavan.Syntax.TypeDefinition, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>(annotations, @this.newId(name), variableType, Vallavan.SymbolReference.Typex_Json_Al.ElementPositions(element))), accessModifier);
        }
    }

    /// <summary>
    /// Adapter that lets ParseArray call the parser's ParseAnnotation on each attribute element.
    /// </summary>
    internal sealed class AnnotationParser2 : FSharpFunc<JsonPositionedElement, Vallavan.Syntax.Annotation>
    {
        public JsonSymbolObjectAstParser @this;
        internal AnnotationParser2(JsonSymbolObjectAstParser this_) { this.@this = this_; }

        public override Vallavan.Syntax.Annotation Invoke(JsonPositionedElement element)
        {
            return @this.ParseAnnotation(element);
        }
    }

    /// <summary>
    /// Parses an array of variables and returns a two-item list. The first item always carries the
    /// Protected modifier and the declarations that had any modifier. The second carries no
    /// modifier and the rest. Both items get empty position arrays and are present even when their
    /// group is empty. For example, variables a (protected), b and c give [Protected: a; None: b,
    /// c].
    /// </summary>
    internal sealed class VariablesParseStep : FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpList<Vallavan.Syntax.VariableDeclarations>>
    {
        public JsonSymbolObjectAstParser @this;
        public JsonPositionedElement element;
        internal VariablesParseStep(JsonSymbolObjectAstParser this_, JsonPositionedElement element_) { this.@this = this_; this.element = element_; }
        public override FSharpList<Vallavan.Syntax.VariableDeclarations> Invoke(Microsoft.FSharp.Core.Unit unitVar0)
        {
            // The parsed results are stored in an array, so the two filters below read the same
            // results instead of each enumerating ParseArray's sequence again.
            var variables = System.Collections.Immutable.ImmutableArray.CreateRange(@this.ParseArray(element, new SingleVariableParser(@this)));
            // Declarations whose modifier is None keep their original order and are merged into
            // one VariableDeclaration.
            Vallavan.Syntax.VariableDeclaration nonProtected = Vallavan.Syntax.Extensions.ToVariableDeclarationSequence(
                SeqModule.Map(DeclarationSelector.Instance, SeqModule.Filter(HasNoAccessModifier.Instance, variables)));
            var accessModifier = Vallavan.Syntax.VariableAccessModifier.Protected;
            var protectedModifier = FSharpOption<Vallavan.Syntax.VariableAccessModifier>.Some(accessModifier);
            // Any declaration with a modifier lands here, and this group is labelled Protected
            // below regardless of which modifier it had.
            Vallavan.Syntax.VariableDeclaration protectedVariables = Vallavan.Syntax.Extensions.ToVariableDeclarationSequence(
                SeqModule.Map(DeclarationSelectorAlt.Instance, SeqModule.Filter(HasAccessModifier.Instance, variables)));
            var protectedDeclarations = Vallavan.Syntax.VariableDeclarations.NewVariableDeclarations(
                new System.ValueTuple<FSharpOption<Vallavan.Syntax.VariableAccessModifier>, Vallavan.Syntax.VariableDeclaration, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>(protectedModifier, protectedVariables, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>.Empty));
            var nonProtectedDeclarations = Vallavan.Syntax.VariableDeclarations.NewVariableDeclarations(
                new System.ValueTuple<FSharpOption<Vallavan.Syntax.VariableAccessModifier>, Vallavan.Syntax.VariableDeclaration, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>(null, nonProtected, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>.Empty));
            // The protected group goes first and the non-protected group second. Callers reading
            // the list by position depend on this order.
            return FSharpList<Vallavan.Syntax.VariableDeclarations>.Cons(protectedDeclarations,
                FSharpList<Vallavan.Syntax.VariableDeclarations>.Cons(nonProtectedDeclarations, FSharpList<Vallavan.Syntax.VariableDeclarations>.Empty));
        }
    }
    /// <summary>
    /// Adapter that lets ParseArray call the parser's ParseVariable on each array element.
    /// </summary>
    internal sealed class SingleVariableParser : FSharpFunc<JsonPositionedElement, System.Tuple<Vallavan.Syntax.VariableDeclaration, FSharpOption<Vallavan.Syntax.VariableAccessModifier>>>
    {
        public JsonSymbolObjectAstParser @this;
        internal SingleVariableParser(JsonSymbolObjectAstParser this_) { this.@this = this_; }
        public override System.Tuple<Vallavan.Syntax.VariableDeclaration, FSharpOption<Vallavan.Syntax.VariableAccessModifier>> Invoke(JsonPositionedElement element)
        {
            return @this.ParseVariable(element);
        }
    }

    /// <summary>
    /// The F# option None is represented as null, so a null Item2 means the variable was parsed
    /// without an access modifier.
    /// </summary>
    internal sealed class HasNoAccessModifier : FSharpFunc<System.Tuple<Vallavan.Syntax.VariableDeclaration, FSharpOption<Vallavan.Syntax.VariableAccessModifier>>, bool>
    {
        [System.Diagnostics.DebuggerNonUserCode]
        internal HasNoAccessModifier()
        {
        }
        public override bool Invoke(System.Tuple<Vallavan.Syntax.VariableDeclaration, FSharpOption<Vallavan.Syntax.VariableAccessModifier>> tupledArg)
        {
            return (object)tupledArg.Item2 == null;
        }
        internal static readonly HasNoAccessModifier Instance = new HasNoAccessModifier();
    }

    /// <summary>
    /// Drops the modifier and keeps only the declaration. It is used on the non-protected group.
    /// </summary>
    internal sealed class DeclarationSelector : FSharpFunc<System.Tuple<Vallavan.Syntax.VariableDeclaration, FSharpOption<Vallavan.Syntax.VariableAccessModifier>>, Vallavan.Syntax.VariableDeclaration>
    {
        [System.Diagnostics.DebuggerNonUserCode]
        internal DeclarationSelector()
        {
        }
        public override Vallavan.Syntax.VariableDeclaration Invoke(System.Tuple<Vallavan.Syntax.VariableDeclaration, FSharpOption<Vallavan.Syntax.VariableAccessModifier>> tupledArg)
        {
            Vallavan.Syntax.VariableDeclaration declaration = tupledArg.Item1;
            return declaration;
        }
        internal static readonly DeclarationSelector Instance = new DeclarationSelector();
    }

    /// <summary>
    /// True for any tuple whose modifier is Some, that is, a non-null Item2. This is the exact
    /// complement of HasNoAccessModifier.
    /// </summary>
    internal sealed class HasAccessModifier : FSharpFunc<System.Tuple<Vallavan.Syntax.VariableDeclaration, FSharpOption<Vallavan.Syntax.VariableAccessModifier>>, bool>
    {
        [System.Diagnostics.DebuggerNonUserCode]
        internal HasAccessModifier()
        {
        }
        public override bool Invoke(System.Tuple<Vallavan.Syntax.VariableDeclaration, FSharpOption<Vallavan.Syntax.VariableAccessModifier>> tupledArg)
        {
            return (object)tupledArg.Item2 != null;
        }
        internal static readonly HasAccessModifier Instance = new HasAccessModifier();
    }

    /// <summary>
    /// Its Invoke matches DeclarationSelector step for step. It is used on the protected group.
    /// </summary>
    internal sealed class DeclarationSelectorAlt : FSharpFunc<System.Tuple<Vallavan.Syntax.VariableDeclaration, FSharpOption<Vallavan.Syntax.VariableAccessModifier>>, Vallavan.Syntax.VariableDeclaration>
    {
        [System.Diagnostics.DebuggerNonUserCode]
        internal DeclarationSelectorAlt()
        {
        }

        public override Vallavan.Syntax.VariableDeclaration Invoke(System.Tuple<Vallavan.Syntax.VariableDeclaration, FSharpOption<Vallavan.Syntax.VariableAccessModifier>> tupledArg)
        {
            Vallavan.Syntax.VariableDeclaration declaration = tupledArg.Item1;
            return declaration;
        }
        internal static readonly DeclarationSelectorAlt Instance = new DeclarationSelectorAlt();
    }

    internal sealed partial class ParameterFactory : FSharpFunc<Microsoft.FSharp.Core.Unit, Vallavan.Syntax.ParameterDeclaration>
    {
        /// <summary>
        /// These fields hold the parser and the JSON element passed to the constructor, for
        /// building a ParameterDeclaration.
        /// </summary>
        public JsonSymbolObjectAstParser @this;
        public JsonPositionedElement element;
        internal ParameterFactory(JsonSymbolObjectAstParser this_, JsonPositionedElement element_) { this.@this = this_; this.element = element_; }
    }
}
