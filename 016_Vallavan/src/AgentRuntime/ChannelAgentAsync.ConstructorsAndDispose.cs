/*
 * Gives every closure of a ChannelAgent's message loop, reply helpers and shutdown path a
 * constructor that stores the agent along with whatever else that closure needs: the descriptor
 * string, the merged stream of system and user messages, a single user message, the tracing
 * Activity span, an exit flag, a cancellation, a timeout or an inner async computation. It also
 * holds the state machine behind the agent's asynchronous dispose, which runs in a fixed order:
 * open a span, post Shutdown to the system channel, wait for shutdownCompletion, drop the messages
 * still queued, then await protocol.OnDisposeAsync. Because the machine can suspend and re-enter
 * through ResumptionPoint, its awaiters and span live in fields rather than locals, and the span
 * is disposed on both the success and the failure path.
 */
#pragma warning disable
namespace AgentRuntime
{
  // Constructors of the loop's closures (each takes its fields in declaration order) and the body
  // of the agent's dispose task.
  internal static partial class ChannelAgentAsync
  {
    internal sealed partial class RunLoopFinally<Msg> where Msg : global::Vallavan.Basis.Agent.IAgentMessage
    {
      /// <summary>
      /// Stores the agent, its descriptor and the computation this closure wraps. RunAgentTryWith,
      /// ShutdownFinally and ShutdownTryWith take the same three values in the same order.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal RunLoopFinally(global::Vallavan.Basis.Agent.ChannelAgent<Msg> @this, string descriptor, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation)
      {
        this.@this = @this;
        this.descriptor = descriptor;
        this.computation = computation;
      }
    }

    internal sealed partial class RunAgentAsync<Msg> where Msg : global::Vallavan.Basis.Agent.IAgentMessage
    {
      /// <summary>
      /// Each element of messageAsyncSeq is an FSharpChoice: Choice1Of2 carries a SystemMessage and
      /// Choice2Of2 a UserMessage of Msg. One stream therefore delivers both kinds in a single
      /// order, and whoever reads it must handle both cases.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal RunAgentAsync(global::Vallavan.Basis.Agent.ChannelAgent<Msg> @this, string descriptor, global::System.Collections.Generic.IAsyncEnumerable<global::Microsoft.FSharp.Core.FSharpChoice<global::Vallavan.Basis.Agent.SystemMessage, global::Vallavan.Basis.Agent.UserMessage<Msg>>> messageAsyncSeq)
      {
        this.@this = @this;
        this.descriptor = descriptor;
        this.messageAsyncSeq = messageAsyncSeq;
      }
    }

    internal sealed partial class InternalErrorLogger<Msg> where Msg : global::Vallavan.Basis.Agent.IAgentMessage
    {
      /// <summary>
      /// Holds only the agent and descriptor and no computation. ContinueLoopPredicate,
      /// StartShutdownAction, ShutdownSequence, ShutdownErrorHandler, ShutdownProtocolStart and
      /// ShutdownReplyLog are built from the same pair.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal InternalErrorLogger(global::Vallavan.Basis.Agent.ChannelAgent<Msg> @this, string descriptor)
      {
        this.@this = @this;
        this.descriptor = descriptor;
      }
    }

    internal sealed partial class RunAgentTryWith<Msg> where Msg : global::Vallavan.Basis.Agent.IAgentMessage
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal RunAgentTryWith(global::Vallavan.Basis.Agent.ChannelAgent<Msg> @this, string descriptor, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation)
      {
        this.@this = @this;
        this.descriptor = descriptor;
        this.computation = computation;
      }
    }

    internal sealed partial class ReceiveLoopAsync<Msg> where Msg : global::Vallavan.Basis.Agent.IAgentMessage
    {
      /// <summary>
      /// ReceiveLoopAsync, StartupAsync and ProcessMessagesAsync capture the same three values as
      /// RunAgentAsync, so each of them can keep reading from one shared message stream.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal ReceiveLoopAsync(global::Vallavan.Basis.Agent.ChannelAgent<Msg> @this, string descriptor, global::System.Collections.Generic.IAsyncEnumerable<global::Microsoft.FSharp.Core.FSharpChoice<global::Vallavan.Basis.Agent.SystemMessage, global::Vallavan.Basis.Agent.UserMessage<Msg>>> messageAsyncSeq)
      {
        this.@this = @this;
        this.descriptor = descriptor;
        this.messageAsyncSeq = messageAsyncSeq;
      }
    }

