/*
 * Models a sort direction as exactly two shared instances, Ascending and Descending, told apart
 * only by their tag. Neither case carries data, so equality reduces to comparing tags. The hash is
 * the tag itself, 0 or 1, whatever comparer is passed.
 */
using System;
using System.Collections;
using System.Collections.Immutable;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax;

/// <summary>
/// A sort direction.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
public abstract class SortDirection : IEquatable<SortDirection>, IStructuralEquatable
{
    public static class Tags
    {
        public const int Ascending = 0;
        public const int Descending = 1;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _tag;

    /// <summary>
    /// The only instances the shown code builds; the case constructors are internal, so other
    /// assemblies cannot add more.
    /// </summary>
    internal static readonly SortDirection _unique_Ascending = new _Ascending();
    internal static readonly SortDirection _unique_Descending = new _Descending();

    internal SortDirection(int _tag)
    {
        this._tag = _tag;
    }

    public int Tag => _tag;

    /// <summary>
    /// Returns the same object on every call, so values obtained from these properties also match
    /// by reference.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static SortDirection Ascending => _unique_Ascending;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsAscending => _tag == 0;

    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static SortDirection Descending => _unique_Descending;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsDescending => _tag == 1;

    [Serializable]
    internal sealed class _Ascending : SortDirection
    {
        internal _Ascending() : base(0) { }
    }

    [Serializable]
    internal sealed class _Descending : SortDirection
    {
        internal _Descending() : base(1) { }
    }

    /// <summary>
    /// Compares tags rather than references, so any second instance carrying the same tag still
    /// counts as equal.
    /// </summary>
    public bool Equals(SortDirection obj, IEqualityComparer comp)
    {
        if (obj is null) return false;
        if (_tag != obj._tag) return false;
        return true;
    }

    public bool Equals(SortDirection obj) => Equals(obj, LanguagePrimitives.GenericEqualityComparer);

    public bool Equals(object obj, IEqualityComparer comp) => obj is SortDirection o && Equals(o, comp);

    public sealed override bool Equals(object obj) => obj is SortDirection o && Equals(o, LanguagePrimitives.GenericEqualityComparer);

    public int GetHashCode(IEqualityComparer comp)
    {
        var num = 0;
        // The hash is just the tag, 0 for Ascending and 1 for Descending; comp is never consulted.
        return _tag;
    }

    public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    [DebuggerNonUserCode]
    internal object __DebugDisplay()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<SortDirection, string>>(new PrintfFormat<FSharpFunc<SortDirection, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    /// <summary>
    /// Formats the direction with the FSharp.Core %A structured printer.
    /// </summary>
    public override string ToString()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<SortDirection, string>>(new PrintfFormat<FSharpFunc<SortDirection, string>, Unit, string, string, SortDirection>("%+A")).Invoke(this);
    }
}
