/*
 * Defines an immutable record describing one layout field, marked as an F# record with sixteen
 * values set in the constructor and exposed through read-only properties. Equality, hashing and
 * ordering are structural. Comparison and equality check a leading run of fields one by one and
 * stop at the first difference, then hand off to Analysis.WorkspaceComparers2. Hashing mixes every
 * field itself. Overloads without a comparer argument use F#'s generic comparer or
 * equivalence-relation equality, while the IStructural* overloads pass the caller's comparer down
 * to the fields and the helper.
 */
namespace Vallavan.Services.WorkspaceQuery
{
    using global::System;
    using global::System.Collections;
    using global::System.Collections.Generic;
    using global::System.Diagnostics;
    using global::System.Diagnostics.CodeAnalysis;
    using global::Microsoft.FSharp.Core;
    using global::Microsoft.FSharp.Collections;

    /// <summary>
    /// Implements both the typed and the comparer-taking equality and ordering interfaces, so
    /// instances work in F# structural comparisons as well as in .NET sorting and dictionaries.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class LayoutField : IEquatable<LayoutField>, IStructuralEquatable, IComparable<LayoutField>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// Backing fields are internal and hidden from the debugger. Within this class only the
        /// constructor assigns them, and the public properties just return them.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string nameValue;
        
        /// <summary>
        /// An option-typed field holds None as a null reference at runtime, so code in this
        /// assembly that reads it directly must test IsSome or IsNone before taking Value.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpOption<string> captionValue;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpOption<string> sourceExprValue;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FieldVisibility visibilityValue;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal Column columnValue;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpOption<bool> visibleValue;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal bool isFromExtensionValue;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpOption<string> extensionNameValue;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal bool showMandatoryValue;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpOption<int> sourceValue;
        
        /// <summary>
        /// GetHashCode calls instance methods on both list fields, so each must hold a list, using
        /// FSharpList.Empty when there are no entries, never null.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpList<Tuple<int, ChangeVerb, string>> extensionMoveSourcesValue;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpList<Tuple<string, FSharpOption<int>>> extensionMoveItemsValue;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpOption<global::Vallavan.Syntax.FieldClass> fieldClassValue;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpOption<string> dataTypeValue;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal bool hasValidateValue;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpOption<string> calcFormulaValue;

