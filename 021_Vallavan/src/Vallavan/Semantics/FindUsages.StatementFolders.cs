/*
 * Supplies singleton callback objects for a fold over syntax nodes. Each callback receives the
 * node's NodePath, the already-folded results of its children or its raw values, and usually the
 * node's positions, and returns F#'s Unit. Six of them forward the Result of their one folded
 * child: the two statement result classes, the two expression result classes,
 * IdentifierExpressionCollector and UnaryExpressionFolder. The rest return unit without reading
 * their arguments. ForLoopFolder alone is curried: it takes five arguments and returns a
 * ForLoopBodyFolder that holds them until the statement accumulator and positions arrive. Apart
 * from those held values, no class here keeps state, so each static Instance can be shared by
 * every call.
 */
#pragma warning disable 1182


namespace Vallavan.Semantics
{
    #region Assembly references

    using Microsoft.FSharp.Collections;
    using Microsoft.FSharp.Core;
    using System.Collections.Immutable;
    using Vallavan.Syntax;
    using Vallavan.Basis;



    #endregion

    public static partial class FindUsages
    {
        /// <summary>
        /// Callback for a node with one folded statement child. It returns that child's Result
        /// unchanged, so the node's value is its child's value.
        /// </summary>
        internal sealed class StatementResultCollector : OptimizedClosures.FSharpFunc<NodePath, Folder.Folded<Statement, Unit>, ImmutableArray<Position>, Unit>
        {
            internal StatementResultCollector()
            {
            }

            /// <summary>
            /// ctx and p are accepted to fit the fold's argument shape but are not read; the result
            /// depends on sacc alone.
            /// </summary>
            public override Unit Invoke(NodePath ctx, Folder.Folded<Statement, Unit> sacc, ImmutableArray<Position> p)
            {
                return sacc.Result;
            }

            /// <summary>
            /// The class has no fields, so one shared object serves every call and reusing it
            /// changes nothing between calls.
            /// </summary>
            internal static readonly FindUsages.StatementResultCollector Instance = new FindUsages.StatementResultCollector();
        }

        /// <summary>
        /// Takes a folded expression and a folded statement, in that order, and returns unit
        /// whatever they hold.
        /// </summary>
        internal sealed class ExpressionStatementFolder2 : OptimizedClosures.FSharpFunc<NodePath, Folder.Folded<Expression, Unit>, Folder.Folded<Statement, Unit>, ImmutableArray<Position>, Unit>
        {
            internal ExpressionStatementFolder2()
            {
            }

            public override Unit Invoke(NodePath ctx, Folder.Folded<Expression, Unit> eacc, Folder.Folded<Statement, Unit> sacc, ImmutableArray<Position> p)
            {
                // default for Unit is null, which is how F# represents the unit value, so callers
                // get unit without any new object.
                return default;
            }

            internal static readonly FindUsages.ExpressionStatementFolder2 Instance = new FindUsages.ExpressionStatementFolder2();
        }

        /// <summary>
        /// Same inputs as ExpressionStatementFolder2 with the order reversed: the statement
        /// accumulator comes before the expression accumulator. It also returns unit.
        /// </summary>
        internal sealed class StatementExpressionFolder : OptimizedClosures.FSharpFunc<NodePath, Folder.Folded<Statement, Unit>, Folder.Folded<Expression, Unit>, ImmutableArray<Position>, Unit>
        {
            internal StatementExpressionFolder()
            {
            }

            public override Unit Invoke(NodePath ctx, Folder.Folded<Statement, Unit> sacc, Folder.Folded<Expression, Unit> eacc, ImmutableArray<Position> p)
            {
                return default;
            }

            internal static readonly FindUsages.StatementExpressionFolder Instance = new FindUsages.StatementExpressionFolder();
        }

