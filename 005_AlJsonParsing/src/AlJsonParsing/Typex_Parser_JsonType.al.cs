/*
 * Function objects that the JSON symbol parser hands to its own helpers to turn positioned JSON
 * elements into syntax nodes: method lists, type definitions, subtypes and annotations. Each
 * closure captures the parser instance, and sometimes an element or a shared name cell, and
 * forwards to the parser's methods such as ParseMethod, ParseArray, ParseTypeDefinition, newId and
 * unhandledProperty. Object inputs are read by walking their properties once, matching names
 * without regard to case, storing each recognised value in a local option and reporting any other
 * name through unhandledProperty. The result is built only after the walk, from the collected
 * values.
 */
namespace AlJsonParsing
{
    using System;
    using System.Collections.Generic;
    using System.Collections.Immutable;
    using System.Diagnostics;
    using System.Runtime.CompilerServices;
    using Microsoft.FSharp.Collections;
    using Microsoft.FSharp.Core;
    using Microsoft.FSharp.Core.CompilerServices;
    using Vallavan.ALParser.Common;
    using Vallavan.Basis;
    using Vallavan.Syntax;
    using Vallavan.SymbolReference;
    using Vallavan.SymbolReference.Parser;

    internal static partial class ParserClosures
    {
        /// <summary>
        /// Per-element mapper that forwards each array element to ParseMethod, together with the
        /// default method kind captured when the closure was created.
        /// </summary>
        [Serializable]
        internal sealed class MethodParseClosure : FSharpFunc<JsonPositionedElement, MethodChoice>
        {
            /// <summary>
            /// Parser instance whose methods do the actual work; every closure in this class holds
            /// one.
            /// </summary>
            public JsonSymbolObjectAstParser @this;
            /// <summary>
            /// Passed unchanged to ParseMethod for every element; ValueNone means no default kind
            /// is supplied.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpValueOption<MethodKind> defaultMethodKind;
            internal MethodParseClosure(JsonSymbolObjectAstParser this_, FSharpValueOption<MethodKind> defaultMethodKind_) { this.@this = this_; this.defaultMethodKind = defaultMethodKind_; }

            public override MethodChoice Invoke(JsonPositionedElement element)
            {
                return @this.ParseMethod(defaultMethodKind, element);
            }
        }

        /// <summary>
        /// Deferred action, run by invoking with unit, that parses one JSON array element into the
        /// full list of its methods.
        /// </summary>
        [Serializable]
        internal sealed class MethodListClosure : FSharpFunc<Unit, FSharpList<MethodChoice>>
        {
            public JsonSymbolObjectAstParser @this;
            public JsonPositionedElement element;
            internal MethodListClosure(JsonSymbolObjectAstParser this_, JsonPositionedElement element_) { this.@this = this_; this.element = element_; }

            public override FSharpList<MethodChoice> Invoke(Unit unitVar0)
            {
                var parser = @this;
                var source = element;
                // Procedure becomes the default kind for every element of this array; how
                // ParseMethod applies it is decided there.
                var defaultMethodKind = FSharpValueOption<MethodKind>.NewValueSome(MethodKind.Procedure);
                // ParseArray applies the mapper to each item of the array, so every item becomes
                // one MethodChoice.
                var methods = parser.ParseArray(source, new ArrayMethodParseClosure(@this, defaultMethodKind));

                // Materialising into an F# list hands callers a finished immutable list instead of
                // the sequence ParseArray returned.
                return SeqModule.ToList(methods);
            }
        }

        [Serializable]
        internal sealed partial class ArrayMethodParseClosure : FSharpFunc<JsonPositionedElement, MethodChoice>
        {
            /// <summary>
            /// Does the same forwarding as MethodParseClosure; this is the mapper MethodListClosure
            /// creates for each method array.
            /// </summary>
            public JsonSymbolObjectAstParser @this;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpValueOption<MethodKind> defaultMethodKind;
            internal ArrayMethodParseClosure(JsonSymbolObjectAstParser this_, FSharpValueOption<MethodKind> defaultMethodKind_) { this.@this = this_; this.defaultMethodKind = defaultMethodKind_; }

