/*
 * Builds symbol index entries for a declaration by turning field groups, modified fields, enum
 * values and label controls into ObjectIndexSearchResult values, each tagged with the
 * SymbolContext from Options. Each search class is a function object that the container fold
 * invokes with the container level, the identifier, the already folded child results and the
 * declaration's positions. A declaration range runs from the first position's start to the last
 * position's stop, and an empty or inverted span throws. Field and label searches return lazy
 * sequences that yield the declaration entry first and then one nested entry per trigger found in
 * the folded property results. Those sequences are resumable state machines: state 0 yields the
 * declaration, 1 opens the trigger enumerator, 3 resumes it, and 4 marks the sequence finished and
 * its enumerator disposed.
 */
using System;
using System.Collections.Generic;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;
using static Vallavan.Index.Symbol.ObjectSymbolIndexer;
namespace Vallavan.Index.Symbol
{
    public static partial class ObjectSymbolIndexer
    {
        /// <summary>
        /// Index a field group declaration by its range
        /// </summary>
        internal sealed partial class FieldGroupPositionSearch : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Index.Symbol.ObjectIndexSearchResult<global::Vallavan.Index.Symbol.SymbolContext>>>
        {
            /// <summary>
            /// Turns the positions of a field group into exactly one FieldGroupIndex entry, or
            /// throws. Only the first and last positions matter: for StartIndex values 10, 20 and
            /// StopIndex values 15, 42, the range is (10, 42) and the middle positions are ignored.
            /// The node takes its context from the parent's options and carries this.id, with empty
            /// identifier and property lists.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<global::Vallavan.Index.Symbol.ObjectIndexSearchResult<global::Vallavan.Index.Symbol.SymbolContext>> Invoke(global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p)
            {
                global::System.ValueTuple<global::System.Int32, global::System.Int32> declarationRange;
                global::Microsoft.FSharp.Core.FSharpValueOption<global::System.ValueTuple<global::System.Int32, global::System.Int32>> range;
                // With no positions there is no span, so the option stays empty and the check
                // after this branch throws "Unexpected empty positions".
                if (p.Length == 0)
                {
                    range = global::Microsoft.FSharp.Core.FSharpValueOption<global::System.ValueTuple<global::System.Int32, global::System.Int32>>.ValueNone;
                }
                else
                {
                    global::System.Int32 start = p[0].StartIndex;
                    global::System.Int32 stop = p[p.Length - 1].StopIndex;
                    // A span must have positive length: a start of 42 with a stop of 42 fails here
                    // with "Invalid positions: start 42 must be less than stop 42". The numbers
                    // are formatted with the invariant culture, so the message text does not
                    // depend on the machine's locale.
                    if (start >= stop)
                    {
                        throw new global::System.Exception("Invalid positions: start " + start.ToString((global::System.String)null!, global::System.Globalization.CultureInfo.InvariantCulture) + " must be less than stop " + stop.ToString((global::System.String)null!, global::System.Globalization.CultureInfo.InvariantCulture));
                    }
                    range = global::Microsoft.FSharp.Core.FSharpValueOption<global::System.ValueTuple<global::System.Int32, global::System.Int32>>.NewValueSome(new global::System.ValueTuple<global::System.Int32, global::System.Int32>(start, stop));
                }
                // Tag 1 is the ValueSome case. Reaching the return therefore requires a non-empty,
                // strictly increasing span.
                if (range.Tag != 1)
                {
                    throw new global::System.Exception("Unexpected empty positions");
                }
                declarationRange = range.Item;
                // The result is a single-element sequence, so the fold can concatenate it with the
                // results of sibling declarations.
                return global::Microsoft.FSharp.Collections.SeqModule.Singleton<global::Vallavan.Index.Symbol.ObjectIndexSearchResult<global::Vallavan.Index.Symbol.SymbolContext>>(global::Vallavan.Index.Symbol.ObjectIndexSearchResult<global::Vallavan.Index.Symbol.SymbolContext>.NewFieldGroupIndex((new global::Vallavan.Index.Symbol.FieldGroupSymbolNode<global::Vallavan.Index.Symbol.SymbolContext>(global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Index.Symbol.SymbolContext>.Some(this.Parent.options.Context), this.id, global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.Identifier>.Empty, global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Index.Symbol.PropertySymbolNode<global::Vallavan.Index.Symbol.SymbolContext>>.Empty)), declarationRange));
            }
        }

        /// <summary>
        /// Fold over a contained field declaration
        /// </summary>
        [global::System.Serializable]
        internal sealed class ModifyFieldSearch : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Index.ContainerLevel, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Identifier, global::System.Collections.Generic.IEnumerable<global::Vallavan.Index.Symbol.ObjectIndexSearchResult<global::Vallavan.Index.Symbol.SymbolContext>>>, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::System.Collections.Generic.IEnumerable<global::Vallavan.Index.Symbol.ObjectIndexSearchResult<global::Vallavan.Index.Symbol.SymbolContext>>>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Index.Symbol.ObjectIndexSearchResult<global::Vallavan.Index.Symbol.SymbolContext>>>
        {
            /// <summary>
            /// Supplies the SymbolContext stamped on every entry this search produces.
            /// </summary>
            public global::Vallavan.Index.Symbol.ObjectSymbolIndexer.Options options;

