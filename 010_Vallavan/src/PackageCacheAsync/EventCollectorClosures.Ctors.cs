/*
 * Supplies constructors for five generic event-collector closures, each of which only copies its
 * arguments into fields. All five share the collector, its options and its FSharpMailboxProcessor.
 * MessageHandler, ReceiveContinuation and ReceiveMessage also carry FSharpRef cells for the
 * terminal flag, the subscription and the accumulated value. When these closures are built with
 * the same ref instances, a value stored through one of them is seen by the others, and that is
 * how they share mutable state.
 */
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Basis;
using Vallavan.Workspace;
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
// Constructors of closures that are built with arguments but had none: each takes the
// closure's fields in the order they are declared.

namespace PackageCacheAsync
{
    static partial class EventCollectorClosures
    {
        internal sealed partial class ErrorSubscriptionBody<TEvent, TAcc, TSnapshot>
        {
        /// <summary>
        /// Holds only the collector, its options and its mailbox; unlike the message closures
        /// below, it gets none of the shared FSharpRef cells.
        /// </summary>
        internal ErrorSubscriptionBody(EventCollector<TEvent, TAcc, TSnapshot> @this, EventCollectorOptions<TEvent, TAcc, TSnapshot> options, FSharpMailboxProcessor<EventCollectorMessage<TEvent, TSnapshot>> inbox)
        {
            this.@this = @this;
            this.options = options;
            this.inbox = inbox;
        }
        }

        internal sealed partial class MessageHandler<TEvent, TAcc, TSnapshot>
        {
        /// <summary>
        /// The three FSharpRef arguments are stored as refs, not unwrapped, so reading .contents
        /// later sees writes made through the same ref after construction.
        /// </summary>
        internal MessageHandler(EventCollector<TEvent, TAcc, TSnapshot> @this, EventCollectorOptions<TEvent, TAcc, TSnapshot> options, FSharpMailboxProcessor<EventCollectorMessage<TEvent, TSnapshot>> inbox, FSharpRef<bool> isTerminal, FSharpRef<IDisposable> subscription, FSharpRef<TAcc> value)
        {
            this.@this = @this;
            this.options = options;
            this.inbox = inbox;
            this.isTerminal = isTerminal;
            this.subscription = subscription;
            this.value = value;
        }
        }

        internal sealed partial class ReceiveContinuation<TEvent, TAcc, TSnapshot>
        {
        /// <summary>
        /// Takes the same six values as MessageHandler, plus computation, an async that yields one
        /// collector message.
        /// </summary>
        internal ReceiveContinuation(EventCollector<TEvent, TAcc, TSnapshot> @this, EventCollectorOptions<TEvent, TAcc, TSnapshot> options, FSharpMailboxProcessor<EventCollectorMessage<TEvent, TSnapshot>> inbox, FSharpRef<bool> isTerminal, FSharpRef<IDisposable> subscription, FSharpRef<TAcc> value, FSharpAsync<EventCollectorMessage<TEvent, TSnapshot>> computation)
        {
            this.@this = @this;
            this.options = options;
            this.inbox = inbox;
            this.isTerminal = isTerminal;
            this.subscription = subscription;
            this.value = value;
            this.computation = computation;
        }
        }

        internal sealed partial class ReceiveMessage<TEvent, TAcc, TSnapshot>
        {
        /// <summary>
        /// Takes the same argument list as MessageHandler, in the same order.
        /// </summary>
        internal ReceiveMessage(EventCollector<TEvent, TAcc, TSnapshot> @this, EventCollectorOptions<TEvent, TAcc, TSnapshot> options, FSharpMailboxProcessor<EventCollectorMessage<TEvent, TSnapshot>> inbox, FSharpRef<bool> isTerminal, FSharpRef<IDisposable> subscription, FSharpRef<TAcc> value)
        {
            this.@this = @this;
            this.options = options;
            this.inbox = inbox;
            this.isTerminal = isTerminal;
            this.subscription = subscription;
            this.value = value;
        }
        }

        internal sealed partial class SubscriptionLoopBody<TEvent, TAcc, TSnapshot>
        {
        /// <summary>
        /// Takes the same three arguments as ErrorSubscriptionBody.
        /// </summary>
        internal SubscriptionLoopBody(EventCollector<TEvent, TAcc, TSnapshot> @this, EventCollectorOptions<TEvent, TAcc, TSnapshot> options, FSharpMailboxProcessor<EventCollectorMessage<TEvent, TSnapshot>> inbox)
        {
            this.@this = @this;
            this.options = options;
            this.inbox = inbox;
        }
        }

    }
}
