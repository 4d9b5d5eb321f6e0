using System;
using System.Collections.Frozen;
using System.Collections.Generic;
using System.Linq;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Reflection;
using Telemetry;
using Vallavan.Semantics;
using Vallavan.Syntax;

namespace Vallavan.Services.WorkspaceQuery;

/// <summary>
/// Colours AL source text from its characters alone, without parsing or resolving it (the desktop
/// snippet highlighter runs it over text that need not be a whole object). Comments, text, number,
/// date/time and boolean literals, reserved words (the lexer's keyword table), the data type names of
/// KeywordTables, word operators, punctuation, enum values after '::' and compiler directives each
/// get a span; code that conditional compilation leaves out is coloured as a comment; plain and
/// quoted identifiers get none. Spans never cross a line: a block comment or verbatim text over
/// several lines gives one span per line.
/// </summary>
[CompilationMapping(SourceConstructFlags.Module)]
public static class LexicalColoring
{
    /// <summary>The union case's name, e.g. "TypeInteger".</summary>
    internal sealed class UnionCaseNameReader : FSharpFunc<UnionCaseInfo, string>
    {
        internal static readonly UnionCaseNameReader Instance = new UnionCaseNameReader();

        public override string Invoke(UnionCaseInfo info) => info.Name;
    }

    /// <summary>Only the cases named "Type" + the AL type name are data types.</summary>
    internal sealed class NameSelector : FSharpFunc<string, bool>
    {
        internal static readonly NameSelector Instance = new NameSelector();

        public override bool Invoke(string name) =>
            name.Length > TypeCasePrefix.Length && name.StartsWith(TypeCasePrefix, StringComparison.Ordinal);
    }

    /// <summary>"TypeInteger" becomes "Integer".</summary>
    internal sealed class NameTransform : FSharpFunc<string, string>
    {
        internal static readonly NameTransform Instance = new NameTransform();

        public override string Invoke(string name) => name.Substring(TypeCasePrefix.Length);
    }

    /// <summary>Type names that no AL source spells (TemporaryRecord, Any, ...) are left out.</summary>
    internal sealed class KeywordPredicate : FSharpFunc<string, bool>
    {
        internal static readonly KeywordPredicate Instance = new KeywordPredicate();

        public override bool Invoke(string name) => !KeywordTables.ExcludedCaseNames.Contains(name);
    }

    private const string TypeCasePrefix = "Type";

    internal static readonly UnionCaseInfo[] TypeDefinitionCases =
        FSharpType.GetUnionCases(typeof(TypeDefinition), (FSharpOption<System.Reflection.BindingFlags>)null);

    /// <summary>The lexer's reserved words: its keyword table writes them in upper case, property names in mixed case.</summary>
    private static readonly FrozenSet<string> ReservedWords =
        LexerHelper.IdentifierToToken.Keys.Where(k => string.Equals(k, k.ToUpperInvariant(), StringComparison.Ordinal))
            .ToFrozenSet(StringComparer.OrdinalIgnoreCase);

    private static readonly FrozenSet<string> WordOperators =
        new[] { "and", "or", "xor", "not", "div", "mod", "in" }.ToFrozenSet(StringComparer.OrdinalIgnoreCase);

    private static readonly FrozenSet<string> SystemVariables =
        new[] { "Rec", "xRec", "CurrPage", "CurrReport", "CurrXMLport", "CurrFieldNo", "RequestOptionsPage" }
            .ToFrozenSet(StringComparer.OrdinalIgnoreCase);

    public static CodeSpan[] ofText(string text)
    {
        text ??= "";
        var spans = new List<CodeSpan>();
        var lineStarts = new List<int> { 0 };
        for (int k = 0; k < text.Length; k++)
            if (text[k] == '\n') lineStarts.Add(k + 1);

        // One span per line of [start, end); the '\r' before a line break is not part of it.
        void Add(int start, int end, CodeKind kind)
        {
            while (start < end)
            {
                int line = lineStarts.BinarySearch(start);
                if (line < 0) line = ~line - 1;
                int lineEnd = line + 1 < lineStarts.Count ? lineStarts[line + 1] - 1 : text.Length;
                int stop = Math.Min(end, lineEnd);
                if (stop > start && text[stop - 1] == '\r') stop--;
                if (stop > start)
                    spans.Add(new CodeSpan(line, start - lineStarts[line], start, stop - start, kind, FSharpValueOption<DeclarationReference>.None));
                start = lineEnd + 1;
            }
        }

        var state = KeywordTables.EmptyConditionalState;
        bool afterColonColon = false;
        int i = 0;
        while (i < text.Length)
        {
            char c = text[i];
            char d = i + 1 < text.Length ? text[i + 1] : '\0';
            if (char.IsWhiteSpace(c)) { i++; continue; }
            int start = i;
            bool enumValue = afterColonColon;
            afterColonColon = false;
            if (c == '#' && AtLineStart(text, i))
            {
                i = LineEnd(text, i);
                try
                {
                    state = state.Next(CompilerDirectiveParser.Parse(text.Substring(start, i - start), new CompilationUnitPosition(start, i)));
                    Add(start, i, CodeKind.Keyword);
                }
                catch (FormatException)
                {
                    Add(start, i, CodeKind.SyntaxError);
                }
                // The lines a directive leaves out, up to the next directive line.
                int skipped = i;
                while (!state.IsActive && i < text.Length)
                {
                    int first = i;
                    while (first < text.Length && char.IsWhiteSpace(text[first]) && text[first] != '\n') first++;
                    if (first < text.Length && text[first] == '#') break;
                    i = Math.Min(LineEnd(text, i) + 1, text.Length);
                }
                Add(skipped, i, CodeKind.Comment);
                continue;
            }
            if (c == '/' && d == '/')
            {
                i = LineEnd(text, i);
                Add(start, i, CodeKind.Comment);
            }
            else if (c == '/' && d == '*')
            {
                int close = text.IndexOf("*/", i + 2, StringComparison.Ordinal);
                i = close < 0 ? text.Length : close + 2;
                Add(start, i, CodeKind.Comment);
            }
            else if (char.IsLetter(c) || c == '_')
            {
                while (i < text.Length && LexerHelper.IsIdentifierChar(text[i])) i++;
                var kind = enumValue ? CodeKind.EnumLiteral : WordKind(text.Substring(start, i - start));
                if (kind != CodeKind.Default) Add(start, i, kind);
            }
            else if (c == '"')
            {
                int close = text.IndexOf('"', i + 1, LineEnd(text, i) - i - 1);
                i = close < 0 ? LineEnd(text, i) : close + 1;
                if (close < 0) Add(start, i, CodeKind.SyntaxError);
                else if (enumValue) Add(start, i, CodeKind.EnumLiteral);
            }
            else if (c == '\'' || (c == '@' && d == '\''))
            {
                i = TextLiteralEnd(text, i, out bool closed);
                Add(start, i, closed ? CodeKind.TextLiteral : CodeKind.SyntaxError);
            }
            else if (char.IsDigit(c))
            {
                i = NumberEnd(text, i, out var kind);
                Add(start, i, kind);
            }
            else
            {
                var kind = SymbolKind(c, d, out int width);
                i += width;
                afterColonColon = c == ':' && d == ':';
                Add(start, i, kind);
            }
        }
        return spans.ToArray();
    }

