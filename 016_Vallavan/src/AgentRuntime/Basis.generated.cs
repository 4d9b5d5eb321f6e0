/*
 * Runs the message loop behind a pausable event on an F# MailboxProcessor, and releases
 * reference-counted subscriptions to such events. The loop starts from EventLoopStarter or
 * EventLoopRestart in the running state with nothing buffered. Each pass goes EventLoopBody, then
 * ReceiveStep, then ReceiveBinder, then MessageDispatcher, which receives one Msg and chooses the
 * next state. While running, a Next value is triggered at once; while paused, values are folded
 * into one buffered value with the aggregate function, and that value is emitted when a tag-1
 * message arrives. The paused flag and the buffer live in constructor-set fields and are handed on
 * to CreateProcessingAsync to build each continuing pass. A Stop message replies and ends the
 * loop, and cancellation also ends it without an error.
 */
namespace AgentRuntime;
/// <summary>
/// Holds the function objects the loop is assembled from. Each class captures what it needs in
/// fields set by its constructor, and the stateless ones share a single static Instance.
/// </summary>
internal static class AsyncClosures {
    /// <summary>
    /// Two-argument function that ignores the first value and returns the second. Used as an
    /// aggregate, it keeps only the latest value: given 3 and then 5 it yields 5.
    /// </summary>
    [global::System.Serializable]
    internal sealed class SecondArgSelector<T> : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<T, T, T> {
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal SecondArgSelector() { }
        /// <summary>
        /// Deriving from the optimized two-argument base lets callers pass both values in one
        /// InvokeFast call, without building a partial application first.
        /// </summary>
        public override T Invoke(T previous, T next) => next;
        /// <summary>
        /// The class holds no state, so this one object serves every caller for a given T.
        /// </summary>
        internal static readonly global::AgentRuntime.AsyncClosures.SecondArgSelector<T> Instance = new();
    }
    /// <summary>
    /// Deferred call that delivers one value through the event's triggerDirect. The event and the
    /// value are captured at construction, so the call can be queued and run later.
    /// </summary>
    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class TriggerDirectClosure<T> {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Vallavan.Basis.SuspendableEvent<T> @this;
        public T value;
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal TriggerDirectClosure(global::Vallavan.Basis.SuspendableEvent<T> @this, T value) { this.@this = @this; this.value = value; }
        /// <summary>
        /// The state argument is ignored; only the value captured at construction is delivered.
        /// </summary>
        internal void Invoke(object state) => @this.triggerDirect(
                            this.value);
    }
    /// <summary>
    /// Entry function for the mailbox: given the inbox, it returns the first pass of the loop,
    /// running (isPaused false) with no buffered value (null, which is None for an F# option).
    /// </summary>
    [global::System.Serializable]
    internal sealed class EventLoopStarter<T> :
        global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.FSharpMailboxProcessor<global::Vallavan.Basis.Msg<T>>, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Vallavan.Basis.SuspendableEvent<T> @this;
        /// <summary>
        /// Curried combine function: applied to the buffered value and then the new value, it
        /// returns their merge.
        /// </summary>
        public global::Microsoft.FSharp.Core.FSharpFunc<T, global::Microsoft.FSharp.Core.FSharpFunc<T, T>> aggregate;
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal EventLoopStarter(global::Vallavan.Basis.SuspendableEvent<T> @this, global::Microsoft.FSharp.Core.FSharpFunc<T, global::Microsoft.FSharp.Core.FSharpFunc<T, T>> aggregate) { this.@this = @this; this.aggregate = aggregate; }
        public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(
            global::Microsoft.FSharp.Control.FSharpMailboxProcessor<global::Vallavan.Basis.Msg<T>> inbox) {
            // Every start goes through CreateProcessingAsync with the same initial state, so a
            // fresh loop never begins paused or with leftover data.
            return global::App.Formatting.SuspendableEventHelpers.CreateProcessingAsync<T>(this.@this,
                this.aggregate, inbox, false, null);
        }
    }
    /// <summary>
    /// Exception filter for the loop's try/with. Returning Some(handler) tells TryWith that the
    /// exception is handled and that it should continue with that handler.
    /// </summary>
    [global::System.Serializable]
    internal sealed class CancelledExceptionHandler :
        global::Microsoft.FSharp.Core.FSharpFunc<global::System.Exception, global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>> {
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal CancelledExceptionHandler() { }
        public override global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> Invoke(
            global::System.Exception x) {
            // The as-cast also matches subclasses of OperationCanceledException.
            global::System.OperationCanceledException cancelled = x as global::System.OperationCanceledException;
            global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> handler;
            // A cancellation ends the pass with a completed unit result, so cancelling the mailbox
            // stops the loop without surfacing an error.
            if (cancelled != null) handler = global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::Microsoft.FSharp.Core.Unit>(global::AgentRuntime.AsyncClosures.CompletedUnitClosure.Instance);
            else {
                // Any other exception is rethrown with its original stack trace kept, because
                // ExceptionDispatchInfo.Throw restores the captured trace. The exception therefore
                // leaves the loop instead of being absorbed here.
                global::System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(x).Throw();
                handler = null;
            }
            return global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>.Some(handler);
        }
        internal static readonly global::AgentRuntime.AsyncClosures.CancelledExceptionHandler Instance = new();
    }
    /// <summary>
    /// Wraps one pass of the loop so that exceptions raised while it runs go through
    /// CancelledExceptionHandler.
    /// </summary>
    [global::System.Serializable]
    internal sealed class TryWithClosure :
        global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn> {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation;
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal TryWithClosure(
            global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation) {
            this.computation = computation;
        }
        /// <summary>
        /// TryWith runs the computation under the given activation context and sends any exception
        /// from it to the shared handler instance.
        /// </summary>
        public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(
            global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt) => global::Microsoft.FSharp.Control.AsyncPrimitives.TryWith<global::Microsoft.FSharp.Core.Unit>(ctxt, computation, global::AgentRuntime.AsyncClosures.CancelledExceptionHandler.Instance);
    }
    /// <summary>
    /// One pass of the loop for a given state. Invoke returns a computation that, when run,
    /// receives one message and dispatches it, all inside the cancellation-aware try/with.
    /// </summary>
    [global::System.Serializable]
    internal sealed class EventLoopBody<T> :
        global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Vallavan.Basis.SuspendableEvent<T> @this;
        public global::Microsoft.FSharp.Core.FSharpFunc<T, global::Microsoft.FSharp.Core.FSharpFunc<T, T>> aggregate;
        public global::Microsoft.FSharp.Control.FSharpMailboxProcessor<global::Vallavan.Basis.Msg<T>> inbox;
        /// <summary>
        /// True while the event is paused; passed unchanged into this pass's receive and dispatch
        /// step.
        /// </summary>
        public bool isPaused;
        /// <summary>
        /// Value accumulated while paused; null means None, so nothing is buffered yet.
        /// </summary>
        public global::Microsoft.FSharp.Core.FSharpOption<T> buffered;
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Vallavan.Basis.SuspendableEvent<T> self;
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal EventLoopBody(global::Vallavan.Basis.SuspendableEvent<T> @this, global::Microsoft.FSharp.Core.FSharpFunc<T, global::Microsoft.FSharp.Core.FSharpFunc<T, T>> aggregate, global::Microsoft.FSharp.Control.FSharpMailboxProcessor<global::Vallavan.Basis.Msg<T>> inbox, bool isPaused, global::Microsoft.FSharp.Core.FSharpOption<T> buffered, global::Vallavan.Basis.SuspendableEvent<T> self) { this.@this = @this; this.aggregate = aggregate; this.inbox = inbox; this.isPaused = isPaused; this.buffered = buffered; this.self = self; }
        public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::Microsoft.FSharp.Core.Unit unit) {
            // Delay defers creating the receive step until the computation runs, rather than when
            // this pass is built.
            global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> body = global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<global::Microsoft.FSharp.Core.Unit>(
                    new global::AgentRuntime.AsyncClosures.ReceiveStep<T>(this.@this, this.aggregate, this.inbox, this.isPaused, this.buffered, this.self));
            // The guard wraps the whole pass, so a cancellation during the wait for a message ends
            // the loop too.
            return global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::Microsoft.FSharp.Core.Unit>(
                    new global::AgentRuntime.AsyncClosures.TryWithClosure(body));
        }
    }
    /// <summary>
    /// Chooses the next state from one received message and returns the computation to run next.
    /// For every message except Stop, that computation is a new pass built by
    /// CreateProcessingAsync, either directly or through EventLoopRestart.
    /// </summary>
    [global::System.Serializable]
    internal sealed class MessageDispatcher<T> :
        global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Basis.Msg<T>, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Vallavan.Basis.SuspendableEvent<T> @this;
        public global::Microsoft.FSharp.Core.FSharpFunc<T, global::Microsoft.FSharp.Core.FSharpFunc<T, T>> aggregate;
        public global::Microsoft.FSharp.Control.FSharpMailboxProcessor<global::Vallavan.Basis.Msg<T>> inbox;
        public bool isPaused;
        public global::Microsoft.FSharp.Core.FSharpOption<T> buffered;
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Vallavan.Basis.SuspendableEvent<T> self;
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal MessageDispatcher(global::Vallavan.Basis.SuspendableEvent<T> @this, global::Microsoft.FSharp.Core.FSharpFunc<T, global::Microsoft.FSharp.Core.FSharpFunc<T, T>> aggregate, global::Microsoft.FSharp.Control.FSharpMailboxProcessor<global::Vallavan.Basis.Msg<T>> inbox, bool isPaused, global::Microsoft.FSharp.Core.FSharpOption<T> buffered, global::Vallavan.Basis.SuspendableEvent<T> self) { this.@this = @this; this.aggregate = aggregate; this.inbox = inbox; this.isPaused = isPaused; this.buffered = buffered; this.self = self; }
        public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(
            global::Vallavan.Basis.Msg<T> message) {
            // Tags 1, 2 and 3 are handled below. Any other tag reaches the statement after the
            // switch, which continues with isPaused true and the buffer kept, putting the loop
            // into the paused state.
            switch (message.Tag) {
                // Flush-and-resume: emits what was buffered and restarts in the running state.
                case 1: {
                    // Emits the buffered value only if the loop is paused and something was
                    // buffered. This runs now, while the dispatcher builds its result, so
                    // subscribers see the value before the restarted pass waits again. Example
                    // with aggregate (+): paused with Some 7 buffered, a tag-1 message triggers 7
                    // once.
                    if (this.isPaused && this.buffered != null) this.self.trigger(this.buffered.Value);
                    global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> flushed = global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                    // The restart begins from a fresh state, running with nothing buffered, so the
                    // value just emitted leaves the loop's state and is not emitted a second time.
                    global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> restart = global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<global::Microsoft.FSharp.Core.Unit>(
                        new global::AgentRuntime.AsyncClosures.EventLoopRestart<T>(this.@this, this.aggregate, this.inbox));
                    global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> continuation = new global::AgentRuntime.AsyncClosures.ReturnComputation(restart);
                    // Runs the empty computation first and then the restart. The restart is
                    // delayed, so its pass is only built when this sequence reaches it.
                    return global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::Microsoft.FSharp.Core.Unit>(
                            new global::AgentRuntime.AsyncClosures.SequenceBinder(flushed, continuation));
                }
                // A Next message carries one value for the event.
                case 2: {
                    T item = ((global::Vallavan.Basis.Msg<T>.Next)message).Item;
                    // Running: subscribers get the value immediately.
                    if (!this.isPaused) {
                        this.self.trigger(item);
                        // Continues running with nothing buffered.
                        return global::App.Formatting.SuspendableEventHelpers.CreateProcessingAsync<T>(this.@this, this.aggregate, this.inbox, false, null);
                    }
                    // Paused: the new value is merged into the buffer as aggregate(buffered,
                    // item), or becomes the buffer if it was empty. With aggregate (+) and values
                    // 3 then 4 arriving while paused, the buffer goes None, Some 3, Some 7; with
                    // SecondArgSelector as the aggregate it would end as Some 4.
                    global::Microsoft.FSharp.Core.FSharpOption<T> combined = this.buffered != null
                        ? global::Microsoft.FSharp.Core.FSharpOption<T>.Some(
                            global::Microsoft.FSharp.Core.FSharpFunc<T, T>.InvokeFast<T>(this.aggregate, this.buffered.Value, item))
                        : global::Microsoft.FSharp.Core.FSharpOption<T>.Some(item);
                    // Stays paused with the merged buffer, and nothing is triggered until a tag-1
                    // message arrives.
                    return global::App.Formatting.SuspendableEventHelpers.CreateProcessingAsync<T>(this.@this, this.aggregate, this.inbox, true, combined);
                }
                // Stop carries the reply channel supplied by its sender.
                case 3:
                    global::Microsoft.FSharp.Control.FSharpAsyncReplyChannel<global::Microsoft.FSharp.Core.Unit> replyChannel = ((global::Vallavan.Basis.Msg<T>.Stop)message).Item;
                    // Replies with unit (null), which releases a sender that is waiting on
                    // PostAndReply or PostAndAsyncReply.
                    replyChannel.Reply(null);
                    // Completes without starting another pass, so the loop ends and no further
                    // Receive is issued.
                    return global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::Microsoft.FSharp.Core.Unit>(
                            global::AgentRuntime.AsyncClosures.CompletedClosure.Instance);
            } return global::App.Formatting.SuspendableEventHelpers.CreateProcessingAsync<T>(this.@this,
                this.aggregate, this.inbox, true, this.buffered);
        }
    }
    /// <summary>
    /// Binds the inbox's receive computation to a MessageDispatcher that carries this pass's state,
    /// so each message is handed to the dispatcher when it arrives.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ReceiveBinder<T> :
        global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn> {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Vallavan.Basis.SuspendableEvent<T> @this;
        public global::Microsoft.FSharp.Core.FSharpFunc<T, global::Microsoft.FSharp.Core.FSharpFunc<T, T>> aggregate;
        public global::Microsoft.FSharp.Control.FSharpMailboxProcessor<global::Vallavan.Basis.Msg<T>> inbox;
        public bool isPaused;
        public global::Microsoft.FSharp.Core.FSharpOption<T> buffered;
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Vallavan.Basis.SuspendableEvent<T> self;
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Microsoft.FSharp.Control.FSharpAsync<global::Vallavan.Basis.Msg<T>> computation;
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal ReceiveBinder(global::Vallavan.Basis.SuspendableEvent<T> @this, global::Microsoft.FSharp.Core.FSharpFunc<T, global::Microsoft.FSharp.Core.FSharpFunc<T, T>> aggregate, global::Microsoft.FSharp.Control.FSharpMailboxProcessor<global::Vallavan.Basis.Msg<T>> inbox, bool isPaused, global::Microsoft.FSharp.Core.FSharpOption<T> buffered, global::Vallavan.Basis.SuspendableEvent<T> self, global::Microsoft.FSharp.Control.FSharpAsync<global::Vallavan.Basis.Msg<T>> computation) { this.@this = @this; this.aggregate = aggregate; this.inbox = inbox; this.isPaused = isPaused; this.buffered = buffered; this.self = self; this.computation = computation; }
        /// <summary>
        /// Bind runs the receive under the current activation context and passes its result to the
        /// dispatcher, whose returned computation then continues in the same context.
        /// </summary>
        public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(
            global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt) => global::Microsoft.FSharp.Control.AsyncPrimitives.Bind<global::Microsoft.FSharp.Core.Unit, global::Vallavan.Basis.Msg<T>>(
                    ctxt, this.computation, new global::AgentRuntime.AsyncClosures.MessageDispatcher<T>(this.@this, this.aggregate, this.inbox, this.isPaused, this.buffered, this.self));
    }
    /// <summary>
    /// Delayed body of a pass: creates the receive computation and binds it to the dispatcher.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ReceiveStep<T> :
        global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Vallavan.Basis.SuspendableEvent<T> @this;
        public global::Microsoft.FSharp.Core.FSharpFunc<T, global::Microsoft.FSharp.Core.FSharpFunc<T, T>> aggregate;
        public global::Microsoft.FSharp.Control.FSharpMailboxProcessor<global::Vallavan.Basis.Msg<T>> inbox;
        public bool isPaused;
        public global::Microsoft.FSharp.Core.FSharpOption<T> buffered;
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Vallavan.Basis.SuspendableEvent<T> self;
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal ReceiveStep(global::Vallavan.Basis.SuspendableEvent<T> @this, global::Microsoft.FSharp.Core.FSharpFunc<T, global::Microsoft.FSharp.Core.FSharpFunc<T, T>> aggregate, global::Microsoft.FSharp.Control.FSharpMailboxProcessor<global::Vallavan.Basis.Msg<T>> inbox, bool isPaused, global::Microsoft.FSharp.Core.FSharpOption<T> buffered, global::Vallavan.Basis.SuspendableEvent<T> self) { this.@this = @this; this.aggregate = aggregate; this.inbox = inbox; this.isPaused = isPaused; this.buffered = buffered; this.self = self; }
        public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::Microsoft.FSharp.Core.Unit unit) {
            // null is None for the optional timeout, so the receive waits with no time limit.
            global::Microsoft.FSharp.Control.FSharpAsync<global::Vallavan.Basis.Msg<T>> receive = this.inbox
                .Receive(null);
            // A fresh ReceiveBinder is created for each pass, so each pass carries its own copy of
            // the paused flag and buffer.
            return global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::Microsoft.FSharp.Core.Unit>(
                    new global::AgentRuntime.AsyncClosures.ReceiveBinder<T>(this.@this, this.aggregate, this.inbox, this.isPaused, this.buffered, this.self, receive));
        }
    }
    /// <summary>
    /// Continuation that ignores its unit input and returns the computation it holds, which lets a
    /// ready-made computation follow another inside SequenceBinder.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ReturnComputation :
        global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation2;
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal ReturnComputation(
            global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation2) {
            this.computation2 = computation2;
        }
        /// <summary>
        /// The same computation object is returned on every call.
        /// </summary>
        public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::Microsoft.FSharp.Core.Unit unit) => computation2;
    }
    /// <summary>
    /// Runs computation1, then runs the computation that part2 returns for its unit result.
    /// </summary>
    [global::System.Serializable]
    internal sealed class SequenceBinder :
        global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn> {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation1;
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> part2;
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal SequenceBinder(
            global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation1,
            global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> part2) {
            this.computation1 = computation1;
            this.part2 = part2;
        }
        /// <summary>
        /// Bind keeps the two steps in order: part2 is called only after computation1 succeeds.
        /// </summary>
        public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(
            global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt) => global::Microsoft.FSharp.Control.AsyncPrimitives.Bind<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>(ctxt,
                this.computation1, this.part2);
    }
    /// <summary>
    /// Restarts the loop after a flush, in the running state with an empty buffer. It keeps only
    /// the event, the aggregate and the inbox, because the rest of the state is reset.
    /// </summary>
    [global::System.Serializable]
    internal sealed class EventLoopRestart<T> :
        global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Vallavan.Basis.SuspendableEvent<T> @this;
        public global::Microsoft.FSharp.Core.FSharpFunc<T, global::Microsoft.FSharp.Core.FSharpFunc<T, T>> aggregate;
        public global::Microsoft.FSharp.Control.FSharpMailboxProcessor<global::Vallavan.Basis.Msg<T>> inbox;
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal EventLoopRestart(global::Vallavan.Basis.SuspendableEvent<T> @this, global::Microsoft.FSharp.Core.FSharpFunc<T, global::Microsoft.FSharp.Core.FSharpFunc<T, T>> aggregate, global::Microsoft.FSharp.Control.FSharpMailboxProcessor<global::Vallavan.Basis.Msg<T>> inbox) { this.@this = @this; this.aggregate = aggregate; this.inbox = inbox; }
        /// <summary>
        /// Same starting state as EventLoopStarter: isPaused false and no buffered value.
        /// </summary>
        public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(
            global::Microsoft.FSharp.Core.Unit unit) => global::App.Formatting.SuspendableEventHelpers.CreateProcessingAsync<T>(this.@this,
                this.aggregate, this.inbox, false, null);
    }
    /// <summary>
    /// Computation that completes at once with unit; it ends the loop after Stop.
    /// </summary>
    [global::System.Serializable]
    internal sealed class CompletedClosure :
        global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn> {
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal CompletedClosure() { }
        /// <summary>
        /// null is the unit value passed to the success continuation.
        /// </summary>
        public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(
            global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt) => global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>.Success(ctxt, null);
        internal static readonly global::AgentRuntime.AsyncClosures.CompletedClosure Instance = new();
    }
    /// <summary>
    /// Same behaviour as CompletedClosure; used as the result of handling a cancellation.
    /// </summary>
    [global::System.Serializable]
    internal sealed class CompletedUnitClosure :
        global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn> {
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal CompletedUnitClosure() { }
        public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(
            global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt) => global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>.Success(ctxt, null);
        internal static readonly global::AgentRuntime.AsyncClosures.CompletedUnitClosure Instance = new();
    }
    /// <summary>
    /// Builds a Stop message around a reply channel, which is the shape a post-and-reply call needs
    /// to wrap the channel it creates.
    /// </summary>
    [global::System.Serializable]
    internal sealed class StopMessageFactory<T> :
        global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.FSharpAsyncReplyChannel<global::Microsoft.FSharp.Core.Unit>, global::Vallavan.Basis.Msg<T>> {
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal StopMessageFactory() { }
        /// <summary>
        /// The channel is stored unchanged in the Stop case, so the dispatcher replies on exactly
        /// the channel the sender is waiting on.
        /// </summary>
        public override global::Vallavan.Basis.Msg<T> Invoke(
            global::Microsoft.FSharp.Control.FSharpAsyncReplyChannel<global::Microsoft.FSharp.Core.Unit> Item) => global::Vallavan.Basis.Msg<T>.NewStop(Item);
        internal static readonly global::AgentRuntime.AsyncClosures.StopMessageFactory<T> Instance = new();
    }
    /// <summary>
    /// Disposable handle for one subscription to a reference-counted event. Disposing it passes the
    /// release step to the usage tracker while the event's gate is held.
    /// </summary>
    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class RefCountedSubscription<T> : global::System.IDisposable {
        void global::System.IDisposable.Dispose() {
            // Takes the gate from the event itself, so releases on different handles to the same
            // event are serialized by one lock.
            global::System.Threading.Lock gate = this.Subscription.gate;
            global::System.Threading.Lock.Scope scope = gate.EnterScope();
            // The scope is disposed in finally, so the gate is released even if DisposeSync
            // throws.
            try { this.usage.DisposeSync(new global::AgentRuntime.AsyncClosures.ReleaseSubscriptionClosure<T>(this.Subscription)); } finally { scope.Dispose(); }
        }
        /// <summary>
        /// Event whose count the release step decrements.
        /// </summary>
        public global::Vallavan.Basis.RefCountedSuspendableEvent<T> Subscription;
        /// <summary>
        /// Tracker that receives the release step through DisposeSync.
        /// </summary>
        public global::Vallavan.Basis.Cleanup.ResourceTracker<object> usage;
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal RefCountedSubscription(global::Vallavan.Basis.RefCountedSuspendableEvent<T> Subscription, global::Vallavan.Basis.Cleanup.ResourceTracker<object> usage) { this.Subscription = Subscription; this.usage = usage; }
    }
    /// <summary>
    /// Release step for one subscription: decrements the shared count and resumes the inner event
    /// when the count reaches zero.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ReleaseSubscriptionClosure<T> : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit> {
        public global::Vallavan.Basis.RefCountedSuspendableEvent<T> Subscription;
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal ReleaseSubscriptionClosure(global::Vallavan.Basis.RefCountedSuspendableEvent<T> subscription) => this.Subscription = subscription;
        public override global::Microsoft.FSharp.Core.Unit Invoke(global::Microsoft.FSharp.Core.Unit unit) {
            // Interlocked.Decrement is atomic and returns the new value, so with concurrent
            // releases each one sees a distinct count, and only the one that takes the count from
            // 1 to 0 calls Resume. Example: with count 2, the first release gives 1 and does
            // nothing; the second gives 0 and resumes the inner event.
            if (global::System.Threading.Interlocked.Decrement(ref this.Subscription.count) == 0) this.Subscription.inner.Resume();
            return null;
        }
    }
}
