/*
 * Pairs a scanned token's text range with the line it sits on, as an immutable value that can be
 * compared, hashed and sorted. Every equality, hash and ordering method looks at the range first
 * and the line number second. Tokens therefore sort by their position in the text, and the line
 * number only breaks ties between equal ranges. The overloads that take a comparer pass it on to
 * StringRange, while the plain overloads use that type's default behaviour.
 */
using System;
using System.Collections;
using System.Diagnostics;
using Microsoft.FSharp.Core;

namespace Vallavan.Basis
{
    /// <summary>Information about a scanned token and line number.</summary>
    [Serializable]
    [DebuggerDisplay("{Range} L:{LineNo}")]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public readonly struct LineTokenInfo : IEquatable<LineTokenInfo>, IStructuralEquatable, IComparable<LineTokenInfo>, IComparable, IStructuralComparable
    {
        internal readonly StringRange tokenRange;

        internal readonly int lineNumber;

        /// <summary>the range of text the token covers</summary>
        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public StringRange Range => tokenRange;

        /// <summary>the 0-based line number on which the token appears</summary>
        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public int LineNo => lineNumber;

        public LineTokenInfo(StringRange range, int lineNo)
        {
            tokenRange = range;
            lineNumber = lineNo;
        }

        public override string ToString()
        {
            // Formats through the F# printf "%+A" structured format rather than the
            // DebuggerDisplay form used in the debugger.
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<LineTokenInfo, string>>(
                new PrintfFormat<FSharpFunc<LineTokenInfo, string>, Unit, string, string, LineTokenInfo>("%+A")).Invoke(this);
        }

        public int CompareTo(LineTokenInfo obj)
        {
            int c = tokenRange.CompareTo((object)obj.tokenRange, LanguagePrimitives.GenericComparer);
            if (c != 0)
            {
                return c;
            }

            return lineNumber.CompareTo(obj.lineNumber);
        }

        public int CompareTo(object obj)
        {
            // This is an unboxing cast, so an argument that is not a LineTokenInfo throws
            // InvalidCastException and a null one throws NullReferenceException.
            return CompareTo((LineTokenInfo)obj);
        }

        public int CompareTo(object obj, IComparer comp)
        {
            LineTokenInfo other = (LineTokenInfo)obj;
            int c = tokenRange.CompareTo((object)other.tokenRange, comp);
            if (c != 0)
            {
                return c;
            }

            return lineNumber.CompareTo(other.lineNumber);
        }

        public int GetHashCode(IEqualityComparer comp)
        {
            int hash = 0;
            // Starts from zero and folds in the line number, then the range hash, each step adding
            // the value to shifted copies of the running hash and a fixed constant; swapping the
            // two steps would change every hash.
            hash = -1640531527 + (lineNumber + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (tokenRange.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
            return hash;
        }

        public override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        public bool Equals(LineTokenInfo obj, IEqualityComparer comp)
        {
            // Agrees with GetHashCode(comp): both look only at the range and the line number.
            return tokenRange.Equals(obj.tokenRange, comp) && lineNumber == obj.lineNumber;
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            if (obj is LineTokenInfo other)
            {
                return Equals(other, comp);
            }

            return false;
        }

        public bool Equals(LineTokenInfo obj)
        {
            return tokenRange.Equals(obj.tokenRange) && lineNumber == obj.lineNumber;
        }

        public override bool Equals(object obj)
        {
            if (obj is LineTokenInfo other)
            {
                return Equals(other);
            }

            return false;
        }
    }
}