            /// <summary>
            /// Stored and passed on unchanged; Invoke does not call it.
            /// </summary>
            public global::Microsoft.FSharp.Core.FSharpTypeFunc findTriggersWithRanges;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal ModifyFieldSearch(global::Vallavan.Index.Symbol.ObjectSymbolIndexer.Options options, global::Microsoft.FSharp.Core.FSharpTypeFunc findTriggersWithRanges) : base()
            {
                this.@options = options;
                this.@findTriggersWithRanges = findTriggersWithRanges;
            }

            /// <summary>
            /// Builds the lazy result for a field declaration that modifies an existing field.
            /// Trigger spans are collected from the folded property results before the range is
            /// checked, so an empty or inverted position list still throws after that work has run.
            /// The returned sequence yields the ModifyFieldIndex entry first and then one
            /// NestedTriggerIndex per collected trigger.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<global::Vallavan.Index.Symbol.ObjectIndexSearchResult<global::Vallavan.Index.Symbol.SymbolContext>> Invoke(global::Vallavan.Index.ContainerLevel ctx, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Identifier, global::System.Collections.Generic.IEnumerable<global::Vallavan.Index.Symbol.ObjectIndexSearchResult<global::Vallavan.Index.Symbol.SymbolContext>>> idacc, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::System.Collections.Generic.IEnumerable<global::Vallavan.Index.Symbol.ObjectIndexSearchResult<global::Vallavan.Index.Symbol.SymbolContext>>> pacc, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p)
            {
                global::System.ValueTuple<global::System.Int32, global::System.Int32> declarationRange;
                global::Microsoft.FSharp.Core.FSharpValueOption<global::System.ValueTuple<global::System.Int32, global::System.Int32>> range;
                // The property fold has already produced its index results, and triggers are read
                // from them rather than from the syntax again.
                global::System.Collections.Generic.IEnumerable<global::Vallavan.Index.Symbol.ObjectIndexSearchResult<global::Vallavan.Index.Symbol.SymbolContext>> propertyResults = pacc.Result;
                // Each element pairs a trigger node with its own (start, stop) span. The spans are
                // kept for the nested entries, and the bare nodes are kept for the field node.
                global::Microsoft.FSharp.Collections.FSharpList<global::System.Tuple<global::Vallavan.Index.Symbol.TriggerSymbolNode<global::Vallavan.Index.Symbol.SymbolContext>, global::System.ValueTuple<global::System.Int32, global::System.Int32>>> triggersWithRanges = global::Vallavan.Index.Symbol.ObjectSymbolIndexer.CollectTriggerSpans<global::Vallavan.Index.Symbol.SymbolContext>(propertyResults);
                // Drops the spans, keeping the trigger nodes in the same order, so the
                // ModifyFieldSymbolNode lists its triggers without position data.
                global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Index.Symbol.TriggerSymbolNode<global::Vallavan.Index.Symbol.SymbolContext>> triggers = global::Microsoft.FSharp.Collections.ListModule.Map<global::System.Tuple<global::Vallavan.Index.Symbol.TriggerSymbolNode<global::Vallavan.Index.Symbol.SymbolContext>, global::System.ValueTuple<global::System.Int32, global::System.Int32>>, global::Vallavan.Index.Symbol.TriggerSymbolNode<global::Vallavan.Index.Symbol.SymbolContext>>(global::Vallavan.Index.Symbol.ObjectSymbolIndexer.TriggerNodeSelector.Instance, triggersWithRanges);
                // Same range rule as the field group search: an empty list ends in "Unexpected
                // empty positions", and the span comes from the first start to the last stop.
                if (p.Length == 0)
                {
                    range = global::Microsoft.FSharp.Core.FSharpValueOption<global::System.ValueTuple<global::System.Int32, global::System.Int32>>.ValueNone;
                }
                else
                {
                    global::System.Int32 start = p[0].StartIndex;
                    global::System.Int32 stop = p[p.Length - 1].StopIndex;
                    // An equal or reversed start and stop is rejected here, before any entry is
                    // built.
                    if (start >= stop)
                    {
                        throw new global::System.Exception("Invalid positions: start " + start.ToString((global::System.String)null!, global::System.Globalization.CultureInfo.InvariantCulture) + " must be less than stop " + stop.ToString((global::System.String)null!, global::System.Globalization.CultureInfo.InvariantCulture));
                    }
                    range = global::Microsoft.FSharp.Core.FSharpValueOption<global::System.ValueTuple<global::System.Int32, global::System.Int32>>.NewValueSome(new global::System.ValueTuple<global::System.Int32, global::System.Int32>(start, stop));
                }
                // Tag 1 is ValueSome; any other tag means no positions were supplied.
                if (range.Tag != 1)
                {
                    throw new global::System.Exception("Unexpected empty positions");
                }
                declarationRange = range.Item;
                // The last three arguments are the starting state: no enumerator, state 0 and no
                // current item, so the first GenerateNext call takes the default branch and yields
                // the field entry.
                return new global::Vallavan.Index.Symbol.ObjectSymbolIndexer.ModifyFieldResultSequence(options, idacc, triggersWithRanges, triggers, declarationRange, null!, 0, null!);
            }
        }

        /// <summary>
        /// Projects the trigger node out of a (node, span) pair. It has no fields, so one shared
        /// Instance serves every Map call.
        /// </summary>
        [global::System.Serializable]
        internal sealed class TriggerNodeSelector : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<global::Vallavan.Index.Symbol.TriggerSymbolNode<global::Vallavan.Index.Symbol.SymbolContext>, global::System.ValueTuple<global::System.Int32, global::System.Int32>>, global::Vallavan.Index.Symbol.TriggerSymbolNode<global::Vallavan.Index.Symbol.SymbolContext>>
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal TriggerNodeSelector() : base()
            {
            }

