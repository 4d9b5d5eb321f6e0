/*
 * Holds the typed token wrappers, record types and fold helpers used for code coloring: per-line
 * token arrays, colored text runs and coloring options. The wrapper classes hold one case object
 * in `_obj` and expose its fields as read-only properties. The nested function classes are
 * combiner steps for a fold over statements, expressions and cases. Each one either returns one
 * child's `Result` sequence or appends several children's sequences in argument order, ignoring
 * the `NodePath` and position arguments. The `ToString` overrides render each record with F#'s
 * `%+A` structured formatting.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Folder;
using Vallavan.Index.Symbol;
using Vallavan.Semantics;
using Vallavan.Syntax;

namespace Vallavan.Services.WorkspaceQuery
{
  public static partial class CodeColoring
  {
    public abstract partial class CodeToken
    {
      internal partial class TextLiteralLineToken
      {
        /// <summary>
        /// Wraps a `TextLiteralSubsequentLine` without copying its data, so every property reads
        /// the wrapped object's fields live. `DynamicDependency` keeps the fields and properties of
        /// `CodeToken` from being removed by trimming, so reflection over this case can still reach
        /// them.
        /// </summary>
        [DebuggerNonUserCode]
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(CodeToken))]
        public TextLiteralLineToken(TextLiteralSubsequentLine obj) => _obj = obj;

        /// <summary>
        /// The `CompilationMapping` attribute tags this property as a union-case field so that F#
        /// reflection and `%A` printing can find it.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 19, 0)]
        [DebuggerNonUserCode] public int indent => _obj._indent;

        [CompilationMapping(SourceConstructFlags.Field, 19, 1)]
        [DebuggerNonUserCode] public Position Item2 => _obj.item2;

      }

      /// <summary>
      /// View over a `Blanks` case exposing its position and optional indent.
      /// </summary>
      internal class BlanksToken
      {
        /// <summary>
        /// Hidden from the debugger so that only the typed properties show when inspecting a token.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal Blanks _obj;

        [DebuggerNonUserCode]
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(CodeToken))]
        public BlanksToken(Blanks obj) => _obj = obj;

        [CompilationMapping(SourceConstructFlags.Field, 20, 0)]
        [DebuggerNonUserCode] public Position Item1 => _obj.item1;

        /// <summary>
        /// A value option rather than an int, so the absence of an indent (`ValueNone`) is distinct
        /// from an indent of zero.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 20, 1)]
        [DebuggerNonUserCode] public FSharpValueOption<int> indent => _obj._indent;

      }

      /// <summary>
      /// View over a `Comment` case; only its position is exposed.
      /// </summary>
      internal class CommentToken
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal Comment _obj;

        [DebuggerNonUserCode]
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(CodeToken))]
        public CommentToken(Comment obj) => _obj = obj;

        [CompilationMapping(SourceConstructFlags.Field, 21, 0)]
        [DebuggerNonUserCode] public Position Item => _obj.item;

      }

      /// <summary>
      /// View over a `Newline` case; only its position is exposed.
      /// </summary>
      internal class NewlineToken2
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal Newline _obj;

        [DebuggerNonUserCode]
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(CodeToken))]
        public NewlineToken2(Newline obj) => _obj = obj;

        [CompilationMapping(SourceConstructFlags.Field, 22, 0)]
        [DebuggerNonUserCode] public Position Item => _obj.item;
      }
    }

    /// <summary>
    /// Tokens for one line of code plus the bounds and line numbers that locate it. `NoEquality`
    /// and `NoComparison` stop F# code from using structural `=` or `compare` on this record.
    /// </summary>
    [Serializable]
    [NoEquality]
    [NoComparison]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class CodeLineTokens
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal int startPos;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal int stopPos;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal int objectLineNumber;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal int procedureLineNumber;

      /// <summary>
      /// The array passed to the constructor is stored by reference, so callers holding it, or
      /// reading `Tokens`, see and can change the same elements.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal CodeToken[] tokenArray;

      [CompilationMapping(SourceConstructFlags.Field, 0)]
      public int StartPos
      {
        [DebuggerNonUserCode] get => startPos;
      }

      [CompilationMapping(SourceConstructFlags.Field, 1)]
      public int StopPos
      {
        [DebuggerNonUserCode] get => stopPos;
      }

      [CompilationMapping(SourceConstructFlags.Field, 2)]
      public int ObjectLineNo
      {
        [DebuggerNonUserCode] get => objectLineNumber;
      }

      [CompilationMapping(SourceConstructFlags.Field, 3)]
      public int ProcedureLineNo
      {
        [DebuggerNonUserCode] get => procedureLineNumber;
      }

      [CompilationMapping(SourceConstructFlags.Field, 4)]
      public CodeToken[] Tokens
      {
        [DebuggerNonUserCode] get => tokenArray;
      }

      /// <summary>
      /// Stores each argument unchanged and performs no range checks, so the class itself does not
      /// enforce any ordering between `startPos` and `stopPos`.
      /// </summary>
      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(CodeLineTokens))]
      public CodeLineTokens(
        int startPos,
        int stopPos,
        int objectLineNo,
        int procedureLineNo,
        CodeToken[] tokens)
      {
        this.startPos = startPos;
        this.stopPos = stopPos;
        objectLineNumber = objectLineNo;
        procedureLineNumber = procedureLineNo;
        tokenArray = tokens;
      }

      /// <summary>
      /// Formats with `%+A`, which prints every record field by name, including the whole token
      /// array.
      /// </summary>
      public override string ToString() =>
        ExtraTopLevelOperators.PrintFormatToString(
          (PrintfFormat<FSharpFunc<CodeLineTokens, string>, Unit, string, string>)new
            PrintfFormat<FSharpFunc<CodeLineTokens, string>, Unit, string, string, CodeLineTokens>(
              "%+A")).Invoke(this);
    }

    /// <summary>
    /// Value-type record pairing a piece of text with its `CodeKind` and the `CodeToken` it came
    /// from. A `default(CodeRun)` has null `Text` and `Token`, so code reading runs it did not
    /// build should expect nulls.
    /// </summary>
    [Serializable]
    [Struct]
    [NoEquality]
    [NoComparison]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public struct CodeRun
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal string text2;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal CodeKind kind2;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal CodeToken token2;

      [CompilationMapping(SourceConstructFlags.Field, 0)]
      public readonly string Text
      {
        [DebuggerNonUserCode] get => text2;
      }

      [CompilationMapping(SourceConstructFlags.Field, 1)]
      public readonly CodeKind Kind
      {
        [DebuggerNonUserCode] get => kind2;
      }

      [CompilationMapping(SourceConstructFlags.Field, 2)]
      public readonly CodeToken Token
      {
        [DebuggerNonUserCode] get => token2;
      }

      /// <summary>
      /// Copies the three arguments into the backing fields; the properties only read them back.
      /// </summary>
      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(CodeRun))]
      public CodeRun(string text, CodeKind kind, CodeToken token)
      {
        text2 = text;
        kind2 = kind;
        token2 = token;
      }

      public override string ToString() =>
        ExtraTopLevelOperators.PrintFormatToString(
          (PrintfFormat<FSharpFunc<CodeRun, string>, Unit, string, string>)new
            PrintfFormat<FSharpFunc<CodeRun, string>, Unit, string, string, CodeRun>(
              "%+A")).Invoke(this);
    }

    /// <summary>
    /// Settings bundle passed into coloring: the workspace symbol index, a node path, the
    /// qualified-name format and a flag for showing comments. It is immutable once built, because
    /// every field is internal and exposed only through getters.
    /// </summary>
    [Serializable]
    [NoEquality]
    [NoComparison]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class Options
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal WorkspaceSymbolIndex symbolIndex;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal NodePath nodePath;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal QualifiedNameFormat nameFormat;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal bool showComments2;

      [CompilationMapping(SourceConstructFlags.Field, 0)]
      public WorkspaceSymbolIndex Symbols
      {
        [DebuggerNonUserCode] get => symbolIndex;
      }

      [CompilationMapping(SourceConstructFlags.Field, 1)]
      public NodePath NodePath
      {
        [DebuggerNonUserCode] get => nodePath;
      }

      [CompilationMapping(SourceConstructFlags.Field, 2)]
      public QualifiedNameFormat QualifiedNameFormat
      {
        [DebuggerNonUserCode] get => nameFormat;
      }

      [CompilationMapping(SourceConstructFlags.Field, 3)]
      public bool ShowComments
      {
        [DebuggerNonUserCode] get => showComments2;
      }

      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Options))]
      public Options(
        WorkspaceSymbolIndex symbols,
        NodePath nodePath,
        QualifiedNameFormat qualifiedNameFormat,
        bool showComments)
      {
        symbolIndex = symbols;
        this.nodePath = nodePath;
        nameFormat = qualifiedNameFormat;
        showComments2 = showComments;
      }

      public override string ToString() =>
        ExtraTopLevelOperators.PrintFormatToString(
          (PrintfFormat<FSharpFunc<Options, string>, Unit, string, string>)new
            PrintfFormat<FSharpFunc<Options, string>, Unit, string, string, Options>(
              "%+A")).Invoke(this);
    }

    /// <summary>
    /// Combiner for two child statements. It returns the first statement's tokens followed by the
    /// second's.
    /// </summary>
    [Serializable]
    internal sealed class StatementPairAppender : OptimizedClosures.FSharpFunc<NodePath, Folded<Statement, IEnumerable<CodeToken>>, Folded<Statement, IEnumerable<CodeToken>>, ImmutableArray<Position>, IEnumerable<CodeToken>>
    {
      [DebuggerNonUserCode]
      internal StatementPairAppender()
      {
      }

      /// <summary>
      /// `SeqModule.Append` is lazy, so neither child sequence is enumerated here. Both are
      /// enumerated each time the returned sequence is enumerated.
      /// </summary>
      public override IEnumerable<CodeToken> Invoke(NodePath ctx, Folded<Statement, IEnumerable<CodeToken>> s1acc, Folded<Statement, IEnumerable<CodeToken>> s2acc, ImmutableArray<Position> p) =>
        SeqModule.Append(s1acc.Result, s2acc.Result);

      /// <summary>
      /// Shared stateless instance; because the class holds no fields, one object can serve every
      /// fold.
      /// </summary>
      internal static readonly StatementPairAppender Instance = new StatementPairAppender();
    }

    /// <summary>
    /// Closure that yields the same `initial` sequence regardless of the `NodePath` it is given. It
    /// can serve as the starting accumulator of a fold.
    /// </summary>
    [Serializable]
    internal sealed class ConstantTokensFunction : FSharpFunc<NodePath, IEnumerable<CodeToken>>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public IEnumerable<CodeToken> initial;

      [DebuggerNonUserCode]
      internal ConstantTokensFunction(IEnumerable<CodeToken> initial)
      {
        this.initial = initial;
      }

      /// <summary>
      /// Returns the stored reference itself, so every call hands back the same sequence object.
      /// </summary>
      public override IEnumerable<CodeToken> Invoke(NodePath ctx) => initial;
    }

    /// <summary>
    /// Pass-through for nodes with a single child statement: the result is just that statement's
    /// tokens.
    /// </summary>
    [Serializable]
    internal sealed class StatementResultSelector : OptimizedClosures.FSharpFunc<NodePath, Folded<Statement, IEnumerable<CodeToken>>, ImmutableArray<Position>, IEnumerable<CodeToken>>
    {
      [DebuggerNonUserCode]
      internal StatementResultSelector()
      {
      }

      public override IEnumerable<CodeToken> Invoke(NodePath ctx, Folded<Statement, IEnumerable<CodeToken>> sacc, ImmutableArray<Position> p) =>
        sacc.Result;

      internal static readonly StatementResultSelector Instance = new StatementResultSelector();
    }

    /// <summary>
    /// Combiner for an assignment. It emits the left expression's tokens, then the right
    /// expression's tokens. The operator itself contributes no token here.
    /// </summary>
    [Serializable]
    internal sealed class AssignmentTokenAppender : OptimizedClosures.FSharpFunc<NodePath, Folded<Expression, IEnumerable<CodeToken>>, AssignOperator, Folded<Expression, IEnumerable<CodeToken>>, ImmutableArray<Position>, IEnumerable<CodeToken>>
    {
      [DebuggerNonUserCode]
      internal AssignmentTokenAppender()
      {
      }

      /// <summary>
      /// The `op` argument and the positions are unused; only the two `Result` sequences reach the
      /// output.
      /// </summary>
      public override IEnumerable<CodeToken> Invoke(NodePath ctx, Folded<Expression, IEnumerable<CodeToken>> e1acc, AssignOperator op, Folded<Expression, IEnumerable<CodeToken>> e2acc, ImmutableArray<Position> p) =>
        SeqModule.Append(e1acc.Result, e2acc.Result);

      internal static readonly AssignmentTokenAppender Instance = new AssignmentTokenAppender();
    }

    /// <summary>
    /// Pass-through for nodes with a single child expression.
    /// </summary>
    [Serializable]
    internal sealed class ExpressionResultSelector : OptimizedClosures.FSharpFunc<NodePath, Folded<Expression, IEnumerable<CodeToken>>, IEnumerable<CodeToken>>
    {
      [DebuggerNonUserCode]
      internal ExpressionResultSelector()
      {
      }

      public override IEnumerable<CodeToken> Invoke(NodePath ctx, Folded<Expression, IEnumerable<CodeToken>> eacc) =>
        eacc.Result;

      internal static readonly ExpressionResultSelector Instance = new ExpressionResultSelector();
    }

    /// <summary>
    /// Combiner for a node made of one expression and two statements. Output order is expression,
    /// first statement, second statement.
    /// </summary>
    [Serializable]
    internal sealed class ExpressionAndStatementsAppender : OptimizedClosures.FSharpFunc<NodePath, Folded<Expression, IEnumerable<CodeToken>>, Folded<Statement, IEnumerable<CodeToken>>, Folded<Statement, IEnumerable<CodeToken>>, ImmutableArray<Position>, IEnumerable<CodeToken>>
    {
      [DebuggerNonUserCode]
      internal ExpressionAndStatementsAppender()
      {
      }

      /// <summary>
      /// Nested appends give `eacc`, `s1acc`, `s2acc` in that order. For example, children yielding
      /// [a], [b, c] and [] produce [a, b, c].
      /// </summary>
      public override IEnumerable<CodeToken> Invoke(NodePath ctx, Folded<Expression, IEnumerable<CodeToken>> eacc, Folded<Statement, IEnumerable<CodeToken>> s1acc, Folded<Statement, IEnumerable<CodeToken>> s2acc, ImmutableArray<Position> p) =>
        SeqModule.Append(SeqModule.Append(eacc.Result, s1acc.Result), s2acc.Result);

      internal static readonly ExpressionAndStatementsAppender Instance = new ExpressionAndStatementsAppender();
    }

    /// <summary>
    /// Combiner for a node made of one expression and one statement. It emits the expression's
    /// tokens before the statement's tokens.
    /// </summary>
    [Serializable]
    internal sealed class ExpressionStatementAppender : OptimizedClosures.FSharpFunc<NodePath, Folded<Expression, IEnumerable<CodeToken>>, Folded<Statement, IEnumerable<CodeToken>>, ImmutableArray<Position>, IEnumerable<CodeToken>>
    {
      [DebuggerNonUserCode]
      internal ExpressionStatementAppender()
      {
      }

      public override IEnumerable<CodeToken> Invoke(NodePath ctx, Folded<Expression, IEnumerable<CodeToken>> eacc, Folded<Statement, IEnumerable<CodeToken>> sacc, ImmutableArray<Position> p) =>
        SeqModule.Append(eacc.Result, sacc.Result);

      internal static readonly ExpressionStatementAppender Instance = new ExpressionStatementAppender();
    }

    /// <summary>
    /// Combiner for a case construct. It emits the selector expression's tokens, then the tokens of
    /// the folded cases, then those of the else part.
    /// </summary>
    [Serializable]
    internal sealed class CaseTokensAppender : OptimizedClosures.FSharpFunc<NodePath, Folded<Expression, IEnumerable<CodeToken>>, Folded<Case, IEnumerable<CodeToken>>, Folded<CaseElse, IEnumerable<CodeToken>>, ImmutableArray<Position>, IEnumerable<CodeToken>>
    {
      [DebuggerNonUserCode]
      internal CaseTokensAppender()
      {
      }

      /// <summary>
      /// Ordering is fixed by the nesting: (`eacc` + `cacc`) + `ceacc`. An empty else sequence adds
      /// nothing.
      /// </summary>
      public override IEnumerable<CodeToken> Invoke(NodePath ctx, Folded<Expression, IEnumerable<CodeToken>> eacc, Folded<Case, IEnumerable<CodeToken>> cacc, Folded<CaseElse, IEnumerable<CodeToken>> ceacc, ImmutableArray<Position> p) =>
        SeqModule.Append(SeqModule.Append(eacc.Result, cacc.Result), ceacc.Result);

      internal static readonly CaseTokensAppender Instance = new CaseTokensAppender();
    }

    /// <summary>
    /// Combiner joining two folded cases. Left then right, so a chain of these keeps cases in
    /// source order as long as the fold visits them in that order.
    /// </summary>
    [Serializable]
    internal sealed class CasePairAppender : OptimizedClosures.FSharpFunc<NodePath, Folded<Case, IEnumerable<CodeToken>>, Folded<Case, IEnumerable<CodeToken>>, ImmutableArray<Position>, IEnumerable<CodeToken>>
    {
      [DebuggerNonUserCode]
      internal CasePairAppender()
      {
      }

      /// <summary>
      /// Like the other combiners, it ignores `ctx` and `p` and only concatenates the two `Result`
      /// sequences.
      /// </summary>
      public override IEnumerable<CodeToken> Invoke(NodePath ctx, Folded<Case, IEnumerable<CodeToken>> c1acc, Folded<Case, IEnumerable<CodeToken>> c2acc, ImmutableArray<Position> p) =>
        SeqModule.Append(c1acc.Result, c2acc.Result);

      internal static readonly CasePairAppender Instance = new CasePairAppender();
    }
  }
}
