/*
 * Supplies the combining functions for a fold that gathers name-resolution results over statement
 * syntax. Each class is an F# function object whose Invoke takes a node's path, the already-folded
 * results of its child expressions, statements or cases, and the node's positions, and returns the
 * children's Result sequences joined with Enumerable.Concat in argument order. None of the
 * combiners read the path or the positions, so output depends only on the children's sequences.
 * Stateless combiners are shared through a static Instance, while leaf functions hand back a fixed
 * initial sequence. The for-loop combiner is curried in two steps, and SqlOptions gains a
 * constructor and a structured ToString.
 */
namespace Vallavan.Prism.Reporting;

using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics;
using System.Linq;
using Vallavan.Basis;
using Vallavan.Folder;
using Vallavan.Index.Symbol;
using Vallavan.Semantics;
using Vallavan.Syntax;
using Vallavan.Workspace;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;

public static partial class NameResolutionReport
{
    public sealed partial class SqlOptions
    {
        /// <summary>
        /// Copies each argument one for one into the member of the same name with a 2 suffix, with
        /// no checks, so a null argument is stored as given.
        /// </summary>
        public SqlOptions(string connectionString, string profileName, WorkspaceSourceRef workspaceSource, WorkspaceSymbolIndex symbols, FSharpFunc<DeclarationReference, bool> accept, FSharpAsync<Unit> suspendResume, IProgress<ProgressInfo> progress) {
            this.ConnectionString2 = connectionString;
            this.ProfileName2 = profileName;
            this.WorkspaceSource2 = workspaceSource;
            this.Symbols2 = symbols;
            this.Accept2 = accept;
            this.SuspendResume2 = suspendResume;
            this.Progress2 = progress;
        }

        /// <summary>
        /// Formats with F#'s structured %A printer using the + flag; the PrintfFormat type
        /// arguments make the format a one-argument function from SqlOptions to string, which is
        /// then applied to this instance.
        /// </summary>
        public override string ToString() =>
            ExtraTopLevelOperators.PrintFormatToString(
                new PrintfFormat<
                    FSharpFunc<SqlOptions, string>,
                    Unit, string, string, SqlOptions>("%+A")).Invoke(this);
    }


        /// <summary>
        /// Joins the results of two sibling statements, the first statement's results before the
        /// second's; for example, [a, b] and [c] give a, b, c. Because Concat is deferred, neither
        /// child sequence is enumerated until the caller enumerates the result.
        /// </summary>
        internal sealed class StatementListResolver : OptimizedClosures.FSharpFunc<NodePath, Folded<Statement, IEnumerable<NameResolutionResult>>, Folded<Statement, IEnumerable<NameResolutionResult>>, ImmutableArray<Position>, IEnumerable<NameResolutionResult>>
        {
            public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Folded<Statement, IEnumerable<NameResolutionResult>> s1acc, Folded<Statement, IEnumerable<NameResolutionResult>> s2acc, ImmutableArray<Position> p)
                   => (s1acc.Result).Concat(s2acc.Result);