        /// <summary>
        /// Second stage of ForLoopFolder's curried call. It holds the five values from the first
        /// stage and finishes once the statement accumulator and positions are supplied.
        /// </summary>
        internal sealed class ForLoopBodyFolder : OptimizedClosures.FSharpFunc<Folder.Folded<Statement, Unit>, ImmutableArray<Position>, Unit>
        {
            /// <summary>
            /// The arguments are stored as given in public fields, with no null checks, and each
            /// field keeps its value for the life of this object.
            /// </summary>
            internal ForLoopBodyFolder(FindUsages.ForLoopFolder owner, NodePath ctx, Folder.Folded<Expression, Unit> e1acc, Folder.Folded<Expression, Unit> e2acc, ForDirection d, Folder.Folded<Expression, Unit> e3acc)
            {
                Owner = owner;
                this.ctx = ctx;
                this.Expr1Acc = e1acc;
                this.Expr2Acc = e2acc;
                this.d = d;
                this.Expr3Acc = e3acc;
            }
            /// <summary>
            /// Returns unit. Neither the stored fields nor sacc and p affect the result.
            /// </summary>
            public override Unit Invoke(Folder.Folded<Statement, Unit> sacc, ImmutableArray<Position> p)
            {
                return default;
            }

            /// <summary>
            /// The ForLoopFolder whose Invoke created this object.
            /// </summary>
            public FindUsages.ForLoopFolder Owner;

            public NodePath ctx;

            /// <summary>
            /// First folded expression from the first stage, in argument order.
            /// </summary>
            public Folder.Folded<Expression, Unit> Expr1Acc;

            /// <summary>
            /// Second folded expression, the one passed just before the direction.
            /// </summary>
            public Folder.Folded<Expression, Unit> Expr2Acc;

            /// <summary>
            /// Direction value passed between the second and third expressions.
            /// </summary>
            public ForDirection d;

            /// <summary>
            /// Third folded expression, the last value of the first stage.
            /// </summary>
            public Folder.Folded<Expression, Unit> Expr3Acc;
        }

        /// <summary>
        /// Takes the path, three folded expressions and a direction, and returns a function that
        /// still needs the statement accumulator and positions. ForLoopBodyFolder can be that
        /// return value because a two-argument OptimizedClosures.FSharpFunc is itself an FSharpFunc
        /// from its first argument to a function of its second. The caller can apply those two
        /// arguments together or one at a time.
        /// </summary>
        internal sealed class ForLoopFolder : OptimizedClosures.FSharpFunc<NodePath, Folder.Folded<Expression, Unit>, Folder.Folded<Expression, Unit>, ForDirection, Folder.Folded<Expression, Unit>, FSharpFunc<Folder.Folded<Statement, Unit>, FSharpFunc<ImmutableArray<Position>, Unit>>>
        {
            internal ForLoopFolder()
            {
            }

            public override FSharpFunc<Folder.Folded<Statement, Unit>, FSharpFunc<ImmutableArray<Position>, Unit>> Invoke(NodePath ctx, Folder.Folded<Expression, Unit> e1acc, Folder.Folded<Expression, Unit> e2acc, ForDirection d, Folder.Folded<Expression, Unit> e3acc)
            {
                // A new holder is built on each call because it captures that call's values. For
                // example, folding two for loops gives two separate ForLoopBodyFolder objects,
                // each with its own three expressions and direction.
                return new FindUsages.ForLoopBodyFolder(this, ctx, e1acc, e2acc, d, e3acc);
            }

            internal static readonly FindUsages.ForLoopFolder Instance = new FindUsages.ForLoopFolder();
        }

        /// <summary>
        /// Takes two folded expressions followed by a folded statement, and returns unit without
        /// reading any of them.
        /// </summary>
        internal sealed class ExpressionPairStatementFolder : OptimizedClosures.FSharpFunc<NodePath, Folder.Folded<Expression, Unit>, Folder.Folded<Expression, Unit>, Folder.Folded<Statement, Unit>, ImmutableArray<Position>, Unit>
        {
            internal ExpressionPairStatementFolder()
            {
            }

            public override Unit Invoke(NodePath ctx, Folder.Folded<Expression, Unit> e1acc, Folder.Folded<Expression, Unit> e2acc, Folder.Folded<Statement, Unit> sacc, ImmutableArray<Position> p)
            {
                return default;
            }

            internal static readonly FindUsages.ExpressionPairStatementFolder Instance = new FindUsages.ExpressionPairStatementFolder();
        }

