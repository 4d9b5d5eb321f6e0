/*
 * Defines the callback objects for a fold over the syntax tree that gathers CodeToken sequences
 * for coloring. Each class stands for one curried F# function. The OptimizedClosures base types
 * let the whole argument list arrive in a single Invoke call. Leaf callbacks for names, literals,
 * identifiers, integers and bare positions ignore their arguments and return the sequence they
 * captured when constructed. Composite callbacks either join their children's Folded results in
 * source order with SeqModule.Append, or pass one child's result through. They drop operators,
 * identifiers, scopes, access modifiers and positions. The stateless callbacks are exposed as
 * shared Instance singletons, while the capturing ones hold a reference to the sequence they were
 * given.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Folder;
using Vallavan.Semantics;
using Vallavan.Syntax;

namespace Vallavan.Services.WorkspaceQuery
{
public static partial class CodeColoring
{

internal sealed partial class NameFixedTokens : OptimizedClosures.FSharpFunc<NodePath, string, ImmutableArray<Position>, IEnumerable<CodeToken>>
{
  /// <summary>
  /// Ignores the path, the name text and the positions and returns initial as it stands, so every
  /// name handled here yields the same token sequence.
  /// </summary>
  public override IEnumerable<CodeToken> Invoke(NodePath ctx, string d, ImmutableArray<Position> p)
  {
    return initial;
  }
}

/// <summary>
/// A three-argument closure over a captured sequence; the string it receives has no effect on the
/// result.
/// </summary>
[Serializable]
internal sealed class CapturedStringTokensFunc : OptimizedClosures.FSharpFunc<NodePath, string, ImmutableArray<Position>, IEnumerable<CodeToken>>
{
  /// <summary>
  /// Hidden from debugger views; this is the sequence every Invoke returns. The reference is stored
  /// as passed, so all callers enumerate the same object.
  /// </summary>
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  public IEnumerable<CodeToken> initial;

  [DebuggerNonUserCode]
  internal CapturedStringTokensFunc(IEnumerable<CodeToken> initial)
  {
    this.initial = initial;
  }

  /// <summary>
  /// Each call returns the same reference; nothing is copied or re-evaluated per node.
  /// </summary>
  public override IEnumerable<CodeToken> Invoke(NodePath ctx, string d, ImmutableArray<Position> p)
  {
    return initial;
  }
}

/// <summary>
/// A two-argument leaf for nodes that carry only a path and positions; it returns its captured
/// sequence.
/// </summary>
[Serializable]
internal sealed class PositionTokensFunc : OptimizedClosures.FSharpFunc<NodePath, ImmutableArray<Position>, IEnumerable<CodeToken>>
{
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  public IEnumerable<CodeToken> initial;

  [DebuggerNonUserCode]
  internal PositionTokensFunc(IEnumerable<CodeToken> initial)
  {
    this.initial = initial;
  }

  public override IEnumerable<CodeToken> Invoke(NodePath ctx, ImmutableArray<Position> p)
  {
    return initial;
  }
}

/// <summary>
/// A leaf for integer-valued nodes: the number n takes no part in the result.
/// </summary>
[Serializable]
internal sealed class IntTokensFunc : OptimizedClosures.FSharpFunc<NodePath, int, ImmutableArray<Position>, IEnumerable<CodeToken>>
{
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  public IEnumerable<CodeToken> initial;

  [DebuggerNonUserCode]
  internal IntTokensFunc(IEnumerable<CodeToken> initial)
  {
    this.initial = initial;
  }

  /// <summary>
  /// With n = 0 or n = 42 alike, the output is initial.
  /// </summary>
  public override IEnumerable<CodeToken> Invoke(NodePath ctx, int n, ImmutableArray<Position> p)
  {
    return initial;
  }
}

/// <summary>
/// Folds a unary expression by passing the operand's tokens through untouched; the operator adds no
/// token of its own here.
/// </summary>
[Serializable]
internal sealed class UnaryOperatorFold : OptimizedClosures.FSharpFunc<NodePath, UnaryOperator, Folded<Expression, IEnumerable<CodeToken>>, ImmutableArray<Position>, IEnumerable<CodeToken>>
{
  [DebuggerNonUserCode]
  internal UnaryOperatorFold()
  { }

  public override IEnumerable<CodeToken> Invoke(NodePath ctx, UnaryOperator op, Folded<Expression, IEnumerable<CodeToken>> eacc, ImmutableArray<Position> p)
  {
    // For the expression -x, where x folded to [t1], the result is [t1].
    return eacc.Result;
  }

  /// <summary>
  /// The class holds no state, so one shared instance serves every unary node.
  /// </summary>
  internal static readonly UnaryOperatorFold Instance = new UnaryOperatorFold();
}

/// <summary>
/// Folds a binary expression into the left operand's tokens followed by the right operand's.
/// </summary>
[Serializable]
internal sealed class BinaryOperatorFold : OptimizedClosures.FSharpFunc<NodePath, Folded<Expression, IEnumerable<CodeToken>>, BinaryOperator, Folded<Expression, IEnumerable<CodeToken>>, ImmutableArray<Position>, IEnumerable<CodeToken>>
{
  [DebuggerNonUserCode]
  internal BinaryOperatorFold()
  { }

  public override IEnumerable<CodeToken> Invoke(NodePath ctx, Folded<Expression, IEnumerable<CodeToken>> e1acc, BinaryOperator op, Folded<Expression, IEnumerable<CodeToken>> e2acc, ImmutableArray<Position> p)
  {
    // Keeps source order. If a folds to [t1] and b folds to [t2, t3], then a + b gives [t1, t2,
    // t3]. SeqModule.Append is lazy, so neither operand is enumerated until the result is.
    return SeqModule.Append(e1acc.Result, e2acc.Result);
  }

  internal static readonly BinaryOperatorFold Instance = new BinaryOperatorFold();
}

/// <summary>
/// Folds a conditional expression from the tokens of its three parts.
/// </summary>
[Serializable]
internal sealed class ConditionalFold : OptimizedClosures.FSharpFunc<NodePath, Folded<Expression, IEnumerable<CodeToken>>, Folded<Expression, IEnumerable<CodeToken>>, Folded<Expression, IEnumerable<CodeToken>>, ImmutableArray<Position>, IEnumerable<CodeToken>>
{
  [DebuggerNonUserCode]
  internal ConditionalFold()
  { }

  public override IEnumerable<CodeToken> Invoke(NodePath ctx, Folded<Expression, IEnumerable<CodeToken>> condition, Folded<Expression, IEnumerable<CodeToken>> ifTrue, Folded<Expression, IEnumerable<CodeToken>> ifFalse, ImmutableArray<Position> p)
  {
    // The nested appends yield condition, then ifTrue, then ifFalse. With [c], [t] and [f] the
    // result is [c, t, f], matching their order in the source.
    return SeqModule.Append(SeqModule.Append(condition.Result, ifTrue.Result), ifFalse.Result);
  }

  internal static readonly ConditionalFold Instance = new ConditionalFold();
}

/// <summary>
/// Joins two folded sub-expressions, left before right; the arguments and the body match
/// ExpressionPairFold.
/// </summary>
[Serializable]
internal sealed class ExpressionConcatFold : OptimizedClosures.FSharpFunc<NodePath, Folded<Expression, IEnumerable<CodeToken>>, Folded<Expression, IEnumerable<CodeToken>>, ImmutableArray<Position>, IEnumerable<CodeToken>>
{
  [DebuggerNonUserCode]
  internal ExpressionConcatFold()
  { }

  public override IEnumerable<CodeToken> Invoke(NodePath ctx, Folded<Expression, IEnumerable<CodeToken>> e1acc, Folded<Expression, IEnumerable<CodeToken>> e2acc, ImmutableArray<Position> p)
  {
    return SeqModule.Append(e1acc.Result, e2acc.Result);
  }

  internal static readonly ExpressionConcatFold Instance = new ExpressionConcatFold();
}

/// <summary>
/// Joins the two folded expressions of a pair in their written order.
/// </summary>
[Serializable]
internal sealed class ExpressionPairFold : OptimizedClosures.FSharpFunc<NodePath, Folded<Expression, IEnumerable<CodeToken>>, Folded<Expression, IEnumerable<CodeToken>>, ImmutableArray<Position>, IEnumerable<CodeToken>>
{
  [DebuggerNonUserCode]
  internal ExpressionPairFold()
  { }

  public override IEnumerable<CodeToken> Invoke(NodePath ctx, Folded<Expression, IEnumerable<CodeToken>> e1acc, Folded<Expression, IEnumerable<CodeToken>> e2acc, ImmutableArray<Position> p)
  {
    return SeqModule.Append(e1acc.Result, e2acc.Result);
  }

  internal static readonly ExpressionPairFold Instance = new ExpressionPairFold();
}

/// <summary>
/// A leaf for name nodes; the string s is ignored and the captured sequence is returned.
/// </summary>
[Serializable]
internal sealed class NameTokensFunc : OptimizedClosures.FSharpFunc<NodePath, string, ImmutableArray<Position>, IEnumerable<CodeToken>>
{
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  public IEnumerable<CodeToken> initial;

  [DebuggerNonUserCode]
  internal NameTokensFunc(IEnumerable<CodeToken> initial)
  {
    this.initial = initial;
  }

  public override IEnumerable<CodeToken> Invoke(NodePath ctx, string s, ImmutableArray<Position> p)
  {
    return initial;
  }
}

/// <summary>
/// A leaf for literal nodes; the literal text does not shape the output.
/// </summary>
[Serializable]
internal sealed class LiteralTokensFunc : OptimizedClosures.FSharpFunc<NodePath, string, ImmutableArray<Position>, IEnumerable<CodeToken>>
{
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  public IEnumerable<CodeToken> initial;

  [DebuggerNonUserCode]
  internal LiteralTokensFunc(IEnumerable<CodeToken> initial)
  {
    this.initial = initial;
  }

  public override IEnumerable<CodeToken> Invoke(NodePath ctx, string s, ImmutableArray<Position> p)
  {
    return initial;
  }
}

/// <summary>
/// A leaf for identifier nodes that returns its captured sequence whatever the identifier is.
/// </summary>
[Serializable]
internal sealed class IdentifierTokensFunc : OptimizedClosures.FSharpFunc<NodePath, string, ImmutableArray<Position>, IEnumerable<CodeToken>>
{
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  public IEnumerable<CodeToken> initial;

  [DebuggerNonUserCode]
  internal IdentifierTokensFunc(IEnumerable<CodeToken> initial)
  {
    this.initial = initial;
  }

  public override IEnumerable<CodeToken> Invoke(NodePath ctx, string s, ImmutableArray<Position> p)
  {
    return initial;
  }
}

/// <summary>
/// A two-argument leaf taking a path and positions; it behaves the same as PositionTokensFunc.
/// </summary>
[Serializable]
internal sealed class CapturedPositionTokensFunc : OptimizedClosures.FSharpFunc<NodePath, ImmutableArray<Position>, IEnumerable<CodeToken>>
{
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  public IEnumerable<CodeToken> initial;

  [DebuggerNonUserCode]
  internal CapturedPositionTokensFunc(IEnumerable<CodeToken> initial)
  {
    this.initial = initial;
  }

  public override IEnumerable<CodeToken> Invoke(NodePath ctx, ImmutableArray<Position> p)
  {
    return initial;
  }
}

/// <summary>
/// A one-argument closure, so it derives from FSharpFunc directly rather than from an
/// OptimizedClosures variant; it returns initial for any path.
/// </summary>
[Serializable]
internal sealed class NodePathTokensFunc : FSharpFunc<NodePath, IEnumerable<CodeToken>>
{
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  public IEnumerable<CodeToken> initial;

  [DebuggerNonUserCode]
  internal NodePathTokensFunc(IEnumerable<CodeToken> initial)
  {
    this.initial = initial;
  }

  public override IEnumerable<CodeToken> Invoke(NodePath ctx)
  {
    return initial;
  }
}

/// <summary>
/// Joins two folded declarations, each a declaration paired with its scope, first before second; it
/// takes no position argument.
/// </summary>
[Serializable]
internal sealed class DeclarationConcatFold : OptimizedClosures.FSharpFunc<NodePath, Folded<Tuple<VariableDeclaration, VariableScope>, IEnumerable<CodeToken>>, Folded<Tuple<VariableDeclaration, VariableScope>, IEnumerable<CodeToken>>, IEnumerable<CodeToken>>
{
  [DebuggerNonUserCode]
  internal DeclarationConcatFold()
  { }

  public override IEnumerable<CodeToken> Invoke(NodePath ctx, Folded<Tuple<VariableDeclaration, VariableScope>, IEnumerable<CodeToken>> d1acc, Folded<Tuple<VariableDeclaration, VariableScope>, IEnumerable<CodeToken>> d2acc)
  {
    // Only the Result of each Folded is used; the declaration and the scope inside the tuple are
    // not inspected.
    return SeqModule.Append(d1acc.Result, d2acc.Result);
  }

  internal static readonly DeclarationConcatFold Instance = new DeclarationConcatFold();
}

/// <summary>
/// Takes five arguments and returns a function still waiting for the positions, so an annotated
/// declaration is folded in two steps.
/// </summary>
[Serializable]
internal sealed class AnnotationsFoldFactory : OptimizedClosures.FSharpFunc<NodePath, Folded<FSharpList<Annotation>, IEnumerable<CodeToken>>, Identifier, Folded<TypeDefinition, IEnumerable<CodeToken>>, VariableScope, FSharpFunc<ImmutableArray<Position>, IEnumerable<CodeToken>>>
{
  [DebuggerNonUserCode]
  internal AnnotationsFoldFactory()
  { }

  [DebuggerNonUserCode]
  public override FSharpFunc<ImmutableArray<Position>, IEnumerable<CodeToken>> Invoke(NodePath ctx, Folded<FSharpList<Annotation>, IEnumerable<CodeToken>> annosacc, Identifier id, Folded<TypeDefinition, IEnumerable<CodeToken>> tacc, VariableScope scope)
  {
    // Captures every argument in an AnnotationsPartialFunc; no tokens are produced until that
    // function is invoked with positions.
    return new AnnotationsPartialFunc(this, ctx, annosacc, id, tacc, scope);
  }

  internal static readonly AnnotationsFoldFactory Instance = new AnnotationsFoldFactory();
}

/// <summary>
/// The partially applied result of AnnotationsFoldFactory, holding the factory and the five earlier
/// arguments.
/// </summary>
[Serializable]
internal sealed class AnnotationsPartialFunc : FSharpFunc<ImmutableArray<Position>, IEnumerable<CodeToken>>
{
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  public AnnotationsFoldFactory Factory;

  public NodePath ctx;

  public Folded<FSharpList<Annotation>, IEnumerable<CodeToken>> annosacc;

  public Identifier id;

  public Folded<TypeDefinition, IEnumerable<CodeToken>> tacc;

  public VariableScope scope;

  [DebuggerNonUserCode]
  internal AnnotationsPartialFunc(AnnotationsFoldFactory factory, NodePath ctx, Folded<FSharpList<Annotation>, IEnumerable<CodeToken>> annosacc, Identifier id, Folded<TypeDefinition, IEnumerable<CodeToken>> tacc, VariableScope scope)
  {
    Factory = factory;
    this.ctx = ctx;
    this.annosacc = annosacc;
    this.id = id;
    this.tacc = tacc;
    this.scope = scope;
  }

  /// <summary>
  /// Emits the annotation tokens followed by the type tokens. ctx, id, scope and the positions are
  /// stored but not read, so the identifier adds no tokens here.
  /// </summary>
  public override IEnumerable<CodeToken> Invoke(ImmutableArray<Position> p)
  {
    return SeqModule.Append(annosacc.Result, tacc.Result);
  }
}

/// <summary>
/// Folds a declaration that may carry an access modifier by returning only the declaration's
/// tokens.
/// </summary>
[Serializable]
internal sealed class AccessModifierSelectFold : OptimizedClosures.FSharpFunc<NodePath, FSharpOption<VariableAccessModifier>, Folded<VariableDeclaration, IEnumerable<CodeToken>>, ImmutableArray<Position>, IEnumerable<CodeToken>>
{
  [DebuggerNonUserCode]
  internal AccessModifierSelectFold()
  { }

  public override IEnumerable<CodeToken> Invoke(NodePath ctx, FSharpOption<VariableAccessModifier> vam, Folded<VariableDeclaration, IEnumerable<CodeToken>> vacc, ImmutableArray<Position> p)
  {
    // The result is the same whether vam is None or Some, since the modifier itself yields no
    // tokens.
    return vacc.Result;
  }

  internal static readonly AccessModifierSelectFold Instance = new AccessModifierSelectFold();
}

/// <summary>
/// Folds a declaration group followed by the remaining groups, like a cons cell: head tokens first,
/// then the tokens already folded for the tail list.
/// </summary>
[Serializable]
internal sealed class DeclarationsConcatFold : OptimizedClosures.FSharpFunc<NodePath, Folded<VariableDeclarations, IEnumerable<CodeToken>>, Folded<FSharpList<VariableDeclarations>, IEnumerable<CodeToken>>, IEnumerable<CodeToken>>
{
  [DebuggerNonUserCode]
  internal DeclarationsConcatFold()
  { }

  public override IEnumerable<CodeToken> Invoke(NodePath ctx, Folded<VariableDeclarations, IEnumerable<CodeToken>> vdsacc, Folded<FSharpList<VariableDeclarations>, IEnumerable<CodeToken>> vdssacc)
  {
    // For a head yielding [h] and a tail yielding [r1, r2], the output is [h, r1, r2].
    return SeqModule.Append(vdsacc.Result, vdssacc.Result);
  }

  internal static readonly DeclarationsConcatFold Instance = new DeclarationsConcatFold();
}

/// <summary>
/// A one-argument leaf that returns its captured sequence for any path, like NodePathTokensFunc.
/// </summary>
[Serializable]
internal sealed class CapturedNodeTokensFunc : FSharpFunc<NodePath, IEnumerable<CodeToken>>
{
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  public IEnumerable<CodeToken> initial;

  [DebuggerNonUserCode]
  internal CapturedNodeTokensFunc(IEnumerable<CodeToken> initial)
  {
    this.initial = initial;
  }

  public override IEnumerable<CodeToken> Invoke(NodePath ctx)
  {
    return initial;
  }
}

/// <summary>
/// Joins two folded parameter declarations in order, first then second.
/// </summary>
[Serializable]
internal sealed class ParameterConcatFold : OptimizedClosures.FSharpFunc<NodePath, Folded<ParameterDeclaration, IEnumerable<CodeToken>>, Folded<ParameterDeclaration, IEnumerable<CodeToken>>, ImmutableArray<Position>, IEnumerable<CodeToken>>
{
  [DebuggerNonUserCode]
  internal ParameterConcatFold()
  { }

  public override IEnumerable<CodeToken> Invoke(NodePath ctx, Folded<ParameterDeclaration, IEnumerable<CodeToken>> d1acc, Folded<ParameterDeclaration, IEnumerable<CodeToken>> d2acc, ImmutableArray<Position> p)
  {
    return SeqModule.Append(d1acc.Result, d2acc.Result);
  }

  internal static readonly ParameterConcatFold Instance = new ParameterConcatFold();
}

/// <summary>
/// Folds a parameter to the tokens of its type alone.
/// </summary>
[Serializable]
internal sealed class ParameterTypeSelectFold : OptimizedClosures.FSharpFunc<NodePath, ParameterEvaluation, Identifier, Folded<TypeDefinition, IEnumerable<CodeToken>>, ImmutableArray<Position>, IEnumerable<CodeToken>>
{
  [DebuggerNonUserCode]
  internal ParameterTypeSelectFold()
  { }

  public override IEnumerable<CodeToken> Invoke(NodePath ctx, ParameterEvaluation pe, Identifier id, Folded<TypeDefinition, IEnumerable<CodeToken>> tacc, ImmutableArray<Position> p)
  {
    // The evaluation mode pe and the identifier id are dropped, so only type tokens come from a
    // parameter.
    return tacc.Result;
  }

  internal static readonly ParameterTypeSelectFold Instance = new ParameterTypeSelectFold();
}

[Serializable]
internal sealed partial class OptionalStatementFold : OptimizedClosures.FSharpFunc<NodePath, FSharpOption<Folded<VariableDeclarations, IEnumerable<CodeToken>>>, Folded<Statement, IEnumerable<CodeToken>>, ImmutableArray<Position>, IEnumerable<CodeToken>>
{
  /// <summary>
  /// The captured sequence kept by this fold; the constructor below only stores it.
  /// </summary>
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  public IEnumerable<CodeToken> initial;

  [DebuggerNonUserCode]
  internal OptionalStatementFold(IEnumerable<CodeToken> initial)
  {
    this.initial = initial;
  }
}
}
}
