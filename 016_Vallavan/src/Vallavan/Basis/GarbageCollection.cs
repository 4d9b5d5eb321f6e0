/*
 * Forces full garbage collections, either once synchronously or repeatedly inside F# async
 * workflows that pause 10 ms after each pass. Each pass runs a blocking, compacting collection of
 * every generation, waits for finalizers, then collects again. The time-bounded loop creates a
 * self-cancelling token source when the workflow starts, disposes it through Using, and checks it
 * before each pass. The count-bounded loop walks a 0-based integer range, and the synchronous
 * entry point blocks until that loop finishes with the default count.
 */
using System;
using System.Diagnostics;
using System.Threading;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;

namespace Vallavan.Basis;

/// <summary>
/// Utilities for forcing garbage collection.
/// </summary>
public static class GarbageCollection
{
    /// <summary>
    /// Default number of GC iterations for <see cref="collectSync"/>.
    /// </summary>
    [Literal]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public const System.Int32 DefaultIterationCount = 3;

    /// <summary>
    /// Trigger a blocking full garbage collection with finalization and compaction.
    /// </summary>
    public static void collect()
    {
        // The first collection queues unreachable finalizable objects, and waiting lets their
        // finalizers run. The second collection reclaims what those finalizers released; without
        // the wait or the second call such objects stay in memory.
        GC.Collect(GC.MaxGeneration, GCCollectionMode.Forced, blocking: true, compacting: true);
        GC.WaitForPendingFinalizers();
        GC.Collect();
    }

    /// <summary>
    /// Asynchronously repeat <see cref="collect"/> for the specified duration,
    /// waiting 10 ms between iterations.
    /// </summary>
    /// <param name="timeout">Maximum duration to run GC.</param>
    public static FSharpAsync<Unit> collectUntilAsync(TimeSpan timeout)
    {
        // Delay defers building the loop until the workflow runs, so the timeout clock starts at
        // execution rather than at this call, and each run gets its own token source.
        return DefaultAsyncBuilder.Delay<Unit>(new TimeoutCollectLoop(timeout));
    }

    /// <summary>
    /// Asynchronously run GC for one second total, with 10 ms waits between iterations.
    /// </summary>
    public static FSharpAsync<Unit> collect1sAsync()
    {
        return collectUntilAsync(TimeSpan.FromSeconds(1.0));
    }

    /// <summary>
    /// Asynchronously run GC a fixed number of times, waiting 10 ms between iterations.
    /// </summary>
    /// <param name="iterations">Number of GC iterations to run.</param>
    public static FSharpAsync<Unit> collectIterationsAsync(int iterations)
    {
        return DefaultAsyncBuilder.Delay<Unit>(new CollectIterations(iterations));
    }

    /// <summary>
    /// Synchronously run <see cref="DefaultIterationCount"/> GC cycles with 10 ms waits between iterations.
    /// </summary>
    public static void collectSync()
    {
        var computation = collectIterationsAsync(DefaultIterationCount);
        // Blocks the calling thread; the null arguments mean no timeout and the default
        // cancellation token.
        FSharpAsync.RunSynchronously(computation, (FSharpOption<int>)null, null);
    }

    [Serializable]
    internal sealed class TimeoutCollectLoop : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public TimeSpan timeout;

        internal TimeoutCollectLoop(TimeSpan timeout)
        {
            this.timeout = timeout;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // The source cancels itself once the timeout elapses: TimeSpan.Zero cancels at once so
            // no pass runs, and Timeout.InfiniteTimeSpan never cancels so the loop never ends.
            var cts = new CancellationTokenSource(this.timeout);
            return DefaultAsyncBuilder.Using<CancellationTokenSource, Unit>(cts, CollectWhileNotCancelled.Instance);
        }
    }

    [Serializable]
    internal sealed class CollectWhileNotCancelled : FSharpFunc<CancellationTokenSource, FSharpAsync<Unit>>
    {
        internal static readonly CollectWhileNotCancelled Instance = new CollectWhileNotCancelled();

        internal CollectWhileNotCancelled()
        {
        }

        public override FSharpAsync<Unit> Invoke(CancellationTokenSource cts)
        {
            FSharpAsync<Unit> body = DefaultAsyncBuilder.Delay<Unit>(CollectAndSleep.Instance);
            // The flag is only checked before a pass, so a pass started just before the deadline
            // still completes, overrunning the timeout by up to one collection plus 10 ms.
            return DefaultAsyncBuilder.While(new NotCancelledPredicate(cts), body);
        }
    }

    [Serializable]
    internal sealed class NotCancelledPredicate : FSharpFunc<Unit, bool>
    {
        public CancellationTokenSource cts;

        internal NotCancelledPredicate(CancellationTokenSource cts)
        {
            this.cts = cts;
        }

        public override bool Invoke(Unit unitVar)
        {
            return !this.cts.IsCancellationRequested;
        }
    }

    [Serializable]
    internal sealed class CollectAndSleep : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        internal static readonly CollectAndSleep Instance = new CollectAndSleep();

        internal CollectAndSleep()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            System.GC.Collect(System.GC.MaxGeneration,
              GCCollectionMode.Forced, blocking: true, compacting: true);
            System.GC.WaitForPendingFinalizers();
            System.GC.Collect();
            // An asynchronous wait that does not block a thread, unlike the collections above.
            return FSharpAsync.Sleep(10);
        }
    }

    [Serializable]
    internal sealed class CollectIterationStep : FSharpFunc<int, FSharpAsync<Unit>>
    {
        internal static readonly CollectIterationStep Instance = new CollectIterationStep();

        internal CollectIterationStep()
        {
        }

        /// <summary>
        /// The iteration index is unused; each step is the same collect, wait and collect pass
        /// followed by a 10 ms pause.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(int iteration)
        {
            System.GC.Collect(System.GC.MaxGeneration,
              GCCollectionMode.Forced, blocking: true, compacting: true);
            System.GC.WaitForPendingFinalizers();
            System.GC.Collect();
            return FSharpAsync.Sleep(10);
        }
    }

    [Serializable]
    internal sealed class CollectIterations : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public int iterations;

        internal CollectIterations(int iterations)
        {
            this.iterations = iterations;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // Yields 0 through iterations - 1 with step 1, so iterations 3 gives 0, 1, 2 and three
            // passes; zero or a negative count gives an empty range and no collection.
            System.Collections.Generic.IEnumerable<int> range = Operators.OperatorIntrinsics.RangeInt32(0, 1,
              this.iterations - 1);
            return DefaultAsyncBuilder.For<int>(range, CollectIterationStep.Instance);
        }
    }
}
