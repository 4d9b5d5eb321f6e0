using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Channels;
using System.Threading.Tasks;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

namespace Vallavan.Basis.Agent;

/// <summary>
/// An agent that handles its messages one at a time on a loop fed by two channels: user messages
/// (posted by callers, handled by the protocol's OnMessageAsync) and system messages (Next, a
/// barrier, and Shutdown). The loop (AgentRuntime.ChannelAgentAsync) starts when the agent is
/// made; the protocol is the agent itself, so a derived agent re-implements IAgentProtocol for the
/// callbacks it needs and keeps the defaults here for the rest.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.ObjectType)]
public abstract class ChannelAgent<Msg> : ChannelAgentBase<Msg>, IAgentProtocol<Msg>, IAsyncDisposable where Msg : IAgentMessage
{
    internal static Trace<ChannelAgent<Msg>> trace = new Trace<ChannelAgent<Msg>>("ChannelAgent");

    internal static int instanceCount;

    internal readonly string descriptor;

    internal readonly Serilog.ILogger logger;

    internal readonly IAgentProtocol<Msg> protocol;

    internal readonly Channel<UserMessage<Msg>> userChannel =
        System.Threading.Channels.Channel.CreateUnbounded<UserMessage<Msg>>(new UnboundedChannelOptions { SingleReader = true });

    internal readonly Channel<SystemMessage> systemChannel =
        System.Threading.Channels.Channel.CreateUnbounded<SystemMessage>(new UnboundedChannelOptions { SingleReader = true });

    /// <summary>Completed by the last step of the shutdown sequence.</summary>
    internal readonly TaskCompletionSource shutdownCompletion = new TaskCompletionSource(TaskCreationOptions.RunContinuationsAsynchronously);

    /// <summary>Timestamp of when handling of the current message began; None between messages.</summary>
    internal FSharpOption<long> lastStart;

    internal int disposed;

    protected ChannelAgent() : this(null, null)
    {
    }

    /// <summary>
    /// A null logger means the global Serilog logger; a null descriptor means the type's name with
    /// a running number.
    /// </summary>
    protected ChannelAgent(Serilog.ILogger logger, string descriptor)
    {
        this.logger = logger;
        this.descriptor = descriptor ?? $"{GetType().Name}#{Interlocked.Increment(ref instanceCount)}";
        this.protocol = this;
        var messages = mergeMessages(systemChannel.Reader, userChannel.Reader);
        FSharpAsync.Start(new AgentRuntime.ChannelAgentAsync.RunAgentAsync<Msg>(this, this.descriptor, messages).Invoke(null), null);
    }

    public Serilog.ILogger Logger => logger ?? Serilog.Log.Logger;

    internal bool post<T>(Channel<T> channel, T msg) => channel.Writer.TryWrite(msg);

    /// <summary>Queues the message and returns at once; a post after disposal throws.</summary>
    public void Post(Msg msg, [OptionalArgument] FSharpOption<CancellationToken> cancellationToken)
    {
        if (!post(userChannel, new UserMessage<Msg>(msg, cancellationToken, Typex_OTel.GetContextOption(System.Diagnostics.Activity.Current))))
        {
            throw new Exception("Post failed");
        }
    }