            public override MethodChoice Invoke(JsonPositionedElement element)
            {
                return @this.ParseMethod(defaultMethodKind, element);
            }
        }

        /// <summary>
        /// Deferred parse of one type-definition object into a TypeDefinition, or ValueNone when no
        /// usable type can be built.
        /// </summary>
        [Serializable]
        internal sealed class TypeDefinitionParseClosure : FSharpFunc<Unit, FSharpValueOption<TypeDefinition>>
        {
            public JsonSymbolObjectAstParser @this;
            public JsonPositionedElement element;
            internal TypeDefinitionParseClosure(JsonSymbolObjectAstParser this_, JsonPositionedElement element_) { this.@this = this_; this.element = element_; }

            public override FSharpValueOption<TypeDefinition> Invoke(Unit unitVar0)
            {
                // Each accumulator starts empty or ValueNone, so a property missing from the JSON
                // leaves its default; a repeated property overwrites the earlier value.
                var name = FSharpValueOption<TypeToken>.ValueNone;
                var arrayDimensions = FSharpList<int>.Empty;
                var optionMembers = FSharpList<JsonPositionedValue<string>>.Empty;
                var typeArguments = FSharpList<TypeDefinition>.Empty;
                var subtype = FSharpValueOption<Vallavan.SymbolReference.Parser.Typex_JsonSymbolAstRelatedTypes.Subtype>.ValueNone;
                var temporary = FSharpValueOption<bool>.ValueNone;
                var properties = element.EnumerateObject();
                var enumerator = properties.GetEnumerator();

                while (enumerator.MoveNext())
                {
                    var property = enumerator.Current;
                    var text = property.Name;

                    if (string.Equals("Name", text, StringComparison.OrdinalIgnoreCase))
                    {
                        // The raw string goes through TypeTokenParser.tryParse; a name that does
                        // not parse stores ValueNone, which later makes the whole result
                        // ValueNone.
                        name = TypeTokenParser.tryParse(property.Value.GetString().AsSpan());
                        continue;
                    }

                    if (string.Equals("ArrayDimensions", text, StringComparison.OrdinalIgnoreCase))
                    {
                        // The identity mapper keeps the integers as they are, so the list holds
                        // the dimensions in JSON order.
                        arrayDimensions = SeqModule.ToList(@this.ParseIntArray(property.Value, IntIdentityFunction.Instance));
                        continue;
                    }

                    if (string.Equals("OptionMembers", text, StringComparison.OrdinalIgnoreCase))
                    {
                        // Strings stay positioned so the Option branch can build identifiers that
                        // carry their source positions.
                        optionMembers = SeqModule.ToList(@this.ParsePositionedStringArray(property.Value, StringValueIdentity.Instance));
                        continue;
                    }

                    if (string.Equals("TypeArguments", text, StringComparison.OrdinalIgnoreCase))
                    {
                        // Each type argument is parsed recursively through ParseTypeDefinition and
                        // may come back as ValueNone.
                        IEnumerable<FSharpValueOption<TypeDefinition>> parsed = @this.ParseArray(property.Value, new TypeDefinitionClosure(@this));
                        // The filtering sequence drops ValueNone entries, so the list can be
                        // shorter than the JSON array: arguments [A, unparsable, B] become [A, B].
                        typeArguments = SeqModule.ToList<TypeDefinition>(new SomeTypeDefinitionSequence(parsed, null, 0, null));
                        continue;
                    }

                    if (string.Equals("Subtype", text, StringComparison.OrdinalIgnoreCase))
                    {
                        // Parsed by ParseSubtypeDefinition; its presence selects the subtype
                        // branch below rather than the plain type-name switch.
                        subtype = FSharpValueOption<Vallavan.SymbolReference.Parser.Typex_JsonSymbolAstRelatedTypes.Subtype>.NewValueSome(@this.ParseSubtypeDefinition(property.Value));
                        continue;
                    }

                    if (string.Equals("Temporary", text, StringComparison.OrdinalIgnoreCase))
                    {
                        temporary = FSharpValueOption<bool>.NewValueSome(property.Value.GetBoolean());
                        continue;
                    }

                    // Unrecognised property names are reported and the loop carries on, so one odd
                    // property does not stop the parse.
                    @this.unhandledProperty("TypeDefinition", property);
                }

                // Without a parsed Name token nothing else matters; the method falls through and
                // returns ValueNone.
                if (name.IsSome)
                {
                    FSharpValueOption<TypeDefinition> result;
                    var token = name.Value;

                    if (subtype.IsSome)
                    {
                        // DotNet with a subtype: the subtype's positioned name becomes a
                        // single-segment qualified name, keeping its source position through
                        // newId.
                        if (string.Equals("DotNet", token.typeName, StringComparison.OrdinalIgnoreCase))
                        {
                            var identifier = @this.newId(subtype.Value.positionedNameValue);
                            var qualifiedName = new QualifiedName(ImmutableArray.Create(identifier));
                            result = FSharpValueOption<TypeDefinition>.NewValueSome(TypeDefinition.NewTypeDotNet(qualifiedName, ImmutableArray<Position>.Empty));
                        }
                        else
                        {
                            // Any other type with a subtype is an object reference built from the
                            // subtype's reference and the temporary flag.
                            var reference = subtype.Value.TryReference.Value;
                            bool isTemporary;

                            // A missing Temporary property counts as false.
                            if (temporary.IsSome)
                            {
                                isTemporary = temporary.Item;
                            }
                            else
                            {
                                isTemporary = false;
                            }

                            result = FSharpValueOption<TypeDefinition>.NewValueSome(CommonTypes.ParseObjectReferenceType(token.typeName, reference, isTemporary));
                        }
                    }
                    else
                    {
                        var typeName = token.typeName;

                        // Option members map one-to-one, so the member list keeps its length; a
                        // blank entry becomes None in its slot, as in [" ", "Open"] giving [None,
                        // Some Open].
                        if (string.Equals("Option", typeName, StringComparison.OrdinalIgnoreCase))
                        {
                            var members = ListModule.Map(new NonBlankIdentifierMapper(@this), optionMembers);
                            result = FSharpValueOption<TypeDefinition>.NewValueSome(TypeDefinition.NewTypeOption(members, ImmutableArray<Position>.Empty));
                        }
                        else if (string.Equals("List", typeName, StringComparison.OrdinalIgnoreCase))
                        {
                            // List takes its element type from the first surviving type argument.
                            var item = typeArguments[0];
                            result = FSharpValueOption<TypeDefinition>.NewValueSome(TypeDefinition.NewTypeList(item, ImmutableArray<Position>.Empty));
                        }
                        else if (string.Equals("Dictionary", typeName, StringComparison.OrdinalIgnoreCase))
                        {
                            // Dictionary reads the key type from the first surviving argument and
                            // the value type from the second.
                            var item = typeArguments[0];
                            var value = typeArguments[1];
                            result = FSharpValueOption<TypeDefinition>.NewValueSome(TypeDefinition.NewTypeDictionary(item, value, ImmutableArray<Position>.Empty));
                        }
                        else if (string.Equals("DotNet", typeName, StringComparison.OrdinalIgnoreCase))
                        {
                            // DotNet without a subtype becomes an unspecified simple type named by
                            // the token's type name.
                            result = FSharpValueOption<TypeDefinition>.NewValueSome(TypeDefinition.NewTypeSimpleUnspecified(token.typeName, ImmutableArray<Position>.Empty));
                        }
                        else
                        {
                            // All remaining names go to ParseBaseType, which may itself return
                            // ValueNone.
                            result = @this.ParseBaseType(token);
                        }
                    }

                    // A null tail marks the empty F# list, so without ArrayDimensions the result
                    // is returned unwrapped.
                    if (arrayDimensions.TailOrNull == null)
                    {
                        return result;
                    }

                    // With dimensions the parsed type becomes the element type: ArrayDimensions
                    // [10, 20] on Integer yields an array of Integer with dimensions [10, 20].
                    if (result.IsSome)
                    {
                        return FSharpValueOption<TypeDefinition>.NewValueSome(TypeDefinition.NewTypeArray(arrayDimensions, result.Value, ImmutableArray<Position>.Empty));
                    }

                    // If the element type failed to parse, the array fails with it.
                    return FSharpValueOption<TypeDefinition>.ValueNone;
                }

                return FSharpValueOption<TypeDefinition>.ValueNone;
            }
        }

