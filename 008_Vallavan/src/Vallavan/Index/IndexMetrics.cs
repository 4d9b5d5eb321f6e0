/*
 * Exposes the counter held in IndexCounterHolder under the Vallavan.Index namespace.
 */
using System.Diagnostics.Metrics;
using Microsoft.FSharp.Core;
using App.NameResolution;

namespace Vallavan.Index;

[RequireQualifiedAccess]
public static class IndexMetrics
{
    public static Counter<int> FooCounter => IndexCounterHolder.IndexFooCounter;
}
