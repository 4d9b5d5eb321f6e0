/*
 * Holds two immutable types used by the workspace query code: a record describing one enum member
 * in an outline (name, ordinal, optional obsolete info, optional source id) and a ten-case change
 * verb with no per-case data. Both implement structural equality, hashing and ordering through the
 * F# core comparers, so they can serve as keys in hashed or sorted collections. The record
 * compares and tests equality field by field in declaration order, stopping at the first
 * difference. The verb reduces every comparison, equality test and hash to its integer tag, and
 * its public case properties hand out shared instances.
 */
namespace Vallavan.Services.WorkspaceQuery;

/// <summary>
/// Values are set once by the constructor and only read afterwards. Equality, hashing and ordering
/// all read the four fields, so changing a field while an instance sits in a hashed or sorted
/// collection would leave it filed under stale keys.
/// </summary>
[System.Serializable]
[Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
public sealed class OutlineEnumValueInfo : System.IEquatable<OutlineEnumValueInfo>, System.Collections.IStructuralEquatable, System.IComparable<OutlineEnumValueInfo>, System.IComparable, System.Collections.IStructuralComparable {
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal string NameText;
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
    public string Name {
        [System.Diagnostics.DebuggerNonUserCode]
        get => NameText;
    }
    
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal int OrdinalValue;
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
    public int Ordinal {
        [System.Diagnostics.DebuggerNonUserCode]
        get => OrdinalValue;
    }
    
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal Microsoft.FSharp.Core.FSharpOption<ObsoleteInfo> ObsoleteState;
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 2)]
    public Microsoft.FSharp.Core.FSharpOption<ObsoleteInfo> Obsolete {
        [System.Diagnostics.DebuggerNonUserCode]
        get => ObsoleteState;
    }
    
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal Microsoft.FSharp.Core.FSharpOption<int> SourceId;
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 3)]
    public Microsoft.FSharp.Core.FSharpOption<int> Source {
        [System.Diagnostics.DebuggerNonUserCode]
        get => SourceId;
    }
    
    [System.Diagnostics.CodeAnalysis.DynamicDependency(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(OutlineEnumValueInfo))]
    public OutlineEnumValueInfo(string name, int ordinal, Microsoft.FSharp.Core.FSharpOption<ObsoleteInfo> obsolete, Microsoft.FSharp.Core.FSharpOption<int> source) {
        this.NameText = name;
        this.OrdinalValue = ordinal;
        this.ObsoleteState = obsolete;
        this.SourceId = source;
    }
    
    public override string ToString() {
        // Formats the whole record with F# structured "%A" printing, giving field-by-field text
        // rather than the type name.
        return Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<Microsoft.FSharp.Core.FSharpFunc<OutlineEnumValueInfo, string>>(new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<OutlineEnumValueInfo, string>, Microsoft.FSharp.Core.Unit, string, string, OutlineEnumValueInfo>("%+A")).Invoke(this);
    }
    
    /// <summary>
    /// Orders by Name, then Ordinal, then Obsolete, then Source, returning at the first field that
    /// differs. A null argument sorts before any instance, so this returns 1 for it.
    /// </summary>
    public int CompareTo(OutlineEnumValueInfo obj) {
        if (this is not null) {
            if (obj is not null) {
                int res;
                System.Collections.IComparer comp = Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
                // Culture-insensitive comparison of UTF-16 code units, so "B" sorts before "a".
                // The result can be any negative or positive number, not just -1 or 1.
                res = string.CompareOrdinal(this.NameText, obj.NameText);
                if (res < 0) {
                    return res;
                } else if (res > 0) {
                    return res;
                }
                comp = Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
                // Yields -1, 0 or 1 without subtracting, so extreme values such as int.MinValue
                // against 1 cannot overflow. Example: ordinals 2 and 5 give (0) - (1) = -1.
                res = (this.OrdinalValue > obj.OrdinalValue ? 1 : 0) - (this.OrdinalValue < obj.OrdinalValue ? 1 : 0);
                if (res < 0) {
                    return res;
                } else if (res > 0) {
                    return res;
                }
                // Reached only when name and ordinal match; delegates to the F# generic
                // comparison, which also handles the None case.
                res = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, this.ObsoleteState, obj.ObsoleteState);
                if (res < 0) {
                    return res;
                } else if (res > 0) {
                    return res;
                }
                
                // Last tie-breaker; if Source also matches, the two records compare equal.
                return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, this.SourceId, obj.SourceId);
            }
            return 1;
        }
        if (obj is not null) {
            return -1;
        }
        return 0;
    }
    
    /// <summary>
    /// Non-generic entry point for sorting APIs. An argument of another type throws
    /// InvalidCastException from the cast, while null casts cleanly and yields 1.
    /// </summary>
    public int CompareTo(object obj) {
        return this.CompareTo((OutlineEnumValueInfo)obj);
    }
    
    /// <summary>
    /// Same field order as CompareTo(OutlineEnumValueInfo). Only the two option fields use the
    /// supplied comparer; Name and Ordinal are always compared ordinally and numerically.
    /// </summary>
    public int CompareTo(object obj, System.Collections.IComparer comp) {
        OutlineEnumValueInfo objTemp = (OutlineEnumValueInfo)obj;
        if (this is not null) {
            if ((OutlineEnumValueInfo)obj is not null) {
                int res = string.CompareOrdinal(this.NameText, objTemp.NameText);
                if (res < 0) {
                    return res;
                } else if (res > 0) {
                    return res;
                }
    
                res = (this.OrdinalValue > objTemp.OrdinalValue ? 1 : 0) - (this.OrdinalValue < objTemp.OrdinalValue ? 1 : 0);
                if (res < 0) {
                    return res;
                } else if (res > 0) {
                    return res;
                }
        
                res = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, this.ObsoleteState, objTemp.ObsoleteState);
                if (res < 0) {
                    return res;
                } else if (res > 0) {
                    return res;
                }
        
                return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, this.SourceId, objTemp.SourceId);
            }
            return 1;
        }
        if ((OutlineEnumValueInfo)obj is not null) {
            return -1;
        }
        return 0;
    }
    
    /// <summary>
    /// Folds the fields in reverse declaration order (Source, Obsolete, Ordinal, Name). Each step
    /// adds the field hash and shifted copies of the running value to a fixed constant, with
    /// integer arithmetic wrapping on overflow. Starting from 0, the first step gives the constant
    /// plus the hash of Source, because both shifts of 0 are 0.
    /// </summary>
    public int GetHashCode(System.Collections.IEqualityComparer comp) {
        if (this is not null) {
            int hashResult = 0;
            hashResult = -1640531527 + (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, this.SourceId) + ((hashResult << 6) + (hashResult >> 2)));
            hashResult = -1640531527 + (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, this.ObsoleteState) + ((hashResult << 6) + (hashResult >> 2)));
            hashResult = -1640531527 + (this.OrdinalValue + ((hashResult << 6) + (hashResult >> 2)));
            // string.GetHashCode is randomized per process on modern .NET, so these hashes must
            // not be stored or compared across runs. A null name contributes 0.
            hashResult = -1640531527 + ((this.NameText == null ? 0 : this.NameText.GetHashCode()) + ((hashResult << 6) + (hashResult >> 2)));
            return hashResult;
        }
        return 0;
    }
    
    /// <summary>
    /// Uses the F# generic equality comparer, matching what Equals(OutlineEnumValueInfo) passes, so
    /// equal records get equal hashes.
    /// </summary>
    public sealed override int GetHashCode() {
        return this.GetHashCode(Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
    }
    
    /// <summary>
    /// Tests fields in declaration order and returns false at the first mismatch. String.Equals
    /// here is ordinal, which agrees with the CompareOrdinal used for ordering. Only the two option
    /// fields go through comp.
    /// </summary>
    public bool Equals(OutlineEnumValueInfo obj, System.Collections.IEqualityComparer comp) {
        if (this is not null) {
            if (obj is not null) {
                if (System.String.Equals(this.NameText, obj.NameText)) {
                    if (this.OrdinalValue == obj.OrdinalValue) {
                        if (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, this.ObsoleteState, obj.ObsoleteState)) {
                            return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, this.SourceId, obj.SourceId);
                        }
                        return false;
                    }
                    return false;
                }
                return false;
            }
            return false;
        }
        // A null argument is never equal to an existing instance, so the non-null branch above
        // returns false for it.
        return !(obj is not null);
    }
    
    /// <summary>
    /// Any argument that is not an OutlineEnumValueInfo, including null, gives false rather than
    /// throwing.
    /// </summary>
    public bool Equals(object obj, System.Collections.IEqualityComparer comp) {
        OutlineEnumValueInfo objTemp = obj as OutlineEnumValueInfo;
        if (objTemp is not null) {
            return this.Equals(objTemp, comp);
        }
        return false;
    }
    
    public bool Equals(OutlineEnumValueInfo obj) {
        return this.Equals(obj, Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
    }
    
    /// <summary>
    /// Same type test as the comparer overload; a matching object is then compared with the default
    /// generic equality comparer.
    /// </summary>
    public sealed override bool Equals(object obj) {
        OutlineEnumValueInfo objTemp = obj as OutlineEnumValueInfo;
        if (objTemp is not null) {
            return this.Equals(objTemp);
        }
        return false;
    }
}

