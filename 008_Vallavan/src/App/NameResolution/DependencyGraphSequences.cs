/*
 * Builds lazy sequences over a dependency graph that maps each node to a set of integer ids for
 * each dependency kind. Two state machines built on GeneratedSequenceBase walk one source node's
 * ids, either for every kind it has or for one requested kind. Each hands every (id, kind, source)
 * tuple to caller functions and yields the results. The chooser keeps values returned as
 * ValueSome, while the filter-mapper yields the map result for tuples the filter accepts.
 * GenerateNext, Close and CheckClose share each object's enumerators and state number, and a small
 * adapter turns an IComparer into a two-argument F# function.
 */
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using Vallavan.Index;
using System;
using System.Collections.Frozen;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace App.NameResolution;

internal static partial class DependencyGraphSequences
{
    /// <summary>
    /// Yields the ValueSome results of the chooser over the source node's dependency ids. The state
    /// field records where the walk stopped: 0 not started, 1 between kinds, 2 a kind's ids just
    /// opened, 3 paused after a yield inside a kind, 4 the requested kind's ids just opened, 5
    /// paused after a yield in the requested kind, 6 finished.
    /// </summary>
    [Serializable]
    internal sealed class DependencyChooser<TResult> : GeneratedSequenceBase<TResult>
    {
        /// <summary>
        /// For each node, the ids it depends on, grouped by dependency kind; read but never changed
        /// here.
        /// </summary>
        public FrozenDictionary<ObjectGraphNode, FrozenDictionary<ObjectDependencyKind, FrozenSet<int>>> graph;

        /// <summary>
        /// Node whose dependencies are walked; passed as the third item of every tuple given to the
        /// chooser.
        /// </summary>
        public ObjectGraphNode source;

        public FSharpFunc<Tuple<int, ObjectDependencyKind, ObjectGraphNode>, FSharpValueOption<TResult>> chooser;

        /// <summary>
        /// None (null) walks every kind of the source; Some restricts the walk to that one kind.
        /// </summary>
        public FSharpOption<ObjectDependencyKind> dependencyType;

        /// <summary>
        /// Kind whose ids are being walked in all-kinds mode; reset to default when that kind's ids
        /// are finished.
        /// </summary>
        public ObjectDependencyKind groupKind;

        /// <summary>
        /// Kind copied from dependencyType in single-kind mode; reset to default when the walk ends
        /// or the kind is absent.
        /// </summary>
        public ObjectDependencyKind requestedKind;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public IEnumerator<KeyValuePair<ObjectDependencyKind, FrozenSet<int>>> kindsEnumerator;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public IEnumerator<int> idsEnumerator;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public IEnumerator<int> requestedIdsEnumerator;

        /// <summary>
        /// Resume point shared by GenerateNext, Close and CheckClose, using the values 0 to 6
        /// listed on the class.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public int state;

        /// <summary>
        /// Value returned by LastGenerated; cleared to default whenever the walk ends so no stale
        /// result is held.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public TResult current;

        /// <summary>
        /// Every field is taken as given; GetFreshEnumerator passes state 0, null enumerators and
        /// default kinds so a new walk starts from the graph lookup.
        /// </summary>
        public DependencyChooser(FrozenDictionary<ObjectGraphNode, FrozenDictionary<ObjectDependencyKind, FrozenSet<int>>> graph, ObjectGraphNode source, FSharpFunc<Tuple<int, ObjectDependencyKind, ObjectGraphNode>, FSharpValueOption<TResult>> chooser, FSharpOption<ObjectDependencyKind> dependencyType, ObjectDependencyKind groupKind, ObjectDependencyKind requestedKind, IEnumerator<KeyValuePair<ObjectDependencyKind, FrozenSet<int>>> kindsEnumerator, IEnumerator<int> idsEnumerator, IEnumerator<int> requestedIdsEnumerator, int state, TResult current)
        {
            this.graph = graph;
            this.source = source;
            this.chooser = chooser;
            this.dependencyType = dependencyType;
            this.groupKind = groupKind;
            this.requestedKind = requestedKind;
            this.kindsEnumerator = kindsEnumerator;
            this.idsEnumerator = idsEnumerator;
            this.requestedIdsEnumerator = requestedIdsEnumerator;
            this.state = state;
            this.current = current;
        }

