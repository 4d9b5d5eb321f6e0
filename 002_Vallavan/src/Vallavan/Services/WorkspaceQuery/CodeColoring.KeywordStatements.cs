/*
 * Builds lazily produced sequences of coloring tokens for statement nodes made of keyword or colon
 * tokens and already-folded child expressions and statements. The tokenizer classes are function
 * objects reached through their static Instance. Their Invoke only builds a sequence object that
 * holds the folded children and the position array. The sequence objects follow FSharp.Core's
 * GeneratedSequenceBase protocol: GenerateNext returns 1 when LastGenerated holds a new token, 2
 * when it hands a whole child sequence back through next to be enumerated in place, and 0 when
 * finished, while Close disposes any child enumerator still open. Keyword and colon tokens take
 * their locations from the position array in order, index 0 first and then index 1.
 */
namespace Vallavan.Services.WorkspaceQuery
{
    using System;
    using System.Collections.Generic;
    using System.Collections.Immutable;
    using System.Diagnostics;
    using Microsoft.FSharp.Core;
    using Microsoft.FSharp.Core.CompilerServices;

    public static partial class CodeColoring
    {
        /// <summary>
        /// Yields every token of the folded expression, then a colon token at Positions[0], then
        /// splices in the statement's tokens. For an expression yielding A and B, successive calls
        /// give A (state 2), B (state 2), the colon (state 3), then the statement sequence through
        /// next (return 2, state 4), and finally 0.
        /// </summary>
        [Serializable]
        internal sealed class ExpressionColonStatementTokens : GeneratedSequenceBase<CodeColoring.CodeToken>
        {
            public Vallavan.Folder.Folded<Vallavan.Syntax.Expression, System.Collections.Generic.IEnumerable<CodeColoring.CodeToken>> Expression;
            /// <summary>
            /// Its Result is handed over whole through next rather than walked here, so no
            /// enumerator is kept for it and Close has nothing to release for it.
            /// </summary>
            public Vallavan.Folder.Folded<Vallavan.Syntax.Statement, System.Collections.Generic.IEnumerable<CodeColoring.CodeToken>> Statement;
            /// <summary>
            /// Only index 0 is read, for the colon, so at least one element is required; the read
            /// happens only after the expression tokens run out.
            /// </summary>
            public System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> Positions;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public System.Collections.Generic.IEnumerator<CodeColoring.CodeToken> @enum;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public int State;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public CodeColoring.CodeToken current;

            /// <summary>
            /// A start-of-sequence instance takes state 0 with a null enumerator and null current,
            /// as GetFreshEnumerator passes.
            /// </summary>
            public ExpressionColonStatementTokens(
                Vallavan.Folder.Folded<Vallavan.Syntax.Expression, System.Collections.Generic.IEnumerable<CodeColoring.CodeToken>> expression,
                Vallavan.Folder.Folded<Vallavan.Syntax.Statement, System.Collections.Generic.IEnumerable<CodeColoring.CodeToken>> statement,
                System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> positions,
                System.Collections.Generic.IEnumerator<CodeColoring.CodeToken> enumerator,
                int state,
                CodeColoring.CodeToken current)
            {
                this.Expression = expression;
                this.Statement = statement;
                this.Positions = positions;
                this.@enum = enumerator;
                this.State = state;
                this.current = current;
            }

