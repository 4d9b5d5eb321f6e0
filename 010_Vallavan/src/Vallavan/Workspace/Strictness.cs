/*
 * Holds the two strictness modes as shared instances told apart by their tag. Equality and hashing
 * use only the tag. Unlike several neighbouring tagged types, it defines no ordering.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Workspace;

/// <summary>
/// How a workspace definition treats folders that do not exist: Strict fails, Relaxed leaves them out.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
public sealed class Strictness : IEquatable<Strictness>, IStructuralEquatable
{
    internal readonly int _tag;

    internal Strictness(int _tag)
    {
        this._tag = _tag;
    }

    /// <summary>
    /// Strict is tag 0 and Relaxed is tag 1. Both instances are built once and shared.
    /// </summary>
    internal static readonly Strictness _unique_Strict = new Strictness(0);
    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static Strictness Strict => _unique_Strict;
    public bool IsStrict => _tag == 0;
    internal static readonly Strictness _unique_Relaxed = new Strictness(1);
    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static Strictness Relaxed => _unique_Relaxed;
    public bool IsRelaxed => _tag == 1;

    public int Tag => _tag;

    public static class Tags
    {
        public const int Strict = 0;
        public const int Relaxed = 1;
    }

    /// <summary>
    /// Index i holds the name of tag i, which ToString relies on.
    /// </summary>
    private static readonly string[] caseNames = { "Strict", "Relaxed" };

    public override string ToString() => caseNames[_tag];

    /// <summary>
    /// Equal only when the tags match. Null is never equal.
    /// </summary>
    public bool Equals(Strictness obj) => obj is not null && _tag == obj._tag;
    public override bool Equals(object obj) => obj is Strictness other && Equals(other);
    /// <summary>
    /// The comparer is ignored because the tag is the only state.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp) => Equals(obj);
    public override int GetHashCode() => _tag;
    public int GetHashCode(IEqualityComparer comp) => _tag;

}
