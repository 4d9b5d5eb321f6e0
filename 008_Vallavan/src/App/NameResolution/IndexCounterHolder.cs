/*
 * Creates a shared integer counter from the index meter and keeps it next to a mutable integer
 * field.
 */
using System.Diagnostics.Metrics;
using Vallavan.Basis;

namespace App.NameResolution;

static class IndexCounterHolder
{
    internal static readonly Counter<int> IndexFooCounter = PrismMetrics.Index.Meter.CreateCounter<int>("index.foo", "foo", null);
    internal static         int           Hits;
}
