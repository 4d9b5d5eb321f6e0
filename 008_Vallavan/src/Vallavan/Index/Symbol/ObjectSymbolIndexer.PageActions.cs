/*
 * Builds lazy search results for page actions in the object symbol index from child results that
 * have already been folded. Callback objects receive a container level, an identifier or position
 * list and Folded accumulators, and return sequences whose GenerateNext runs as an integer state
 * machine. Each call yields one result (return 1), hands over a nested sequence to splice in
 * (return 2), or ends (return 0). Trigger results are gathered from a property accumulator by
 * CollectTriggerSpans. They become the trigger list of a parent node and are also yielded one by
 * one with their spans. Spans come from the first and last Position, and DeclarationRangeAssigner
 * rewrites concrete page-action results into page-action results that carry that span.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.CompilerServices;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using Vallavan.Folder;
using Vallavan.Syntax;
using static Microsoft.FSharp.Core.LanguagePrimitives;
namespace Vallavan.Index.Symbol;

public static partial class ObjectSymbolIndexer {
    internal sealed partial class SystemActionSequence : GeneratedSequenceBase<ObjectIndexSearchResult<SymbolContext>> {
        /// <summary>
        /// An enumerator is open only in states other than 0 and 1, so it is disposed only then,
        /// before current is cleared and state becomes 4. State is set to 4 before Dispose, so a
        /// throwing Dispose still ends the loop. The exception is unwrapped from
        /// RuntimeWrappedException when it carried a non-Exception object, and is rethrown only
        /// after cleanup has finished.
        /// </summary>
        public override void Close() {
            Exception error = default(Exception);
            while (state != 4) {
                try {
                    if (state != 0 && state != 1) {
                        state = 4;
                        IntrinsicFunctions.Dispose<IEnumerator<Tuple<TriggerSymbolNode<SymbolContext>, (int, int)>>>(@enum);
                    }
                    state = 4;
                    current = null;
                }
                catch (Exception e2) {
                    Exception error2 = ((!(e2 is RuntimeWrappedException ex)) ? e2 : ((Exception)ex.WrappedException));
                    error = error2;
                }
            }
            if (error != null) {
                throw error;
            }
        }

        /// <summary>
        /// Only states 2 and 3, or an unknown state, report true, because only then is an
        /// enumerator over the trigger list held that Close must dispose. States 0, 1 and 4 hold
        /// nothing.
        /// </summary>
        public override bool CheckClose => state switch {
            0 => false,
            4 => false,
            1 => false,
            2 => true,
            3 => true,
            _ => true,
        };

        [DebuggerNonUserCode]
        public override ObjectIndexSearchResult<SymbolContext> LastGenerated => current;

        [DebuggerNonUserCode]
        public override IEnumerator<ObjectIndexSearchResult<SymbolContext>> GetFreshEnumerator() => new SystemActionSequence(options, findTriggersWithRanges, actionId, pacc, null, null, 0, null);
    }

    /// <summary>
    /// Callback over a container level, an identifier and a folded property accumulator. It ignores
    /// the container level and wraps the other two, with the captured options, in a
    /// FileUploadActionSequence, so no work happens until that sequence is enumerated.
    /// </summary>
    [Serializable]
    internal sealed class PageControlIdentifierSearch : OptimizedClosures.FSharpFunc<ContainerLevel, Identifier, Folded<Property, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> {
        public Options options;
        public FSharpTypeFunc findTriggersWithRanges;

        [DebuggerNonUserCode]
        internal PageControlIdentifierSearch(Options options, FSharpTypeFunc findTriggersWithRanges) {
            this.options = options;
            this.findTriggersWithRanges = findTriggersWithRanges;
        }

        public override IEnumerable<ObjectIndexSearchResult<SymbolContext>> Invoke(ContainerLevel ctx, Identifier aid, Folded<Property, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> pacc) => new FileUploadActionSequence(options, findTriggersWithRanges, aid, pacc, null, null, 0, null);
    }

    [Serializable]
    internal sealed class FileUploadActionSequence : GeneratedSequenceBase<ObjectIndexSearchResult<SymbolContext>> {
        public Options options;
        public FSharpTypeFunc findTriggersWithRanges;
        public Identifier symbolId;
        public Folded<Property, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> pacc;
        /// <summary>
        /// Trigger nodes paired with their (start, stop) spans. The first GenerateNext call fills
        /// this from pacc, and it is set to null once the triggers are exhausted.
        /// </summary>
        public FSharpList<Tuple<TriggerSymbolNode<SymbolContext>, (int start, int stop)>> triggersWithRanges;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public IEnumerator<Tuple<TriggerSymbolNode<SymbolContext>, (int start, int stop)>> @enum;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public int state;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public ObjectIndexSearchResult<SymbolContext> current;
        public FileUploadActionSequence(Options options, FSharpTypeFunc findTriggersWithRanges, Identifier symbolId, Folded<Property, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> pacc, FSharpList<Tuple<TriggerSymbolNode<SymbolContext>, (int, int)>> triggersWithRanges, IEnumerator<Tuple<TriggerSymbolNode<SymbolContext>, (int, int)>> @enum, int state, ObjectIndexSearchResult<SymbolContext> current) {
            this.options = options;
            this.findTriggersWithRanges = findTriggersWithRanges;
            this.symbolId = symbolId;
            this.pacc = pacc;
            this.triggersWithRanges = triggersWithRanges;
            this.@enum = @enum;
            this.state = state;
            this.current = current;
        }

        /// <summary>
        /// Yields the parent file-upload result first, then one NestedTriggerIndex per collected
        /// trigger. Example: if CollectTriggerSpans returns [(t1, (3, 8)); (t2, (12, 20))],
        /// successive calls yield ConcretePageActionIndex with triggers [t1; t2], then
        /// NestedTriggerIndex(t1, (3, 8)), then NestedTriggerIndex(t2, (12, 20)), and the fourth
        /// call returns 0.
        /// </summary>
        public override int GenerateNext(ref IEnumerable<ObjectIndexSearchResult<SymbolContext>> next) {
            switch (state) {
                case 1:
                case 2:
                case 3:
                    {
                        // Entering in state 2 makes resume false, so the enumerator is not
                        // advanced and control goes straight to disposal and state 4. States 1 and
                        // 3 advance it.
                        bool resume = state != 2;
                        if (state == 1) {
                            // The enumerator is opened only on the call after the parent result,
                            // so it walks the same list built in the default branch instead of
                            // collecting triggers again.
                            @enum = ((IEnumerable<Tuple<TriggerSymbolNode<SymbolContext>, (int, int)>>)triggersWithRanges).GetEnumerator();
                            state = 2;
                        }
                        if (resume && ((IEnumerator)@enum).MoveNext()) {
                            Tuple<TriggerSymbolNode<SymbolContext>, (int, int)> trigger = @enum.Current;
                            state = 3;
                            current = ObjectIndexSearchResult<SymbolContext>.NewNestedTriggerIndex(trigger.Item1, trigger.Item2);
                            return 1;
                        }
                        // Once the trigger list is exhausted, the enumerator is disposed and both
                        // it and the list are released. State 4 then makes later calls and Close
                        // do nothing.
                        state = 4;
                        IntrinsicFunctions.Dispose<IEnumerator<Tuple<TriggerSymbolNode<SymbolContext>, (int, int)>>>(@enum);
                        @enum = null;
                        triggersWithRanges = null;
                        state = 4;
                        break;
                    }
                case 4:
                    break;
                default:
                    {
                        // The accumulator is read here, on the first GenerateNext call rather than
                        // at construction. The folded property results are therefore evaluated
                        // only when enumeration starts, and again for each fresh enumerator.
                        IEnumerable<ObjectIndexSearchResult<SymbolContext>> result = pacc.Result;
                        triggersWithRanges = ObjectSymbolIndexer.CollectTriggerSpans(result);
                        // Spans are dropped only for the parent node's trigger list. The paired
                        // list keeps them for the nested results yielded afterwards, in the same
                        // order.
                        FSharpList<TriggerSymbolNode<SymbolContext>> list = ListModule.Map(TriggerNodeProjector2.Instance, triggersWithRanges);
                        state = 1;
                        // The parent node takes the context from options, the identifier and an
                        // empty property list. State 1 makes the next call start the trigger walk.
                        current = ObjectIndexSearchResult<SymbolContext>.NewConcretePageActionIndex(new FileUploadActionSymbolNode<SymbolContext>(FSharpOption<SymbolContext>.Some(options.Context), symbolId, FSharpList<PropertySymbolNode<SymbolContext>>.Empty, list));
                        return 1;
                    }
            }
            // Clearing current and returning 0 tells the base class the sequence has ended.
            current = null;
            return 0;
        }

        /// <summary>
        /// Cleanup for this sequence: dispose the enumerator only when states 2 or 3 may hold one,
        /// force state 4, and rethrow any captured failure after the loop ends.
        /// </summary>
        public override void Close() {
            Exception error = default(Exception);
            while (state != 4) {
                try {
                    if (state != 0 && state != 1) {
                        state = 4;
                        IntrinsicFunctions.Dispose<IEnumerator<Tuple<TriggerSymbolNode<SymbolContext>, (int, int)>>>(@enum);
                    }
                    state = 4;
                    current = null;
                }
                catch (Exception e2) {
                    Exception error2 = ((!(e2 is RuntimeWrappedException ex)) ? e2 : ((Exception)ex.WrappedException));
                    error = error2;
                }
            }
            if (error != null) {
                throw error;
            }
        }

        /// <summary>
        /// True only while an enumerator may be held (states 2 and 3, or an unknown state), so that
        /// Close is needed to dispose it.
        /// </summary>
        public override bool CheckClose => state switch {
            0 => false,
            4 => false,
            1 => false,
            2 => true,
            3 => true,
            _ => true,
        };

        [DebuggerNonUserCode]
        public override ObjectIndexSearchResult<SymbolContext> LastGenerated => current;

        /// <summary>
        /// A fresh enumerator restarts at state 0 with the same options, identifier and
        /// accumulator, so the property results are read again.
        /// </summary>
        [DebuggerNonUserCode]
        public override IEnumerator<ObjectIndexSearchResult<SymbolContext>> GetFreshEnumerator() => new FileUploadActionSequence(options, findTriggersWithRanges, symbolId, pacc, null, null, 0, null);
    }

    /// <summary>
    /// Projection for ListModule.Map that keeps the trigger node of each (node, span) pair and
    /// discards the span. It captures nothing, so the shared Instance serves every call.
    /// </summary>
    [Serializable]
    internal sealed class TriggerNodeProjector2 : FSharpFunc<Tuple<TriggerSymbolNode<SymbolContext>, (int start, int stop)>, TriggerSymbolNode<SymbolContext>> {
        [DebuggerNonUserCode]
        internal TriggerNodeProjector2() {
        }

        public override TriggerSymbolNode<SymbolContext> Invoke(Tuple<TriggerSymbolNode<SymbolContext>, (int start, int stop)> tupledArg) => tupledArg.Item1;

        internal static readonly TriggerNodeProjector2 Instance = new TriggerNodeProjector2();
    }

    /// <summary>
    /// Callback that ignores the container level and the property accumulator. It returns a
    /// PageActionAreaSequence over the identifier, the page-action accumulator and the positions.
    /// </summary>
    [Serializable]
    internal sealed class PageActionAreaFactory : OptimizedClosures.FSharpFunc<ContainerLevel, Identifier, Folded<PageAction, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>, Folded<Property, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>, ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> {
        public Options options;

        [DebuggerNonUserCode]
        internal PageActionAreaFactory(Options options) {
            this.options = options;
        }

        public override IEnumerable<ObjectIndexSearchResult<SymbolContext>> Invoke(ContainerLevel ctx, Identifier aid, Folded<PageAction, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> paacc, Folded<Property, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> pacc, ImmutableArray<Position> p) => new PageActionAreaSequence(options, aid, paacc, p, 0, null);
    }

    [Serializable]
    internal sealed class PageActionAreaSequence : GeneratedSequenceBase<ObjectIndexSearchResult<SymbolContext>> {
        public Options options;
        public Identifier symbolId;
        public Folded<PageAction, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> paacc;
        /// <summary>
        /// Positions whose first StartIndex and last StopIndex give the area's span; the array may
        /// be empty.
        /// </summary>
        public ImmutableArray<Position> positions;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public int state;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public ObjectIndexSearchResult<SymbolContext> current;
        public PageActionAreaSequence(Options options, Identifier symbolId, Folded<PageAction, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> paacc, ImmutableArray<Position> positions, int state, ObjectIndexSearchResult<SymbolContext> current) {
            this.options = options;
            this.symbolId = symbolId;
            this.paacc = paacc;
            this.positions = positions;
            this.state = state;
            this.current = current;
        }

        /// <summary>
        /// Yields the area's own PageActionIndex first. The next call returns 2 with next set to
        /// the page-action accumulator's results, so the base class yields all of them. The call
        /// after that moves to state 3 and ends the sequence.
        /// </summary>
        public override int GenerateNext(ref IEnumerable<ObjectIndexSearchResult<SymbolContext>> next) {
            switch (state) {
                case 1:
                    state = 2;
                    next = paacc.Result;
                    return 2;
                case 2:
                    state = 3;
                    break;
                case 3:
                    break;
                default:
                    {
                        FSharpValueOption<(int, int)> span;
                        // An empty position list gives no span here, and the identifier's span is
                        // used further down instead.
                        if (positions.Length == 0) {
                            span = FSharpValueOption<(int, int)>.ValueNone;
                        }
                        else {
                            Position firstPosition = positions[0];
                            Position lastPosition = positions[positions.Length - 1];
                            int startIndex = firstPosition.StartIndex;
                            int stopIndex = lastPosition.StopIndex;
                            // Example: a first position starting at 10 and a last one stopping at
                            // 31 give (10, 31). A start of 31 with a stop of 31 or less throws
                            // rather than producing an empty or reversed span.
                            span = ((startIndex < stopIndex) ? FSharpValueOption<(int, int)>.NewValueSome(new ValueTuple<int, int>(startIndex, stopIndex)) : throw new Exception("Invalid positions: start " + startIndex.ToString(null, (IFormatProvider)CultureInfo.InvariantCulture) + " must be less than stop " + stopIndex.ToString(null, (IFormatProvider)CultureInfo.InvariantCulture)));
                        }

                        FSharpValueOption<(int start, int stop)> positionSpan = span;
                        // Tag 1 marks ValueSome; otherwise GetAidSpanChecked supplies the span
                        // from the identifier.
                        ValueTuple<int, int> item = ((positionSpan.Tag != 1) ? ObjectSymbolIndexer.GetAidSpanChecked(symbolId) : positionSpan.Item);
                        state = 1;
                        current = ObjectIndexSearchResult<SymbolContext>.NewPageActionIndex(new PageActionAreaSymbolNode<SymbolContext>(FSharpOption<SymbolContext>.Some(options.Context), symbolId, FSharpList<PropertySymbolNode<SymbolContext>>.Empty), item);
                        return 1;
                    }
            }
            current = null;
            return 0;
        }

        /// <summary>
        /// No enumerator is held, so closing only marks the sequence finished.
        /// </summary>
        public override void Close() {
            state = 3;
        }

        /// <summary>
        /// Every state maps to false, since this sequence never holds anything that needs
        /// disposing.
        /// </summary>
        public override bool CheckClose => state switch {
            0 => false,
            3 => false,
            1 => false,
            2 => false,
            _ => false,
        };

        [DebuggerNonUserCode]
        public override ObjectIndexSearchResult<SymbolContext> LastGenerated => current;

        /// <summary>
        /// A fresh enumerator starts at state 0, recomputing the span and reading the accumulator
        /// again.
        /// </summary>
        [DebuggerNonUserCode]
        public override IEnumerator<ObjectIndexSearchResult<SymbolContext>> GetFreshEnumerator() => new PageActionAreaSequence(options, symbolId, paacc, positions, 0, null);
    }

    /// <summary>
    /// Callback that derives the declaration span from the positions and relabels the folded
    /// concrete page-action results with it. Unlike the area sequence, it has no identifier to fall
    /// back on, so empty positions throw.
    /// </summary>
    [Serializable]
    internal sealed class ConcretePageActionMapper : OptimizedClosures.FSharpFunc<ContainerLevel, Folded<ConcretePageAction, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>, ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> {
        [DebuggerNonUserCode]
        internal ConcretePageActionMapper() {
        }

        public override IEnumerable<ObjectIndexSearchResult<SymbolContext>> Invoke(ContainerLevel ctx, Folded<ConcretePageAction, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> cpaacc, ImmutableArray<Position> p) {
            FSharpValueOption<(int, int)> span;
            if (p.Length == 0) {
                span = FSharpValueOption<(int, int)>.ValueNone;
            }
            else {
                Position firstPosition = p[0];
                Position lastPosition = p[^1];
                int startIndex = firstPosition.StartIndex;
                // Same rule as the area span: start from the first position, stop from the last,
                // and throw unless start < stop. For example, positions (4..9) and (15..22) give
                // (4, 22).
                span = ((startIndex >= lastPosition.StopIndex) ? throw new Exception("Invalid positions: start " + startIndex.ToString(null, (IFormatProvider)CultureInfo.InvariantCulture) + " must be less than stop " + lastPosition.StopIndex.ToString(null, (IFormatProvider)CultureInfo.InvariantCulture)) : FSharpValueOption<(int, int)>.NewValueSome(new ValueTuple<int, int>(startIndex, lastPosition.StopIndex)));
            }

            FSharpValueOption<(int start, int stop)> positionSpan = span;
            FSharpValueOption<(int start, int stop)> declarationSpan = positionSpan;
            // An empty position list leaves the span as ValueNone, and that is rejected here.
            if (declarationSpan.Tag != 1) {
                throw new Exception("Unexpected empty positions");
            }

            ValueTuple<int, int> item = declarationSpan.Item;
            // SeqModule.Map is lazy. The position checks run when Invoke is called, but each
            // result is rewritten only as the returned sequence is enumerated.
            return SeqModule.Map(new DeclarationRangeAssigner(item), cpaacc.Result);
        }

        internal static readonly ConcretePageActionMapper Instance = new ConcretePageActionMapper();
    }

    [Serializable]
    internal sealed class DeclarationRangeAssigner : FSharpFunc<ObjectIndexSearchResult<SymbolContext>, ObjectIndexSearchResult<SymbolContext>> {
        /// <summary>
        /// Span given to each rewritten concrete page action, fixed when the mapper is created.
        /// </summary>
        public ValueTuple<int, int> declarationRange;
        [DebuggerNonUserCode]
        internal DeclarationRangeAssigner(ValueTuple<int, int> declarationRange) {
            this.declarationRange = declarationRange;
        }

        /// <summary>
        /// A ConcretePageActionIndex becomes a PageActionIndex holding the same node plus the
        /// declaration range. Every other case, such as NestedTriggerIndex, passes through
        /// unchanged, so in a FileUploadActionSequence's output only the parent result gains the
        /// range.
        /// </summary>
        public override ObjectIndexSearchResult<SymbolContext> Invoke(ObjectIndexSearchResult<SymbolContext> x) {
            if (x.Tag == 24) { // ConcretePageActionIndex
                var action = (ObjectIndexSearchResult<SymbolContext>.ConcretePageActionIndex)(object)x;
                return ObjectIndexSearchResult<SymbolContext>.NewPageActionIndex(action.item, declarationRange);
            }
            return x;
        }
    }

    /// <summary>
    /// Callback over a container level, a folded identifier accumulator and a folded property
    /// accumulator; the container level is not used.
    /// </summary>
    [Serializable]
    internal sealed class ActionAddChangeSearch : OptimizedClosures.FSharpFunc<ContainerLevel, Folded<Identifier, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>, Folded<Property, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> {
        public Options options;
        public FSharpTypeFunc findTriggersWithRanges;

        [DebuggerNonUserCode]
        internal ActionAddChangeSearch(Options options, FSharpTypeFunc findTriggersWithRanges) {
            this.options = options;
            this.findTriggersWithRanges = findTriggersWithRanges;
        }

        /// <summary>
        /// Unlike the file-upload path, the property accumulator is read and the triggers collected
        /// right here at Invoke. The returned sequence starts in state 0 with both lists already
        /// built and no enumerator open.
        /// </summary>
        public override IEnumerable<ObjectIndexSearchResult<SymbolContext>> Invoke(ContainerLevel ctx, Folded<Identifier, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> idacc, Folded<Property, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> pacc) {
            IEnumerable<ObjectIndexSearchResult<SymbolContext>> result = pacc.Result;
            FSharpList<Tuple<TriggerSymbolNode<SymbolContext>, (int, int)>> triggersWithRanges = ObjectSymbolIndexer.CollectTriggerSpans(result);
            FSharpList<TriggerSymbolNode<SymbolContext>> list = ListModule.Map(TriggerNodeMapper.Instance, triggersWithRanges);
            return new TriggerIdentifierSequence(options, idacc, triggersWithRanges, list, null, 0, null);
        }
    }

    /// <summary>
    /// Same projection as TriggerNodeProjector2: keeps the trigger node and drops its span. The
    /// shared Instance is reused because nothing is captured.
    /// </summary>
    [Serializable]
    internal sealed class TriggerNodeMapper : FSharpFunc<Tuple<TriggerSymbolNode<SymbolContext>, (int start, int stop)>, TriggerSymbolNode<SymbolContext>> {
        [DebuggerNonUserCode]
        internal TriggerNodeMapper() {
        }

        public override TriggerSymbolNode<SymbolContext> Invoke(Tuple<TriggerSymbolNode<SymbolContext>, (int start, int stop)> tupledArg) => tupledArg.Item1;

        internal static readonly TriggerNodeMapper Instance = new TriggerNodeMapper();
    }

    [Serializable]
    internal sealed partial class TriggerIdentifierSequence : GeneratedSequenceBase<ObjectIndexSearchResult<SymbolContext>> {
        public Options options;
        /// <summary>
        /// Folded identifier results handed over by ActionAddChangeSearch.
        /// </summary>
        public Folded<Identifier, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> idacc;
        /// <summary>
        /// Trigger nodes paired with their (start, stop) spans, collected from the property
        /// accumulator before construction.
        /// </summary>
        public FSharpList<Tuple<TriggerSymbolNode<SymbolContext>, (int start, int stop)>> triggersWithRanges;
        /// <summary>
        /// The same trigger nodes as triggersWithRanges, in the same order, without spans.
        /// </summary>
        public FSharpList<TriggerSymbolNode<SymbolContext>> triggers;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public IEnumerator<Tuple<TriggerSymbolNode<SymbolContext>, (int start, int stop)>> @enum;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public int state;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public ObjectIndexSearchResult<SymbolContext> current;
        public TriggerIdentifierSequence(Options options, Folded<Identifier, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> idacc, FSharpList<Tuple<TriggerSymbolNode<SymbolContext>, (int, int)>> triggersWithRanges, FSharpList<TriggerSymbolNode<SymbolContext>> triggers, IEnumerator<Tuple<TriggerSymbolNode<SymbolContext>, (int, int)>> @enum, int state, ObjectIndexSearchResult<SymbolContext> current) {
            this.options = options;
            this.idacc = idacc;
            this.triggersWithRanges = triggersWithRanges;
            this.triggers = triggers;
            this.@enum = @enum;
            this.state = state;
            this.current = current;
        }
    }
}
