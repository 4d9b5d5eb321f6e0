/*
 * Provides name-resolution helpers as hand-written F# sequence and function objects, plus two
 * static initializers that set up tracing and counter storage. ObjectReferenceSequence and
 * ScopedCandidateSequence each walk an input enumerable lazily and yield only the elements that
 * pass a resolution check. CandidateDetailsSequence yields a fixed set of labelled fields
 * describing one candidate. Every sequence follows the GeneratedSequenceBase protocol:
 * GenerateNext returns 1 with a value in current, or 0 when finished, and GetFreshEnumerator hands
 * out an independent copy so each enumeration restarts from state 0. ParentNamespaceUsings
 * computes the namespaces to search for a reference, and UsingPrinter prints one qualified name
 * per call.
 */
namespace App.NameResolution
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Runtime.CompilerServices;
    using Microsoft.FSharp.Collections;
    using Microsoft.FSharp.Core;
    using Microsoft.FSharp.Core.CompilerServices;
    using Vallavan.Basis;
    using Vallavan.Index;
    using Vallavan.Index.Symbol;
    using Vallavan.Syntax;
    using Vallavan.Workspace;
    using App.Comparison;

    internal static class ResolutionSequences
    {
        internal static int InitCount;

        /// <summary>
        /// Runs once, before the first use of ResolutionSequences, and sets up ObjectSymbolizer's
        /// trace and diagnostics flag.
        /// </summary>
        static ResolutionSequences()
        {
            ObjectSymbolizer.trace = new Trace<ObjectSymbolizer>(PrismActivitySources.activitySource);
            // InitializationGuard is written as 0 before the flag assignment and 1 after it;
            // Volatile.Write has release semantics, so a reader that sees 1 also sees the earlier
            // writes to trace and DIAGNOSTICS_ENABLED.
            System.Threading.Volatile.Write(ref ObjectSymbolizer.InitializationGuard, 0);
            ObjectSymbolizer.DIAGNOSTICS_ENABLED = false;
            System.Threading.Volatile.Write(ref ObjectSymbolizer.InitializationGuard, 1);
        }

        /// <summary>
        /// F# function value that writes one qualified name to the console; a single shared
        /// Instance is enough because it holds no state.
        /// </summary>
        internal sealed class UsingPrinter : FSharpFunc<QualifiedName, Unit>
        {
            internal static readonly UsingPrinter Instance = new UsingPrinter();

            internal UsingPrinter()
            {
            }

            public override Unit Invoke(QualifiedName usng)
            {
                // The separator option passed is Some('.'), and each printed line is indented by
                // four spaces.
                Console.WriteLine("    " + usng.ToAlString(FSharpOption<char>.Some('.')));
                // Compiled F# represents unit as null, so returning null is the unit result.
                return null;
            }
        }

        /// <summary>
        /// Lazily yields the value MatchCandidateObject finds for referredObject in each element of
        /// items, skipping elements with no match. State 0 is fresh, 1 means the enumerator was
        /// just opened, 2 means a value was yielded and the loop can resume, and 3 means finished
        /// and disposed.
        /// </summary>
        internal sealed class ObjectReferenceSequence : GeneratedSequenceBase<int>
        {
            public IObjectSymbolizerContext input;
            public ObjectReference referredObject;
            public Activity span;
            public IEnumerable<int> items;
            public IEnumerator<int> @enum;
            public int State;
            public int current;

            public ObjectReferenceSequence(
                IObjectSymbolizerContext input,
                ObjectReference referredObject,
                Activity span,
                IEnumerable<int> items,
                IEnumerator<int> @enum,
                int state,
                int current)
            {
                this.input = input;
                this.referredObject = referredObject;
                this.span = span;
                this.items = items;
                this.@enum = @enum;
                this.State = state;
                this.current = current;
            }

            public override int GenerateNext(ref IEnumerable<int> next)
            {
                switch (State)
                {
                    case 1:
                        return Complete();
                    case 2:
                        break;
                    case 3:
                        current = default(int);
                        return 0;
                    default:
                        // First call opens the enumerator over items. Opening it here rather than
                        // in the constructor keeps the sequence lazy and gives every
                        // GetFreshEnumerator copy its own enumerator.
                        @enum = items.GetEnumerator();
                        State = 1;
                        break;
                }
                // Resuming from state 2 re-enters this loop, and MoveNext advances past the
                // element that was just yielded.
                while (@enum.MoveNext())
                {
                    // Each element is passed together with the input context and the activity
                    // span. Only a Some result produces an output, so for items [a, b, c] where
                    // only b matches, the sequence yields exactly one value.
                    var found = ReferenceResolution.MatchCandidateObject(input, referredObject, span, @enum.Current);
                    if (found.IsSome)
                    {
                        State = 2;
                        current = found.Value;
                        // Returning 1 tells the base class that current holds a new element.
                        return 1;
                    }
                }
                // Running out of items goes through Complete, so the enumerator is disposed as
                // soon as enumeration ends and not only when Close is called.
                return Complete();
            }

            /// <summary>
            /// Marks the sequence finished, disposes the enumerator and clears current, then
            /// returns 0, the no-more-elements signal.
            /// </summary>
            private int Complete()
            {
                State = 3;
                @enum?.Dispose();
                @enum = null;
                current = default(int);
                return 0;
            }

            /// <summary>
            /// Called when a consumer stops early. The loop repeats until State reaches 3. An
            /// exception from Dispose is remembered, unwrapped if it is a RuntimeWrappedException,
            /// and rethrown only after the state is final.
            /// </summary>
            public override void Close()
            {
                Exception error = null;
                while (State != 3)
                {
                    try
                    {
                        // State 0 means no enumerator has been opened yet, so there is nothing to
                        // dispose.
                        if (State != 0)
                        {
                            // State is set to 3 before Dispose, so if Dispose throws, the loop
                            // still ends on its next check.
                            State = 3;
                            @enum?.Dispose();
                        }
                        State = 3;
                        current = default(int);
                    }
                    catch (Exception ex)
                    {
                        error = (Exception)(ex is RuntimeWrappedException wrapped ? wrapped.WrappedException : ex);
                    }
                }
                if (error != null)
                {
                    throw error;
                }
            }

            /// <summary>
            /// Only states 1 and 2 hold an open enumerator that Close must release.
            /// </summary>
            public override bool CheckClose => State != 0 && State != 3;

            public override int LastGenerated => current;

            /// <summary>
            /// Returns a copy in state 0 that shares the inputs but not the enumerator, so each
            /// foreach over the sequence starts again from the first item.
            /// </summary>
            public override IEnumerator<int> GetFreshEnumerator()
            {
                return new ObjectReferenceSequence(input, referredObject, span, items, null, 0, default(int));
            }
        }

        /// <summary>
        /// Yields five labelled pairs about one candidate in fixed order: candidate.symbol,
        /// candidate.namespace, candidate.module_id, candidate.object_type and
        /// candidate.object_name. Each value is computed only when its step is reached, so a
        /// consumer that stops after the first pair never calls input.Namespace or input.ModuleId.
        /// </summary>
        internal sealed class CandidateDetailsSequence : GeneratedSequenceBase<Tuple<string, object>>
        {
            public IObjectSymbolizerContext input;
            public int candidateObject;
            public QualifiedObjectReference qoref;
            public int State;
            public Tuple<string, object> current;

            public CandidateDetailsSequence(
                IObjectSymbolizerContext input,
                int candidateObject,
                QualifiedObjectReference qoref,
                int state,
                Tuple<string, object> current)
            {
                this.input = input;
                this.candidateObject = candidateObject;
                this.qoref = qoref;
                this.State = state;
                this.current = current;
            }

            public override int GenerateNext(ref IEnumerable<Tuple<string, object>> next)
            {
                // The state counts pairs already produced. State 0 yields the symbol, states 1
                // through 4 yield the next fields, state 5 moves to the terminal state 6, and
                // state 6 keeps returning 0.
                switch (State)
                {
                    case 1:
                        State = 2;
                        current = Tuple.Create<string, object>("candidate.namespace", input.Namespace(candidateObject));
                        return 1;
                    case 2:
                        State = 3;
                        current = Tuple.Create<string, object>("candidate.module_id", input.ModuleId(candidateObject));
                        return 1;
                    case 3:
                        State = 4;
                        // The last two fields are read from qoref, not from the input context.
                        current = Tuple.Create<string, object>("candidate.object_type", qoref.Object.Type);
                        return 1;
                    case 4:
                        State = 5;
                        current = Tuple.Create<string, object>("candidate.object_name", Typex_Reference.ObjectName(qoref.Object.Reference));
                        return 1;
                    case 5:
                        State = 6;
                        break;
                    case 6:
                        break;
                    default:
                        State = 1;
                        current = Tuple.Create<string, object>("candidate.symbol", candidateObject);
                        return 1;
                }
                current = null;
                return 0;
            }

            public override void Close()
            {
                // Holds no enumerator or other resource, so closing just jumps to the terminal
                // state; CheckClose is false for the same reason.
                State = 6;
            }

            public override bool CheckClose => false;

            public override Tuple<string, object> LastGenerated => current;

            public override IEnumerator<Tuple<string, object>> GetFreshEnumerator()
            {
                return new CandidateDetailsSequence(input, candidateObject, qoref, 0, null);
            }
        }

        /// <summary>
        /// Computes the namespaces to search when resolving reference, as a unit-taking F#
        /// function, so the work happens only when it is invoked.
        /// </summary>
        internal sealed class ParentNamespaceUsings : FSharpFunc<Unit, FSharpList<QualifiedName>>
        {
            public FSharpOption<QualifiedName> referrerNamespace;
            public FSharpList<QualifiedName> referrerUsings;
            public QualifiedName reference;

            internal ParentNamespaceUsings(
                FSharpOption<QualifiedName> referrerNamespace,
                FSharpList<QualifiedName> referrerUsings,
                QualifiedName reference)
            {
                this.referrerNamespace = referrerNamespace;
                this.referrerUsings = referrerUsings;
                this.reference = reference;
            }

            public override FSharpList<QualifiedName> Invoke(Unit unitVar)
            {
                // A dotted reference is looked up only in its own prefix: for A.B.C the single
                // result is A.B, and the referrer's namespace and usings are ignored.
                if (reference.Identifiers.Length > 1)
                {
                    var parent = new QualifiedName(reference.Identifiers.Slice(0, reference.Identifiers.Length - 1));
                    return FSharpList<QualifiedName>.Cons(parent, FSharpList<QualifiedName>.Empty);
                }
                // F# represents None as null, so this is the case where the referrer has no
                // namespace; an undotted reference then has no namespace to search.
                if (referrerNamespace is null)
                {
                    return FSharpList<QualifiedName>.Empty;
                }
                // For an undotted reference inside a namespace, the referrer's namespace comes
                // first, followed by its usings in their existing order.
                return FSharpList<QualifiedName>.Cons(referrerNamespace.Value, referrerUsings);
            }
        }

        /// <summary>
        /// Lazily filters candidates to those visible from the referrer. declaringObject maps each
        /// candidate to its declaring object, and the candidate is dropped unless the context
        /// places that object in a known scope for referrerModuleId. A candidate that survives
        /// either passes directly or is checked by FilterByNamespaceScope. Uses the same state
        /// numbering and disposal rules as ObjectReferenceSequence.
        /// </summary>
        internal sealed class ScopedCandidateSequence<T> : GeneratedSequenceBase<T>
        {
            public IObjectSymbolizerContext input;
            public IEnumerable<T> candidates;
            public FSharpFunc<T, int> declaringObject;
            public Guid referrerModuleId;
            public FSharpOption<QualifiedName> referrerNamespace;
            public QualifiedName reference;
            /// <summary>
            /// Deferred list of namespaces to consider; Lazy builds it on first use and then reuses
            /// it for later candidates.
            /// </summary>
            public Lazy<FSharpList<QualifiedName>> inScopeNamespaces;
            public IEnumerator<T> @enum;
            public int State;
            public T current;

            public ScopedCandidateSequence(
                IObjectSymbolizerContext input,
                IEnumerable<T> candidates,
                FSharpFunc<T, int> declaringObject,
                Guid referrerModuleId,
                FSharpOption<QualifiedName> referrerNamespace,
                QualifiedName reference,
                Lazy<FSharpList<QualifiedName>> inScopeNamespaces,
                IEnumerator<T> @enum,
                int state,
                T current)
            {
                this.input = input;
                this.candidates = candidates;
                this.declaringObject = declaringObject;
                this.referrerModuleId = referrerModuleId;
                this.referrerNamespace = referrerNamespace;
                this.reference = reference;
                this.inScopeNamespaces = inScopeNamespaces;
                this.@enum = @enum;
                this.State = state;
                this.current = current;
            }

            public override int GenerateNext(ref IEnumerable<T> next)
            {
                switch (State)
                {
                    case 1:
                        return Complete();
                    case 2:
                        break;
                    case 3:
                        current = default(T);
                        return 0;
                    default:
                        @enum = candidates.GetEnumerator();
                        State = 1;
                        break;
                }
                while (@enum.MoveNext())
                {
                    T candidate = @enum.Current;
                    int declaring = declaringObject.Invoke(candidate);
                    FSharpValueOption<T> match;
                    // The scope check comes first, so candidates whose declaring object lies
                    // outside the referrer's known scope are skipped without consulting
                    // namespaces.
                    if (input.IsObjectInKnownScope(referrerModuleId, declaring))
                    {
                        // Shortcut: a single-identifier reference to an object whose namespace is
                        // null matches without namespace filtering.
                        if (reference.Identifiers.Length <= 1 && input.Namespace(declaring) == null)
                        {
                            match = FSharpValueOption<T>.NewValueSome(candidate);
                        }
                        else
                        {
                            // All other cases, including every dotted reference, go to
                            // FilterByNamespaceScope, which returns a value option;
                            // inScopeNamespaces is passed still unevaluated.
                            match = ReferenceResolution.FilterByNamespaceScope<T>(referrerNamespace, reference, input, inScopeNamespaces, candidate, declaring, null);
                        }
                    }
                    else
                    {
                        match = FSharpValueOption<T>.ValueNone;
                    }
                    if (match.IsSome)
                    {
                        State = 2;
                        current = match.Value;
                        return 1;
                    }
                }
                return Complete();
            }

            private int Complete()
            {
                State = 3;
                @enum?.Dispose();
                @enum = null;
                current = default(T);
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
                        current = default(T);
                    }
                    catch (Exception ex)
                    {
                        error = (Exception)(ex is RuntimeWrappedException wrapped ? wrapped.WrappedException : ex);
                    }
                }
                if (error != null)
                {
                    throw error;
                }
            }

            public override bool CheckClose => State != 0 && State != 3;

            public override T LastGenerated => current;

            public override IEnumerator<T> GetFreshEnumerator()
            {
                return new ScopedCandidateSequence<T>(input, candidates, declaringObject, referrerModuleId, referrerNamespace, reference, inScopeNamespaces, null, 0, default(T));
            }
        }
    }

    internal static class NameResolutionProbeSetup
    {
        internal static int SetupCount;

        /// <summary>
        /// Runs once, before the first use of NameResolutionProbeSetup, and allocates
        /// NameResolutionProbe's storage. InitState is advanced to 2, 3, 4 and 5 by Volatile.Write
        /// after each field is assigned, so a reader of InitState can tell which fields are already
        /// set.
        /// </summary>
        static NameResolutionProbeSetup()
        {
            // counts and keysPerObject each get one zero slot per NameResolutionCounter member;
            // with three members, each array has length 3.
            var n = Enum.GetValues<NameResolutionCounter>().Length;
            NameResolutionProbe.counts = Microsoft.FSharp.Collections.ArrayModule.ZeroCreate<long>(n);
            System.Threading.Volatile.Write(ref NameResolutionProbe.InitState, 2);
            NameResolutionProbe.sync = new object();
            System.Threading.Volatile.Write(ref NameResolutionProbe.InitState, 3);
            // keysPerPass starts empty and is keyed by counter.
            NameResolutionProbe.keysPerPass = new System.Collections.Generic.Dictionary<NameResolutionCounter, HashSet<string>>();
            System.Threading.Volatile.Write(ref NameResolutionProbe.InitState, 4);
            NameResolutionProbe.keysPerObject = Microsoft.FSharp.Collections.ArrayModule.ZeroCreate<long>(n);
            System.Threading.Volatile.Write(ref NameResolutionProbe.InitState, 5);
        }
    }
}
