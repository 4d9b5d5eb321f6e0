using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Vallavan.Services.Dump.Canonical;

public static partial class StreamWriter
{
    /// <summary>
    /// Writes one symbol index stream under the dump root as "&lt;name&gt;.ndjson" (the name's '/'
    /// become folders) and returns its record count and SHA-256.
    /// </summary>
    internal static (int, string) writeSymbolIndexStream<TRecord>(string dumpRoot, string streamName, string[] sortKeyFieldNames, RecordContracts.OrderingSemantics ordering, IEnumerable<Tuple<TRecord, string[]>> rows)
    {
        var all = rows.ToArray();
        string path = Path.Combine(dumpRoot, streamName.Replace('/', Path.DirectorySeparatorChar) + ".ndjson");
        return (all.Length, writeAll(path, streamName, Producer.SymbolIndexSchema, sortKeyFieldNames, ordering, all));
    }
}
