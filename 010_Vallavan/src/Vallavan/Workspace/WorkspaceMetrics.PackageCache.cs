using System;
using System.Collections.Generic;
using System.Diagnostics.Metrics;

namespace Vallavan.Workspace;

public static partial class WorkspaceMetrics
{
    public static partial class PackageCache
    {
        /// <summary>Adds one to the counter under a single tag.</summary>
        internal static void add1(Counter<long> counter, string tagName, string tagValue) =>
            counter.Add(1L, new KeyValuePair<string, object>(tagName, tagValue));

        /// <summary>A pin taken, by kind (in_process or on_disk) and outcome (ok, degraded, failed).</summary>
        public static void RecordPinAcquired(string kind, string outcome) =>
            PinAcquired.Add(1L, new KeyValuePair<string, object>("kind", kind), new KeyValuePair<string, object>("outcome", outcome));

        /// <summary>A pin released, by kind.</summary>
        public static void RecordPinReleased(string kind) => add1(PinReleased, "kind", kind);

        public static void RecordStalePinsCollected(int count) => StalePinsCollected.Add(count);

        /// <summary>A wipe of one package done or refused, by its outcome.</summary>
        public static void RecordWipe(PackageWipeOutcome outcome)
        {
            if (outcome.IsRemoved)
            {
                WipeSucceeded.Add(1L);
            }
            else
            {
                add1(WipeRejected, "outcome", outcome switch
                {
                    PackageWipeOutcome.BlockedLocally => "blocked_locally",
                    PackageWipeOutcome.BlockedAcrossProcesses => "blocked_across_processes",
                    PackageWipeOutcome._SkippedConcurrentlyExtracting => "extracting",
                    _ => "failed",
                });
            }
        }
    }
}
