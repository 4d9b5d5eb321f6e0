/*
 * Runs the message loop of a suspend/resume token source as an F# mailbox agent, built from
 * closure objects handed to the F# async builder. AgentStartClosure delays AgentLoopClosure, which
 * keeps receiving messages while the source's usage tracker state is zero and passes each one to
 * AgentMessageHandler. The handler moves the shared state between Active and Suspended, fires the
 * resumed and suspended events, and holds back Yield replies until resumed fires. On disposal it
 * marks the tracker, which ends the loop. PostYieldClosure is the caller side: when the source is
 * neither Active nor disposed, it posts a Yield and waits for the reply.
 */
using System;
using System.Diagnostics;
using System.Threading;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;
using Vallavan.Basis;
using Vallavan.Basis.Cleanup;

namespace AgentRuntime
{
    // ============================================================================
    // SUSPEND/RESUME SOURCE
    // ============================================================================

    internal static partial class AgentClosures
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static int InitMarker;

        /// <summary>
        /// Sets idSeries before the volatile write of initialized, so a thread that reads
        /// initialized as 1 through a volatile read also sees idSeries already reset to 0.
        /// </summary>
        static AgentClosures()
        {
            SuspendResumeTokenSource.idSeries = 0;
            Volatile.Write(ref SuspendResumeTokenSource.initialized, 1);
        }

        [Serializable]
        internal sealed partial class AgentStartClosure : FSharpFunc<FSharpMailboxProcessor<SuspendResumeTokenSourceMessage>, FSharpAsync<Unit>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public SuspendResumeTokenSource @this;

