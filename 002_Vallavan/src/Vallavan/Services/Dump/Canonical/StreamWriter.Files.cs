using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using Microsoft.FSharp.Core;

namespace Vallavan.Services.Dump.Canonical;

public static partial class StreamWriter
{
  /// <summary>
  /// Opens a stream whose file is written on Close: the header line, then the records in canonical
  /// order, each line ending in '\n', UTF-8 without a byte order mark.
  /// </summary>
  public static DumpStream create(string filePath, string streamName, int schema, string[] sortKeyFieldNames, RecordContracts.OrderingSemantics ordering) =>
    new(streamName, sortKeyFieldNames, schema, ordering, filePath, [], false, null);

  /// <summary>
  /// Writes every (record, sort key) row as one stream file and returns its SHA-256.
  /// </summary>
  public static string writeAll<TRecord>(string filePath, string streamName, int schema, string[] sortKeyFieldNames, RecordContracts.OrderingSemantics ordering, IEnumerable<Tuple<TRecord, string[]>> rows)
  {
    using var stream = create(filePath, streamName, schema, sortKeyFieldNames, ordering);
    foreach (var row in rows)
      stream.Append(row.Item2, row.Item1);
    stream.Close();
    return stream.ContentChecksum;
  }

  public sealed partial class DumpStream
  {
    public int Count => this.buffer.Count;

    /// <summary>
    /// Sorts and writes the buffered records once; later calls do nothing. Set streams sort by key,
    /// then by text; sequence streams sort by key only and keep the append order of equal keys.
    /// </summary>
    public void Close()
    {
      if (this.closed)
        return;
      IEnumerable<BufferedRecord> ordered = this.ordering == RecordContracts.OrderingSemantics.Set
        ? this.buffer.OrderBy(r => r)
        : this.buffer.OrderBy(r => r, Comparer<BufferedRecord>.Create(SortKeyComparer.Invoke));
      var text = new StringBuilder();
      var header = new RecordContracts.StreamHeader(this.streamName, this.schema, this.sortKeyFieldNames, this.ordering);
      text.Append(JsonSerializer.Serialize(header, RecordContracts.recordJsonOptions)).Append('\n');
      foreach (var record in ordered)
        text.Append(record.Json).Append('\n');
      var bytes = new UTF8Encoding(false).GetBytes(text.ToString());
      var dir = Path.GetDirectoryName(this.filePath);
      if (!string.IsNullOrEmpty(dir))
        Directory.CreateDirectory(dir);
      File.WriteAllBytes(this.filePath, bytes);
      this.contentChecksum = FSharpOption<string>.Some(Convert.ToHexStringLower(SHA256.HashData(bytes)));
      this.closed = true;
    }

    public void Dispose() => Close();
  }
}
