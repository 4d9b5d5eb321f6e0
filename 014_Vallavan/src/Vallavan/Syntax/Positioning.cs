/*
 * Models a data-free four-way choice (Before, After, First or Last) as a closed class hierarchy
 * keyed by an integer tag. Each case exists once, as a static singleton returned by its property.
 * Callers can test a value with the Is properties, switch on Tag against the Tags constants, or
 * use Equals. Equality and hashing look only at the tag.
 */
using System;
using System.Collections;
using System.Collections.Immutable;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax;

/// <summary>
/// Where a change places its items relative to an anchor.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
public abstract class Positioning : IEquatable<Positioning>, IStructuralEquatable
{
    /// <summary>
    /// These constants must equal the numbers each nested case passes to the base constructor and
    /// the numbers the Is properties test. Changing one without the others breaks switches on Tag.
    /// </summary>
    public static class Tags
    {
        public const int Before = 0;
        public const int After = 1;
        public const int First = 2;
        public const int Last = 3;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _tag;

    /// <summary>
    /// Created once when the type initialises. The public case properties hand out these shared
    /// instances, so every Before value is the same object.
    /// </summary>
    internal static readonly Positioning _unique_Before = new _Before();
    internal static readonly Positioning _unique_After = new _After();
    internal static readonly Positioning _unique_First = new _First();
    internal static readonly Positioning _unique_Last = new _Last();

    /// <summary>
    /// The constructor is internal, so only code in this assembly, here the nested case classes,
    /// can derive new cases.
    /// </summary>
    internal Positioning(int _tag)
    {
        this._tag = _tag;
    }

    public int Tag => _tag;

    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static Positioning Before => _unique_Before;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsBefore => _tag == 0;

    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static Positioning After => _unique_After;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsAfter => _tag == 1;

    [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
    public static Positioning First => _unique_First;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsFirst => _tag == 2;

    [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
    public static Positioning Last => _unique_Last;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsLast => _tag == 3;

    [Serializable]
    internal sealed class _Before : Positioning
    {
        internal _Before() : base(0) { }
    }

    [Serializable]
    internal sealed class _After : Positioning
    {
        internal _After() : base(1) { }
    }

    [Serializable]
    internal sealed class _First : Positioning
    {
        internal _First() : base(2) { }
    }

    [Serializable]
    internal sealed class _Last : Positioning
    {
        internal _Last() : base(3) { }
    }

    /// <summary>
    /// Two values are equal exactly when their tags match. The comparer is never consulted because
    /// no case carries data.
    /// </summary>
    public bool Equals(Positioning obj, IEqualityComparer comp)
    {
        if (obj is null) return false;
        if (_tag != obj._tag) return false;
        return true;
    }

    public bool Equals(Positioning obj) => Equals(obj, LanguagePrimitives.GenericEqualityComparer);

    public bool Equals(object obj, IEqualityComparer comp) => obj is Positioning o && Equals(o, comp);

    public sealed override bool Equals(object obj) => obj is Positioning o && Equals(o, LanguagePrimitives.GenericEqualityComparer);

    public int GetHashCode(IEqualityComparer comp)
    {
        var num = 0;
        // The tag itself is the hash, so Before hashes to 0 and Last to 3, in line with tag-only
        // equality.
        return _tag;
    }

    public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    [DebuggerNonUserCode]
    internal object __DebugDisplay()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Positioning, string>>(new PrintfFormat<FSharpFunc<Positioning, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    public override string ToString()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Positioning, string>>(new PrintfFormat<FSharpFunc<Positioning, string>, Unit, string, string, Positioning>("%+A")).Invoke(this);
    }
}
