/*
 * Produces lazy token streams for coloring from source text and from already-classified tokens: it
 * slices a span of text into tokens, fills the gaps between given tokens from the raw text, and
 * re-bases token positions by an indent. Each type is a resumable enumerator built on
 * FSharp.Core's GeneratedSequenceBase. The integer pc records where GenerateNext resumes, and
 * GenerateNext returns 0 when finished, 1 after putting a token in current, and 2 when it hands
 * back a whole sequence in next to be enumerated in its place. SourceSliceTokenSequence and
 * FragmentTokenSequence advance a mutable offset cell they share with their caller, so its value
 * depends on how far the consumer has pulled. Close disposes whichever inner enumerators pc says
 * are open, and CheckClose reports whether such cleanup is pending.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan;
using Vallavan.Semantics;
using Vallavan.Syntax;
using Vallavan.Workspace;

namespace Vallavan.Services.WorkspaceQuery
{
    public static partial class CodeColoring
    {
        /// <summary>
        /// Yields the tokens of source from the current offset up to nextPos, then moves offset to
        /// nextPos. States are 0 for not started, 1 or 2 while enumerating the sliced text, and 3
        /// for finished.
        /// </summary>
        [global::System.Serializable]
        internal sealed class SourceSliceTokenSequence : global::Microsoft.FSharp.Core.CompilerServices.GeneratedSequenceBase<CodeColoring.CodeToken>
        {
            public string source;
            /// <summary>
            /// Mutable cell shared with the caller and with every copy made by GetFreshEnumerator.
            /// This sequence reads it at the start to choose the slice and writes it only once the
            /// slice is fully enumerated.
            /// </summary>
            public global::Microsoft.FSharp.Core.FSharpRef<int> offset;
            /// <summary>
            /// Exclusive end index of the slice within source.
            /// </summary>
            public int nextPos;
            /// <summary>
            /// Enumerator over the tokens of the slice; it is open only while pc is 1 or 2.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::System.Collections.Generic.IEnumerator<CodeColoring.CodeToken> @enum;
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public int pc;
            /// <summary>
            /// Last yielded token, returned by LastGenerated; it is reset to default whenever the
            /// sequence ends.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public CodeColoring.CodeToken current;
            /// <summary>
            /// Stores each argument as given; GetFreshEnumerator calls it with pc 0, no enumerator
            /// and no current token.
            /// </summary>
            public SourceSliceTokenSequence(string source, global::Microsoft.FSharp.Core.FSharpRef<int> offset, int nextPos, global::System.Collections.Generic.IEnumerator<CodeColoring.CodeToken> @enum, int pc, CodeColoring.CodeToken current)
            {
                this.source = source;
                this.offset = offset;
                this.nextPos = nextPos;
                this.@enum = @enum;
                this.pc = pc;
                this.current = current;
            }

            public override int GenerateNext(ref global::System.Collections.Generic.IEnumerable<CodeColoring.CodeToken> next)
            {
                // States 1 and 2 go straight to pulling the next slice token, and state 3 means
                // the sequence already ended.
                switch (this.pc)
                {
                    case 1:
                    case 2:
                        break;
                    case 3:
                        this.current = default(CodeColoring.CodeToken);
                        return 0;
                    default:
                        // An empty or inverted range yields nothing and leaves offset untouched,
                        // e.g. offset 15 with nextPos 15.
                        if (this.offset.contents >= this.nextPos)
                        {
                            this.pc = 3;
                            this.current = default(CodeColoring.CodeToken);
                            return 0;
                        }
                        // Takes nextPos minus offset characters starting at offset, e.g. offset 10
                        // and nextPos 15 give the five characters at 10 through 14; the same
                        // offset cell is passed on to CreateTokenSequenceFromText.
                        this.@enum = CodeColoring.CreateTokenSequenceFromText(this.offset, this.source.Substring(this.offset.contents, this.nextPos - this.offset.contents)).GetEnumerator();
                        this.pc = 1;
                        break;
                }

                // After a yield, pc 2 makes the next call resume here to pull the following token.
                if (this.@enum.MoveNext())
                {
                    CodeColoring.CodeToken item = this.@enum.Current;
                    this.pc = 2;
                    this.current = item;
                    return 1;
                }

                // This sequence writes offset only here, after the slice is exhausted; a consumer
                // that stops early leaves offset as it was.
                this.pc = 3;
                global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.Dispose<global::System.Collections.Generic.IEnumerator<CodeColoring.CodeToken>>(this.@enum);
                this.@enum = null;
                this.offset.contents = this.nextPos;
                this.current = default(CodeColoring.CodeToken);
                return 0;
            }

            /// <summary>
            /// Disposes the inner enumerator when one is open (pc 1 or 2) and marks the sequence
            /// finished. pc is set to 3 before disposing, so the loop ends even if disposal throws;
            /// the caught exception is rethrown afterwards.
            /// </summary>
            public override void Close()
            {
                global::System.Exception error = null;
                while (this.pc != 3)
                {
                    try
                    {
                        switch (this.pc)
                        {
                            case 1:
                            case 2:
                                this.pc = 3;
                                global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.Dispose<global::System.Collections.Generic.IEnumerator<CodeColoring.CodeToken>>(this.@enum);
                                break;
                        }
                        this.pc = 3;
                        this.current = default(CodeColoring.CodeToken);
                    }
                    catch (global::System.Exception exception)
                    {
                        error = exception;
                    }
                }
                if (error != null)
                    throw error;
            }

            /// <summary>
            /// True exactly while the inner enumerator is open, which is when Close has something
            /// to dispose.
            /// </summary>
            public override bool CheckClose
            {
                get
                {
                    switch (this.pc)
                    {
                        case 1:
                        case 2: return true;
                    }
                    return false;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            public override CodeColoring.CodeToken LastGenerated
            {
                get { return this.current; }
            }

            /// <summary>
            /// Starts again from pc 0 with the same source and nextPos and the same offset cell, so
            /// a second enumeration sees whatever offset the first one left.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            public override global::System.Collections.Generic.IEnumerator<CodeColoring.CodeToken> GetFreshEnumerator()
            {
                return new SourceSliceTokenSequence(this.source, this.offset, this.nextPos, null, 0, null);
            }
        }

        /// <summary>
        /// Interleaves the given tokens with tokens made from the source text around them, running
        /// from the current offset to the fragment's end. For each token it yields the gap tokens
        /// from offset up to the token's start, then the token itself, and then moves offset to the
        /// token's stop. After the last token, any text up to fragment.sourceRange.StopIndex is
        /// tokenized and spliced in. Example: offset 0, tokens at 5..8 and 12..20, and range stop
        /// 40 give the gap up to 5, the first token, the gap from 8 to 12, the second token, and
        /// then text 20..40.
        /// </summary>
        [global::System.Serializable]
        internal sealed class FragmentTokenSequence : global::Microsoft.FSharp.Core.CompilerServices.GeneratedSequenceBase<CodeColoring.CodeToken>
        {
            /// <summary>
            /// Supplies sourceRange, whose StopIndex bounds the trailing text.
            /// </summary>
            public CodeColoring.Fragment fragment;
            /// <summary>
            /// Tokens to place into the text; each token's StartIndex ends the gap emitted before
            /// it, and its StopIndex becomes the new offset.
            /// </summary>
            public IEnumerable<CodeColoring.CodeToken> tokens;
            public string source;
            /// <summary>
            /// Shared cell marking how far source has been covered; it moves to a token's StopIndex
            /// only when the sequence resumes after yielding that token.
            /// </summary>
            public global::Microsoft.FSharp.Core.FSharpRef<int> offset;
            /// <summary>
            /// The outer token being processed, kept across the gap yields so it can be emitted
            /// after them; state 4 clears it.
            /// </summary>
            public CodeColoring.CodeToken token;
            /// <summary>
            /// Position of the current outer token; its StartIndex ends the gap and its StopIndex
            /// becomes the next offset.
            /// </summary>
            public Vallavan.Syntax.Position tokenPosition;
            /// <summary>
            /// Walks tokens and stays open in states 1 to 4.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::System.Collections.Generic.IEnumerator<CodeColoring.CodeToken> @enum;
            /// <summary>
            /// Walks the gap tokens before the current outer token and is open only in states 2 and
            /// 3.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::System.Collections.Generic.IEnumerator<CodeColoring.CodeToken> enum0;
            /// <summary>
            /// States are 0 start, 1 take the next token, 2 and 3 yield gap tokens, 4 just yielded
            /// the outer token, 5 tail sequence handed over, and 6 finished.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public int pc;
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public CodeColoring.CodeToken current;
            /// <summary>
            /// Stores each argument as given; GetFreshEnumerator passes pc 0 and empty token state.
            /// </summary>
            public FragmentTokenSequence(CodeColoring.Fragment fragment, IEnumerable<CodeColoring.CodeToken> tokens, string source, global::Microsoft.FSharp.Core.FSharpRef<int> offset, CodeColoring.CodeToken token, Vallavan.Syntax.Position tokenPosition, global::System.Collections.Generic.IEnumerator<CodeColoring.CodeToken> @enum, global::System.Collections.Generic.IEnumerator<CodeColoring.CodeToken> enum0, int pc, CodeColoring.CodeToken current)
            {
                this.fragment = fragment;
                this.tokens = tokens;
                this.source = source;
                this.offset = offset;
                this.token = token;
                this.tokenPosition = tokenPosition;
                this.@enum = @enum;
                this.enum0 = enum0;
                this.pc = pc;
                this.current = current;
            }

            public override int GenerateNext(ref global::System.Collections.Generic.IEnumerable<CodeColoring.CodeToken> next)
            {
                switch (this.pc)
                {
                    case 1:
                    case 2:
                    case 3:
                        break;
                    // Resuming after the outer token was yielded: offset moves past it first, so
                    // the next gap starts at this token's stop.
                    case 4:
                        this.offset.contents = this.tokenPosition.StopIndex;
                        this.tokenPosition = default(Vallavan.Syntax.Position);
                        this.token = default(CodeColoring.CodeToken);
                        this.pc = 1;
                        break;
                    // Control returns here only after the spliced tail sequence has been fully
                    // consumed, so the whole sequence ends.
                    case 5:
                        this.pc = 6;
                        this.current = default(CodeColoring.CodeToken);
                        return 0;
                    case 6:
                        this.current = default(CodeColoring.CodeToken);
                        return 0;
                    default:
                        // First call: open the token enumerator and fall into state 1.
                        this.@enum = this.tokens.GetEnumerator();
                        this.pc = 1;
                        break;
                }

                if (this.pc == 1)
                {
                    if (!this.@enum.MoveNext())
                    {
                        this.pc = 6;
                        global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.Dispose<global::System.Collections.Generic.IEnumerator<CodeColoring.CodeToken>>(this.@enum);
                        this.@enum = null;
                        // With no tokens left, any text between offset and the fragment's stop is
                        // tokenized and returned with code 2 so the caller enumerates it in place
                        // of this sequence; e.g. offset 20 and stop 40 splice in the 20 characters
                        // starting at 20.
                        if (this.offset.contents < this.fragment.sourceRange.StopIndex)
                        {
                            this.pc = 5;
                            next = CodeColoring.CreateTokenSequenceFromText(this.offset, this.source.Substring(this.offset.contents, this.fragment.sourceRange.StopIndex - this.offset.contents));
                            return 2;
                        }
                        // Offset is already at or past the fragment's stop, so there is no
                        // trailing text.
                        this.current = default(CodeColoring.CodeToken);
                        return 0;
                    }
                    this.token = this.@enum.Current;
                    this.tokenPosition = this.token.Position;
                    // Gap tokens run from the current offset up to where this token starts.
                    this.enum0 = CodeColoring.CreateTokenSequenceFromSource(this.source, this.offset, this.tokenPosition.StartIndex).GetEnumerator();
                    this.pc = 2;
                }

                // Reached both straight from state 2 and when resuming in state 3, draining the
                // gap before the outer token.
                if (this.enum0.MoveNext())
                {
                    CodeColoring.CodeToken item = this.enum0.Current;
                    this.pc = 3;
                    this.current = item;
                    return 1;
                }

                // Once the gap is exhausted it is disposed and the outer token is yielded; pc 4
                // defers the offset update to the next call.
                this.pc = 1;
                global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.Dispose<global::System.Collections.Generic.IEnumerator<CodeColoring.CodeToken>>(this.enum0);
                this.enum0 = null;
                this.pc = 4;
                this.current = this.token;
                return 1;
            }

            /// <summary>
            /// Disposes the gap enumerator and then the token enumerator in states 2 and 3, and
            /// only the token enumerator in states 1 and 4; state 5 has nothing open. pc is set to
            /// 1 before the first disposal, so if that throws, the next pass still disposes the
            /// token enumerator; the caught exception is rethrown at the end.
            /// </summary>
            public override void Close()
            {
                global::System.Exception error = null;
                while (this.pc != 6)
                {
                    try
                    {
                        switch (this.pc)
                        {
                            case 2:
                            case 3:
                                this.pc = 1;
                                global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.Dispose<global::System.Collections.Generic.IEnumerator<CodeColoring.CodeToken>>(this.enum0);
                                this.pc = 6;
                                global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.Dispose<global::System.Collections.Generic.IEnumerator<CodeColoring.CodeToken>>(this.@enum);
                                break;
                            case 1:
                            case 4:
                                this.pc = 6;
                                global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.Dispose<global::System.Collections.Generic.IEnumerator<CodeColoring.CodeToken>>(this.@enum);
                                break;
                        }
                        this.pc = 6;
                        this.current = default(CodeColoring.CodeToken);
                    }
                    catch (global::System.Exception exception)
                    {
                        error = exception;
                    }
                }
                if (error != null)
                    throw error;
            }

            /// <summary>
            /// True in states 1 to 4, while the token enumerator is open.
            /// </summary>
            public override bool CheckClose
            {
                get
                {
                    switch (this.pc)
                    {
                        case 1: return true;
                        case 2: return true;
                        case 3: return true;
                        case 4: return true;
                    }
                    return false;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            public override CodeColoring.CodeToken LastGenerated
            {
                get { return this.current; }
            }

            /// <summary>
            /// Fresh run from state 0 with no current token, sharing fragment, tokens, source and
            /// the offset cell with this instance.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            public override global::System.Collections.Generic.IEnumerator<CodeColoring.CodeToken> GetFreshEnumerator()
            {
                Vallavan.Syntax.Position voption = default;
                return new CodeColoring.FragmentTokenSequence(this.fragment, this.tokens, this.source, this.offset, null, voption, null,
                               null, 0, null);
            }
        }

        /// <summary>
        /// Re-bases tokens for text shown with indent leading characters removed. Blanks and
        /// comments at a line start have their start moved right, and continuation lines of text
        /// literals have their indent reduced. All other tokens pass through unchanged, as do
        /// blanks or comments that are not at a line start. atLineStart is set true on resuming
        /// after a Newline and false after any other token.
        /// </summary>
        [global::System.Serializable]
        internal sealed class IndentedTokenSequence : global::Microsoft.FSharp.Core.CompilerServices.GeneratedSequenceBase<CodeColoring.CodeToken>
        {
            /// <summary>
            /// Text the token positions index into; it is read for the tab and whitespace checks.
            /// </summary>
            public string source;
            public IEnumerable<CodeColoring.CodeToken> tokens;
            /// <summary>
            /// Count added to StartIndex for leading blanks and subtracted from literal
            /// continuation indents.
            /// </summary>
            public int indent;
            /// <summary>
            /// Shared cell whose initial value decides whether the first token counts as at a line
            /// start; afterwards it tells whether the last yielded token was a Newline.
            /// </summary>
            public global::Microsoft.FSharp.Core.FSharpRef<bool> atLineStart;
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::System.Collections.Generic.IEnumerator<CodeColoring.CodeToken> @enum;
            /// <summary>
            /// States are 0 start, 1 just opened, 2 after a Newline, 3 to 7 after any other token,
            /// and 8 finished; the resume branch uses them to update atLineStart.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public int pc;
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public CodeColoring.CodeToken current;
            /// <summary>
            /// Stores each argument as given; GetFreshEnumerator passes pc 0, no enumerator and no
            /// current token.
            /// </summary>
            public IndentedTokenSequence(string source, IEnumerable<CodeColoring.CodeToken> tokens, int indent, global::Microsoft.FSharp.Core.FSharpRef<bool> atLineStart, global::System.Collections.Generic.IEnumerator<CodeColoring.CodeToken> @enum, int pc, CodeColoring.CodeToken current)
            {
                this.source = source;
                this.tokens = tokens;
                this.indent = indent;
                this.atLineStart = atLineStart;
                this.@enum = @enum;
                this.pc = pc;
                this.current = current;
            }

            public override int GenerateNext(ref global::System.Collections.Generic.IEnumerable<CodeColoring.CodeToken> next)
            {
                switch (this.pc)
                {
                    case 1:
                        break;
                    // The flag changes when the consumer asks for the next token, not when a token
                    // is yielded, so it always describes the token handed out last.
                    case 2:
                        this.atLineStart.contents = true;
                        break;
                    case 3:
                    case 4:
                    case 5:
                    case 6:
                    case 7:
                        this.atLineStart.contents = false;
                        break;
                    case 8:
                        this.current = default(CodeColoring.CodeToken);
                        return 0;
                    default:
                        this.@enum = this.tokens.GetEnumerator();
                        this.pc = 1;
                        break;
                }

                if (this.@enum.MoveNext())
                {
                    CodeColoring.CodeToken codeToken = this.@enum.Current;
                    switch (codeToken.Tag)
                    {
                        case CodeColoring.CodeToken.Tags.Newline:
                            this.pc = 2;
                            this.current = codeToken;
                            return 1;

                        case CodeColoring.CodeToken.Tags.Blanks:
                            if (this.atLineStart.contents)
                            {
                                CodeColoring.CodeToken.Blanks _blanks = (CodeColoring.CodeToken.Blanks)codeToken;
                                Vallavan.Syntax.Position item1 = _blanks.item1;
                                // Leading blanks that contain a tab keep their full span and carry
                                // indent in the value option instead of being trimmed.
                                if (CodeColoring.containsTab(this.source, codeToken))
                                {
                                    this.pc = 3;
                                    this.current = CodeColoring.CodeToken.NewBlanks(item1,
                                                       FSharpValueOption<int>.NewValueSome(this.indent));
                                    return 1;
                                }
                                // Without a tab the start moves right by indent, capped at the
                                // stop, e.g. start 100, stop 108 and indent 4 give 104..108, while
                                // indent 12 gives the empty 108..108.
                                this.pc = 4;
                                this.current = CodeColoring.CodeToken.NewBlanks(new Vallavan.Syntax.Position(item1.Line, 0,
                                                                      Math.Min(item1.StartIndex + this.indent, item1.StopIndex),
                                                                      item1.StopIndex),
                                                   FSharpValueOption<int>.ValueNone);
                                return 1;
                            }
                            // Blanks after text on the same line are yielded unchanged by the
                            // fallback below.
                            break;

                        case CodeColoring.CodeToken.Tags.Comment:
                            if (this.atLineStart.contents)
                            {
                                CodeColoring.CodeToken.Comment vcomment = (CodeColoring.CodeToken.Comment)codeToken;
                                Vallavan.Syntax.Position item = vcomment.item;
                                // The start moves by the FindFirstNonWhitespace result when there
                                // is one, else by indent, and is capped at StopIndex; e.g. no
                                // result, indent 4 and span 50..70 give 54..70.
                                FSharpValueOption<int> firstNonWhitespace = CodeColoring.FindFirstNonWhitespace(this.source, this.indent, item.StartIndex);
                                int num = firstNonWhitespace.IsSome ? firstNonWhitespace.Value : this.indent;
                                this.pc = 5;
                                this.current =
                                    CodeColoring.CodeToken.NewComment(new Vallavan.Syntax.Position(item.Line, 0,
                                                                                Math.Min(item.StartIndex + num, item.StopIndex),
                                                                                item.StopIndex));
                                return 1;
                            }
                            break;

                        // Handled whether or not atLineStart is set; the stored indent is reduced
                        // by indent with no lower bound, so 6 with indent 4 gives 2, and 2 gives
                        // -2.
                        case CodeColoring.CodeToken.Tags.TextLiteralSubsequentLine:
                            CodeColoring.CodeToken.TextLiteralSubsequentLine gg = (CodeColoring.CodeToken.TextLiteralSubsequentLine)codeToken;
                            var lpart = gg.item2;
                            var lindent = gg._indent;
                            this.pc = 6;
                            this.current = CodeColoring.CodeToken.NewTextLiteralSubsequentLine(lindent - this.indent, lpart);
                            return 1;
                    }

                    // Every other token, plus blanks or comments not at a line start, is yielded
                    // as is.
                    this.pc = 7;
                    this.current = codeToken;
                    return 1;
                }

                // Source exhausted: the enumerator is disposed and the sequence ends in state 8.
                this.pc = 8;
                global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.Dispose<global::System.Collections.Generic.IEnumerator<CodeColoring.CodeToken>>(this.@enum);
                this.@enum = null;
                this.pc = 8;
                this.current = default(CodeColoring.CodeToken);
                return 0;
            }

            /// <summary>
            /// Any state other than 0 and 8 has the token enumerator open, so it is disposed. pc is
            /// set to 8 first, so the loop ends even if disposal throws, and that exception is
            /// rethrown.
            /// </summary>
            public override void Close()
            {
                global::System.Exception error = null;
                while (this.pc != 8)
                {
                    try
                    {
                        if (this.pc != 0)
                        {
                            this.pc = 8;
                            global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.Dispose<global::System.Collections.Generic.IEnumerator<CodeColoring.CodeToken>>(this.@enum);
                        }
                        this.pc = 8;
                        this.current = default(CodeColoring.CodeToken);
                    }
                    catch (global::System.Exception exception)
                    {
                        error = exception;
                    }
                }
                if (error != null)
                    throw error;
            }

            /// <summary>
            /// True in every state except not started and finished, matching the states in which
            /// Close disposes the enumerator.
            /// </summary>
            public override bool CheckClose
            {
                get
                {
                    switch (this.pc)
                    {
                        case 0: return false;
                        case 8: return false;
                    }
                    return true;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            public override CodeColoring.CodeToken LastGenerated
            {
                get { return this.current; }
            }

            /// <summary>
            /// Fresh run from state 0, sharing source, tokens, indent and the atLineStart cell, so
            /// its starting line-start state is whatever the previous run left.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            public override global::System.Collections.Generic.IEnumerator<CodeColoring.CodeToken> GetFreshEnumerator()
            {
                return new IndentedTokenSequence(this.source, this.tokens, this.indent, this.atLineStart, null, 0, null);
            }
        }

        [global::System.Serializable]
        internal sealed partial class NamespaceFormatTokens : global::Microsoft.FSharp.Core.CompilerServices.GeneratedSequenceBase<CodeColoring.CodeToken>
        {
            /// <summary>
            /// Holds the state of a token sequence with three nested enumerators: two over
            /// CodeToken values and one over Identifier values.
            /// </summary>
            public CodeColoring.Options options;
            public IEnumerable<CodeColoring.CodeToken> tokens;
            /// <summary>
            /// Two separate mutable bool cells, each shared with whoever passed it into the
            /// constructor.
            /// </summary>
            public global::Microsoft.FSharp.Core.FSharpRef<bool> lastHadANamespace;
            public global::Microsoft.FSharp.Core.FSharpRef<bool> lastHadANamespace0;
            public CodeColoring.CodeToken token;
            public Vallavan.Workspace.QualifiedObjectReference qoref;
            public Vallavan.Syntax.QualifiedName qname;
            /// <summary>
            /// Mutable int cell shared with the constructor's caller, like the bool cells above.
            /// </summary>
            public global::Microsoft.FSharp.Core.FSharpRef<int> qcount;
            public Vallavan.Syntax.Identifier id;
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::System.Collections.Generic.IEnumerator<CodeColoring.CodeToken> @enum;
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::System.Collections.Generic.IEnumerator<CodeColoring.CodeToken> enum0;
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::System.Collections.Generic.IEnumerator<Vallavan.Syntax.Identifier> enum1;
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public int pc;
            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public CodeColoring.CodeToken current;
            /// <summary>
            /// Stores every argument into the field of the same name without checking it.
            /// </summary>
            public NamespaceFormatTokens(CodeColoring.Options options, IEnumerable<CodeColoring.CodeToken> tokens, global::Microsoft.FSharp.Core.FSharpRef<bool> lastHadANamespace, global::Microsoft.FSharp.Core.FSharpRef<bool> lastHadANamespace0, CodeColoring.CodeToken token, Vallavan.Workspace.QualifiedObjectReference qoref, Vallavan.Syntax.QualifiedName qname, global::Microsoft.FSharp.Core.FSharpRef<int> qcount, Vallavan.Syntax.Identifier id, global::System.Collections.Generic.IEnumerator<CodeColoring.CodeToken> @enum, global::System.Collections.Generic.IEnumerator<CodeColoring.CodeToken> enum0, global::System.Collections.Generic.IEnumerator<Vallavan.Syntax.Identifier> enum1, int pc, CodeColoring.CodeToken current)
            {
                this.options = options;
                this.tokens = tokens;
                this.lastHadANamespace = lastHadANamespace;
                this.lastHadANamespace0 = lastHadANamespace0;
                this.token = token;
                this.qoref = qoref;
                this.qname = qname;
                this.qcount = qcount;
                this.id = id;
                this.@enum = @enum;
                this.enum0 = enum0;
                this.enum1 = enum1;
                this.pc = pc;
                this.current = current;
            }
        }
    }
}
