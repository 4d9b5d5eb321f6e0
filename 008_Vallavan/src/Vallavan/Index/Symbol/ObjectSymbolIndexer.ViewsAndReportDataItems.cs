/*
 * Builds index entries for page views, analysis views, report data items and report columns from
 * folded syntax results, using F# function objects that a fold calls with the container level, the
 * folded children and the node's source positions. Each entry that carries a range gets it as the
 * first position's StartIndex paired with the last position's StopIndex. Empty positions, or a
 * start that is not below the stop, throw. The view handlers each return a single entry, except
 * ConcreteViewChangeMapper, which rewrites its children's modify-page-view entries into
 * page-view-change entries carrying its own range. Report data items and report columns are
 * curried: a factory takes the folded parts and returns a function of the positions, and that
 * function's sequence yields the item or column, then one nested trigger entry per trigger found
 * in the properties, then the folded child results.
 */
using System;
using Vallavan;
using Vallavan.Folder;
using Vallavan.Syntax;

using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Collections.Immutable;

namespace Vallavan.Index.Symbol
{
    public static partial class ObjectSymbolIndexer
    {
        /// <summary>
        /// Turns a folded modify-page-view node into one ModifyPageViewIndex entry without a range.
        /// The container level and the folded properties are ignored, so no property or trigger
        /// results from this node reach the output. ModifyPageViewToChangeFunc is the code here
        /// that turns such entries into PageViewChangeIndex entries with a range.
        /// </summary>
        [Serializable]
        internal sealed class ModifyPageViewIndexFunc
            : OptimizedClosures.FSharpFunc<ContainerLevel,
                Folded<Identifier, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>,
                Folded<Property, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>,
                IEnumerable<ObjectIndexSearchResult<SymbolContext>>>
        {
            /// <summary>
            /// Only its Context is read; it becomes the symbol context of the new node.
            /// </summary>
            public Options options;

            [DebuggerNonUserCode]
            internal ModifyPageViewIndexFunc(Options options)
            {
                this.options = options;
            }

            public override IEnumerable<ObjectIndexSearchResult<SymbolContext>> Invoke(ContainerLevel ctx, Folded<Identifier, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> vidacc, Folded<Property, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> pacc)
            {
                // The node is built from the folded identifier's Source, not its Result, so any
                // index results folded from the identifier are dropped.
                return SeqModule.Singleton<ObjectIndexSearchResult<SymbolContext>>(ObjectIndexSearchResult<SymbolContext>.NewModifyPageViewIndex(new ModifyPageViewSymbolNode<SymbolContext>(FSharpOption<SymbolContext>.Some(options.Context), vidacc.Source)));
            }
        }

        /// <summary>
        /// Handles a concrete view change. It computes the change's range from its positions, then
        /// relabels the children's results so that every modify-page-view entry becomes a
        /// page-view-change entry carrying that range. Other entries pass through unchanged.
        /// </summary>
        [Serializable]
        internal sealed class ConcreteViewChangeMapper
            : OptimizedClosures.FSharpFunc<ContainerLevel,
                Folded<ConcreteViewChange, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>,
                ImmutableArray<Position>,
                IEnumerable<ObjectIndexSearchResult<SymbolContext>>>
        {
            /// <summary>
            /// Holds no state, so one shared instance serves every call.
            /// </summary>
            internal static readonly ConcreteViewChangeMapper Instance = new ConcreteViewChangeMapper();

            [DebuggerNonUserCode]
            internal ConcreteViewChangeMapper()
            {
            }

            public override IEnumerable<ObjectIndexSearchResult<SymbolContext>> Invoke(ContainerLevel ctx, Folded<ConcreteViewChange, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> vccacc, ImmutableArray<Position> p)
            {
                Position head;
                Position item;
                FSharpValueOption<System.ValueTuple<int, int>> SomeAction;

                // This range rule is shared by every handler in this file. For example, positions
                // (StartIndex 10, StopIndex 15) and (StartIndex 20, StopIndex 42) give (10, 42).
                // Inner positions are not checked, and a single position (7, 7) throws because
                // start must be strictly below stop.
                if (p.Length == 0)
                {
                    SomeAction = FSharpValueOption<System.ValueTuple<int, int>>.ValueNone;
                }
                else
                {
                    head = p[0];
                    item = p[p.Length - 1];

                    int value = head.StartIndex;
                    int index = item.StopIndex;

                    if (value >= index)
                    {
                        var message = "Invalid positions: start " + value.ToString(CultureInfo.InvariantCulture) + " must be less than stop " + index.ToString(CultureInfo.InvariantCulture);
                        throw new System.Exception(message);
                    }

                    SomeAction = FSharpValueOption<System.ValueTuple<int, int>>.NewValueSome(new System.ValueTuple<int, int>(value, index));
                }

                // Empty positions arrive here as ValueNone and throw, so a sequence is returned
                // only with a valid range.
                if (SomeAction.IsNone)
                {
                    throw new System.Exception("Unexpected empty positions");
                }

                var declarationRange = SomeAction.Item;
                // SeqModule.Map is lazy. The range check above runs when Invoke is called, but the
                // relabelling runs only as the caller enumerates vccacc.Result, and it runs again
                // on each enumeration.
                return SeqModule.Map<ObjectIndexSearchResult<SymbolContext>, ObjectIndexSearchResult<SymbolContext>>(new ModifyPageViewToChangeFunc(declarationRange), vccacc.Result);
            }
        }

