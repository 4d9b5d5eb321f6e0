/*
 * Counts instances per tracked type. TrackObject raises the type's counters and keeps the object
 * only through a weak reference. Reading Metrics first reaps collected objects from every type's
 * weak list and subtracts how many died from that type's alive count, then returns the counters of
 * every type. The dictionary keyed by type is shared across the whole process, and a type's entry
 * is created on its first TrackObject. TrackedResource reads the per-type static counters of
 * ResourceCounters with volatile reads, so values written on other threads are seen.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Microsoft.FSharp.Core;

namespace AgentRuntime
{
    internal static class TrackerBootstrap
    {
        /// <summary>The counters of ResourceCounters&lt;TOwner&gt; seen as a resource.</summary>
        [Serializable]
        internal sealed class TrackedResource<TOwner> : Vallavan.Basis.Cleanup.IGlobalResource
        {
            public Type Type => typeof(TOwner);
            public string TypeName => Vallavan.Basis.Cleanup.ResourceCounters<TOwner>.TypeName;
            public int NewCount => Volatile.Read(ref Vallavan.Basis.Cleanup.ResourceCounters<TOwner>.newCount);
            public int UseCount => Volatile.Read(ref Vallavan.Basis.Cleanup.ResourceCounters<TOwner>.useCount);
            public int AliveCount => Volatile.Read(ref Vallavan.Basis.Cleanup.ResourceCounters<TOwner>.aliveCount);
            public int ActiveCount => Volatile.Read(ref Vallavan.Basis.Cleanup.ResourceCounters<TOwner>.activeCount);
            public Vallavan.Basis.Cleanup.ResourceMetrics Snapshot => new Vallavan.Basis.Cleanup.ResourceMetrics(NewCount, AliveCount, UseCount, ActiveCount);
            public void OnNew() => Vallavan.Basis.Cleanup.ResourceCounters<TOwner>.OnNew();
            /// <summary>
            /// Subtracts atomically, so a reap on one thread cannot lose an update made on another;
            /// for example, alive 5 with 2 reaped gives 3.
            /// </summary>
            public void OnDead(int count) => Interlocked.Add(ref Vallavan.Basis.Cleanup.ResourceCounters<TOwner>.aliveCount, -count);
        }
    }
}

namespace Vallavan.Basis.Cleanup
{
    /// <summary>
    /// Counts the live objects of each tracked type: an object is counted when tracked and uncounted
    /// once the garbage collector has taken it (seen at the next reading of the metrics).
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Module)]
    public static class GlobalResourceTracker
    {
        private static readonly ConcurrentDictionary<Type, InternalGlobalResource> resources = new();

        private static class Holder<T>
        {
            /// <summary>
            /// Runs once per T when the static field is first used. GetOrAdd may call the factory
            /// twice under contention but keeps only one value, so every caller shares the same
            /// entry.
            /// </summary>
            internal static readonly InternalGlobalResource Instance = resources.GetOrAdd(typeof(T), _ =>
                new InternalGlobalResource { resource = ResourceCounters<T>.Resource, weakObjects = new WeakObjectList<object>() });
        }

        public static void TrackObject<T>(T @object) where T : class
        {
            // The entry is found by the static type T, so an object passed in as a base type is
            // counted under that base type.
            var tracked = Holder<T>.Instance;
            tracked.resource.OnNew();
            tracked.weakObjects.Add(@object);
        }

        /// <summary>The counters of every tracked type, after the collected objects are uncounted.</summary>
        public static IEnumerable<IGlobalResourceMetrics> Metrics
        {
            get
            {
                foreach (var tracked in resources.Values)
                {
                    int dead = tracked.weakObjects.Reap();
                    if (dead > 0) tracked.resource.OnDead(dead);
                }
                // ToList fixes at this moment which types are listed.
                return resources.Values.Select(tracked => (IGlobalResourceMetrics)tracked.resource).ToList();
            }
        }
    }
}
