/*
 * Function objects that turn JSON symbol descriptions of methods, parameters and annotations into
 * syntax nodes for the parser they capture. ParameterFactory and MethodChoiceFactory walk the
 * properties of one JSON object, keep each recognised field as an optional value, then choose a
 * node shape from what was present. MethodChoiceListFactory maps a JSON array through a per-entry
 * closure into a list, and ParameterElementParser and AnnotationElementParser adapt single parser
 * methods to the function type ParseArray takes. IdentifierFactory and ReturnTypeFactory are
 * deferred builders reading FSharpRef cells shared with MethodChoiceFactory, so they see whatever
 * the property loop wrote before they are forced.
 */
using System;
using Vallavan.SymbolReference.Parser;
namespace AlJsonParsing
{
    internal static partial class ParserClosures
    {
        internal sealed partial class ParameterFactory : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Vallavan.Syntax.ParameterDeclaration>
        {
            /// <summary>
            /// Builds one ParameterDeclaration from a JSON parameter object. Each field starts as
            /// ValueNone, so a missing property is distinguishable from an empty or false one.
            /// </summary>
            public override Vallavan.Syntax.ParameterDeclaration Invoke(Microsoft.FSharp.Core.Unit unitVar0)
            {
                // The name keeps its JSON position because it is read with GetPositionedString,
                // unlike IsVar and ArrayDimensions, which are read as plain values.
                Microsoft.FSharp.Core.FSharpValueOption<Vallavan.Basis.JsonPositionedValue<string>> name = Microsoft.FSharp.Core.FSharpValueOption<Vallavan.Basis.JsonPositionedValue<string>>.ValueNone;
                Microsoft.FSharp.Core.FSharpValueOption<bool> isVar = Microsoft.FSharp.Core.FSharpValueOption<bool>.ValueNone;
                // ParseTypeDefinition's result is assigned as it is, so a later TypeDefinition
                // property that yields ValueNone clears an earlier one.
                Microsoft.FSharp.Core.FSharpValueOption<Vallavan.Syntax.TypeDefinition> typeDefinition = Microsoft.FSharp.Core.FSharpValueOption<Vallavan.Syntax.TypeDefinition>.ValueNone;
                // Assigned straight from TypeTokenParser.tryParse, so a Type string that does not
                // parse leaves this ValueNone and, unless a TypeDefinition is present, sends the
                // parameter to the failure branch below.
                Microsoft.FSharp.Core.FSharpValueOption<Vallavan.SymbolReference.Parser.TypeToken> typeToken = Microsoft.FSharp.Core.FSharpValueOption<Vallavan.SymbolReference.Parser.TypeToken>.ValueNone;
                // Kept as the raw string and handed unchanged to Nav2018TypeDefinition.
                Microsoft.FSharp.Core.FSharpValueOption<string> arrayDimensions = Microsoft.FSharp.Core.FSharpValueOption<string>.ValueNone;
                // Subtype and OptionMembers are used only on the flat-type path; when a
                // TypeDefinition is present they are read but ignored.
                Microsoft.FSharp.Core.FSharpValueOption<Vallavan.SymbolReference.Parser.Typex_JsonSymbolAstRelatedTypes.Subtype> subtype = Microsoft.FSharp.Core.FSharpValueOption<Vallavan.SymbolReference.Parser.Typex_JsonSymbolAstRelatedTypes.Subtype>.ValueNone;
                // OptionMembers keeps its source position, as Name does, when it reaches
                // Nav2018TypeDefinition.
                Microsoft.FSharp.Core.FSharpValueOption<Vallavan.Basis.JsonPositionedValue<string>> optionMembers = Microsoft.FSharp.Core.FSharpValueOption<Vallavan.Basis.JsonPositionedValue<string>>.ValueNone;
                // Property names are matched case-insensitively, and a repeated property
                // overwrites the earlier value, so the last occurrence wins. Unknown names are
                // reported through unhandledProperty under the "Parameter" context and otherwise
                // ignored.
                foreach (Vallavan.Basis.JsonPositionedProperty property in element.EnumerateObject())
                {
                    // Each property is compared against the known names in turn; the first
                    // matching branch handles it, and any other name falls through to the
                    // unhandled report.
                    string propertyName = property.Name;
                    if (string.Equals("Name", propertyName, StringComparison.OrdinalIgnoreCase))
                        name = Microsoft.FSharp.Core.FSharpValueOption<Vallavan.Basis.JsonPositionedValue<string>>.NewValueSome(property.Value.GetPositionedString());
                    else if (string.Equals("IsVar", propertyName, StringComparison.OrdinalIgnoreCase))
                        isVar = Microsoft.FSharp.Core.FSharpValueOption<bool>.NewValueSome(property.Value.GetBoolean());
                    else if (string.Equals("TypeDefinition", propertyName, StringComparison.OrdinalIgnoreCase))
                        typeDefinition = @this.ParseTypeDefinition(property.Value);
                    else if (string.Equals("Type", propertyName, StringComparison.OrdinalIgnoreCase))
                        typeToken = Vallavan.SymbolReference.Parser.TypeTokenParser.tryParse(property.Value.GetString());
                    else if (string.Equals("ArrayDimensions", propertyName, StringComparison.OrdinalIgnoreCase))
                        arrayDimensions = Microsoft.FSharp.Core.FSharpValueOption<string>.NewValueSome(property.Value.GetString());
                    else if (string.Equals("Subtype", propertyName, StringComparison.OrdinalIgnoreCase))
                        subtype = Microsoft.FSharp.Core.FSharpValueOption<Vallavan.SymbolReference.Parser.Typex_JsonSymbolAstRelatedTypes.Subtype>.NewValueSome(@this.ParseSubtypeDefinition(property.Value));
                    else if (string.Equals("OptionMembers", propertyName, StringComparison.OrdinalIgnoreCase))
                        optionMembers = Microsoft.FSharp.Core.FSharpValueOption<Vallavan.Basis.JsonPositionedValue<string>>.NewValueSome(property.Value.GetPositionedString());
                    else
                        @this.unhandledProperty("Parameter", property);
                }
                Vallavan.Syntax.ParameterEvaluation evaluation;
                // Only an IsVar property that is present and true gives by-reference evaluation; a
                // missing IsVar or IsVar false both give ByValue. The by-reference node carries no
                // source positions.
                if (isVar.Tag == 1 && isVar.Item)
                    evaluation = Vallavan.Syntax.ParameterEvaluation.NewByReference(System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>.Empty);
                else
                    evaluation = Vallavan.Syntax.ParameterEvaluation.ByValue;
                // If neither a TypeDefinition nor a parsable Type was found, the last branch
                // formats the parser with %A into the message and throws, so the parameter and
                // whatever is parsing it fail. For example, an object holding only Name and IsVar
                // reaches that branch.
                Vallavan.Syntax.TypeDefinition parameterType;
                // An explicit TypeDefinition wins over the flat
                // Type/ArrayDimensions/Subtype/OptionMembers fields, whatever order they appear in
                // the JSON; the flat fields are only combined when no TypeDefinition was given.
                if (typeDefinition.Tag == 1)
                    parameterType = typeDefinition.Value;
                else if (typeToken.Tag == 1)
                    parameterType = @this.Nav2018TypeDefinition(typeToken.Value, arrayDimensions, subtype, optionMembers);
                else
                    parameterType = Microsoft.FSharp.Core.PrintfModule.PrintFormatToStringThenFail<Vallavan.Syntax.TypeDefinition, Vallavan.Syntax.TypeDefinition>(
                        new Microsoft.FSharp.Core.PrintfFormat<Vallavan.Syntax.TypeDefinition, Microsoft.FSharp.Core.Unit, string, Vallavan.Syntax.TypeDefinition, Vallavan.SymbolReference.Parser.JsonSymbolObjectAstParser>(
                            "Could not parse type: %A%P()",
                            new object[] { @this },
                            new Type[] { typeof(Vallavan.SymbolReference.Parser.JsonSymbolObjectAstParser) }));
                // The parameter's positions come from the JSON element itself; newId receives the
                // name option even when no Name property was present.
                return Vallavan.Syntax.ParameterDeclaration.NewParameterDeclaration(new ValueTuple<Vallavan.Syntax.ParameterEvaluation, Vallavan.Syntax.Identifier, Vallavan.Syntax.TypeDefinition, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>(evaluation, @this.newId(name), parameterType, Vallavan.SymbolReference.Typex_Json_Al.ElementPositions(element)));
            }
        }
        /// <summary>
        /// Captures the parser, an optional default method kind and the JSON element; each call to
        /// Invoke parses the element again and builds one MethodChoice.
        /// </summary>
        [Serializable]
        internal sealed class MethodChoiceFactory : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Vallavan.SymbolReference.MethodChoice>
        {
            /// <summary>
            /// The parser whose helpers do the per-field work: ParseTypeDefinition, ParseArray,
            /// newId, unhandledProperty and the subtype and type builders.
            /// </summary>
            public Vallavan.SymbolReference.Parser.JsonSymbolObjectAstParser @this;
            /// <summary>
            /// The starting kind. A MethodKind property in the JSON replaces it with
            /// TryFromNumber's result, so when that result is ValueNone the entry later falls back
            /// to Method even if a default was given.
            /// </summary>
            public Microsoft.FSharp.Core.FSharpValueOption<Vallavan.SymbolReference.MethodKind> defaultMethodKind;
            /// <summary>
            /// The JSON object for one method-like entry; its positions become the positions of the
            /// trigger, event or procedure built from it.
            /// </summary>
            public Vallavan.Basis.JsonPositionedElement element;
            internal MethodChoiceFactory(Vallavan.SymbolReference.Parser.JsonSymbolObjectAstParser this_, Microsoft.FSharp.Core.FSharpValueOption<Vallavan.SymbolReference.MethodKind> defaultMethodKind_, Vallavan.Basis.JsonPositionedElement element_) { this.@this = this_; this.defaultMethodKind = defaultMethodKind_; this.element = element_; }
            /// <summary>
            /// Builds one MethodChoice from a JSON method-like object. Fields that the lazy
            /// factories read later are held in FSharpRef cells so that those factories see the
            /// values the loop assigns.
            /// </summary>
            public override Vallavan.SymbolReference.MethodChoice Invoke(Microsoft.FSharp.Core.Unit unitVar0)
            {
                Microsoft.FSharp.Core.FSharpValueOption<int> id = Microsoft.FSharp.Core.FSharpValueOption<int>.ValueNone;
                // The name lives in a cell because IdentifierFactory reads it after the loop, when
                // lazyName is forced.
                Microsoft.FSharp.Core.FSharpRef<Microsoft.FSharp.Core.FSharpValueOption<Vallavan.Basis.JsonPositionedValue<string>>> nameRef = new Microsoft.FSharp.Core.FSharpRef<Microsoft.FSharp.Core.FSharpValueOption<Vallavan.Basis.JsonPositionedValue<string>>>(Microsoft.FSharp.Core.FSharpValueOption<Vallavan.Basis.JsonPositionedValue<string>>.ValueNone);
                Microsoft.FSharp.Core.FSharpRef<Microsoft.FSharp.Core.FSharpValueOption<Vallavan.Syntax.TypeDefinition>> returnTypeDefinition = new Microsoft.FSharp.Core.FSharpRef<Microsoft.FSharp.Core.FSharpValueOption<Vallavan.Syntax.TypeDefinition>>(Microsoft.FSharp.Core.FSharpValueOption<Vallavan.Syntax.TypeDefinition>.ValueNone);
                // Scope, parameters and annotations are handed as cells, not values, to the
                // procedure builder used for Method and DeclareMethod.
                Microsoft.FSharp.Core.FSharpRef<Vallavan.Syntax.ProcedureScope> scope = new Microsoft.FSharp.Core.FSharpRef<Vallavan.Syntax.ProcedureScope>(Vallavan.Syntax.ProcedureScope.Global);
                Microsoft.FSharp.Core.FSharpValueOption<Vallavan.SymbolReference.MethodKind> methodKind = defaultMethodKind;
                // Without a Parameters property a method gets ParameterDeclarationEmpty, and
                // without Attributes an empty annotation list.
                Microsoft.FSharp.Core.FSharpRef<Vallavan.Syntax.ParameterDeclaration> parameters = new Microsoft.FSharp.Core.FSharpRef<Vallavan.Syntax.ParameterDeclaration>(Vallavan.Syntax.ParameterDeclaration.ParameterDeclarationEmpty);
                Microsoft.FSharp.Core.FSharpRef<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.Annotation>> annotations = new Microsoft.FSharp.Core.FSharpRef<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.Annotation>>(Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.Annotation>.Empty);
                // publisher needs no cell: only CreateTrigger reads it, and that local function
                // runs after the loop has finished.
                Microsoft.FSharp.Core.FSharpValueOption<Vallavan.Basis.JsonPositionedValue<string>> publisher = Microsoft.FSharp.Core.FSharpValueOption<Vallavan.Basis.JsonPositionedValue<string>>.ValueNone;
                // The return-type fields mirror the parameter fields but are held in cells,
                // because ReturnTypeFactory reads them only when lazyReturnType is forced.
                Microsoft.FSharp.Core.FSharpRef<Microsoft.FSharp.Core.FSharpValueOption<Vallavan.SymbolReference.Parser.TypeToken>> returnTypeToken = new Microsoft.FSharp.Core.FSharpRef<Microsoft.FSharp.Core.FSharpValueOption<Vallavan.SymbolReference.Parser.TypeToken>>(Microsoft.FSharp.Core.FSharpValueOption<Vallavan.SymbolReference.Parser.TypeToken>.ValueNone);
                Microsoft.FSharp.Core.FSharpRef<Microsoft.FSharp.Core.FSharpValueOption<string>> arrayDimensions = new Microsoft.FSharp.Core.FSharpRef<Microsoft.FSharp.Core.FSharpValueOption<string>>(Microsoft.FSharp.Core.FSharpValueOption<string>.ValueNone);
                Microsoft.FSharp.Core.FSharpRef<Microsoft.FSharp.Core.FSharpValueOption<Vallavan.SymbolReference.Parser.Typex_JsonSymbolAstRelatedTypes.Subtype>> subtype = new Microsoft.FSharp.Core.FSharpRef<Microsoft.FSharp.Core.FSharpValueOption<Vallavan.SymbolReference.Parser.Typex_JsonSymbolAstRelatedTypes.Subtype>>(Microsoft.FSharp.Core.FSharpValueOption<Vallavan.SymbolReference.Parser.Typex_JsonSymbolAstRelatedTypes.Subtype>.ValueNone);
                Microsoft.FSharp.Core.FSharpRef<Microsoft.FSharp.Core.FSharpValueOption<Vallavan.Basis.JsonPositionedValue<string>>> optionMembers = new Microsoft.FSharp.Core.FSharpRef<Microsoft.FSharp.Core.FSharpValueOption<Vallavan.Basis.JsonPositionedValue<string>>>(Microsoft.FSharp.Core.FSharpValueOption<Vallavan.Basis.JsonPositionedValue<string>>.ValueNone);
                foreach (Vallavan.Basis.JsonPositionedProperty property in element.EnumerateObject())
                {
                    string propertyName = property.Name;
                    // As with parameters, names match case-insensitively and a repeated property
                    // overwrites the earlier value.
                    if (string.Equals("Id", propertyName, StringComparison.OrdinalIgnoreCase))
                        id = Microsoft.FSharp.Core.FSharpValueOption<int>.NewValueSome(property.Value.GetInt32());
                    else if (string.Equals("Name", propertyName, StringComparison.OrdinalIgnoreCase))
                        nameRef.contents = Microsoft.FSharp.Core.FSharpValueOption<Vallavan.Basis.JsonPositionedValue<string>>.NewValueSome(property.Value.GetPositionedString());
                    else if (string.Equals("ReturnTypeDefinition", propertyName, StringComparison.OrdinalIgnoreCase))
                        returnTypeDefinition.contents = @this.ParseTypeDefinition(property.Value);
                    else if (string.Equals("MethodKind", propertyName, StringComparison.OrdinalIgnoreCase))
                        methodKind = Vallavan.SymbolReference.Typex_MethodKind.TryFromNumber(property.Value.GetInt32());
                    else if (string.Equals("Publisher", propertyName, StringComparison.OrdinalIgnoreCase))
                        publisher = Microsoft.FSharp.Core.FSharpValueOption<Vallavan.Basis.JsonPositionedValue<string>>.NewValueSome(property.Value.GetPositionedString());
                    else if (string.Equals("IsInternal", propertyName, StringComparison.OrdinalIgnoreCase))
                    {
                        // Scope starts as Global and each Is* flag only ever sets it, never clears
                        // it. When several flags are true, the one appearing last in the JSON
                        // wins; a false flag leaves the scope from any earlier flag in place.
                        if (property.Value.GetBoolean()) scope.contents = Vallavan.Syntax.ProcedureScope.NewInternal(System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>.Empty);
                    }
                    else if (string.Equals("IsLocal", propertyName, StringComparison.OrdinalIgnoreCase))
                    {
                        // Worked example: IsLocal true then IsProtected false gives Local; IsLocal
                        // true then IsInternal true gives Internal; no flags, or all flags false,
                        // gives Global.
                        if (property.Value.GetBoolean()) scope.contents = Vallavan.Syntax.ProcedureScope.NewLocal(System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>.Empty);
                    }
                    else if (string.Equals("IsProtected", propertyName, StringComparison.OrdinalIgnoreCase))
                    {
                        // IsProtected follows the same set-only rule, so a false value here never
                        // resets an earlier Local or Internal.
                        if (property.Value.GetBoolean()) scope.contents = Vallavan.Syntax.ProcedureScope.NewProtected(System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>.Empty);
                    }
                    else if (string.Equals("Parameters", propertyName, StringComparison.OrdinalIgnoreCase))
                        parameters.contents = Vallavan.Syntax.Extensions.ToParameterDeclarationSequence(@this.ParseArray<Vallavan.Syntax.ParameterDeclaration>(property.Value, new ParameterElementParser(@this)));
                    else if (string.Equals("Attributes", propertyName, StringComparison.OrdinalIgnoreCase))
                        annotations.contents = Microsoft.FSharp.Collections.SeqModule.ToList<Vallavan.Syntax.Annotation>(@this.ParseArray<Vallavan.Syntax.Annotation>(property.Value, new AnnotationElementParser(@this)));
                    else if (string.Equals("ReturnType", propertyName, StringComparison.OrdinalIgnoreCase))
                        returnTypeToken.contents = Vallavan.SymbolReference.Parser.TypeTokenParser.tryParse(property.Value.GetString());
                    else if (string.Equals("ArrayDimensions", propertyName, StringComparison.OrdinalIgnoreCase))
                        arrayDimensions.contents = Microsoft.FSharp.Core.FSharpValueOption<string>.NewValueSome(property.Value.GetString());
                    else if (string.Equals("Subtype", propertyName, StringComparison.OrdinalIgnoreCase))
                        subtype.contents = Microsoft.FSharp.Core.FSharpValueOption<Vallavan.SymbolReference.Parser.Typex_JsonSymbolAstRelatedTypes.Subtype>.NewValueSome(@this.ParseSubtypeDefinition(property.Value));
                    else if (string.Equals("OptionMembers", propertyName, StringComparison.OrdinalIgnoreCase))
                        optionMembers.contents = Microsoft.FSharp.Core.FSharpValueOption<Vallavan.Basis.JsonPositionedValue<string>>.NewValueSome(property.Value.GetPositionedString());
                    else if (methodKind.Tag == 1)
                    {
                        // The label uses the kind known at this point of the loop, so an unknown
                        // property that comes before a MethodKind property is labelled with the
                        // default kind or plain "Method", and one after it with the kind from the
                        // JSON.
                        string context = "Method[" + Microsoft.FSharp.Core.PrintfModule.PrintFormatToStringThen<Microsoft.FSharp.Core.FSharpFunc<Vallavan.SymbolReference.MethodKind, string>>(new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<Vallavan.SymbolReference.MethodKind, string>, Microsoft.FSharp.Core.Unit, string, string, Vallavan.SymbolReference.MethodKind>("%A")).Invoke(methodKind.Item) + "]";
                        @this.unhandledProperty(context, property);
                    }
                    else
                        @this.unhandledProperty("Method", property);
                }
                // Name and return type are wrapped in Lazy values so that only the branches that
                // use them build them. They read the ref cells at evaluation time, after the loop
                // has filled them. The built-in and property kinds never force them, so a missing
                // or unparsable return type is never evaluated for those kinds.
                System.Lazy<Vallavan.Syntax.Identifier> lazyName = Microsoft.FSharp.Control.LazyExtensions.Create<Vallavan.Syntax.Identifier>(new IdentifierFactory(@this, nameRef));
                // Both values are cached once forced, so forcing the name in more than one place
                // builds the identifier only once.
                System.Lazy<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.ReturnType>> lazyReturnType = Microsoft.FSharp.Control.LazyExtensions.Create<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.ReturnType>>(new ReturnTypeFactory(@this, returnTypeDefinition, returnTypeToken, arrayDimensions, subtype, optionMembers));
                // When neither the caller nor the JSON supplied a kind, the entry is treated as an
                // ordinary method. This also keeps the switch below from reading Item on
                // ValueNone.
                if (methodKind.Tag == 0)
                    methodKind = Microsoft.FSharp.Core.FSharpValueOption<Vallavan.SymbolReference.MethodKind>.NewValueSome(Vallavan.SymbolReference.MethodKind.Method);

                // Triggers and event triggers share this builder. Their body is always an empty
                // statement with no variable section and no positions, because the symbol JSON
                // describes signatures only.
                Vallavan.Syntax.Trigger CreateTrigger()
                {
                    // The variable section is null, which is how None is represented for this F#
                    // option, and the empty statement stands as the whole body.
                    System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>> body = new System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>(null, Vallavan.Syntax.Statement.StmtEmpty, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>.Empty);
                    // Annotations and parameters are read from their cells here, after the loop,
                    // so triggers see the final values.
                    Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.Annotation> triggerAnnotations = annotations.contents;
                    // The publisher is optional. It becomes an identifier only when a Publisher
                    // property was present, and null (None) otherwise.
                    Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.Identifier> publisherId = publisher.Tag == 1
                        ? Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.Identifier>.Some(@this.newId(Microsoft.FSharp.Core.FSharpValueOption<Vallavan.Basis.JsonPositionedValue<string>>.NewValueSome(publisher.Item)))
                        : null;
                    // Forcing both lazies here means a trigger without a usable return type gets
                    // None rather than failing; the trigger's positions come from the JSON
                    // element.
                    return new Vallavan.Syntax.Trigger(triggerAnnotations, publisherId, lazyName.Value, parameters.contents, lazyReturnType.Value, body, Vallavan.SymbolReference.Typex_Json_Al.ElementPositions(element));
                }

                // Each kind maps to its own MethodChoice case. Method and DeclareMethod go through
                // the same builder and differ only in the case that wraps the result.
                switch (methodKind.Item)
                {
                    // The scope, parameters and annotations cells are passed themselves rather
                    // than their contents, together with both lazies.
                    case Vallavan.SymbolReference.MethodKind.Method:
                        return Vallavan.SymbolReference.MethodChoice.NewMethod(App.Syntax.PropertyFactory.BuildProcedureDeclaration(element, lazyName, lazyReturnType, scope, parameters, annotations, null));
                    case Vallavan.SymbolReference.MethodKind.DeclareMethod:
                        return Vallavan.SymbolReference.MethodChoice.NewDeclareMethod(App.Syntax.PropertyFactory.BuildProcedureDeclaration(element, lazyName, lazyReturnType, scope, parameters, annotations, null));
                    // Trigger and EventTrigger both call CreateTrigger, so the two cases carry
                    // identical payloads and differ only in the MethodChoice case.
                    case Vallavan.SymbolReference.MethodKind.Trigger:
                        return Vallavan.SymbolReference.MethodChoice.NewTrigger(CreateTrigger());
                    case Vallavan.SymbolReference.MethodKind.EventTrigger:
                        return Vallavan.SymbolReference.MethodChoice.NewEventTrigger(CreateTrigger());
                    // An event keeps only annotations, name, parameters and positions. Scope and
                    // any return-type fields read above are not used for this kind.
                    case Vallavan.SymbolReference.MethodKind.Event:
                        Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.Annotation> eventAnnotations = annotations.contents;
                        // Forcing the name here runs IdentifierFactory, which reads the name cell
                        // the loop filled; the return-type lazy is never forced for events.
                        Vallavan.Syntax.Identifier eventName = lazyName.Value;
                        Vallavan.Syntax.ParameterDeclaration eventParameters = parameters.contents;
                        System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> positions = Vallavan.SymbolReference.Typex_Json_Al.ElementPositions(element);
                        System.Tuple<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.Annotation>, Vallavan.Syntax.Identifier, Vallavan.Syntax.ParameterDeclaration, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>> eventDeclaration = new System.Tuple<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.Annotation>, Vallavan.Syntax.Identifier, Vallavan.Syntax.ParameterDeclaration, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>(eventAnnotations, eventName, eventParameters, positions);
                        // The event tuple is wrapped first in an EventDeclaration and then in the
                        // Event choice.
                        return Vallavan.SymbolReference.MethodChoice.NewEvent(Vallavan.Syntax.EventDeclaration.NewEventDeclaration(eventDeclaration));
                    // Built-in methods, built-in operators and properties produce payload-less
                    // choices and a warning log entry. Everything parsed from their JSON object is
                    // discarded.
                    case Vallavan.SymbolReference.MethodKind.BuiltInMethod:
                        // Logged through the static Serilog.Log logger with only the kind name as
                        // message, so the entry does not say which element it came from.
                        Serilog.Log.Warning("MethodKind.BuiltInMethod");
                        return Vallavan.SymbolReference.MethodChoice.BuiltInMethod;
                    case Vallavan.SymbolReference.MethodKind.BuiltInOperator:
                        Serilog.Log.Warning("MethodKind.BuiltInOperator");
                        return Vallavan.SymbolReference.MethodChoice.BuiltInOperator;
                    case Vallavan.SymbolReference.MethodKind.Property:
                        Serilog.Log.Warning("MethodKind.Property");
                        return Vallavan.SymbolReference.MethodChoice.Property;
                    // This branch is reached only by a MethodKind value outside the cases listed
                    // above.
                    default:
                        throw new Microsoft.FSharp.Core.MatchFailureException("C:\\workspace\\repos\\vallavan-prism\\PrismForAL\\src\\SymbolReference\\JsonSymbolObjectAstParser.fs", 1501, 18);
                }
            }
        }
        /// <summary>
        /// Adapts ParseParameter to the FSharpFunc shape ParseArray takes, capturing only the
        /// parser; one instance is created per Parameters property.
        /// </summary>
        [Serializable]
        internal sealed class ParameterElementParser : Microsoft.FSharp.Core.FSharpFunc<Vallavan.Basis.JsonPositionedElement, Vallavan.Syntax.ParameterDeclaration>
        {
            public Vallavan.SymbolReference.Parser.JsonSymbolObjectAstParser @this;
            internal ParameterElementParser(Vallavan.SymbolReference.Parser.JsonSymbolObjectAstParser this_) { this.@this = this_; }
            /// <summary>
            /// Called by ParseArray once per array element.
            /// </summary>
            public override Vallavan.Syntax.ParameterDeclaration Invoke(Vallavan.Basis.JsonPositionedElement element) { return @this.ParseParameter(element); }
        }
        /// <summary>
        /// The same adapter for ParseAnnotation, used for the Attributes array.
        /// </summary>
        [Serializable]
        internal sealed class AnnotationElementParser : Microsoft.FSharp.Core.FSharpFunc<Vallavan.Basis.JsonPositionedElement, Vallavan.Syntax.Annotation>
        {
            public Vallavan.SymbolReference.Parser.JsonSymbolObjectAstParser @this;
            internal AnnotationElementParser(Vallavan.SymbolReference.Parser.JsonSymbolObjectAstParser this_) { this.@this = this_; }
            public override Vallavan.Syntax.Annotation Invoke(Vallavan.Basis.JsonPositionedElement element) { return @this.ParseAnnotation(element); }
        }
        /// <summary>
        /// Reads the name cell when invoked, not when constructed, so it sees the value the
        /// property loop last wrote.
        /// </summary>
        [Serializable]
        internal sealed class IdentifierFactory : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Vallavan.Syntax.Identifier>
        {
            public Vallavan.SymbolReference.Parser.JsonSymbolObjectAstParser @this;
            /// <summary>
            /// The same cell object the factory's loop writes to, shared rather than copied.
            /// </summary>
            public Microsoft.FSharp.Core.FSharpRef<Microsoft.FSharp.Core.FSharpValueOption<Vallavan.Basis.JsonPositionedValue<string>>> name;
            internal IdentifierFactory(Vallavan.SymbolReference.Parser.JsonSymbolObjectAstParser this_, Microsoft.FSharp.Core.FSharpRef<Microsoft.FSharp.Core.FSharpValueOption<Vallavan.Basis.JsonPositionedValue<string>>> name_) { this.@this = this_; this.name = name_; }
            /// <summary>
            /// newId receives ValueNone when no Name property was present.
            /// </summary>
            public override Vallavan.Syntax.Identifier Invoke(Microsoft.FSharp.Core.Unit unitVar) { return @this.newId(name.contents); }
        }
        /// <summary>
        /// Holds the same five cells that MethodChoiceFactory fills, so its result depends on the
        /// final state of the loop; the nav2018 fields hold the flat ReturnType, ArrayDimensions,
        /// Subtype and OptionMembers values.
        /// </summary>
        [Serializable]
        internal sealed class ReturnTypeFactory : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.ReturnType>>
        {
            public Vallavan.SymbolReference.Parser.JsonSymbolObjectAstParser @this;
            public Microsoft.FSharp.Core.FSharpRef<Microsoft.FSharp.Core.FSharpValueOption<Vallavan.Syntax.TypeDefinition>> returnTypedef;
            public Microsoft.FSharp.Core.FSharpRef<Microsoft.FSharp.Core.FSharpValueOption<Vallavan.SymbolReference.Parser.TypeToken>> nav2018ReturnType;
            public Microsoft.FSharp.Core.FSharpRef<Microsoft.FSharp.Core.FSharpValueOption<string>> nav2018ArrayDimensions;
            public Microsoft.FSharp.Core.FSharpRef<Microsoft.FSharp.Core.FSharpValueOption<Vallavan.SymbolReference.Parser.Typex_JsonSymbolAstRelatedTypes.Subtype>> nav2018Subtype;
            public Microsoft.FSharp.Core.FSharpRef<Microsoft.FSharp.Core.FSharpValueOption<Vallavan.Basis.JsonPositionedValue<string>>> nav2018OptionMembers;
            internal ReturnTypeFactory(Vallavan.SymbolReference.Parser.JsonSymbolObjectAstParser this_, Microsoft.FSharp.Core.FSharpRef<Microsoft.FSharp.Core.FSharpValueOption<Vallavan.Syntax.TypeDefinition>> returnTypedef_, Microsoft.FSharp.Core.FSharpRef<Microsoft.FSharp.Core.FSharpValueOption<Vallavan.SymbolReference.Parser.TypeToken>> nav2018ReturnType_, Microsoft.FSharp.Core.FSharpRef<Microsoft.FSharp.Core.FSharpValueOption<string>> nav2018ArrayDimensions_, Microsoft.FSharp.Core.FSharpRef<Microsoft.FSharp.Core.FSharpValueOption<Vallavan.SymbolReference.Parser.Typex_JsonSymbolAstRelatedTypes.Subtype>> nav2018Subtype_, Microsoft.FSharp.Core.FSharpRef<Microsoft.FSharp.Core.FSharpValueOption<Vallavan.Basis.JsonPositionedValue<string>>> nav2018OptionMembers_) { this.@this = this_; this.returnTypedef = returnTypedef_; this.nav2018ReturnType = nav2018ReturnType_; this.nav2018ArrayDimensions = nav2018ArrayDimensions_; this.nav2018Subtype = nav2018Subtype_; this.nav2018OptionMembers = nav2018OptionMembers_; }
            public override Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.ReturnType>
                Invoke(Microsoft.FSharp.Core.Unit unitVar)
            {
                // As for parameters, ReturnTypeDefinition takes precedence over the flat
                // ReturnType fields. ArrayDimensions, Subtype and OptionMembers only matter when
                // ReturnType parsed to a token.
                Microsoft.FSharp.Core.FSharpValueOption<Vallavan.Syntax.TypeDefinition> m;
                // When a ReturnTypeDefinition was parsed, the flat fields are not read at all.
                if (returnTypedef.contents.Tag == 1) { m = returnTypedef.contents; }
                else
                {
                    // Worked example: with no ReturnTypeDefinition, a ReturnType that parses and
                    // ArrayDimensions set, the token and the dimensions string are combined by
                    // Nav2018TypeDefinition; the same JSON with a ReturnType that does not parse
                    // gives ValueNone and so no return value.
                    if (nav2018ReturnType.contents.Tag == 1) 
                    { m = Microsoft.FSharp.Core.FSharpValueOption<Vallavan.Syntax.TypeDefinition>.NewValueSome(@this.Nav2018TypeDefinition(nav2018ReturnType.contents.Value, nav2018ArrayDimensions.contents, nav2018Subtype.contents, nav2018OptionMembers.contents)); }
                    else { m = Microsoft.FSharp.Core.FSharpValueOption<Vallavan.Syntax.TypeDefinition>.ValueNone; }
                }
                // A method with no usable return type yields None, treated as no return value,
                // rather than failing as a parameter does. The unnamed return carries no
                // positions.
                if (m.Tag != 1) return null;
                Vallavan.Syntax.TypeDefinition typeDefinition = m.Item;
                // Only unnamed returns are produced from this JSON.
                return Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.ReturnType>.Some(Vallavan.Syntax.ReturnType.NewUnNamedReturn(new System.ValueTuple<Vallavan.Syntax.TypeDefinition, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>(typeDefinition, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>.Empty)));
            }
        }
        /// <summary>
        /// Captures the parser and the JSON array element; each invocation parses the whole array
        /// again.
        /// </summary>
        [Serializable]
        internal sealed class MethodChoiceListFactory : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Collections.FSharpList<Vallavan.SymbolReference.MethodChoice>>
        {
            public Vallavan.SymbolReference.Parser.JsonSymbolObjectAstParser @this;
            public Vallavan.Basis.JsonPositionedElement element;
            internal MethodChoiceListFactory(Vallavan.SymbolReference.Parser.JsonSymbolObjectAstParser this_, Vallavan.Basis.JsonPositionedElement element_) { this.@this = this_; this.element = element_; }
            /// <summary>
            /// Parses a JSON array of method-like entries into a list. No default kind is given, so
            /// each entry falls back to its own MethodKind property or to Method.
            /// </summary>
            public override Microsoft.FSharp.Collections.FSharpList<Vallavan.SymbolReference.MethodChoice> Invoke(Microsoft.FSharp.Core.Unit unitVar)
            {
                Vallavan.SymbolReference.Parser.JsonSymbolObjectAstParser parser = @this;
                Vallavan.Basis.JsonPositionedElement methods = element;
                // ValueNone is passed as the default kind to every entry's closure.
                Microsoft.FSharp.Core.FSharpValueOption<Vallavan.SymbolReference.MethodKind> methodKind = Microsoft.FSharp.Core.FSharpValueOption<Vallavan.SymbolReference.MethodKind>.ValueNone;
                // SeqModule.ToList forces the sequence, so every entry is parsed before the list
                // is returned and an entry that throws aborts the whole list.
                return Microsoft.FSharp.Collections.SeqModule.ToList<Vallavan.SymbolReference.MethodChoice>(parser.ParseArray<Vallavan.SymbolReference.MethodChoice>(methods, new MethodParseClosure(@this, methodKind)));
            }
        }
    }
}