            /// <summary>
            /// Wrapping the loop in Delay means no part of it is built or run until the mailbox
            /// processor starts executing the returned async.
            /// </summary>
            public override FSharpAsync<Unit> Invoke(FSharpMailboxProcessor<SuspendResumeTokenSourceMessage> inbox)
            {
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new AgentLoopClosure(@this, inbox));
            }
        }

        [Serializable]
        internal sealed partial class AgentLoopClosure : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public SuspendResumeTokenSource @this;
            public FSharpMailboxProcessor<SuspendResumeTokenSourceMessage> inbox;

            public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
                FSharpAsync<Unit> body = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new ReceiveMessageClosure(@this, inbox));
                // While checks the predicate before each pass. Because the body is a Delay, each
                // pass builds a new receive, so exactly one message is taken per iteration.
                return ExtraTopLevelOperators.DefaultAsyncBuilder.While(new UsageActivePredicate(@this), body);
            }
        }

        [Serializable]
        internal sealed partial class UsageActivePredicate : FSharpFunc<Unit, bool>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public SuspendResumeTokenSource @this;

            public override bool Invoke(Unit unitVar)
            {
                ResourceTracker<SuspendResumeTokenSource> usage = @this.usage;
                // Zero means the tracker has not been disposed. Once the dispose message makes it
                // nonzero, this returns false and the loop stops.
                return Volatile.Read(ref usage.state) == 0;
            }
        }

        [Serializable]
        internal sealed partial class AgentMessageHandler : FSharpFunc<SuspendResumeTokenSourceMessage, FSharpAsync<Unit>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public SuspendResumeTokenSource @this;

            public override FSharpAsync<Unit> Invoke(SuspendResumeTokenSourceMessage message)
            {
                // Tag 1 switches to Active, tag 2 is Yield, tag 3 is disposal, and any other tag
                // switches to Suspended. Every branch returns Zero, so the loop continues until
                // the predicate fails.
                switch (message.Tag)
                {
                    case 1:
                        // The state changes and resumed fires only on an actual transition. Two
                        // resume messages in a row raise the event once.
                        if (@this.state.Tag != 0)
                        {
                            @this.state = SuspendResumeTokenState.Active;
                            @this.resumed.Trigger(null);
                        }
                        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();

                    case 2:
                        SuspendResumeTokenSourceMessage.Yield yieldMessage = (SuspendResumeTokenSourceMessage.Yield)message;
                        FSharpAsyncReplyChannel<Unit> replyChannel = yieldMessage.item;
                        // A Yield is answered at once unless the state is Suspended. This includes
                        // the case where a resume was handled after the caller checked the state
                        // but before this message arrived.
                        if (@this.state.Tag != 1)
                        {
                            replyChannel.Reply(null);
                            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                        }
                        FSharpAsync<Unit> waitForResume = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new AwaitResumedClosure(@this, replyChannel));
                        // Started immediately on this thread, so it subscribes to Resumed before
                        // the next message is taken. The reply happens whenever Resumed next
                        // fires, which disposal also does while suspended.
                        FSharpAsync.StartImmediate(waitForResume, null);
                        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();

                    case 3:
                        // Disposal marks the tracker. The loop predicate sees the nonzero
                        // state on its next check and ends after this message.
                        @this.usage.TryDispose();
                        // Checkpoints waiting while suspended are released as a resume would.
                        if (@this.state.Tag != 0)
                        {
                            @this.state = SuspendResumeTokenState.Active;
                            @this.resumed.Trigger(null);
                        }
                        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();

                    default:
                        // Suspending mirrors resuming: suspended fires once per transition, and
                        // repeated suspend messages do nothing.
                        if (@this.state.Tag != 1)
                        {
                            @this.state = SuspendResumeTokenState.Suspended;
                            @this.suspended.Trigger(null);
                        }
                        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                }
            }
        }

        [Serializable]
        internal sealed partial class ReceiveBindClosure : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public SuspendResumeTokenSource @this;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<SuspendResumeTokenSourceMessage> computation;

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                // Runs the receive and then hands the message it yields to a new
                // AgentMessageHandler, so each message gets its own handler instance.
                return AsyncPrimitives.Bind<Unit, SuspendResumeTokenSourceMessage>(ctxt, computation, new AgentMessageHandler(@this));
            }
        }

        [Serializable]
        internal sealed partial class ReceiveMessageClosure : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public SuspendResumeTokenSource @this;
            public FSharpMailboxProcessor<SuspendResumeTokenSourceMessage> inbox;

            public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
                // With a null timeout, Receive waits as long as needed for the next message.
                FSharpAsync<SuspendResumeTokenSourceMessage> receive = inbox.Receive(null);
                return AsyncPrimitives.MakeAsync<Unit>(new ReceiveBindClosure(@this, receive));
            }
        }

        [Serializable]
        internal sealed class ReplyUnitClosure : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            public FSharpAsyncReplyChannel<Unit> replyChannel;

            [DebuggerNonUserCode]
            internal ReplyUnitClosure(FSharpAsyncReplyChannel<Unit> replyChannel)
            {
                this.replyChannel = replyChannel;
            }

            public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
                // Completes the caller's PostAndAsyncReply wait with unit.
                replyChannel.Reply(null);
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
        }

        [Serializable]
        internal sealed class ReplyBindClosure : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            public FSharpAsyncReplyChannel<Unit> replyChannel;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> computation;

            [DebuggerNonUserCode]
            internal ReplyBindClosure(FSharpAsyncReplyChannel<Unit> replyChannel, FSharpAsync<Unit> computation)
            {
                this.replyChannel = replyChannel;
                this.computation = computation;
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                // The reply is sent only after computation finishes, which here means after
                // resumed has fired.
                return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, new ReplyUnitClosure(replyChannel));
            }
        }

        [Serializable]
        internal sealed partial class AwaitResumedClosure : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public SuspendResumeTokenSource @this;
            public FSharpAsyncReplyChannel<Unit> replyChannel;

            public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
                // The event subscription is made when this delayed async runs, which is started
                // immediately while the Yield message is handled, so no Resumed event is missed.
                IEvent<FSharpHandler<Unit>, Unit> resumedEvent = @this.resumed.Publish;
                // AwaitEvent completes on the first firing of resumed after it subscribes. Each
                // parked Yield holds its own subscription, so a single Trigger releases all of
                // them.
                FSharpAsync<Unit> awaitResumed = FSharpAsync.AwaitEvent<FSharpHandler<Unit>, Unit>(resumedEvent, null);
                return AsyncPrimitives.MakeAsync<Unit>(new ReplyBindClosure(replyChannel, awaitResumed));
            }
        }

        [Serializable]
        internal sealed partial class PostYieldClosure : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public SuspendResumeTokenSource @this;

            public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
                ResourceTracker<SuspendResumeTokenSource> usage = @this.usage;
                // A disposed source never posts, so the caller is not left waiting on an agent
                // whose loop has ended.
                if (Volatile.Read(ref usage.state) == 0)
                {
                    // While Active, the checkpoint returns without a round trip to the agent.
                    if (@this.state.Tag == 0)
                    {
                        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                    }
                    // Any state other than Active posts a Yield and waits for the reply. Suppose
                    // the caller reads Suspended but the agent handles a resume before the Yield:
                    // the agent sees Active and replies immediately. Otherwise the reply comes
                    // when resumed next fires.
                    FSharpAsync<Unit> yieldReply = @this.agent.PostAndAsyncReply<Unit>(YieldMessageFactory.NewYieldInstance, null);
                    // Binds the reply wait and then completes with unit, discarding the reply
                    // value.
                    return AsyncPrimitives.MakeAsync<Unit>(new ContinueWithZeroClosure(yieldReply));
                }
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
        }

        [Serializable]
        internal sealed class SuccessReturnClosure : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            [DebuggerNonUserCode]
            internal SuccessReturnClosure()
            {
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                // Completes the activation at once with unit as its result.
                return AsyncActivation<Unit>.Success(ctxt, null);
            }

            /// <summary>
            /// Holds no fields, so one shared instance serves every caller.
            /// </summary>
            internal static readonly SuccessReturnClosure SuccessInstance = new SuccessReturnClosure();
        }

        [Serializable]
        internal sealed class ZeroAsyncClosure : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            [DebuggerNonUserCode]
            internal ZeroAsyncClosure()
            {
            }

            public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
                // Gives ContinueWithZeroClosure a continuation that ignores its input and succeeds
                // immediately.
                return AsyncPrimitives.MakeAsync<Unit>(SuccessReturnClosure.SuccessInstance);
            }

            internal static readonly ZeroAsyncClosure ZeroInstance = new ZeroAsyncClosure();
        }

        [Serializable]
        internal sealed class ContinueWithZeroClosure : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> computation;

            [DebuggerNonUserCode]
            internal ContinueWithZeroClosure(FSharpAsync<Unit> computation)
            {
                this.computation = computation;
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                // Runs computation to completion before moving on, so the outer async finishes
                // only after the Yield reply has arrived.
                return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, ZeroAsyncClosure.ZeroInstance);
            }
        }

        [Serializable]
        internal sealed class YieldMessageFactory : FSharpFunc<FSharpAsyncReplyChannel<Unit>, SuspendResumeTokenSourceMessage>
        {
            [DebuggerNonUserCode]
            internal YieldMessageFactory()
            {
            }

            public override SuspendResumeTokenSourceMessage Invoke(FSharpAsyncReplyChannel<Unit> replyChannel)
            {
                // PostAndAsyncReply calls this with the reply channel it creates. The channel
                // travels inside the Yield message and is answered by AgentMessageHandler or
                // AwaitResumedClosure.
                return SuspendResumeTokenSourceMessage.NewYield(replyChannel);
            }

            internal static readonly YieldMessageFactory NewYieldInstance = new YieldMessageFactory();
        }

        [Serializable]
        internal sealed class EmptyAsyncClosure : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            [DebuggerNonUserCode]
            internal EmptyAsyncClosure()
            {
            }

            public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
                // Returns the builder's Zero, an async that completes at once with unit.
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }

            internal static readonly EmptyAsyncClosure EmptyInstance = new EmptyAsyncClosure();
        }
    }
}
