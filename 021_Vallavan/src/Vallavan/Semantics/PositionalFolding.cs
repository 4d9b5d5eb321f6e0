/*
 * Collects PositionalNode values from a syntax tree by folding. Each handler here receives the
 * already folded results of a node's children and joins them in child order with F# Seq.append.
 * Leaf handlers (literals, identifiers, pass, break, empty syntax) return the incoming accumulator
 * unchanged. No handler here adds a node of its own, so any node in the result comes from a child
 * result or from the initial accumulator passed to a leaf.
 */
using Microsoft.FSharp.Collections;
using Vallavan.Folder;
using System.Collections.Generic;
using System.Collections.Immutable;

namespace Vallavan.Semantics;

using SS = Syntax.Statement;
using SE = Syntax.Expression;
using SI = Syntax.Identifier;
using SQ = Syntax.QualifiedName;

internal static partial class PositionalFolding
{
    /// <summary>
    /// The result is the init, condition and body results joined in that order. For example, if
    /// they yield [a], [] and [b, c], the result enumerates a, b, c. Seq.append is lazy, so nothing
    /// is enumerated until a caller walks the result.
    /// </summary>
    internal static IEnumerable<PositionalNode> ForStatement(
        NodePath ctx,
        Folded<SE, IEnumerable<PositionalNode>> e1acc,
        Folded<SE, IEnumerable<PositionalNode>> e2acc,
        Folded<SS, IEnumerable<PositionalNode>> sacc,
        ImmutableArray<Syntax.Position> p)
        => SeqModule.Append(SeqModule.Append(e1acc.Result, e2acc.Result), sacc.Result);

    /// <summary>
    /// The condition's results come before the body's, matching their order in the source.
    /// </summary>
    internal static IEnumerable<PositionalNode> WhileStatement(
        NodePath ctx,
        Folded<SE, IEnumerable<PositionalNode>> eacc,
        Folded<SS, IEnumerable<PositionalNode>> sacc,
        ImmutableArray<Syntax.Position> p)
        => SeqModule.Append(eacc.Result, sacc.Result);

    /// <summary>
    /// A pass statement has no children, so the accumulator passes through unchanged.
    /// </summary>
    internal static IEnumerable<PositionalNode> PassStatement(
        IEnumerable<PositionalNode> initial,
        NodePath ctx,
        ImmutableArray<Syntax.Position> p)
        => initial;

    /// <summary>
    /// The statement adds nothing around its expression, so the expression's folded result is
    /// returned as is.
    /// </summary>
    internal static IEnumerable<PositionalNode> ExpressionStatement(
        NodePath ctx,
        Folded<SE, IEnumerable<PositionalNode>> eacc,
        ImmutableArray<Syntax.Position> p)
        => eacc.Result;

    /// <summary>
    /// As with pass, a break has no children to fold, so the result is the incoming accumulator.
    /// </summary>
    internal static IEnumerable<PositionalNode> BreakStatement(
        IEnumerable<PositionalNode> initial,
        NodePath ctx,
        ImmutableArray<Syntax.Position> p)
        => initial;

    /// <summary>
    /// A block member wraps exactly one statement, and its result is that statement's result.
    /// </summary>
    internal static IEnumerable<PositionalNode> ExpressionBlockMember(
        NodePath ctx,
        Folded<SS, IEnumerable<PositionalNode>> sacc,
        ImmutableArray<Syntax.Position> p)
        => sacc.Result;

    /// <summary>
    /// Empty syntax contributes nothing and returns the accumulator it was given.
    /// </summary>
    internal static IEnumerable<PositionalNode> EmptySyntax(
        IEnumerable<PositionalNode> initial,
        NodePath ctx)
        => initial;

    /// <summary>
    /// The first identifier's results are followed by the results folded over the remaining F# list
    /// of identifiers, which keeps the source order.
    /// </summary>
    internal static IEnumerable<PositionalNode> IdentifierList(
        NodePath ctx,
        Folded<SI, IEnumerable<PositionalNode>> id1acc,
        Folded<FSharpList<SI>, IEnumerable<PositionalNode>> id2acc)
        => SeqModule.Append(id1acc.Result, id2acc.Result);

    /// <summary>
    /// The target's results come first, followed by the assigned value's results.
    /// </summary>
    internal static IEnumerable<PositionalNode> Assignment(
        NodePath ctx,
        Folded<SE, IEnumerable<PositionalNode>> e1acc,
        Folded<SE, IEnumerable<PositionalNode>> e2acc,
        ImmutableArray<Syntax.Position> p)
        => SeqModule.Append(e1acc.Result, e2acc.Result);

    /// <summary>
    /// An identifier is a leaf, so the accumulator is returned untouched.
    /// </summary>
    internal static IEnumerable<PositionalNode> Identifier(
        IEnumerable<PositionalNode> initial,
        NodePath ctx,
        SI id)
        => initial;

