/*
 * A three-case tagged value stored as one int, where tags 0, 1 and 2 stand for Extends, Customizes
 * and Implements. Equality, hashing and ordering all look only at that tag, so the generic,
 * non-generic and structural paths agree with each other.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace Vallavan.Semantics
{
    /// <summary>
    /// Extends — this object subclasses or derives from another type
    /// Customizes — this object modifies another type's behavior without subclassing
    /// Implements — this object fulfills a protocol or interface contract
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    public readonly struct ObjectUsageMetadata : IEquatable<ObjectUsageMetadata>, IStructuralEquatable, IComparable<ObjectUsageMetadata>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// The tag is the only state, and a value outside 0–2 can only come from the internal
        /// constructor.
        /// </summary>
        internal readonly int _tag;

        internal ObjectUsageMetadata(int tag)
        {
            _tag = tag;
        }

        /// <summary>Extends</summary>
        public static ObjectUsageMetadata Extends => new ObjectUsageMetadata(0);

        /// <summary>Customizes</summary>
        public static ObjectUsageMetadata Customizes => new ObjectUsageMetadata(1);

        /// <summary>Implements</summary>
        public static ObjectUsageMetadata Implements => new ObjectUsageMetadata(2);

        public int Tag => _tag;

        public bool IsExtends => Tag == 0;

        public bool IsCustomizes => Tag == 1;

        public bool IsImplements => Tag == 2;

        public string Name
        {
            get
            {
                switch (Tag)
                {
                    case 1:
                        return "Customizes";
                    case 2:
                        return "Implements";
                    // Any tag other than 1 or 2 is named Extends here, even though IsExtends is
                    // true only for 0.
                    default:
                        return "Extends";
                }
            }
        }

        public override string ToString()
        {
            return Name;
        }

        public int CompareTo(ObjectUsageMetadata obj)
        {
            if (_tag == obj._tag)
            {
                return 0;
            }
            // Order follows the tag number: Extends (0) against Implements (2) gives 0 - 2 = -2,
            // so Extends sorts first.
            return _tag - obj._tag;
        }

        public int CompareTo(object obj)
        {
            // Unboxing throws InvalidCastException for another type and NullReferenceException for
            // null.
            return CompareTo((ObjectUsageMetadata)obj);
        }

        public int CompareTo(object obj, IComparer comp)
        {
            // The comparer is ignored, so this gives the same order as CompareTo.
            var other = (ObjectUsageMetadata)obj;
            if (_tag == other._tag)
            {
                return 0;
            }
            return _tag - other._tag;
        }

        public int GetHashCode(IEqualityComparer comp)
        {
            // The hash is the tag itself, which keeps equal values hashing alike; the comparer is
            // ignored.
            return _tag;
        }

        public override int GetHashCode()
        {
            return GetHashCode(StructuralComparisons.StructuralEqualityComparer);
        }

        public bool Equals(ObjectUsageMetadata obj, IEqualityComparer comp)
        {
            return _tag == obj._tag;
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            // A null argument or one of another type gives false instead of throwing, unlike
            // CompareTo(object).
            if (obj is ObjectUsageMetadata other)
            {
                return Equals(other, comp);
            }
            return false;
        }

        public bool Equals(ObjectUsageMetadata obj)
        {
            return _tag == obj._tag;
        }

        public override bool Equals(object obj)
        {
            if (obj is ObjectUsageMetadata other)
            {
                return Equals(other);
            }
            return false;
        }
    }
}
