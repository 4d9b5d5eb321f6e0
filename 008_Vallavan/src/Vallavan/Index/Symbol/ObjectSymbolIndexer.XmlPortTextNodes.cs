/*
 * Builds lazy result sequences for XML port text elements, field elements and text attributes in
 * the symbol index. Each sequence class is a state machine on FSharp.Core's GeneratedSequenceBase.
 * Its first step reads the folded property results, collects trigger/span pairs from them, and
 * yields one node entry that lists the trigger nodes. Later steps yield one nested trigger entry
 * per pair, then either stop or hand on folded child and expression results as a tail. The factory
 * closures build fresh sequences in state 0, so no work runs until enumeration starts, and the two
 * selector singletons strip spans from the pairs.
 */
using System.Collections;
using System.Collections.Generic;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using Vallavan.Folder;
using FSharp.Control;
using Vallavan.Syntax;
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Vallavan.Index.Symbol;

public static partial class ObjectSymbolIndexer
{
    internal sealed partial class ElementTriggerSequence : GeneratedSequenceBase<global::Vallavan.Index.Symbol.ObjectIndexSearchResult<SymbolContext>>
    {
        /// <summary>
        /// Supplies the Context that is wrapped in Some on the head node.
        /// </summary>
        public global::Vallavan.Index.Symbol.ObjectSymbolIndexer.Options options;
        public FSharpTypeFunc findTriggersWithRanges;
        public global::Vallavan.Syntax.Identifier name;
        /// <summary>
        /// Folded results of the child XML port nodes; its Result becomes the tail once all trigger
        /// entries are out.
        /// </summary>
        public Folded<global::Vallavan.Syntax.XmlPortNode, IEnumerable<global::Vallavan.Index.Symbol.ObjectIndexSearchResult<SymbolContext>>> nacc;
        /// <summary>
        /// Folded property results; its Result is the only input to CollectTriggerSpans and is read
        /// on the first step, not at construction.
        /// </summary>
        public Folded<global::Vallavan.Syntax.Property, IEnumerable<global::Vallavan.Index.Symbol.ObjectIndexSearchResult<SymbolContext>>> pacc;
        /// <summary>
        /// The (trigger node, span) pairs, built at state 0, walked from state 1 and cleared in
        /// state 4.
        /// </summary>
        public FSharpList<global::System.Tuple<global::Vallavan.Index.Symbol.TriggerSymbolNode<SymbolContext>, global::System.ValueTuple<int, int>>> triggersWithRanges;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public IEnumerator<global::System.Tuple<global::Vallavan.Index.Symbol.TriggerSymbolNode<SymbolContext>, global::System.ValueTuple<int, int>>> @enum;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public int StateIndex;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public global::Vallavan.Index.Symbol.ObjectIndexSearchResult<SymbolContext> current;

        /// <summary>
        /// Takes every piece of state so that GetFreshEnumerator can start a copy at pc 0 with no
        /// list, no enumerator and no current value.
        /// </summary>
        public ElementTriggerSequence(global::Vallavan.Index.Symbol.ObjectSymbolIndexer.Options options, FSharpTypeFunc findTriggersWithRanges, global::Vallavan.Syntax.Identifier name, Folded<global::Vallavan.Syntax.XmlPortNode, IEnumerable<global::Vallavan.Index.Symbol.ObjectIndexSearchResult<SymbolContext>>> nacc, Folded<global::Vallavan.Syntax.Property, IEnumerable<global::Vallavan.Index.Symbol.ObjectIndexSearchResult<SymbolContext>>> pacc, FSharpList<global::System.Tuple<global::Vallavan.Index.Symbol.TriggerSymbolNode<SymbolContext>, global::System.ValueTuple<int, int>>> triggersWithRanges, IEnumerator<global::System.Tuple<global::Vallavan.Index.Symbol.TriggerSymbolNode<SymbolContext>, global::System.ValueTuple<int, int>>> @enum, int pc, global::Vallavan.Index.Symbol.ObjectIndexSearchResult<SymbolContext> current)
        {
            this.options = options;
            this.findTriggersWithRanges = findTriggersWithRanges;
            this.name = name;
            this.nacc = nacc;
            this.pacc = pacc;
            this.triggersWithRanges = triggersWithRanges;
            this.@enum = @enum;
            StateIndex = pc;
            this.current = current;
        }

