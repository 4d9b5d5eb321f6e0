/*
 * Supplies the semantic actions that an FsYacc-style LR parser runs when it reduces grammar rules
 * for calculated-field formulas, calc method keywords, statements, loop directions and case arms.
 * Each action is an FSharpFunc with no fields of its own. It reads the values already built for
 * the rule's right-hand-side symbols through IParseState.GetInput, whose index is 1-based, casts
 * them to the expected syntax types and returns the new node boxed as object. Most statement
 * actions pass the indices and names of their keyword tokens to ParserHelper.TokenPositions.Of, so
 * those nodes carry the source positions of their delimiters. Keyword-only rules use tiny actions
 * that return a fixed CalcMethod, ForDirection, boolean, empty statement or empty case.
 */
namespace Vallavan.Syntax
{
    using System;
    using System.Collections.Generic;
    using System.Collections.Immutable;
    using FSharp.Text.Parsing;
    using Microsoft.FSharp.Collections;
    using Microsoft.FSharp.Core;

    public static partial class Parser
    {
        internal sealed partial class CalcFormulaBuilder : FSharpFunc<IParseState, object>
        {
            /// <summary>
            /// One shared instance is enough because the action keeps no state between reductions;
            /// the same pattern is used for every action below.
            /// </summary>
            internal static readonly CalcFormulaBuilder Instance = new CalcFormulaBuilder();

            /// <summary>
            /// Builds a CalcFormula from the values at inputs 1, 2, 4 and 5; input 3 is never read.
            /// The constructor takes the method first and the boolean second, which is the reverse
            /// of the order in which they are read.
            /// </summary>
            public override object Invoke(IParseState parseState)
            {
                // GetInput returns object, so each cast here throws InvalidCastException if the
                // symbol at that index produced a different type. The indices must match the
                // layout of the grammar rule this action is bound to.
                bool flag = (bool)parseState.GetInput(1);
                CalcMethod method = (CalcMethod)parseState.GetInput(2);
                FSharpList<Identifier> fieldName = (FSharpList<Identifier>)parseState.GetInput(4);
                FSharpList<Condition> conditions = (FSharpList<Condition>)parseState.GetInput(5);
                // ImmutableArray.CreateRange enumerates the F# list from its head, so a parsed
                // field path [A; B] becomes a QualifiedName holding A then B, in source order. The
                // conditions are passed on as the original F# list.
                return new CalcFormula(method, flag, new QualifiedName(ImmutableArray.CreateRange<Identifier>((IEnumerable<Identifier>)fieldName)), conditions);
            }
        }

        /// <summary>
        /// Returns a boxed false without reading any input. ConstTrue below is its counterpart, and
        /// these are the boolean values that CalcFormulaBuilder casts its input 1 to.
        /// </summary>
        [Serializable]
        internal sealed class ConstFalse : FSharpFunc<IParseState, object>
        {
            internal static readonly ConstFalse Instance = new ConstFalse();

            public override object Invoke(IParseState parseState)
            {
                return false;
            }
        }

        [Serializable]
        internal sealed class ConstTrue : FSharpFunc<IParseState, object>
        {
            internal static readonly ConstTrue Instance = new ConstTrue();

            public override object Invoke(IParseState parseState)
            {
                return true;
            }
        }

        /// <summary>
        /// This rule and the six that follow each map a keyword-only production to a single
        /// CalcMethod value and ignore every input. CalcFormulaBuilder casts its input 2 to
        /// CalcMethod.
        /// </summary>
        [Serializable]
        internal sealed class ExistMethodRule : FSharpFunc<IParseState, object>
        {
            internal static readonly ExistMethodRule Instance = new ExistMethodRule();

            public override object Invoke(IParseState parseState)
            {
                return CalcMethod.Exist;
            }
        }

        [Serializable]
        internal sealed class CountMethodRule : FSharpFunc<IParseState, object>
        {
            internal static readonly CountMethodRule Instance = new CountMethodRule();

            public override object Invoke(IParseState parseState)
            {
                return CalcMethod.Count;
            }
        }

        [Serializable]
        internal sealed class SumMethodRule : FSharpFunc<IParseState, object>
        {
            internal static readonly SumMethodRule Instance = new SumMethodRule();

            public override object Invoke(IParseState parseState)
            {
                return CalcMethod.Sum;
            }
        }

        [Serializable]
        internal sealed class AverageMethodRule : FSharpFunc<IParseState, object>
        {
            internal static readonly AverageMethodRule Instance = new AverageMethodRule();