        /// <summary>
        /// Element mapper used by ConcreteViewChangeMapper; it holds the range to stamp on matching
        /// entries.
        /// </summary>
        [Serializable]
        internal sealed class ModifyPageViewToChangeFunc
            : FSharpFunc<ObjectIndexSearchResult<SymbolContext>, ObjectIndexSearchResult<SymbolContext>>
        {
            /// <summary>
            /// A (start, stop) pair, already checked by the caller to have start below stop.
            /// </summary>
            public System.ValueTuple<int, int> declarationRange;

            [DebuggerNonUserCode]
            internal ModifyPageViewToChangeFunc(System.ValueTuple<int, int> declarationRange)
            {
                this.declarationRange = declarationRange;
            }

            public override ObjectIndexSearchResult<SymbolContext> Invoke(ObjectIndexSearchResult<SymbolContext> x)
            {
                // Only ModifyPageViewIndex cases are rewritten: the same node is kept and gains
                // the range. Any other case is returned as it is.
                if (x.IsModifyPageViewIndex)
                {
                    ModifyPageViewSymbolNode<SymbolContext> item = ((ObjectIndexSearchResult<SymbolContext>.ModifyPageViewIndex)x).Item;

                    return ObjectIndexSearchResult<SymbolContext>.NewPageViewChangeIndex(item, declarationRange);
                }

                return x;
            }
        }

        /// <summary>
        /// Produces one AnalysisViewIndex entry for an analysis view, named by the plain identifier
        /// and spanning its positions. The node's property list is always empty and the folded
        /// results in pacc are not included, so properties under the view contribute nothing here.
        /// </summary>
        [Serializable]
        internal sealed class AnalysisViewIndexFunc
            : OptimizedClosures.FSharpFunc<ContainerLevel,
                Identifier,
                Folded<Property, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>,
                ImmutableArray<Position>,
                IEnumerable<ObjectIndexSearchResult<SymbolContext>>>
        {
            public Options options;

            [DebuggerNonUserCode]
            internal AnalysisViewIndexFunc(Options options)
            {
                this.options = options;
            }

            public override IEnumerable<ObjectIndexSearchResult<SymbolContext>> Invoke(ContainerLevel ctx, Identifier avid, Folded<Property, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> pacc, ImmutableArray<Position> p)
            {
                Position head;
                Position item;
                FSharpValueOption<System.ValueTuple<int, int>> SomeAction;

                // Uses the same rule as ConcreteViewChangeMapper: first StartIndex to last
                // StopIndex, throwing on empty positions or when start is not below stop.
                if (p.Length == 0)
                {
                    SomeAction = FSharpValueOption<System.ValueTuple<int, int>>.ValueNone;
                }
                else
                {
                    head = p[0];
                    item = p[p.Length - 1];

                    int value = head.StartIndex;
                    int index = item.StopIndex;

                    if (value >= index)
                    {
                        var message = "Invalid positions: start " + value.ToString(CultureInfo.InvariantCulture) + " must be less than stop " + index.ToString(CultureInfo.InvariantCulture);
                        throw new System.Exception(message);
                    }

                    SomeAction = FSharpValueOption<System.ValueTuple<int, int>>.NewValueSome(new System.ValueTuple<int, int>(value, index));
                }

                if (SomeAction.IsNone)
                {
                    throw new System.Exception("Unexpected empty positions");
                }

                var declarationRange = SomeAction.Item;
                // The singleton is built eagerly, so an invalid range throws when Invoke is
                // called, not during enumeration.
                return SeqModule.Singleton<ObjectIndexSearchResult<SymbolContext>>(ObjectIndexSearchResult<SymbolContext>.NewAnalysisViewIndex(new AnalysisViewSymbolNode<SymbolContext>(FSharpOption<SymbolContext>.Some(options.Context), avid, ListModule.Empty<PropertySymbolNode<SymbolContext>>()), declarationRange));
            }
        }

