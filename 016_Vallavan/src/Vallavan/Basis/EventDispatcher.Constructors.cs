/*
 * Sets up a dispatch agent and the small objects that carry it into message handling. Each
 * processor or continuation keeps the agent it belongs to, together with the one message or event
 * it is to handle.
 */
using Microsoft.FSharp.Control;

namespace Vallavan.Basis {
    public static partial class EventDispatcher {
        public sealed partial class DispatchAgent<TEvent> {
            /// <summary>An agent whose subscribers (through Publish) get its events one at a time, in order.</summary>
            public DispatchAgent() {
                // Each agent owns its own FSharpEvent, so handlers added through one agent never
                // see another agent's events.
                this.eventSource = new FSharpEvent<TEvent>();
                this.initializationCount = 1;
            }
        }

        internal sealed partial class MessageProcessor<TEvent> {
            internal MessageProcessor(DispatchAgent<TEvent> @this, Message<TEvent> msg) {
                this.@this = @this;
                this.msg = msg;
            }
        }

        internal sealed partial class DeferredTriggerContinuation<TEvent> {
            internal DeferredTriggerContinuation(DispatchAgent<TEvent> @this, TEvent eventToDispatch) {
                this.@this = @this;
                this.eventToDispatch = eventToDispatch;
            }
        }

        internal sealed partial class ReplyTriggerContinuation<TEvent> {
            internal ReplyTriggerContinuation(DispatchAgent<TEvent> @this, TEvent eventToDispatch) {
                this.@this = @this;
                this.eventToDispatch = eventToDispatch;
            }
        }
    }
}