            public override object Invoke(IParseState parseState)
            {
                return CalcMethod.Average;
            }
        }

        [Serializable]
        internal sealed class MinMethodRule : FSharpFunc<IParseState, object>
        {
            internal static readonly MinMethodRule Instance = new MinMethodRule();

            public override object Invoke(IParseState parseState)
            {
                return CalcMethod.Min;
            }
        }

        [Serializable]
        internal sealed class MaxMethodRule : FSharpFunc<IParseState, object>
        {
            internal static readonly MaxMethodRule Instance = new MaxMethodRule();

            public override object Invoke(IParseState parseState)
            {
                return CalcMethod.Max;
            }
        }

        [Serializable]
        internal sealed class LookupMethodRule : FSharpFunc<IParseState, object>
        {
            internal static readonly LookupMethodRule Instance = new LookupMethodRule();

            public override object Invoke(IParseState parseState)
            {
                return CalcMethod.Lookup;
            }
        }

        /// <summary>
        /// Yields null as the rule's semantic value without reading any input, so the rule
        /// contributes no object to whatever consumes it.
        /// </summary>
        [Serializable]
        internal sealed class NullValue2 : FSharpFunc<IParseState, object>
        {
            internal static readonly NullValue2 Instance = new NullValue2();

            public override object Invoke(IParseState parseState)
            {
                return null;
            }
        }

        [Serializable]
        internal sealed class OptionSomeIdentifier : FSharpFunc<IParseState, object>
        {
            internal static readonly OptionSomeIdentifier Instance = new OptionSomeIdentifier();

            /// <summary>
            /// Wraps the identifier at input 2 in Some. The symbol at input 1 is matched by the
            /// rule, but its value is dropped.
            /// </summary>
            public override object Invoke(IParseState parseState)
            {
                Identifier identifier = (Identifier)parseState.GetInput(2);
                return FSharpOption<Identifier>.Some(identifier);
            }
        }

        [Serializable]
        internal sealed class StatementWithPositions : FSharpFunc<IParseState, object>
        {
            internal static readonly StatementWithPositions Instance = new StatementWithPositions();

            /// <summary>
            /// Reads the same inputs as BlockStatement, but returns a plain Tuple of the inner
            /// statement and its BEGIN/END positions instead of a StmtBlock node. A consumer
            /// therefore receives the body unwrapped, with the delimiters alongside.
            /// </summary>
            public override object Invoke(IParseState parseState)
            {
                Statement body = (Statement)parseState.GetInput(2);
                // Requests positions for symbol 1 as T_BEGIN and symbol 3 as T_END. Those
                // index/name pairs must agree with the rule layout BEGIN(1) body(2) END(3).
                ImmutableArray<Position> positions = global::ParserHelper.TokenPositions.Of(1, "T_BEGIN", 3, "T_END", parseState);
                return new Tuple<Statement, ImmutableArray<Position>>(body, positions);
            }
        }

        [Serializable]
        internal sealed class StatementPassThrough : FSharpFunc<IParseState, object>
        {
            internal static readonly StatementPassThrough Instance = new StatementPassThrough();

            public override object Invoke(IParseState parseState)
            {
                // Forwards a single statement unchanged; the cast only checks that input 1 really
                // is a Statement.
                return (Statement)parseState.GetInput(1);
            }
        }

        [Serializable]
        internal sealed class StatementSequence : FSharpFunc<IParseState, object>
        {
            internal static readonly StatementSequence Instance = new StatementSequence();

            /// <summary>
            /// Joins two statements around a semicolon into a binary StmtSequence. For "x := 1; y
            /// := 2", input 1 is the first assignment, input 2 is the semicolon and input 3 is the
            /// second assignment. Only the semicolon's position is stored.
            /// </summary>
            public override object Invoke(IParseState parseState)
            {
                Statement first = (Statement)parseState.GetInput(1);
                Statement second = (Statement)parseState.GetInput(3);
                return Statement.NewStmtSequence(new ValueTuple<Statement, Statement, ImmutableArray<Position>>(first, second, global::ParserHelper.TokenPositions.Of(2, "T_SEMICOLON", parseState)));
            }
        }

        [Serializable]
        internal sealed class EmptyStatement : FSharpFunc<IParseState, object>
        {
            internal static readonly EmptyStatement Instance = new EmptyStatement();

            public override object Invoke(IParseState parseState)
            {
                // Returns the shared StmtEmpty value, so an empty production still yields a
                // Statement that an enclosing action can cast.
                return Statement.StmtEmpty;
            }
        }

