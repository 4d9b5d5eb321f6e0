/*
 * Turns parsed declaration symbols into flat, text-valued records for a canonical dump. Each
 * record type gets ordinal value equality and hashing, and ObjectPropertyRecord,
 * ObjectFieldDetailRecord and ProcedureSignatureRecord also get a total ordering. typeDefText,
 * propertyKindAndText, scopeText and the smaller text helpers render types, properties, scopes,
 * parameters, return types and annotations as plain strings. The FSharpFunc subclasses at the end
 * are the per-element mappers those helpers pass to ListModule.Map, plus small wrappers that apply
 * curried printf functions. addRow pairs each ObjectMemberDetailRecord with a key array whose
 * ordinal is zero-padded, and DeclarativeDumpResult wraps a dictionary of named streams.
 */
namespace Vallavan.Services.Dump.Canonical.SymbolIndex
{
    using Microsoft.FSharp.Collections;
    using Microsoft.FSharp.Core;
    using Vallavan.Index.Symbol;
    using Vallavan.Syntax;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Text.Json.Serialization;

    public static partial class DeclarativeStreams
    {
        /// <summary>
        /// Immutable row for one property of one object: the object key, the property name, a kind
        /// label and the value text. Equality, hashing and ordering all use the same four strings,
        /// compared ordinally and case-sensitively. Two rows that differ only in letter case are
        /// therefore distinct and sort apart, and CompareTo returns 0 exactly when Equals returns
        /// true.
        /// </summary>
        [Serializable]
        public sealed class ObjectPropertyRecord : IEquatable<ObjectPropertyRecord>, IStructuralEquatable, IComparable<ObjectPropertyRecord>, IComparable, IStructuralComparable
        {
            /// <summary>
            /// First ordering key; every comparison in this type looks at it before any other
            /// field, so all rows of one object sort together.
            /// </summary>
            internal readonly string objectKey;

            /// <summary>
            /// Second ordering key, compared ordinally once objectKey ties.
            /// </summary>
            internal readonly string propertyName;

            /// <summary>
            /// Third ordering key. It holds a kind label of the form propertyKindAndText produces,
            /// such as String, Int or Empty.
            /// </summary>
            internal readonly string propertyKind;

            /// <summary>
            /// Last ordering key and the first value fed into the hash. It is a single rendered
            /// string, so the original value's structure is not visible to comparison.
            /// </summary>
            internal readonly string valueText;

            /// <summary>
            /// The JSON name and order come from these attributes, so serialized rows list
            /// objectKey, propertyName, propertyKind and valueText in that order whatever the
            /// declaration order of the properties.
            /// </summary>
            [JsonPropertyName("objectKey")]
            [JsonPropertyOrder(0)]
            public string ObjectKey
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.objectKey;
                }
            }

