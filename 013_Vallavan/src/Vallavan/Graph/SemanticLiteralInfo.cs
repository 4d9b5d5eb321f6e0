/*
 * Holds the semantic literal metadata read for one enumeration member and orders these records by
 * handing the work to a shared comparer.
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
    /// The SemanticLiteral attribute of one enumeration member: its literal (bsz), property type
    /// (bta), element type (btb) and super edges (btc).
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class SemanticLiteralInfo<T> : IComparable<SemanticLiteralInfo<T>>, IComparable
    {
        /// <summary>
        /// value is the member itself; the index builder reads bsz, bta, btb and btc directly, and
        /// only Value and Literal are public.
        /// </summary>
        internal readonly T value;
        internal readonly string bsz;
        internal readonly PropertyType bta;
        internal readonly PropertyType btb;
        internal readonly SuperEdge btc;

        public SemanticLiteralInfo(T value, string literal, PropertyType propertyType, PropertyType elementType, SuperEdge superEdges)
        {
            this.value = value;
            bsz = literal;
            bta = propertyType;
            btb = elementType;
            btc = superEdges;
        }

        public T Value => value;

        public string Literal => bsz;

        /// <summary>
        /// A null argument sorts first. Otherwise the F# generic comparison of the two member
        /// values is computed first and passed, together with both records, to CompareLiteralInfo,
        /// which decides the result.
        /// </summary>
        public int CompareTo(SemanticLiteralInfo<T> obj) =>
            obj is null ? 1 : App.Comparison.SemanticComparers.CompareLiteralInfo(this, obj, LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(LanguagePrimitives.GenericComparer, value, obj.value), null);

        /// <summary>
        /// An argument of another type throws InvalidCastException from the cast.
        /// </summary>
        public int CompareTo(object obj) => CompareTo((SemanticLiteralInfo<T>)obj);
    }
}
