/*
 * Pairs an interface name with its implementation name, plus source positions, as an immutable
 * record. Equality compares left, then right, then positions under a single comparer and stops at
 * the first mismatch, so the same two names read from different places are not equal. The hash
 * folds the same three fields in reverse order, and the debugger and ToString views use F#
 * structured printing. Only equality interfaces are implemented, so these pairs have no
 * IComparable ordering.
 */
using System;
using System.Collections;
using System.Collections.Immutable;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax;

/// <summary>
/// An interface and its implementation in an ImplementedBy/DefaultImplementation value.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
public sealed class QualifiedNameEqualsQualifiedName : IEquatable<QualifiedNameEqualsQualifiedName>, IStructuralEquatable
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly QualifiedName left;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly QualifiedName right;
    /// <summary>
    /// Source positions kept with the pair. Because both Equals and the hash include them, two
    /// pairs with identical names but different positions differ.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly ImmutableArray<Position> positions;

    public QualifiedNameEqualsQualifiedName(QualifiedName left, QualifiedName right, ImmutableArray<Position> positions)
    {
        this.left = left;
        this.right = right;
        this.positions = positions;
    }

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public QualifiedName Left => left;

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public QualifiedName Right => right;

    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public ImmutableArray<Position> Positions => positions;

    public bool Equals(QualifiedNameEqualsQualifiedName obj, IEqualityComparer comp)
    {
        if (obj is null) return false;
        // Each && short-circuits, so right is compared only when left matches, and positions only
        // when both names match.
        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<QualifiedName>(comp, left, obj.left) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<QualifiedName>(comp, right, obj.right) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, positions, obj.positions);
    }

    public bool Equals(QualifiedNameEqualsQualifiedName obj) => Equals(obj, LanguagePrimitives.GenericEqualityComparer);

    public bool Equals(object obj, IEqualityComparer comp) => obj is QualifiedNameEqualsQualifiedName o && Equals(o, comp);

    public override bool Equals(object obj) => obj is QualifiedNameEqualsQualifiedName o && Equals(o, LanguagePrimitives.GenericEqualityComparer);

    public int GetHashCode(IEqualityComparer comp)
    {
        var num = 0;
        // Folding starts from positions: the first step gives -1640531527 plus the positions hash.
        // Each later step adds num << 6 and num >> 2 of the running value, so swapping left and
        // right normally changes the result.
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, positions) + ((num << 6) + (num >> 2)));
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<QualifiedName>(comp, right) + ((num << 6) + (num >> 2)));
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<QualifiedName>(comp, left) + ((num << 6) + (num >> 2)));
        return num;
    }

    /// <summary>
    /// Uses the same default generic comparer as Equals(QualifiedNameEqualsQualifiedName), so pairs
    /// that compare equal also hash alike.
    /// </summary>
    public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    [DebuggerNonUserCode]
    internal object __DebugDisplay()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<QualifiedNameEqualsQualifiedName, string>>(new PrintfFormat<FSharpFunc<QualifiedNameEqualsQualifiedName, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    public override string ToString()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<QualifiedNameEqualsQualifiedName, string>>(new PrintfFormat<FSharpFunc<QualifiedNameEqualsQualifiedName, string>, Unit, string, string, QualifiedNameEqualsQualifiedName>("%+A")).Invoke(this);
    }
}
