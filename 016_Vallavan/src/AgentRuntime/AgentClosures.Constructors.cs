/*
 * Supplies constructors for the suspend/resume agent's closures. Each closure stores the
 * SuspendResumeTokenSource it acts on and, where it needs them, the mailbox inbox, the receive
 * computation or a caller's reply channel, so its later call works on exactly those values.
 */
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Basis;

namespace AgentRuntime
{
    // Constructors of the suspend/resume agent's closures (each takes its fields in declaration order).
    internal static partial class AgentClosures
    {
    internal sealed partial class AgentStartClosure
    {
      /// <summary>
      /// DebuggerNonUserCode makes the debugger step over this constructor, as it does for every
      /// constructor here.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal AgentStartClosure(SuspendResumeTokenSource @this)
      {
        this.@this = @this;
      }
    }

    internal sealed partial class AgentLoopClosure
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal AgentLoopClosure(SuspendResumeTokenSource @this, FSharpMailboxProcessor<SuspendResumeTokenSourceMessage> inbox)
      {
        // The loop closure keeps the inbox next to the source; ReceiveMessageClosure is built from
        // the same two kinds of value.
        this.@this = @this;
        this.inbox = inbox;
      }
    }

    internal sealed partial class UsageActivePredicate
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal UsageActivePredicate(SuspendResumeTokenSource @this)
      {
        this.@this = @this;
      }
    }

    internal sealed partial class AgentMessageHandler
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal AgentMessageHandler(SuspendResumeTokenSource @this)
      {
        this.@this = @this;
      }
    }

    internal sealed partial class ReceiveBindClosure
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal ReceiveBindClosure(SuspendResumeTokenSource @this, FSharpAsync<SuspendResumeTokenSourceMessage> computation)
      {
        this.@this = @this;
        // computation has type FSharpAsync of SuspendResumeTokenSourceMessage, so running it
        // yields one message.
        this.computation = computation;
      }
    }

    internal sealed partial class ReceiveMessageClosure
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal ReceiveMessageClosure(SuspendResumeTokenSource @this, FSharpMailboxProcessor<SuspendResumeTokenSourceMessage> inbox)
      {
        this.@this = @this;
        this.inbox = inbox;
      }
    }

    internal sealed partial class AwaitResumedClosure
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal AwaitResumedClosure(SuspendResumeTokenSource @this, FSharpAsyncReplyChannel<Unit> replyChannel)
      {
        this.@this = @this;
        // The reply channel carries Unit, so a reply sent through it can only signal completion
        // and never carries a value.
        this.replyChannel = replyChannel;
      }
    }

    internal sealed partial class PostYieldClosure
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal PostYieldClosure(SuspendResumeTokenSource @this)
      {
        this.@this = @this;
      }
    }

    }
}
