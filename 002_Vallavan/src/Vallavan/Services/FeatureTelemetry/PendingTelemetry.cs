using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;

namespace Vallavan.Services.FeatureTelemetry;

public sealed partial class PendingTelemetry
{
    /// <summary>Ids of queued events recorded while telemetry was not allowed.</summary>
    internal HashSet<Ulid> unconsented = new();

    public PendingTelemetry(int capacity, int batchSize)
    {
        this.capacity = capacity;
        this.batchSize = batchSize;
        this.events = new List<TelemetryEvent>();
    }

    /// <summary>
    /// Queues the event; beyond the capacity the oldest event goes. An event queued without consent
    /// is kept apart so that DropUnconsented can take it out again.
    /// </summary>
    public void Add(TelemetryEvent ev, bool consented)
    {
        events.Add(ev);
        if (!consented) unconsented.Add(ev.evk);
        while (events.Count > capacity)
        {
            unconsented.Remove(events[0].evk);
            events.RemoveAt(0);
        }
    }

    public void DropUnconsented()
    {
        if (unconsented.Count == 0) return;
        events.RemoveAll(e => unconsented.Contains(e.evk));
        unconsented.Clear();
    }

    /// <summary>The unsent events (pings excluded) in batches of at most batchSize, oldest first.</summary>
    public IEnumerable<ImmutableArray<TelemetryEvent>> Batches() =>
        Unsent().Chunk(batchSize).Select(ImmutableArray.Create).ToArray();
}