        /// <summary>
        /// Identity mapper passed to ParseIntArray so values come back unchanged; the single shared
        /// Instance below avoids an allocation per call.
        /// </summary>
        [Serializable]
        internal sealed class IntIdentityFunction : FSharpFunc<int, int>
        {
            [DebuggerNonUserCode]
            internal IntIdentityFunction() { }

            public override int Invoke(int x)
            {
                return x;
            }

            internal static readonly IntIdentityFunction Instance = new IntIdentityFunction();
        }

        /// <summary>
        /// Identity mapper for positioned strings, handed to ParsePositionedStringArray so values
        /// keep their positions; shared through Instance.
        /// </summary>
        [Serializable]
        internal sealed class StringValueIdentity : FSharpFunc<JsonPositionedValue<string>, JsonPositionedValue<string>>
        {
            [DebuggerNonUserCode]
            internal StringValueIdentity() { }

            public override JsonPositionedValue<string> Invoke(JsonPositionedValue<string> x)
            {
                return x;
            }

            internal static readonly StringValueIdentity Instance = new StringValueIdentity();
        }

        [Serializable]
        internal sealed partial class TypeDefinitionClosure : FSharpFunc<JsonPositionedElement, FSharpValueOption<TypeDefinition>>
        {
            /// <summary>
            /// Captured parser; Invoke parses each type-argument element with ParseTypeDefinition,
            /// so nested type arguments recurse to any depth.
            /// </summary>
            public JsonSymbolObjectAstParser @this;
            internal TypeDefinitionClosure(JsonSymbolObjectAstParser this_) { this.@this = this_; }

