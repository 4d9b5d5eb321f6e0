/*
 * Defines two immutable, serializable records that describe page-layout sections in workspace
 * query results. The first is a fast tab with an optional caption and kind, left and right item
 * lists and sizing. The second is a factbox with a name, caption, related target, sizing, fields,
 * a cue-group flag and an optional nested full layout. Each record stores its values in readonly
 * fields that are set once in the constructor and exposed through getters. Equality, hashing and
 * ordering are structural: they walk the fields in a fixed order and hand option and list members
 * to FSharp.Core generic comparison. This lets instances serve as dictionary keys, set members or
 * sort inputs next to F# code.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Services.WorkspaceQuery
{
    /// <summary>
    /// DTO for fast tab structure.
    /// </summary>
    [Serializable]
    public sealed class FastTab : IEquatable<FastTab>, IStructuralEquatable, IComparable<FastTab>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// The backing fields are internal and readonly, so an instance's contents cannot change
        /// after construction and its hash and sort position stay stable while it sits in a
        /// collection.
        /// </summary>
        internal readonly FSharpOption<string> CaptionValue;
        public FSharpOption<string> Caption { get { return this.CaptionValue; } }

        internal readonly FSharpOption<string> KindValue;
        public FSharpOption<string> Kind { get { return this.KindValue; } }

        internal readonly FSharpList<FastTabItem> LeftItems;
        public FSharpList<FastTabItem> Left { get { return this.LeftItems; } }

        internal readonly FSharpList<FastTabItem> RightItems;
        public FSharpList<FastTabItem> Right { get { return this.RightItems; } }

        internal readonly SectionSizing SizingValue;
        public SectionSizing Sizing { get { return this.SizingValue; } }

        /// <summary>
        /// DynamicDependency keeps every public and non-public field and property of FastTab when
        /// the application is trimmed, so reflection-based serializers can still reach them.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.DynamicDependency(
            System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields
            | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields
            | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties
            | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties,
            typeof(FastTab))]
        public FastTab(FSharpOption<string> caption, FSharpOption<string> kind, FSharpList<FastTabItem> left, FSharpList<FastTabItem> right, SectionSizing sizing)
        {
            // No argument is checked; each value is stored as given, including null, which is how
            // FSharp.Core represents a None option.
            this.CaptionValue = caption;
            this.KindValue = kind;
            this.LeftItems = left;
            this.RightItems = right;
            this.SizingValue = sizing;
        }

        public override string ToString()
        {
            // The doubled braces produce literal braces, and each member is formatted through its
            // own ToString.
            return $"FastTab {{ Caption = {this.Caption}, Kind = {this.Kind}, Left = {this.Left}, Right = {this.Right}, Sizing = {this.Sizing} }}";
        }

        /// <summary>
        /// Orders lexicographically by Caption, Kind, Left, Right, then Sizing; the first field
        /// that differs decides and later fields are not examined. A null argument returns 1, so
        /// any instance sorts after null.
        /// </summary>
        public int CompareTo(FastTab? obj)
        {
            if (obj == null)
            {
                return 1;
            }

            // GenericComparer is the default FSharp.Core comparer, so this overload and the
            // comparer overload below give the same order when the comparer passed there is
            // GenericComparer.
            int result = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(LanguagePrimitives.GenericComparer, this.CaptionValue, obj.CaptionValue);
            if (result != 0)
            {
                return result;
            }

            result = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(LanguagePrimitives.GenericComparer, this.KindValue, obj.KindValue);
            if (result != 0)
            {
                return result;
            }

            // FSharp.Core lists compare item by item, and when one list is a prefix of the other
            // the shorter one sorts first.
            result = this.LeftItems.CompareTo((object)obj.LeftItems, LanguagePrimitives.GenericComparer);
            if (result != 0)
            {
                return result;
            }

            result = this.RightItems.CompareTo((object)obj.RightItems, LanguagePrimitives.GenericComparer);
            if (result != 0)
            {
                return result;
            }

            return this.SizingValue.CompareTo((object)obj.SizingValue, LanguagePrimitives.GenericComparer);
        }

        /// <summary>
        /// A null argument casts to null and yields 1 from the typed overload; an object of any
        /// other type makes the cast throw InvalidCastException.
        /// </summary>
        public int CompareTo(object? obj)
        {
            return this.CompareTo((FastTab)obj);
        }

        /// <summary>
        /// Follows the same field order as the typed CompareTo, but passes the caller's comparer
        /// into every nested comparison, so a custom comparer reaches values inside options and
        /// list items.
        /// </summary>
        public int CompareTo(object? obj, IComparer comp)
        {
            // The cast throws InvalidCastException for a non-FastTab argument instead of returning
            // a value.
            FastTab other = (FastTab)obj;
            if (other == null)
            {
                return 1;
            }

            int result = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(comp, this.CaptionValue, other.CaptionValue);
            if (result != 0)
            {
                return result;
            }

            result = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(comp, this.KindValue, other.KindValue);
            if (result != 0)
            {
                return result;
            }

            result = this.LeftItems.CompareTo((object)other.LeftItems, comp);
            if (result != 0)
            {
                return result;
            }

            result = this.RightItems.CompareTo((object)other.RightItems, comp);
            if (result != 0)
            {
                return result;
            }

            return this.SizingValue.CompareTo((object)other.SizingValue, comp);
        }

        /// <summary>
        /// Folds each field's hash into an accumulator, starting with Sizing and ending with
        /// Caption, which is the reverse of the comparison order. Each step adds a constant, the
        /// field hash and shifts of the previous total, so the same values in different fields give
        /// different results. Example: if num is 4 after a step, the mix term is (4 &lt;&lt; 6) +
        /// (4 &gt;&gt; 2) = 256 + 1 = 257. Overflow wraps under C#'s default unchecked arithmetic.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            // With num at 0, the first mix term is also 0, so after the next line num is just the
            // Sizing hash plus the constant.
            int num = 0;
            num = -1640531527 + (this.SizingValue.GetHashCode(comp) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (this.RightItems.GetHashCode(comp) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (this.LeftItems.GetHashCode(comp) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<string>>(comp, this.KindValue) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<string>>(comp, this.CaptionValue) + ((num << 6) + (num >> 2)));
            return num;
        }

        /// <summary>
        /// Uses FSharp.Core's GenericEqualityComparer, the same default that the option and list
        /// members use for their own hashes.
        /// </summary>
        public sealed override int GetHashCode()
        {
            return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// A null argument is unequal, and evaluation stops at the first field that differs. The
        /// supplied comparer is passed into the option and list equality checks.
        /// </summary>
        public bool Equals(FastTab? obj, IEqualityComparer comp)
        {
            return obj != null
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<string>>(comp, this.CaptionValue, obj.CaptionValue)
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<string>>(comp, this.KindValue, obj.KindValue)
                && this.LeftItems.Equals((object)obj.LeftItems, comp)
                && this.RightItems.Equals((object)obj.RightItems, comp)
                && this.SizingValue.Equals(obj.SizingValue, comp);
        }

        /// <summary>
        /// The as-cast turns a null or non-FastTab argument into a false result rather than an
        /// exception.
        /// </summary>
        public bool Equals(object? obj, IEqualityComparer comp)
        {
            FastTab other = obj as FastTab;
            return other != null && this.Equals(other, comp);
        }

        /// <summary>
        /// Checks the same fields in the same order as the comparer overload, but uses
        /// FSharp.Core's equivalence-relation equality for options and lists instead of an explicit
        /// comparer.
        /// </summary>
        public bool Equals(FastTab? obj)
        {
            return obj != null
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<string>>(this.CaptionValue, obj.CaptionValue)
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<string>>(this.KindValue, obj.KindValue)
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpList<FastTabItem>>(this.LeftItems, obj.LeftItems)
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpList<FastTabItem>>(this.RightItems, obj.RightItems)
                && this.SizingValue.Equals(obj.SizingValue);
        }

        public sealed override bool Equals(object? obj)
        {
            FastTab other = obj as FastTab;
            return other != null && this.Equals(other);
        }
    }

    /// <summary>
    /// DTO for factbox details.
    /// </summary>
    [Serializable]
    public sealed class FactBox : IEquatable<FactBox>, IStructuralEquatable, IComparable<FactBox>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// Name is a plain string rather than an option; it is compared ordinally and hashed with
        /// string.GetHashCode.
        /// </summary>
        internal readonly string NameValue;
        public string Name { get { return this.NameValue; } }

        internal readonly FSharpOption<string> CaptionValue;
        public FSharpOption<string> Caption { get { return this.CaptionValue; } }

        internal readonly FSharpOption<string> RelatedValue;
        public FSharpOption<string> Related { get { return this.RelatedValue; } }

        internal readonly SectionSizing SizingValue;
        public SectionSizing Sizing { get { return this.SizingValue; } }

        internal readonly FSharpList<LayoutField> FieldList;
        public FSharpList<LayoutField> Fields { get { return this.FieldList; } }

        /// <summary>
        /// The cue-group flag takes part in ordering, equality and hashing like every other field.
        /// </summary>
        internal readonly bool IsCueGroupValue;
        public bool IsCueGroup { get { return this.IsCueGroupValue; } }

        /// <summary>
        /// FullLayout can hold an entire PageLayout, so comparing, hashing or printing a FactBox
        /// may recurse through that nested layout.
        /// </summary>
        internal readonly FSharpOption<PageLayout> FullLayoutValue;
        public FSharpOption<PageLayout> FullLayout { get { return this.FullLayoutValue; } }

        /// <summary>
        /// Keeps FactBox's fields and properties from being removed by trimming, as on FastTab.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.DynamicDependency(
            System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields
            | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields
            | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties
            | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties,
            typeof(FactBox))]
        public FactBox(string name, FSharpOption<string> caption, FSharpOption<string> related, SectionSizing sizing, FSharpList<LayoutField> fields, bool isCueGroup, FSharpOption<PageLayout> fullLayout)
        {
            // Values are stored without validation, in the same way as the FastTab constructor.
            this.NameValue = name;
            this.CaptionValue = caption;
            this.RelatedValue = related;
            this.SizingValue = sizing;
            this.FieldList = fields;
            this.IsCueGroupValue = isCueGroup;
            this.FullLayoutValue = fullLayout;
        }

        public override string ToString()
        {
            return $"FactBox {{ Name = {this.Name}, Caption = {this.Caption}, Related = {this.Related}, Sizing = {this.Sizing}, Fields = {this.Fields}, IsCueGroup = {this.IsCueGroup}, FullLayout = {this.FullLayout} }}";
        }

        /// <summary>
        /// Orders by Name, Caption, Related, Sizing, Fields, IsCueGroup, then FullLayout. The name
        /// comparison is ordinal by UTF-16 code unit, so "Z" (90) sorts before "a" (97), and a null
        /// name sorts before any string.
        /// </summary>
        public int CompareTo(FactBox? obj)
        {
            if (obj == null)
            {
                return 1;
            }

            int result = string.CompareOrdinal(this.NameValue, obj.NameValue);
            if (result != 0)
            {
                return result;
            }

            result = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(LanguagePrimitives.GenericComparer, this.CaptionValue, obj.CaptionValue);
            if (result != 0)
            {
                return result;
            }

            result = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(LanguagePrimitives.GenericComparer, this.RelatedValue, obj.RelatedValue);
            if (result != 0)
            {
                return result;
            }

            result = this.SizingValue.CompareTo((object)obj.SizingValue, LanguagePrimitives.GenericComparer);
            if (result != 0)
            {
                return result;
            }

            result = this.FieldList.CompareTo((object)obj.FieldList, LanguagePrimitives.GenericComparer);
            if (result != 0)
            {
                return result;
            }

            // Each flag becomes 1 or 0 and the two are subtracted, so false sorts before true:
            // true against false gives 1 - 0 = 1.
            result = (this.IsCueGroupValue ? 1 : 0) - (obj.IsCueGroupValue ? 1 : 0);
            if (result != 0)
            {
                return result;
            }

            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<PageLayout>>(LanguagePrimitives.GenericComparer, this.FullLayoutValue, obj.FullLayoutValue);
        }

        /// <summary>
        /// Casting null yields null and a result of 1; a non-FactBox argument throws
        /// InvalidCastException.
        /// </summary>
        public int CompareTo(object? obj)
        {
            return this.CompareTo((FactBox)obj);
        }

        /// <summary>
        /// Uses the same order as the typed CompareTo, with the supplied comparer passed into every
        /// field except Name.
        /// </summary>
        public int CompareTo(object? obj, IComparer comp)
        {
            FactBox other = (FactBox)obj;
            if (other == null)
            {
                return 1;
            }

            // Name ignores comp and is always compared ordinally.
            int result = string.CompareOrdinal(this.NameValue, other.NameValue);
            if (result != 0)
            {
                return result;
            }

            result = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(comp, this.CaptionValue, other.CaptionValue);
            if (result != 0)
            {
                return result;
            }

            result = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(comp, this.RelatedValue, other.RelatedValue);
            if (result != 0)
            {
                return result;
            }

            result = this.SizingValue.CompareTo((object)other.SizingValue, comp);
            if (result != 0)
            {
                return result;
            }

            result = this.FieldList.CompareTo((object)other.FieldList, comp);
            if (result != 0)
            {
                return result;
            }

            result = (this.IsCueGroupValue ? 1 : 0) - (other.IsCueGroupValue ? 1 : 0);
            if (result != 0)
            {
                return result;
            }

            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<PageLayout>>(comp, this.FullLayoutValue, other.FullLayoutValue);
        }

        /// <summary>
        /// Folds fields from FullLayout back to Name, using the same mixing step as FastTab; the
        /// flag contributes 1 or 0.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            int num = 0;
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<PageLayout>>(comp, this.FullLayoutValue) + ((num << 6) + (num >> 2)));
            num = -1640531527 + ((this.IsCueGroupValue ? 1 : 0) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (this.FieldList.GetHashCode(comp) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (this.SizingValue.GetHashCode(comp) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<string>>(comp, this.RelatedValue) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<string>>(comp, this.CaptionValue) + ((num << 6) + (num >> 2)));
            // The name is hashed with string.GetHashCode rather than the supplied comparer, and a
            // null name contributes 0.
            int nameHash = this.NameValue == null ? 0 : this.NameValue.GetHashCode();
            num = -1640531527 + (nameHash + ((num << 6) + (num >> 2)));
            return num;
        }

        public sealed override int GetHashCode()
        {
            return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Name uses string.Equals, an ordinal case-sensitive check that treats two nulls as equal,
        /// while the other fields use the supplied comparer.
        /// </summary>
        public bool Equals(FactBox? obj, IEqualityComparer comp)
        {
            return obj != null
                && string.Equals(this.NameValue, obj.NameValue)
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<string>>(comp, this.CaptionValue, obj.CaptionValue)
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<string>>(comp, this.RelatedValue, obj.RelatedValue)
                && this.SizingValue.Equals(obj.SizingValue, comp)
                && this.FieldList.Equals((object)obj.FieldList, comp)
                && this.IsCueGroupValue == obj.IsCueGroupValue
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<PageLayout>>(comp, this.FullLayoutValue, obj.FullLayoutValue);
        }

        public bool Equals(object? obj, IEqualityComparer comp)
        {
            FactBox other = obj as FactBox;
            return other != null && this.Equals(other, comp);
        }

        /// <summary>
        /// Checks the same fields as the comparer overload, using FSharp.Core equivalence-relation
        /// equality for the option and list members.
        /// </summary>
        public bool Equals(FactBox? obj)
        {
            return obj != null
                && string.Equals(this.NameValue, obj.NameValue)
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<string>>(this.CaptionValue, obj.CaptionValue)
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<string>>(this.RelatedValue, obj.RelatedValue)
                && this.SizingValue.Equals(obj.SizingValue)
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpList<LayoutField>>(this.FieldList, obj.FieldList)
                && this.IsCueGroupValue == obj.IsCueGroupValue
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<PageLayout>>(this.FullLayoutValue, obj.FullLayoutValue);
        }

        /// <summary>
        /// Any object that is not a FactBox, including null, compares unequal through the as-cast.
        /// </summary>
        public sealed override bool Equals(object? obj)
        {
            FactBox other = obj as FactBox;
            return other != null && this.Equals(other);
        }
    }
}
