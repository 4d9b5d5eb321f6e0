/*
 * Turns symbol-document JSON objects for queries, xmlports, profiles and profile extensions into
 * AlObject values. Each kind has a step class that captures the parser and one object element and
 * does its work only when invoked with unit. Invoke makes a single pass over the object's
 * properties, matching keys without regard to case, keeping the latest value for each key and
 * filling local accumulators. After the loop it assembles the object, and the Members helper fills
 * the variables-and-procedures tuple for queries and xmlports. Unknown keys go to the parser's
 * unhandledProperty, and ReferenceSourceFileName is skipped without a report.
 */
using System;
using System.Collections.Immutable;
using System.Linq;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Basis;
using Vallavan.SymbolReference;
using Vallavan.SymbolReference.Parser;
using Vallavan.Syntax;

namespace AlJsonParsing;

/// <summary>The parse steps of the object kinds whose steps are not among the other ParserClosures pieces.</summary>
internal static partial class ParserClosures
{
    /// <summary>The members every object kind reads the same way: variables and procedures (no events or positions in a symbol document).</summary>
    private static Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>> Members(FSharpList<VariableDeclarations> variables, ProcedureDeclaration procedures) =>
        new Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>(variables, procedures, EventDeclaration.EventDeclarationEmpty, ImmutableArray<Position>.Empty);

    /// <summary>A query: id, name, properties, its elements (data items with their columns and filters), variables and procedures.</summary>
    [Serializable]
    internal sealed class QueryParseStep : FSharpFunc<Unit, FSharpValueOption<AlObject>>
    {
        /// <summary>
        /// Supplies the helpers Invoke calls: ParseProperties, ParseQueryElement, ParseVariables,
        /// ParseMethods and unhandledProperty. It is read only inside Invoke.
        /// </summary>
        public JsonSymbolObjectAstParser @this;
        /// <summary>
        /// The JSON object for one query. Its properties are walked once, and its positions are
        /// attached to the finished AlObject.
        /// </summary>
        public JsonPositionedElement element;
        /// <summary>
        /// Stores both arguments without checking them. Nothing is parsed until Invoke runs, so a
        /// malformed element fails at that point and not at construction.
        /// </summary>
        internal QueryParseStep(JsonSymbolObjectAstParser this_, JsonPositionedElement element_) { @this = this_; element = element_; }

        /// <summary>
        /// Invoke either returns ValueSome or throws; it never yields ValueNone, because the
        /// required parts are read with .Value at the end.
        /// </summary>
        public override FSharpValueOption<AlObject> Invoke(Unit unitVar0)
        {
            // Id and Name start as ValueNone, so the build after the loop can tell whether either
            // key was ever seen.
            var id = FSharpValueOption<int>.ValueNone;
            var name = FSharpValueOption<string>.ValueNone;
            // Every other part starts empty, so an object that has only Id and Name still builds,
            // with empty properties, elements, variables and procedures.
            var properties = Property.PropertyEmpty;
            var elements = QueryElement.QueryElementEmpty;
            var variables = FSharpList<VariableDeclarations>.Empty;
            var procedures = ProcedureDeclaration.ProcedureDeclarationEmpty;
            // Keys are compared with OrdinalIgnoreCase, so "ID" and "id" reach the same branch. A
            // repeated key overwrites the earlier value, except for the element arrays.
            foreach (var property in element.EnumerateObject())
            {
                string key = property.Name;
                // Elements and DataItems both feed the same list through Append rather than
                // replacing it. For example, two entries under Elements followed by one under
                // DataItems give three query elements, in that order.
                if (string.Equals("Id", key, StringComparison.OrdinalIgnoreCase))
                    id = FSharpValueOption<int>.NewValueSome(property.Value.GetInt32());
                else if (string.Equals("Name", key, StringComparison.OrdinalIgnoreCase))
                    name = FSharpValueOption<string>.NewValueSome(property.Value.GetString());
                else if (string.Equals("Properties", key, StringComparison.OrdinalIgnoreCase))
                    properties = @this.ParseProperties(property.Value);
                else if (string.Equals("Elements", key, StringComparison.OrdinalIgnoreCase) || string.Equals("DataItems", key, StringComparison.OrdinalIgnoreCase))
                    elements = Extensions.Append(elements, Extensions.ToQueryElement(property.Value.EnumerateArray().Select(e => @this.ParseQueryElement(e))));
                else if (string.Equals("Variables", key, StringComparison.OrdinalIgnoreCase))
                    variables = @this.ParseVariables(property.Value);
                else if (string.Equals("Methods", key, StringComparison.OrdinalIgnoreCase))
                    procedures = Extensions.ToProcedureDeclarationSequence(MethodChoice.SelectProcedures(@this.ParseMethods(property.Value)));
                else if (string.Equals("ReferenceSourceFileName", key, StringComparison.OrdinalIgnoreCase))
                    continue;
                else
                    @this.unhandledProperty("Query", property);
            }
            // The element list gets an empty position array because nothing in the JSON supplies
            // one. Members adds an empty event list and empty positions next to the variables and
            // procedures.
            var body = new Tuple<Property, QueryElements, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>>(
                properties, QueryElements.NewQueryElements((elements, ImmutableArray<Position>.Empty)), Members(variables, procedures));
            // As for the other objects, a query without an Id or a Name fails here.
            return FSharpValueOption<AlObject>.NewValueSome(AlObject.NewQuery(id.Value, name.Value, body, Typex_Json_Al.ElementPositions(element)));
        }
    }

