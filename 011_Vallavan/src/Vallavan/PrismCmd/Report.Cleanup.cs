using System;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

namespace Vallavan.PrismCmd
{
    public static partial class Report
    {
        internal sealed partial class IndexedSymbolsContinuation
        {
            /// <summary>The compensation after the report: releases the loaded symbol index.</summary>
            public override FSharpAsync<Unit> Invoke(Unit unitVar) =>
                FSharpAsync.AwaitTask(((IAsyncDisposable)symbolsTemp).DisposeAsync().AsTask());
        }

        internal sealed partial class GraphServiceHolder
        {
            /// <summary>The compensation after the graph report: stops and releases the graph service.</summary>
            public override FSharpAsync<Unit> Invoke(Unit unitVar) =>
                FSharpAsync.AwaitTask(graphService.DisposeAsync().AsTask());
        }
    }
}