            public override FSharpValueOption<TypeDefinition> Invoke(JsonPositionedElement element)
            {
                return @this.ParseTypeDefinition(element);
            }
        }

        /// <summary>
        /// Lazy sequence over F#'s GeneratedSequenceBase that yields the payload of each ValueSome
        /// from arg and skips every ValueNone. State 0 means not started, 2 means an item was just
        /// yielded, and 3 means finished or closed; 1 is set only while the first scan is running.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class SomeTypeDefinitionSequence : GeneratedSequenceBase<TypeDefinition>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IEnumerable<FSharpValueOption<TypeDefinition>> arg;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IEnumerator<FSharpValueOption<TypeDefinition>> @enum;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public int State;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public TypeDefinition current;

            public SomeTypeDefinitionSequence(IEnumerable<FSharpValueOption<TypeDefinition>> arg, IEnumerator<FSharpValueOption<TypeDefinition>> @enum, int state, TypeDefinition current)
            {
                this.arg = arg;
                this.@enum = @enum;
                this.State = state;
                this.current = current;
            }

            /// <summary>
            /// Returns 1 with current set when an item is ready and 0 when the source is exhausted;
            /// the base class drives it through repeated calls.
            /// </summary>
            public override int GenerateNext(ref IEnumerable<TypeDefinition> next)
            {
                var advance = false;

                switch (State)
                {
                    case 0:
                        // The source is opened only on the first call, so later calls keep
                        // scanning the same enumerator.
                        @enum = arg.GetEnumerator();
                        State = 1;
                        advance = true;
                        break;
                    // State 2 resumes the scan right after the item yielded last time.
                    case 2:
                        advance = true;
                        break;
                }

                if (advance)
                {
                    while (@enum.MoveNext())
                    {
                        var candidate = @enum.Current;

                        // ValueNone entries are passed over without yielding, which is what makes
                        // the sequence a filter.
                        if (candidate.IsSome)
                        {
                            // Recording state 2 before returning lets the next call continue from
                            // here.
                            State = 2;
                            current = candidate.Item;
                            return 1;
                        }
                    }
                }

                // The State check disposes the enumerator only once; a call after exhaustion skips
                // the scan and the dispose and just returns 0.
                if (State != 3)
                {
                    State = 3;
                    LanguagePrimitives.IntrinsicFunctions.Dispose(@enum);
                    @enum = null;
                }

                current = null;
                return 0;
            }