/// <summary>
/// A closed set of ten cases with no attached data: four add positions, a plain add, four move
/// positions and modify. Each case is identified only by its integer tag 0–9. The Is* properties
/// test that tag, and ordering follows the tag, so AddAfter sorts first and Modify last.
/// </summary>
[System.Serializable]
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet=System.Runtime.InteropServices.CharSet.Auto)]
[Microsoft.FSharp.Core.RequireQualifiedAccess]
[System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
[Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.SumType)]
public sealed class ChangeVerb : System.IEquatable<ChangeVerb>, System.Collections.IStructuralEquatable, System.IComparable<ChangeVerb>, System.IComparable, System.Collections.IStructuralComparable {
    /// <summary>
    /// Integer values matching the tag each case instance is built with; code can switch on Tag
    /// against these constants instead of testing each Is* property.
    /// </summary>
    public static class Tags {
        public const int AddAfter = 0;
        public const int AddBefore = 1;
        public const int AddFirst = 2;
        public const int AddLast = 3;
        public const int Add = 4;
        public const int MoveAfter = 5;
        public const int MoveBefore = 6;
        public const int MoveFirst = 7;
        public const int MoveLast = 8;
        public const int Modify = 9;
    }

    /// <summary>
    /// Each case is created once in a static field, and its public property always returns that
    /// same instance.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly ChangeVerb _unique_AddAfter = new ChangeVerb(0);
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 0)]
    public static ChangeVerb AddAfter {
        [System.Diagnostics.DebuggerNonUserCode]
        get => ChangeVerb._unique_AddAfter;
    }
    
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public bool IsAddAfter {
        [System.Diagnostics.DebuggerNonUserCode]
        get => this.Tag == 0;
    }
    
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly ChangeVerb _unique_AddBefore = new ChangeVerb(1);
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 1)]
    public static ChangeVerb AddBefore {
        [System.Diagnostics.DebuggerNonUserCode]
        get => ChangeVerb._unique_AddBefore;
    }
    
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public bool IsAddBefore {
        [System.Diagnostics.DebuggerNonUserCode]
        get => this.Tag == 1;
    }
    
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly ChangeVerb _unique_AddFirst = new ChangeVerb(2);
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 2)]
    public static ChangeVerb AddFirst {
        [System.Diagnostics.DebuggerNonUserCode]
        get => ChangeVerb._unique_AddFirst;
    }
    
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public bool IsAddFirst {
        [System.Diagnostics.DebuggerNonUserCode]
        get => this.Tag == 2;
    }
    
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly ChangeVerb _unique_AddLast = new ChangeVerb(3);
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 3)]
    public static ChangeVerb AddLast {
        [System.Diagnostics.DebuggerNonUserCode]
        get => ChangeVerb._unique_AddLast;
    }
    
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public bool IsAddLast {
        [System.Diagnostics.DebuggerNonUserCode]
        get => this.Tag == 3;
    }
    
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly ChangeVerb _unique_Add = new ChangeVerb(4);
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 4)]
    public static ChangeVerb Add {
        [System.Diagnostics.DebuggerNonUserCode]
        get => ChangeVerb._unique_Add;
    }
    
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public bool IsAdd {
        [System.Diagnostics.DebuggerNonUserCode]
        get => this.Tag == 4;
    }
    
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly ChangeVerb _unique_MoveAfter = new ChangeVerb(5);
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 5)]
    public static ChangeVerb MoveAfter {
        [System.Diagnostics.DebuggerNonUserCode]
        get => ChangeVerb._unique_MoveAfter;
    }
    
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public bool IsMoveAfter {
        [System.Diagnostics.DebuggerNonUserCode]
        get => this.Tag == 5;
    }
    
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly ChangeVerb _unique_MoveBefore = new ChangeVerb(6);
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 6)]
    public static ChangeVerb MoveBefore {
        [System.Diagnostics.DebuggerNonUserCode]
        get => ChangeVerb._unique_MoveBefore;
    }
    
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public bool IsMoveBefore {
        [System.Diagnostics.DebuggerNonUserCode]
        get => this.Tag == 6;
    }
    
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly ChangeVerb _unique_MoveFirst = new ChangeVerb(7);
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 7)]
    public static ChangeVerb MoveFirst {
        [System.Diagnostics.DebuggerNonUserCode]
        get => ChangeVerb._unique_MoveFirst;
    }
    
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public bool IsMoveFirst {
        [System.Diagnostics.DebuggerNonUserCode]
        get => this.Tag == 7;
    }
    
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly ChangeVerb _unique_MoveLast = new ChangeVerb(8);
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 8)]
    public static ChangeVerb MoveLast {
        [System.Diagnostics.DebuggerNonUserCode]
        get => ChangeVerb._unique_MoveLast;
    }
    
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public bool IsMoveLast {
        [System.Diagnostics.DebuggerNonUserCode]
        get => this.Tag == 8;
    }
    
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly ChangeVerb _unique_Modify = new ChangeVerb(9);
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 9)]
    public static ChangeVerb Modify {
        [System.Diagnostics.DebuggerNonUserCode]
        get => ChangeVerb._unique_Modify;
    }
    
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public bool IsModify {
        [System.Diagnostics.DebuggerNonUserCode]
        get => this.Tag == 9;
    }
    [System.Diagnostics.CodeAnalysis.DynamicDependency(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicNestedTypes | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicNestedTypes | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ChangeVerb))]
    [System.Diagnostics.DebuggerNonUserCode]
    internal ChangeVerb(int _tag) {
        this._tag = _tag;
    }
    
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly int _tag;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public int Tag {
        [System.Diagnostics.DebuggerNonUserCode]
        get => this._tag;
    }
    
    /// <summary>
    /// Called through the DebuggerDisplay attribute on the class so the debugger shows the
    /// formatted case text instead of the type name.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    [System.Diagnostics.DebuggerNonUserCode]
    internal object __DebugDisplay() {
        return Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<Microsoft.FSharp.Core.FSharpFunc<ChangeVerb, string>>(new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<ChangeVerb, string>, Microsoft.FSharp.Core.Unit, string, string, string>("%+0.8A")).Invoke(this);
    }
    
    public override string ToString() {
        // F# structured printing of the case, which renders the case name.
        return Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<Microsoft.FSharp.Core.FSharpFunc<ChangeVerb, string>>(new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<ChangeVerb, string>, Microsoft.FSharp.Core.Unit, string, string, ChangeVerb>("%+A")).Invoke(this);
    }
    
    /// <summary>
    /// Orders by tag only. Because tags stay within 0–9, plain subtraction cannot overflow; for
    /// example, MoveFirst (7) against AddLast (3) returns 4. A null argument sorts first, so this
    /// returns 1 for it.
    /// </summary>
    public int CompareTo(ChangeVerb obj) {
        if (this is not null) {
            if (obj is not null) {
                int tag1 = this._tag;
                int tag2 = obj._tag;
                if (tag1 == tag2) {
                    return 0;
                }
                return tag1 - tag2;
            }
            return 1;
        }
        if (obj is not null) {
            return -1;
        }
        return 0;
    }
    
    public int CompareTo(object obj) {
        // A non-ChangeVerb argument throws InvalidCastException from the cast; null yields 1.
        return this.CompareTo((ChangeVerb)obj);
    }
    
    /// <summary>
    /// The comparer argument is ignored because a case carries no fields beyond its tag.
    /// </summary>
    public int CompareTo(object obj, System.Collections.IComparer comp) {
        ChangeVerb objTemp = (ChangeVerb)obj;
        if (this is not null) {
            if ((ChangeVerb)obj is not null) {
                int tag1 = this._tag;
                int tag2 = objTemp._tag;
                if (tag1 == tag2) {
                    return 0;
                }
                return tag1 - tag2;
            }
            return 1;
        }
        if ((ChangeVerb)obj is not null) {
            return -1;
        }
        return 0;
    }
    
    /// <summary>
    /// The hash is the tag itself, so the ten cases hash to 0–9 and equal cases always share a
    /// hash.
    /// </summary>
    public int GetHashCode(System.Collections.IEqualityComparer comp) {
        if (this is not null) {
            return this._tag;
        }
        return 0;
    }
    
    public sealed override int GetHashCode() {
        return this.GetHashCode(Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
    }
    
    /// <summary>
    /// Two cases are equal exactly when their tags match, whether or not they are the same
    /// instance.
    /// </summary>
    public bool Equals(ChangeVerb obj, System.Collections.IEqualityComparer comp) {
        if (this is not null) {
            if (obj is not null) {
                int tag1 = this._tag;
                int tag2 = obj._tag;
                return tag1 == tag2;
            }
            return false;
        }
        return !(obj is not null);
    }
    
    /// <summary>
    /// Arguments of any other type, and null, give false.
    /// </summary>
    public bool Equals(object obj, System.Collections.IEqualityComparer comp) {
        ChangeVerb objTemp = obj as ChangeVerb;
        if (objTemp is not null) {
            return this.Equals(objTemp, comp);
        }
        return false;
    }
    
    public bool Equals(ChangeVerb obj) {
        return this.Equals(obj, Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
    }
    
    /// <summary>
    /// Passes the generic comparer directly, the same path Equals(ChangeVerb) takes.
    /// </summary>
    public sealed override bool Equals(object obj) {
        ChangeVerb objTemp = obj as ChangeVerb;
        if (objTemp is not null) {
            return this.Equals(objTemp, Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
        }
        return false;
    }
}
