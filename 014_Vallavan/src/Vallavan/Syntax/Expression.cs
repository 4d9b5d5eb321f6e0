/*
 * Models an AL expression tree as a tag-switched union of nineteen cases. They cover an empty
 * case, a sequence that pairs two expressions, names and calls, literals, unary, binary and
 * three-operand forms, array references and In tests. Every non-empty case except Identifier holds
 * an ImmutableArray of positions in its payload, and most literals keep their text as a string
 * rather than a parsed value. Equals and GetHashCode dispatch on the tag, then compare or hash the
 * payload, recursing through sub-expressions. EnumerateArguments flattens ExpressionSequence trees
 * into a left-to-right run of arguments, and the other argument helpers build on it.
 */
using System;
using System.Collections;
using System.Collections.Immutable;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using System.Linq;

namespace Vallavan.Syntax;

/// <summary>
/// An AL expression.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
public abstract class Expression : IEquatable<Expression>, IStructuralEquatable
{
    /// <summary>
    /// Numbers 0 to 18 in case order. Each must match the base(n) call of its case class, the case
    /// label in Equals and GetHashCode and the CompilationMapping index. The boolean helper
    /// properties and EnumerateArguments compare against these constants.
    /// </summary>
    public static class Tags
    {
        public const int ExpressionEmpty = 0;
        public const int ExpressionSequence = 1;
        public const int Identifier = 2;
        public const int Call = 3;
        public const int BigInt = 4;
        public const int BracketedExpression = 5;
        public const int Date = 6;
        public const int DateTime = 7;
        public const int False = 8;
        public const int Integer = 9;
        public const int UnaryOp = 10;
        public const int BinaryOp = 11;
        public const int Conditional = 12;
        public const int ArrayRef = 13;
        public const int In = 14;
        public const int Real = 15;
        public const int String = 16;
        public const int Time = 17;
        public const int True = 18;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _tag;

    /// <summary>
    /// Walking ExpressionEmpty with EnumerateArguments yields nothing, so an argument list with no
    /// arguments is this shared value.
    /// </summary>
    internal static readonly Expression _unique_ExpressionEmpty = new _ExpressionEmpty();

    internal Expression(int _tag)
    {
        this._tag = _tag;
    }

    /// <summary>
    /// Tag returns one of the Tags constants, which lets callers switch on the case without type
    /// tests.
    /// </summary>
    public int Tag => _tag;

    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static Expression ExpressionEmpty => _unique_ExpressionEmpty;

    /// <summary>
    /// Each Is property tests only the tag. After a true result, casting to the matching nested
    /// class is what gives access to its Item.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsExpressionEmpty => _tag == 0;

    /// <summary>
    /// A sequence joins two expressions plus positions. Chaining it on either side builds argument
    /// lists of any length, which EnumerateArguments reads back left to right.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static Expression NewExpressionSequence(ValueTuple<Expression, Expression, ImmutableArray<Position>> item) => new ExpressionSequence(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsExpressionSequence => _tag == 1;