            /// <summary>
            /// Each call resumes from State, does one step and records where the next call picks
            /// up.
            /// </summary>
            public override int GenerateNext(ref System.Collections.Generic.IEnumerable<CodeColoring.CodeToken> next)
            {
                bool moveNext;
                switch (this.State)
                {
                    // State 1 is left on entry only when the MoveNext of the previous call threw,
                    // because a normal MoveNext always moves State on; the remaining expression
                    // tokens are then skipped and control goes straight to disposal and the colon.
                    case 1:
                        moveNext = false;
                        break;
                    // The previous call yielded an expression token, so pulling continues from the
                    // same enumerator.
                    case 2:
                        moveNext = true;
                        break;
                    // The colon was the last token; Statement.Result is read only now and returned
                    // through next with code 2, so the base class enumerates it in place.
                    case 3:
                        this.State = 4;
                        next = this.Statement.Result;
                        return 2;
                    // Control comes back here after the spliced statement sequence has run out, so
                    // the sequence ends.
                    case 4:
                        this.State = 5;
                        this.current = null;
                        return 0;
                    // Repeated calls after the end keep returning 0.
                    case 5:
                        this.current = null;
                        return 0;
                    // First call: the expression's Result is read only here, so building the
                    // object evaluates nothing.
                    default:
                        this.@enum = this.Expression.Result.GetEnumerator();
                        this.State = 1;
                        moveNext = true;
                        break;
                }

                // The short-circuit keeps MoveNext from being called again when state 1 chose to
                // skip.
                if (moveNext && this.@enum.MoveNext())
                {
                    this.State = 2;
                    this.current = this.@enum.Current;
                    return 1;
                }

                // State becomes 5 before Dispose so a Dispose that throws leaves the sequence
                // finished and Close will not dispose the same enumerator again.
                this.State = 5;
                LanguagePrimitives.IntrinsicFunctions.Dispose(this.@enum);
                this.@enum = null;
                // State 3 makes the next call splice the statement; the colon is yielded now at
                // Positions[0], even when the expression produced no tokens.
                this.State = 3;
                this.current = CodeColoring.CodeToken.NewColon(this.Positions[0]);
                return 1;
            }

            /// <summary>
            /// Repeats until State is 5; when an expression enumerator is open (state 1 or 2) it is
            /// disposed once, since State is set to 5 before Dispose. An exception from Dispose is
            /// kept and rethrown after the loop, by which point the sequence is already marked
            /// finished.
            /// </summary>
            public override void Close()
            {
                System.Exception error = null;
                while (this.State != 5)
                {
                    try
                    {
                        if (this.State == 1 || this.State == 2)
                        {
                            this.State = 5;
                            LanguagePrimitives.IntrinsicFunctions.Dispose(this.@enum);
                        }
                        this.State = 5;
                        this.current = null;
                    }
                    catch (System.Exception ex)
                    {
                        error = ex;
                    }
                }
                if (error != null) throw error;
            }

            /// <summary>
            /// True only while the expression enumerator is open, the one condition under which
            /// Close has something to release.
            /// </summary>
            public override bool CheckClose
            {
                get
                {
                    return this.State == 1 || this.State == 2;
                }
            }

            /// <summary>
            /// Meaningful only right after GenerateNext returned 1.
            /// </summary>
            [DebuggerNonUserCode]
            public override CodeColoring.CodeToken LastGenerated
            {
                get
                {
                    return this.current;
                }
            }

            /// <summary>
            /// Each enumeration gets its own state machine at state 0 over the same folded children
            /// and positions, so it starts again from the first expression token and reads the
            /// Results again.
            /// </summary>
            [DebuggerNonUserCode]
            public override System.Collections.Generic.IEnumerator<CodeColoring.CodeToken> GetFreshEnumerator()
            {
                return new ExpressionColonStatementTokens(Expression, Statement, Positions, null, 0, null);
            }
        }

        /// <summary>
        /// Three-argument function object that ignores the node path and wraps the folded statement
        /// and positions in a KeywordStatementTokens sequence; it has no fields, so one shared
        /// Instance serves every call.
        /// </summary>
        [Serializable]
        internal sealed class StatementKeywordTokenizer : OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Folder.Folded<Vallavan.Syntax.Statement, System.Collections.Generic.IEnumerable<CodeColoring.CodeToken>>, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>, System.Collections.Generic.IEnumerable<CodeColoring.CodeToken>>
        {
            [DebuggerNonUserCode]
            internal StatementKeywordTokenizer()
            {
            }