        /// <summary>
        /// Each CompilationMapping index gives the property's position in the record's declared
        /// field order, from 0 for Name up to 15 for CalcFormula. It matches the constructor's
        /// parameter order.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public string Name {
            [DebuggerNonUserCode]
            get { return nameValue; }
        }

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public FSharpOption<string> Caption {
            [DebuggerNonUserCode]
            get {
                return captionValue;
            }
        }
        
        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public FSharpOption<string> SourceExpr {
            [DebuggerNonUserCode]
            get {
                return sourceExprValue;
            }
        }
        
        [CompilationMapping(SourceConstructFlags.Field, 3)]
        public FieldVisibility Visibility {
            [DebuggerNonUserCode]
            get {
                return visibilityValue;
            }
        }
        
        [CompilationMapping(SourceConstructFlags.Field, 4)]
        public Column Column {
            [DebuggerNonUserCode]
            get {
                return columnValue;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 5)]
        public FSharpOption<bool> Visible {
            [DebuggerNonUserCode]
            get {
                return visibleValue;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 6)]
        public bool IsFromExtension {
            [DebuggerNonUserCode]
            get {
                return isFromExtensionValue;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 7)]
        public FSharpOption<string> ExtensionName {
            [DebuggerNonUserCode]
            get {
                return extensionNameValue;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 8)]
        public bool ShowMandatory {
            [DebuggerNonUserCode]
            get {
                return showMandatoryValue;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 9)]
        public FSharpOption<int> Source {
            [DebuggerNonUserCode]
            get {
                return sourceValue;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 10)]
        public FSharpList<Tuple<int, ChangeVerb, string>> ExtensionMoveSources {
            [DebuggerNonUserCode]
            get {
                return extensionMoveSourcesValue;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 11)]
        public FSharpList<Tuple<string, FSharpOption<int>>> ExtensionMoveItems {
            [DebuggerNonUserCode]
            get {
                return extensionMoveItemsValue;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 12)]
        public FSharpOption<global::Vallavan.Syntax.FieldClass> FieldClass {
            [DebuggerNonUserCode]
            get {
                return fieldClassValue;
            }
        }
        
        [CompilationMapping(SourceConstructFlags.Field, 13)]
        public FSharpOption<string> DataType {
            [DebuggerNonUserCode]
            get {
                return dataTypeValue;
            }
        }
        
        [CompilationMapping(SourceConstructFlags.Field, 14)]
        public bool HasValidate {
            [DebuggerNonUserCode]
            get {
                return hasValidateValue;
            }
        }
        
        [CompilationMapping(SourceConstructFlags.Field, 15)]
        public FSharpOption<string> CalcFormula {
            [DebuggerNonUserCode]
            get {
                return calcFormulaValue;
            }
        }

        /// <summary>
        /// DynamicDependency keeps all public and non-public fields and properties of LayoutField
        /// when the assembly is trimmed, so reflection-based printing such as ToString's %+A still
        /// finds them.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.NonPublicProperties | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicFields, typeof(LayoutField))]

        public LayoutField(string name, FSharpOption<string> caption, FSharpOption<string> sourceExpr, FieldVisibility visibility, Column column, FSharpOption<bool> visible, bool isFromExtension, FSharpOption<string> extensionName, bool showMandatory, FSharpOption<int> source, FSharpList<Tuple<int, ChangeVerb, string>> extensionMoveSources, FSharpList<Tuple<string, FSharpOption<int>>> extensionMoveItems, FSharpOption<global::Vallavan.Syntax.FieldClass> fieldClass, FSharpOption<string> dataType, bool hasValidate, FSharpOption<string> calcFormula)
        {
            // Arguments are stored exactly as given, with no null or range checks.
            nameValue = name;
            captionValue = caption;
            sourceExprValue = sourceExpr;
            visibilityValue = visibility;
            columnValue = column;
            visibleValue = visible;
            isFromExtensionValue = isFromExtension;
            extensionNameValue = extensionName;
            showMandatoryValue = showMandatory;
            sourceValue = source;
            extensionMoveSourcesValue = extensionMoveSources;
            extensionMoveItemsValue = extensionMoveItems;
            fieldClassValue = fieldClass;
            dataTypeValue = dataType;
            hasValidateValue = hasValidate;
            calcFormulaValue = calcFormula;
        }

        public override string ToString()
        {
            // Builds an F# %+A format on every call and applies it to this instance, producing a
            // structured dump of all fields rather than a short label.
            var format = new PrintfFormat<FSharpFunc<LayoutField, string>, Unit, string, string, LayoutField>("%+A");
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<LayoutField, string>>(format).Invoke(this);
        }

        /// <summary>
        /// Orders lexicographically: the first field that differs decides the sign, in the order
        /// name, caption, source expression, visibility, column, visible, isFromExtension, and
        /// finally the helper.
        /// </summary>
        public int CompareTo(LayoutField obj)
        {
            // Any instance compares greater than null.
            if (obj == null)
                return 1;

            // This overload has no comparer argument, so it uses F#'s generic comparer for the
            // option and nested-type comparisons below.
            IComparer comparer = LanguagePrimitives.GenericComparer;

            // Ordinal comparison by UTF-16 code unit. For example, "Zip" sorts before "amount"
            // because 'Z' is 90 and 'a' is 97, unlike culture-aware ordering.
            int result = string.CompareOrdinal(nameValue, obj.nameValue);
            if (result != 0)
                return result;

            // Option values order None ahead of Some, then by the wrapped value.
            result = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comparer, captionValue, obj.captionValue);
            if (result != 0)
                return result;

            result = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comparer, sourceExprValue, obj.sourceExprValue);
            if (result != 0)
                return result;

            result = visibilityValue.CompareTo((object)obj.visibilityValue, comparer);
            if (result != 0)
                return result;

            result = columnValue.CompareTo((object)obj.columnValue, comparer);
            if (result != 0)
                return result;

            result = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comparer, visibleValue, obj.visibleValue);
            if (result != 0)
                return result;

            // Booleans compare as 0 or 1. True against false gives 1 - 0 = 1, and false against
            // true gives 0 - 1 = -1.
            result = (isFromExtensionValue ? 1 : 0) - (obj.isFromExtensionValue ? 1 : 0);
            if (result != 0)
                return result;

            // Every earlier field tied, so the final result comes from
            // Analysis.WorkspaceComparers2.CompareLayoutField.
            return global::Analysis.WorkspaceComparers2.CompareLayoutField(this, obj, null);
        }

        /// <summary>
        /// A null argument casts to null and yields 1 through the typed overload. An object of
        /// another type makes the cast throw InvalidCastException.
        /// </summary>
        public int CompareTo(object obj)
        {
            return CompareTo((LayoutField)obj);
        }

        /// <summary>
        /// Uses the same field sequence as CompareTo(LayoutField), but passes the caller's comparer
        /// into every nested comparison and into the helper.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            // The direct cast throws InvalidCastException for a non-LayoutField argument, while
            // null yields 1 just below.
            LayoutField that = (LayoutField)obj;
            if (that == null)
                return 1;

            int result = string.CompareOrdinal(nameValue, that.nameValue);
            if (result != 0)
                return result;

            result = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, captionValue, that.captionValue);
            if (result != 0)
                return result;

            result = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, sourceExprValue, that.sourceExprValue);
            if (result != 0)
                return result;

            result = visibilityValue.CompareTo((object)that.visibilityValue, comp);
            if (result != 0)
                return result;

            result = columnValue.CompareTo((object)that.columnValue, comp);
            if (result != 0)
                return result;

            result = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, visibleValue, that.visibleValue);
            if (result != 0)
                return result;

            result = (isFromExtensionValue ? 1 : 0) - (that.isFromExtensionValue ? 1 : 0);
            if (result != 0)
                return result;

            return global::Analysis.WorkspaceComparers2.CompareLayoutFieldWith(comp, this, that, null);
        }

        /// <summary>
        /// Folds all sixteen fields into one int, starting from the last declared field
        /// (calcFormula) and ending with name. Each step computes hash = -1640531527 + (fieldHash +
        /// (hash &lt;&lt; 6) + (hash &gt;&gt; 2)).
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            int hash = 0;
            // Because hash starts at 0, the shifts add nothing here, and hash becomes -1640531527
            // plus the calcFormula hash. Later steps wrap silently on overflow in C#'s default
            // unchecked context.
            hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, calcFormulaValue) + ((hash << 6) + (hash >> 2)));
            // Each boolean contributes 1 for true or 0 for false.
            hash = -1640531527 + ((hasValidateValue ? 1 : 0) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, dataTypeValue) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, fieldClassValue) + ((hash << 6) + (hash >> 2)));
            // Lists hash through their own structural GetHashCode with the same comparer, so
            // element hashes also come from comp.
            hash = -1640531527 + (extensionMoveItemsValue.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (extensionMoveSourcesValue.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, sourceValue) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + ((showMandatoryValue ? 1 : 0) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, extensionNameValue) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + ((isFromExtensionValue ? 1 : 0) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, visibleValue) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (columnValue.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (visibilityValue.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, sourceExprValue) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, captionValue) + ((hash << 6) + (hash >> 2)));
            // Name uses the string's own hash, with 0 for null, rather than comp.
            int nameHash = nameValue == null ? 0 : nameValue.GetHashCode();
            hash = -1640531527 + (nameHash + ((hash << 6) + (hash >> 2)));
            return hash;
        }
        
        /// <summary>
        /// Delegates with F#'s generic equality comparer, so the plain hash is the structural hash
        /// under the default comparer.
        /// </summary>
        public sealed override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }
        
        /// <summary>
        /// Stops at the first differing field, checked in the order name, caption, source
        /// expression, visibility, column, visible, isFromExtension and extension name, then asks
        /// the helper using the caller's comparer.
        /// </summary>
        public bool Equals(LayoutField obj, IEqualityComparer comp)
        {
            if (obj == null)
                return false;

            // The static string.Equals is ordinal and case-sensitive, and two null names count as
            // equal.
            return string.Equals(nameValue, obj.nameValue)
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, captionValue, obj.captionValue)
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, sourceExprValue, obj.sourceExprValue)
                && visibilityValue.Equals(obj.visibilityValue, comp)
                && columnValue.Equals(obj.columnValue, comp)
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, visibleValue, obj.visibleValue)
                && isFromExtensionValue == obj.isFromExtensionValue
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, extensionNameValue, obj.extensionNameValue)
                && global::Analysis.WorkspaceComparers2.EqualLayoutFieldsWith(this, obj, comp, null);
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            // The as cast turns a null or differently typed argument into null, so this returns
            // false rather than throwing.
            LayoutField that = obj as LayoutField;
            return (that != null) && this.Equals(that, comp);
        }

        /// <summary>
        /// Compares name, caption, source expression, visibility, column and visible using F#'s
        /// equivalence-relation generic equality, then defers to
        /// Analysis.WorkspaceComparers2.EqualLayoutFields.
        /// </summary>
        public bool Equals(LayoutField obj)
        {
            if (obj == null)
                return false;

            return string.Equals(nameValue, obj.nameValue)
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(captionValue, obj.captionValue)
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(sourceExprValue, obj.sourceExprValue)
                && visibilityValue.Equals(obj.visibilityValue)
                && columnValue.Equals(obj.columnValue)
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(visibleValue, obj.visibleValue)
                && global::Analysis.WorkspaceComparers2.EqualLayoutFields(this, obj, null);
        }

        public sealed override bool Equals(object obj)
        {
            // A null or non-LayoutField argument gives false, and otherwise the typed Equals
            // decides.
            LayoutField that = obj as LayoutField;
            return (that != null) && this.Equals(that);
        }
    }
}
