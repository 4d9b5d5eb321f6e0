/*
 * Represents a three-state truth value (true, false or undefined) as a struct holding one integer
 * tag. The static True, False and Undefined properties build values with tags 0, 1 and 2, and the
 * Is properties test that tag. Equality, hashing and ordering all work on the tag alone. OfBool
 * maps a plain bool or an optional bool into the three states, with a missing value becoming
 * Undefined, and MayBeTrue groups the states that are not definitely false.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Microsoft.FSharp.Core;

namespace Vallavan.Basis;

[Serializable]
[RequireQualifiedAccess]
[Struct]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
[CompilationMapping(SourceConstructFlags.SumType)]
public readonly struct ThreeValuedLogic : IEquatable<ThreeValuedLogic>, IStructuralEquatable, IComparable<ThreeValuedLogic>, IComparable, IStructuralComparable
{
    /// <summary>
    /// The tag is 0 for True, 1 for False and 2 for Undefined; default(ThreeValuedLogic) has tag 0
    /// and so equals True.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _tag;

    /// <summary>
    /// Builds a fresh value on each call, but equality uses only the tag, so any two True values
    /// compare equal.
    /// </summary>
    [DebuggerNonUserCode]
    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public static ThreeValuedLogic True => new ThreeValuedLogic(0);

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsTrue
    {
        [DebuggerNonUserCode]
        get { return _tag == 0; }
    }

    [DebuggerNonUserCode]
    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public static ThreeValuedLogic False => new ThreeValuedLogic(1);

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsFalse
    {
        [DebuggerNonUserCode]
        get { return _tag == 1; }
    }

    [DebuggerNonUserCode]
    [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public static ThreeValuedLogic Undefined => new ThreeValuedLogic(2);

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsUndefined
    {
        [DebuggerNonUserCode]
        get { return _tag == 2; }
    }

    /// <summary>
    /// Stores the tag without a range check; the three static properties are the only shown
    /// callers.
    /// </summary>
    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ThreeValuedLogic))]
    [DebuggerNonUserCode]
    internal ThreeValuedLogic(int _tag)
    {
        this._tag = _tag;
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public int Tag
    {
        [DebuggerNonUserCode]
        get { return _tag; }
    }

    /// <summary>
    /// Backs the DebuggerDisplay attribute on the type and prints the value through F# structured
    /// formatting.
    /// </summary>
    [SpecialName]
    [DebuggerNonUserCode]
    internal object __DebugDisplay()
    {
        return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString(new global::Microsoft.FSharp.Core.PrintfFormat<FSharpFunc<ThreeValuedLogic, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    public override string ToString()
    {
        return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString(new global::Microsoft.FSharp.Core.PrintfFormat<FSharpFunc<ThreeValuedLogic, string>, Unit, string, string, ThreeValuedLogic>("%+A")).Invoke(this);
    }

    /// <summary>
    /// Order follows the tag, True &lt; False &lt; Undefined, and the result is the tag difference;
    /// True against Undefined gives 0 - 2 = -2.
    /// </summary>
    public int CompareTo(ThreeValuedLogic obj)
    {
        int thisTag = _tag;
        int objTag = obj._tag;
        return thisTag == objTag ? 0 : thisTag - objTag;
    }

    public int CompareTo(object obj)
    {
        return CompareTo((ThreeValuedLogic)obj);
    }

    /// <summary>
    /// Ignores comp and casts obj, so a boxed value of another type throws InvalidCastException.
    /// </summary>
    public int CompareTo(object obj, global::System.Collections.IComparer comp)
    {
        ThreeValuedLogic objTyped = (ThreeValuedLogic)obj;
        int thisTag = _tag;
        int objTag = objTyped._tag;
        return thisTag == objTag ? 0 : thisTag - objTag;
    }

    /// <summary>
    /// The tag itself is the hash, so the three states hash to 0, 1 and 2.
    /// </summary>
    public int GetHashCode(global::System.Collections.IEqualityComparer comp)
    {
        return _tag;
    }

    public override int GetHashCode()
    {
        return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// Compares tags only; the comparer is not used.
    /// </summary>
    public bool Equals(ThreeValuedLogic obj, global::System.Collections.IEqualityComparer comp)
    {
        int thisTag = _tag;
        int objTag = obj._tag;
        return thisTag == objTag;
    }

    public bool Equals(object obj, global::System.Collections.IEqualityComparer comp)
    {
        return obj is ThreeValuedLogic objTyped && Equals(objTyped, comp);
    }

    /// <summary>
    /// True for True and Undefined, and false for False.
    /// </summary>
    public bool MayBeTrue
    {
        get
        {
            return _tag is 0 or 2;
        }
    }

    public static ThreeValuedLogic OfBool(bool b)
    {
        return b ? True : False;
    }

    /// <summary>
    /// F# represents None as null, so a null option gives Undefined, Some true gives True and Some
    /// false gives False.
    /// </summary>
    public static ThreeValuedLogic OfBool(FSharpOption<bool> bOpt)
    {
        return bOpt is null ? Undefined : bOpt.Value ? True : False;
    }

    public bool Equals(ThreeValuedLogic obj)
    {
        int thisTag = _tag;
        int objTag = obj._tag;
        return thisTag == objTag;
    }

    public override bool Equals(object obj)
    {
        return obj is ThreeValuedLogic objTyped && Equals(objTyped);
    }
}
