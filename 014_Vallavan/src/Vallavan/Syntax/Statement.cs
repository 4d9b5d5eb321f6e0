/*
 * Models an AL statement as one of seventeen cases picked by an integer tag, ranging from the
 * shared empty statement through branches, loops, exits, assignments and bare expressions. Most
 * cases carry a ValueTuple whose last element is an ImmutableArray of source positions. Many nest
 * further Statement or Expression values, so a procedure body forms a tree. Code builds nodes only
 * through the static factories, then inspects Tag or an Is property and casts to the nested case
 * class to read Item. Equals and GetHashCode both switch on the tag, then pass the whole payload
 * to an IEqualityComparer that walks nested statements.
 */
using System;
using System.Collections;
using System.Collections.Immutable;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax;

/// <summary>
/// An AL statement. Statement lists are StmtSequence trees ending in StmtEmpty.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
public abstract class Statement : IEquatable<Statement>, IStructuralEquatable
{
    /// <summary>
    /// Each constant must equal the number its case class passes to the base constructor and the
    /// number in its UnionCase attribute. The switches in Equals and GetHashCode cast by these
    /// values, so renumbering one place alone leads to InvalidCastException or a wrong match.
    /// </summary>
    public static class Tags
    {
        public const int StmtEmpty = 0;
        public const int StmtSequence = 1;
        public const int StmtBlock = 2;
        public const int StmtIfThen = 3;
        public const int StmtIfThenElse = 4;
        public const int StmtCase = 5;
        public const int StmtWhile = 6;
        public const int StmtRepeat = 7;
        public const int StmtFor = 8;
        public const int StmtForEach = 9;
        public const int StmtWith = 10;
        public const int StmtExit = 11;
        public const int StmtExitNone = 12;
        public const int StmtBreak = 13;
        public const int StmtAssign = 14;
        public const int StmtExp = 15;
        public const int StmtAssertError = 16;
    }

    /// <summary>
    /// Set once in the constructor and never changed; it alone decides which case class an instance
    /// is cast to.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _tag;

    /// <summary>
    /// The empty statement carries nothing, so this single instance serves every StmtEmpty,
    /// including the one at the end of each sequence chain.
    /// </summary>
    internal static readonly Statement _unique_StmtEmpty = new _StmtEmpty();

    /// <summary>
    /// Internal, so outside this assembly only the nested case classes here derive from Statement,
    /// each with a fixed tag.
    /// </summary>
    internal Statement(int _tag)
    {
        this._tag = _tag;
    }

    public int Tag => _tag;

    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static Statement StmtEmpty => _unique_StmtEmpty;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsStmtEmpty => _tag == 0;

    /// <summary>
    /// Takes the first statement, the remaining statement and the positions. The factory does not
    /// check that the chain ends in StmtEmpty, so callers must keep that shape themselves.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static Statement NewStmtSequence(ValueTuple<Statement, Statement, ImmutableArray<Position>> item) => new StmtSequence(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsStmtSequence => _tag == 1;