        /// <summary>
        /// Same signature and result as ExpressionStatementFolder2, as a separate class with its
        /// own instance.
        /// </summary>
        internal sealed class ExpressionStatementCollector : OptimizedClosures.FSharpFunc<NodePath, Folder.Folded<Expression, Unit>, Folder.Folded<Statement, Unit>, ImmutableArray<Position>, Unit>
        {
            internal ExpressionStatementCollector()
            {
            }

            public override Unit Invoke(NodePath ctx, Folder.Folded<Expression, Unit> eacc, Folder.Folded<Statement, Unit> sacc, ImmutableArray<Position> p)
            {
                return default;
            }

            internal static readonly FindUsages.ExpressionStatementCollector Instance = new FindUsages.ExpressionStatementCollector();
        }

        /// <summary>
        /// For a node that supplies only its path and positions. It returns unit whatever the
        /// positions array holds.
        /// </summary>
        internal sealed class PositionOnlyFolder : OptimizedClosures.FSharpFunc<NodePath, ImmutableArray<Position>, Unit>
        {
            internal PositionOnlyFolder()
            {
            }


            public override Unit Invoke(NodePath ctx, ImmutableArray<Position> p)
            {
                return default;
            }

            internal static readonly FindUsages.PositionOnlyFolder Instance = new FindUsages.PositionOnlyFolder();
        }

        /// <summary>
        /// Forwards the Result of its one folded expression. The path and positions are not read.
        /// </summary>
        internal sealed class ExpressionResultCollector : OptimizedClosures.FSharpFunc<NodePath, Folder.Folded<Expression, Unit>, ImmutableArray<Position>, Unit>
        {
            internal ExpressionResultCollector()
            {
            }


            public override Unit Invoke(NodePath ctx, Folder.Folded<Expression, Unit> eacc, ImmutableArray<Position> p)
            {
                return eacc.Result;
            }

            internal static readonly FindUsages.ExpressionResultCollector Instance = new FindUsages.ExpressionResultCollector();
        }

        /// <summary>
        /// Same shape and result as PositionOnlyFolder, kept as a distinct object for a different
        /// slot of the fold.
        /// </summary>
        internal sealed class PositionOnlyVisitor : OptimizedClosures.FSharpFunc<NodePath, ImmutableArray<Position>, Unit>
        {
            internal PositionOnlyVisitor()
            {
            }


            public override Unit Invoke(NodePath ctx, ImmutableArray<Position> p)
            {
                return default;
            }

            internal static readonly FindUsages.PositionOnlyVisitor Instance = new FindUsages.PositionOnlyVisitor();
        }

        /// <summary>
        /// Behaves like StatementResultCollector: it returns the folded statement's Result and
        /// ignores ctx and p.
        /// </summary>
        internal sealed class StatementResultExtractor : OptimizedClosures.FSharpFunc<NodePath, Folder.Folded<Statement, Unit>, ImmutableArray<Position>, Unit>
        {
            internal StatementResultExtractor()
            {
            }

            public override Unit Invoke(NodePath ctx, Folder.Folded<Statement, Unit> sacc, ImmutableArray<Position> p)
            {
                return sacc.Result;
            }

            internal static readonly FindUsages.StatementResultExtractor Instance = new FindUsages.StatementResultExtractor();
        }

        /// <summary>
        /// Takes only a NodePath. It derives straight from FSharpFunc because a single-argument
        /// function needs no multi-argument optimized form.
        /// </summary>
        internal sealed class ContextVisitor : FSharpFunc<NodePath, Unit>
        {
            internal ContextVisitor()
            {
            }

            /// <summary>
            /// Returns unit for any path.
            /// </summary>
            public override Unit Invoke(NodePath ctx)
            {
                return default;
            }

            internal static readonly FindUsages.ContextVisitor Instance = new FindUsages.ContextVisitor();
        }

        /// <summary>
        /// Takes one folded identifier and one folded list of identifiers, with no positions
        /// argument, and returns unit.
        /// </summary>
        internal sealed class IdentifierListFolder : OptimizedClosures.FSharpFunc<NodePath, Folder.Folded<Identifier, Unit>, Folder.Folded<FSharpList<Identifier>, Unit>, Unit>
        {
            internal IdentifierListFolder()
            {
            }

