/*
 * Runs a channel agent's receive loop and its posting helpers as chains of F# async closures. The
 * run is a try/finally: its finally starts the shutdown sequence, and inside it a try/with logs
 * any error that escapes. Within that, protocol.OnStartupAsync runs first and then the merged
 * message sequence is drained; the takeWhileAsync predicate handles each message and returns false
 * to stop. Per message, user items run inside a tracing Activity, an optional cancellation scope
 * and an error handler that consults protocol.OnErrorAsync, while system items either complete a
 * Next reply or request exit. Shared state is the agent's lastStart timestamp and a per-message
 * exit flag, read only after the handler finishes. The posting helpers build a Reply around a
 * TaskCompletionSource, post it to the user or system channel, throw when the post is rejected,
 * and await the reply task, optionally with a token or a timeout.
 */
#pragma warning disable CS0618
#pragma warning disable CS1204
#pragma warning disable
namespace AgentRuntime
{
  internal static partial class ChannelAgentAsync
  {
    [global::System.Serializable]
    internal sealed partial class RunLoopFinally<Msg> : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn> where Msg : global::Vallavan.Basis.Agent.IAgentMessage
    {
      /// <summary>
      /// The agent whose protocol, Logger, lastStart and shutdownCompletion the closures read and
      /// write; the same instance is passed down every layer of one run.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Vallavan.Basis.Agent.ChannelAgent<Msg> @this;
      /// <summary>
      /// Label placed in each log line of this agent through the {Descriptor:l} template hole; the
      /// code here only passes it to log calls and to the next closure.
      /// </summary>
      public string descriptor;
      /// <summary>
      /// The delayed receive loop built by RunAgentAsync; it is not started until Invoke runs.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation;
      /// <summary>
      /// Runs computation and then invokes StartShutdownAction however it ended. F# async
      /// try/finally also runs the finalizer when the computation is cancelled, so shutdown starts
      /// after a normal end, an escaped exception or a cancellation alike.
      /// </summary>
      public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt)
      {
        // The finalizer is a plain unit function, so it must not block: StartShutdownAction only
        // launches the shutdown sequence and returns.
        return
        global::Microsoft.FSharp.Control.AsyncPrimitives.TryFinally<global::Microsoft.FSharp.Core.Unit>(ctxt, this.computation, new global::AgentRuntime.ChannelAgentAsync.StartShutdownAction<Msg>(this.@this, this.descriptor));
      }
    }

