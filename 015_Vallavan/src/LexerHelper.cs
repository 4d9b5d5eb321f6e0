/*
 * Helpers called from lexer actions turn the current lexeme into parser tokens, source positions
 * and preprocessor state. They read the lexeme either from the buffer or straight from the full
 * source text. That text comes from the AlParseState stored in the buffer's BufferLocalStore under
 * "AlParseState". A second group scans that raw text around a '[' to decide whether it opens an
 * annotation before a member. The scan looks backward for a preceding word and forward past
 * comments, nested bracket groups and quoted text to the next word, and checks that word against a
 * keyword set. The nested FSharpFunc classes each wrap one token constructor behind a shared
 * Instance, matching the value type of IdentifierToToken.
 */
using System;
using System.Buffers;
using System.Collections.Frozen;
using System.Collections.Immutable;
using System.Diagnostics;
using System.Threading;
using Vallavan.ALParser.Common;
using ALParser.Utils;
using FSharp.Text.Lexing;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using ParserRuntime;
using Serilog;
using Cysharp.Text;
using Vallavan.ALLexYacc;
using Vallavan.Basis;
using Vallavan.Syntax;
using static Vallavan.Syntax.Parser;
using Position = FSharp.Text.Lexing.Position;

public static partial class LexerHelper
{
    /// <summary>The current lexeme as a string.</summary>
    public static string Lexeme(LexBuffer<char> lexbuf) => LexBuffer<char>.LexemeString(lexbuf);

    /// <summary>
    /// Returns a zero-copy span of the current lexeme's characters.
    /// Reads directly from the source text via start/end positions, avoiding
    /// the string allocation that <see cref="Lexeme"/> performs.
    /// </summary>
    public static System.ReadOnlySpan<char> LexemeSpan(LexBuffer<char> lexbuf)
    {
        // SourceOf may return null, and then the lexeme is copied into a new string instead.
        // Otherwise pos_cnum is used as an absolute character offset into src, so src must be the
        // same text the buffer is reading.
        string? src = ParserHelper.CurrentAlParseState.SourceOf(lexbuf);
        if (src == null) return Lexeme(lexbuf).AsSpan();
        return src.AsSpan(lexbuf.StartPos.pos_cnum, lexbuf.LexemeLength);
    }

    /// <summary>
    /// Returns the lock object held by LexerKeywords, so every caller gets the same instance.
    /// </summary>
    public static Lock monitor
    {
        get { return LexerKeywords.SyncLock; }
    }

    /// <summary>
    /// Keyword spellings mapped to factories that build the matching token from the lexeme text. A
    /// spelling with no entry becomes an identifier in KeywordOrIdentifier.
    /// </summary>
    public static FrozenDictionary<string, FSharpFunc<string, token>> IdentifierToToken
    {
        get { return LexerKeywords.KeywordMap; }
    }

    /// <summary>
    /// Checks TokenPool before anything else, so a repeated word is answered from the span with no
    /// string allocation. The slot is computed once and used for both tryGet and put, so the later
    /// store goes to the same entry the lookup checked.
    /// </summary>
    public static token KeywordOrIdentifier(LexBuffer<char> lexbuf)
    {
        var span = LexemeSpan(lexbuf);
        int slot = TokenPool.slotOf(span);
        var cached = TokenPool.tryGet(slot, span);
        if (cached.IsSome)
            return cached.Value;
        // A string is allocated only on a pool miss. Both the keyword lookup and the stored token
        // use it.
        string s = span.ToString();
        token result;
        if (IdentifierToToken.TryGetValue(s, out var factory))
            result = factory.Invoke(s);
        else
            result = token.NewT_ID(s);
        // Caches the result so the next identical lexeme that maps to this slot is a hit. Keywords
        // and identifiers share the same pool.
        TokenPool.put(slot, s, result);
        return result;
    }