            public override Unit Invoke(NodePath ctx, Folder.Folded<Identifier, Unit> id1acc, Folder.Folded<FSharpList<Identifier>, Unit> id2acc)
            {
                return default;
            }

            internal static readonly FindUsages.IdentifierListFolder Instance = new FindUsages.IdentifierListFolder();
        }

        /// <summary>
        /// Takes two folded expressions plus positions and forwards neither result.
        /// </summary>
        internal sealed class ExpressionPairFolder : OptimizedClosures.FSharpFunc<NodePath, Folder.Folded<Expression, Unit>, Folder.Folded<Expression, Unit>, ImmutableArray<Position>, Unit>
        {
            internal ExpressionPairFolder()
            {
            }

            public override Unit Invoke(NodePath ctx, Folder.Folded<Expression, Unit> e1acc, Folder.Folded<Expression, Unit> e2acc, ImmutableArray<Position> p)
            {
                return default;
            }

            internal static readonly FindUsages.ExpressionPairFolder Instance = new FindUsages.ExpressionPairFolder();
        }

        /// <summary>
        /// Receives the raw Identifier rather than a folded one and returns unit without reading
        /// it.
        /// </summary>
        internal sealed class IdentifierVisitor : OptimizedClosures.FSharpFunc<NodePath, Identifier, Unit>
        {
            internal IdentifierVisitor()
            {
            }

            public override Unit Invoke(NodePath ctx, Identifier id)
            {
                return default;
            }

            internal static readonly FindUsages.IdentifierVisitor Instance = new FindUsages.IdentifierVisitor();
        }

        /// <summary>
        /// Takes a folded identifier and a folded qualified name, with no positions, and returns
        /// unit.
        /// </summary>
        internal sealed class QualifiedNameFolder : OptimizedClosures.FSharpFunc<NodePath, Folder.Folded<Identifier, Unit>, Folder.Folded<QualifiedName, Unit>, Unit>
        {
            internal QualifiedNameFolder()
            {
            }

            public override Unit Invoke(NodePath ctx, Folder.Folded<Identifier, Unit> id1acc, Folder.Folded<QualifiedName, Unit> id2acc)
            {
                return default;
            }

            internal static readonly FindUsages.QualifiedNameFolder Instance = new FindUsages.QualifiedNameFolder();
        }

        /// <summary>
        /// Takes a string with its positions. n is not read, so a null, empty or any other string
        /// gives the same unit.
        /// </summary>
        internal sealed class StringNameVisitor : OptimizedClosures.FSharpFunc<NodePath, string, ImmutableArray<Position>, Unit>
        {
            internal StringNameVisitor()
            {
            }

            public override Unit Invoke(NodePath ctx, string n, ImmutableArray<Position> p)
            {
                return default;
            }

            internal static readonly FindUsages.StringNameVisitor Instance = new FindUsages.StringNameVisitor();
        }

        /// <summary>
        /// Same as ExpressionResultCollector: it returns eacc.Result and reads nothing else.
        /// </summary>
        internal sealed class ExpressionResultExtractor : OptimizedClosures.FSharpFunc<NodePath, Folder.Folded<Expression, Unit>, ImmutableArray<Position>, Unit>
        {
            internal ExpressionResultExtractor()
            {
            }

            public override Unit Invoke(NodePath ctx, Folder.Folded<Expression, Unit> eacc, ImmutableArray<Position> p)
            {
                return eacc.Result;
            }

            internal static readonly FindUsages.ExpressionResultExtractor Instance = new FindUsages.ExpressionResultExtractor();
        }

        /// <summary>
        /// Takes a raw identifier alongside a folded expression. Only the expression's Result
        /// reaches the output.
        /// </summary>
        internal sealed class IdentifierExpressionCollector : OptimizedClosures.FSharpFunc<NodePath, Identifier, Folder.Folded<Expression, Unit>, ImmutableArray<Position>, Unit>
        {
            internal IdentifierExpressionCollector()
            {
            }

            public override Unit Invoke(NodePath ctx, Identifier id, Folder.Folded<Expression, Unit> eacc, ImmutableArray<Position> p)
            {
                // id is ignored, so two nodes that differ only in their identifier yield the same
                // value.
                return eacc.Result;
            }

