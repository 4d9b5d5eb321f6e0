/*
 * Wildcard matching on text: Accepts hands a Like filter's pattern and the text to LikeMatch,
 * which walks both, falling back to the last '*' on a mismatch.
 */
using System;
using Microsoft.FSharp.Core;

namespace Vallavan.Basis;

/// <summary>
/// A filter on text. Like: a pattern where '*' stands for any run of characters and '?' for any
/// one character, matched against the whole text, ignoring case.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
public abstract class TextFilter
{
    public int Tag => 0;

    public static TextFilter NewLike(string item) => new Like(item);

    public bool IsLike => this is Like;

    [Serializable]
    public sealed class Like : TextFilter
    {
        internal readonly string item;
        internal Like(string item) { this.item = item; }
        public string Item => item;
    }

    public bool Accepts(string text) => this switch
    {
        Like like => LikeMatch(like.item.AsSpan(), text.AsSpan()),
        _ => false
    };

    internal static bool LikeMatch(ReadOnlySpan<char> pattern, ReadOnlySpan<char> text)
    {
        // star is the index of the last '*' seen (-1 for none) and mark is where its run currently
        // ends; on a mismatch the star takes one more character and matching resumes after it.
        // E.g. "a*c" on "abc": 'b' fails against 'c', t moves to 2, 'c' matches.
        int p = 0, t = 0, star = -1, mark = 0;
        while (t < text.Length)
        {
            if (p < pattern.Length && (pattern[p] == '?' || char.ToUpperInvariant(pattern[p]) == char.ToUpperInvariant(text[t]))) { p++; t++; }
            else if (p < pattern.Length && pattern[p] == '*') { star = p++; mark = t; }
            else if (star >= 0) { p = star + 1; t = ++mark; }
            else return false;
        }
        while (p < pattern.Length && pattern[p] == '*') p++;
        // Trailing stars match an empty rest, so "ab*" accepts "ab".
        return p == pattern.Length;
    }

    public override string ToString() => this is Like like ? $"Like {like.item}" : base.ToString();
}