    /// <summary>
    /// Strips the surrounding quotes and collapses each doubled single quote into one. Trace of the
    /// lexeme 'it''s' (seven chars): the loop runs over indices 1..5, appends i and t, the quote at
    /// 3 sets inEscape, the quote at 4 is appended and clears it, then s is appended, giving it's.
    /// </summary>
    public static token CreateStringLiteral(LexBuffer<char> lexbuf)
    {
        int len = lexbuf.LexemeLength;
        bool inEscape = false;
        // The UTF-8 builder is disposed by the using declaration when the method returns. ToString
        // produces the managed string before that happens.
        using var sb = ZString.CreateUtf8StringBuilder();
        // With a leading '@' and at least three chars, the loop starts at index 2 to skip both '@'
        // and the opening quote; otherwise it starts at 1. It always stops at len - 2, before the
        // closing quote. For the two-char lexeme '' the range is 1..0, so the result is an empty
        // string.
        for (int i = lexbuf.LexemeLength >= 3 && lexbuf.LexemeChar(0) == '@' ? 2 : 1, loopTo = len - 2; i <= loopTo; i++)
        {
            char c = lexbuf.LexemeChar(i);
            if (c == '\'')
            {
                // A first quote is dropped and only sets the flag. Any other char is appended
                // without clearing the flag, so the next quote seen is kept.
                if (!inEscape)
                {
                    inEscape = true;
                    continue;
                }

                sb.Append(c);
                inEscape = false;
            }
            else
            {
                sb.Append(c);
            }
        }

        return token.NewT_STRING(sb.ToString());
    }

    /// <summary>
    /// Lexemes that fit in an int become T_INT. Anything int.TryParse rejects, such as "3000000000"
    /// which overflows, becomes T_REAL carrying the original text, so no value is lost.
    /// </summary>
    public static token ParseInt(LexBuffer<char> lexbuf)
    {
        if (int.TryParse(LexemeSpan(lexbuf), out int v))
            return token.NewT_INT(v);
        return token.NewT_REAL(Lexeme(lexbuf));
    }

    /// <summary>
    /// Absolute character offsets of the lexeme's start and end positions. It is generic so it
    /// works with any buffer element type.
    /// </summary>
    public static CompilationUnitPosition CompilationUnitPositionOf<T>(LexBuffer<T> lexbuf)
    {
        int s = lexbuf.StartPos.pos_cnum;
        int e = lexbuf.EndPos.pos_cnum;
        return new CompilationUnitPosition(s, e);
    }

    /// <summary>
    /// Applies a directive only when everything between the preceding newline and the lexeme start
    /// is whitespace. A directive-looking token later in a line returns currentState unchanged. The
    /// buffer must already hold the parse state under "AlParseState", or the indexer lookups fail.
    /// </summary>
    public static PrecompilationState CompilerDirectiveTransition(LexBuffer<char> lexbuf,
        PrecompilationState currentState)
    {
        string str = Lexeme(lexbuf);
        int startPos = lexbuf.StartPos.pos_cnum;
        string text = ((ParserHelper.AlParseState)lexbuf.BufferLocalStore["AlParseState"]).fullSourceText;
        // The span checked below runs from the index NdLastIndexOf returns up to the lexeme start.
        int check = text.NdLastIndexOf('\n', startPos);
        if (text.AsSpan(check, startPos - check).IsWhiteSpace())
        {
            CompilationUnitPosition position = CompilationUnitPositionOf(lexbuf);
            // The parsed directive, the current state and both lexeme positions are handed to the
            // parse state, which decides the next PrecompilationState.
            return ((ParserHelper.AlParseState)lexbuf.BufferLocalStore["AlParseState"]).CompilerDirectiveTransition(
                CompilerDirectiveParser.Parse(str, position), currentState,
                FSharpValueOption<Position>.NewValueSome(lexbuf.StartPos),
                FSharpValueOption<Position>.NewValueSome(lexbuf.EndPos));
        }

        return currentState;
    }

    /// <summary>
    /// Keyword set consulted by IsAnnotatedMemberKeywordAt through a span lookup, so no string is
    /// allocated for the word being tested.
    /// </summary>
    internal static FrozenSet<string> annotatedMemberKeywords
    {
        get { return LexerKeywords.ReservedWords; }
    }

    internal static FSharpList<string> AnnotatedMemberKeywordList
    {
        get { return LexerKeywords.ScopeModifiers; }
    }

    /// <summary>
    /// Returns false when the buffer has no parse state. IsAnnotationBeforeMemberAt reads that
    /// state through the indexer and would otherwise fail on a missing key.
    /// </summary>
    public static bool IsAnnotationBeforeMember(LexBuffer<char> lexbuf)
    {
        return lexbuf.BufferLocalStore.TryGetValue("AlParseState", out _) &&
               IsAnnotationBeforeMemberAt(lexbuf, null);
    }