        [Serializable]
        internal sealed class BlockStatement : FSharpFunc<IParseState, object>
        {
            internal static readonly BlockStatement Instance = new BlockStatement();

            public override object Invoke(IParseState parseState)
            {
                Statement body = (Statement)parseState.GetInput(2);
                // Wraps the body in a StmtBlock node and records BEGIN at index 1 and END at index
                // 3.
                return Statement.NewStmtBlock(new ValueTuple<Statement, ImmutableArray<Position>>(body, global::ParserHelper.TokenPositions.Of(1, "T_BEGIN", 3, "T_END", parseState)));
            }
        }

        [Serializable]
        internal sealed class IfThenElseStatement : FSharpFunc<IParseState, object>
        {
            internal static readonly IfThenElseStatement Instance = new IfThenElseStatement();

            public override object Invoke(IParseState parseState)
            {
                // The rule layout is IF(1) condition(2) THEN(3) then-branch(4) ELSE(5)
                // else-branch(6). The positions of the three keywords are stored in that order.
                Expression condition = (Expression)parseState.GetInput(2);
                Statement thenBranch = (Statement)parseState.GetInput(4);
                Statement elseBranch = (Statement)parseState.GetInput(6);
                return Statement.NewStmtIfThenElse(new ValueTuple<Expression, Statement, Statement, ImmutableArray<Position>>(condition, thenBranch, elseBranch, global::ParserHelper.TokenPositions.Of(1, "T_IF", 3, "T_THEN", 5, "T_ELSE", parseState)));
            }
        }

        [Serializable]
        internal sealed class IfThenStatement : FSharpFunc<IParseState, object>
        {
            internal static readonly IfThenStatement Instance = new IfThenStatement();

            public override object Invoke(IParseState parseState)
            {
                // Uses the same layout as the if-else rule, minus ELSE. An if without else
                // therefore becomes its own StmtIfThen node rather than an if-else with an empty
                // branch.
                Expression condition = (Expression)parseState.GetInput(2);
                Statement thenBranch = (Statement)parseState.GetInput(4);
                return Statement.NewStmtIfThen(new ValueTuple<Expression, Statement, ImmutableArray<Position>>(condition, thenBranch, global::ParserHelper.TokenPositions.Of(1, "T_IF", 3, "T_THEN", parseState)));
            }
        }

        [Serializable]
        internal sealed class CaseStatement : FSharpFunc<IParseState, object>
        {
            internal static readonly CaseStatement Instance = new CaseStatement();

            public override object Invoke(IParseState parseState)
            {
                // The rule layout is CASE(1) selector(2) OF(3) arms(4) else-part(5) END(6). The
                // else part at 5 is a CaseElse value, not a token, so only the positions of the
                // three keywords are stored.
                Expression selector = (Expression)parseState.GetInput(2);
                Case cases = (Case)parseState.GetInput(4);
                CaseElse caseElse = (CaseElse)parseState.GetInput(5);
                return Statement.NewStmtCase(new ValueTuple<Expression, Case, CaseElse, ImmutableArray<Position>>(selector, cases, caseElse, global::ParserHelper.TokenPositions.Of(1, "T_CASE", 3, "T_OF", 6, "T_END", parseState)));
            }
        }

        [Serializable]
        internal sealed class WhileStatement : FSharpFunc<IParseState, object>
        {
            internal static readonly WhileStatement Instance = new WhileStatement();

            public override object Invoke(IParseState parseState)
            {
                // The rule layout is WHILE(1) condition(2) DO(3) body(4).
                Expression condition = (Expression)parseState.GetInput(2);
                Statement body = (Statement)parseState.GetInput(4);
                return Statement.NewStmtWhile(new ValueTuple<Expression, Statement, ImmutableArray<Position>>(condition, body, global::ParserHelper.TokenPositions.Of(1, "T_WHILE", 3, "T_DO", parseState)));
            }
        }

        [Serializable]
        internal sealed class RepeatStatement : FSharpFunc<IParseState, object>
        {
            internal static readonly RepeatStatement Instance = new RepeatStatement();

            public override object Invoke(IParseState parseState)
            {
                // Here the body comes before the condition, REPEAT(1) body(2) UNTIL(3)
                // condition(4), and the node tuple keeps that order.
                Statement body = (Statement)parseState.GetInput(2);
                Expression condition = (Expression)parseState.GetInput(4);
                return Statement.NewStmtRepeat(new ValueTuple<Statement, Expression, ImmutableArray<Position>>(body, condition, global::ParserHelper.TokenPositions.Of(1, "T_REPEAT", 3, "T_UNTIL", parseState)));
            }
        }