            internal static readonly FindUsages.IdentifierExpressionCollector Instance = new FindUsages.IdentifierExpressionCollector();
        }

        /// <summary>
        /// Takes a string and its positions and returns unit without reading either.
        /// </summary>
        internal sealed class StringDirectiveVisitor : OptimizedClosures.FSharpFunc<NodePath, string, ImmutableArray<Position>, Unit>
        {
            internal StringDirectiveVisitor()
            {
            }

            public override Unit Invoke(NodePath ctx, string d, ImmutableArray<Position> p)
            {
                return default;
            }

            internal static readonly FindUsages.StringDirectiveVisitor Instance = new FindUsages.StringDirectiveVisitor();
        }

        /// <summary>
        /// Same shape and result as StringDirectiveVisitor, as a separate instance.
        /// </summary>
        internal sealed class StringOperandVisitor : OptimizedClosures.FSharpFunc<NodePath, string, ImmutableArray<Position>, Unit>
        {
            internal StringOperandVisitor()
            {
            }

            public override Unit Invoke(NodePath ctx, string d, ImmutableArray<Position> p)
            {
                return default;
            }

            internal static readonly FindUsages.StringOperandVisitor Instance = new FindUsages.StringOperandVisitor();
        }

        /// <summary>
        /// Takes a path and positions and returns unit, like the other position-only callbacks.
        /// </summary>
        internal sealed class PositionListCollector : OptimizedClosures.FSharpFunc<NodePath, ImmutableArray<Position>, Unit>
        {
            internal PositionListCollector()
            {
            }

            public override Unit Invoke(NodePath ctx, ImmutableArray<Position> p)
            {
                return default;
            }

            internal static readonly FindUsages.PositionListCollector Instance = new FindUsages.PositionListCollector();
        }

        /// <summary>
        /// Takes an integer with its positions. Any value of n, including zero or a negative
        /// number, gives unit.
        /// </summary>
        internal sealed class IntegerVisitor : OptimizedClosures.FSharpFunc<NodePath, int, ImmutableArray<Position>, Unit>
        {
            internal IntegerVisitor()
            {
            }

            public override Unit Invoke(NodePath ctx, int n, ImmutableArray<Position> p)
            {
                return default;
            }

            internal static readonly FindUsages.IntegerVisitor Instance = new FindUsages.IntegerVisitor();
        }

        /// <summary>
        /// Takes the operator and one folded operand. The operator is not consulted, so every unary
        /// operator passes the operand's Result through alike.
        /// </summary>
        internal sealed class UnaryExpressionFolder : OptimizedClosures.FSharpFunc<NodePath, UnaryOperator, Folder.Folded<Expression, Unit>, ImmutableArray<Position>, Unit>
        {
            internal UnaryExpressionFolder()
            {
            }

            public override Unit Invoke(NodePath ctx, UnaryOperator op, Folder.Folded<Expression, Unit> eacc, ImmutableArray<Position> p)
            {
                // Forwards only the operand's result. With a unit result below, the unary node
                // also yields unit.
                return eacc.Result;
            }

            internal static readonly FindUsages.UnaryExpressionFolder Instance = new FindUsages.UnaryExpressionFolder();
        }

        /// <summary>
        /// Takes the left folded operand, the operator and the right folded operand. It forwards
        /// neither side's Result and returns unit for every operator.
        /// </summary>
        internal sealed class BinaryExpressionFolder : OptimizedClosures.FSharpFunc<NodePath, Folder.Folded<Expression, Unit>, BinaryOperator, Folder.Folded<Expression, Unit>, ImmutableArray<Position>, Unit>
        {
            internal BinaryExpressionFolder()
            {
            }

            public override Unit Invoke(NodePath ctx, Folder.Folded<Expression, Unit> e1acc, BinaryOperator op, Folder.Folded<Expression, Unit> e2acc, ImmutableArray<Position> p)
            {
                return default;
            }

            internal static readonly FindUsages.BinaryExpressionFolder Instance = new FindUsages.BinaryExpressionFolder();
        }