    /// <summary>
    /// Uses Unicode letter and digit categories plus underscore. These are the characters that
    /// continue a word in the scanners below.
    /// </summary>
    internal static bool IsIdentifierChar(char c)
    {
        return char.IsLetterOrDigit(c) || c == '_';
    }
#pragma warning disable CS8629

    internal static int SkipWhitespaceAndComments(string source, int i)
    {
        while (true)
        {
            if (i >= source.Length) return i;
            if (char.IsWhiteSpace(source[i]))
            {
                ++i;
            }
            else
            {
                int num;
                if (source[i] == '#' || source.AsSpan(i).StartsWith("//"))
                {
                    num = source.IndexOf('\n', i);
                    if (num < 0) return source.Length;
                    i = num + 1;
                }
                else
                {
                    // Any other character ends the scan, and the loop exits to return its index.
                    if (!source.AsSpan(i).StartsWith("/*")) break;
                    num = source.IndexOf("*/", i + 2, global::System.StringComparison.Ordinal);
                    if (num < 0) return source.Length;
                    i = num + 2;
                }
            }
        }

        return i;
    }

    /// <summary>
    /// Finds the end of a bracket group by counting nesting and returns the index just past the ']'
    /// that closes depth 1. Called with depth 0 on a '[', that '[' brings the depth to 1. ValueNone
    /// means the text ended first or a quote was never closed. Example: "[A('x]')]" skips the
    /// quoted "x]" and returns the length of the whole string.
    /// </summary>
    internal static FSharpValueOption<int> SkipBracketedGroup(string source, int i, int depth)
    {
        while (true)
        {
            if (i >= source.Length) return FSharpValueOption<int>.ValueNone;
            char c = source[i];
            switch (c)
            {
                case '\'':
                case '"':
                {
                    // Jumps to the next identical quote character, so brackets inside quoted text
                    // are not counted.
                    int num = source.IndexOf(c, i + 1);
                    if (num < 0) return FSharpValueOption<int>.ValueNone;
                    i = num + 1;
                    break;
                }
                case '[':
                    ++depth;
                    ++i;
                    break;
                case ']':
                {
                    if (depth == 1) return FSharpValueOption<int>.NewValueSome(i + 1);
                    --depth;
                    ++i;
                    break;
                }
                default:
                    ++i;
                    break;
            }
        }
    }

    /// <summary>
    /// Skips whitespace, comments and any run of consecutive bracket groups starting at i, then
    /// reads the word that follows. Example: for "[A] [B] x" both groups are skipped and "x" is
    /// looked up. An unterminated group makes the answer false.
    /// </summary>
    internal static bool IsAnnotatedMemberKeywordAt(string source, int i)
    {
        int num;
        while (true)
        {
            num = SkipWhitespaceAndComments(source, i);
            // Stops once the next significant character is not '['. num is then the start of the
            // candidate word.
            if (num >= source.Length || source[num] != '[') break;
            FSharpValueOption<int> fsharpValueOption = SkipBracketedGroup(source, num, 0);
            if (fsharpValueOption.IsNone) return false;
            i = fsharpValueOption.Value;
        }

        int index = num;
        while (true)
        {
            if (index < source.Length && IsIdentifierChar(source[index]))
                ++index;
            else
                break;
        }

        // The alternate lookup compares the span directly against the set's strings.
        // GetAlternateLookup throws if the set's comparer does not support span keys.
        return annotatedMemberKeywords.GetAlternateLookup<ReadOnlySpan<char>>()
            .Contains(source.AsSpan(num, index - num));
    }

