using System;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using PackageCacheAsync;

namespace Vallavan.Workspace;

/// <summary>
/// What an event collector listens to and how it folds the events: the event agent, the initial
/// accumulator, the fold step (which may itself be asynchronous), how a snapshot is taken from the
/// accumulator, and the log.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class EventCollectorOptions<TEvent, TAcc, TSnapshot>
{
    public EventCollectorOptions(IEventAgent<TEvent> source, TAcc initial, FSharpFunc<TEvent, FSharpFunc<TAcc, Synchronicity<TAcc>>> accumulate, FSharpFunc<TAcc, TSnapshot> snapshot, Serilog.ILogger logger)
    {
        Source = source;
        Initial = initial;
        Accumulate = accumulate;
        Snapshot = snapshot;
        Logger = logger;
    }

    public IEventAgent<TEvent> Source { get; }

    public TAcc Initial { get; }

    public FSharpFunc<TEvent, FSharpFunc<TAcc, Synchronicity<TAcc>>> Accumulate { get; }

    public FSharpFunc<TAcc, TSnapshot> Snapshot { get; }

    public Serilog.ILogger Logger { get; }
}

/// <summary>The collector's mailbox messages: a snapshot request, subscribe, unsubscribe, or one event.</summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
public abstract class EventCollectorMessage<TEvent, TSnapshot>
{
    internal readonly int _tag;

    internal EventCollectorMessage(int tag)
    {
        _tag = tag;
    }

    public int Tag => _tag;

    public static EventCollectorMessage<TEvent, TSnapshot> NewGetCollection(FSharpAsyncReplyChannel<TSnapshot> item) => new GetCollection(item);

    public static EventCollectorMessage<TEvent, TSnapshot> NewSubscribe(FSharpAsyncReplyChannel<Unit> item) => new Subscribe(item);

    public static EventCollectorMessage<TEvent, TSnapshot> NewUnsubscribe(FSharpAsyncReplyChannel<Unit> item) => new Unsubscribe(item);

    public static EventCollectorMessage<TEvent, TSnapshot> NewOnEvent(TEvent item) => new OnEvent(item);

    public sealed class GetCollection : EventCollectorMessage<TEvent, TSnapshot>
    {
        internal readonly FSharpAsyncReplyChannel<TSnapshot> item;

        internal GetCollection(FSharpAsyncReplyChannel<TSnapshot> item) : base(0)
        {
            this.item = item;
        }
    }

    public sealed class Subscribe : EventCollectorMessage<TEvent, TSnapshot>
    {
        internal readonly FSharpAsyncReplyChannel<Unit> item;

        internal Subscribe(FSharpAsyncReplyChannel<Unit> item) : base(1)
        {
            this.item = item;
        }
    }

    public sealed class Unsubscribe : EventCollectorMessage<TEvent, TSnapshot>
    {
        internal readonly FSharpAsyncReplyChannel<Unit> item;

        internal Unsubscribe(FSharpAsyncReplyChannel<Unit> item) : base(2)
        {
            this.item = item;
        }
    }

    public sealed class OnEvent : EventCollectorMessage<TEvent, TSnapshot>
    {
        internal readonly TEvent item;

        internal OnEvent(TEvent item) : base(3)
        {
            this.item = item;
        }
    }
}

/// <summary>
/// Folds the events of an event agent into an accumulator, one at a time in a mailbox. Value
/// gives a snapshot of what was folded so far; after disposal it gives the last one, taken when
/// the collector unsubscribed.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.ObjectType)]
public sealed class EventCollector<TEvent, TAcc, TSnapshot> : IEventAccumulator<TSnapshot>
{
    internal readonly EventCollectorOptions<TEvent, TAcc, TSnapshot> options;
    internal readonly FSharpMailboxProcessor<EventCollectorMessage<TEvent, TSnapshot>> inbox;
    internal TSnapshot finalValue;
    internal int disposed;

    public EventCollector(EventCollectorOptions<TEvent, TAcc, TSnapshot> options)
    {
        this.options = options;
        inbox = new FSharpMailboxProcessor<EventCollectorMessage<TEvent, TSnapshot>>(
            new EventCollectorClosures.MailboxStarter<TEvent, TAcc, TSnapshot> { @this = this, options = options }, null);
    }

    /// <summary>A collector made and subscribed to its source.</summary>
    public static FSharpAsync<IEventAccumulator<TSnapshot>> StartNew(EventCollectorOptions<TEvent, TAcc, TSnapshot> options) =>
        ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new EventCollectorClosures.StartAccumulatorAsync<TEvent, TAcc, TSnapshot>(options));

    /// <summary>Starts the mailbox and subscribes it to the source; completes once subscribed.</summary>
    public FSharpAsync<Unit> StartAsync() =>
        ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(FuncConvert.FromFunc<Unit, FSharpAsync<Unit>>(_ =>
            FSharpAsync.AwaitTask(new EventCollectorClosures.CollectorStartTask<TEvent, TAcc, TSnapshot>(this).Invoke(null))));

    FSharpAsync<TSnapshot> IEventAccumulator<TSnapshot>.Value =>
        Volatile.Read(ref disposed) != 0
            ? ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new EventCollectorClosures.SnapshotGetter<TEvent, TAcc, TSnapshot>(this))
            : inbox.PostAndAsyncReply(EventCollectorClosures.GetCollectionMessageFactory<TEvent, TSnapshot>.Instance, null);

    /// <summary>Unsubscribes (which takes the final snapshot), then stops the mailbox. A second call does nothing.</summary>
    public async ValueTask DisposeAsync()
    {
        if (Interlocked.Exchange(ref disposed, 1) != 0)
        {
            return;
        }
        await FSharpAsync.StartAsTask(inbox.PostAndAsyncReply(EventCollectorClosures.UnsubscribeMessageFactory<TEvent, TSnapshot>.Instance, null), null, null);
        ((IDisposable)inbox).Dispose();
    }
}
