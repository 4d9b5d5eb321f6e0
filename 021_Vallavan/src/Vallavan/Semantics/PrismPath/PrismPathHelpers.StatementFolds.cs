/*
 * Closure objects for a fold over syntax trees that searches for a NodePath. Each Invoke receives
 * the current context path, the already-folded results of the node's children as Folded values,
 * and usually the node's positions. It returns a value option. Combiner classes return the first
 * child result whose IsSome is true, testing children in argument order, so an earlier child's
 * match takes precedence over a later one. Leaf classes ignore their arguments and return the
 * initial value they were constructed with. Stateless combiners are shared through one static
 * instance each, while leaf classes carry their own captured value.
 */
using System;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;
using Vallavan.Folder;

namespace Vallavan.Semantics.PrismPath;

public static partial class PrismPathHelpers
{
    internal sealed partial class FirstOfExpressionsAndStatement : OptimizedClosures.FSharpFunc<NodePath, Folded<Expression, FSharpValueOption<NodePath>>, Folded<Expression, FSharpValueOption<NodePath>>, Folded<Statement, FSharpValueOption<NodePath>>, ImmutableArray<Position>, FSharpValueOption<NodePath>>
    {
      /// <summary>
      /// Returns the first Some among the first expression, the second expression and the
      /// statement, in that order; ctx and p are not read. For example, with e1 None, e2 Some(p2)
      /// and the statement Some(p3), the result is p2.
      /// </summary>
      public override FSharpValueOption<NodePath> Invoke(NodePath ctx, Folded<Expression, FSharpValueOption<NodePath>> e1acc, Folded<Expression, FSharpValueOption<NodePath>> e2acc, Folded<Statement, FSharpValueOption<NodePath>> sacc, ImmutableArray<Position> p)
      {
        var a = e1acc.Result;
        var b = e2acc.Result;
        // Precedence between the two expressions is resolved first, so the statement result is
        // only consulted when both expressions give None.
        var value = ((a).IsSome
          ? a
          : b);
        var c = sacc.Result;
        // When all three children are None, the statement's None is returned, so the combined
        // result is None rather than a default path.
        return ((value).IsSome
          ? value
          : c);
      }

      /// <summary>
      /// The class holds no state, so this one instance can serve every call.
      /// </summary>
      internal static readonly FirstOfExpressionsAndStatement Instance = new PrismPathHelpers.FirstOfExpressionsAndStatement();
    }

    /// <summary>
    /// Combines one expression child and one statement child; the expression's match wins, and the
    /// statement result is returned unchanged, including None, when the expression found nothing.
    /// </summary>
    [System.Serializable]
    internal sealed class ExpressionBeforeStatement : OptimizedClosures.FSharpFunc<NodePath, Folded<Expression, FSharpValueOption<NodePath>>, Folded<Statement, FSharpValueOption<NodePath>>, ImmutableArray<Position>, FSharpValueOption<NodePath>>
    {
      public override FSharpValueOption<NodePath> Invoke(NodePath ctx, Folded<Expression, FSharpValueOption<NodePath>> eacc, Folded<Statement, FSharpValueOption<NodePath>> sacc, ImmutableArray<Position> p)
      {
        var a = eacc.Result;
        var b = sacc.Result;
        return ((a).IsSome
          ? a
          : b);
      }

      /// <summary>
      /// Single stateless instance shared across all uses.
      /// </summary>
      internal static readonly ExpressionBeforeStatement Instance = new PrismPathHelpers.ExpressionBeforeStatement();
    }

    /// <summary>
    /// Leaf case that has only a context and positions; it contributes the seed value and nothing
    /// derived from the node itself.
    /// </summary>
    [System.Serializable]
    internal sealed class PositionedInitialResultLeaf : OptimizedClosures.FSharpFunc<NodePath, ImmutableArray<Position>, FSharpValueOption<NodePath>>
    {
      /// <summary>
      /// The captured value is stored once here and becomes the result of every Invoke on this
      /// object.
      /// </summary>
      internal PositionedInitialResultLeaf(FSharpValueOption<NodePath> initial) =>
        this.initial = initial;
      /// <summary>
      /// Invoke reads this public field at call time, so a later assignment changes what subsequent
      /// calls return.
      /// </summary>
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpValueOption<NodePath> initial;
      /// <summary>
      /// Both ctx and the positions are ignored.
      /// </summary>
      public override FSharpValueOption<NodePath> Invoke(NodePath ctx, ImmutableArray<Position> p)
      {
        return initial;
      }
    }

