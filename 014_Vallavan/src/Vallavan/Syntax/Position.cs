/*
 * Represents a source location as four integers fixed at construction: line, column, start offset
 * and inclusive stop offset. Equality and hashing use all four. Ordering compares them
 * lexicographically as line, column, start, stop, so a sort groups positions by line and uses the
 * offsets only to break ties. The typed, object and comparer overloads all funnel into the two
 * comparer-taking methods, with LanguagePrimitives supplying the default comparer and equality
 * comparer.
 */
using System;
using System.Collections;
using System.Collections.Immutable;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax;

/// <summary>
/// A source position: line and column of the first character, and the absolute start and stop
/// offsets (the stop offset is inclusive).
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
public sealed class Position : IEquatable<Position>, IStructuralEquatable, IComparable<Position>, IComparable, IStructuralComparable
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int line;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int column;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int startIndex;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int stopIndex;

    /// <summary>
    /// No relation between the values is checked, so a stop offset below the start offset is stored
    /// as is. Because the stop is inclusive, a one-character token has stopIndex equal to
    /// startIndex.
    /// </summary>
    public Position(int line, int column, int startIndex, int stopIndex)
    {
        this.line = line;
        this.column = column;
        this.startIndex = startIndex;
        this.stopIndex = stopIndex;
    }

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public int Line => line;

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public int Column => column;

    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public int StartIndex => startIndex;

    [CompilationMapping(SourceConstructFlags.Field, 3)]
    public int StopIndex => stopIndex;

    public bool Equals(Position obj, IEqualityComparer comp)
    {
        if (obj is null) return false;
        // All four fields must match. Two positions on the same line and column but with different
        // offsets are unequal.
        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<int>(comp, line, obj.line) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<int>(comp, column, obj.column) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<int>(comp, startIndex, obj.startIndex) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<int>(comp, stopIndex, obj.stopIndex);
    }

    public bool Equals(Position obj) => Equals(obj, LanguagePrimitives.GenericEqualityComparer);

    public bool Equals(object obj, IEqualityComparer comp) => obj is Position o && Equals(o, comp);

    public override bool Equals(object obj) => obj is Position o && Equals(o, LanguagePrimitives.GenericEqualityComparer);

    public int GetHashCode(IEqualityComparer comp)
    {
        var num = 0;
        // Folds the fields in reverse order, stopIndex first, using the same shift-and-add mixing
        // as the other syntax records. The value depends on this order. Equality only needs the
        // same four fields to be hashed, so the order may change as long as all four stay.
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<int>(comp, stopIndex) + ((num << 6) + (num >> 2)));
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<int>(comp, startIndex) + ((num << 6) + (num >> 2)));
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<int>(comp, column) + ((num << 6) + (num >> 2)));
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<int>(comp, line) + ((num << 6) + (num >> 2)));
        return num;
    }

    public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    public int CompareTo(Position obj, IComparer comp)
    {
        // A null argument returns 1, so any position sorts after null.
        if (obj is null) return 1;
        int c;
        c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<int>(comp, line, obj.line);
        if (c != 0) return c;
        c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<int>(comp, column, obj.column);
        if (c != 0) return c;
        c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<int>(comp, startIndex, obj.startIndex);
        if (c != 0) return c;
        c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<int>(comp, stopIndex, obj.stopIndex);
        if (c != 0) return c;
        return 0;
    }

    public int CompareTo(Position obj) => CompareTo(obj, LanguagePrimitives.GenericComparer);

    /// <summary>
    /// The cast throws InvalidCastException when obj is not a Position. A null obj passes the cast
    /// and gets 1 from the comparer overload.
    /// </summary>
    public int CompareTo(object obj) => CompareTo((Position)obj, LanguagePrimitives.GenericComparer);

    /// <summary>
    /// Same cast rule as the object overload, but with the caller's comparer applied to each field.
    /// </summary>
    public int CompareTo(object obj, IComparer comp) => CompareTo((Position)obj, comp);

    [DebuggerNonUserCode]
    internal object __DebugDisplay()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Position, string>>(new PrintfFormat<FSharpFunc<Position, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    public override string ToString()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Position, string>>(new PrintfFormat<FSharpFunc<Position, string>, Unit, string, string, Position>("%+A")).Invoke(this);
    }
}
