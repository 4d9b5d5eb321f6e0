/*
 * Builds a table of declaration ranges for comparison code. Each declaration gets an id equal to
 * its slot in a shared range list, and a dictionary maps the identifier's start offset to that id.
 * RegisterDataItemSymbols walks a query data item tree depth first, indexing each node by name in
 * builder data and recording its range, so ids follow visit order. The other helpers compute
 * single ranges, locate the procedure after a match, turn an F# option into a sequence and test
 * list prefixes.
 */
using System;
using System.Collections.Immutable;
using App.NameResolution;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Index.Symbol;
using Vallavan.Syntax;

namespace App.Comparison
{
    internal static class DeclarationRangeHelpers
    {
        internal static void AddDeclarationRange(
            System.Collections.Generic.List<(int, int)> declarationRanges,
            System.Collections.Generic.Dictionary<int, int> declarationSymbolIdsByLocalKey,
            Identifier identifier,
            (int, int) range)
        {
            // The id is the list count taken before the append, so ids run 0, 1, 2 in call order.
            // A later identifier with the same start offset replaces the dictionary entry but
            // still takes a fresh range slot.
            var declarationSymbolId = declarationRanges.Count;
            declarationRanges.Add(range);
            declarationSymbolIdsByLocalKey[identifier.Position.StartIndex] = declarationSymbolId;
        }

        internal static (int, int) GetIdentifierRange(Identifier id, ImmutableArray<Position> positions)
        {
            // When positions exist, the range runs from the first position's start to the last
            // one's stop, e.g. (10,14) and (20,25) give (10,25). With none, it uses the
            // identifier's own position. Either way, a start not below its stop throws.
            if (positions.Length != 0)
            {
                var startPos = positions[0];
                var stopPos = positions[positions.Length - 1];
                var start = startPos.StartIndex;
                var stop = stopPos.StopIndex;

                if (start >= stop)
                {
                    throw new Exception(
                        $"Invalid positions: start {start.ToString(System.Globalization.CultureInfo.InvariantCulture)} must be less than stop {stop.ToString(System.Globalization.CultureInfo.InvariantCulture)}");
                }

                return (start, stop);
            }
            else
            {
                var position = id.Position;
                var start = position.StartIndex;
                var stop = position.StopIndex;

                if (start >= stop)
                {
                    throw new Exception(
                        $"Invalid positions: start {start.ToString(System.Globalization.CultureInfo.InvariantCulture)} must be less than stop {stop.ToString(System.Globalization.CultureInfo.InvariantCulture)}");
                }

                return (start, stop);
            }
        }

        internal static void RegisterDataItemSymbols(
            ObjectSymbolIndexNodeBuilderData temp,
            System.Collections.Generic.List<(int, int)> declarationRanges,
            System.Collections.Generic.Dictionary<int, int> declarationSymbolIdsByLocalKey,
            QueryDataItemSymbolNode<SymbolContext> item)
        {
            temp.queryDataItemNodes[item.identifier.Name] = item;
            AddDeclarationRange(declarationRanges, declarationSymbolIdsByLocalKey, item.identifier, GetIdentifierRange(item.identifier, item.pos));

            var columns = item.Columns;

            // The last cell of an F# list has a null TailOrNull, so the loop reads the head of
            // each earlier cell and visits every element once.
            for (
                var columns_ = columns.TailOrNull;
                columns_ is { };
                columns = columns_, columns_ = columns.TailOrNull
            )
            {
                var symbol = columns.HeadOrDefault;
                // Each column is stamped with its owning data item's reference before it is
                // indexed.
                symbol.dataItemTable = FSharpOption<ObjectReference>.Some(item.oref);

                temp.queryColumnNodes[symbol.identifier.Name] = symbol;
                AddDeclarationRange(declarationRanges, declarationSymbolIdsByLocalKey, symbol.identifier, GetIdentifierRange(symbol.identifier, symbol.pos));
            }

            var filters = item.Filters;

            for (
                var filters_ = filters.TailOrNull;
                filters_ is { };
                filters = filters_, filters_ = filters.TailOrNull
            )
            {
                var symbol = filters.HeadOrDefault;
                temp.queryFilterNodes[symbol.identifier.Name] = symbol;
                AddDeclarationRange(declarationRanges, declarationSymbolIdsByLocalKey, symbol.identifier, GetIdentifierRange(symbol.identifier, symbol.pos));
            }

            var dataItems = item.DataItems;

            // Nested items recurse only after the parent's columns and filters, so a child's ids
            // come after all of its parent's.
            for (
                var dataItems_ = dataItems.TailOrNull;
                dataItems_ is { };
                dataItems = dataItems_, dataItems_ = dataItems.TailOrNull
            )
            {
                var symbol = dataItems.HeadOrDefault;
                RegisterDataItemSymbols(temp, declarationRanges, declarationSymbolIdsByLocalKey, symbol);
            }
        }

        /// <summary>
        /// Only the identifier's own position is used, and the unit argument is not read.
        /// </summary>
        internal static (int, int) GetDeclarationNodeRange(IDeclarationSymbolNode<SymbolContext> node, Microsoft.FSharp.Core.Unit _arg1)
        {
            var position = node.Identifier.Position;
            var start = position.StartIndex;
            var stop = position.StopIndex;

            return start >= stop
                ? throw new Exception(
                    $"Invalid positions: start {start.ToString(System.Globalization.CultureInfo.InvariantCulture)} must be less than stop {stop.ToString(System.Globalization.CultureInfo.InvariantCulture)}")
                : (start, stop);
        }

        /// <summary>
        /// Fewer than two procedures give no result. Otherwise the index just past the first
        /// procedure the matcher accepts is returned, e.g. a match at 0 yields 1, and no match
        /// yields none.
        /// </summary>
        internal static FSharpValueOption<int> FindNextProcedureIndex(int localKey, ImmutableArray<ProcedureSymbolNode<SymbolContext>> procedures)
        {
            if (procedures.Length < 2)
            {
                return FSharpValueOption<int>.ValueNone;
            }

            var index = Microsoft.FSharp.Collections.SeqModule.TryFindIndex<ProcedureSymbolNode<SymbolContext>>(
                new SymbolSequences.ProcedureStartIndexMatcher(localKey),
                procedures);

            if (index is { })
            {
                return FSharpValueOption<int>.NewValueSome(index.Value + 1);
            }

            return FSharpValueOption<int>.ValueNone;
        }

        internal static System.Collections.Generic.IEnumerable<T> OptionToSeq<T>(FSharpOption<T> x)
        {
            // An F# None is null at runtime, so it gives an empty sequence, while Some gives one
            // element.
            return x is { }
                ? Microsoft.FSharp.Collections.SeqModule.Singleton(x.Value)
                : Microsoft.FSharp.Collections.SeqModule.Empty<T>();
        }

        /// <summary>
        /// This is true when xs is a prefix of ys under F# structural equality. For example, [1;2]
        /// against [1;2;3] is true, and [1;2;3] against [1;2] is false once ys runs out. An empty
        /// xs is always true.
        /// </summary>
        internal static bool HasSameLeadingItems<T>(FSharpList<T> xs, FSharpList<T> ys)
        {
            while (xs.TailOrNull is { })
            {
                if (ys.TailOrNull is null)
                {
                    return false;
                }

                if (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityIntrinsic(xs.HeadOrDefault, ys.HeadOrDefault) == false)
                {
                    return false;
                }

                xs = xs.TailOrNull;
                ys = ys.TailOrNull;
            }

            return true;
        }
    }
}