    [global::System.Serializable]
    internal sealed partial class RunAgentAsync<Msg> : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> where Msg : global::Vallavan.Basis.Agent.IAgentMessage
    {
      /// <summary>
      /// The agent shared by every closure in this run; it is captured here and handed to both the
      /// loop and its finalizer.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Vallavan.Basis.Agent.ChannelAgent<Msg> @this;
      /// <summary>
      /// Passed unchanged to the loop and the finalizer so that startup, message and shutdown logs
      /// carry the same label.
      /// </summary>
      public string descriptor;
      /// <summary>
      /// Merged stream of system messages (Choice1Of2) and user messages (Choice2Of2).
      /// ProcessMessagesAsync consumes it with AsyncSeq.iter, one item at a time.
      /// </summary>
      public global::System.Collections.Generic.IAsyncEnumerable<global::Microsoft.FSharp.Core.FSharpChoice<global::Vallavan.Basis.Agent.SystemMessage, global::Vallavan.Basis.Agent.UserMessage<Msg>>> messageAsyncSeq;
      /// <summary>
      /// Entry point of one agent run. It only builds the pipeline: nothing runs, and
      /// OnStartupAsync is not called, until the returned async is started.
      /// </summary>
      public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::Microsoft.FSharp.Core.Unit unitVar)
      {
        // Delay defers building the receive loop until the try/finally is active. An exception
        // thrown while the loop is being set up, including a synchronous throw from
        // OnStartupAsync, therefore still reaches the finalizer that starts shutdown.
        global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> clo =
        global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<global::Microsoft.FSharp.Core.Unit>(new global::AgentRuntime.ChannelAgentAsync.ReceiveLoopAsync<Msg>(this.@this, this.descriptor, this.messageAsyncSeq));
        // The outermost layer is try { receive loop } finally { start shutdown }. Every other step
        // of the run sits inside this.
        return
        global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::Microsoft.FSharp.Core.Unit>(new global::AgentRuntime.ChannelAgentAsync.RunLoopFinally<Msg>(this.@this, this.descriptor, clo));
      }
    }

    [global::System.Serializable]
    internal sealed partial class InternalErrorLogger<Msg> : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Exception, global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>> where Msg : global::Vallavan.Basis.Agent.IAgentMessage
    {
      /// <summary>
      /// Used only to reach the agent's Logger; the handler does not touch any other agent state.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Vallavan.Basis.Agent.ChannelAgent<Msg> @this;
      /// <summary>
      /// Label written into the error log line.
      /// </summary>
      public string descriptor;
      /// <summary>
      /// Catch handler for any exception that escapes startup or the per-message handlers. It logs
      /// at Debug level and returns Some(Zero). That marks the exception as handled, so the run
      /// completes with unit and the outer finally then starts shutdown. Returning None instead
      /// would rethrow the exception to whoever started the run.
      /// </summary>
      public override global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> Invoke(global::System.Exception ex)
      {
        // The exception object goes to the logger alongside the descriptor; the loop is not
        // resumed after this, because the iteration has already unwound.
        this.@this.Logger.Debug<string>(ex, "{Descriptor:l} internal error", this.descriptor);
        // Zero completes immediately with unit, and the run ends as if the loop had finished
        // normally.
        return new global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>(global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero());
      }
    }

    [global::System.Serializable]
    internal sealed partial class RunAgentTryWith<Msg> : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn> where Msg : global::Vallavan.Basis.Agent.IAgentMessage
    {
      /// <summary>
      /// The agent, passed on to InternalErrorLogger for logging.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Vallavan.Basis.Agent.ChannelAgent<Msg> @this;
      /// <summary>
      /// Label handed to InternalErrorLogger.
      /// </summary>
      public string descriptor;
      /// <summary>
      /// The delayed startup-plus-loop computation created by ReceiveLoopAsync.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation;
      /// <summary>
      /// Runs computation under try/with and routes exceptions to InternalErrorLogger. This is the
      /// layer that keeps a failing OnStartupAsync, a throwing OnErrorAsync or a broken message
      /// sequence from faulting the run.
      /// </summary>
      public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt)
      {
        // Cancellation is not an exception in F# async, so it passes through this try/with
        // untouched and reaches the outer try/finally directly.
        return
        global::Microsoft.FSharp.Control.AsyncPrimitives.TryWith<global::Microsoft.FSharp.Core.Unit>(ctxt, this.computation, new global::AgentRuntime.ChannelAgentAsync.InternalErrorLogger<Msg>(this.@this, this.descriptor));
      }
    }

    [global::System.Serializable]
    internal sealed partial class ReceiveLoopAsync<Msg> : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> where Msg : global::Vallavan.Basis.Agent.IAgentMessage
    {
      /// <summary>
      /// The agent of this run, passed on to StartupAsync and the log-only catch handler.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Vallavan.Basis.Agent.ChannelAgent<Msg> @this;
      /// <summary>
      /// Label passed to both startup and the error handler.
      /// </summary>
      public string descriptor;
      /// <summary>
      /// Message stream handed on to StartupAsync, which forwards it to the processing step.
      /// </summary>
      public global::System.Collections.Generic.IAsyncEnumerable<global::Microsoft.FSharp.Core.FSharpChoice<global::Vallavan.Basis.Agent.SystemMessage, global::Vallavan.Basis.Agent.UserMessage<Msg>>> messageAsyncSeq;
      /// <summary>
      /// Builds try { startup; loop } with log-and-continue. It is the middle layer, with
      /// RunLoopFinally outside it and StartupAsync inside it.
      /// </summary>
      public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::Microsoft.FSharp.Core.Unit unitVar)
      {
        // Delay means the "starting up" log and the OnStartupAsync call happen only when the
        // try/with is already in force, so their exceptions are caught.
        global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> clo =
        global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<global::Microsoft.FSharp.Core.Unit>(new global::AgentRuntime.ChannelAgentAsync.StartupAsync<Msg>(this.@this, this.descriptor, this.messageAsyncSeq));
        // Wraps the delayed startup and loop in RunAgentTryWith so that failures end the run
        // quietly instead of propagating.
        return
        global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::Microsoft.FSharp.Core.Unit>(new global::AgentRuntime.ChannelAgentAsync.RunAgentTryWith<Msg>(this.@this, this.descriptor, clo));
      }
    }

    [global::System.Serializable]
    internal sealed partial class StartupAsync<Msg> : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> where Msg : global::Vallavan.Basis.Agent.IAgentMessage
    {
      /// <summary>
      /// The agent whose protocol supplies OnStartupAsync.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Vallavan.Basis.Agent.ChannelAgent<Msg> @this;
      /// <summary>
      /// Label for the "starting up" log line and for the later steps.
      /// </summary>
      public string descriptor;
      /// <summary>
      /// Message stream kept until startup completes, then handed to ProcessMessagesBind.
      /// </summary>
      public global::System.Collections.Generic.IAsyncEnumerable<global::Microsoft.FSharp.Core.FSharpChoice<global::Vallavan.Basis.Agent.SystemMessage, global::Vallavan.Basis.Agent.UserMessage<Msg>>> messageAsyncSeq;
      /// <summary>
      /// Logs the start, obtains protocol.OnStartupAsync and sequences it before message
      /// processing. No message is handled until the startup async has completed; if startup
      /// throws, the loop is skipped and InternalErrorLogger handles the exception.
      /// </summary>
      public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::Microsoft.FSharp.Core.Unit unitVar)
      {
        // Verbose level, so this line appears only with the most detailed logging.
        this.@this.Logger.Verbose<string>("{Descriptor:l} starting up", this.descriptor);
        // OnStartupAsync is called when this delayed body runs. A synchronous throw from it is
        // therefore also inside the try/with.
        global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> bind_arg_00 = this.@this.protocol.OnStartupAsync();
        // Bind waits for the startup async and then runs ProcessMessagesAsync on the same message
        // stream.
        return
        global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::Microsoft.FSharp.Core.Unit>(new global::AgentRuntime.ChannelAgentAsync.ProcessMessagesBind<Msg>(this.@this, this.descriptor, this.messageAsyncSeq, bind_arg_00));
      }
    }

    /// <summary>
    /// Async body that completes at once with unit; null is the runtime value of unit. A single
    /// shared Instance is used because the body holds no state.
    /// </summary>
    [global::System.Serializable]
    internal sealed class CompletedUnitAsync : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>
    {
      [global::System.Diagnostics.DebuggerNonUserCode()]
      internal CompletedUnitAsync()
      {
      }
      public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt)
      {
        // Success hands unit to the continuation in ctxt without any suspension.
        return
        global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>.Success(ctxt, null);
      }
      /// <summary>
      /// Stateless, so one instance serves every caller.
      /// </summary>
      internal static readonly global::AgentRuntime.ChannelAgentAsync.CompletedUnitAsync Instance = new global::AgentRuntime.ChannelAgentAsync.CompletedUnitAsync();
    }

    /// <summary>
    /// Continuation that ignores its unit input and returns an async that completes immediately
    /// with unit. BindComputation uses it to express "run X, then return ()".
    /// </summary>
    [global::System.Serializable]
    internal sealed class UnitToCompletedAsync : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>
    {
      [global::System.Diagnostics.DebuggerNonUserCode()]
      internal UnitToCompletedAsync()
      {
      }
      /// <summary>
      /// The argument is the unit result of the bound computation and is discarded.
      /// </summary>
      public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::Microsoft.FSharp.Core.Unit _arg16)
      {
        return
        global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::Microsoft.FSharp.Core.Unit>(global::AgentRuntime.ChannelAgentAsync.CompletedUnitAsync.Instance);
      }
      /// <summary>
      /// Shared instance, reused on every bind.
      /// </summary>
      internal static readonly global::AgentRuntime.ChannelAgentAsync.UnitToCompletedAsync Instance = new global::AgentRuntime.ChannelAgentAsync.UnitToCompletedAsync();
    }

    /// <summary>
    /// Runs a unit computation and then finishes with unit through UnitToCompletedAsync.
    /// ProcessMessagesAsync uses it to wrap the message iteration.
    /// </summary>
    [global::System.Serializable]
    internal sealed class BindComputation : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>
    {
      /// <summary>
      /// The iteration built by ProcessMessagesAsync, run once per Invoke.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation;
      [global::System.Diagnostics.DebuggerNonUserCode()]
      internal BindComputation(global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation)
      {
        // Stored as given; a null computation would fail only when Bind runs.
        this.computation = computation;
      }
      /// <summary>
      /// Bind(computation, k) runs computation, then the async returned by k; here k returns an
      /// already completed unit.
      /// </summary>
      public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt)
      {
        return
        global::Microsoft.FSharp.Control.AsyncPrimitives.Bind<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>(ctxt, this.computation, global::AgentRuntime.ChannelAgentAsync.UnitToCompletedAsync.Instance);
      }
    }

    [global::System.Serializable]
    internal sealed partial class ProcessMessagesAsync<Msg> : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> where Msg : global::Vallavan.Basis.Agent.IAgentMessage
    {
      /// <summary>
      /// The agent, needed by ContinueLoopPredicate for handling each message.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Vallavan.Basis.Agent.ChannelAgent<Msg> @this;
      /// <summary>
      /// Label passed to the per-message predicate for its log lines.
      /// </summary>
      public string descriptor;
      /// <summary>
      /// The merged message stream, drained here.
      /// </summary>
      public global::System.Collections.Generic.IAsyncEnumerable<global::Microsoft.FSharp.Core.FSharpChoice<global::Vallavan.Basis.Agent.SystemMessage, global::Vallavan.Basis.Agent.UserMessage<Msg>>> messageAsyncSeq;
      /// <summary>
      /// Drains messageAsyncSeq through takeWhileAsync. The predicate ContinueLoopPredicate handles
      /// each message and returns whether to keep going, while AsyncSeq.iter with IgnoreMessage
      /// only pulls items through. Example: items Next, user A, Shutdown, user B give predicate
      /// results true, true, false; B is never handled and the iteration ends.
      /// </summary>
      public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::Microsoft.FSharp.Core.Unit _arg4)
      {
        // The iteration ends when the predicate returns false or the sequence itself completes.
        // Both paths fall out of the try/with to the outer finally and start shutdown.
        global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> clo =
        global::FSharp.Control.AsyncSeq.iter<global::Microsoft.FSharp.Core.FSharpChoice<global::Vallavan.Basis.Agent.SystemMessage, global::Vallavan.Basis.Agent.UserMessage<Msg>>>(global::AgentRuntime.ChannelAgentAsync.IgnoreMessage<Msg>.Instance,
        global::FSharp.Control.AsyncSeq.takeWhileAsync<global::Microsoft.FSharp.Core.FSharpChoice<global::Vallavan.Basis.Agent.SystemMessage, global::Vallavan.Basis.Agent.UserMessage<Msg>>>(new global::AgentRuntime.ChannelAgentAsync.ContinueLoopPredicate<Msg>(this.@this, this.descriptor), this.messageAsyncSeq));
        // BindComputation runs the iteration and yields unit, so the loop has no result of its
        // own.
        return
        global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::Microsoft.FSharp.Core.Unit>(new global::AgentRuntime.ChannelAgentAsync.BindComputation(clo));
      }
    }

    [global::System.Serializable]
    internal sealed partial class ProcessMessagesBind<Msg> : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn> where Msg : global::Vallavan.Basis.Agent.IAgentMessage
    {
      /// <summary>
      /// The agent, forwarded to ProcessMessagesAsync.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Vallavan.Basis.Agent.ChannelAgent<Msg> @this;
      /// <summary>
      /// Label forwarded to the processing step.
      /// </summary>
      public string descriptor;
      /// <summary>
      /// Message stream forwarded to ProcessMessagesAsync after startup.
      /// </summary>
      public global::System.Collections.Generic.IAsyncEnumerable<global::Microsoft.FSharp.Core.FSharpChoice<global::Vallavan.Basis.Agent.SystemMessage, global::Vallavan.Basis.Agent.UserMessage<Msg>>> messageAsyncSeq;
      /// <summary>
      /// The async returned by protocol.OnStartupAsync.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation;
      /// <summary>
      /// Binds the startup async to ProcessMessagesAsync, so the loop starts only after
      /// OnStartupAsync's async has returned. A failure in startup skips the loop entirely.
      /// </summary>
      public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt)
      {
        return
        global::Microsoft.FSharp.Control.AsyncPrimitives.Bind<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>(ctxt, this.computation, new global::AgentRuntime.ChannelAgentAsync.ProcessMessagesAsync<Msg>(this.@this, this.descriptor, this.messageAsyncSeq));
      }
    }

    [global::System.Serializable]
    internal sealed partial class ContinueLoopPredicate<Msg> : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.FSharpChoice<global::Vallavan.Basis.Agent.SystemMessage, global::Vallavan.Basis.Agent.UserMessage<Msg>>, global::Microsoft.FSharp.Control.FSharpAsync<bool>> where Msg : global::Vallavan.Basis.Agent.IAgentMessage
    {
      /// <summary>
      /// The agent, passed to ReceiveMessageAsync for each message.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Vallavan.Basis.Agent.ChannelAgent<Msg> @this;
      /// <summary>
      /// Label used when the handling step logs a shutdown request.
      /// </summary>
      public string descriptor;
      /// <summary>
      /// Predicate for takeWhileAsync. Delay means the handling of msg starts only when the
      /// iteration runs the returned async, not when this closure is called. A true result asks for
      /// the next item and false ends the loop.
      /// </summary>
      public override global::Microsoft.FSharp.Control.FSharpAsync<bool> Invoke(global::Microsoft.FSharp.Core.FSharpChoice<global::Vallavan.Basis.Agent.SystemMessage, global::Vallavan.Basis.Agent.UserMessage<Msg>> msg)
      {
        return
        global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<bool>(new global::AgentRuntime.ChannelAgentAsync.ReceiveMessageAsync<Msg>(this.@this, this.descriptor, msg));
      }
    }

    [global::System.Serializable]
    internal sealed partial class ReceiveMessageAsync<Msg> : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<bool>> where Msg : global::Vallavan.Basis.Agent.IAgentMessage
    {
      /// <summary>
      /// The agent whose lastStart is stamped and whose protocol handles the message.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Vallavan.Basis.Agent.ChannelAgent<Msg> @this;
      /// <summary>
      /// Label for the shutdown log line and for the user-message handler.
      /// </summary>
      public string descriptor;
      /// <summary>
      /// The single item being handled, either a system message or a user message.
      /// </summary>
      public global::Microsoft.FSharp.Core.FSharpChoice<global::Vallavan.Basis.Agent.SystemMessage, global::Vallavan.Basis.Agent.UserMessage<Msg>> msg;
      /// <summary>
      /// Handles one message and yields true to keep looping or false to stop. The steps are: stamp
      /// lastStart, run the branch for the message kind, then read the exit flag.
      /// </summary>
      public override global::Microsoft.FSharp.Control.FSharpAsync<bool> Invoke(global::Microsoft.FSharp.Core.Unit unitVar)
      {
        // Per-message exit flag, shared by reference with UserMessageScope, the error handler and
        // ErrorDirectiveHandler so that any of them can stop the loop. A fresh flag per message
        // keeps one message's request from carrying into the next.
        global::Microsoft.FSharp.Core.FSharpRef<bool> exit = new global::Microsoft.FSharp.Core.FSharpRef<bool>(false);
        // Records when handling began as a Stopwatch tick count wrapped in Some. For user messages
        // TimingFinally resets it to None once handling finishes.
        this.@this.lastStart = new global::Microsoft.FSharp.Core.FSharpOption<long>(global::System.Diagnostics.Stopwatch.GetTimestamp());
        global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation1;
        // Choice2Of2 is a user message. Its handling runs inside TimingFinally, so lastStart is
        // cleared even when the handler throws or is cancelled.
        if (this.msg is global::Microsoft.FSharp.Core.FSharpChoice<global::Vallavan.Basis.Agent.SystemMessage, global::Vallavan.Basis.Agent.UserMessage<Msg>>.Choice2Of2 userChoice)
        {
          // The wrapper carries the payload, an optional token and an optional activity context;
          // all three are used further down.
          global::Vallavan.Basis.Agent.UserMessage<Msg> userMsg = userChoice.Item;
          // Delay defers opening the span until the computation runs, inside the try/finally built
          // below.
          global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> bind_arg_005 =
          global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<global::Microsoft.FSharp.Core.Unit>(new global::AgentRuntime.ChannelAgentAsync.UserMessageScope<Msg>(this.@this, this.descriptor, exit, userMsg));
          // TimingFinally puts ClearStartTime in the finally of the user handler.
          computation1 =
          global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::Microsoft.FSharp.Core.Unit>(new global::AgentRuntime.ChannelAgentAsync.TimingFinally<Msg>(this.@this, bind_arg_005));
        }
        else
        {
          // Otherwise the item is a system message; the cast cannot fail because the choice type
          // has only two cases.
          global::Vallavan.Basis.Agent.SystemMessage systemMsg = ((global::Microsoft.FSharp.Core.FSharpChoice<global::Vallavan.Basis.Agent.SystemMessage, global::Vallavan.Basis.Agent.UserMessage<Msg>>.Choice1Of2)this.msg).Item;
          // A Next message carries a Reply<unit>. Completing it tells the PostSystemNext caller
          // that the loop has reached this message, since items are handled one at a time in
          // order.
          if (systemMsg.IsNext)
          {
            global::Vallavan.Basis.Agent.Reply<global::Microsoft.FSharp.Core.Unit> reply = systemMsg.item;
            // TrySetResult returns false instead of throwing if the task was already completed, so
            // a reply completed twice does not break the loop.
            _ = reply.completion.TrySetResult(null);
          }
          else
          {
            // Any other system message is treated as shutdown. Only the flag is set here;
            // protocol.OnShutdownAsync runs later, from the run's finally.
            this.@this.Logger.Verbose<string>("{Descriptor:l} shutdown message received", this.descriptor);
            // Makes the predicate return false, which ends takeWhileAsync after this item.
            exit.contents = true;
          }
          // System messages need no async work, so the bind below starts from an already completed
          // computation before it reads the flag.
          computation1 = global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
        // Bind runs computation1 first and only then evaluates the delayed NotExitedAsync, so the
        // flag is read after the user handler and any error directive have had a chance to set it.
        // Example: a shutdown message sets exit to true and the predicate yields false; a user
        // message whose handler completes normally leaves exit false and yields true.
        return
        global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<bool>(new global::AgentRuntime.ChannelAgentAsync.BindBoolAsync(computation1,
        new global::AgentRuntime.ChannelAgentAsync.ConstantAsync(global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<bool>(new global::AgentRuntime.ChannelAgentAsync.NotExitedAsync(exit)))));
      }
    }

    /// <summary>
    /// Continuation that ignores its unit input and returns a fixed async. Here it holds the
    /// delayed NotExitedAsync, so the flag is read when that async runs, not when this closure is
    /// built.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ConstantAsync : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<bool>>
    {
      /// <summary>
      /// The async returned unchanged on every Invoke.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Control.FSharpAsync<bool> computation2;
      [global::System.Diagnostics.DebuggerNonUserCode()]
      internal ConstantAsync(global::Microsoft.FSharp.Control.FSharpAsync<bool> computation2)
      {
        this.computation2 = computation2;
      }
      public override global::Microsoft.FSharp.Control.FSharpAsync<bool> Invoke(global::Microsoft.FSharp.Core.Unit unitVar0)
      {
        // Returns the same async object each time; delayed work inside it runs afresh whenever it
        // is started.
        return this.computation2;
      }
    }

    /// <summary>
    /// Runs a unit computation and then continues with part2 to produce a bool. This is the
    /// "handle, then report whether to continue" step of the loop predicate.
    /// </summary>
    [global::System.Serializable]
    internal sealed class BindBoolAsync : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<bool>, global::Microsoft.FSharp.Control.AsyncReturn>
    {
      /// <summary>
      /// The message-handling work, or Zero for system messages.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation1;
      /// <summary>
      /// Continuation producing the continue-or-stop result.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<bool>> part2;
      [global::System.Diagnostics.DebuggerNonUserCode()]
      internal BindBoolAsync(global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation1, global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<bool>> part2)
      {
        this.computation1 = computation1;
        this.part2 = part2;
      }
      public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<bool> ctxt)
      {
        // The bool from part2 becomes the predicate's result for this message.
        return
        global::Microsoft.FSharp.Control.AsyncPrimitives.Bind<bool, global::Microsoft.FSharp.Core.Unit>(ctxt, this.computation1, this.part2);
      }
    }

    [global::System.Serializable]
    internal sealed partial class TimingFinally<Msg> : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn> where Msg : global::Vallavan.Basis.Agent.IAgentMessage
    {
      /// <summary>
      /// The agent whose lastStart the finalizer clears.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Vallavan.Basis.Agent.ChannelAgent<Msg> @this;
      /// <summary>
      /// The delayed, span-scoped user handler.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation;
      /// <summary>
      /// try/finally around one user message handler. ClearStartTime in the finally resets
      /// lastStart to None after success, exception or cancellation.
      /// </summary>
      public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt)
      {
        return
        global::Microsoft.FSharp.Control.AsyncPrimitives.TryFinally<global::Microsoft.FSharp.Core.Unit>(ctxt, this.computation, new global::AgentRuntime.ChannelAgentAsync.ClearStartTime<Msg>(this.@this));
      }
    }

    [global::System.Serializable]
    internal sealed partial class UserMessageScope<Msg> : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> where Msg : global::Vallavan.Basis.Agent.IAgentMessage
    {
      /// <summary>
      /// The agent passed into the span's body.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Vallavan.Basis.Agent.ChannelAgent<Msg> @this;
      /// <summary>
      /// Label for the handler's log lines.
      /// </summary>
      public string descriptor;
      /// <summary>
      /// The per-message exit flag, passed on so the error path can set it.
      /// </summary>
      public global::Microsoft.FSharp.Core.FSharpRef<bool> exit;
      /// <summary>
      /// The user message being handled.
      /// </summary>
      public global::Vallavan.Basis.Agent.UserMessage<Msg> userMsg;
      /// <summary>
      /// Opens a Debug-level tracing Activity named HandleUserMessage and disposes it when the
      /// handler finishes. The span is passed down so the later steps can add a link and events to
      /// it.
      /// </summary>
      public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::Microsoft.FSharp.Core.Unit unitVar)
      {
        // trace is a static member of ChannelAgent<Msg>, so all agents with the same Msg type
        // share it.
        global::System.Diagnostics.Activity span = global::Vallavan.Basis.Agent.ChannelAgent<Msg>.trace.Debug("HandleUserMessage");
        // Using disposes the Activity when the inner async completes, fails or is cancelled, which
        // ends the span.
        return
        global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Using<global::System.Diagnostics.Activity, global::Microsoft.FSharp.Core.Unit>(span, new global::AgentRuntime.ChannelAgentAsync.UserMessageSpan<Msg>(this.@this, this.descriptor, this.exit, this.userMsg));
      }
    }

    [global::System.Serializable]
    internal sealed partial class UserMessageSpan<Msg> : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Diagnostics.Activity, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> where Msg : global::Vallavan.Basis.Agent.IAgentMessage
    {
      /// <summary>
      /// The agent, passed to the handler and error handler.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Vallavan.Basis.Agent.ChannelAgent<Msg> @this;
      /// <summary>
      /// Label for the error and cancel log lines.
      /// </summary>
      public string descriptor;
      /// <summary>
      /// Exit flag shared with ReceiveMessageAsync.
      /// </summary>
      public global::Microsoft.FSharp.Core.FSharpRef<bool> exit;
      /// <summary>
      /// The message whose handling this span covers.
      /// </summary>
      public global::Vallavan.Basis.Agent.UserMessage<Msg> userMsg;
      /// <summary>
      /// Inside the span, links it to the sender's context carried on the message, then runs the
      /// handler under try/with. Errors reach UserMessageErrorHandler while the span is still open,
      /// so the handler can record events on it.
      /// </summary>
      public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::System.Diagnostics.Activity span)
      {
        // ActivityContextValue is optional. PostAndReplyAsync fills it from Activity.Current when
        // posting, so the handler's span can point back to the caller's trace.
        global::Vallavan.Basis.Typex_OTel.AddOptionalLink(span, this.userMsg.ActivityContextValue);
        // The cancellable handler is delayed so that its setup also runs inside the try/with
        // below.
        global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation =
        global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<global::Microsoft.FSharp.Core.Unit>(new global::AgentRuntime.ChannelAgentAsync.CancelableUserMessage<Msg>(this.@this, this.descriptor, this.userMsg, span));
        // UserMessageTryWith carries span and exit so the catch handler can add events and request
        // exit.
        return
        global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::Microsoft.FSharp.Core.Unit>(new global::AgentRuntime.ChannelAgentAsync.UserMessageTryWith<Msg>(this.@this, this.descriptor, this.exit, this.userMsg, span, computation));
      }
    }

    [global::System.Serializable]
    internal sealed partial class UserMessageErrorHandler<Msg> : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Exception, global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>> where Msg : global::Vallavan.Basis.Agent.IAgentMessage
    {
      /// <summary>
      /// The agent whose protocol.OnErrorAsync and Logger are used on failure.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Vallavan.Basis.Agent.ChannelAgent<Msg> @this;
      /// <summary>
      /// Label for the error log line.
      /// </summary>
      public string descriptor;
      /// <summary>
      /// Exit flag that ErrorDirectiveHandler may set.
      /// </summary>
      public global::Microsoft.FSharp.Core.FSharpRef<bool> exit;
      /// <summary>
      /// The failing message, needed for its token, its reply and OnErrorAsync.
      /// </summary>
      public global::Vallavan.Basis.Agent.UserMessage<Msg> userMsg;
      /// <summary>
      /// Span on which OnErrorAsync, Continue and Exit events are recorded.
      /// </summary>
      public global::System.Diagnostics.Activity span;
      /// <summary>
      /// Decides how a failure in user message handling is treated. Both branches return Some, so
      /// the original exception stops here and the loop's decision is carried only by the exit
      /// flag.
      /// </summary>
      public override global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> Invoke(global::System.Exception ex)
      {
        // TokenValue is the optional token the sender attached; without one, every exception
        // counts as an error.
        global::Microsoft.FSharp.Core.FSharpOption<global::System.Threading.CancellationToken> token = this.userMsg.TokenValue;
        // A failure while the sender's token is cancelled is taken as cancellation, not as an
        // error. The reply is cancelled, OnErrorAsync is not consulted, and exit stays false, so
        // the loop moves on to the next message.
        bool canceled = token != null && token.Value.IsCancellationRequested;
        global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> clo;
        if (canceled)
        {
          // Reply is an option and may be None for fire-and-forget messages.
          global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Basis.Agent.IReply> reply = this.userMsg.MessageValue.Reply;
          if (reply != null)
          {
            reply.Value.Cancel();
          }
          clo = global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
        else
        {
          // Error path: record an OnErrorAsync event on the span, log at Debug, fail the reply
          // with ex, then ask the protocol what to do next.
          global::Vallavan.Basis.Typex_OTel.AddNamedEvent(this.span, "OnErrorAsync");
          this.@this.Logger.Debug<string>(ex, "{Descriptor:l} error processing user message", this.descriptor);
          global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Basis.Agent.IReply> reply = this.userMsg.MessageValue.Reply;
          if (reply != null)
          {
            // The reply is failed before OnErrorAsync is called, so a caller awaiting it is handed
            // ex even if OnErrorAsync later throws or takes long.
            reply.Value.Fail(ex);
          }
          // OnErrorAsync receives the payload and the exception. Its directive is applied by
          // ErrorDirectiveHandler: Continue leaves exit false, and any other case sets it so the
          // loop stops after this message.
          global::Microsoft.FSharp.Control.FSharpAsync<global::Vallavan.Basis.Agent.ErrorDirective> computation = this.@this.protocol.OnErrorAsync(this.userMsg.MessageValue, ex);
          clo = global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::Microsoft.FSharp.Core.Unit>(new global::AgentRuntime.ChannelAgentAsync.ErrorDirectiveBind(this.exit, this.span, computation));
        }
        // Some means handled; the async inside runs as the result of the try/with.
        return new global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>(clo);
      }
    }

    [global::System.Serializable]
    internal sealed partial class UserMessageTryWith<Msg> : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn> where Msg : global::Vallavan.Basis.Agent.IAgentMessage
    {
      /// <summary>
      /// The agent, passed to the catch handler.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Vallavan.Basis.Agent.ChannelAgent<Msg> @this;
      /// <summary>
      /// Label passed to the catch handler.
      /// </summary>
      public string descriptor;
      /// <summary>
      /// Exit flag passed to the catch handler.
      /// </summary>
      public global::Microsoft.FSharp.Core.FSharpRef<bool> exit;
      /// <summary>
      /// Message passed to the catch handler.
      /// </summary>
      public global::Vallavan.Basis.Agent.UserMessage<Msg> userMsg;
      /// <summary>
      /// Span passed to the catch handler for events.
      /// </summary>
      public global::System.Diagnostics.Activity span;
      /// <summary>
      /// The delayed cancellable handler.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation;
      /// <summary>
      /// try/with around the user handler with UserMessageErrorHandler as the catch. An exception
      /// thrown by OnErrorAsync itself escapes from here up to InternalErrorLogger.
      /// </summary>
      public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt)
      {
        return
        global::Microsoft.FSharp.Control.AsyncPrimitives.TryWith<global::Microsoft.FSharp.Core.Unit>(ctxt, this.computation, new global::AgentRuntime.ChannelAgentAsync.UserMessageErrorHandler<Msg>(this.@this, this.descriptor, this.exit, this.userMsg, this.span));
      }
    }

    /// <summary>
    /// Another stateless "complete with unit now" body, used by CompletedVoidFactory.
    /// </summary>
    [global::System.Serializable]
    internal sealed class CompletedVoidAsync : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>
    {
      [global::System.Diagnostics.DebuggerNonUserCode()]
      internal CompletedVoidAsync()
      {
      }
      public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt)
      {
        // Passes unit to the continuation without suspending.
        return
        global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>.Success(ctxt, null);
      }
      /// <summary>
      /// Single shared instance.
      /// </summary>
      internal static readonly global::AgentRuntime.ChannelAgentAsync.CompletedVoidAsync Instance = new global::AgentRuntime.ChannelAgentAsync.CompletedVoidAsync();
    }

    /// <summary>
    /// Continuation that drops its unit input and completes immediately; BindVoid uses it.
    /// </summary>
    [global::System.Serializable]
    internal sealed class CompletedVoidFactory : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>
    {
      [global::System.Diagnostics.DebuggerNonUserCode()]
      internal CompletedVoidFactory()
      {
      }
      /// <summary>
      /// The argument is ignored; it is the result of the computation just bound.
      /// </summary>
      public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::Microsoft.FSharp.Core.Unit _arg10)
      {
        return
        global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::Microsoft.FSharp.Core.Unit>(global::AgentRuntime.ChannelAgentAsync.CompletedVoidAsync.Instance);
      }
      /// <summary>
      /// Single shared instance.
      /// </summary>
      internal static readonly global::AgentRuntime.ChannelAgentAsync.CompletedVoidFactory Instance = new global::AgentRuntime.ChannelAgentAsync.CompletedVoidFactory();
    }

    /// <summary>
    /// Runs computation and ends with unit through CompletedVoidFactory. CancelableUserMessage uses
    /// it to finish the cancellation-scoped handler.
    /// </summary>
    [global::System.Serializable]
    internal sealed class BindVoid : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>
    {
      /// <summary>
      /// The token-scoped handler built by CancelableUserMessage.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation;
      [global::System.Diagnostics.DebuggerNonUserCode()]
      internal BindVoid(global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation)
      {
        // Stored as given.
        this.computation = computation;
      }
      public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt)
      {
        // Bind runs the scoped handler, then a completed unit.
        return
        global::Microsoft.FSharp.Control.AsyncPrimitives.Bind<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>(ctxt, this.computation, global::AgentRuntime.ChannelAgentAsync.CompletedVoidFactory.Instance);
      }
    }

    [global::System.Serializable]
    internal sealed partial class CancelableUserMessage<Msg> : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> where Msg : global::Vallavan.Basis.Agent.IAgentMessage
    {
      /// <summary>
      /// The agent, passed down to the body that calls OnMessageAsync.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Vallavan.Basis.Agent.ChannelAgent<Msg> @this;
      /// <summary>
      /// Label for the cancel log line.
      /// </summary>
      public string descriptor;
      /// <summary>
      /// Message whose optional token scopes the handler.
      /// </summary>
      public global::Vallavan.Basis.Agent.UserMessage<Msg> userMsg;
      /// <summary>
      /// Span used by the cancel callback.
      /// </summary>
      public global::System.Diagnostics.Activity span;
      /// <summary>
      /// Runs the message body under the sender's optional token through
      /// AsyncEx.withOptionalCancellation, so a caller that used PostAndAsyncReplyCancellable can
      /// cancel the handler of its own message.
      /// </summary>
      public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::Microsoft.FSharp.Core.Unit unitVar)
      {
        // TokenValue may be None, in which case withOptionalCancellation receives no token.
        global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> clo =
        global::Vallavan.Basis.AsyncEx.withOptionalCancellation<global::Microsoft.FSharp.Core.Unit>(this.userMsg.TokenValue,
        global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<global::Microsoft.FSharp.Core.Unit>(new global::AgentRuntime.ChannelAgentAsync.CancelableUserMessageBody<Msg>(this.@this, this.descriptor, this.userMsg, this.span)));
        // BindVoid ends the token-scoped work with unit.
        return
        global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::Microsoft.FSharp.Core.Unit>(new global::AgentRuntime.ChannelAgentAsync.BindVoid(clo));
      }
    }

    [global::System.Serializable]
    internal sealed partial class DisposeUserMessage<Msg> : global::Microsoft.FSharp.Core.FSharpFunc<global::System.IDisposable, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> where Msg : global::Vallavan.Basis.Agent.IAgentMessage
    {
      /// <summary>
      /// The agent whose protocol handles the payload.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Vallavan.Basis.Agent.ChannelAgent<Msg> @this;
      /// <summary>
      /// The message whose payload is passed to OnMessageAsync.
      /// </summary>
      public global::Vallavan.Basis.Agent.UserMessage<Msg> userMsg;
      /// <summary>
      /// Body of the using block. It calls protocol.OnMessageAsync with the payload and finishes
      /// with unit; the IDisposable argument is the OnCancel registration and only needs to stay in
      /// scope.
      /// </summary>
      public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::System.IDisposable _arg8)
      {
        // OnMessageAsync is invoked when this body runs, after the cancel callback has been
        // registered.
        global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation = this.@this.protocol.OnMessageAsync(this.userMsg.MessageValue);
        // BindOnMessage discards nothing but unit; the handler's result type is already unit.
        return
        global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::Microsoft.FSharp.Core.Unit>(new global::AgentRuntime.ChannelAgentAsync.BindOnMessage(computation));
      }
    }

    [global::System.Serializable]
    internal sealed partial class UsingUserMessage<Msg> : global::Microsoft.FSharp.Core.FSharpFunc<global::System.IDisposable, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> where Msg : global::Vallavan.Basis.Agent.IAgentMessage
    {
      /// <summary>
      /// The agent, passed to DisposeUserMessage.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Vallavan.Basis.Agent.ChannelAgent<Msg> @this;
      /// <summary>
      /// The message, passed to DisposeUserMessage.
      /// </summary>
      public global::Vallavan.Basis.Agent.UserMessage<Msg> userMsg;
      /// <summary>
      /// Wraps the handler in a using over the OnCancel registration. The cancel callback is
      /// detached once OnMessageAsync completes or throws, so it cannot fire for later work.
      /// </summary>
      public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::System.IDisposable a)
      {
        // Using disposes a when the body finishes, including on exception or cancellation.
        return
        global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Using<global::System.IDisposable, global::Microsoft.FSharp.Core.Unit>(a, new global::AgentRuntime.ChannelAgentAsync.DisposeUserMessage<Msg>(this.@this, this.userMsg));
      }
    }

    [global::System.Serializable]
    internal sealed partial class BindDisposable<Msg> : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn> where Msg : global::Vallavan.Basis.Agent.IAgentMessage
    {
      /// <summary>
      /// The agent, passed to UsingUserMessage.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Vallavan.Basis.Agent.ChannelAgent<Msg> @this;
      /// <summary>
      /// The message, passed to UsingUserMessage.
      /// </summary>
      public global::Vallavan.Basis.Agent.UserMessage<Msg> userMsg;
      /// <summary>
      /// The Async.OnCancel computation that yields the registration.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Control.FSharpAsync<global::System.IDisposable> computation;
      /// <summary>
      /// Binds the OnCancel registration to UsingUserMessage, so the callback is registered before
      /// OnMessageAsync starts.
      /// </summary>
      public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt)
      {
        return
        global::Microsoft.FSharp.Control.AsyncPrimitives.Bind<global::Microsoft.FSharp.Core.Unit, global::System.IDisposable>(ctxt, this.computation, new global::AgentRuntime.ChannelAgentAsync.UsingUserMessage<Msg>(this.@this, this.userMsg));
      }
    }

    [global::System.Serializable]
    internal sealed partial class CancelableUserMessageBody<Msg> : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> where Msg : global::Vallavan.Basis.Agent.IAgentMessage
    {
      /// <summary>
      /// The agent, passed down the chain.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Vallavan.Basis.Agent.ChannelAgent<Msg> @this;
      /// <summary>
      /// Label for the cancel log line.
      /// </summary>
      public string descriptor;
      /// <summary>
      /// The message being handled.
      /// </summary>
      public global::Vallavan.Basis.Agent.UserMessage<Msg> userMsg;
      /// <summary>
      /// Span on which the Canceled event is recorded.
      /// </summary>
      public global::System.Diagnostics.Activity span;
      /// <summary>
      /// Registers CancelUserMessage with Async.OnCancel and then runs the handler in the scope of
      /// that registration. If the current async is cancelled while the registration is live, the
      /// callback runs.
      /// </summary>
      public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::Microsoft.FSharp.Core.Unit unitVar)
      {
        // Async.OnCancel returns an IDisposable registration; disposing it removes the callback.
        global::Microsoft.FSharp.Control.FSharpAsync<global::System.IDisposable> clo =
        global::Microsoft.FSharp.Control.FSharpAsync.OnCancel(new global::AgentRuntime.ChannelAgentAsync.CancelUserMessage<Msg>(this.@this, this.descriptor, this.userMsg, this.span));
        // BindDisposable feeds the registration into the using block around OnMessageAsync.
        return
        global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::Microsoft.FSharp.Core.Unit>(new global::AgentRuntime.ChannelAgentAsync.BindDisposable<Msg>(this.@this, this.userMsg, clo));
      }
    }

    [global::System.Serializable]
    internal sealed partial class CancelUserMessage<Msg> : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit> where Msg : global::Vallavan.Basis.Agent.IAgentMessage
    {
      /// <summary>
      /// The agent, used only for its Logger.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Vallavan.Basis.Agent.ChannelAgent<Msg> @this;
      /// <summary>
      /// Label for the cancel log line.
      /// </summary>
      public string descriptor;
      /// <summary>
      /// The message whose reply is cancelled.
      /// </summary>
      public global::Vallavan.Basis.Agent.UserMessage<Msg> userMsg;
      /// <summary>
      /// Span that receives the Canceled event.
      /// </summary>
      public global::System.Diagnostics.Activity span;
      /// <summary>
      /// Cancellation callback. It adds a Canceled event to the span, logs at Verbose, and cancels
      /// the message's reply if it has one. It runs synchronously as a callback, so it does no
      /// async work and returns unit at once.
      /// </summary>
      public override global::Microsoft.FSharp.Core.Unit Invoke(global::Microsoft.FSharp.Core.Unit unitVar0)
      {
        global::Vallavan.Basis.Typex_OTel.AddNamedEvent(this.span, "Canceled");
        this.@this.Logger.Verbose<string>("{Descriptor:l} user message handling canceled", this.descriptor);
        // Reply is an option; messages posted without a reply have None (null) and are skipped.
        global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Basis.Agent.IReply> result = this.userMsg.MessageValue.Reply;
        if (result != null)
        {
          result.Value.Cancel();
        }
        return null;
      }
    }

    /// <summary>
    /// Yet another stateless "complete with unit now" body, used by VoidFactory.
    /// </summary>
    [global::System.Serializable]
    internal sealed class CompletedVoidSuccess : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>
    {
      [global::System.Diagnostics.DebuggerNonUserCode()]
      internal CompletedVoidSuccess()
      {
      }
      public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt)
      {
        // Passes unit to the continuation.
        return
        global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>.Success(ctxt, null);
      }
      /// <summary>
      /// Single shared instance.
      /// </summary>
      internal static readonly global::AgentRuntime.ChannelAgentAsync.CompletedVoidSuccess Instance = new global::AgentRuntime.ChannelAgentAsync.CompletedVoidSuccess();
    }

    /// <summary>
    /// Continuation that ignores its unit input and completes immediately; BindOnMessage uses it.
    /// </summary>
    [global::System.Serializable]
    internal sealed class VoidFactory : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>
    {
      [global::System.Diagnostics.DebuggerNonUserCode()]
      internal VoidFactory()
      {
      }
      /// <summary>
      /// The argument is OnMessageAsync's unit result and is discarded.
      /// </summary>
      public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::Microsoft.FSharp.Core.Unit _arg9)
      {
        return
        global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::Microsoft.FSharp.Core.Unit>(global::AgentRuntime.ChannelAgentAsync.CompletedVoidSuccess.Instance);
      }
      /// <summary>
      /// Single shared instance.
      /// </summary>
      internal static readonly global::AgentRuntime.ChannelAgentAsync.VoidFactory Instance = new global::AgentRuntime.ChannelAgentAsync.VoidFactory();
    }

    /// <summary>
    /// Runs the async from protocol.OnMessageAsync and ends with unit.
    /// </summary>
    [global::System.Serializable]
    internal sealed class BindOnMessage : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>
    {
      /// <summary>
      /// The async returned by OnMessageAsync.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation;
      [global::System.Diagnostics.DebuggerNonUserCode()]
      internal BindOnMessage(global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation)
      {
        // Stored as given.
        this.computation = computation;
      }
      public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt)
      {
        // Exceptions from the computation pass through this bind to UserMessageErrorHandler.
        return
        global::Microsoft.FSharp.Control.AsyncPrimitives.Bind<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>(ctxt, this.computation, global::AgentRuntime.ChannelAgentAsync.VoidFactory.Instance);
      }
    }

    /// <summary>
    /// Applies the protocol's ErrorDirective to the per-message exit flag and records the choice as
    /// a span event.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ErrorDirectiveHandler : global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Basis.Agent.ErrorDirective, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>
    {
      /// <summary>
      /// Exit flag of the failing message, shared with ReceiveMessageAsync.
      /// </summary>
      public global::Microsoft.FSharp.Core.FSharpRef<bool> exit;
      /// <summary>
      /// Span of the failing message.
      /// </summary>
      public global::System.Diagnostics.Activity span;
      [global::System.Diagnostics.DebuggerNonUserCode()]
      internal ErrorDirectiveHandler(global::Microsoft.FSharp.Core.FSharpRef<bool> exit, global::System.Diagnostics.Activity span)
      {
        this.exit = exit;
        this.span = span;
      }
      /// <summary>
      /// Returns Zero in both cases; the only effect that differs is the flag and the event name.
      /// </summary>
      public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::Vallavan.Basis.Agent.ErrorDirective directive)
      {
        // Continue keeps exit false and records a Continue event; every other directive case falls
        // through to exit.
        if (directive.IsContinue)
        {
          global::Vallavan.Basis.Typex_OTel.AddNamedEvent(this.span, "Continue");
          return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
        // Setting the shared flag stops the loop, because NotExitedAsync reads it right after this
        // error handling finishes and returns false.
        this.exit.contents = true;
        global::Vallavan.Basis.Typex_OTel.AddNamedEvent(this.span, "Exit");
        return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      }
    }

    /// <summary>
    /// Runs the computation from OnErrorAsync and passes its directive to ErrorDirectiveHandler;
    /// the span and flag belong to the failing message.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ErrorDirectiveBind : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>
    {
      /// <summary>
      /// Flag handed to ErrorDirectiveHandler.
      /// </summary>
      public global::Microsoft.FSharp.Core.FSharpRef<bool> exit;
      /// <summary>
      /// Span handed to ErrorDirectiveHandler.
      /// </summary>
      public global::System.Diagnostics.Activity span;
      /// <summary>
      /// The async returned by protocol.OnErrorAsync.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Control.FSharpAsync<global::Vallavan.Basis.Agent.ErrorDirective> computation;
      [global::System.Diagnostics.DebuggerNonUserCode()]
      internal ErrorDirectiveBind(global::Microsoft.FSharp.Core.FSharpRef<bool> exit, global::System.Diagnostics.Activity span, global::Microsoft.FSharp.Control.FSharpAsync<global::Vallavan.Basis.Agent.ErrorDirective> computation)
      {
        // All three fields come straight from UserMessageErrorHandler.
        this.exit = exit;
        this.span = span;
        this.computation = computation;
      }
      public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt)
      {
        // If OnErrorAsync throws, no directive is applied and the exception leaves the
        // user-message try/with.
        return
        global::Microsoft.FSharp.Control.AsyncPrimitives.Bind<global::Microsoft.FSharp.Core.Unit, global::Vallavan.Basis.Agent.ErrorDirective>(ctxt, this.computation, new global::AgentRuntime.ChannelAgentAsync.ErrorDirectiveHandler(this.exit, this.span));
      }
    }

    [global::System.Serializable]
    internal sealed partial class ClearStartTime<Msg> : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit> where Msg : global::Vallavan.Basis.Agent.IAgentMessage
    {
      /// <summary>
      /// The agent whose lastStart is reset.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Vallavan.Basis.Agent.ChannelAgent<Msg> @this;
      /// <summary>
      /// Finalizer of TimingFinally. It sets lastStart to None (null is the runtime form of None),
      /// undoing the stamp set when the message was taken.
      /// </summary>
      public override global::Microsoft.FSharp.Core.Unit Invoke(global::Microsoft.FSharp.Core.Unit unitVar)
      {
        this.@this.lastStart = null;
        return null;
      }
    }

    /// <summary>
    /// Produces the loop predicate's result from the exit flag: true to continue, false to stop.
    /// </summary>
    [global::System.Serializable]
    internal sealed class NotExitedAsync : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<bool>>
    {
      /// <summary>
      /// Flag shared with the handlers of the same message.
      /// </summary>
      public global::Microsoft.FSharp.Core.FSharpRef<bool> exit;
      [global::System.Diagnostics.DebuggerNonUserCode()]
      internal NotExitedAsync(global::Microsoft.FSharp.Core.FSharpRef<bool> exit)
      {
        this.exit = exit;
      }
      /// <summary>
      /// Reads the flag when this async runs, not when the closure is built. Because it sits after
      /// the handler in the bind, it sees any exit set during handling.
      /// </summary>
      public override global::Microsoft.FSharp.Control.FSharpAsync<bool> Invoke(global::Microsoft.FSharp.Core.Unit unitVar)
      {
        // Example: exit false gives true and the next message is taken; exit true gives false and
        // takeWhileAsync stops.
        bool value = !this.exit.contents;
        return
        global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<bool>(new global::AgentRuntime.ChannelAgentAsync.ConstantBoolAsync(value));
      }
    }

    /// <summary>
    /// Async body that completes at once with a fixed bool.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ConstantBoolAsync : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<bool>, global::Microsoft.FSharp.Control.AsyncReturn>
    {
      /// <summary>
      /// The bool computed by NotExitedAsync.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public bool value;
      [global::System.Diagnostics.DebuggerNonUserCode()]
      internal ConstantBoolAsync(bool value)
      {
        this.value = value;
      }
      public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<bool> ctxt)
      {
        // Hands value to the continuation without suspending.
        return
        global::Microsoft.FSharp.Control.AsyncActivation<bool>.Success(ctxt, this.value);
      }
    }

    /// <summary>
    /// Action for AsyncSeq.iter that does nothing. All the work happens in the takeWhileAsync
    /// predicate, so iter only pulls the sequence along.
    /// </summary>
    [global::System.Serializable]
    internal sealed class IgnoreMessage<Msg> : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.FSharpChoice<global::Vallavan.Basis.Agent.SystemMessage, global::Vallavan.Basis.Agent.UserMessage<Msg>>, global::Microsoft.FSharp.Core.Unit> where Msg : global::Vallavan.Basis.Agent.IAgentMessage
    {
      [global::System.Diagnostics.DebuggerNonUserCode()]
      internal IgnoreMessage()
      {
      }
      /// <summary>
      /// Returns unit for each item.
      /// </summary>
      public override global::Microsoft.FSharp.Core.Unit Invoke(global::Microsoft.FSharp.Core.FSharpChoice<global::Vallavan.Basis.Agent.SystemMessage, global::Vallavan.Basis.Agent.UserMessage<Msg>> _arg1)
      {
        return null;
      }
      /// <summary>
      /// Single shared instance per Msg type.
      /// </summary>
      internal static readonly global::AgentRuntime.ChannelAgentAsync.IgnoreMessage<Msg> Instance = new global::AgentRuntime.ChannelAgentAsync.IgnoreMessage<Msg>();
    }

    [global::System.Serializable]
    internal sealed partial class StartShutdownAction<Msg> : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit> where Msg : global::Vallavan.Basis.Agent.IAgentMessage
    {
      /// <summary>
      /// The agent being shut down.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Vallavan.Basis.Agent.ChannelAgent<Msg> @this;
      /// <summary>
      /// Label for the shutdown log lines.
      /// </summary>
      public string descriptor;
      /// <summary>
      /// Finalizer of the run. It starts the shutdown sequence with Async.Start and no token and
      /// returns at once, so the run completes without waiting for OnShutdownAsync. Completion is
      /// signalled separately through shutdownCompletion.
      /// </summary>
      public override global::Microsoft.FSharp.Core.Unit Invoke(global::Microsoft.FSharp.Core.Unit unitVar)
      {
        // Delay makes the shutdown steps start only when Async.Start runs the computation.
        global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation =
        global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<global::Microsoft.FSharp.Core.Unit>(new global::AgentRuntime.ChannelAgentAsync.ShutdownSequence<Msg>(this.@this, this.descriptor));
        // The run that triggered shutdown neither waits for this computation nor receives its
        // result.
        global::Microsoft.FSharp.Control.FSharpAsync.Start(computation, null);
        return null;
      }
    }

    [global::System.Serializable]
    internal sealed partial class ShutdownSequence<Msg> : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> where Msg : global::Vallavan.Basis.Agent.IAgentMessage
    {
      /// <summary>
      /// The agent whose lastStart, protocol and shutdownCompletion are used.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Vallavan.Basis.Agent.ChannelAgent<Msg> @this;
      /// <summary>
      /// Label for the shutdown log lines.
      /// </summary>
      public string descriptor;
      /// <summary>
      /// Logs and clears lastStart, then runs OnShutdownAsync under try/with inside try/finally.
      /// The finally sets shutdownCompletion whether OnShutdownAsync succeeds or fails.
      /// </summary>
      public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::Microsoft.FSharp.Core.Unit unitVar)
      {
        this.@this.Logger.Verbose<string>("{Descriptor:l} shutting down", this.descriptor);
        // lastStart is cleared before OnShutdownAsync, so it holds None during shutdown.
        this.@this.lastStart = null;
        global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> bind_arg_00 =
        global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<global::Microsoft.FSharp.Core.Unit>(new global::AgentRuntime.ChannelAgentAsync.ShutdownProtocolStart<Msg>(this.@this, this.descriptor));
        // The shutdown-completion finalizer wraps the whole protocol shutdown, including its error
        // logging.
        return
        global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::Microsoft.FSharp.Core.Unit>(new global::AgentRuntime.ChannelAgentAsync.ShutdownFinally<Msg>(this.@this, this.descriptor, bind_arg_00));
      }
    }

    [global::System.Serializable]
    internal sealed partial class ShutdownFinally<Msg> : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn> where Msg : global::Vallavan.Basis.Agent.IAgentMessage
    {
      /// <summary>
      /// The agent whose shutdownCompletion is set.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Vallavan.Basis.Agent.ChannelAgent<Msg> @this;
      /// <summary>
      /// Label for the final log line.
      /// </summary>
      public string descriptor;
      /// <summary>
      /// The delayed protocol shutdown with its error handler.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation;
      /// <summary>
      /// try/finally whose finalizer ShutdownReplyLog completes shutdownCompletion after
      /// OnShutdownAsync, even when it failed.
      /// </summary>
      public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt)
      {
        return
        global::Microsoft.FSharp.Control.AsyncPrimitives.TryFinally<global::Microsoft.FSharp.Core.Unit>(ctxt, this.computation, new global::AgentRuntime.ChannelAgentAsync.ShutdownReplyLog<Msg>(this.@this, this.descriptor));
      }
    }

    [global::System.Serializable]
    internal sealed partial class ShutdownErrorHandler<Msg> : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Exception, global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>> where Msg : global::Vallavan.Basis.Agent.IAgentMessage
    {
      /// <summary>
      /// The agent, used for its Logger.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Vallavan.Basis.Agent.ChannelAgent<Msg> @this;
      /// <summary>
      /// Label for the error log line.
      /// </summary>
      public string descriptor;
      /// <summary>
      /// Logs the shutdown failure at Error level and rethrows the same exception with its original
      /// stack trace through ExceptionDispatchInfo. The return after Throw is never reached but is
      /// required by the method signature. The rethrow still passes through ShutdownFinally, so
      /// shutdownCompletion is set before the exception leaves.
      /// </summary>
      public override global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> Invoke(global::System.Exception ex)
      {
        this.@this.Logger.Error<string>("{Descriptor:l} error shutting down", this.descriptor);
        global::System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex).Throw();
        return null;
      }
    }

    [global::System.Serializable]
    internal sealed partial class ShutdownTryWith<Msg> : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn> where Msg : global::Vallavan.Basis.Agent.IAgentMessage
    {
      /// <summary>
      /// The agent, passed to the error handler.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Vallavan.Basis.Agent.ChannelAgent<Msg> @this;
      /// <summary>
      /// Label passed to the error handler.
      /// </summary>
      public string descriptor;
      /// <summary>
      /// The delayed OnShutdownCall.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation;
      /// <summary>
      /// try/with whose handler logs and rethrows, so failures are recorded but not swallowed.
      /// </summary>
      public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt)
      {
        return
        global::Microsoft.FSharp.Control.AsyncPrimitives.TryWith<global::Microsoft.FSharp.Core.Unit>(ctxt, this.computation, new global::AgentRuntime.ChannelAgentAsync.ShutdownErrorHandler<Msg>(this.@this, this.descriptor));
      }
    }

    [global::System.Serializable]
    internal sealed partial class ShutdownProtocolStart<Msg> : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> where Msg : global::Vallavan.Basis.Agent.IAgentMessage
    {
      /// <summary>
      /// The agent whose protocol is shut down.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Vallavan.Basis.Agent.ChannelAgent<Msg> @this;
      /// <summary>
      /// Label passed to the error handler.
      /// </summary>
      public string descriptor;
      /// <summary>
      /// Builds try { OnShutdownAsync } with log-and-rethrow.
      /// </summary>
      public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::Microsoft.FSharp.Core.Unit unitVar)
      {
        // Delaying OnShutdownCall puts the call to protocol.OnShutdownAsync inside the try/with,
        // so a synchronous throw from it is logged too.
        global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation =
        global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<global::Microsoft.FSharp.Core.Unit>(new global::AgentRuntime.ChannelAgentAsync.OnShutdownCall<Msg>(this.@this));
        return
        global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::Microsoft.FSharp.Core.Unit>(new global::AgentRuntime.ChannelAgentAsync.ShutdownTryWith<Msg>(this.@this, this.descriptor, computation));
      }
    }

    /// <summary>
    /// Stateless "complete with unit now" body used by VoidToCompletedAsync.
    /// </summary>
    [global::System.Serializable]
    internal sealed class CompletedVoid : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>
    {
      [global::System.Diagnostics.DebuggerNonUserCode()]
      internal CompletedVoid()
      {
      }
      public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt)
      {
        // Passes unit to the continuation.
        return
        global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>.Success(ctxt, null);
      }
      /// <summary>
      /// Single shared instance.
      /// </summary>
      internal static readonly global::AgentRuntime.ChannelAgentAsync.CompletedVoid Instance = new global::AgentRuntime.ChannelAgentAsync.CompletedVoid();
    }

    /// <summary>
    /// Continuation that drops its unit input and completes immediately; BindShutdown uses it.
    /// </summary>
    [global::System.Serializable]
    internal sealed class VoidToCompletedAsync : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>
    {
      [global::System.Diagnostics.DebuggerNonUserCode()]
      internal VoidToCompletedAsync()
      {
      }
      /// <summary>
      /// The argument is OnShutdownAsync's unit result and is discarded.
      /// </summary>
      public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::Microsoft.FSharp.Core.Unit _arg18)
      {
        return
        global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::Microsoft.FSharp.Core.Unit>(global::AgentRuntime.ChannelAgentAsync.CompletedVoid.Instance);
      }
      /// <summary>
      /// Single shared instance.
      /// </summary>
      internal static readonly global::AgentRuntime.ChannelAgentAsync.VoidToCompletedAsync Instance = new global::AgentRuntime.ChannelAgentAsync.VoidToCompletedAsync();
    }

    /// <summary>
    /// Runs the async from protocol.OnShutdownAsync and ends with unit.
    /// </summary>
    [global::System.Serializable]
    internal sealed class BindShutdown : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>
    {
      /// <summary>
      /// The async returned by OnShutdownAsync.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation;
      [global::System.Diagnostics.DebuggerNonUserCode()]
      internal BindShutdown(global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation)
      {
        // Stored as given.
        this.computation = computation;
      }
      public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt)
      {
        // Exceptions pass through this bind to ShutdownErrorHandler.
        return
        global::Microsoft.FSharp.Control.AsyncPrimitives.Bind<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>(ctxt, this.computation, global::AgentRuntime.ChannelAgentAsync.VoidToCompletedAsync.Instance);
      }
    }

    [global::System.Serializable]
    internal sealed partial class OnShutdownCall<Msg> : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> where Msg : global::Vallavan.Basis.Agent.IAgentMessage
    {
      /// <summary>
      /// The agent whose protocol.OnShutdownAsync is called.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Vallavan.Basis.Agent.ChannelAgent<Msg> @this;
      /// <summary>
      /// Calls protocol.OnShutdownAsync when run and binds it to a unit result.
      /// </summary>
      public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::Microsoft.FSharp.Core.Unit unitVar)
      {
        // Called after lastStart has been cleared and the shutdown log line written.
        global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> bind_arg_00 = this.@this.protocol.OnShutdownAsync();
        return
        global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::Microsoft.FSharp.Core.Unit>(new global::AgentRuntime.ChannelAgentAsync.BindShutdown(bind_arg_00));
      }
    }

    [global::System.Serializable]
    internal sealed partial class ShutdownReplyLog<Msg> : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit> where Msg : global::Vallavan.Basis.Agent.IAgentMessage
    {
      /// <summary>
      /// The agent whose shutdownCompletion is completed.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Vallavan.Basis.Agent.ChannelAgent<Msg> @this;
      /// <summary>
      /// Label for the final log line.
      /// </summary>
      public string descriptor;
      /// <summary>
      /// Signals that shutdown has finished by completing shutdownCompletion. SetResult throws if
      /// the task is already complete, so this finalizer must run at most once per agent instance.
      /// </summary>
      public override global::Microsoft.FSharp.Core.Unit Invoke(global::Microsoft.FSharp.Core.Unit unitVar)
      {
        this.@this.Logger.Verbose<string>("{Descriptor:l} sending shutdown ok reply", this.descriptor);
        // Anyone awaiting shutdownCompletion's task resumes after this, whether or not
        // OnShutdownAsync succeeded.
        this.@this.shutdownCompletion.SetResult();
        return null;
      }
    }

    /// <summary>
    /// Stateless async body that completes at once with unit.
    /// </summary>
    [global::System.Serializable]
    internal sealed class CompletedEmpty : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>
    {
      [global::System.Diagnostics.DebuggerNonUserCode()]
      internal CompletedEmpty()
      {
      }
      public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt)
      {
        // Passes unit to the continuation.
        return
        global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>.Success(ctxt, null);
      }
      /// <summary>
      /// Single shared instance.
      /// </summary>
      internal static readonly global::AgentRuntime.ChannelAgentAsync.CompletedEmpty Instance = new global::AgentRuntime.ChannelAgentAsync.CompletedEmpty();
    }

    /// <summary>
    /// Stateless async body that completes at once with unit.
    /// </summary>
    [global::System.Serializable]
    internal sealed class CompletedEmptyAsync : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>
    {
      [global::System.Diagnostics.DebuggerNonUserCode()]
      internal CompletedEmptyAsync()
      {
      }
      public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt)
      {
        // Passes unit to the continuation.
        return
        global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>.Success(ctxt, null);
      }
      /// <summary>
      /// Single shared instance.
      /// </summary>
      internal static readonly global::AgentRuntime.ChannelAgentAsync.CompletedEmptyAsync Instance = new global::AgentRuntime.ChannelAgentAsync.CompletedEmptyAsync();
    }

    /// <summary>
    /// Async body that completes at once with a fixed ErrorDirective.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ErrorDirectiveResult : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Vallavan.Basis.Agent.ErrorDirective>, global::Microsoft.FSharp.Control.AsyncReturn>
    {
      /// <summary>
      /// Directive handed to the continuation.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Vallavan.Basis.Agent.ErrorDirective value;
      [global::System.Diagnostics.DebuggerNonUserCode()]
      internal ErrorDirectiveResult(global::Vallavan.Basis.Agent.ErrorDirective value)
      {
        this.value = value;
      }
      public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Vallavan.Basis.Agent.ErrorDirective> ctxt)
      {
        // Passes the stored directive to the continuation.
        return
        global::Microsoft.FSharp.Control.AsyncActivation<global::Vallavan.Basis.Agent.ErrorDirective>.Success(ctxt, this.value);
      }
    }

    /// <summary>
    /// Stateless async body that completes at once with unit.
    /// </summary>
    [global::System.Serializable]
    internal sealed class CompletedNothing : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>
    {
      [global::System.Diagnostics.DebuggerNonUserCode()]
      internal CompletedNothing()
      {
      }
      public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt)
      {
        // Passes unit to the continuation.
        return
        global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>.Success(ctxt, null);
      }
      /// <summary>
      /// Single shared instance.
      /// </summary>
      internal static readonly global::AgentRuntime.ChannelAgentAsync.CompletedNothing Instance = new global::AgentRuntime.ChannelAgentAsync.CompletedNothing();
    }

    /// <summary>
    /// Posts a user message that carries a fresh reply and awaits the value the handler puts into
    /// it. A rejected post throws instead of waiting.
    /// </summary>
    [global::System.Serializable]
    internal sealed class PostAndReplyAsync<Msg, T> : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<T>> where Msg : global::Vallavan.Basis.Agent.IAgentMessage
    {
      /// <summary>
      /// Target agent; its post and userChannel are used.
      /// </summary>
      public global::Vallavan.Basis.Agent.ChannelAgent<Msg> Agent;
      /// <summary>
      /// Builds the message payload around the reply so that the handler can complete it.
      /// </summary>
      public global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Basis.Agent.Reply<T>, Msg> create;
      /// <summary>
      /// Optional token stored on the message; the handler runs under it through
      /// withOptionalCancellation.
      /// </summary>
      public global::Microsoft.FSharp.Core.FSharpOption<global::System.Threading.CancellationToken> cancellationToken;
      [global::System.Diagnostics.DebuggerNonUserCode()]
      internal PostAndReplyAsync(global::Vallavan.Basis.Agent.ChannelAgent<Msg> agent, global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Basis.Agent.Reply<T>, Msg> create, global::Microsoft.FSharp.Core.FSharpOption<global::System.Threading.CancellationToken> cancellationToken)
      {
        this.Agent = agent;
        this.create = create;
        this.cancellationToken = cancellationToken;
      }
      /// <summary>
      /// Creates the reply, builds and posts the message, checks the post, then returns an async
      /// that awaits the reply task.
      /// </summary>
      public override global::Microsoft.FSharp.Control.FSharpAsync<T> Invoke(global::Microsoft.FSharp.Core.Unit unitVar)
      {
        // RunContinuationsAsynchronously makes code awaiting the reply resume on the thread pool
        // rather than inline inside the agent's call that completes it, so a caller's continuation
        // cannot hold up the receive loop.
        global::Vallavan.Basis.Agent.Reply<T> reply = new global::Vallavan.Basis.Agent.Reply<T>(new global::System.Threading.Tasks.TaskCompletionSource<T>(global::System.Threading.Tasks.TaskCreationOptions.RunContinuationsAsynchronously));
        // The reply object is embedded in the payload; the handler's completion, Fail or Cancel
        // calls reach the same TaskCompletionSource.
        Msg msg = this.create.Invoke(reply);
        // The message carries the optional token and the current Activity context; the context
        // becomes a link on the handler's HandleUserMessage span.
        bool result = this.Agent.post<global::Vallavan.Basis.Agent.UserMessage<Msg>>(this.Agent.userChannel, new global::Vallavan.Basis.Agent.UserMessage<Msg>(msg, this.cancellationToken, global::Vallavan.Basis.Typex_OTel.GetContextOption(global::System.Diagnostics.Activity.Current)));
        // A rejected post raises an exception here, so the caller never waits on a reply that no
        // handler will complete.
        if (!result)
        {
          throw new global::System.Exception("Post failed");
        }
        // Zero is an already completed unit step; the bind below simply moves on to the await.
        global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation1 = global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        // The delayed await on the reply task yields the T that the handler completes the reply
        // with.
        global::Microsoft.FSharp.Control.FSharpAsync<T> bind_arg_00 =
        global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<T>(new global::AgentRuntime.ChannelAgentAsync.AwaitReply<T>(reply));
        global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<T>> part2 = new global::AgentRuntime.ChannelAgentAsync.ReturnComputation<T>(bind_arg_00);
        // BindReply runs the empty step and then the await, giving an async of T.
        return
        global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<T>(new global::AgentRuntime.ChannelAgentAsync.BindReply<T>(computation1, part2));
      }
    }

    /// <summary>
    /// Continuation that ignores its unit input and returns a fixed async of T; here that async is
    /// the delayed reply await.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ReturnComputation<T> : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<T>>
    {
      /// <summary>
      /// The async of T returned on each Invoke.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Control.FSharpAsync<T> computation2;
      [global::System.Diagnostics.DebuggerNonUserCode()]
      internal ReturnComputation(global::Microsoft.FSharp.Control.FSharpAsync<T> computation2)
      {
        this.computation2 = computation2;
      }
      public override global::Microsoft.FSharp.Control.FSharpAsync<T> Invoke(global::Microsoft.FSharp.Core.Unit unitVar0)
      {
        // Returns the stored async unchanged.
        return this.computation2;
      }
    }

    /// <summary>
    /// Runs a unit computation and then continues with part2 to produce a T.
    /// </summary>
    [global::System.Serializable]
    internal sealed class BindReply<T> : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<T>, global::Microsoft.FSharp.Control.AsyncReturn>
    {
      /// <summary>
      /// First step, an already completed Zero.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation1;
      /// <summary>
      /// Continuation returning the reply await.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<T>> part2;
      [global::System.Diagnostics.DebuggerNonUserCode()]
      internal BindReply(global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation1, global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<T>> part2)
      {
        this.computation1 = computation1;
        this.part2 = part2;
      }
      public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<T> ctxt)
      {
        // The T produced by part2 is the result of the whole post-and-reply.
        return
        global::Microsoft.FSharp.Control.AsyncPrimitives.Bind<T, global::Microsoft.FSharp.Core.Unit>(ctxt, this.computation1, this.part2);
      }
    }

    /// <summary>
    /// Delayed await on the reply's task.
    /// </summary>
    [global::System.Serializable]
    internal sealed class AwaitReply<T> : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<T>>
    {
      /// <summary>
      /// Reply whose completion task is awaited.
      /// </summary>
      public global::Vallavan.Basis.Agent.Reply<T> reply;
      [global::System.Diagnostics.DebuggerNonUserCode()]
      internal AwaitReply(global::Vallavan.Basis.Agent.Reply<T> reply)
      {
        this.reply = reply;
      }
      public override global::Microsoft.FSharp.Control.FSharpAsync<T> Invoke(global::Microsoft.FSharp.Core.Unit unitVar)
      {
        // Async.AwaitTask resumes when the handler completes the reply's TaskCompletionSource.
        return
        global::Microsoft.FSharp.Control.FSharpAsync.AwaitTask<T>(this.reply.completion.Task);
      }
    }

    /// <summary>
    /// Resolves which token a cancellable post should carry.
    /// </summary>
    [global::System.Serializable]
    internal sealed class AwaitCancellationToken : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::System.Threading.CancellationToken>>
    {
      /// <summary>
      /// Either an explicit token or another AgentCancellation case.
      /// </summary>
      public global::Vallavan.Basis.Agent.AgentCancellation cancellation;
      [global::System.Diagnostics.DebuggerNonUserCode()]
      internal AwaitCancellationToken(global::Vallavan.Basis.Agent.AgentCancellation cancellation)
      {
        this.cancellation = cancellation;
      }
      public override global::Microsoft.FSharp.Control.FSharpAsync<global::System.Threading.CancellationToken> Invoke(global::Microsoft.FSharp.Core.Unit unitVar)
      {
        // An Explicit cancellation carries its own token. Any other case uses the token of the
        // async running this call, so cancelling the caller's async also cancels the posted
        // message's handler.
        if (this.cancellation is global::Vallavan.Basis.Agent.AgentCancellation.Explicit explicitCancellation)
        {
          global::System.Threading.CancellationToken cancellationToken = explicitCancellation.item;
          // ReturnCancellationToken hands the stored token on without suspending.
          return
          global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::System.Threading.CancellationToken>(new global::AgentRuntime.ChannelAgentAsync.ReturnCancellationToken(cancellationToken));
        }
        else
        {
          // Async.CancellationToken yields the token the current async was started with.
          return
          global::Microsoft.FSharp.Control.FSharpAsync.CancellationToken;
        }
      }
    }

    /// <summary>
    /// Async body that completes at once with a fixed token.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ReturnCancellationToken : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::System.Threading.CancellationToken>, global::Microsoft.FSharp.Control.AsyncReturn>
    {
      /// <summary>
      /// Token handed to the continuation.
      /// </summary>
      public global::System.Threading.CancellationToken cancellationToken;
      [global::System.Diagnostics.DebuggerNonUserCode()]
      internal ReturnCancellationToken(global::System.Threading.CancellationToken cancellationToken)
      {
        this.cancellationToken = cancellationToken;
      }
      public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::System.Threading.CancellationToken> ctxt)
      {
        // Passes the stored token to the continuation.
        return
        global::Microsoft.FSharp.Control.AsyncActivation<global::System.Threading.CancellationToken>.Success(ctxt, this.cancellationToken);
      }
    }

    [global::System.Serializable]
    internal sealed partial class PostWithCancellation<Msg, T> : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Threading.CancellationToken, global::Microsoft.FSharp.Control.FSharpAsync<T>> where Msg : global::Vallavan.Basis.Agent.IAgentMessage
    {
      /// <summary>
      /// The agent whose PostAndAsyncReply is called.
      /// </summary>
      public global::Vallavan.Basis.Agent.ChannelAgent<Msg> @this;
      /// <summary>
      /// Payload builder passed through to PostAndAsyncReply.
      /// </summary>
      public global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Basis.Agent.Reply<T>, Msg> create;
      /// <summary>
      /// Posts with the resolved token wrapped in Some, so the handler runs under
      /// withOptionalCancellation with that token.
      /// </summary>
      public override global::Microsoft.FSharp.Control.FSharpAsync<T> Invoke(global::System.Threading.CancellationToken cancellationToken)
      {
        return this.@this.PostAndAsyncReply<T>(this.create, new global::Microsoft.FSharp.Core.FSharpOption<global::System.Threading.CancellationToken>(cancellationToken));
      }
    }

    [global::System.Serializable]
    internal sealed partial class BindCancellation<Msg, T> : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<T>, global::Microsoft.FSharp.Control.AsyncReturn> where Msg : global::Vallavan.Basis.Agent.IAgentMessage
    {
      /// <summary>
      /// The agent, passed to PostWithCancellation.
      /// </summary>
      public global::Vallavan.Basis.Agent.ChannelAgent<Msg> @this;
      /// <summary>
      /// Payload builder, passed to PostWithCancellation.
      /// </summary>
      public global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Basis.Agent.Reply<T>, Msg> create;
      /// <summary>
      /// The async that resolves the token.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Control.FSharpAsync<global::System.Threading.CancellationToken> computation;
      /// <summary>
      /// Binds token resolution to the post, so the post happens only after the token is known.
      /// </summary>
      public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<T> ctxt)
      {
        return
        global::Microsoft.FSharp.Control.AsyncPrimitives.Bind<T, global::System.Threading.CancellationToken>(ctxt, this.computation, new global::AgentRuntime.ChannelAgentAsync.PostWithCancellation<Msg, T>(this.@this, this.create));
      }
    }

    [global::System.Serializable]
    internal sealed partial class PostAndAsyncReplyCancellable<Msg, T> : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<T>> where Msg : global::Vallavan.Basis.Agent.IAgentMessage
    {
      /// <summary>
      /// The agent to post to.
      /// </summary>
      public global::Vallavan.Basis.Agent.ChannelAgent<Msg> @this;
      /// <summary>
      /// Payload builder for the message.
      /// </summary>
      public global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Basis.Agent.Reply<T>, Msg> create;
      /// <summary>
      /// Chooses between an explicit token and the caller's own async token.
      /// </summary>
      public global::Vallavan.Basis.Agent.AgentCancellation cancellation;
      /// <summary>
      /// Resolves the token first through AwaitCancellationToken, then posts with it and awaits the
      /// reply.
      /// </summary>
      public override global::Microsoft.FSharp.Control.FSharpAsync<T> Invoke(global::Microsoft.FSharp.Core.Unit unitVar)
      {
        // Delayed, so the caller's async token is read when this async runs, not when it is built.
        global::Microsoft.FSharp.Control.FSharpAsync<global::System.Threading.CancellationToken> bind_arg_00 =
        global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<global::System.Threading.CancellationToken>(new global::AgentRuntime.ChannelAgentAsync.AwaitCancellationToken(this.cancellation));
        // BindCancellation chains the token and the post into one async of T.
        return
        global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<T>(new global::AgentRuntime.ChannelAgentAsync.BindCancellation<Msg, T>(this.@this, this.create, bind_arg_00));
      }
    }

    [global::System.Serializable]
    internal sealed partial class PostAndTryAsyncReply<Msg, T> : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.FSharpOption<T>>> where Msg : global::Vallavan.Basis.Agent.IAgentMessage
    {
      /// <summary>
      /// The agent to post to.
      /// </summary>
      public global::Vallavan.Basis.Agent.ChannelAgent<Msg> @this;
      /// <summary>
      /// Payload builder for the message.
      /// </summary>
      public global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Basis.Agent.Reply<T>, Msg> create;
      /// <summary>
      /// Maximum wait for the reply; this bounds only the wait, not the handling.
      /// </summary>
      public global::System.TimeSpan timeout;
      /// <summary>
      /// Posts without a token and waits at most timeout for the reply, yielding Some value or None
      /// on timeout. Example: a 2 s timeout with a reply after 500 ms gives Some value. A reply
      /// after 3 s gives None, yet the message is still handled and its reply completes into a task
      /// that no one awaits.
      /// </summary>
      public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.FSharpOption<T>> Invoke(global::Microsoft.FSharp.Core.Unit unitVar)
      {
        // No token is passed, so the handler is not cancelled when the wait times out.
        global::Microsoft.FSharp.Control.FSharpAsync<T> computation = this.@this.PostAndAsyncReply<T>(this.create, null);
        // StartAsTask starts the post and the reply await at once, independently of the returned
        // async; a rejected post faults this task.
        global::System.Threading.Tasks.Task<T> task = global::Microsoft.FSharp.Control.FSharpAsync.StartAsTask<T>(computation, null, null);
        // The timed wait is delayed so that it runs under the try/with below.
        global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.FSharpOption<T>> matchValue =
        global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<global::Microsoft.FSharp.Core.FSharpOption<T>>(new global::AgentRuntime.ChannelAgentAsync.AwaitTaskTimeout<T>(this.timeout, task));
        // TimeoutTryWith turns a timeout into None and lets other failures propagate.
        return
        global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::Microsoft.FSharp.Core.FSharpOption<T>>(new global::AgentRuntime.ChannelAgentAsync.TimeoutTryWith<T>(matchValue));
      }
    }

    /// <summary>
    /// Catch handler for the timed wait: only a TimeoutException is converted into a result.
    /// </summary>
    [global::System.Serializable]
    internal sealed class TimeoutHandler<T> : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Exception, global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.FSharpOption<T>>>>
    {
      [global::System.Diagnostics.DebuggerNonUserCode()]
      internal TimeoutHandler()
      {
      }
      /// <summary>
      /// Returns Some(async of None) for a timeout and rethrows everything else.
      /// </summary>
      public override global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.FSharpOption<T>>> Invoke(global::System.Exception x)
      {
        global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.FSharpOption<T>> clo;
        // Only a TimeoutException from WaitAsync becomes None; any other exception, for example
        // from a failed reply or a rejected post, is rethrown with its original stack.
        if (x is global::System.TimeoutException)
        {
          global::Microsoft.FSharp.Core.FSharpOption<T> result = null;
          clo =
          global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::Microsoft.FSharp.Core.FSharpOption<T>>(new global::AgentRuntime.ChannelAgentAsync.ReturnOptionValue<T>(result));
        }
        else
        {
          // Throw always raises, so the assignment and return below are never reached on this
          // path.
          global::System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(x).Throw();
          clo = null;
        }
        return new global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.FSharpOption<T>>>(clo);
      }
      /// <summary>
      /// Single shared instance per T.
      /// </summary>
      internal static readonly global::AgentRuntime.ChannelAgentAsync.TimeoutHandler<T> Instance = new global::AgentRuntime.ChannelAgentAsync.TimeoutHandler<T>();
    }

    /// <summary>
    /// try/with around the timed wait, using TimeoutHandler as the catch.
    /// </summary>
    [global::System.Serializable]
    internal sealed class TimeoutTryWith<T> : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.FSharpOption<T>>, global::Microsoft.FSharp.Control.AsyncReturn>
    {
      /// <summary>
      /// The delayed timed wait built by PostAndTryAsyncReply.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.FSharpOption<T>> computation;
      [global::System.Diagnostics.DebuggerNonUserCode()]
      internal TimeoutTryWith(global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.FSharpOption<T>> computation)
      {
        // Stored as given.
        this.computation = computation;
      }
      public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.FSharpOption<T>> ctxt)
      {
        // A timeout yields None; any other failure leaves this async.
        return
        global::Microsoft.FSharp.Control.AsyncPrimitives.TryWith<global::Microsoft.FSharp.Core.FSharpOption<T>>(ctxt, this.computation, global::AgentRuntime.ChannelAgentAsync.TimeoutHandler<T>.Instance);
      }
    }

    /// <summary>
    /// Continuation that wraps the reply value in Some.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ReturnOptionFactory<T> : global::Microsoft.FSharp.Core.FSharpFunc<T, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.FSharpOption<T>>>
    {
      [global::System.Diagnostics.DebuggerNonUserCode()]
      internal ReturnOptionFactory()
      {
      }
      /// <summary>
      /// Turns the T from the reply into an async that completes with Some T.
      /// </summary>
      public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.FSharpOption<T>> Invoke(T result)
      {
        // Some is used even when result is null, so a null reply value still counts as a reply
        // received in time.
        global::Microsoft.FSharp.Core.FSharpOption<T> value = global::Microsoft.FSharp.Core.FSharpOption<T>.Some(result);
        return
        global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::Microsoft.FSharp.Core.FSharpOption<T>>(new global::AgentRuntime.ChannelAgentAsync.ReturnOptionSome<T>(value));
      }
      /// <summary>
      /// Single shared instance per T.
      /// </summary>
      internal static readonly global::AgentRuntime.ChannelAgentAsync.ReturnOptionFactory<T> Instance = new global::AgentRuntime.ChannelAgentAsync.ReturnOptionFactory<T>();
    }

    /// <summary>
    /// Async body that completes at once with a stored option.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ReturnOptionSome<T> : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.FSharpOption<T>>, global::Microsoft.FSharp.Control.AsyncReturn>
    {
      /// <summary>
      /// The Some value built by ReturnOptionFactory.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Core.FSharpOption<T> value;
      [global::System.Diagnostics.DebuggerNonUserCode()]
      internal ReturnOptionSome(global::Microsoft.FSharp.Core.FSharpOption<T> value)
      {
        this.value = value;
      }
      public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.FSharpOption<T>> ctxt)
      {
        // Passes the stored option to the continuation.
        return
        global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.FSharpOption<T>>.Success(ctxt, this.value);
      }
    }

    /// <summary>
    /// Runs an async of T and maps its result to Some T.
    /// </summary>
    [global::System.Serializable]
    internal sealed class BindOption<T> : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.FSharpOption<T>>, global::Microsoft.FSharp.Control.AsyncReturn>
    {
      /// <summary>
      /// The await on the time-limited task.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Control.FSharpAsync<T> computation;
      [global::System.Diagnostics.DebuggerNonUserCode()]
      internal BindOption(global::Microsoft.FSharp.Control.FSharpAsync<T> computation)
      {
        // Stored as given.
        this.computation = computation;
      }
      public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.FSharpOption<T>> ctxt)
      {
        // A TimeoutException from computation skips ReturnOptionFactory and reaches
        // TimeoutHandler.
        return
        global::Microsoft.FSharp.Control.AsyncPrimitives.Bind<global::Microsoft.FSharp.Core.FSharpOption<T>, T>(ctxt, this.computation, global::AgentRuntime.ChannelAgentAsync.ReturnOptionFactory<T>.Instance);
      }
    }

    /// <summary>
    /// Waits on an already started task for at most timeout.
    /// </summary>
    [global::System.Serializable]
    internal sealed class AwaitTaskTimeout<T> : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.FSharpOption<T>>>
    {
      /// <summary>
      /// Maximum wait passed to WaitAsync.
      /// </summary>
      public global::System.TimeSpan timeout;
      /// <summary>
      /// Task from StartAsTask that posts and awaits the reply.
      /// </summary>
      public global::System.Threading.Tasks.Task<T> task;
      [global::System.Diagnostics.DebuggerNonUserCode()]
      internal AwaitTaskTimeout(global::System.TimeSpan timeout, global::System.Threading.Tasks.Task<T> task)
      {
        this.timeout = timeout;
        this.task = task;
      }
      /// <summary>
      /// Builds the timed await and maps the value to Some.
      /// </summary>
      public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.FSharpOption<T>> Invoke(global::Microsoft.FSharp.Core.Unit unitVar)
      {
        // WaitAsync returns a task that completes with the original result, or faults with
        // TimeoutException once timeout elapses; the original task keeps running either way.
        global::Microsoft.FSharp.Control.FSharpAsync<T> a = global::Microsoft.FSharp.Control.FSharpAsync.AwaitTask<T>(this.task.WaitAsync(this.timeout));
        return
        global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::Microsoft.FSharp.Core.FSharpOption<T>>(new global::AgentRuntime.ChannelAgentAsync.BindOption<T>(a));
      }
    }

    /// <summary>
    /// Async body that completes at once with a stored option, here None on timeout.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ReturnOptionValue<T> : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.FSharpOption<T>>, global::Microsoft.FSharp.Control.AsyncReturn>
    {
      /// <summary>
      /// The option handed to the continuation; null stands for None.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Core.FSharpOption<T> value;
      [global::System.Diagnostics.DebuggerNonUserCode()]
      internal ReturnOptionValue(global::Microsoft.FSharp.Core.FSharpOption<T> value)
      {
        this.value = value;
      }
      public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.FSharpOption<T>> ctxt)
      {
        // Passes the stored option to the continuation.
        return
        global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.FSharpOption<T>>.Success(ctxt, this.value);
      }
    }

    /// <summary>
    /// Posts a Next system message and completes once the receive loop takes it. Because the loop
    /// handles items one at a time, every item it took before the Next has been fully handled by
    /// then.
    /// </summary>
    [global::System.Serializable]
    internal sealed class PostSystemNext<Msg> : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> where Msg : global::Vallavan.Basis.Agent.IAgentMessage
    {
      /// <summary>
      /// Target agent; its post and systemChannel are used.
      /// </summary>
      public global::Vallavan.Basis.Agent.ChannelAgent<Msg> Agent;
      [global::System.Diagnostics.DebuggerNonUserCode()]
      internal PostSystemNext(global::Vallavan.Basis.Agent.ChannelAgent<Msg> agent)
      {
        this.Agent = agent;
      }
      /// <summary>
      /// Creates the reply, posts Next, checks the post, then awaits the reply task.
      /// </summary>
      public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::Microsoft.FSharp.Core.Unit unitVar)
      {
        // RunContinuationsAsynchronously keeps the awaiting caller from resuming inline inside the
        // loop's TrySetResult call.
        global::Vallavan.Basis.Agent.Reply<global::Microsoft.FSharp.Core.Unit> reply = new global::Vallavan.Basis.Agent.Reply<global::Microsoft.FSharp.Core.Unit>(new global::System.Threading.Tasks.TaskCompletionSource<global::Microsoft.FSharp.Core.Unit>(global::System.Threading.Tasks.TaskCreationOptions.RunContinuationsAsynchronously));
        // Goes to the system channel, not the user channel; ReceiveMessageAsync completes this
        // reply with TrySetResult.
        bool result = this.Agent.post<global::Vallavan.Basis.Agent.SystemMessage>(this.Agent.systemChannel, global::Vallavan.Basis.Agent.SystemMessage.NewNext(reply));
        // A rejected post throws, so the caller does not wait on a Next that will never be taken.
        if (!result)
        {
          throw new global::System.Exception("Post failed");
        }
        // Zero is an already completed step; the bind then runs the await.
        global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation1 = global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        // Delayed await on the Next reply's task.
        global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> bind_arg_00 =
        global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<global::Microsoft.FSharp.Core.Unit>(new global::AgentRuntime.ChannelAgentAsync.AwaitUnitReply(reply));
        // ContinueAfterPost hands the await to the bind after the empty step.
        global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> part2 = new global::AgentRuntime.ChannelAgentAsync.ContinueAfterPost(bind_arg_00);
        // The whole call results in unit once the loop reaches the Next message.
        return
        global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::Microsoft.FSharp.Core.Unit>(new global::AgentRuntime.ChannelAgentAsync.PostBindUnit(computation1, part2));
      }
    }

    /// <summary>
    /// Continuation that ignores its unit input and returns a fixed unit async, here the Next reply
    /// await.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ContinueAfterPost : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>
    {
      /// <summary>
      /// The async returned on each Invoke.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation2;
      [global::System.Diagnostics.DebuggerNonUserCode()]
      internal ContinueAfterPost(global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation2)
      {
        this.computation2 = computation2;
      }
      public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::Microsoft.FSharp.Core.Unit unitVar0)
      {
        // Returns the stored async unchanged.
        return this.computation2;
      }
    }

    /// <summary>
    /// Runs a unit computation, then the unit async returned by part2.
    /// </summary>
    [global::System.Serializable]
    internal sealed class PostBindUnit : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>
    {
      /// <summary>
      /// First step, an already completed Zero.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation1;
      /// <summary>
      /// Continuation returning the reply await.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> part2;
      [global::System.Diagnostics.DebuggerNonUserCode()]
      internal PostBindUnit(global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation1, global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> part2)
      {
        this.computation1 = computation1;
        this.part2 = part2;
      }
      public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt)
      {
        // The result is the unit from awaiting the reply.
        return
        global::Microsoft.FSharp.Control.AsyncPrimitives.Bind<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>(ctxt, this.computation1, this.part2);
      }
    }

    /// <summary>
    /// Delayed await on a Reply&lt;unit&gt;'s task.
    /// </summary>
    [global::System.Serializable]
    internal sealed class AwaitUnitReply : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>
    {
      /// <summary>
      /// Reply completed by ReceiveMessageAsync when Next is taken.
      /// </summary>
      public global::Vallavan.Basis.Agent.Reply<global::Microsoft.FSharp.Core.Unit> reply;
      [global::System.Diagnostics.DebuggerNonUserCode()]
      internal AwaitUnitReply(global::Vallavan.Basis.Agent.Reply<global::Microsoft.FSharp.Core.Unit> reply)
      {
        this.reply = reply;
      }
      public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::Microsoft.FSharp.Core.Unit unitVar)
      {
        // Resumes when the loop calls TrySetResult on the completion.
        return
        global::Microsoft.FSharp.Control.FSharpAsync.AwaitTask<global::Microsoft.FSharp.Core.Unit>(this.reply.completion.Task);
      }
    }

    [global::System.Serializable]
    internal sealed partial class StartAgentTask<Msg> : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::System.Threading.Tasks.Task<global::Microsoft.FSharp.Core.Unit>> where Msg : global::Vallavan.Basis.Agent.IAgentMessage
    {
      /// <summary>
      /// The agent copied into the state machine.
      /// </summary>
      public global::Vallavan.Basis.Agent.ChannelAgent<Msg> @this;
      public override global::System.Threading.Tasks.Task<global::Microsoft.FSharp.Core.Unit> Invoke(global::Microsoft.FSharp.Core.Unit unitVar0)
      {
        // A default struct has every field zero or null, including ResumptionPoint, before @this
        // and the builder are set.
        global::AgentRuntime.ChannelAgentAsync.AgentStateMachine<Msg> stateMachine = default(global::AgentRuntime.ChannelAgentAsync.AgentStateMachine<Msg>);
        stateMachine.@this = this.@this;
        stateMachine.Data.MethodBuilder = global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Microsoft.FSharp.Core.Unit>.Create();
        // Start takes the struct by ref; the builder moves it to the heap on the first suspension,
        // so state that must survive an await has to live in fields, not locals.
        stateMachine.Data.MethodBuilder.Start<global::AgentRuntime.ChannelAgentAsync.AgentStateMachine<Msg>>(ref stateMachine);
        // The Task is read from the local struct's builder after Start; the builder keeps one Task
        // for the whole run.
        return
        stateMachine.Data.MethodBuilder.Task;
      }
    }

    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    internal partial struct AgentStateMachine<Msg> : global::System.Runtime.CompilerServices.IAsyncStateMachine, global::Microsoft.FSharp.Core.CompilerServices.IResumableStateMachine<global::Microsoft.FSharp.Control.TaskStateMachineData<global::Microsoft.FSharp.Core.Unit>> where Msg : global::Vallavan.Basis.Agent.IAgentMessage
    {
      /// <summary>
      /// Holds the method builder and result slot of the Task returned by StartAgentTask.
      /// </summary>
      public global::Microsoft.FSharp.Control.TaskStateMachineData<global::Microsoft.FSharp.Core.Unit> Data;
      /// <summary>
      /// Index of the await to resume at; exposed through IResumableStateMachine.ResumptionPoint.
      /// </summary>
      public int ResumptionPoint;
      /// <summary>
      /// The agent the state machine runs for.
      /// </summary>
      public global::Vallavan.Basis.Agent.ChannelAgent<Msg> @this;
      /// <summary>
      /// Activity kept in a field so that it survives suspension across awaits.
      /// </summary>
      public global::System.Diagnostics.Activity resource;
      /// <summary>
      /// Second Activity kept across awaits.
      /// </summary>
      public global::System.Diagnostics.Activity span;
      /// <summary>
      /// Awaiter for a Task, kept in a field so resumption can read its result.
      /// </summary>
      public global::System.Runtime.CompilerServices.TaskAwaiter awaiter;
      /// <summary>
      /// Awaiter for a ValueTask, kept in a field for the same reason.
      /// </summary>
      public global::System.Runtime.CompilerServices.ValueTaskAwaiter awaiter0;
      /// <summary>
      /// Forwards to the builder, as IAsyncStateMachine requires, so the boxed copy is linked to
      /// the Task.
      /// </summary>
      void global::System.Runtime.CompilerServices.IAsyncStateMachine.SetStateMachine(global::System.Runtime.CompilerServices.IAsyncStateMachine state)
      {
        this.Data.MethodBuilder.SetStateMachine(state);
      }
      /// <summary>
      /// Lets the resumable-code runtime read where to resume.
      /// </summary>
      int global::Microsoft.FSharp.Core.CompilerServices.IResumableStateMachine<global::Microsoft.FSharp.Control.TaskStateMachineData<global::Microsoft.FSharp.Core.Unit>>.ResumptionPoint
      {
        get { return this.ResumptionPoint; }
      }
      /// <summary>
      /// Lets the resumable-code runtime read and replace the builder state; the setter writes the
      /// whole struct field.
      /// </summary>
      global::Microsoft.FSharp.Control.TaskStateMachineData<global::Microsoft.FSharp.Core.Unit> global::Microsoft.FSharp.Core.CompilerServices.IResumableStateMachine<global::Microsoft.FSharp.Control.TaskStateMachineData<global::Microsoft.FSharp.Core.Unit>>.Data
      {
        get { return this.Data; }
        set { this.Data = value; }
      }
    }

    /// <summary>
    /// Extracts the reply from a system message, if it has one, as an IReply.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ReplyFromSystemMessage : global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Basis.Agent.SystemMessage, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Basis.Agent.IReply>>
    {
      [global::System.Diagnostics.DebuggerNonUserCode()]
      internal ReplyFromSystemMessage()
      {
      }
      /// <summary>
      /// Returns Some reply for Next and None for every other case.
      /// </summary>
      public override global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Basis.Agent.IReply> Invoke(global::Vallavan.Basis.Agent.SystemMessage msg)
      {
        // Only Next carries a Reply<unit>; other system messages such as the shutdown request have
        // none.
        if (msg.IsNext)
        {
          global::Vallavan.Basis.Agent.Reply<global::Microsoft.FSharp.Core.Unit> reply = msg.item;
          return new global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Basis.Agent.IReply>(reply);
        }
        // null is the runtime form of None.
        return null;
      }
      /// <summary>
      /// Single shared instance.
      /// </summary>
      internal static readonly global::AgentRuntime.ChannelAgentAsync.ReplyFromSystemMessage Instance = new global::AgentRuntime.ChannelAgentAsync.ReplyFromSystemMessage();
    }

    /// <summary>
    /// Extracts the optional reply from a user message's payload.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ReplyFromUserMessage<Msg> : global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Basis.Agent.UserMessage<Msg>, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Basis.Agent.IReply>> where Msg : global::Vallavan.Basis.Agent.IAgentMessage
    {
      [global::System.Diagnostics.DebuggerNonUserCode()]
      internal ReplyFromUserMessage()
      {
      }
      /// <summary>
      /// Reads MessageValue.Reply, the same member the cancel and error handlers use.
      /// </summary>
      public override global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Basis.Agent.IReply> Invoke(global::Vallavan.Basis.Agent.UserMessage<Msg> msg)
      {
        Msg message = msg.MessageValue;
        // Returns the payload's option as is; None stays None.
        return message.Reply;
      }
      /// <summary>
      /// Single shared instance per Msg type.
      /// </summary>
      internal static readonly global::AgentRuntime.ChannelAgentAsync.ReplyFromUserMessage<Msg> Instance = new global::AgentRuntime.ChannelAgentAsync.ReplyFromUserMessage<Msg>();
    }
  }
}
#pragma warning restore
