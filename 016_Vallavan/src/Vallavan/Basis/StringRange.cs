/*
 * Holds a start and stop index into a piece of text, with stop treated as exclusive by Length,
 * Apply and the Slice helper. Ranges order by start and then stop, and equality and hashing use
 * both indexes. The overloads that take a comparer ignore it. Empty is the sentinel (-1, -1),
 * which Length reports as zero. ReadOnlySpanOfCharStringRangeExtensions offers a second way to cut
 * a range out of a span.
 */
using System;
using System.Collections;
using System.Diagnostics;
using Microsoft.FSharp.Core;

namespace Vallavan.Basis
{
    /// <summary>Information about a text range</summary>
    [Serializable]
    [DebuggerDisplay("[{StartIndex}..{StopIndex}]")]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public readonly struct StringRange : IEquatable<StringRange>, IStructuralEquatable, IComparable<StringRange>, IComparable, IStructuralComparable
    {
        internal readonly int startPos;

        internal readonly int stopPos;

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public int StartIndex => startPos;

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public int StopIndex => stopPos;

        /// <param name="startIndex">the 0-based start index of the range of text</param>
        /// <param name="stopIndex">the 0-based stop index of the range of text</param>
        public StringRange(int startIndex, int stopIndex)
        {
            startPos = startIndex;
            stopPos = stopIndex;
        }

        public int CompareTo(StringRange obj)
        {
            int c = startPos.CompareTo(obj.startPos);
            if (c != 0)
            {
                return c;
            }

            return stopPos.CompareTo(obj.stopPos);
        }

        public int CompareTo(object obj)
        {
            return CompareTo((StringRange)obj);
        }

        public int CompareTo(object obj, IComparer comp)
        {
            StringRange other = (StringRange)obj;
            // The comparer argument is not used, so the order is the same as in
            // CompareTo(StringRange).
            int c = startPos.CompareTo(other.startPos);
            if (c != 0)
            {
                return c;
            }

            return stopPos.CompareTo(other.stopPos);
        }

        public int GetHashCode(IEqualityComparer comp)
        {
            int hash = 0;
            // Mixes stop first and then start into a running hash with shifts and a fixed
            // constant; comp is not used, so the result matches GetHashCode().
            hash = -1640531527 + (stopPos + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (startPos + ((hash << 6) + (hash >> 2)));
            return hash;
        }

        public override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        public bool Equals(StringRange obj, IEqualityComparer comp)
        {
            return startPos == obj.startPos && stopPos == obj.stopPos;
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            if (obj is StringRange other)
            {
                return Equals(other, comp);
            }

            return false;
        }

        /// <summary>
        /// A new value on each call; any range with a negative start, or with stop not after start,
        /// is also IsEmpty.
        /// </summary>
        public static StringRange Empty => new StringRange(-1, -1);

        public int Length
        {
            get
            {
                // A negative start marks the Empty sentinel and gives 0 whatever the stop is.
                if (startPos < 0)
                {
                    return 0;
                }

                int len = stopPos - startPos;
                // Reversed ranges clamp to zero: (3, 7) gives 4, while (7, 3) gives 0 rather than
                // -4.
                if (0 < len)
                {
                    return len;
                }

                return 0;
            }
        }

        public bool IsEmpty => Length == 0;

        public bool Contains(int position)
        {
            // Both ends are inclusive here, so (3, 7) contains 7 even though its Length of 4
            // covers indexes 3 to 6.
            return startPos <= position && position <= stopPos;
        }

        public ReadOnlySpan<char> Apply(ReadOnlySpan<char> text)
        {
            // Uses the raw difference rather than Length, so Span.Slice throws
            // ArgumentOutOfRangeException for Empty or a reversed range; for (2, 5) on "abcdefg"
            // it returns "cde".
            return text.Slice(startPos, stopPos - startPos);
        }

        public override string ToString()
        {
            return "{ StartIndex = " + startPos.ToString() + ", StopIndex = " + stopPos.ToString() + " }";
        }

        public bool Equals(StringRange obj)
        {
            return startPos == obj.startPos && stopPos == obj.stopPos;
        }

        public override bool Equals(object obj)
        {
            if (obj is StringRange other)
            {
                return Equals(other);
            }

            return false;
        }
    }

    [Serializable]
    public class ReadOnlySpanOfCharStringRangeExtensions
    {
        public static ReadOnlySpan<char> Slice(ReadOnlySpan<char> span, StringRange range)
        {
            // Uses Length, so a reversed range yields an empty span at its start instead of
            // throwing, but Empty's start of -1 still throws.
            return span.Slice(range.startPos, range.Length);
        }
    }
}
