/*
 * Builds and reads declaration ranges stored as start/stop index pairs in a ValueTuple, where
 * start must be strictly less than stop. A range comes either from two explicit indices or from an
 * array of positions, using the first position's StartIndex and the last position's StopIndex. The
 * try variant returns ValueNone for an empty array, and ofPositions turns that case into a
 * failure. Both create and tryOfPositions throw on an inverted or zero-length span.
 */
using System;
using System.Collections.Immutable;
using System.Globalization;
using App.NameResolution;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Index.Symbol
{
    /// <summary>
    /// The range of a declaration, from the start of its first node to the end of its last node.
    /// </summary>
    [RequireQualifiedAccess]
    public static class DeclarationRangeModule
    {
        public static ValueTuple<int, int> create(int startIndex, int stopIndex)
        {
            // Equal indices are rejected as well, so no zero-length range can be created:
            // create(3, 3) throws while create(3, 4) gives length 1.
            if (startIndex >= stopIndex)
            {
                throw Operators.Failure("Invalid positions: start " + startIndex.ToString(CultureInfo.InvariantCulture) + " must be less than stop " + stopIndex.ToString(CultureInfo.InvariantCulture));
            }

            return new ValueTuple<int, int>(startIndex, stopIndex);
        }

        public static int startIndex(ValueTuple<int, int> range) => range.Item1;

        public static int stopIndex(ValueTuple<int, int> range) => range.Item2;

        /// <summary>
        /// Stop minus start, so for (10, 25) this is 15; it is positive for any range produced by
        /// create or tryOfPositions.
        /// </summary>
        public static int length(ValueTuple<int, int> range) => range.Item2 - range.Item1;

        public static FSharpValueOption<ValueTuple<int, int>> tryOfPositions(ImmutableArray<Position> ps)
        {
            if (ps.Length == 0)
            {
                return FSharpValueOption<ValueTuple<int, int>>.ValueNone;
            }

            // Only the first and last positions are read, so the positions in between neither
            // widen nor narrow the range; positions (5..9) and (20..30) give (5, 30).
            Position startPosition = ps[0];
            Position stopPosition = ps[ps.Length - 1];

            int startIndex = startPosition.StartIndex;
            int stopIndex = stopPosition.StopIndex;

            if (startIndex >= stopIndex)
            {
                throw Operators.Failure("Invalid positions: start " + startIndex.ToString(CultureInfo.InvariantCulture) + " must be less than stop " + stopIndex.ToString(CultureInfo.InvariantCulture));
            }

            return FSharpValueOption<ValueTuple<int, int>>.NewValueSome(new ValueTuple<int, int>(startIndex, stopIndex));
        }

        public static ValueTuple<int, int> ofPositions(ImmutableArray<Position> ps)
        {
            FSharpValueOption<ValueTuple<int, int>> range = tryOfPositions(ps);
            if (range.IsValueSome)
            {
                return range.Item;
            }

            // This line is reached only for an empty array, because for other input tryOfPositions
            // either returns a value or throws.
            return EmptyPositionsFailure.Instance.Invoke(null);
        }

        [Serializable]
        internal sealed class EmptyPositionsFailure : FSharpFunc<Unit, ValueTuple<int, int>>
        {
            internal static readonly EmptyPositionsFailure Instance = new EmptyPositionsFailure();

            [System.Diagnostics.DebuggerNonUserCode()]
            internal EmptyPositionsFailure()
            {
            }

            public override ValueTuple<int, int> Invoke(Unit unitVar0)
            {
                throw Operators.Failure("Unexpected empty positions");
            }
        }
    }

    [RequireQualifiedAccess]
    public static class SymbolIdModule
    {
        /// <summary>The zero symbol id.</summary>
        public static int Zero => SymbolIdDefaults.ZeroValue;
    }
}