            /// <summary>
            /// Returns the node and ignores the span.
            /// </summary>
            public override global::Vallavan.Index.Symbol.TriggerSymbolNode<global::Vallavan.Index.Symbol.SymbolContext> Invoke(global::System.Tuple<global::Vallavan.Index.Symbol.TriggerSymbolNode<global::Vallavan.Index.Symbol.SymbolContext>, global::System.ValueTuple<global::System.Int32, global::System.Int32>> tupledArg)
            {
                return tupledArg.Item1;
            }

            /// <summary>
            /// Shared instance used by ModifyFieldSearch so the projection is not allocated again
            /// on each invocation.
            /// </summary>
            internal static readonly global::Vallavan.Index.Symbol.ObjectSymbolIndexer.TriggerNodeSelector Instance = new global::Vallavan.Index.Symbol.ObjectSymbolIndexer.TriggerNodeSelector();
        }

        /// <summary>
        /// Lazy sequence behind ModifyFieldSearch. GenerateNext returns 1 when LastGenerated holds
        /// a new item and 0 when the sequence is finished. For a field with two triggers it yields
        /// three items: the ModifyFieldIndex entry, then a NestedTriggerIndex for each trigger in
        /// list order.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class ModifyFieldResultSequence : global::Microsoft.FSharp.Core.CompilerServices.GeneratedSequenceBase<global::Vallavan.Index.Symbol.ObjectIndexSearchResult<global::Vallavan.Index.Symbol.SymbolContext>>
        {
            /// <summary>
            /// Context source for the ModifyFieldSymbolNode yielded first.
            /// </summary>
            public global::Vallavan.Index.Symbol.ObjectSymbolIndexer.Options options;

            /// <summary>
            /// Folded identifier of the modified field. Only its Source is read, as the node's
            /// identifier.
            /// </summary>
            public global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Identifier, global::System.Collections.Generic.IEnumerable<global::Vallavan.Index.Symbol.ObjectIndexSearchResult<global::Vallavan.Index.Symbol.SymbolContext>>> idacc;

            /// <summary>
            /// Trigger nodes with their spans, enumerated from state 1 onwards to produce the
            /// nested entries.
            /// </summary>
            public global::Microsoft.FSharp.Collections.FSharpList<global::System.Tuple<global::Vallavan.Index.Symbol.TriggerSymbolNode<global::Vallavan.Index.Symbol.SymbolContext>, global::System.ValueTuple<global::System.Int32, global::System.Int32>>> triggersWithRanges;

            /// <summary>
            /// The same triggers without spans, attached to the field node.
            /// </summary>
            public global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Index.Symbol.TriggerSymbolNode<global::Vallavan.Index.Symbol.SymbolContext>> triggers;

            /// <summary>
            /// Span shared by the field entry. The nested entries use each trigger's own span
            /// instead.
            /// </summary>
            public global::System.ValueTuple<global::System.Int32, global::System.Int32> declarationRange;

            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::System.Collections.Generic.IEnumerator<global::System.Tuple<global::Vallavan.Index.Symbol.TriggerSymbolNode<global::Vallavan.Index.Symbol.SymbolContext>, global::System.ValueTuple<global::System.Int32, global::System.Int32>>> @enum;

            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::System.Int32 state;

            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Vallavan.Index.Symbol.ObjectIndexSearchResult<global::Vallavan.Index.Symbol.SymbolContext> current;

            /// <summary>
            /// Takes every field, including the state, so GetFreshEnumerator and ModifyFieldSearch
            /// can start a new run at state 0 with the same inputs.
            /// </summary>
            public ModifyFieldResultSequence(global::Vallavan.Index.Symbol.ObjectSymbolIndexer.Options options, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Identifier, global::System.Collections.Generic.IEnumerable<global::Vallavan.Index.Symbol.ObjectIndexSearchResult<global::Vallavan.Index.Symbol.SymbolContext>>> idacc, global::Microsoft.FSharp.Collections.FSharpList<global::System.Tuple<global::Vallavan.Index.Symbol.TriggerSymbolNode<global::Vallavan.Index.Symbol.SymbolContext>, global::System.ValueTuple<global::System.Int32, global::System.Int32>>> triggersWithRanges, global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Index.Symbol.TriggerSymbolNode<global::Vallavan.Index.Symbol.SymbolContext>> triggers, global::System.ValueTuple<global::System.Int32, global::System.Int32> declarationRange, global::System.Collections.Generic.IEnumerator<global::System.Tuple<global::Vallavan.Index.Symbol.TriggerSymbolNode<global::Vallavan.Index.Symbol.SymbolContext>, global::System.ValueTuple<global::System.Int32, global::System.Int32>>> @enum, global::System.Int32 state, global::Vallavan.Index.Symbol.ObjectIndexSearchResult<global::Vallavan.Index.Symbol.SymbolContext> current) : base()
            {
                this.@options = options;
                this.@idacc = idacc;
                this.@triggersWithRanges = triggersWithRanges;
                this.@triggers = triggers;
                this.@declarationRange = declarationRange;
                this.@enum = @enum;
                this.@state = state;
                this.@current = current;
            }

            /// <summary>
            /// Advances the state machine by one item. The next parameter is never assigned, so
            /// this sequence never hands enumeration over to another sequence. States 1 and 3 both
            /// end in MoveNext on the trigger enumerator, and exhausting it leads to state 4, where
            /// later calls return 0 at once.
            /// </summary>
            public override global::System.Int32 GenerateNext(ref global::System.Collections.Generic.IEnumerable<global::Vallavan.Index.Symbol.ObjectIndexSearchResult<global::Vallavan.Index.Symbol.SymbolContext>> next)
            {
                global::System.Boolean advance;
                switch (this.@state)
                {
                    // Runs on the second call: it opens the trigger enumerator only after the
                    // field entry has been consumed, then falls through to MoveNext.
                    case 1:
                        this.@enum = ((global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Index.Symbol.TriggerSymbolNode<global::Vallavan.Index.Symbol.SymbolContext>, global::System.ValueTuple<global::System.Int32, global::System.Int32>>>)this.@triggersWithRanges).GetEnumerator();
                        this.@state = 2;
                        advance = true;
                        break;
                    // Resuming in state 2 skips MoveNext and goes straight to the finishing code.
                    case 2:
                        advance = false;
                        break;
                    // A trigger was yielded last time, so move to the next one.
                    case 3:
                        advance = true;
                        break;
                    // Already finished: the enumerator is gone, so only current needs clearing.
                    case 4:
                        this.@current = null!;
                        return 0;
                    // First call, state 0: yields the declaration entry before any trigger, so
                    // consumers see the field before its nested triggers.
                    default:
                        this.@state = 1;
                        this.@current = global::Vallavan.Index.Symbol.ObjectIndexSearchResult<global::Vallavan.Index.Symbol.SymbolContext>.NewModifyFieldIndex((new global::Vallavan.Index.Symbol.ModifyFieldSymbolNode<global::Vallavan.Index.Symbol.SymbolContext>(global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Index.Symbol.SymbolContext>.Some(this.@options.Context), this.@idacc.@Source, this.@triggers)), this.@declarationRange);
                        return 1;
                }
                // With triggers A and B, the calls go A then state 3, B then state 3, then
                // MoveNext fails and the code below runs. An empty trigger list reaches the code
                // below on the second call.
                if (advance && this.@enum.MoveNext())
                {
                    global::System.Tuple<global::Vallavan.Index.Symbol.TriggerSymbolNode<global::Vallavan.Index.Symbol.SymbolContext>, global::System.ValueTuple<global::System.Int32, global::System.Int32>> trigger = this.@enum.Current;
                    this.@state = 3;
                    this.@current = global::Vallavan.Index.Symbol.ObjectIndexSearchResult<global::Vallavan.Index.Symbol.SymbolContext>.NewNestedTriggerIndex(trigger.Item1, trigger.Item2);
                    return 1;
                }
                // State 4 is set before Dispose, so Close will not try to dispose the same
                // enumerator a second time if Dispose throws.
                this.@state = 4;
                global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.Dispose<global::System.Collections.Generic.IEnumerator<global::System.Tuple<global::Vallavan.Index.Symbol.TriggerSymbolNode<global::Vallavan.Index.Symbol.SymbolContext>, global::System.ValueTuple<global::System.Int32, global::System.Int32>>>>(this.@enum);
                this.@enum = null!;
                this.@current = null!;
                return 0;
            }

            /// <summary>
            /// Finishes an enumeration that stopped early. States 0 and 1 have no enumerator to
            /// release, and states 2 and 3 dispose it. Each pass of the loop sets state 4 before
            /// anything that can throw, so the loop runs once.
            /// </summary>
            public override void Close()
            {
                global::System.Exception error = null!;
                // Runs until state 4, even when disposal throws, so the sequence always ends up
                // closed.
                while (this.@state != 4)
                {
                    try
                    {
                        switch (this.@state)
                        {
                            // No enumerator has been opened yet, so marking the sequence finished
                            // is enough.
                            case 0:
                            case 1:
                                break;
                            // An enumerator is open (state 2 or 3); it is disposed after the state
                            // is set to 4.
                            default:
                                this.@state = 4;
                                global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.Dispose<global::System.Collections.Generic.IEnumerator<global::System.Tuple<global::Vallavan.Index.Symbol.TriggerSymbolNode<global::Vallavan.Index.Symbol.SymbolContext>, global::System.ValueTuple<global::System.Int32, global::System.Int32>>>>(this.@enum);
                                break;
                        }
                        this.@state = 4;
                        this.@current = null!;
                    }
                    catch (global::System.Exception exception)
                    {
                        // Unwraps non-Exception throw objects that the runtime wrapped in
                        // RuntimeWrappedException, so the caller sees the thrown object itself.
                        error = exception is global::System.Runtime.CompilerServices.RuntimeWrappedException wrapped ? (global::System.Exception)wrapped.WrappedException : exception;
                    }
                }
                // The error is kept until cleanup has finished and then rethrown to the caller.
                if (error != null)
                {
                    throw error;
                }
            }

            /// <summary>
            /// True only in states 2 and 3, the states where a trigger enumerator is open and Close
            /// has something to release.
            /// </summary>
            public override global::System.Boolean CheckClose
            {
                get
                {
                    switch (this.@state)
                    {
                        case 0:
                        case 1:
                        case 4:
                            return false;
                        default:
                            return true;
                    }
                }
            }

            /// <summary>
            /// Item yielded by the last GenerateNext call that returned 1.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            public override global::Vallavan.Index.Symbol.ObjectIndexSearchResult<global::Vallavan.Index.Symbol.SymbolContext> LastGenerated
            {
                get
                {
                    return this.@current;
                }
            }

            /// <summary>
            /// Each new enumeration starts over at state 0 with the same captured inputs, so the
            /// sequence can be enumerated more than once and yields the same entries each time.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            public override global::System.Collections.Generic.IEnumerator<global::Vallavan.Index.Symbol.ObjectIndexSearchResult<global::Vallavan.Index.Symbol.SymbolContext>> GetFreshEnumerator()
            {
                return new global::Vallavan.Index.Symbol.ObjectSymbolIndexer.ModifyFieldResultSequence(this.@options, this.@idacc, this.@triggersWithRanges, this.@triggers, this.@declarationRange, null!, 0, null!);
            }
        }

