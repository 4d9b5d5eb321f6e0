/*
 * A two-case union of app expression pieces: Literal holds text and Var holds an AppVariable. Its
 * equality, hashing and ordering compare the case tag first and then the payload.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Workspace;

/// <summary>
/// A piece of an app property expression: literal text, or a variable (free until it is bound to a value).
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
public abstract partial class AppExpressionSegment : IEquatable<AppExpressionSegment>, IStructuralEquatable, IComparable<AppExpressionSegment>, IComparable, IStructuralComparable
{
    /// <summary>
    /// 0 for Literal and 1 for Var, matching Tags; set only by the case constructors.
    /// </summary>
    internal readonly int _tag;

    internal AppExpressionSegment(int _tag)
    {
        this._tag = _tag;
    }

    public int Tag => _tag;

    public static class Tags
    {
        public const int Literal = 0;
        public const int Var = 1;
    }

    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static AppExpressionSegment NewLiteral(string item) => new Literal(item);
    public bool IsLiteral => _tag == 0;

    [Serializable]
    public sealed class Literal : AppExpressionSegment
    {
        internal readonly string item;
        internal Literal(string item) : base(0)
        {
            this.item = item;
        }
        public string Item => item;
    }

    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static AppExpressionSegment NewVar(AppVariable item) => new Var(item);
    public bool IsVar => _tag == 1;

    [Serializable]
    public sealed class Var : AppExpressionSegment
    {
        internal readonly AppVariable item;
        internal Var(AppVariable item) : base(1)
        {
            this.item = item;
        }
        public AppVariable Item => item;
    }

    /// <summary>
    /// Builds a new array on each call, holding the case's one value.
    /// </summary>
    private object[] Payload => _tag switch
    {
        0 => new object[] { ((Literal)this).item },
        1 => new object[] { ((Var)this).item },
        _ => System.Array.Empty<object>(),
    };

    private static readonly string[] caseNames = { "Literal", "Var" };

    /// <summary>
    /// For example, a Literal of abc prints as "Literal abc"; a null item prints as "Literal "
    /// because string.Join treats null as empty.
    /// </summary>
    public override string ToString() => Payload.Length == 0 ? caseNames[_tag] : caseNames[_tag] + " " + string.Join(" ", System.Linq.Enumerable.Select(Payload, p => p?.ToString()));

    public bool Equals(AppExpressionSegment obj, IEqualityComparer comp)
    {
        // Matching tags mean matching payload lengths, so the loop below never indexes past b.
        if (obj is null || _tag != obj._tag) return false;
        object[] a = Payload, b = obj.Payload;
        for (int i = 0; i < a.Length; i++)
            if (!LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, a[i], b[i])) return false;
        return true;
    }
    public bool Equals(AppExpressionSegment obj) => Equals(obj, LanguagePrimitives.GenericEqualityERComparer);
    public override bool Equals(object obj) => obj is AppExpressionSegment other && Equals(other);
    public bool Equals(object obj, IEqualityComparer comp) => obj is AppExpressionSegment other && Equals(other, comp);
    public int GetHashCode(IEqualityComparer comp)
    {
        int hash = _tag;
        // For each value, hash becomes -1640531527 plus the value's hash plus (hash << 6) plus
        // (hash >> 2). For a Var (tag 1) whose item hashes to h, that gives -1640531527 + h + 64 +
        // 0.
        foreach (object p in Payload) hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, p) + ((hash << 6) + (hash >> 2)));
        return hash;
    }
    public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    public int CompareTo(AppExpressionSegment obj, IComparer comp)
    {
        // Any segment sorts after null.
        if (obj is null) return 1;
        // Different cases order by tag, so every Literal sorts before every Var.
        if (_tag != obj._tag) return _tag < obj._tag ? -1 : 1;
        object[] a = Payload, b = obj.Payload;
        for (int i = 0; i < a.Length; i++)
        {
            int c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, a[i], b[i]);
            if (c != 0) return c;
        }
        return 0;
    }
    public int CompareTo(AppExpressionSegment obj) => CompareTo(obj, LanguagePrimitives.GenericComparer);
    /// <summary>
    /// An argument that is not a segment throws InvalidCastException; null casts to null and
    /// compares as greater, returning 1.
    /// </summary>
    public int CompareTo(object obj) => CompareTo((AppExpressionSegment)obj);
    public int CompareTo(object obj, IComparer comp) => CompareTo((AppExpressionSegment)obj, comp);

    /// <summary>Whether the piece has a value: literal text, or a bound variable.</summary>
    public bool IsBound => this is Literal || ((Var)this).item.IsBound;

}
