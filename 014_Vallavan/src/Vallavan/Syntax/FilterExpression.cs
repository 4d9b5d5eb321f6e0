using System;
using System.Collections;
using System.Collections.Immutable;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax;

/// <summary>
/// A filter in a FILTER(...) condition.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
public abstract class FilterExpression : IEquatable<FilterExpression>, IStructuralEquatable
{
    public static class Tags
    {
        public const int AtomicFilterExpression = 0;
        public const int UnaryFilterExpression = 1;
        public const int RangeFromFilterExpression = 2;
        public const int SimpleBinaryFilterExpression = 3;
        public const int CompositeBinaryFilterExpression = 4;
        public const int ParenthesizedFilterExpression = 5;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _tag;


    internal FilterExpression(int _tag)
    {
        this._tag = _tag;
    }

    public int Tag => _tag;

    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static FilterExpression NewAtomicFilterExpression(Expression item) => new AtomicFilterExpression(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsAtomicFilterExpression => _tag == 0;

    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static FilterExpression NewUnaryFilterExpression(string item1, Expression item2) => new UnaryFilterExpression(item1, item2);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsUnaryFilterExpression => _tag == 1;

    [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
    public static FilterExpression NewRangeFromFilterExpression(Expression item) => new RangeFromFilterExpression(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsRangeFromFilterExpression => _tag == 2;

    [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
    public static FilterExpression NewSimpleBinaryFilterExpression(Expression item1, string item2, Expression item3) => new SimpleBinaryFilterExpression(item1, item2, item3);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsSimpleBinaryFilterExpression => _tag == 3;

    [CompilationMapping(SourceConstructFlags.UnionCase, 4)]
    public static FilterExpression NewCompositeBinaryFilterExpression(FilterExpression item1, string item2, FilterExpression item3) => new CompositeBinaryFilterExpression(item1, item2, item3);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsCompositeBinaryFilterExpression => _tag == 4;

    [CompilationMapping(SourceConstructFlags.UnionCase, 5)]
    public static FilterExpression NewParenthesizedFilterExpression(FilterExpression item) => new ParenthesizedFilterExpression(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsParenthesizedFilterExpression => _tag == 5;

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class AtomicFilterExpression : FilterExpression
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Expression item;

        internal AtomicFilterExpression(Expression item) : base(0)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
        public Expression Item => item;
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class UnaryFilterExpression : FilterExpression
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly string item1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Expression item2;

        internal UnaryFilterExpression(string item1, Expression item2) : base(1)
        {
            this.item1 = item1;
            this.item2 = item2;
        }

        [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
        public string Item1 => item1;

        [CompilationMapping(SourceConstructFlags.Field, 1, 1)]
        public Expression Item2 => item2;
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class RangeFromFilterExpression : FilterExpression
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Expression item;

        internal RangeFromFilterExpression(Expression item) : base(2)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
        public Expression Item => item;
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class SimpleBinaryFilterExpression : FilterExpression
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Expression item1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly string item2;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Expression item3;

        internal SimpleBinaryFilterExpression(Expression item1, string item2, Expression item3) : base(3)
        {
            this.item1 = item1;
            this.item2 = item2;
            this.item3 = item3;
        }

        [CompilationMapping(SourceConstructFlags.Field, 3, 0)]
        public Expression Item1 => item1;

        [CompilationMapping(SourceConstructFlags.Field, 3, 1)]
        public string Item2 => item2;

        [CompilationMapping(SourceConstructFlags.Field, 3, 2)]
        public Expression Item3 => item3;
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class CompositeBinaryFilterExpression : FilterExpression
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly FilterExpression item1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly string item2;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly FilterExpression item3;

        internal CompositeBinaryFilterExpression(FilterExpression item1, string item2, FilterExpression item3) : base(4)
        {
            this.item1 = item1;
            this.item2 = item2;
            this.item3 = item3;
        }

        [CompilationMapping(SourceConstructFlags.Field, 4, 0)]
        public FilterExpression Item1 => item1;

        [CompilationMapping(SourceConstructFlags.Field, 4, 1)]
        public string Item2 => item2;

        [CompilationMapping(SourceConstructFlags.Field, 4, 2)]
        public FilterExpression Item3 => item3;
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class ParenthesizedFilterExpression : FilterExpression
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly FilterExpression item;

        internal ParenthesizedFilterExpression(FilterExpression item) : base(5)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 5, 0)]
        public FilterExpression Item => item;
    }

    public bool Equals(FilterExpression obj, IEqualityComparer comp)
    {
        if (obj is null) return false;
        if (_tag != obj._tag) return false;
        switch (_tag)
        {
            case 0:
            {
                var a = (AtomicFilterExpression)this;
                var b = (AtomicFilterExpression)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Expression>(comp, a.item, b.item);
            }
            case 1:
            {
                var a = (UnaryFilterExpression)this;
                var b = (UnaryFilterExpression)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<string>(comp, a.item1, b.item1) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Expression>(comp, a.item2, b.item2);
            }
            case 2:
            {
                var a = (RangeFromFilterExpression)this;
                var b = (RangeFromFilterExpression)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Expression>(comp, a.item, b.item);
            }
            case 3:
            {
                var a = (SimpleBinaryFilterExpression)this;
                var b = (SimpleBinaryFilterExpression)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Expression>(comp, a.item1, b.item1) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<string>(comp, a.item2, b.item2) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Expression>(comp, a.item3, b.item3);
            }
            case 4:
            {
                var a = (CompositeBinaryFilterExpression)this;
                var b = (CompositeBinaryFilterExpression)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FilterExpression>(comp, a.item1, b.item1) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<string>(comp, a.item2, b.item2) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FilterExpression>(comp, a.item3, b.item3);
            }
            case 5:
            {
                var a = (ParenthesizedFilterExpression)this;
                var b = (ParenthesizedFilterExpression)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FilterExpression>(comp, a.item, b.item);
            }
            default:
                return true;
        }
    }

    public bool Equals(FilterExpression obj) => Equals(obj, LanguagePrimitives.GenericEqualityComparer);

    public bool Equals(object obj, IEqualityComparer comp) => obj is FilterExpression o && Equals(o, comp);

    public sealed override bool Equals(object obj) => obj is FilterExpression o && Equals(o, LanguagePrimitives.GenericEqualityComparer);

    public int GetHashCode(IEqualityComparer comp)
    {
        var num = 0;
        switch (_tag)
        {
            case 0:
            {
                var a = (AtomicFilterExpression)this;
                num = 0;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Expression>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 1:
            {
                var a = (UnaryFilterExpression)this;
                num = 1;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Expression>(comp, a.item2) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<string>(comp, a.item1) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 2:
            {
                var a = (RangeFromFilterExpression)this;
                num = 2;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Expression>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 3:
            {
                var a = (SimpleBinaryFilterExpression)this;
                num = 3;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Expression>(comp, a.item3) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<string>(comp, a.item2) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Expression>(comp, a.item1) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 4:
            {
                var a = (CompositeBinaryFilterExpression)this;
                num = 4;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FilterExpression>(comp, a.item3) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<string>(comp, a.item2) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FilterExpression>(comp, a.item1) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 5:
            {
                var a = (ParenthesizedFilterExpression)this;
                num = 5;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FilterExpression>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            default:
                return _tag;
        }
    }

    public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    [DebuggerNonUserCode]
    internal object __DebugDisplay()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<FilterExpression, string>>(new PrintfFormat<FSharpFunc<FilterExpression, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    public override string ToString()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<FilterExpression, string>>(new PrintfFormat<FSharpFunc<FilterExpression, string>, Unit, string, string, FilterExpression>("%+A")).Invoke(this);
    }
}
