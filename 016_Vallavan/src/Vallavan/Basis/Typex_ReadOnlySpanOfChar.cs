/*
 * Static helpers that search read-only character spans, find where the line holding a position
 * begins, and count the lines in a span.
 */
using System;

namespace Vallavan.Basis
{
    [Serializable]
    public sealed partial class Typex_ReadOnlySpanOfChar
    {
        private Typex_ReadOnlySpanOfChar()
        {
        }

        internal static int IndexOf(ReadOnlySpan<char> span, ReadOnlySpan<char> search, int startIndex, StringComparison _comparison)
        {
            // Searches only from startIndex onward and maps a hit back to an index in the whole
            // span, so "c" in "abcabc" from 3 gives 5; the comparison argument is not used.
            int index = span.Slice(startIndex).IndexOf(search);
            if (index + 1 == 0)
            {
                return -1;
            }

            return startIndex + index;
        }

        internal static int LastIndexOf(ReadOnlySpan<char> span, ReadOnlySpan<char> search, int startIndex, StringComparison _comparison)
        {
            // startIndex is inclusive: the search covers indexes 0 through startIndex.
            return span.Slice(0, startIndex + 1).LastIndexOf(search);
        }

        public static int LineStartAt(ReadOnlySpan<char> span, int position)
        {
            // Looks only before position, so a position holding a newline still belongs to the
            // line that newline ends; in "ab\ncd", position 3 gives 3 and position 2 gives 0.
            int startIndex = Math.Max(position - 1, 0);
            int index = span.Slice(0, startIndex + 1).LastIndexOf("\n".AsSpan());
            if (index == -1)
            {
                return 0;
            }

            return index + 1;
        }

        public static int NewlineCount(ReadOnlySpan<char> span)
        {
            // EnumerateLines yields one empty line for an empty span, so this guard makes the
            // result 0 instead of 1.
            if (span.Length == 0)
            {
                return 0;
            }

            var lineEnumerator = span.EnumerateLines();
            int i = 0;
            // Counts lines as EnumerateLines splits them, with "\r\n" taken as a single break, so
            // "a\nb" gives 2.
            while (lineEnumerator.MoveNext())
            {
                i++;
            }

            return i;
        }
    }
}
