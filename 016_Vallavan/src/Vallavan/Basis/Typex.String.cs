namespace Vallavan.Basis;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using Cysharp.Text;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

using static Microsoft.FSharp.Core.ExtraTopLevelOperators;

using Suppress = System.Diagnostics.CodeAnalysis.SuppressMessageAttribute;

///<summary>Contains functions that augment the System.String type.</summary>
[AutoOpen]
public static partial class Typex_String
{
    ///<summary>Corrects capitalization of an english sentence.</summary>
    public static string ToSentenceCase(string a)
    {
        // Null, empty and all-whitespace input come back unchanged, so null stays null.
        if(string.IsNullOrWhiteSpace(a)) return a;
        var cap = true;

        // Output is built from the input characters alone, so it has the same length as the input.
        using var sb = ZString.CreateUtf8StringBuilder();
        
        for(int i = 0; i < a.Length; i++)
        {
            char ch = a[i];

            // The flag only switches off at a letter, so digits, spaces and quotes after a
            // delimiter do not use it up. "hi. 2 dogs" becomes "Hi. 2 Dogs".
            if(cap && Char.IsLetter(ch))
            {
                sb.Append(Char.ToUpper(ch));
                cap = false;
            }
            else if(".!?".Contains(ch)) //Use these as sentence delimiters
            {
                //Capitalize the first character after a delimiter                
                sb.Append(ch);
                cap = true;
            }
            else
            {
                // Every letter that does not start a sentence is lowered, so mid-sentence capitals
                // and acronyms are lost.
                sb.Append(Char.ToLower(ch));
            }
        }

        return sb.ToString();
    }

    ///<summary>Returns the index at which the line containing
    ///<paramref name="position"/> starts.</summary>
    ///<category>Lines</category>
    public static int GetLineStart(string @this, int position) => Typex_ReadOnlySpanOfChar.LineStartAt(@this.AsSpan(), position);

    ///<summary>Returns the line of text containing <paramref name="position"/>.</summary>
    public static ReadOnlySpan<char> GetLine(string @this, int position) => Typex_ReadOnlySpanOfChar.LineAt(@this.AsSpan(), position);


    ///<summary>Returns a partial line of text from the start of the line
    ///containing <paramref name="index"/> up to and including <paramref name="index"/>.</summary>
    public static ReadOnlySpan<char> GetLineUpTo(string @this, int index)
    {
        var start = Typex_ReadOnlySpanOfChar.LineStartAt(@this.AsSpan(), index);
        // The span runs through index itself. With a line starting at 10 and index 14, it covers 5
        // characters.
        return @this.AsSpan(start, index - start + 1);
    }

    ///<summary>Returns the line count of the input string ("a\nb" gives 2).
    ///Null or empty input returns 0.</summary>
    public static int CountNewlines(string? a) => (a is null ? 0 : Typex_ReadOnlySpanOfChar.NewlineCount(a.AsSpan()));
    
    ///<summary>Splits the string into lines. Given empty-input
    ///returns a nil-style result: <code>[||]</code>.</summary>
    public static string[] SplitLines(string a)
    {
        // The line count also sets the array size. Only empty text gives an empty array.
        var count = CountNewlines(a);
        switch (count)
        {
            case 0: return System.Array.Empty<string>();
            // One line means no newline, so the whole input is the single element.
            case 1: return new[] { a };
        }
        // The count is the number of lines the enumerator yields, so every line fits.
        var lines = new string[count];
        var lineEnumerator = a.AsSpan().EnumerateLines();
        var i = 0;
        while (lineEnumerator.MoveNext())
        {
            lines[i] = lineEnumerator.Current.ToString();
            i++;
        }
        return lines;
    }

    ///<summary>Replaces line endings with a visible marker character.</summary>
    public static string ShowLineEndings(string a) => a.ReplaceLineEndings("⮒");

    ///<summary>Returns a string indented by <paramref name="n"/> levels of two spaces.</summary>
    public static string Indent(string @this, int n)
    {
        if(n < 0) throw new ArgumentException("n < 0");
        else if(n == 0) return @this;
        // Padding to Length + 2n adds exactly 2n leading spaces. With n = 3, "x" becomes "
        // x".
        return @this.PadLeft(@this.Length + n * 2);
    }

    ///<summary>Calculates the minimum length of initial whitespace
    ///spanned among a set of lines. Lines holding only whitespace
    ///are ignored.</summary>
    public static int GetCommonIndentWidth(string a)
    {
        // The input length is the ceiling, and it is also the result when every line is blank.
        var minimum = a.Length; //Longest string index can by that of entire input 'a'.
        var lineEnumerator = a.AsSpan().EnumerateLines();
        // The loop stops early once a line with no indent brings the minimum to zero.
        while(minimum > 0 && lineEnumerator.MoveNext())
        {
            // Tabs count as one column, the same as spaces.
            var leadingSpaces = lineEnumerator.Current.IndexOfAnyExcept(' ', '\t');
            // A result of -1 means the line is all whitespace. Such lines do not lower the
            // minimum.
            if(leadingSpaces != -1)
                minimum = Math.Min(minimum, leadingSpaces);
        }
        return minimum;
    }
    
