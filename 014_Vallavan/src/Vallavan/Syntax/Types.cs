/*
 * Three sealed annotation types carry the settings attached to external business, integration and
 * internal events. Each stores its values in fields set once by the constructor and gives
 * structural equality, hashing and ordering through the .NET structural interfaces, using
 * FSharp.Core helpers for the option-typed fields. The two boolean-based types order their fields
 * themselves; the external annotation hands ordering to a comparer in Filters. Every hash runs the
 * same Combine step over the fields, starting from the last one declared.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax
{
    /// <summary>
    /// Holds the descriptive metadata of an external business event; only Version is optional, as
    /// an F# option of string.
    /// </summary>
    [Serializable]
    public sealed class ExternalBusinessEventAnnotation : IEquatable<ExternalBusinessEventAnnotation>, IStructuralEquatable, IComparable<ExternalBusinessEventAnnotation>, IComparable, IStructuralComparable
    {
        internal string name;
        internal string displayName;
        internal string description;
        internal string category;
        /// <summary>
        /// An F# option, so a missing version is None rather than an empty string, and it is
        /// compared and hashed through the FSharp.Core generic helpers.
        /// </summary>
        internal FSharpOption<string> version;

        public string Name => name;

        public string DisplayName => displayName;

        public string Description => description;

        public string Category => category;

        public FSharpOption<string> Version => version;

        public ExternalBusinessEventAnnotation(string name, string displayName, string description, string category, FSharpOption<string> version)
        {
            this.name = name;
            this.displayName = displayName;
            this.description = description;
            this.category = category;
            this.version = version;
        }

        public override string ToString()
        {
            return $"ExternalBusinessEventAnnotation {{ Name = {this.Name}, DisplayName = {this.DisplayName}, Description = {this.Description}, Category = {this.Category}, Version = {this.Version} }}";
        }

        /// <summary>
        /// A null argument sorts this instance after it by returning 1; otherwise
        /// Filters.ExternalEventAnnotationComparer produces the order, with null as its last
        /// argument.
        /// </summary>
        public int CompareTo(ExternalBusinessEventAnnotation obj)
        {
            if (obj == null)
            {
                return 1;
            }
            return Filters.ExternalEventAnnotationComparer.CompareExternalEventAnnotations(this, obj, null);
        }

        /// <summary>
        /// The cast throws InvalidCastException for an object of any other type, while null becomes
        /// a null reference and yields 1.
        /// </summary>
        public int CompareTo(object obj)
        {
            return CompareTo((ExternalBusinessEventAnnotation)obj);
        }

        /// <summary>
        /// Same as CompareTo(object), except the caller's comparer is forwarded to the Filters
        /// comparer.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            var other = (ExternalBusinessEventAnnotation)obj;
            if (other == null)
            {
                return 1;
            }
            return Filters.ExternalEventAnnotationComparer.CompareExternalEventAnnotationsWith(comp, this, other, null);
        }

        /// <summary>
        /// Mixes a running hash with one field's hash: shift left 6, plus shift right 2, plus the
        /// value, plus the constant. Traced: Combine(0, 1) = -1640531527 + (1 + 0 + 0) =
        /// -1640531526. Arithmetic wraps on overflow in the default unchecked context.
        /// </summary>
        private static int Combine(int hash, int value)
        {
            return -1640531527 + (value + ((hash << 6) + (hash >> 2)));
        }

        /// <summary>
        /// The comparer applies only to Version; the four strings use string.GetHashCode, with 0
        /// for null. Fields feed in reverse declaration order, so Version is mixed in first.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            int hash = 0;
            hash = Combine(hash, LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<string>>(comp, version));
            hash = Combine(hash, category?.GetHashCode() ?? 0);
            hash = Combine(hash, description?.GetHashCode() ?? 0);
            hash = Combine(hash, displayName?.GetHashCode() ?? 0);
            hash = Combine(hash, name?.GetHashCode() ?? 0);
            return hash;
        }

        /// <summary>
        /// Hashes with F#'s generic equality comparer, so equal instances give equal hashes,
        /// matching Equals.
        /// </summary>
        public override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// The strings always use ordinal string.Equals, where two nulls are equal; only Version
        /// goes through the supplied comparer. The &amp;&amp; chain stops at the first field that
        /// differs.
        /// </summary>
        public bool Equals(ExternalBusinessEventAnnotation obj, IEqualityComparer comp)
        {
            if (obj == null)
            {
                return false;
            }
            return string.Equals(name, obj.name)
                && string.Equals(displayName, obj.displayName)
                && string.Equals(description, obj.description)
                && string.Equals(category, obj.category)
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<string>>(comp, version, obj.version);
        }

        /// <summary>
        /// False for null and for any object that is not this type, so this overload never throws.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            return obj is ExternalBusinessEventAnnotation other && Equals(other, comp);
        }

        /// <summary>
        /// Same field checks as the comparer overload, but Version uses F#'s default equality
        /// relation instead of a supplied comparer.
        /// </summary>
        public bool Equals(ExternalBusinessEventAnnotation obj)
        {
            if (obj == null)
            {
                return false;
            }
            return string.Equals(name, obj.name)
                && string.Equals(displayName, obj.displayName)
                && string.Equals(description, obj.description)
                && string.Equals(category, obj.category)
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<string>>(version, obj.version);
        }

        /// <summary>
        /// The pattern test rejects null and other types before the typed Equals runs.
        /// </summary>
        public override bool Equals(object obj)
        {
            return obj is ExternalBusinessEventAnnotation other && Equals(other);
        }
    }

    /// <summary>
    /// Settings for an integration event: two required flags and an optional Isolated flag.
    /// </summary>
    [Serializable]
    public sealed class IntegrationEventAnnotation : IEquatable<IntegrationEventAnnotation>, IStructuralEquatable, IComparable<IntegrationEventAnnotation>, IComparable, IStructuralComparable
    {
        internal bool includeSender;
        internal bool globalVarAccess;
        /// <summary>
        /// None and Some(false) are different values here, both for equality and for hashing.
        /// </summary>
        internal FSharpOption<bool> isolated;

        public bool IncludeSender => includeSender;

        public bool GlobalVarAccess => globalVarAccess;

        public FSharpOption<bool> Isolated => isolated;

        public IntegrationEventAnnotation(bool includeSender, bool globalVarAccess, FSharpOption<bool> isolated)
        {
            this.includeSender = includeSender;
            this.globalVarAccess = globalVarAccess;
            this.isolated = isolated;
        }

        public override string ToString()
        {
            return $"IntegrationEventAnnotation {{ IncludeSender = {this.IncludeSender}, GlobalVarAccess = {this.GlobalVarAccess}, Isolated = {this.Isolated} }}";
        }

        /// <summary>
        /// Orders by IncludeSender, then GlobalVarAccess, then Isolated; the first field that
        /// differs decides. Callers must check for null first.
        /// </summary>
        private int CompareWith(IntegrationEventAnnotation other, IComparer comp)
        {
            // Subtracting the flags as 0 or 1 gives -1, 0 or 1, so false sorts before true: this
            // true against other false gives 1 - 0 = 1.
            int result = (includeSender ? 1 : 0) - (other.includeSender ? 1 : 0);
            if (result != 0)
            {
                return result;
            }
            result = (globalVarAccess ? 1 : 0) - (other.globalVarAccess ? 1 : 0);
            if (result != 0)
            {
                return result;
            }
            // Reached only when both flags match; the option comparison is left to FSharp.Core
            // using the given comparer.
            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<bool>>(comp, isolated, other.isolated);
        }

        /// <summary>
        /// Uses F#'s generic comparer, so plain CompareTo agrees with CompareTo(object,
        /// LanguagePrimitives.GenericComparer).
        /// </summary>
        public int CompareTo(IntegrationEventAnnotation obj)
        {
            if (obj == null)
            {
                return 1;
            }
            return CompareWith(obj, LanguagePrimitives.GenericComparer);
        }

        /// <summary>
        /// A non-matching type throws on the cast; null returns 1 through the typed overload.
        /// </summary>
        public int CompareTo(object obj)
        {
            return CompareTo((IntegrationEventAnnotation)obj);
        }

        public int CompareTo(object obj, IComparer comp)
        {
            var other = (IntegrationEventAnnotation)obj;
            if (other == null)
            {
                return 1;
            }
            return CompareWith(other, comp);
        }

        private static int Combine(int hash, int value)
        {
            return -1640531527 + (value + ((hash << 6) + (hash >> 2)));
        }

        /// <summary>
        /// Booleans enter as 0 or 1 after Isolated. With Isolated hashing to h and both flags
        /// false, the result is Combine(Combine(Combine(0, h), 0), 0).
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            int hash = 0;
            hash = Combine(hash, LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<bool>>(comp, isolated));
            hash = Combine(hash, globalVarAccess ? 1 : 0);
            hash = Combine(hash, includeSender ? 1 : 0);
            return hash;
        }

        public override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// The comparer is used only for Isolated; the two flags are compared directly.
        /// </summary>
        public bool Equals(IntegrationEventAnnotation obj, IEqualityComparer comp)
        {
            if (obj == null)
            {
                return false;
            }
            return includeSender == obj.includeSender
                && globalVarAccess == obj.globalVarAccess
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<bool>>(comp, isolated, obj.isolated);
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            return obj is IntegrationEventAnnotation other && Equals(other, comp);
        }

        /// <summary>
        /// Isolated uses F#'s default equality relation, consistent with GetHashCode().
        /// </summary>
        public bool Equals(IntegrationEventAnnotation obj)
        {
            if (obj == null)
            {
                return false;
            }
            return includeSender == obj.includeSender
                && globalVarAccess == obj.globalVarAccess
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<bool>>(isolated, obj.isolated);
        }

        public override bool Equals(object obj)
        {
            return obj is IntegrationEventAnnotation other && Equals(other);
        }
    }

    /// <summary>
    /// Settings for an internal event: a required IncludeSender flag and an optional Isolated flag,
    /// with no GlobalVarAccess.
    /// </summary>
    [Serializable]
    public sealed class InternalEventAnnotation : IEquatable<InternalEventAnnotation>, IStructuralEquatable, IComparable<InternalEventAnnotation>, IComparable, IStructuralComparable
    {
        internal bool includeSender;
        internal FSharpOption<bool> isolated;

        public bool IncludeSender => includeSender;

        public FSharpOption<bool> Isolated => isolated;

        public InternalEventAnnotation(bool includeSender, FSharpOption<bool> isolated)
        {
            this.includeSender = includeSender;
            this.isolated = isolated;
        }

        public override string ToString()
        {
            return $"InternalEventAnnotation {{ IncludeSender = {this.IncludeSender}, Isolated = {this.Isolated} }}";
        }

        /// <summary>
        /// IncludeSender decides first, with false before true; Isolated is compared only when the
        /// flags match.
        /// </summary>
        private int CompareWith(InternalEventAnnotation other, IComparer comp)
        {
            int result = (includeSender ? 1 : 0) - (other.includeSender ? 1 : 0);
            if (result != 0)
            {
                return result;
            }
            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<bool>>(comp, isolated, other.isolated);
        }

        /// <summary>
        /// Null sorts before any instance because this method returns 1 for it.
        /// </summary>
        public int CompareTo(InternalEventAnnotation obj)
        {
            if (obj == null)
            {
                return 1;
            }
            return CompareWith(obj, LanguagePrimitives.GenericComparer);
        }

        public int CompareTo(object obj)
        {
            return CompareTo((InternalEventAnnotation)obj);
        }

        /// <summary>
        /// Casting throws for other types; a null argument returns 1 without using the comparer.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            var other = (InternalEventAnnotation)obj;
            if (other == null)
            {
                return 1;
            }
            return CompareWith(other, comp);
        }

        private static int Combine(int hash, int value)
        {
            return -1640531527 + (value + ((hash << 6) + (hash >> 2)));
        }

        /// <summary>
        /// Isolated is mixed in before IncludeSender, following the same reverse-field order as the
        /// other two types.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            int hash = 0;
            hash = Combine(hash, LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<bool>>(comp, isolated));
            hash = Combine(hash, includeSender ? 1 : 0);
            return hash;
        }

        public override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Two instances are equal only when both the flag and the optional Isolated value match.
        /// </summary>
        public bool Equals(InternalEventAnnotation obj, IEqualityComparer comp)
        {
            if (obj == null)
            {
                return false;
            }
            return includeSender == obj.includeSender
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<bool>>(comp, isolated, obj.isolated);
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            return obj is InternalEventAnnotation other && Equals(other, comp);
        }

        public bool Equals(InternalEventAnnotation obj)
        {
            if (obj == null)
            {
                return false;
            }
            return includeSender == obj.includeSender
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<bool>>(isolated, obj.isolated);
        }

        /// <summary>
        /// Gives false rather than throwing when the argument is null or a different type.
        /// </summary>
        public override bool Equals(object obj)
        {
            return obj is InternalEventAnnotation other && Equals(other);
        }
    }
}