    /// <summary>
    /// The global:: prefix is required because the nested case class Identifier hides the
    /// Vallavan.Syntax.Identifier type inside Expression. Without the prefix, the name would
    /// resolve to the case class.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
    public static Expression NewIdentifier(global::Vallavan.Syntax.Identifier item) => new Identifier(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsIdentifier => _tag == 2;

    /// <summary>
    /// A Call pairs a name with a single Expression. When that slot holds an ExpressionSequence
    /// tree or ExpressionEmpty, EnumerateArguments turns it into separate arguments.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
    public static Expression NewCall(ValueTuple<global::Vallavan.Syntax.Identifier, Expression, ImmutableArray<Position>> item) => new Call(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsCall => _tag == 3;

    /// <summary>
    /// BigInt, Date, DateTime, Real, String and Time keep the literal as text, so equality compares
    /// the strings exactly. For example, Real literals written 1.0 and 1.00 are unequal.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 4)]
    public static Expression NewBigInt(ValueTuple<string, ImmutableArray<Position>> item) => new BigInt(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsBigInt => _tag == 4;

    /// <summary>
    /// Brackets stay a separate case, so (a) and a are different expressions. EnumerateArguments
    /// also treats a bracketed expression as one argument without looking inside.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 5)]
    public static Expression NewBracketedExpression(ValueTuple<Expression, ImmutableArray<Position>> item) => new BracketedExpression(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsBracketedExpression => _tag == 5;

    [CompilationMapping(SourceConstructFlags.UnionCase, 6)]
    public static Expression NewDate(ValueTuple<string, ImmutableArray<Position>> item) => new Date(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsDate => _tag == 6;

    [CompilationMapping(SourceConstructFlags.UnionCase, 7)]
    public static Expression NewDateTime(ValueTuple<string, ImmutableArray<Position>> item) => new DateTime(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsDateTime => _tag == 7;

    /// <summary>
    /// The boolean literals carry only positions. Two False values are equal exactly when their
    /// position arrays compare equal.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 8)]
    public static Expression NewFalse(ImmutableArray<Position> item) => new False(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsFalse => _tag == 8;

    /// <summary>
    /// Integer, unlike the other numeric literals, keeps a parsed int, so it compares and hashes by
    /// value plus positions.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 9)]
    public static Expression NewInteger(ValueTuple<int, ImmutableArray<Position>> item) => new Integer(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsInteger => _tag == 9;

    [CompilationMapping(SourceConstructFlags.UnionCase, 10)]
    public static Expression NewUnaryOp(ValueTuple<UnaryOperator, Expression, ImmutableArray<Position>> item) => new UnaryOp(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsUnaryOp => _tag == 10;

    /// <summary>
    /// Operands and operator are stored in source order. Equality compares them in that order, so
    /// swapping the operands gives a different expression.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 11)]
    public static Expression NewBinaryOp(ValueTuple<Expression, BinaryOperator, Expression, ImmutableArray<Position>> item) => new BinaryOp(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsBinaryOp => _tag == 11;

    /// <summary>
    /// Holds three sub-expressions. Equality and hashing recurse into all three before the
    /// positions.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 12)]
    public static Expression NewConditional(ValueTuple<Expression, Expression, Expression, ImmutableArray<Position>> item) => new Conditional(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsConditional => _tag == 12;

    /// <summary>
    /// ArrayRef and In share the payload shape of ExpressionSequence, yet each has its own tag.
    /// Values of these three cases never compare equal, even with identical payloads.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 13)]
    public static Expression NewArrayRef(ValueTuple<Expression, Expression, ImmutableArray<Position>> item) => new ArrayRef(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsArrayRef => _tag == 13;

    [CompilationMapping(SourceConstructFlags.UnionCase, 14)]
    public static Expression NewIn(ValueTuple<Expression, Expression, ImmutableArray<Position>> item) => new In(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsIn => _tag == 14;

    [CompilationMapping(SourceConstructFlags.UnionCase, 15)]
    public static Expression NewReal(ValueTuple<string, ImmutableArray<Position>> item) => new Real(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsReal => _tag == 15;

    [CompilationMapping(SourceConstructFlags.UnionCase, 16)]
    public static Expression NewString(ValueTuple<string, ImmutableArray<Position>> item) => new String(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsString => _tag == 16;

    [CompilationMapping(SourceConstructFlags.UnionCase, 17)]
    public static Expression NewTime(ValueTuple<string, ImmutableArray<Position>> item) => new Time(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsTime => _tag == 17;

    [CompilationMapping(SourceConstructFlags.UnionCase, 18)]
    public static Expression NewTrue(ImmutableArray<Position> item) => new True(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsTrue => _tag == 18;

    [Serializable]
    internal sealed class _ExpressionEmpty : Expression
    {
        internal _ExpressionEmpty() : base(0) { }
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class ExpressionSequence : Expression
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ValueTuple<Expression, Expression, ImmutableArray<Position>> item;

        internal ExpressionSequence(ValueTuple<Expression, Expression, ImmutableArray<Position>> item) : base(1)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
        public ValueTuple<Expression, Expression, ImmutableArray<Position>> Item => item;
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class Identifier : Expression
    {
        /// <summary>
        /// Holds the identifier directly with no positions of its own at this level. Any positions
        /// it has live inside the Vallavan.Syntax.Identifier value.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly global::Vallavan.Syntax.Identifier item;

        internal Identifier(global::Vallavan.Syntax.Identifier item) : base(2)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
        public global::Vallavan.Syntax.Identifier Item => item;
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class Call : Expression
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ValueTuple<global::Vallavan.Syntax.Identifier, Expression, ImmutableArray<Position>> item;

        internal Call(ValueTuple<global::Vallavan.Syntax.Identifier, Expression, ImmutableArray<Position>> item) : base(3)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 3, 0)]
        public ValueTuple<global::Vallavan.Syntax.Identifier, Expression, ImmutableArray<Position>> Item => item;
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class BigInt : Expression
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ValueTuple<string, ImmutableArray<Position>> item;

        internal BigInt(ValueTuple<string, ImmutableArray<Position>> item) : base(4)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 4, 0)]
        public ValueTuple<string, ImmutableArray<Position>> Item => item;
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class BracketedExpression : Expression
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ValueTuple<Expression, ImmutableArray<Position>> item;

        internal BracketedExpression(ValueTuple<Expression, ImmutableArray<Position>> item) : base(5)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 5, 0)]
        public ValueTuple<Expression, ImmutableArray<Position>> Item => item;
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class Date : Expression
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ValueTuple<string, ImmutableArray<Position>> item;

        internal Date(ValueTuple<string, ImmutableArray<Position>> item) : base(6)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 6, 0)]
        public ValueTuple<string, ImmutableArray<Position>> Item => item;
    }

    /// <summary>
    /// Inside Expression, DateTime names this case class, not System.DateTime. Code in this type
    /// must qualify the system type to use it.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class DateTime : Expression
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ValueTuple<string, ImmutableArray<Position>> item;

        internal DateTime(ValueTuple<string, ImmutableArray<Position>> item) : base(7)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 7, 0)]
        public ValueTuple<string, ImmutableArray<Position>> Item => item;
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class False : Expression
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item;

        internal False(ImmutableArray<Position> item) : base(8)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 8, 0)]
        public ImmutableArray<Position> Item => item;
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class Integer : Expression
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ValueTuple<int, ImmutableArray<Position>> item;

        internal Integer(ValueTuple<int, ImmutableArray<Position>> item) : base(9)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 9, 0)]
        public ValueTuple<int, ImmutableArray<Position>> Item => item;
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class UnaryOp : Expression
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ValueTuple<UnaryOperator, Expression, ImmutableArray<Position>> item;

        internal UnaryOp(ValueTuple<UnaryOperator, Expression, ImmutableArray<Position>> item) : base(10)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 10, 0)]
        public ValueTuple<UnaryOperator, Expression, ImmutableArray<Position>> Item => item;
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class BinaryOp : Expression
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ValueTuple<Expression, BinaryOperator, Expression, ImmutableArray<Position>> item;

        internal BinaryOp(ValueTuple<Expression, BinaryOperator, Expression, ImmutableArray<Position>> item) : base(11)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 11, 0)]
        public ValueTuple<Expression, BinaryOperator, Expression, ImmutableArray<Position>> Item => item;
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class Conditional : Expression
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ValueTuple<Expression, Expression, Expression, ImmutableArray<Position>> item;