    /// <summary>
    /// Node with exactly one expression child: its folded result is passed up unchanged, whether
    /// Some or None.
    /// </summary>
    [System.Serializable]
    internal sealed class kf : OptimizedClosures.FSharpFunc<NodePath, Folded<Expression, FSharpValueOption<NodePath>>, ImmutableArray<Position>, FSharpValueOption<NodePath>>
    {
      public override FSharpValueOption<NodePath> Invoke(NodePath ctx, Folded<Expression, FSharpValueOption<NodePath>> eacc, ImmutableArray<Position> p)
      {
        return eacc.Result;
      }

      /// <summary>
      /// Shared stateless instance.
      /// </summary>
      internal static readonly kf cpd = new PrismPathHelpers.kf();
    }

    /// <summary>
    /// Same shape and behaviour as PositionedInitialResultLeaf: a context-and-positions leaf that
    /// yields the captured value.
    /// </summary>
    [System.Serializable]
    internal sealed class kg : OptimizedClosures.FSharpFunc<NodePath, ImmutableArray<Position>, FSharpValueOption<NodePath>>
    {
      internal kg(FSharpValueOption<NodePath> initial) =>
        this.initial = initial;
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpValueOption<NodePath> initial;
      public override FSharpValueOption<NodePath> Invoke(NodePath ctx, ImmutableArray<Position> p)
      {
        return initial;
      }
    }

    /// <summary>
    /// Node with a single statement child: the statement's folded result is passed up as is.
    /// </summary>
    [System.Serializable]
    internal sealed class StatementResultPassThrough : OptimizedClosures.FSharpFunc<NodePath, Folded<Statement, FSharpValueOption<NodePath>>, ImmutableArray<Position>, FSharpValueOption<NodePath>>
    {
      public override FSharpValueOption<NodePath> Invoke(NodePath ctx, Folded<Statement, FSharpValueOption<NodePath>> sacc, ImmutableArray<Position> p)
      {
        return sacc.Result;
      }

      /// <summary>
      /// Shared stateless instance.
      /// </summary>
      internal static readonly StatementResultPassThrough Instance = new PrismPathHelpers.StatementResultPassThrough();
    }

    /// <summary>
    /// Derives from the plain single-argument FSharpFunc because this leaf takes only the context;
    /// it still returns the captured value regardless of ctx.
    /// </summary>
    [System.Serializable]
    internal sealed class ki : FSharpFunc<NodePath, FSharpValueOption<NodePath>>
    {
      internal ki(FSharpValueOption<NodePath> initial) =>
        this.initial = initial;
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpValueOption<NodePath> initial;
      public override FSharpValueOption<NodePath> Invoke(NodePath ctx)
      {
        return initial;
      }
    }

    /// <summary>
    /// Identifier followed by a list of identifiers: the single identifier's result is preferred,
    /// and the list's folded result is the fallback, with no positions argument involved.
    /// </summary>
    [System.Serializable]
    internal sealed class kj : OptimizedClosures.FSharpFunc<NodePath, Folded<Identifier, FSharpValueOption<NodePath>>, Folded<FSharpList<Identifier>, FSharpValueOption<NodePath>>, FSharpValueOption<NodePath>>
    {
      public override FSharpValueOption<NodePath> Invoke(NodePath ctx, Folded<Identifier, FSharpValueOption<NodePath>> id1acc, Folded<FSharpList<Identifier>, FSharpValueOption<NodePath>> id2acc)
      {
        var a = id1acc.Result;
        return ((a).IsSome
          ? a
          : id2acc.Result);
      }

      /// <summary>
      /// Shared stateless instance.
      /// </summary>
      internal static readonly kj cpf = new PrismPathHelpers.kj();
    }

