/*
 * Builds lazy sequences of search results for page controls (field, chart part and system part),
 * plus the function objects that create them and a factory for object-reference searches. When
 * enumerated, each sequence turns `pacc.Result` into a list of (trigger node, range) pairs with
 * CollectTriggerSpans. It first yields one concrete page-control result whose node holds all of
 * those triggers and an empty property list. It then yields one nested-trigger result per pair, in
 * list order. The factories only create a sequence at step 0, the selector singletons drop the
 * range from each pair, and all progress lives in each sequence's stepIndex, enum and current
 * fields.
 */
using global::System.Collections.Generic;
using global::System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using Vallavan.Folder;
using Vallavan.Syntax;
namespace Vallavan.Index.Symbol;

public static partial class ObjectSymbolIndexer
{
    /// <summary>
    /// A state machine over FSharp.Core's GeneratedSequenceBase: stepIndex 0 means not started, 1
    /// means the control result has been yielded, 3 means a trigger has just been yielded and 4
    /// means finished. For two triggers A at (3,5) and B at (7,9) it yields the field control
    /// holding [A; B], then NestedTriggerIndex(A, (3,5)), then NestedTriggerIndex(B, (7,9)), and
    /// then reports the end. So n triggers give n + 1 results.
    /// </summary>
    internal sealed class FieldSearchSequence : GeneratedSequenceBase<ObjectIndexSearchResult<SymbolContext>>
    {
        /// <summary>
        /// Only options.Context is read; it is wrapped in Some and becomes the context of the
        /// control node.
        /// </summary>
        public ObjectSymbolIndexer.Options options;
        public FSharpTypeFunc findTriggersWithRanges;
        public Identifier fieldId;
        /// <summary>
        /// Read only in step 0, through Result; it is kept so that GetFreshEnumerator can start
        /// again from the same input.
        /// </summary>
        public Folded<Property, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> pacc;
        /// <summary>
        /// Set in step 0 and enumerated from step 1 on; Finish drops the reference once enumeration
        /// ends.
        /// </summary>
        public FSharpList<global::System.Tuple<TriggerSymbolNode<SymbolContext>, global::System.ValueTuple<int, int>>> triggersWithRanges;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public IEnumerator<global::System.Tuple<TriggerSymbolNode<SymbolContext>, global::System.ValueTuple<int, int>>> @enum;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public int stepIndex;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public ObjectIndexSearchResult<SymbolContext> current;

        public FieldSearchSequence(ObjectSymbolIndexer.Options options, FSharpTypeFunc findTriggersWithRanges, Identifier fieldId,
            Folded<Property, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> pacc,
            FSharpList<global::System.Tuple<TriggerSymbolNode<SymbolContext>, global::System.ValueTuple<int, int>>> triggersWithRanges,
            IEnumerator<global::System.Tuple<TriggerSymbolNode<SymbolContext>, global::System.ValueTuple<int, int>>> @enum,
            int stepIndex, ObjectIndexSearchResult<SymbolContext> current)
        {
            this.options = options;
            this.findTriggersWithRanges = findTriggersWithRanges;
            this.fieldId = fieldId;
            this.pacc = pacc;
            this.triggersWithRanges = triggersWithRanges;
            this.@enum = @enum;
            this.stepIndex = stepIndex;
            this.current = current;
        }