        /// <summary>
        /// Returns 1 with a value in current, 2 with a tail sequence in next, or 0 when done. With
        /// two triggers the calls give: head (state 1), first trigger (3), second trigger (3), then
        /// MoveNext fails and the call returns 2 with nacc.Result. The following call ends the
        /// sequence from state 4.
        /// </summary>
        public override int GenerateNext(ref IEnumerable<global::Vallavan.Index.Symbol.ObjectIndexSearchResult<SymbolContext>> next)
        {
            // False only when the call starts in state 2; MoveNext is then skipped and control
            // goes straight to disposal and the tail.
            bool advance = StateIndex != 2;
            switch (StateIndex)
            {
            case 1:
                // The enumerator is opened on the second call, after the head entry, so a consumer
                // that takes only the head never opens it.
                @enum = ((IEnumerable<global::System.Tuple<global::Vallavan.Index.Symbol.TriggerSymbolNode<SymbolContext>, global::System.ValueTuple<int, int>>>)triggersWithRanges).GetEnumerator();
                StateIndex = 2;
                break;
            case 2:
            case 3:
                break;
            // The tail was already returned, so this call drops the list and finishes.
            case 4:
                triggersWithRanges = null;
                StateIndex = 5;
                current = null;
                return 0;
            case 5:
                current = null;
                return 0;
            default:
            {
                IEnumerable<global::Vallavan.Index.Symbol.ObjectIndexSearchResult<SymbolContext>> result = pacc.Result;
                // Runs once per enumeration. A fresh enumerator repeats this, so pacc.Result is
                // read and collected again.
                triggersWithRanges = CollectTriggerSpans<SymbolContext>(result);
                // Keeps only the nodes for the head entry; the spans stay in triggersWithRanges
                // for the nested entries.
                FSharpList<global::Vallavan.Index.Symbol.TriggerSymbolNode<SymbolContext>> list = ListModule.Map(global::Vallavan.Index.Symbol.ObjectSymbolIndexer.TriggerNodeSelector12.SharedInstance, triggersWithRanges);
                StateIndex = 1;
                // The head node gets the context, an empty property list, the trigger nodes, the
                // name and an empty child list.
                current = global::Vallavan.Index.Symbol.ObjectIndexSearchResult<SymbolContext>.NewAbstractXmlPortNodeIndex(new global::Vallavan.Index.Symbol.XmlPortTextElementSymbolNode<SymbolContext>(FSharpOption<SymbolContext>.Some(options.Context), FSharpList<global::Vallavan.Index.Symbol.PropertySymbolNode<SymbolContext>>.Empty, list, name, FSharpList<global::Vallavan.Index.Symbol.IAbstractXmlPortSymbolNode<SymbolContext>>.Empty));
                return 1;
            }
            }

            // Each pair becomes a NestedTriggerIndex of node and span. Setting state 3 makes the
            // next call keep walking the same enumerator.
            if (advance && ((global::System.Collections.IEnumerator)@enum).MoveNext())
            {
                global::System.Tuple<global::Vallavan.Index.Symbol.TriggerSymbolNode<SymbolContext>, global::System.ValueTuple<int, int>> trigger = @enum.Current;
                StateIndex = 3;
                current = global::Vallavan.Index.Symbol.ObjectIndexSearchResult<SymbolContext>.NewNestedTriggerIndex(trigger.Item1, trigger.Item2);
                return 1;
            }

            // State 5 is set before Dispose, so if Dispose throws, Close sees a finished instance
            // and does not dispose again.
            StateIndex = 5;
            Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.Dispose<global::System.Collections.Generic.IEnumerator<global::System.Tuple<global::Vallavan.Index.Symbol.TriggerSymbolNode<SymbolContext>, global::System.ValueTuple<int, int>>>>(@enum);
            @enum = null;
            // State 4 makes the next call finish at once, after the consumer has taken the child
            // results given in next.
            StateIndex = 4;
            next = nacc.Result;
            return 2;
        }

        /// <summary>
        /// Runs one pass of the loop in practice, because state 5 is set before Dispose. A thrown
        /// exception is caught, unwrapped from RuntimeWrappedException, and rethrown after the
        /// loop.
        /// </summary>
        public override void Close()
        {
            Exception ex = null;
            while (StateIndex != 5)
            {
                try
                {
                    // Only states 2 and 3 hold an open enumerator; earlier states have nothing to
                    // release.
                    if (StateIndex == 2 || StateIndex == 3)
                    {
                        StateIndex = 5;
                        Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.Dispose<global::System.Collections.Generic.IEnumerator<global::System.Tuple<global::Vallavan.Index.Symbol.TriggerSymbolNode<SymbolContext>, global::System.ValueTuple<int, int>>>>(@enum);
                    }

                    StateIndex = 5;
                    current = null;
                }
                catch (global::System.Exception ex2)
                {
                    ex = ((ex2 is global::System.Runtime.CompilerServices.RuntimeWrappedException ex4) ? ((global::System.Exception)ex4.WrappedException) : ex2);
                }
            }

            if (ex != null)
            {
                throw ex;
            }
        }

        /// <summary>
        /// True only while the trigger enumerator may be open, which is when Close has real work to
        /// do.
        /// </summary>
        public override bool CheckClose => StateIndex switch
        {
            2 => true,
            3 => true,
            _ => false,
        };

