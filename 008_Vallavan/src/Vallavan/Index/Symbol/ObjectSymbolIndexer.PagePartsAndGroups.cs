/*
 * Builds the lazy result sequences that the object symbol indexer emits for page parts,
 * user-control references and page groups, as closures and state-machine enumerators on the F#
 * GeneratedSequenceBase. Each sequence first yields one concrete page-control node carrying
 * options.Context. User-control and group sequences then yield one nested-trigger result per
 * trigger span found in the folded property results. Group sequences go on to yield every folded
 * page-control result, then pass the folded page-action results to the base class as the rest of
 * the sequence. The closures only capture inputs and construct these sequences, so no work runs
 * until a sequence is enumerated.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using Vallavan.Folder;
using Vallavan.Syntax;

namespace Vallavan.Index.Symbol;

public static partial class ObjectSymbolIndexer
{
    [Serializable]
    internal sealed class ObjectReferenceSearchSequence : GeneratedSequenceBase<ObjectIndexSearchResult<SymbolContext>>
    {
        public Options options;
        public Identifier pid;
        public ObjectReference poref;
        /// <summary>
        /// 0 before the single node is yielded, 1 after it, 2 once the sequence has ended or been
        /// closed.
        /// </summary>
        public int StepIndex;
        /// <summary>
        /// Last yielded result, exposed through LastGenerated; set back to null when the sequence
        /// ends.
        /// </summary>
        public ObjectIndexSearchResult<SymbolContext> current;

        public ObjectReferenceSearchSequence(Options options, Identifier pid, ObjectReference poref, int stepIndex, ObjectIndexSearchResult<SymbolContext> current)
        {
            this.options = options;
            this.pid = pid;
            this.poref = poref;
            StepIndex = stepIndex;
            this.current = current;
        }

        /// <summary>
        /// Return codes follow GeneratedSequenceBase: 1 means current holds a new item and 0 means
        /// the end. This sequence never returns 2 and never writes next, so it always yields
        /// exactly one PagePartControlSymbolNode with an empty property list.
        /// </summary>
        public override int GenerateNext(ref IEnumerable<ObjectIndexSearchResult<SymbolContext>> next)
        {
            if (StepIndex == 0)
            {
                StepIndex = 1;
                current = ObjectIndexSearchResult<SymbolContext>.NewConcretePageControlIndex(new PagePartControlSymbolNode<SymbolContext>(FSharpOption<SymbolContext>.Some(options.Context), pid, FSharpList<PropertySymbolNode<SymbolContext>>.Empty, poref));
                return 1;
            }
            StepIndex = 2;
            current = null;
            return 0;
        }

        public override void Close()
        {
            StepIndex = 2;
        }

        /// <summary>
        /// No inner enumerator is ever held, so the base class never needs to call Close early.
        /// </summary>
        public override bool CheckClose => false;

        public override ObjectIndexSearchResult<SymbolContext> LastGenerated => current;

        /// <summary>
        /// Restarts at step 0 with the same captured inputs, so every enumeration yields the node
        /// again.
        /// </summary>
        public override IEnumerator<ObjectIndexSearchResult<SymbolContext>> GetFreshEnumerator()
        {
            return new ObjectReferenceSearchSequence(options, pid, poref, 0, null);
        }
    }

    /// <summary>
    /// Four-argument closure for a user-control reference; ctx and the trigger function are not
    /// read, and each call only constructs a TriggerNestedSequence, so pacc.Result is not touched
    /// until that sequence is enumerated.
    /// </summary>
    [Serializable]
    internal sealed class PageControlReferencePropertySearch : OptimizedClosures.FSharpFunc<ContainerLevel, Identifier, ObjectReference, Folded<Property, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>
    {
        public Options options;
        public FSharpTypeFunc findTriggersWithRanges;

        internal PageControlReferencePropertySearch(Options options, FSharpTypeFunc findTriggersWithRanges)
        {
            this.options = options;
            this.findTriggersWithRanges = findTriggersWithRanges;
        }

        public override IEnumerable<ObjectIndexSearchResult<SymbolContext>> Invoke(ContainerLevel ctx, Identifier uid, ObjectReference oref, Folded<Property, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> pacc)
        {
            return new TriggerNestedSequence(options, findTriggersWithRanges, uid, oref, pacc, null, null, 0, null);
        }
    }

    [Serializable]
    internal sealed class TriggerNestedSequence : GeneratedSequenceBase<ObjectIndexSearchResult<SymbolContext>>
    {
        public Options options;
        public FSharpTypeFunc findTriggersWithRanges;
        public Identifier uid;
        public ObjectReference oref;
        public Folded<Property, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> pacc;
        /// <summary>
        /// Filled at step 0 from pacc.Result and cleared when the sequence finishes.
        /// </summary>
        public FSharpList<Tuple<TriggerSymbolNode<SymbolContext>, (int, int)>> triggersWithRanges;
        public IEnumerator<Tuple<TriggerSymbolNode<SymbolContext>, (int, int)>> triggerEnumerator;
        /// <summary>
        /// 0 start, 1 user-control node yielded, 2 trigger enumerator just opened, 3 a trigger
        /// yielded, 4 finished or closed.
        /// </summary>
        public int StepIndex;
        public ObjectIndexSearchResult<SymbolContext> current;

        public TriggerNestedSequence(Options options, FSharpTypeFunc findTriggersWithRanges, Identifier uid, ObjectReference oref, Folded<Property, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> pacc, FSharpList<Tuple<TriggerSymbolNode<SymbolContext>, (int, int)>> triggersWithRanges, IEnumerator<Tuple<TriggerSymbolNode<SymbolContext>, (int, int)>> triggerEnumerator, int stepIndex, ObjectIndexSearchResult<SymbolContext> current)
        {
            this.options = options;
            this.findTriggersWithRanges = findTriggersWithRanges;
            this.uid = uid;
            this.oref = oref;
            this.pacc = pacc;
            this.triggersWithRanges = triggersWithRanges;
            this.triggerEnumerator = triggerEnumerator;
            StepIndex = stepIndex;
            this.current = current;
        }

        public override int GenerateNext(ref IEnumerable<ObjectIndexSearchResult<SymbolContext>> next)
        {
            if (StepIndex == 0)
            {
                // The same span list feeds both the node's trigger list and the nested results
                // that follow, so both come out in the same order.
                triggersWithRanges = CollectTriggerSpans<SymbolContext>(pacc.Result);
                FSharpList<TriggerSymbolNode<SymbolContext>> triggers = ListModule.Map(TriggerNodeSelector3.Instance, triggersWithRanges);
                StepIndex = 1;
                current = ObjectIndexSearchResult<SymbolContext>.NewConcretePageControlIndex(new PageUserControlSymbolNode<SymbolContext>(FSharpOption<SymbolContext>.Some(options.Context), uid, oref, FSharpList<PropertySymbolNode<SymbolContext>>.Empty, triggers));
                return 1;
            }
            // Steps 1 and 3 share the loop body; only step 1 opens the enumerator first, and step
            // 2 lasts only until the MoveNext in the same call.
            if (StepIndex == 1 || StepIndex == 3)
            {
                if (StepIndex == 1)
                {
                    triggerEnumerator = ((IEnumerable<Tuple<TriggerSymbolNode<SymbolContext>, (int, int)>>)triggersWithRanges).GetEnumerator();
                    StepIndex = 2;
                }
                if (triggerEnumerator.MoveNext())
                {
                    Tuple<TriggerSymbolNode<SymbolContext>, (int, int)> item = triggerEnumerator.Current;
                    StepIndex = 3;
                    current = ObjectIndexSearchResult<SymbolContext>.NewNestedTriggerIndex(item.Item1, item.Item2);
                    return 1;
                }
            }
            // Reached once the spans run out. With no spans the sequence yields just the
            // user-control node: step 0 yields it, and step 1 opens the enumerator, finds nothing
            // and ends here.
            if (StepIndex != 4)
            {
                StepIndex = 4;
                triggerEnumerator?.Dispose();
                triggerEnumerator = null;
                triggersWithRanges = null;
            }
            current = null;
            return 0;
        }

        /// <summary>
        /// Only steps 2 and 3 hold an open trigger enumerator. StepIndex is set to 4 first, so a
        /// second Close returns at once and a later GenerateNext returns 0.
        /// </summary>
        public override void Close()
        {
            if (StepIndex == 4)
            {
                return;
            }
            int step = StepIndex;
            StepIndex = 4;
            if (step == 2 || step == 3)
            {
                triggerEnumerator?.Dispose();
            }
            current = null;
        }

        /// <summary>
        /// Asks the base class to call Close while the trigger enumerator is open.
        /// </summary>
        public override bool CheckClose => StepIndex == 2 || StepIndex == 3;

        public override ObjectIndexSearchResult<SymbolContext> LastGenerated => current;

        public override IEnumerator<ObjectIndexSearchResult<SymbolContext>> GetFreshEnumerator()
        {
            return new TriggerNestedSequence(options, findTriggersWithRanges, uid, oref, pacc, null, null, 0, null);
        }
    }

    /// <summary>
    /// Shared projection that drops the range from each span tuple, used to build the user-control
    /// node's trigger list.
    /// </summary>
    [Serializable]
    internal sealed class TriggerNodeSelector3 : FSharpFunc<Tuple<TriggerSymbolNode<SymbolContext>, (int, int)>, TriggerSymbolNode<SymbolContext>>
    {
        internal static readonly TriggerNodeSelector3 Instance = new TriggerNodeSelector3();

        internal TriggerNodeSelector3()
        {
        }

        public override TriggerSymbolNode<SymbolContext> Invoke(Tuple<TriggerSymbolNode<SymbolContext>, (int, int)> tupledArg)
        {
            return tupledArg.Item1;
        }
    }

    /// <summary>
    /// Curried closure for a page group: it takes five arguments and returns a PageActionClosure
    /// that waits for the page-action accumulator before any sequence is built.
    /// </summary>
    [Serializable]
    internal sealed class PageGroupClosure : OptimizedClosures.FSharpFunc<ContainerLevel, PageGroupKind, Identifier, Folded<Property, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>, Folded<PageControl, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>, FSharpFunc<Folded<PageAction, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>>
    {
        public Options options;
        public FSharpTypeFunc findTriggersWithRanges;

        internal PageGroupClosure(Options options, FSharpTypeFunc findTriggersWithRanges)
        {
            this.options = options;
            this.findTriggersWithRanges = findTriggersWithRanges;
        }

        public override FSharpFunc<Folded<PageAction, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> Invoke(ContainerLevel ctx, PageGroupKind kind, Identifier id, Folded<Property, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> pacc, Folded<PageControl, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> pcacc)
        {
            // Passes itself as the parent, along with the same options and trigger function it
            // holds.
            return new PageActionClosure(options, findTriggersWithRanges, this, ctx, kind, id, pacc, pcacc);
        }
    }

    [Serializable]
    internal sealed class PageActionClosure : FSharpFunc<Folded<PageAction, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>
    {
        public Options options;
        public FSharpTypeFunc findTriggersWithRanges;
        /// <summary>
        /// Invoke reads options and the trigger function from this parent; they are the same values
        /// stored in this closure's own fields.
        /// </summary>
        public PageGroupClosure Parent;
        public ContainerLevel ctx;
        public PageGroupKind kind;
        public Identifier GroupId;
        public Folded<Property, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> pacc;
        public Folded<PageControl, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> pcacc;

        internal PageActionClosure(Options options, FSharpTypeFunc findTriggersWithRanges, PageGroupClosure parent, ContainerLevel ctx, PageGroupKind kind, Identifier id, Folded<Property, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> pacc, Folded<PageControl, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> pcacc)
        {
            this.options = options;
            this.findTriggersWithRanges = findTriggersWithRanges;
            Parent = parent;
            this.ctx = ctx;
            this.kind = kind;
            GroupId = id;
            this.pacc = pacc;
            this.pcacc = pcacc;
        }

        /// <summary>
        /// Combines the property, control and action accumulators into one group sequence starting
        /// at step 0.
        /// </summary>
        public override IEnumerable<ObjectIndexSearchResult<SymbolContext>> Invoke(Folded<PageAction, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> paacc)
        {
            return new PageGroupSequence(Parent.options, Parent.findTriggersWithRanges, kind, GroupId, pacc, pcacc, paacc, null, null, null, 0, null);
        }
    }

    [Serializable]
    internal sealed class PageGroupSequence : GeneratedSequenceBase<ObjectIndexSearchResult<SymbolContext>>
    {
        public Options options;
        public FSharpTypeFunc findTriggersWithRanges;
        public PageGroupKind kind;
        public Identifier GroupId;
        public Folded<Property, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> pacc;
        public Folded<PageControl, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> pcacc;
        public Folded<PageAction, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> paacc;
        public FSharpList<Tuple<TriggerSymbolNode<SymbolContext>, (int, int)>> triggersWithRanges;
        public IEnumerator<Tuple<TriggerSymbolNode<SymbolContext>, (int, int)>> triggerEnumerator;
        public IEnumerator<ObjectIndexSearchResult<SymbolContext>> controlEnumerator;
        /// <summary>
        /// 0 start, 1 group node yielded, 2 trigger enumerator opened, 3 trigger yielded, 4 control
        /// enumerator opened, 5 control result yielded, 6 handed off to actions, 7 finished or
        /// closed. Step 4 never outlasts the call that sets it.
        /// </summary>
        public int StepIndex;
        public ObjectIndexSearchResult<SymbolContext> current;

        public PageGroupSequence(Options options, FSharpTypeFunc findTriggersWithRanges, PageGroupKind kind, Identifier id, Folded<Property, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> pacc, Folded<PageControl, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> pcacc, Folded<PageAction, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> paacc, FSharpList<Tuple<TriggerSymbolNode<SymbolContext>, (int, int)>> triggersWithRanges, IEnumerator<Tuple<TriggerSymbolNode<SymbolContext>, (int, int)>> triggerEnumerator, IEnumerator<ObjectIndexSearchResult<SymbolContext>> controlEnumerator, int stepIndex, ObjectIndexSearchResult<SymbolContext> current)
        {
            this.options = options;
            this.findTriggersWithRanges = findTriggersWithRanges;
            this.kind = kind;
            GroupId = id;
            this.pacc = pacc;
            this.pcacc = pcacc;
            this.paacc = paacc;
            this.triggersWithRanges = triggersWithRanges;
            this.triggerEnumerator = triggerEnumerator;
            this.controlEnumerator = controlEnumerator;
            StepIndex = stepIndex;
            this.current = current;
        }

        public override int GenerateNext(ref IEnumerable<ObjectIndexSearchResult<SymbolContext>> next)
        {
            // Later branches test this snapshot, not StepIndex, so one call can move from
            // exhausted triggers through opening controls to the action hand-off.
            int step = StepIndex;
            if (step == 0)
            {
                triggersWithRanges = CollectTriggerSpans<SymbolContext>(pacc.Result);
                FSharpList<TriggerSymbolNode<SymbolContext>> triggers = ListModule.Map(TriggerTupleSelector.Instance, triggersWithRanges);
                StepIndex = 1;
                current = ObjectIndexSearchResult<SymbolContext>.NewConcretePageControlIndex(new PageGroupControlSymbolNode<SymbolContext>(FSharpOption<SymbolContext>.Some(options.Context), kind, GroupId, FSharpList<PropertySymbolNode<SymbolContext>>.Empty, triggers));
                return 1;
            }
            if (step == 1 || step == 3)
            {
                if (step == 1)
                {
                    // Step 2 lasts only until the MoveNext below in the same call.
                    triggerEnumerator = ((IEnumerable<Tuple<TriggerSymbolNode<SymbolContext>, (int, int)>>)triggersWithRanges).GetEnumerator();
                    StepIndex = 2;
                }
                if (triggerEnumerator.MoveNext())
                {
                    Tuple<TriggerSymbolNode<SymbolContext>, (int, int)> item = triggerEnumerator.Current;
                    StepIndex = 3;
                    current = ObjectIndexSearchResult<SymbolContext>.NewNestedTriggerIndex(item.Item1, item.Item2);
                    return 1;
                }
            }
            // True only when resuming after a yielded control; the branch below also sets it after
            // opening the enumerator.
            bool readControls = step == 5;
            if (step >= 1 && step <= 3)
            {
                // Marking the sequence finished before disposing means that if Dispose throws,
                // Close returns early and does not dispose the same enumerator again.
                StepIndex = 7;
                triggerEnumerator?.Dispose();
                triggerEnumerator = null;
                // pcacc.Result is read only after every trigger has been yielded, so control
                // results always follow the nested triggers.
                controlEnumerator = pcacc.Result.GetEnumerator();
                StepIndex = 4;
                readControls = true;
            }
            // Each control result is passed through unchanged. For example, with two control
            // results, step 3 opens the enumerator and yields the first, step 5 yields the second,
            // and the next call finds MoveNext false and falls through.
            if (readControls && controlEnumerator.MoveNext())
            {
                StepIndex = 5;
                current = controlEnumerator.Current;
                return 1;
            }
            // Covers every live step once controls run out, including a trigger phase that ends
            // with no control results.
            if (step >= 1 && step <= 5)
            {
                StepIndex = 7;
                controlEnumerator?.Dispose();
                controlEnumerator = null;
                StepIndex = 6;
                // Returning 2 tells GeneratedSequenceBase to continue with next as the rest of
                // this sequence. One trigger and two controls therefore give: group node, trigger,
                // control, control, then the action results.
                next = paacc.Result;
                return 2;
            }
            // Runs only if GenerateNext is called again after the hand-off; it releases the span
            // list and ends.
            if (step == 6)
            {
                triggersWithRanges = null;
                StepIndex = 7;
            }
            current = null;
            return 0;
        }

        /// <summary>
        /// Disposes whichever enumerator the current step holds open. Setting 7 first makes repeat
        /// calls and later GenerateNext calls return at once.
        /// </summary>
        public override void Close()
        {
            if (StepIndex == 7)
            {
                return;
            }
            int step = StepIndex;
            StepIndex = 7;
            if (step == 2 || step == 3)
            {
                triggerEnumerator?.Dispose();
            }
            else if (step == 4 || step == 5)
            {
                controlEnumerator?.Dispose();
            }
            current = null;
        }

        /// <summary>
        /// Steps 2 to 5 hold an open trigger or control enumerator, so the base class must call
        /// Close while in them.
        /// </summary>
        public override bool CheckClose => StepIndex >= 2 && StepIndex <= 5;

        public override ObjectIndexSearchResult<SymbolContext> LastGenerated => current;

        public override IEnumerator<ObjectIndexSearchResult<SymbolContext>> GetFreshEnumerator()
        {
            // Restarts at step 0 with no enumerators, so each enumeration reads pacc.Result,
            // pcacc.Result and paacc.Result again.
            return new PageGroupSequence(options, findTriggersWithRanges, kind, GroupId, pacc, pcacc, paacc, null, null, null, 0, null);
        }
    }

    /// <summary>
    /// Same projection as TriggerNodeSelector3, used by PageGroupSequence to build the group node's
    /// trigger list.
    /// </summary>
    [Serializable]
    internal sealed class TriggerTupleSelector : FSharpFunc<Tuple<TriggerSymbolNode<SymbolContext>, (int, int)>, TriggerSymbolNode<SymbolContext>>
    {
        internal static readonly TriggerTupleSelector Instance = new TriggerTupleSelector();

        internal TriggerTupleSelector()
        {
        }

        public override TriggerSymbolNode<SymbolContext> Invoke(Tuple<TriggerSymbolNode<SymbolContext>, (int, int)> tupledArg)
        {
            return tupledArg.Item1;
        }
    }

    [Serializable]
    internal sealed partial class PageControlAreaSearch : OptimizedClosures.FSharpFunc<ContainerLevel, Identifier, Folded<PageControl, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>, Folded<Property, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>, ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>
    {
        public Options options;

        internal PageControlAreaSearch(Options options)
        {
            this.options = options;
        }

        /// <summary>
        /// Forwards every argument, plus the captured options, straight to findPageControls; no
        /// sequence is built in this class.
        /// </summary>
        public override IEnumerable<ObjectIndexSearchResult<SymbolContext>> Invoke(ContainerLevel ctx, Identifier aid, Folded<PageControl, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> pcacc, Folded<Property, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> pacc, ImmutableArray<Position> p) =>
            findPageControls(options, ctx, aid, pcacc, pacc, p);
    }
}