        /// <summary>
        /// Returns 1 after placing a new result in current and 0 when the sequence is over. The
        /// `next` argument is not assigned on any path, so results come only through current.
        /// </summary>
        public override int GenerateNext(ref IEnumerable<ObjectIndexSearchResult<SymbolContext>> next)
        {
            switch (stepIndex)
            {
                // Step 1 runs on the second call, so the pairs are enumerated only after the
                // caller has taken the control result.
                case 1:
                    IEnumerable<global::System.Tuple<TriggerSymbolNode<SymbolContext>, global::System.ValueTuple<int, int>>> spans = triggersWithRanges;
                    @enum = spans.GetEnumerator();
                    stepIndex = 2;
                    return NextTrigger();
                // Step 2 is set just before NextTrigger, which replaces it with 3 or 4; it can
                // remain 2 only if MoveNext threw, and then the sequence is closed out.
                case 2:
                    return Finish();
                case 3:
                    return NextTrigger();
                // Step 4 is terminal: every later call clears current and reports the end again.
                case 4:
                    current = null;
                    return 0;
                // The default case covers step 0. The spans are computed here, not in the
                // constructor, so each enumeration recomputes them from pacc.Result instead of
                // sharing a list.
                default:
                    triggersWithRanges = ObjectSymbolIndexer.CollectTriggerSpans<SymbolContext>(pacc.Result);
                    // The control node receives only the trigger nodes; the ranges stay in
                    // triggersWithRanges for the nested results that follow.
                    FSharpList<TriggerSymbolNode<SymbolContext>> triggers =
                        ListModule.Map(ObjectSymbolIndexer.TriggerNodeSelector2.Instance, triggersWithRanges);
                    stepIndex = 1;
                    // The control result always comes before any trigger result. If
                    // CollectTriggerSpans returns an empty list, this is the only result: the next
                    // call goes through step 1 and NextTrigger straight to Finish.
                    current = ObjectIndexSearchResult<SymbolContext>.NewConcretePageControlIndex(
                        new FieldControlSymbolNode<SymbolContext>(FSharpOption<SymbolContext>.Some(options.Context), fieldId,
                            FSharpList<PropertySymbolNode<SymbolContext>>.Empty, triggers));
                    return 1;
            }
        }

        /// <summary>
        /// Advances the shared enumerator. Each pair becomes a nested-trigger result that carries
        /// the trigger and its (int, int) range unchanged, and exhaustion goes to Finish so that
        /// the end is handled in one place.
        /// </summary>
        private int NextTrigger()
        {
            if (@enum.MoveNext())
            {
                global::System.Tuple<TriggerSymbolNode<SymbolContext>, global::System.ValueTuple<int, int>> entry = @enum.Current;
                stepIndex = 3;
                current = ObjectIndexSearchResult<SymbolContext>.NewNestedTriggerIndex(entry.Item1, entry.Item2);
                return 1;
            }
            return Finish();
        }

        /// <summary>
        /// Sets step 4 before disposing, so the machine is terminal even if Dispose throws. It then
        /// clears the enumerator, the list and current. It is reached both from normal exhaustion
        /// and from step 2.
        /// </summary>
        private int Finish()
        {
            stepIndex = 4;
            LanguagePrimitives.IntrinsicFunctions.Dispose(@enum);
            @enum = null;
            triggersWithRanges = null;
            current = null;
            return 0;
        }

        /// <summary>
        /// Used when enumeration stops early. Steps above 1 may hold an open enumerator, which is
        /// disposed; steps 0 and 1 have none, so only current is cleared. Because stepIndex becomes
        /// 4 before Dispose, the loop makes a single pass even if Dispose throws, and that
        /// exception is rethrown after the loop.
        /// </summary>
        public override void Close()
        {
            global::System.Exception error = null;
            while (stepIndex != 4)
            {
                try
                {
                    if (stepIndex > 1)
                    {
                        stepIndex = 4;
                        LanguagePrimitives.IntrinsicFunctions.Dispose(@enum);
                    }
                    stepIndex = 4;
                    current = null;
                }
                catch (global::System.Exception e)
                {
                    error = e;
                }
            }
            if (error != null)
            {
                throw error;
            }
        }

        /// <summary>
        /// True for steps 2 and 3, the only steps in which enum can be open; steps 0, 1 and 4 need
        /// no cleanup.
        /// </summary>
        public override bool CheckClose => stepIndex != 0 && stepIndex != 1 && stepIndex != 4;

        [DebuggerNonUserCode]
        public override ObjectIndexSearchResult<SymbolContext> LastGenerated => current;

        /// <summary>
        /// Each new enumerator starts at step 0 with no list, enumerator or current. It shares only
        /// options, findTriggersWithRanges, fieldId and pacc, so parallel enumerations do not
        /// disturb each other's state.
        /// </summary>
        [DebuggerNonUserCode]
        public override IEnumerator<ObjectIndexSearchResult<SymbolContext>> GetFreshEnumerator()
        {
            return new ObjectSymbolIndexer.FieldSearchSequence(options, findTriggersWithRanges, fieldId, pacc, null, null, 0, null);
        }
    }