        [DebuggerNonUserCode]
        public override global::Vallavan.Index.Symbol.ObjectIndexSearchResult<SymbolContext> LastGenerated => current;

        [DebuggerNonUserCode]
        public override IEnumerator<global::Vallavan.Index.Symbol.ObjectIndexSearchResult<SymbolContext>> GetFreshEnumerator()
        {
            // Restarts from state 0 with the same captured inputs, so each enumeration re-reads
            // pacc.Result and rebuilds the trigger list.
            return new global::Vallavan.Index.Symbol.ObjectSymbolIndexer.ElementTriggerSequence(options, findTriggersWithRanges, name, nacc, pacc, default(FSharpList<global::System.Tuple<global::Vallavan.Index.Symbol.TriggerSymbolNode<SymbolContext>, global::System.ValueTuple<int, int>>>), default(IEnumerator<global::System.Tuple<global::Vallavan.Index.Symbol.TriggerSymbolNode<SymbolContext>, global::System.ValueTuple<int, int>>>), 0, default(global::Vallavan.Index.Symbol.ObjectIndexSearchResult<SymbolContext>));
        }
    }

    /// <summary>
    /// Takes the node out of a (node, span) pair for ListModule.Map. It holds no state, so
    /// SharedInstance is reused for every call.
    /// </summary>
    [Serializable]
    internal sealed class TriggerNodeSelector12 : FSharpFunc<global::System.Tuple<global::Vallavan.Index.Symbol.TriggerSymbolNode<SymbolContext>, global::System.ValueTuple<int, int>>, global::Vallavan.Index.Symbol.TriggerSymbolNode<SymbolContext>>
    {
        [DebuggerNonUserCode]
        internal TriggerNodeSelector12()
        {
        }

        public override global::Vallavan.Index.Symbol.TriggerSymbolNode<SymbolContext> Invoke(global::System.Tuple<global::Vallavan.Index.Symbol.TriggerSymbolNode<SymbolContext>, global::System.ValueTuple<int, int>> tupledArg)
        {
            return tupledArg.Item1;
        }

        internal static readonly global::Vallavan.Index.Symbol.ObjectSymbolIndexer.TriggerNodeSelector12 SharedInstance = new global::Vallavan.Index.Symbol.ObjectSymbolIndexer.TriggerNodeSelector12();
    }

    /// <summary>
    /// A three-argument closure over options. Each Invoke returns a new AttributeSearchSequence in
    /// state 0 for the given name and property results.
    /// </summary>
    [Serializable]
    internal sealed class AttributeSearchFactory : OptimizedClosures.FSharpFunc<ContainerLevel, global::Vallavan.Syntax.Identifier, Folded<global::Vallavan.Syntax.Property, IEnumerable<global::Vallavan.Index.Symbol.ObjectIndexSearchResult<SymbolContext>>>, IEnumerable<global::Vallavan.Index.Symbol.ObjectIndexSearchResult<SymbolContext>>>
    {
        public global::Vallavan.Index.Symbol.ObjectSymbolIndexer.Options options;

        public FSharpTypeFunc findTriggersWithRanges;

        [DebuggerNonUserCode]
        internal AttributeSearchFactory(global::Vallavan.Index.Symbol.ObjectSymbolIndexer.Options options, FSharpTypeFunc findTriggersWithRanges)
        {
            this.options = options;
            this.findTriggersWithRanges = findTriggersWithRanges;
        }