            /// <summary>
            /// No tokens are produced here; the work waits until the returned sequence is
            /// enumerated.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<CodeColoring.CodeToken> Invoke(Vallavan.Semantics.NodePath path, Vallavan.Folder.Folded<Vallavan.Syntax.Statement, System.Collections.Generic.IEnumerable<CodeColoring.CodeToken>> s, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> p)
            {
                return new KeywordStatementTokens(s, p, 0, null);
            }

            internal static readonly StatementKeywordTokenizer Instance = new CodeColoring.StatementKeywordTokenizer();
        }

        /// <summary>
        /// Yields a keyword token at Positions[0], then splices in the statement's tokens. States:
        /// 0 start, 1 keyword yielded, 2 statement handed over, 3 finished.
        /// </summary>
        [Serializable]
        internal sealed class KeywordStatementTokens : GeneratedSequenceBase<CodeColoring.CodeToken>
        {
            /// <summary>
            /// Passed on whole through next, never walked here, so this sequence holds no
            /// enumerator.
            /// </summary>
            public Vallavan.Folder.Folded<Vallavan.Syntax.Statement, System.Collections.Generic.IEnumerable<CodeColoring.CodeToken>> Statement;
            /// <summary>
            /// Only index 0 is read, so at least one element is needed; it is read on the first
            /// call.
            /// </summary>
            public System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> Positions;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public int State;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public CodeColoring.CodeToken current;

            public KeywordStatementTokens(Vallavan.Folder.Folded<Vallavan.Syntax.Statement, System.Collections.Generic.IEnumerable<CodeColoring.CodeToken>> statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> positions, int state, CodeColoring.CodeToken current)
            {
                this.Statement = statement;
                this.Positions = positions;
                this.State = state;
                this.current = current;
            }

            /// <summary>
            /// With statement tokens S1 and S2: call 1 yields the keyword and returns 1, call 2
            /// returns 2 with next set to the statement sequence (which then yields S1 and S2), and
            /// call 3 returns 0.
            /// </summary>
            public override int GenerateNext(ref System.Collections.Generic.IEnumerable<CodeColoring.CodeToken> next)
            {
                switch (this.State)
                {
                    // Statement.Result is read only here, after the keyword has been consumed.
                    case 1:
                        this.State = 2;
                        next = this.Statement.Result;
                        return 2;
                    // The spliced statement sequence has finished, so this one ends too.
                    case 2:
                        this.State = 3;
                        this.current = null;
                        return 0;
                    case 3:
                        this.current = null;
                        return 0;
                    // First call: the keyword comes before any child is read.
                    default:
                        this.State = 1;
                        this.current = CodeColoring.CodeToken.NewKeyword(this.Positions[0]);
                        return 1;
                }
            }

            /// <summary>
            /// With no enumerator held, closing only marks the sequence finished.
            /// </summary>
            public override void Close()
            {
                this.State = 3;
            }

            /// <summary>
            /// Always false because nothing disposable is ever held.
            /// </summary>
            public override bool CheckClose
            {
                get
                {
                    return false;
                }
            }

            [DebuggerNonUserCode]
            public override CodeColoring.CodeToken LastGenerated
            {
                get
                {
                    return this.current;
                }
            }

            /// <summary>
            /// A new state machine at state 0 over the same statement and positions, so each
            /// enumeration starts again at the keyword.
            /// </summary>
            [DebuggerNonUserCode]
            public override System.Collections.Generic.IEnumerator<CodeColoring.CodeToken> GetFreshEnumerator()
            {
                return new KeywordStatementTokens(Statement, Positions, 0, null);
            }
        }

