/*
 * Turns sequences of object index search results into the symbol nodes they carry. Selector
 * functions read an optional property, parameter or type definition node from each result. The
 * node sequences then drop the empty options and yield the remaining nodes lazily, in source
 * order. PropertyNodesByNames chains a selector, a node sequence and a name predicate into an
 * eager F# list. The type-function factories build one search function per context type, and that
 * function passes the results to the matching Collect helper. The matchers keep one union case of
 * a result and pair its node with its integer pair.
 */
using System;
using System.Collections.Generic;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;

namespace Vallavan.Index.Symbol;

public static partial class ObjectSymbolIndexer
{
    internal sealed partial class PropertyNodeSequence : GeneratedSequenceBase<PropertySymbolNode<SymbolContext>>
    {
        /// <summary>
        /// Source of optional property nodes; it is kept so that GetFreshEnumerator can restart the
        /// enumeration from the beginning.
        /// </summary>
        public IEnumerable<FSharpValueOption<PropertySymbolNode<SymbolContext>>> arg;
        /// <summary>
        /// Enumerator over arg. It is opened on the first GenerateNext call, and it is disposed and
        /// set to null once the sequence finishes or is closed.
        /// </summary>
        public IEnumerator<FSharpValueOption<PropertySymbolNode<SymbolContext>>> @enum;
        /// <summary>
        /// Progress marker: 0 means not started, 1 means the enumerator was just opened, 2 means a
        /// value was yielded and the sequence can resume, and 3 means finished.
        /// </summary>
        public int State;
        /// <summary>
        /// Node most recently yielded. LastGenerated returns it, and it is reset to null whenever
        /// the sequence ends.
        /// </summary>
        public PropertySymbolNode<SymbolContext> current;

        /// <summary>
        /// Takes all four fields directly. GetFreshEnumerator passes null, 0 and null, so each new
        /// enumeration starts unopened.
        /// </summary>
        public PropertyNodeSequence(IEnumerable<FSharpValueOption<PropertySymbolNode<SymbolContext>>> arg, IEnumerator<FSharpValueOption<PropertySymbolNode<SymbolContext>>> @enum, int state, PropertySymbolNode<SymbolContext> current)
        {
            this.arg = arg;
            this.@enum = @enum;
            this.State = state;
            this.current = current;
        }

        /// <summary>
        /// Returns 1 after placing the next present node in current, and 0 once the source is
        /// exhausted. next is never assigned. For example, with a source of [Some a, None, Some b],
        /// the first call opens the enumerator and yields a. The second call skips None and yields
        /// b. The third call reaches the end, disposes the enumerator and returns 0, and every
        /// later call returns 0 at once.
        /// </summary>
        public override int GenerateNext(ref IEnumerable<PropertySymbolNode<SymbolContext>> next)
        {
            // A finished sequence stays finished and never reopens arg. Only GetFreshEnumerator
            // starts a new pass.
            if (State == 3)
            {
                current = null;
                return 0;
            }
            // Entering in state 1 falls straight through to the finishing block without touching
            // the enumerator.
            if (State != 1)
            {
                // State 0 is the only path that calls GetEnumerator. State 2 resumes MoveNext on
                // the enumerator that is already open, so no nodes are repeated.
                if (State != 2)
                {
                    @enum = arg.GetEnumerator();
                    State = 1;
                }
                while (@enum.MoveNext())
                {
                    FSharpValueOption<PropertySymbolNode<SymbolContext>> item = @enum.Current;
                    // None entries are skipped silently. Only Some values are ever yielded, so an
                    // all-None source yields nothing.
                    if (item.IsSome)
                    {
                        State = 2;
                        current = item.Item;
                        return 1;
                    }
                }
            }
            // Order matters here: the state is set to finished before Dispose, so a later Close or
            // GenerateNext does not dispose the enumerator a second time.
            State = 3;
            @enum?.Dispose();
            @enum = null;
            current = null;
            return 0;
        }

