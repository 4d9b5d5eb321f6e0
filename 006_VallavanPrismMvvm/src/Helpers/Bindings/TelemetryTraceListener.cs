/*
 * Forwards binding messages that pass a filter to an Info trace for this type. Only WriteLine is
 * forwarded. Text sent through Write is dropped.
 */
using Vallavan.Basis;
using System.Collections.Concurrent;
using System.Diagnostics;

namespace Vallavan.Prism.Mvvm.Helpers.Bindings {
    /// <summary>
    /// Adapts <see cref="Basis.Trace{T}"/> to <see cref="TraceListener"/>
    /// </summary>
    internal sealed class TelemetryTraceListener : TraceListener {
        /// <summary>
        /// One trace instance, created once, is shared by every listener of this type.
        /// </summary>
        static readonly Trace<TelemetryTraceListener> trace = Tracers.trace<TelemetryTraceListener>();
        Predicate<string> Filter;
        public TelemetryTraceListener(Predicate<string> filter) {
            Filter = filter;
        }

        public override void Write(string? message) {
        }

        public override void WriteLine(string? message) {
            if (message is not null && Filter(message)) {
                trace.Info(message);
            }
        }
    }
}
