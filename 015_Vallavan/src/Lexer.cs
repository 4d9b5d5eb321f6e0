using System;
using FSharp.Text.Lexing;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

/// <summary>
/// The AL lexer that ALLexYacc.Tokenizer runs: each call skips white space, comments and compiler
/// directives (handing each directive to LexerHelper.CompilerDirectiveTransition and skipping the code
/// of an inactive #if branch), marks the next lexeme on the buffer and returns its token. Words go
/// through the keyword table (LexerHelper.KeywordOrIdentifier); a quoted "name" (on one line) is an
/// identifier without its quotes; numbers are T_INT, T_BIGINT (suffix L) or T_REAL; digits with a D, T or DT
/// suffix are date, time and datetime literals; the end of the text is T_EOF.
/// </summary>
[CompilationMapping(SourceConstructFlags.Module)]
public static class Lexer
{
    public static Parser.token tokenize(LexBuffer<char> lexbuf)
    {
        char[] s = lexbuf.Buffer;
        int i = SkipTrivia(lexbuf, lexbuf.EndPos.pos_cnum);
        if (i >= s.Length)
        {
            lexbuf.SetLexeme(s.Length, s.Length);
            return Parser.token.T_EOF;
        }
        char c = s[i];
        if (char.IsLetter(c) || c == '_')
        {
            int j = i + 1;
            while (j < s.Length && LexerHelper.IsIdentifierChar(s[j])) j++;
            lexbuf.SetLexeme(i, j);
            return LexerHelper.KeywordOrIdentifier(lexbuf);
        }
        if (c == '"')
        {
            int j = Array.IndexOf(s, '"', i + 1, LineEnd(s, i) - i - 1);
            if (j < 0) return Unrecognized(lexbuf, i, LineEnd(s, i));
            lexbuf.SetLexeme(i, j + 1);
            return Parser.token.NewT_ID(new string(s, i + 1, j - i - 1));
        }
        if (c == '\'' || (c == '@' && i + 1 < s.Length && s[i + 1] == '\''))
        {
            int j = c == '@' ? i + 2 : i + 1;
            while (true)
            {
                // Only a verbatim (@'...') string runs on over line ends.
                if (j >= s.Length || (c != '@' && (s[j] == '\n' || s[j] == '\r'))) return Unrecognized(lexbuf, i, j);
                if (s[j] == '\'')
                {
                    if (j + 1 < s.Length && s[j + 1] == '\'') { j += 2; continue; }
                    break;
                }
                j++;
            }
            lexbuf.SetLexeme(i, j + 1);
            return LexerHelper.CreateStringLiteral(lexbuf);
        }
        if (char.IsDigit(c)) return Number(lexbuf, s, i);
        return Symbol(lexbuf, s, i);
    }

    /// <summary>Skips white space, comments and directive lines (and the code a directive leaves out).</summary>
    private static int SkipTrivia(LexBuffer<char> lexbuf, int i)
    {
        char[] s = lexbuf.Buffer;
        while (i < s.Length)
        {
            char c = s[i];
            if (char.IsWhiteSpace(c)) i++;
            else if (c == '/' && i + 1 < s.Length && s[i + 1] == '/')
            {
                while (i < s.Length && s[i] != '\n') i++;
            }
            else if (c == '/' && i + 1 < s.Length && s[i + 1] == '*')
            {
                i += 2;
                while (i < s.Length && !(s[i] == '*' && i + 1 < s.Length && s[i + 1] == '/')) i++;
                i = Math.Min(i + 2, s.Length);
            }
            else if (c == '#' && AtLineStart(s, i)) i = Directive(lexbuf, i);
            else break;
        }
        return i;
    }

    private static bool AtLineStart(char[] s, int i)
    {
        for (int k = i - 1; k >= 0 && s[k] != '\n'; k--)
            if (!char.IsWhiteSpace(s[k])) return false;
        return true;
    }

    private static int LineEnd(char[] s, int i)
    {
        while (i < s.Length && s[i] != '\n' && s[i] != '\r') i++;
        return i;
    }

    /// <summary>
    /// Hands the directive line to the precompilation state; while the state says the code is left
    /// out, the lines up to the next directive are skipped.
    /// </summary>
    private static int Directive(LexBuffer<char> lexbuf, int i)
    {
        char[] s = lexbuf.Buffer;
        int end = LineEnd(s, i);
        lexbuf.SetLexeme(i, end);
        var state = LexerHelper.CompilerDirectiveTransition(lexbuf, PrecompilationStateOf(lexbuf));
        lexbuf.BufferLocalStore[PrecompilationStateKey] = state;
        i = end;
        if (!state.IsSkipping) return i;
        while (i < s.Length)
        {
            int line = i;
            while (line < s.Length && (s[line] == ' ' || s[line] == '\t')) line++;
            if (line < s.Length && s[line] == '#') return line;
            while (i < s.Length && s[i] != '\n') i++;
            if (i < s.Length) i++;
        }
        return i;
    }

