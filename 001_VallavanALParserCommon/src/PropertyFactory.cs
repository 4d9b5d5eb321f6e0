/*
 * Turns a parsed property name and its value into a typed Property. A single expression becomes a
 * string, integer, boolean or enum-literal property according to its case. A list of references
 * becomes an object-reference property whose object type depends on the property name. A list of
 * expressions becomes an enum-literals property that holds only the values that yield an enum
 * literal.
 */
using System;
using System.Collections.Immutable;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Vallavan.Syntax;
namespace Vallavan.ALParser.Common;

/// <summary>Helper functions to create properties based on the property name or expression given.</summary>
[RequireQualifiedAccess]
[CompilationMapping(SourceConstructFlags.Module)]
public static partial class PropertyFactory
{
    public static Property Literal(Identifier id, Expression exp, ImmutableArray<Position> pos)
    {
        // Arms are tried in order and the first match wins, so the guarded boolean arms apply only
        // to expressions that are not strings or integers.
        switch (exp)
        {
            case Expression.String s:
                return Property.NewStringProperty(new ValueTuple<Identifier, string, ImmutableArray<Position>>(id, s.Item.Item1, pos));
            case Expression.Integer i:
                return Property.NewIntProperty(new ValueTuple<Identifier, int, ImmutableArray<Position>>(id, i.Item.Item1, pos));
            case Expression e when e.IsTrue:
                return Property.NewBooleanProperty(new ValueTuple<Identifier, bool, ImmutableArray<Position>>(id, true, pos));
            case Expression e when e.IsFalse:
                return Property.NewBooleanProperty(new ValueTuple<Identifier, bool, ImmutableArray<Position>>(id, false, pos));
            // Yes gives true, the same result as True.
            case Expression e when e.IsYes:
                return Property.NewBooleanProperty(new ValueTuple<Identifier, bool, ImmutableArray<Position>>(id, true, pos));
            // A bare identifier is kept by its name as an enum literal rather than resolved to a
            // value.
            case Expression.Identifier i3:
                return Property.NewEnumLiteralProperty(new ValueTuple<Identifier, string, ImmutableArray<Position>>(id, i3.Item.Name, pos));
            default:
                // Any other expression is stored as its source text in a string property.
                return Property.NewStringProperty(new ValueTuple<Identifier, string, ImmutableArray<Position>>(id, Extensions.ToSourceText(exp), pos));
        }
    }

    public static Property CommaSeparatedReferences(Identifier id, FSharpList<Syntax.Reference> refs, ImmutableArray<Position> pos)
    {
        // Names are compared ignoring case, so "includedpermissionsets" also matches, and all
        // three permission-set names give permission-set references.
        switch (id.Name)
        {
            case string s when string.Equals(s, "IncludedPermissionSets", StringComparison.OrdinalIgnoreCase) ||
                               string.Equals(s, "ExcludedPermissionSets", StringComparison.OrdinalIgnoreCase) ||
                               string.Equals(s, "ObjectEntitlements", StringComparison.OrdinalIgnoreCase):
                return MapObjectReferences(refs, pos, id, ObjectType.PermissionSet);
            case string s when string.Equals(s, "Customizations", StringComparison.OrdinalIgnoreCase):
                return MapObjectReferences(refs, pos, id, ObjectType.PageCustomization);
            default:
                // Any other name throws, so callers may pass only the four names matched above.
                throw new Exception($"Unexpected property: {id.Name}");
        }
    }

    public static Property CommaSeparatedEnumLiterals(Identifier id, FSharpList<Expression> values, ImmutableArray<Position> pos)
    {
        var literals = ExtractEnumLiterals(values);
        return Property.NewEnumLiteralsProperty(new ValueTuple<Identifier, FSharpList<string>, ImmutableArray<Position>>(id, literals, pos));
    }

    private static FSharpList<string> ExtractEnumLiterals(FSharpList<Expression> values)
    {
        // Turns the lazy sequence into an F# list in the input's order.
        return SeqModule.ToList(ExtractEnumLiteralsCore(values));

        static System.Collections.Generic.IEnumerable<string> ExtractEnumLiteralsCore(
            System.Collections.Generic.IEnumerable<Expression> items)
        {
            foreach (var value in items)
            {
                var literal = ExtractEnumLiteral(value);
                // Values that yield no literal are dropped, so three inputs where one yields none
                // give a two-element list.
                if (literal.IsSome)
                    yield return literal.Value;
            }
        }
    }
}
