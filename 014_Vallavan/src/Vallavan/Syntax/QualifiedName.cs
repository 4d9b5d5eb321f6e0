/*
 * Holds a dotted AL name as an immutable array of identifiers. Its equality, hashing and ordering
 * all defer to the F# generic comparers over that array, so names match or sort purely by their
 * segments. The object-typed overloads cast and forward to the typed ones, and the parameterless
 * overloads supply the default generic comparer. ToAlString renders the segments back to AL text.
 */
using System;
using System.Collections;
using System.Collections.Immutable;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax;

/// <summary>
/// A dotted name: one identifier per segment.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
public sealed class QualifiedName : IEquatable<QualifiedName>, IStructuralEquatable, IComparable<QualifiedName>, IComparable, IStructuralComparable
{
    /// <summary>
    /// The only state. Every equality, hash and comparison below is computed from this array alone.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly ImmutableArray<Identifier> identifiers;

    public QualifiedName(ImmutableArray<Identifier> identifiers)
    {
        this.identifiers = identifiers;
    }

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public ImmutableArray<Identifier> Identifiers => identifiers;

    public bool Equals(QualifiedName obj, IEqualityComparer comp)
    {
        if (obj is null) return false;
        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Identifier>>(comp, identifiers, obj.identifiers);
    }

    public bool Equals(QualifiedName obj) => Equals(obj, LanguagePrimitives.GenericEqualityComparer);

    public bool Equals(object obj, IEqualityComparer comp) => obj is QualifiedName o && Equals(o, comp);

    public override bool Equals(object obj) => obj is QualifiedName o && Equals(o, LanguagePrimitives.GenericEqualityComparer);

    public int GetHashCode(IEqualityComparer comp)
    {
        var num = 0;
        // With num still zero the shift terms add nothing, so the hash is the array's hash under
        // comp plus -1640531527.
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Identifier>>(comp, identifiers) + ((num << 6) + (num >> 2)));
        return num;
    }

    public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    public int CompareTo(QualifiedName obj, IComparer comp)
    {
        // A null argument sorts before any name, so every name compares greater than null.
        if (obj is null) return 1;
        int c;
        c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<ImmutableArray<Identifier>>(comp, identifiers, obj.identifiers);
        if (c != 0) return c;
        return 0;
    }

    public int CompareTo(QualifiedName obj) => CompareTo(obj, LanguagePrimitives.GenericComparer);

    /// <summary>
    /// A null object casts to a null name and yields 1. An object of any other type fails the cast
    /// with InvalidCastException.
    /// </summary>
    public int CompareTo(object obj) => CompareTo((QualifiedName)obj, LanguagePrimitives.GenericComparer);

    public int CompareTo(object obj, IComparer comp) => CompareTo((QualifiedName)obj, comp);

    [DebuggerNonUserCode]
    internal object __DebugDisplay()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<QualifiedName, string>>(new PrintfFormat<FSharpFunc<QualifiedName, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    public override string ToString()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<QualifiedName, string>>(new PrintfFormat<FSharpFunc<QualifiedName, string>, Unit, string, string, QualifiedName>("%+A")).Invoke(this);
    }

    /// <summary>
    /// The name as AL text: each segment quoted where AL needs quotes, joined by the separator
    /// (a dot when none is given).
    /// </summary>
    public string ToAlString(FSharpOption<char> separator)
    {
        // A null option is F#'s None, which selects the dot. With Some('/') two segments come out
        // joined by a slash, each segment first passed through quotedWhenRequired. An empty array
        // gives an empty string.
        var sep = separator == null ? '.' : separator.Value;
        return string.Join(sep.ToString(), identifiers.Select(i => AlQuoting.quotedWhenRequired(i.Name)));
    }

    /// <summary>
    /// Passes null, which is None, so the default dot separator is used.
    /// </summary>
    public string DebuggerDisplay => ToAlString(null);
}