        public override IEnumerable<global::Vallavan.Index.Symbol.ObjectIndexSearchResult<SymbolContext>> Invoke(ContainerLevel ctx, global::Vallavan.Syntax.Identifier name, Folded<global::Vallavan.Syntax.Property, IEnumerable<global::Vallavan.Index.Symbol.ObjectIndexSearchResult<SymbolContext>>> pacc)
        {
            // Nothing is evaluated here; pacc.Result is first read when the returned sequence is
            // enumerated.
            return new global::Vallavan.Index.Symbol.ObjectSymbolIndexer.AttributeSearchSequence(options, findTriggersWithRanges, name, pacc, default(FSharpList<global::System.Tuple<global::Vallavan.Index.Symbol.TriggerSymbolNode<SymbolContext>, global::System.ValueTuple<int, int>>>), default(IEnumerator<global::System.Tuple<global::Vallavan.Index.Symbol.TriggerSymbolNode<SymbolContext>, global::System.ValueTuple<int, int>>>), 0, default(global::Vallavan.Index.Symbol.ObjectIndexSearchResult<SymbolContext>));
        }
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed partial class PositionSearchSequence : GeneratedSequenceBase<global::Vallavan.Index.Symbol.ObjectIndexSearchResult<SymbolContext>>
    {
        public global::Vallavan.Index.Symbol.ObjectSymbolIndexer.Options options;

        public FSharpTypeFunc findTriggersWithRanges;

        public global::Vallavan.Syntax.Identifier name;

        /// <summary>
        /// Folded expression results. Source goes into the head node, and Result comes first in the
        /// tail.
        /// </summary>
        public Folded<global::Vallavan.Syntax.Expression, IEnumerable<global::Vallavan.Index.Symbol.ObjectIndexSearchResult<SymbolContext>>> eacc;

        /// <summary>
        /// Folded child node results, appended after the expression results in the tail.
        /// </summary>
        public Folded<global::Vallavan.Syntax.XmlPortNode, IEnumerable<global::Vallavan.Index.Symbol.ObjectIndexSearchResult<SymbolContext>>> nacc;

        /// <summary>
        /// Folded property results, read on the first step to collect trigger/span pairs.
        /// </summary>
        public Folded<global::Vallavan.Syntax.Property, IEnumerable<global::Vallavan.Index.Symbol.ObjectIndexSearchResult<SymbolContext>>> pacc;

        /// <summary>
        /// The position passed to PositionSearch.Invoke, stored in the head node.
        /// </summary>
        public global::Vallavan.Syntax.Position Location;

        /// <summary>
        /// Built at state 0, walked from state 1 and cleared in state 4.
        /// </summary>
        public FSharpList<global::System.Tuple<global::Vallavan.Index.Symbol.TriggerSymbolNode<SymbolContext>, global::System.ValueTuple<int, int>>> triggersWithRanges;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public IEnumerator<global::System.Tuple<global::Vallavan.Index.Symbol.TriggerSymbolNode<SymbolContext>, global::System.ValueTuple<int, int>>> @enum;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public int StateCounter;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public global::Vallavan.Index.Symbol.ObjectIndexSearchResult<SymbolContext> current;

        /// <summary>
        /// The parameter p is stored as Location; GetFreshEnumerator passes Location back in.
        /// </summary>
        public PositionSearchSequence(global::Vallavan.Index.Symbol.ObjectSymbolIndexer.Options options, FSharpTypeFunc findTriggersWithRanges, global::Vallavan.Syntax.Identifier name, Folded<global::Vallavan.Syntax.Expression, IEnumerable<global::Vallavan.Index.Symbol.ObjectIndexSearchResult<SymbolContext>>> eacc, Folded<global::Vallavan.Syntax.XmlPortNode, IEnumerable<global::Vallavan.Index.Symbol.ObjectIndexSearchResult<SymbolContext>>> nacc, Folded<global::Vallavan.Syntax.Property, IEnumerable<global::Vallavan.Index.Symbol.ObjectIndexSearchResult<SymbolContext>>> pacc, global::Vallavan.Syntax.Position p, FSharpList<global::System.Tuple<global::Vallavan.Index.Symbol.TriggerSymbolNode<SymbolContext>, global::System.ValueTuple<int, int>>> triggersWithRanges, IEnumerator<global::System.Tuple<global::Vallavan.Index.Symbol.TriggerSymbolNode<SymbolContext>, global::System.ValueTuple<int, int>>> @enum, int pc, global::Vallavan.Index.Symbol.ObjectIndexSearchResult<SymbolContext> current)
        {
            this.options = options;
            this.findTriggersWithRanges = findTriggersWithRanges;
            this.name = name;
            this.eacc = eacc;
            this.nacc = nacc;
            this.pacc = pacc;
            Location = p;
            this.triggersWithRanges = triggersWithRanges;
            this.@enum = @enum;
            StateCounter = pc;
            this.current = current;
        }

        /// <summary>
        /// The field element's entry first (its triggers, source expression and position), then one
        /// nested entry per trigger, then the results of the source expression and of the child nodes
        /// (states: 0 start, 1 head out, 2/3 reading triggers, 4 tail handed on, 5 finished).
        /// </summary>
        public override int GenerateNext(ref IEnumerable<global::Vallavan.Index.Symbol.ObjectIndexSearchResult<SymbolContext>> next)
        {
            // False only when the call starts in state 2; MoveNext is then skipped and the call
            // moves to disposal and the tail.
            bool advance = StateCounter != 2;
            switch (StateCounter)
            {
            case 1:
                // Opened on the second call, after the head entry has been yielded.
                @enum = ((IEnumerable<global::System.Tuple<global::Vallavan.Index.Symbol.TriggerSymbolNode<SymbolContext>, global::System.ValueTuple<int, int>>>)triggersWithRanges).GetEnumerator();
                StateCounter = 2;
                break;
            case 2:
            case 3:
                break;
            // The tail has been handed on; drop the list and stop.
            case 4:
                triggersWithRanges = null;
                StateCounter = 5;
                current = null;
                return 0;
            case 5:
                current = null;
                return 0;
            default:
            {
                // Read here, on the first step of each enumeration, not when the sequence is
                // built.
                triggersWithRanges = CollectTriggerSpans<SymbolContext>(pacc.Result);
                // Strips the spans so the head node holds only trigger nodes.
                FSharpList<global::Vallavan.Index.Symbol.TriggerSymbolNode<SymbolContext>> list = ListModule.Map(global::Vallavan.Index.Symbol.ObjectSymbolIndexer.TriggerNodeSelector12.SharedInstance, triggersWithRanges);
                StateCounter = 1;
                // Unlike the text element node, this head node also carries the expression source
                // and the position.
                current = global::Vallavan.Index.Symbol.ObjectIndexSearchResult<SymbolContext>.NewAbstractXmlPortNodeIndex(new global::Vallavan.Index.Symbol.XmlPortFieldElementSymbolNode<SymbolContext>(FSharpOption<SymbolContext>.Some(options.Context), FSharpList<global::Vallavan.Index.Symbol.PropertySymbolNode<SymbolContext>>.Empty, list, name, eacc.Source, Location, FSharpList<global::Vallavan.Index.Symbol.IAbstractXmlPortSymbolNode<SymbolContext>>.Empty));
                return 1;
            }
            }

            // Yields one NestedTriggerIndex per pair; state 3 keeps the walk going on the next
            // call.
            if (advance && ((global::System.Collections.IEnumerator)@enum).MoveNext())
            {
                global::System.Tuple<global::Vallavan.Index.Symbol.TriggerSymbolNode<SymbolContext>, global::System.ValueTuple<int, int>> trigger = @enum.Current;
                StateCounter = 3;
                current = global::Vallavan.Index.Symbol.ObjectIndexSearchResult<SymbolContext>.NewNestedTriggerIndex(trigger.Item1, trigger.Item2);
                return 1;
            }

            // State 5 is set before disposal; the null-conditional call copes with an enumerator
            // that was never opened.
            StateCounter = 5;
            @enum?.Dispose();
            @enum = null;
            StateCounter = 4;
            // Expression results come before child node results. Append is lazy, so neither Result
            // is enumerated here.
            next = SeqModule.Append(eacc.Result, nacc.Result);
            return 2;
        }

        /// <summary>
        /// Disposes the enumerator only in states 2 and 3. If Dispose throws, the exception
        /// propagates before state 5 and the null current are set.
        /// </summary>
        public override void Close()
        {
            if (StateCounter == 2 || StateCounter == 3)
                @enum?.Dispose();
            StateCounter = 5;
            current = null;
        }

        /// <summary>
        /// True only while the trigger enumerator may be open.
        /// </summary>
        public override bool CheckClose => StateCounter == 2 || StateCounter == 3;

        [DebuggerNonUserCode]
        public override global::Vallavan.Index.Symbol.ObjectIndexSearchResult<SymbolContext> LastGenerated => current;

        [DebuggerNonUserCode]
        public override IEnumerator<global::Vallavan.Index.Symbol.ObjectIndexSearchResult<SymbolContext>> GetFreshEnumerator() =>
            new global::Vallavan.Index.Symbol.ObjectSymbolIndexer.PositionSearchSequence(options, findTriggersWithRanges, name, eacc, nacc, pacc, Location, default(FSharpList<global::System.Tuple<global::Vallavan.Index.Symbol.TriggerSymbolNode<SymbolContext>, global::System.ValueTuple<int, int>>>), default(IEnumerator<global::System.Tuple<global::Vallavan.Index.Symbol.TriggerSymbolNode<SymbolContext>, global::System.ValueTuple<int, int>>>), 0, null);
    }