            [JsonPropertyName("propertyName")]
            [JsonPropertyOrder(1)]
            public string PropertyName
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.propertyName;
                }
            }

            [JsonPropertyName("propertyKind")]
            [JsonPropertyOrder(2)]
            public string PropertyKind
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.propertyKind;
                }
            }

            [JsonPropertyName("valueText")]
            [JsonPropertyOrder(3)]
            public string ValueText
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.valueText;
                }
            }
        
            /// <summary>
            /// Stores the four values exactly as given, with no null checks, trimming or case
            /// folding; the equality, hash and comparison code below accepts null strings.
            /// DynamicDependency tells the trimmer to keep this type's fields and properties
            /// whenever the constructor is kept, which reflection-based JSON serialization relies
            /// on.
            /// </summary>
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ObjectPropertyRecord))]
            public ObjectPropertyRecord(string objectKey, string propertyName, string propertyKind, string valueText)
            {
                this.objectKey = objectKey;
                this.propertyName = propertyName;
                this.propertyKind = propertyKind;
                this.valueText = valueText;
            }
        
            /// <summary>
            /// Lists this object's members by name. The text is for reading, not for parsing.
            /// </summary>
            public override string ToString()
            {
                // Values are interpolated raw, so a null field prints as nothing between the
                // equals sign and the following comma.
                return $"ObjectPropertyRecord {{ ObjectKey = {this.ObjectKey}, PropertyName = {this.PropertyName}, PropertyKind = {this.PropertyKind}, ValueText = {this.ValueText} }}";
            }

            /// <summary>
            /// Orders by objectKey, then propertyName, then propertyKind, then valueText, each with
            /// string.CompareOrdinal, and stops at the first non-zero step. It returns that raw
            /// difference rather than -1 or 1, so callers should test only the sign. Ordinal order
            /// puts uppercase before lowercase, so a property named Zeta sorts before one named
            /// alpha. A null argument returns 1, which places nulls first.
            /// </summary>
            public int CompareTo(ObjectPropertyRecord obj)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        // CompareOrdinal treats null as smaller than any string, so a row with a
                        // null objectKey sorts ahead of every row that has a key.
                        int num = string.CompareOrdinal(this.objectKey, obj.objectKey);
                        if (num < 0)
                        {
                            return num;
                        }
                        if (num > 0)
                        {
                            return num;
                        }
                        // Reached only when objectKey ties. For example, Caption sorts before
                        // Editable within the same object because C precedes E.
                        int num2 = string.CompareOrdinal(this.propertyName, obj.propertyName);
                        if (num2 < 0)
                        {
                            return num2;
                        }
                        if (num2 > 0)
                        {
                            return num2;
                        }
                        int num3 = string.CompareOrdinal(this.propertyKind, obj.propertyKind);
                        if (num3 < 0)
                        {
                            return num3;
                        }
                        if (num3 > 0)
                        {
                            return num3;
                        }
                        // Final key. When all four strings match ordinally this returns 0, which
                        // is the same condition Equals tests.
                        return string.CompareOrdinal(this.valueText, obj.valueText);
                    }
                    return 1;
                }
                if (obj != null)
                {
                    return -1;
                }
                return 0;
            }

            /// <summary>
            /// The hard cast throws InvalidCastException for a non-null argument of another type. A
            /// null argument becomes a null record and yields 1.
            /// </summary>
            public int CompareTo(object obj)
            {
                return this.CompareTo((ObjectPropertyRecord) obj);
            }

            /// <summary>
            /// Structural comparison entry point. The comparer is not consulted, so the result is
            /// the same ordering as the typed CompareTo, and an object of another type fails at the
            /// cast.
            /// </summary>
            public int CompareTo(object obj, IComparer comp)
            {
                ObjectPropertyRecord objectPropertyRecord = (ObjectPropertyRecord) obj;
                if (this != null)
                {
                    if (objectPropertyRecord != null)
                    {
                        int num = string.CompareOrdinal(this.objectKey, objectPropertyRecord.objectKey);
                        if (num < 0)
                        {
                            return num;
                        }
                        if (num > 0)
                        {
                            return num;
                        }
                        int num2 = string.CompareOrdinal(this.propertyName, objectPropertyRecord.propertyName);
                        if (num2 < 0)
                        {
                            return num2;
                        }
                        if (num2 > 0)
                        {
                            return num2;
                        }
                        int num3 = string.CompareOrdinal(this.propertyKind, objectPropertyRecord.propertyKind);
                        if (num3 < 0)
                        {
                            return num3;
                        }
                        if (num3 > 0)
                        {
                            return num3;
                        }
                        return string.CompareOrdinal(this.valueText, objectPropertyRecord.valueText);
                    }
                    return 1;
                }
                if (objectPropertyRecord != null)
                {
                    return -1;
                }
                return 0;
            }

            /// <summary>
            /// Folds the four strings into one int, starting from 0 and visiting valueText,
            /// propertyKind, propertyName and finally objectKey. Each step computes num = K + (h +
            /// ((num &lt;&lt; 6) + (num &gt;&gt; 2))), where K is the fixed constant and h is the
            /// string's own hash, or 0 for null. The shift terms make the result depend on the
            /// position of each field. The comparer argument is not used for the strings.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                if (this != null)
                {
                    int num = 0;
                    // First step: with num still 0 both shift terms are 0, so num becomes K +
                    // h(valueText). For a null valueText that is exactly K.
                    int num2 = -1640531527;
                    string text = this.valueText;
                    int num3;
                    if (text == null)
                    {
                        num3 = 0;
                    }
                    else
                    {
                        // On .NET Core and later, string hashes are randomized per process, so on
                        // those runtimes this value is only meaningful within one run and must not
                        // be stored in the dump.
                        num3 = text.GetHashCode();
                    }
                    num = num2 + (num3 + ((num << 6) + (num >> 2)));
                    int num4 = -1640531527;
                    text = this.propertyKind;
                    int num5;
                    if (text == null)
                    {
                        num5 = 0;
                    }
                    else
                    {
                        num5 = text.GetHashCode();
                    }
                    num = num4 + (num5 + ((num << 6) + (num >> 2)));
                    int num6 = -1640531527;
                    text = this.propertyName;
                    int num7;
                    if (text == null)
                    {
                        num7 = 0;
                    }
                    else
                    {
                        num7 = text.GetHashCode();
                    }
                    num = num6 + (num7 + ((num << 6) + (num >> 2)));
                    int num8 = -1640531527;
                    text = this.objectKey;
                    int num9;
                    if (text == null)
                    {
                        num9 = 0;
                    }
                    else
                    {
                        num9 = text.GetHashCode();
                    }
                    // objectKey is mixed last, so it passes through only one shift step and has
                    // the most direct effect on the final value.
                    num = num8 + (num9 + ((num << 6) + (num >> 2)));
                    return num;
                }
                return 0;
            }

            /// <summary>
            /// Passes F#'s generic equality comparer only to satisfy the structural overload.
            /// Because that overload ignores its comparer, the value equals GetHashCode(comp) for
            /// any comparer. Records that are equal under Equals get equal hashes, since both use
            /// exactly the four strings.
            /// </summary>
            public sealed override int GetHashCode()
            {
                return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// Field-by-field ordinal equality in ordering-key order that stops at the first
            /// mismatch. The comparer is ignored, and a null argument gives false.
            /// </summary>
            public bool Equals(ObjectPropertyRecord obj, IEqualityComparer comp)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        if (string.Equals(this.objectKey, obj.objectKey))
                        {
                            if (string.Equals(this.propertyName, obj.propertyName))
                            {
                                if (string.Equals(this.propertyKind, obj.propertyKind))
                                {
                                    return string.Equals(this.valueText, obj.valueText);
                                }
                                return false;
                            }
                            return false;
                        }
                        return false;
                    }
                    return false;
                }
                return !(obj != null);
            }

            /// <summary>
            /// Any argument that is not an ObjectPropertyRecord, including null, is unequal.
            /// Otherwise the check goes to the typed structural overload.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp)
            {
                ObjectPropertyRecord objectPropertyRecord = this;
                ObjectPropertyRecord objectPropertyRecord2 = obj as ObjectPropertyRecord;
                if (objectPropertyRecord2 != null)
                {
                    return objectPropertyRecord.Equals(objectPropertyRecord2, comp);
                }
                return false;
            }

            /// <summary>
            /// Runs the same four ordinal string checks as the structural overload. Both Equals
            /// paths, CompareTo returning 0 and matching hashes therefore agree for every pair of
            /// records.
            /// </summary>
            public bool Equals(ObjectPropertyRecord obj)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        if (string.Equals(this.objectKey, obj.objectKey))
                        {
                            if (string.Equals(this.propertyName, obj.propertyName))
                            {
                                if (string.Equals(this.propertyKind, obj.propertyKind))
                                {
                                    return string.Equals(this.valueText, obj.valueText);
                                }
                                return false;
                            }
                            return false;
                        }
                        return false;
                    }
                    return false;
                }
                return !(obj != null);
            }

            /// <summary>
            /// Overridden together with GetHashCode so records behave as value keys in dictionaries
            /// and hash sets. A null or foreign argument returns false instead of throwing.
            /// </summary>
            public sealed override bool Equals(object obj)
            {
                ObjectPropertyRecord objectPropertyRecord = obj as ObjectPropertyRecord;
                if (objectPropertyRecord != null)
                {
                    return this.Equals(objectPropertyRecord);
                }
                return false;
            }
        }

        /// <summary>
        /// Immutable row describing one field of an object: its name, numeric index, type text,
        /// field class, obsolete state and flattened property text. Ordering puts fieldName ahead
        /// of fieldIndex, so within one object fields come out in ordinal name order rather than by
        /// index. For example, Amount with index 5 precedes No. with index 1. Equality and hashing
        /// cover all seven values.
        /// </summary>
        [Serializable]
        public sealed class ObjectFieldDetailRecord : IEquatable<ObjectFieldDetailRecord>, IStructuralEquatable, IComparable<ObjectFieldDetailRecord>, IComparable, IStructuralComparable
        {
            /// <summary>
            /// First ordering key, shared in meaning with the other record types so rows of one
            /// object group together.
            /// </summary>
            internal readonly string objectKey;

            internal readonly string fieldName;

            /// <summary>
            /// Compared numerically, and only as a tie-breaker once objectKey and fieldName already
            /// match.
            /// </summary>
            internal readonly int fieldIndex;

            /// <summary>
            /// Type text, compared ordinally after the index.
            /// </summary>
            internal readonly string typeText;

            /// <summary>
            /// Compared ordinally after typeText when the earlier keys tie.
            /// </summary>
            internal readonly string fieldClass;

            /// <summary>
            /// Compared ordinally after fieldClass.
            /// </summary>
            internal readonly string obsoleteState;

            /// <summary>
            /// Final tie-breaker in the ordering. Because the whole property list is one string,
            /// two property lists that render to the same text compare equal.
            /// </summary>
            internal readonly string propertiesText;

            /// <summary>
            /// Serialized positions 0 to 6 follow the attribute order, keeping the JSON column
            /// sequence fixed: objectKey, fieldName, fieldIndex, typeText, fieldClass,
            /// obsoleteState, propertiesText.
            /// </summary>
            [JsonPropertyName("objectKey")]
            [JsonPropertyOrder(0)]
            public string ObjectKey
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.objectKey;
                }
            }

            [JsonPropertyName("fieldName")]
            [JsonPropertyOrder(1)]
            public string FieldName
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.fieldName;
                }
            }

            /// <summary>
            /// Serialized as a JSON number, not as text, because the property type is int.
            /// </summary>
            [JsonPropertyName("fieldIndex")]
            [JsonPropertyOrder(2)]
            public int FieldIndex
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.fieldIndex;
                }
            }

            [JsonPropertyName("typeText")]
            [JsonPropertyOrder(3)]
            public string TypeText
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.typeText;
                }
            }

            [JsonPropertyName("fieldClass")]
            [JsonPropertyOrder(4)]
            public string FieldClass
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.fieldClass;
                }
            }

            [JsonPropertyName("obsoleteState")]
            [JsonPropertyOrder(5)]
            public string ObsoleteState
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.obsoleteState;
                }
            }

            [JsonPropertyName("propertiesText")]
            [JsonPropertyOrder(6)]
            public string PropertiesText
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.propertiesText;
                }
            }
        
            /// <summary>
            /// Stores all seven values unchanged, with no validation, so a negative index or null
            /// strings are accepted. DynamicDependency keeps the fields and properties alive under
            /// trimming for reflection-based JSON.
            /// </summary>
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ObjectFieldDetailRecord))]
            public ObjectFieldDetailRecord(string objectKey, string fieldName, int fieldIndex, string typeText, string fieldClass, string obsoleteState, string propertiesText)
            {
                this.objectKey = objectKey;
                this.fieldName = fieldName;
                this.fieldIndex = fieldIndex;
                this.typeText = typeText;
                this.fieldClass = fieldClass;
                this.obsoleteState = obsoleteState;
                this.propertiesText = propertiesText;
            }
        
            /// <summary>
            /// FieldIndex is interpolated with the current culture's integer formatting, unlike the
            /// invariant formatting used by the text helpers below.
            /// </summary>
            public override string ToString()
            {
                return $"ObjectFieldDetailRecord {{ ObjectKey = {this.ObjectKey}, FieldName = {this.FieldName}, FieldIndex = {this.FieldIndex}, TypeText = {this.TypeText}, FieldClass = {this.FieldClass}, ObsoleteState = {this.ObsoleteState}, PropertiesText = {this.PropertiesText} }}";
            }

            /// <summary>
            /// Compares objectKey and then fieldName here, and hands the remaining keys to
            /// CompareFieldRecords: fieldIndex, typeText, fieldClass, obsoleteState and
            /// propertiesText. Splitting the chain does not change the result, because the first
            /// non-zero step decides. A null argument yields 1, so nulls sort first.
            /// </summary>
            public int CompareTo(ObjectFieldDetailRecord obj)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        int num = string.CompareOrdinal(this.objectKey, obj.objectKey);
                        if (num < 0)
                        {
                            return num;
                        }
                        if (num > 0)
                        {
                            return num;
                        }
                        int num2 = string.CompareOrdinal(this.fieldName, obj.fieldName);
                        if (num2 < 0)
                        {
                            return num2;
                        }
                        if (num2 > 0)
                        {
                            return num2;
                        }
                        // Only reached when both string keys tie, for example two rows for field
                        // Amount of the same object whose indices then decide.
                        return CompareFieldRecords(this, obj, null);
                    }
                    return 1;
                }
                if (obj != null)
                {
                    return -1;
                }
                return 0;
            }

            /// <summary>
            /// The hard cast throws for a non-null object of another type; a null argument gives 1.
            /// </summary>
            public int CompareTo(object obj)
            {
                return this.CompareTo((ObjectFieldDetailRecord) obj);
            }

            /// <summary>
            /// Same ordering as the typed overload, but the tail goes through
            /// CompareFieldRecordsOrdinal, which walks the identical key sequence. The comparer is
            /// not used.
            /// </summary>
            public int CompareTo(object obj, IComparer comp)
            {
                ObjectFieldDetailRecord other = (ObjectFieldDetailRecord) obj;
                if (this != null)
                {
                    if (other != null)
                    {
                        int num = string.CompareOrdinal(this.objectKey, other.objectKey);
                        if (num < 0)
                        {
                            return num;
                        }
                        if (num > 0)
                        {
                            return num;
                        }
                        int num2 = string.CompareOrdinal(this.fieldName, other.fieldName);
                        if (num2 < 0)
                        {
                            return num2;
                        }
                        if (num2 > 0)
                        {
                            return num2;
                        }
                        return CompareFieldRecordsOrdinal(this, other, null);
                    }
                    return 1;
                }
                if (other != null)
                {
                    return -1;
                }
                return 0;
            }

            /// <summary>
            /// Delegates to HashFieldRecord, which mixes all seven values including the integer
            /// fieldIndex. The comparer is not passed on.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                if (this != null)
                {
                    return HashFieldRecord(this, null);
                }
                return 0;
            }

            /// <summary>
            /// Same value as the structural overload for any comparer, because that overload does
            /// not use it.
            /// </summary>
            public sealed override int GetHashCode()
            {
                return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// Checks the seven values in declaration order, using ordinal string equality and
            /// integer equality for fieldIndex, and returns false at the first mismatch. It agrees
            /// with CompareTo returning 0 because both inspect exactly the same values.
            /// </summary>
            public bool Equals(ObjectFieldDetailRecord obj, IEqualityComparer comp)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        if (string.Equals(this.objectKey, obj.objectKey))
                        {
                            if (string.Equals(this.fieldName, obj.fieldName))
                            {
                                if (this.fieldIndex == obj.fieldIndex)
                                {
                                    if (string.Equals(this.typeText, obj.typeText))
                                    {
                                        if (string.Equals(this.fieldClass, obj.fieldClass))
                                        {
                                            if (string.Equals(this.obsoleteState, obj.obsoleteState))
                                            {
                                                return string.Equals(this.propertiesText, obj.propertiesText);
                                            }
                                            return false;
                                        }
                                        return false;
                                    }
                                    return false;
                                }
                                return false;
                            }
                            return false;
                        }
                        return false;
                    }
                    return false;
                }
                return !(obj != null);
            }

            /// <summary>
            /// Returns false for null or for any other type, otherwise defers to the typed
            /// structural check.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp)
            {
                ObjectFieldDetailRecord objectFieldDetailRecord = this;
                ObjectFieldDetailRecord objectFieldDetailRecord2 = obj as ObjectFieldDetailRecord;
                if (objectFieldDetailRecord2 != null)
                {
                    return objectFieldDetailRecord.Equals(objectFieldDetailRecord2, comp);
                }
                return false;
            }

            /// <summary>
            /// Same seven checks as the structural overload, so both Equals paths give the same
            /// answer for any pair.
            /// </summary>
            public bool Equals(ObjectFieldDetailRecord obj)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        if (string.Equals(this.objectKey, obj.objectKey))
                        {
                            if (string.Equals(this.fieldName, obj.fieldName))
                            {
                                if (this.fieldIndex == obj.fieldIndex)
                                {
                                    if (string.Equals(this.typeText, obj.typeText))
                                    {
                                        if (string.Equals(this.fieldClass, obj.fieldClass))
                                        {
                                            if (string.Equals(this.obsoleteState, obj.obsoleteState))
                                            {
                                                return string.Equals(this.propertiesText, obj.propertiesText);
                                            }
                                            return false;
                                        }
                                        return false;
                                    }
                                    return false;
                                }
                                return false;
                            }
                            return false;
                        }
                        return false;
                    }
                    return false;
                }
                return !(obj != null);
            }

            /// <summary>
            /// Safe against null and foreign types; it returns false rather than throwing, matching
            /// the GetHashCode override.
            /// </summary>
            public sealed override bool Equals(object obj)
            {
                ObjectFieldDetailRecord objectFieldDetailRecord = obj as ObjectFieldDetailRecord;
                if (objectFieldDetailRecord != null)
                {
                    return this.Equals(objectFieldDetailRecord);
                }
                return false;
            }
        }

        /// <summary>
        /// Immutable row for one procedure of an object. It holds the name, overload ordinal, scope
        /// text, rendered parameter list, return type text and annotation text, plus three flags.
        /// Ordering goes objectKey, procedureName, overloadOrdinal, scope, parametersText,
        /// returnTypeText, annotationsText, then the three flags with false before true. Equality
        /// and hashing cover all ten values.
        /// </summary>
        [Serializable]
        public sealed class ProcedureSignatureRecord : IEquatable<ProcedureSignatureRecord>, IStructuralEquatable, IComparable<ProcedureSignatureRecord>, IComparable, IStructuralComparable
        {
            /// <summary>
            /// First ordering key, compared directly in CompareTo before delegation to the body
            /// comparer.
            /// </summary>
            internal readonly string objectKey;

            internal readonly string procedureName;

            /// <summary>
            /// Numeric tie-breaker between procedures that share a name. It is compared with a sign
            /// expression instead of subtraction, so large values cannot overflow.
            /// </summary>
            internal readonly int overloadOrdinal;

            /// <summary>
            /// Scope text, compared ordinally; scopeText produces values such as Local or Global in
            /// this form.
            /// </summary>
            internal readonly string scope;

            /// <summary>
            /// Whole parameter list as one string, compared ordinally, so it decides between
            /// overloads only when name, ordinal and scope tie.
            /// </summary>
            internal readonly string parametersText;

            /// <summary>
            /// Backing field exposed as ReturnTypeText and serialized under the name
            /// returnTypeText.
            /// </summary>
            internal readonly string returnTypeText2;

            /// <summary>
            /// Backing field exposed as AnnotationsText and serialized under the name
            /// annotationsText.
            /// </summary>
            internal readonly string annotationsText2;

            /// <summary>
            /// Compared as 0 or 1, so an unset flag sorts before a set one when all earlier keys
            /// tie.
            /// </summary>
            internal readonly bool isEventPublisher;

            /// <summary>
            /// Second flag in the ordering, checked only when isEventPublisher ties.
            /// </summary>
            internal readonly bool isEventSubscriber;

            /// <summary>
            /// Last ordering key of all. It is also the first value mixed into HashSignature.
            /// </summary>
            internal readonly bool hasDefaultImplementation;

            [JsonPropertyName("objectKey")]
            [JsonPropertyOrder(0)]
            public string ObjectKey
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.objectKey;
                }
            }

            [JsonPropertyName("procedureName")]
            [JsonPropertyOrder(1)]
            public string ProcedureName
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.procedureName;
                }
            }

            [JsonPropertyName("overloadOrdinal")]
            [JsonPropertyOrder(2)]
            public int OverloadOrdinal
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.overloadOrdinal;
                }
            }

            [JsonPropertyName("scope")]
            [JsonPropertyOrder(3)]
            public string Scope
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.scope;
                }
            }

            [JsonPropertyName("parametersText")]
            [JsonPropertyOrder(4)]
            public string ParametersText
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.parametersText;
                }
            }

            /// <summary>
            /// The JSON name here differs from the backing field name; the constructor parameter
            /// carries the JSON name.
            /// </summary>
            [JsonPropertyName("returnTypeText")]
            [JsonPropertyOrder(5)]
            public string ReturnTypeText
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.returnTypeText2;
                }
            }

            [JsonPropertyName("annotationsText")]
            [JsonPropertyOrder(6)]
            public string AnnotationsText
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.annotationsText2;
                }
            }

            [JsonPropertyName("isEventPublisher")]
            [JsonPropertyOrder(7)]
            public bool IsEventPublisher
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.isEventPublisher;
                }
            }

            [JsonPropertyName("isEventSubscriber")]
            [JsonPropertyOrder(8)]
            public bool IsEventSubscriber
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.isEventSubscriber;
                }
            }

            [JsonPropertyName("hasDefaultImplementation")]
            [JsonPropertyOrder(9)]
            public bool HasDefaultImplementation
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.hasDefaultImplementation;
                }
            }
        
            /// <summary>
            /// Stores all ten values unchanged. The returnTypeText and annotationsText parameters
            /// land in returnTypeText2 and annotationsText2.
            /// </summary>
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ProcedureSignatureRecord))]
            public ProcedureSignatureRecord(string objectKey, string procedureName, int overloadOrdinal, string scope, string parametersText, string returnTypeText, string annotationsText, bool isEventPublisher, bool isEventSubscriber, bool hasDefaultImplementation)
            {
                this.objectKey = objectKey;
                this.procedureName = procedureName;
                this.overloadOrdinal = overloadOrdinal;
                this.scope = scope;
                this.parametersText = parametersText;
                this.returnTypeText2 = returnTypeText;
                this.annotationsText2 = annotationsText;
                this.isEventPublisher = isEventPublisher;
                this.isEventSubscriber = isEventSubscriber;
                this.hasDefaultImplementation = hasDefaultImplementation;
            }
        
            public override string ToString()
            {
                // Booleans interpolate as True or False here, unlike the lowercase words
                // propertyKindAndText writes.
                return $"ProcedureSignatureRecord {{ ObjectKey = {this.ObjectKey}, ProcedureName = {this.ProcedureName}, OverloadOrdinal = {this.OverloadOrdinal}, Scope = {this.Scope}, ParametersText = {this.ParametersText}, ReturnTypeText = {this.ReturnTypeText}, AnnotationsText = {this.AnnotationsText}, IsEventPublisher = {this.IsEventPublisher}, IsEventSubscriber = {this.IsEventSubscriber}, HasDefaultImplementation = {this.HasDefaultImplementation} }}";
            }

            /// <summary>
            /// Checks objectKey here and delegates the other nine keys to CompareSignatureBody,
            /// which passes the last five to CompareSignatureTail. For example, two overloads named
            /// Post with ordinals 1 and 2 in the same object tie on key and name, and ordinal 1
            /// sorts first. A null argument yields 1.
            /// </summary>
            public int CompareTo(ProcedureSignatureRecord obj)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        int num = string.CompareOrdinal(this.objectKey, obj.objectKey);
                        if (num < 0)
                        {
                            return num;
                        }
                        if (num > 0)
                        {
                            return num;
                        }
                        return CompareSignatureBody(this, obj, null);
                    }
                    return 1;
                }
                if (obj != null)
                {
                    return -1;
                }
                return 0;
            }

            /// <summary>
            /// The hard cast throws for a non-null foreign object; a null argument yields 1.
            /// </summary>
            public int CompareTo(object obj)
            {
                return this.CompareTo((ProcedureSignatureRecord) obj);
            }

            /// <summary>
            /// Returns a negative objectKey difference straight away. A zero or positive one goes
            /// into CompareSignatureBodyAfter, which returns it if positive and otherwise walks the
            /// remaining keys. The net order equals the typed overload, and the comparer is not
            /// consulted.
            /// </summary>
            public int CompareTo(object obj, IComparer comp)
            {
                ProcedureSignatureRecord procedureSignatureRecord = (ProcedureSignatureRecord) obj;
                if (this != null)
                {
                    if (procedureSignatureRecord != null)
                    {
                        int num = string.CompareOrdinal(this.objectKey, procedureSignatureRecord.objectKey);
                        if (num < 0)
                        {
                            return num;
                        }
                        return CompareSignatureBodyAfter(this, procedureSignatureRecord, num, null);
                    }
                    return 1;
                }
                if (procedureSignatureRecord != null)
                {
                    return -1;
                }
                return 0;
            }

            /// <summary>
            /// Delegates to HashSignature, which mixes every field, with the flags counted as 0 or
            /// 1. The comparer is not passed on.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                if (this != null)
                {
                    return HashSignature(this, null);
                }
                return 0;
            }

            public sealed override int GetHashCode()
            {
                return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// Compares objectKey here and lets EqualSignatureTail check the other nine values. The
            /// combined result matches EqualSignatures, which the typed Equals uses.
            /// </summary>
            public bool Equals(ProcedureSignatureRecord obj, IEqualityComparer comp)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        if (string.Equals(this.objectKey, obj.objectKey))
                        {
                            return EqualSignatureTail(this, obj, null);
                        }
                        return false;
                    }
                    return false;
                }
                return !(obj != null);
            }

            /// <summary>
            /// Null or a different type gives false, otherwise the typed structural check decides.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp)
            {
                ProcedureSignatureRecord procedureSignatureRecord = this;
                ProcedureSignatureRecord procedureSignatureRecord2 = obj as ProcedureSignatureRecord;
                if (procedureSignatureRecord2 != null)
                {
                    return procedureSignatureRecord.Equals(procedureSignatureRecord2, comp);
                }
                return false;
            }

            /// <summary>
            /// EqualSignatures runs all ten checks in one chain. A null argument gives false.
            /// </summary>
            public bool Equals(ProcedureSignatureRecord obj)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        return EqualSignatures(this, obj, null);
                    }
                    return false;
                }
                return !(obj != null);
            }

            /// <summary>
            /// Returns false rather than throwing for null or foreign objects, in step with the
            /// GetHashCode override.
            /// </summary>
            public sealed override bool Equals(object obj)
            {
                ProcedureSignatureRecord procedureSignatureRecord = obj as ProcedureSignatureRecord;
                if (procedureSignatureRecord != null)
                {
                    return this.Equals(procedureSignatureRecord);
                }
                return false;
            }
        }

        /// <summary>
        /// Immutable row for a general member of an object, keyed by member kind and name, with an
        /// optional ordinal, a sub-kind, type text, source text and property text. It has equality
        /// and hashing but no IComparable. addRow pairs each instance with a string key array whose
        /// padded ordinal lets ordinal string comparison follow numeric order.
        /// </summary>
        [Serializable]
        public sealed class ObjectMemberDetailRecord : IEquatable<ObjectMemberDetailRecord>, IStructuralEquatable
        {
            internal readonly string objectKey;

            internal readonly string memberKind;

            internal readonly string memberName;

            /// <summary>
            /// Nullable. Equality treats two nulls as equal and a null as different from any
            /// number. Hashing passes the boxed value through the F# generic hash.
            /// </summary>
            internal readonly int? ordinal;

            /// <summary>
            /// Compared ordinally after the ordinal in Equals.
            /// </summary>
            internal readonly string subKind;

            internal readonly string typeText;

            /// <summary>
            /// Source text stored as one string; it takes part in equality and hashing like the
            /// other strings.
            /// </summary>
            internal readonly string sourceText;

            internal readonly string propertiesText;

            [JsonPropertyName("objectKey")]
            [JsonPropertyOrder(0)]
            public string ObjectKey
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.objectKey;
                }
            }

            [JsonPropertyName("memberKind")]
            [JsonPropertyOrder(1)]
            public string MemberKind
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.memberKind;
                }
            }

            [JsonPropertyName("memberName")]
            [JsonPropertyOrder(2)]
            public string MemberName
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.memberName;
                }
            }

            /// <summary>
            /// Serialized as a JSON number, or as null when the member has no ordinal.
            /// </summary>
            [JsonPropertyName("ordinal")]
            [JsonPropertyOrder(3)]
            public int? Ordinal
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.ordinal;
                }
            }

            [JsonPropertyName("subKind")]
            [JsonPropertyOrder(4)]
            public string SubKind
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.subKind;
                }
            }

            [JsonPropertyName("typeText")]
            [JsonPropertyOrder(5)]
            public string TypeText
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.typeText;
                }
            }

            [JsonPropertyName("sourceText")]
            [JsonPropertyOrder(6)]
            public string SourceText
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.sourceText;
                }
            }

            [JsonPropertyName("propertiesText")]
            [JsonPropertyOrder(7)]
            public string PropertiesText
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.propertiesText;
                }
            }
        
            /// <summary>
            /// Stores all eight values without validation. DynamicDependency keeps members visible
            /// to reflection-based JSON under trimming.
            /// </summary>
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ObjectMemberDetailRecord))]
            public ObjectMemberDetailRecord(string objectKey, string memberKind, string memberName, int? ordinal, string subKind, string typeText, string sourceText, string propertiesText)
            {
                this.objectKey = objectKey;
                this.memberKind = memberKind;
                this.memberName = memberName;
                this.ordinal = ordinal;
                this.subKind = subKind;
                this.typeText = typeText;
                this.sourceText = sourceText;
                this.propertiesText = propertiesText;
            }
        
            /// <summary>
            /// A null Ordinal interpolates as an empty slot between the equals sign and the comma.
            /// </summary>
            public override string ToString()
            {
                return $"ObjectMemberDetailRecord {{ ObjectKey = {this.ObjectKey}, MemberKind = {this.MemberKind}, MemberName = {this.MemberName}, Ordinal = {this.Ordinal}, SubKind = {this.SubKind}, TypeText = {this.TypeText}, SourceText = {this.SourceText}, PropertiesText = {this.PropertiesText} }}";
            }

            /// <summary>
            /// Unlike the other record types, this overload passes the comparer on.
            /// HashMemberRecord uses it only for the nullable ordinal; the strings still use their
            /// own hash.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                if (this != null)
                {
                    return HashMemberRecord(comp, this, null);
                }
                return 0;
            }

            /// <summary>
            /// Uses F#'s generic equality comparer, so the ordinal term is hashed with F#'s default
            /// structural rules.
            /// </summary>
            public sealed override int GetHashCode()
            {
                return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            /// <summary>
            /// Delegates to EqualMemberRecords with the comparer, which returns false when the
            /// argument is null.
            /// </summary>
            public bool Equals(ObjectMemberDetailRecord obj, IEqualityComparer comp)
            {
                if (this != null)
                {
                    return EqualMemberRecords(this, obj, comp, null);
                }
                return !(obj != null);
            }

            /// <summary>
            /// Null or a different type yields false, otherwise the comparer-aware typed check
            /// decides.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp)
            {
                ObjectMemberDetailRecord objectMemberDetailRecord = this;
                ObjectMemberDetailRecord objectMemberDetailRecord2 = obj as ObjectMemberDetailRecord;
                if (objectMemberDetailRecord2 != null)
                {
                    return objectMemberDetailRecord.Equals(objectMemberDetailRecord2, comp);
                }
                return false;
            }

            /// <summary>
            /// Compares the eight values in declaration order. The ordinal goes through F# ER
            /// generic equality, which for int? values means null equals null and otherwise
            /// compares the numbers.
            /// </summary>
            public bool Equals(ObjectMemberDetailRecord obj)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        if (string.Equals(this.objectKey, obj.objectKey))
                        {
                            if (string.Equals(this.memberKind, obj.memberKind))
                            {
                                if (string.Equals(this.memberName, obj.memberName))
                                {
                                    // The only non-string check in this chain. It uses F# generic
                                    // equality because the value is nullable.
                                    if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(this.ordinal, obj.ordinal))
                                    {
                                        if (string.Equals(this.subKind, obj.subKind))
                                        {
                                            if (string.Equals(this.typeText, obj.typeText))
                                            {
                                                if (string.Equals(this.sourceText, obj.sourceText))
                                                {
                                                    return string.Equals(this.propertiesText, obj.propertiesText);
                                                }
                                                return false;
                                            }
                                            return false;
                                        }
                                        return false;
                                    }
                                    return false;
                                }
                                return false;
                            }
                            return false;
                        }
                        return false;
                    }
                    return false;
                }
                return !(obj != null);
            }

            /// <summary>
            /// Keeps Equals and GetHashCode consistent for use as dictionary keys, and returns
            /// false for null or foreign objects.
            /// </summary>
            public sealed override bool Equals(object obj)
            {
                ObjectMemberDetailRecord objectMemberDetailRecord = obj as ObjectMemberDetailRecord;
                if (objectMemberDetailRecord != null)
                {
                    return this.Equals(objectMemberDetailRecord);
                }
                return false;
            }
        }

        /// <summary>
        /// Renders a TypeDefinition as text by switching on its union tag. Most tags map to a fixed
        /// name. Parameterized ones add their data, such as Code[20], Text or Text[50],
        /// SecretText[n], Record X, or Record X temporary. Composite types recurse: a dictionary
        /// with a Code[20] key and Integer value gives Dictionary[Code[20], Integer], and an array
        /// with dimensions 2 and 3 of Integer gives Array[2,3] of Integer. Numbers use the
        /// invariant culture so output does not shift with machine locale.
        /// </summary>
        public static string typeDefText(TypeDefinition td)
        {
            // Each cast below assumes the tag matches the subtype; a tag paired with the wrong
            // case would throw InvalidCastException at the cast.
            switch (td.Tag)
            {
                case 0:
                    return "Action";
                case 1:
                    return "Blob";
                case 2:
                    return "Date";
                case 3:
                    return "Time";
                case 4:
                    return "Integer";
                case 5:
                    return "Boolean";
                case 6:
                    return "DateTime";
                case 7:
                    return "Decimal";
                case 8:
                    return "Byte";
                case 9:
                    return "RecordRef";
                case 10:
                    return "Guid";
                case 11:
                    return "Dialog";
                case 12:
                    return "ExecutionMode";
                case 13:
                    return "Char";
                case 14:
                    return "DateFormula";
                case 15:
                    {
                        // Each option member is an optional identifier, and a missing one becomes
                        // an empty name. Members A, missing and C therefore render as Option [A, ,
                        // C].
                        var options = ((TypeDefinition.TypeOption) td).Item1;
                        var names = ListModule.Map<FSharpOption<Identifier>, string>(OptionIdentifierNameSelector.OptionIdentifierNameInstance, options);
                        return string.Concat("Option [", StringModule.Concat(", ", names), "]");
                    }
                case 16:
                    return "TableFilter";
                case 17:
                    return "TransactionType";
                case 18:
                    return "ClientType";
                case 19:
                    return "Variant";
                case 20:
                    return "InStream";
                case 21:
                    return "OutStream";
                case 22:
                    return "FieldRef";
                case 23:
                    return "KeyRef";
                case 24:
                    return "File";
                case 25:
                    return "RecordId";
                case 26:
                    return "BigInteger";
                case 27:
                    return "Duration";
                case 28:
                    return "BigText";
                case 29:
                    return "FilterPageBuilder";
                case 30:
                    return "TextEncoding";
                case 31:
                    return "TableConnectionType";
                case 32:
                    return "ReportFormat";
                case 33:
                    {
                        var length = ((TypeDefinition.TypeCode) td).Item1;
                        // Invariant formatting keeps the length as plain digits, so length 20
                        // gives Code[20].
                        return string.Concat("Code[", length.ToString(CultureInfo.InvariantCulture), "]");
                    }
                case 34:
                    {
                        var textType = (TypeDefinition.TypeText) td;
                        // A missing length (F# None, seen here as null) gives bare Text. Otherwise
                        // the length is appended, for example Text[100].
                        if (textType.Item1 == null)
                        {
                            return "Text";
                        }
                        var length = textType.Item1.Value;
                        return string.Concat("Text[", length.ToString(CultureInfo.InvariantCulture), "]");
                    }
                case 35:
                    {
                        var secretType = (TypeDefinition.TypeSecretText) td;
                        // Same rule as Text with the test written the other way round:
                        // SecretText[n] when a length is present, plain SecretText otherwise.
                        if (secretType.Item1 != null)
                        {
                            var length = secretType.Item1.Value;
                            return string.Concat("SecretText[", length.ToString(CultureInfo.InvariantCulture), "]");
                        }
                        return "SecretText";
                    }
                case 36:
                    {
                        var reference = ((TypeDefinition.TypeRecord) td).Item1;
                        // References print through their DebuggerDisplay text, so the dump shows
                        // whatever that property yields for the referenced name.
                        return string.Concat("Record ", reference.DebuggerDisplay);
                    }
                case 37:
                    {
                        var reference = ((TypeDefinition.TypeTemporaryRecord) td).Item1;
                        // Temporary records reuse the Record prefix and add a trailing temporary
                        // marker, so they compare apart from the plain form of the same table.
                        return string.Concat("Record ", reference.DebuggerDisplay, " temporary");
                    }
                case 38:
                    {
                        var reference = ((TypeDefinition.TypeCodeunit) td).Item1;
                        return string.Concat("Codeunit ", reference.DebuggerDisplay);
                    }
                case 39:
                    {
                        var reference = ((TypeDefinition.TypeInterface) td).Item1;
                        return string.Concat("Interface ", reference.DebuggerDisplay);
                    }
                case 40:
                    {
                        var reference = ((TypeDefinition.TypeControlAddIn) td).Item1;
                        return string.Concat("ControlAddIn ", reference.DebuggerDisplay);
                    }
                case 41:
                    {
                        var reference = ((TypeDefinition.TypePage) td).Item1;
                        return string.Concat("Page ", reference.DebuggerDisplay);
                    }
                case 42:
                    {
                        var reference = ((TypeDefinition.TypeTestPage) td).Item1;
                        return string.Concat("TestPage ", reference.DebuggerDisplay);
                    }
                case 43:
                    {
                        var reference = ((TypeDefinition.TypeTestRequestPage) td).Item1;
                        return string.Concat("TestRequestPage ", reference.DebuggerDisplay);
                    }
                case 44:
                    return "TestPermissions";
                case 45:
                    return "Notification";
                case 46:
                    return "NotificationScope";
                case 47:
                    return "Media";
                case 48:
                    return "MediaSet";
                case 49:
                    return "SessionSettings";
                case 50:
                    return "DataClassification";
                case 51:
                    return "Verbosity";
                case 52:
                    {
                        var reference = ((TypeDefinition.TypeReport) td).Item1;
                        return string.Concat("Report ", reference.DebuggerDisplay);
                    }
                case 53:
                    {
                        var reference = ((TypeDefinition.TypeXMLport) td).Item1;
                        // The keyword written is XmlPort, with this casing, for the XMLport
                        // subtype.
                        return string.Concat("XmlPort ", reference.DebuggerDisplay);
                    }
                case 54:
                    {
                        var reference = ((TypeDefinition.TypeQuery) td).Item1;
                        return string.Concat("Query ", reference.DebuggerDisplay);
                    }
                case 55:
                    {
                        var name = ((TypeDefinition.TypeDotNet) td).Item1;
                        // DotNet types also print through the name's DebuggerDisplay text.
                        return string.Concat("DotNet ", name.DebuggerDisplay);
                    }
                case 56:
                    {
                        var arrayType = (TypeDefinition.TypeArray) td;
                        var elementType = arrayType.Item2;
                        var dimensions = arrayType.Item1;
                        var fmt = "Array[";
                        // Dimensions join with a comma and no space, then the element type
                        // recurses. Dimensions 2 and 3 over Integer give Array[2,3] of Integer,
                        // and nested arrays render recursively the same way.
                        var mapped = ListModule.Map<int, string>(IntegerTextConverter.IntegerTextInstance, dimensions);
                        return string.Concat(fmt, StringModule.Concat(",", mapped), "] of ", typeDefText(elementType));
                    }
                case 57:
                    {
                        var reference = ((TypeDefinition.TypeEnum) td).Item1;
                        return string.Concat("Enum ", reference.DebuggerDisplay);
                    }
                case 58:
                    {
                        var texts = ((TypeDefinition.TypeTextConst) td).Item1;
                        // Each entry renders as name=text through IdentifierAssignmentFormatter,
                        // where a missing name leaves the left side empty. Entries join with a
                        // semicolon and space inside braces, for example TextConst {A=one; B=two}.
                        var parts = ListModule.Map<IdentifierEqualsString, string>(IdentifierAssignmentFormatter.IdentifierAssignmentInstance, texts);
                        return string.Concat("TextConst {", StringModule.Concat("; ", parts), "}");
                    }
                case 59:
                    {
                        var text = ((TypeDefinition.TypeSimpleUnspecified) td).Item1;
                        // The raw text is appended after one space with no quoting.
                        return string.Concat("SimpleUnspecified ", text);
                    }
                case 60:
                    {
                        var dictionaryType = (TypeDefinition.TypeDictionary) td;
                        var valueType = dictionaryType.Item2;
                        var keyType = dictionaryType.Item1;
                        // Both sides recurse, so nested dictionaries, lists and arrays render
                        // fully, separated by a comma and space inside brackets.
                        return string.Concat(new string[] {"Dictionary[", typeDefText(keyType), ", ", typeDefText(valueType), "]"});
                    }
                case 61:
                    {
                        var elementType = ((TypeDefinition.TypeList) td).Item1;
                        // The element type recurses; a list of Code[20] becomes List of Code[20].
                        return string.Concat("List of ", typeDefText(elementType));
                    }
                case 62:
                    {
                        var label = ((TypeDefinition.TypeLabel) td).Item1;
                        // The label text is wrapped in double quotes without escaping, so an
                        // embedded quote is copied as is.
                        return string.Concat("Label \"", label, "\"");
                    }
                case 63:
                    return "XmlAttribute";
                case 64:
                    return "XmlAttributeCollection";
                case 65:
                    return "XmlCData";
                case 66:
                    return "XmlComment";
                case 67:
                    return "XmlDeclaration";
                case 68:
                    return "XmlDocument";
                case 69:
                    return "XmlDocumentType";
                case 70:
                    return "XmlElement";
                case 71:
                    return "XmlNamespaceManager";
                case 72:
                    return "XmlNameTable";
                case 73:
                    return "XmlNode";
                case 74:
                    return "XmlNodeList";
                case 75:
                    return "XmlProcessingInstruction";
                case 76:
                    return "XmlReadOptions";
                case 77:
                    return "XmlText";
                case 78:
                    return "XmlWriteOptions";
                case 79:
                    return "JsonArray";
                case 80:
                    return "JsonObject";
                case 81:
                    return "JsonToken";
                case 82:
                    return "JsonValue";
                case 83:
                    return "HttpHeaders";
                case 84:
                    return "HttpRequestType";
                case 85:
                    return "HttpRequestMessage";
                case 86:
                    return "HttpResponseMessage";
                case 87:
                    return "TestHttpRequestMessage";
                case 88:
                    return "TestHttpResponseMessage";
                case 89:
                    return "HttpClient";
                case 90:
                    return "HttpContent";
                case 91:
                    return "ModuleDependencyInfo";
                case 92:
                    return "ModuleInfo";
                case 93:
                    return "TextBuilder";
                case 94:
                    return "Version";
                case 95:
                    return "WebServiceActionContext";
                case 96:
                    return "WebServiceActionResultCode";
                case 97:
                    return "ObjectType";
                case 98:
                    return "DefaultLayout";
                case 99:
                    return "SecurityFilter";
                case 100:
                    return "Any";
                case 101:
                    {
                        var genericName = ((TypeDefinition.TypeGeneric) td).genericName;
                        // The generic name string is appended after one space.
                        return string.Concat("Generic ", genericName);
                    }
                case 102:
                    return "DataScope";
                case 103:
                    return "ErrorInfo";
                case 104:
                    return "ErrorType";
                case 105:
                    return "ExecutionContext";
                case 106:
                    return "FieldClass";
                case 107:
                    return "FieldType";
                case 108:
                    return "PageBackgroundTaskErrorLevel";
                case 109:
                    return "TransactionModel";
                case 110:
                    return "TelemetryScope";
                case 111:
                    return "DataTransfer";
                case 112:
                    return "IsolationLevel";
                case 113:
                    return "PromptMode";
                case 114:
                    return "FileUpload";
                case 115:
                    return "Cookie";
                case 116:
                    return "PageStyle";
                case 117:
                    return "ReportLayoutType";
                case 118:
                    return "TestAction";
                case 119:
                    return "TestField";
                case 120:
                    return "TestFilter";
                case 121:
                    return "TestPart";
                case 122:
                    return "RequestPage";
                case 123:
                    return "SecurityOperationResult";
                case 124:
                    return "AuditCategory";
                case 125:
                    return "DataSourceContext";
                case 126:
                    return "TestHandlerContext";
                default:
                    // Any tag not listed above falls back to Action, the same text as tag 0.
                    return "Action";
            }
        }

        /// <summary>
        /// Maps a Property union value to a pair of kind label and value text. Simple values print
        /// directly: Int in invariant digits, Boolean as lowercase true or false, strings and
        /// labels as their text. List-shaped values join their items inside brackets or braces.
        /// Expressions and complex properties such as TableRelation or CalcFormula print a fixed
        /// placeholder in angle brackets instead of their content. Empty, Null and any unhandled
        /// tag give empty text, which the property formatters render as Name(Kind).
        /// </summary>
        public static (string, string) propertyKindAndText(Property p)
        {
            switch (p.Tag)
            {
                case 0:
                    // Empty text here makes the formatters print the Name(Kind) form instead of
                    // Name=text.
                    return new ValueTuple<string, string>("Empty", "");
                case 1:
                    // Sequence properties are not expanded; every one renders as the same
                    // placeholder.
                    return new ValueTuple<string, string>("Sequence", "<sequence>");
                case 2:
                    return new ValueTuple<string, string>("Null", "");
                case 3:
                    {
                        var property = (Property.StringProperty) p;
                        // Item is a pair whose second element is the value; only that element is
                        // rendered.
                        return new ValueTuple<string, string>("String", property.Item.Item2);
                    }
                case 4:
                    {
                        var property = (Property.EnumLiteralProperty) p;
                        return new ValueTuple<string, string>("EnumLiteral", property.Item.Item2);
                    }
                case 5:
                    {
                        var property = (Property.EnumLiteralsProperty) p;
                        var literals = property.Item.Item2;
                        // Literal strings join with a comma and space inside brackets, for example
                        // [Open, Released].
                        return new ValueTuple<string, string>("EnumLiterals", string.Concat("[", StringModule.Concat(", ", literals), "]"));
                    }
                case 6:
                    {
                        var property = (Property.LabelProperty) p;
                        return new ValueTuple<string, string>("Label", property.Item.Item2);
                    }
                case 7:
                    {
                        var property = (Property.OptionValuesProperty) p;
                        var options = property.Item.Item2;
                        // Missing option entries become empty names, so the joined text can
                        // contain adjacent separators such as [A, , C].
                        var names = ListModule.Map<FSharpOption<Identifier>, string>(OptionIdentifierValueSelector.OptionIdentifierValueInstance, options);
                        var joined = StringModule.Concat(", ", names);
                        return new ValueTuple<string, string>("OptionValues", string.Concat("[", joined, "]"));
                    }
                case 8:
                    {
                        var property = (Property.MultiLanguageProperty) p;
                        var translations = property.Item.Item2;
                        // Uses IdentifierOrUnderscoreFormatter, so an entry without a language
                        // name shows as _=text. TextConst, by contrast, leaves the name blank.
                        var parts = ListModule.Map<IdentifierEqualsString, string>(IdentifierOrUnderscoreFormatter.IdentifierUnderscoreInstance, translations);
                        return new ValueTuple<string, string>("MultiLanguage", string.Concat("{", StringModule.Concat("; ", parts), "}"));
                    }
                case 9:
                    {
                        var property = (Property.InterfaceImplementationsProperty) p;
                        var implementations = property.Item.Item2;
                        // Each pair renders as left=right from the two qualified names'
                        // DebuggerDisplay, joined with a semicolon and space inside braces.
                        var parts = ListModule.Map<QualifiedNameEqualsQualifiedName, string>(QualifiedNameAssignmentFormatter.QualifiedAssignmentInstance, implementations);
                        return new ValueTuple<string, string>("InterfaceImplementations", string.Concat("{", StringModule.Concat("; ", parts), "}"));
                    }
                case 10:
                    {
                        var property = (Property.IntProperty) p;
                        var value = property.Item.Item2;
                        // Invariant culture keeps numbers such as 1000 free of locale group
                        // separators.
                        return new ValueTuple<string, string>("Int", value.ToString(CultureInfo.InvariantCulture));
                    }
                case 11:
                    {
                        var property = (Property.BooleanProperty) p;
                        var value = property.Item.Item2;
                        // Written explicitly as lowercase words, because bool.ToString would give
                        // True or False.
                        return new ValueTuple<string, string>("Boolean", value ? "true" : "false");
                    }
                case 12:
                    // Expression content is not rendered. Every expression property yields
                    // <expression>, so two such properties with the same name produce the same
                    // text whatever their content.
                    return new ValueTuple<string, string>("Expression", "<expression>");
                case 13:
                    return new ValueTuple<string, string>("LiteralOrEnumLiteral", "<expression>");
                case 14:
                    // Complex properties print only a tag naming their kind, in the form
                    // <complex:Name>.
                    return new ValueTuple<string, string>("TableRelation", "<complex:TableRelation>");
                case 15:
                    return new ValueTuple<string, string>("View", "<complex:View>");
                case 16:
                    return new ValueTuple<string, string>("OrderBy", "<complex:OrderBy>");
                case 17:
                    return new ValueTuple<string, string>("Link", "<complex:Link>");
                case 18:
                    return new ValueTuple<string, string>("CalcFormula", "<complex:CalcFormula>");
                case 19:
                    {
                        var property = (Property.FieldListProperty) p;
                        var fields = property.Item.Item2;
                        // Field names join with a comma and space inside brackets, for example
                        // [No., Name].
                        var names = ListModule.Map<Identifier, string>(IdentifierNameSelector.IdentifierNameInstance, fields);
                        var joined = StringModule.Concat(", ", names);
                        return new ValueTuple<string, string>("FieldList", string.Concat("[", joined, "]"));
                    }
                case 20:
                    {
                        var property = (Property.PageFieldReferenceProperty) p;
                        var field = property.Item.Item2;
                        // Only the field's Name is kept.
                        return new ValueTuple<string, string>("PageFieldReference", field.Name);
                    }
                case 21:
                    {
                        var property = (Property.ObjectReferenceProperty) p;
                        var objectReference = property.Item.Item2;
                        var kind = "ObjectReference";
                        var target = objectReference.Reference;
                        // Writes the type name from Typex_ObjectType.GetObjectTypeName, one space,
                        // then the reference's DebuggerDisplay. This is the same format orefText
                        // and ObjectReferenceFormatter use.
                        return new ValueTuple<string, string>(kind, string.Concat(Typex_ObjectType.GetObjectTypeName(objectReference.Type), " ", target.DebuggerDisplay));
                    }
                case 22:
                    {
                        var property = (Property.ObjectReferencesProperty) p;
                        var references = property.Item.Item2;
                        // Each reference renders in the single-reference format, and they join
                        // with a semicolon and space inside brackets.
                        var texts = ListModule.Map<ObjectReference, string>(ObjectReferenceFormatter.ObjectReferenceTextInstance, references);
                        var joined = StringModule.Concat("; ", texts);
                        return new ValueTuple<string, string>("ObjectReferences", string.Concat("[", joined, "]"));
                    }
                case 23:
                    {
                        var property = (Property.PermissionProperty) p;
                        var permission = property.Item.Item2;
                        // The text is whatever the permission value's ToString override returns.
                        return new ValueTuple<string, string>("Permission", permission.ToString());
                    }
                case 24:
                    {
                        var property = (Property.TriggerProperty) p;
                        var trigger = property.Item;
                        // Triggers render as their identifier name only; the trigger body is not
                        // included.
                        return new ValueTuple<string, string>("Trigger", trigger.Identifier.Name);
                    }
                default:
                    return new ValueTuple<string, string>("Empty", "");
            }
        }

        /// <summary>
        /// Names the four ProcedureScope cases. Any other tag falls back to Local, the same text as
        /// tag 0.
        /// </summary>
        internal static string scopeText(ProcedureScope s)
        {
            switch (s.Tag)
            {
                case 0:
                    return "Local";
                case 1:
                    return "Internal";
                case 2:
                    return "Protected";
                case 3:
                    return "Global";
                default:
                    return "Local";
            }
        }

        /// <summary>
        /// Renders a parameter as Name: Type, for example Qty: Decimal, with the type text coming
        /// from typeDefText. The identifier is reached through the IDeclarationSymbolNode
        /// interface.
        /// </summary>
        internal static string parameterText(ParameterSymbolNode<SymbolContext> p)
        {
            return string.Concat(((IDeclarationSymbolNode<SymbolContext>) p).Identifier.Name, ": ", typeDefText(p.TypeDefinition.TypeDefinition));
        }

        /// <summary>
        /// None (a null option) yields an empty string. A named return gives Name: Type such as
        /// Result: Integer, and an unnamed one gives just the type text, such as Integer.
        /// </summary>
        internal static string returnTypeText(FSharpOption<ReturnTypeSymbolNode<SymbolContext>> rt)
        {
            if (rt == null)
            {
                return "";
            }
            var returnType = rt.Value;
            var identifier = returnType.Identifier;
            string prefix;
            if (identifier == null)
            {
                prefix = "";
            }
            else
            {
                prefix = string.Concat(identifier.Value.Name, ": ");
            }
            return string.Concat(prefix, typeDefText(returnType.TypeDefinition.TypeDefinition));
        }

        /// <summary>
        /// Formats each annotation with AnnotationSymbolFormatter and joins them with a semicolon
        /// and space. An empty list gives an empty string.
        /// </summary>
        internal static string annotationsText(FSharpList<AnnotationSymbolNode<SymbolContext>> anns)
        {
            var mapped = ListModule.Map<AnnotationSymbolNode<SymbolContext>, string>(AnnotationSymbolFormatter.AnnotationTextInstance, anns);
            return StringModule.Concat("; ", mapped);
        }

        /// <summary>
        /// Renders each property as Name=text, or as Name(Kind) when its text is empty, and joins
        /// them with a semicolon and space. For example, Caption=Customer; Editable=false;
        /// Foo(Empty). An empty list gives an empty string.
        /// </summary>
        internal static string propertiesListText(FSharpList<PropertySymbolNode<SymbolContext>> props)
        {
            var mapped = ListModule.Map<PropertySymbolNode<SymbolContext>, string>(PropertySymbolListFormatter.PropertyListFormatterInstance, props);
            return StringModule.Concat("; ", mapped);
        }

        /// <summary>
        /// Same output as ObjectReferenceFormatter: object type name, a space, then the reference's
        /// DebuggerDisplay.
        /// </summary>
        internal static string orefText(ObjectReference oref)
        {
            ref var reference = ref oref;
            return string.Concat(Typex_ObjectType.GetObjectTypeName(reference.Type), " ", oref.Reference.DebuggerDisplay);
        }

        /// <summary>
        /// Builds an ObjectMemberDetailRecord from the arguments and appends it to records together
        /// with a four-string key of objectKey, memberKind, memberName and the ordinal text. The
        /// ordinal is zero-padded to ten characters, so ordinal string comparison agrees with
        /// numeric order for non-negative values. For example, 7 becomes 0000000007 and sorts
        /// before 0000000042, whereas unpadded 7 would sort after 42. records must not be null.
        /// </summary>
        [CompilationArgumentCounts(new int[] {1, 1, 1, 1, 1, 1, 1, 1, 1})]
        internal static void addRow(List<Tuple<ObjectMemberDetailRecord, string[]>> records, string objectKey, string memberKind, string memberName, int? ordinal, string subKind, string typeText, string sourceText, string propertiesText)
        {
            var record = new ObjectMemberDetailRecord(objectKey, memberKind, memberName, ordinal, subKind, typeText, sourceText, propertiesText);
            string ordinalText;
            if (ordinal.HasValue)
            {
                // F# %010d pads with leading zeros to a width of ten. Values already longer than
                // ten characters are printed in full without truncation.
                ordinalText = PrintfModule.PrintFormatToStringThen<FSharpFunc<int, string>>(new PrintfFormat<FSharpFunc<int, string>, global::Microsoft.FSharp.Core.Unit, string, string, int>("%010d")).Invoke(ordinal.Value);
            }
            else
            {
                // A missing ordinal becomes an empty string, which sorts before any padded number
                // under ordinal comparison.
                ordinalText = "";
            }

            var text = ordinalText;
            // Only the four identifying values go into the key array; type, source and property
            // text live in the record alone.
            records.Add(new Tuple<ObjectMemberDetailRecord, string[]>(record, new [] {objectKey, memberKind, memberName, text}));
        }

        /// <summary>
        /// Continues the ObjectFieldDetailRecord ordering after objectKey and fieldName tie. It
        /// compares fieldIndex numerically, then typeText, fieldClass, obsoleteState and
        /// propertiesText ordinally, returning the first non-zero result. The typed CompareTo calls
        /// this.
        /// </summary>
        internal static int CompareFieldRecords(ObjectFieldDetailRecord record, ObjectFieldDetailRecord other, Unit unitVar)
        {
            int num;
            int num2 = record.fieldIndex;
            int num3 = other.fieldIndex;
            // Uses (a > b) minus (a < b) instead of a - b, so the result is -1, 0 or 1 and cannot
            // overflow. Indices 3 and 7 give 0 - 1 = -1.
            num = (num2 > num3 ? 1 : 0) - (num2 < num3 ? 1 : 0);
            if (num < 0)
            {
                return num;
            }
            if (num > 0)
            {
                return num;
            }
            num2 = string.CompareOrdinal(record.typeText, other.typeText);
            if (num2 < 0)
            {
                return num2;
            }
            if (num2 > 0)
            {
                return num2;
            }
            num3 = string.CompareOrdinal(record.fieldClass, other.fieldClass);
            if (num3 < 0)
            {
                return num3;
            }
            if (num3 > 0)
            {
                return num3;
            }
            int num4 = string.CompareOrdinal(record.obsoleteState, other.obsoleteState);
            if (num4 < 0)
            {
                return num4;
            }
            if (num4 > 0)
            {
                return num4;
            }
            // When every key ties this returns 0, matching the equality checks.
            return string.CompareOrdinal(record.propertiesText, other.propertiesText);
        }

        /// <summary>
        /// Same key sequence and results as CompareFieldRecords. The structural CompareTo calls
        /// this one while the typed overload calls the other, so a change to the field order has to
        /// be made in both to keep the two overloads consistent.
        /// </summary>
        internal static int CompareFieldRecordsOrdinal(ObjectFieldDetailRecord record, ObjectFieldDetailRecord other, Unit unitVar)
        {
            int num;
            int num2 = record.fieldIndex;
            int num3 = other.fieldIndex;
            num = (num2 > num3 ? 1 : 0) - (num2 < num3 ? 1 : 0);
            if (num < 0)
            {
                return num;
            }
            if (num > 0)
            {
                return num;
            }
            num2 = string.CompareOrdinal(record.typeText, other.typeText);
            if (num2 < 0)
            {
                return num2;
            }
            if (num2 > 0)
            {
                return num2;
            }
            num3 = string.CompareOrdinal(record.fieldClass, other.fieldClass);
            if (num3 < 0)
            {
                return num3;
            }
            if (num3 > 0)
            {
                return num3;
            }
            int num4 = string.CompareOrdinal(record.obsoleteState, other.obsoleteState);
            if (num4 < 0)
            {
                return num4;
            }
            if (num4 > 0)
            {
                return num4;
            }
            return string.CompareOrdinal(record.propertiesText, other.propertiesText);
        }

        /// <summary>
        /// Mixes the seven fields in reverse declaration order, propertiesText first and objectKey
        /// last, with the same step as ObjectPropertyRecord: num = K + (h + ((num &lt;&lt; 6) +
        /// (num &gt;&gt; 2))). Strings contribute their hash, or 0 for null, and fieldIndex
        /// contributes its own value directly. Every value Equals compares enters the hash, so
        /// equal records hash equal.
        /// </summary>
        internal static int HashFieldRecord(ObjectFieldDetailRecord record, Unit unitVar)
        {
            int num = 0;
            int num2 = -1640531527;
            string text = record.propertiesText;
            int num3;
            if (text == null)
            {
                num3 = 0;
            }
            else
            {
                num3 = text.GetHashCode();
            }
            // Starting from 0, this first step leaves K plus the propertiesText hash.
            num = num2 + (num3 + ((num << 6) + (num >> 2)));
            int num4 = -1640531527;
            text = record.obsoleteState;
            int num5;
            if (text == null)
            {
                num5 = 0;
            }
            else
            {
                num5 = text.GetHashCode();
            }
            num = num4 + (num5 + ((num << 6) + (num >> 2)));
            int num6 = -1640531527;
            text = record.fieldClass;
            int num7;
            if (text == null)
            {
                num7 = 0;
            }
            else
            {
                num7 = text.GetHashCode();
            }
            num = num6 + (num7 + ((num << 6) + (num >> 2)));
            int num8 = -1640531527;
            text = record.typeText;
            int num9;
            if (text == null)
            {
                num9 = 0;
            }
            else
            {
                num9 = text.GetHashCode();
            }
            num = num8 + (num9 + ((num << 6) + (num >> 2)));
            // The index is added as its own value; index 0 adds nothing beyond the shift terms and
            // the constant.
            num = -1640531527 + (record.fieldIndex + ((num << 6) + (num >> 2)));
            int num10 = -1640531527;
            text = record.fieldName;
            int num11;
            if (text == null)
            {
                num11 = 0;
            }
            else
            {
                num11 = text.GetHashCode();
            }
            num = num10 + (num11 + ((num << 6) + (num >> 2)));
            int num12 = -1640531527;
            text = record.objectKey;
            int num13;
            if (text == null)
            {
                num13 = 0;
            }
            else
            {
                num13 = text.GetHashCode();
            }
            // objectKey is mixed in the last step.
            num = num12 + (num13 + ((num << 6) + (num >> 2)));
            return num;
        }

        /// <summary>
        /// Last five keys of the ProcedureSignatureRecord ordering: returnTypeText and
        /// annotationsText ordinally, then isEventPublisher, isEventSubscriber and
        /// hasDefaultImplementation as 0-or-1 differences with false before true. For example, when
        /// two signatures differ only in that the second is an event subscriber, the first gets 0 -
        /// 1 = -1.
        /// </summary>
        internal static int CompareSignatureTail(ProcedureSignatureRecord record, ProcedureSignatureRecord other, Unit unitVar)
        {
            int num;
            num = string.CompareOrdinal(record.returnTypeText2, other.returnTypeText2);
            if (num < 0)
            {
                return num;
            }
            if (num > 0)
            {
                return num;
            }
            int num2 = string.CompareOrdinal(record.annotationsText2, other.annotationsText2);
            if (num2 < 0)
            {
                return num2;
            }
            if (num2 > 0)
            {
                return num2;
            }
            int num3;
            bool flag = record.isEventPublisher;
            bool flag2 = other.isEventPublisher;
            // The bool difference is -1, 0 or 1: false against true gives 0 - 1 = -1.
            num3 = (flag ? 1 : 0) - (flag2 ? 1 : 0);
            if (num3 < 0)
            {
                return num3;
            }
            if (num3 > 0)
            {
                return num3;
            }
            flag = record.isEventSubscriber;
            flag2 = other.isEventSubscriber;
            int num4 = (flag ? 1 : 0) - (flag2 ? 1 : 0);
            if (num4 < 0)
            {
                return num4;
            }
            if (num4 > 0)
            {
                return num4;
            }
            flag = record.hasDefaultImplementation;
            flag2 = other.hasDefaultImplementation;
            // The last flag's difference is returned directly, so a full tie yields 0.
            return (flag ? 1 : 0) - (flag2 ? 1 : 0);
        }

        /// <summary>
        /// Keys after objectKey: procedureName ordinally, overloadOrdinal numerically, scope and
        /// parametersText ordinally, then CompareSignatureTail. The typed CompareTo uses this path.
        /// </summary>
        internal static int CompareSignatureBody(ProcedureSignatureRecord record, ProcedureSignatureRecord other, Unit unitVar)
        {
            int num;
            num = string.CompareOrdinal(record.procedureName, other.procedureName);
            if (num < 0)
            {
                return num;
            }
            if (num > 0)
            {
                return num;
            }
            int num2;
            int num3 = record.overloadOrdinal;
            int num4 = other.overloadOrdinal;
            // Sign expression for the overload ordinal: ordinals 2 and 1 give 1 - 0 = 1.
            num2 = (num3 > num4 ? 1 : 0) - (num3 < num4 ? 1 : 0);
            if (num2 < 0)
            {
                return num2;
            }
            if (num2 > 0)
            {
                return num2;
            }
            num3 = string.CompareOrdinal(record.scope, other.scope);
            if (num3 < 0)
            {
                return num3;
            }
            if (num3 > 0)
            {
                return num3;
            }
            num4 = string.CompareOrdinal(record.parametersText, other.parametersText);
            if (num4 < 0)
            {
                return num4;
            }
            if (num4 > 0)
            {
                return num4;
            }
            return CompareSignatureTail(record, other, null);
        }

        /// <summary>
        /// Identical in steps and results to CompareSignatureTail. It is reached through
        /// CompareSignatureBodyAfter from the structural overload, so a change to one tail has to
        /// be mirrored in the other.
        /// </summary>
        internal static int CompareSignatureTailFast(ProcedureSignatureRecord record, ProcedureSignatureRecord other, Unit unitVar)
        {
            int num = string.CompareOrdinal(record.returnTypeText2, other.returnTypeText2);
            if (num < 0)
            {
                return num;
            }
            if (num > 0)
            {
                return num;
            }
            int num2 = string.CompareOrdinal(record.annotationsText2, other.annotationsText2);
            if (num2 < 0)
            {
                return num2;
            }
            if (num2 > 0)
            {
                return num2;
            }
            int num3;
            bool flag = record.isEventPublisher;
            bool flag2 = other.isEventPublisher;
            num3 = (flag ? 1 : 0) - (flag2 ? 1 : 0);
            if (num3 < 0)
            {
                return num3;
            }
            if (num3 > 0)
            {
                return num3;
            }
            flag = record.isEventSubscriber;
            flag2 = other.isEventSubscriber;
            int num4 = (flag ? 1 : 0) - (flag2 ? 1 : 0);
            if (num4 < 0)
            {
                return num4;
            }
            if (num4 > 0)
            {
                return num4;
            }
            flag = record.hasDefaultImplementation;
            flag2 = other.hasDefaultImplementation;
            return (flag ? 1 : 0) - (flag2 ? 1 : 0);
        }

        /// <summary>
        /// Takes the objectKey difference n that the caller has already computed; the caller
        /// returns any negative n itself. A positive n means objectKey decided the order and is
        /// returned unchanged, and n = 0 falls through to the same key sequence as
        /// CompareSignatureBody. For example, an objectKey difference of 3 returns 3 without
        /// looking at names.
        /// </summary>
        internal static int CompareSignatureBodyAfter(ProcedureSignatureRecord record, ProcedureSignatureRecord other, int n, Unit unitVar)
        {
            if (n > 0)
            {
                return n;
            }
            int num = string.CompareOrdinal(record.procedureName, other.procedureName);
            if (num < 0)
            {
                return num;
            }
            if (num > 0)
            {
                return num;
            }
            int num2;
            int num3 = record.overloadOrdinal;
            int num4 = other.overloadOrdinal;
            num2 = (num3 > num4 ? 1 : 0) - (num3 < num4 ? 1 : 0);
            if (num2 < 0)
            {
                return num2;
            }
            if (num2 > 0)
            {
                return num2;
            }
            num3 = string.CompareOrdinal(record.scope, other.scope);
            if (num3 < 0)
            {
                return num3;
            }
            if (num3 > 0)
            {
                return num3;
            }
            num4 = string.CompareOrdinal(record.parametersText, other.parametersText);
            if (num4 < 0)
            {
                return num4;
            }
            if (num4 > 0)
            {
                return num4;
            }
            return CompareSignatureTailFast(record, other, null);
        }

        /// <summary>
        /// Mixes the flags first, as 0 or 1, then annotationsText, returnTypeText, parametersText,
        /// scope, overloadOrdinal and procedureName, ending with objectKey. Each step is num = K +
        /// (value + ((num &lt;&lt; 6) + (num &gt;&gt; 2))). Starting from 0, the first step gives K
        /// + 1 when hasDefaultImplementation is set and K otherwise.
        /// </summary>
        internal static int HashSignature(ProcedureSignatureRecord record, Unit unitVar)
        {
            int num = 0;
            num = -1640531527 + ((record.hasDefaultImplementation ? 1 : 0) + ((num << 6) + (num >> 2)));
            num = -1640531527 + ((record.isEventSubscriber ? 1 : 0) + ((num << 6) + (num >> 2)));
            num = -1640531527 + ((record.isEventPublisher ? 1 : 0) + ((num << 6) + (num >> 2)));
            int num2 = -1640531527;
            string text = record.annotationsText2;
            int num3;
            if (text == null)
            {
                num3 = 0;
            }
            else
            {
                num3 = text.GetHashCode();
            }
            num = num2 + (num3 + ((num << 6) + (num >> 2)));
            int num4 = -1640531527;
            text = record.returnTypeText2;
            int num5;
            if (text == null)
            {
                num5 = 0;
            }
            else
            {
                num5 = text.GetHashCode();
            }
            num = num4 + (num5 + ((num << 6) + (num >> 2)));
            int num6 = -1640531527;
            text = record.parametersText;
            int num7;
            if (text == null)
            {
                num7 = 0;
            }
            else
            {
                num7 = text.GetHashCode();
            }
            num = num6 + (num7 + ((num << 6) + (num >> 2)));
            int num8 = -1640531527;
            text = record.scope;
            int num9;
            if (text == null)
            {
                num9 = 0;
            }
            else
            {
                num9 = text.GetHashCode();
            }
            num = num8 + (num9 + ((num << 6) + (num >> 2)));
            // The overload ordinal is added as its own value, like fieldIndex in HashFieldRecord.
            num = -1640531527 + (record.overloadOrdinal + ((num << 6) + (num >> 2)));
            int num10 = -1640531527;
            text = record.procedureName;
            int num11;
            if (text == null)
            {
                num11 = 0;
            }
            else
            {
                num11 = text.GetHashCode();
            }
            num = num10 + (num11 + ((num << 6) + (num >> 2)));
            int num12 = -1640531527;
            text = record.objectKey;
            int num13;
            if (text == null)
            {
                num13 = 0;
            }
            else
            {
                num13 = text.GetHashCode();
            }
            num = num12 + (num13 + ((num << 6) + (num >> 2)));
            return num;
        }

        /// <summary>
        /// Checks every field except objectKey, which the caller has already matched, and stops at
        /// the first mismatch. String checks are ordinal and case-sensitive.
        /// </summary>
        internal static bool EqualSignatureTail(ProcedureSignatureRecord record, ProcedureSignatureRecord other, Unit unitVar)
        {
            if (string.Equals(record.procedureName, other.procedureName))
            {
                if (record.overloadOrdinal == other.overloadOrdinal)
                {
                    if (string.Equals(record.scope, other.scope))
                    {
                        if (string.Equals(record.parametersText, other.parametersText))
                        {
                            if (string.Equals(record.returnTypeText2, other.returnTypeText2))
                            {
                                if (string.Equals(record.annotationsText2, other.annotationsText2))
                                {
                                    if (record.isEventPublisher == other.isEventPublisher)
                                    {
                                        if (record.isEventSubscriber == other.isEventSubscriber)
                                        {
                                            return record.hasDefaultImplementation == other.hasDefaultImplementation;
                                        }
                                        return false;
                                    }
                                    return false;
                                }
                                return false;
                            }
                            return false;
                        }
                        return false;
                    }
                    return false;
                }
                return false;
            }
            return false;
        }

        /// <summary>
        /// Checks all ten values with objectKey first. It gives the same answer as objectKey
        /// equality followed by EqualSignatureTail, which keeps the two Equals overloads in
        /// agreement.
        /// </summary>
        internal static bool EqualSignatures(ProcedureSignatureRecord record, ProcedureSignatureRecord other, Unit unitVar)
        {
            if (string.Equals(record.objectKey, other.objectKey))
            {
                if (string.Equals(record.procedureName, other.procedureName))
                {
                    if (record.overloadOrdinal == other.overloadOrdinal)
                    {
                        if (string.Equals(record.scope, other.scope))
                        {
                            if (string.Equals(record.parametersText, other.parametersText))
                            {
                                if (string.Equals(record.returnTypeText2, other.returnTypeText2))
                                {
                                    if (string.Equals(record.annotationsText2, other.annotationsText2))
                                    {
                                        if (record.isEventPublisher == other.isEventPublisher)
                                        {
                                            if (record.isEventSubscriber == other.isEventSubscriber)
                                            {
                                                return record.hasDefaultImplementation == other.hasDefaultImplementation;
                                            }
                                            return false;
                                        }
                                        return false;
                                    }
                                    return false;
                                }
                                return false;
                            }
                            return false;
                        }
                        return false;
                    }
                    return false;
                }
                return false;
            }
            return false;
        }

        /// <summary>
        /// Mixes the eight values from propertiesText back to objectKey. Strings use their own
        /// hash, with 0 for null. Only the nullable ordinal goes through the supplied comparer via
        /// F# generic hashing, so the choice of comparer can change just that one term.
        /// </summary>
        internal static int HashMemberRecord(IEqualityComparer comp, ObjectMemberDetailRecord record, Unit unitVar)
        {
            int num = 0;
            int num2 = -1640531527;
            string text = record.propertiesText;
            int num3;
            if (text == null)
            {
                num3 = 0;
            }
            else
            {
                num3 = text.GetHashCode();
            }

            num = num2 + (num3 + ((num << 6) + (num >> 2)));
            int num4 = -1640531527;
            text = record.sourceText;
            int num5;
            if (text == null)
            {
                num5 = 0;
            }
            else
            {
                num5 = text.GetHashCode();
            }

            num = num4 + (num5 + ((num << 6) + (num >> 2)));
            int num6 = -1640531527;
            text = record.typeText;
            int num7;
            if (text == null)
            {
                num7 = 0;
            }
            else
            {
                num7 = text.GetHashCode();
            }

            num = num6 + (num7 + ((num << 6) + (num >> 2)));
            int num8 = -1640531527;
            text = record.subKind;
            int num9;
            if (text == null)
            {
                num9 = 0;
            }
            else
            {
                num9 = text.GetHashCode();
            }

            num = num8 + (num9 + ((num << 6) + (num >> 2)));
            // The ordinal is boxed and hashed through F# generic hashing with the given comparer;
            // a present value and a null ordinal give different terms.
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, record.ordinal) + ((num << 6) + (num >> 2)));
            int num10 = -1640531527;
            text = record.memberName;
            int num11;
            if (text == null)
            {
                num11 = 0;
            }
            else
            {
                num11 = text.GetHashCode();
            }

            num = num10 + (num11 + ((num << 6) + (num >> 2)));
            int num12 = -1640531527;
            text = record.memberKind;
            int num13;
            if (text == null)
            {
                num13 = 0;
            }
            else
            {
                num13 = text.GetHashCode();
            }

            num = num12 + (num13 + ((num << 6) + (num >> 2)));
            int num14 = -1640531527;
            text = record.objectKey;
            int num15;
            if (text == null)
            {
                num15 = 0;
            }
            else
            {
                num15 = text.GetHashCode();
            }

            num = num14 + (num15 + ((num << 6) + (num >> 2)));
            return num;
        }

        /// <summary>
        /// Returns false for a null other, then checks the values in declaration order with ordinal
        /// string equality. The ordinal is compared by F# generic equality with the given comparer,
        /// under which two nulls are equal.
        /// </summary>
        internal static bool EqualMemberRecords(ObjectMemberDetailRecord record, ObjectMemberDetailRecord other, IEqualityComparer comp, Unit unitVar)
        {
            if (other != null)
            {
                if (string.Equals(record.objectKey, other.objectKey))
                {
                    if (string.Equals(record.memberKind, other.memberKind))
                    {
                        if (string.Equals(record.memberName, other.memberName))
                        {
                            if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, record.ordinal, other.ordinal))
                            {
                                if (string.Equals(record.subKind, other.subKind))
                                {
                                    if (string.Equals(record.typeText, other.typeText))
                                    {
                                        if (string.Equals(record.sourceText, other.sourceText))
                                        {
                                            return string.Equals(record.propertiesText, other.propertiesText);
                                        }
                                        return false;
                                    }
                                    return false;
                                }
                                return false;
                            }
                            return false;
                        }
                        return false;
                    }
                    return false;
                }
                return false;
            }
            return false;
        }

        /// <summary>
        /// Wraps a read-only dictionary from stream name to an (int, string) pair. It keeps the
        /// reference it was given. Equality and hashing go through F# generic equality and hashing
        /// on that dictionary object, so their results depend on how the dictionary's concrete type
        /// defines Equals and GetHashCode.
        /// </summary>
        [Serializable]
        public sealed class DeclarativeDumpResult : IEquatable<DeclarativeDumpResult>, IStructuralEquatable
        {
            /// <summary>
            /// The constructor stores the reference without copying, so later changes made through
            /// another reference to a mutable dictionary show through Streams.
            /// </summary>
            internal readonly IReadOnlyDictionary<string, (int, string)> streams;

            public IReadOnlyDictionary<string, (int, string)> Streams
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.streams;
                }
            }
        
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(DeclarativeDumpResult))]
            public DeclarativeDumpResult(IReadOnlyDictionary<string, (int, string)> streams)
            {
                this.streams = streams;
            }

            /// <summary>
            /// Streams appears through its own ToString, not as a list of its entries.
            /// </summary>
            public override string ToString()
            {
                return $"DeclarativeDumpResult {{ Streams = {this.Streams} }}";
            }

            public int GetHashCode(IEqualityComparer comp)
            {
                if (this != null)
                {
                    var obj = 0;
                    // A single mixing step over the dictionary's generic hash, using the same form
                    // as the other records.
                    obj = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, this.streams) + ((obj << 6) + (obj >> 2)));
                    return obj;
                }
                return 0;
            }

            public sealed override int GetHashCode()
            {
                return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            public bool Equals(DeclarativeDumpResult obj, IEqualityComparer comp)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        // Passes the comparer through to F# generic equality on the two dictionary
                        // objects.
                        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, this.streams, obj.streams);
                    }
                    return false;
                }
                return !(obj != null);
            }

            public bool Equals(object obj, IEqualityComparer comp)
            {
                // Null or another type yields false; otherwise the comparer-aware overload
                // decides.
                DeclarativeDumpResult declarativeDumpResult = obj as DeclarativeDumpResult;
                if (declarativeDumpResult != null)
                {
                    return this.Equals(declarativeDumpResult, comp);
                }
                return false;
            }

            public bool Equals(DeclarativeDumpResult obj)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        // Uses ER generic equality on the dictionaries; this is the only
                        // difference from the comparer-aware overload.
                        return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(this.streams, obj.streams);
                    }
                    return false;
                }
                return !(obj != null);
            }

            public sealed override bool Equals(object obj)
            {
                DeclarativeDumpResult declarativeDumpResult = obj as DeclarativeDumpResult;
                if (declarativeDumpResult != null)
                {
                    return this.Equals(declarativeDumpResult);
                }
                return false;
            }
        }

        /// <summary>
        /// Mapper passed to ListModule.Map for the Option type case: Some identifier gives its
        /// Name, and None (null) gives an empty string. One shared instance is kept in
        /// OptionIdentifierNameInstance.
        /// </summary>
        [Serializable]
        internal sealed class OptionIdentifierNameSelector : FSharpFunc<FSharpOption<Identifier>, string>
        {
            [DebuggerNonUserCode]
            internal OptionIdentifierNameSelector()
            {
            }

            public override string Invoke(FSharpOption<Identifier> option)
            {
                if (option != null)
                {
                    return option.Value.Name;
                }

                return "";
            }

            internal static readonly OptionIdentifierNameSelector OptionIdentifierNameInstance = new OptionIdentifierNameSelector();
        }

        /// <summary>
        /// Formats array dimensions with the invariant culture so they print as plain digits
        /// whatever the machine locale.
        /// </summary>
        [Serializable]
        internal sealed class IntegerTextConverter : FSharpFunc<int, string>
        {
            [DebuggerNonUserCode]
            internal IntegerTextConverter()
            {
            }

            public override string Invoke(int value)
            {
                return value.ToString(CultureInfo.InvariantCulture);
            }

            internal static readonly IntegerTextConverter IntegerTextInstance = new IntegerTextConverter();
        }

        /// <summary>
        /// Renders one IdentifierEqualsString as name=text for TextConst. A missing name leaves the
        /// left side empty, giving =text.
        /// </summary>
        [Serializable]
        internal sealed class IdentifierAssignmentFormatter : FSharpFunc<IdentifierEqualsString, string>
        {
            [DebuggerNonUserCode]
            internal IdentifierAssignmentFormatter()
            {
            }

            public override string Invoke(IdentifierEqualsString i)
            {
                var identifier = i.Identifier;
                string name;
                if (identifier == null)
                {
                    name = "";
                }
                else
                {
                    name = identifier.Value.Name;
                }

                return string.Concat(name, "=", i.String);
            }

            internal static readonly IdentifierAssignmentFormatter IdentifierAssignmentInstance = new IdentifierAssignmentFormatter();
        }

        /// <summary>
        /// Same mapping as OptionIdentifierNameSelector, used for OptionValues properties. Missing
        /// entries become empty names, so three entries with the middle one missing join to [A, ,
        /// C].
        /// </summary>
        [Serializable]
        internal sealed class OptionIdentifierValueSelector : FSharpFunc<FSharpOption<Identifier>, string>
        {
            [DebuggerNonUserCode]
            internal OptionIdentifierValueSelector()
            {
            }

            public override string Invoke(FSharpOption<Identifier> o)
            {
                if (o != null)
                {
                    return o.Value.Name;
                }

                return "";
            }

            internal static readonly OptionIdentifierValueSelector OptionIdentifierValueInstance = new OptionIdentifierValueSelector();
        }

        /// <summary>
        /// MultiLanguage variant of the name=text rendering: a missing name is written as an
        /// underscore, so the entry reads _=text.
        /// </summary>
        [Serializable]
        internal sealed class IdentifierOrUnderscoreFormatter : FSharpFunc<IdentifierEqualsString, string>
        {
            [DebuggerNonUserCode]
            internal IdentifierOrUnderscoreFormatter()
            {
            }

            public override string Invoke(IdentifierEqualsString i)
            {
                var identifier = i.Identifier;
                string name;
                if (identifier == null)
                {
                    name = "_";
                }
                else
                {
                    name = identifier.Value.Name;
                }

                return string.Concat(name, "=", i.String);
            }

            internal static readonly IdentifierOrUnderscoreFormatter IdentifierUnderscoreInstance = new IdentifierOrUnderscoreFormatter();
        }

        /// <summary>
        /// Renders an interface implementation pair as Left=Right, each side taken from
        /// DebuggerDisplay, with no spaces around the equals sign.
        /// </summary>
        [Serializable]
        internal sealed class QualifiedNameAssignmentFormatter : FSharpFunc<QualifiedNameEqualsQualifiedName, string>
        {
            [DebuggerNonUserCode]
            internal QualifiedNameAssignmentFormatter()
            {
            }

            public override string Invoke(QualifiedNameEqualsQualifiedName i)
            {
                var left = i.Left;
                var firstStr = left.DebuggerDisplay;
                var sep = "=";
                var right = i.Right;
                return firstStr + sep + right.DebuggerDisplay;
            }

            internal static readonly QualifiedNameAssignmentFormatter QualifiedAssignmentInstance = new QualifiedNameAssignmentFormatter();
        }

        /// <summary>
        /// Maps an identifier to its Name for FieldList properties.
        /// </summary>
        [Serializable]
        internal sealed class IdentifierNameSelector : FSharpFunc<Identifier, string>
        {
            [DebuggerNonUserCode]
            internal IdentifierNameSelector()
            {
            }

            public override string Invoke(Identifier identifier)
            {
                return identifier.Name;
            }

            internal static readonly IdentifierNameSelector IdentifierNameInstance = new IdentifierNameSelector();
        }

        /// <summary>
        /// Same format as orefText: object type name, one space, then the reference's
        /// DebuggerDisplay.
        /// </summary>
        [Serializable]
        internal sealed class ObjectReferenceFormatter : FSharpFunc<ObjectReference, string>
        {
            [DebuggerNonUserCode]
            internal ObjectReferenceFormatter()
            {
            }

            public override string Invoke(ObjectReference reference)
            {
                ref var o = ref reference;
                return string.Concat(Typex_ObjectType.GetObjectTypeName(o.Type), " ", reference.Reference.DebuggerDisplay);
            }

            internal static readonly ObjectReferenceFormatter ObjectReferenceTextInstance = new ObjectReferenceFormatter();
        }

        /// <summary>
        /// Function-object form of parameterText, giving Name: Type for one parameter so it can be
        /// passed to list mapping.
        /// </summary>
        [Serializable]
        internal sealed class ParameterSymbolFormatter : FSharpFunc<ParameterSymbolNode<SymbolContext>, string>
        {
            [DebuggerNonUserCode]
            internal ParameterSymbolFormatter()
            {
            }

            public override string Invoke(ParameterSymbolNode<SymbolContext> p)
            {
                return DeclarativeStreams.parameterText(p);
            }

            internal static readonly ParameterSymbolFormatter ParameterSymbolInstance = new ParameterSymbolFormatter();
        }

        /// <summary>
        /// Renders an annotation as its identifier name followed by a parenthesised argument
        /// placeholder. Because the placeholder is fixed at &lt;expression&gt;, the output has the
        /// form Name(&lt;expression&gt;) whatever the actual arguments.
        /// </summary>
        [Serializable]
        internal sealed class AnnotationSymbolFormatter : FSharpFunc<AnnotationSymbolNode<SymbolContext>, string>
        {
            [DebuggerNonUserCode]
            internal AnnotationSymbolFormatter()
            {
            }

            public override string Invoke(AnnotationSymbolNode<SymbolContext> node)
            {
                var id = node.Annotation.Identifier.Name;
                var args = "<expression>";
                if (string.IsNullOrEmpty(args))
                {
                    return id;
                }

                return string.Concat(id, "(", args, ")");
            }

            internal static readonly AnnotationSymbolFormatter AnnotationTextInstance = new AnnotationSymbolFormatter();
        }

        /// <summary>
        /// Renders one property node as Name=text, or as Name(Kind) when propertyKindAndText gives
        /// empty text. A Boolean property Editable with value false becomes Editable=false, while
        /// an Empty property Foo becomes Foo(Empty). An empty String property also takes the
        /// Name(Kind) form, as Foo(String).
        /// </summary>
        [Serializable]
        internal sealed class PropertySymbolFormatter : FSharpFunc<PropertySymbolNode<SymbolContext>, string>
        {
            [DebuggerNonUserCode]
            internal PropertySymbolFormatter()
            {
            }

            public override string Invoke(PropertySymbolNode<SymbolContext> pn)
            {
                var tup = DeclarativeStreams.propertyKindAndText(pn.Node);
                var text = tup.Item2;
                var kind = tup.Item1;
                // The name is read through the IDeclarationSymbolNode interface, as in
                // parameterText.
                var nm = ((IDeclarationSymbolNode<SymbolContext>) pn).Identifier.Name;
                FSharpFunc<string, FSharpFunc<string, string>> format;
                if (string.IsNullOrEmpty(text))
                {
                    // The curried printf function is wrapped in StringCurriedAdapter and applied
                    // to both strings through InvokeFast, which feeds name then kind.
                    format = PrintfModule.PrintFormatToStringThen<FSharpFunc<string, FSharpFunc<string, string>>>(new PrintfFormat<FSharpFunc<string, FSharpFunc<string, string>>, global::Microsoft.FSharp.Core.Unit, string, string, Tuple<string, string>>("%s(%s)"));
                    return FSharpFunc<string, string>.InvokeFast<string>(new StringCurriedAdapter(format), nm, kind);
                }

                // Non-empty text takes the name=text form, with the same two-stage application
                // through StringCurriedBridge.
                format = PrintfModule.PrintFormatToStringThen<FSharpFunc<string, FSharpFunc<string, string>>>(new PrintfFormat<FSharpFunc<string, FSharpFunc<string, string>>, global::Microsoft.FSharp.Core.Unit, string, string, Tuple<string, string>>("%s=%s"));
                return FSharpFunc<string, string>.InvokeFast<string>(new StringCurriedBridge(format), nm, text);
            }

            internal static readonly PropertySymbolFormatter PropertyFormatterInstance = new PropertySymbolFormatter();
        }

        /// <summary>
        /// Second stage of a two-argument string function. It holds the function already applied to
        /// the first argument and forwards the second argument to it.
        /// </summary>
        [Serializable]
        internal sealed class StringFunctionAdapter : FSharpFunc<string, string>
        {
            public FSharpFunc<string, string> SecondStage;

            [DebuggerNonUserCode]
            internal StringFunctionAdapter(FSharpFunc<string, string> secondStage)
            {
                this.SecondStage = secondStage;
            }

            public override string Invoke(string value)
            {
                return this.SecondStage.Invoke(value);
            }
        }

        /// <summary>
        /// Wraps a curried two-string function. Invoke applies the first argument and returns a
        /// StringFunctionAdapter around the partial result, so applying a and then b gives the same
        /// string as the wrapped function given a and b.
        /// </summary>
        [Serializable]
        internal sealed class StringCurriedAdapter : FSharpFunc<string, FSharpFunc<string, string>>
        {
            public FSharpFunc<string, FSharpFunc<string, string>> FirstStage;

            [DebuggerNonUserCode]
            internal StringCurriedAdapter(FSharpFunc<string, FSharpFunc<string, string>> firstStage)
            {
                this.FirstStage = firstStage;
            }

            public override FSharpFunc<string, string> Invoke(string value)
            {
                var next = this.FirstStage.Invoke(value);
                return new StringFunctionAdapter(next);
            }
        }

        /// <summary>
        /// Same forwarding as StringFunctionAdapter, paired with StringCurriedBridge for the
        /// name=text format.
        /// </summary>
        [Serializable]
        internal sealed class StringFunctionBridge : FSharpFunc<string, string>
        {
            public FSharpFunc<string, string> SecondStage;

            [DebuggerNonUserCode]
            internal StringFunctionBridge(FSharpFunc<string, string> secondStage)
            {
                this.SecondStage = secondStage;
            }

            public override string Invoke(string value)
            {
                return this.SecondStage.Invoke(value);
            }
        }

        /// <summary>
        /// Curried wrapper used for the name=text branch. It applies the first string and wraps the
        /// partial function in StringFunctionBridge.
        /// </summary>
        [Serializable]
        internal sealed class StringCurriedBridge : FSharpFunc<string, FSharpFunc<string, string>>
        {
            public FSharpFunc<string, FSharpFunc<string, string>> FirstStage;

            [DebuggerNonUserCode]
            internal StringCurriedBridge(FSharpFunc<string, FSharpFunc<string, string>> firstStage)
            {
                this.FirstStage = firstStage;
            }

            public override FSharpFunc<string, string> Invoke(string value)
            {
                var next = this.FirstStage.Invoke(value);
                return new StringFunctionBridge(next);
            }
        }

        /// <summary>
        /// Same rendering rule as PropertySymbolFormatter: Name=text, or Name(Kind) when the text
        /// is empty. propertiesListText maps every property node through this instance before
        /// joining the results.
        /// </summary>
        [Serializable]
        internal sealed class PropertySymbolListFormatter : FSharpFunc<PropertySymbolNode<SymbolContext>, string>
        {
            [DebuggerNonUserCode]
            internal PropertySymbolListFormatter()
            {
            }

            public override string Invoke(PropertySymbolNode<SymbolContext> pn)
            {
                var tup = DeclarativeStreams.propertyKindAndText(pn.Node);
                var text = tup.Item2;
                var kind = tup.Item1;
                // Empty-text detection uses IsNullOrEmpty, so both null and empty text pick the
                // Name(Kind) branch.
                var nm = ((IDeclarationSymbolNode<SymbolContext>) pn).Identifier.Name;
                FSharpFunc<string, FSharpFunc<string, string>> format;
                if (string.IsNullOrEmpty(text))
                {
                    format = PrintfModule.PrintFormatToStringThen<FSharpFunc<string, FSharpFunc<string, string>>>(new PrintfFormat<FSharpFunc<string, FSharpFunc<string, string>>, global::Microsoft.FSharp.Core.Unit, string, string, Tuple<string, string>>("%s(%s)"));
                    return FSharpFunc<string, string>.InvokeFast<string>(new StringCurriedRelay(format), nm, kind);
                }

                format = PrintfModule.PrintFormatToStringThen<FSharpFunc<string, FSharpFunc<string, string>>>(new PrintfFormat<FSharpFunc<string, FSharpFunc<string, string>>, global::Microsoft.FSharp.Core.Unit, string, string, Tuple<string, string>>("%s=%s"));
                return FSharpFunc<string, string>.InvokeFast<string>(new StringCurriedForwarder(format), nm, text);
            }

            internal static readonly PropertySymbolListFormatter PropertyListFormatterInstance = new PropertySymbolListFormatter();
        }

        /// <summary>
        /// Forwards the second string to the partially applied function; used by StringCurriedRelay
        /// for the Name(Kind) branch.
        /// </summary>
        [Serializable]
        internal sealed class StringFunctionRelay : FSharpFunc<string, string>
        {
            public FSharpFunc<string, string> SecondStage;

            [DebuggerNonUserCode]
            internal StringFunctionRelay(FSharpFunc<string, string> secondStage)
            {
                this.SecondStage = secondStage;
            }

            public override string Invoke(string value)
            {
                return this.SecondStage.Invoke(value);
            }
        }

        /// <summary>
        /// Applies the first string and wraps the partial result in StringFunctionRelay, giving a
        /// two-step call equal to the wrapped function's.
        /// </summary>
        [Serializable]
        internal sealed class StringCurriedRelay : FSharpFunc<string, FSharpFunc<string, string>>
        {
            public FSharpFunc<string, FSharpFunc<string, string>> FirstStage;

            [DebuggerNonUserCode]
            internal StringCurriedRelay(FSharpFunc<string, FSharpFunc<string, string>> firstStage)
            {
                this.FirstStage = firstStage;
            }

            public override FSharpFunc<string, string> Invoke(string value)
            {
                var next = this.FirstStage.Invoke(value);
                return new StringFunctionRelay(next);
            }
        }

        /// <summary>
        /// Forwards the second string to the partially applied function for StringCurriedForwarder.
        /// </summary>
        [Serializable]
        internal sealed class StringFunctionForwarder : FSharpFunc<string, string>
        {
            public FSharpFunc<string, string> SecondStage;

            [DebuggerNonUserCode]
            internal StringFunctionForwarder(FSharpFunc<string, string> secondStage)
            {
                this.SecondStage = secondStage;
            }

            public override string Invoke(string value)
            {
                return this.SecondStage.Invoke(value);
            }
        }

        /// <summary>
        /// Curried wrapper for the name=text branch of PropertySymbolListFormatter. It applies the
        /// first string and wraps the result in StringFunctionForwarder.
        /// </summary>
        [Serializable]
        internal sealed class StringCurriedForwarder : FSharpFunc<string, FSharpFunc<string, string>>
        {
            public FSharpFunc<string, FSharpFunc<string, string>> FirstStage;

            [DebuggerNonUserCode]
            internal StringCurriedForwarder(FSharpFunc<string, FSharpFunc<string, string>> firstStage)
            {
                this.FirstStage = firstStage;
            }

            public override FSharpFunc<string, string> Invoke(string value)
            {
                var next = this.FirstStage.Invoke(value);
                return new StringFunctionForwarder(next);
            }
        }

        /// <summary>
        /// Function object returning an identifier's Name, the same mapping as
        /// IdentifierNameSelector.
        /// </summary>
        [Serializable]
        internal sealed class IdentifierNameProjector : FSharpFunc<Identifier, string>
        {
            [DebuggerNonUserCode]
            internal IdentifierNameProjector()
            {
            }

            public override string Invoke(Identifier identifier)
            {
                return identifier.Name;
            }

            internal static readonly IdentifierNameProjector IdentifierProjectorInstance = new IdentifierNameProjector();
        }

        /// <summary>
        /// Forwards a string to a function already applied to a bool, as the second stage of
        /// BoolCurriedAdapter.
        /// </summary>
        [Serializable]
        internal sealed class StringFunctionTail : FSharpFunc<string, string>
        {
            public FSharpFunc<string, string> SecondStage;

            [DebuggerNonUserCode]
            internal StringFunctionTail(FSharpFunc<string, string> secondStage)
            {
                this.SecondStage = secondStage;
            }

            public override string Invoke(string value)
            {
                return this.SecondStage.Invoke(value);
            }
        }

        /// <summary>
        /// Curried function taking a bool and then a string. Invoke applies the bool and wraps the
        /// resulting string function in StringFunctionTail, so applying a flag and then a text
        /// gives the wrapped function's result for both.
        /// </summary>
        [Serializable]
        internal sealed class BoolCurriedAdapter : FSharpFunc<bool, FSharpFunc<string, string>>
        {
            public FSharpFunc<bool, FSharpFunc<string, string>> FirstStage;

            [DebuggerNonUserCode]
            internal BoolCurriedAdapter(FSharpFunc<bool, FSharpFunc<string, string>> firstStage)
            {
                this.FirstStage = firstStage;
            }

            public override FSharpFunc<string, string> Invoke(bool value)
            {
                var next = this.FirstStage.Invoke(value);
                return new StringFunctionTail(next);
            }
        }

        /// <summary>
        /// Forwards a string to a partially applied function, as the second stage of
        /// StringCurriedHead.
        /// </summary>
        [Serializable]
        internal sealed class StringFunctionHead : FSharpFunc<string, string>
        {
            public FSharpFunc<string, string> SecondStage;

            [DebuggerNonUserCode]
            internal StringFunctionHead(FSharpFunc<string, string> secondStage)
            {
                this.SecondStage = secondStage;
            }

            public override string Invoke(string value)
            {
                return this.SecondStage.Invoke(value);
            }
        }

        /// <summary>
        /// Applies the first string of a curried pair and wraps the partial function in
        /// StringFunctionHead.
        /// </summary>
        [Serializable]
        internal sealed class StringCurriedHead : FSharpFunc<string, FSharpFunc<string, string>>
        {
            public FSharpFunc<string, FSharpFunc<string, string>> FirstStage;

            [DebuggerNonUserCode]
            internal StringCurriedHead(FSharpFunc<string, FSharpFunc<string, string>> firstStage)
            {
                this.FirstStage = firstStage;
            }

            public override FSharpFunc<string, string> Invoke(string value)
            {
                var next = this.FirstStage.Invoke(value);
                return new StringFunctionHead(next);
            }
        }

        /// <summary>
        /// Forwards an int to a function already applied to a first int, as the second stage of
        /// IntCurriedAdapter.
        /// </summary>
        [Serializable]
        internal sealed class IntFunctionAdapter : FSharpFunc<int, string>
        {
            public FSharpFunc<int, string> SecondStage;

            [DebuggerNonUserCode]
            internal IntFunctionAdapter(FSharpFunc<int, string> secondStage)
            {
                this.SecondStage = secondStage;
            }

            public override string Invoke(int value)
            {
                return this.SecondStage.Invoke(value);
            }
        }

        /// <summary>
        /// Curried function over two ints. Invoke applies the first and wraps the partial function
        /// in IntFunctionAdapter, so two successive calls give the wrapped function's string.
        /// </summary>
        [Serializable]
        internal sealed class IntCurriedAdapter : FSharpFunc<int, FSharpFunc<int, string>>
        {
            public FSharpFunc<int, FSharpFunc<int, string>> FirstStage;

            [DebuggerNonUserCode]
            internal IntCurriedAdapter(FSharpFunc<int, FSharpFunc<int, string>> firstStage)
            {
                this.FirstStage = firstStage;
            }

            public override FSharpFunc<int, string> Invoke(int value)
            {
                var next = this.FirstStage.Invoke(value);
                return new IntFunctionAdapter(next);
            }
        }
    }
}
