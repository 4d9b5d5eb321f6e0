/*
 * Supplies the callback objects that a fold over expression, statement, identifier and declaration
 * nodes uses to build sequences of name-resolution results. Each class is a curried F# function
 * value. The OptimizedClosures bases let F# callers pass several arguments to one Invoke call
 * instead of applying them one at a time. Leaf callbacks ignore every argument and return the
 * sequence given to their constructor. Composite callbacks take the Folded values of child nodes
 * and return either one child's Result or the children's Results joined with SeqModule.Append in
 * parameter order. Each stateless composite exposes one static instance for reuse across folds.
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

namespace Vallavan.Prism.Reporting;

public static partial class NameResolutionReport
{
  /// <summary>
  /// Handles a node with one expression child and a position list: the child's accumulated results
  /// become the node's results, so this level adds nothing of its own.
  /// </summary>
  [Serializable]
  internal sealed class ExpressionOperandResolver : OptimizedClosures
    .FSharpFunc<NodePath, Folded<Expression, IEnumerable<NameResolutionResult>>, ImmutableArray<Position>, IEnumerable<NameResolutionResult>>
  {
    [DebuggerNonUserCode]
    internal ExpressionOperandResolver()
    {
    }

    /// <summary>
    /// The NodePath and positions are accepted only to fit the fold's callback shape; neither
    /// affects the output.
    /// </summary>
    public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Folded<Expression, IEnumerable<NameResolutionResult>> eacc, ImmutableArray<Position> p) => eacc.Result;

    /// <summary>
    /// One shared instance is enough because the class has no fields, so every caller gets
    /// identical behaviour.
    /// </summary>
    internal static readonly ExpressionOperandResolver ExpressionResultSelectorInstance = new();
  }

  /// <summary>
  /// Leaf callback for a node that carries only positions; its output is whatever sequence it was
  /// built with.
  /// </summary>
  [Serializable]
  internal sealed class PositionOnlyResolver : OptimizedClosures
    .FSharpFunc<NodePath, ImmutableArray<Position>, IEnumerable<NameResolutionResult>>
  {
    /// <summary>
    /// Returned unchanged by every Invoke; as a public mutable field, reassigning it after
    /// construction changes what later calls return.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public IEnumerable<NameResolutionResult> initial;

    [DebuggerNonUserCode]
    internal PositionOnlyResolver(IEnumerable<NameResolutionResult> initial)
    {
      // The reference is stored as given, so a lazy sequence here is enumerated again each time a
      // consumer walks a result that includes it.
      this.initial = initial;
    }

    /// <summary>
    /// Returns initial for any node path and any position list, an empty ImmutableArray included; a
    /// null initial comes back as null.
    /// </summary>
    public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, ImmutableArray<Position> p) => initial;
  }

  /// <summary>
  /// Statement counterpart of ExpressionOperandResolver: a node wrapping one statement yields
  /// exactly that statement's folded results.
  /// </summary>
  [Serializable]
  internal sealed class ExpressionStatementResolver : OptimizedClosures
    .FSharpFunc<NodePath, Folded<Statement, IEnumerable<NameResolutionResult>>, ImmutableArray<Position>, IEnumerable<NameResolutionResult>>
  {
    [DebuggerNonUserCode]
    internal ExpressionStatementResolver()
    {
    }

    /// <summary>
    /// Context and positions are ignored; only the Result carried by the folded statement matters.
    /// </summary>
    public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Folded<Statement, IEnumerable<NameResolutionResult>> sacc, ImmutableArray<Position> p) => sacc.Result;

    /// <summary>
    /// Shared, field-free instance reused wherever the fold needs this statement callback.
    /// </summary>
    internal static readonly ExpressionStatementResolver StatementResultSelectorInstance = new();
  }

  /// <summary>
  /// Takes only a NodePath, so it derives from the plain one-argument FSharpFunc rather than an
  /// OptimizedClosures base.
  /// </summary>
  [Serializable]
  internal sealed class ExpressionCodeResolver : FSharpFunc<NodePath, IEnumerable<NameResolutionResult>>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public IEnumerable<NameResolutionResult> initial;

    [DebuggerNonUserCode]
    internal ExpressionCodeResolver(IEnumerable<NameResolutionResult> initial)
    {
      this.initial = initial;
    }

    /// <summary>
    /// Every node path maps to the same stored sequence; no lookup by path takes place.
    /// </summary>
    public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx) => initial;
  }

  /// <summary>
  /// Combines a leading identifier with the folded results of an identifier list.
  /// </summary>
  [Serializable]
  internal sealed class IdentifierPathResolver : OptimizedClosures
    .FSharpFunc<NodePath, Folded<Identifier, IEnumerable<NameResolutionResult>>, Folded<FSharpList<Identifier>, IEnumerable<NameResolutionResult>>, IEnumerable<NameResolutionResult>>
  {
    [DebuggerNonUserCode]
    internal IdentifierPathResolver()
    {
    }

    /// <summary>
    /// The first identifier's results come before the list's results. Seq append is lazy, so
    /// neither input is enumerated here. Example: head yields [a] and the list yields [b, c], so
    /// the walked result is [a, b, c].
    /// </summary>
    public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Folded<Identifier, IEnumerable<NameResolutionResult>> id1acc, Folded<FSharpList<Identifier>, IEnumerable<NameResolutionResult>> id2acc) =>
      SeqModule.Append<NameResolutionResult>(id1acc.Result, id2acc.Result);

    /// <summary>
    /// Stateless, so one instance serves every use of this callback.
    /// </summary>
    internal static readonly IdentifierPathResolver IdentifierPathAppenderInstance = new();
  }

  /// <summary>
  /// Combines two expression children of one node.
  /// </summary>
  [Serializable]
  internal sealed class MemberAccessResolver : OptimizedClosures
    .FSharpFunc<NodePath, Folded<Expression, IEnumerable<NameResolutionResult>>, Folded<Expression, IEnumerable<NameResolutionResult>>, ImmutableArray<Position>, IEnumerable<NameResolutionResult>>
  {
    [DebuggerNonUserCode]
    internal MemberAccessResolver()
    {
    }

    /// <summary>
    /// Left child's results precede the right child's; with e1 yielding [] and e2 yielding [x], the
    /// result is [x], so empty children simply vanish.
    /// </summary>
    public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Folded<Expression, IEnumerable<NameResolutionResult>> e1acc, Folded<Expression, IEnumerable<NameResolutionResult>> e2acc, ImmutableArray<Position> p) =>
      SeqModule.Append<NameResolutionResult>(e1acc.Result, e2acc.Result);

    /// <summary>
    /// Shared instance; the class holds no state.
    /// </summary>
    internal static readonly MemberAccessResolver ExpressionPairAppenderInstance = new();
  }

  /// <summary>
  /// Leaf callback for a bare Identifier node.
  /// </summary>
  [Serializable]
  internal sealed class IdentifierResolver : OptimizedClosures
    .FSharpFunc<NodePath, Identifier, IEnumerable<NameResolutionResult>>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public IEnumerable<NameResolutionResult> initial;

    [DebuggerNonUserCode]
    internal IdentifierResolver(IEnumerable<NameResolutionResult> initial)
    {
      this.initial = initial;
    }

    /// <summary>
    /// The identifier value itself is not inspected, so any identifier yields the same stored
    /// sequence.
    /// </summary>
    public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Identifier id) => initial;
  }

  /// <summary>
  /// Combines an identifier with a folded QualifiedName.
  /// </summary>
  [Serializable]
  internal sealed class QualifiedNameResolver : OptimizedClosures
    .FSharpFunc<NodePath, Folded<Identifier, IEnumerable<NameResolutionResult>>, Folded<QualifiedName, IEnumerable<NameResolutionResult>>, IEnumerable<NameResolutionResult>>
  {
    [DebuggerNonUserCode]
    internal QualifiedNameResolver()
    {
    }

    /// <summary>
    /// The identifier's results come first, then those of the qualified name, which already hold
    /// whatever its own fold produced.
    /// </summary>
    public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Folded<Identifier, IEnumerable<NameResolutionResult>> id1acc, Folded<QualifiedName, IEnumerable<NameResolutionResult>> id2acc) =>
      SeqModule.Append<NameResolutionResult>(id1acc.Result, id2acc.Result);

    /// <summary>
    /// Single reusable instance of this field-free combiner.
    /// </summary>
    internal static readonly QualifiedNameResolver IdentifierQualifiedNameAppenderInstance = new();
  }

  /// <summary>
  /// Leaf callback for a string-valued node with positions.
  /// </summary>
  [Serializable]
  internal sealed class StringLiteralResolver : OptimizedClosures
    .FSharpFunc<NodePath, string, ImmutableArray<Position>, IEnumerable<NameResolutionResult>>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public IEnumerable<NameResolutionResult> initial;

    [DebuggerNonUserCode]
    internal StringLiteralResolver(IEnumerable<NameResolutionResult> initial)
    {
      this.initial = initial;
    }

    /// <summary>
    /// The string n is ignored, so an empty string, a null string and any other text all produce
    /// the stored sequence.
    /// </summary>
    public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, string n, ImmutableArray<Position> p) => initial;
  }

  /// <summary>
  /// Behaves exactly like ExpressionOperandResolver; it is a separate class so this callback slot
  /// has its own object.
  /// </summary>
  [Serializable]
  internal sealed class ParenthesizedResolver : OptimizedClosures
    .FSharpFunc<NodePath, Folded<Expression, IEnumerable<NameResolutionResult>>, ImmutableArray<Position>, IEnumerable<NameResolutionResult>>
  {
    [DebuggerNonUserCode]
    internal ParenthesizedResolver()
    {
    }

    /// <summary>
    /// Passes the inner expression's results through unchanged; the wrapping node adds none.
    /// </summary>
    public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Folded<Expression, IEnumerable<NameResolutionResult>> eacc, ImmutableArray<Position> p) => eacc.Result;

    /// <summary>
    /// Shared instance for the passthrough.
    /// </summary>
    internal static readonly ParenthesizedResolver ExpressionResultPassthroughInstance = new();
  }

  /// <summary>
  /// Handles a node pairing an identifier with an expression.
  /// </summary>
  [Serializable]
  internal sealed class IdentifierExpressionResolver : OptimizedClosures
    .FSharpFunc<NodePath, Identifier, Folded<Expression, IEnumerable<NameResolutionResult>>, ImmutableArray<Position>, IEnumerable<NameResolutionResult>>
  {
    [DebuggerNonUserCode]
    internal IdentifierExpressionResolver()
    {
    }

    /// <summary>
    /// Only the expression's folded results are kept; the identifier argument contributes nothing
    /// at this level.
    /// </summary>
    public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Identifier id, Folded<Expression, IEnumerable<NameResolutionResult>> eacc, ImmutableArray<Position> p) => eacc.Result;

    /// <summary>
    /// Reusable because the class holds no fields.
    /// </summary>
    internal static readonly IdentifierExpressionResolver IdentifierExpressionResultSelectorInstance = new();
  }

  /// <summary>
  /// Leaf callback for a string-valued node; its body matches StringLiteralResolver.
  /// </summary>
  [Serializable]
  internal sealed class StringNameResolver : OptimizedClosures
    .FSharpFunc<NodePath, string, ImmutableArray<Position>, IEnumerable<NameResolutionResult>>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public IEnumerable<NameResolutionResult> initial;

    [DebuggerNonUserCode]
    internal StringNameResolver(IEnumerable<NameResolutionResult> initial)
    {
      this.initial = initial;
    }

    /// <summary>
    /// The string d and the positions are discarded.
    /// </summary>
    public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, string d, ImmutableArray<Position> p) => initial;
  }

  /// <summary>
  /// Another string leaf with the same behaviour as StringNameResolver, kept as its own class for a
  /// separate callback slot.
  /// </summary>
  [Serializable]
  internal sealed class StringLookupResolver : OptimizedClosures
    .FSharpFunc<NodePath, string, ImmutableArray<Position>, IEnumerable<NameResolutionResult>>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public IEnumerable<NameResolutionResult> initial;

    [DebuggerNonUserCode]
    internal StringLookupResolver(IEnumerable<NameResolutionResult> initial)
    {
      this.initial = initial;
    }

    /// <summary>
    /// Returns initial whatever text arrives.
    /// </summary>
    public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, string d, ImmutableArray<Position> p) => initial;
  }

  /// <summary>
  /// Leaf callback taking only positions, with the same behaviour as PositionOnlyResolver.
  /// </summary>
  [Serializable]
  internal sealed class ErrorPositionResolver : OptimizedClosures
    .FSharpFunc<NodePath, ImmutableArray<Position>, IEnumerable<NameResolutionResult>>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public IEnumerable<NameResolutionResult> initial;

    [DebuggerNonUserCode]
    internal ErrorPositionResolver(IEnumerable<NameResolutionResult> initial)
    {
      this.initial = initial;
    }

    /// <summary>
    /// Position list is ignored, so an empty list and a long list give the same output.
    /// </summary>
    public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, ImmutableArray<Position> p) => initial;
  }

  /// <summary>
  /// Leaf callback for an integer-valued node.
  /// </summary>
  [Serializable]
  internal sealed class IntegerResolver : OptimizedClosures
    .FSharpFunc<NodePath, int, ImmutableArray<Position>, IEnumerable<NameResolutionResult>>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public IEnumerable<NameResolutionResult> initial;

    [DebuggerNonUserCode]
    internal IntegerResolver(IEnumerable<NameResolutionResult> initial)
    {
      this.initial = initial;
    }

    /// <summary>
    /// n is not read, so zero, negative values and int.MaxValue all yield initial.
    /// </summary>
    public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, int n, ImmutableArray<Position> p) => initial;
  }

  /// <summary>
  /// Handles a unary node: an operator applied to one folded expression.
  /// </summary>
  [Serializable]
  internal sealed class UnaryExpressionResolver : OptimizedClosures
    .FSharpFunc<NodePath, UnaryOperator, Folded<Expression, IEnumerable<NameResolutionResult>>, ImmutableArray<Position>, IEnumerable<NameResolutionResult>>
  {
    [DebuggerNonUserCode]
    internal UnaryExpressionResolver()
    {
    }

    /// <summary>
    /// The operator is ignored; the operand's results pass through as they are.
    /// </summary>
    public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, UnaryOperator op, Folded<Expression, IEnumerable<NameResolutionResult>> eacc, ImmutableArray<Position> p) => eacc.Result;

    /// <summary>
    /// Shared stateless instance.
    /// </summary>
    internal static readonly UnaryExpressionResolver UnaryOperatorResultSelectorInstance = new();
  }

  /// <summary>
  /// Handles a binary node with an operator between two folded expressions.
  /// </summary>
  [Serializable]
  internal sealed class BinaryExpressionResolver : OptimizedClosures
    .FSharpFunc<NodePath, Folded<Expression, IEnumerable<NameResolutionResult>>, BinaryOperator, Folded<Expression, IEnumerable<NameResolutionResult>>, ImmutableArray<Position>, IEnumerable<NameResolutionResult>>
  {
    [DebuggerNonUserCode]
    internal BinaryExpressionResolver()
    {
    }

    /// <summary>
    /// The operator plays no part. Left results come before right results: [p] and [q, r] give [p,
    /// q, r].
    /// </summary>
    public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Folded<Expression, IEnumerable<NameResolutionResult>> e1acc, BinaryOperator op, Folded<Expression, IEnumerable<NameResolutionResult>> e2acc, ImmutableArray<Position> p) =>
      SeqModule.Append<NameResolutionResult>(e1acc.Result, e2acc.Result);

    /// <summary>
    /// One instance reused for every binary node.
    /// </summary>
    internal static readonly BinaryExpressionResolver BinaryExpressionAppenderInstance = new();
  }

  /// <summary>
  /// Handles a three-way node with condition, true branch and false branch.
  /// </summary>
  [Serializable]
  internal sealed class TernaryExpressionResolver : OptimizedClosures
    .FSharpFunc<NodePath, Folded<Expression, IEnumerable<NameResolutionResult>>, Folded<Expression, IEnumerable<NameResolutionResult>>, Folded<Expression, IEnumerable<NameResolutionResult>>, ImmutableArray<Position>, IEnumerable<NameResolutionResult>>
  {
    [DebuggerNonUserCode]
    internal TernaryExpressionResolver()
    {
    }

    /// <summary>
    /// The nested appends produce condition, then ifTrue, then ifFalse. Every branch contributes no
    /// matter which one would run: [c], [] and [f] give [c, f].
    /// </summary>
    public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Folded<Expression, IEnumerable<NameResolutionResult>> condition, Folded<Expression, IEnumerable<NameResolutionResult>> ifTrue, Folded<Expression, IEnumerable<NameResolutionResult>> ifFalse, ImmutableArray<Position> p) =>
      SeqModule.Append<NameResolutionResult>(SeqModule.Append<NameResolutionResult>(condition.Result, ifTrue.Result), ifFalse.Result);

    /// <summary>
    /// Shared field-free instance.
    /// </summary>
    internal static readonly TernaryExpressionResolver ConditionalExpressionAppenderInstance = new();
  }

  /// <summary>
  /// Two-expression combiner with the same behaviour as MemberAccessResolver.
  /// </summary>
  [Serializable]
  internal sealed class ComparisonResolver : OptimizedClosures
    .FSharpFunc<NodePath, Folded<Expression, IEnumerable<NameResolutionResult>>, Folded<Expression, IEnumerable<NameResolutionResult>>, ImmutableArray<Position>, IEnumerable<NameResolutionResult>>
  {
    [DebuggerNonUserCode]
    internal ComparisonResolver()
    {
    }

    /// <summary>
    /// Order is e1 then e2; positions are ignored.
    /// </summary>
    public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Folded<Expression, IEnumerable<NameResolutionResult>> e1acc, Folded<Expression, IEnumerable<NameResolutionResult>> e2acc, ImmutableArray<Position> p) =>
      SeqModule.Append<NameResolutionResult>(e1acc.Result, e2acc.Result);

    /// <summary>
    /// Reusable single instance.
    /// </summary>
    internal static readonly ComparisonResolver ExpressionSequenceAppenderInstance = new();
  }

  /// <summary>
  /// Another two-expression combiner with identical behaviour, given its own class and instance.
  /// </summary>
  [Serializable]
  internal sealed class PairExpressionResolver : OptimizedClosures
    .FSharpFunc<NodePath, Folded<Expression, IEnumerable<NameResolutionResult>>, Folded<Expression, IEnumerable<NameResolutionResult>>, ImmutableArray<Position>, IEnumerable<NameResolutionResult>>
  {
    [DebuggerNonUserCode]
    internal PairExpressionResolver()
    {
    }

    /// <summary>
    /// Concatenates the left results, then the right, lazily.
    /// </summary>
    public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Folded<Expression, IEnumerable<NameResolutionResult>> e1acc, Folded<Expression, IEnumerable<NameResolutionResult>> e2acc, ImmutableArray<Position> p) =>
      SeqModule.Append<NameResolutionResult>(e1acc.Result, e2acc.Result);

    /// <summary>
    /// Shared instance of this stateless combiner.
    /// </summary>
    internal static readonly PairExpressionResolver ExpressionPairConcatenatorInstance = new();
  }

  /// <summary>
  /// String leaf callback; the argument s does not influence the result.
  /// </summary>
  [Serializable]
  internal sealed class StringOperandResolver : OptimizedClosures
    .FSharpFunc<NodePath, string, ImmutableArray<Position>, IEnumerable<NameResolutionResult>>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public IEnumerable<NameResolutionResult> initial;

    [DebuggerNonUserCode]
    internal StringOperandResolver(IEnumerable<NameResolutionResult> initial)
    {
      this.initial = initial;
    }

    /// <summary>
    /// Returns the stored sequence for every input.
    /// </summary>
    public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, string s, ImmutableArray<Position> p) => initial;
  }

  /// <summary>
  /// String leaf callback with the same behaviour as StringOperandResolver.
  /// </summary>
  [Serializable]
  internal sealed class StringValueResolver : OptimizedClosures
    .FSharpFunc<NodePath, string, ImmutableArray<Position>, IEnumerable<NameResolutionResult>>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public IEnumerable<NameResolutionResult> initial;

    [DebuggerNonUserCode]
    internal StringValueResolver(IEnumerable<NameResolutionResult> initial)
    {
      this.initial = initial;
    }

    /// <summary>
    /// s and the positions are ignored.
    /// </summary>
    public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, string s, ImmutableArray<Position> p) => initial;
  }

  /// <summary>
  /// String leaf callback identical in behaviour to the two above.
  /// </summary>
  [Serializable]
  internal sealed class StringSearchResolver : OptimizedClosures
    .FSharpFunc<NodePath, string, ImmutableArray<Position>, IEnumerable<NameResolutionResult>>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public IEnumerable<NameResolutionResult> initial;

    [DebuggerNonUserCode]
    internal StringSearchResolver(IEnumerable<NameResolutionResult> initial)
    {
      this.initial = initial;
    }

    /// <summary>
    /// Output is always initial.
    /// </summary>
    public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, string s, ImmutableArray<Position> p) => initial;
  }

  /// <summary>
  /// Position-only leaf callback matching PositionOnlyResolver and ErrorPositionResolver.
  /// </summary>
  [Serializable]
  internal sealed class OperandPositionResolver : OptimizedClosures
    .FSharpFunc<NodePath, ImmutableArray<Position>, IEnumerable<NameResolutionResult>>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public IEnumerable<NameResolutionResult> initial;

    [DebuggerNonUserCode]
    internal OperandPositionResolver(IEnumerable<NameResolutionResult> initial)
    {
      this.initial = initial;
    }

    /// <summary>
    /// Any position list yields initial.
    /// </summary>
    public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, ImmutableArray<Position> p) => initial;
  }

  /// <summary>
  /// One-argument leaf callback built on the plain FSharpFunc base, like ExpressionCodeResolver.
  /// </summary>
  [Serializable]
  internal sealed class CodeUnitResolver : FSharpFunc<NodePath, IEnumerable<NameResolutionResult>>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public IEnumerable<NameResolutionResult> initial;

    [DebuggerNonUserCode]
    internal CodeUnitResolver(IEnumerable<NameResolutionResult> initial)
    {
      this.initial = initial;
    }

    /// <summary>
    /// The node path is ignored.
    /// </summary>
    public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx) => initial;
  }

  /// <summary>
  /// Combines two folded pairs, each made of a VariableDeclaration and a VariableScope.
  /// </summary>
  [Serializable]
  internal sealed class VariableDeclarationResolver : OptimizedClosures
    .FSharpFunc<NodePath, Folded<Tuple<VariableDeclaration, VariableScope>, IEnumerable<NameResolutionResult>>, Folded<Tuple<VariableDeclaration, VariableScope>, IEnumerable<NameResolutionResult>>, IEnumerable<NameResolutionResult>>
  {
    [DebuggerNonUserCode]
    internal VariableDeclarationResolver()
    {
    }

    /// <summary>
    /// Neither declaration nor scope is inspected here; the first pair's results precede the
    /// second's, so [d] and [e] give [d, e].
    /// </summary>
    public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Folded<Tuple<VariableDeclaration, VariableScope>, IEnumerable<NameResolutionResult>> d1acc, Folded<Tuple<VariableDeclaration, VariableScope>, IEnumerable<NameResolutionResult>> d2acc) =>
      SeqModule.Append<NameResolutionResult>(d1acc.Result, d2acc.Result);

    /// <summary>
    /// One shared instance, since the combiner keeps no state.
    /// </summary>
    internal static readonly VariableDeclarationResolver VariableDeclarationAppenderInstance = new();
  }
}