    ///<summary>Removes common indentation (sequential space/tabs at the beginning of each line).</summary>
    public static string Dedent(string a)
    {
        var minimum = GetCommonIndentWidth(a);
        if (minimum == 0) return a;
        var result = new StringBuilder(a.Length); //Pre-allocate
        var lineEnumerator = a.AsSpan().EnumerateLines();
        while (lineEnumerator.MoveNext())
        {
            // Lines no longer than the indent become empty lines. A newline is appended after
            // every line, including the last.
            if (lineEnumerator.Current.Length > minimum)
                result.Append(lineEnumerator.Current.Slice(minimum));
            result.AppendLine();
        }
        return result.ToString();
    }

    ///<summary>Indents all lines in the specified string. Empty input returns
    ///"length" number of spaces. Empty lines are not indented unless overriden with indentEmpty.</summary>
    public static string IndentLines(string @this, int length, [Optional] FSharpOption<bool>? indentEmpty)
    {
        // Empty input gives the padding alone, even though no lines exist to indent.
        if (@this.Length == 0)
            return "".PadLeft(length, ' ');
        if (length == 0)
            return @this;
        var includeEmpty = indentEmpty?.Value ?? false;
        // This assumes one indent per newline, which can be one short when the text has no
        // trailing newline. StringBuilder grows if needed.
        var capacity = @this.Length + CountNewlines(@this) * length;
        var result = new StringBuilder(capacity);
        var lineEnumerator = @this.AsSpan().EnumerateLines();
        while (lineEnumerator.MoveNext())
        {
            // The indent is built from spaces one at a time, length of them per line.
            if (lineEnumerator.Current.Length > 0 || includeEmpty)
                for (int j = 0; j < length; j++)
                    result.Append(' ');
            result.Append(lineEnumerator.Current);
            result.AppendLine();
        }
        return result.ToString();
    }

    ///<summary>Removes the common leading-space indentation from all lines.
    ///Lines that are not longer than that indentation are kept as they are.</summary>
    public static string TrimLeadingIndent(string a)
    {
        var canTrim = (int n, string x) => n < x.Length;
        var lines = SplitLines(a); //Split the string into lines.
        // Lines are measured only by leading ' ' characters. Tabs stop the count.
        var lineLength = CommonIndentation(LeadingSpaceCounter.Instance, lines);

        using var sb = ZString.CreateUtf8StringBuilder();
        foreach (var line in lines)
            sb.AppendLine(canTrim(lineLength, line) ? line.AsSpan(lineLength) : line.AsSpan());

        return sb.ToString();
    }

    ///<summary>Removes double quotes from the beginning and end of the string and replaces doubled internal double quotes with single ones.</summary>
    public static string UnwrapDoubleQuotes(string a)
    {
        //Remove double quotes from the beginning and end of the string.
        if(a.Length >= 2 && a[0] == '\"' && a[a.Length - 1] == '\"')
            return a.Substring(1, a.Length - 2).Replace("\"\"", "\"");
        else
            return a;
    }
    ///<summary>Removes apostrophes from the beginning and end of the string and replaces doubled internal apostrophes with single ones.</summary>
    public static string UnwrapSingleQuotes(string a)
    {
        //Remove apostrophes from the beginning and end of the string.
        if(a.Length >= 2 && a[0] == '\'' && a[a.Length - 1] == '\'')
            return a.Substring(1, a.Length - 2).Replace("\'\'", "\'");
        else
            return a;
    }

    ///<summary>Replaces all whitespace sequences with a single space.</summary>
    public static string CollapseWhitespace(string a)
    {
        // Null becomes an empty string here instead of throwing.
        if (string.IsNullOrEmpty(a)) return string.Empty;

        var result = new System.Text.StringBuilder();
        bool lastWasSpace = false;

        for (int i = 0; i < a.Length; i++)
        {
            char c = a[i];
            if (char.IsWhiteSpace(c))
            {
                if (!lastWasSpace)
                {
                    // A whole run of whitespace, newlines included, turns into one space. Leading
                    // and trailing runs stay as one space each.
                    result.Append(' ');
                    lastWasSpace = true;
                }
            }
            else
            {
                result.Append(c);
                lastWasSpace = false;
            }
        }

        return result.ToString();
    }

    ///<summary>Replaces all nonalphanumeric character sequences with a single underscore.</summary>
    public static string ToIdentifier(string a)
    {
        var result = new System.Text.StringBuilder();
        bool lastWasUnderscore = false;

        for (int i = 0; i < a.Length; i++)
        {
            char c = a[i];
            if (char.IsLetterOrDigit(c))
            {
                result.Append(c);
                lastWasUnderscore = false;
            }
            else
            {
                // A run of other characters becomes one underscore. A leading digit is kept, so "1
                // a" becomes "1_a".
                if (!lastWasUnderscore)
                {
                    result.Append('_');
                    lastWasUnderscore = true;
                }
            }
        }

        return result.ToString();
    }

    ///<summary>Returns the last character of a string.</summary>
    public static char LastChar(string a) => a[a.Length - 1];