    /// <summary>
    /// The same projection as TriggerNodeSelector12, used by AttributeSearchSequence; its
    /// SharedInstance is reused.
    /// </summary>
    [Serializable]
    internal sealed class TriggerNodeExtractor2 : FSharpFunc<global::System.Tuple<global::Vallavan.Index.Symbol.TriggerSymbolNode<SymbolContext>, global::System.ValueTuple<int, int>>, global::Vallavan.Index.Symbol.TriggerSymbolNode<SymbolContext>>
    {
        [DebuggerNonUserCode]
        internal TriggerNodeExtractor2()
        {
        }

        public override global::Vallavan.Index.Symbol.TriggerSymbolNode<SymbolContext> Invoke(global::System.Tuple<global::Vallavan.Index.Symbol.TriggerSymbolNode<SymbolContext>, global::System.ValueTuple<int, int>> tupledArg)
        {
            return tupledArg.Item1;
        }

        internal static readonly global::Vallavan.Index.Symbol.ObjectSymbolIndexer.TriggerNodeExtractor2 SharedInstance = new global::Vallavan.Index.Symbol.ObjectSymbolIndexer.TriggerNodeExtractor2();
    }

    /// <summary>
    /// Yields a text attribute node and then one nested entry per trigger, with no tail. States: 0
    /// start, 1 head yielded, 2 enumerator opened, 3 trigger yielded, 4 finished.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class AttributeSearchSequence : GeneratedSequenceBase<global::Vallavan.Index.Symbol.ObjectIndexSearchResult<SymbolContext>>
    {
        public global::Vallavan.Index.Symbol.ObjectSymbolIndexer.Options options;

        public FSharpTypeFunc findTriggersWithRanges;

        public global::Vallavan.Syntax.Identifier name;

        public Folded<global::Vallavan.Syntax.Property, IEnumerable<global::Vallavan.Index.Symbol.ObjectIndexSearchResult<SymbolContext>>> pacc;

        /// <summary>
        /// Built at state 0 and cleared when the trigger walk ends.
        /// </summary>
        public FSharpList<global::System.Tuple<global::Vallavan.Index.Symbol.TriggerSymbolNode<SymbolContext>, global::System.ValueTuple<int, int>>> triggersWithRanges;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public IEnumerator<global::System.Tuple<global::Vallavan.Index.Symbol.TriggerSymbolNode<SymbolContext>, global::System.ValueTuple<int, int>>> @enum;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public int StateIndex;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public global::Vallavan.Index.Symbol.ObjectIndexSearchResult<SymbolContext> current;

        public AttributeSearchSequence(global::Vallavan.Index.Symbol.ObjectSymbolIndexer.Options options, FSharpTypeFunc findTriggersWithRanges, global::Vallavan.Syntax.Identifier name, Folded<global::Vallavan.Syntax.Property, IEnumerable<global::Vallavan.Index.Symbol.ObjectIndexSearchResult<SymbolContext>>> pacc, FSharpList<global::System.Tuple<global::Vallavan.Index.Symbol.TriggerSymbolNode<SymbolContext>, global::System.ValueTuple<int, int>>> triggersWithRanges, IEnumerator<global::System.Tuple<global::Vallavan.Index.Symbol.TriggerSymbolNode<SymbolContext>, global::System.ValueTuple<int, int>>> @enum, int pc, global::Vallavan.Index.Symbol.ObjectIndexSearchResult<SymbolContext> current)
        {
            this.options = options;
            this.findTriggersWithRanges = findTriggersWithRanges;
            this.name = name;
            this.pacc = pacc;
            this.triggersWithRanges = triggersWithRanges;
            this.@enum = @enum;
            StateIndex = pc;
            this.current = current;
        }

        public override int GenerateNext(ref IEnumerable<global::Vallavan.Index.Symbol.ObjectIndexSearchResult<SymbolContext>> next)
        {
            // False only when the call starts in state 2, which skips MoveNext and ends the
            // sequence.
            bool advance = StateIndex != 2;
            switch (StateIndex)
            {
            case 1:
                // Opened on the second call, after the head entry.
                @enum = ((IEnumerable<global::System.Tuple<global::Vallavan.Index.Symbol.TriggerSymbolNode<SymbolContext>, global::System.ValueTuple<int, int>>>)triggersWithRanges).GetEnumerator();
                StateIndex = 2;
                break;
            case 2:
            case 3:
                break;
            // Already finished; every later call returns 0.
            case 4:
                current = null;
                return 0;
            default:
            {
                IEnumerable<global::Vallavan.Index.Symbol.ObjectIndexSearchResult<SymbolContext>> result = pacc.Result;
                // The property results are read on the first step of each enumeration.
                triggersWithRanges = CollectTriggerSpans<SymbolContext>(result);
                FSharpList<global::Vallavan.Index.Symbol.TriggerSymbolNode<SymbolContext>> list = ListModule.Map(global::Vallavan.Index.Symbol.ObjectSymbolIndexer.TriggerNodeExtractor2.SharedInstance, triggersWithRanges);
                StateIndex = 1;
                // An attribute node holds only context, an empty property list, the trigger nodes
                // and the name, with no child list.
                current = global::Vallavan.Index.Symbol.ObjectIndexSearchResult<SymbolContext>.NewAbstractXmlPortNodeIndex(new global::Vallavan.Index.Symbol.XmlPortTextAttributeSymbolNode<SymbolContext>(FSharpOption<SymbolContext>.Some(options.Context), FSharpList<global::Vallavan.Index.Symbol.PropertySymbolNode<SymbolContext>>.Empty, list, name));
                return 1;
            }
            }

            if (advance && ((global::System.Collections.IEnumerator)@enum).MoveNext())
            {
                global::System.Tuple<global::Vallavan.Index.Symbol.TriggerSymbolNode<SymbolContext>, global::System.ValueTuple<int, int>> trigger = @enum.Current;
                StateIndex = 3;
                // Each pair gives a NestedTriggerIndex of node and span.
                current = global::Vallavan.Index.Symbol.ObjectIndexSearchResult<SymbolContext>.NewNestedTriggerIndex(trigger.Item1, trigger.Item2);
                return 1;
            }

            // No tail is handed on: after the last trigger the enumerator is disposed and 0 is
            // returned. With no triggers the whole sequence is just the head entry.
            StateIndex = 4;
            Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.Dispose<global::System.Collections.Generic.IEnumerator<global::System.Tuple<global::Vallavan.Index.Symbol.TriggerSymbolNode<SymbolContext>, global::System.ValueTuple<int, int>>>>(@enum);
            @enum = null;
            triggersWithRanges = null;
            StateIndex = 4;
            current = null;
            return 0;
        }

        /// <summary>
        /// Runs one pass in practice because state 4 is set before Dispose. Exceptions are caught,
        /// unwrapped from RuntimeWrappedException, and rethrown after the loop.
        /// </summary>
        public override void Close()
        {
            Exception ex = null;
            while (StateIndex != 4)
            {
                try
                {
                    // States 0 and 1 have no enumerator yet, so only states 2 and 3 dispose.
                    if (StateIndex != 0 && StateIndex != 1)
                    {
                        StateIndex = 4;
                        Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.Dispose<global::System.Collections.Generic.IEnumerator<global::System.Tuple<global::Vallavan.Index.Symbol.TriggerSymbolNode<SymbolContext>, global::System.ValueTuple<int, int>>>>(@enum);
                    }

                    StateIndex = 4;
                    current = null;
                }
                catch (global::System.Exception ex2)
                {
                    ex = ((ex2 is global::System.Runtime.CompilerServices.RuntimeWrappedException ex4) ? ((global::System.Exception)ex4.WrappedException) : ex2);
                }
            }

            if (ex != null)
            {
                throw ex;
            }
        }

        /// <summary>
        /// True only for states 2 and 3, the states in which the enumerator is open.
        /// </summary>
        public override bool CheckClose => StateIndex switch
        {
            0 => false,
            4 => false,
            1 => false,
            _ => true,
        };

        [DebuggerNonUserCode]
        public override global::Vallavan.Index.Symbol.ObjectIndexSearchResult<SymbolContext> LastGenerated => current;

        [DebuggerNonUserCode]
        public override IEnumerator<global::Vallavan.Index.Symbol.ObjectIndexSearchResult<SymbolContext>> GetFreshEnumerator()
        {
            // Restarts at state 0 with the same name and property results.
            return new global::Vallavan.Index.Symbol.ObjectSymbolIndexer.AttributeSearchSequence(options, findTriggersWithRanges, name, pacc, default(FSharpList<global::System.Tuple<global::Vallavan.Index.Symbol.TriggerSymbolNode<SymbolContext>, global::System.ValueTuple<int, int>>>), default(IEnumerator<global::System.Tuple<global::Vallavan.Index.Symbol.TriggerSymbolNode<SymbolContext>, global::System.ValueTuple<int, int>>>), 0, default(global::Vallavan.Index.Symbol.ObjectIndexSearchResult<SymbolContext>));
        }
    }

