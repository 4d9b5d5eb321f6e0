/*
 * Wraps the key tree of a table's keys section, with the positions of the section's tokens, as a
 * union with a single case. Values are made only through NewKeys, since the constructor is
 * internal, and Tag is always 0. Equality and hashing delegate to the tuple, which compares the
 * key chain structurally along with the positions, through the comparer passed in or the F#
 * generic comparer.
 */
using System;
using System.Collections;
using System.Collections.Immutable;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax;

/// <summary>
/// The keys section of a table.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
public sealed class Keys : IEquatable<Keys>, IStructuralEquatable
{
    public static class Tags
    {
        public const int Keys = 0;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly ValueTuple<Key, ImmutableArray<Position>> item;

    internal Keys(ValueTuple<Key, ImmutableArray<Position>> item)
    {
        this.item = item;
    }

    /// <summary>
    /// No check is made, so an empty root key is accepted as well as a chain of keys.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static Keys NewKeys(ValueTuple<Key, ImmutableArray<Position>> item) => new Keys(item);

    public int Tag => 0;

    [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
    public ValueTuple<Key, ImmutableArray<Position>> Item => item;

    public bool Equals(Keys obj, IEqualityComparer comp)
    {
        if (obj is null) return false;
        // The key tree and the positions are compared together as one tuple, so sections with
        // equal keys at different places differ.
        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ValueTuple<Key, ImmutableArray<Position>>>(comp, item, obj.item);
    }

    public bool Equals(Keys obj) => Equals(obj, LanguagePrimitives.GenericEqualityComparer);

    public bool Equals(object obj, IEqualityComparer comp) => obj is Keys o && Equals(o, comp);

    public override bool Equals(object obj) => obj is Keys o && Equals(o, LanguagePrimitives.GenericEqualityComparer);

    public int GetHashCode(IEqualityComparer comp)
    {
        var num = 0;
        // With num at 0 the shift terms are 0, so the hash is the constant plus the tuple's hash.
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ValueTuple<Key, ImmutableArray<Position>>>(comp, item) + ((num << 6) + (num >> 2)));
        return num;
    }

    public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    [DebuggerNonUserCode]
    internal object __DebugDisplay()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Keys, string>>(new PrintfFormat<FSharpFunc<Keys, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    public override string ToString()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Keys, string>>(new PrintfFormat<FSharpFunc<Keys, string>, Unit, string, string, Keys>("%+A")).Invoke(this);
    }
}