    ///<summary>Returns the column offset of a character within its line.</summary>
    public static int GetColumn(string @this, int index)
    {
        // The search runs backward from index, so a newline at index itself counts. The column is
        // then -1.
        var newLineIndex = @this.LastIndexOf("\n", index, StringComparison.OrdinalIgnoreCase);
        // With no newline before index, the column is the absolute index.
        if(newLineIndex == -1) return index;
        return index - newLineIndex - 1;
    }

    ///<summary>Adds the plural suffix to a (word's) name.</summary>
    public static string Pluralize(string a)
    {
        // Empty input throws here, since the last character is read without a check.
        var last = a[a.Length - 1];
        if(last == 'y') return a.Substring(0, a.Length - 1) + "ies";
        if(last == 'Y') return a.Substring(0, a.Length - 1) + "IES";
        if(Char.IsLower(last)) return a + "s";
        return a + "S";
    }

    ///<summary>Wraps the string in single quotes unless it is already quoted.</summary>
    public static string QuoteSingleIfUnquoted(string a) => Quote(a, Quoting.WhenNotQuoted, FSharpOption<char>.Some('\''));

    ///<summary>Wraps the string in quote characters according to <paramref name="quoting"/>.</summary>
    public static string Quote(string @this, Quoting quoting, [Optional] FSharpOption<char>? escapeChar)
    {
        // When no character is given, the double quote is used.
        var c = escapeChar?.Value ?? '"';
        switch (quoting)
        {
            case Quoting.None:
                return @this;
            case Quoting.WhenNotQuoted:// Quote unless already quoted
                if (@this == null) return c.ToString() + c.ToString();
                // Input is left alone only when both ends carry the quote. A single quote
                // character on its own also passes, since the length must be at least 2.
                if (@this.Length >= 2 && @this.StartsWith(c) && @this.EndsWith(c)) return @this;
                return c.ToString() + @this + c.ToString();
            case Quoting.WhenRequired:// ensure quoted
                // Only text that contains a space is quoted. If one end is already quoted, only
                // the other end gets a quote.
                return @this == null ? "" : (
                    @this.Length > 1 && @this.Contains(' ')
                        ? (@this[0] != c || @this[@this.Length - 1] != c ? (@this[0] != c && @this[@this.Length - 1] != c ? (c == null ? ((object?)c).ToString() : c.ToString()) + @this + (c == null ? ((object?)c).ToString() : c.ToString()) : (@this[0] != c ? (c == null ? ((object?)c).ToString() : c.ToString()) + @this : @this + (c == null ? ((object?)c).ToString() : c.ToString()))) : @this)
                        : @this);
        }
        // This is reached only for a Quoting value that no case handles.
        throw new MatchFailureException("Typex.String.fs", 317, 18);
    }
    ///<summary>Truncates the string to a maximum number of printed characters. Will add an ellipsis if truncated.</summary>
    public static string Truncate(string @this, int maxChars)
    {
        // The result, including the ellipsis, never goes over maxChars. With "abcdef" and 4 the
        // result is "abc…".
        var end = Math.Min(@this.Length, maxChars);
        if (end >= @this.Length) return @this;
        // A zero or negative limit gives an empty string.
        if (end <= 0) return "";
        return @this.Substring(0, end - 1) + "…";
    }
    ///<summary>Keeps at most <paramref name="length"/> characters, without an ellipsis.</summary>
    public static string SkipChars(string @this, int length) => @this.Remove(Math.Min(@this.Length, length));

    ///<summary>Removes the pattern from the end of the string if the string ends with it.</summary>
    public static string RemoveSuffix(string @this, string pattern) 
        => @this.EndsWith(pattern) ? @this.Remove(@this.Length - pattern.Length) : @this;

    /// <summary>
    /// This returns false once the nth match of c is found, after storing its index in result, and
    /// true otherwise.
    /// </summary>
    internal static bool FindNthCharStep(int n, char c, FSharpRef<int> result, FSharpRef<int> cCount, int i, char ch)
    {
        if (ch == c)
        {
            cCount.contents = cCount.contents + 1;
            if (cCount.contents == n)
            {
                result.contents = i;
                return false;
            }
            return true;
        }
        return true;
    }

    /// <summary>Counts the leading spaces of a line.</summary>
    internal sealed class LeadingSpaceCounter : FSharpFunc<string, int>
    {
        /// <summary>
        /// The count stops at the first character that is not a space.
        /// </summary>
        public override int Invoke(string s) => SeqModule.Length(SeqModule.TakeWhile(SpaceCharTest.Instance, s));

        internal static readonly LeadingSpaceCounter Instance = new LeadingSpaceCounter();
    }

    internal sealed class SpaceCharTest : FSharpFunc<char, bool>
    {
        public override bool Invoke(char c) => c == ' ';

        internal static readonly SpaceCharTest Instance = new SpaceCharTest();
    }

    internal sealed class NonEmptyTest : FSharpFunc<string, bool>
    {
        public override bool Invoke(string s) => !(s.Length == 0);

        internal static readonly NonEmptyTest Instance = new NonEmptyTest();
    }

}