        /// <summary>
        /// Produces one ModifyAnalysisViewIndex entry for a modified analysis view, using the
        /// folded identifier's Source as the target and the span of the positions as the range. The
        /// container level and the folded properties are ignored.
        /// </summary>
        [Serializable]
        internal sealed class AnalysisViewAddChangeSearch
            : OptimizedClosures.FSharpFunc<ContainerLevel,
                Folded<Identifier, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>,
                Folded<Property, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>,
                ImmutableArray<Position>,
                IEnumerable<ObjectIndexSearchResult<SymbolContext>>>
        {
            public Options options;

            [DebuggerNonUserCode]
            internal AnalysisViewAddChangeSearch(Options options)
            {
                this.options = options;
            }

            public override IEnumerable<ObjectIndexSearchResult<SymbolContext>> Invoke(ContainerLevel ctx, Folded<Identifier, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> avidacc, Folded<Property, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> pacc, ImmutableArray<Position> p)
            {
                Position head;
                Position item;
                FSharpValueOption<System.ValueTuple<int, int>> SomeAction;

                if (p.Length == 0)
                {
                    SomeAction = FSharpValueOption<System.ValueTuple<int, int>>.ValueNone;
                }
                else
                {
                    head = p[0];
                    item = p[p.Length - 1];

                    int value = head.StartIndex;
                    int index = item.StopIndex;

                    if (value >= index)
                    {
                        var message = "Invalid positions: start " + value.ToString(CultureInfo.InvariantCulture) + " must be less than stop " + index.ToString(CultureInfo.InvariantCulture);
                        throw new System.Exception(message);
                    }

                    SomeAction = FSharpValueOption<System.ValueTuple<int, int>>.NewValueSome(new System.ValueTuple<int, int>(value, index));
                }

                if (SomeAction.IsNone)
                {
                    throw new System.Exception("Unexpected empty positions");
                }

                var declarationRange = SomeAction.Item;
                // Unlike the entry from ModifyPageViewIndexFunc, this entry carries its range
                // directly rather than gaining one through a mapper.
                return SeqModule.Singleton<ObjectIndexSearchResult<SymbolContext>>(ObjectIndexSearchResult<SymbolContext>.NewModifyAnalysisViewIndex(new ModifyAnalysisViewSymbolNode<SymbolContext>(FSharpOption<SymbolContext>.Some(options.Context), avidacc.Source), declarationRange));
            }
        }

        /// <summary>
        /// First stage of a curried handler. It takes the data item's identifier, its object
        /// reference and its folded children, and returns a ReportDataItemIndexFunc that still
        /// needs the positions. No work is done here; triggers and the range are computed only
        /// after the positions are applied and the sequence is enumerated.
        /// </summary>
        [Serializable]
        internal sealed class ReportDataItemIndexFactory
            : OptimizedClosures.FSharpFunc<ContainerLevel,
                Identifier,
                ObjectReference,
                Folded<ReportDataItemElement, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>,
                Folded<Property, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>,
                FSharpFunc<ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>>
        {
            public Options options;
            public FSharpTypeFunc findTriggersWithRanges;

            [DebuggerNonUserCode]
            internal ReportDataItemIndexFactory(Options options, FSharpTypeFunc findTriggersWithRanges)
            {
                this.options = options;
                this.findTriggersWithRanges = findTriggersWithRanges;
            }

            [DebuggerNonUserCode]
            public override FSharpFunc<ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> Invoke(ContainerLevel ctx, Identifier dii, ObjectReference tref, Folded<ReportDataItemElement, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> rdieacc, Folded<Property, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> pacc)
            {
                // Passes itself along, so the returned function reads options from this factory.
                return new ReportDataItemIndexFunc(options, findTriggersWithRanges, this, ctx, dii, tref, rdieacc, pacc);
            }
        }

