/*
 * Builds the TypeDefinition for an entry in the older flat form by first choosing the element
 * type, then wrapping it in an array type when dimensions are given. A DotNet token with a subtype
 * names a .NET type, any other token with a subtype becomes an object reference, Option builds
 * members from its list, and every remaining token goes through ParseBaseType.
 */
using System;
using System.Collections.Immutable;
using System.Linq;
using AlJsonParsing;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.ALParser.Common;
using Vallavan.Basis;
using Vallavan.Syntax;

namespace Vallavan.SymbolReference.Parser;

public sealed partial class JsonSymbolObjectAstParser
{
    /// <summary>
    /// The type of an entry in the older flat form: the type token ("Code[20]"), comma-separated
    /// array dimensions ("10,5"), a subtype (the referenced object, or the .NET type name) and
    /// comma-separated option members, each member placed at its own offset in the JSON text.
    /// </summary>
    internal TypeDefinition Nav2018TypeDefinition(TypeToken token, FSharpValueOption<string> arrayDimensions, FSharpValueOption<Typex_JsonSymbolAstRelatedTypes.Subtype> subtype, FSharpValueOption<JsonPositionedValue<string>> optionMembers)
    {
        TypeDefinition element;
        // The DotNet test must come first, since otherwise any subtype would take the
        // object-reference branch.
        if (subtype.IsSome && string.Equals("DotNet", token.typeName, StringComparison.OrdinalIgnoreCase))
            element = TypeDefinition.NewTypeDotNet(new QualifiedName(ImmutableArray.Create(newId(subtype.Value.positionedNameValue))), ImmutableArray<Position>.Empty);
        else if (subtype.IsSome)
            element = CommonTypes.ParseObjectReferenceType(token.typeName, subtype.Value.TryReference.Value, false);
        else if (string.Equals("Option", token.typeName, StringComparison.OrdinalIgnoreCase))
        {
            // With no member list, splitting the empty string gives one empty name, so the factory
            // is called once with index 0.
            var members = optionMembers.IsSome ? optionMembers.Value : new JsonPositionedValue<string>("", new JsonPosition(0, 0));
            var factory = new ParserClosures.MemberIdentifierFactory { @this = this, optionMembers = members, stringPos = members.Position };
            element = TypeDefinition.NewTypeOption(ListModule.OfSeq(members.Value.Split(',').Select((name, i) => factory.Invoke(i, name))), ImmutableArray<Position>.Empty);
        }
        else
        {
            var baseType = ParseBaseType(token);
            // A token ParseBaseType does not recognise stops the read.
            element = baseType.IsSome ? baseType.Value : throw new Exception("Could not parse type: " + token.typeName);
        }
        // Missing or blank dimension text means the type is not an array.
        if (arrayDimensions.IsNone || string.IsNullOrWhiteSpace(arrayDimensions.Value))
            return element;
        // Each part is trimmed and parsed, so "10, 5" gives [10; 5]; a non-numeric part makes
        // int.Parse throw.
        var dimensions = ListModule.OfSeq(arrayDimensions.Value.Split(',').Select(d => int.Parse(d.Trim())));
        return TypeDefinition.NewTypeArray(dimensions, element, ImmutableArray<Position>.Empty);
    }
}