    /// <summary>An xmlport: id, name, properties, its request page, variables and procedures; a symbol document gives no schema.</summary>
    [Serializable]
    internal sealed class XmlPortParseStep : FSharpFunc<Unit, FSharpValueOption<AlObject>>
    {
        /// <summary>
        /// Supplies ParseProperties, ParseRequestPage, ParseVariables, ParseMethods and
        /// unhandledProperty.
        /// </summary>
        public JsonSymbolObjectAstParser @this;
        public JsonPositionedElement element;
        /// <summary>
        /// Stores both arguments as given; parsing waits until Invoke.
        /// </summary>
        internal XmlPortParseStep(JsonSymbolObjectAstParser this_, JsonPositionedElement element_) { @this = this_; element = element_; }

        public override FSharpValueOption<AlObject> Invoke(Unit unitVar0)
        {
            var id = FSharpValueOption<int>.ValueNone;
            var name = FSharpValueOption<string>.ValueNone;
            var properties = Property.PropertyEmpty;
            // For FSharpOption, null is the None case. So an xmlport without a RequestPage key, or
            // one whose request page parses to none, ends up with no request page.
            FSharpOption<Tuple<Property, FSharpOption<PageLayout>, FSharpOption<PageActions>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Identifier, ImmutableArray<Position>>> requestPage = null;
            var variables = FSharpList<VariableDeclarations>.Empty;
            var procedures = ProcedureDeclaration.ProcedureDeclarationEmpty;
            foreach (var property in element.EnumerateObject())
            {
                string key = property.Name;
                if (string.Equals("Id", key, StringComparison.OrdinalIgnoreCase))
                    id = FSharpValueOption<int>.NewValueSome(property.Value.GetInt32());
                else if (string.Equals("Name", key, StringComparison.OrdinalIgnoreCase))
                    name = FSharpValueOption<string>.NewValueSome(property.Value.GetString());
                else if (string.Equals("Properties", key, StringComparison.OrdinalIgnoreCase))
                    properties = @this.ParseProperties(property.Value);
                else if (string.Equals("RequestPage", key, StringComparison.OrdinalIgnoreCase))
                {
                    // Unlike the other parse calls here, ParseRequestPage also receives the key's
                    // positioned name along with its value.
                    var page = @this.ParseRequestPage(property.Value, property.PositionedName);
                    // The value-option result is turned into an FSharpOption, with null for none,
                    // because the request-page slot of the body tuple is typed as FSharpOption. A
                    // later RequestPage key replaces an earlier one, even when it parses to none.
                    requestPage = page.IsSome ? FSharpOption<Tuple<Property, FSharpOption<PageLayout>, FSharpOption<PageActions>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Identifier, ImmutableArray<Position>>>.Some(page.Value) : null;
                }
                else if (string.Equals("Variables", key, StringComparison.OrdinalIgnoreCase))
                    variables = @this.ParseVariables(property.Value);
                else if (string.Equals("Methods", key, StringComparison.OrdinalIgnoreCase))
                    procedures = Extensions.ToProcedureDeclarationSequence(MethodChoice.SelectProcedures(@this.ParseMethods(property.Value)));
                else if (string.Equals("ReferenceSourceFileName", key, StringComparison.OrdinalIgnoreCase))
                    continue;
                else
                    @this.unhandledProperty("XmlPort", property);
            }
            // The schema slot is always null (None), because no key handled above feeds it.
            // Properties, the request page and the members fill the rest.
            var body = new Tuple<Property, FSharpOption<XmlPortSchema>, FSharpOption<Tuple<Property, FSharpOption<PageLayout>, FSharpOption<PageActions>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, Identifier, ImmutableArray<Position>>>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>>(
                properties, null, requestPage, Members(variables, procedures));
            // As with the query, this throws if Id or Name never appeared.
            return FSharpValueOption<AlObject>.NewValueSome(AlObject.NewXmlPort(id.Value, name.Value, body, Typex_Json_Al.ElementPositions(element)));
        }
    }