    internal const string PrecompilationStateKey = "PrecompilationState";

    private static PrecompilationState PrecompilationStateOf(LexBuffer<char> lexbuf) =>
        lexbuf.BufferLocalStore.TryGetValue(PrecompilationStateKey, out object state)
            ? (PrecompilationState)state
            : PrecompilationState.Initial;

    private static Parser.token Number(LexBuffer<char> lexbuf, char[] s, int i)
    {
        int j = i;
        while (j < s.Length && char.IsDigit(s[j])) j++;
        bool real = false;
        // "1..10" is a range, so a dot makes a decimal only when a digit follows it.
        if (j + 1 < s.Length && s[j] == '.' && char.IsDigit(s[j + 1]))
        {
            real = true;
            j++;
            while (j < s.Length && char.IsDigit(s[j])) j++;
        }
        if (j >= s.Length || !LexerHelper.IsIdentifierChar(s[j]))
        {
            lexbuf.SetLexeme(i, j);
            return real ? Parser.token.NewT_REAL(LexemeText(lexbuf)) : LexerHelper.ParseInt(lexbuf);
        }
        int k = j;
        while (k < s.Length && LexerHelper.IsIdentifierChar(s[k])) k++;
        lexbuf.SetLexeme(i, k);
        string suffix = new string(s, j, k - j).ToUpperInvariant();
        string text = LexemeText(lexbuf);
        switch (suffix)
        {
            case "D": return Parser.token.NewT_DATE(text);
            case "T": return Parser.token.NewT_TIME(text);
            case "DT": return Parser.token.NewT_DATETIME(text);
            case "L": if (!real) return Parser.token.NewT_BIGINT(text); break;
        }
        return Unrecognized(lexbuf, i, k);
    }

    private static string LexemeText(LexBuffer<char> lexbuf) => LexBuffer<char>.LexemeString(lexbuf);

    private static Parser.token Symbol(LexBuffer<char> lexbuf, char[] s, int i)
    {
        char c = s[i];
        char d = i + 1 < s.Length ? s[i + 1] : '\0';
        Parser.token two = null;
        switch (c)
        {
            case ':': two = d == '=' ? Parser.token.T_ASSIGN : d == ':' ? Parser.token.T_COLONCOLON : null; break;
            case '+': two = d == '=' ? Parser.token.T_PLUSEQ : null; break;
            case '-': two = d == '=' ? Parser.token.T_MINUSEQ : null; break;
            case '*': two = d == '=' ? Parser.token.T_MULTEQ : null; break;
            case '/': two = d == '=' ? Parser.token.T_DIVEQ : null; break;
            case '<': two = d == '>' ? Parser.token.T_NOTEQUAL : d == '=' ? Parser.token.T_LE : null; break;
            case '>': two = d == '=' ? Parser.token.T_GE : null; break;
            case '.': two = d == '.' ? Parser.token.T_DOTDOT : null; break;
        }
        if (two != null)
        {
            lexbuf.SetLexeme(i, i + 2);
            return two;
        }
        lexbuf.SetLexeme(i, i + 1);
        switch (c)
        {
            case ':': return Parser.token.T_COLON;
            case '+': return Parser.token.T_PLUS;
            case '-': return Parser.token.T_MINUS;
            case '*': return Parser.token.T_MULT;
            case '/': return Parser.token.T_FSLASH;
            case '<': return Parser.token.T_LT;
            case '>': return Parser.token.T_GT;
            case '=': return Parser.token.T_EQUAL;
            case '.': return Parser.token.T_DOT;
            case ',': return Parser.token.T_COMMA;
            case ';': return Parser.token.T_SEMICOLON;
            case '(': return Parser.token.T_LPAR;
            case ')': return Parser.token.T_RPAR;
            case '{': return Parser.token.T_LCURLY;
            case '}': return Parser.token.T_RCURLY;
            case ']': return Parser.token.T_RBRACK;
            case '|': return Parser.token.T_BAR;
            case '&': return Parser.token.T_AMPERSAND;
            case '?': return Parser.token.T_QUESTIONMARK;
            case '[': return LexerHelper.IsAnnotationBeforeMember(lexbuf) ? Parser.token.T_ANNOTATION_LBRACK : Parser.token.T_LBRACK;
        }
        return Unrecognized(lexbuf, i, i + 1);
    }

    /// <summary>Text that starts no token (or an unclosed quote) ends the parse with this lexeme.</summary>
    private static Parser.token Unrecognized(LexBuffer<char> lexbuf, int start, int end)
    {
        lexbuf.SetLexeme(start, end);
        string text = LexemeText(lexbuf);
        int lineEnd = text.IndexOfAny(new[] { '\r', '\n' });
        throw new FormatException("unrecognized input '" + (lineEnd < 0 ? text : text.Substring(0, lineEnd)) + "' at offset " + start);
    }
}
