/*
 * Turns a code fragment's tokens into display pieces: text runs per token, tokens grouped into
 * numbered lines, spans keyed to line-start offsets, and a filtered subset of spans for previews.
 * Most functions return lazy sequence objects that capture the fragment, options or token stream
 * and do their work only when enumerated. fragmentSpans first passes tokens through withGaps and
 * then maps each token to spans using the offsets lineStarts produces. previewSpans uses the same
 * offsets to find which line a start offset falls in before filtering spans. toLines numbers the
 * groups produced from the tokens by their index, together with procedureOffsetLineNo.
 */
namespace Vallavan.Services.WorkspaceQuery
{
    public static partial class CodeColoring
    {
        /// <summary>
        /// withGaps: CodeColoring.Fragment -> seq&lt;CodeColoring.CodeToken> -> seq&lt;CodeColoring.CodeToken>
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationArgumentCounts(new[] { 1, 1 })]
        public static global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> withGaps(global::Vallavan.Services.WorkspaceQuery.CodeColoring.Fragment fragment, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> tokens) =>
            new global::Vallavan.Services.WorkspaceQuery.CodeColoring.FragmentTokenSequence(fragment, tokens, fragment.sourceText, new global::Microsoft.FSharp.Core.FSharpRef<int>(fragment.sourceRange.StartIndex), null, default(global::Vallavan.Syntax.Position), null, null, 0, null);

