/*
 * Holds the curried callbacks a fold calls on expression nodes, literals, identifier lists and
 * qualified names, one callback per node case. Each is an F# function that takes the context C
 * first, then the node's parts with child nodes wrapped in Folded, and returns A. Most callbacks
 * end with the node's positions. The empty, identifier, identifier-sequence and qualified-name
 * callbacks take none. The record attribute lets F# code build the set as a record.
 */
using System;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Folder;

/// <summary>
/// The fold callbacks for expressions, identifier lists and qualified names. Every callback takes the node's context first, then the
/// node's own parts, with each child replaced by its <see cref="Folded{S,R}"/> (the child and its
/// result), and returns the node's result.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class ExpCombiners<C, A>
{
    /// <summary>
    /// The empty case takes only the context, with no positions.
    /// </summary>
    public FSharpFunc<C, A> fExpressionEmpty { get; }
    /// <summary>
    /// Takes one folded Identifier and a folded list of identifiers and, unlike
    /// fExpressionSequence, no positions.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Folded<Identifier, A>, FSharpFunc<Folded<FSharpList<Identifier>, A>, A>>> fIdentifierSequence { get; }
    public FSharpFunc<C, FSharpFunc<Folded<Expression, A>, FSharpFunc<Folded<Expression, A>, FSharpFunc<ImmutableArray<Position>, A>>>> fExpressionSequence { get; }
    /// <summary>
    /// Receives the Identifier itself rather than a Folded one, and no positions, since there is no
    /// child to fold.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Identifier, A>> fIdentifier { get; }
    /// <summary>
    /// Takes a folded Identifier and a folded QualifiedName, so a qualified name's folded child has
    /// this same callback's node type; no positions are passed.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Folded<Identifier, A>, FSharpFunc<Folded<QualifiedName, A>, A>>> fQualifiedName { get; }
    /// <summary>
    /// Big integer, date, datetime, real, string and time literals all arrive as their string text;
    /// only fInt receives a parsed int.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<string, FSharpFunc<ImmutableArray<Position>, A>>> fBigInt { get; }
    public FSharpFunc<C, FSharpFunc<Folded<Expression, A>, FSharpFunc<ImmutableArray<Position>, A>>> fBracketedExp { get; }
    /// <summary>
    /// The called Identifier is passed raw, while the argument expression is folded and carries its
    /// own result.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Identifier, FSharpFunc<Folded<Expression, A>, FSharpFunc<ImmutableArray<Position>, A>>>> fCall { get; }
    public FSharpFunc<C, FSharpFunc<string, FSharpFunc<ImmutableArray<Position>, A>>> fDate { get; }
    public FSharpFunc<C, FSharpFunc<string, FSharpFunc<ImmutableArray<Position>, A>>> fDateTime { get; }
    /// <summary>
    /// fFalse and fTrue carry no value of their own, only the context and the positions.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<ImmutableArray<Position>, A>> fFalse { get; }
    public FSharpFunc<C, FSharpFunc<int, FSharpFunc<ImmutableArray<Position>, A>>> fInt { get; }
    /// <summary>
    /// The UnaryOperator is passed raw, ahead of the folded operand.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<UnaryOperator, FSharpFunc<Folded<Expression, A>, FSharpFunc<ImmutableArray<Position>, A>>>> fUnaryOp { get; }
    /// <summary>
    /// The order is left operand, raw BinaryOperator, right operand, then positions; only the two
    /// operands carry results.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Folded<Expression, A>, FSharpFunc<BinaryOperator, FSharpFunc<Folded<Expression, A>, FSharpFunc<ImmutableArray<Position>, A>>>>> fBinaryOp { get; }
    /// <summary>
    /// Takes three folded expressions and then positions.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Folded<Expression, A>, FSharpFunc<Folded<Expression, A>, FSharpFunc<Folded<Expression, A>, FSharpFunc<ImmutableArray<Position>, A>>>>> fConditional { get; }
    /// <summary>
    /// fArrayRef and fIn have the same type, two folded expressions then positions, so only the
    /// property they are stored in tells them apart.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Folded<Expression, A>, FSharpFunc<Folded<Expression, A>, FSharpFunc<ImmutableArray<Position>, A>>>> fArrayRef { get; }
    public FSharpFunc<C, FSharpFunc<Folded<Expression, A>, FSharpFunc<Folded<Expression, A>, FSharpFunc<ImmutableArray<Position>, A>>>> fIn { get; }
    public FSharpFunc<C, FSharpFunc<string, FSharpFunc<ImmutableArray<Position>, A>>> fReal { get; }
    public FSharpFunc<C, FSharpFunc<string, FSharpFunc<ImmutableArray<Position>, A>>> fString { get; }
    public FSharpFunc<C, FSharpFunc<string, FSharpFunc<ImmutableArray<Position>, A>>> fTime { get; }
    public FSharpFunc<C, FSharpFunc<ImmutableArray<Position>, A>> fTrue { get; }

    /// <summary>
    /// The parameters match the properties one for one and in the same order, and each is stored
    /// unchanged.
    /// </summary>
    public ExpCombiners(
        FSharpFunc<C, A> fExpressionEmpty,
        FSharpFunc<C, FSharpFunc<Folded<Identifier, A>, FSharpFunc<Folded<FSharpList<Identifier>, A>, A>>> fIdentifierSequence,
        FSharpFunc<C, FSharpFunc<Folded<Expression, A>, FSharpFunc<Folded<Expression, A>, FSharpFunc<ImmutableArray<Position>, A>>>> fExpressionSequence,
        FSharpFunc<C, FSharpFunc<Identifier, A>> fIdentifier,
        FSharpFunc<C, FSharpFunc<Folded<Identifier, A>, FSharpFunc<Folded<QualifiedName, A>, A>>> fQualifiedName,
        FSharpFunc<C, FSharpFunc<string, FSharpFunc<ImmutableArray<Position>, A>>> fBigInt,
        FSharpFunc<C, FSharpFunc<Folded<Expression, A>, FSharpFunc<ImmutableArray<Position>, A>>> fBracketedExp,
        FSharpFunc<C, FSharpFunc<Identifier, FSharpFunc<Folded<Expression, A>, FSharpFunc<ImmutableArray<Position>, A>>>> fCall,
        FSharpFunc<C, FSharpFunc<string, FSharpFunc<ImmutableArray<Position>, A>>> fDate,
        FSharpFunc<C, FSharpFunc<string, FSharpFunc<ImmutableArray<Position>, A>>> fDateTime,
        FSharpFunc<C, FSharpFunc<ImmutableArray<Position>, A>> fFalse,
        FSharpFunc<C, FSharpFunc<int, FSharpFunc<ImmutableArray<Position>, A>>> fInt,
        FSharpFunc<C, FSharpFunc<UnaryOperator, FSharpFunc<Folded<Expression, A>, FSharpFunc<ImmutableArray<Position>, A>>>> fUnaryOp,
        FSharpFunc<C, FSharpFunc<Folded<Expression, A>, FSharpFunc<BinaryOperator, FSharpFunc<Folded<Expression, A>, FSharpFunc<ImmutableArray<Position>, A>>>>> fBinaryOp,
        FSharpFunc<C, FSharpFunc<Folded<Expression, A>, FSharpFunc<Folded<Expression, A>, FSharpFunc<Folded<Expression, A>, FSharpFunc<ImmutableArray<Position>, A>>>>> fConditional,
        FSharpFunc<C, FSharpFunc<Folded<Expression, A>, FSharpFunc<Folded<Expression, A>, FSharpFunc<ImmutableArray<Position>, A>>>> fArrayRef,
        FSharpFunc<C, FSharpFunc<Folded<Expression, A>, FSharpFunc<Folded<Expression, A>, FSharpFunc<ImmutableArray<Position>, A>>>> fIn,
        FSharpFunc<C, FSharpFunc<string, FSharpFunc<ImmutableArray<Position>, A>>> fReal,
        FSharpFunc<C, FSharpFunc<string, FSharpFunc<ImmutableArray<Position>, A>>> fString,
        FSharpFunc<C, FSharpFunc<string, FSharpFunc<ImmutableArray<Position>, A>>> fTime,
        FSharpFunc<C, FSharpFunc<ImmutableArray<Position>, A>> fTrue)
    {
        this.fExpressionEmpty = fExpressionEmpty;
        this.fIdentifierSequence = fIdentifierSequence;
        this.fExpressionSequence = fExpressionSequence;
        this.fIdentifier = fIdentifier;
        this.fQualifiedName = fQualifiedName;
        this.fBigInt = fBigInt;
        this.fBracketedExp = fBracketedExp;
        this.fCall = fCall;
        this.fDate = fDate;
        this.fDateTime = fDateTime;
        this.fFalse = fFalse;
        this.fInt = fInt;
        this.fUnaryOp = fUnaryOp;
        this.fBinaryOp = fBinaryOp;
        this.fConditional = fConditional;
        this.fArrayRef = fArrayRef;
        this.fIn = fIn;
        this.fReal = fReal;
        this.fString = fString;
        this.fTime = fTime;
        this.fTrue = fTrue;
    }
}
