/*
 * Models the filter inside a FILTER(...) condition as a six-case union. The cases are a bare
 * expression, an operator string with one expression, a single-expression RangeFrom case, two
 * expressions joined by an operator, two filters joined by an operator, and a filter in
 * parentheses. The composite and parenthesized cases hold FilterExpression values, so filters nest
 * into a tree whose leaves are Expression values. Each case is a nested sealed subclass that
 * passes its number to the base constructor. Equals and GetHashCode switch on that number and cast
 * both sides to the matching subclass. Operators are kept as raw strings and compared as text.
 */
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
        /// <summary>
        /// These values must stay in step with the numbers each case class passes to base(...) and
        /// with the case labels in Equals and GetHashCode. Renumbering one place without the others
        /// breaks equality and hashing.
        /// </summary>
        public const int AtomicFilterExpression = 0;
        public const int UnaryFilterExpression = 1;
        public const int RangeFromFilterExpression = 2;
        public const int SimpleBinaryFilterExpression = 3;
        public const int CompositeBinaryFilterExpression = 4;
        public const int ParenthesizedFilterExpression = 5;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _tag;


    /// <summary>
    /// The constructor is internal, so outside this assembly only the nested case classes can
    /// derive, which keeps the tags within 0 through 5.
    /// </summary>
    internal FilterExpression(int _tag)
    {
        this._tag = _tag;
    }

    public int Tag => _tag;

    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static FilterExpression NewAtomicFilterExpression(Expression expression) => new AtomicFilterExpression(expression);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsAtomicFilterExpression => _tag == 0;

    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static FilterExpression NewUnaryFilterExpression(string @operator, Expression expression) => new UnaryFilterExpression(@operator, expression);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsUnaryFilterExpression => _tag == 1;

    [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
    public static FilterExpression NewRangeFromFilterExpression(Expression expression) => new RangeFromFilterExpression(expression);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsRangeFromFilterExpression => _tag == 2;

    [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
    public static FilterExpression NewSimpleBinaryFilterExpression(Expression left, string @operator, Expression right) => new SimpleBinaryFilterExpression(left, @operator, right);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsSimpleBinaryFilterExpression => _tag == 3;

    [CompilationMapping(SourceConstructFlags.UnionCase, 4)]
    public static FilterExpression NewCompositeBinaryFilterExpression(FilterExpression left, string @operator, FilterExpression right) => new CompositeBinaryFilterExpression(left, @operator, right);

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
        internal readonly Expression expression;

        internal AtomicFilterExpression(Expression expression) : base(0)
        {
            this.expression = expression;
        }

        [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
        public Expression Expression => expression;
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class UnaryFilterExpression : FilterExpression
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly string @operator;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Expression expression;

        internal UnaryFilterExpression(string @operator, Expression expression) : base(1)
        {
            this.@operator = @operator;
            this.expression = expression;
        }

        [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
        public string Operator => @operator;

        [CompilationMapping(SourceConstructFlags.Field, 1, 1)]
        public Expression Expression => expression;
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class RangeFromFilterExpression : FilterExpression
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Expression expression;

        internal RangeFromFilterExpression(Expression expression) : base(2)
        {
            this.expression = expression;
        }

        [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
        public Expression Expression => expression;
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class SimpleBinaryFilterExpression : FilterExpression
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Expression left;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly string @operator;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Expression right;

        internal SimpleBinaryFilterExpression(Expression left, string @operator, Expression right) : base(3)
        {
            this.left = left;
            this.@operator = @operator;
            this.right = right;
        }

        [CompilationMapping(SourceConstructFlags.Field, 3, 0)]
        public Expression Left => left;

        [CompilationMapping(SourceConstructFlags.Field, 3, 1)]
        public string Operator => @operator;

        [CompilationMapping(SourceConstructFlags.Field, 3, 2)]
        public Expression Right => right;
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class CompositeBinaryFilterExpression : FilterExpression
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly FilterExpression left;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly string @operator;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly FilterExpression right;

        internal CompositeBinaryFilterExpression(FilterExpression left, string @operator, FilterExpression right) : base(4)
        {
            this.left = left;
            this.@operator = @operator;
            this.right = right;
        }

        [CompilationMapping(SourceConstructFlags.Field, 4, 0)]
        public FilterExpression Left => left;

        [CompilationMapping(SourceConstructFlags.Field, 4, 1)]
        public string Operator => @operator;

        [CompilationMapping(SourceConstructFlags.Field, 4, 2)]
        public FilterExpression Right => right;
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

    /// <summary>
    /// Values of different cases are unequal at once. Otherwise the shared tag picks the subclass,
    /// and both casts match because each tag belongs to exactly one subclass.
    /// </summary>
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
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Expression>(comp, a.expression, b.expression);
            }
            case 1:
            {
                var a = (UnaryFilterExpression)this;
                var b = (UnaryFilterExpression)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<string>(comp, a.@operator, b.@operator) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Expression>(comp, a.expression, b.expression);
            }
            case 2:
            {
                var a = (RangeFromFilterExpression)this;
                var b = (RangeFromFilterExpression)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Expression>(comp, a.expression, b.expression);
            }
            case 3:
            {
                var a = (SimpleBinaryFilterExpression)this;
                var b = (SimpleBinaryFilterExpression)obj;
                // Fields are compared left, operator, then right, and && stops at the first
                // mismatch, so the right side is only visited when the left side and operator
                // match.
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Expression>(comp, a.left, b.left) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<string>(comp, a.@operator, b.@operator) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Expression>(comp, a.right, b.right);
            }
            case 4:
            {
                var a = (CompositeBinaryFilterExpression)this;
                var b = (CompositeBinaryFilterExpression)obj;
                // The nested filters are compared through the same generic equality, which comes
                // back into this method. Equality therefore walks the whole tree, and its depth
                // follows the nesting depth.
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FilterExpression>(comp, a.left, b.left) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<string>(comp, a.@operator, b.@operator) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FilterExpression>(comp, a.right, b.right);
            }
            case 5:
            {
                var a = (ParenthesizedFilterExpression)this;
                var b = (ParenthesizedFilterExpression)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FilterExpression>(comp, a.item, b.item);
            }
            // Values built with the case classes here never reach this branch, because each one
            // sets a tag from 0 to 5.
            default:
                return true;
        }
    }

    public bool Equals(FilterExpression obj) => Equals(obj, LanguagePrimitives.GenericEqualityComparer);

    public bool Equals(object obj, IEqualityComparer comp) => obj is FilterExpression o && Equals(o, comp);

    public sealed override bool Equals(object obj) => obj is FilterExpression o && Equals(o, LanguagePrimitives.GenericEqualityComparer);

    /// <summary>
    /// Seeds num with the tag, so different cases with equal fields still hash differently. Each
    /// field is then folded in as num = constant + (fieldHash + (num &lt;&lt; 6) + (num &gt;&gt;
    /// 2)).
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
        var num = 0;
        switch (_tag)
        {
            case 0:
            {
                var a = (AtomicFilterExpression)this;
                num = 0;
                // For case 0 the seed is 0, so the shift terms vanish and the hash is the constant
                // plus the expression's hash.
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Expression>(comp, a.expression) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 1:
            {
                var a = (UnaryFilterExpression)this;
                num = 1;
                // For case 1 the seed of 1 gives (1 << 6) + (1 >> 2) = 64 in the first step. The
                // expression is folded before the operator, the reverse of the order Equals uses.
                // This changes only the value, not its agreement with Equals.
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Expression>(comp, a.expression) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<string>(comp, a.@operator) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 2:
            {
                var a = (RangeFromFilterExpression)this;
                num = 2;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Expression>(comp, a.expression) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 3:
            {
                var a = (SimpleBinaryFilterExpression)this;
                num = 3;
                // Right is folded before the operator and left. Because each step depends on the
                // previous num, swapping the two operands usually changes the hash.
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Expression>(comp, a.right) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<string>(comp, a.@operator) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Expression>(comp, a.left) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 4:
            {
                var a = (CompositeBinaryFilterExpression)this;
                num = 4;
                // Hashing the nested filters calls back into this method for each subtree, so the
                // cost grows with the size of the tree.
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FilterExpression>(comp, a.right) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<string>(comp, a.@operator) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FilterExpression>(comp, a.left) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 5:
            {
                var a = (ParenthesizedFilterExpression)this;
                num = 5;
                // Seed 5 separates a parenthesized filter from its inner filter, whose own seed is
                // its tag.
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FilterExpression>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            default:
                // This returns the bare tag for any value outside the six known cases.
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
        // Prints the whole tree with the F# %A formatter, which recurses into nested filters and
        // expressions.
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<FilterExpression, string>>(new PrintfFormat<FSharpFunc<FilterExpression, string>, Unit, string, string, FilterExpression>("%+A")).Invoke(this);
    }
}
