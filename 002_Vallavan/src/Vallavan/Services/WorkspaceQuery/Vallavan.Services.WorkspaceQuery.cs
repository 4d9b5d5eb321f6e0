/*
 * Defines three immutable record types that describe parts of an outline report: a column, a view
 * and a permission entry, each with an optional integer source index. The column and permission
 * records implement value equality, ordering and hashing over all their fields. Strings are
 * compared ordinally in field order, and the optional source index breaks the last tie. Equals and
 * GetHashCode read the same fields, so equal records hash alike and can serve as dictionary or set
 * keys. OutlineViewInfo only stores its fields and formats them for display.
 */
using System;
using System.Collections;
using System.Diagnostics;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.Text.Json.Serialization;

namespace Vallavan.Services.WorkspaceQuery;

/// <summary>
/// Immutable record for one report column: a name, the source expression text behind it, and an
/// optional source index. Instances compare and hash by value over all three fields, so two
/// separately built columns with the same data are equal.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class OutlineReportColumnInfo : IEquatable<OutlineReportColumnInfo>, IStructuralEquatable, IComparable<OutlineReportColumnInfo>, IComparable, System.Collections.IStructuralComparable
{
    /// <summary>
    /// First sort key and first equality check; compared ordinally, so case differences make two
    /// names distinct.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal string ColumnName;
    /// <summary>
    /// Second sort key, consulted only when the column names compare equal.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal string SourceExprText;
    /// <summary>
    /// Optional source position; None sorts before any Some value and is the last tie-breaker in
    /// ordering and equality.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpOption<int> SourceIndex;

    /// <summary>
    /// Field index 0 in the record mapping, so F# reflection and printing treat Name as the first
    /// field.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public string Name
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get
        {
            return this.ColumnName;
        }
    }

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public string SourceExpr
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get
        {
            return this.SourceExprText;
        }
    }

    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public FSharpOption<int> Source
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get
        {
            return this.SourceIndex;
        }
    }

    /// <summary>
    /// Stores the arguments exactly as given, with no null checks, so null strings or a null option
    /// are kept. The DynamicDependency attribute keeps all fields and properties alive when the
    /// assembly is trimmed.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties,
                                     typeof(global::Vallavan.Services.WorkspaceQuery.OutlineReportColumnInfo))]
    public OutlineReportColumnInfo(
        string name,
        string sourceExpr,
        FSharpOption<int> source
    )
    {
        this.ColumnName = name;
        this.SourceExprText = sourceExpr;
        this.SourceIndex = source;
    }

    /// <summary>
    /// Formats the record with F# structured "%+A" printing, listing each field by name; this is
    /// meant for display and debugging, not as a stable serialization format.
    /// </summary>
    public override string ToString()
    {
        return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Services.WorkspaceQuery.OutlineReportColumnInfo, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Services.WorkspaceQuery.OutlineReportColumnInfo, string>, global::Microsoft.FSharp.Core.Unit, string, string, global::Vallavan.Services.WorkspaceQuery.OutlineReportColumnInfo>("%+A")).Invoke(this);
    }

    /// <summary>
    /// Orders by ColumnName, then SourceExprText, then Source, stopping at the first field that
    /// differs. Callers must test only the sign of the result, because ordinal string comparison
    /// can return any negative or positive magnitude.
    /// </summary>
    public int CompareTo(OutlineReportColumnInfo obj)
    {
        if (((object)this) != null)
        {
            if (((object)obj) != null)
            {
                int a;
                System.Collections.IComparer b = (global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer);
                // Ordinal comparison goes by character code, not by culture: "Amount" against
                // "amount" compares 'A' (65) with 'a' (97) and gives a negative value, so "Amount"
                // sorts first. A null string sorts before any non-null one.
                a = (string.CompareOrdinal(this.ColumnName, obj.ColumnName));
                if (((int)a) < 0)
                {
                    return a;
                }
                else if (((int)a) > 0)
                {
                    return a;
                }
                else
                {
                    b = (global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer);
                    int c = string.CompareOrdinal(this.SourceExprText, obj.SourceExprText);
                    if (((int)c) < 0)
                    {
                        return c;
                    }
                    else if (((int)c) > 0)
                    {
                        return c;
                    }
                    else
                    {
                        // Reached only when both strings tie; F# generic comparison puts None
                        // before Some and compares Some values by their integers, so Some 2 sorts
                        // before Some 5.
                        return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<int>>(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, this.SourceIndex, obj.SourceIndex);
                    }
                }
            }
            else
            {
                // A non-null record sorts after a null argument; together with the -1 and 0
                // branches below, nulls come first in a sorted list.
                return 1;
            }
        }
        else if (((object)obj) != null)
        {
            return -1;
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// Direct cast: a non-null argument of another type throws InvalidCastException, while null
    /// passes through the cast and yields 1.
    /// </summary>
    public int CompareTo(object obj)
    {
        return CompareTo((OutlineReportColumnInfo)obj);
    }

    /// <summary>
    /// Same field order and string rules as the typed CompareTo. The supplied comparer is used only
    /// for the option field; the two strings are always compared ordinally.
    /// </summary>
    public int CompareTo(object obj, System.Collections.IComparer comp)
    {
        OutlineReportColumnInfo a = (OutlineReportColumnInfo)obj;
        if (((object)(this)) != null)
        {
            if ((((OutlineReportColumnInfo)obj)) != null)
            {
                int b = (string.CompareOrdinal(this.ColumnName, a.ColumnName));
                if (((int)b) < 0)
                {
                    return b;
                }
                else if (((int)b) > 0)
                {
                    return b;
                }
                else
                {
                    int c = string.CompareOrdinal(this.SourceExprText, a.SourceExprText);
                    if (((int)c) < 0)
                    {
                        return c;
                    }
                    else if (((int)c) > 0)
                    {
                        return c;
                    }
                    else
                    {
                        return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<int>>(comp, this.SourceIndex, a.SourceIndex);
                    }
                }
            }
            else
            {
                return 1;
            }
        }
        else if ((((OutlineReportColumnInfo)obj)) != null)
        {
            return -1;
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// Mixes the field hashes in reverse field order (Source, then SourceExprText, then
    /// ColumnName). Each step adds a fixed constant, the field hash and shifted copies of the
    /// running value, in unchecked int arithmetic that wraps on overflow.
    /// </summary>
    public int GetHashCode(System.Collections.IEqualityComparer comp)
    {
        if (((object)(this)) != null)
        {
            int x = 0;

            // Worked trace: x starts at 0, so after this step x is -1640531527 plus the hash of
            // Source. When Source is None its hash is 0, which leaves x at exactly -1640531527.
            x = -1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<int>>(comp, this.SourceIndex) + ((x << 6) + (x >> 2)));
            // A null string contributes 0. String hash codes in .NET can differ between process
            // runs, so this value must not be persisted.
            x = -1640531527 + (((this.SourceExprText) == null ? 0 : ((this.SourceExprText).GetHashCode())) + ((x << 6) + (x >> 2)));
            x = -1640531527 + (((this.ColumnName) == null ? 0 : ((this.ColumnName).GetHashCode())) + ((x << 6) + (x >> 2)));
            return x;
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// Uses F#'s generic equality comparer, the one Equals(OutlineReportColumnInfo, comp) is
    /// expected to pair with, so the hash stays consistent with equality.
    /// </summary>
    public sealed override int GetHashCode()
    {
        return this.GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// Returns false for null or for an object of any other type instead of throwing, then defers
    /// to the typed overload.
    /// </summary>
    public bool Equals(object obj, System.Collections.IEqualityComparer comp)
    {
        OutlineReportColumnInfo a = (obj as OutlineReportColumnInfo);
        if (a != null)
        {
            return Equals(a, comp);
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Checks the fields in the same order as CompareTo and stops at the first mismatch. The
    /// strings use ordinal equality (two nulls are equal), and the comparer applies only to the
    /// option, where None equals None and Some 3 equals Some 3.
    /// </summary>
    public bool Equals(OutlineReportColumnInfo obj, System.Collections.IEqualityComparer comp)
    {
        if (((object)this) != null)
        {
            if (((object)obj) != null)
            {
                if (string.Equals(this.ColumnName, obj.ColumnName))
                {
                    if (string.Equals(this.SourceExprText, obj.SourceExprText))
                    {
                        return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<int>>(comp, this.SourceIndex, obj.SourceIndex);
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }
        else
        {
            // Only reachable when this method is called on a null reference; null is then equal
            // only to null.
            return !(((object)obj) != null);
        }
    }

    /// <summary>
    /// Same checks as the comparer overload, but the option is compared with F# ER equality; for
    /// int payloads this gives the same result as the comparer path.
    /// </summary>
    public bool Equals(OutlineReportColumnInfo obj)
    {
        if (((object)this) != null)
        {
            if (((object)obj) != null)
            {
                if (string.Equals(this.ColumnName, obj.ColumnName))
                {
                    if (string.Equals(this.SourceExprText, obj.SourceExprText))
                    {
                        return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Microsoft.FSharp.Core.FSharpOption<int>>(this.SourceIndex, obj.SourceIndex);
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }
        else
        {
            return !(((object)obj) != null);
        }
    }

    /// <summary>
    /// Entry point for collections such as Dictionary and HashSet; anything that is not an
    /// OutlineReportColumnInfo, including null, is unequal.
    /// </summary>
    public sealed override bool Equals(object obj)
    {
        OutlineReportColumnInfo a = (obj as OutlineReportColumnInfo);
        if (a != null)
        {
            return Equals(a);
        }
        else
        {
            return false;
        }
    }
}

/// <summary>
/// Record for one outline view: a name, an optional caption, an optional shared-layout flag, an
/// optional source index and a list of property patches. It does not override Equals or
/// GetHashCode, so two instances are equal only when they are the same object.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class OutlineViewInfo
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal string ViewName;
    /// <summary>
    /// None means no caption was given, which is different from Some of an empty string.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpOption<string> CaptionText;
    /// <summary>
    /// Three states: None (unset), Some true and Some false; callers must handle the unset case
    /// explicitly.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpOption<bool> SharedLayoutFlag;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpOption<int> SourceIndex;
    /// <summary>
    /// F# immutable list of property patches; the empty list is the natural "no overrides" value,
    /// though the constructor also accepts null.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpList<OutlinePropertyPatch> PropertyPatches;

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public string Name
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get
        {
            return this.ViewName;
        }
    }

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public FSharpOption<string> Caption
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get
        {
            return this.CaptionText;
        }
    }

    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public FSharpOption<bool> SharedLayout
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get
        {
            return this.SharedLayoutFlag;
        }
    }

    [CompilationMapping(SourceConstructFlags.Field, 3)]
    public FSharpOption<int> Source
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get
        {
            return this.SourceIndex;
        }
    }

    [CompilationMapping(SourceConstructFlags.Field, 4)]
    public FSharpList<OutlinePropertyPatch> PropertyOverrides
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get
        {
            return this.PropertyPatches;
        }
    }

    /// <summary>
    /// Stores all five arguments unchanged; the list is kept by reference, and F# lists are
    /// immutable, so the record cannot change after construction.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties,
                                     typeof(global::Vallavan.Services.WorkspaceQuery.OutlineViewInfo))]
    public OutlineViewInfo(
        string name,
        FSharpOption<string> caption,
        FSharpOption<bool> sharedLayout,
        FSharpOption<int> source,
        FSharpList<OutlinePropertyPatch> propertyOverrides
    )
    {
        this.ViewName = name;
        this.CaptionText = caption;
        this.SharedLayoutFlag = sharedLayout;
        this.SourceIndex = source;
        this.PropertyPatches = propertyOverrides;
    }

    /// <summary>
    /// Prints the record, including every element of the patch list, with F# "%+A" structured
    /// formatting.
    /// </summary>
    public override string ToString()
    {
        return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Services.WorkspaceQuery.OutlineViewInfo, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Services.WorkspaceQuery.OutlineViewInfo, string>, global::Microsoft.FSharp.Core.Unit, string, string, global::Vallavan.Services.WorkspaceQuery.OutlineViewInfo>("%+A")).Invoke(this);
    }
}

/// <summary>
/// Immutable record for one permission entry: object type, object name, permission text and
/// optional source index. Like the column record, it compares, equates and hashes by value over all
/// fields in declaration order.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class OutlinePermissionInfo : IEquatable<OutlinePermissionInfo>, IStructuralEquatable, IComparable<OutlinePermissionInfo>, IComparable, System.Collections.IStructuralComparable
{
    /// <summary>
    /// First sort key, so sorting groups entries by object type before object name.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal string ObjectTypeName;
    /// <summary>
    /// Second sort key, checked only when the object types tie.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal string TargetName;
    /// <summary>
    /// Third sort key, held as a single string; the record does not parse its contents.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal string PermissionText;
    /// <summary>
    /// Optional source position; it is the final tie-breaker, with None before Some.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpOption<int> SourceIndex;

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public string ObjectType
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get
        {
            return this.ObjectTypeName;
        }
    }

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public string ObjectName
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get
        {
            return this.TargetName;
        }
    }

    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public string Permissions
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get
        {
            return this.PermissionText;
        }
    }

    [CompilationMapping(SourceConstructFlags.Field, 3)]
    public FSharpOption<int> Source
    {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get
        {
            return this.SourceIndex;
        }
    }

    /// <summary>
    /// Stores the arguments as given, with no validation; the attribute keeps the members from
    /// being trimmed away.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties,
                                     typeof(global::Vallavan.Services.WorkspaceQuery.OutlinePermissionInfo))]
    public OutlinePermissionInfo(
        string objectType,
        string objectName,
        string permissions,
        FSharpOption<int> source
    )
    {
        this.ObjectTypeName = objectType;
        this.TargetName = objectName;
        this.PermissionText = permissions;
        this.SourceIndex = source;
    }

    public override string ToString()
    {
        return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Services.WorkspaceQuery.OutlinePermissionInfo, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Services.WorkspaceQuery.OutlinePermissionInfo, string>, global::Microsoft.FSharp.Core.Unit, string, string, global::Vallavan.Services.WorkspaceQuery.OutlinePermissionInfo>("%+A")).Invoke(this);
    }

    /// <summary>
    /// Compares ObjectType, ObjectName and Permissions ordinally in that order, then the source
    /// option. Example: ("Table","Orders","Read",Some 1) against ("Table","Orders","Read",None)
    /// ties on all three strings, and the option step returns a positive value because None sorts
    /// first.
    /// </summary>
    public int CompareTo(OutlinePermissionInfo obj)
    {
        if (((object)this) != null)
        {
            if (((object)obj) != null)
            {
                int a;
                System.Collections.IComparer b = (global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer);
                // Ordinal, case-sensitive comparison: "table" and "Table" are different object
                // types and do not group together when sorted.
                a = (string.CompareOrdinal(this.ObjectTypeName, obj.ObjectTypeName));
                if (((int)a) < 0)
                {
                    return a;
                }
                else if (((int)a) > 0)
                {
                    return a;
                }
                else
                {
                    b = (global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer);
                    int c = string.CompareOrdinal(this.TargetName, obj.TargetName);
                    if (((int)c) < 0)
                    {
                        return c;
                    }
                    else if (((int)c) > 0)
                    {
                        return c;
                    }
                    else
                    {
                        b = (global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer);
                        int d = string.CompareOrdinal(this.PermissionText, obj.PermissionText);
                        if (((int)d) < 0)
                        {
                            return d;
                        }
                        else if (((int)d) > 0)
                        {
                            return d;
                        }
                        else
                        {
                            // Generic comparison of options: None is less than Some, and Some
                            // values compare by their integers.
                            return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<int>>(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, this.SourceIndex, obj.SourceIndex);
                        }
                    }
                }
            }
            else
            {
                // A non-null entry sorts after null, which keeps null entries first.
                return 1;
            }
        }
        else if (((object)obj) != null)
        {
            return -1;
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// Casts directly, so a value of another type throws InvalidCastException; null is cast through
    /// and compares as less than this instance.
    /// </summary>
    public int CompareTo(object obj)
    {
        return CompareTo((OutlinePermissionInfo)obj);
    }

    /// <summary>
    /// The comparer reaches only the option field; all three strings keep ordinal comparison
    /// whatever comparer is passed.
    /// </summary>
    public int CompareTo(object obj, System.Collections.IComparer comp)
    {
        OutlinePermissionInfo a = (OutlinePermissionInfo)obj;
        if (((object)(this)) != null)
        {
            if ((((OutlinePermissionInfo)obj)) != null)
            {
                int b = (string.CompareOrdinal(this.ObjectTypeName, a.ObjectTypeName));
                if (((int)b) < 0)
                {
                    return b;
                }
                else if (((int)b) > 0)
                {
                    return b;
                }
                else
                {
                    int c = string.CompareOrdinal(this.TargetName, a.TargetName);
                    if (((int)c) < 0)
                    {
                        return c;
                    }
                    else if (((int)c) > 0)
                    {
                        return c;
                    }
                    else
                    {
                        int d = string.CompareOrdinal(this.PermissionText, a.PermissionText);
                        if (((int)d) < 0)
                        {
                            return d;
                        }
                        else if (((int)d) > 0)
                        {
                            return d;
                        }
                        else
                        {
                            return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<int>>(comp, this.SourceIndex, a.SourceIndex);
                        }
                    }
                }
            }
            else
            {
                return 1;
            }
        }
        else if ((((OutlinePermissionInfo)obj)) != null)
        {
            return -1;
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// Combines four hashes in reverse field order, starting from 0 and applying the same
    /// constant-plus-shift mix at each step; null strings add 0, and arithmetic wraps on overflow.
    /// </summary>
    public int GetHashCode(System.Collections.IEqualityComparer comp)
    {
        if (((object)(this)) != null)
        {
            int x = 0;

            // With Source None this first step leaves x at -1640531527, and each later field is
            // mixed on top of that value.
            x = -1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<int>>(comp, this.SourceIndex) + ((x << 6) + (x >> 2)));
            x = -1640531527 + (((this.PermissionText) == null ? 0 : ((this.PermissionText).GetHashCode())) + ((x << 6) + (x >> 2)));
            x = -1640531527 + (((this.TargetName) == null ? 0 : ((this.TargetName).GetHashCode())) + ((x << 6) + (x >> 2)));
            x = -1640531527 + (((this.ObjectTypeName) == null ? 0 : ((this.ObjectTypeName).GetHashCode())) + ((x << 6) + (x >> 2)));
            return x;
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// Pairs with Equals by hashing with F#'s generic equality comparer, so records that are equal
    /// by value share a hash.
    /// </summary>
    public sealed override int GetHashCode()
    {
        return this.GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// Rejects null and foreign types with false, then delegates to the typed comparer overload.
    /// </summary>
    public bool Equals(object obj, System.Collections.IEqualityComparer comp)
    {
        OutlinePermissionInfo a = (obj as OutlinePermissionInfo);
        if (a != null)
        {
            return Equals(a, comp);
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Requires all three strings to match ordinally, with two nulls counting as equal, before the
    /// comparer is consulted for the source option.
    /// </summary>
    public bool Equals(OutlinePermissionInfo obj, System.Collections.IEqualityComparer comp)
    {
        if (((object)this) != null)
        {
            if (((object)obj) != null)
            {
                if (string.Equals(this.ObjectTypeName, obj.ObjectTypeName))
                {
                    if (string.Equals(this.TargetName, obj.TargetName))
                    {
                        if (string.Equals(this.PermissionText, obj.PermissionText))
                        {
                            return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<int>>(comp, this.SourceIndex, obj.SourceIndex);
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }
        else
        {
            return !(((object)obj) != null);
        }
    }

    /// <summary>
    /// Same field-by-field check as the comparer overload, using F# ER equality for the int option,
    /// which agrees with it for int values.
    /// </summary>
    public bool Equals(OutlinePermissionInfo obj)
    {
        if (((object)this) != null)
        {
            if (((object)obj) != null)
            {
                if (string.Equals(this.ObjectTypeName, obj.ObjectTypeName))
                {
                    if (string.Equals(this.TargetName, obj.TargetName))
                    {
                        if (string.Equals(this.PermissionText, obj.PermissionText))
                        {
                            return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Microsoft.FSharp.Core.FSharpOption<int>>(this.SourceIndex, obj.SourceIndex);
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }
        else
        {
            return !(((object)obj) != null);
        }
    }

    /// <summary>
    /// Used by hashed collections; pairs with GetHashCode so that equal entries land in the same
    /// bucket.
    /// </summary>
    public sealed override bool Equals(object obj)
    {
        OutlinePermissionInfo a = (obj as OutlinePermissionInfo);
        if (a != null)
        {
            return Equals(a);
        }
        else
        {
            return false;
        }
    }
}
