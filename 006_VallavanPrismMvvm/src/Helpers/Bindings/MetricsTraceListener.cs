/*
 * Counts binding failures that pass a filter. Each accepted WriteLine increments a running total
 * and a per-message tally. Failures returns a sorted snapshot of that tally.
 */
using System.Collections.Concurrent;
using System.Collections.Immutable;
using System.Diagnostics;
using System.Text.RegularExpressions;

namespace Vallavan.Prism.Mvvm.Helpers.Bindings {
    /// <summary>
    /// Tracks binding warnings.
    /// </summary>
    internal sealed partial class MetricsTraceListener : TraceListener, IBindingFailureMetrics {
        Predicate<string> Filter;

        int errorCount;
        readonly ConcurrentDictionary<string, int> countByMessage;

        public MetricsTraceListener(Predicate<string> filter) {
            Filter = filter;
            countByMessage = new ConcurrentDictionary<string, int>(StringComparer.Ordinal);
        }

        public static MetricsTraceListener GlobalInstance => globalListener;
        public static void InitializeGlobalInstance(Predicate<string> filter) {
            globalListener = new MetricsTraceListener(filter);
        }

        /// <summary>
        /// GlobalInstance returns this field, which holds nothing until InitializeGlobalInstance
        /// runs.
        /// </summary>
        static MetricsTraceListener globalListener;

        /// <summary>
        /// Removes fragments such as " (HashCode=-42)" so that failures differing only in object
        /// identity share one tally entry.
        /// </summary>
        [GeneratedRegex(@" \(HashCode=-?\d+\)")]
        private static partial Regex HashCodeFragment();

        /// <summary>
        /// Text sent through Write is ignored. Only WriteLine is counted.
        /// </summary>
        public override void Write(string? message) {

        }

        public int ErrorCount => errorCount;

        /// <summary>
        /// Sorted by count, highest first, with ties ordered by message. For example, {"b":2,
        /// "a":2, "c":5} yields c, a, b.
        /// </summary>
        public IReadOnlyList<BindingFailure> Failures => [.. countByMessage.Select(pair => new BindingFailure(pair.Key, pair.Value)).OrderByDescending(failure => failure.Count).ThenBy(failure => failure.Message, StringComparer.Ordinal)];
     
        public override void WriteLine(string? message) {
            if (message is not null && Filter(message)) {
                // ErrorCount counts every accepted line, including repeats, so it can exceed the
                // number of entries in Failures.
                Interlocked.Increment(ref errorCount);

                countByMessage.AddOrUpdate(
                    HashCodeFragment().Replace(message, ""),
                    addValue: 1,
                    updateValueFactory: static (_, count) => count + 1
                );
            }
        }
    }
}