        /// <summary>
        /// Four-argument function object that ignores the node path and returns a
        /// KeywordExpressionStatementTokens sequence; one shared Instance suffices because it has
        /// no fields.
        /// </summary>
        [Serializable]
        internal sealed class KeywordExpressionStatementTokenizer : OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Folder.Folded<Vallavan.Syntax.Expression, System.Collections.Generic.IEnumerable<CodeColoring.CodeToken>>, Vallavan.Folder.Folded<Vallavan.Syntax.Statement, System.Collections.Generic.IEnumerable<CodeColoring.CodeToken>>, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>, System.Collections.Generic.IEnumerable<CodeColoring.CodeToken>>
        {
            [DebuggerNonUserCode]
            internal KeywordExpressionStatementTokenizer()
            {
            }

            /// <summary>
            /// Building the sequence reads neither child's Result.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<CodeColoring.CodeToken> Invoke(Vallavan.Semantics.NodePath path, Vallavan.Folder.Folded<Vallavan.Syntax.Expression, System.Collections.Generic.IEnumerable<CodeColoring.CodeToken>> e, Vallavan.Folder.Folded<Vallavan.Syntax.Statement, System.Collections.Generic.IEnumerable<CodeColoring.CodeToken>> s, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> p)
            {
                return new KeywordExpressionStatementTokens(e, s, p, null, 0, null);
            }

            internal static readonly KeywordExpressionStatementTokenizer Instance = new CodeColoring.KeywordExpressionStatementTokenizer();
        }

        /// <summary>
        /// Yields a keyword at Positions[0], the expression's tokens, a keyword at Positions[1],
        /// then splices in the statement's tokens. With expression token X the calls give keyword,
        /// X, keyword, then the statement sequence through next, then 0.
        /// </summary>
        [Serializable]
        internal sealed class KeywordExpressionStatementTokens : GeneratedSequenceBase<CodeColoring.CodeToken>
        {
            public Vallavan.Folder.Folded<Vallavan.Syntax.Expression, System.Collections.Generic.IEnumerable<CodeColoring.CodeToken>> Expression;
            /// <summary>
            /// Handed over whole through next as the last part of the sequence.
            /// </summary>
            public Vallavan.Folder.Folded<Vallavan.Syntax.Statement, System.Collections.Generic.IEnumerable<CodeColoring.CodeToken>> Statement;
            /// <summary>
            /// Indexes 0 and 1 are both read, so at least two elements are required; index 1 is
            /// read only after the expression tokens run out.
            /// </summary>
            public System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> Positions;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public System.Collections.Generic.IEnumerator<CodeColoring.CodeToken> @enum;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public int State;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public CodeColoring.CodeToken current;

            public KeywordExpressionStatementTokens(
                Vallavan.Folder.Folded<Vallavan.Syntax.Expression, System.Collections.Generic.IEnumerable<CodeColoring.CodeToken>> expression,
                Vallavan.Folder.Folded<Vallavan.Syntax.Statement, System.Collections.Generic.IEnumerable<CodeColoring.CodeToken>> statement,
                System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> positions,
                System.Collections.Generic.IEnumerator<CodeColoring.CodeToken> enumerator,
                int state,
                CodeColoring.CodeToken current)
            {
                this.Expression = expression;
                this.Statement = statement;
                this.Positions = positions;
                this.@enum = enumerator;
                this.State = state;
                this.current = current;
            }