            /// <summary>
            /// Stops an enumeration early by disposing the open enumerator; an exception from
            /// Dispose is captured, the state still reaches 3, and the exception is rethrown
            /// afterwards.
            /// </summary>
            public override void Close()
            {
                Exception captured = null;

                while (State != 3)
                {
                    try
                    {
                        // In state 0 no enumerator was opened yet, so there is nothing to dispose.
                        if (State != 0)
                        {
                            State = 3;
                            LanguagePrimitives.IntrinsicFunctions.Dispose(@enum);
                        }

                        State = 3;
                        current = null;
                    }
                    catch (Exception error)
                    {
                        // A RuntimeWrappedException is unwrapped to its inner exception when that
                        // exception is present.
                        captured = error is RuntimeWrappedException wrapped && wrapped.WrappedException is Exception inner ? inner : error;
                    }
                }

                if (captured != null)
                {
                    throw captured;
                }
            }

            /// <summary>
            /// True only in states 1 and 2, when an enumerator may be open and Close has work to
            /// do.
            /// </summary>
            public override bool CheckClose
            {
                get { return State != 0 && State != 3; }
            }

            /// <summary>
            /// Item produced by the most recent GenerateNext that returned 1; null once the
            /// sequence ends.
            /// </summary>
            public override TypeDefinition LastGenerated
            {
                [DebuggerNonUserCode]
                get { return current; }
            }

            /// <summary>
            /// Each new enumeration starts in state 0 over the same arg, so enumerating twice walks
            /// the source twice.
            /// </summary>
            [DebuggerNonUserCode]
            public override IEnumerator<TypeDefinition> GetFreshEnumerator()
            {
                return new SomeTypeDefinitionSequence(arg, null, 0, null);
            }
        }

        [Serializable]
        internal sealed partial class NonBlankIdentifierMapper : FSharpFunc<JsonPositionedValue<string>, FSharpOption<Identifier>>
        {
            public JsonSymbolObjectAstParser @this;
            internal NonBlankIdentifierMapper(JsonSymbolObjectAstParser this_) { this.@this = this_; }

            /// <summary>
            /// Null, empty or whitespace names give None, as "  " does; others become Some of an
            /// identifier, wrapped in ValueSome first because newId takes an optional positioned
            /// value.
            /// </summary>
            public override FSharpOption<Identifier> Invoke(JsonPositionedValue<string> name)
            {
                if (string.IsNullOrWhiteSpace(name.Value))
                {
                    // Null is how FSharpOption represents None.
                    return null;
                }

                var element = FSharpValueOption<JsonPositionedValue<string>>.NewValueSome(name);

                return FSharpOption<Identifier>.Some(@this.newId(element));
            }
        }

        /// <summary>
        /// Deferred parse of a subtype object into a Subtype holding its Id, positioned Name,
        /// parsed type token and IsEmpty flag.
        /// </summary>
        [Serializable]
        internal sealed class SubtypeDefinitionParser : FSharpFunc<Unit, Vallavan.SymbolReference.Parser.Typex_JsonSymbolAstRelatedTypes.Subtype>
        {
            public JsonSymbolObjectAstParser @this;
            public JsonPositionedElement element;
            internal SubtypeDefinitionParser(JsonSymbolObjectAstParser this_, JsonPositionedElement element_) { this.@this = this_; this.element = element_; }