    private static CodeKind WordKind(string word)
    {
        if (string.Equals(word, "true", StringComparison.OrdinalIgnoreCase) || string.Equals(word, "false", StringComparison.OrdinalIgnoreCase))
            return CodeKind.BooleanLiteral;
        if (WordOperators.Contains(word)) return CodeKind.TextOperator;
        if (ReservedWords.Contains(word)) return CodeKind.Keyword;
        if (KeywordTables.CaseInsensitiveKeywords.Contains(word)) return CodeKind.DataType;
        if (string.Equals(word, "this", StringComparison.OrdinalIgnoreCase)) return CodeKind.This;
        return SystemVariables.Contains(word) ? CodeKind.SystemDefinedVariable : CodeKind.Default;
    }

    /// <summary>The end of '...' ('' inside is a quote); only verbatim @'...' runs over line ends.</summary>
    private static int TextLiteralEnd(string s, int i, out bool closed)
    {
        bool verbatim = s[i] == '@';
        int j = verbatim ? i + 2 : i + 1;
        while (j < s.Length && (verbatim || (s[j] != '\n' && s[j] != '\r')))
        {
            if (s[j] == '\'')
            {
                if (j + 1 < s.Length && s[j + 1] == '\'') { j += 2; continue; }
                closed = true;
                return j + 1;
            }
            j++;
        }
        closed = false;
        return j;
    }

    /// <summary>Digits, a decimal part when a digit follows the dot ("1..10" is a range), and a D, T, DT or L suffix.</summary>
    private static int NumberEnd(string s, int i, out CodeKind kind)
    {
        int j = i;
        while (j < s.Length && char.IsDigit(s[j])) j++;
        bool real = j + 1 < s.Length && s[j] == '.' && char.IsDigit(s[j + 1]);
        if (real)
        {
            j++;
            while (j < s.Length && char.IsDigit(s[j])) j++;
        }
        int k = j;
        while (k < s.Length && LexerHelper.IsIdentifierChar(s[k])) k++;
        kind = s.Substring(j, k - j).ToUpperInvariant() switch
        {
            "" => CodeKind.NumericLiteral,
            "D" or "T" or "DT" => CodeKind.DateTimeLiteral,
            "L" when !real => CodeKind.NumericLiteral,
            _ => CodeKind.SyntaxError,
        };
        return k;
    }

    private static CodeKind SymbolKind(char c, char d, out int width)
    {
        width = 2;
        switch (c, d)
        {
            case (':', '='):
            case ('+', '='):
            case ('-', '='):
            case ('*', '='):
            case ('/', '='):
                return CodeKind.AssignOperator;
            case (':', ':'):
            case ('<', '>'):
            case ('<', '='):
            case ('>', '='):
            case ('.', '.'):
                return CodeKind.SymbolOperator;
        }
        width = 1;
        return c switch
        {
            '.' => CodeKind.DotOperator,
            ':' => CodeKind.Colon,
            ';' => CodeKind.Semicolon,
            ',' => CodeKind.Comma,
            '(' or ')' or '[' or ']' or '{' or '}' => CodeKind.Bracket,
            '+' or '-' or '*' or '/' or '<' or '>' or '=' or '|' or '&' or '?' => CodeKind.SymbolOperator,
            _ => CodeKind.SyntaxError,
        };
    }

    private static bool AtLineStart(string s, int i)
    {
        for (int k = i - 1; k >= 0 && s[k] != '\n'; k--)
            if (!char.IsWhiteSpace(s[k])) return false;
        return true;
    }

    private static int LineEnd(string s, int i)
    {
        while (i < s.Length && s[i] != '\n') i++;
        return i;
    }
}
