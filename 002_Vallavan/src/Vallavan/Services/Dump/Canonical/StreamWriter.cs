/*
 * Buffers dump records in memory, each kept as a sort-key array plus its serialized JSON text. A
 * DumpStream takes records through Append or AppendRaw, and both throw once the stream is marked
 * closed. Its ContentChecksum is readable only after a checksum value has been set. BufferedRecord
 * gives records structural equality, hashing and ordering over both the key and the JSON.
 * SortKeyComparer orders records by their keys alone, using ordinal lexicographic comparison.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Microsoft.FSharp.Core;

namespace Vallavan.Services.Dump.Canonical;

/// <summary>
/// Per-stream buffered record accumulation and deterministic sorting.
///
/// Callers call Append(sortKey, record) or AppendRaw(sortKey, json) on a
/// DumpStream; each record is kept as its sort key plus serialized JSON.
/// </summary>
[CompilationMapping(SourceConstructFlags.Module)]
public static partial class StreamWriter
{
  /// <summary>
  /// Two records that share a sort key still compare and test unequal when their JSON differs, so
  /// ordering buffered records with CompareTo gives one fixed order even for duplicate keys.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.RecordType | SourceConstructFlags.NonPublicRepresentation)]
  internal sealed class BufferedRecord : IEquatable<BufferedRecord>, IComparable<BufferedRecord>, IStructuralEquatable, IStructuralComparable, IComparable
  {
    [System.Diagnostics.CodeAnalysis.DynamicDependency(
      System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields
      | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields
      | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties
      | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties,
      typeof(BufferedRecord))]
    internal BufferedRecord(string[] sortKey, string json)
    {
      // The caller's array reference is stored as is, so changing that array after the record is
      // built changes this record's key.
      this.SortKeyParts = sortKey;
      this.JsonText = json;
    }

    internal readonly string[] SortKeyParts;
    internal readonly string JsonText;

    internal string[] SortKey => this.SortKeyParts;
    internal string Json => this.JsonText;

    public override string ToString() =>
      ExtraTopLevelOperators.PrintFormatToString(
        new PrintfFormat<
          FSharpFunc<BufferedRecord, string>, Unit, string, string, BufferedRecord>(
          "%+A")).Invoke(this);
    /// <summary>
    /// Ordering checks the sort keys first, using F# generic structural comparison. It falls back
    /// to ordinal JSON comparison only on a key tie. A non-null record sorts after null, and two
    /// nulls compare equal.
    /// </summary>
    public int CompareTo(BufferedRecord obj)
    {
      if (this is not null)
      {
        if (obj is not null)
        {
          int c = LanguagePrimitives.HashCompare
            .GenericComparisonWithComparerIntrinsic<string[]>(
              LanguagePrimitives.GenericComparer, this.SortKey, obj.SortKey);

          // For example, two records keyed ["m","1"] give c = 0, so JSON text {"a":1} sorts before
          // {"b":1} by ordinal character codes.
          return c < 0 ? c : (c > 0 ? c : string.CompareOrdinal(this.Json, obj.Json));
        }
        return 1;
      }
      return obj is null ? 0 : -1;
    }
    public int CompareTo(object obj) => CompareTo((BufferedRecord)obj);
    /// <summary>
    /// Works like CompareTo(BufferedRecord) but compares the keys with the supplied comparer. An
    /// obj of another type makes the cast throw InvalidCastException.
    /// </summary>
    public int CompareTo(object obj, IComparer comp)
    {
      var o = (BufferedRecord)obj;
      if (this is not null)
      {
        if ((BufferedRecord)obj is not null)
        {
          int c = LanguagePrimitives.HashCompare
            .GenericComparisonWithComparerIntrinsic<string[]>(comp, this.SortKey, o.SortKey);

          return c < 0 ? c : (c > 0 ? c : string.CompareOrdinal(this.Json, o.Json));
        }
        return 1;
      }
      return (BufferedRecord)obj is null ? 0 : -1;
    }
    public int GetHashCode(IEqualityComparer comp)
    {
      if (this is not null)
      {
        int hashCode1 = 0;
        // Hashes the JSON first (null JSON counts as 0), then folds the key hash in using
        // shift-and-add mixing. This keeps hashing consistent with Equals, which also uses both
        // fields.
        int hashCode2 = -1640531527 + (this.Json is null ? 0 : ((object)this.Json).GetHashCode() + ((hashCode1 << 6) + (hashCode1 >> 2)));
        hashCode1 = -1640531527
          + (LanguagePrimitives.HashCompare
              .GenericHashWithComparerIntrinsic<string[]>(
                comp, this.SortKey) + ((hashCode2 << 6) + (hashCode2 >> 2)));

        return hashCode1;
      }
      return 0;
    }
    /// <summary>
    /// The default hash passes the F# generic equality comparer, so the key array hashes by its
    /// elements rather than by reference.
    /// </summary>
    public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    internal bool Equals(BufferedRecord obj, IEqualityComparer comp)
    {
      if (this is not null)
      {
        if (obj is not null)
        {
          // The keys must match element by element before the JSON is compared, and JSON is
          // compared with ordinal string equality.
          if (LanguagePrimitives.HashCompare
            .GenericEqualityWithComparerIntrinsic<string[]>(
              comp, this.SortKey, obj.SortKey))
          {
            return string.Equals(this.Json, obj.Json);
          }
          return false;
        }
        return false;
      }
      return !(obj is not null);
    }
    public bool Equals(object obj, IEqualityComparer comp)
    {
      var y = this;
      return (obj as BufferedRecord) is { } x && y.Equals(x, comp);
    }
    public bool Equals(BufferedRecord obj)
    {
      if (this is not null)
      {
        if (obj is not null)
        {
          if (LanguagePrimitives.HashCompare
            .GenericEqualityERIntrinsic<string[]>(this.SortKey, obj.SortKey))
          {
            return string.Equals(this.Json, obj.Json);
          }
          return false;
        }
        return false;
      }
      return !(obj is not null);
    }
    public sealed override bool Equals(object obj) =>
      (obj as BufferedRecord) is { } x && Equals(x);
  }

  [Serializable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed partial class DumpStream : IDisposable
  {
    /// <summary>
    /// The buffer list is handed in by the creator, and this stream adds to it directly.
    /// </summary>
    internal DumpStream(
      string streamName,
      string[] sortKeyFieldNames,
      int schema,
      RecordContracts.OrderingSemantics ordering,
      string filePath,
      List<BufferedRecord> buffer,
      bool closed,
      FSharpOption<string> contentChecksum)
    {
      this.streamName = streamName;
      this.sortKeyFieldNames = sortKeyFieldNames;
      this.schema = schema;
      this.ordering = ordering;
      this.filePath = filePath;
      this.buffer = buffer;
      this.closed = closed;
      this.contentChecksum = contentChecksum;
    }

    internal readonly string streamName;
    internal readonly string[] sortKeyFieldNames;
    internal readonly int schema;
    internal readonly RecordContracts.OrderingSemantics ordering;
    internal readonly string filePath;
    internal readonly List<BufferedRecord> buffer;
    /// <summary>
    /// Only closed and contentChecksum can change after construction; the other fields are
    /// readonly.
    /// </summary>
    internal bool closed;
    internal FSharpOption<string> contentChecksum;

    public void Append<TRecord>(string[] sortKey, TRecord record)
    {
      if (this.closed)
      {
        var msg = string.Concat("DumpStream ", this.streamName, " already closed");
        throw new InvalidOperationException(msg);
      }

      // The record is serialized at append time with the shared record options. Changes made to
      // the object afterwards never reach the buffered text.
      var json = System.Text.Json.JsonSerializer.Serialize(
        record, RecordContracts.recordJsonOptions);

      this.buffer.Add(new BufferedRecord(sortKey, json));
    }

    public void AppendRaw(string[] sortKey, string jsonRecord)
    {
      if (this.closed)
      {
        var msg = string.Concat("DumpStream ", this.streamName, " already closed");
        throw new InvalidOperationException(msg);
      }

      // The JSON is stored without parsing or validation, so malformed text is buffered the same
      // as valid text.
      this.buffer.Add(new BufferedRecord(sortKey, jsonRecord));
    }

    /// <summary>
    /// Returns the checksum once one is present. While contentChecksum is None, the getter throws
    /// instead of returning null.
    /// </summary>
    public string ContentChecksum => this.contentChecksum is { } c ? c.Value :
      throw new InvalidOperationException(
        string.Concat("DumpStream ", this.streamName, " not yet closed"));
  }

  /// <summary>
  /// Lexicographic ordinal comparer over sort-key arrays: the first differing
  /// element decides; otherwise the shorter key sorts first.
  /// </summary>
  [Serializable]
  internal static class SortKeyComparer
  {
    /// <summary>
    /// Compares keys only and ignores the JSON. For example, ["a","b"] against ["a"] ties on "a",
    /// the loop stops at the shorter length, and the longer key sorts after, giving 1.
    /// </summary>
    internal static int Invoke(BufferedRecord a, BufferedRecord b)
    {
      var ka = a.SortKey;
      var kb = b.SortKey;
      int i = 0;
      int cmp = 0;
      int lo = ka.Length;
      int hi = kb.Length;
      int len = lo < hi ? lo : hi;
      while (cmp == 0 && i < len)
      {
        cmp = string.CompareOrdinal(ka[i], kb[i]);
        i++;
      }
      if (cmp != 0) return cmp;
      lo = ka.Length;
      hi = kb.Length;
      // The two flags subtract to 1, -1 or 0, which is the sign of the length difference without
      // overflow.
      return (lo > hi ? 1 : 0) - (lo < hi ? 1 : 0);
    }
  }
}
