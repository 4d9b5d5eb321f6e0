/*
 * Turns one preprocessor line into a CompilerDirective and evaluates #if and #elif conditions
 * against a set of defined symbols. Parse splits the trimmed line into a leading run of letters,
 * which is the keyword, and a remainder, then picks the directive case from the lowercased
 * keyword. Evaluate is a recursive-descent parser that shares one position index by ref: Or calls
 * And, And calls Not, and Not handles not, parentheses and names. Each level advances the index
 * past what it consumed.
 */
using System;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax;

/// <summary>Reads a compiler directive line (#if, #elif, #else, #endif, #define, #undef, #region, #endregion, #pragma).</summary>
[CompilationMapping(SourceConstructFlags.Module)]
public static class CompilerDirectiveParser
{
    /// <summary>
    /// The directive written on the line: its keyword (without regard to case) and the rest of the
    /// line, trimmed and without a trailing // comment. An unknown keyword is a FormatException.
    /// </summary>
    public static CompilerDirective Parse(string line, CompilationUnitPosition position)
    {
        var text = line.Trim();
        // The leading '#' is optional, and the keyword is only the run of letters after it. For
        // "#If DEBUG // on" the keyword becomes "if" and the remainder becomes "DEBUG".
        int i = text.StartsWith('#') ? 1 : 0;
        int k = i;
        while (k < text.Length && char.IsLetter(text[k])) k++;
        var keyword = text.Substring(i, k - i).ToLowerInvariant();
        var rest = text.Substring(k);
        int comment = rest.IndexOf("//", StringComparison.Ordinal);
        if (comment >= 0) rest = rest.Substring(0, comment);
        rest = rest.Trim();
        switch (keyword)
        {
            case "if":
                return CompilerDirective.NewPreprocessorIf(rest, position);
            case "elif":
                return CompilerDirective.NewPreprocessorElif(rest, position);
            case "else":
                return CompilerDirective.NewPreprocessorElse(position);
            case "endif":
                return CompilerDirective.NewPreprocessorEndif(position);
            case "define":
                // The whole trimmed remainder becomes the symbol name, with no further splitting
                // into words.
                return CompilerDirective.NewPreprocessorDefine(PreprocessorSymbol.NewName(rest), position);
            case "undef":
                return CompilerDirective.NewPreprocessorUndef(PreprocessorSymbol.NewName(rest), position);
            case "region":
                return CompilerDirective.NewPreprocessorRegion(rest, position);
            case "endregion":
                return CompilerDirective.NewPreprocessorEndregion(position);
            case "pragma":
                return CompilerDirective.NewPreprocessorPragma(rest, position);
            default:
                // The message quotes the trimmed line, so the unknown keyword shows with its
                // original case.
                throw new FormatException("unknown compiler directive '" + text + "' at offset " + position.StartOffset);
        }
    }

    /// <summary>
    /// Evaluates the condition of an #if or #elif: symbols (true when defined), not, and, or and
    /// parentheses; and binds tighter than or.
    /// </summary>
    public static bool Evaluate(string condition, FSharpSet<PreprocessorSymbol> symbols)
    {
        int i = 0;
        // Worked example: "A or B and not C" with only A defined groups as A or (B and (not C)).
        // And yields false for the right side, and Or still returns true.
        bool result = Or(condition, ref i, symbols);
        Skip(condition, ref i);
        // Text left over after the top-level Or is an error. For "A B" the parse stops after A,
        // and the exception quotes "B".
        if (i < condition.Length) throw new FormatException("unexpected '" + condition.Substring(i) + "' in condition '" + condition + "'");
        return result;
    }

    private static void Skip(string s, ref int i)
    {
        while (i < s.Length && char.IsWhiteSpace(s[i])) i++;
    }

    private static string Word(string s, ref int i)
    {
        Skip(s, ref i);
        int start = i;
        while (i < s.Length && (char.IsLetterOrDigit(s[i]) || s[i] == '_')) i++;
        // Returns an empty string when no letter, digit or underscore follows, with i left just
        // past any skipped whitespace.
        return s.Substring(start, i - start);
    }

    private static bool NextWordIs(string s, int i, string word)
    {
        // Works on a copy of the index, so it only peeks. The caller consumes the word with a
        // separate Word call.
        int j = i;
        var w = Word(s, ref j);
        return string.Equals(w, word, StringComparison.OrdinalIgnoreCase);
    }

    private static bool Or(string s, ref int i, FSharpSet<PreprocessorSymbol> symbols)
    {
        bool value = And(s, ref i, symbols);
        while (NextWordIs(s, i, "or"))
        {
            Word(s, ref i);
            bool right = And(s, ref i, symbols);
            // The right side is always parsed before ||, so a malformed right operand throws even
            // when the left side is already true.
            value = value || right;
        }
        return value;
    }

    private static bool And(string s, ref int i, FSharpSet<PreprocessorSymbol> symbols)
    {
        bool value = Not(s, ref i, symbols);
        while (NextWordIs(s, i, "and"))
        {
            Word(s, ref i);
            bool right = Not(s, ref i, symbols);
            value = value && right;
        }
        return value;
    }

    private static bool Not(string s, ref int i, FSharpSet<PreprocessorSymbol> symbols)
    {
        if (NextWordIs(s, i, "not"))
        {
            Word(s, ref i);
            // The recursion lets not stack, so "not not A" has the same value as A.
            return !Not(s, ref i, symbols);
        }
        Skip(s, ref i);
        if (i < s.Length && s[i] == '(')
        {
            i++;
            bool value = Or(s, ref i, symbols);
            Skip(s, ref i);
            // Reaching the end of the text here means an opening parenthesis was never closed, as
            // in "(A or B".
            if (i >= s.Length || s[i] != ')') throw new FormatException("missing ')' in condition '" + s + "'");
            i++;
            return value;
        }
        var name = Word(s, ref i);
        // An empty word means something other than a name stands at this point, such as ')' or the
        // end of the condition.
        if (name.Length == 0) throw new FormatException("symbol expected in condition '" + s + "'");
        return symbols.Contains(PreprocessorSymbol.NewName(name));
    }
}