        /// <summary>
        /// Search an enum value declaration identified by its range
        /// </summary>
        [global::System.Serializable]
        internal sealed class EnumValueSearch2 : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Index.ContainerLevel, global::System.Int32, global::Vallavan.Syntax.Identifier, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::System.Collections.Generic.IEnumerable<global::Vallavan.Index.Symbol.ObjectIndexSearchResult<global::Vallavan.Index.Symbol.SymbolContext>>>, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Index.Symbol.ObjectIndexSearchResult<global::Vallavan.Index.Symbol.SymbolContext>>>
        {
            /// <summary>
            /// Supplies the context for the EnumValueSymbolNode.
            /// </summary>
            public global::Vallavan.Index.Symbol.ObjectSymbolIndexer.Options options;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal EnumValueSearch2(global::Vallavan.Index.Symbol.ObjectSymbolIndexer.Options options) : base()
            {
                this.@options = options;
            }

            /// <summary>
            /// Builds one EnumValueIndex entry from the enum value's number and identifier. The
            /// node's property list is always empty, and the entry's range follows the same
            /// first-start to last-stop rule as the field searches.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<global::Vallavan.Index.Symbol.ObjectIndexSearchResult<global::Vallavan.Index.Symbol.SymbolContext>> Invoke(global::Vallavan.Index.ContainerLevel ctx, global::System.Int32 num, global::Vallavan.Syntax.Identifier id, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::System.Collections.Generic.IEnumerable<global::Vallavan.Index.Symbol.ObjectIndexSearchResult<global::Vallavan.Index.Symbol.SymbolContext>>> pacc, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> P)
            {
                global::System.ValueTuple<global::System.Int32, global::System.Int32> declarationRange;
                global::Microsoft.FSharp.Core.FSharpValueOption<global::System.ValueTuple<global::System.Int32, global::System.Int32>> range;
                // Empty P leaves the option empty, which makes the check after this branch throw.
                if (P.Length == 0)
                {
                    range = global::Microsoft.FSharp.Core.FSharpValueOption<global::System.ValueTuple<global::System.Int32, global::System.Int32>>.ValueNone;
                }
                else
                {
                    global::System.Int32 start = P[0].StartIndex;
                    global::System.Int32 stop = P[P.Length - 1].StopIndex;
                    // Positions whose first start is not before their last stop are rejected.
                    if (start >= stop)
                    {
                        throw new global::System.Exception("Invalid positions: start " + start.ToString((global::System.String)null!, global::System.Globalization.CultureInfo.InvariantCulture) + " must be less than stop " + stop.ToString((global::System.String)null!, global::System.Globalization.CultureInfo.InvariantCulture));
                    }
                    range = global::Microsoft.FSharp.Core.FSharpValueOption<global::System.ValueTuple<global::System.Int32, global::System.Int32>>.NewValueSome(new global::System.ValueTuple<global::System.Int32, global::System.Int32>(start, stop));
                }
                if (range.Tag != 1)
                {
                    throw new global::System.Exception("Unexpected empty positions");
                }
                declarationRange = range.Item;
                // Yields a single entry, so each enum value adds exactly one index result to the
                // fold.
                return global::Microsoft.FSharp.Collections.SeqModule.Singleton<global::Vallavan.Index.Symbol.ObjectIndexSearchResult<global::Vallavan.Index.Symbol.SymbolContext>>(global::Vallavan.Index.Symbol.ObjectIndexSearchResult<global::Vallavan.Index.Symbol.SymbolContext>.NewEnumValueIndex((new global::Vallavan.Index.Symbol.EnumValueSymbolNode<global::Vallavan.Index.Symbol.SymbolContext>(global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Index.Symbol.SymbolContext>.Some(this.@options.Context), num, id, global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Index.Symbol.PropertySymbolNode<global::Vallavan.Index.Symbol.SymbolContext>>.Empty)), declarationRange));
            }
        }

