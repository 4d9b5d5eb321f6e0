/*
 * Represents query contents as a three-case union. The cases are an empty element shared as one
 * instance, a single abstract element with its source positions, and a sequence joining two query
 * elements, which nests into a binary tree of any depth. The integer tag passed by each case's
 * constructor identifies the case, and the Is properties and the equality and hash switches all
 * read it. Values are made through QueryElementEmpty and the New factories, since the nested
 * constructors are internal. Equality and hashing first separate cases by tag, then defer to the
 * F# generic comparers on the case's tuple, which reach into nested sequences.
 */
using System;
using System.Collections;
using System.Collections.Immutable;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax;

/// <summary>
/// The elements of a query or query data item.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
public abstract class QueryElement : IEquatable<QueryElement>, IStructuralEquatable
{
    /// <summary>
    /// These constants must stay equal to the tags each case passes to the base constructor and to
    /// the values tested in the switches below.
    /// </summary>
    public static class Tags
    {
        public const int QueryElementEmpty = 0;
        public const int QueryElement = 1;
        public const int QueryElementSequence = 2;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _tag;

    /// <summary>
    /// Every empty element is this one instance, created once when the type initialises.
    /// </summary>
    internal static readonly QueryElement _unique_QueryElementEmpty = new _QueryElementEmpty();

    /// <summary>
    /// Internal, so only the nested case classes derive from it, each passing its own tag.
    /// </summary>
    internal QueryElement(int _tag)
    {
        this._tag = _tag;
    }

    public int Tag => _tag;

    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static QueryElement QueryElementEmpty => _unique_QueryElementEmpty;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsQueryElementEmpty => _tag == 0;

    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static QueryElement NewQueryElement(ValueTuple<AbstractQueryElement, ImmutableArray<Position>> item) => new _QueryElement(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsQueryElement => _tag == 1;

    /// <summary>
    /// Either half may be any case, including another sequence, so a run of three elements needs
    /// two nested sequences.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
    public static QueryElement NewQueryElementSequence(ValueTuple<QueryElement, QueryElement> item) => new QueryElementSequence(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsQueryElementSequence => _tag == 2;

    [Serializable]
    internal sealed class _QueryElementEmpty : QueryElement
    {
        internal _QueryElementEmpty() : base(0) { }
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class _QueryElement : QueryElement
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ValueTuple<AbstractQueryElement, ImmutableArray<Position>> item;

        internal _QueryElement(ValueTuple<AbstractQueryElement, ImmutableArray<Position>> item) : base(1)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
        public ValueTuple<AbstractQueryElement, ImmutableArray<Position>> Item => item;
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class QueryElementSequence : QueryElement
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ValueTuple<QueryElement, QueryElement> item;

        internal QueryElementSequence(ValueTuple<QueryElement, QueryElement> item) : base(2)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
        public ValueTuple<QueryElement, QueryElement> Item => item;
    }

    public bool Equals(QueryElement obj, IEqualityComparer comp)
    {
        if (obj is null) return false;
        // Different tags mean different cases, so nothing more is compared. Equal tags mean both
        // casts below target the same case class.
        if (_tag != obj._tag) return false;
        switch (_tag)
        {
            case 1:
            {
                var a = (_QueryElement)this;
                var b = (_QueryElement)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ValueTuple<AbstractQueryElement, ImmutableArray<Position>>>(comp, a.item, b.item);
            }
            case 2:
            {
                var a = (QueryElementSequence)this;
                var b = (QueryElementSequence)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ValueTuple<QueryElement, QueryElement>>(comp, a.item, b.item);
            }
            // Only the empty case reaches here, and it holds no data, so any two empty elements
            // are equal.
            default:
                return true;
        }
    }

    public bool Equals(QueryElement obj) => Equals(obj, LanguagePrimitives.GenericEqualityComparer);

    public bool Equals(object obj, IEqualityComparer comp) => obj is QueryElement o && Equals(o, comp);

    /// <summary>
    /// Sealed, like GetHashCode, so the nested cases cannot replace the tag-based equality. An
    /// object that is not a QueryElement is never equal.
    /// </summary>
    public sealed override bool Equals(object obj) => obj is QueryElement o && Equals(o, LanguagePrimitives.GenericEqualityComparer);

    public int GetHashCode(IEqualityComparer comp)
    {
        var num = 0;
        switch (_tag)
        {
            case 1:
            {
                var a = (_QueryElement)this;
                // Seeding with the tag keeps cases apart. For tag 1 the shifts add 64 (1 << 6 is
                // 64, 1 >> 2 is 0), giving -1640531527 + 64 + the tuple's hash.
                num = 1;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ValueTuple<AbstractQueryElement, ImmutableArray<Position>>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 2:
            {
                var a = (QueryElementSequence)this;
                // For tag 2 the shifts add 128 (2 << 6 is 128, 2 >> 2 is 0), so a sequence and a
                // single element differ even when their tuple hashes coincide.
                num = 2;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ValueTuple<QueryElement, QueryElement>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            default:
                // The empty case hashes to its tag, 0, and needs no comparer.
                return _tag;
        }
    }

    /// <summary>
    /// Sealed and using the default comparer, so hashing agrees with Equals(QueryElement) for every
    /// case.
    /// </summary>
    public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    [DebuggerNonUserCode]
    internal object __DebugDisplay()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<QueryElement, string>>(new PrintfFormat<FSharpFunc<QueryElement, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    public override string ToString()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<QueryElement, string>>(new PrintfFormat<FSharpFunc<QueryElement, string>, Unit, string, string, QueryElement>("%+A")).Invoke(this);
    }
}
