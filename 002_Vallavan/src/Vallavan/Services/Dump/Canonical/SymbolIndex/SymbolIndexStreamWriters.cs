using System;
using System.Collections.Generic;

namespace Vallavan.Services.Dump.Canonical.SymbolIndex;

// The per-module writeStream helpers: each writes its rows as a set stream (or with the ordering
// given) under the context's dump root.
public static partial class TranslationStreams
{
    internal static (int, string) writeStream<TRecord>(Producer.WorkspaceContext ctx, string streamName, string[] sortKeyFieldNames, IEnumerable<Tuple<TRecord, string[]>> rows) =>
        StreamWriter.writeSymbolIndexStream(ctx.dumpRoot, streamName, sortKeyFieldNames, RecordContracts.OrderingSemantics.Set, rows);
}

public static partial class ErrorStreams
{
    internal static (int, string) writeStream<TRecord>(Producer.WorkspaceContext ctx, string streamName, string[] sortKeyFieldNames, IEnumerable<Tuple<TRecord, string[]>> rows) =>
        StreamWriter.writeSymbolIndexStream(ctx.dumpRoot, streamName, sortKeyFieldNames, RecordContracts.OrderingSemantics.Set, rows);
}

public static partial class DiscoveryStreams
{
    internal static (int, string) writeStream<TRecord>(Producer.WorkspaceContext ctx, string streamName, string[] sortKeyFieldNames, RecordContracts.OrderingSemantics ordering, IEnumerable<Tuple<TRecord, string[]>> rows) =>
        StreamWriter.writeSymbolIndexStream(ctx.dumpRoot, streamName, sortKeyFieldNames, ordering, rows);
}

public static partial class ObjectStreams
{
    internal static (int, string) writeStream<TRecord>(Producer.WorkspaceContext ctx, string streamName, string[] sortKeyFieldNames, IEnumerable<Tuple<TRecord, string[]>> rows) =>
        StreamWriter.writeSymbolIndexStream(ctx.dumpRoot, streamName, sortKeyFieldNames, RecordContracts.OrderingSemantics.Set, rows);
}
