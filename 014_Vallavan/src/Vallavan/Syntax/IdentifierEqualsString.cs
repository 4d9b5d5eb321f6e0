/*
 * Pairs an optional language identifier with a text and the positions of its tokens, and gives the
 * pair value semantics over all three fields. Equality and hashing take a comparer, and the
 * overloads without one pass the F# generic comparer. Unlike Identifier, it defines no ordering,
 * so it cannot be sorted through IComparable.
 */
using System;
using System.Collections;
using System.Collections.Immutable;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax;

/// <summary>
/// A language and its text in a multi-language value (ENU = 'Text'); the language is absent for a
/// plain text.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
public sealed class IdentifierEqualsString : IEquatable<IdentifierEqualsString>, IStructuralEquatable
{
    /// <summary>
    /// None marks a plain text with no language; F# represents None as null, so two plain texts
    /// always match on this field.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly FSharpOption<Identifier> identifier;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly string @string;
    /// <summary>
    /// Positions are part of equality and of the hash, so the same language and text written at
    /// different places are unequal values.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly ImmutableArray<Position> positions;

    public IdentifierEqualsString(FSharpOption<Identifier> identifier, string @string, ImmutableArray<Position> positions)
    {
        this.identifier = identifier;
        this.@string = @string;
        this.positions = positions;
    }

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public FSharpOption<Identifier> Identifier => identifier;

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public string String => @string;

    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public ImmutableArray<Position> Positions => positions;

    public bool Equals(IdentifierEqualsString obj, IEqualityComparer comp)
    {
        if (obj is null) return false;
        // Compares the language, then the text, then the positions, stopping at the first
        // mismatch. A language given as Some differs from None even when the texts match.
        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<Identifier>>(comp, identifier, obj.identifier) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<string>(comp, @string, obj.@string) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, positions, obj.positions);
    }

    public bool Equals(IdentifierEqualsString obj) => Equals(obj, LanguagePrimitives.GenericEqualityComparer);

    public bool Equals(object obj, IEqualityComparer comp) => obj is IdentifierEqualsString o && Equals(o, comp);

    public override bool Equals(object obj) => obj is IdentifierEqualsString o && Equals(o, LanguagePrimitives.GenericEqualityComparer);

    public int GetHashCode(IEqualityComparer comp)
    {
        var num = 0;
        // Mixes positions, text and language in that reverse order. Each step adds the constant
        // and the field hash to (num << 6) + (num >> 2), so with num at 0 the first step is just
        // the constant plus the positions hash.
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, positions) + ((num << 6) + (num >> 2)));
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<string>(comp, @string) + ((num << 6) + (num >> 2)));
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<Identifier>>(comp, identifier) + ((num << 6) + (num >> 2)));
        return num;
    }

    public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    [DebuggerNonUserCode]
    internal object __DebugDisplay()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<IdentifierEqualsString, string>>(new PrintfFormat<FSharpFunc<IdentifierEqualsString, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    public override string ToString()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<IdentifierEqualsString, string>>(new PrintfFormat<FSharpFunc<IdentifierEqualsString, string>, Unit, string, string, IdentifierEqualsString>("%+A")).Invoke(this);
    }
}
