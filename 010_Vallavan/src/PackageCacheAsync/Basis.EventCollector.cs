/*
 * Runs an event accumulator as the body of an F# MailboxProcessor. The mailbox first subscribes a
 * logger to its own Error event, then loops on received messages until an Unsubscribe arrives. A
 * Subscribe message registers a poster with options.Source, so each source event is posted back
 * into the same inbox as an OnEvent message and folded into the accumulator by options.Accumulate,
 * either at once or through an async. GetCollection replies with options.Snapshot of the current
 * accumulator. Unsubscribe disposes the source subscription, stores a final snapshot in the
 * collector's finalValue and ends the loop. Other helpers here build request messages from reply
 * channels, start a collector and read its stored final snapshot.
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

namespace PackageCacheAsync {
    static partial class EventCollectorClosures {
        [Serializable]
        internal sealed partial class MailboxStarter<TEvent, TAcc, TSnapshot> : FSharpFunc<FSharpMailboxProcessor<EventCollectorMessage<TEvent, TSnapshot>>, FSharpAsync<Unit>> {
            /// <summary>
            /// Collector that owns this mailbox; passed down the chain so the Unsubscribe case can
            /// write its finalValue.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public EventCollector<TEvent, TAcc, TSnapshot> @this;
            /// <summary>
            /// Supplies Initial, Accumulate, Snapshot, Source and Logger to every later stage of
            /// the loop.
            /// </summary>
            public EventCollectorOptions<TEvent, TAcc, TSnapshot> options;

            /// <summary>
            /// Receives the running mailbox itself, so the body can read from it and attach to its
            /// Error event.
            /// </summary>
            public override FSharpAsync<Unit> Invoke(FSharpMailboxProcessor<EventCollectorMessage<TEvent, TSnapshot>> inbox) {
                // Delay defers the error subscription and the loop setup until the mailbox
                // actually runs the returned async, rather than doing them when Invoke is called.
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new EventCollectorClosures.ErrorSubscriptionBody<TEvent, TAcc, TSnapshot>(@this, options, inbox));
            }
        }

        [Serializable]
        internal sealed partial class ErrorSubscriptionBody<TEvent, TAcc, TSnapshot> : FSharpFunc<Unit, FSharpAsync<Unit>> {
            /// <summary>
            /// Same collector, options and inbox as the starter, carried one step further into the
            /// loop setup.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public EventCollector<TEvent, TAcc, TSnapshot> @this;
            public EventCollectorOptions<TEvent, TAcc, TSnapshot> options;
            public FSharpMailboxProcessor<EventCollectorMessage<TEvent, TSnapshot>> inbox;

            public override FSharpAsync<Unit> Invoke(Unit unitVar) {
                // CreateEvent turns the inbox's Error event into a subscribable event:
                // AddErrorHandler and RemoveErrorHandler attach and detach a delegate, and
                // ErrorHandlerFactory builds that delegate from a callback. Each exception raised
                // by the mailbox reaches ErrorLogger.Invoke, which logs it through options.Logger.
                IDisposable errorSubscription = ObservableExtensions.Subscribe(Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent(new EventCollectorClosures.AddErrorHandler<TEvent, TSnapshot>(inbox), new EventCollectorClosures.RemoveErrorHandler<TEvent, TSnapshot>(inbox), EventCollectorClosures.ErrorHandlerFactory.Instance), new Action<Exception>(new EventCollectorClosures.ErrorLogger<TEvent, TAcc, TSnapshot>(options).Invoke));
                // The error subscription stays attached for the lifetime of the mailbox, so the
                // logger still receives the Error event raised after the message loop fails.
                return new EventCollectorClosures.SubscriptionLoopBody<TEvent, TAcc, TSnapshot>(@this, options, inbox).Invoke(errorSubscription);
            }
        }

        /// <summary>
        /// Add half of the Error event wrapper: attaches the delegate built by ErrorHandlerFactory
        /// to this inbox.
        /// </summary>
        [Serializable]
        internal sealed class AddErrorHandler<TEvent, TSnapshot> : FSharpFunc<FSharpHandler<Exception>, Unit> {
            public FSharpMailboxProcessor<EventCollectorMessage<TEvent, TSnapshot>> inbox;

            [DebuggerNonUserCode]
            internal AddErrorHandler(FSharpMailboxProcessor<EventCollectorMessage<TEvent, TSnapshot>> inbox) {
                this.inbox = inbox;
            }

            /// <summary>
            /// Returns null because F# Unit has no meaningful value; callers only care about the
            /// side effect.
            /// </summary>
            public override Unit Invoke(FSharpHandler<Exception> eventDelegate) {
                inbox.Error += eventDelegate;
                return null;
            }
        }

        /// <summary>
        /// Remove half of the Error event wrapper; detaches the same delegate that AddErrorHandler
        /// attached, so disposing the subscription stops logging.
        /// </summary>
        [Serializable]
        internal sealed class RemoveErrorHandler<TEvent, TSnapshot> : FSharpFunc<FSharpHandler<Exception>, Unit> {
            public FSharpMailboxProcessor<EventCollectorMessage<TEvent, TSnapshot>> inbox;

            [DebuggerNonUserCode]
            internal RemoveErrorHandler(FSharpMailboxProcessor<EventCollectorMessage<TEvent, TSnapshot>> inbox) {
                this.inbox = inbox;
            }

            public override Unit Invoke(FSharpHandler<Exception> eventDelegate) {
                inbox.Error -= eventDelegate;
                return null;
            }
        }

        /// <summary>
        /// Adapts a curried F# callback (sender, then exception) into a plain two-argument method
        /// that can back an FSharpHandler delegate.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ErrorCallbackAdapter {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<object, FSharpFunc<Exception, Unit>> callback;

            public ErrorCallbackAdapter(FSharpFunc<object, FSharpFunc<Exception, Unit>> callback) {
                this.callback = callback;
            }

            internal void Invoke(object sender, Exception args) {
                // InvokeFast applies both curried arguments in one call instead of first building
                // the partial application for sender.
                FSharpFunc<object, Exception>.InvokeFast(callback, sender, args);
            }
        }

        /// <summary>
        /// Converts a curried callback into the FSharpHandler&lt;Exception&gt; delegate type that
        /// the inbox Error event accepts.
        /// </summary>
        [Serializable]
        internal sealed class ErrorHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<Exception, Unit>>, FSharpHandler<Exception>> {
            [DebuggerNonUserCode]
            internal ErrorHandlerFactory() {
            }

            /// <summary>
            /// Each call wraps the callback in a fresh ErrorCallbackAdapter, so add and remove work
            /// with the delegate instance made here.
            /// </summary>
            public override FSharpHandler<Exception> Invoke(FSharpFunc<object, FSharpFunc<Exception, Unit>> callback) {
                return new FSharpHandler<Exception>(new EventCollectorClosures.ErrorCallbackAdapter(callback).Invoke);
            }

            /// <summary>
            /// The factory holds no state, so one shared instance serves every collector.
            /// </summary>
            internal static readonly EventCollectorClosures.ErrorHandlerFactory Instance = new EventCollectorClosures.ErrorHandlerFactory();
        }

        /// <summary>
        /// Holds only the options so that logging can reach options.Logger when the mailbox reports
        /// an exception.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ErrorLogger<TEvent, TAcc, TSnapshot> {
            public EventCollectorOptions<TEvent, TAcc, TSnapshot> options;

            public ErrorLogger(EventCollectorOptions<TEvent, TAcc, TSnapshot> options) {
                this.options = options;
            }

            internal void Invoke(Exception ex) {
                // The single argument fills the {agent:l} placeholder, tagging the entry with the
                // agent name; the exception is passed separately so it is logged with the message.
                Typex_ILogger.ErrorSafely(options.Logger, ex, "{agent:l} experienced a possibly critical internal error.", new object[] {
                    "EventCollector"
                });
            }
        }

        [Serializable]
        internal sealed partial class SubscriptionLoopBody<TEvent, TAcc, TSnapshot> : FSharpFunc<IDisposable, FSharpAsync<Unit>> {
            /// <summary>
            /// These three fields are passed unchanged to every ReceiveMessage and MessageHandler
            /// built for this mailbox.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public EventCollector<TEvent, TAcc, TSnapshot> @this;
            public EventCollectorOptions<TEvent, TAcc, TSnapshot> options;
            public FSharpMailboxProcessor<EventCollectorMessage<TEvent, TSnapshot>> inbox;

            public override FSharpAsync<Unit> Invoke(IDisposable errorSubscription) {
                // Set to true only by the Unsubscribe case; the while condition reads it before
                // each iteration.
                FSharpRef<bool> isTerminal = new FSharpRef<bool>(false);
                // Holds the disposable from options.Source.SubscribeAsync once a Subscribe message
                // has completed; it stays null until then.
                FSharpRef<IDisposable> subscription = new FSharpRef<IDisposable>(null);
                // The running accumulator, seeded from options.Initial and replaced by each
                // OnEvent message.
                FSharpRef<TAcc> value = new FSharpRef<TAcc>(options.Initial);
                // Because the three ref cells are created once here and shared by reference, every
                // iteration of loopBody sees the updates made by earlier messages.
                FSharpAsync<Unit> loopBody = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new EventCollectorClosures.ReceiveMessage<TEvent, TAcc, TSnapshot>(@this, options, inbox, isTerminal, subscription, value));
                // One iteration receives and handles exactly one message; the loop stops after the
                // message that sets isTerminal, so messages still queued at that point are never
                // received.
                return ExtraTopLevelOperators.DefaultAsyncBuilder.While(new EventCollectorClosures.NotTerminalCondition(isTerminal), loopBody);
            }
        }

        /// <summary>
        /// Loop guard for the message loop; it reads the shared flag each time instead of a copy,
        /// so the Unsubscribe handler can stop the loop.
        /// </summary>
        [Serializable]
        internal sealed class NotTerminalCondition : FSharpFunc<Unit, bool> {
            public FSharpRef<bool> isTerminal;

            [DebuggerNonUserCode]
            internal NotTerminalCondition(FSharpRef<bool> isTerminal) {
                this.isTerminal = isTerminal;
            }

            /// <summary>
            /// Returns true while the collector should keep receiving; for example, after
            /// Unsubscribe sets contents to true this returns false and While exits.
            /// </summary>
            public override bool Invoke(Unit unitVar) {
                return !this.isTerminal.contents;
            }
        }

        [Serializable]
        internal sealed partial class MessageHandler<TEvent, TAcc, TSnapshot> : FSharpFunc<EventCollectorMessage<TEvent, TSnapshot>, FSharpAsync<Unit>> {
            /// <summary>
            /// Shared state cells, all created by SubscriptionLoopBody; this handler reads and
            /// updates them for one message.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public EventCollector<TEvent, TAcc, TSnapshot> @this;
            public EventCollectorOptions<TEvent, TAcc, TSnapshot> options;
            public FSharpMailboxProcessor<EventCollectorMessage<TEvent, TSnapshot>> inbox;
            public FSharpRef<bool> isTerminal;
            public FSharpRef<IDisposable> subscription;
            public FSharpRef<TAcc> value;

            /// <summary>
            /// Dispatches on the union tag: 1 Subscribe, 2 Unsubscribe, 3 OnEvent, and 0 or
            /// anything else is handled as GetCollection.
            /// </summary>
            public override FSharpAsync<Unit> Invoke(EventCollectorMessage<TEvent, TSnapshot> message) {
                switch (message.Tag)
                {
                    // Subscribe: connects the source to this inbox and replies only after the
                    // subscription disposable has been stored.
                    case 1:
                        {
                            EventCollectorMessage<TEvent, TSnapshot>.Subscribe tag1Obj = (EventCollectorMessage<TEvent, TSnapshot>.Subscribe)message;
                            FSharpAsyncReplyChannel<Unit> item = tag1Obj.item;
                            // The poster does nothing but post OnEvent messages, so source events
                            // are queued and folded in one at a time by this same loop rather than
                            // on the source's thread.
                            FSharpFunc<TEvent, Unit> poster = new EventCollectorClosures.EventPoster<TEvent, TSnapshot>(this.inbox);
                            // Source.SubscribeAsync is only described here; nothing runs until the
                            // returned async is bound in SubscribeContinuation.
                            FSharpAsync<IDisposable> subscribing = this.options.Source.SubscribeAsync(poster);
                            // The handler's async finishes only after SubscriptionReplier has
                            // stored the disposable and replied, so no other message is handled
                            // while subscribing.
                            return AsyncPrimitives.MakeAsync(new EventCollectorClosures.SubscribeContinuation(this.subscription, item, subscribing));
                        }
                    // Unsubscribe: detaches from the source, records the final snapshot and ends
                    // the loop.
                    case 2:
                        {
                            EventCollectorMessage<TEvent, TSnapshot>.Unsubscribe tag2Obj = (EventCollectorMessage<TEvent, TSnapshot>.Unsubscribe)message;
                            FSharpAsyncReplyChannel<Unit> item = tag2Obj.item;
                            // Disposes whatever the earlier Subscribe stored; after this the
                            // source stops posting new OnEvent messages.
                            this.subscription.contents.Dispose();
                            // The final snapshot is written before the reply, so a caller that
                            // awaits the reply and then reads finalValue sees this value.
                            this.@this.finalValue = options.Snapshot.Invoke(this.value.contents);
                            item.Reply(null);
                            // Setting the flag here makes the while guard fail before the next
                            // Receive, so this is the last message the loop handles.
                            isTerminal.contents = true;
                            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                        }
                    case 3:
                        {
                            // OnEvent: folds one posted event into the accumulator.
                            EventCollectorMessage<TEvent, TSnapshot>.OnEvent tag3Obj = (EventCollectorMessage<TEvent, TSnapshot>.OnEvent)message;
                            TEvent @event = tag3Obj.item;
                            // Accumulate is curried as event then current accumulator, and its
                            // result says whether the new accumulator is ready now (Sync) or still
                            // has to be computed (Async).
                            Synchronicity<TAcc> matchValue = FSharpFunc<TEvent, TAcc>.InvokeFast(options.Accumulate, @event, value.contents);
                            if (matchValue is Synchronicity<TAcc>.Async) {
                                Synchronicity<TAcc>.Async matchVar4 = (Synchronicity<TAcc>.Async)matchValue;
                                FSharpAsync<TAcc> accumulation = matchVar4.item;
                                // The handler's async does not finish until accumulation has produced the
                                // new accumulator, so the loop receives nothing else in the
                                // meantime. Later events and snapshot requests therefore always
                                // see this event already folded in, and events are applied in the
                                // order they were posted.
                                return AsyncPrimitives.MakeAsync(new EventCollectorClosures.AsyncAccumulatorUpdate<TAcc>(value, accumulation));
                            }
                            // Any result that is not Async is treated as Sync and its item is
                            // taken as the new accumulator.
                            Synchronicity<TAcc>.Sync matchVar5 = (Synchronicity<TAcc>.Sync)matchValue;
                            TAcc accumulated = matchVar5.item;
                            // A Sync result replaces the accumulator before the next message is
                            // received; for example, with a counting Accumulate and value 3, one
                            // event leaves value at 4.
                            this.value.contents = accumulated;
                            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                        }
                    // GetCollection: replies with a snapshot of the accumulator without changing
                    // it.
                    case 0:
                    default:
                        {
                            EventCollectorMessage<TEvent, TSnapshot>.GetCollection tag0Obj = (EventCollectorMessage<TEvent, TSnapshot>.GetCollection)message;
                            FSharpAsyncReplyChannel<TSnapshot> item = tag0Obj.item;
                            // The snapshot is taken from the accumulator as it stands after every
                            // earlier message in the queue, so each reply reflects all events
                            // received before the request.
                            TSnapshot snapshot = options.Snapshot.Invoke(this.value.contents);
                            item.Reply(snapshot);
                            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                        }
                }
            }
        }

        [Serializable]
        internal sealed partial class ReceiveContinuation<TEvent, TAcc, TSnapshot> : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
            /// <summary>
            /// Carries the shared loop state together with the pending receive so the received
            /// message can be handed to a MessageHandler built over the same cells.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public EventCollector<TEvent, TAcc, TSnapshot> @this;
            public EventCollectorOptions<TEvent, TAcc, TSnapshot> options;
            public FSharpMailboxProcessor<EventCollectorMessage<TEvent, TSnapshot>> inbox;
            public FSharpRef<bool> isTerminal;
            public FSharpRef<IDisposable> subscription;
            public FSharpRef<TAcc> value;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<EventCollectorMessage<TEvent, TSnapshot>> computation;

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
                // Bind waits for the Receive to produce a message, then runs the handler's async
                // for it within the same activation, which keeps messages strictly sequential.
                return AsyncPrimitives.Bind(ctxt, this.computation, new EventCollectorClosures.MessageHandler<TEvent, TAcc, TSnapshot>(this.@this, this.options, this.inbox, this.isTerminal, this.subscription, this.value));
            }
        }

        [Serializable]
        internal sealed partial class ReceiveMessage<TEvent, TAcc, TSnapshot> : FSharpFunc<Unit, FSharpAsync<Unit>> {
            /// <summary>
            /// Loop body run once per iteration; it waits for the next message and hands it to
            /// MessageHandler.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public EventCollector<TEvent, TAcc, TSnapshot> @this;
            public EventCollectorOptions<TEvent, TAcc, TSnapshot> options;
            public FSharpMailboxProcessor<EventCollectorMessage<TEvent, TSnapshot>> inbox;
            public FSharpRef<bool> isTerminal;
            public FSharpRef<IDisposable> subscription;
            public FSharpRef<TAcc> value;

            public override FSharpAsync<Unit> Invoke(Unit unitVar) {
                // A null timeout option means Receive waits without a time limit until a message
                // arrives.
                FSharpAsync<EventCollectorMessage<TEvent, TSnapshot>> receive = inbox.Receive(null);
                // Builds a fresh continuation each iteration, but it points at the same shared ref
                // cells, so state carries over between messages.
                return AsyncPrimitives.MakeAsync(new EventCollectorClosures.ReceiveContinuation<TEvent, TAcc, TSnapshot>(@this, options, inbox, isTerminal, subscription, value, receive));
            }
        }

        /// <summary>
        /// The callback given to options.Source; each event it receives becomes an OnEvent message
        /// in this inbox.
        /// </summary>
        [Serializable]
        internal sealed class EventPoster<TEvent, TSnapshot> : FSharpFunc<TEvent, Unit> {
            public FSharpMailboxProcessor<EventCollectorMessage<TEvent, TSnapshot>> inbox;

            [DebuggerNonUserCode]
            internal EventPoster(FSharpMailboxProcessor<EventCollectorMessage<TEvent, TSnapshot>> inbox) {
                this.inbox = inbox;
            }

            public override Unit Invoke(TEvent @event) {
                // Post only enqueues and returns, so the source is not blocked while the event
                // waits to be folded in.
                inbox.Post(EventCollectorMessage<TEvent, TSnapshot>.NewOnEvent(@event));
                return null;
            }
        }

        /// <summary>
        /// Finishes a Subscribe request once options.Source.SubscribeAsync has produced its
        /// disposable.
        /// </summary>
        [Serializable]
        internal sealed class SubscriptionReplier : FSharpFunc<IDisposable, FSharpAsync<Unit>> {
            public FSharpRef<IDisposable> subscription;
            public FSharpAsyncReplyChannel<Unit> replyChannel;

            [DebuggerNonUserCode]
            internal SubscriptionReplier(FSharpRef<IDisposable> subscription, FSharpAsyncReplyChannel<Unit> replyChannel) {
                this.subscription = subscription;
                this.replyChannel = replyChannel;
            }

            public override FSharpAsync<Unit> Invoke(IDisposable sub) {
                // Stored before replying so a caller that awaits the Subscribe reply and then
                // sends Unsubscribe finds the disposable in place.
                this.subscription.contents = sub;
                // Completes the caller's Subscribe request; the reply carries no data, only the
                // signal that subscribing finished.
                this.replyChannel.Reply(null);
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
        }

        /// <summary>
        /// Runs the SubscribeAsync computation and passes its disposable on to SubscriptionReplier.
        /// </summary>
        [Serializable]
        internal sealed class SubscribeContinuation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
            public FSharpRef<IDisposable> subscription;
            public FSharpAsyncReplyChannel<Unit> replyChannel;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<IDisposable> computation;

            [DebuggerNonUserCode]
            internal SubscribeContinuation(FSharpRef<IDisposable> subscription, FSharpAsyncReplyChannel<Unit> replyChannel, FSharpAsync<IDisposable> computation) {
                this.subscription = subscription;
                this.replyChannel = replyChannel;
                this.computation = computation;
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
                // If SubscribeAsync fails, Bind never calls SubscriptionReplier, so subscription
                // stays unset and the caller is not replied to.
                return AsyncPrimitives.Bind(ctxt, this.computation, new EventCollectorClosures.SubscriptionReplier(this.subscription, this.replyChannel));
            }
        }

        /// <summary>
        /// Writes the result of an async Accumulate into the shared accumulator cell.
        /// </summary>
        [Serializable]
        internal sealed class AccumulatorSetter<TAcc> : FSharpFunc<TAcc, FSharpAsync<Unit>> {
            public FSharpRef<TAcc> value;

            [DebuggerNonUserCode]
            internal AccumulatorSetter(FSharpRef<TAcc> value) {
                this.value = value;
            }

            public override FSharpAsync<Unit> Invoke(TAcc accumulated) {
                // Runs after the async accumulate has completed. If accumulation fails, this never runs and
                // value keeps its previous contents.
                this.value.contents = accumulated;
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
        }

        /// <summary>
        /// Runs an Async accumulation and then stores its result through AccumulatorSetter.
        /// </summary>
        [Serializable]
        internal sealed class AsyncAccumulatorUpdate<TAcc> : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
            public FSharpRef<TAcc> value;
            public FSharpAsync<TAcc> accumulation;

            [DebuggerNonUserCode]
            internal AsyncAccumulatorUpdate(FSharpRef<TAcc> value, FSharpAsync<TAcc> accumulation) {
                this.value = value;
                this.accumulation = accumulation;
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
                // Bind runs accumulation inside the handler's activation, so the next message is
                // received only after the setter has stored the new value.
                return AsyncPrimitives.Bind(ctxt, this.accumulation, new EventCollectorClosures.AccumulatorSetter<TAcc>(this.value));
            }
        }

        /// <summary>
        /// Wraps a reply channel into a Subscribe message, in the shape that a post-and-reply call
        /// needs to build its request.
        /// </summary>
        [Serializable]
        internal sealed class SubscribeMessageFactory<TEvent, TSnapshot> : FSharpFunc<FSharpAsyncReplyChannel<Unit>, EventCollectorMessage<TEvent, TSnapshot>> {
            [DebuggerNonUserCode]
            internal SubscribeMessageFactory() {
            }

            public override EventCollectorMessage<TEvent, TSnapshot> Invoke(FSharpAsyncReplyChannel<Unit> Item) {
                return EventCollectorMessage<TEvent, TSnapshot>.NewSubscribe(Item);
            }

            /// <summary>
            /// Holds no state, so one shared instance per type pair is enough.
            /// </summary>
            internal static readonly EventCollectorClosures.SubscribeMessageFactory<TEvent, TSnapshot> Instance = new EventCollectorClosures.SubscribeMessageFactory<TEvent, TSnapshot>();
        }

        /// <summary>
        /// Creates a new collector from options and yields it as an IEventAccumulator once the
        /// collector has started.
        /// </summary>
        [Serializable]
        internal sealed class StartAccumulatorAsync<TEvent, TAcc, TSnapshot> : FSharpFunc<Unit, FSharpAsync<IEventAccumulator<TSnapshot>>> {
            public EventCollectorOptions<TEvent, TAcc, TSnapshot> options;

            [DebuggerNonUserCode]
            internal StartAccumulatorAsync(EventCollectorOptions<TEvent, TAcc, TSnapshot> options) {
                this.options = options;
            }

            public override FSharpAsync<IEventAccumulator<TSnapshot>> Invoke(Unit unitVar) {
                // A fresh collector per invocation, so each run of the returned async starts its
                // own mailbox.
                EventCollector<TEvent, TAcc, TSnapshot> accum = new EventCollector<TEvent, TAcc, TSnapshot>(options);
                // StartAsync only builds the start computation here; it runs when
                // StartCollectorAsync binds it.
                FSharpAsync<Unit> start = accum.StartAsync();
                // The collector is returned only after start completes, so callers never receive
                // one whose mailbox is not yet running.
                return AsyncPrimitives.MakeAsync(new EventCollectorClosures.StartCollectorAsync<TEvent, TAcc, TSnapshot>(accum, start));
            }
        }

        /// <summary>
        /// Runs after the collector's start has finished and returns the collector viewed through
        /// its IEventAccumulator interface.
        /// </summary>
        [Serializable]
        internal sealed class AccumulatorReturner<TEvent, TAcc, TSnapshot> : FSharpFunc<Unit, FSharpAsync<IEventAccumulator<TSnapshot>>> {
            public EventCollector<TEvent, TAcc, TSnapshot> accum;

            [DebuggerNonUserCode]
            internal AccumulatorReturner(EventCollector<TEvent, TAcc, TSnapshot> accum) {
                this.accum = accum;
            }

            public override FSharpAsync<IEventAccumulator<TSnapshot>> Invoke(Unit unitVar) {
                // The collector is upcast to IEventAccumulator, so callers get only the
                // interface's members.
                IEventAccumulator<TSnapshot> result = accum;
                return AsyncPrimitives.MakeAsync(new EventCollectorClosures.ValueAccumulatorReturn<TSnapshot>(result));
            }
        }

        /// <summary>
        /// Completes an async immediately with a value that already exists, without any further
        /// waiting.
        /// </summary>
        [Serializable]
        internal sealed class ValueAccumulatorReturn<TSnapshot> : FSharpFunc<AsyncActivation<IEventAccumulator<TSnapshot>>, AsyncReturn> {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IEventAccumulator<TSnapshot> value;

            [DebuggerNonUserCode]
            internal ValueAccumulatorReturn(IEventAccumulator<TSnapshot> value) {
                this.value = value;
            }

            public override AsyncReturn Invoke(AsyncActivation<IEventAccumulator<TSnapshot>> ctxt) {
                return AsyncActivation<IEventAccumulator<TSnapshot>>.Success(ctxt, this.value);
            }
        }

        /// <summary>
        /// Binds the collector's start computation and then returns the collector through
        /// AccumulatorReturner.
        /// </summary>
        [Serializable]
        internal sealed class StartCollectorAsync<TEvent, TAcc, TSnapshot> : FSharpFunc<AsyncActivation<IEventAccumulator<TSnapshot>>, AsyncReturn> {
            public EventCollector<TEvent, TAcc, TSnapshot> accum;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> computation;

            [DebuggerNonUserCode]
            internal StartCollectorAsync(EventCollector<TEvent, TAcc, TSnapshot> accum, FSharpAsync<Unit> computation) {
                this.accum = accum;
                this.computation = computation;
            }

            public override AsyncReturn Invoke(AsyncActivation<IEventAccumulator<TSnapshot>> ctxt) {
                // If start fails, Bind passes the exception on and AccumulatorReturner is never
                // called, so no collector is returned.
                return AsyncPrimitives.Bind(ctxt, this.computation, new EventCollectorClosures.AccumulatorReturner<TEvent, TAcc, TSnapshot>(this.accum));
            }
        }

        /// <summary>
        /// Starts the collector's start state machine and returns its Task.
        /// </summary>
        [Serializable]
        internal sealed class CollectorStartTask<TEvent, TAcc, TSnapshot> : FSharpFunc<Unit, System.Threading.Tasks.Task<Unit>> {
            public EventCollector<TEvent, TAcc, TSnapshot> Collector;

            [DebuggerNonUserCode]
            internal CollectorStartTask(EventCollector<TEvent, TAcc, TSnapshot> collector) {
                this.Collector = collector;
            }

            public override System.Threading.Tasks.Task<Unit> Invoke(Unit unitVar0) {
                // The state machine is a struct, so it is set up as a local and passed by
                // reference to the builder.
                EventCollectorClosures.StartStateMachine<TEvent, TAcc, TSnapshot> fsm = default(EventCollectorClosures.StartStateMachine<TEvent, TAcc, TSnapshot>);
                // Collector must be set before Start, because Start begins running the machine
                // right away on the calling thread.
                fsm.Collector = this.Collector;
                // The builder in Data is what produces and completes the Task returned below.
                fsm.Data.MethodBuilder = AsyncTaskMethodBuilder<Unit>.Create();
                // Start runs the machine until its first pause or until it finishes; the method
                // then returns without waiting for it.
                fsm.Data.MethodBuilder.Start(ref fsm);
                // The builder's Task completes when the state machine finishes, or faults if it
                // throws.
                return fsm.Data.MethodBuilder.Task;
            }
        }

        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal partial struct StartStateMachine<TEvent, TAcc, TSnapshot> : IAsyncStateMachine, Microsoft.FSharp.Core.CompilerServices.IResumableStateMachine<TaskStateMachineData<Unit>> {
            /// <summary>
            /// Data holds the method builder that owns the returned Task; ResumptionPoint records
            /// where execution resumes after a pause.
            /// </summary>
            public TaskStateMachineData<Unit> Data;
            public int ResumptionPoint;
            /// <summary>
            /// The collector being started, copied in by CollectorStartTask before Start.
            /// </summary>
            public EventCollector<TEvent, TAcc, TSnapshot> Collector;
            /// <summary>
            /// These fields keep values alive across awaits, since locals of a resumable struct do
            /// not survive a pause.
            /// </summary>
            public Activity resource;
            public FSharpMailboxProcessor<EventCollectorMessage<TEvent, TSnapshot>> resource0;
            public TaskAwaiter<Unit> awaiter;

            /// <summary>
            /// Forwards to the builder so it can keep its boxed copy of this struct when the
            /// machine first pauses.
            /// </summary>
            public void SetStateMachine(IAsyncStateMachine state) {
                this.Data.MethodBuilder.SetStateMachine(state);
            }

            /// <summary>
            /// Exposes the resume position through the resumable state machine interface.
            /// </summary>
            int Microsoft.FSharp.Core.CompilerServices.IResumableStateMachine<TaskStateMachineData<Unit>>.ResumptionPoint {
                get {
                    return this.ResumptionPoint;
                }
            }

            /// <summary>
            /// Exposes Data through the interface, so the builder state can be read and replaced as
            /// a whole.
            /// </summary>
            TaskStateMachineData<Unit> Microsoft.FSharp.Core.CompilerServices.IResumableStateMachine<TaskStateMachineData<Unit>>.Data {
                get {
                    return this.Data;
                }
                set {
                    this.Data = value;
                }
            }
        }

        /// <summary>
        /// Wraps a reply channel into an Unsubscribe message; the reply tells the caller that
        /// finalValue has been set.
        /// </summary>
        [Serializable]
        internal sealed class UnsubscribeMessageFactory<TEvent, TSnapshot> : FSharpFunc<FSharpAsyncReplyChannel<Unit>, EventCollectorMessage<TEvent, TSnapshot>> {
            [DebuggerNonUserCode]
            internal UnsubscribeMessageFactory() {
            }

            public override EventCollectorMessage<TEvent, TSnapshot> Invoke(FSharpAsyncReplyChannel<Unit> Item) {
                return EventCollectorMessage<TEvent, TSnapshot>.NewUnsubscribe(Item);
            }

            /// <summary>
            /// Holds no state, so one shared instance per type pair is enough.
            /// </summary>
            internal static readonly EventCollectorClosures.UnsubscribeMessageFactory<TEvent, TSnapshot> Instance = new EventCollectorClosures.UnsubscribeMessageFactory<TEvent, TSnapshot>();
        }

        /// <summary>
        /// Wraps a snapshot reply channel into a GetCollection message, which the loop answers with
        /// options.Snapshot of the current accumulator.
        /// </summary>
        [Serializable]
        internal sealed class GetCollectionMessageFactory<TEvent, TSnapshot> : FSharpFunc<FSharpAsyncReplyChannel<TSnapshot>, EventCollectorMessage<TEvent, TSnapshot>> {
            [DebuggerNonUserCode]
            internal GetCollectionMessageFactory() {
            }

            public override EventCollectorMessage<TEvent, TSnapshot> Invoke(FSharpAsyncReplyChannel<TSnapshot> Item) {
                return EventCollectorMessage<TEvent, TSnapshot>.NewGetCollection(Item);
            }

            /// <summary>
            /// Holds no state, so one shared instance per type pair is enough.
            /// </summary>
            internal static readonly EventCollectorClosures.GetCollectionMessageFactory<TEvent, TSnapshot> Instance = new EventCollectorClosures.GetCollectionMessageFactory<TEvent, TSnapshot>();
        }

        /// <summary>
        /// Completes an async immediately with a snapshot value that was already read.
        /// </summary>
        [Serializable]
        internal sealed class SnapshotReturner<TSnapshot> : FSharpFunc<AsyncActivation<TSnapshot>, AsyncReturn> {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public TSnapshot value;

            [DebuggerNonUserCode]
            internal SnapshotReturner(TSnapshot value) {
                this.value = value;
            }

            public override AsyncReturn Invoke(AsyncActivation<TSnapshot> ctxt) {
                return AsyncActivation<TSnapshot>.Success(ctxt, this.value);
            }
        }

        /// <summary>
        /// Reads the snapshot stored by the Unsubscribe case rather than asking the mailbox, so it
        /// works after the loop has ended.
        /// </summary>
        [Serializable]
        internal sealed class SnapshotGetter<TEvent, TAcc, TSnapshot> : FSharpFunc<Unit, FSharpAsync<TSnapshot>> {
            public EventCollector<TEvent, TAcc, TSnapshot> Collector;

            [DebuggerNonUserCode]
            internal SnapshotGetter(EventCollector<TEvent, TAcc, TSnapshot> collector) {
                this.Collector = collector;
            }

            public override FSharpAsync<TSnapshot> Invoke(Unit unitVar) {
                // finalValue is read when this function runs, not when the returned async
                // completes; reading it before Unsubscribe has replied gives whatever the
                // collector held before the final snapshot was written.
                TSnapshot snapshot = Collector.finalValue;
                // The value is fixed at this point, so later writes to finalValue do not change
                // what this async returns.
                return AsyncPrimitives.MakeAsync(new EventCollectorClosures.SnapshotReturner<TSnapshot>(snapshot));
            }
        }
    }
}