    /// <summary>
    /// Maps each (trigger, range) pair to its trigger for the ListModule.Map call in
    /// FieldSearchSequence's step 0; the range is discarded.
    /// </summary>
    internal sealed class TriggerNodeSelector2 : FSharpFunc<global::System.Tuple<TriggerSymbolNode<SymbolContext>, global::System.ValueTuple<int, int>>, TriggerSymbolNode<SymbolContext>>
    {
        [DebuggerNonUserCode]
        internal TriggerNodeSelector2()
        {
        }
        public override TriggerSymbolNode<SymbolContext> Invoke(
            global::System.Tuple<TriggerSymbolNode<SymbolContext>, global::System.ValueTuple<int, int>> tupledArg)
        {
            return tupledArg.Item1;
        }

        /// <summary>
        /// One shared instance is passed to every Map call, so no new function object is allocated
        /// for each sequence.
        /// </summary>
        internal static readonly TriggerNodeSelector2 Instance = new TriggerNodeSelector2();
    }

    /// <summary>
    /// A four-argument function object that starts a ChartSearchSequence. It captures options and
    /// findTriggersWithRanges once and receives the per-call values on Invoke.
    /// </summary>
    internal sealed class ChartSearchFactory : OptimizedClosures.FSharpFunc<ContainerLevel, Identifier, Identifier, Folded<Property, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>
    {
        public ObjectSymbolIndexer.Options options;
        public FSharpTypeFunc findTriggersWithRanges;
        [DebuggerNonUserCode]
        internal ChartSearchFactory(ObjectSymbolIndexer.Options options, FSharpTypeFunc findTriggersWithRanges)
        {
            this.options = options;
            this.findTriggersWithRanges = findTriggersWithRanges;
        }

        /// <summary>
        /// The ctx and _typ arguments are not read; pid becomes the chart part node's identifier.
        /// Only an unstarted sequence is returned, so pacc.Result is read no earlier than the first
        /// MoveNext.
        /// </summary>
        public override IEnumerable<ObjectIndexSearchResult<SymbolContext>> Invoke(ContainerLevel ctx, Identifier pid,
            Identifier _typ, Folded<Property, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> pacc)
        {
            return new ObjectSymbolIndexer.ChartSearchSequence(options, findTriggersWithRanges, pid, pacc, null, null, 0, null);
        }
    }

    /// <summary>
    /// Follows the same step protocol as FieldSearchSequence, but its control result wraps a
    /// ChartPartControlSymbolNode identified by pid.
    /// </summary>
    internal sealed class ChartSearchSequence : GeneratedSequenceBase<ObjectIndexSearchResult<SymbolContext>>
    {
        public ObjectSymbolIndexer.Options options;
        public FSharpTypeFunc findTriggersWithRanges;
        /// <summary>
        /// Identifier of the chart part node built in step 0.
        /// </summary>
        public Identifier pid;
        public Folded<Property, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> pacc;
        public FSharpList<global::System.Tuple<TriggerSymbolNode<SymbolContext>, global::System.ValueTuple<int, int>>> triggersWithRanges;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public IEnumerator<global::System.Tuple<TriggerSymbolNode<SymbolContext>, global::System.ValueTuple<int, int>>> @enum;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public int stepIndex;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public ObjectIndexSearchResult<SymbolContext> current;

        public ChartSearchSequence(ObjectSymbolIndexer.Options options, FSharpTypeFunc findTriggersWithRanges, Identifier pid,
            Folded<Property, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> pacc,
            FSharpList<global::System.Tuple<TriggerSymbolNode<SymbolContext>, global::System.ValueTuple<int, int>>> triggersWithRanges,
            IEnumerator<global::System.Tuple<TriggerSymbolNode<SymbolContext>, global::System.ValueTuple<int, int>>> @enum,
            int stepIndex, ObjectIndexSearchResult<SymbolContext> current)
        {
            this.options = options;
            this.findTriggersWithRanges = findTriggersWithRanges;
            this.pid = pid;
            this.pacc = pacc;
            this.triggersWithRanges = triggersWithRanges;
            this.@enum = @enum;
            this.stepIndex = stepIndex;
            this.current = current;
        }