        /// <summary>
        /// Releases the enumerator if it may be open. If Dispose throws, the state is already 3, so
        /// the loop still ends, and the exception is rethrown after cleanup.
        /// </summary>
        public override void Close()
        {
            Exception error = null;
            while (State != 3)
            {
                try
                {
                    // In state 0 no enumerator exists yet, so only the fields are reset.
                    if (State != 0)
                    {
                        State = 3;
                        @enum?.Dispose();
                    }
                    State = 3;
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
        /// True only in states 1 and 2, the states in which an enumerator may still be open and
        /// Close has work to do.
        /// </summary>
        public override bool CheckClose => State != 0 && State != 3;

        public override PropertySymbolNode<SymbolContext> LastGenerated => current;

        /// <summary>
        /// Each call returns an independent instance over the same arg in state 0, so enumerating
        /// twice reads the source twice.
        /// </summary>
        public override IEnumerator<PropertySymbolNode<SymbolContext>> GetFreshEnumerator()
        {
            return new PropertyNodeSequence(arg, null, 0, null);
        }
    }

    /// <summary>
    /// Predicate that matches a property node whose identifier name equals the stored name,
    /// ignoring case with ordinal comparison. For example, "Width" matches "width".
    /// </summary>
    [Serializable]
    internal sealed class NameMatcher : FSharpFunc<PropertySymbolNode<SymbolContext>, bool>
    {
        public string name;

        internal NameMatcher(string name)
        {
            this.name = name;
        }

        public override bool Invoke(PropertySymbolNode<SymbolContext> pin)
        {
            return string.Equals(pin.identifier.Name, name, StringComparison.OrdinalIgnoreCase);
        }
    }

    /// <summary>
    /// Function that reduces search results to the property nodes whose names pass
    /// NameListPredicate against the captured names list.
    /// </summary>
    [Serializable]
    internal sealed class PropertyNodesByNames : FSharpFunc<IEnumerable<ObjectIndexSearchResult<SymbolContext>>, FSharpList<PropertySymbolNode<SymbolContext>>>
    {
        public FSharpList<string> names;

        internal PropertyNodesByNames(FSharpList<string> names)
        {
            this.names = names;
        }

        /// <summary>
        /// Works in three stages. First, each result is mapped to its optional Property. Next,
        /// FilteredPropertyNodeSequence drops results that have none. Finally, the rest is filtered
        /// by name. ToList forces the whole pipeline immediately and keeps source order. For
        /// results [r1 with p1, r2 without a property, r3 with p2], only p1 and p2 reach the name
        /// check.
        /// </summary>
        public override FSharpList<PropertySymbolNode<SymbolContext>> Invoke(IEnumerable<ObjectIndexSearchResult<SymbolContext>> xs)
        {
            // The predicate is built anew on every call, capturing the names stored in this
            // function.
            NameListPredicate predicate = new NameListPredicate(names);
            IEnumerable<FSharpValueOption<PropertySymbolNode<SymbolContext>>> properties = SeqModule.Map<ObjectIndexSearchResult<SymbolContext>, FSharpValueOption<PropertySymbolNode<SymbolContext>>>(PropertySelector.Instance, xs);
            return SeqModule.ToList(SeqModule.Filter<PropertySymbolNode<SymbolContext>>(predicate, new FilteredPropertyNodeSequence(properties, null, 0, null)));
        }
    }

    /// <summary>
    /// Stateless projection from a search result to its Property value option, so a single shared
    /// Instance serves every caller.
    /// </summary>
    [Serializable]
    internal sealed class PropertySelector : FSharpFunc<ObjectIndexSearchResult<SymbolContext>, FSharpValueOption<PropertySymbolNode<SymbolContext>>>
    {
        internal PropertySelector()
        {
        }

        public override FSharpValueOption<PropertySymbolNode<SymbolContext>> Invoke(ObjectIndexSearchResult<SymbolContext> x)
        {
            return x.Property;
        }

        internal static readonly PropertySelector Instance = new PropertySelector();
    }

    /// <summary>
    /// Same state machine as PropertyNodeSequence, fed with the mapped Property options inside
    /// PropertyNodesByNames.Invoke.
    /// </summary>
    [Serializable]
    internal sealed class FilteredPropertyNodeSequence : GeneratedSequenceBase<PropertySymbolNode<SymbolContext>>
    {
        public IEnumerable<FSharpValueOption<PropertySymbolNode<SymbolContext>>> arg;
        public IEnumerator<FSharpValueOption<PropertySymbolNode<SymbolContext>>> @enum;
        public int State;
        public PropertySymbolNode<SymbolContext> current;

        public FilteredPropertyNodeSequence(IEnumerable<FSharpValueOption<PropertySymbolNode<SymbolContext>>> arg, IEnumerator<FSharpValueOption<PropertySymbolNode<SymbolContext>>> @enum, int state, PropertySymbolNode<SymbolContext> current)
        {
            this.arg = arg;
            this.@enum = @enum;
            this.State = state;
            this.current = current;
        }

        /// <summary>
        /// Yields the Some values of arg in order, returning 1 per node and 0 at the end, with the
        /// same state transitions as PropertyNodeSequence.
        /// </summary>
        public override int GenerateNext(ref IEnumerable<PropertySymbolNode<SymbolContext>> next)
        {
            if (State == 3)
            {
                current = null;
                return 0;
            }
            if (State != 1)
            {
                if (State != 2)
                {
                    @enum = arg.GetEnumerator();
                    State = 1;
                }
                while (@enum.MoveNext())
                {
                    FSharpValueOption<PropertySymbolNode<SymbolContext>> item = @enum.Current;
                    if (item.IsSome)
                    {
                        State = 2;
                        current = item.Item;
                        return 1;
                    }
                }
            }
            State = 3;
            @enum?.Dispose();
            @enum = null;
            current = null;
            return 0;
        }

        /// <summary>
        /// Disposes the enumerator only if it was opened. An exception from Dispose is held until
        /// the state is 3, and is then rethrown.
        /// </summary>
        public override void Close()
        {
            Exception error = null;
            while (State != 3)
            {
                try
                {
                    if (State != 0)
                    {
                        State = 3;
                        @enum?.Dispose();
                    }
                    State = 3;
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

        public override bool CheckClose => State != 0 && State != 3;

        public override PropertySymbolNode<SymbolContext> LastGenerated => current;

        /// <summary>
        /// Returns a new unopened instance over the same arg, so each enumeration reads the mapped
        /// results from the start.
        /// </summary>
        public override IEnumerator<PropertySymbolNode<SymbolContext>> GetFreshEnumerator()
        {
            return new FilteredPropertyNodeSequence(arg, null, 0, null);
        }
    }

    /// <summary>
    /// Predicate that defers the name test to ContainsPropertyName, passing the node and the
    /// captured names list.
    /// </summary>
    [Serializable]
    internal sealed class NameListPredicate : FSharpFunc<PropertySymbolNode<SymbolContext>, bool>
    {
        public FSharpList<string> names;

        internal NameListPredicate(FSharpList<string> names)
        {
            this.names = names;
        }

        public override bool Invoke(PropertySymbolNode<SymbolContext> pin)
        {
            return ContainsPropertyName(pin, names);
        }
    }

    /// <summary>
    /// Type function whose Specialize produces a trigger search function for whatever context type
    /// the caller requests.
    /// </summary>
    [Serializable]
    internal sealed class ControlTypeFuncs : FSharpTypeFunc
    {
        internal ControlTypeFuncs()
        {
        }

        /// <summary>
        /// Builds a new TriggerSearchFunction on every call. Each one keeps this factory in its
        /// Factory field.
        /// </summary>
        public override object Specialize<TContext>()
        {
            return new TriggerSearchFunction<TContext>(this);
        }

        internal static readonly ControlTypeFuncs Instance = new ControlTypeFuncs();
    }

    /// <summary>
    /// Search function for a single context type. Invoke hands the whole result sequence to
    /// CollectTriggerSpans.
    /// </summary>
    [Serializable]
    internal sealed class TriggerSearchFunction<TContext> : FSharpFunc<IEnumerable<ObjectIndexSearchResult<TContext>>, FSharpList<Tuple<TriggerSymbolNode<TContext>, (int, int)>>>
    {
        public ControlTypeFuncs Factory;

        internal TriggerSearchFunction(ControlTypeFuncs factory)
        {
            Factory = factory;
        }

        public override FSharpList<Tuple<TriggerSymbolNode<TContext>, (int, int)>> Invoke(IEnumerable<ObjectIndexSearchResult<TContext>> xs)
        {
            return CollectTriggerSpans<TContext>(xs);
        }
    }

    /// <summary>
    /// Chooser that keeps only TriggerIndex results. It returns the node and its integer pair as
    /// Some, and returns None for every other kind of result.
    /// </summary>
    [Serializable]
    internal sealed class TriggerIndexMatcher<TContext> : FSharpFunc<ObjectIndexSearchResult<TContext>, FSharpOption<Tuple<TriggerSymbolNode<TContext>, (int, int)>>>
    {
        internal TriggerIndexMatcher()
        {
        }

        public override FSharpOption<Tuple<TriggerSymbolNode<TContext>, (int, int)>> Invoke(ObjectIndexSearchResult<TContext> x)
        {
            if (x is ObjectIndexSearchResult<TContext>.TriggerIndex trigger)
            {
                return FSharpOption<Tuple<TriggerSymbolNode<TContext>, (int, int)>>.Some(new Tuple<TriggerSymbolNode<TContext>, (int, int)>(trigger.Item1, trigger.Item2));
            }
            return FSharpOption<Tuple<TriggerSymbolNode<TContext>, (int, int)>>.None;
        }

        /// <summary>
        /// Because the class is generic, this static holds one shared instance for each closed
        /// TContext.
        /// </summary>
        internal static readonly TriggerIndexMatcher<TContext> Instance = new TriggerIndexMatcher<TContext>();
    }

    /// <summary>
    /// Type function whose Specialize produces a procedure search function for the requested
    /// context type.
    /// </summary>
    [Serializable]
    internal sealed class ActionTypeFuncs : FSharpTypeFunc
    {
        internal ActionTypeFuncs()
        {
        }

        public override object Specialize<TContext>()
        {
            return new ProcedureSearchFunction<TContext>(this);
        }

        internal static readonly ActionTypeFuncs Instance = new ActionTypeFuncs();
    }

    /// <summary>
    /// Search function for a single context type. Invoke hands the result sequence to
    /// CollectProcedureSpans.
    /// </summary>
    [Serializable]
    internal sealed class ProcedureSearchFunction<TContext> : FSharpFunc<IEnumerable<ObjectIndexSearchResult<TContext>>, FSharpList<Tuple<ProcedureSymbolNode<TContext>, (int, int)>>>
    {
        public ActionTypeFuncs Factory;

        internal ProcedureSearchFunction(ActionTypeFuncs factory)
        {
            Factory = factory;
        }

        public override FSharpList<Tuple<ProcedureSymbolNode<TContext>, (int, int)>> Invoke(IEnumerable<ObjectIndexSearchResult<TContext>> xs)
        {
            return CollectProcedureSpans<TContext>(xs);
        }
    }

    /// <summary>
    /// Chooser that keeps only ProcedureIndex results, returning their node and integer pair, and
    /// returns None for every other case.
    /// </summary>
    [Serializable]
    internal sealed class ProcedureIndexMatcher<TContext> : FSharpFunc<ObjectIndexSearchResult<TContext>, FSharpOption<Tuple<ProcedureSymbolNode<TContext>, (int, int)>>>
    {
        internal ProcedureIndexMatcher()
        {
        }

        public override FSharpOption<Tuple<ProcedureSymbolNode<TContext>, (int, int)>> Invoke(ObjectIndexSearchResult<TContext> x)
        {
            if (x is ObjectIndexSearchResult<TContext>.ProcedureIndex procedure)
            {
                return FSharpOption<Tuple<ProcedureSymbolNode<TContext>, (int, int)>>.Some(new Tuple<ProcedureSymbolNode<TContext>, (int, int)>(procedure.Item1, procedure.Item2));
            }
            return FSharpOption<Tuple<ProcedureSymbolNode<TContext>, (int, int)>>.None;
        }

        internal static readonly ProcedureIndexMatcher<TContext> Instance = new ProcedureIndexMatcher<TContext>();
    }

    /// <summary>
    /// Type function whose Specialize produces an event search function for the requested context
    /// type.
    /// </summary>
    [Serializable]
    internal sealed class EventResultFactory : FSharpTypeFunc
    {
        internal EventResultFactory()
        {
        }

        public override object Specialize<TContext>()
        {
            return new EventSearchFunction<TContext>(this);
        }

        internal static readonly EventResultFactory Instance = new EventResultFactory();
    }

    /// <summary>
    /// Search function for a single context type. Invoke hands the result sequence to
    /// CollectEventSpans.
    /// </summary>
    [Serializable]
    internal sealed class EventSearchFunction<TContext> : FSharpFunc<IEnumerable<ObjectIndexSearchResult<TContext>>, FSharpList<Tuple<EventSymbolNode<TContext>, (int, int)>>>
    {
        public EventResultFactory Factory;

        internal EventSearchFunction(EventResultFactory factory)
        {
            Factory = factory;
        }

        public override FSharpList<Tuple<EventSymbolNode<TContext>, (int, int)>> Invoke(IEnumerable<ObjectIndexSearchResult<TContext>> xs)
        {
            return CollectEventSpans<TContext>(xs);
        }
    }

    /// <summary>
    /// Chooser that keeps only EventIndex results, returning their node and integer pair, and
    /// returns None for every other case.
    /// </summary>
    [Serializable]
    internal sealed class EventIndexMatcher<TContext> : FSharpFunc<ObjectIndexSearchResult<TContext>, FSharpOption<Tuple<EventSymbolNode<TContext>, (int, int)>>>
    {
        internal EventIndexMatcher()
        {
        }

        public override FSharpOption<Tuple<EventSymbolNode<TContext>, (int, int)>> Invoke(ObjectIndexSearchResult<TContext> x)
        {
            if (x is ObjectIndexSearchResult<TContext>.EventIndex eventIndex)
            {
                return FSharpOption<Tuple<EventSymbolNode<TContext>, (int, int)>>.Some(new Tuple<EventSymbolNode<TContext>, (int, int)>(eventIndex.Item1, eventIndex.Item2));
            }
            return FSharpOption<Tuple<EventSymbolNode<TContext>, (int, int)>>.None;
        }

        internal static readonly EventIndexMatcher<TContext> Instance = new EventIndexMatcher<TContext>();
    }

    /// <summary>
    /// Stateless projection from a search result to its Parameter value option, shared through
    /// Instance.
    /// </summary>
    [Serializable]
    internal sealed class ParameterSelector : FSharpFunc<ObjectIndexSearchResult<SymbolContext>, FSharpValueOption<ParameterSymbolNode<SymbolContext>>>
    {
        internal ParameterSelector()
        {
        }

        public override FSharpValueOption<ParameterSymbolNode<SymbolContext>> Invoke(ObjectIndexSearchResult<SymbolContext> x)
        {
            return x.Parameter;
        }

        internal static readonly ParameterSelector Instance = new ParameterSelector();
    }

    /// <summary>
    /// Yields the present parameter nodes from a sequence of Parameter options. Its states and its
    /// Close behaviour match PropertyNodeSequence.
    /// </summary>
    [Serializable]
    internal sealed class ParameterNodeSequence : GeneratedSequenceBase<ParameterSymbolNode<SymbolContext>>
    {
        public IEnumerable<FSharpValueOption<ParameterSymbolNode<SymbolContext>>> arg;
        public IEnumerator<FSharpValueOption<ParameterSymbolNode<SymbolContext>>> @enum;
        public int State;
        public ParameterSymbolNode<SymbolContext> current;

        public ParameterNodeSequence(IEnumerable<FSharpValueOption<ParameterSymbolNode<SymbolContext>>> arg, IEnumerator<FSharpValueOption<ParameterSymbolNode<SymbolContext>>> @enum, int state, ParameterSymbolNode<SymbolContext> current)
        {
            this.arg = arg;
            this.@enum = @enum;
            this.State = state;
            this.current = current;
        }

        /// <summary>
        /// Returns 1 with current set to the next Some value, and returns 0 once the source is
        /// exhausted, disposing the enumerator at that point.
        /// </summary>
        public override int GenerateNext(ref IEnumerable<ParameterSymbolNode<SymbolContext>> next)
        {
            if (State == 3)
            {
                current = null;
                return 0;
            }
            if (State != 1)
            {
                if (State != 2)
                {
                    @enum = arg.GetEnumerator();
                    State = 1;
                }
                while (@enum.MoveNext())
                {
                    FSharpValueOption<ParameterSymbolNode<SymbolContext>> item = @enum.Current;
                    if (item.IsSome)
                    {
                        State = 2;
                        current = item.Item;
                        return 1;
                    }
                }
            }
            State = 3;
            @enum?.Dispose();
            @enum = null;
            current = null;
            return 0;
        }

        public override void Close()
        {
            Exception error = null;
            while (State != 3)
            {
                try
                {
                    if (State != 0)
                    {
                        State = 3;
                        @enum?.Dispose();
                    }
                    State = 3;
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

        public override bool CheckClose => State != 0 && State != 3;

        public override ParameterSymbolNode<SymbolContext> LastGenerated => current;

        /// <summary>
        /// Returns a new unopened instance over the same arg, so the parameter options are
        /// re-enumerated from the start.
        /// </summary>
        public override IEnumerator<ParameterSymbolNode<SymbolContext>> GetFreshEnumerator()
        {
            return new ParameterNodeSequence(arg, null, 0, null);
        }
    }

    /// <summary>
    /// Stateless projection from a search result to its TypeDefinition value option, shared through
    /// Instance.
    /// </summary>
    [Serializable]
    internal sealed class TypeDefinitionSelector : FSharpFunc<ObjectIndexSearchResult<SymbolContext>, FSharpValueOption<TypeDefinitionSymbolNode<SymbolContext>>>
    {
        internal TypeDefinitionSelector()
        {
        }

        public override FSharpValueOption<TypeDefinitionSymbolNode<SymbolContext>> Invoke(ObjectIndexSearchResult<SymbolContext> x)
        {
            return x.TypeDefinition;
        }

        internal static readonly TypeDefinitionSelector Instance = new TypeDefinitionSelector();
    }

    [Serializable]
    internal sealed partial class TypeDefinitionNodeSequence : GeneratedSequenceBase<TypeDefinitionSymbolNode<SymbolContext>>
    {
        /// <summary>
        /// Source of optional type definition nodes, reused by GetFreshEnumerator.
        /// </summary>
        public IEnumerable<FSharpValueOption<TypeDefinitionSymbolNode<SymbolContext>>> arg;
        public IEnumerator<FSharpValueOption<TypeDefinitionSymbolNode<SymbolContext>>> @enum;
        public int State;
        public TypeDefinitionSymbolNode<SymbolContext> current;

        public TypeDefinitionNodeSequence(IEnumerable<FSharpValueOption<TypeDefinitionSymbolNode<SymbolContext>>> arg, IEnumerator<FSharpValueOption<TypeDefinitionSymbolNode<SymbolContext>>> @enum, int state, TypeDefinitionSymbolNode<SymbolContext> current)
        {
            this.arg = arg;
            this.@enum = @enum;
            this.State = state;
            this.current = current;
        }

        // Yields the Some values of arg in order (state 0 not started, 1/2 reading, 3 finished).
        public override int GenerateNext(ref IEnumerable<TypeDefinitionSymbolNode<SymbolContext>> next)
        {
            if (State == 3)
            {
                current = null;
                return 0;
            }
            if (State != 1)
            {
                if (State != 2)
                {
                    @enum = arg.GetEnumerator();
                    State = 1;
                }
                while (@enum.MoveNext())
                {
                    FSharpValueOption<TypeDefinitionSymbolNode<SymbolContext>> item = @enum.Current;
                    if (item.IsSome)
                    {
                        State = 2;
                        current = item.Item;
                        return 1;
                    }
                }
            }
            State = 3;
            @enum?.Dispose();
            @enum = null;
            current = null;
            return 0;
        }

        /// <summary>
        /// Makes a single pass with no loop and no exception capture. If Dispose throws, the method
        /// exits before State and current are reset.
        /// </summary>
        public override void Close()
        {
            // The enumerator can only be open in states 1 and 2. In state 0 there is nothing to
            // dispose, and in state 3 it was already disposed and set to null.
            if (State != 0 && State != 3)
                @enum?.Dispose();
            State = 3;
            current = null;
        }

        /// <summary>
        /// Reports that Close has work to do only while an enumerator may be open.
        /// </summary>
        public override bool CheckClose => State != 0 && State != 3;

        public override TypeDefinitionSymbolNode<SymbolContext> LastGenerated => current;

        /// <summary>
        /// Starts a new unopened pass over the same arg each time it is called.
        /// </summary>
        public override IEnumerator<TypeDefinitionSymbolNode<SymbolContext>> GetFreshEnumerator() =>
            new TypeDefinitionNodeSequence(arg, null, 0, null);
    }
}
