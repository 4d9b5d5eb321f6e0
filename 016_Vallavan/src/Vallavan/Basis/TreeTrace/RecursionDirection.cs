/*
 * A two-case F# union: TopDown has tag 0 and BottomUp has tag 1, and LinkedTraceNode.Recurse uses
 * it to choose the walk direction. Each case is kept as one shared instance, but equality, hashing
 * and ordering all go by the tag, so values compare by case rather than by reference. Ordering
 * puts TopDown before BottomUp, and a null argument sorts before any value.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Core;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;

namespace Vallavan.Basis.TreeTrace;

[global::System.Diagnostics.DebuggerDisplayAttribute("{__DebugDisplay(),nq}")]
[global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.SumType)]
[global::Microsoft.FSharp.Core.RequireQualifiedAccessAttribute]
[global::System.Serializable]
[global::System.Runtime.InteropServices.StructLayoutAttribute(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
public sealed class RecursionDirection : IEquatable<RecursionDirection>, IStructuralEquatable, IComparable<RecursionDirection>, IComparable, IStructuralComparable
{
    /// <summary>
    /// The case number, 0 or 1; it is the only state and the sole input to every comparison and to
    /// the hash.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly int _tag;

    /// <summary>
    /// Internal, so outside the assembly values are reached only through TopDown and BottomUp.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(
        global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields
        | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields
        | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicNestedTypes
        | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicNestedTypes
        | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties
        | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties,
        typeof(global::Vallavan.Basis.TreeTrace.RecursionDirection))]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal RecursionDirection(int _tag)
    {
        this._tag = _tag;
    }

    /// <summary>
    /// The shared instance returned by TopDown.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly RecursionDirection _unique_TopDown = new RecursionDirection(0);

    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 0)]
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public static RecursionDirection TopDown =>
        _unique_TopDown;

    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public bool IsTopDown =>
        _tag == 0;

    /// <summary>
    /// The shared instance returned by BottomUp.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly RecursionDirection _unique_BottomUp = new RecursionDirection(1);

    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 1)]
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public static RecursionDirection BottomUp =>
        _unique_BottomUp;

    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public bool IsBottomUp =>
        _tag == 1;

    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public int Tag =>
        _tag;

    /// <summary>
    /// Text for the debugger view, produced with F# %A formatting.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.SpecialName]
    internal object __DebugDisplay() =>
        PrintFormatToString<FSharpFunc<RecursionDirection, string>>(new PrintfFormat<FSharpFunc<RecursionDirection, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);

    /// <summary>
    /// Uses F# structural %+A formatting of the case.
    /// </summary>
    public override string ToString() =>
        PrintFormatToString<FSharpFunc<RecursionDirection, string>>(new PrintfFormat<FSharpFunc<RecursionDirection, string>, Unit, string, string, RecursionDirection>("%+A")).Invoke(this);

    /// <summary>
    /// Returns -1, 0 or 1 from the tags, so TopDown against BottomUp gives -1; a null argument
    /// gives 1.
    /// </summary>
    public int CompareTo(RecursionDirection obj)
    {
        if (this is null)
        {
            if (obj is null)
            {
                return 0;
            }

            return -1;
        }

        if (obj is null)
        {
            return 1;
        }

        int index1 = _tag;
        int index2 = obj._tag;

        if (index1 == index2)
        {
            return 0;
        }

        return index1.CompareTo(index2);
    }

    /// <summary>
    /// The cast throws InvalidCastException for a non-null object of another type; null passes the
    /// cast and yields 1.
    /// </summary>
    public int CompareTo(object obj) =>
        CompareTo((RecursionDirection)obj);

    /// <summary>
    /// Same ordering as the typed overload; comp is never used, since the tag is a plain integer.
    /// </summary>
    public int CompareTo(object obj, IComparer comp)
    {
        var objTyped = (RecursionDirection)obj;

        if (this is null)
        {
            if (objTyped is null)
            {
                return 0;
            }

            return -1;
        }

        if (objTyped is null)
        {
            return 1;
        }

        int index1 = _tag;
        int index2 = objTyped._tag;

        if (index1 == index2)
        {
            return 0;
        }

        return index1.CompareTo(index2);
    }

    /// <summary>
    /// The hash is the tag itself, 0 or 1, which agrees with Equals because that also compares only
    /// tags; comp is ignored.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
        if (this is null)
        {
            return 0;
        }

        return _tag;
    }

    public sealed override int GetHashCode() =>
        GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    /// <summary>
    /// comp is ignored; two values are equal when their tags match.
    /// </summary>
    public bool Equals(RecursionDirection obj, IEqualityComparer comp)
    {
        if (this is null)
        {
            return obj is null;
        }

        if (obj is null)
        {
            return false;
        }

        int index1 = _tag;
        int index2 = obj._tag;

        return index1 == index2;
    }

    /// <summary>
    /// Any object that is not a RecursionDirection, null included, is unequal.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp)
    {
        var objTyped = obj as RecursionDirection;

        if (objTyped is not null)
        {
            return Equals(objTyped, comp);
        }

        return false;
    }

    /// <summary>
    /// Equal exactly when the tags match, so a separately constructed value with tag 0 equals the
    /// shared TopDown.
    /// </summary>
    public bool Equals(RecursionDirection obj)
    {
        if (this is null)
        {
            return obj is null;
        }

        if (obj is null)
        {
            return false;
        }

        int index1 = _tag;
        int index2 = obj._tag;

        return index1 == index2;
    }

    /// <summary>
    /// Gives false for null or for any other type.
    /// </summary>
    public sealed override bool Equals(object obj)
    {
        var objTyped = obj as RecursionDirection;

        if (objTyped is not null)
        {
            return Equals(objTyped);
        }

        return false;
    }
}
