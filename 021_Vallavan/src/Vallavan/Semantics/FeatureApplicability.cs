/*
 * Models a feature's status as a three-case union: Applicable, NotApplicable and NotSupported.
 * Each case has one shared static instance, and the cases are told apart by the integer _tag, 0, 1
 * or 2. Equality, hashing and ordering look at that tag alone, so two objects with the same tag
 * behave as equal. Ordering follows tag order, with null below any value. IsEnabled reduces the
 * three cases to a yes/no answer.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;

namespace Vallavan.Semantics;

[Serializable, StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto), RequireQualifiedAccess, DebuggerDisplay("{__DebugDisplay(),nq}"), CompilationMapping(SourceConstructFlags.SumType)]
public sealed class FeatureApplicability : IEquatable<FeatureApplicability>, IStructuralEquatable, IComparable<FeatureApplicability>, IComparable, IStructuralComparable
{
    /// <summary>
    /// Internal, so outside code gets only the three static instances; a tag other than 0, 1 or 2
    /// would match none of the Is properties.
    /// </summary>
    [DebuggerNonUserCode]
    internal FeatureApplicability(int _tag) { this._tag = _tag; }
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _tag;
    /// <summary>
    /// Shared instances returned by the static properties, so callers reuse these three objects
    /// instead of allocating.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly FeatureApplicability _unique_Applicable = new FeatureApplicability(0);
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly FeatureApplicability _unique_NotApplicable = new FeatureApplicability(1);
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly FeatureApplicability _unique_NotSupported = new FeatureApplicability(2);
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public static FeatureApplicability Applicable { [DebuggerNonUserCode, CompilationMapping(SourceConstructFlags.UnionCase, 0)] get { return _unique_Applicable; } }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsApplicable { [DebuggerNonUserCode] get { return Tag == 0; } }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public static FeatureApplicability NotApplicable { [DebuggerNonUserCode, CompilationMapping(SourceConstructFlags.UnionCase, 1)] get { return _unique_NotApplicable; } }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsNotApplicable { [DebuggerNonUserCode] get { return Tag == 1; } }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public static FeatureApplicability NotSupported { [DebuggerNonUserCode, CompilationMapping(SourceConstructFlags.UnionCase, 2)] get { return _unique_NotSupported; } }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsNotSupported { [DebuggerNonUserCode] get { return Tag == 2; } }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public int Tag { [DebuggerNonUserCode] get { return _tag; } }
    [DebuggerNonUserCode]
    internal object __DebugDisplay()
    {
        return Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<FeatureApplicability, string>>(new Microsoft.FSharp.Core.PrintfFormat<FSharpFunc<FeatureApplicability, string>, Microsoft.FSharp.Core.Unit, string, string, string>("%+0.8A")).Invoke(this);
    }
    public override string ToString()
    {
        return Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<FeatureApplicability, string>>(new Microsoft.FSharp.Core.PrintfFormat<FSharpFunc<FeatureApplicability, string>, Microsoft.FSharp.Core.Unit, string, string, FeatureApplicability>("%+A")).Invoke(this);
    }
    /// <summary>
    /// Orders by tag difference. NotSupported (2) against Applicable (0) returns 2 and the reverse
    /// returns -2. A null argument gives 1, placing null below any value.
    /// </summary>
    public int CompareTo(FeatureApplicability obj)
    {
        if (this != null)
        {
            if (obj != null)
            {
                int tag = this._tag;
                int tag2 = obj._tag;
                if (tag == tag2)
                {
                    return 0;
                }
                return tag - tag2;
            }
            return 1;
        }
        else if (obj != null)
        {
            return -1;
        }
        return 0;
    }
    public int CompareTo(object obj)
    {
        // A non-null argument of another type fails the cast with InvalidCastException; null
        // passes through and yields 1.
        return CompareTo((FeatureApplicability)obj);
    }
    /// <summary>
    /// The comparer argument is ignored; the result is the same tag ordering as the typed
    /// CompareTo.
    /// </summary>
    public int CompareTo(object obj, IComparer comp)
    {
        FeatureApplicability FeatureApplicability = (FeatureApplicability)obj;
        if (this != null)
        {
            if ((FeatureApplicability)obj != null)
            {
                int tag = this._tag;
                int tag2 = FeatureApplicability._tag;
                if (tag == tag2)
                {
                    return 0;
                }
                return tag - tag2;
            }
            return 1;
        }
        else if ((FeatureApplicability)obj != null)
        {
            return -1;
        }
        return 0;
    }
    /// <summary>
    /// The hash is the tag itself, 0 to 2, which keeps it consistent with the tag-based Equals; the
    /// comparer is ignored.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
        if (this != null)
        {
            return this._tag;
        }
        return 0;
    }
    public sealed override int GetHashCode()
    {
        return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }
    public bool Equals(FeatureApplicability obj, IEqualityComparer comp)
    {
        if (this != null)
        {
            if (obj != null)
            {
                int tag = this._tag;
                int tag2 = obj._tag;
                return tag == tag2;
            }
            return false;
        }
        else
        {
            return !(obj != null);
        }
    }
    /// <summary>
    /// Returns false for null or any other type instead of throwing, unlike CompareTo(object).
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp)
    {
        FeatureApplicability FeatureApplicability = this;
        FeatureApplicability other = obj as FeatureApplicability;
        if (other != null)
        {
            return FeatureApplicability.Equals(other, comp);
        }
        return false;
    }
    /// <summary>
    /// Only Applicable gives true; NotApplicable and NotSupported give false. Because only tags 1
    /// and 2 are excluded, any tag outside 0 to 2 would also give true.
    /// </summary>
    public bool IsEnabled
    {
        get
        {
            int tag = this.Tag;
            if (tag == 0 || (tag != 1 && tag != 2))
            {
                return true;
            }
            return false;
        }
    }
    /// <summary>
    /// Compares tags, so separately built instances with the same tag are equal; a null argument
    /// gives false.
    /// </summary>
    public bool Equals(FeatureApplicability obj)
    {
        if (this != null)
        {
            if (obj != null)
            {
                int tag = this._tag;
                int tag2 = obj._tag;
                return tag == tag2;
            }
            return false;
        }
        else
        {
            return !(obj != null);
        }
    }
    /// <summary>
    /// Routes through the typed Equals so both overloads agree with each other and with
    /// GetHashCode.
    /// </summary>
    public sealed override bool Equals(object obj)
    {
        FeatureApplicability other = obj as FeatureApplicability;
        if (other != null)
        {
            return Equals(other);
        }
        return false;
    }
}
