/*
 * Holds a span of a compilation unit's text as two int offsets, set once through the constructor
 * and read through StartOffset and EndOffset. Equality compares both offsets through the given or
 * default comparer. The hash mixes the offsets in a fixed order, so spans with swapped offsets go
 * through different steps.
 */
using System;
using System.Collections;
using System.Collections.Immutable;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax;

/// <summary>
/// A span of a compilation unit's text: absolute start offset and end offset (exclusive).
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
public sealed class CompilationUnitPosition : IEquatable<CompilationUnitPosition>, IStructuralEquatable
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int startOffset;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int endOffset;

    /// <summary>
    /// Stores both offsets unchanged, without checking that they are non-negative or that the start
    /// does not exceed the end.
    /// </summary>
    public CompilationUnitPosition(int startOffset, int endOffset)
    {
        this.startOffset = startOffset;
        this.endOffset = endOffset;
    }

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public int StartOffset => startOffset;

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public int EndOffset => endOffset;

    public bool Equals(CompilationUnitPosition obj, IEqualityComparer comp)
    {
        if (obj is null) return false;
        // The start offsets are compared first; the end offsets are compared only when the starts
        // are equal.
        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<int>(comp, startOffset, obj.startOffset) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<int>(comp, endOffset, obj.endOffset);
    }

    public bool Equals(CompilationUnitPosition obj) => Equals(obj, LanguagePrimitives.GenericEqualityComparer);

    public bool Equals(object obj, IEqualityComparer comp) => obj is CompilationUnitPosition o && Equals(o, comp);

    public override bool Equals(object obj) => obj is CompilationUnitPosition o && Equals(o, LanguagePrimitives.GenericEqualityComparer);

    public int GetHashCode(IEqualityComparer comp)
    {
        var num = 0;
        // endOffset is folded in before startOffset, and each step shifts the running value, so
        // (3, 7) and (7, 3) go through different mixing steps.
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<int>(comp, endOffset) + ((num << 6) + (num >> 2)));
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<int>(comp, startOffset) + ((num << 6) + (num >> 2)));
        return num;
    }

    /// <summary>
    /// Passes FSharp.Core's generic equality comparer, the same one that Equals(object) uses, so
    /// equal spans always share a hash.
    /// </summary>
    public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    [DebuggerNonUserCode]
    internal object __DebugDisplay()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<CompilationUnitPosition, string>>(new PrintfFormat<FSharpFunc<CompilationUnitPosition, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    public override string ToString()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<CompilationUnitPosition, string>>(new PrintfFormat<FSharpFunc<CompilationUnitPosition, string>, Unit, string, string, CompilationUnitPosition>("%+A")).Invoke(this);
    }
}
