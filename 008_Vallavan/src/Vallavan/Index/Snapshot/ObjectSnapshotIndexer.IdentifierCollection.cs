/*
 * Holds two parts of snapshot indexing. The first is an F# function object that, given positions,
 * yields one .NET-type index result built from values captured at construction. The second is a
 * walker that gathers the global variables a code body refers to. It descends statements, case
 * branches and expressions, appending every identifier it reaches to one shared builder in walk
 * order, duplicates included. collect runs that walk once, then filters the list against the
 * global-variable lookup and keeps the first occurrence of each name.
 */
using System;
using System.Collections.Frozen;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Folder;
using Vallavan.Syntax;

namespace Vallavan.Index.Snapshot
{
    public static partial class ObjectSnapshotIndexer
    {
        internal sealed partial class DotNetTypeSearch<c> : FSharpFunc<ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<c>>>
        {
            /// <summary>
            /// Only stores the captured values; nothing is computed until Invoke runs.
            /// </summary>
            internal DotNetTypeSearch(DotNetTypeHandler<c> owner, c ctx, Identifier id, Expression exp, FSharpOption<Identifier> alias, Folded<Property, IEnumerable<ObjectIndexSearchResult<c>>> pacc)
            {
                this.owner = owner;
                this.ctx = ctx;
                this.id = id;
                this.exp = exp;
                this.alias = alias;
                this.pacc = pacc;
            }

            public override IEnumerable<ObjectIndexSearchResult<c>> Invoke(ImmutableArray<Position> positions)
            {
                // Properties are resolved from the folded accumulator on every call, so each
                // invocation builds a fresh node. The returned sequence always holds exactly one
                // item, with ctx wrapped as Some.
                FSharpList<PropertyIndexNode<c>> properties = ObjectSnapshotIndexer.findProperties<c>(pacc.Result);
                return SeqModule.Singleton(
                    ObjectIndexSearchResult<c>.NewDotNetTypeIndex(
                        new DotNetTypeIndexNode<c>(FSharpOption<c>.Some(ctx), id, exp, alias, properties)));
            }
        }
    }

    public static class UsedGlobalVariable
    {
        /// <summary>
        /// Final sub-parts are handled by reassigning expr and looping, so only non-final
        /// sub-expressions recurse. When skipTopLevelId is set, a bare identifier reached at the
        /// current level is dropped, which keeps member names on the right of a dot out of the
        /// result.
        /// </summary>
        internal static void collectExpressionIdentifiers(bool skipTopLevelId, Expression expr, ImmutableArray<Identifier>.Builder acc)
        {
            while (true)
            {
                switch (expr)
                {
                    case Expression.ExpressionSequence sequence:
                        collectExpressionIdentifiers(skipTopLevelId, sequence.Item.Item1, acc);
                        expr = sequence.Item.Item2;
                        continue;
                    case Expression.Identifier identifier:
                        if (!skipTopLevelId)
                        {
                            acc.Add(identifier.Item);
                        }
                        return;
                    case Expression.BracketedExpression bracketed:
                        expr = bracketed.Item.Item1;
                        continue;
                    // A call walks only its second component and clears skipping there, so an
                    // identifier inside it is collected even when the call itself sits right of a
                    // dot.
                    case Expression.Call call:
                        skipTopLevelId = false;
                        expr = call.Item.Item2;
                        continue;
                    case Expression.UnaryOp unary:
                        expr = unary.Item.Item2;
                        continue;
                    // NOTE: For the instance expression in BinaryOp(DotMember), we also recurse so nested expressions are covered.
                    case Expression.BinaryOp dotMember when dotMember.Item.Item2 == BinaryOperator.DotMember:
                        collectExpressionIdentifiers(false, dotMember.Item.Item1, acc);
                        skipTopLevelId = true;
                        expr = dotMember.Item.Item3;
                        continue;
                    // Any other operator passes the current skip flag unchanged to both sides.
                    case Expression.BinaryOp binary:
                        collectExpressionIdentifiers(skipTopLevelId, binary.Item.Item1, acc);
                        expr = binary.Item.Item3;
                        continue;
                    case Expression.Conditional conditional:
                        collectExpressionIdentifiers(skipTopLevelId, conditional.Item.Item1, acc);
                        collectExpressionIdentifiers(skipTopLevelId, conditional.Item.Item2, acc);
                        expr = conditional.Item.Item3;
                        continue;
                    case Expression.ArrayRef arrayRef:
                        collectExpressionIdentifiers(skipTopLevelId, arrayRef.Item.Item1, acc);
                        expr = arrayRef.Item.Item2;
                        continue;
                    case Expression.In inExpr:
                        collectExpressionIdentifiers(skipTopLevelId, inExpr.Item.Item1, acc);
                        expr = inExpr.Item.Item2;
                        continue;
                    default:
                        return;
                }
            }
        }