            /// <summary>
            /// Each call resumes from State, does one step and sets where the next call picks up.
            /// </summary>
            public override int GenerateNext(ref System.Collections.Generic.IEnumerable<CodeColoring.CodeToken> next)
            {
                bool moveNext;
                switch (this.State)
                {
                    // The enumerator opens on the call after the first keyword, so
                    // Expression.Result is not read unless the consumer asks for more than the
                    // keyword.
                    case 1:
                        this.@enum = this.Expression.Result.GetEnumerator();
                        this.State = 2;
                        moveNext = true;
                        break;
                    // State 2 is left on entry only when the MoveNext that followed opening threw;
                    // the remaining expression tokens are skipped and control goes to disposal and
                    // the second keyword.
                    case 2:
                        moveNext = false;
                        break;
                    // The previous call yielded an expression token, so pulling continues.
                    case 3:
                        moveNext = true;
                        break;
                    // The second keyword was last; Statement.Result is read now and returned
                    // through next with code 2.
                    case 4:
                        this.State = 5;
                        next = this.Statement.Result;
                        return 2;
                    case 5:
                        this.State = 6;
                        this.current = null;
                        return 0;
                    case 6:
                        this.current = null;
                        return 0;
                    // First call yields the opening keyword before any child is read.
                    default:
                        this.State = 1;
                        this.current = CodeColoring.CodeToken.NewKeyword(this.Positions[0]);
                        return 1;
                }

                // The short-circuit keeps MoveNext from running when state 2 chose to skip.
                if (moveNext && this.@enum.MoveNext())
                {
                    this.State = 3;
                    this.current = this.@enum.Current;
                    return 1;
                }

                // Marked finished before Dispose so a throwing Dispose cannot lead Close to
                // dispose again.
                this.State = 6;
                LanguagePrimitives.IntrinsicFunctions.Dispose(this.@enum);
                this.@enum = null;
                // State 4 makes the next call splice the statement; the second keyword is yielded
                // even when the expression was empty.
                this.State = 4;
                this.current = CodeColoring.CodeToken.NewKeyword(this.Positions[1]);
                return 1;
            }

            /// <summary>
            /// Disposes the expression enumerator once if it is open (state 2 or 3), keeps any
            /// exception from Dispose and rethrows it after the sequence is marked finished.
            /// </summary>
            public override void Close()
            {
                System.Exception error = null;
                while (this.State != 6)
                {
                    try
                    {
                        if (this.State == 2 || this.State == 3)
                        {
                            this.State = 6;
                            LanguagePrimitives.IntrinsicFunctions.Dispose(this.@enum);
                        }
                        this.State = 6;
                        this.current = null;
                    }
                    catch (System.Exception ex)
                    {
                        error = ex;
                    }
                }
                if (error != null) throw error;
            }

            /// <summary>
            /// True only while the expression enumerator is open.
            /// </summary>
            public override bool CheckClose
            {
                get
                {
                    return this.State == 2 || this.State == 3;
                }
            }

            [DebuggerNonUserCode]
            public override CodeColoring.CodeToken LastGenerated
            {
                get
                {
                    return this.current;
                }
            }

            /// <summary>
            /// A new state machine at state 0, so each enumeration starts again at the first
            /// keyword and reads the Results again.
            /// </summary>
            [DebuggerNonUserCode]
            public override System.Collections.Generic.IEnumerator<CodeColoring.CodeToken> GetFreshEnumerator()
            {
                return new KeywordExpressionStatementTokens(Expression, Statement, Positions, null, 0, null);
            }
        }

        /// <summary>
        /// Four-argument function object taking the statement before the expression; it ignores the
        /// node path and returns a KeywordStatementExpressionTokens sequence through one shared
        /// Instance.
        /// </summary>
        [Serializable]
        internal sealed class KeywordStatementExpressionTokenizer : OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Folder.Folded<Vallavan.Syntax.Statement, System.Collections.Generic.IEnumerable<CodeColoring.CodeToken>>, Vallavan.Folder.Folded<Vallavan.Syntax.Expression, System.Collections.Generic.IEnumerable<CodeColoring.CodeToken>>, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>, System.Collections.Generic.IEnumerable<CodeColoring.CodeToken>>
        {
            [DebuggerNonUserCode]
            internal KeywordStatementExpressionTokenizer()
            {
            }

            /// <summary>
            /// Argument order here is statement then expression, the reverse of
            /// KeywordExpressionStatementTokenizer.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<CodeColoring.CodeToken> Invoke(Vallavan.Semantics.NodePath path, Vallavan.Folder.Folded<Vallavan.Syntax.Statement, System.Collections.Generic.IEnumerable<CodeColoring.CodeToken>> s, Vallavan.Folder.Folded<Vallavan.Syntax.Expression, System.Collections.Generic.IEnumerable<CodeColoring.CodeToken>> e, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> p)
            {
                return new KeywordStatementExpressionTokens(s, e, p, null, 0, null);
            }