        /// <summary>
        /// Fold over a contained label control
        /// </summary>
        [global::System.Serializable]
        internal sealed class LabelControlSearch : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Index.ContainerLevel, global::Vallavan.Syntax.Identifier, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::System.Collections.Generic.IEnumerable<global::Vallavan.Index.Symbol.ObjectIndexSearchResult<global::Vallavan.Index.Symbol.SymbolContext>>>, global::System.Collections.Generic.IEnumerable<global::Vallavan.Index.Symbol.ObjectIndexSearchResult<global::Vallavan.Index.Symbol.SymbolContext>>>
        {
            /// <summary>
            /// Context source passed on to the label sequence.
            /// </summary>
            public global::Vallavan.Index.Symbol.ObjectSymbolIndexer.Options options;

            /// <summary>
            /// Passed on to the label sequence, which stores it but does not call it.
            /// </summary>
            public global::Microsoft.FSharp.Core.FSharpTypeFunc findTriggersWithRanges;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal LabelControlSearch(global::Vallavan.Index.Symbol.ObjectSymbolIndexer.Options options, global::Microsoft.FSharp.Core.FSharpTypeFunc findTriggersWithRanges) : base()
            {
                this.@options = options;
                this.@findTriggersWithRanges = findTriggersWithRanges;
            }

