/*
 * Hands binding trace events to a callback. Write and WriteLine discard their text, so only
 * TraceEvent reaches the handler.
 */
using System.Diagnostics;

namespace Vallavan.Prism.Mvvm.Helpers.Bindings {
    internal sealed class EventTraceListener : TraceListener {
        Action<BindingTraceEvent>? action;
        public EventTraceListener(Action<BindingTraceEvent> handler) {
            action = handler;
        }
        public override void Write(string? message) {

        }

        public override void WriteLine(string? message) {

        }

        public override void TraceEvent(TraceEventCache? eventCache, string source, TraceEventType eventType, int id, string? message) {
            // Thread and process IDs are null when no event cache is supplied; the timestamp is
            // taken at the moment of the call.
            var data = new BindingTraceEvent(source, eventType, id, message, DateTimeOffset.Now, eventCache?.ThreadId, eventCache?.ProcessId);
            action?.Invoke(data);
        }
    }
}