    /// <summary>
    /// Two expression children: the first's Some wins, otherwise the second's result, possibly
    /// None, is returned.
    /// </summary>
    [System.Serializable]
    internal sealed class FirstOfTwoExpressions : OptimizedClosures.FSharpFunc<NodePath, Folded<Expression, FSharpValueOption<NodePath>>, Folded<Expression, FSharpValueOption<NodePath>>, ImmutableArray<Position>, FSharpValueOption<NodePath>>
    {
      public override FSharpValueOption<NodePath> Invoke(NodePath ctx, Folded<Expression, FSharpValueOption<NodePath>> e1acc, Folded<Expression, FSharpValueOption<NodePath>> e2acc, ImmutableArray<Position> p)
      {
        var a = e1acc.Result;
        return ((a).IsSome
          ? a
          : e2acc.Result);
      }

      /// <summary>
      /// Shared stateless instance.
      /// </summary>
      internal static readonly FirstOfTwoExpressions Instance = new PrismPathHelpers.FirstOfTwoExpressions();
    }

    /// <summary>
    /// Leaf holding an Identifier: the identifier value is not inspected, so every identifier
    /// yields the same captured result.
    /// </summary>
    [System.Serializable]
    internal sealed class kl : OptimizedClosures.FSharpFunc<NodePath, Identifier, FSharpValueOption<NodePath>>
    {
      internal kl(FSharpValueOption<NodePath> initial) =>
        this.initial = initial;
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpValueOption<NodePath> initial;
      public override FSharpValueOption<NodePath> Invoke(NodePath ctx, Identifier id)
      {
        return initial;
      }
    }

    /// <summary>
    /// Identifier before qualified name: with id1acc None and id2acc Some(q), the result is q; if
    /// id1acc is Some, id2acc is never read.
    /// </summary>
    [System.Serializable]
    internal sealed class km : OptimizedClosures.FSharpFunc<NodePath, Folded<Identifier, FSharpValueOption<NodePath>>, Folded<QualifiedName, FSharpValueOption<NodePath>>, FSharpValueOption<NodePath>>
    {
      public override FSharpValueOption<NodePath> Invoke(NodePath ctx, Folded<Identifier, FSharpValueOption<NodePath>> id1acc, Folded<QualifiedName, FSharpValueOption<NodePath>> id2acc)
      {
        var a = id1acc.Result;
        return ((a).IsSome
          ? a
          : id2acc.Result);
      }

      /// <summary>
      /// Shared stateless instance.
      /// </summary>
      internal static readonly km cph = new PrismPathHelpers.km();
    }

    /// <summary>
    /// Leaf carrying a string and positions; neither affects the result, which is always the
    /// captured value.
    /// </summary>
    [System.Serializable]
    internal sealed class kn : OptimizedClosures.FSharpFunc<NodePath, string, ImmutableArray<Position>, FSharpValueOption<NodePath>>
    {
      internal kn(FSharpValueOption<NodePath> initial) =>
        this.initial = initial;
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpValueOption<NodePath> initial;
      public override FSharpValueOption<NodePath> Invoke(NodePath ctx, string n, ImmutableArray<Position> p)
      {
        return initial;
      }
    }

    /// <summary>
    /// Single expression child passed through unchanged, the same as kf.
    /// </summary>
    [System.Serializable]
    internal sealed class ko : OptimizedClosures.FSharpFunc<NodePath, Folded<Expression, FSharpValueOption<NodePath>>, ImmutableArray<Position>, FSharpValueOption<NodePath>>
    {
      public override FSharpValueOption<NodePath> Invoke(NodePath ctx, Folded<Expression, FSharpValueOption<NodePath>> eacc, ImmutableArray<Position> p)
      {
        return eacc.Result;
      }

      internal static readonly ko cpi = new PrismPathHelpers.ko();
    }

    /// <summary>
    /// The identifier argument is not examined; only the expression child's folded result is
    /// returned.
    /// </summary>
    [System.Serializable]
    internal sealed class kp : OptimizedClosures.FSharpFunc<NodePath, Identifier, Folded<Expression, FSharpValueOption<NodePath>>, ImmutableArray<Position>, FSharpValueOption<NodePath>>
    {
      public override FSharpValueOption<NodePath> Invoke(NodePath ctx, Identifier id, Folded<Expression, FSharpValueOption<NodePath>> eacc, ImmutableArray<Position> p)
      {
        return eacc.Result;
      }