        /// <summary>
        /// Step 0 builds and yields the chart control, step 1 opens the pair enumerator, step 3
        /// yields the following triggers and step 4 repeats the end.
        /// </summary>
        public override int GenerateNext(ref IEnumerable<ObjectIndexSearchResult<SymbolContext>> next)
        {
            switch (stepIndex)
            {
                case 1:
                    IEnumerable<global::System.Tuple<TriggerSymbolNode<SymbolContext>, global::System.ValueTuple<int, int>>> spans = triggersWithRanges;
                    @enum = spans.GetEnumerator();
                    stepIndex = 2;
                    return NextTrigger();
                case 2:
                    return Finish();
                case 3:
                    return NextTrigger();
                case 4:
                    current = null;
                    return 0;
                default:
                    // The spans are recomputed for each fresh enumeration from the same pacc.
                    triggersWithRanges = ObjectSymbolIndexer.CollectTriggerSpans<SymbolContext>(pacc.Result);
                    FSharpList<TriggerSymbolNode<SymbolContext>> triggers =
                        ListModule.Map(ObjectSymbolIndexer.TriggerNodeExtractor.Instance, triggersWithRanges);
                    stepIndex = 1;
                    // The chart part control also gets an empty property list; only its trigger
                    // list varies.
                    current = ObjectIndexSearchResult<SymbolContext>.NewConcretePageControlIndex(
                        new ChartPartControlSymbolNode<SymbolContext>(FSharpOption<SymbolContext>.Some(options.Context), pid,
                            FSharpList<PropertySymbolNode<SymbolContext>>.Empty, triggers));
                    return 1;
            }
        }

        /// <summary>
        /// Yields one nested-trigger result per pair with the range unchanged, or ends through
        /// Finish.
        /// </summary>
        private int NextTrigger()
        {
            if (@enum.MoveNext())
            {
                global::System.Tuple<TriggerSymbolNode<SymbolContext>, global::System.ValueTuple<int, int>> entry = @enum.Current;
                stepIndex = 3;
                current = ObjectIndexSearchResult<SymbolContext>.NewNestedTriggerIndex(entry.Item1, entry.Item2);
                return 1;
            }
            return Finish();
        }

        /// <summary>
        /// Sets the terminal step before disposing, so an exception from Dispose cannot leave the
        /// sequence running.
        /// </summary>
        private int Finish()
        {
            stepIndex = 4;
            LanguagePrimitives.IntrinsicFunctions.Dispose(@enum);
            @enum = null;
            triggersWithRanges = null;
            current = null;
            return 0;
        }

        /// <summary>
        /// Disposes the enumerator only past step 1, and rethrows a captured Dispose error after
        /// the single pass.
        /// </summary>
        public override void Close()
        {
            global::System.Exception error = null;
            while (stepIndex != 4)
            {
                try
                {
                    if (stepIndex > 1)
                    {
                        stepIndex = 4;
                        LanguagePrimitives.IntrinsicFunctions.Dispose(@enum);
                    }
                    stepIndex = 4;
                    current = null;
                }
                catch (global::System.Exception e)
                {
                    error = e;
                }
            }
            if (error != null)
            {
                throw error;
            }
        }

        /// <summary>
        /// True only for steps 2 and 3, while the enumerator may be open.
        /// </summary>
        public override bool CheckClose => stepIndex != 0 && stepIndex != 1 && stepIndex != 4;

        [DebuggerNonUserCode]
        public override ObjectIndexSearchResult<SymbolContext> LastGenerated => current;

        [DebuggerNonUserCode]
        public override IEnumerator<ObjectIndexSearchResult<SymbolContext>> GetFreshEnumerator()
        {
            // A fresh copy at step 0 with only the captured inputs, so enumerations are
            // independent.
            return new ObjectSymbolIndexer.ChartSearchSequence(options, findTriggersWithRanges, pid, pacc, null, null, 0, null);
        }
    }

    /// <summary>
    /// Drops the range from each pair for ChartSearchSequence's Map call.
    /// </summary>
    internal sealed class TriggerNodeExtractor : FSharpFunc<global::System.Tuple<TriggerSymbolNode<SymbolContext>, global::System.ValueTuple<int, int>>, TriggerSymbolNode<SymbolContext>>
    {
        [DebuggerNonUserCode]
        internal TriggerNodeExtractor()
        {
        }
        public override TriggerSymbolNode<SymbolContext> Invoke(
            global::System.Tuple<TriggerSymbolNode<SymbolContext>, global::System.ValueTuple<int, int>> tupledArg)
        {
            return tupledArg.Item1;
        }

