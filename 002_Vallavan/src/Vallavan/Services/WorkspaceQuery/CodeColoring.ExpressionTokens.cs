/*
 * Turns syntax nodes into coloring tokens as one step of a fold over the syntax tree. Each nested
 * class is an F# function value whose Invoke receives the node path, the node's parts and the
 * positions of its fixed tokens, and returns a token sequence. Child nodes arrive as Folded values
 * whose Result already holds the child's tokens, so a parent only places them between its own
 * keyword, comma or bracket tokens. Stateless handlers expose one shared Instance, while handlers
 * that look up symbols capture a WorkspaceSymbolIndex given at construction. Multi-part results
 * are lazy sequence classes, so their positions and child tokens are read only when the result is
 * enumerated, and again on every enumeration.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;

namespace Vallavan.Services.WorkspaceQuery;

public static partial class CodeColoring
{
  internal sealed partial class KeywordTokenFunc : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, IEnumerable<CodeColoring.CodeToken>>
  {
    /// <summary>
    /// Ignores the node path. The token comes from the first position, so p must hold at least one
    /// element, or the indexer throws here at call time rather than during enumeration.
    /// </summary>
    public override IEnumerable<CodeColoring.CodeToken> Invoke(global::Vallavan.Semantics.NodePath _arg20, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p)
    {
      return global::Microsoft.FSharp.Collections.SeqModule.Singleton<CodeColoring.CodeToken>(CodeColoring.CodeToken.NewKeyword(p[0]));
    }

    /// <summary>
    /// One shared value serves every call, since Invoke reads nothing but its arguments.
    /// </summary>
    internal static readonly CodeColoring.KeywordTokenFunc Instance = new CodeColoring.KeywordTokenFunc();
  }

  /// <summary>
  /// Handles a node made of one leading keyword and a folded statement child. The result yields the
  /// keyword first and then the child's tokens.
  /// </summary>
  [Serializable]
  internal sealed class StatementTokensFunc : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Statement, IEnumerable<CodeColoring.CodeToken>>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, IEnumerable<CodeColoring.CodeToken>>
  {
    /// <summary>
    /// Marked so debuggers step over it. The constructor does nothing, and the shared Instance
    /// below is the value to use.
    /// </summary>
    [DebuggerNonUserCode]
    internal StatementTokensFunc()
    {
    }

    public override IEnumerable<CodeColoring.CodeToken> Invoke(global::Vallavan.Semantics.NodePath _arg21, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Statement, IEnumerable<CodeColoring.CodeToken>> s, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p)
    {
      // Returns a lazy sequence rather than a built list, so Positions[0] is not read until
      // enumeration. An empty position array therefore fails at that point, not here.
      return new CodeColoring.StatementTokenSequence(s, p);
    }

    internal static readonly CodeColoring.StatementTokensFunc Instance = new CodeColoring.StatementTokensFunc();
  }

  [Serializable]
  internal sealed class StatementTokenSequence : IEnumerable<CodeColoring.CodeToken>
  {
    /// <summary>
    /// Result holds the tokens already produced for the child statement.
    /// </summary>
    public global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Statement, IEnumerable<CodeColoring.CodeToken>> Statements;

    public global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> Positions;

    public StatementTokenSequence(global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Statement, IEnumerable<CodeColoring.CodeToken>> s, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p)
    {
      this.Statements = s;
      this.Positions = p;
    }

    /// <summary>
    /// Each enumeration restarts here and re-enumerates Statements.Result, so a child sequence that
    /// is itself lazy is walked again every time.
    /// </summary>
    public IEnumerator<CodeColoring.CodeToken> GetEnumerator()
    {
      // Tokens come out in the order keyword, then statement.
      yield return CodeColoring.CodeToken.NewKeyword(this.Positions[0]);
      foreach (CodeColoring.CodeToken token in this.Statements.Result)
        yield return token;
    }

    /// <summary>
    /// Non-generic enumeration forwards to the generic iterator, so both views yield the same
    /// tokens.
    /// </summary>
    IEnumerator IEnumerable.GetEnumerator()
    {
      return this.GetEnumerator();
    }
  }

  /// <summary>
  /// Combines two folded expressions separated by a single token at the first position, which is
  /// emitted as a comma token.
  /// </summary>
  [Serializable]
  internal sealed class BinaryExpressionTokensFunc : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, IEnumerable<CodeColoring.CodeToken>>, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, IEnumerable<CodeColoring.CodeToken>>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, IEnumerable<CodeColoring.CodeToken>>
  {
    [DebuggerNonUserCode]
    internal BinaryExpressionTokensFunc()
    {
    }

    public override IEnumerable<CodeColoring.CodeToken> Invoke(global::Vallavan.Semantics.NodePath _arg22, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, IEnumerable<CodeColoring.CodeToken>> e1, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, IEnumerable<CodeColoring.CodeToken>> e2, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p)
    {
      // As in the statement case, the pair is returned unevaluated, and nothing is read from e1,
      // e2 or p until enumeration.
      return new CodeColoring.ExpressionPairSequence(e1, e2, p);
    }

    internal static readonly CodeColoring.BinaryExpressionTokensFunc Instance = new CodeColoring.BinaryExpressionTokensFunc();
  }

  [Serializable]
  internal sealed class ExpressionPairSequence : IEnumerable<CodeColoring.CodeToken>
  {
    /// <summary>
    /// FirstExpression's tokens are yielded before the comma and SecondExpression's after it.
    /// </summary>
    public global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, IEnumerable<CodeColoring.CodeToken>> FirstExpression;

    public global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, IEnumerable<CodeColoring.CodeToken>> SecondExpression;

    public global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> Positions;

    public ExpressionPairSequence(global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, IEnumerable<CodeColoring.CodeToken>> e1, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, IEnumerable<CodeColoring.CodeToken>> e2, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p)
    {
      this.FirstExpression = e1;
      this.SecondExpression = e2;
      this.Positions = p;
    }

    public IEnumerator<CodeColoring.CodeToken> GetEnumerator()
    {
      // For children yielding [a] and [b, c], the sequence is a, then a comma at Positions[0],
      // then b, c.
      foreach (CodeColoring.CodeToken token in this.FirstExpression.Result)
        yield return token;
      // Only the first position is used, and any further positions in the array are ignored.
      yield return CodeColoring.CodeToken.NewComma(this.Positions[0]);
      foreach (CodeColoring.CodeToken token in this.SecondExpression.Result)
        yield return token;
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
      return this.GetEnumerator();
    }
  }

  /// <summary>
  /// Colors a lone identifier by looking it up in the captured symbol index. Unlike most handlers
  /// here it passes the node path on, so ClassifyIdentifier can use the identifier's place in the
  /// tree.
  /// </summary>
  [Serializable]
  internal sealed class IdentifierSymbolFunc : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Syntax.Identifier, IEnumerable<CodeColoring.CodeToken>>
  {
    /// <summary>
    /// Captured per instance, which is why this handler has no shared Instance and must be built
    /// with the index to query.
    /// </summary>
    public global::Vallavan.Index.Symbol.WorkspaceSymbolIndex index;

    [DebuggerNonUserCode]
    internal IdentifierSymbolFunc(global::Vallavan.Index.Symbol.WorkspaceSymbolIndex index)
    {
      this.index = index;
    }

    public override IEnumerable<CodeColoring.CodeToken> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Identifier id)
    {
      // Always exactly one token, whatever ClassifyIdentifier decides the identifier is.
      return global::Microsoft.FSharp.Collections.SeqModule.Singleton<CodeColoring.CodeToken>(CodeColoring.ClassifyIdentifier(this.index, ctx, id));
    }
  }

  /// <summary>
  /// The literal's text is ignored. The token only records the first position.
  /// </summary>
  [Serializable]
  internal sealed class NumericLiteralFunc : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, string, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, IEnumerable<CodeColoring.CodeToken>>
  {
    [DebuggerNonUserCode]
    internal NumericLiteralFunc()
    {
    }

    public override IEnumerable<CodeColoring.CodeToken> Invoke(global::Vallavan.Semantics.NodePath _arg24, string _arg23, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p)
    {
      return global::Microsoft.FSharp.Collections.SeqModule.Singleton<CodeColoring.CodeToken>(CodeColoring.CodeToken.NewNumericLiteral(p[0]));
    }

    internal static readonly CodeColoring.NumericLiteralFunc Instance = new CodeColoring.NumericLiteralFunc();
  }

  /// <summary>
  /// Wraps a folded expression in an opening and a closing bracket token, so p needs at least two
  /// positions.
  /// </summary>
  [Serializable]
  internal sealed class BracketedExpressionFunc : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, IEnumerable<CodeColoring.CodeToken>>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, IEnumerable<CodeColoring.CodeToken>>
  {
    [DebuggerNonUserCode]
    internal BracketedExpressionFunc()
    {
    }

    public override IEnumerable<CodeColoring.CodeToken> Invoke(global::Vallavan.Semantics.NodePath _arg25, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, IEnumerable<CodeColoring.CodeToken>> e, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p)
    {
      // The bracket pair is returned unevaluated, so p and e are read only when the sequence is
      // enumerated.
      return new CodeColoring.BracketedExpressionSequence(e, p);
    }

    internal static readonly CodeColoring.BracketedExpressionFunc Instance = new CodeColoring.BracketedExpressionFunc();
  }

  [Serializable]
  internal sealed class BracketedExpressionSequence : IEnumerable<CodeColoring.CodeToken>
  {
    public global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, IEnumerable<CodeColoring.CodeToken>> Expression;

    public global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> Positions;

    public BracketedExpressionSequence(global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, IEnumerable<CodeColoring.CodeToken>> e, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p)
    {
      this.Expression = e;
      this.Positions = p;
    }

    public IEnumerator<CodeColoring.CodeToken> GetEnumerator()
    {
      // Positions[0] is the opening bracket and Positions[1] the closing one. With a one-element
      // array, the failure comes only after the opening bracket and all inner tokens have already
      // been yielded.
      yield return CodeColoring.CodeToken.NewBracket(this.Positions[0]);
      foreach (CodeColoring.CodeToken token in this.Expression.Result)
        yield return token;
      yield return CodeColoring.CodeToken.NewBracket(this.Positions[1]);
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
      return this.GetEnumerator();
    }
  }

  /// <summary>
  /// Handles an identifier followed by a bracketed expression, such as a call with its argument. It
  /// captures the symbol index the same way IdentifierSymbolFunc does.
  /// </summary>
  [Serializable]
  internal sealed class IdentifiedExpressionFunc : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Syntax.Identifier, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, IEnumerable<CodeColoring.CodeToken>>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, IEnumerable<CodeColoring.CodeToken>>
  {
    public global::Vallavan.Index.Symbol.WorkspaceSymbolIndex index;

    [DebuggerNonUserCode]
    internal IdentifiedExpressionFunc(global::Vallavan.Index.Symbol.WorkspaceSymbolIndex index)
    {
      this.index = index;
    }

    /// <summary>
    /// All five values are handed to the sequence, which puts off the symbol lookup until
    /// enumeration.
    /// </summary>
    public override IEnumerable<CodeColoring.CodeToken> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Identifier id, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, IEnumerable<CodeColoring.CodeToken>> e, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p)
    {
      return new CodeColoring.IdentifiedExpressionSequence(this.index, ctx, id, e, p);
    }
  }

  [Serializable]
  internal sealed class IdentifiedExpressionSequence : IEnumerable<CodeColoring.CodeToken>
  {
    /// <summary>
    /// Index and node path are kept for ClassifyBuiltInCall, which runs only when the sequence is
    /// enumerated, and again on each enumeration.
    /// </summary>
    public global::Vallavan.Index.Symbol.WorkspaceSymbolIndex index;

    public global::Vallavan.Semantics.NodePath ctx;

    /// <summary>
    /// The identifier in front of the brackets, classified together with the argument expression.
    /// </summary>
    public global::Vallavan.Syntax.Identifier Identifier2;

    public global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, IEnumerable<CodeColoring.CodeToken>> Expression;

    public global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> Positions;

    public IdentifiedExpressionSequence(global::Vallavan.Index.Symbol.WorkspaceSymbolIndex index, global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Identifier id, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, IEnumerable<CodeColoring.CodeToken>> e, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p)
    {
      this.index = index;
      this.ctx = ctx;
      this.Identifier2 = id;
      this.Expression = e;
      this.Positions = p;
    }

    public IEnumerator<CodeColoring.CodeToken> GetEnumerator()
    {
      // The head token comes from ClassifyBuiltInCall. It is given the argument's syntax node
      // through Source, not its tokens, along with the index and node path, so the argument can
      // affect how the identifier is classified.
      yield return CodeColoring.ClassifyBuiltInCall(this.index, this.ctx, this.Identifier2, this.Expression.Source);
      // For argument tokens [x], the output is the head token, a bracket at Positions[0], then x,
      // then a bracket at Positions[1]. Fewer than two positions throws partway through
      // enumeration.
      yield return CodeColoring.CodeToken.NewBracket(this.Positions[0]);
      foreach (CodeColoring.CodeToken token in this.Expression.Result)
        yield return token;
      yield return CodeColoring.CodeToken.NewBracket(this.Positions[1]);
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
      return this.GetEnumerator();
    }
  }

  /// <summary>
  /// Ignores both the node path and the string. The result is one date-time token at the first
  /// position.
  /// </summary>
  [Serializable]
  internal sealed class DateTimeLiteralStringFunc : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, string, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, IEnumerable<CodeColoring.CodeToken>>
  {
    [DebuggerNonUserCode]
    internal DateTimeLiteralStringFunc()
    {
    }

    public override IEnumerable<CodeColoring.CodeToken> Invoke(global::Vallavan.Semantics.NodePath _arg27, string _arg26, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p)
    {
      return global::Microsoft.FSharp.Collections.SeqModule.Singleton<CodeColoring.CodeToken>(CodeColoring.CodeToken.NewDateTimeLiteral(p[0]));
    }

    internal static readonly CodeColoring.DateTimeLiteralStringFunc Instance = new CodeColoring.DateTimeLiteralStringFunc();
  }

  /// <summary>
  /// Its body matches DateTimeLiteralStringFunc exactly, and only the type tells the two apart.
  /// </summary>
  [Serializable]
  internal sealed class DateTimeLiteralTextFunc : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, string, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, IEnumerable<CodeColoring.CodeToken>>
  {
    [DebuggerNonUserCode]
    internal DateTimeLiteralTextFunc()
    {
    }

    public override IEnumerable<CodeColoring.CodeToken> Invoke(global::Vallavan.Semantics.NodePath _arg29, string _arg28, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p)
    {
      return global::Microsoft.FSharp.Collections.SeqModule.Singleton<CodeColoring.CodeToken>(CodeColoring.CodeToken.NewDateTimeLiteral(p[0]));
    }

    internal static readonly CodeColoring.DateTimeLiteralTextFunc Instance = new CodeColoring.DateTimeLiteralTextFunc();
  }

  /// <summary>
  /// Takes no literal value, only the path and positions. Every boolean therefore gets the same
  /// token kind at the first position.
  /// </summary>
  [Serializable]
  internal sealed class BooleanLiteralFunc : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, IEnumerable<CodeColoring.CodeToken>>
  {
    [DebuggerNonUserCode]
    internal BooleanLiteralFunc()
    {
    }

    public override IEnumerable<CodeColoring.CodeToken> Invoke(global::Vallavan.Semantics.NodePath _arg30, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p)
    {
      return global::Microsoft.FSharp.Collections.SeqModule.Singleton<CodeColoring.CodeToken>(CodeColoring.CodeToken.NewBooleanLiteral(p[0]));
    }

    internal static readonly CodeColoring.BooleanLiteralFunc Instance = new CodeColoring.BooleanLiteralFunc();
  }

  /// <summary>
  /// Passes the integer and the first position to IndexedNumberTokens, together with the captured
  /// index and node path. How many tokens come back, and of what kinds, is decided there.
  /// </summary>
  [Serializable]
  internal sealed class IndexedNumberFunc : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, int, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, IEnumerable<CodeColoring.CodeToken>>
  {
    /// <summary>
    /// Captured per instance, as in the other lookup handlers, so there is no shared Instance.
    /// </summary>
    public global::Vallavan.Index.Symbol.WorkspaceSymbolIndex index;

    [DebuggerNonUserCode]
    internal IndexedNumberFunc(global::Vallavan.Index.Symbol.WorkspaceSymbolIndex index)
    {
      this.index = index;
    }

    public override IEnumerable<CodeColoring.CodeToken> Invoke(global::Vallavan.Semantics.NodePath ctx, int n, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p)
    {
      // Only p[0] is passed on, so later positions never reach IndexedNumberTokens, and an empty
      // array throws before that call.
      return CodeColoring.IndexedNumberTokens(this.index, ctx, n, p[0]);
    }
  }

  [Serializable]
  internal sealed partial class UnaryOperatorFunc : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath, global::Vallavan.Syntax.UnaryOperator, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, IEnumerable<CodeColoring.CodeToken>>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, IEnumerable<CodeColoring.CodeToken>>
  {
    /// <summary>
    /// Parameterless, so unlike the index-capturing handlers it is built without a symbol index.
    /// </summary>
    [DebuggerNonUserCode]
    internal UnaryOperatorFunc()
    {
    }
  }
}