        /// <summary>
        /// Returns 1 when current holds a new value and 0 when the sequence is over. The switch
        /// resumes a paused walk, and only state 0 falls through to the initial lookup.
        /// </summary>
        public override int GenerateNext(ref IEnumerable<TResult> next)
        {
            switch (state)
            {
                case 1:
                    // Being in state 1 at entry means the walk stopped between kinds, so it is
                    // ended rather than continued.
                    return EndAllKinds();
                case 2:
                    // State 2 means this kind's ids were opened but nothing was yielded from them,
                    // so they are dropped and the walk moves on to the next kind.
                    EndKindIds();
                    return ContinueAllKinds(false);
                case 3:
                    return ContinueAllKinds(true);
                case 4:
                    return EndRequestedKind();
                case 5:
                    return ContinueRequestedKind();
                case 6:
                    current = default(TResult);
                    return 0;
            }
            // A source missing from the graph gives an empty sequence, and no enumerator is
            // opened.
            FrozenDictionary<ObjectDependencyKind, FrozenSet<int>> value = null;
            if (!graph.TryGetValue(source, out value))
            {
                state = 6;
                current = default(TResult);
                return 0;
            }
            // An F# None option is null, so a null here selects the all-kinds walk.
            if (dependencyType == null)
            {
                kindsEnumerator = ((IEnumerable<KeyValuePair<ObjectDependencyKind, FrozenSet<int>>>)value).GetEnumerator();
                state = 1;
                return ContinueAllKinds(false);
            }
            requestedKind = dependencyType.Value;
            FrozenSet<int> ids = null;
            // If the source has no ids of the requested kind, the sequence is empty. Example: a
            // source with only kind A, requested kind B, returns 0 on the first call.
            if (!value.TryGetValue(requestedKind, out ids))
            {
                requestedKind = default(ObjectDependencyKind);
                state = 6;
                current = default(TResult);
                return 0;
            }
            requestedIdsEnumerator = ((IEnumerable<int>)ids).GetEnumerator();
            state = 4;
            return ContinueRequestedKind();
        }

        /// <summary>
        /// inKind says whether idsEnumerator is open and should be read before advancing to the
        /// next kind. Example: kinds A:{1,2}, B:{3} and a chooser that keeps even ids. The first
        /// call yields 2 in state 3. The next call finds no more A ids, closes them, opens B,
        /// rejects 3, runs out of kinds and returns 0.
        /// </summary>
        private int ContinueAllKinds(bool inKind)
        {
            while (true)
            {
                if (inKind)
                {
                    while (idsEnumerator.MoveNext())
                    {
                        int id = idsEnumerator.Current;
                        FSharpValueOption<TResult> chosen = chooser.Invoke(new Tuple<int, ObjectDependencyKind, ObjectGraphNode>(id, groupKind, source));
                        // Tag 1 is ValueSome. ValueNone ids are skipped without yielding.
                        if (chosen.Tag == 1)
                        {
                            // State 3 makes the next GenerateNext continue this same ids
                            // enumerator instead of reopening the kind.
                            state = 3;
                            current = chosen.Item;
                            return 1;
                        }
                    }
                    // Closing this kind's ids sets state 1 before kindsEnumerator moves, so a
                    // failure there still leaves only the outer enumerator to dispose.
                    EndKindIds();
                }
                if (!kindsEnumerator.MoveNext())
                {
                    return EndAllKinds();
                }
                KeyValuePair<ObjectDependencyKind, FrozenSet<int>> keyValuePair = kindsEnumerator.Current;
                groupKind = keyValuePair.Key;
                idsEnumerator = ((IEnumerable<int>)keyValuePair.Value).GetEnumerator();
                // State 2 marks that an ids enumerator is now open and must be disposed by Close
                // if the walk stops here.
                state = 2;
                inKind = true;
            }
        }

        /// <summary>
        /// Disposes the current kind's ids enumerator and falls back to state 1, where only
        /// kindsEnumerator is still open.
        /// </summary>
        private void EndKindIds()
        {
            state = 1;
            LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<int>>(idsEnumerator);
            idsEnumerator = null;
            groupKind = default(ObjectDependencyKind);
        }

        /// <summary>
        /// Final step of the all-kinds walk: disposes the outer enumerator, marks the sequence
        /// finished and returns 0.
        /// </summary>
        private int EndAllKinds()
        {
            state = 6;
            LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<KeyValuePair<ObjectDependencyKind, FrozenSet<int>>>>(kindsEnumerator);
            kindsEnumerator = null;
            current = default(TResult);
            return 0;
        }