    /// <summary>
    /// The unit parameter is not used. True only when four conditions all hold: the lexeme starts
    /// at a '['; the first significant character after it is a letter, underscore or double quote;
    /// the text before it is not the standalone word "of"; and the word after the bracket groups is
    /// in the keyword set.
    /// </summary>
    internal static bool IsAnnotationBeforeMemberAt(LexBuffer<char> lexbuf,
        Microsoft.FSharp.Core.Unit unitVar)
    {
        string fullSourceText = ((ParserHelper.AlParseState)lexbuf.BufferLocalStore["AlParseState"]).fullSourceText;
        int chars = lexbuf.StartPos.pos_cnum;
        var index = chars - 1;
        // Walks back over whitespace only, so a comment between the previous word and the '[' is
        // not skipped.
        while (index >= 0 && char.IsWhiteSpace(fullSourceText[index]))
            --index;

        // The "of" test ignores case and requires a non-word character before it. "OF [" counts,
        // but "Proof [" does not, because the 'o' before "of" is an identifier character.
        var flag1 = index >= 1 &&
                    fullSourceText.AsSpan(index - 1, 2)
                        .Equals("of".AsSpan(), StringComparison.OrdinalIgnoreCase) &&
                    (index < 2 || !IsIdentifierChar(fullSourceText[index - 2]));
        // Starts one past the lexeme start to step over the '[' itself.
        index = SkipWhitespaceAndComments(fullSourceText, chars + 1);
        var flag2 = index < fullSourceText.Length &&
                    (char.IsLetter(fullSourceText[index]) || fullSourceText[index] == '_' ||
                     fullSourceText[index] == '"');
        // The bounds check guards the indexing of fullSourceText[chars]. The cheap checks run
        // before the full forward scan.
        return chars < fullSourceText.Length && fullSourceText[chars] == '[' &&
               flag2 && !flag1 && IsAnnotatedMemberKeywordAt(fullSourceText, chars);
    }

    /// <summary>
    /// Each factory is a stateless FSharpFunc whose Invoke wraps the lexeme text in one token case,
    /// so the original spelling travels with the keyword token.
    /// </summary>
    [Serializable]
    internal sealed class ActionTokenFactory : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal ActionTokenFactory()
        {
        }

        /// <summary>
        /// Item is the lexeme text as passed by the caller, for example from KeywordOrIdentifier.
        /// </summary>
        public override token Invoke(string Item)
        {
            return token.NewT_ACTION(Item);
        }