        /// <summary>
        /// Uses the same loop-for-final-part pattern as the expression walk. Every expression here
        /// is collected with skipping off, so top-level identifiers always count. Statement kinds
        /// not matched add nothing.
        /// </summary>
        internal static void collectStatementIdentifiers(Statement stmt, ImmutableArray<Identifier>.Builder acc)
        {
            while (true)
            {
                switch (stmt)
                {
                    case Statement.StmtSequence sequence:
                        collectStatementIdentifiers(sequence.Item.Item1, acc);
                        stmt = sequence.Item.Item2;
                        continue;
                    case Statement.StmtBlock block:
                        stmt = block.Item.Item1;
                        continue;
                    // The assignment target and the assigned value are collected; the middle
                    // component is not visited.
                    case Statement.StmtAssign assign:
                        collectExpressionIdentifiers(false, assign.Item.Item1, acc);
                        collectExpressionIdentifiers(false, assign.Item.Item3, acc);
                        return;
                    case Statement.StmtExp expression:
                        collectExpressionIdentifiers(false, expression.Item, acc);
                        return;
                    case Statement.StmtIfThenElse ifThenElse:
                        collectExpressionIdentifiers(false, ifThenElse.Item.Item1, acc);
                        collectStatementIdentifiers(ifThenElse.Item.Item2, acc);
                        stmt = ifThenElse.Item.Item3;
                        continue;
                    case Statement.StmtIfThen ifThen:
                        collectExpressionIdentifiers(false, ifThen.Item.Item1, acc);
                        stmt = ifThen.Item.Item2;
                        continue;
                    case Statement.StmtCase caseStmt:
                        collectExpressionIdentifiers(false, caseStmt.Item.Item1, acc);
                        collectCaseIdentifiers(caseStmt.Item.Item2, acc);
                        collectCaseElseIdentifiers(caseStmt.Item.Item3, acc);
                        return;
                    case Statement.StmtWhile whileStmt:
                        collectExpressionIdentifiers(false, whileStmt.Item.Item1, acc);
                        stmt = whileStmt.Item.Item2;
                        continue;
                    case Statement.StmtRepeat repeat:
                        collectStatementIdentifiers(repeat.Item.Item1, acc);
                        collectExpressionIdentifiers(false, repeat.Item.Item2, acc);
                        return;
                    // The first, second and fourth components and the body are walked; the third
                    // component is not visited.
                    case Statement.StmtFor forStmt:
                        collectExpressionIdentifiers(false, forStmt.Item.Item1, acc);
                        collectExpressionIdentifiers(false, forStmt.Item.Item2, acc);
                        collectExpressionIdentifiers(false, forStmt.Item.Item4, acc);
                        stmt = forStmt.Item.Item5;
                        continue;
                    // Only the first component and the body (third component) are walked.
                    case Statement.StmtForEach forEach:
                        collectExpressionIdentifiers(false, forEach.Item.Item1, acc);
                        stmt = forEach.Item.Item3;
                        continue;
                    // The with target is collected, then the nested body is walked.
                    case Statement.StmtWith with:
                        collectExpressionIdentifiers(false, with.Item.Item1, acc);
                        stmt = with.Item.Item2;
                        continue;
                    case Statement.StmtExit exit:
                        collectExpressionIdentifiers(false, exit.Item.Item1, acc);
                        return;
                    // Only the wrapped statement is walked.
                    case Statement.StmtAssertError assertError:
                        stmt = assertError.Item.Item1;
                        continue;
                    default:
                        return;
                }
            }
        }

        /// <summary>
        /// The loop follows the right spine of a case sequence and recurses into each left part.
        /// The single case that ends the spine contributes both its expression and its statement,
        /// and any other final shape adds nothing.
        /// </summary>
        internal static void collectCaseIdentifiers(Case @case, ImmutableArray<Identifier>.Builder acc)
        {
            while (@case is Case.CaseSequence sequence)
            {
                collectCaseIdentifiers(sequence.Item.Item1, acc);
                @case = sequence.Item.Item2;
            }

            if (@case is Case._Case single)
            {
                collectExpressionIdentifiers(false, single.Item.Item1, acc);
                collectStatementIdentifiers(single.Item.Item2, acc);
            }
        }

        internal static void collectCaseElseIdentifiers(CaseElse caseElse, ImmutableArray<Identifier>.Builder acc)
        {
            // Tag 1 is the Else case, which the cast below depends on; any other CaseElse adds
            // nothing.
            if (caseElse.Tag != 1)
            {
                return;
            }

            collectStatementIdentifiers(((CaseElse.Else)caseElse).Item.Item1, acc);
        }

        /// Returns the deduplicated list of global var identifiers referenced in 'body'.
        public static ImmutableArray<Identifier> collect<c>(Statement body, FrozenDictionary<string, VariableIndexNode<c>> globalVarLookup)
        {
            // The builder receives every identifier in the body, global or not, in walk order.
            ImmutableArray<Identifier>.Builder builder = ImmutableArray.CreateBuilder<Identifier>();
            collectStatementIdentifiers(body, builder);
            // Case-insensitive, so names that differ only in case count as one.
            HashSet<string> seen = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

            // The filter runs lazily while CreateRange enumerates it once, filling seen as it
            // goes, and && keeps non-global names out of seen. Example: walk order [Total, x,
            // total] with Total global gives [Total] if the lookup also matches total, since x
            // fails the lookup and total fails seen.
            return ImmutableArray.CreateRange(
                builder.Where(id => globalVarLookup.ContainsKey(id.Name) && seen.Add(id.Name)));
        }
    }
}