    /// <summary>
    /// A five-argument closure over options. Invoke returns a PositionSearch still waiting for a
    /// Position, so building the field element sequence takes two steps.
    /// </summary>
    [Serializable]
    internal sealed class PositionSearchFactory : OptimizedClosures.FSharpFunc<ContainerLevel, global::Vallavan.Syntax.Identifier, Folded<global::Vallavan.Syntax.Expression, IEnumerable<global::Vallavan.Index.Symbol.ObjectIndexSearchResult<SymbolContext>>>, Folded<global::Vallavan.Syntax.XmlPortNode, IEnumerable<global::Vallavan.Index.Symbol.ObjectIndexSearchResult<SymbolContext>>>, Folded<global::Vallavan.Syntax.Property, IEnumerable<global::Vallavan.Index.Symbol.ObjectIndexSearchResult<SymbolContext>>>, FSharpFunc<Position, IEnumerable<global::Vallavan.Index.Symbol.ObjectIndexSearchResult<SymbolContext>>>>
    {
        public global::Vallavan.Index.Symbol.ObjectSymbolIndexer.Options options;

        public FSharpTypeFunc findTriggersWithRanges;

        [DebuggerNonUserCode]
        internal PositionSearchFactory(global::Vallavan.Index.Symbol.ObjectSymbolIndexer.Options options, FSharpTypeFunc findTriggersWithRanges)
        {
            this.options = options;
            this.findTriggersWithRanges = findTriggersWithRanges;
        }