        /// <summary>
        /// Single-kind counterpart of ContinueAllKinds: it yields the next ValueSome result in
        /// state 5, or ends the walk once the ids run out.
        /// </summary>
        private int ContinueRequestedKind()
        {
            while (requestedIdsEnumerator.MoveNext())
            {
                int id = requestedIdsEnumerator.Current;
                FSharpValueOption<TResult> chosen = chooser.Invoke(new Tuple<int, ObjectDependencyKind, ObjectGraphNode>(id, requestedKind, source));
                if (chosen.Tag == 1)
                {
                    state = 5;
                    current = chosen.Item;
                    return 1;
                }
            }
            return EndRequestedKind();
        }

        /// <summary>
        /// Disposes the requested kind's enumerator and finishes the sequence; it is also called
        /// directly when GenerateNext resumes in state 4.
        /// </summary>
        private int EndRequestedKind()
        {
            state = 6;
            LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<int>>(requestedIdsEnumerator);
            requestedIdsEnumerator = null;
            requestedKind = default(ObjectDependencyKind);
            current = default(TResult);
            return 0;
        }

        /// <summary>
        /// Disposes whatever enumerators the current state still holds and leaves state 6. The loop
        /// retries until state 6 is reached, and only the last caught exception is rethrown
        /// afterward.
        /// </summary>
        public override void Close()
        {
            Exception ex = null;
            while (state != 6)
            {
                try
                {
                    switch (state)
                    {
                        // State 6 is set before Dispose, so a throwing Dispose is not retried on
                        // the next loop pass.
                        case 1:
                            state = 6;
                            LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<KeyValuePair<ObjectDependencyKind, FrozenSet<int>>>>(kindsEnumerator);
                            break;
                        case 2:
                        case 3:
                            // Setting state 1 first means that if disposing the ids enumerator
                            // throws, the next loop pass still disposes kindsEnumerator.
                            state = 1;
                            LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<int>>(idsEnumerator);
                            state = 6;
                            LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<KeyValuePair<ObjectDependencyKind, FrozenSet<int>>>>(kindsEnumerator);
                            break;
                        case 4:
                        case 5:
                            state = 6;
                            LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<int>>(requestedIdsEnumerator);
                            break;
                    }
                    state = 6;
                    current = default(TResult);
                }
                catch (Exception ex2)
                {
                    // A RuntimeWrappedException is unwrapped to its inner object, which is then
                    // cast to Exception and kept for rethrow.
                    object obj = ((ex2 is RuntimeWrappedException) ? ((RuntimeWrappedException)(object)ex2).WrappedException : ex2);
                    Exception ex3 = (Exception)obj;
                    ex = ex3;
                }
            }
            if (ex != null)
            {
                throw ex;
            }
        }

        /// <summary>
        /// True in states 1 through 5, where at least one enumerator may still be open and Close
        /// has work to do.
        /// </summary>
        public override bool CheckClose
        {
            get
            {
                switch (state)
                {
                    case 1:
                    case 2:
                    case 3:
                    case 4:
                    case 5:
                        return true;
                    default:
                        return false;
                }
            }
        }

        [DebuggerNonUserCode]
        public override TResult LastGenerated => current;

        /// <summary>
        /// Each new enumeration gets its own object and state, so several enumerations of the same
        /// sequence do not share a walk.
        /// </summary>
        [DebuggerNonUserCode]
        public override IEnumerator<TResult> GetFreshEnumerator()
        {
            return new DependencyChooser<TResult>(graph, source, chooser, dependencyType, default(ObjectDependencyKind), default(ObjectDependencyKind), null, null, null, 0, default(TResult));
        }
    }

    /// <summary>
    /// Same walk as DependencyChooser, but it takes a filter and a map instead of one chooser. Ids
    /// the filter rejects are skipped, and an accepted id yields the map result for the same tuple
    /// values.
    /// </summary>
    [Serializable]
    internal sealed class DependencyFilterMapper<Result> : GeneratedSequenceBase<Result>
    {
        public FrozenDictionary<ObjectGraphNode, FrozenDictionary<ObjectDependencyKind, FrozenSet<int>>> graph;

        public ObjectGraphNode source;

        /// <summary>
        /// Predicate over (id, kind, source); map runs only for tuples it returns true for.
        /// </summary>
        public FSharpFunc<Tuple<int, ObjectDependencyKind, ObjectGraphNode>, bool> filter;

