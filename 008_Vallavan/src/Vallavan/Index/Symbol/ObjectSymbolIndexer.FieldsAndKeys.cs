/*
 * Builds index search results for object declarations: annotations, procedure return types, keys,
 * fields with their triggers, and field groups. Each class is an F# closure whose Invoke takes
 * curried arguments, and each captures Options so it can attach Some(options.Context) to every
 * symbol node it builds. The key and field paths take a list of positions and reduce it to one
 * (start, stop) range, from the first position's StartIndex to the last one's StopIndex. They
 * reject an empty list or a range that does not increase. Field results are produced lazily by a
 * hand-written state machine: first the field entry, then one nested entry per trigger.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Globalization;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using Vallavan.Syntax;
using Vallavan.Folder;

namespace Vallavan.Index.Symbol
{
    public static partial class ObjectSymbolIndexer
    {
        internal sealed partial class TypeDefinitionResultSequence : GeneratedSequenceBase<ObjectIndexSearchResult<SymbolContext>>
        {
            /// <summary>
            /// Hands the sequence runtime the value stored by the latest generation step.
            /// </summary>
            public override ObjectIndexSearchResult<SymbolContext> LastGenerated => current;

            /// <summary>
            /// Rebuilds the sequence from the same captured inputs with state 0 and no current
            /// value, so each new enumeration starts from the beginning instead of sharing progress
            /// with an earlier one.
            /// </summary>
            public override IEnumerator<ObjectIndexSearchResult<SymbolContext>> GetFreshEnumerator() =>
                new TypeDefinitionResultSequence(options, TypeDef, eacc, 0, null);
        }

        /// <summary>
        /// Turns one type definition found in an annotation into a single-element result sequence.
        /// </summary>
        internal sealed class AnnotationSearch : OptimizedClosures.FSharpFunc<ContainerLevel, TypeDefinition, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>
        {
            public Options options;

            internal AnnotationSearch(Options options)
            {
                this.options = options;
            }

            /// <summary>
            /// The container level is not consulted. The type definition is wrapped as a
            /// TypeDefinitionIndex node with an empty child list, so exactly one result is produced
            /// per call.
            /// </summary>
            public override IEnumerable<ObjectIndexSearchResult<SymbolContext>> Invoke(ContainerLevel ctx, TypeDefinition td) =>
                SeqModule.Singleton(ObjectIndexSearchResult<SymbolContext>.NewTypeDefinitionIndex(new TypeDefinitionSymbolNode<SymbolContext>(FSharpOption<SymbolContext>.Some(options.Context), td, FSharpList<TypeDefinitionSymbolNode<SymbolContext>>.Empty)));
        }

        /// <summary>
        /// Builds the return-type entry for a procedure header from an optional identifier and the
        /// folded results of its type definition.
        /// </summary>
        internal sealed class ProcedureHeaderSearch : OptimizedClosures.FSharpFunc<ContainerLevel, FSharpOption<Identifier>, Folded<TypeDefinition, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>
        {
            public Options options;

            internal ProcedureHeaderSearch(Options options)
            {
                this.options = options;
            }

            /// <summary>
            /// Yields exactly one ReturnTypeIndex result. The identifier option is passed through
            /// unchanged, so a header with no named return value still gets an entry.
            /// </summary>
            public override IEnumerable<ObjectIndexSearchResult<SymbolContext>> Invoke(ContainerLevel ctx, FSharpOption<Identifier> idOpt, Folded<TypeDefinition, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> tdacc)
            {
                // Only the folded Result is read here, not the raw Source, so the node reuses a
                // type-definition symbol already produced by the inner fold.
                var tdSymbol = FirstTypeDefinition(tdacc.Result);

                return SeqModule.Singleton(ObjectIndexSearchResult<SymbolContext>.NewReturnTypeIndex(new ReturnTypeSymbolNode<SymbolContext>(FSharpOption<SymbolContext>.Some(options.Context), idOpt, tdSymbol)));
            }
        }

        /// <summary>
        /// First stage of a two-stage key closure: it captures everything but the source positions
        /// and returns a function that still needs them.
        /// </summary>
        internal sealed class KeyIndexFactory : OptimizedClosures.FSharpFunc<ContainerLevel, bool, Identifier, Folded<FSharpList<Identifier>, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>, Folded<Property, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>, FSharpFunc<ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>>
        {
            public Options options;

            internal KeyIndexFactory(Options options)
            {
                this.options = options;
            }

            /// <summary>
            /// The factory passes itself as Parent, and the key node later reads its context
            /// through Parent.options.
            /// </summary>
            public override FSharpFunc<ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> Invoke(ContainerLevel ctx, bool enabled, Identifier id, Folded<FSharpList<Identifier>, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> fieldsacc, Folded<Property, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> pacc) =>
                new KeyIndexWithPositions(options, this, ctx, enabled, id, fieldsacc, pacc);
        }

        /// <summary>
        /// Second stage of the key closure; all fields are the arguments captured by
        /// KeyIndexFactory.Invoke.
        /// </summary>
        internal sealed class KeyIndexWithPositions : FSharpFunc<ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>
        {
            public Options options;
            public KeyIndexFactory Parent;
            public ContainerLevel ctx;
            public bool enabled;
            public Identifier id;
            public Folded<FSharpList<Identifier>, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> fieldsacc;
            public Folded<Property, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> pacc;

            internal KeyIndexWithPositions(Options options, KeyIndexFactory parent, ContainerLevel ctx, bool enabled, Identifier id, Folded<FSharpList<Identifier>, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> fieldsacc, Folded<Property, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> pacc)
            {
                this.options = options;
                Parent = parent;
                this.ctx = ctx;
                this.enabled = enabled;
                this.id = id;
                this.fieldsacc = fieldsacc;
                this.pacc = pacc;
            }

            /// <summary>
            /// Yields one KeyIndex result whose range spans from the first position to the last.
            /// </summary>
            public override IEnumerable<ObjectIndexSearchResult<SymbolContext>> Invoke(ImmutableArray<Position> p)
            {
                // Assigned only in the default branch; the other branch throws, so the range is
                // always set before it is used below.
                ValueTuple<int, int> range;
                switch (p.Length)
                {
                    // An empty position list has no first or last element to index, so it fails
                    // with an exception.
                    case 0:
                        throw new Exception("Unexpected empty positions");
                    default:
                        var firstPos = p[0];
                        var lastPos = p[p.Length - 1];

                        // Only the outer edges are used. For example, positions (12–18) and
                        // (25–40) give the range (12, 40); any positions between them are ignored.
                        var start = firstPos.StartIndex;
                        var stop = lastPos.StopIndex;

                        // A span whose start is not strictly below its stop, such as (30, 30), is
                        // rejected. The message formats both numbers with the invariant culture so
                        // it reads the same on every machine.
                        if (start >= stop)
                        {
                            var message = "Invalid positions: start " + start.ToString(CultureInfo.InvariantCulture) + " must be less than stop " + stop.ToString(CultureInfo.InvariantCulture);

                            throw new Exception(message);
                        }

                        range = new ValueTuple<int, int>(start, stop);

                        break;
                }

                // The key node takes fieldsacc.Source, the raw identifier list, not the folded
                // Result. It also starts with an empty property list and carries the enabled flag
                // as given.
                return SeqModule.Singleton(ObjectIndexSearchResult<SymbolContext>.NewKeyIndex(new KeySymbolNode<SymbolContext>(FSharpOption<SymbolContext>.Some(Parent.options.Context), id, fieldsacc.Source, FSharpList<PropertySymbolNode<SymbolContext>>.Empty, enabled), range));
            }
        }

        /// <summary>
        /// Builds a field's results from its header tuple (number, identifier, type), its folded
        /// type definition, its folded properties and its source positions.
        /// </summary>
        internal sealed class FieldIndexFactory : OptimizedClosures.FSharpFunc<ContainerLevel, Tuple<int, Identifier, TypeDefinition>, Folded<TypeDefinition, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>, Folded<Property, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>, ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>
        {
            public Options options;
            public FSharpTypeFunc findTriggersWithRanges;

            internal FieldIndexFactory(Options options, FSharpTypeFunc findTriggersWithRanges)
            {
                this.options = options;
                this.findTriggersWithRanges = findTriggersWithRanges;
            }

            /// <summary>
            /// Gathers the field's selected properties and triggers and refines an option type. It
            /// then computes the declaration range and hands all of these to a lazy
            /// FieldIndexSequence.
            /// </summary>
            public override IEnumerable<ObjectIndexSearchResult<SymbolContext>> Invoke(ContainerLevel ctx, Tuple<int, Identifier, TypeDefinition> fh, Folded<TypeDefinition, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> tdacc, Folded<Property, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> pacc, ImmutableArray<Position> p)
            {
                // Item1 of the header tuple is the field number; it becomes the Rank of the field
                // node.
                var id = fh.Item2;
                var no = fh.Item1;

                var tdSymbol = FirstTypeDefinition(tdacc.Result);
                // Keeps only properties whose names match ObsoleteState, FieldClass or
                // TableRelation. Any other property is left out of the field node's property list.
                var props = MatchPropertyByNames(FSharpList<string>.Cons("ObsoleteState", FSharpList<string>.Cons("FieldClass", FSharpList<string>.Cons("TableRelation", FSharpList<string>.Empty)))).Invoke(pacc.Result);

                // Trigger nodes are collected together with their own spans. The spans are kept
                // for the nested trigger results, while the field node itself gets the bare nodes
                // through TriggerSelector.
                var triggersWith = CollectTriggerSpans<SymbolContext>(pacc.Result);
                var triggers = ListModule.Map<Tuple<TriggerSymbolNode<SymbolContext>, ValueTuple<int, int>>, TriggerSymbolNode<SymbolContext>>(TriggerSelector.Instance, triggersWith);

                TypeDefinitionSymbolNode<SymbolContext> augmentedTdSymbol;
                // For an option type, the member list is taken from the field's OptionMembers
                // property when it holds an OptionValuesProperty. The first component of the
                // rebuilt TypeOption comes from that property, and the second component comes from
                // the declared type.
                if (tdSymbol.td is TypeDefinition.TypeOption option)
                {
                    var optionMembers = ListModule.TryHead<PropertySymbolNode<SymbolContext>>(MatchPropertyByName("OptionMembers").Invoke(pacc.Result));

                    // TryHead yields null when no OptionMembers property matched. In that case, or
                    // when the matched property has some other shape, the declared type symbol is
                    // used unchanged.
                    if (optionMembers != null && optionMembers.Value.node is Property.OptionValuesProperty op)
                    {
                        augmentedTdSymbol = new TypeDefinitionSymbolNode<SymbolContext>(FSharpOption<SymbolContext>.Some(options.Context), TypeDefinition.NewTypeOption(op.Item.Item2, option.Item2), FSharpList<TypeDefinitionSymbolNode<SymbolContext>>.Empty);
                    }
                    else
                    {
                        augmentedTdSymbol = tdSymbol;
                    }
                }
                else
                {
                    augmentedTdSymbol = tdSymbol;
                }

                // Uses the same range rule as KeyIndexWithPositions: throw on no positions or on
                // start >= stop, otherwise use the first StartIndex and the last StopIndex.
                ValueTuple<int, int> range;
                switch (p.Length)
                {
                    case 0:
                        throw new Exception("Unexpected empty positions");
                    default:
                        var firstPos = p[0];
                        var lastPos = p[p.Length - 1];

                        var start = firstPos.StartIndex;
                        var stop = lastPos.StopIndex;

                        if (start >= stop)
                        {
                            var message = "Invalid positions: start " + start.ToString(CultureInfo.InvariantCulture) + " must be less than stop " + stop.ToString(CultureInfo.InvariantCulture);

                            throw new Exception(message);
                        }

                        range = new ValueTuple<int, int>(start, stop);

                        break;
                }

                // The sequence starts in state 0 with no trigger enumerator and no current value,
                // so nothing is produced until it is enumerated.
                return new FieldIndexSequence(options, id, no, props, triggersWith, triggers, augmentedTdSymbol, range, null, 0, null);
            }
        }

        /// <summary>
        /// Drops the span from a (trigger, span) pair; a single shared Instance is used because the
        /// closure holds no state.
        /// </summary>
        internal sealed class TriggerSelector : FSharpFunc<Tuple<TriggerSymbolNode<SymbolContext>, ValueTuple<int, int>>, TriggerSymbolNode<SymbolContext>>
        {
            internal TriggerSelector()
            {
            }

            public override TriggerSymbolNode<SymbolContext> Invoke(Tuple<TriggerSymbolNode<SymbolContext>, ValueTuple<int, int>> tupledArg) => tupledArg.Item1;

            internal static readonly TriggerSelector Instance = new TriggerSelector();
        }

        /// <summary>
        /// Lazy sequence of one field entry followed by one NestedTriggerIndex entry per trigger.
        /// For example, a field with two triggers yields three results in total.
        /// </summary>
        internal sealed class FieldIndexSequence : GeneratedSequenceBase<ObjectIndexSearchResult<SymbolContext>>
        {
            public Options options;
            public Identifier id;
            public int Rank;
            public FSharpList<PropertySymbolNode<SymbolContext>> props;
            /// <summary>
            /// Triggers paired with their own spans; these drive the nested entries in list order.
            /// </summary>
            public FSharpList<Tuple<TriggerSymbolNode<SymbolContext>, ValueTuple<int, int>>> triggersWithRanges;
            public FSharpList<TriggerSymbolNode<SymbolContext>> triggers;
            public TypeDefinitionSymbolNode<SymbolContext> augmentedType;
            public ValueTuple<int, int> declarationRange;
            /// <summary>
            /// Open only while State is 2 or 3; it is null before the first trigger step and again
            /// after completion.
            /// </summary>
            public IEnumerator<Tuple<TriggerSymbolNode<SymbolContext>, ValueTuple<int, int>>> triggerEnumerator;
            /// <summary>
            /// 0 means not started, 1 means the field entry was just produced, 2 means the
            /// enumerator was just opened, 3 means a trigger entry was just produced, and 4 means
            /// finished.
            /// </summary>
            public int State;
            public ObjectIndexSearchResult<SymbolContext> current;

            public FieldIndexSequence(Options options, Identifier id, int rank, FSharpList<PropertySymbolNode<SymbolContext>> props, FSharpList<Tuple<TriggerSymbolNode<SymbolContext>, ValueTuple<int, int>>> triggersWithRanges, FSharpList<TriggerSymbolNode<SymbolContext>> triggers, TypeDefinitionSymbolNode<SymbolContext> augmentedType, ValueTuple<int, int> declarationRange, IEnumerator<Tuple<TriggerSymbolNode<SymbolContext>, ValueTuple<int, int>>> triggerEnumerator, int state, ObjectIndexSearchResult<SymbolContext> current)
            {
                this.options = options;
                this.id = id;
                Rank = rank;
                this.props = props;
                this.triggersWithRanges = triggersWithRanges;
                this.triggers = triggers;
                this.augmentedType = augmentedType;
                this.declarationRange = declarationRange;
                this.triggerEnumerator = triggerEnumerator;
                State = state;
                this.current = current;
            }

            /// <summary>
            /// Each call advances one step, returning 1 with current set when a value is ready and
            /// 0 once the sequence is exhausted.
            /// </summary>
            public override int GenerateNext(ref IEnumerable<ObjectIndexSearchResult<SymbolContext>> next)
            {
                bool advance;
                switch (State)
                {
                    // After the field entry, the trigger enumerator is opened and immediately
                    // advanced in the same call, so the first trigger is produced without an extra
                    // step.
                    case 1:
                        triggerEnumerator = ((IEnumerable<Tuple<TriggerSymbolNode<SymbolContext>, ValueTuple<int, int>>>)triggersWithRanges).GetEnumerator();
                        State = 2;
                        advance = true;
                        break;
                    // State 2 survives only if MoveNext threw after the enumerator was opened; a
                    // later call then ends the sequence without advancing again.
                    case 2:
                        advance = false;
                        break;
                    case 3:
                        advance = true;
                        break;
                    // A finished sequence keeps returning 0 and clears current on every further
                    // call.
                    case 4:
                        current = null;
                        return 0;
                    // The first call, from state 0, produces the field entry with the declaration
                    // range and moves to state 1.
                    default:
                        State = 1;
                        current = ObjectIndexSearchResult<SymbolContext>.NewFieldIndex(new FieldSymbolNode<SymbolContext>(FSharpOption<SymbolContext>.Some(options.Context), id, augmentedType, props, triggers, Rank), declarationRange);
                        return 1;
                }

                // Each successful MoveNext produces that trigger with its own span rather than the
                // field's range.
                if (advance && triggerEnumerator.MoveNext())
                {
                    var triggerWithRange = triggerEnumerator.Current;
                    State = 3;
                    current = ObjectIndexSearchResult<SymbolContext>.NewNestedTriggerIndex(triggerWithRange.Item1, triggerWithRange.Item2);
                    return 1;
                }

                // When the triggers are exhausted, the state is set to 4 before disposal so that a
                // repeated call or Close does not dispose the enumerator twice.
                State = 4;
                triggerEnumerator?.Dispose();
                triggerEnumerator = null;
                current = null;
                return 0;
            }

            /// <summary>
            /// Brings the sequence to state 4 whatever step it stopped at, disposing the trigger
            /// enumerator if it is open.
            /// </summary>
            public override void Close()
            {
                Exception error = null;
                // State is set to 4 before Dispose runs. If Dispose throws, the loop still exits,
                // and the recorded exception is rethrown afterwards.
                while (State != 4)
                {
                    try
                    {
                        switch (State)
                        {
                            // Only states 2 and 3 hold an open enumerator; states 0 and 1 need
                            // nothing released.
                            case 2:
                            case 3:
                                State = 4;
                                triggerEnumerator?.Dispose();
                                break;
                        }

                        State = 4;
                        current = null;
                    }
                    catch (Exception e)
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
            /// Reports that cleanup is needed only while the trigger enumerator is open, meaning in
            /// states 2 and 3.
            /// </summary>
            public override bool CheckClose
            {
                get
                {
                    switch (State)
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

            public override ObjectIndexSearchResult<SymbolContext> LastGenerated => current;

            /// <summary>
            /// Restarts from state 0 with the same field data and ranges, so a second enumeration
            /// repeats the field entry and every trigger entry.
            /// </summary>
            public override IEnumerator<ObjectIndexSearchResult<SymbolContext>> GetFreshEnumerator() =>
                new FieldIndexSequence(options, id, Rank, props, triggersWithRanges, triggers, augmentedType, declarationRange, null, 0, null);
        }

        /// <summary>
        /// First stage of the field-group closure: it captures the container level, optional
        /// number, identifier and folded fields and properties, and it defers the positions.
        /// </summary>
        internal sealed class FieldGroupSearch : OptimizedClosures.FSharpFunc<ContainerLevel, FSharpOption<int>, Identifier, Folded<FSharpList<Identifier>, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>, Folded<Property, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>, FSharpFunc<ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>>
        {
            public Options options;

            internal FieldGroupSearch(Options options)
            {
                this.options = options;
            }

            /// <summary>
            /// Passes itself as Parent to the returned position closure, mirroring KeyIndexFactory.
            /// </summary>
            public override FSharpFunc<ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> Invoke(ContainerLevel ctx, FSharpOption<int> no, Identifier id, Folded<FSharpList<Identifier>, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> fieldsacc, Folded<Property, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> pacc) =>
                new FieldGroupPositionSearch(options, this, ctx, no, id, fieldsacc, pacc);
        }

        internal sealed partial class FieldGroupPositionSearch : FSharpFunc<ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>
        {
            public Options options;
            public FieldGroupSearch Parent;
            public ContainerLevel ctx;
            /// <summary>
            /// The group number is optional, so a group declared without a number is carried as
            /// None.
            /// </summary>
            public FSharpOption<int> number;
            public Identifier id;
            public Folded<FSharpList<Identifier>, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> fieldsacc;
            public Folded<Property, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> pacc;

            internal FieldGroupPositionSearch(Options options, FieldGroupSearch parent, ContainerLevel ctx, FSharpOption<int> number, Identifier id, Folded<FSharpList<Identifier>, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> fieldsacc, Folded<Property, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> pacc)
            {
                this.options = options;
                Parent = parent;
                this.ctx = ctx;
                this.number = number;
                this.id = id;
                this.fieldsacc = fieldsacc;
                this.pacc = pacc;
            }
        }
    }
}
