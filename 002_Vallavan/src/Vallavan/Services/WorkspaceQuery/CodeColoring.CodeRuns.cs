/*
 * Supplies the F# function objects that code coloring uses to turn tokens and folded syntax into
 * displayable data. A per-line factory builds CodeLineTokens records from token arrays. A lazily
 * generated sequence yields an indent run, a caret operator run and the token's text for one
 * token. A token-to-span mapper uses a table of line start offsets to place each token at a line
 * and column. A preview filter then shifts those spans into a window that starts at a given line
 * and column. The remaining classes are stateless fold callbacks, shared through their Instance
 * fields, that merge child results by lazily appending sequences in child order.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using Vallavan.Folder;
using Vallavan.Semantics;
using Vallavan.Syntax;

namespace Vallavan.Services.WorkspaceQuery;

public static partial class CodeColoring {

    internal sealed partial class CodeLineTokensFactory : OptimizedClosures.FSharpFunc<int, Tuple<CodeToken[], int>, CodeLineTokens> {
        /// <summary>
        /// Takes the line index within the fragment and a pair of that line's tokens and the line's
        /// start offset in the source, and builds the line record. The end offset comes from
        /// scanning the source from that offset to the end of the line.
        /// </summary>
        public override CodeLineTokens Invoke(int i, Tuple<CodeToken[], int> tupledArg) {
            CodeToken[] xs = tupledArg.Item1;

            int offset = tupledArg.Item2;

            int num = fragment.startLine + i;

            // The same absolute number is passed twice: once as is and once made relative to
            // procedureOffsetLineNo. With 43 and a procedure offset of 40, the second value is 3.
            CodeLineTokens codeLineTokens = new CodeLineTokens(offset, Vallavan.Basis.StringTokenization.endOfLine((System.ReadOnlySpan<char>)source, offset), num, num - procedureOffsetLineNo, xs);

            return codeLineTokens;
        }
    }

    /// <summary>
    /// Lazy three-element sequence for one token, driven by the pc field as a state machine: indent
    /// spaces, then "^" as an operator, then the token's source text. With indent 4 the runs are "
    /// ", "^" and the extracted text.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class CodeRunSequence : GeneratedSequenceBase<CodeRun> {
        /// <summary>
        /// Inputs captured at construction; GetFreshEnumerator copies them into each new
        /// enumerator.
        /// </summary>
        public string source;
        
        public CodeToken token;
        
        public int indent;

        /// <summary>
        /// Resume point of the state machine; 0 means not started and 4 means finished.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public int pc;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public CodeRun current;

        public CodeRunSequence(string source, CodeToken token, int indent, int pc, CodeRun current) {
            this.source = source;
            this.token = token;
            this.indent = indent;
            this.pc = pc;
            this.current = current;
        }

        /// <summary>
        /// Follows the GeneratedSequenceBase protocol: returning 1 publishes current as the next
        /// element, and returning 0 ends the sequence. Each call advances pc by one step so the
        /// next call resumes after the element just produced.
        /// </summary>
        public override int GenerateNext(ref System.Collections.Generic.IEnumerable<CodeRun> next) {
            CodeRun codeRun = default;
            // The default branch covers pc 0, which is the first call, and emits the indent run. A
            // negative indent makes the string constructor throw ArgumentOutOfRangeException.
            switch (pc)
            {
                // Second element: a literal caret tagged as a symbol operator and tied to the same
                // token as the other runs.
                case 1:
                    pc = 2;
                    current = new CodeRun("^", CodeKind.SymbolOperator, token);
                    return 1;
                // Third element: the token's text cut from source, colored as a text literal.
                case 2:
                    pc = 3;
                    current = new CodeRun(CodeColoring.ExtractTokenText(source, token, null), CodeKind.TextLiteral, token);
                    return 1;
                // After the text run the sequence ends. current is reset to a default run so
                // LastGenerated no longer returns the text.
                case 3:
                    pc = 4;
                    current = codeRun;
                    return 0;
                // Terminal state: any further call keeps ending the sequence.
                case 4:
                    current = codeRun;
                    return 0;
                default:
                    pc = 1;
                    current = new CodeRun(new string(' ', indent), CodeKind.TextLiteral, token);
                    return 1;
            }
        }

        /// <summary>
        /// Jumping straight to the terminal state makes any later GenerateNext call return 0 at
        /// once.
        /// </summary>
        public override void Close() {
            pc = 4;
        }

        public override bool CheckClose => false;

        [DebuggerNonUserCode]
        public override CodeRun LastGenerated => current;

        /// <summary>
        /// Each enumeration starts from a new instance at pc 0, so enumerating the sequence twice
        /// yields the same three runs and does not share pc.
        /// </summary>
        [DebuggerNonUserCode]
        public override System.Collections.Generic.IEnumerator<CodeRun> GetFreshEnumerator() {
            CodeRun codeRun = default;
            return new CodeRunSequence(source, token, indent, 0, codeRun);
        }
    }

    /// <summary>
    /// Maps a token to zero or one CodeSpan positioned by line and column, for use with a
    /// collect-style flattening.
    /// </summary>
    [Serializable]
    internal sealed class TokenSpanMapper : FSharpFunc<CodeToken, System.Collections.Generic.IEnumerable<CodeSpan>> {
        /// <summary>
        /// Start offset of each line in ascending order; FindLineIndex searches it to locate the
        /// line that holds an offset.
        /// </summary>
        public int[] lineStarts;

        [DebuggerNonUserCode]
        internal TokenSpanMapper(int[] lineStarts) {
            this.lineStarts = lineStarts;
        }

        /// <summary>
        /// Length is StopIndex minus StartIndex, so a token from 12 to 15 gives a span of length 3.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<CodeSpan> Invoke(CodeToken token) {
            Vallavan.Syntax.Position position = token.Position;
            // Tokens with tag 20 or 22 produce no span, and neither do tokens whose stop index is
            // not past their start, so every emitted span has a positive length.
            if (token.Tag == 20 || token.Tag == 22 || position.StopIndex <= position.StartIndex) {
                return SeqModule.Empty<CodeSpan>();
            }
            // The column is the distance from the found line's start. For example, with line
            // starts [0, 10, 25] and a start index of 28, if FindLineIndex returns 2 the column is
            // 3.
            int line = CodeColoring.FindLineIndex(lineStarts, position.StartIndex);
            int column = position.StartIndex - lineStarts[line];
            return SeqModule.Singleton(new CodeSpan(
                line,
                column,
                position.StartIndex,
                position.StopIndex - position.StartIndex,
                token.Kind,
                token.Reference
            ));
        }
    }

    /// <summary>
    /// Moves spans into the coordinates of a preview window. Lines are counted from firstLine, the
    /// first line also loses firstColumn, and each line then loses its entry in removed. Spans that
    /// fall outside are dropped.
    /// </summary>
    [Serializable]
    internal sealed class PreviewSpanFilter : FSharpFunc<CodeSpan, FSharpOption<CodeSpan>> {
        /// <summary>
        /// Number of leading columns cut from each preview line, indexed by line relative to
        /// firstLine; its length is the number of lines in the preview.
        /// </summary>
        public int[] removed;

        public int firstLine;

        public int firstColumn;

        [DebuggerNonUserCode]
        internal PreviewSpanFilter(int[] removed, int firstLine, int firstColumn) {
            this.removed = removed;
            this.firstLine = firstLine;
            this.firstColumn = firstColumn;
        }

        /// <summary>
        /// Returns None, which is null for FSharpOption, when the span falls outside the window.
        /// Otherwise it returns a copy with the relative line and shifted column, keeping the
        /// offset, length, kind and reference.
        /// </summary>
        public override FSharpOption<CodeSpan> Invoke(CodeSpan span) {
            int num = span.line - firstLine;
            // Lines before firstLine, or at or after firstLine plus removed.Length, are outside
            // the preview.
            if (num < 0 || num >= removed.Length) {
                return null;
            }
            int num2 = ((num == 0 ? (span.column - firstColumn) : span.column) - removed[num]);
            // A negative column means the span starts inside text that was cut, so it is dropped
            // rather than clamped.
            if (num2 < 0) {
                return null;
            }
            return FSharpOption<CodeSpan>.Some(new CodeSpan(
                num,
                num2,
                span.startIndex,
                span.length,
                span.kind,
                span.reference
            ));
        }
    }

    /// <summary>
    /// Fold callback for a node with two statement children: the result is the first child's items
    /// followed by the second's. The context path and positions are ignored.
    /// </summary>
    [Serializable]
    internal sealed class StatementListConcatenator : OptimizedClosures.FSharpFunc<NodePath, Folded<Statement, System.Collections.Generic.IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>>, Folded<Statement, System.Collections.Generic.IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>>, ImmutableArray<Position>, System.Collections.Generic.IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>> {
        [DebuggerNonUserCode]
        internal StatementListConcatenator() {
        }

        public override System.Collections.Generic.IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>> Invoke(NodePath ctx, Folded<Statement, System.Collections.Generic.IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>> s1acc, Folded<Statement, System.Collections.Generic.IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>> s2acc, ImmutableArray<Position> p) {
            return SeqModule.Append(s1acc.Result, s2acc.Result);
        }

        /// <summary>
        /// Holds no state, so a single shared instance serves every fold.
        /// </summary>
        internal static readonly StatementListConcatenator Instance = new StatementListConcatenator();
    }

    /// <summary>
    /// Callback that ignores the node path and always returns the sequence it was built with, for
    /// nodes that add no items of their own.
    /// </summary>
    [Serializable]
    internal sealed class ConstantNodeSequence : FSharpFunc<NodePath, System.Collections.Generic.IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>> {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public System.Collections.Generic.IEnumerable<Tuple<NodePath, Tuple<FSharpOption<Vallavan.Syntax.VariableDeclarations>, Statement, ImmutableArray<Position>>>> initial;

        [DebuggerNonUserCode]
        internal ConstantNodeSequence(System.Collections.Generic.IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>> initial) {
            this.initial = initial;
        }

        /// <summary>
        /// The same sequence object is returned on every call, whatever ctx is.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>> Invoke(NodePath ctx) {
            return initial;
        }
    }

    /// <summary>
    /// Passes a single statement child's folded result through unchanged, ignoring the path and
    /// positions.
    /// </summary>
    [Serializable]
    internal sealed class StatementResultSelector2 : OptimizedClosures.FSharpFunc<NodePath, Folded<Statement, System.Collections.Generic.IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>>, ImmutableArray<Position>, System.Collections.Generic.IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>> {
        [DebuggerNonUserCode]
        internal StatementResultSelector2() {
        }

        public override System.Collections.Generic.IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>> Invoke(NodePath ctx, Folded<Statement, System.Collections.Generic.IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>> sacc, ImmutableArray<Position> p) {
            return sacc.Result;
        }

        internal static readonly StatementResultSelector2 Instance = new StatementResultSelector2();
    }

    /// <summary>
    /// Combines the folded results of an assignment's two sides, left then right. The operator,
    /// path and positions are ignored.
    /// </summary>
    [Serializable]
    internal sealed class AssignmentSequenceCombiner : OptimizedClosures.FSharpFunc<NodePath, Folded<Expression, System.Collections.Generic.IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>>, AssignOperator, Folded<Expression, System.Collections.Generic.IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>>, ImmutableArray<Position>, System.Collections.Generic.IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>> {
        [DebuggerNonUserCode]
        internal AssignmentSequenceCombiner() {
        }

        public override System.Collections.Generic.IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>> Invoke(NodePath ctx, Folded<Expression, System.Collections.Generic.IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>> e1acc, AssignOperator op, Folded<Expression, System.Collections.Generic.IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>> e2acc, ImmutableArray<Position> p) {
            return SeqModule.Append(e1acc.Result, e2acc.Result);
        }

        internal static readonly AssignmentSequenceCombiner Instance = new AssignmentSequenceCombiner();
    }

    /// <summary>
    /// Passes a single expression child's folded result through unchanged.
    /// </summary>
    [Serializable]
    internal sealed class ExpressionResultSelector2 : OptimizedClosures.FSharpFunc<NodePath, Folded<Expression, System.Collections.Generic.IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>>, System.Collections.Generic.IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>> {
        [DebuggerNonUserCode]
        internal ExpressionResultSelector2() {
        }

        public override System.Collections.Generic.IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>> Invoke(NodePath ctx, Folded<Expression, System.Collections.Generic.IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>> eacc) {
            return eacc.Result;
        }

        internal static readonly ExpressionResultSelector2 Instance = new ExpressionResultSelector2();
    }

    /// <summary>
    /// For a node made of an expression and two statements, yields the expression's items, then the
    /// first statement's, then the second's.
    /// </summary>
    [Serializable]
    internal sealed class ExpressionStatementsCombiner : OptimizedClosures.FSharpFunc<NodePath, Folded<Expression, System.Collections.Generic.IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>>, Folded<Statement, System.Collections.Generic.IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>>, Folded<Statement, System.Collections.Generic.IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>>, ImmutableArray<Position>, System.Collections.Generic.IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>> {
        [DebuggerNonUserCode]
        internal ExpressionStatementsCombiner() {
        }

        public override System.Collections.Generic.IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>> Invoke(NodePath ctx, Folded<Expression, System.Collections.Generic.IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>> eacc, Folded<Statement, System.Collections.Generic.IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>> s1acc, Folded<Statement, System.Collections.Generic.IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>> s2acc, ImmutableArray<Position> p) {
            // Nested Append calls are lazy, so nothing is enumerated until the combined sequence
            // is consumed.
            return SeqModule.Append(SeqModule.Append(eacc.Result, s1acc.Result), s2acc.Result);
        }

        internal static readonly ExpressionStatementsCombiner Instance = new ExpressionStatementsCombiner();
    }

    /// <summary>
    /// For a node made of one expression and one statement, yields the expression's items before
    /// the statement's.
    /// </summary>
    [Serializable]
    internal sealed class ExpressionStatementCombiner : OptimizedClosures.FSharpFunc<NodePath, Folded<Expression, System.Collections.Generic.IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>>, Folded<Statement, System.Collections.Generic.IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>>, ImmutableArray<Position>, System.Collections.Generic.IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>> {
        [DebuggerNonUserCode]
        internal ExpressionStatementCombiner() {
        }

        public override System.Collections.Generic.IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>> Invoke(NodePath ctx, Folded<Expression, System.Collections.Generic.IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>> eacc, Folded<Statement, System.Collections.Generic.IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>> sacc, ImmutableArray<Position> p) {
            return SeqModule.Append(eacc.Result, sacc.Result);
        }

        internal static readonly ExpressionStatementCombiner Instance = new ExpressionStatementCombiner();
    }

    /// <summary>
    /// For a node made of an expression, its cases and an else case, concatenates the three folded
    /// results in that order.
    /// </summary>
    [Serializable]
    internal sealed class ExpressionCaseCombiner : OptimizedClosures.FSharpFunc<NodePath, Folded<Expression, System.Collections.Generic.IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>>, Folded<Case, System.Collections.Generic.IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>>, Folded<CaseElse, System.Collections.Generic.IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>>, ImmutableArray<Position>, System.Collections.Generic.IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>> {
        [DebuggerNonUserCode]
        internal ExpressionCaseCombiner() {
        }

        public override System.Collections.Generic.IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>> Invoke(NodePath ctx, Folded<Expression, System.Collections.Generic.IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>> eacc, Folded<Case, System.Collections.Generic.IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>> cacc, Folded<CaseElse, System.Collections.Generic.IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>> ceacc, ImmutableArray<Position> p) {
            return SeqModule.Append(SeqModule.Append(eacc.Result, cacc.Result), ceacc.Result);
        }

        internal static readonly ExpressionCaseCombiner Instance = new ExpressionCaseCombiner();
    }
}