        /// <summary>
        /// Second stage: applying the positions creates a fresh ReportDataItemIndexSequence in its
        /// start state, and nothing is evaluated until that sequence is enumerated.
        /// </summary>
        [Serializable]
        internal sealed class ReportDataItemIndexFunc
            : FSharpFunc<ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>
        {
            public Options options;
            public FSharpTypeFunc findTriggersWithRanges;
            /// <summary>
            /// Link back to the creating factory; Invoke reads options from it, not from this
            /// object's own copy.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public ReportDataItemIndexFactory Factory;
            public ContainerLevel ctx;
            public Identifier DataItemIdentifier;
            public ObjectReference tref;
            public Folded<ReportDataItemElement, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> rdieacc;
            public Folded<Property, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> pacc;

            [DebuggerNonUserCode]
            internal ReportDataItemIndexFunc(Options options, FSharpTypeFunc findTriggersWithRanges, ReportDataItemIndexFactory factory, ContainerLevel ctx, Identifier dii, ObjectReference tref, Folded<ReportDataItemElement, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> rdieacc, Folded<Property, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> pacc)
            {
                this.options = options;
                this.findTriggersWithRanges = findTriggersWithRanges;
                this.Factory = factory;
                this.ctx = ctx;
                this.DataItemIdentifier = dii;
                this.tref = tref;
                this.rdieacc = rdieacc;
                this.pacc = pacc;
            }

            public override IEnumerable<ObjectIndexSearchResult<SymbolContext>> Invoke(ImmutableArray<Position> p)
            {
                ReportDataItemIndexFactory factory = this.Factory;
                // The trailing null, null, 0, null start the sequence with no trigger list, no
                // enumerator, state 0 and no current element.
                return new ReportDataItemIndexSequence(factory.options, factory.findTriggersWithRanges, this.DataItemIdentifier, this.tref, this.rdieacc, this.pacc, p, null, null, 0, null);
            }
        }