            /// <summary>
            /// Returns a lazy sequence without reading pacc. Trigger spans are collected only when
            /// enumeration starts, and again on each new enumeration.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<global::Vallavan.Index.Symbol.ObjectIndexSearchResult<global::Vallavan.Index.Symbol.SymbolContext>> Invoke(global::Vallavan.Index.ContainerLevel ctx, global::Vallavan.Syntax.Identifier lid, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::System.Collections.Generic.IEnumerable<global::Vallavan.Index.Symbol.ObjectIndexSearchResult<global::Vallavan.Index.Symbol.SymbolContext>>> pacc)
            {
                // Trigger list, enumerator and current are null and the state is 0, so the first
                // GenerateNext call collects triggers and yields the label entry.
                return new global::Vallavan.Index.Symbol.ObjectSymbolIndexer.LabelControlResultSequence(this.@options, this.@findTriggersWithRanges, lid, pacc, null!, null!, 0, null!);
            }
        }

        /// <summary>
        /// Lazy sequence behind LabelControlSearch. It yields a ConcretePageControlIndex entry for
        /// the label, which has no declaration range, and then one NestedTriggerIndex per trigger
        /// span found in the label's folded properties.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class LabelControlResultSequence : global::Microsoft.FSharp.Core.CompilerServices.GeneratedSequenceBase<global::Vallavan.Index.Symbol.ObjectIndexSearchResult<global::Vallavan.Index.Symbol.SymbolContext>>
        {
            public global::Vallavan.Index.Symbol.ObjectSymbolIndexer.Options options;

            public global::Microsoft.FSharp.Core.FSharpTypeFunc findTriggersWithRanges;

            /// <summary>
            /// Identifier of the label control, placed in the yielded node.
            /// </summary>
            public global::Vallavan.Syntax.Identifier lid;

            /// <summary>
            /// Folded property results of the label. Its Result is read on the first GenerateNext
            /// call, not when the sequence is built.
            /// </summary>
            public global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::System.Collections.Generic.IEnumerable<global::Vallavan.Index.Symbol.ObjectIndexSearchResult<global::Vallavan.Index.Symbol.SymbolContext>>> pacc;

            /// <summary>
            /// Null until the first GenerateNext call fills it, and cleared again at the end of the
            /// sequence. Each enumeration therefore collects its own list.
            /// </summary>
            public global::Microsoft.FSharp.Collections.FSharpList<global::System.Tuple<global::Vallavan.Index.Symbol.TriggerSymbolNode<global::Vallavan.Index.Symbol.SymbolContext>, global::System.ValueTuple<global::System.Int32, global::System.Int32>>> triggersWithRanges;

            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::System.Collections.Generic.IEnumerator<global::System.Tuple<global::Vallavan.Index.Symbol.TriggerSymbolNode<global::Vallavan.Index.Symbol.SymbolContext>, global::System.ValueTuple<global::System.Int32, global::System.Int32>>> @enum;

            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::System.Int32 state;

            [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Vallavan.Index.Symbol.ObjectIndexSearchResult<global::Vallavan.Index.Symbol.SymbolContext> current;

            /// <summary>
            /// Stores every field so each enumeration can start from state 0 with the same label
            /// and property fold.
            /// </summary>
            public LabelControlResultSequence(global::Vallavan.Index.Symbol.ObjectSymbolIndexer.Options options, global::Microsoft.FSharp.Core.FSharpTypeFunc findTriggersWithRanges, global::Vallavan.Syntax.Identifier lid, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::System.Collections.Generic.IEnumerable<global::Vallavan.Index.Symbol.ObjectIndexSearchResult<global::Vallavan.Index.Symbol.SymbolContext>>> pacc, global::Microsoft.FSharp.Collections.FSharpList<global::System.Tuple<global::Vallavan.Index.Symbol.TriggerSymbolNode<global::Vallavan.Index.Symbol.SymbolContext>, global::System.ValueTuple<global::System.Int32, global::System.Int32>>> triggersWithRanges, global::System.Collections.Generic.IEnumerator<global::System.Tuple<global::Vallavan.Index.Symbol.TriggerSymbolNode<global::Vallavan.Index.Symbol.SymbolContext>, global::System.ValueTuple<global::System.Int32, global::System.Int32>>> @enum, global::System.Int32 state, global::Vallavan.Index.Symbol.ObjectIndexSearchResult<global::Vallavan.Index.Symbol.SymbolContext> current) : base()
            {
                this.@options = options;
                this.@findTriggersWithRanges = findTriggersWithRanges;
                this.@lid = lid;
                this.@pacc = pacc;
                this.@triggersWithRanges = triggersWithRanges;
                this.@enum = @enum;
                this.@state = state;
                this.@current = current;
            }

            /// <summary>
            /// Same protocol as the field sequence: 1 means LastGenerated holds an item and 0 means
            /// the sequence is finished. The difference is that the trigger list is built inside
            /// the first call rather than being captured.
            /// </summary>
            public override global::System.Int32 GenerateNext(ref global::System.Collections.Generic.IEnumerable<global::Vallavan.Index.Symbol.ObjectIndexSearchResult<global::Vallavan.Index.Symbol.SymbolContext>> next)
            {
                global::System.Boolean advance;
                switch (this.@state)
                {
                    // Second call: opens the enumerator over the list collected on the first call,
                    // then moves to its first element.
                    case 1:
                        this.@enum = ((global::System.Collections.Generic.IEnumerable<global::System.Tuple<global::Vallavan.Index.Symbol.TriggerSymbolNode<global::Vallavan.Index.Symbol.SymbolContext>, global::System.ValueTuple<global::System.Int32, global::System.Int32>>>)this.@triggersWithRanges).GetEnumerator();
                        this.@state = 2;
                        advance = true;
                        break;
                    // Resuming in state 2 skips MoveNext and ends the sequence.
                    case 2:
                        advance = false;
                        break;
                    // Continue after the trigger yielded last time.
                    case 3:
                        advance = true;
                        break;
                    // Already finished: nothing is left to dispose.
                    case 4:
                        this.@current = null!;
                        return 0;
                    // First call: collects triggers from the property results and yields the label
                    // entry before any trigger entry.
                    default:
                        global::System.Collections.Generic.IEnumerable<global::Vallavan.Index.Symbol.ObjectIndexSearchResult<global::Vallavan.Index.Symbol.SymbolContext>> propertyResults = this.@pacc.Result;
                        // Kept in a field because state 1 enumerates this same list on the next
                        // call.
                        this.@triggersWithRanges = global::Vallavan.Index.Symbol.ObjectSymbolIndexer.CollectTriggerSpans<global::Vallavan.Index.Symbol.SymbolContext>(propertyResults);
                        // Only the trigger nodes go into the label node. Their spans are used for
                        // the nested entries that follow.
                        global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Index.Symbol.TriggerSymbolNode<global::Vallavan.Index.Symbol.SymbolContext>> triggers = global::Microsoft.FSharp.Collections.ListModule.Map<global::System.Tuple<global::Vallavan.Index.Symbol.TriggerSymbolNode<global::Vallavan.Index.Symbol.SymbolContext>, global::System.ValueTuple<global::System.Int32, global::System.Int32>>, global::Vallavan.Index.Symbol.TriggerSymbolNode<global::Vallavan.Index.Symbol.SymbolContext>>(global::Vallavan.Index.Symbol.ObjectSymbolIndexer.TriggerNodeProjector.Instance, this.@triggersWithRanges);
                        this.@state = 1;
                        // The label node gets an empty property list and the collected triggers.
                        // Unlike the other entries here, it has no range argument.
                        this.@current = global::Vallavan.Index.Symbol.ObjectIndexSearchResult<global::Vallavan.Index.Symbol.SymbolContext>.NewConcretePageControlIndex((new global::Vallavan.Index.Symbol.LabelControlSymbolNode<global::Vallavan.Index.Symbol.SymbolContext>(global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Index.Symbol.SymbolContext>.Some(this.@options.Context), this.@lid, global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Index.Symbol.PropertySymbolNode<global::Vallavan.Index.Symbol.SymbolContext>>.Empty, triggers)));
                        return 1;
                }
                // Each trigger yields NestedTriggerIndex with its node and its own span. With no
                // triggers, the second call finishes here.
                if (advance && this.@enum.MoveNext())
                {
                    global::System.Tuple<global::Vallavan.Index.Symbol.TriggerSymbolNode<global::Vallavan.Index.Symbol.SymbolContext>, global::System.ValueTuple<global::System.Int32, global::System.Int32>> trigger = this.@enum.Current;
                    this.@state = 3;
                    this.@current = global::Vallavan.Index.Symbol.ObjectIndexSearchResult<global::Vallavan.Index.Symbol.SymbolContext>.NewNestedTriggerIndex(trigger.Item1, trigger.Item2);
                    return 1;
                }
                // Sets state 4 before disposing, then drops the trigger list so the next
                // enumeration has to collect it again.
                this.@state = 4;
                global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.Dispose<global::System.Collections.Generic.IEnumerator<global::System.Tuple<global::Vallavan.Index.Symbol.TriggerSymbolNode<global::Vallavan.Index.Symbol.SymbolContext>, global::System.ValueTuple<global::System.Int32, global::System.Int32>>>>(this.@enum);
                this.@enum = null!;
                this.@triggersWithRanges = null!;
                this.@current = null!;
                return 0;
            }

            /// <summary>
            /// Releases an enumerator left open by an early stop. States 0 and 1 hold none, while
            /// states 2 and 3 are disposed after the state is set to 4, so the loop ends after one
            /// pass.
            /// </summary>
            public override void Close()
            {
                global::System.Exception error = null!;
                while (this.@state != 4)
                {
                    try
                    {
                        switch (this.@state)
                        {
                            case 0:
                            case 1:
                                break;
                            default:
                                this.@state = 4;
                                global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.Dispose<global::System.Collections.Generic.IEnumerator<global::System.Tuple<global::Vallavan.Index.Symbol.TriggerSymbolNode<global::Vallavan.Index.Symbol.SymbolContext>, global::System.ValueTuple<global::System.Int32, global::System.Int32>>>>(this.@enum);
                                break;
                        }
                        this.@state = 4;
                        this.@current = null!;
                    }
                    catch (global::System.Exception exception)
                    {
                        // Rethrows the wrapped object itself when the runtime wrapped a
                        // non-Exception throw.
                        error = exception is global::System.Runtime.CompilerServices.RuntimeWrappedException wrapped ? (global::System.Exception)wrapped.WrappedException : exception;
                    }
                }
                if (error != null)
                {
                    throw error;
                }
            }

            /// <summary>
            /// True only in states 2 and 3, where a trigger enumerator is open.
            /// </summary>
            public override global::System.Boolean CheckClose
            {
                get
                {
                    switch (this.@state)
                    {
                        case 0:
                        case 1:
                        case 4:
                            return false;
                        default:
                            return true;
                    }
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            public override global::Vallavan.Index.Symbol.ObjectIndexSearchResult<global::Vallavan.Index.Symbol.SymbolContext> LastGenerated
            {
                get
                {
                    return this.@current;
                }
            }

            /// <summary>
            /// A new enumeration starts at state 0 with a null trigger list, so the property
            /// results are read again.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            public override global::System.Collections.Generic.IEnumerator<global::Vallavan.Index.Symbol.ObjectIndexSearchResult<global::Vallavan.Index.Symbol.SymbolContext>> GetFreshEnumerator()
            {
                return new global::Vallavan.Index.Symbol.ObjectSymbolIndexer.LabelControlResultSequence(this.@options, this.@findTriggersWithRanges, this.@lid, this.@pacc, null!, null!, 0, null!);
            }
        }

        /// <summary>
        /// Projects a (trigger node, span) pair to its node. It is stateless, so one shared
        /// Instance is reused by the label sequence.
        /// </summary>
        [global::System.Serializable]
        internal sealed class TriggerNodeProjector : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<global::Vallavan.Index.Symbol.TriggerSymbolNode<global::Vallavan.Index.Symbol.SymbolContext>, global::System.ValueTuple<global::System.Int32, global::System.Int32>>, global::Vallavan.Index.Symbol.TriggerSymbolNode<global::Vallavan.Index.Symbol.SymbolContext>>
        {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal TriggerNodeProjector() : base()
            {
            }

            public override global::Vallavan.Index.Symbol.TriggerSymbolNode<global::Vallavan.Index.Symbol.SymbolContext> Invoke(global::System.Tuple<global::Vallavan.Index.Symbol.TriggerSymbolNode<global::Vallavan.Index.Symbol.SymbolContext>, global::System.ValueTuple<global::System.Int32, global::System.Int32>> tupledArg)
            {
                return tupledArg.Item1;
            }

            /// <summary>
            /// Shared instance passed to the Map call in the label sequence.
            /// </summary>
            internal static readonly global::Vallavan.Index.Symbol.ObjectSymbolIndexer.TriggerNodeProjector Instance = new global::Vallavan.Index.Symbol.ObjectSymbolIndexer.TriggerNodeProjector();
        }

        /// <summary>
        /// Fold over a nested field declaration
        /// </summary>
        [global::System.Serializable]
        internal sealed class FieldExpressionSearch : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Index.ContainerLevel, global::Vallavan.Syntax.Identifier, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, global::System.Collections.Generic.IEnumerable<global::Vallavan.Index.Symbol.ObjectIndexSearchResult<global::Vallavan.Index.Symbol.SymbolContext>>>, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::System.Collections.Generic.IEnumerable<global::Vallavan.Index.Symbol.ObjectIndexSearchResult<global::Vallavan.Index.Symbol.SymbolContext>>>, global::Vallavan.Syntax.Position, global::System.Collections.Generic.IEnumerable<global::Vallavan.Index.Symbol.ObjectIndexSearchResult<global::Vallavan.Index.Symbol.SymbolContext>>>
        {
            /// <summary>
            /// Context source handed to the field sequence.
            /// </summary>
            public global::Vallavan.Index.Symbol.ObjectSymbolIndexer.Options options;

            public global::Microsoft.FSharp.Core.FSharpTypeFunc findTriggersWithRanges;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal FieldExpressionSearch(global::Vallavan.Index.Symbol.ObjectSymbolIndexer.Options options, global::Microsoft.FSharp.Core.FSharpTypeFunc findTriggersWithRanges) : base()
            {
                this.@options = options;
                this.@findTriggersWithRanges = findTriggersWithRanges;
            }

            /// <summary>
            /// Hands the field's identifier and folded properties to a FieldSearchSequence. The
            /// expression fold eacc and the position epos are not passed on.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<global::Vallavan.Index.Symbol.ObjectIndexSearchResult<global::Vallavan.Index.Symbol.SymbolContext>> Invoke(global::Vallavan.Index.ContainerLevel ctx, global::Vallavan.Syntax.Identifier fid, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression, global::System.Collections.Generic.IEnumerable<global::Vallavan.Index.Symbol.ObjectIndexSearchResult<global::Vallavan.Index.Symbol.SymbolContext>>> eacc, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property, global::System.Collections.Generic.IEnumerable<global::Vallavan.Index.Symbol.ObjectIndexSearchResult<global::Vallavan.Index.Symbol.SymbolContext>>> pacc, global::Vallavan.Syntax.Position epos)
            {
                // The trailing null and zero arguments are the same starting values the label
                // sequence's constructor takes here.
                return new global::Vallavan.Index.Symbol.ObjectSymbolIndexer.FieldSearchSequence(this.@options, this.@findTriggersWithRanges, fid, pacc, null!, null!, 0, null!);
            }
        }
    }
}
