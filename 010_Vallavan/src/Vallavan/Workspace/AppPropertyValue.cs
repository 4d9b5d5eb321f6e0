/*
 * Holds an app property's value as one of two cases told apart by an integer tag: an Element
 * wrapping a value of type T, or an Expression wrapping an AppExpression. Each factory picks the
 * subclass and the tag together. ToString, Equals and GetHashCode all work from the same per-case
 * Payload array, so the tag and the subclass must always agree. IsBound is true for every Element.
 * For an Expression it is true only when each of its segments is bound, which includes an
 * expression with no segments.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Workspace;

/// <summary>
/// The value of an app property: a JSON value taken as it is, or a text expression with variables.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
public abstract partial class AppPropertyValue<T> : IEquatable<AppPropertyValue<T>>, IStructuralEquatable
{
    /// <summary>
    /// Set once by the constructor: 0 for Element and 1 for Expression. Every Is* test and every
    /// cast in Payload relies on it.
    /// </summary>
    internal readonly int _tag;

    internal AppPropertyValue(int _tag)
    {
        this._tag = _tag;
    }

    public int Tag => _tag;

    public static class Tags
    {
        public const int Element = 0;
        public const int Expression = 1;
    }

    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static AppPropertyValue<T> NewElement(T item) => new Element(item);
    public bool IsElement => _tag == 0;

    [Serializable]
    public sealed class Element : AppPropertyValue<T>
    {
        internal readonly T item;
        internal Element(T item) : base(0)
        {
            this.item = item;
        }
        public T Item => item;
    }

    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static AppPropertyValue<T> NewExpression(AppExpression item) => new Expression(item);
    public bool IsExpression => _tag == 1;

    [Serializable]
    public sealed class Expression : AppPropertyValue<T>
    {
        internal readonly AppExpression item;
        internal Expression(AppExpression item) : base(1)
        {
            this.item = item;
        }
        public AppExpression Item => item;
    }

    /// <summary>
    /// Builds a new array on each call, holding the case's fields in a fixed order. That order
    /// drives ToString, equality and hashing.
    /// </summary>
    private object[] Payload => _tag switch
    {
        0 => new object[] { ((Element)this).item },
        1 => new object[] { ((Expression)this).item },
        _ => System.Array.Empty<object>(),
    };

    private static readonly string[] caseNames = { "Element", "Expression" };

    public override string ToString() => Payload.Length == 0 ? caseNames[_tag] : caseNames[_tag] + " " + string.Join(" ", System.Linq.Enumerable.Select(Payload, p => p?.ToString()));

    public bool Equals(AppPropertyValue<T> obj, IEqualityComparer comp)
    {
        // Checking the tag first means both payloads belong to the same case and have the same
        // length, so the loop below stays within b.
        if (obj is null || _tag != obj._tag) return false;
        object[] a = Payload, b = obj.Payload;
        for (int i = 0; i < a.Length; i++)
            if (!LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, a[i], b[i])) return false;
        return true;
    }
    public bool Equals(AppPropertyValue<T> obj) => Equals(obj, LanguagePrimitives.GenericEqualityERComparer);
    public override bool Equals(object obj) => obj is AppPropertyValue<T> other && Equals(other);
    public bool Equals(object obj, IEqualityComparer comp) => obj is AppPropertyValue<T> other && Equals(other, comp);
    public int GetHashCode(IEqualityComparer comp)
    {
        int hash = _tag;
        // Mixes each field's hash into the running value and wraps on int overflow. For example,
        // an Element (tag 0) whose item hashes to 10 gives -1640531527 + (10 + 0) = -1640531517.
        foreach (object p in Payload) hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, p) + ((hash << 6) + (hash >> 2)));
        return hash;
    }
    public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    /// <summary>Whether the value is known: an element, or an expression whose variables are all bound.</summary>
    public bool IsBound => this is Element || System.Linq.Enumerable.All(((Expression)this).item.Segments, s => s.IsBound);

}