        /// <summary>
        /// One shared instance per factory. Since it holds no state, a single object can serve
        /// every lookup.
        /// </summary>
        internal static readonly ActionTokenFactory Instance = new ActionTokenFactory();
    }

    [Serializable]
    internal sealed class ActionRefTokenFactory : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal ActionRefTokenFactory()
        {
        }

        public override token Invoke(string Item)
        {
            return token.NewT_ACTIONREF(Item);
        }

        /// <summary>
        /// Same pattern as the factories above: a single shared instance that builds T_ACTIONREF.
        /// </summary>
        internal static readonly ActionRefTokenFactory Instance = new ActionRefTokenFactory();
    }

    [Serializable]
    internal sealed class ActionsTokenFactory : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal ActionsTokenFactory()
        {
        }

        public override token Invoke(string Item)
        {
            return token.NewT_ACTIONS(Item);
        }

        internal static readonly ActionsTokenFactory Instance = new ActionsTokenFactory();
    }

    [Serializable]
    internal sealed class AddTokenFactory : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal AddTokenFactory()
        {
        }

        public override token Invoke(string Item)
        {
            return token.NewT_ADD(Item);
        }

        internal static readonly AddTokenFactory Instance = new AddTokenFactory();
    }

    [Serializable]
    internal sealed class AddAfterTokenFactory : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal AddAfterTokenFactory()
        {
        }

        public override token Invoke(string Item)
        {
            return token.NewT_ADDAFTER(Item);
        }

        internal static readonly AddAfterTokenFactory Instance = new AddAfterTokenFactory();
    }

    [Serializable]
    internal sealed class AddBeforeTokenFactory : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal AddBeforeTokenFactory()
        {
        }

        public override token Invoke(string Item)
        {
            return token.NewT_ADDBEFORE(Item);
        }

        internal static readonly AddBeforeTokenFactory Instance = new AddBeforeTokenFactory();
    }

    [Serializable]
    internal sealed class AddFirstTokenFactory : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal AddFirstTokenFactory()
        {
        }

        public override token Invoke(string Item)
        {
            return token.NewT_ADDFIRST(Item);
        }

        internal static readonly AddFirstTokenFactory Instance = new AddFirstTokenFactory();
    }

    [Serializable]
    internal sealed class AddLastTokenFactory : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal AddLastTokenFactory()
        {
        }

        public override token Invoke(string Item)
        {
            return token.NewT_ADDLAST(Item);
        }

        /// <summary>
        /// Shared instance building T_ADDLAST; it follows the same pattern as every other factory
        /// here.
        /// </summary>
        internal static readonly AddLastTokenFactory Instance = new AddLastTokenFactory();
    }

    [Serializable]
    internal sealed class AnalysisViewTokenFactory : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal AnalysisViewTokenFactory()
        {
        }

        public override token Invoke(string Item)
        {
            return token.NewT_ANALYSISVIEW(Item);
        }

        internal static readonly AnalysisViewTokenFactory Instance = new AnalysisViewTokenFactory();
    }

    [Serializable]
    internal sealed class AnalysisViewsTokenFactory : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal AnalysisViewsTokenFactory()
        {
        }

        public override token Invoke(string Item)
        {
            return token.NewT_ANALYSISVIEWS(Item);
        }

        internal static readonly AnalysisViewsTokenFactory Instance = new AnalysisViewsTokenFactory();
    }

    [Serializable]
    internal sealed class AndTokenFactory : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal AndTokenFactory()
        {
        }

        public override token Invoke(string Item)
        {
            return token.NewT_AND(Item);
        }

        internal static readonly AndTokenFactory Instance = new AndTokenFactory();
    }

    [Serializable]
    internal sealed class AreaTokenFactory : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal AreaTokenFactory()
        {
        }

        public override token Invoke(string Item)
        {
            return token.NewT_AREA(Item);
        }

        internal static readonly AreaTokenFactory Instance = new AreaTokenFactory();
    }

    [Serializable]
    internal sealed class ArrayTokenFactory : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal ArrayTokenFactory()
        {
        }

        public override token Invoke(string Item)
        {
            return token.NewT_ARRAY(Item);
        }

        internal static readonly ArrayTokenFactory Instance = new ArrayTokenFactory();
    }

    [Serializable]
    internal sealed class AsTokenFactory : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal AsTokenFactory()
        {
        }

        public override token Invoke(string Item)
        {
            return token.NewT_AS(Item);
        }

        internal static readonly AsTokenFactory Instance = new AsTokenFactory();
    }

    [Serializable]
    internal sealed class AscendingTokenFactory : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal AscendingTokenFactory()
        {
        }

        public override token Invoke(string Item)
        {
            return token.NewT_ASCENDING(Item);
        }

        internal static readonly AscendingTokenFactory Instance = new AscendingTokenFactory();
    }

    [Serializable]
    internal sealed class AssemblyTokenFactory : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal AssemblyTokenFactory()
        {
        }

        public override token Invoke(string Item)
        {
            return token.NewT_ASSEMBLY(Item);
        }

        internal static readonly AssemblyTokenFactory Instance = new AssemblyTokenFactory();
    }

    [Serializable]
    internal sealed class AssertErrorTokenFactory : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal AssertErrorTokenFactory()
        {
        }

        public override token Invoke(string Item)
        {
            return token.NewT_ASSERTERROR(Item);
        }

        internal static readonly AssertErrorTokenFactory Instance = new AssertErrorTokenFactory();
    }

    [Serializable]
    internal sealed class AverageTokenFactory : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal AverageTokenFactory()
        {
        }

        public override token Invoke(string Item)
        {
            return token.NewT_AVERAGE(Item);
        }

        internal static readonly AverageTokenFactory Instance = new AverageTokenFactory();
    }

    [Serializable]
    internal sealed class BeginTokenFactory : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal BeginTokenFactory()
        {
        }

        public override token Invoke(string Item)
        {
            return token.NewT_BEGIN(Item);
        }

        internal static readonly BeginTokenFactory Instance = new BeginTokenFactory();
    }

    [Serializable]
    internal sealed class BreakTokenFactory : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal BreakTokenFactory()
        {
        }

        public override token Invoke(string Item)
        {
            return token.NewT_BREAK(Item);
        }

        internal static readonly BreakTokenFactory Instance = new BreakTokenFactory();
    }

    /// <summary>
    /// CaseTokenFactory builds T_CASE with the lexeme text as its payload.
    /// </summary>
    [Serializable]
    internal sealed class CaseTokenFactory : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal CaseTokenFactory()
        {
        }

        public override token Invoke(string Item)
        {
            return token.NewT_CASE(Item);
        }

        internal static readonly CaseTokenFactory Instance = new CaseTokenFactory();
    }

    /// <summary>
    /// Builds T_CHARTPART from the lexeme text, following the same pattern.
    /// </summary>
    [Serializable]
    internal sealed class CharTPartTokenFactory : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal CharTPartTokenFactory()
        {
        }

        public override token Invoke(string Item)
        {
            return token.NewT_CHARTPART(Item);
        }

        internal static readonly CharTPartTokenFactory Instance = new CharTPartTokenFactory();
    }

    [Serializable]
    internal sealed class CodeUnitTokenFactory : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal CodeUnitTokenFactory()
        {
        }

        public override token Invoke(string Item)
        {
            return token.NewT_CODEUNIT(Item);
        }

        internal static readonly CodeUnitTokenFactory Instance = new CodeUnitTokenFactory();
    }

    [Serializable]
    internal sealed class ColumnTokenFactory : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal ColumnTokenFactory()
        {
        }

        public override token Invoke(string Item)
        {
            return token.NewT_COLUMN(Item);
        }

        internal static readonly ColumnTokenFactory Instance = new ColumnTokenFactory();
    }

    [Serializable]
    internal sealed class ConstTokenFactory : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal ConstTokenFactory()
        {
        }

        public override token Invoke(string Item)
        {
            return token.NewT_CONST(Item);
        }

        internal static readonly ConstTokenFactory Instance = new ConstTokenFactory();
    }

    [Serializable]
    internal sealed class ControlAddInTokenFactory : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal ControlAddInTokenFactory()
        {
        }

        public override token Invoke(string Item)
        {
            return token.NewT_CONTROLADDIN(Item);
        }

        internal static readonly ControlAddInTokenFactory Instance = new ControlAddInTokenFactory();
    }

    [Serializable]
    internal sealed class CountTokenFactory : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal CountTokenFactory()
        {
        }

        public override token Invoke(string Item)
        {
            return token.NewT_COUNT(Item);
        }

        internal static readonly CountTokenFactory Instance = new CountTokenFactory();
    }

    [Serializable]
    internal sealed class CueGroupTokenFactory : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal CueGroupTokenFactory()
        {
        }

        public override token Invoke(string Item)
        {
            return token.NewT_CUEGROUP(Item);
        }

        internal static readonly CueGroupTokenFactory Instance = new CueGroupTokenFactory();
    }

    [Serializable]
    internal sealed class CustomActionTokenFactory : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal CustomActionTokenFactory()
        {
        }

        public override token Invoke(string Item)
        {
            return token.NewT_CUSTOMACTION(Item);
        }

        internal static readonly CustomActionTokenFactory Instance = new CustomActionTokenFactory();
    }

    [Serializable]
    internal sealed class CustomizesTokenFactory : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal CustomizesTokenFactory()
        {
        }

        public override token Invoke(string Item)
        {
            return token.NewT_CUSTOMIZES(Item);
        }

        internal static readonly CustomizesTokenFactory Instance = new CustomizesTokenFactory();
    }

    [Serializable]
    internal sealed class DataItemTokenFactory : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal DataItemTokenFactory()
        {
        }

        public override token Invoke(string Item)
        {
            return token.NewT_DATAITEM(Item);
        }

        internal static readonly DataItemTokenFactory Instance = new DataItemTokenFactory();
    }

    [Serializable]
    internal sealed class DataSetTokenFactory : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal DataSetTokenFactory()
        {
        }

        public override token Invoke(string Item)
        {
            return token.NewT_DATASET(Item);
        }

        internal static readonly DataSetTokenFactory Instance = new DataSetTokenFactory();
    }

    [Serializable]
    internal sealed class DescendingTokenFactory : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal DescendingTokenFactory()
        {
        }

        public override token Invoke(string Item)
        {
            return token.NewT_DESCENDING(Item);
        }

        internal static readonly DescendingTokenFactory Instance = new DescendingTokenFactory();
    }

    /// <summary>
    /// DivTokenFactory wraps the lexeme text in T_DIV, the same way as the other factories.
    /// </summary>
    [Serializable]
    internal sealed class DivTokenFactory : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal DivTokenFactory()
        {
        }

        public override token Invoke(string Item)
        {
            return token.NewT_DIV(Item);
        }

        internal static readonly DivTokenFactory Instance = new DivTokenFactory();
    }

    /// <summary>
    /// DoTokenFactory builds T_DO. Like every factory here, its Instance is created when the class
    /// is first used.
    /// </summary>
    [Serializable]
    internal sealed class DoTokenFactory : FSharpFunc<string, token>
    {
        [DebuggerNonUserCode]
        internal DoTokenFactory()
        {
        }

        public override token Invoke(string Item)
        {
            return token.NewT_DO(Item);
        }

        internal static readonly DoTokenFactory Instance = new DoTokenFactory();
    }
}