        [DebuggerNonUserCode]
        public override FSharpFunc<Position, IEnumerable<global::Vallavan.Index.Symbol.ObjectIndexSearchResult<SymbolContext>>> Invoke(ContainerLevel ctx, global::Vallavan.Syntax.Identifier name, Folded<global::Vallavan.Syntax.Expression, IEnumerable<global::Vallavan.Index.Symbol.ObjectIndexSearchResult<SymbolContext>>> eacc, Folded<global::Vallavan.Syntax.XmlPortNode, IEnumerable<global::Vallavan.Index.Symbol.ObjectIndexSearchResult<SymbolContext>>> nacc, Folded<global::Vallavan.Syntax.Property, IEnumerable<global::Vallavan.Index.Symbol.ObjectIndexSearchResult<SymbolContext>>> pacc)
        {
            // Passes itself so that the returned function reads options and findTriggersWithRanges
            // through this factory.
            return new global::Vallavan.Index.Symbol.ObjectSymbolIndexer.PositionSearch(options, findTriggersWithRanges, this, ctx, name, eacc, nacc, pacc);
        }
    }

    /// <summary>
    /// Holds the context, name and three folded results until a Position arrives.
    /// </summary>
    [Serializable]
    internal sealed class PositionSearch : FSharpFunc<Position, IEnumerable<global::Vallavan.Index.Symbol.ObjectIndexSearchResult<SymbolContext>>>
    {
        public global::Vallavan.Index.Symbol.ObjectSymbolIndexer.Options options;