        /// <summary>
        /// Projection applied to an accepted tuple; it receives a newly allocated tuple with the
        /// same values the filter saw.
        /// </summary>
        public FSharpFunc<Tuple<int, ObjectDependencyKind, ObjectGraphNode>, Result> map;

        public FSharpOption<ObjectDependencyKind> dependencyType;

        public ObjectDependencyKind groupKind;

        public ObjectDependencyKind requestedKind;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public IEnumerator<KeyValuePair<ObjectDependencyKind, FrozenSet<int>>> kindsEnumerator;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public IEnumerator<int> idsEnumerator;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public IEnumerator<int> requestedIdsEnumerator;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public int state;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Result current;

        public DependencyFilterMapper(FrozenDictionary<ObjectGraphNode, FrozenDictionary<ObjectDependencyKind, FrozenSet<int>>> graph, ObjectGraphNode source, FSharpFunc<Tuple<int, ObjectDependencyKind, ObjectGraphNode>, bool> filter, FSharpFunc<Tuple<int, ObjectDependencyKind, ObjectGraphNode>, Result> map, FSharpOption<ObjectDependencyKind> dependencyType, ObjectDependencyKind groupKind, ObjectDependencyKind requestedKind, IEnumerator<KeyValuePair<ObjectDependencyKind, FrozenSet<int>>> kindsEnumerator, IEnumerator<int> idsEnumerator, IEnumerator<int> requestedIdsEnumerator, int state, Result current)
        {
            this.graph = graph;
            this.source = source;
            this.filter = filter;
            this.map = map;
            this.dependencyType = dependencyType;
            this.groupKind = groupKind;
            this.requestedKind = requestedKind;
            this.kindsEnumerator = kindsEnumerator;
            this.idsEnumerator = idsEnumerator;
            this.requestedIdsEnumerator = requestedIdsEnumerator;
            this.state = state;
            this.current = current;
        }

        /// <summary>
        /// Returns 1 with current set, or 0 at the end, following the same state numbers and resume
        /// rules as DependencyChooser.
        /// </summary>
        public override int GenerateNext(ref IEnumerable<Result> next)
        {
            switch (state)
            {
                case 1:
                    return EndAllKinds();
                case 2:
                    EndKindIds();
                    return ContinueAllKinds(false);
                case 3:
                    return ContinueAllKinds(true);
                case 4:
                    return EndRequestedKind();
                case 5:
                    return ContinueRequestedKind();
                case 6:
                    current = default(Result);
                    return 0;
            }
            FrozenDictionary<ObjectDependencyKind, FrozenSet<int>> value = null;
            if (!graph.TryGetValue(source, out value))
            {
                state = 6;
                current = default(Result);
                return 0;
            }
            if (dependencyType == null)
            {
                kindsEnumerator = ((IEnumerable<KeyValuePair<ObjectDependencyKind, FrozenSet<int>>>)value).GetEnumerator();
                state = 1;
                return ContinueAllKinds(false);
            }
            requestedKind = dependencyType.Value;
            FrozenSet<int> ids = null;
            if (!value.TryGetValue(requestedKind, out ids))
            {
                requestedKind = default(ObjectDependencyKind);
                state = 6;
                current = default(Result);
                return 0;
            }
            requestedIdsEnumerator = ((IEnumerable<int>)ids).GetEnumerator();
            state = 4;
            return ContinueRequestedKind();
        }

        /// <summary>
        /// If the filter accepts an id, the map result is stored, state 3 is set and 1 is returned.
        /// Otherwise it moves through the kind's ids and then to the next kind, until kinds run
        /// out.
        /// </summary>
        private int ContinueAllKinds(bool inKind)
        {
            while (true)
            {
                if (inKind)
                {
                    while (idsEnumerator.MoveNext())
                    {
                        int id = idsEnumerator.Current;
                        if (filter.Invoke(new Tuple<int, ObjectDependencyKind, ObjectGraphNode>(id, groupKind, source)))
                        {
                            Result item = map.Invoke(new Tuple<int, ObjectDependencyKind, ObjectGraphNode>(id, groupKind, source));
                            state = 3;
                            current = item;
                            return 1;
                        }
                    }
                    EndKindIds();
                }
                if (!kindsEnumerator.MoveNext())
                {
                    return EndAllKinds();
                }
                KeyValuePair<ObjectDependencyKind, FrozenSet<int>> keyValuePair = kindsEnumerator.Current;
                groupKind = keyValuePair.Key;
                idsEnumerator = ((IEnumerable<int>)keyValuePair.Value).GetEnumerator();
                state = 2;
                inKind = true;
            }
        }