        [Serializable]
        internal sealed class ForStatement : FSharpFunc<IParseState, object>
        {
            internal static readonly ForStatement Instance = new ForStatement();

            public override object Invoke(IParseState parseState)
            {
                // The rule layout is FOR(1) variable(2) :=(3) start(4) direction(5) end(6) DO(7)
                // body(8). The direction at 5 is a ForDirection value, such as those returned by
                // ForDirectionTo and ForDirectionDownTo. Its position is still requested, under
                // the name ForDirection, alongside the keyword tokens.
                Expression variable = (Expression)parseState.GetInput(2);
                Expression start = (Expression)parseState.GetInput(4);
                ForDirection direction = (ForDirection)parseState.GetInput(5);
                Expression end = (Expression)parseState.GetInput(6);
                Statement body = (Statement)parseState.GetInput(8);
                return Statement.NewStmtFor(new ValueTuple<Expression, Expression, ForDirection, Expression, Statement, ImmutableArray<Position>>(variable, start, direction, end, body, global::ParserHelper.TokenPositions.Of(1, "T_FOR", 3, "T_ASSIGN", 5, "ForDirection", 7, "T_DO", parseState)));
            }
        }

        [Serializable]
        internal sealed class ForEachStatement : FSharpFunc<IParseState, object>
        {
            internal static readonly ForEachStatement Instance = new ForEachStatement();

            public override object Invoke(IParseState parseState)
            {
                // The rule layout is FOREACH(1) variable(2) IN(3) collection(4) DO(5) body(6). The
                // keywords at 1, 3 and 5 are recorded.
                Expression variable = (Expression)parseState.GetInput(2);
                Expression collection = (Expression)parseState.GetInput(4);
                Statement body = (Statement)parseState.GetInput(6);
                return Statement.NewStmtForEach(new ValueTuple<Expression, Expression, Statement, ImmutableArray<Position>>(variable, collection, body, global::ParserHelper.TokenPositions.Of(1, "T_FOREACH", 3, "T_IN", 5, "T_DO", parseState)));
            }
        }

        [Serializable]
        internal sealed class WithStatement : FSharpFunc<IParseState, object>
        {
            internal static readonly WithStatement Instance = new WithStatement();

            public override object Invoke(IParseState parseState)
            {
                // The rule layout is WITH(1) record expression(2) DO(3) body(4).
                Expression record = (Expression)parseState.GetInput(2);
                Statement body = (Statement)parseState.GetInput(4);
                return Statement.NewStmtWith(new ValueTuple<Expression, Statement, ImmutableArray<Position>>(record, body, global::ParserHelper.TokenPositions.Of(1, "T_WITH", 3, "T_DO", parseState)));
            }
        }

        [Serializable]
        internal sealed class ExitNoneStatement : FSharpFunc<IParseState, object>
        {
            internal static readonly ExitNoneStatement Instance = new ExitNoneStatement();

            public override object Invoke(IParseState parseState)
            {
                // Handles EXIT with no value: no Expression is attached, and only the position of
                // the EXIT keyword at index 1 is stored.
                return Statement.NewStmtExitNone(global::ParserHelper.TokenPositions.Of(1, "T_EXIT", parseState));
            }
        }

        [Serializable]
        internal sealed class ExitStatement : FSharpFunc<IParseState, object>
        {
            internal static readonly ExitStatement Instance = new ExitStatement();

            public override object Invoke(IParseState parseState)
            {
                // The rule layout is EXIT(1) ((2) value(3) )(4). The positions of both parentheses
                // are stored along with the keyword, so this node has three positions where the
                // no-value form has one.
                Expression value = (Expression)parseState.GetInput(3);
                return Statement.NewStmtExit(new ValueTuple<Expression, ImmutableArray<Position>>(value, global::ParserHelper.TokenPositions.Of(1, "T_EXIT", 2, "T_LPAR", 4, "T_RPAR", parseState)));
            }
        }

        [Serializable]
        internal sealed class BreakStatement : FSharpFunc<IParseState, object>
        {
            internal static readonly BreakStatement Instance = new BreakStatement();

            public override object Invoke(IParseState parseState)
            {
                // BREAK takes no operands, so the node holds nothing but the keyword's position.
                return Statement.NewStmtBreak(global::ParserHelper.TokenPositions.Of(1, "T_BREAK", parseState));
            }
        }

        [Serializable]
        internal sealed class AssertErrorStatement : FSharpFunc<IParseState, object>
        {
            internal static readonly AssertErrorStatement Instance = new AssertErrorStatement();