        public FSharpTypeFunc findTriggersWithRanges;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public global::Vallavan.Index.Symbol.ObjectSymbolIndexer.PositionSearchFactory FactoryRef;

        public ContainerLevel ctx;

        public global::Vallavan.Syntax.Identifier name;

        public Folded<global::Vallavan.Syntax.Expression, IEnumerable<global::Vallavan.Index.Symbol.ObjectIndexSearchResult<SymbolContext>>> eacc;

        public Folded<global::Vallavan.Syntax.XmlPortNode, IEnumerable<global::Vallavan.Index.Symbol.ObjectIndexSearchResult<SymbolContext>>> nacc;

        public Folded<global::Vallavan.Syntax.Property, IEnumerable<global::Vallavan.Index.Symbol.ObjectIndexSearchResult<SymbolContext>>> pacc;

        [DebuggerNonUserCode]
        internal PositionSearch(global::Vallavan.Index.Symbol.ObjectSymbolIndexer.Options options, FSharpTypeFunc findTriggersWithRanges, global::Vallavan.Index.Symbol.ObjectSymbolIndexer.PositionSearchFactory factory, ContainerLevel ctx, global::Vallavan.Syntax.Identifier name, Folded<global::Vallavan.Syntax.Expression, IEnumerable<global::Vallavan.Index.Symbol.ObjectIndexSearchResult<SymbolContext>>> eacc, Folded<global::Vallavan.Syntax.XmlPortNode, IEnumerable<global::Vallavan.Index.Symbol.ObjectIndexSearchResult<SymbolContext>>> nacc, Folded<global::Vallavan.Syntax.Property, IEnumerable<global::Vallavan.Index.Symbol.ObjectIndexSearchResult<SymbolContext>>> pacc)
        {
            this.options = options;
            this.findTriggersWithRanges = findTriggersWithRanges;
            FactoryRef = factory;
            this.ctx = ctx;
            this.name = name;
            this.eacc = eacc;
            this.nacc = nacc;
            this.pacc = pacc;
        }

        public override IEnumerable<global::Vallavan.Index.Symbol.ObjectIndexSearchResult<SymbolContext>> Invoke(Position p)
        {
            // The inputs are copied to locals before the sequence is built. Each call returns a
            // new sequence in state 0 that uses p as its Location.
            global::Vallavan.Index.Symbol.ObjectSymbolIndexer.PositionSearchFactory factory = FactoryRef;
            global::Vallavan.Syntax.Identifier identifier = name;
            Folded<global::Vallavan.Syntax.Expression, IEnumerable<global::Vallavan.Index.Symbol.ObjectIndexSearchResult<SymbolContext>>> folded = eacc;
            Folded<global::Vallavan.Syntax.XmlPortNode, IEnumerable<global::Vallavan.Index.Symbol.ObjectIndexSearchResult<SymbolContext>>> folded2 = nacc;
            Folded<global::Vallavan.Syntax.Property, IEnumerable<global::Vallavan.Index.Symbol.ObjectIndexSearchResult<SymbolContext>>> folded3 = pacc;
            return new global::Vallavan.Index.Symbol.ObjectSymbolIndexer.PositionSearchSequence(factory.options, factory.findTriggersWithRanges, identifier, folded, folded2, folded3, p, default(FSharpList<global::System.Tuple<global::Vallavan.Index.Symbol.TriggerSymbolNode<SymbolContext>, global::System.ValueTuple<int, int>>>), default(IEnumerator<global::System.Tuple<global::Vallavan.Index.Symbol.TriggerSymbolNode<SymbolContext>, global::System.ValueTuple<int, int>>>), 0, default(global::Vallavan.Index.Symbol.ObjectIndexSearchResult<SymbolContext>));
        }
    }
}