    /// <summary>A profile: its name and properties.</summary>
    [Serializable]
    internal sealed class ProfileParseStep : FSharpFunc<Unit, FSharpValueOption<AlObject>>
    {
        /// <summary>
        /// A profile uses the parser only for ParseProperties and unhandledProperty, because it has
        /// no members.
        /// </summary>
        public JsonSymbolObjectAstParser @this;
        public JsonPositionedElement element;
        internal ProfileParseStep(JsonSymbolObjectAstParser this_, JsonPositionedElement element_) { @this = this_; element = element_; }

        /// <summary>
        /// A profile has no Id key. Only Name is required, and a missing Name makes name.Value
        /// throw at the end.
        /// </summary>
        public override FSharpValueOption<AlObject> Invoke(Unit unitVar0)
        {
            var name = FSharpValueOption<string>.ValueNone;
            var properties = Property.PropertyEmpty;
            foreach (var property in element.EnumerateObject())
            {
                if (string.Equals("Name", property.Name, StringComparison.OrdinalIgnoreCase))
                    name = FSharpValueOption<string>.NewValueSome(property.Value.GetString());
                else if (string.Equals("Properties", property.Name, StringComparison.OrdinalIgnoreCase))
                    properties = @this.ParseProperties(property.Value);
                else if (string.Equals("ReferenceSourceFileName", property.Name, StringComparison.OrdinalIgnoreCase))
                    continue;
                else
                    @this.unhandledProperty("Profile", property);
            }
            // Name, properties and positions are passed straight to NewProfile, without the body
            // tuple that queries and xmlports use.
            return FSharpValueOption<AlObject>.NewValueSome(AlObject.NewProfile(name.Value, properties, Typex_Json_Al.ElementPositions(element)));
        }
    }

    /// <summary>A profile extension: its name, the profile it extends (by name) and properties.</summary>
    [Serializable]
    internal sealed class ProfileExtensionParseStep : FSharpFunc<Unit, FSharpValueOption<AlObject>>
    {
        public JsonSymbolObjectAstParser @this;
        public JsonPositionedElement element;
        internal ProfileExtensionParseStep(JsonSymbolObjectAstParser this_, JsonPositionedElement element_) { @this = this_; element = element_; }

        /// <summary>
        /// TargetObject names the profile being extended. It is read with GetString, so no source
        /// position comes with it.
        /// </summary>
        public override FSharpValueOption<AlObject> Invoke(Unit unitVar0)
        {
            var name = FSharpValueOption<string>.ValueNone;
            var target = FSharpValueOption<string>.ValueNone;
            var properties = Property.PropertyEmpty;
            foreach (var property in element.EnumerateObject())
            {
                if (string.Equals("Name", property.Name, StringComparison.OrdinalIgnoreCase))
                    name = FSharpValueOption<string>.NewValueSome(property.Value.GetString());
                else if (string.Equals("TargetObject", property.Name, StringComparison.OrdinalIgnoreCase))
                    target = FSharpValueOption<string>.NewValueSome(property.Value.GetString());
                else if (string.Equals("Properties", property.Name, StringComparison.OrdinalIgnoreCase))
                    properties = @this.ParseProperties(property.Value);
                else if (string.Equals("ReferenceSourceFileName", property.Name, StringComparison.OrdinalIgnoreCase))
                    continue;
                else
                    @this.unhandledProperty("ProfileExtension", property);
            }
            // target.Value is read before name.Value, so an extension that lacks both fails on
            // TargetObject first. The interned target name gets a zero position.
            var targetId = new Identifier(Typex_String.Intern(target.Value), new Position(0, 0, 0, 0));
            // The target is always referenced as a Profile, through a one-part qualified name. For
            // example, TargetObject "X" gives a Profile reference to the name X.
            var reference = new ObjectReference(ObjectType.Profile, Reference.NewNameReference(new QualifiedName(ImmutableArray.Create(targetId))));
            return FSharpValueOption<AlObject>.NewValueSome(AlObject.NewProfileExtension(name.Value, reference, properties, Typex_Json_Al.ElementPositions(element)));
        }
    }
}
