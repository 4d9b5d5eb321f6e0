/*
 * Records one span of source that conditional compilation left out, as a single-case value
 * wrapping a CompilationUnitPosition. With only one case there is no stored tag, so equality and
 * hashing work on the wrapped position directly. ContainsOffset treats the span as half-open: with
 * StartOffset 10 and EndOffset 20, offsets 10 through 19 are inside while 20 is not, and a span
 * whose two ends are equal contains nothing.
 */
using System;
using System.Collections;
using System.Collections.Immutable;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax;

/// <summary>
/// A span of source left out by conditional compilation.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
public sealed class SkippedCode : IEquatable<SkippedCode>, IStructuralEquatable
{
    public static class Tags
    {
        public const int SkippedCode = 0;
    }

    /// <summary>
    /// The bounds of the span; ContainsOffset reads its StartOffset and EndOffset.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly CompilationUnitPosition item;

    internal SkippedCode(CompilationUnitPosition item)
    {
        this.item = item;
    }

    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static SkippedCode NewSkippedCode(CompilationUnitPosition item) => new SkippedCode(item);

    /// <summary>
    /// Always 0 because the type has one case; no field backs it.
    /// </summary>
    public int Tag => 0;

    [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
    public CompilationUnitPosition Item => item;

    /// <summary>
    /// Null gives false; otherwise two spans are equal exactly when their positions compare equal
    /// under comp.
    /// </summary>
    public bool Equals(SkippedCode obj, IEqualityComparer comp)
    {
        if (obj is null) return false;
        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<CompilationUnitPosition>(comp, item, obj.item);
    }

    public bool Equals(SkippedCode obj) => Equals(obj, LanguagePrimitives.GenericEqualityComparer);

    public bool Equals(object obj, IEqualityComparer comp) => obj is SkippedCode o && Equals(o, comp);

    public override bool Equals(object obj) => obj is SkippedCode o && Equals(o, LanguagePrimitives.GenericEqualityComparer);

    public int GetHashCode(IEqualityComparer comp)
    {
        var num = 0;
        // num starts at 0, so the term (0 << 6) + (0 >> 2) is 0 and the hash is the fixed constant
        // plus the position's hash.
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<CompilationUnitPosition>(comp, item) + ((num << 6) + (num >> 2)));
        return num;
    }

    public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    [DebuggerNonUserCode]
    internal object __DebugDisplay()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<SkippedCode, string>>(new PrintfFormat<FSharpFunc<SkippedCode, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    /// <summary>
    /// Formats the span through the FSharp.Core %A structured printer.
    /// </summary>
    public override string ToString()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<SkippedCode, string>>(new PrintfFormat<FSharpFunc<SkippedCode, string>, Unit, string, string, SkippedCode>("%+A")).Invoke(this);
    }

    /// <summary>Whether the absolute offset lies in the skipped span.</summary>
    public bool ContainsOffset(int offset) => item.StartOffset <= offset && offset < item.EndOffset;
}