            /// <summary>
            /// The class has no fields, so one shared instance serves every node and no combiner is
            /// allocated per call.
            /// </summary>
            internal static readonly StatementListResolver Instance = new StatementListResolver();
        }


        /// <summary>
        /// Leaf function for a node without folded children: it returns the captured sequence
        /// whatever path it is given.
        /// </summary>
        internal sealed class EmptyNameResolver : FSharpFunc<NodePath, IEnumerable<NameResolutionResult>>
        {
            /// <summary>
            /// The same sequence object is handed out on every call; if it is a deferred query,
            /// each enumeration by a caller runs it again.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IEnumerable<NameResolutionResult> initial;

            internal EmptyNameResolver(IEnumerable<NameResolutionResult> initial) {
                this.initial = initial;
            }

            public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx) => initial;
        }

        /// <summary>
        /// Single-statement pass-through: the node adds no results of its own, so the child
        /// statement's Result is returned unchanged.
        /// </summary>
        internal sealed class AssignmentStatementResolver : OptimizedClosures.FSharpFunc<NodePath, Folded<Statement, IEnumerable<NameResolutionResult>>, ImmutableArray<Position>, IEnumerable<NameResolutionResult>>
        {
            public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Folded<Statement, IEnumerable<NameResolutionResult>> sacc, ImmutableArray<Position> p)
                   => sacc.Result;

            internal static readonly AssignmentStatementResolver Instance = new AssignmentStatementResolver();
        }

        /// <summary>
        /// The assignment operator argument is not consulted; the target expression's results come
        /// before the value expression's, so [x] and [y, z] give x, y, z.
        /// </summary>
        internal sealed class AssignmentAppender : OptimizedClosures.FSharpFunc<NodePath, Folded<Expression, IEnumerable<NameResolutionResult>>, AssignOperator, Folded<Expression, IEnumerable<NameResolutionResult>>, ImmutableArray<Position>, IEnumerable<NameResolutionResult>>
        {
            public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Folded<Expression, IEnumerable<NameResolutionResult>> e1acc, AssignOperator op, Folded<Expression, IEnumerable<NameResolutionResult>> e2acc, ImmutableArray<Position> p)
                   => (e1acc.Result).Concat(e2acc.Result);

            internal static readonly AssignmentAppender Instance = new AssignmentAppender();
        }


        /// <summary>
        /// Pass-through for a node whose only folded child is an expression.
        /// </summary>
        internal sealed class ExpressionNameResolver : OptimizedClosures.FSharpFunc<NodePath, Folded<Expression, IEnumerable<NameResolutionResult>>, IEnumerable<NameResolutionResult>>
        {
            public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Folded<Expression, IEnumerable<NameResolutionResult>> eacc)
                   => eacc.Result;

            internal static readonly ExpressionNameResolver Instance = new ExpressionNameResolver();
        }

        /// <summary>
        /// Orders results as expression, then first statement, then second statement; with [e],
        /// [s1] and [s2] the output is e, s1, s2. The nested Concat calls keep that order without
        /// copying either sequence.
        /// </summary>
        internal sealed class ExpressionAndStatementsAppender : OptimizedClosures.FSharpFunc<NodePath, Folded<Expression, IEnumerable<NameResolutionResult>>, Folded<Statement, IEnumerable<NameResolutionResult>>, Folded<Statement, IEnumerable<NameResolutionResult>>, ImmutableArray<Position>, IEnumerable<NameResolutionResult>>
        {
            public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Folded<Expression, IEnumerable<NameResolutionResult>> eacc, Folded<Statement, IEnumerable<NameResolutionResult>> s1acc, Folded<Statement, IEnumerable<NameResolutionResult>> s2acc, ImmutableArray<Position> p)
                   => ((eacc.Result).Concat(s1acc.Result)).Concat(s2acc.Result);

            internal static readonly ExpressionAndStatementsAppender Instance = new ExpressionAndStatementsAppender();
        }


        /// <summary>
        /// Puts the expression's results ahead of the statement's; Concat throws
        /// ArgumentNullException when enumerated or called with a null Result.
        /// </summary>
        internal sealed class ExpressionThenStatementAppender : OptimizedClosures.FSharpFunc<NodePath, Folded<Expression, IEnumerable<NameResolutionResult>>, Folded<Statement, IEnumerable<NameResolutionResult>>, ImmutableArray<Position>, IEnumerable<NameResolutionResult>>
        {
            public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Folded<Expression, IEnumerable<NameResolutionResult>> eacc, Folded<Statement, IEnumerable<NameResolutionResult>> sacc, ImmutableArray<Position> p)
                   => (eacc.Result).Concat(sacc.Result);

            internal static readonly ExpressionThenStatementAppender Instance = new ExpressionThenStatementAppender();
        }

        /// <summary>
        /// Joins the selector expression, the folded cases and the else branch in that order, so
        /// results follow the source layout of the construct.
        /// </summary>
        internal sealed class CaseStatementResolver : OptimizedClosures.FSharpFunc<NodePath, Folded<Expression, IEnumerable<NameResolutionResult>>, Folded<Case, IEnumerable<NameResolutionResult>>, Folded<CaseElse, IEnumerable<NameResolutionResult>>, ImmutableArray<Position>, IEnumerable<NameResolutionResult>>
        {
            public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Folded<Expression, IEnumerable<NameResolutionResult>> eacc, Folded<Case, IEnumerable<NameResolutionResult>> cacc, Folded<CaseElse, IEnumerable<NameResolutionResult>> ceacc, ImmutableArray<Position> p)
                   => ((eacc.Result).Concat(cacc.Result)).Concat(ceacc.Result);

            internal static readonly CaseStatementResolver Instance = new CaseStatementResolver();
        }


        /// <summary>
        /// Joins two folded cases, first before second, so a run of cases folds into one sequence
        /// in their original order.
        /// </summary>
        internal sealed class CaseBranchResolver : OptimizedClosures.FSharpFunc<NodePath, Folded<Case, IEnumerable<NameResolutionResult>>, Folded<Case, IEnumerable<NameResolutionResult>>, ImmutableArray<Position>, IEnumerable<NameResolutionResult>>
        {
            public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Folded<Case, IEnumerable<NameResolutionResult>> c1acc, Folded<Case, IEnumerable<NameResolutionResult>> c2acc, ImmutableArray<Position> p)
                   => (c1acc.Result).Concat(c2acc.Result);

            internal static readonly CaseBranchResolver Instance = new CaseBranchResolver();
        }

        /// <summary>
        /// Leaf function that returns its captured sequence for any path, like the other
        /// initial-value holders here.
        /// </summary>
        internal sealed class EmptyStatementResolver : FSharpFunc<NodePath, IEnumerable<NameResolutionResult>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IEnumerable<NameResolutionResult> initial;

            internal EmptyStatementResolver(IEnumerable<NameResolutionResult> initial) {
                this.initial = initial;
            }

            public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx) => initial;
        }

        /// <summary>
        /// Expression results precede statement results; the path and positions are ignored.
        /// </summary>
        internal sealed class ExpressionStatementFolder : OptimizedClosures.FSharpFunc<NodePath, Folded<Expression, IEnumerable<NameResolutionResult>>, Folded<Statement, IEnumerable<NameResolutionResult>>, ImmutableArray<Position>, IEnumerable<NameResolutionResult>>
        {
            public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Folded<Expression, IEnumerable<NameResolutionResult>> eacc, Folded<Statement, IEnumerable<NameResolutionResult>> sacc, ImmutableArray<Position> p)
                   => (eacc.Result).Concat(sacc.Result);

            internal static readonly ExpressionStatementFolder Instance = new ExpressionStatementFolder();
        }

        /// <summary>
        /// Leaf function whose result is the sequence supplied at construction, the same object for
        /// every node.
        /// </summary>
        internal sealed class InitialResultsProvider : FSharpFunc<NodePath, IEnumerable<NameResolutionResult>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IEnumerable<NameResolutionResult> initial;

            internal InitialResultsProvider(IEnumerable<NameResolutionResult> initial) {
                this.initial = initial;
            }

            public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx) => initial;
        }

        /// <summary>
        /// Pass-through: the block's single folded statement child already carries all results.
        /// </summary>
        internal sealed class BlockStatementResolver : OptimizedClosures.FSharpFunc<NodePath, Folded<Statement, IEnumerable<NameResolutionResult>>, ImmutableArray<Position>, IEnumerable<NameResolutionResult>>
        {
            public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Folded<Statement, IEnumerable<NameResolutionResult>> sacc, ImmutableArray<Position> p)
                   => sacc.Result;

            internal static readonly BlockStatementResolver Instance = new BlockStatementResolver();
        }

        /// <summary>
        /// Joins the call's expression results with the following statement's, expression first.
        /// </summary>
        internal sealed class CallStatementResolver : OptimizedClosures.FSharpFunc<NodePath, Folded<Expression, IEnumerable<NameResolutionResult>>, Folded<Statement, IEnumerable<NameResolutionResult>>, ImmutableArray<Position>, IEnumerable<NameResolutionResult>>
        {
            public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Folded<Expression, IEnumerable<NameResolutionResult>> eacc, Folded<Statement, IEnumerable<NameResolutionResult>> sacc, ImmutableArray<Position> p)
                   => (eacc.Result).Concat(sacc.Result);

            internal static readonly CallStatementResolver Instance = new CallStatementResolver();
        }

        /// <summary>
        /// Unlike the expression-then-statement combiners, the statement's results come first and
        /// the expression's follow, matching the argument order.
        /// </summary>
        internal sealed class ReturnStatementResolver : OptimizedClosures.FSharpFunc<NodePath, Folded<Statement, IEnumerable<NameResolutionResult>>, Folded<Expression, IEnumerable<NameResolutionResult>>, ImmutableArray<Position>, IEnumerable<NameResolutionResult>>
        {
            public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Folded<Statement, IEnumerable<NameResolutionResult>> sacc, Folded<Expression, IEnumerable<NameResolutionResult>> eacc, ImmutableArray<Position> p)
                   => (sacc.Result).Concat(eacc.Result);

            internal static readonly ReturnStatementResolver Instance = new ReturnStatementResolver();
        }


        /// <summary>
        /// The full for-loop combiner needs seven arguments, more than the five that
        /// OptimizedClosures.FSharpFunc accepts, so it is split: this step takes the path, the
        /// three header expressions and the direction and returns a closure that waits for the body
        /// and positions.
        /// </summary>
        internal sealed class ForLoopFolderFactory : OptimizedClosures.FSharpFunc<NodePath, Folded<Expression, IEnumerable<NameResolutionResult>>, Folded<Expression, IEnumerable<NameResolutionResult>>, ForDirection, Folded<Expression, IEnumerable<NameResolutionResult>>, FSharpFunc<Folded<Statement, IEnumerable<NameResolutionResult>>, FSharpFunc<ImmutableArray<Position>, IEnumerable<NameResolutionResult>>>>
        {
            [DebuggerNonUserCode()]
            public override FSharpFunc<Folded<Statement, IEnumerable<NameResolutionResult>>, FSharpFunc<ImmutableArray<Position>, IEnumerable<NameResolutionResult>>> Invoke(NodePath ctx, Folded<Expression, IEnumerable<NameResolutionResult>> e1acc, Folded<Expression, IEnumerable<NameResolutionResult>> e2acc, ForDirection d, Folded<Expression, IEnumerable<NameResolutionResult>> e3acc)
                   => new ForLoopResultsClosure(this, ctx, e1acc, e2acc, d, e3acc);

            internal static readonly ForLoopFolderFactory Instance = new ForLoopFolderFactory();
        }


        /// <summary>
        /// Holds the first five arguments of the for-loop combiner until the fold supplies the
        /// body's folded result and the positions.
        /// </summary>
        internal sealed class ForLoopResultsClosure : OptimizedClosures.FSharpFunc<Folded<Statement, IEnumerable<NameResolutionResult>>, ImmutableArray<Position>, IEnumerable<NameResolutionResult>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public ForLoopFolderFactory Factory;
            public NodePath ctx;

            /// <summary>
            /// Folded result of the first header expression; its results come first in the output.
            /// </summary>
            public Folded<Expression, IEnumerable<NameResolutionResult>> LeftAcc;

            /// <summary>
            /// Folded result of the second header expression, emitted after the first's.
            /// </summary>
            public Folded<Expression, IEnumerable<NameResolutionResult>> RightAcc;

            public ForDirection Direction;

            /// <summary>
            /// Folded result of the third header expression, emitted just before the body's
            /// results.
            /// </summary>
            public Folded<Expression, IEnumerable<NameResolutionResult>> ThirdAcc;

            [DebuggerNonUserCode()]
            internal ForLoopResultsClosure(ForLoopFolderFactory factory, NodePath ctx, Folded<Expression, IEnumerable<NameResolutionResult>> e1acc, Folded<Expression, IEnumerable<NameResolutionResult>> e2acc, ForDirection d, Folded<Expression, IEnumerable<NameResolutionResult>> e3acc) {
                this.Factory = factory;
                this.ctx = ctx;
                this.LeftAcc = e1acc;
                this.RightAcc = e2acc;
                this.Direction = d;
                this.ThirdAcc = e3acc;
            }

            /// <summary>
            /// Yields the three header expressions' results in order and then the body's; with [i],
            /// [lo], [hi] and [b] the output is i, lo, hi, b.
            /// </summary>
            public override IEnumerable<NameResolutionResult> Invoke(Folded<Statement, IEnumerable<NameResolutionResult>> sacc, ImmutableArray<Position> p)
                   => ((LeftAcc.Result).Concat(RightAcc.Result)).Concat(ThirdAcc.Result).Concat(sacc.Result);
        }

        /// <summary>
        /// Two expressions followed by a statement: results come in the order first expression,
        /// second expression, statement.
        /// </summary>
        internal sealed class RangeExpressionResolver : OptimizedClosures.FSharpFunc<NodePath, Folded<Expression, IEnumerable<NameResolutionResult>>, Folded<Expression, IEnumerable<NameResolutionResult>>, Folded<Statement, IEnumerable<NameResolutionResult>>, ImmutableArray<Position>, IEnumerable<NameResolutionResult>>
        {
            public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Folded<Expression, IEnumerable<NameResolutionResult>> e1acc, Folded<Expression, IEnumerable<NameResolutionResult>> e2acc, Folded<Statement, IEnumerable<NameResolutionResult>> sacc, ImmutableArray<Position> p)
                   => ((e1acc.Result).Concat(e2acc.Result)).Concat(sacc.Result);

            internal static readonly RangeExpressionResolver Instance = new RangeExpressionResolver();
        }


        /// <summary>
        /// Expression results precede the following statement's results.
        /// </summary>
        internal sealed class ExitStatementResolver : OptimizedClosures.FSharpFunc<NodePath, Folded<Expression, IEnumerable<NameResolutionResult>>, Folded<Statement, IEnumerable<NameResolutionResult>>, ImmutableArray<Position>, IEnumerable<NameResolutionResult>>
        {
            public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Folded<Expression, IEnumerable<NameResolutionResult>> eacc, Folded<Statement, IEnumerable<NameResolutionResult>> sacc, ImmutableArray<Position> p)
                   => (eacc.Result).Concat(sacc.Result);

            internal static readonly ExitStatementResolver Instance = new ExitStatementResolver();
        }


        /// <summary>
        /// Leaf function that also receives positions; it ignores both the path and the positions
        /// and returns the sequence captured at construction.
        /// </summary>
        internal sealed class PositionResolver : OptimizedClosures.FSharpFunc<NodePath, ImmutableArray<Position>, IEnumerable<NameResolutionResult>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IEnumerable<NameResolutionResult> initial;

            internal PositionResolver(IEnumerable<NameResolutionResult> initial) {
                this.initial = initial;
            }

            public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, ImmutableArray<Position> p) => initial;
        }
    }