    /// <summary>
    /// The head identifier comes first, then the qualified tail. The tail is itself folded through
    /// this handler, so a chain a.b.c yields a's results, then b's, then c's.
    /// </summary>
    internal static IEnumerable<PositionalNode> QualifiedName(
        NodePath ctx,
        Folded<SI, IEnumerable<PositionalNode>> id1acc,
        Folded<SQ, IEnumerable<PositionalNode>> id2acc)
        => SeqModule.Append(id1acc.Result, id2acc.Result);

    internal static IEnumerable<PositionalNode> LiteralString(
        IEnumerable<PositionalNode> initial,
        NodePath ctx,
        string n,
        ImmutableArray<Syntax.Position> p)
        => initial;

    /// <summary>
    /// A wrapped expression passes its inner result straight through.
    /// </summary>
    internal static IEnumerable<PositionalNode> Expression(
        NodePath ctx,
        Folded<SE, IEnumerable<PositionalNode>> eacc,
        ImmutableArray<Syntax.Position> p)
        => eacc.Result;

    /// <summary>
    /// The argument name is a plain identifier that is not folded here, so the result comes from
    /// the value expression alone.
    /// </summary>
    internal static IEnumerable<PositionalNode> NamedArgument(
        NodePath ctx,
        SI id,
        Folded<SE, IEnumerable<PositionalNode>> eacc,
        ImmutableArray<Syntax.Position> p)
        => eacc.Result;

    internal static IEnumerable<PositionalNode> LiteralBool(
        IEnumerable<PositionalNode> initial,
        NodePath ctx,
        string d,
        ImmutableArray<Syntax.Position> p)
        => initial;

    internal static IEnumerable<PositionalNode> LiteralNumber(
        IEnumerable<PositionalNode> initial,
        NodePath ctx,
        string d,
        ImmutableArray<Syntax.Position> p)
        => initial;

    internal static IEnumerable<PositionalNode> LiteralNone(
        IEnumerable<PositionalNode> initial,
        NodePath ctx,
        ImmutableArray<Syntax.Position> p)
        => initial;

    internal static IEnumerable<PositionalNode> LiteralInt(
        IEnumerable<PositionalNode> initial,
        NodePath ctx,
        int n,
        ImmutableArray<Syntax.Position> p)
        => initial;

    /// <summary>
    /// The operator carries no children, so only the operand's result is returned.
    /// </summary>
    internal static IEnumerable<PositionalNode> UnaryOperation(
        NodePath ctx,
        Syntax.UnaryOperator op,
        Folded<SE, IEnumerable<PositionalNode>> eacc,
        ImmutableArray<Syntax.Position> p)
        => eacc.Result;

    /// <summary>
    /// The left operand's results come before the right operand's, and the operator adds none.
    /// </summary>
    internal static IEnumerable<PositionalNode> BinaryOperation(
        NodePath ctx,
        Folded<SE, IEnumerable<PositionalNode>> e1acc,
        Syntax.BinaryOperator op,
        Folded<SE, IEnumerable<PositionalNode>> e2acc,
        ImmutableArray<Syntax.Position> p)
        => SeqModule.Append(e1acc.Result, e2acc.Result);

    /// <summary>
    /// The results are ordered condition, then true branch, then false branch. This nests two
    /// appends in the same way as ForStatement.
    /// </summary>
    internal static IEnumerable<PositionalNode> ConditionalExpression(
        NodePath ctx,
        Folded<SE, IEnumerable<PositionalNode>> condition,
        Folded<SE, IEnumerable<PositionalNode>> ifTrue,
        Folded<SE, IEnumerable<PositionalNode>> ifFalse,
        ImmutableArray<Syntax.Position> p)
        => SeqModule.Append(SeqModule.Append(condition.Result, ifTrue.Result), ifFalse.Result);

    /// <summary>
    /// The indexed expression's results come first, then the index's.
    /// </summary>
    internal static IEnumerable<PositionalNode> IndexExpression(
        NodePath ctx,
        Folded<SE, IEnumerable<PositionalNode>> e1acc,
        Folded<SE, IEnumerable<PositionalNode>> e2acc,
        ImmutableArray<Syntax.Position> p)
        => SeqModule.Append(e1acc.Result, e2acc.Result);

    /// <summary>
    /// The two bound expressions are joined in order, with the first bound before the second.
    /// </summary>
    internal static IEnumerable<PositionalNode> SliceExpression(
        NodePath ctx,
        Folded<SE, IEnumerable<PositionalNode>> e1acc,
        Folded<SE, IEnumerable<PositionalNode>> e2acc,
        ImmutableArray<Syntax.Position> p)
        => SeqModule.Append(e1acc.Result, e2acc.Result);

    /// <summary>
    /// Text literals are leaves like the other literals, so the accumulator passes through
    /// unchanged.
    /// </summary>
    internal static IEnumerable<PositionalNode> LiteralText(
        IEnumerable<PositionalNode> initial,
        NodePath ctx,
        string s,
        ImmutableArray<Syntax.Position> p)
        => initial;
}
