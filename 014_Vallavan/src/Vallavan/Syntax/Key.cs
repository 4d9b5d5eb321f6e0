/*
 * Models a table key as a union with three cases: an empty key; a key carrying its flag, name,
 * field list, property and positions; and a sequence that joins two keys. Callers build values
 * through KeyEmpty, NewKey and NewKeySequence because the case constructors are internal. They
 * read the case through Tag, the Is properties or a type test on the nested classes. Because a
 * KeySequence holds two Keys, equality and hashing recurse through any chain of sequences.
 */
using System;
using System.Collections;
using System.Collections.Immutable;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax;

/// <summary>
/// The keys of a table: whether the key is declared in a table (not an extension), name, fields,
/// properties.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
public abstract class Key : IEquatable<Key>, IStructuralEquatable
{
    /// <summary>
    /// These constants equal the _tag each case passes to the base constructor, so a switch on Tag
    /// can use them.
    /// </summary>
    public static class Tags
    {
        public const int KeyEmpty = 0;
        public const int Key = 1;
        public const int KeySequence = 2;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _tag;

    /// <summary>
    /// KeyEmpty carries no data, so one instance is shared for every use.
    /// </summary>
    internal static readonly Key _unique_KeyEmpty = new _KeyEmpty();

    internal Key(int _tag)
    {
        this._tag = _tag;
    }

    public int Tag => _tag;

    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static Key KeyEmpty => _unique_KeyEmpty;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsKeyEmpty => _tag == 0;

    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static Key NewKey(ValueTuple<bool, Identifier, FSharpList<Identifier>, Property, ImmutableArray<Position>> item) => new _Key(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsKey => _tag == 1;

    /// <summary>
    /// Each half is a Key, possibly another KeySequence, so any number of keys can be chained.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
    public static Key NewKeySequence(ValueTuple<Key, Key> item) => new KeySequence(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsKeySequence => _tag == 2;

    [Serializable]
    internal sealed class _KeyEmpty : Key
    {
        internal _KeyEmpty() : base(0) { }
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class _Key : Key
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ValueTuple<bool, Identifier, FSharpList<Identifier>, Property, ImmutableArray<Position>> item;

        internal _Key(ValueTuple<bool, Identifier, FSharpList<Identifier>, Property, ImmutableArray<Position>> item) : base(1)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
        public ValueTuple<bool, Identifier, FSharpList<Identifier>, Property, ImmutableArray<Position>> Item => item;
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class KeySequence : Key
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ValueTuple<Key, Key> item;

        internal KeySequence(ValueTuple<Key, Key> item) : base(2)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
        public ValueTuple<Key, Key> Item => item;
    }

    /// <summary>
    /// Values of different cases are never equal; for the same case only the payload is compared.
    /// The default branch covers KeyEmpty, whose instances are always equal to each other.
    /// </summary>
    public bool Equals(Key obj, IEqualityComparer comp)
    {
        if (obj is null) return false;
        if (_tag != obj._tag) return false;
        switch (_tag)
        {
            case 1:
            {
                var a = (_Key)this;
                var b = (_Key)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ValueTuple<bool, Identifier, FSharpList<Identifier>, Property, ImmutableArray<Position>>>(comp, a.item, b.item);
            }
            case 2:
            {
                var a = (KeySequence)this;
                var b = (KeySequence)obj;
                // Compares both halves of the pair through the same comparer, so nested sequences
                // are compared key by key all the way down.
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ValueTuple<Key, Key>>(comp, a.item, b.item);
            }
            default:
                return true;
        }
    }

    public bool Equals(Key obj) => Equals(obj, LanguagePrimitives.GenericEqualityComparer);

    public bool Equals(object obj, IEqualityComparer comp) => obj is Key o && Equals(o, comp);

    public sealed override bool Equals(object obj) => obj is Key o && Equals(o, LanguagePrimitives.GenericEqualityComparer);

    /// <summary>
    /// Seeds num with the case tag so that equal payloads in different cases still hash apart. For
    /// a Key the step gives constant + payload hash + 64, from (1 &lt;&lt; 6) + (1 &gt;&gt; 2); for
    /// a KeySequence it gives constant + payload hash + 128, from (2 &lt;&lt; 6) + (2 &gt;&gt; 2).
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
        var num = 0;
        switch (_tag)
        {
            case 1:
            {
                var a = (_Key)this;
                num = 1;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ValueTuple<bool, Identifier, FSharpList<Identifier>, Property, ImmutableArray<Position>>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 2:
            {
                var a = (KeySequence)this;
                num = 2;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ValueTuple<Key, Key>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            default:
                // Only KeyEmpty reaches here, so its hash is its tag, 0.
                return _tag;
        }
    }

    public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    [DebuggerNonUserCode]
    internal object __DebugDisplay()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Key, string>>(new PrintfFormat<FSharpFunc<Key, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    public override string ToString()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Key, string>>(new PrintfFormat<FSharpFunc<Key, string>, Unit, string, string, Key>("%+A")).Invoke(this);
    }
}