            internal static readonly KeywordStatementExpressionTokenizer Instance = new CodeColoring.KeywordStatementExpressionTokenizer();
        }

        [Serializable]
        internal sealed class KeywordStatementExpressionTokens : GeneratedSequenceBase<CodeColoring.CodeToken>
        {
            public Vallavan.Folder.Folded<Vallavan.Syntax.Statement, System.Collections.Generic.IEnumerable<CodeColoring.CodeToken>> Statement;
            /// <summary>
            /// Handed over whole through next as the last part of the sequence.
            /// </summary>
            public Vallavan.Folder.Folded<Vallavan.Syntax.Expression, System.Collections.Generic.IEnumerable<CodeColoring.CodeToken>> Expression;
            /// <summary>
            /// Indexes 0 and 1 are both read, so at least two elements are required.
            /// </summary>
            public System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> Positions;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public System.Collections.Generic.IEnumerator<CodeColoring.CodeToken> @enum;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public int State;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public CodeColoring.CodeToken current;

            public KeywordStatementExpressionTokens(
                Vallavan.Folder.Folded<Vallavan.Syntax.Statement, System.Collections.Generic.IEnumerable<CodeColoring.CodeToken>> statement,
                Vallavan.Folder.Folded<Vallavan.Syntax.Expression, System.Collections.Generic.IEnumerable<CodeColoring.CodeToken>> expression,
                System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> positions,
                System.Collections.Generic.IEnumerator<CodeColoring.CodeToken> enumerator,
                int state,
                CodeColoring.CodeToken current)
            {
                this.Statement = statement;
                this.Expression = expression;
                this.Positions = positions;
                this.@enum = enumerator;
                this.State = state;
                this.current = current;
            }

            public override int GenerateNext(ref System.Collections.Generic.IEnumerable<CodeColoring.CodeToken> next)
            {
                bool moveNext;
                switch (this.State)
                {
                    // The statement enumerator opens only after the first keyword has been
                    // consumed.
                    case 1:
                        this.@enum = this.Statement.Result.GetEnumerator();
                        this.State = 2;
                        moveNext = true;
                        break;
                    // Reached only when the MoveNext after opening threw; the rest of the
                    // statement tokens are skipped.
                    case 2:
                        moveNext = false;
                        break;
                    case 3:
                        moveNext = true;
                        break;
                    // The second keyword was last; Expression.Result is read now and returned
                    // through next with code 2.
                    case 4:
                        this.State = 5;
                        next = this.Expression.Result;
                        return 2;
                    case 5:
                        this.State = 6;
                        this.current = null;
                        return 0;
                    case 6:
                        this.current = null;
                        return 0;
                    default:
                        this.State = 1;
                        this.current = CodeColoring.CodeToken.NewKeyword(this.Positions[0]);
                        return 1;
                }

                if (moveNext && this.@enum.MoveNext())
                {
                    this.State = 3;
                    this.current = this.@enum.Current;
                    return 1;
                }

                // Marked finished before Dispose for the same reason as in the other sequences: a
                // throwing Dispose leaves nothing for Close to dispose twice.
                this.State = 6;
                LanguagePrimitives.IntrinsicFunctions.Dispose(this.@enum);
                this.@enum = null;
                this.State = 4;
                // The second keyword is yielded even when the statement produced no tokens.
                this.current = CodeColoring.CodeToken.NewKeyword(this.Positions[1]);
                return 1;
            }

            /// <summary>
            /// Disposes the statement enumerator once if it is open (state 2 or 3) and rethrows any
            /// Dispose exception after marking the sequence finished.
            /// </summary>
            public override void Close()
            {
                System.Exception error = null;
                while (this.State != 6)
                {
                    try
                    {
                        if (this.State == 2 || this.State == 3)
                        {
                            this.State = 6;
                            LanguagePrimitives.IntrinsicFunctions.Dispose(this.@enum);
                        }
                        this.State = 6;
                        this.current = null;
                    }
                    catch (System.Exception ex)
                    {
                        error = ex;
                    }
                }
                if (error != null) throw error;
            }