        /// <summary>
        /// Takes the folded condition, true branch and false branch. None of the three results is
        /// forwarded; the node yields unit.
        /// </summary>
        internal sealed class ConditionalExpressionFolder : OptimizedClosures.FSharpFunc<NodePath, Folder.Folded<Expression, Unit>, Folder.Folded<Expression, Unit>, Folder.Folded<Expression, Unit>, ImmutableArray<Position>, Unit>
        {
            internal ConditionalExpressionFolder()
            {
            }

            /// <summary>
            /// condition, ifTrue and ifFalse arrive already folded, so each branch has been
            /// processed before this runs.
            /// </summary>
            public override Unit Invoke(NodePath ctx, Folder.Folded<Expression, Unit> condition, Folder.Folded<Expression, Unit> ifTrue, Folder.Folded<Expression, Unit> ifFalse, ImmutableArray<Position> p)
            {
                return default;
            }

            internal static readonly FindUsages.ConditionalExpressionFolder Instance = new FindUsages.ConditionalExpressionFolder();
        }

        /// <summary>
        /// Takes two folded expressions and positions and returns unit; same shape as
        /// ExpressionPairFolder.
        /// </summary>
        internal sealed class ExpressionPairVisitor : OptimizedClosures.FSharpFunc<NodePath, Folder.Folded<Expression, Unit>, Folder.Folded<Expression, Unit>, ImmutableArray<Position>, Unit>
        {
            internal ExpressionPairVisitor()
            {
            }

            public override Unit Invoke(NodePath ctx, Folder.Folded<Expression, Unit> e1acc, Folder.Folded<Expression, Unit> e2acc, ImmutableArray<Position> p)
            {
                return default;
            }

            internal static readonly FindUsages.ExpressionPairVisitor Instance = new FindUsages.ExpressionPairVisitor();
        }

        /// <summary>
        /// Another two-expression callback with the same shape and result, as its own instance.
        /// </summary>
        internal sealed class ExpressionPairCollector : OptimizedClosures.FSharpFunc<NodePath, Folder.Folded<Expression, Unit>, Folder.Folded<Expression, Unit>, ImmutableArray<Position>, Unit>
        {
            internal ExpressionPairCollector()
            {
            }

            public override Unit Invoke(NodePath ctx, Folder.Folded<Expression, Unit> e1acc, Folder.Folded<Expression, Unit> e2acc, ImmutableArray<Position> p)
            {
                return default;
            }

            internal static readonly FindUsages.ExpressionPairCollector Instance = new FindUsages.ExpressionPairCollector();
        }

        /// <summary>
        /// Takes a string and positions and returns unit; s is not read.
        /// </summary>
        internal sealed class StringSegmentVisitor : OptimizedClosures.FSharpFunc<NodePath, string, ImmutableArray<Position>, Unit>
        {
            internal StringSegmentVisitor()
            {
            }

            public override Unit Invoke(NodePath ctx, string s, ImmutableArray<Position> p)
            {
                return default;
            }

            internal static readonly FindUsages.StringSegmentVisitor Instance = new FindUsages.StringSegmentVisitor();
        }

        /// <summary>
        /// Same shape and result as StringSegmentVisitor.
        /// </summary>
        internal sealed class StringTokenVisitor : OptimizedClosures.FSharpFunc<NodePath, string, ImmutableArray<Position>, Unit>
        {
            internal StringTokenVisitor()
            {
            }

            public override Unit Invoke(NodePath ctx, string s, ImmutableArray<Position> p)
            {
                return default;
            }

            internal static readonly FindUsages.StringTokenVisitor Instance = new FindUsages.StringTokenVisitor();
        }

        /// <summary>
        /// Same shape and result as the other string callbacks: unit for any s, including null or
        /// empty.
        /// </summary>
        internal sealed class StringLabelVisitor : OptimizedClosures.FSharpFunc<NodePath, string, ImmutableArray<Position>, Unit>
        {
            internal StringLabelVisitor()
            {
            }

            public override Unit Invoke(NodePath ctx, string s, ImmutableArray<Position> p)
            {
                return default;
            }

            internal static readonly FindUsages.StringLabelVisitor Instance = new FindUsages.StringLabelVisitor();
        }
    }
}