    /// <summary>
    /// Wraps one body statement, which may itself be a sequence chain, together with the block's
    /// own positions.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
    public static Statement NewStmtBlock(ValueTuple<Statement, ImmutableArray<Position>> item) => new StmtBlock(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsStmtBlock => _tag == 2;

    /// <summary>
    /// The condition comes first, then the branch statement; this case stores no else branch.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
    public static Statement NewStmtIfThen(ValueTuple<Expression, Statement, ImmutableArray<Position>> item) => new StmtIfThen(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsStmtIfThen => _tag == 3;

    /// <summary>
    /// The tuple order is condition, then-branch, else-branch, positions; code reading Item relies
    /// on that order.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 4)]
    public static Statement NewStmtIfThenElse(ValueTuple<Expression, Statement, Statement, ImmutableArray<Position>> item) => new StmtIfThenElse(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsStmtIfThenElse => _tag == 4;

    /// <summary>
    /// Holds the selector Expression, a Case value and a CaseElse value, then positions.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 5)]
    public static Statement NewStmtCase(ValueTuple<Expression, Case, CaseElse, ImmutableArray<Position>> item) => new StmtCase(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsStmtCase => _tag == 5;

    /// <summary>
    /// Stores the condition before the body, the reverse of the StmtRepeat tuple.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 6)]
    public static Statement NewStmtWhile(ValueTuple<Expression, Statement, ImmutableArray<Position>> item) => new StmtWhile(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsStmtWhile => _tag == 6;

    /// <summary>
    /// Body first, condition second, the opposite order to StmtWhile, so code reading Item must not
    /// reuse the StmtWhile pattern.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 7)]
    public static Statement NewStmtRepeat(ValueTuple<Statement, Expression, ImmutableArray<Position>> item) => new StmtRepeat(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsStmtRepeat => _tag == 7;

    /// <summary>
    /// Six elements: two Expressions, the ForDirection, a third Expression, the body statement and
    /// positions; nothing here constrains the three expressions.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 8)]
    public static Statement NewStmtFor(ValueTuple<Expression, Expression, ForDirection, Expression, Statement, ImmutableArray<Position>> item) => new StmtFor(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsStmtFor => _tag == 8;

    /// <summary>
    /// Two Expressions precede the body statement; the factory places no rule on either.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 9)]
    public static Statement NewStmtForEach(ValueTuple<Expression, Expression, Statement, ImmutableArray<Position>> item) => new StmtForEach(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsStmtForEach => _tag == 9;

    /// <summary>
    /// Pairs one Expression with the statement it governs, plus positions.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 10)]
    public static Statement NewStmtWith(ValueTuple<Expression, Statement, ImmutableArray<Position>> item) => new StmtWith(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsStmtWith => _tag == 10;

    /// <summary>
    /// Carries a value Expression. StmtExitNone has its own tag, so an exit with a value and one
    /// without never compare equal.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 11)]
    public static Statement NewStmtExit(ValueTuple<Expression, ImmutableArray<Position>> item) => new StmtExit(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsStmtExit => _tag == 11;

    /// <summary>
    /// Holds only positions, so two StmtExitNone nodes can differ only through those positions.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 12)]
    public static Statement NewStmtExitNone(ImmutableArray<Position> item) => new StmtExitNone(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsStmtExitNone => _tag == 12;

    /// <summary>
    /// Like StmtExitNone, this case holds nothing but positions.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 13)]
    public static Statement NewStmtBreak(ImmutableArray<Position> item) => new StmtBreak(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsStmtBreak => _tag == 13;

    /// <summary>
    /// The left Expression, the AssignOperator, the right Expression, then positions.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 14)]
    public static Statement NewStmtAssign(ValueTuple<Expression, AssignOperator, Expression, ImmutableArray<Position>> item) => new StmtAssign(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsStmtAssign => _tag == 14;

    /// <summary>
    /// The only data case whose payload is not a tuple: just the Expression, with no separate
    /// positions.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 15)]
    public static Statement NewStmtExp(Expression item) => new StmtExp(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsStmtExp => _tag == 15;

    /// <summary>
    /// Wraps one inner statement with positions.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 16)]
    public static Statement NewStmtAssertError(ValueTuple<Statement, ImmutableArray<Position>> item) => new StmtAssertError(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsStmtAssertError => _tag == 16;

    /// <summary>
    /// Hidden behind the StmtEmpty property, so the singleton is the only empty statement the shown
    /// code builds.
    /// </summary>
    [Serializable]
    internal sealed class _StmtEmpty : Statement
    {
        internal _StmtEmpty() : base(0) { }
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class StmtSequence : Statement
    {
        /// <summary>
        /// Readonly and set only by the constructor, so a node never changes after construction;
        /// altering a tree means building new nodes through the factories.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ValueTuple<Statement, Statement, ImmutableArray<Position>> item;

        internal StmtSequence(ValueTuple<Statement, Statement, ImmutableArray<Position>> item) : base(1)
        {
            this.item = item;
        }

        /// <summary>
        /// ValueTuple is a struct, so callers receive a copy of the tuple, while the Statement and
        /// array references inside still point at the same nodes.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
        public ValueTuple<Statement, Statement, ImmutableArray<Position>> Item => item;
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class StmtBlock : Statement
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ValueTuple<Statement, ImmutableArray<Position>> item;

        internal StmtBlock(ValueTuple<Statement, ImmutableArray<Position>> item) : base(2)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
        public ValueTuple<Statement, ImmutableArray<Position>> Item => item;
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class StmtIfThen : Statement
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ValueTuple<Expression, Statement, ImmutableArray<Position>> item;

        internal StmtIfThen(ValueTuple<Expression, Statement, ImmutableArray<Position>> item) : base(3)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 3, 0)]
        public ValueTuple<Expression, Statement, ImmutableArray<Position>> Item => item;
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class StmtIfThenElse : Statement
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ValueTuple<Expression, Statement, Statement, ImmutableArray<Position>> item;

        internal StmtIfThenElse(ValueTuple<Expression, Statement, Statement, ImmutableArray<Position>> item) : base(4)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 4, 0)]
        public ValueTuple<Expression, Statement, Statement, ImmutableArray<Position>> Item => item;
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class StmtCase : Statement
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ValueTuple<Expression, Case, CaseElse, ImmutableArray<Position>> item;

        internal StmtCase(ValueTuple<Expression, Case, CaseElse, ImmutableArray<Position>> item) : base(5)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 5, 0)]
        public ValueTuple<Expression, Case, CaseElse, ImmutableArray<Position>> Item => item;
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class StmtWhile : Statement
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ValueTuple<Expression, Statement, ImmutableArray<Position>> item;

        internal StmtWhile(ValueTuple<Expression, Statement, ImmutableArray<Position>> item) : base(6)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 6, 0)]
        public ValueTuple<Expression, Statement, ImmutableArray<Position>> Item => item;
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class StmtRepeat : Statement
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ValueTuple<Statement, Expression, ImmutableArray<Position>> item;

        internal StmtRepeat(ValueTuple<Statement, Expression, ImmutableArray<Position>> item) : base(7)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 7, 0)]
        public ValueTuple<Statement, Expression, ImmutableArray<Position>> Item => item;
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class StmtFor : Statement
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ValueTuple<Expression, Expression, ForDirection, Expression, Statement, ImmutableArray<Position>> item;

        internal StmtFor(ValueTuple<Expression, Expression, ForDirection, Expression, Statement, ImmutableArray<Position>> item) : base(8)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 8, 0)]
        public ValueTuple<Expression, Expression, ForDirection, Expression, Statement, ImmutableArray<Position>> Item => item;
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class StmtForEach : Statement
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ValueTuple<Expression, Expression, Statement, ImmutableArray<Position>> item;

        internal StmtForEach(ValueTuple<Expression, Expression, Statement, ImmutableArray<Position>> item) : base(9)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 9, 0)]
        public ValueTuple<Expression, Expression, Statement, ImmutableArray<Position>> Item => item;
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class StmtWith : Statement
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ValueTuple<Expression, Statement, ImmutableArray<Position>> item;

        internal StmtWith(ValueTuple<Expression, Statement, ImmutableArray<Position>> item) : base(10)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 10, 0)]
        public ValueTuple<Expression, Statement, ImmutableArray<Position>> Item => item;
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class StmtExit : Statement
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ValueTuple<Expression, ImmutableArray<Position>> item;

        internal StmtExit(ValueTuple<Expression, ImmutableArray<Position>> item) : base(11)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 11, 0)]
        public ValueTuple<Expression, ImmutableArray<Position>> Item => item;
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class StmtExitNone : Statement
    {
        /// <summary>
        /// StmtExitNone and StmtBreak store a bare ImmutableArray rather than a tuple, since they
        /// carry nothing besides positions.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item;

        internal StmtExitNone(ImmutableArray<Position> item) : base(12)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 12, 0)]
        public ImmutableArray<Position> Item => item;
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class StmtBreak : Statement
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item;

        internal StmtBreak(ImmutableArray<Position> item) : base(13)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 13, 0)]
        public ImmutableArray<Position> Item => item;
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class StmtAssign : Statement
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ValueTuple<Expression, AssignOperator, Expression, ImmutableArray<Position>> item;

        internal StmtAssign(ValueTuple<Expression, AssignOperator, Expression, ImmutableArray<Position>> item) : base(14)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 14, 0)]
        public ValueTuple<Expression, AssignOperator, Expression, ImmutableArray<Position>> Item => item;
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class StmtExp : Statement
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Expression item;

        internal StmtExp(Expression item) : base(15)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 15, 0)]
        public Expression Item => item;
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class StmtAssertError : Statement
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ValueTuple<Statement, ImmutableArray<Position>> item;

        internal StmtAssertError(ValueTuple<Statement, ImmutableArray<Position>> item) : base(16)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 16, 0)]
        public ValueTuple<Statement, ImmutableArray<Position>> Item => item;
    }

    /// <summary>
    /// Null and a tag mismatch return false before any cast, so each case below can cast both sides
    /// to the same class. The payload tuples are then compared element by element under comp,
    /// positions included.
    /// </summary>
    public bool Equals(Statement obj, IEqualityComparer comp)
    {
        if (obj is null) return false;
        if (_tag != obj._tag) return false;
        switch (_tag)
        {
            case 1:
            {
                var a = (StmtSequence)this;
                var b = (StmtSequence)obj;
                // The tuple holds both child statements, so comparing two sequence chains walks
                // down both of them link by link.
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ValueTuple<Statement, Statement, ImmutableArray<Position>>>(comp, a.item, b.item);
            }
            case 2:
            {
                var a = (StmtBlock)this;
                var b = (StmtBlock)obj;
                // For a block, the inner body and the block's own positions must both match.
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ValueTuple<Statement, ImmutableArray<Position>>>(comp, a.item, b.item);
            }
            case 3:
            {
                var a = (StmtIfThen)this;
                var b = (StmtIfThen)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ValueTuple<Expression, Statement, ImmutableArray<Position>>>(comp, a.item, b.item);
            }
            case 4:
            {
                var a = (StmtIfThenElse)this;
                var b = (StmtIfThenElse)obj;
                // Both branches are compared in place, so swapping the then and else statements
                // yields an unequal node even with the same condition.
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ValueTuple<Expression, Statement, Statement, ImmutableArray<Position>>>(comp, a.item, b.item);
            }
            case 5:
            {
                var a = (StmtCase)this;
                var b = (StmtCase)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ValueTuple<Expression, Case, CaseElse, ImmutableArray<Position>>>(comp, a.item, b.item);
            }
            case 6:
            {
                var a = (StmtWhile)this;
                var b = (StmtWhile)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ValueTuple<Expression, Statement, ImmutableArray<Position>>>(comp, a.item, b.item);
            }
            case 7:
            {
                var a = (StmtRepeat)this;
                var b = (StmtRepeat)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ValueTuple<Statement, Expression, ImmutableArray<Position>>>(comp, a.item, b.item);
            }
            case 8:
            {
                var a = (StmtFor)this;
                var b = (StmtFor)obj;
                // The ForDirection is part of the tuple, so two loops differing only in direction
                // are unequal.
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ValueTuple<Expression, Expression, ForDirection, Expression, Statement, ImmutableArray<Position>>>(comp, a.item, b.item);
            }
            case 9:
            {
                var a = (StmtForEach)this;
                var b = (StmtForEach)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ValueTuple<Expression, Expression, Statement, ImmutableArray<Position>>>(comp, a.item, b.item);
            }
            case 10:
            {
                var a = (StmtWith)this;
                var b = (StmtWith)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ValueTuple<Expression, Statement, ImmutableArray<Position>>>(comp, a.item, b.item);
            }
            case 11:
            {
                var a = (StmtExit)this;
                var b = (StmtExit)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ValueTuple<Expression, ImmutableArray<Position>>>(comp, a.item, b.item);
            }
            case 12:
            {
                var a = (StmtExitNone)this;
                var b = (StmtExitNone)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item, b.item);
            }
            case 13:
            {
                var a = (StmtBreak)this;
                var b = (StmtBreak)obj;
                // StmtBreak and StmtExitNone share this payload type, but the earlier tag check
                // already keeps one from ever equalling the other.
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item, b.item);
            }
            case 14:
            {
                var a = (StmtAssign)this;
                var b = (StmtAssign)obj;
                // The AssignOperator is compared too, so assignments that differ only in operator
                // are unequal.
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ValueTuple<Expression, AssignOperator, Expression, ImmutableArray<Position>>>(comp, a.item, b.item);
            }
            case 15:
            {
                var a = (StmtExp)this;
                var b = (StmtExp)obj;
                // Compared directly as Expressions, since StmtExp has no tuple or positions of its
                // own.
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Expression>(comp, a.item, b.item);
            }
            case 16:
            {
                var a = (StmtAssertError)this;
                var b = (StmtAssertError)obj;
                // The wrapped statement is compared in full, so two StmtAssertError nodes match
                // only when their inner statements do.
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ValueTuple<Statement, ImmutableArray<Position>>>(comp, a.item, b.item);
            }
            default:
                // Only the empty statement, tag 0, reaches this; matching tags are enough.
                return true;
        }
    }

    public bool Equals(Statement obj) => Equals(obj, LanguagePrimitives.GenericEqualityComparer);

    public bool Equals(object obj, IEqualityComparer comp) => obj is Statement o && Equals(o, comp);

    public sealed override bool Equals(object obj) => obj is Statement o && Equals(o, LanguagePrimitives.GenericEqualityComparer);

    /// <summary>
    /// Each data case seeds num with its tag and returns the fixed constant plus the payload hash
    /// plus (num &lt;&lt; 6) + (num &gt;&gt; 2). The tag therefore shifts the result even when two
    /// payload hashes match.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
        var num = 0;
        switch (_tag)
        {
            case 1:
            {
                var a = (StmtSequence)this;
                num = 1;
                // For StmtSequence the tag term is (1 << 6) + (1 >> 2) = 64 + 0 = 64. The payload
                // hash covers both child statements, so hashing a chain visits every link.
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ValueTuple<Statement, Statement, ImmutableArray<Position>>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 2:
            {
                var a = (StmtBlock)this;
                num = 2;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ValueTuple<Statement, ImmutableArray<Position>>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 3:
            {
                var a = (StmtIfThen)this;
                num = 3;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ValueTuple<Expression, Statement, ImmutableArray<Position>>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 4:
            {
                var a = (StmtIfThenElse)this;
                num = 4;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ValueTuple<Expression, Statement, Statement, ImmutableArray<Position>>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 5:
            {
                var a = (StmtCase)this;
                num = 5;
                // For tag 5 the term is (5 << 6) + (5 >> 2) = 320 + 1 = 321.
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ValueTuple<Expression, Case, CaseElse, ImmutableArray<Position>>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 6:
            {
                var a = (StmtWhile)this;
                num = 6;
                // StmtWhile shares its payload type with StmtIfThen and StmtWith. Their tag terms
                // differ: 192 for tag 3, 384 + 1 = 385 for tag 6, and 640 + 2 = 642 for tag 10. As
                // a result, equal payloads never give the same hash across those cases.
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ValueTuple<Expression, Statement, ImmutableArray<Position>>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 7:
            {
                var a = (StmtRepeat)this;
                num = 7;
                // For tag 7 the term is (7 << 6) + (7 >> 2) = 448 + 1 = 449.
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ValueTuple<Statement, Expression, ImmutableArray<Position>>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 8:
            {
                var a = (StmtFor)this;
                num = 8;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ValueTuple<Expression, Expression, ForDirection, Expression, Statement, ImmutableArray<Position>>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 9:
            {
                var a = (StmtForEach)this;
                num = 9;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ValueTuple<Expression, Expression, Statement, ImmutableArray<Position>>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 10:
            {
                var a = (StmtWith)this;
                num = 10;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ValueTuple<Expression, Statement, ImmutableArray<Position>>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 11:
            {
                var a = (StmtExit)this;
                num = 11;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ValueTuple<Expression, ImmutableArray<Position>>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 12:
            {
                var a = (StmtExitNone)this;
                num = 12;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 13:
            {
                var a = (StmtBreak)this;
                num = 13;
                // For tag 13 the term is 832 + 3 = 835, against 768 + 3 = 771 for StmtExitNone at
                // tag 12. A break and an exit with equal positions therefore hash apart.
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 14:
            {
                var a = (StmtAssign)this;
                num = 14;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ValueTuple<Expression, AssignOperator, Expression, ImmutableArray<Position>>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 15:
            {
                var a = (StmtExp)this;
                num = 15;
                // StmtExp hashes its Expression alone; with tag 15 the term is 960 + 3 = 963.
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Expression>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 16:
            {
                var a = (StmtAssertError)this;
                num = 16;
                // The largest tag, 16, adds (16 << 6) + (16 >> 2) = 1024 + 4 = 1028.
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ValueTuple<Statement, ImmutableArray<Position>>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            default:
                // Only StmtEmpty falls through, hashing to its tag, 0.
                return _tag;
        }
    }

    /// <summary>
    /// Uses the same generic comparer as Equals(Statement), so statements equal there also hash
    /// equal, which dictionaries and sets rely on.
    /// </summary>
    public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    [DebuggerNonUserCode]
    internal object __DebugDisplay()
    {
        // Backs the DebuggerDisplay attribute on Statement and on every case class, passing a
        // different format string from ToString.
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Statement, string>>(new PrintfFormat<FSharpFunc<Statement, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    public override string ToString()
    {
        // Prints the whole statement tree, nested bodies included, with the FSharp.Core %A
        // structured printer, so the output grows with the size of the tree.
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Statement, string>>(new PrintfFormat<FSharpFunc<Statement, string>, Unit, string, string, Statement>("%+A")).Invoke(this);
    }
}