            public override Vallavan.SymbolReference.Parser.Typex_JsonSymbolAstRelatedTypes.Subtype Invoke(Unit unitVar0)
            {
                // Each field stays ValueNone when its property is absent, and the Subtype is built
                // with those ValueNone values.
                var id = FSharpValueOption<int>.ValueNone;
                var name = FSharpValueOption<JsonPositionedValue<string>>.ValueNone;
                var token = FSharpValueOption<TypeToken>.ValueNone;
                var isEmpty = FSharpValueOption<bool>.ValueNone;
                var properties = element.EnumerateObject();
                var enumerator = properties.GetEnumerator();

                while (enumerator.MoveNext())
                {
                    var property = enumerator.Current;
                    var text = property.Name;

                    if (string.Equals("Id", text, StringComparison.OrdinalIgnoreCase))
                    {
                        id = FSharpValueOption<int>.NewValueSome(property.Value.GetInt32());
                        continue;
                    }

                    if (string.Equals("Name", text, StringComparison.OrdinalIgnoreCase))
                    {
                        // The name is stored twice: as a positioned string, whose position the
                        // DotNet branch reuses, and as a parsed token, which can be ValueNone even
                        // when the name is set.
                        name = FSharpValueOption<JsonPositionedValue<string>>.NewValueSome(property.Value.GetPositionedString());
                        var str = name.Value.Value;
                        token = TypeTokenParser.tryParse(str.AsSpan());
                        continue;
                    }

                    if (string.Equals("IsEmpty", text, StringComparison.OrdinalIgnoreCase))
                    {
                        isEmpty = FSharpValueOption<bool>.NewValueSome(property.Value.GetBoolean());
                        continue;
                    }

                    if (string.Equals("ModuleId", text, StringComparison.OrdinalIgnoreCase))
                    {
                        // ModuleId is accepted and ignored, so it is not reported as an unhandled
                        // property.
                        continue;
                    }

                    @this.unhandledProperty("SubtypeDefinition", property);
                }

                return new Vallavan.SymbolReference.Parser.Typex_JsonSymbolAstRelatedTypes.Subtype(id, token, name, isEmpty);
            }
        }

        /// <summary>
        /// Deferred parse of an annotation object into an Annotation built from its Name, its
        /// Arguments and the element's positions.
        /// </summary>
        [Serializable]
        internal sealed class AnnotationParser : FSharpFunc<Unit, Annotation>
        {
            public JsonSymbolObjectAstParser @this;
            public JsonPositionedElement element;
            internal AnnotationParser(JsonSymbolObjectAstParser this_, JsonPositionedElement element_) { this.@this = this_; this.element = element_; }

            public override Annotation Invoke(Unit unitVar0)
            {
                // Held in a reference cell because AnnotationArgumentParser captures the cell
                // itself and reads whatever name it holds when it runs.
                var name = new FSharpRef<FSharpValueOption<JsonPositionedValue<string>>>(FSharpValueOption<JsonPositionedValue<string>>.ValueNone);
                // Without an Arguments property the annotation gets the empty expression.
                var arguments = Expression.ExpressionEmpty;
                var properties = element.EnumerateObject();
                var enumerator = properties.GetEnumerator();

                while (enumerator.MoveNext())
                {
                    var property = enumerator.Current;
                    var text = property.Name;

                    if (string.Equals("Name", text, StringComparison.OrdinalIgnoreCase))
                    {
                        name.contents = FSharpValueOption<JsonPositionedValue<string>>.NewValueSome(property.Value.GetPositionedString());
                        continue;
                    }

                    if (string.Equals("Arguments", text, StringComparison.OrdinalIgnoreCase))
                    {
                        FSharpFunc<JsonPositionedElement, Expression> argumentParser = new AnnotationArgumentParser(@this, name);
                        arguments = Vallavan.Syntax.Extensions.ToExpressionSequence(@this.ParseArray(property.Value, argumentParser));
                        continue;
                    }

                    @this.unhandledProperty("Annotation", property);
                }

                // newId gets the cell contents, which stay ValueNone if the object had no Name
                // property.
                return new Annotation(@this.newId(name.contents), arguments, Typex_Json_Al.ElementPositions(element));
            }
        }