      internal static readonly kp cpj = new PrismPathHelpers.kp();
    }

    /// <summary>
    /// String-carrying leaf returning the captured value; the string d does not affect the result.
    /// </summary>
    [System.Serializable]
    internal sealed class kq : OptimizedClosures.FSharpFunc<NodePath, string, ImmutableArray<Position>, FSharpValueOption<NodePath>>
    {
      internal kq(FSharpValueOption<NodePath> initial) =>
        this.initial = initial;
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpValueOption<NodePath> initial;
      public override FSharpValueOption<NodePath> Invoke(NodePath ctx, string d, ImmutableArray<Position> p)
      {
        return initial;
      }
    }

    /// <summary>
    /// Same behaviour as kq: the string and positions are ignored.
    /// </summary>
    [System.Serializable]
    internal sealed class kr : OptimizedClosures.FSharpFunc<NodePath, string, ImmutableArray<Position>, FSharpValueOption<NodePath>>
    {
      internal kr(FSharpValueOption<NodePath> initial) =>
        this.initial = initial;
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpValueOption<NodePath> initial;
      public override FSharpValueOption<NodePath> Invoke(NodePath ctx, string d, ImmutableArray<Position> p)
      {
        return initial;
      }
    }

    /// <summary>
    /// Context-and-positions leaf, identical in behaviour to kg.
    /// </summary>
    [System.Serializable]
    internal sealed class ks : OptimizedClosures.FSharpFunc<NodePath, ImmutableArray<Position>, FSharpValueOption<NodePath>>
    {
      internal ks(FSharpValueOption<NodePath> initial) =>
        this.initial = initial;
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpValueOption<NodePath> initial;
      public override FSharpValueOption<NodePath> Invoke(NodePath ctx, ImmutableArray<Position> p)
      {
        return initial;
      }
    }

    /// <summary>
    /// Leaf with an integer payload; the number n has no influence on the returned value.
    /// </summary>
    [System.Serializable]
    internal sealed class kt : OptimizedClosures.FSharpFunc<NodePath, int, ImmutableArray<Position>, FSharpValueOption<NodePath>>
    {
      internal kt(FSharpValueOption<NodePath> initial) =>
        this.initial = initial;
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpValueOption<NodePath> initial;
      public override FSharpValueOption<NodePath> Invoke(NodePath ctx, int n, ImmutableArray<Position> p)
      {
        return initial;
      }
    }

    /// <summary>
    /// The unary operator does not change the search; the operand's folded result is returned
    /// directly.
    /// </summary>
    [System.Serializable]
    internal sealed class ku : OptimizedClosures.FSharpFunc<NodePath, UnaryOperator, Folded<Expression, FSharpValueOption<NodePath>>, ImmutableArray<Position>, FSharpValueOption<NodePath>>
    {
      public override FSharpValueOption<NodePath> Invoke(NodePath ctx, UnaryOperator op, Folded<Expression, FSharpValueOption<NodePath>> eacc, ImmutableArray<Position> p)
      {
        return eacc.Result;
      }

      internal static readonly ku cpk = new PrismPathHelpers.ku();
    }

    /// <summary>
    /// Binary node: the left operand's match takes precedence over the right's, and the operator is
    /// not consulted. For example, left None and right Some(r) gives r.
    /// </summary>
    [System.Serializable]
    internal sealed class kv : OptimizedClosures.FSharpFunc<NodePath, Folded<Expression, FSharpValueOption<NodePath>>, BinaryOperator, Folded<Expression, FSharpValueOption<NodePath>>, ImmutableArray<Position>, FSharpValueOption<NodePath>>
    {
      public override FSharpValueOption<NodePath> Invoke(NodePath ctx, Folded<Expression, FSharpValueOption<NodePath>> e1acc, BinaryOperator op, Folded<Expression, FSharpValueOption<NodePath>> e2acc, ImmutableArray<Position> p)
      {
        var a = e1acc.Result;
        return ((a).IsSome
          ? a
          : e2acc.Result);
      }

      /// <summary>
      /// Shared stateless instance.
      /// </summary>
      internal static readonly kv cpl = new PrismPathHelpers.kv();
    }

