/*
 * Exposes the package cache's pin, wipe and stale-pin counters and its lock-wait histogram under
 * WorkspaceMetrics.PackageCache. It also records lock waits, counting long acquisitions as
 * contention.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.Metrics;
using PackageCacheAsync;

namespace Vallavan.Workspace;

public static partial class WorkspaceMetrics
{
    public static partial class PackageCache
    {
        /// A lock acquired after waiting at least this long counts as contended.
        public const double LockContentionThresholdMs = 100d;

        /// <summary>
        /// These properties read PackageCacheMetrics on every access and return whatever
        /// instruments that class holds.
        /// </summary>
        internal static Counter<long> PinAcquired => PackageCacheMetrics.PinAcquiredCounter;

        internal static Counter<long> PinReleased => PackageCacheMetrics.PinReleasedCounter;

        internal static Counter<long> WipeRejected => PackageCacheMetrics.WipeRejectedCounter;

        internal static Counter<long> WipeSucceeded => PackageCacheMetrics.WipeSucceededCounter;

        internal static Counter<long> StalePinsCollected => PackageCacheMetrics.StalePinsCollectedCounter;

        internal static Histogram<double> LockWait => PackageCacheMetrics.LockWaitHistogram;

        internal static Counter<long> LockContended => PackageCacheMetrics.LockContendedCounter;

        public static void RecordLockWait(string lockKind, string outcome, double elapsedMs)
        {
            // Every wait is recorded in the histogram, tagged with both the lock kind and the
            // outcome.
            KeyValuePair<string, object>[] tags =
            {
                new KeyValuePair<string, object>("lock", lockKind),
                new KeyValuePair<string, object>("outcome", outcome),
            };
            LockWait.Record(elapsedMs, new ReadOnlySpan<KeyValuePair<string, object>>(tags));
            // Only an "acquired" outcome at or above the threshold counts as contended. A 150 ms
            // acquired wait goes to both the histogram and the contended counter, while 150 ms
            // with any other outcome, or 99 ms acquired, goes to the histogram only. Exactly 100
            // ms acquired counts as contended.
            if (string.Equals(outcome, "acquired") && elapsedMs >= LockContentionThresholdMs)
            {
                add1(LockContended, "lock", lockKind);
            }
        }
    }
}
