/*
 * Reflects over an enumeration type's public static fields to collect each member's value and
 * semantic literal metadata. It then builds an index whose parallel arrays are addressed by each
 * member's numeric value. infos does the reflection, and index lays its output into value-indexed
 * slots plus a set of literals and a literal-to-value map, so later lookups by number or by
 * literal need no reflection.
 */
using System;
using System.Collections;
using System.Collections.Immutable;
using System.Reflection;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Graph
{
    /// <summary>
    /// Reads the SemanticLiteral attributes of an enumeration's members into an index.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Module)]
    public static class SemanticLiteralEnumeration
    {
        public static ImmutableArray<SemanticLiteralInfo<T>> infos<T>() where T : struct, Enum
        {
            var result = ImmutableArray.CreateBuilder<SemanticLiteralInfo<T>>();
            // On an enum the public static fields are exactly its members, so the backing instance
            // field is skipped; one info is produced per member, including aliases that share a
            // value.
            foreach (var field in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                var value = (T)field.GetValue(null);
                var attribute = field.GetCustomAttribute<SemanticLiteralAttribute>();
                // Members without the attribute take their own name as literal (NodeLabel has none).
                result.Add(attribute is null
                    ? new SemanticLiteralInfo<T>(value, field.Name, PropertyType.Default, PropertyType.Default, SuperEdge.None)
                    : new SemanticLiteralInfo<T>(value, attribute.literal, attribute.propertyType, attribute.elementType, attribute.superEdges));
            }
            return result.ToImmutable();
        }

        public static IndexedSemanticMetadata<T> index<T>() where T : struct, Enum
        {
            var all = infos<T>();
            var size = 0;
            // Array length is the largest member value plus one. For example, values 0, 1 and 3
            // give size 4, and slot 2 keeps the default ValueNone. Member values must be
            // non-negative, because each one becomes an array index.
            foreach (var info in all) size = Math.Max(size, Convert.ToInt32(info.value) + 1);
            var values = new FSharpValueOption<T>[size];
            var numbers = new FSharpValueOption<int>[size];
            var literals = new FSharpValueOption<string>[size];
            var propertyTypes = new FSharpValueOption<PropertyType>[size];
            var elementTypes = new FSharpValueOption<PropertyType>[size];
            var superEdges = new FSharpValueOption<SuperEdge>[size];
            var literalSet = SetModule.Empty<string>();
            var byName = MapModule.Empty<string, T>();
            foreach (var info in all)
            {
                var n = Convert.ToInt32(info.value);
                // When two members share a value, the later field overwrites the earlier one's
                // slots.
                values[n] = FSharpValueOption<T>.NewValueSome(info.value);
                numbers[n] = FSharpValueOption<int>.NewValueSome(n);
                literals[n] = FSharpValueOption<string>.NewValueSome(info.bsz);
                propertyTypes[n] = FSharpValueOption<PropertyType>.NewValueSome(info.bta);
                elementTypes[n] = FSharpValueOption<PropertyType>.NewValueSome(info.btb);
                superEdges[n] = FSharpValueOption<SuperEdge>.NewValueSome(info.btc);
                // The set drops repeated literals, and Map.Add replaces an existing key, so a
                // literal used twice maps to the last member read.
                literalSet = literalSet.Add(info.bsz);
                byName = byName.Add(info.bsz, info.value);
            }
            return new IndexedSemanticMetadata<T>(values.ToImmutableArray(), numbers.ToImmutableArray(), literals.ToImmutableArray(), literalSet, byName,
                propertyTypes.ToImmutableArray(), elementTypes.ToImmutableArray(), superEdges.ToImmutableArray());
        }
    }
}