            public override object Invoke(IParseState parseState)
            {
                Statement body = (Statement)parseState.GetInput(2);
                // Only the position of the ASSERTERROR keyword at 1 is stored; the guarded
                // statement at 2 is kept as it is.
                return Statement.NewStmtAssertError(new ValueTuple<Statement, ImmutableArray<Position>>(body, global::ParserHelper.TokenPositions.Of(1, "T_ASSERTERROR", parseState)));
            }
        }

        [Serializable]
        internal sealed class AssignStatement : FSharpFunc<IParseState, object>
        {
            internal static readonly AssignStatement Instance = new AssignStatement();

            public override object Invoke(IParseState parseState)
            {
                // The rule layout is target(1) operator(2) value(3). The operator at 2 is kept in
                // the node, and its position is requested under the name AssignOp.
                Expression target = (Expression)parseState.GetInput(1);
                AssignOperator assignOperator = (AssignOperator)parseState.GetInput(2);
                Expression value = (Expression)parseState.GetInput(3);
                return Statement.NewStmtAssign(new ValueTuple<Expression, AssignOperator, Expression, ImmutableArray<Position>>(target, assignOperator, value, global::ParserHelper.TokenPositions.Of(2, "AssignOp", parseState)));
            }
        }

        [Serializable]
        internal sealed class ExpressionStatement : FSharpFunc<IParseState, object>
        {
            internal static readonly ExpressionStatement Instance = new ExpressionStatement();

            public override object Invoke(IParseState parseState)
            {
                // Turns a bare expression into a statement. The StmtExp node is given no token
                // positions of its own.
                Expression expression = (Expression)parseState.GetInput(1);
                return Statement.NewStmtExp(expression);
            }
        }

        [Serializable]
        internal sealed class ForDirectionTo : FSharpFunc<IParseState, object>
        {
            internal static readonly ForDirectionTo Instance = new ForDirectionTo();

            public override object Invoke(IParseState parseState)
            {
                // A keyword-only rule that returns the loop direction ForStatement reads at its
                // input 5; ForDirectionDownTo below returns the other direction.
                return ForDirection.To;
            }
        }

        [Serializable]
        internal sealed class ForDirectionDownTo : FSharpFunc<IParseState, object>
        {
            internal static readonly ForDirectionDownTo Instance = new ForDirectionDownTo();

            public override object Invoke(IParseState parseState)
            {
                return ForDirection.DownTo;
            }
        }

        [Serializable]
        internal sealed class CaseItem : FSharpFunc<IParseState, object>
        {
            internal static readonly CaseItem Instance = new CaseItem();

            public override object Invoke(IParseState parseState)
            {
                // Builds one case arm with the layout label(1) :(2) statement(3), and stores the
                // colon's position.
                Expression label = (Expression)parseState.GetInput(1);
                Statement body = (Statement)parseState.GetInput(3);
                return Case.NewCase(new ValueTuple<Expression, Statement, ImmutableArray<Position>>(label, body, global::ParserHelper.TokenPositions.Of(2, "T_COLON", parseState)));
            }
        }

        [Serializable]
        internal sealed class EmptyCase : FSharpFunc<IParseState, object>
        {
            internal static readonly EmptyCase Instance = new EmptyCase();

            public override object Invoke(IParseState parseState)
            {
                // Returns Case.CaseEmpty for an empty production, so the enclosing rule always
                // receives a Case value.
                return Case.CaseEmpty;
            }
        }

        [Serializable]
        internal sealed class CasePassThrough : FSharpFunc<IParseState, object>
        {
            internal static readonly CasePassThrough Instance = new CasePassThrough();

            public override object Invoke(IParseState parseState)
            {
                // Forwards a single case arm unchanged after checking that input 1 is a Case.
                return (Case)parseState.GetInput(1);
            }
        }

        [Serializable]
        internal sealed class CaseSequence : FSharpFunc<IParseState, object>
        {
            internal static readonly CaseSequence Instance = new CaseSequence();

            public override object Invoke(IParseState parseState)
            {
                // Reads the arm at input 1 and records a semicolon at index 2. The second slot of
                // the CaseSequence is filled with Case.CaseEmpty rather than with any input from
                // the rule.
                Case first = (Case)parseState.GetInput(1);
                return Case.NewCaseSequence(new ValueTuple<Case, Case, ImmutableArray<Position>>(first, Case.CaseEmpty, global::ParserHelper.TokenPositions.Of(2, "T_SEMICOLON", parseState)));
            }
        }
    }
}