            /// <summary>
            /// True only while the statement enumerator is open.
            /// </summary>
            public override bool CheckClose
            {
                get
                {
                    return this.State == 2 || this.State == 3;
                }
            }

            [DebuggerNonUserCode]
            public override CodeColoring.CodeToken LastGenerated
            {
                get
                {
                    return this.current;
                }
            }

            /// <summary>
            /// A new state machine at state 0, so each enumeration starts again at the first
            /// keyword.
            /// </summary>
            [DebuggerNonUserCode]
            public override System.Collections.Generic.IEnumerator<CodeColoring.CodeToken> GetFreshEnumerator()
            {
                return new KeywordStatementExpressionTokens(Statement, Expression, Positions, null, 0, null);
            }
        }

        /// <summary>
        /// Function object taking the node path, two folded expressions, a ForDirection and a third
        /// folded expression, and returning a function that still waits for the folded body and the
        /// position array. Tokens exist only after both stages have been applied and the result is
        /// enumerated.
        /// </summary>
        [Serializable]
        internal sealed class ForHeaderTokenizer : OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Folder.Folded<Vallavan.Syntax.Expression, System.Collections.Generic.IEnumerable<CodeColoring.CodeToken>>, Vallavan.Folder.Folded<Vallavan.Syntax.Expression, System.Collections.Generic.IEnumerable<CodeColoring.CodeToken>>, Vallavan.Syntax.ForDirection, Vallavan.Folder.Folded<Vallavan.Syntax.Expression, System.Collections.Generic.IEnumerable<CodeColoring.CodeToken>>, FSharpFunc<Vallavan.Folder.Folded<Vallavan.Syntax.Statement, System.Collections.Generic.IEnumerable<CodeColoring.CodeToken>>, FSharpFunc<System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>, System.Collections.Generic.IEnumerable<CodeColoring.CodeToken>>>>
        {
            [DebuggerNonUserCode]
            internal ForHeaderTokenizer()
            {
            }

            /// <summary>
            /// Builds no tokens; it stores every header argument in a ForBodyTokenizer that takes
            /// the remaining two arguments.
            /// </summary>
            [DebuggerNonUserCode]
            public override FSharpFunc<Vallavan.Folder.Folded<Vallavan.Syntax.Statement, System.Collections.Generic.IEnumerable<CodeColoring.CodeToken>>, FSharpFunc<System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>, System.Collections.Generic.IEnumerable<CodeColoring.CodeToken>>> Invoke(Vallavan.Semantics.NodePath path, Vallavan.Folder.Folded<Vallavan.Syntax.Expression, System.Collections.Generic.IEnumerable<CodeColoring.CodeToken>> e1, Vallavan.Folder.Folded<Vallavan.Syntax.Expression, System.Collections.Generic.IEnumerable<CodeColoring.CodeToken>> e2, Vallavan.Syntax.ForDirection direction, Vallavan.Folder.Folded<Vallavan.Syntax.Expression, System.Collections.Generic.IEnumerable<CodeColoring.CodeToken>> e3)
            {
                // Passes itself as the owner of the returned function object.
                return new ForBodyTokenizer(this, path, e1, e2, direction, e3);
            }

            /// <summary>
            /// Holds no state of its own, so one shared Instance is used.
            /// </summary>
            internal static readonly ForHeaderTokenizer Instance = new CodeColoring.ForHeaderTokenizer();
        }