        [Serializable]
        internal sealed partial class AnnotationArgumentParser : FSharpFunc<JsonPositionedElement, Expression>
        {
            /// <summary>
            /// Converts one annotation argument to an expression; an object argument contributes
            /// its property named Value, matched without regard to case, and any other element is
            /// used directly.
            /// </summary>
            public JsonSymbolObjectAstParser @this;
            public FSharpRef<FSharpValueOption<JsonPositionedValue<string>>> name;
            internal AnnotationArgumentParser(JsonSymbolObjectAstParser this_, FSharpRef<FSharpValueOption<JsonPositionedValue<string>>> name_) { this.@this = this_; this.name = name_; }

            public override Expression Invoke(JsonPositionedElement elem)
            {
                FSharpOption<JsonPositionedElement> found;

                if (elem is JsonPositionedElement.Object objectElement)
                {
                    var properties = objectElement.Item;
                    var valueProperty = SeqModule.TryFind<JsonPositionedProperty>(IsValuePropertyPredicate.Instance, properties);

                    // An object with no Value property leaves found null, which leads to the
                    // warning and empty expression at the end.
                    if (valueProperty == null)
                    {
                        found = null;
                    }
                    else
                    {
                        found = FSharpOption<JsonPositionedElement>.Some(valueProperty.Value.Value);
                    }
                }
                else
                {
                    found = FSharpOption<JsonPositionedElement>.Some(elem);
                }

                if (found != null)
                {
                    var value = found.Value;

                    // Tag 0 is read as an Int element and tag 1 as a Bool element; tags 3 and 4
                    // are rejected, and any other tag is read as a string.
                    switch (value.Tag)
                    {
                        case 0:
                        {
                            var item = ((JsonPositionedElement.Int)(object)value).Item;
                            // The integer becomes an integer literal with no positions attached.
                            return Expression.NewInteger((item.Value, ImmutableArray<Position>.Empty));
                        }
                        case 1:
                        {
                            var item = ((JsonPositionedElement.Bool)(object)value).Item;

                            if (item.Value)
                            {
                                return Expression.NewTrue(ImmutableArray<Position>.Empty);
                            }

                            return Expression.NewFalse(ImmutableArray<Position>.Empty);
                        }
                        // These two kinds are logged as unexpected and replaced by the empty
                        // expression, so the argument list keeps going.
                        case 3:
                        case 4:
                            @this.logger.Warning("Unexpected JSON value kind {valueKind} for symbol annotation argument.", elem);
                            return Expression.ExpressionEmpty;
                    }

                    // Remaining values are read as positioned strings, and the expression is built
                    // together with the shared annotation-name cell.
                    return App.Syntax.PropertyFactory.BuildValueExpression(name, value.GetPositionedString());
                }

                @this.logger.Warning("No value found", elem);

                return Expression.ExpressionEmpty;
            }
        }

        /// <summary>
        /// Predicate for SeqModule.TryFind that matches the property named Value, ignoring case;
        /// shared through Instance.
        /// </summary>
        [Serializable]
        internal sealed class IsValuePropertyPredicate : FSharpFunc<JsonPositionedProperty, bool>
        {
            [DebuggerNonUserCode]
            internal IsValuePropertyPredicate() { }

            public override bool Invoke(JsonPositionedProperty prop)
            {
                return string.Equals(prop.Name, "Value", StringComparison.OrdinalIgnoreCase);
            }

            internal static readonly IsValuePropertyPredicate Instance = new IsValuePropertyPredicate();
        }

        [Serializable]
        internal sealed partial class KeyClosure : FSharpFunc<Unit, Key>
        {
            /// <summary>
            /// Captures the parser and the element, in the same way as the other deferred closures,
            /// for building a Key.
            /// </summary>
            public JsonSymbolObjectAstParser @this;
            public JsonPositionedElement element;
            internal KeyClosure(JsonSymbolObjectAstParser this_, JsonPositionedElement element_) { this.@this = this_; this.element = element_; }
        }
    }
}