        internal static readonly TriggerNodeExtractor Instance = new TriggerNodeExtractor();
    }

    /// <summary>
    /// A four-argument function object that starts a SystemPartSearchSequence; ctx and _typ are
    /// ignored and pid identifies the system part node.
    /// </summary>
    internal sealed class PageControlPropertyPairSearch : OptimizedClosures.FSharpFunc<ContainerLevel, Identifier, Identifier, Folded<Property, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>
    {
        public ObjectSymbolIndexer.Options options;
        public FSharpTypeFunc findTriggersWithRanges;
        [DebuggerNonUserCode]
        internal PageControlPropertyPairSearch(ObjectSymbolIndexer.Options options, FSharpTypeFunc findTriggersWithRanges)
        {
            this.options = options;
            this.findTriggersWithRanges = findTriggersWithRanges;
        }

        public override IEnumerable<ObjectIndexSearchResult<SymbolContext>> Invoke(ContainerLevel ctx, Identifier pid,
            Identifier _typ, Folded<Property, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> pacc)
        {
            // Only constructs the sequence; all work is deferred until it is enumerated.
            return new ObjectSymbolIndexer.SystemPartSearchSequence(options, findTriggersWithRanges, pid, pacc, null, null, 0, null);
        }
    }

    /// <summary>
    /// Uses the same steps as the other two sequences, with a SystemPartControlSymbolNode as the
    /// control result.
    /// </summary>
    internal sealed class SystemPartSearchSequence : GeneratedSequenceBase<ObjectIndexSearchResult<SymbolContext>>
    {
        public ObjectSymbolIndexer.Options options;
        public FSharpTypeFunc findTriggersWithRanges;
        public Identifier pid;
        public Folded<Property, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> pacc;
        public FSharpList<global::System.Tuple<TriggerSymbolNode<SymbolContext>, global::System.ValueTuple<int, int>>> triggersWithRanges;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public IEnumerator<global::System.Tuple<TriggerSymbolNode<SymbolContext>, global::System.ValueTuple<int, int>>> @enum;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public int stepIndex;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public ObjectIndexSearchResult<SymbolContext> current;

        public SystemPartSearchSequence(ObjectSymbolIndexer.Options options, FSharpTypeFunc findTriggersWithRanges, Identifier pid,
            Folded<Property, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> pacc,
            FSharpList<global::System.Tuple<TriggerSymbolNode<SymbolContext>, global::System.ValueTuple<int, int>>> triggersWithRanges,
            IEnumerator<global::System.Tuple<TriggerSymbolNode<SymbolContext>, global::System.ValueTuple<int, int>>> @enum,
            int stepIndex, ObjectIndexSearchResult<SymbolContext> current)
        {
            this.options = options;
            this.findTriggersWithRanges = findTriggersWithRanges;
            this.pid = pid;
            this.pacc = pacc;
            this.triggersWithRanges = triggersWithRanges;
            this.@enum = @enum;
            this.stepIndex = stepIndex;
            this.current = current;
        }

        public override int GenerateNext(ref IEnumerable<ObjectIndexSearchResult<SymbolContext>> next)
        {
            switch (stepIndex)
            {
                case 1:
                    IEnumerable<global::System.Tuple<TriggerSymbolNode<SymbolContext>, global::System.ValueTuple<int, int>>> spans = triggersWithRanges;
                    @enum = spans.GetEnumerator();
                    stepIndex = 2;
                    return NextTrigger();
                case 2:
                    return Finish();
                case 3:
                    return NextTrigger();
                case 4:
                    current = null;
                    return 0;
                default:
                    // The pairs are computed at the first call; an empty list yields just the
                    // control result.
                    triggersWithRanges = ObjectSymbolIndexer.CollectTriggerSpans<SymbolContext>(pacc.Result);
                    FSharpList<TriggerSymbolNode<SymbolContext>> triggers =
                        ListModule.Map(ObjectSymbolIndexer.TriggerNodeResolver.Instance, triggersWithRanges);
                    stepIndex = 1;
                    // The control result comes first and carries every trigger, with an empty
                    // property list.
                    current = ObjectIndexSearchResult<SymbolContext>.NewConcretePageControlIndex(
                        new SystemPartControlSymbolNode<SymbolContext>(FSharpOption<SymbolContext>.Some(options.Context), pid,
                            FSharpList<PropertySymbolNode<SymbolContext>>.Empty, triggers));
                    return 1;
            }
        }

