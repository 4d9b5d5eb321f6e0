/*
 * Supplies the per-node handlers for a fold over expressions in which every node yields a sequence
 * of tuples, each holding a node path, optional variable declarations, a statement and its
 * positions. Leaf handlers for literals, names and nodes without content return a fixed sequence
 * given when they are constructed. Handlers for nodes with sub-expressions get those children
 * already folded and build their result only from each child's Result, either passing one through
 * or joining them left to right. Every handler ignores the node path and positions it is given, as
 * well as operators and identifiers. Stateless handlers are shared through a static Instance,
 * while constant handlers need one object per initial sequence.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Folder;
using Vallavan.Semantics;
using Vallavan.Syntax;
using ColoredStatements = System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>;
using FoldedExpression = Vallavan.Folder.Folded<Vallavan.Syntax.Expression, System.Collections.Generic.IEnumerable<System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>>>;

namespace Vallavan.Services.WorkspaceQuery;

public static partial class CodeColoring
{
    /// Passes the operand's accumulated statements through.
    internal sealed class ExpressionResultSelector4 : OptimizedClosures.FSharpFunc<NodePath, FoldedExpression, ImmutableArray<Position>, ColoredStatements>
    {
        /// <summary>
        /// Holds no state, so one shared instance is enough.
        /// </summary>
        internal ExpressionResultSelector4()
        {
        }

        /// <summary>
        /// The fold calls this with the operand already folded, so its Result already holds
        /// everything collected beneath it.
        /// </summary>
        public override ColoredStatements Invoke(NodePath ctx, FoldedExpression eacc, ImmutableArray<Position> p)
        {
            // Returns the child's sequence as is, so this node adds no statements of its own.
            return eacc.Result;
        }

        /// <summary>
        /// Single shared handler; reusing it across folds is harmless because it keeps no fields.
        /// </summary>
        internal static readonly ExpressionResultSelector4 Instance = new ExpressionResultSelector4();
    }

    /// Passes the identified expression's accumulated statements through.
    internal sealed class IdentifierResultSelector2 : OptimizedClosures.FSharpFunc<NodePath, Identifier, FoldedExpression, ImmutableArray<Position>, ColoredStatements>
    {
        internal IdentifierResultSelector2()
        {
        }

        /// <summary>
        /// The identifier only labels the node here and plays no part in the result.
        /// </summary>
        public override ColoredStatements Invoke(NodePath ctx, Identifier id, FoldedExpression eacc, ImmutableArray<Position> p)
        {
            return eacc.Result;
        }

        /// <summary>
        /// Single shared handler, like the other stateless selectors.
        /// </summary>
        internal static readonly IdentifierResultSelector2 Instance = new IdentifierResultSelector2();
    }

    /// Returns the initial statements for a text literal.
    internal sealed class ConstantSequenceByString : OptimizedClosures.FSharpFunc<NodePath, string, ImmutableArray<Position>, ColoredStatements>
    {
        /// <summary>
        /// Sequence handed back for every text literal; each call returns this same reference.
        /// </summary>
        public ColoredStatements initial;

        internal ConstantSequenceByString(ColoredStatements initial)
        {
            this.initial = initial;
        }

        /// <summary>
        /// Ignores the literal text, so literals with different contents all yield the same
        /// sequence.
        /// </summary>
        public override ColoredStatements Invoke(NodePath ctx, string d, ImmutableArray<Position> p)
        {
            return initial;
        }
    }

    /// Returns the initial statements for a text literal.
    internal sealed class ConstantSequenceByStringAlt : OptimizedClosures.FSharpFunc<NodePath, string, ImmutableArray<Position>, ColoredStatements>
    {
        /// <summary>
        /// Holds the sequence returned for each text literal this handler sees.
        /// </summary>
        public ColoredStatements initial;

        internal ConstantSequenceByStringAlt(ColoredStatements initial)
        {
            this.initial = initial;
        }

        /// <summary>
        /// Behaves exactly like ConstantSequenceByString: the text and positions are ignored.
        /// </summary>
        public override ColoredStatements Invoke(NodePath ctx, string d, ImmutableArray<Position> p)
        {
            return initial;
        }
    }

    /// Returns the initial statements for a node without content.
    internal sealed class ConstantSequenceByPositions : OptimizedClosures.FSharpFunc<NodePath, ImmutableArray<Position>, ColoredStatements>
    {
        /// <summary>
        /// Sequence handed back for every node without content.
        /// </summary>
        public ColoredStatements initial;

        internal ConstantSequenceByPositions(ColoredStatements initial)
        {
            this.initial = initial;
        }

        /// <summary>
        /// The node has no value to look at, so only the stored sequence is returned.
        /// </summary>
        public override ColoredStatements Invoke(NodePath ctx, ImmutableArray<Position> p)
        {
            return initial;
        }
    }

    /// Returns the initial statements for a number literal.
    internal sealed class ConstantSequenceByInt : OptimizedClosures.FSharpFunc<NodePath, int, ImmutableArray<Position>, ColoredStatements>
    {
        /// <summary>
        /// Sequence handed back for every number literal.
        /// </summary>
        public ColoredStatements initial;

        internal ConstantSequenceByInt(ColoredStatements initial)
        {
            this.initial = initial;
        }

        /// <summary>
        /// Ignores the number, so 0 and 42 give the same result.
        /// </summary>
        public override ColoredStatements Invoke(NodePath ctx, int n, ImmutableArray<Position> p)
        {
            return initial;
        }
    }

    /// Unary operation: passes the operand's statements through.
    internal sealed class UnaryOperandResultSelector : OptimizedClosures.FSharpFunc<NodePath, UnaryOperator, FoldedExpression, ImmutableArray<Position>, ColoredStatements>
    {
        internal UnaryOperandResultSelector()
        {
        }

        /// <summary>
        /// The unary operator does not change which statements are collected.
        /// </summary>
        public override ColoredStatements Invoke(NodePath ctx, UnaryOperator op, FoldedExpression eacc, ImmutableArray<Position> p)
        {
            return eacc.Result;
        }

        /// <summary>
        /// Single shared handler for every unary node.
        /// </summary>
        internal static readonly UnaryOperandResultSelector Instance = new UnaryOperandResultSelector();
    }

    /// Binary operation: left operand's statements, then the right operand's.
    internal sealed class BinaryOperandConcat : OptimizedClosures.FSharpFunc<NodePath, FoldedExpression, BinaryOperator, FoldedExpression, ImmutableArray<Position>, ColoredStatements>
    {
        internal BinaryOperandConcat()
        {
        }

        /// <summary>
        /// For a left Result of [a] and a right Result of [b], this returns [a, b]; the operator is
        /// not used.
        /// </summary>
        public override ColoredStatements Invoke(NodePath ctx, FoldedExpression e1acc, BinaryOperator op, FoldedExpression e2acc, ImmutableArray<Position> p)
        {
            // Seq.append joins the two sequences lazily, so neither operand's sequence is
            // enumerated until the caller reads the result.
            return SeqModule.Append(e1acc.Result, e2acc.Result);
        }

        internal static readonly BinaryOperandConcat Instance = new BinaryOperandConcat();
    }

    /// Conditional: condition's statements, then both branches' in order.
    internal sealed class ConditionalConcat : OptimizedClosures.FSharpFunc<NodePath, FoldedExpression, FoldedExpression, FoldedExpression, ImmutableArray<Position>, ColoredStatements>
    {
        internal ConditionalConcat()
        {
        }

        /// <summary>
        /// Both branches are included whatever the condition would evaluate to, so statements from
        /// either branch are collected.
        /// </summary>
        public override ColoredStatements Invoke(NodePath ctx, FoldedExpression condition, FoldedExpression ifTrue, FoldedExpression ifFalse, ImmutableArray<Position> p)
        {
            // With Results [c], [t] and [f], the nested appends give [c, t, f]: condition first,
            // then the true branch, then the false branch.
            return SeqModule.Append(SeqModule.Append(condition.Result, ifTrue.Result), ifFalse.Result);
        }

        internal static readonly ConditionalConcat Instance = new ConditionalConcat();
    }

    /// Two operands: first operand's statements, then the second's.
    internal sealed class ConcatOperands : OptimizedClosures.FSharpFunc<NodePath, FoldedExpression, FoldedExpression, ImmutableArray<Position>, ColoredStatements>
    {
        internal ConcatOperands()
        {
        }

        /// <summary>
        /// Keeps the source order, with the first operand's statements ahead of the second's.
        /// </summary>
        public override ColoredStatements Invoke(NodePath ctx, FoldedExpression e1acc, FoldedExpression e2acc, ImmutableArray<Position> p)
        {
            // Lazy concatenation; an empty Result on either side just leaves the other side's
            // sequence.
            return SeqModule.Append(e1acc.Result, e2acc.Result);
        }

        internal static readonly ConcatOperands Instance = new ConcatOperands();
    }

    /// Two operands: first operand's statements, then the second's.
    internal sealed class ConcatSequences : OptimizedClosures.FSharpFunc<NodePath, FoldedExpression, FoldedExpression, ImmutableArray<Position>, ColoredStatements>
    {
        internal ConcatSequences()
        {
        }

        /// <summary>
        /// Same behavior as ConcatOperands: the first Result, then the second.
        /// </summary>
        public override ColoredStatements Invoke(NodePath ctx, FoldedExpression e1acc, FoldedExpression e2acc, ImmutableArray<Position> p)
        {
            // For [x] and [y, z] this yields [x, y, z].
            return SeqModule.Append(e1acc.Result, e2acc.Result);
        }

        internal static readonly ConcatSequences Instance = new ConcatSequences();
    }

    /// Returns the initial statements for a named node.
    internal sealed class ConstantSequenceByName : OptimizedClosures.FSharpFunc<NodePath, string, ImmutableArray<Position>, ColoredStatements>
    {
        /// <summary>
        /// Sequence handed back for every named node.
        /// </summary>
        public ColoredStatements initial;

        internal ConstantSequenceByName(ColoredStatements initial)
        {
            this.initial = initial;
        }

        /// <summary>
        /// The name is ignored, so each named node gets the same stored sequence.
        /// </summary>
        public override ColoredStatements Invoke(NodePath ctx, string s, ImmutableArray<Position> p)
        {
            return initial;
        }
    }
}
