/*
 * Carries the functions a fold over statements calls to build a result for each statement form,
 * case branch and case-else part. Each child reaches its entry as a Folded pair, so an entry sees
 * both the child node and its result. Sequence entries combine two folded parts of the same type,
 * and Empty entries build a result from the context alone. All entries return the same A. The
 * constructor fills the instance once, and after that it is only read.
 */
using System;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Folder;

/// <summary>
/// The fold callbacks for statements, case branches and case-else parts. Every callback takes the node's context first, then the
/// node's own parts, with each child replaced by its <see cref="Folded{S,R}"/> (the child and its
/// result), and returns the node's result.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class StmtCombiners<C, A>
{
    /// <summary>
    /// Unlike the query and report sequence entries, this one also gets positions, applied after
    /// the two folded statements.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Folded<Statement, A>, FSharpFunc<Folded<Statement, A>, FSharpFunc<ImmutableArray<Position>, A>>>> fStmtSequence { get; }
    /// <summary>
    /// Builds the result for the empty statement form from the context alone.
    /// </summary>
    public FSharpFunc<C, A> fStmtEmpty { get; }
    public FSharpFunc<C, FSharpFunc<Folded<Statement, A>, FSharpFunc<ImmutableArray<Position>, A>>> fStmtBlock { get; }
    /// <summary>
    /// The assignment operator comes raw, between the two folded expressions.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Folded<Expression, A>, FSharpFunc<AssignOperator, FSharpFunc<Folded<Expression, A>, FSharpFunc<ImmutableArray<Position>, A>>>>> fStmtAssign { get; }
    /// <summary>
    /// Takes only the context and the folded expression; no positions are passed.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Folded<Expression, A>, A>> fStmtExp { get; }
    /// <summary>
    /// Order: the folded expression, then two folded statements, then positions. For example,
    /// fStmtIfThenElse.Invoke(c).Invoke(cond).Invoke(s1).Invoke(s2).Invoke(positions) returns an A.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Folded<Expression, A>, FSharpFunc<Folded<Statement, A>, FSharpFunc<Folded<Statement, A>, FSharpFunc<ImmutableArray<Position>, A>>>>> fStmtIfThenElse { get; }
    public FSharpFunc<C, FSharpFunc<Folded<Expression, A>, FSharpFunc<Folded<Statement, A>, FSharpFunc<ImmutableArray<Position>, A>>>> fStmtIfThen { get; }
    /// <summary>
    /// The CaseElse part is not optional in this type, so this entry always gets a folded result
    /// for it, along with the folded expression and cases.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Folded<Expression, A>, FSharpFunc<Folded<Case, A>, FSharpFunc<Folded<CaseElse, A>, FSharpFunc<ImmutableArray<Position>, A>>>>> fStmtCase { get; }
    /// <summary>
    /// Like fStmtSequence, this case sequence gets positions after its two folded cases.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Folded<Case, A>, FSharpFunc<Folded<Case, A>, FSharpFunc<ImmutableArray<Position>, A>>>> fCaseSequence { get; }
    public FSharpFunc<C, A> fCaseEmpty { get; }
    public FSharpFunc<C, FSharpFunc<Folded<Expression, A>, FSharpFunc<Folded<Statement, A>, FSharpFunc<ImmutableArray<Position>, A>>>> fCase { get; }
    /// <summary>
    /// Builds the result for the empty case-else form from the context alone.
    /// </summary>
    public FSharpFunc<C, A> fCaseElseEmpty { get; }
    public FSharpFunc<C, FSharpFunc<Folded<Statement, A>, FSharpFunc<ImmutableArray<Position>, A>>> fCaseElse { get; }
    public FSharpFunc<C, FSharpFunc<Folded<Expression, A>, FSharpFunc<Folded<Statement, A>, FSharpFunc<ImmutableArray<Position>, A>>>> fStmtWhile { get; }
    /// <summary>
    /// The statement comes before the expression here, the reverse of fStmtWhile, and callers must
    /// keep that order.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Folded<Statement, A>, FSharpFunc<Folded<Expression, A>, FSharpFunc<ImmutableArray<Position>, A>>>> fStmtRepeat { get; }
    /// <summary>
    /// Six arguments follow the context: two folded expressions, the raw ForDirection, a third
    /// folded expression, the folded statement, then positions.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Folded<Expression, A>, FSharpFunc<Folded<Expression, A>, FSharpFunc<ForDirection, FSharpFunc<Folded<Expression, A>, FSharpFunc<Folded<Statement, A>, FSharpFunc<ImmutableArray<Position>, A>>>>>>> fStmtFor { get; }
    /// <summary>
    /// Two folded expressions precede the folded statement.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Folded<Expression, A>, FSharpFunc<Folded<Expression, A>, FSharpFunc<Folded<Statement, A>, FSharpFunc<ImmutableArray<Position>, A>>>>> fStmtForEach { get; }
    public FSharpFunc<C, FSharpFunc<Folded<Expression, A>, FSharpFunc<Folded<Statement, A>, FSharpFunc<ImmutableArray<Position>, A>>>> fStmtWith { get; }
    /// <summary>
    /// fStmtExitNone and fStmtBreak take only the context and positions, with no folded child.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<ImmutableArray<Position>, A>> fStmtExitNone { get; }
    public FSharpFunc<C, FSharpFunc<Folded<Expression, A>, FSharpFunc<ImmutableArray<Position>, A>>> fStmtExit { get; }
    public FSharpFunc<C, FSharpFunc<ImmutableArray<Position>, A>> fStmtBreak { get; }
    /// <summary>
    /// Has the same shape as fStmtBlock and fCaseElse: one folded statement, then positions.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Folded<Statement, A>, FSharpFunc<ImmutableArray<Position>, A>>> fStmtAssertError { get; }

    /// <summary>
    /// The 22 arguments follow the property order. fStmtIfThen, fCase, fStmtWhile and fStmtWith
    /// share one type, as do the Empty entries, so a misordered argument still compiles.
    /// </summary>
    public StmtCombiners(
        FSharpFunc<C, FSharpFunc<Folded<Statement, A>, FSharpFunc<Folded<Statement, A>, FSharpFunc<ImmutableArray<Position>, A>>>> fStmtSequence,
        FSharpFunc<C, A> fStmtEmpty,
        FSharpFunc<C, FSharpFunc<Folded<Statement, A>, FSharpFunc<ImmutableArray<Position>, A>>> fStmtBlock,
        FSharpFunc<C, FSharpFunc<Folded<Expression, A>, FSharpFunc<AssignOperator, FSharpFunc<Folded<Expression, A>, FSharpFunc<ImmutableArray<Position>, A>>>>> fStmtAssign,
        FSharpFunc<C, FSharpFunc<Folded<Expression, A>, A>> fStmtExp,
        FSharpFunc<C, FSharpFunc<Folded<Expression, A>, FSharpFunc<Folded<Statement, A>, FSharpFunc<Folded<Statement, A>, FSharpFunc<ImmutableArray<Position>, A>>>>> fStmtIfThenElse,
        FSharpFunc<C, FSharpFunc<Folded<Expression, A>, FSharpFunc<Folded<Statement, A>, FSharpFunc<ImmutableArray<Position>, A>>>> fStmtIfThen,
        FSharpFunc<C, FSharpFunc<Folded<Expression, A>, FSharpFunc<Folded<Case, A>, FSharpFunc<Folded<CaseElse, A>, FSharpFunc<ImmutableArray<Position>, A>>>>> fStmtCase,
        FSharpFunc<C, FSharpFunc<Folded<Case, A>, FSharpFunc<Folded<Case, A>, FSharpFunc<ImmutableArray<Position>, A>>>> fCaseSequence,
        FSharpFunc<C, A> fCaseEmpty,
        FSharpFunc<C, FSharpFunc<Folded<Expression, A>, FSharpFunc<Folded<Statement, A>, FSharpFunc<ImmutableArray<Position>, A>>>> fCase,
        FSharpFunc<C, A> fCaseElseEmpty,
        FSharpFunc<C, FSharpFunc<Folded<Statement, A>, FSharpFunc<ImmutableArray<Position>, A>>> fCaseElse,
        FSharpFunc<C, FSharpFunc<Folded<Expression, A>, FSharpFunc<Folded<Statement, A>, FSharpFunc<ImmutableArray<Position>, A>>>> fStmtWhile,
        FSharpFunc<C, FSharpFunc<Folded<Statement, A>, FSharpFunc<Folded<Expression, A>, FSharpFunc<ImmutableArray<Position>, A>>>> fStmtRepeat,
        FSharpFunc<C, FSharpFunc<Folded<Expression, A>, FSharpFunc<Folded<Expression, A>, FSharpFunc<ForDirection, FSharpFunc<Folded<Expression, A>, FSharpFunc<Folded<Statement, A>, FSharpFunc<ImmutableArray<Position>, A>>>>>>> fStmtFor,
        FSharpFunc<C, FSharpFunc<Folded<Expression, A>, FSharpFunc<Folded<Expression, A>, FSharpFunc<Folded<Statement, A>, FSharpFunc<ImmutableArray<Position>, A>>>>> fStmtForEach,
        FSharpFunc<C, FSharpFunc<Folded<Expression, A>, FSharpFunc<Folded<Statement, A>, FSharpFunc<ImmutableArray<Position>, A>>>> fStmtWith,
        FSharpFunc<C, FSharpFunc<ImmutableArray<Position>, A>> fStmtExitNone,
        FSharpFunc<C, FSharpFunc<Folded<Expression, A>, FSharpFunc<ImmutableArray<Position>, A>>> fStmtExit,
        FSharpFunc<C, FSharpFunc<ImmutableArray<Position>, A>> fStmtBreak,
        FSharpFunc<C, FSharpFunc<Folded<Statement, A>, FSharpFunc<ImmutableArray<Position>, A>>> fStmtAssertError)
    {
        // Each callback is stored unchanged and never wrapped or replaced.
        this.fStmtSequence = fStmtSequence;
        this.fStmtEmpty = fStmtEmpty;
        this.fStmtBlock = fStmtBlock;
        this.fStmtAssign = fStmtAssign;
        this.fStmtExp = fStmtExp;
        this.fStmtIfThenElse = fStmtIfThenElse;
        this.fStmtIfThen = fStmtIfThen;
        this.fStmtCase = fStmtCase;
        this.fCaseSequence = fCaseSequence;
        this.fCaseEmpty = fCaseEmpty;
        this.fCase = fCase;
        this.fCaseElseEmpty = fCaseElseEmpty;
        this.fCaseElse = fCaseElse;
        this.fStmtWhile = fStmtWhile;
        this.fStmtRepeat = fStmtRepeat;
        this.fStmtFor = fStmtFor;
        this.fStmtForEach = fStmtForEach;
        this.fStmtWith = fStmtWith;
        this.fStmtExitNone = fStmtExitNone;
        this.fStmtExit = fStmtExit;
        this.fStmtBreak = fStmtBreak;
        this.fStmtAssertError = fStmtAssertError;
    }
}