        /// <summary>
        /// withNamespaceFormat: CodeColoring.Options -> seq&lt;CodeColoring.CodeToken> -> seq&lt;CodeColoring.CodeToken>
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationArgumentCounts(new[] { 1, 1 })]
        public static global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> withNamespaceFormat(global::Vallavan.Services.WorkspaceQuery.CodeColoring.Options options, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> tokens) =>
            new global::Vallavan.Services.WorkspaceQuery.CodeColoring.NamespaceFormatTokens(options, tokens, null, null, null, null, default(global::Vallavan.Syntax.QualifiedName), null, null, null, null, null, 0, null);

        /// <summary>
        /// joinBlanks: CodeColoring.Fragment -> seq&lt;CodeColoring.CodeToken> -> seq&lt;CodeColoring.CodeToken>
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationArgumentCounts(new[] { 1, 1 })]
        public static global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> joinBlanks(global::Vallavan.Services.WorkspaceQuery.CodeColoring.Fragment fragment, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> tokens)
        {
            // Because joinBlanks is an iterator, this list is not built when joinBlanks is called,
            // only when its result is enumerated, and it is shared with the joining sequence
            // below.
            var tokens_1 = new global::System.Collections.Generic.List<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>();
            // prev holds the previous token seen while joining and starts with no value. It and
            // tokens_1 are created afresh on each pass over the sequence and handed to it.
            var prev = new global::Microsoft.FSharp.Core.FSharpRef<global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>(global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>.ValueNone);
            // The joining sequence receives the same list and ref cell that were just created, so
            // any state it keeps between tokens lives in these two objects rather than in the
            // sequence itself.
            foreach (var token in new global::Vallavan.Services.WorkspaceQuery.CodeColoring.BlankJoiningTokens(fragment, tokens, tokens_1, prev, null, null, 0, null))
            {
                // Tokens are passed on exactly as the inner sequence yields them; the outer loop
                // only puts off creating the shared state until enumeration begins.
                yield return token;
            }
        }

        /// <summary>
        /// toLines: CodeColoring.Fragment -> bool -> int -> seq&lt;CodeColoring.CodeToken> -> seq&lt;CodeColoring.CodeLineTokens>
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationArgumentCounts(new[] { 1, 1, 1, 1 })]
        public static global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeLineTokens> toLines(global::Vallavan.Services.WorkspaceQuery.CodeColoring.Fragment fragment, bool showComments, int procedureOffsetLineNo, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> tokens) =>
            global::Microsoft.FSharp.Collections.SeqModule.MapIndexed<global::System.Tuple<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken[], int>, global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeLineTokens>((global::Microsoft.FSharp.Core.FSharpFunc<int, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken[], int>, global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeLineTokens>>)new global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeLineTokensFactory(fragment, procedureOffsetLineNo, fragment.sourceText), (global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken[], int>>)new global::Vallavan.Services.WorkspaceQuery.CodeColoring.LineGroupedTokens(fragment, showComments, tokens, null, null, null, default(global::Vallavan.Syntax.Position), null, 0, null));

        /// <summary>
        /// runs: CodeColoring.Options -> string -> CodeColoring.CodeToken -> seq&lt;CodeColoring.CodeRun>
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationArgumentCounts(new[] { 1, 1, 1 })]
        public static global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeRun> runs(global::Vallavan.Services.WorkspaceQuery.CodeColoring.Options options, string source, global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken token)
        {
            // Most cases yield at most one run. TextLiteralSubsequentLine instead returns a whole
            // run sequence. A run's text comes from a stored name, a built space string, or a
            // slice of source.
            switch (token.Tag)
            {
                case global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken.Tags.Identifier:
                {
                    // The run text is the Name held in the token's item2, not a slice of source,
                    // while the kind still comes from the token.
                    var item2 = ((global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken.Identifier)token).item2;
                    return global::Microsoft.FSharp.Collections.SeqModule.Singleton<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeRun>(new global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeRun(item2.Name, token.Kind, token));
                }

                case global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken.Tags.ClearRecord:
                {
                    // Same handling as Identifier: the run text is the stored Name, not text taken
                    // from source.
                    var item2_1 = ((global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken.ClearRecord)token).item2;
                    return global::Microsoft.FSharp.Collections.SeqModule.Singleton<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeRun>(new global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeRun(item2_1.Name, token.Kind, token));
                }

                case global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken.Tags.TextLiteralSubsequentLine:
                {
                    var _indent = ((global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken.TextLiteralSubsequentLine)token)._indent;
                    // Source, the token and its indent are handed to CodeRunSequence, which
                    // decides how many runs this token produces.
                    return new global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeRunSequence(source, token, _indent, 0, default(global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeRun));
                }

                case global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken.Tags.Blanks:
                {
                    var item1 = ((global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken.Blanks)token).item1;
                    var _indent_1 = ((global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken.Blanks)token)._indent;
                    // Finds the offset where the line holding the blanks begins. With source
                    // "ab\ncd  " and blanks starting at 5, the last '\n' before offset 5 is at 2,
                    // so start is 3. With no newline before the blanks, the -1 result maps to 0.
                    int start = global::System.MemoryExtensions.LastIndexOf<char>(global::System.MemoryExtensions.AsSpan(source, 0, item1.StartIndex), '\n') switch
                    {
                        -1 => 0,
                        var i => i + 1,
                    };
                    // The untabbed width of the text between line start and the blanks, reduced
                    // modulo 4, becomes the starting column passed when measuring the blanks
                    // themselves.
                    int column = global::Vallavan.Services.WorkspaceQuery.CodeColoring.untabbedLength(global::System.MemoryExtensions.AsSpan(source, start, item1.StartIndex - start), 0) % 4;
                    // The width of the blank text itself, measured from the column just computed,
                    // so that the blank run's width takes its position on the line into account.
                    int length = global::Vallavan.Services.WorkspaceQuery.CodeColoring.untabbedLength(global::System.MemoryExtensions.AsSpan(source, item1.StartIndex, item1.StopIndex - item1.StartIndex), column);
                    char c = ' ';
                    int count = length;
                    int n;
                    // Without an indent nothing is subtracted, and the run covers the full
                    // measured width.
                    if (_indent_1.IsNone)
                    {
                        n = 0;
                    }
                    else
                    {
                        n = _indent_1.Value;
                    }
                    // The indent is removed from the width, so n must not exceed length, or the
                    // string constructor throws for a negative count. Whitespace is used as the
                    // kind whatever the token's own kind is.
                    return global::Microsoft.FSharp.Collections.SeqModule.Singleton<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeRun>(new global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeRun(new string(c, count - n), global::Vallavan.Services.WorkspaceQuery.CodeKind.Whitespace, token));
                }

                case global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken.Tags.Comment:
                {
                    // When options.showComments2 is false, the comment yields no run at all rather
                    // than an empty one, so it adds nothing to the output.
                    if (options.showComments2)
                    {
                        return global::Microsoft.FSharp.Collections.SeqModule.Singleton<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeRun>(new global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeRun(global::Vallavan.Services.WorkspaceQuery.CodeColoring.ExtractTokenText(source, token, null), global::Vallavan.Services.WorkspaceQuery.CodeKind.Comment, token));
                    }
                    else
                    {
                        return global::Microsoft.FSharp.Collections.SeqModule.Empty<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeRun>();
                    }
                }

                case global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken.Tags.LineIsCommitted:
                    // LineIsCommitted tokens never produce visible text.
                    return global::Microsoft.FSharp.Collections.SeqModule.Empty<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeRun>();

                default:
                    // All other tokens take their text from source through ExtractTokenText and
                    // keep their own kind.
                    return global::Microsoft.FSharp.Collections.SeqModule.Singleton<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeRun>(new global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeRun(global::Vallavan.Services.WorkspaceQuery.CodeColoring.ExtractTokenText(source, token, null), token.Kind, token));
            }
        }

        /// <summary>
        /// fragmentSpans: int[] -> CodeColoring.Fragment -> seq&lt;CodeColoring.CodeToken> -> seq&lt;Vallavan.CodeSpan>
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationArgumentCounts(new[] { 1, 1, 1 })]
        public static global::System.Collections.Generic.IEnumerable<global::Vallavan.CodeSpan> fragmentSpans(int[] lineStarts, global::Vallavan.Services.WorkspaceQuery.CodeColoring.Fragment fragment, global::System.Collections.Generic.IEnumerable<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> tokens) =>
            global::Microsoft.FSharp.Collections.SeqModule.Collect<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken, global::System.Collections.Generic.IEnumerable<global::Vallavan.CodeSpan>, global::Vallavan.CodeSpan>((global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken, global::System.Collections.Generic.IEnumerable<global::Vallavan.CodeSpan>>)new global::Vallavan.Services.WorkspaceQuery.CodeColoring.TokenSpanMapper(lineStarts), global::Vallavan.Services.WorkspaceQuery.CodeColoring.withGaps(fragment, tokens));

        /// <summary>
        /// lineStarts: string -> int[]
        /// </summary>
        public static int[] lineStarts(string source)
        {
            var xs = new global::System.Collections.Generic.List<int>();
            global::System.Collections.Generic.List<int> this_1 = xs;
            // Offset 0 is always the first entry, so an empty source gives [0] and the array is
            // never empty.
            this_1.Add(0);
            // For an empty source end_ is -1, which is below i, so the scan is skipped.
            int end_ = source.Length - 1;
            var i = 0;
            if (end_ >= i)
            {
                do
                {
                    if (source[i] == '\n')
                    {
                        // The next line starts just after each newline. For "ab\ncd\n" the result
                        // is [0, 3, 6], so a trailing newline adds a start equal to the source
                        // length.
                        xs.Add(i + 1);
                    }

                    i = i + 1;
                }
                while (i != end_ + 1);
            }
            // The result is in ascending order, which the binary search in previewSpans needs.
            return global::Microsoft.FSharp.Collections.ArrayModule.OfSeq<int>(xs);
        }

        /// <summary>
        /// previewSpans: int[] -> int -> int[] -> Vallavan.CodeSpan[] -> Vallavan.CodeSpan[]
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationArgumentCounts(new[] { 1, 1, 1, 1 })]
        public static global::Vallavan.CodeSpan[] previewSpans(int[] starts, int start, int[] removed, global::Vallavan.CodeSpan[] spans)
        {
            int i;
            // starts must be sorted ascending, as lineStarts returns it. An exact hit means start
            // is the first offset of that line.
            int pattern = global::System.Array.BinarySearch<int>(starts, start);
            if (pattern >= 0)
            {
                i = pattern;
            }
            else
            {
                // A miss returns the complement of the insertion point, and stepping back one
                // gives the line that contains start. With starts [0, 3, 6] and start 4, ~pattern
                // is 2, so i is 1. A negative start would give i = -1, so start must be at least
                // starts[0].
                i = ~pattern - 1;
            }
            // Despite its name, this is start's offset within line i, not a line number. In the
            // example it is 4 - 3 = 1.
            int line = start - starts[i];
            // Each span is kept, possibly altered, only when the filter returns a value for it.
            // The filter takes the removed array, the line index and the in-line offset.
            return global::Microsoft.FSharp.Collections.ArrayModule.Choose<global::Vallavan.CodeSpan, global::Vallavan.CodeSpan>((global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.CodeSpan, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.CodeSpan>>)new global::Vallavan.Services.WorkspaceQuery.CodeColoring.PreviewSpanFilter(removed, i, line), spans);
        }
    }
}