        internal Conditional(ValueTuple<Expression, Expression, Expression, ImmutableArray<Position>> item) : base(12)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 12, 0)]
        public ValueTuple<Expression, Expression, Expression, ImmutableArray<Position>> Item => item;
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class ArrayRef : Expression
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ValueTuple<Expression, Expression, ImmutableArray<Position>> item;

        internal ArrayRef(ValueTuple<Expression, Expression, ImmutableArray<Position>> item) : base(13)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 13, 0)]
        public ValueTuple<Expression, Expression, ImmutableArray<Position>> Item => item;
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class In : Expression
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ValueTuple<Expression, Expression, ImmutableArray<Position>> item;

        internal In(ValueTuple<Expression, Expression, ImmutableArray<Position>> item) : base(14)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 14, 0)]
        public ValueTuple<Expression, Expression, ImmutableArray<Position>> Item => item;
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class Real : Expression
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ValueTuple<string, ImmutableArray<Position>> item;

        internal Real(ValueTuple<string, ImmutableArray<Position>> item) : base(15)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 15, 0)]
        public ValueTuple<string, ImmutableArray<Position>> Item => item;
    }

    /// <summary>
    /// Inside Expression, String names this case class. The lowercase string keyword still means
    /// System.String, which is why payload types here use the keyword.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class String : Expression
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ValueTuple<string, ImmutableArray<Position>> item;

        internal String(ValueTuple<string, ImmutableArray<Position>> item) : base(16)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 16, 0)]
        public ValueTuple<string, ImmutableArray<Position>> Item => item;
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class Time : Expression
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ValueTuple<string, ImmutableArray<Position>> item;

        internal Time(ValueTuple<string, ImmutableArray<Position>> item) : base(17)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 17, 0)]
        public ValueTuple<string, ImmutableArray<Position>> Item => item;
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class True : Expression
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item;

        internal True(ImmutableArray<Position> item) : base(18)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 18, 0)]
        public ImmutableArray<Position> Item => item;
    }

    public bool Equals(Expression obj, IEqualityComparer comp)
    {
        if (obj is null) return false;
        // Rejecting different tags first guarantees that both casts in each case block below
        // succeed.
        if (_tag != obj._tag) return false;
        switch (_tag)
        {
            case 1:
            {
                var a = (ExpressionSequence)this;
                var b = (ExpressionSequence)obj;
                // Recurses into both halves. The grouping of a sequence therefore matters:
                // Seq(Seq(a,b),c) and Seq(a,Seq(b,c)) list the same arguments but are unequal.
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ValueTuple<Expression, Expression, ImmutableArray<Position>>>(comp, a.item, b.item);
            }
            case 2:
            {
                var a = (Identifier)this;
                var b = (Identifier)obj;
                // Compares only the wrapped identifiers through the supplied comparer.
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<global::Vallavan.Syntax.Identifier>(comp, a.item, b.item);
            }
            case 3:
            {
                var a = (Call)this;
                var b = (Call)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ValueTuple<global::Vallavan.Syntax.Identifier, Expression, ImmutableArray<Position>>>(comp, a.item, b.item);
            }
            case 4:
            {
                var a = (BigInt)this;
                var b = (BigInt)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ValueTuple<string, ImmutableArray<Position>>>(comp, a.item, b.item);
            }
            case 5:
            {
                var a = (BracketedExpression)this;
                var b = (BracketedExpression)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ValueTuple<Expression, ImmutableArray<Position>>>(comp, a.item, b.item);
            }
            case 6:
            {
                var a = (Date)this;
                var b = (Date)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ValueTuple<string, ImmutableArray<Position>>>(comp, a.item, b.item);
            }
            case 7:
            {
                var a = (DateTime)this;
                var b = (DateTime)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ValueTuple<string, ImmutableArray<Position>>>(comp, a.item, b.item);
            }
            case 8:
            {
                var a = (False)this;
                var b = (False)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item, b.item);
            }
            case 9:
            {
                var a = (Integer)this;
                var b = (Integer)obj;
                // The int and the positions are compared together, so the same number at two
                // places in the source is not equal.
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ValueTuple<int, ImmutableArray<Position>>>(comp, a.item, b.item);
            }
            case 10:
            {
                var a = (UnaryOp)this;
                var b = (UnaryOp)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ValueTuple<UnaryOperator, Expression, ImmutableArray<Position>>>(comp, a.item, b.item);
            }
            case 11:
            {
                var a = (BinaryOp)this;
                var b = (BinaryOp)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ValueTuple<Expression, BinaryOperator, Expression, ImmutableArray<Position>>>(comp, a.item, b.item);
            }
            case 12:
            {
                var a = (Conditional)this;
                var b = (Conditional)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ValueTuple<Expression, Expression, Expression, ImmutableArray<Position>>>(comp, a.item, b.item);
            }
            case 13:
            {
                var a = (ArrayRef)this;
                var b = (ArrayRef)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ValueTuple<Expression, Expression, ImmutableArray<Position>>>(comp, a.item, b.item);
            }
            case 14:
            {
                var a = (In)this;
                var b = (In)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ValueTuple<Expression, Expression, ImmutableArray<Position>>>(comp, a.item, b.item);
            }
            case 15:
            {
                var a = (Real)this;
                var b = (Real)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ValueTuple<string, ImmutableArray<Position>>>(comp, a.item, b.item);
            }
            case 16:
            {
                var a = (String)this;
                var b = (String)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ValueTuple<string, ImmutableArray<Position>>>(comp, a.item, b.item);
            }
            case 17:
            {
                var a = (Time)this;
                var b = (Time)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ValueTuple<string, ImmutableArray<Position>>>(comp, a.item, b.item);
            }
            case 18:
            {
                var a = (True)this;
                var b = (True)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item, b.item);
            }
            default:
                // Only ExpressionEmpty reaches here, because every other tag returns above. It has
                // no payload, so two empty expressions are always equal.
                return true;
        }
    }

    public bool Equals(Expression obj) => Equals(obj, LanguagePrimitives.GenericEqualityComparer);

    public bool Equals(object obj, IEqualityComparer comp) => obj is Expression o && Equals(o, comp);

    /// <summary>
    /// Sealed together with GetHashCode so no case class can override one without the other and
    /// break the rule that equal values hash alike.
    /// </summary>
    public sealed override bool Equals(object obj) => obj is Expression o && Equals(o, LanguagePrimitives.GenericEqualityComparer);

    public int GetHashCode(IEqualityComparer comp)
    {
        var num = 0;
        switch (_tag)
        {
            case 1:
            {
                var a = (ExpressionSequence)this;
                num = 1;
                // Worked hash for tag 1: (1 << 6) + (1 >> 2) is 64 + 0 = 64, giving -1640531527 +
                // payload hash + 64. The sum wraps in the default unchecked context.
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ValueTuple<Expression, Expression, ImmutableArray<Position>>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 2:
            {
                var a = (Identifier)this;
                num = 2;
                // For tag 2, (2 << 6) + (2 >> 2) is 128 + 0 = 128, so an Identifier hashes
                // differently from the same identifier wrapped in another case.
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<global::Vallavan.Syntax.Identifier>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 3:
            {
                var a = (Call)this;
                num = 3;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ValueTuple<global::Vallavan.Syntax.Identifier, Expression, ImmutableArray<Position>>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 4:
            {
                var a = (BigInt)this;
                num = 4;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ValueTuple<string, ImmutableArray<Position>>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 5:
            {
                var a = (BracketedExpression)this;
                num = 5;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ValueTuple<Expression, ImmutableArray<Position>>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 6:
            {
                var a = (Date)this;
                num = 6;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ValueTuple<string, ImmutableArray<Position>>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 7:
            {
                var a = (DateTime)this;
                num = 7;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ValueTuple<string, ImmutableArray<Position>>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 8:
            {
                var a = (False)this;
                num = 8;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 9:
            {
                var a = (Integer)this;
                num = 9;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ValueTuple<int, ImmutableArray<Position>>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 10:
            {
                var a = (UnaryOp)this;
                num = 10;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ValueTuple<UnaryOperator, Expression, ImmutableArray<Position>>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 11:
            {
                var a = (BinaryOp)this;
                num = 11;
                // For tag 11, (11 << 6) + (11 >> 2) is 704 + 2 = 706. The payload hash covers both
                // operands and the operator.
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ValueTuple<Expression, BinaryOperator, Expression, ImmutableArray<Position>>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 12:
            {
                var a = (Conditional)this;
                num = 12;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ValueTuple<Expression, Expression, Expression, ImmutableArray<Position>>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 13:
            {
                var a = (ArrayRef)this;
                num = 13;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ValueTuple<Expression, Expression, ImmutableArray<Position>>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 14:
            {
                var a = (In)this;
                num = 14;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ValueTuple<Expression, Expression, ImmutableArray<Position>>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 15:
            {
                var a = (Real)this;
                num = 15;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ValueTuple<string, ImmutableArray<Position>>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 16:
            {
                var a = (String)this;
                num = 16;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ValueTuple<string, ImmutableArray<Position>>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 17:
            {
                var a = (Time)this;
                num = 17;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ValueTuple<string, ImmutableArray<Position>>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 18:
            {
                var a = (True)this;
                num = 18;
                // For tag 18, (18 << 6) + (18 >> 2) is 1152 + 4 = 1156, which keeps True apart
                // from False, whose offset is 512 + 2 = 514, when the positions hash alike.
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            default:
                // Only the empty case lands here and hashes to 0, its tag.
                return _tag;
        }
    }

    public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    [DebuggerNonUserCode]
    internal object __DebugDisplay()
    {
        // Feeds the DebuggerDisplay attribute on the class, which names __DebugDisplay rather than
        // the DebuggerDisplay property declared below.
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Expression, string>>(new PrintfFormat<FSharpFunc<Expression, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    public override string ToString()
    {
        // Prints the case name and payload recursively through FSharp.Core %+A formatting, not as
        // AL text.
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Expression, string>>(new PrintfFormat<FSharpFunc<Expression, string>, Unit, string, string, Expression>("%+A")).Invoke(this);
    }

    /// <summary>The literal false.</summary>
    public bool IsFalseExpression => _tag == Tags.False;

    /// <summary>The literal true.</summary>
    public bool IsTrueExpression => _tag == Tags.True;

    /// <summary>A boolean literal, either value.</summary>
    public bool IsBoolean => _tag == Tags.True || _tag == Tags.False;

    /// <summary>The literal true (AL also spells it Yes in property values).</summary>
    public bool IsYes => _tag == Tags.True;

    /// <summary>The expression as AL text.</summary>
    public string DebuggerDisplay => AlCode.formatExpression(this);

    /// <summary>The arguments of an argument list: the items of an ExpressionSequence tree, none for ExpressionEmpty.</summary>
    public IEnumerable<Expression> EnumerateArguments()
    {
        // An explicit stack instead of recursion keeps long sequence chains from deepening the
        // call stack. The iterator runs lazily and starts again from this expression on every
        // enumeration.
        var pending = new Stack<Expression>();
        // Starting from this expression means that any expression other than a sequence or the
        // empty case yields itself as a single argument.
        pending.Push(this);
        while (pending.Count > 0)
        {
            var e = pending.Pop();
            // Only sequences are split; their positions are dropped. Calls, brackets and every
            // other case are yielded whole.
            if (e is ExpressionSequence s)
            {
                // Pushing Item2 before Item1 makes Item1 pop first, which keeps source order. For
                // Seq(Seq(a,b),c), the root pops and pushes c, then Seq(a,b). That pops and pushes
                // b, then a. The walk then yields a, b and c.
                pending.Push(s.item.Item2);
                pending.Push(s.item.Item1);
            }
            else if (e._tag != Tags.ExpressionEmpty)
            {
                // Empty nodes anywhere in the tree are skipped, so Seq(ExpressionEmpty, a) yields
                // only a.
                yield return e;
            }
        }
    }

    /// <summary>The arguments that are plain names, as identifiers.</summary>
    public IEnumerable<global::Vallavan.Syntax.Identifier> EnumerateSimpleArguments()
    {
        // Reuses the flattened, ordered arguments, so sequence grouping and empty nodes never
        // reach the filter below.
        foreach (var e in EnumerateArguments())
        {
            // Only the Identifier case passes. Calls, literals and other arguments are skipped
            // without error, so the result can be shorter than the argument list while keeping its
            // order.
            if (e is Identifier i)
            {
                // Yields the wrapped Vallavan.Syntax.Identifier, not the Expression case around
                // it.
                yield return i.item;
            }
        }
    }

    /// <summary>The arguments as AL text, separated by commas.</summary>
    public string FormatArguments() => string.Join(", ", EnumerateArguments().Select(AlCode.formatExpression));
}
