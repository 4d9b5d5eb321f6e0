/*
 * Represents the direction of a for loop as two cases, To and DownTo, which carry no data. Each
 * case is a nested sealed subclass with a single shared instance that the static To and DownTo
 * properties return. Callers can test a value with IsTo, IsDownTo or Tag. Equals compares only the
 * tags, so it gives the right answer even for instances other than the shared ones. Hashing
 * returns the tag, and printing goes through the F# %A formatter.
 */
using System;
using System.Collections;
using System.Collections.Immutable;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax;

/// <summary>
/// The direction of a for loop.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
public abstract class ForDirection : IEquatable<ForDirection>, IStructuralEquatable
{
    public static class Tags
    {
        /// <summary>
        /// Tag values 0 and 1 must match the numbers passed to base(...) by _To and _DownTo.
        /// </summary>
        public const int To = 0;
        public const int DownTo = 1;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _tag;

    /// <summary>
    /// Both instances are built when the type initializes. The properties below return these
    /// instances and never create new ones.
    /// </summary>
    internal static readonly ForDirection _unique_To = new _To();
    internal static readonly ForDirection _unique_DownTo = new _DownTo();

    /// <summary>
    /// The constructor is internal, so outside this assembly no further cases or instances can be
    /// made.
    /// </summary>
    internal ForDirection(int _tag)
    {
        this._tag = _tag;
    }

    public int Tag => _tag;

    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static ForDirection To => _unique_To;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsTo => _tag == 0;

    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static ForDirection DownTo => _unique_DownTo;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsDownTo => _tag == 1;

    [Serializable]
    internal sealed class _To : ForDirection
    {
        internal _To() : base(0) { }
    }

    [Serializable]
    internal sealed class _DownTo : ForDirection
    {
        /// <summary>
        /// The 1 passed to the base constructor is what makes IsDownTo true for this case.
        /// </summary>
        internal _DownTo() : base(1) { }
    }

    public bool Equals(ForDirection obj, IEqualityComparer comp)
    {
        if (obj is null) return false;
        // Different tags mean different directions. Equal tags are enough, because neither case
        // has fields.
        if (_tag != obj._tag) return false;
        return true;
    }

    public bool Equals(ForDirection obj) => Equals(obj, LanguagePrimitives.GenericEqualityComparer);

    public bool Equals(object obj, IEqualityComparer comp) => obj is ForDirection o && Equals(o, comp);

    public sealed override bool Equals(object obj) => obj is ForDirection o && Equals(o, LanguagePrimitives.GenericEqualityComparer);

    public int GetHashCode(IEqualityComparer comp)
    {
        var num = 0;
        // To hashes to 0 and DownTo to 1, matching tag-only equality.
        return _tag;
    }

    public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    [DebuggerNonUserCode]
    internal object __DebugDisplay()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ForDirection, string>>(new PrintfFormat<FSharpFunc<ForDirection, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    public override string ToString()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ForDirection, string>>(new PrintfFormat<FSharpFunc<ForDirection, string>, Unit, string, string, ForDirection>("%+A")).Invoke(this);
    }
}