        private void EndKindIds()
        {
            state = 1;
            LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<int>>(idsEnumerator);
            idsEnumerator = null;
            groupKind = default(ObjectDependencyKind);
        }

        private int EndAllKinds()
        {
            state = 6;
            LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<KeyValuePair<ObjectDependencyKind, FrozenSet<int>>>>(kindsEnumerator);
            kindsEnumerator = null;
            current = default(Result);
            return 0;
        }

        /// <summary>
        /// Walks only the requested kind's ids, pausing in state 5 after each accepted id.
        /// </summary>
        private int ContinueRequestedKind()
        {
            while (requestedIdsEnumerator.MoveNext())
            {
                int id = requestedIdsEnumerator.Current;
                if (filter.Invoke(new Tuple<int, ObjectDependencyKind, ObjectGraphNode>(id, requestedKind, source)))
                {
                    Result item = map.Invoke(new Tuple<int, ObjectDependencyKind, ObjectGraphNode>(id, requestedKind, source));
                    state = 5;
                    current = item;
                    return 1;
                }
            }
            return EndRequestedKind();
        }

        private int EndRequestedKind()
        {
            state = 6;
            LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<int>>(requestedIdsEnumerator);
            requestedIdsEnumerator = null;
            requestedKind = default(ObjectDependencyKind);
            current = default(Result);
            return 0;
        }

        /// <summary>
        /// Uses the same disposal order as DependencyChooser.Close: the inner ids enumerator before
        /// kindsEnumerator, and state 6 set before the final Dispose.
        /// </summary>
        public override void Close()
        {
            Exception ex = null;
            while (state != 6)
            {
                try
                {
                    switch (state)
                    {
                        case 1:
                            state = 6;
                            LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<KeyValuePair<ObjectDependencyKind, FrozenSet<int>>>>(kindsEnumerator);
                            break;
                        case 2:
                        case 3:
                            state = 1;
                            LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<int>>(idsEnumerator);
                            state = 6;
                            LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<KeyValuePair<ObjectDependencyKind, FrozenSet<int>>>>(kindsEnumerator);
                            break;
                        case 4:
                        case 5:
                            state = 6;
                            LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<int>>(requestedIdsEnumerator);
                            break;
                    }
                    state = 6;
                    current = default(Result);
                }
                catch (Exception ex2)
                {
                    object obj = ((ex2 is RuntimeWrappedException) ? ((RuntimeWrappedException)(object)ex2).WrappedException : ex2);
                    Exception ex3 = (Exception)obj;
                    ex = ex3;
                }
            }
            if (ex != null)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Reports whether Close must still release an enumerator, which is true for states 1
        /// through 5.
        /// </summary>
        public override bool CheckClose
        {
            get
            {
                switch (state)
                {
                    case 1:
                    case 2:
                    case 3:
                    case 4:
                    case 5:
                        return true;
                    default:
                        return false;
                }
            }
        }

        [DebuggerNonUserCode]
        public override Result LastGenerated => current;

        [DebuggerNonUserCode]
        public override IEnumerator<Result> GetFreshEnumerator()
        {
            return new DependencyFilterMapper<Result>(graph, source, filter, map, dependencyType, default(ObjectDependencyKind), default(ObjectDependencyKind), null, null, null, 0, default(Result));
        }
    }

    /// <summary>
    /// Wraps an IComparer&lt;T&gt; as an F# two-argument function so it can be called with both
    /// arguments at once through OptimizedClosures.
    /// </summary>
    [Serializable]
    internal sealed class ComparerFunction<T> : OptimizedClosures.FSharpFunc<T, T, int>
    {
        public IComparer<T> comparer;

        [DebuggerNonUserCode]
        internal ComparerFunction(IComparer<T> comparer)
        {
            this.comparer = comparer;
        }

        /// <summary>
        /// Returns the comparer's own sign convention unchanged: negative, zero or positive for a
        /// before, equal to, or after b.
        /// </summary>
        public override int Invoke(T a, T b)
        {
            return comparer.Compare(a, b);
        }
    }
}
