/*
 * Exercises the Vallavan.Basis agent types from C# through the F# core library: a dispatch agent
 * that publishes events, a channel agent driven by a test protocol, the suspend/resume token
 * source and a repeating handle. Run blocks on an F# async with a 10-second timeout, so a hung
 * agent fails the test instead of stalling it. Doubler counts the messages it handles and signals
 * when it starts a long wait, which lets the tests time cancellation and disposal against it.
 */
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Basis;
using Vallavan.Basis.Agent;

namespace Vallavan.Tests.Basis;

public class AgentTests
{
    static T Run<T>(FSharpAsync<T> computation) =>
        FSharpAsync.RunSynchronously(computation, FSharpOption<int>.Some(10_000), null);

    [Fact]
    public async Task Dispatch_agent_delivers_events_in_order_replies_and_stops()
    {
        var agent = new EventDispatcher.DispatchAgent<int>();
        var seen = new List<int>();
        agent.Publish.AddHandler(new FSharpHandler<int>((_, e) => seen.Add(e)));

        agent.Trigger(1);
        agent.Trigger(2);
        // Waiting for the reply to 3 means that 1 and 2, triggered earlier, were delivered before
        // the assertion.
        Run(agent.TriggerAndAsyncReply(3));
        Assert.Equal([1, 2, 3], seen);

        await agent.DisposeAsync();
        // A disposed agent rejects new events; the second DisposeAsync checks that disposing twice
        // does not throw.
        Assert.ThrowsAny<Exception>(() => agent.Trigger(4));
        await agent.DisposeAsync();
    }

    sealed class Ask(int value, Reply<int> reply) : IAgentMessage
    {
        public readonly int Value = value;
        public readonly Reply<int> ReplyTo = reply;
        /// <summary>
        /// Exposes the reply channel to the agent, which the tests expect to answer the caller when
        /// the message fails or is canceled.
        /// </summary>
        public FSharpOption<IReply> Reply => FSharpOption<IReply>.Some(ReplyTo);
    }

    /// <summary>Answers twice the value; a negative value fails, zero waits until canceled, 1000 or more waits that many ms first.</summary>
    sealed class Doubler : ChannelAgent<Ask>, IAgentProtocol<Ask>
    {
        public int Handled;
        public readonly TaskCompletionSource Waiting = new();

        /// <summary>
        /// Delay defers the body until the agent runs the async, so the ArgumentException surfaces
        /// inside the computation rather than from this call.
        /// </summary>
        FSharpAsync<Unit> IAgentProtocol<Ask>.OnMessageAsync(Ask msg) =>
            ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(FuncConvert.FromFunc<Unit, FSharpAsync<Unit>>(_ =>
            {
                Handled++;
                if (msg.Value < 0) throw new ArgumentException("negative");
                // Waiting is set before the 60-second sleep, so the test cancels only once this
                // message is being handled.
                if (msg.Value == 0) { Waiting.TrySetResult(); return FSharpAsync.Sleep(60_000); }
                // Thread.Sleep blocks the agent's loop, keeping any later message queued
                // meanwhile.
                if (msg.Value >= 1000) Thread.Sleep(msg.Value);
                msg.ReplyTo.Ok(msg.Value * 2);
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }));
    }

    static FSharpFunc<Reply<int>, Ask> AskFor(int value) => FuncConvert.FromFunc<Reply<int>, Ask>(reply => new Ask(value, reply));

    [Fact]
    public async Task A_failing_or_canceled_message_answers_its_caller_and_the_loop_goes_on()
    {
        var agent = new Doubler();
        Assert.Equal(42, Run(agent.PostAndAsyncReply(AskFor(21), (FSharpOption<CancellationToken>)null)));

        var failure = Assert.ThrowsAny<Exception>(() => Run(agent.PostAndAsyncReply(AskFor(-1), (FSharpOption<CancellationToken>)null)));
        Assert.Contains("negative", failure.ToString());

        using var cts = new CancellationTokenSource();
        var waiting = FSharpAsync.StartAsTask(agent.PostAndAsyncReply(AskFor(0), AgentCancellation.NewExplicit(cts.Token)), null, null);
        await agent.Waiting.Task;
        cts.Cancel();
        await Assert.ThrowsAnyAsync<OperationCanceledException>(() => waiting);

        Assert.Equal(FSharpOption<int>.Some(8), Run(agent.PostAndTryAsyncReply(AskFor(4), TimeSpan.FromSeconds(10))));
        // Counts 21, -1, 0 and 4: the loop went on after the failure and the cancellation.
        Assert.Equal(4, agent.Handled);

        await agent.DisposeAsync();
        Assert.ThrowsAny<Exception>(() => Run(agent.PostAndAsyncReply(AskFor(1), (FSharpOption<CancellationToken>)null)));
    }

    [Fact]
    public async Task Disposing_cancels_the_replies_of_messages_still_queued()
    {
        var agent = new Doubler();
        // StartImmediateAsTask posts both messages at once; 1000 keeps the loop busy for a second
        // while 5 waits in the queue.
        var busy = FSharpAsync.StartImmediateAsTask(agent.PostAndAsyncReply(AskFor(1000), (FSharpOption<CancellationToken>)null), null);
        var queued = FSharpAsync.StartImmediateAsTask(agent.PostAndAsyncReply(AskFor(5), (FSharpOption<CancellationToken>)null), null);
        while (agent.Handled == 0) await Task.Delay(10);
        await agent.DisposeAsync();
        // The running message still finishes, answering 1000 * 2, while the queued one is canceled
        // and never handled.
        Assert.Equal(2000, await busy);
        await Assert.ThrowsAnyAsync<OperationCanceledException>(() => queued);
        Assert.Equal(1, agent.Handled);
    }

    [Fact]
    public async Task A_checkpoint_waiting_while_suspended_goes_on_when_resumed()
    {
        // Each round uses a fresh source, so the resume path is tried 20 times.
        for (int i = 0; i < 20; i++)
        {
            var source = new SuspendResumeTokenSource();
            source.Suspend();
            while (!source.IsSuspended) await Task.Delay(1);
            // The checkpoint is started only after IsSuspended holds, so it has to wait for
            // Resume.
            var checkpoint = FSharpAsync.StartImmediateAsTask(source.Token, null);
            source.Resume();
            // Assert.Same passes only if the checkpoint finished before the 5-second delay.
            Assert.Same(checkpoint, await Task.WhenAny(checkpoint, Task.Delay(5_000)));
            source.Dispose();
        }
    }

    [Fact]
    public async Task A_checkpoint_waiting_while_suspended_goes_on_when_disposed()
    {
        var source = new SuspendResumeTokenSource();
        source.Suspend();
        while (!source.IsSuspended) await Task.Delay(1);
        var checkpoint = FSharpAsync.StartImmediateAsTask(source.Token, null);
        source.Dispose();
        Assert.Same(checkpoint, await Task.WhenAny(checkpoint, Task.Delay(5_000)));
    }

    [Fact]
    public void A_repeating_handle_can_be_disposed_again_once_its_loop_ended()
    {
        // A one-hour interval keeps the loop from repeating during the test; the second Dispose
        // must not throw.
        var handle = Typex_Async.StartRepeating(TimeSpan.FromHours(1), ExtraTopLevelOperators.DefaultAsyncBuilder.Zero(), null);
        handle.Dispose();
        handle.Dispose();
    }
}