    /// <summary>
    /// Three-way expression node folded in argument order: condition, then ifTrue, then ifFalse.
    /// </summary>
    [System.Serializable]
    internal sealed class kw : OptimizedClosures.FSharpFunc<NodePath, Folded<Expression, FSharpValueOption<NodePath>>, Folded<Expression, FSharpValueOption<NodePath>>, Folded<Expression, FSharpValueOption<NodePath>>, ImmutableArray<Position>, FSharpValueOption<NodePath>>
    {
      public override FSharpValueOption<NodePath> Invoke(NodePath ctx, Folded<Expression, FSharpValueOption<NodePath>> condition, Folded<Expression, FSharpValueOption<NodePath>> ifTrue, Folded<Expression, FSharpValueOption<NodePath>> ifFalse, ImmutableArray<Position> p)
      {
        var a = condition.Result;
        var b = ifTrue.Result;
        // For example, condition None, ifTrue None and ifFalse Some(f) falls through both checks
        // and yields f; condition Some(c) yields c however the branches fold.
        var value = ((a).IsSome
          ? a
          : b);
        var c = ifFalse.Result;
        return ((value).IsSome
          ? value
          : c);
      }

      /// <summary>
      /// Shared stateless instance.
      /// </summary>
      internal static readonly kw cpm = new PrismPathHelpers.kw();
    }

    /// <summary>
    /// Two expression children combined first-Some-wins, with the same logic as
    /// FirstOfTwoExpressions.
    /// </summary>
    [System.Serializable]
    internal sealed class kx : OptimizedClosures.FSharpFunc<NodePath, Folded<Expression, FSharpValueOption<NodePath>>, Folded<Expression, FSharpValueOption<NodePath>>, ImmutableArray<Position>, FSharpValueOption<NodePath>>
    {
      public override FSharpValueOption<NodePath> Invoke(NodePath ctx, Folded<Expression, FSharpValueOption<NodePath>> e1acc, Folded<Expression, FSharpValueOption<NodePath>> e2acc, ImmutableArray<Position> p)
      {
        var a = e1acc.Result;
        return ((a).IsSome
          ? a
          : e2acc.Result);
      }

      /// <summary>
      /// Shared stateless instance.
      /// </summary>
      internal static readonly kx cpn = new PrismPathHelpers.kx();
    }

    /// <summary>
    /// Also first-Some-wins over two expressions; e2acc is read only when e1acc is None.
    /// </summary>
    [System.Serializable]
    internal sealed class ky : OptimizedClosures.FSharpFunc<NodePath, Folded<Expression, FSharpValueOption<NodePath>>, Folded<Expression, FSharpValueOption<NodePath>>, ImmutableArray<Position>, FSharpValueOption<NodePath>>
    {
      public override FSharpValueOption<NodePath> Invoke(NodePath ctx, Folded<Expression, FSharpValueOption<NodePath>> e1acc, Folded<Expression, FSharpValueOption<NodePath>> e2acc, ImmutableArray<Position> p)
      {
        var a = e1acc.Result;
        return ((a).IsSome
          ? a
          : e2acc.Result);
      }

      /// <summary>
      /// Shared stateless instance.
      /// </summary>
      internal static readonly ky cpo = new PrismPathHelpers.ky();
    }

    /// <summary>
    /// String leaf: the text s and the positions are ignored in favour of the captured value.
    /// </summary>
    [System.Serializable]
    internal sealed class kz : OptimizedClosures.FSharpFunc<NodePath, string, ImmutableArray<Position>, FSharpValueOption<NodePath>>
    {
      internal kz(FSharpValueOption<NodePath> initial) =>
        this.initial = initial;
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpValueOption<NodePath> initial;
      public override FSharpValueOption<NodePath> Invoke(NodePath ctx, string s, ImmutableArray<Position> p)
      {
        return initial;
      }
    }

    [System.Serializable]
    internal sealed partial class la : OptimizedClosures.FSharpFunc<NodePath, string, ImmutableArray<Position>, FSharpValueOption<NodePath>>
    {
      /// <summary>
      /// Captures the value for this string-and-positions shape; this part of the class declares
      /// only the constructor and the field.
      /// </summary>
      internal la(FSharpValueOption<NodePath> initial) =>
        this.initial = initial;
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpValueOption<NodePath> initial;
    }
}
