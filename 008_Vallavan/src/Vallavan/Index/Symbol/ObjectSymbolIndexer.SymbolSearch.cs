/*
 * Builds a lazy sequence of index search results for a keyword node: first one request page entry
 * that summarizes the node, then nested trigger, procedure and event entries with their ranges,
 * then any layout results and finally any action results. PageExtensionLayoutSearch is a curried
 * closure that captures the options and three generic finder functions; given the container level
 * and the folded accumulators it returns a SymbolSearchFunction, which, given the keyword
 * identifier and its positions, creates the result sequence. KeywordSearchSequence is a resumable
 * state machine: StateCode records where enumeration paused, so each GenerateNext call resumes
 * there, and Close disposes whichever list enumerator is still open. The three selector closures
 * drop the range from each finder tuple so the bare nodes can be stored on the request page node.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics;
using System.Globalization;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using Vallavan.Folder;
using Vallavan.Syntax;

namespace Vallavan.Index.Symbol;

public static partial class ObjectSymbolIndexer
{
    internal sealed partial class KeywordSearchSequence : GeneratedSequenceBase<ObjectIndexSearchResult<SymbolContext>>
    {
        /// <summary>
        /// Exposes the element most recently yielded by GenerateNext; it is reset to null once the
        /// sequence ends or is closed.
        /// </summary>
        [DebuggerNonUserCode]
        public override ObjectIndexSearchResult<SymbolContext> LastGenerated => current;

        /// <summary>
        /// Each new enumeration gets its own instance built from the same captured inputs. Its
        /// working slots are null and its state is 0, so the finders run again and no enumerator or
        /// list is shared with an earlier pass.
        /// </summary>
        [DebuggerNonUserCode]
        public override IEnumerator<ObjectIndexSearchResult<SymbolContext>> GetFreshEnumerator()
        {
            return new KeywordSearchSequence(
                options,
                findTriggersWithRanges,
                findProceduresWithRanges,
                findEventsWithRanges,
                pacc,
                placcOpt,
                paaccOpt,
                cacc,
                keywordId,
                pos,
                null,
                null,
                null,
                null,
                null,
                null,
                null,
                0,
                null
            );
        }

        /// <summary>
        /// Follows the FSharp.Core generated-sequence contract: returning 1 means current holds the
        /// next element, 2 means next holds a sequence to continue with, and 0 means the sequence
        /// is finished. The loop keeps switching on the local state until one of these returns
        /// happens, so steps that only open or dispose an enumerator take no extra call.
        /// </summary>
        public override int GenerateNext(
            ref IEnumerable<ObjectIndexSearchResult<SymbolContext>> next
        )
        {
            // Named label for the step that hands off to the page actions results; it sits outside
            // the numbered order so the optional layout branch and its cleanup can both jump to
            // it.
            const int checkPageActions = 12;
            // StateCode is the persisted resume point, while state is the local cursor that moves
            // between steps within this one call.
            int state = StateCode;
            while (true)
            {
                switch (state)
                {
                    // First call: runs every finder, builds the request page node and yields it
                    // before any nested entry, so the page entry always comes first.
                    case 0:
                    {
                        // The finders are generic type functions, so they are specialized to
                        // SymbolContext and then cast to a plain one-argument function before they
                        // can be invoked.
                        var procedureFinder = (FSharpFunc<
                            IEnumerable<ObjectIndexSearchResult<SymbolContext>>,
                            FSharpList<Tuple<ProcedureSymbolNode<SymbolContext>, (int start, int stop)>>
                        >)findProceduresWithRanges.Specialize<SymbolContext>();
                        // The tuple list is kept in a field because state 4 enumerates it again
                        // later to yield one nested entry per procedure, range included.
                        procsWithRanges = procedureFinder.Invoke(cacc.Result);
                        FSharpList<ProcedureSymbolNode<SymbolContext>> list =
                            ListModule.Map<
                                Tuple<ProcedureSymbolNode<SymbolContext>, (int start, int stop)>,
                                ProcedureSymbolNode<SymbolContext>
                            >(ProcedureNodeSelector.Default, procsWithRanges);
                        var eventFinder = (FSharpFunc<
                            IEnumerable<ObjectIndexSearchResult<SymbolContext>>,
                            FSharpList<Tuple<EventSymbolNode<SymbolContext>, (int start, int stop)>>
                        >)findEventsWithRanges.Specialize<SymbolContext>();
                        eventsWithRanges = eventFinder.Invoke(cacc.Result);
                        FSharpList<EventSymbolNode<SymbolContext>> list2 =
                            ListModule.Map<
                                Tuple<EventSymbolNode<SymbolContext>, (int start, int stop)>,
                                EventSymbolNode<SymbolContext>
                            >(EventNodeSelector.Default, eventsWithRanges);
                        // From the property results, only those named SourceTable or
                        // SourceTableTemporary are kept for the request page node.
                        FSharpList<PropertySymbolNode<SymbolContext>> properties = MatchPropertyByNames(
                                FSharpList<string>.Cons(
                                    "SourceTable",
                                    FSharpList<string>.Cons("SourceTableTemporary", FSharpList<string>.Empty)
                                )
                            )
                            .Invoke(pacc.Result);
                        // Triggers are searched in the property accumulator, whereas procedures
                        // and events come from the declaration accumulator.
                        var triggerFinder = (FSharpFunc<
                            IEnumerable<ObjectIndexSearchResult<SymbolContext>>,
                            FSharpList<Tuple<TriggerSymbolNode<SymbolContext>, (int start, int stop)>>
                        >)findTriggersWithRanges.Specialize<SymbolContext>();
                        triggersWithRanges = triggerFinder.Invoke(pacc.Result);
                        FSharpList<TriggerSymbolNode<SymbolContext>> list3 =
                            ListModule.Map<
                                Tuple<TriggerSymbolNode<SymbolContext>, (int start, int stop)>,
                                TriggerSymbolNode<SymbolContext>
                            >(TriggerNodeSelector7.Default, triggersWithRanges);
                        // The resume point is set before the page result is yielded, so the next
                        // call starts at state 1 and opens the trigger enumerator.
                        StateCode = 1;
                        RequestPageSymbolNode<SymbolContext> requestPageSymbolNode =
                            new RequestPageSymbolNode<SymbolContext>(
                                FSharpOption<SymbolContext>.Some(options.Context),
                                properties,
                                list3,
                                list,
                                list2,
                                keywordId
                            );
                        FSharpValueOption<(int, int)> fsharpValueOption;
                        // The node's span runs from the start of the first position to the stop of
                        // the last. For example, positions (10..20) and (30..45) give (10, 45).
                        if (pos.Length == 0)
                        {
                            fsharpValueOption = FSharpValueOption<(int, int)>.ValueNone;
                        }
                        else
                        {
                            var first = pos[0];
                            var last = pos[pos.Length - 1];
                            int startIndex = first.StartIndex;
                            int stopIndex = last.StopIndex;
                            // A span that is empty or reversed is rejected. For example, a single
                            // position with start 7 and stop 7, or a first start of 50 with a last
                            // stop of 40, throws here.
                            if (startIndex >= stopIndex)
                            {
                                throw new Exception(
                                    string.Concat(
                                        "Invalid positions: start ",
                                        startIndex.ToString(CultureInfo.InvariantCulture),
                                        " must be less than stop ",
                                        stopIndex.ToString(CultureInfo.InvariantCulture)
                                    )
                                );
                            }
                            fsharpValueOption = FSharpValueOption<(int, int)>.NewValueSome((startIndex, stopIndex));
                        }
                        FSharpValueOption<(int, int)> fsharpValueOption2 = fsharpValueOption;
                        // An empty positions array gives ValueNone, which is turned into an
                        // exception here; so every call needs at least one position, even though
                        // the page node has already been built.
                        if (fsharpValueOption2.Tag != 1)
                        {
                            throw new Exception("Unexpected empty positions");
                        }
                        current = ObjectIndexSearchResult<SymbolContext>.NewRequestPageIndex(
                            requestPageSymbolNode,
                            fsharpValueOption2.Item
                        );
                        return 1;
                    }
                    // Opens the trigger enumerator. StateCode 2 tells Close and CheckClose that
                    // this enumerator must be disposed if enumeration stops early.
                    case 1:
                        @enum = (
                            (IEnumerable<Tuple<TriggerSymbolNode<SymbolContext>, (int start, int stop)>>)triggersWithRanges
                        ).GetEnumerator();
                        StateCode = 2;
                        state = 3;
                        break;
                    // Yields one nested trigger entry per tuple, with its range, and keeps
                    // StateCode at 3 so the next call tries MoveNext again.
                    case 3:
                        if (((IEnumerator)@enum).MoveNext())
                        {
                            var cf = @enum.Current;
                            StateCode = 3;
                            current = ObjectIndexSearchResult<SymbolContext>.NewNestedTriggerIndex(cf.Item1, cf.Item2);
                            return 1;
                        }
                        state = 2;
                        break;
                    case 2:
                        // StateCode is set to the terminal value before disposing, so an exception
                        // thrown by Dispose leaves nothing that Close would dispose a second time.
                        StateCode = 11;
                        LanguagePrimitives.IntrinsicFunctions.Dispose(@enum);
                        @enum = null;
                        enum0 = (
                            (IEnumerable<Tuple<ProcedureSymbolNode<SymbolContext>, (int start, int stop)>>)procsWithRanges
                        ).GetEnumerator();
                        StateCode = 4;
                        state = 5;
                        break;
                    // Yields the nested procedure entries in the same way as the triggers, from
                    // the tuples kept in state 0.
                    case 5:
                        if (((IEnumerator)enum0).MoveNext())
                        {
                            var ct = enum0.Current;
                            StateCode = 5;
                            current = ObjectIndexSearchResult<SymbolContext>.NewNestedProcedureIndex(ct.Item1, ct.Item2);
                            return 1;
                        }
                        state = 4;
                        break;
                    // Disposes the procedure enumerator and moves on to the events, using the same
                    // terminal-state-first order.
                    case 4:
                        StateCode = 11;
                        LanguagePrimitives.IntrinsicFunctions.Dispose(enum0);
                        enum0 = null;
                        enum1 = (
                            (IEnumerable<Tuple<EventSymbolNode<SymbolContext>, (int start, int stop)>>)eventsWithRanges
                        ).GetEnumerator();
                        StateCode = 6;
                        state = 7;
                        break;
                    // Yields the nested event entries, from the tuples kept in state 0.
                    case 7:
                        if (((IEnumerator)enum1).MoveNext())
                        {
                            var @do = enum1.Current;
                            StateCode = 7;
                            current = ObjectIndexSearchResult<SymbolContext>.NewNestedEventIndex(@do.Item1, @do.Item2);
                            return 1;
                        }
                        state = 6;
                        break;
                    case 6:
                        StateCode = 11;
                        LanguagePrimitives.IntrinsicFunctions.Dispose(enum1);
                        enum1 = null;
                        // The layout accumulator is optional. When it is absent, the layout steps
                        // are skipped and control goes straight to the actions step.
                        if (placcOpt != null)
                        {
                            var fh = placcOpt.Value;
                            enum2 = fh.Result.GetEnumerator();
                            StateCode = 8;
                            state = 9;
                        }
                        else
                        {
                            state = checkPageActions;
                        }
                        break;
                    // Layout results are passed through unchanged, one element per call.
                    case 9:
                        if (((IEnumerator)enum2).MoveNext())
                        {
                            var fn = enum2.Current;
                            StateCode = 9;
                            current = fn;
                            return 1;
                        }
                        state = 8;
                        break;
                    // Disposes the layout enumerator, then continues to the actions step, just as
                    // the branch with no layout does.
                    case 8:
                        StateCode = 11;
                        LanguagePrimitives.IntrinsicFunctions.Dispose(enum2);
                        enum2 = null;
                        state = checkPageActions;
                        break;
                    case checkPageActions:
                        if (paaccOpt != null)
                        {
                            var @if = paaccOpt.Value;
                            StateCode = 10;
                            // Returning 2 hands the actions results over as the rest of the
                            // sequence instead of yielding them one by one; StateCode 10 makes any
                            // later resume go to cleanup.
                            next = @if.Result;
                            return 2;
                        }
                        state = 10;
                        break;
                    // Releases the finder lists once every nested entry has been yielded, so the
                    // finished sequence stops holding them.
                    case 10:
                        triggersWithRanges = null;
                        eventsWithRanges = null;
                        procsWithRanges = null;
                        StateCode = 11;
                        state = 11;
                        break;
                    // State 11, and any other value, is terminal: current is cleared and 0 ends
                    // the sequence.
                    default:
                        current = null;
                        return 0;
                }
            }
        }

        /// <summary>
        /// Used when enumeration stops early. It disposes the one enumerator that the current
        /// StateCode says is open, then marks the sequence finished.
        /// </summary>
        public override void Close()
        {
            Exception ex = null;
            // Each branch sets the terminal state before calling Dispose, so even a throwing
            // Dispose lets this loop end after one pass. The exception is stored and rethrown
            // after the loop.
            while (StateCode != 11)
            {
                try
                {
                    switch (StateCode)
                    {
                        // States 8 and 9 are the layout steps between opening enumerator two and
                        // disposing it; each pair below maps to one enumerator in the same way.
                        case 8:
                        case 9:
                            StateCode = 11;
                            LanguagePrimitives.IntrinsicFunctions.Dispose(enum2);
                            break;
                        case 6:
                        case 7:
                            StateCode = 11;
                            LanguagePrimitives.IntrinsicFunctions.Dispose(enum1);
                            break;
                        case 4:
                        case 5:
                            StateCode = 11;
                            LanguagePrimitives.IntrinsicFunctions.Dispose(enum0);
                            break;
                        case 2:
                        case 3:
                            StateCode = 11;
                            LanguagePrimitives.IntrinsicFunctions.Dispose(@enum);
                            break;
                    }
                    // States with no open enumerator, such as 0, 1 and 10, fall straight through
                    // to here and are simply marked finished.
                    StateCode = 11;
                    current = null;
                }
                catch (Exception ex2)
                {
                    ex = ex2;
                }
            }
            // Only the last exception caught in the loop is rethrown; because of the
            // terminal-state-first order, at most one can arise.
            if (ex != null)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns true only in states 2 to 9, where a list enumerator is open and Close has
        /// something to dispose.
        /// </summary>
        public override bool CheckClose
        {
            get
            {
                switch (StateCode)
                {
                    case 0:
                    case 11:
                        return false;
                    case 1:
                        return false;
                    case 2:
                        return true;
                    case 3:
                        return true;
                    case 4:
                        return true;
                    case 5:
                        return true;
                    case 6:
                        return true;
                    case 7:
                        return true;
                    case 8:
                        return true;
                    case 9:
                        return true;
                    // State 10 has already handed off to the actions results and holds no
                    // enumerator, so it reports false through the final return.
                    case 10:
                        break;
                }
                return false;
            }
        }
    }

    /// <summary>
    /// Stateless projection that keeps only the procedure node from a (node, range) tuple; it is
    /// used with ListModule.Map in state 0.
    /// </summary>
    [Serializable]
    internal sealed class ProcedureNodeSelector : FSharpFunc<
        Tuple<ProcedureSymbolNode<SymbolContext>, (int start, int stop)>,
        ProcedureSymbolNode<SymbolContext>
    >
    {
        /// <summary>
        /// A single shared instance is enough, because Invoke uses no instance state.
        /// </summary>
        internal static readonly ProcedureNodeSelector Default = new ProcedureNodeSelector();

        [DebuggerNonUserCode]
        internal ProcedureNodeSelector() { }

        public override ProcedureSymbolNode<SymbolContext> Invoke(
            Tuple<ProcedureSymbolNode<SymbolContext>, (int start, int stop)> tupledArg
        )
        {
            return tupledArg.Item1;
        }
    }

    [Serializable]
    internal sealed class EventNodeSelector : FSharpFunc<
        Tuple<EventSymbolNode<SymbolContext>, (int start, int stop)>,
        EventSymbolNode<SymbolContext>
    >
    {
        internal static readonly EventNodeSelector Default = new EventNodeSelector();

        [DebuggerNonUserCode]
        internal EventNodeSelector() { }

        public override EventSymbolNode<SymbolContext> Invoke(
            Tuple<EventSymbolNode<SymbolContext>, (int start, int stop)> tupledArg
        )
        {
            return tupledArg.Item1;
        }
    }

    /// <summary>
    /// Trigger counterpart of the procedure selector; it drops the range so the request page node
    /// gets bare trigger nodes.
    /// </summary>
    [Serializable]
    internal sealed class TriggerNodeSelector7 : FSharpFunc<
        Tuple<TriggerSymbolNode<SymbolContext>, (int start, int stop)>,
        TriggerSymbolNode<SymbolContext>
    >
    {
        internal static readonly TriggerNodeSelector7 Default = new TriggerNodeSelector7();

        [DebuggerNonUserCode]
        internal TriggerNodeSelector7() { }

        public override TriggerSymbolNode<SymbolContext> Invoke(
            Tuple<TriggerSymbolNode<SymbolContext>, (int start, int stop)> tupledArg
        )
        {
            return tupledArg.Item1;
        }
    }

    /// <summary>
    /// Five-argument curried closure: given the container level and the folded property, layout,
    /// actions and declaration accumulators, it returns a function still waiting for the keyword
    /// identifier and its positions.
    /// </summary>
    [Serializable]
    internal sealed class PageExtensionLayoutSearch : OptimizedClosures.FSharpFunc<
        ContainerLevel,
        Folded<Property, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>,
        FSharpOption<Folded<PageExtensionLayout, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>>,
        FSharpOption<Folded<PageExtensionActions, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>>,
        Folded<
            Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>,
            IEnumerable<ObjectIndexSearchResult<SymbolContext>>
        >,
        FSharpFunc<Identifier, FSharpFunc<ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>>
    >
    {
        /// <summary>
        /// Captured once at creation and passed to every function this closure returns.
        /// </summary>
        public Options options;
        public FSharpTypeFunc findTriggersWithRanges;
        public FSharpTypeFunc findProceduresWithRanges;
        public FSharpTypeFunc findEventsWithRanges;

        [DebuggerNonUserCode]
        internal PageExtensionLayoutSearch(
            Options options,
            FSharpTypeFunc findTriggersWithRanges,
            FSharpTypeFunc findProceduresWithRanges,
            FSharpTypeFunc findEventsWithRanges
        )
        {
            this.options = options;
            this.findTriggersWithRanges = findTriggersWithRanges;
            this.findProceduresWithRanges = findProceduresWithRanges;
            this.findEventsWithRanges = findEventsWithRanges;
        }

        /// <summary>
        /// No search runs here; it only bundles this closure's captured values with the five
        /// arguments into a SymbolSearchFunction, so the work is put off until the keyword and
        /// positions are supplied.
        /// </summary>
        [DebuggerNonUserCode]
        public override FSharpFunc<
            Identifier,
            FSharpFunc<ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>
        > Invoke(
            ContainerLevel ctx,
            Folded<Property, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> pacc,
            FSharpOption<Folded<PageExtensionLayout, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>> placcOpt,
            FSharpOption<Folded<PageExtensionActions, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>> paaccOpt,
            Folded<
                Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>,
                IEnumerable<ObjectIndexSearchResult<SymbolContext>>
            > cacc
        ) =>
            new SymbolSearchFunction(
                options,
                findTriggersWithRanges,
                findProceduresWithRanges,
                findEventsWithRanges,
                this,
                ctx,
                pacc,
                placcOpt,
                paaccOpt,
                cacc
            );
    }

    /// <summary>
    /// Second stage of the curried search: it holds the container level and accumulators supplied
    /// by PageExtensionLayoutSearch and waits for the keyword identifier and positions.
    /// </summary>
    [Serializable]
    internal sealed class SymbolSearchFunction : OptimizedClosures.FSharpFunc<
        Identifier,
        ImmutableArray<Position>,
        IEnumerable<ObjectIndexSearchResult<SymbolContext>>
    >
    {
        public Options options;
        public FSharpTypeFunc findTriggersWithRanges;
        public FSharpTypeFunc findProceduresWithRanges;
        public FSharpTypeFunc findEventsWithRanges;

        /// <summary>
        /// Back-reference to the closure that created this function; Invoke reads the options from
        /// it rather than from this instance's own field.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public PageExtensionLayoutSearch Factory;

        public ContainerLevel ctx;
        public Folded<Property, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> pacc;
        public FSharpOption<Folded<PageExtensionLayout, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>>
            placcOpt;

        public FSharpOption<Folded<PageExtensionActions, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>>
            paaccOpt;

        public Folded<
            Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>,
            IEnumerable<ObjectIndexSearchResult<SymbolContext>>
        > cacc;

        [DebuggerNonUserCode]
        internal SymbolSearchFunction(
            Options options,
            FSharpTypeFunc findTriggersWithRanges,
            FSharpTypeFunc findProceduresWithRanges,
            FSharpTypeFunc findEventsWithRanges,
            PageExtensionLayoutSearch factory,
            ContainerLevel ctx,
            Folded<Property, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> pacc,
            FSharpOption<Folded<PageExtensionLayout, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>> placcOpt,
            FSharpOption<Folded<PageExtensionActions, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>> paaccOpt,
            Folded<
                Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>,
                IEnumerable<ObjectIndexSearchResult<SymbolContext>>
            > cacc
        )
        {
            this.options = options;
            this.findTriggersWithRanges = findTriggersWithRanges;
            this.findProceduresWithRanges = findProceduresWithRanges;
            this.findEventsWithRanges = findEventsWithRanges;
            Factory = factory;
            this.ctx = ctx;
            this.pacc = pacc;
            this.placcOpt = placcOpt;
            this.paaccOpt = paaccOpt;
            this.cacc = cacc;
        }

        /// <summary>
        /// Copies the captured fields into locals and returns a new lazy sequence, so nothing is
        /// searched and no position check runs until that sequence is enumerated.
        /// </summary>
        public override IEnumerable<ObjectIndexSearchResult<SymbolContext>> Invoke(
            Identifier keywordId,
            ImmutableArray<Position> pos
        )
        {
            var factory = Factory;
            var pacc = this.pacc;
            var placcOpt = this.placcOpt;
            var paaccOpt = this.paaccOpt;
            var cacc = this.cacc;
            return new SearchResultSequence(
                factory.options,
                pacc,
                placcOpt,
                paaccOpt,
                cacc,
                keywordId,
                pos
            );
        }
    }
}