        /// <summary>
        /// Second stage of the for tokenizer: holds the header arguments and, given the body and
        /// positions, creates the token sequence.
        /// </summary>
        [Serializable]
        internal sealed class ForBodyTokenizer : OptimizedClosures.FSharpFunc<Vallavan.Folder.Folded<Vallavan.Syntax.Statement, System.Collections.Generic.IEnumerable<CodeColoring.CodeToken>>, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>, System.Collections.Generic.IEnumerable<CodeColoring.CodeToken>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public CodeColoring.ForHeaderTokenizer Owner;
            /// <summary>
            /// Path and Direction are kept with the other header arguments; Invoke passes on only
            /// Start, End and Step.
            /// </summary>
            public Vallavan.Semantics.NodePath Path;
            public Vallavan.Folder.Folded<Vallavan.Syntax.Expression, System.Collections.Generic.IEnumerable<CodeColoring.CodeToken>> Start;
            public Vallavan.Folder.Folded<Vallavan.Syntax.Expression, System.Collections.Generic.IEnumerable<CodeColoring.CodeToken>> End;
            public Vallavan.Syntax.ForDirection Direction;
            public Vallavan.Folder.Folded<Vallavan.Syntax.Expression, System.Collections.Generic.IEnumerable<CodeColoring.CodeToken>> Step;

            [DebuggerNonUserCode]
            internal ForBodyTokenizer(CodeColoring.ForHeaderTokenizer owner, Vallavan.Semantics.NodePath path, Vallavan.Folder.Folded<Vallavan.Syntax.Expression, System.Collections.Generic.IEnumerable<CodeColoring.CodeToken>> start, Vallavan.Folder.Folded<Vallavan.Syntax.Expression, System.Collections.Generic.IEnumerable<CodeColoring.CodeToken>> end, Vallavan.Syntax.ForDirection direction, Vallavan.Folder.Folded<Vallavan.Syntax.Expression, System.Collections.Generic.IEnumerable<CodeColoring.CodeToken>> step)
            {
                this.Owner = owner;
                this.Path = path;
                this.Start = start;
                this.End = end;
                this.Direction = direction;
                this.Step = step;
            }

            /// <summary>
            /// Arguments go to ForTokens in the order Start, End, Step, body, positions.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<CodeColoring.CodeToken> Invoke(Vallavan.Folder.Folded<Vallavan.Syntax.Statement, System.Collections.Generic.IEnumerable<CodeColoring.CodeToken>> s, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> p)
            {
                // Three null enumerators, state 0 and a null current make the sequence start at
                // its beginning; nothing is read from the folded children until it is enumerated.
                return new ForTokens(this.Start, this.End, this.Step, s, p, null, null, null, 0, null);
            }
        }

        [Serializable]
        internal sealed partial class ForTokens : GeneratedSequenceBase<CodeColoring.CodeToken>
        {
            /// <summary>
            /// Folded first header expression, as received from ForBodyTokenizer.
            /// </summary>
            public Vallavan.Folder.Folded<Vallavan.Syntax.Expression, System.Collections.Generic.IEnumerable<CodeColoring.CodeToken>> Start;
            /// <summary>
            /// Folded second header expression.
            /// </summary>
            public Vallavan.Folder.Folded<Vallavan.Syntax.Expression, System.Collections.Generic.IEnumerable<CodeColoring.CodeToken>> End;
            public Vallavan.Folder.Folded<Vallavan.Syntax.Expression, System.Collections.Generic.IEnumerable<CodeColoring.CodeToken>> IndexTokens;
            /// <summary>
            /// Folded loop body whose Result is a token sequence.
            /// </summary>
            public Vallavan.Folder.Folded<Vallavan.Syntax.Statement, System.Collections.Generic.IEnumerable<CodeColoring.CodeToken>> BodyTokens;
            /// <summary>
            /// Position array for the sequence's keyword tokens.
            /// </summary>
            public System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> Positions;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public System.Collections.Generic.IEnumerator<CodeColoring.CodeToken> @enum;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public System.Collections.Generic.IEnumerator<CodeColoring.CodeToken> enum0;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public System.Collections.Generic.IEnumerator<CodeColoring.CodeToken> enum1;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public int State;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public CodeColoring.CodeToken current;
        }
    }
}