    internal sealed partial class StartupAsync<Msg> where Msg : global::Vallavan.Basis.Agent.IAgentMessage
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal StartupAsync(global::Vallavan.Basis.Agent.ChannelAgent<Msg> @this, string descriptor, global::System.Collections.Generic.IAsyncEnumerable<global::Microsoft.FSharp.Core.FSharpChoice<global::Vallavan.Basis.Agent.SystemMessage, global::Vallavan.Basis.Agent.UserMessage<Msg>>> messageAsyncSeq)
      {
        this.@this = @this;
        this.descriptor = descriptor;
        this.messageAsyncSeq = messageAsyncSeq;
      }
    }

    internal sealed partial class ProcessMessagesAsync<Msg> where Msg : global::Vallavan.Basis.Agent.IAgentMessage
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal ProcessMessagesAsync(global::Vallavan.Basis.Agent.ChannelAgent<Msg> @this, string descriptor, global::System.Collections.Generic.IAsyncEnumerable<global::Microsoft.FSharp.Core.FSharpChoice<global::Vallavan.Basis.Agent.SystemMessage, global::Vallavan.Basis.Agent.UserMessage<Msg>>> messageAsyncSeq)
      {
        this.@this = @this;
        this.descriptor = descriptor;
        this.messageAsyncSeq = messageAsyncSeq;
      }
    }

    internal sealed partial class ProcessMessagesBind<Msg> where Msg : global::Vallavan.Basis.Agent.IAgentMessage
    {
      /// <summary>
      /// Combines the stream fields with the unit computation this closure continues from. It is
      /// the only closure that captures both.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal ProcessMessagesBind(global::Vallavan.Basis.Agent.ChannelAgent<Msg> @this, string descriptor, global::System.Collections.Generic.IAsyncEnumerable<global::Microsoft.FSharp.Core.FSharpChoice<global::Vallavan.Basis.Agent.SystemMessage, global::Vallavan.Basis.Agent.UserMessage<Msg>>> messageAsyncSeq, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation)
      {
        this.@this = @this;
        this.descriptor = descriptor;
        this.messageAsyncSeq = messageAsyncSeq;
        this.computation = computation;
      }
    }

    internal sealed partial class ContinueLoopPredicate<Msg> where Msg : global::Vallavan.Basis.Agent.IAgentMessage
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal ContinueLoopPredicate(global::Vallavan.Basis.Agent.ChannelAgent<Msg> @this, string descriptor)
      {
        this.@this = @this;
        this.descriptor = descriptor;
      }
    }

    internal sealed partial class ReceiveMessageAsync<Msg> where Msg : global::Vallavan.Basis.Agent.IAgentMessage
    {
      /// <summary>
      /// msg is one element taken from the stream, still wrapped in its FSharpChoice, so this
      /// closure decides between the system case and the user case.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal ReceiveMessageAsync(global::Vallavan.Basis.Agent.ChannelAgent<Msg> @this, string descriptor, global::Microsoft.FSharp.Core.FSharpChoice<global::Vallavan.Basis.Agent.SystemMessage, global::Vallavan.Basis.Agent.UserMessage<Msg>> msg)
      {
        this.@this = @this;
        this.descriptor = descriptor;
        this.msg = msg;
      }
    }

    internal sealed partial class TimingFinally<Msg> where Msg : global::Vallavan.Basis.Agent.IAgentMessage
    {
      /// <summary>
      /// Keeps the agent and the wrapped computation but no descriptor.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal TimingFinally(global::Vallavan.Basis.Agent.ChannelAgent<Msg> @this, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation)
      {
        this.@this = @this;
        this.computation = computation;
      }
    }

    internal sealed partial class UserMessageScope<Msg> where Msg : global::Vallavan.Basis.Agent.IAgentMessage
    {
      /// <summary>
      /// exit is an FSharpRef of bool, a mutable reference cell. Closures constructed with the same
      /// cell instance see each other's writes to it, so a flag set while handling userMsg is
      /// visible wherever that cell was passed.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal UserMessageScope(global::Vallavan.Basis.Agent.ChannelAgent<Msg> @this, string descriptor, global::Microsoft.FSharp.Core.FSharpRef<bool> exit, global::Vallavan.Basis.Agent.UserMessage<Msg> userMsg)
      {
        this.@this = @this;
        this.descriptor = descriptor;
        this.exit = exit;
        this.userMsg = userMsg;
      }
    }

    internal sealed partial class UserMessageSpan<Msg> where Msg : global::Vallavan.Basis.Agent.IAgentMessage
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal UserMessageSpan(global::Vallavan.Basis.Agent.ChannelAgent<Msg> @this, string descriptor, global::Microsoft.FSharp.Core.FSharpRef<bool> exit, global::Vallavan.Basis.Agent.UserMessage<Msg> userMsg)
      {
        this.@this = @this;
        this.descriptor = descriptor;
        this.exit = exit;
        this.userMsg = userMsg;
      }
    }

    internal sealed partial class UserMessageErrorHandler<Msg> where Msg : global::Vallavan.Basis.Agent.IAgentMessage
    {
      /// <summary>
      /// Takes the scope's four values plus span, the System.Diagnostics.Activity that belongs to
      /// this user message.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal UserMessageErrorHandler(global::Vallavan.Basis.Agent.ChannelAgent<Msg> @this, string descriptor, global::Microsoft.FSharp.Core.FSharpRef<bool> exit, global::Vallavan.Basis.Agent.UserMessage<Msg> userMsg, global::System.Diagnostics.Activity span)
      {
        this.@this = @this;
        this.descriptor = descriptor;
        this.exit = exit;
        this.userMsg = userMsg;
        this.span = span;
      }
    }

    internal sealed partial class UserMessageTryWith<Msg> where Msg : global::Vallavan.Basis.Agent.IAgentMessage
    {
      /// <summary>
      /// Carries everything UserMessageErrorHandler has, followed by the unit computation it wraps.
      /// The parameter order matches the other user-message closures, with the computation appended
      /// last.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal UserMessageTryWith(global::Vallavan.Basis.Agent.ChannelAgent<Msg> @this, string descriptor, global::Microsoft.FSharp.Core.FSharpRef<bool> exit, global::Vallavan.Basis.Agent.UserMessage<Msg> userMsg, global::System.Diagnostics.Activity span, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation)
      {
        this.@this = @this;
        this.descriptor = descriptor;
        this.exit = exit;
        this.userMsg = userMsg;
        this.span = span;
        this.computation = computation;
      }
    }

    internal sealed partial class CancelableUserMessage<Msg> where Msg : global::Vallavan.Basis.Agent.IAgentMessage
    {
      /// <summary>
      /// Unlike UserMessageScope, this closure and CancelableUserMessageBody and CancelUserMessage
      /// take no exit cell. They hold the descriptor, userMsg and span only.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal CancelableUserMessage(global::Vallavan.Basis.Agent.ChannelAgent<Msg> @this, string descriptor, global::Vallavan.Basis.Agent.UserMessage<Msg> userMsg, global::System.Diagnostics.Activity span)
      {
        this.@this = @this;
        this.descriptor = descriptor;
        this.userMsg = userMsg;
        this.span = span;
      }
    }

    internal sealed partial class DisposeUserMessage<Msg> where Msg : global::Vallavan.Basis.Agent.IAgentMessage
    {
      /// <summary>
      /// DisposeUserMessage and UsingUserMessage hold just the agent and userMsg.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal DisposeUserMessage(global::Vallavan.Basis.Agent.ChannelAgent<Msg> @this, global::Vallavan.Basis.Agent.UserMessage<Msg> userMsg)
      {
        this.@this = @this;
        this.userMsg = userMsg;
      }
    }

    internal sealed partial class UsingUserMessage<Msg> where Msg : global::Vallavan.Basis.Agent.IAgentMessage
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal UsingUserMessage(global::Vallavan.Basis.Agent.ChannelAgent<Msg> @this, global::Vallavan.Basis.Agent.UserMessage<Msg> userMsg)
      {
        this.@this = @this;
        this.userMsg = userMsg;
      }
    }

    internal sealed partial class BindDisposable<Msg> where Msg : global::Vallavan.Basis.Agent.IAgentMessage
    {
      /// <summary>
      /// computation here yields an IDisposable rather than unit, so the closure receives a
      /// disposable value once it runs.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal BindDisposable(global::Vallavan.Basis.Agent.ChannelAgent<Msg> @this, global::Vallavan.Basis.Agent.UserMessage<Msg> userMsg, global::Microsoft.FSharp.Control.FSharpAsync<global::System.IDisposable> computation)
      {
        this.@this = @this;
        this.userMsg = userMsg;
        this.computation = computation;
      }
    }

    internal sealed partial class CancelableUserMessageBody<Msg> where Msg : global::Vallavan.Basis.Agent.IAgentMessage
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal CancelableUserMessageBody(global::Vallavan.Basis.Agent.ChannelAgent<Msg> @this, string descriptor, global::Vallavan.Basis.Agent.UserMessage<Msg> userMsg, global::System.Diagnostics.Activity span)
      {
        this.@this = @this;
        this.descriptor = descriptor;
        this.userMsg = userMsg;
        this.span = span;
      }
    }

    internal sealed partial class CancelUserMessage<Msg> where Msg : global::Vallavan.Basis.Agent.IAgentMessage
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal CancelUserMessage(global::Vallavan.Basis.Agent.ChannelAgent<Msg> @this, string descriptor, global::Vallavan.Basis.Agent.UserMessage<Msg> userMsg, global::System.Diagnostics.Activity span)
      {
        this.@this = @this;
        this.descriptor = descriptor;
        this.userMsg = userMsg;
        this.span = span;
      }
    }

    internal sealed partial class ClearStartTime<Msg> where Msg : global::Vallavan.Basis.Agent.IAgentMessage
    {
      /// <summary>
      /// Captures only the agent, so whatever it changes must be agent state.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal ClearStartTime(global::Vallavan.Basis.Agent.ChannelAgent<Msg> @this)
      {
        this.@this = @this;
      }
    }

    internal sealed partial class StartShutdownAction<Msg> where Msg : global::Vallavan.Basis.Agent.IAgentMessage
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal StartShutdownAction(global::Vallavan.Basis.Agent.ChannelAgent<Msg> @this, string descriptor)
      {
        this.@this = @this;
        this.descriptor = descriptor;
      }
    }

    internal sealed partial class ShutdownSequence<Msg> where Msg : global::Vallavan.Basis.Agent.IAgentMessage
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal ShutdownSequence(global::Vallavan.Basis.Agent.ChannelAgent<Msg> @this, string descriptor)
      {
        this.@this = @this;
        this.descriptor = descriptor;
      }
    }

    internal sealed partial class ShutdownFinally<Msg> where Msg : global::Vallavan.Basis.Agent.IAgentMessage
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal ShutdownFinally(global::Vallavan.Basis.Agent.ChannelAgent<Msg> @this, string descriptor, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation)
      {
        this.@this = @this;
        this.descriptor = descriptor;
        this.computation = computation;
      }
    }

    internal sealed partial class ShutdownErrorHandler<Msg> where Msg : global::Vallavan.Basis.Agent.IAgentMessage
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal ShutdownErrorHandler(global::Vallavan.Basis.Agent.ChannelAgent<Msg> @this, string descriptor)
      {
        this.@this = @this;
        this.descriptor = descriptor;
      }
    }

    internal sealed partial class ShutdownTryWith<Msg> where Msg : global::Vallavan.Basis.Agent.IAgentMessage
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal ShutdownTryWith(global::Vallavan.Basis.Agent.ChannelAgent<Msg> @this, string descriptor, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation)
      {
        this.@this = @this;
        this.descriptor = descriptor;
        this.computation = computation;
      }
    }

    internal sealed partial class ShutdownProtocolStart<Msg> where Msg : global::Vallavan.Basis.Agent.IAgentMessage
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal ShutdownProtocolStart(global::Vallavan.Basis.Agent.ChannelAgent<Msg> @this, string descriptor)
      {
        this.@this = @this;
        this.descriptor = descriptor;
      }
    }

    internal sealed partial class OnShutdownCall<Msg> where Msg : global::Vallavan.Basis.Agent.IAgentMessage
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal OnShutdownCall(global::Vallavan.Basis.Agent.ChannelAgent<Msg> @this)
      {
        this.@this = @this;
      }
    }

    internal sealed partial class ShutdownReplyLog<Msg> where Msg : global::Vallavan.Basis.Agent.IAgentMessage
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal ShutdownReplyLog(global::Vallavan.Basis.Agent.ChannelAgent<Msg> @this, string descriptor)
      {
        this.@this = @this;
        this.descriptor = descriptor;
      }
    }

    internal sealed partial class PostWithCancellation<Msg, T> where Msg : global::Vallavan.Basis.Agent.IAgentMessage
    {
      /// <summary>
      /// create maps a Reply of T to the Msg to post. The helper therefore makes the reply object
      /// itself, and the caller only wraps it into its own message type.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal PostWithCancellation(global::Vallavan.Basis.Agent.ChannelAgent<Msg> @this, global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Basis.Agent.Reply<T>, Msg> create)
      {
        this.@this = @this;
        this.create = create;
      }
    }

    internal sealed partial class BindCancellation<Msg, T> where Msg : global::Vallavan.Basis.Agent.IAgentMessage
    {
      /// <summary>
      /// computation yields a CancellationToken, which this closure receives alongside create.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal BindCancellation(global::Vallavan.Basis.Agent.ChannelAgent<Msg> @this, global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Basis.Agent.Reply<T>, Msg> create, global::Microsoft.FSharp.Control.FSharpAsync<global::System.Threading.CancellationToken> computation)
      {
        this.@this = @this;
        this.create = create;
        this.computation = computation;
      }
    }

    internal sealed partial class PostAndAsyncReplyCancellable<Msg, T> where Msg : global::Vallavan.Basis.Agent.IAgentMessage
    {
      /// <summary>
      /// Differs from PostWithCancellation by taking an AgentCancellation value directly instead of
      /// obtaining a token from a computation.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal PostAndAsyncReplyCancellable(global::Vallavan.Basis.Agent.ChannelAgent<Msg> @this, global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Basis.Agent.Reply<T>, Msg> create, global::Vallavan.Basis.Agent.AgentCancellation cancellation)
      {
        this.@this = @this;
        this.create = create;
        this.cancellation = cancellation;
      }
    }

    internal sealed partial class PostAndTryAsyncReply<Msg, T> where Msg : global::Vallavan.Basis.Agent.IAgentMessage
    {
      /// <summary>
      /// timeout is a TimeSpan held next to create.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal PostAndTryAsyncReply(global::Vallavan.Basis.Agent.ChannelAgent<Msg> @this, global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Basis.Agent.Reply<T>, Msg> create, global::System.TimeSpan timeout)
      {
        this.@this = @this;
        this.create = create;
        this.timeout = timeout;
      }
    }

    internal sealed partial class StartAgentTask<Msg> where Msg : global::Vallavan.Basis.Agent.IAgentMessage
    {
      /// <summary>
      /// Holds only the agent.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal StartAgentTask(global::Vallavan.Basis.Agent.ChannelAgent<Msg> @this)
      {
        this.@this = @this;
      }
    }

    internal partial struct AgentStateMachine<Msg> where Msg : global::Vallavan.Basis.Agent.IAgentMessage
    {
      /// <summary>
      /// The dispose task: under a span, post Shutdown, wait until the shutdown sequence has
      /// completed, drop what is still queued (canceling its replies), then let the protocol
      /// dispose. Resumption point 1 is after the shutdown wait, 2 after OnDisposeAsync.
      /// </summary>
      void global::System.Runtime.CompilerServices.IAsyncStateMachine.MoveNext()
      {
        // Every step runs inside this try: the post, the shutdown wait, dropPendingMessages and
        // OnDisposeAsync. Any exception from them reaches the catch, which ends the span and
        // faults the dispose task instead of letting the exception escape MoveNext.
        try
        {
          // ResumptionPoint 0 marks the first entry. On re-entry after a suspension this block is
          // skipped and execution continues at the matching later block.
          if (this.ResumptionPoint == 0)
          {
            // trace.Info returns the Activity for this dispose. It is stored in resource, which is
            // what gets disposed, and in span, which receives named events. Both fields refer to
            // the same object.
            this.resource = global::Vallavan.Basis.Agent.ChannelAgent<Msg>.trace.Info("DisposeAsync");
            this.span = this.resource;
            // A loop that has already ended no longer reads, and a closed channel refuses: either
            // way the wait below does not depend on this post.
            _ = this.@this.post<global::Vallavan.Basis.Agent.SystemMessage>(this.@this.systemChannel, global::Vallavan.Basis.Agent.SystemMessage.Shutdown);
            // The dispose waits on shutdownCompletion's Task, not on the post above, so the wait
            // holds whether or not the Shutdown message was accepted.
            this.awaiter = this.@this.shutdownCompletion.Task.GetAwaiter();
            // When the task has already finished, the machine does not suspend. ResumptionPoint
            // stays 0 and control falls straight into the next block.
            if (!this.awaiter.IsCompleted)
            {
              // The resume point is recorded before scheduling the continuation, because that
              // continuation may call MoveNext again before this call returns.
              this.ResumptionPoint = 1;
              // AwaitUnsafeOnCompleted receives the machine by ref and arranges for MoveNext to
              // run once the awaiter completes. The return below leaves without touching the span.
              this.Data.MethodBuilder.AwaitUnsafeOnCompleted(ref this.awaiter, ref this);
              return;
            }
          }
          // The test is <= 1 rather than == 1, so it covers both routes. If shutdown had already
          // completed, ResumptionPoint is still 0 and 0 <= 1 is true. If the machine resumed after
          // waiting, it is 1.
          if (this.ResumptionPoint <= 1)
          {
            // GetResult rethrows when shutdownCompletion faulted or was canceled. In that case
            // dropPendingMessages and OnDisposeAsync are skipped and the catch faults the dispose
            // task.
            this.awaiter.GetResult();
            // Runs only after the shutdown wait has returned normally, so the queue is emptied
            // after the shutdown sequence finishes.
            this.@this.dropPendingMessages();
            // Marks in the span the moment protocol disposal begins, which separates its duration
            // from the shutdown wait that came before.
            global::Vallavan.Basis.Typex_OTel.AddNamedEvent(this.span, "OnDisposeAsync");
            // A second awaiter field holds this wait, so the shutdown awaiter and the protocol
            // awaiter never share storage.
            this.awaiter0 = this.@this.protocol.OnDisposeAsync().GetAwaiter();
            if (!this.awaiter0.IsCompleted)
            {
              // Resume point 2 sends the next MoveNext past both earlier blocks, directly to the
              // final GetResult.
              this.ResumptionPoint = 2;
              this.Data.MethodBuilder.AwaitUnsafeOnCompleted(ref this.awaiter0, ref this);
              return;
            }
          }
          // Reached either straight from the block above or on resumption at point 2. It rethrows
          // a failure from OnDisposeAsync into the catch.
          this.awaiter0.GetResult();
        }
        catch (global::System.Exception ex)
        {
          // The null-conditional covers an exception thrown before trace.Info assigned resource.
          // The span is ended before the task is faulted.
          this.resource?.Dispose();
          // SetException faults the dispose task with the original exception, and the return keeps
          // SetResult from also running.
          this.Data.MethodBuilder.SetException(ex);
          return;
        }
        // Success path: the span is ended here, after OnDisposeAsync completed.
        this.resource?.Dispose();
        // Completes the dispose task. This only happens once shutdown, the queue drop and protocol
        // disposal have all finished.
        this.Data.MethodBuilder.SetResult(null);
      }
    }
  }
}
#pragma warning restore
