/*
 * Checks CleanupQueue and Dispose.AdHoc: steps of every kind (sync action, IDisposable, F# async,
 * IAsyncDisposable) run once, in the order they were added. A failing step does not stop the rest
 * and is reported with its tag, unless the queue was built not to throw, and a queue refuses new
 * steps after it has run. Recorder logs its name from either dispose method, so the log shows both
 * order and count.
 */
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Basis.Cleanup;

namespace Vallavan.Tests.Basis;

public class CleanupQueueTests
{
    sealed class Recorder(List<string> log, string name) : IDisposable, IAsyncDisposable
    {
        public void Dispose() => log.Add(name);
        public ValueTask DisposeAsync() { log.Add(name); return ValueTask.CompletedTask; }
    }

    /// <summary>
    /// A sync step that only logs its name.
    /// </summary>
    static DisposeAction Step(List<string> log, string name) =>
        DisposeAction.NewSync(FuncConvert.FromAction(() => log.Add(name)));

    [Fact]
    public async Task Steps_run_once_in_the_order_they_were_added()
    {
        var log = new List<string>();
        var queue = new CleanupQueue<string>(null, null, null, null);
        queue.Add(new TaggedDisposeAction<string>("a", Step(log, "sync"), null));
        // Steps added through this view carry the tag "b".
        var tagged = queue.WithTag("b");
        tagged.Add(DisposeAction.NewDisposable(new Recorder(log, "disposable")));
        tagged.Add(DisposeAction.NewAsync(ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(FuncConvert.FromFunc<Unit, FSharpAsync<Unit>>(_ =>
        {
            log.Add("async");
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }))));
        tagged.Add(DisposeAction.NewAsyncDisposable(new Recorder(log, "async disposable")));

        // The second DisposeAsync must not rerun anything; the log below holds each name exactly
        // once.
        await ((IAsyncDisposable)queue).DisposeAsync();
        await ((IAsyncDisposable)queue).DisposeAsync();

        Assert.Equal(["sync", "disposable", "async", "async disposable"], log);
        // Once disposed, the queue no longer reports itself as in use, and Add throws
        // ObjectDisposedException.
        Assert.False(queue.Usage.IsUsing);
        Assert.Throws<ObjectDisposedException>(() => queue.Add(new TaggedDisposeAction<string>("c", Step(log, "late"), null)));
    }

    [Fact]
    public void A_failing_step_does_not_stop_the_others_and_is_raised_with_its_tag()
    {
        var log = new List<string>();
        var queue = new CleanupQueue<string>(null, null, null, null);
        queue.Add(new TaggedDisposeAction<string>("broken", DisposeAction.NewSync(FuncConvert.FromAction(() => throw new InvalidOperationException("boom"))), null));
        queue.Add(new TaggedDisposeAction<string>("next", Step(log, "next"), null));

        // The failure surfaces only after every step has run, as an AggregateException holding one
        // inner exception per failing step.
        var error = Assert.Throws<AggregateException>(() => ((IDisposable)queue).Dispose());

        Assert.Equal(["next"], log);
        var inner = Assert.Single(error.InnerExceptions);
        // The message quotes the tag of the failing step, and the original exception is kept as
        // InnerException.
        Assert.Contains("'broken'", inner.Message);
        Assert.IsType<InvalidOperationException>(inner.InnerException);

        var quiet = new CleanupQueue<string>(null, null, null, FSharpOption<bool>.Some(false));
        // With Some(false) as the last argument, the same failure must not throw from Dispose; the
        // test passes only if it stays quiet.
        quiet.Add(new TaggedDisposeAction<string>("broken", DisposeAction.NewSync(FuncConvert.FromAction(() => throw new InvalidOperationException())), null));
        ((IDisposable)quiet).Dispose();
    }

    [Fact]
    public async Task Ad_hoc_cleanup_runs_its_steps_in_order_once()
    {
        var log = new List<string>();
        var cleanup = Dispose.AdHoc(null)
            .AddSync(FuncConvert.FromAction(() => log.Add("first")))
            .AddDisposable(new Recorder(log, "second"))
            .AddAsyncDisposable(new Recorder(log, "third"));
        // Running it a second time adds nothing to the log, and adding a step afterwards throws
        // ObjectDisposedException.
        await cleanup.ExecuteAsync(null);
        await cleanup.ExecuteAsync(null);
        Assert.Equal(["first", "second", "third"], log);
        Assert.Throws<ObjectDisposedException>(() => cleanup.AddSync(FuncConvert.FromAction(() => log.Add("late"))));
    }
}