        /// <summary>
        /// Each remaining pair is yielded as a nested trigger with its range, and exhaustion leads
        /// to Finish.
        /// </summary>
        private int NextTrigger()
        {
            if (@enum.MoveNext())
            {
                global::System.Tuple<TriggerSymbolNode<SymbolContext>, global::System.ValueTuple<int, int>> entry = @enum.Current;
                stepIndex = 3;
                current = ObjectIndexSearchResult<SymbolContext>.NewNestedTriggerIndex(entry.Item1, entry.Item2);
                return 1;
            }
            return Finish();
        }

        /// <summary>
        /// Step 4 is set before Dispose; the list and current are then cleared.
        /// </summary>
        private int Finish()
        {
            stepIndex = 4;
            LanguagePrimitives.IntrinsicFunctions.Dispose(@enum);
            @enum = null;
            triggersWithRanges = null;
            current = null;
            return 0;
        }

        /// <summary>
        /// Runs once past step 1 to dispose the enumerator, and rethrows any Dispose error
        /// afterwards.
        /// </summary>
        public override void Close()
        {
            global::System.Exception error = null;
            while (stepIndex != 4)
            {
                try
                {
                    if (stepIndex > 1)
                    {
                        stepIndex = 4;
                        LanguagePrimitives.IntrinsicFunctions.Dispose(@enum);
                    }
                    stepIndex = 4;
                    current = null;
                }
                catch (global::System.Exception e)
                {
                    error = e;
                }
            }
            if (error != null)
            {
                throw error;
            }
        }

        /// <summary>
        /// Cleanup is needed only in steps 2 and 3.
        /// </summary>
        public override bool CheckClose => stepIndex != 0 && stepIndex != 1 && stepIndex != 4;

        [DebuggerNonUserCode]
        public override ObjectIndexSearchResult<SymbolContext> LastGenerated => current;

        [DebuggerNonUserCode]
        public override IEnumerator<ObjectIndexSearchResult<SymbolContext>> GetFreshEnumerator()
        {
            // Restarts from step 0 with the same pid and pacc.
            return new ObjectSymbolIndexer.SystemPartSearchSequence(options, findTriggersWithRanges, pid, pacc, null, null, 0, null);
        }
    }

    /// <summary>
    /// Drops the range from each pair for SystemPartSearchSequence's Map call.
    /// </summary>
    internal sealed class TriggerNodeResolver : FSharpFunc<global::System.Tuple<TriggerSymbolNode<SymbolContext>, global::System.ValueTuple<int, int>>, TriggerSymbolNode<SymbolContext>>
    {
        [DebuggerNonUserCode]
        internal TriggerNodeResolver()
        {
        }
        public override TriggerSymbolNode<SymbolContext> Invoke(
            global::System.Tuple<TriggerSymbolNode<SymbolContext>, global::System.ValueTuple<int, int>> tupledArg)
        {
            return tupledArg.Item1;
        }

        /// <summary>
        /// A shared singleton, reused on each Map call.
        /// </summary>
        internal static readonly TriggerNodeResolver Instance = new TriggerNodeResolver();
    }

    /// <summary>
    /// Captures options once; on each Invoke it starts an ObjectReferenceSearchSequence for the
    /// given identifier and object reference.
    /// </summary>
    internal sealed class ObjectReferenceSearchFactory : OptimizedClosures.FSharpFunc<ContainerLevel, Identifier, ObjectReference, Folded<Property, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>
    {
        public ObjectSymbolIndexer.Options options;
        [DebuggerNonUserCode]
        internal ObjectReferenceSearchFactory(ObjectSymbolIndexer.Options options)
        {
            this.options = options;
        }

        public override IEnumerable<ObjectIndexSearchResult<SymbolContext>> Invoke(ContainerLevel ctx, Identifier pid,
            ObjectReference poref, Folded<Property, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> pacc)
        {
            // ctx and pacc are not passed on; the new sequence receives options, pid and poref,
            // starts at step 0 and has no current result.
            return new ObjectSymbolIndexer.ObjectReferenceSearchSequence(options, pid, poref, 0, null);
        }
    }
}