    public FSharpAsync<T> PostAndAsyncReply<T>(FSharpFunc<Reply<T>, Msg> create, [OptionalArgument] FSharpOption<CancellationToken> cancellationToken) =>
        ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new AgentRuntime.ChannelAgentAsync.PostAndReplyAsync<Msg, T>(this, create, cancellationToken));

    /// <summary>None when no reply came within the timeout.</summary>
    public FSharpAsync<FSharpOption<T>> PostAndTryAsyncReply<T>(FSharpFunc<Reply<T>, Msg> create, TimeSpan timeout) =>
        ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new AgentRuntime.ChannelAgentAsync.PostAndTryAsyncReply<Msg, T>(this, create, timeout));

    /// <summary>Blocks the calling thread until the reply comes.</summary>
    public T PostAndReply<T>(FSharpFunc<Reply<T>, Msg> create) =>
        FSharpAsync.RunSynchronously(PostAndAsyncReply(create, (FSharpOption<CancellationToken>)null), null, null);

    /// <summary>Completes once the loop has handled every system message posted before it.</summary>
    public FSharpAsync<Unit> NextAsync() =>
        ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new AgentRuntime.ChannelAgentAsync.PostSystemNext<Msg>(this));

    /// <summary>
    /// Shuts the loop down (messages still queued are not handled: their replies are canceled),
    /// then lets the protocol release what it holds. A second call does nothing.
    /// </summary>
    public ValueTask DisposeAsync()
    {
        if (Interlocked.Exchange(ref disposed, 1) != 0)
        {
            return ValueTask.CompletedTask;
        }
        return new ValueTask(new AgentRuntime.ChannelAgentAsync.StartAgentTask<Msg>(this).Invoke(null));
    }

    /// <summary>
    /// Closes both channels and cancels the reply of every message left in them, so that no caller
    /// waits on a message the loop will never read.
    /// </summary>
    internal void dropPendingMessages()
    {
        systemChannel.Writer.TryComplete();
        userChannel.Writer.TryComplete();
        while (systemChannel.Reader.TryRead(out var systemMsg))
        {
            AgentRuntime.ChannelAgentAsync.ReplyFromSystemMessage.Instance.Invoke(systemMsg)?.Value.Cancel();
        }
        while (userChannel.Reader.TryRead(out var userMsg))
        {
            AgentRuntime.ChannelAgentAsync.ReplyFromUserMessage<Msg>.Instance.Invoke(userMsg)?.Value.Cancel();
        }
    }

    /// <summary>
    /// The loop's input: both channels as one sequence. A waiting system message goes before the
    /// waiting user messages, so Shutdown does not wait for the user queue to drain. The sequence
    /// ends when both channels are completed and empty.
    /// </summary>
    internal static async IAsyncEnumerable<FSharpChoice<SystemMessage, UserMessage<Msg>>> mergeMessages(
        ChannelReader<SystemMessage> system, ChannelReader<UserMessage<Msg>> user,
        [EnumeratorCancellation] CancellationToken cancellationToken = default)
    {
        bool systemOpen = true, userOpen = true;
        // A wait that has not completed is kept for the next round rather than started again.
        Task<bool> systemWait = null, userWait = null;
        while (systemOpen || userOpen)
        {
            if (system.TryRead(out var systemMsg))
            {
                yield return FSharpChoice<SystemMessage, UserMessage<Msg>>.NewChoice1Of2(systemMsg);
                continue;
            }
            if (user.TryRead(out var userMsg))
            {
                yield return FSharpChoice<SystemMessage, UserMessage<Msg>>.NewChoice2Of2(userMsg);
                continue;
            }
            if (systemOpen && systemWait is null) systemWait = system.WaitToReadAsync(cancellationToken).AsTask();
            if (userOpen && userWait is null) userWait = user.WaitToReadAsync(cancellationToken).AsTask();
            Task wait = systemWait is null ? userWait : userWait is null ? systemWait : Task.WhenAny(systemWait, userWait);
            await wait.ConfigureAwait(false);
            if (systemWait is { IsCompleted: true })
            {
                systemOpen = await systemWait.ConfigureAwait(false);
                systemWait = null;
            }
            if (userWait is { IsCompleted: true })
            {
                userOpen = await userWait.ConfigureAwait(false);
                userWait = null;
            }
        }
    }

    FSharpAsync<Unit> IAgentProtocol<Msg>.OnStartupAsync() => ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();

    /// <summary>An agent that does not handle its messages fails each one (its reply gets the error).</summary>
    FSharpAsync<Unit> IAgentProtocol<Msg>.OnMessageAsync(Msg msg) =>
        ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(FuncConvert.FromFunc<Unit, FSharpAsync<Unit>>(_ =>
            throw new NotSupportedException($"{descriptor} does not handle {msg}")));

    FSharpAsync<ErrorDirective> IAgentProtocol<Msg>.OnErrorAsync(Msg msg, Exception error) =>
        ExtraTopLevelOperators.DefaultAsyncBuilder.Return(ErrorDirective.Continue);

    FSharpAsync<Unit> IAgentProtocol<Msg>.OnShutdownAsync() => ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();

    ValueTask IAgentProtocol<Msg>.OnDisposeAsync() => ValueTask.CompletedTask;
}

/// <summary>
/// Holds the cancelable overload of PostAndAsyncReply. Declared one level below ChannelAgent so
/// that a call passing a bare null (or default) for the token picks ChannelAgent's overload, as
/// the compiled callers mean it, instead of being ambiguous between the two.
/// </summary>
[Serializable]
public abstract class ChannelAgentBase<Msg> where Msg : IAgentMessage
{
    /// <summary>The token that travels with the message is chosen by cancellation when the async runs.</summary>
    public FSharpAsync<T> PostAndAsyncReply<T>(FSharpFunc<Reply<T>, Msg> create, AgentCancellation cancellation) =>
        ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new AgentRuntime.ChannelAgentAsync.PostAndAsyncReplyCancellable<Msg, T>((ChannelAgent<Msg>)this, create, cancellation));
}