        /// <summary>
        /// Lazy sequence whose GenerateNext runs a state machine. State 0 yields the report data
        /// item entry. States 1 to 3 walk the trigger list and yield one nested trigger entry per
        /// trigger. State 4 is reached after the folded element results are handed on, and state 5
        /// is finished. GetFreshEnumerator starts a new copy at state 0, so each enumeration
        /// recomputes the triggers and the range from the captured inputs.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ReportDataItemIndexSequence
            : Microsoft.FSharp.Core.CompilerServices.GeneratedSequenceBase<ObjectIndexSearchResult<SymbolContext>>
        {
            public Options options;
            public FSharpTypeFunc findTriggersWithRanges;
            public Identifier DataItemIdentifier;
            public ObjectReference tref;
            public Folded<ReportDataItemElement, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> rdieacc;
            public Folded<Property, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> pacc;
            /// <summary>
            /// Source positions of the data item; their span becomes the item's range.
            /// </summary>
            public ImmutableArray<Position> Positions;
            /// <summary>
            /// Set in state 0 and cleared in state 4. Each pair is a trigger node and that
            /// trigger's range.
            /// </summary>
            public FSharpList<Tuple<TriggerSymbolNode<SymbolContext>, System.ValueTuple<int, int>>> triggersWithRanges;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IEnumerator<Tuple<TriggerSymbolNode<SymbolContext>, System.ValueTuple<int, int>>> @enum;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public int State;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public ObjectIndexSearchResult<SymbolContext> current;

            public ReportDataItemIndexSequence(Options options, FSharpTypeFunc findTriggersWithRanges, Identifier dii, ObjectReference tref, Folded<ReportDataItemElement, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> rdieacc, Folded<Property, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> pacc, ImmutableArray<Position> p, FSharpList<Tuple<TriggerSymbolNode<SymbolContext>, System.ValueTuple<int, int>>> triggersWithRanges, IEnumerator<Tuple<TriggerSymbolNode<SymbolContext>, System.ValueTuple<int, int>>> @enum, int pc, ObjectIndexSearchResult<SymbolContext> current)
            {
                this.options = options;
                this.findTriggersWithRanges = findTriggersWithRanges;
                this.DataItemIdentifier = dii;
                this.tref = tref;
                this.rdieacc = rdieacc;
                this.pacc = pacc;
                this.Positions = p;
                this.triggersWithRanges = triggersWithRanges;
                this.@enum = @enum;
                this.State = pc;
                this.current = current;
            }

            /// <summary>
            /// Returns 1 when current holds a new element, 2 when next has been set to a sequence
            /// that continues the output, and 0 at the end. State decides where to resume.
            /// </summary>
            public override int GenerateNext(ref IEnumerable<ObjectIndexSearchResult<SymbolContext>> next)
            {
                switch (this.State)
                {
                    case 1:
                        // The trigger list was filled in state 0, before the item entry was
                        // yielded, so it is ready here.
                        this.@enum = ((IEnumerable<Tuple<TriggerSymbolNode<SymbolContext>, System.ValueTuple<int, int>>>)this.triggersWithRanges).GetEnumerator();
                        this.State = 2;
                        return this.YieldNextTrigger(ref next);
                    case 2:
                        // Resuming in state 2 skips any remaining triggers and goes straight to
                        // finishing.
                        return this.FinishTriggers(ref next);
                    case 3:
                        return this.YieldNextTrigger(ref next);
                    case 4:
                        // Reached once the element results have been handed on. Dropping the list
                        // lets it be collected, and the sequence then reports its end.
                        this.triggersWithRanges = null;
                        this.State = 5;
                        this.current = null;
                        return 0;
                    case 5:
                        this.current = null;
                        return 0;
                    default:
                        // On the first call, the folded property results supply both the trigger
                        // spans and the UseTemporary match.
                        var b = this.pacc.Result;

                        this.triggersWithRanges = ObjectSymbolIndexer.CollectTriggerSpans<SymbolContext>(b);
                        // Strips the ranges so the item node holds only trigger nodes. The pairs
                        // with their ranges are kept for the nested trigger entries yielded later.
                        var e = ListModule.Map<Tuple<TriggerSymbolNode<SymbolContext>, System.ValueTuple<int, int>>, TriggerSymbolNode<SymbolContext>>(TriggerNodeSelector9.Instance, this.triggersWithRanges);
                        b = this.pacc.Result;

                        // Applies MatchPropertyByNames for the single name UseTemporary to the
                        // property results. The outcome g goes into the item node next to the
                        // trigger nodes.
                        var g = ObjectSymbolIndexer.MatchPropertyByNames(FSharpList<string>.Cons("UseTemporary", FSharpList<string>.Empty)).Invoke(b);
                        FSharpValueOption<System.ValueTuple<int, int>> SomeAction;

                        // Positions whose first StartIndex is 5 and last StopIndex is 60 give
                        // diPos (5, 60). Because this runs inside GenerateNext, a range error
                        // surfaces on the first MoveNext, not when the positions are applied.
                        if (this.Positions.Length == 0)
                        {
                            SomeAction = FSharpValueOption<System.ValueTuple<int, int>>.ValueNone;
                        }
                        else
                        {
                            Position head = this.Positions[0];
                            Position item = this.Positions[this.Positions.Length - 1];

                            int value = head.StartIndex;
                            int index = item.StopIndex;

                            if (value >= index)
                            {
                                var message = "Invalid positions: start " + value.ToString(CultureInfo.InvariantCulture) + " must be less than stop " + index.ToString(CultureInfo.InvariantCulture);
                                throw new System.Exception(message);
                            }

                            SomeAction = FSharpValueOption<System.ValueTuple<int, int>>.NewValueSome(new System.ValueTuple<int, int>(value, index));
                        }

                        if (SomeAction.IsNone)
                        {
                            throw new System.Exception("Unexpected empty positions");
                        }

                        var diPos = SomeAction.Item;
                        // State moves to 1 before the yield, so the next call opens the trigger
                        // enumerator.
                        this.State = 1;
                        this.current = ObjectIndexSearchResult<SymbolContext>.NewReportDataItemIndex(new ReportDataItemSymbolNode<SymbolContext>(FSharpOption<SymbolContext>.Some(this.options.Context), this.DataItemIdentifier, g, e, this.tref), diPos);
                        return 1;
                }
            }

            /// <summary>
            /// Yields the next trigger as a NestedTriggerIndex with its own range and stays in
            /// state 3. Once the list is exhausted, it finishes.
            /// </summary>
            private int YieldNextTrigger(ref IEnumerable<ObjectIndexSearchResult<SymbolContext>> next)
            {
                if (this.@enum.MoveNext())
                {
                    var nestedTriggerPair = this.@enum.Current;
                    this.State = 3;
                    this.current = ObjectIndexSearchResult<SymbolContext>.NewNestedTriggerIndex(nestedTriggerPair.Item1, nestedTriggerPair.Item2);
                    return 1;
                }

                return this.FinishTriggers(ref next);
            }

            /// <summary>
            /// State is set to 5 before disposal, so if Dispose throws, Close sees a finished
            /// sequence and does not dispose again. State 4 is then recorded and the folded element
            /// results become next; returning 2 makes the base class continue with them, so they
            /// follow the triggers in the output.
            /// </summary>
            private int FinishTriggers(ref IEnumerable<ObjectIndexSearchResult<SymbolContext>> next)
            {
                this.State = 5;
                LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<Tuple<TriggerSymbolNode<SymbolContext>, System.ValueTuple<int, int>>>>(this.@enum);
                this.@enum = null;
                this.State = 4;
                next = this.rdieacc.Result;
                return 2;
            }

            /// <summary>
            /// Disposes the trigger enumerator if enumeration stopped while it was open (states 2
            /// and 3), then marks the sequence finished. An exception from Dispose is kept,
            /// unwrapped if it is a RuntimeWrappedException, and rethrown after the loop. The loop
            /// ends because State is set to 5 before Dispose runs.
            /// </summary>
            public override void Close()
            {
                Exception e = null;
                while (this.State != 5)
                {
                    try
                    {
                        if (this.State == 2 || this.State == 3)
                        {
                            this.State = 5;
                            LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<Tuple<TriggerSymbolNode<SymbolContext>, System.ValueTuple<int, int>>>>(this.@enum);
                        }

                        this.State = 5;
                        this.current = null;
                    }
                    catch (System.Exception ex)
                    {
                        e = (ex is System.Runtime.CompilerServices.RuntimeWrappedException) ? (Exception)((System.Runtime.CompilerServices.RuntimeWrappedException)ex).WrappedException : ex;
                    }
                }

                if (e != null) throw e;
            }

            /// <summary>
            /// True only while the trigger enumerator is open (states 2 and 3), which tells the
            /// base class that Close has something to release.
            /// </summary>
            public override bool CheckClose
            {
                get
                {
                    switch (this.State)
                    {
                        case 0:
                        case 5:
                            return false;
                        case 1:
                            return false;
                        case 2:
                            return true;
                        case 3:
                            return true;
                        case 4:
                            return false;
                        default:
                            return false;
                    }
                }
            }

            public override ObjectIndexSearchResult<SymbolContext> LastGenerated
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.current;
                }
            }

