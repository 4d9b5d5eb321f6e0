/*
 * Holds lookup tables for an enumeration's members, all passed in whole through the constructor.
 * They are parallel arrays indexed by a member's integer value, plus a set of literals and a map
 * from literal to member. Each lookup converts the member to its number and checks that the number
 * lies inside the array and that the slot holds a value. It then returns that value, falls back to
 * a default, or throws. Equality, hashing and ordering are all delegated to SemanticComparers.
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
    /// The SemanticLiteral attributes of one enumeration, indexed by the members' numbers (gaps hold
    /// None) and by literal: the literal, property type, element type and super edges of each member.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class IndexedSemanticMetadata<T> : IEquatable<IndexedSemanticMetadata<T>>, IStructuralEquatable, IComparable<IndexedSemanticMetadata<T>>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// Slot n of each array describes the member whose number is n, so all the arrays must be
        /// indexed the same way. Following the constructor, btd holds the values, bte the numbers,
        /// btf the literals, bti the property types, btj the element types and btk the super edges.
        /// </summary>
        internal readonly ImmutableArray<FSharpValueOption<T>> btd;
        internal readonly ImmutableArray<FSharpValueOption<int>> bte;
        internal readonly ImmutableArray<FSharpValueOption<string>> btf;
        internal readonly FSharpSet<string> btg;
        internal readonly FSharpMap<string, T> bth;
        internal readonly ImmutableArray<FSharpValueOption<PropertyType>> bti;
        internal readonly ImmutableArray<FSharpValueOption<PropertyType>> btj;
        internal readonly ImmutableArray<FSharpValueOption<SuperEdge>> btk;

        public IndexedSemanticMetadata(ImmutableArray<FSharpValueOption<T>> values, ImmutableArray<FSharpValueOption<int>> numbers, ImmutableArray<FSharpValueOption<string>> literals, FSharpSet<string> literalSet, FSharpMap<string, T> byName, ImmutableArray<FSharpValueOption<PropertyType>> propertyTypes, ImmutableArray<FSharpValueOption<PropertyType>> elementTypes, ImmutableArray<FSharpValueOption<SuperEdge>> superEdges)
        {
            btd = values;
            bte = numbers;
            btf = literals;
            btg = literalSet;
            bth = byName;
            bti = propertyTypes;
            btj = elementTypes;
            btk = superEdges;
        }

        /// <summary>The members by literal.</summary>
        public FSharpMap<string, T> ByName => bth;

        /// <summary>
        /// Convert.ToInt32 reads the member's underlying integer, so an enum member with value 3
        /// looks up slot 3 of every array.
        /// </summary>
        static int Number(T value) => Convert.ToInt32(value);

        /// <summary>The literal of a member; a member without a SemanticLiteral attribute throws.</summary>
        public string Literal(T value)
        {
            // A negative number, a number past the array's end or a None slot all throw. With a
            // literal array of length 4, a member numbered 5 throws, while one numbered 2 returns
            // slot 2's literal if it holds one.
            var n = Number(value);
            if (n >= 0 && n < btf.Length && btf[n].IsSome) return btf[n].Item;
            throw new ArgumentException($"No semantic literal for {value}");
        }

        public PropertyType PropertyType(T value)
        {
            var n = Number(value);
            // Unlike Literal, this never throws: a missing slot gives PropertyType.Default. The
            // type name is qualified because this method's own name hides it.
            return n >= 0 && n < bti.Length && bti[n].IsSome ? bti[n].Item : Graph.PropertyType.Default;
        }

        public SuperEdge SuperEdge(T value)
        {
            var n = Number(value);
            // A member without an entry gets SuperEdge.None, so a caller testing flags finds none
            // set.
            return n >= 0 && n < btk.Length && btk[n].IsSome ? btk[n].Item : Graph.SuperEdge.None;
        }

        public bool Equals(IndexedSemanticMetadata<T> obj) => obj is not null && App.Comparison.SemanticComparers.MetadataEquals(this, obj, LanguagePrimitives.GenericEqualityERComparer, null);

        public bool Equals(object obj, IEqualityComparer comp) => obj is IndexedSemanticMetadata<T> other && App.Comparison.SemanticComparers.MetadataEquals(this, other, comp, null);

        public override bool Equals(object obj) => obj is IndexedSemanticMetadata<T> other && Equals(other);

        public int GetHashCode(IEqualityComparer comp) => App.Comparison.SemanticComparers.HashMetadata(comp, this, null);

        public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

        public int CompareTo(IndexedSemanticMetadata<T> obj) => obj is null ? 1 : App.Comparison.SemanticComparers.CompareMetadata(this, obj, null);

        public int CompareTo(object obj) => CompareTo((IndexedSemanticMetadata<T>)obj);

        /// <summary>
        /// A null argument makes this instance the greater and returns 1 without calling the
        /// comparer.
        /// </summary>
        public int CompareTo(object obj, IComparer comp) => obj is null ? 1 : App.Comparison.SemanticComparers.CompareMetadataWithComparer(comp, this, (IndexedSemanticMetadata<T>)obj, null);
    }
}
