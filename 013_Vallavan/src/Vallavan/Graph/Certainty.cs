/*
 * A three-case union of singleton values, each told apart by its integer tag: True is 0, False is
 * 1 and Maybe is 2. Equality, hashing and ordering all go by the tag alone, so two instances with
 * the same tag are equal even if one was made through the internal constructor.
 */
using System;
using System.Collections;
using System.Diagnostics;
using Microsoft.FSharp.Core;

namespace Vallavan.Graph;

/// <summary>
/// Whether a record operation runs its triggers: surely (True), surely not (False, the bypass
/// forms) or perhaps (Maybe).
/// </summary>
[Serializable]
[RequireQualifiedAccess]
[CompilationMapping(SourceConstructFlags.SumType)]
public sealed class Certainty : IEquatable<Certainty>, IStructuralEquatable, IComparable<Certainty>, IComparable
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _tag;

    internal Certainty(int _tag) { this._tag = _tag; }

    public int Tag => _tag;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly Certainty _unique_True = new Certainty(0);

    public static Certainty True { [CompilationMapping(SourceConstructFlags.UnionCase, 0)] get => _unique_True; }

    public bool IsTrue => _tag == 0;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly Certainty _unique_False = new Certainty(1);

    public static Certainty False { [CompilationMapping(SourceConstructFlags.UnionCase, 1)] get => _unique_False; }

    public bool IsFalse => _tag == 1;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly Certainty _unique_Maybe = new Certainty(2);

    public static Certainty Maybe { [CompilationMapping(SourceConstructFlags.UnionCase, 2)] get => _unique_Maybe; }

    public bool IsMaybe => _tag == 2;

    /// <summary>
    /// Indexed by the tag, so the order must stay True, False, Maybe to match the tags given to the
    /// singletons.
    /// </summary>
    private static readonly string[] caseNames = { "True", "False", "Maybe" };

    public override string ToString() => caseNames[_tag];

    public bool Equals(Certainty obj, IEqualityComparer comp) => obj is not null && _tag == obj._tag;

    public bool Equals(object obj, IEqualityComparer comp) => obj is Certainty other && Equals(other, comp);

    public bool Equals(Certainty obj) => obj is not null && _tag == obj._tag;

    public override bool Equals(object obj) => obj is Certainty other && Equals(other);

    /// <summary>
    /// The tag doubles as the hash, so equal cases hash alike whatever comparer is passed.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp) => _tag;

    public override int GetHashCode() => _tag;

    /// <summary>
    /// Orders by tag, giving True before False before Maybe. A null argument makes this instance
    /// the greater and returns 1.
    /// </summary>
    public int CompareTo(Certainty obj) => obj is null ? 1 : _tag.CompareTo(obj._tag);

    public int CompareTo(object obj) => CompareTo((Certainty)obj);
}