            [DebuggerNonUserCode]
            public override IEnumerator<ObjectIndexSearchResult<SymbolContext>> GetFreshEnumerator()
            {
                // Copies only the captured inputs, so the new enumerator starts at state 0 with no
                // trigger list and no enumerator, and separate enumerations share no progress.
                return new ReportDataItemIndexSequence(this.options, this.findTriggersWithRanges, this.DataItemIdentifier, this.tref, this.rdieacc, this.pacc, this.Positions, null, null, 0, null);
            }
        }

        /// <summary>
        /// Projects a (trigger node, range) pair onto its trigger node. It is stateless, so both
        /// report handlers pass the shared Instance to ListModule.Map.
        /// </summary>
        [Serializable]
        internal sealed class TriggerNodeSelector9
            : FSharpFunc<Tuple<TriggerSymbolNode<SymbolContext>, System.ValueTuple<int, int>>, TriggerSymbolNode<SymbolContext>>
        {
            internal static readonly TriggerNodeSelector9 Instance = new TriggerNodeSelector9();

            [DebuggerNonUserCode]
            internal TriggerNodeSelector9()
            {
            }

            public override TriggerSymbolNode<SymbolContext> Invoke(Tuple<TriggerSymbolNode<SymbolContext>, System.ValueTuple<int, int>> tupledArg)
            {
                return tupledArg.Item1;
            }
        }

        /// <summary>
        /// First stage of the report column handler. Given the column's name, its folded source
        /// expression and its folded properties, it returns an ExpressionIndexClosure that still
        /// needs the positions.
        /// </summary>
        [Serializable]
        internal sealed class ExpressionIndexFactory
            : OptimizedClosures.FSharpFunc<ContainerLevel,
                Identifier,
                Folded<Expression, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>,
                Folded<Property, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>,
                Position,
                FSharpFunc<ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>>
        {
            public Options options;

            [DebuggerNonUserCode]
            internal ExpressionIndexFactory(Options options)
            {
                this.options = options;
            }

            [DebuggerNonUserCode]
            public override FSharpFunc<ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> Invoke(ContainerLevel ctx, Identifier rci, Folded<Expression, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> eacc, Folded<Property, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> pacc, Position _epos)
            {
                return new ExpressionIndexClosure(options, this, ctx, rci, eacc, pacc, _epos);
            }
        }

        [Serializable]
        internal sealed partial class ExpressionIndexClosure
            : FSharpFunc<ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>
        {
            public Options options;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public ExpressionIndexFactory Factory;
            public ContainerLevel ctx;
            /// <summary>
            /// Received as rci from the factory; it names the column node.
            /// </summary>
            public Identifier ColumnName;
            public Folded<Expression, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> eacc;
            public Folded<Property, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> pacc;
            public Position _epos;

            internal ExpressionIndexClosure(Options options, ExpressionIndexFactory factory, ContainerLevel ctx, Identifier columnName, Folded<Expression, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> eacc, Folded<Property, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> pacc, Position _epos)
            {
                this.options = options;
                this.Factory = factory;
                this.ctx = ctx;
                this.ColumnName = columnName;
                this.eacc = eacc;
                this.pacc = pacc;
                this._epos = _epos;
            }

            /// <summary>
            /// The report column (its triggers and source expression) over the span of its positions,
            /// then one nested entry per trigger, then the results of the source expression.
            /// </summary>
            public override IEnumerable<ObjectIndexSearchResult<SymbolContext>> Invoke(ImmutableArray<Position> p)
            {
                // Triggers are collected when the positions are applied, not on each enumeration,
                // so every enumeration of the returned sequence reuses the same trigger list and
                // column node.
                FSharpList<Tuple<TriggerSymbolNode<SymbolContext>, System.ValueTuple<int, int>>> triggersWithRanges = CollectTriggerSpans<SymbolContext>(pacc.Result);
                FSharpList<TriggerSymbolNode<SymbolContext>> triggers = ListModule.Map(TriggerNodeSelector9.Instance, triggersWithRanges);
                // The column's property list is always empty; the node carries the trigger nodes
                // and the expression's Source.
                ReportColumnSymbolNode<SymbolContext> column = new ReportColumnSymbolNode<SymbolContext>(FSharpOption<SymbolContext>.Some(options.Context), ColumnName, FSharpList<PropertySymbolNode<SymbolContext>>.Empty, triggers, eacc.Source);
                IEnumerable<ObjectIndexSearchResult<SymbolContext>> Results()
                {
                    // The range from ConcreteActionChangeMapper.GetPositionRange is computed only
                    // when enumeration reaches this first element, and it is computed again on
                    // each enumeration.
                    yield return ObjectIndexSearchResult<SymbolContext>.NewReportColumnIndex(column, ConcreteActionChangeMapper.GetPositionRange(p));
                    foreach (Tuple<TriggerSymbolNode<SymbolContext>, System.ValueTuple<int, int>> trigger in triggersWithRanges)
                        yield return ObjectIndexSearchResult<SymbolContext>.NewNestedTriggerIndex(trigger.Item1, trigger.Item2);
                    // Expression results come last, after the nested trigger entries, in the same
                    // order used for report data items.
                    foreach (ObjectIndexSearchResult<SymbolContext> result in eacc.Result)
                        yield return result;
                }
                return Results();
            }
        }
    }
}
