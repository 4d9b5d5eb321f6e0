/*
 * A selector with two cases, Variables (tag 0) or Properties (tag 1), stored in a struct whose
 * only field is _tag. The static properties are the public way to get each case, and the Is
 * properties test the tag. Equality, hashing and ordering all go by the tag value alone, so two
 * values of the same case are always equal and interchangeable.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.FSharp.Core;

namespace Vallavan.Workspace;

/// <summary>
/// default(DirectoryAppPropsProperty) has tag 0, so an uninitialised field or array slot reads as
/// Variables.
/// </summary>
[Serializable]
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
[Struct]
[RequireQualifiedAccess]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
[CompilationMapping(SourceConstructFlags.SumType)]
public readonly struct DirectoryAppPropsProperty : IEquatable<DirectoryAppPropsProperty>, IStructuralEquatable, IComparable<DirectoryAppPropsProperty>, IComparable, IStructuralComparable
{
    /// <summary>
    /// 0 for Variables, 1 for Properties; the struct has no other state.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _tag;

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public static DirectoryAppPropsProperty Variables
    {
        [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
        get => new DirectoryAppPropsProperty(0);
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsVariables => Tag == 0;

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public static DirectoryAppPropsProperty Properties
    {
        [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
        get => new DirectoryAppPropsProperty(1);
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsProperties => Tag == 1;

    /// <summary>
    /// Keeps this type's fields and properties from being trimmed along with the constructor. Any
    /// int is stored as given, and a tag other than 0 or 1 makes both IsVariables and IsProperties
    /// false.
    /// </summary>
    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(DirectoryAppPropsProperty))]
    [DebuggerNonUserCode]
    internal DirectoryAppPropsProperty(int _tag)
    {
        this._tag = _tag;
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public int Tag => _tag;

    [SpecialName]
    [DebuggerNonUserCode]
    internal object __DebugDisplay()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<DirectoryAppPropsProperty, string>>(
            new PrintfFormat<FSharpFunc<DirectoryAppPropsProperty, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    public override string ToString()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<DirectoryAppPropsProperty, string>>(
            new PrintfFormat<FSharpFunc<DirectoryAppPropsProperty, string>, Unit, string, string, DirectoryAppPropsProperty>("%+A")).Invoke(this);
    }

    /// <summary>
    /// Variables sorts before Properties: comparing them gives 0 - 1 = -1, and the reverse order
    /// gives 1.
    /// </summary>
    public int CompareTo(DirectoryAppPropsProperty obj)
    {
        if (_tag == obj._tag)
        {
            return 0;
        }
        return _tag - obj._tag;
    }

    public int CompareTo(object obj)
    {
        return CompareTo((DirectoryAppPropsProperty)obj);
    }

    /// <summary>
    /// Casts first, so a null or foreign object throws; comp is unused because there is no payload
    /// to compare.
    /// </summary>
    public int CompareTo(object obj, IComparer comp)
    {
        var other = (DirectoryAppPropsProperty)obj;
        if (_tag == other._tag)
        {
            return 0;
        }
        return _tag - other._tag;
    }

    /// <summary>
    /// Returns the tag unchanged, 0 for Variables and 1 for Properties.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
        return _tag;
    }

    public override int GetHashCode()
    {
        return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// Equality is tag equality, and comp is ignored.
    /// </summary>
    public bool Equals(DirectoryAppPropsProperty obj, IEqualityComparer comp)
    {
        return _tag == obj._tag;
    }

    public bool Equals(object obj, IEqualityComparer comp)
    {
        if (obj is DirectoryAppPropsProperty other)
        {
            return Equals(other, comp);
        }
        return false;
    }

    public bool Equals(DirectoryAppPropsProperty obj)
    {
        return _tag == obj._tag;
    }

    public override bool Equals(object obj)
    {
        if (obj is DirectoryAppPropsProperty other)
        {
            return Equals(other);
        }
        return false;
    }
}
