/*
 * Wraps a Ulid in its own type. Equality, hashing, ordering and text all pass straight to the
 * wrapped Ulid.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Graph
{
    /// <summary>
    /// The identity of one code graph service; it also names the service's data folder.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public sealed class CodeGraphServiceId : IEquatable<CodeGraphServiceId>, IStructuralEquatable, IComparable<CodeGraphServiceId>, IComparable, IFormattable
    {
        internal readonly Ulid item;

        /// <summary>
        /// Private, so every instance comes from NewCodeGraphServiceId.
        /// </summary>
        CodeGraphServiceId(Ulid item) => this.item = item;

        public static CodeGraphServiceId NewCodeGraphServiceId(Ulid item) => new CodeGraphServiceId(item);

        public Ulid Item => item;

        public string ToString(string format, IFormatProvider formatProvider) => item.ToString();

        public override string ToString() => item.ToString();

        public bool Equals(CodeGraphServiceId obj) => obj is not null && item.Equals(obj.item);

        public override bool Equals(object obj) => obj is CodeGraphServiceId other && Equals(other);

        /// <summary>
        /// The comparer is not consulted, so structural equality is the same as Equals.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp) => Equals(obj);

        public override int GetHashCode() => item.GetHashCode();

        public int GetHashCode(IEqualityComparer comp) => item.GetHashCode();

        /// <summary>
        /// Ids sort as their Ulids do. A null argument sorts first, so this returns 1.
        /// </summary>
        public int CompareTo(CodeGraphServiceId obj) => obj is null ? 1 : item.CompareTo(obj.item);

        public int CompareTo(object obj) => CompareTo((CodeGraphServiceId)obj);
    }
}
