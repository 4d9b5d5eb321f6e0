/*
 * Holds the two arguments of a business event annotation, with Isolated as an F# option that stays
 * None when that argument is absent. Callers see the values only through read-only properties.
 * Ordering, equality and hashing work either with FSharp.Core's generic comparers or with a
 * comparer passed in by structural collections. Ordering and equality both look at includeSender
 * first and then at isolated, so annotations that are equal also compare as zero.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax
{
    /// <summary>
    /// The arguments of a [BusinessEvent(IncludeSender, Isolated)] annotation; Isolated is optional.
    /// Same shape as InternalEventAnnotation.
    /// </summary>
    [Serializable]
    public sealed class BusinessEventAnnotation : IEquatable<BusinessEventAnnotation>, IStructuralEquatable, IComparable<BusinessEventAnnotation>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// Not readonly, so code inside this assembly can still change it; code outside the
        /// assembly sees it only through IncludeSender.
        /// </summary>
        internal bool includeSender;
        internal FSharpOption<bool> isolated;

        public bool IncludeSender => includeSender;

        public FSharpOption<bool> Isolated => isolated;

        public BusinessEventAnnotation(bool includeSender, FSharpOption<bool> isolated)
        {
            this.includeSender = includeSender;
            this.isolated = isolated;
        }

        public override string ToString()
        {
            return $"BusinessEventAnnotation {{ IncludeSender = {this.IncludeSender}, Isolated = {this.Isolated} }}";
        }

        /// <summary>
        /// Same scheme as InternalEventAnnotation: includeSender decides first, and isolated breaks
        /// ties with None ordered lowest.
        /// </summary>
        private int CompareWith(BusinessEventAnnotation other, IComparer comp)
        {
            // Maps each bool to 0 or 1 and subtracts, so the result is -1, 0 or 1: an annotation
            // with IncludeSender true sorts after one with false (1 - 0 = 1).
            int result = (includeSender ? 1 : 0) - (other.includeSender ? 1 : 0);
            if (result != 0)
            {
                return result;
            }
            // Reached only when both includeSender values match; the comparer passed in is
            // forwarded to the option comparison.
            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<bool>>(comp, isolated, other.isolated);
        }

        /// <summary>
        /// A null argument sorts before this instance, so CompareTo(null) returns 1.
        /// </summary>
        public int CompareTo(BusinessEventAnnotation obj)
        {
            if (obj == null)
            {
                return 1;
            }
            return CompareWith(obj, LanguagePrimitives.GenericComparer);
        }

        /// <summary>
        /// The cast throws InvalidCastException when obj is some other type; a null obj casts to
        /// null and the typed overload returns 1.
        /// </summary>
        public int CompareTo(object obj)
        {
            return CompareTo((BusinessEventAnnotation)obj);
        }

        /// <summary>
        /// Keeps the same null rule as the typed CompareTo, but uses the caller's comparer for the
        /// isolated option.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            var other = (BusinessEventAnnotation)obj;
            if (other == null)
            {
                return 1;
            }
            return CompareWith(other, comp);
        }

        /// <summary>
        /// Mixes value into the running hash using shifts of the previous hash and a fixed
        /// constant; because each step depends on the last, swapping the two calls in GetHashCode
        /// would change every hash.
        /// </summary>
        private static int Combine(int hash, int value)
        {
            return -1640531527 + (value + ((hash << 6) + (hash >> 2)));
        }

        public int GetHashCode(IEqualityComparer comp)
        {
            int hash = 0;
            // Folded in reverse field order, matching the other annotation types, so the same
            // field values give the same mixing pattern.
            hash = Combine(hash, LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<bool>>(comp, isolated));
            // Folds IncludeSender in last as 1 or 0, so two annotations that differ only in
            // IncludeSender get hashes exactly 1 apart.
            hash = Combine(hash, includeSender ? 1 : 0);
            return hash;
        }

        public override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        public bool Equals(BusinessEventAnnotation obj, IEqualityComparer comp)
        {
            if (obj == null)
            {
                return false;
            }
            // The comparer applies only to the isolated option; includeSender is compared
            // directly.
            return includeSender == obj.includeSender
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<bool>>(comp, isolated, obj.isolated);
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            return obj is BusinessEventAnnotation other && Equals(other, comp);
        }

        /// <summary>
        /// Takes no comparer and uses FSharp.Core's ER equality for the option; this is the
        /// overload that IEquatable and the object override reach.
        /// </summary>
        public bool Equals(BusinessEventAnnotation obj)
        {
            if (obj == null)
            {
                return false;
            }
            return includeSender == obj.includeSender
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<bool>>(isolated, obj.isolated);
        }

        /// <summary>
        /// Any object that is not a BusinessEventAnnotation, including null, gives false.
        /// </summary>
        public override bool Equals(object obj)
        {
            return obj is BusinessEventAnnotation other && Equals(other);
        }
    }
}
