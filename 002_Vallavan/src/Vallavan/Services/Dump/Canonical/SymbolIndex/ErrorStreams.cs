/*
 * Turns the per-file exceptions recorded in the workspace index into records and passes them to
 * writeStream as the stream "symbolIndex/errors/indexFileErrorByFilePath", keyed by "filePathKey".
 * IndexFileErrorMapper converts each path/exception pair into a record plus its key values. The
 * path is virtualized, made relative to the workspace root, canonicalized and composed into a key
 * string. The exception contributes its full type name and a whitespace-collapsed message from
 * normalizeMessage. IndexFileErrorRecord gives these rows value equality and a field-by-field
 * ordinal ordering, and ErrorsDumpResult wraps a table of stream names to (int, string) tuples.
 */
namespace Vallavan.Services.Dump.Canonical.SymbolIndex;

using System;
using System.Collections;
using System.Collections.Frozen;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using System.Text.Json.Serialization;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Vallavan.FileSystem;

[CompilationMapping(SourceConstructFlags.Module)]
public static partial class ErrorStreams {

  /// <summary>
  /// Collapses every run of whitespace into one space and drops leading and trailing whitespace.
  /// For example, "  a\t\n b  " builds "a b " and returns "a b". Null or empty input returns "".
  /// </summary>
  internal static string normalizeMessage(string raw) {
    if (System.String.IsNullOrEmpty(raw)) {
      return "";
    }
    var sb = new System.Text.StringBuilder(raw.Length);
    // Starting as true means whitespace before the first visible character is never appended, so
    // leading whitespace disappears without a separate trim.
    var lastSpace = true;
    var i = 0;
    var n = raw.Length;
    while (i < n) {
      var c = raw[i];
      if (System.Char.IsWhiteSpace(c)) {
        if (!lastSpace) {
          sb.Append(' ');
          lastSpace = true;
        }
      } else {
        sb.Append(c);
        lastSpace = false;
      }
      i = i + 1;
    }
    // When the input ends in whitespace, the loop leaves exactly one trailing space, and TrimEnd
    // removes it.
    return sb.ToString().TrimEnd();
  }

  /// <summary>
  /// Immutable row of one index-file error. Its three string fields decide equality, hashing and
  /// ordering, always in the order key, exception type, message.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class IndexFileErrorRecord : System.IEquatable<IndexFileErrorRecord>, IStructuralEquatable, System.IComparable<IndexFileErrorRecord>, System.IComparable, IStructuralComparable {
    internal string filePathKeyValue;
    internal string exceptionTypeName;
    internal string messageText;

    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(IndexFileErrorRecord))]
    public IndexFileErrorRecord(string filePathKey, string exceptionType, string message) {
      filePathKeyValue = filePathKey;
      exceptionTypeName = exceptionType;
      messageText = message;
    }

    /// <summary>
    /// The JSON names and orders 0, 1 and 2 fix the serialized shape, and "filePathKey" must match
    /// the key column name used in dumpIndexFileErrors.
    /// </summary>
    [JsonPropertyName("filePathKey")]
    [JsonPropertyOrder(0)]
    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public string FilePathKey {
      get { return filePathKeyValue; }
    }

    [JsonPropertyName("exceptionType")]
    [JsonPropertyOrder(1)]
    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public string ExceptionType {
      get { return exceptionTypeName; }
    }

    [JsonPropertyName("message")]
    [JsonPropertyOrder(2)]
    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public string Message {
      get { return messageText; }
    }

    public override string ToString() {
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<IndexFileErrorRecord, string>>(
        new PrintfFormat<FSharpFunc<IndexFileErrorRecord, string>, Unit, string, string, IndexFileErrorRecord>("%+A")).Invoke(this);
    }

    /// <summary>
    /// Compares ordinally, so the order does not depend on culture. A null argument returns 1,
    /// which puts null before any record.
    /// </summary>
    public int CompareTo(IndexFileErrorRecord obj) {
      if (obj == null) {
        return 1;
      }
      var c = System.String.CompareOrdinal(filePathKeyValue, obj.filePathKeyValue);
      if (c != 0) {
        return c;
      }
      c = System.String.CompareOrdinal(exceptionTypeName, obj.exceptionTypeName);
      if (c != 0) {
        return c;
      }
      return System.String.CompareOrdinal(messageText, obj.messageText);
    }

    public int CompareTo(object obj) {
      // A non-record argument throws InvalidCastException from the cast. Null passes the cast and
      // reaches the null check above.
      return CompareTo((IndexFileErrorRecord)obj);
    }

    /// <summary>
    /// The comparer argument is not used, so this gives the same order as the typed CompareTo.
    /// </summary>
    public int CompareTo(object obj, IComparer comp) {
      var other = (IndexFileErrorRecord)obj;
      if (other == null) {
        return 1;
      }
      var c = System.String.CompareOrdinal(filePathKeyValue, other.filePathKeyValue);
      if (c != 0) {
        return c;
      }
      c = System.String.CompareOrdinal(exceptionTypeName, other.exceptionTypeName);
      if (c != 0) {
        return c;
      }
      return System.String.CompareOrdinal(messageText, other.messageText);
    }

    public int GetHashCode(IEqualityComparer comp) {
      unchecked {
        var hash = 0;
        // Folds in message, then type, then key; a null field adds 0. The comparer argument is not
        // used, and string hash codes are randomized per process in .NET Core, so this value must
        // not be persisted.
        hash = (int)0x9e3779b9 + ((messageText == null ? 0 : messageText.GetHashCode()) + ((hash << 6) + (hash >> 2)));
        hash = (int)0x9e3779b9 + ((exceptionTypeName == null ? 0 : exceptionTypeName.GetHashCode()) + ((hash << 6) + (hash >> 2)));
        hash = (int)0x9e3779b9 + ((filePathKeyValue == null ? 0 : filePathKeyValue.GetHashCode()) + ((hash << 6) + (hash >> 2)));
        return hash;
      }
    }

    public override int GetHashCode() {
      return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    public bool Equals(IndexFileErrorRecord obj, IEqualityComparer comp) {
      if (obj == null) {
        return false;
      }
      // Uses ordinal string equality, which matches the ordinal CompareTo: records that compare as
      // 0 are equal. The comparer argument is not used.
      return System.String.Equals(filePathKeyValue, obj.filePathKeyValue) &&
        System.String.Equals(exceptionTypeName, obj.exceptionTypeName) &&
        System.String.Equals(messageText, obj.messageText);
    }

    public bool Equals(object obj, IEqualityComparer comp) {
      if (obj is IndexFileErrorRecord other) {
        return Equals(other, comp);
      }
      return false;
    }

    public bool Equals(IndexFileErrorRecord obj) {
      if (obj == null) {
        return false;
      }
      return System.String.Equals(filePathKeyValue, obj.filePathKeyValue) &&
        System.String.Equals(exceptionTypeName, obj.exceptionTypeName) &&
        System.String.Equals(messageText, obj.messageText);
    }

    public override bool Equals(object obj) {
      if (obj is IndexFileErrorRecord other) {
        return Equals(other);
      }
      return false;
    }
  }

  /// <summary>
  /// Lists the index's file errors, maps each one through IndexFileErrorMapper, and returns
  /// whatever writeStream returns for that stream.
  /// </summary>
  internal static (int, string) dumpIndexFileErrors(Producer.WorkspaceContext ctx) {
    FrozenDictionary<FilePath, Exception> errors = ctx.index.Data.IndexFileErrorByFilePath;
    // Seq.map is lazy, so the mapper runs only when writeStream enumerates the sequence.
    var allErrors = SeqModule.Map<KeyValuePair<FilePath, Exception>, Tuple<IndexFileErrorRecord, string[]>>(new IndexFileErrorMapper(ctx), errors);
    // The single key column "filePathKey" lines up with the one-element key array that
    // IndexFileErrorMapper produces for each row.
    return writeStream<IndexFileErrorRecord>(ctx, "symbolIndex/errors/indexFileErrorByFilePath", new[] { "filePathKey" }, allErrors);
  }

  [Serializable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class ErrorsDumpResult : System.IEquatable<ErrorsDumpResult>, IStructuralEquatable {
    /// <summary>
    /// Maps stream names to the (int, string) tuples returned by stream writers such as
    /// dumpIndexFileErrors.
    /// </summary>
    internal IReadOnlyDictionary<string, (int, string)> streamTable;

    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ErrorsDumpResult))]
    public ErrorsDumpResult(IReadOnlyDictionary<string, (int, string)> streams) {
      streamTable = streams;
    }

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public IReadOnlyDictionary<string, (int, string)> Streams {
      get { return streamTable; }
    }

    public override string ToString() {
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ErrorsDumpResult, string>>(
        new PrintfFormat<FSharpFunc<ErrorsDumpResult, string>, Unit, string, string, ErrorsDumpResult>("%+A")).Invoke(this);
    }

    public int GetHashCode(IEqualityComparer comp) {
      unchecked {
        var hash = 0;
        // The whole hash comes from F#'s generic hash of the dictionary, seeded through the same
        // mixing step the record uses.
        hash = (int)0x9e3779b9 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<IReadOnlyDictionary<string, (int, string)>>(comp, streamTable) + ((hash << 6) + (hash >> 2)));
        return hash;
      }
    }

    public override int GetHashCode() {
      return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    public bool Equals(ErrorsDumpResult obj, IEqualityComparer comp) {
      if (obj == null) {
        return false;
      }
      // Compares the tables with the given comparer's semantics, while the overload without a
      // comparer uses F#'s equivalence-relation equality.
      return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<IReadOnlyDictionary<string, (int, string)>>(comp, streamTable, obj.streamTable);
    }

    public bool Equals(object obj, IEqualityComparer comp) {
      if (obj is ErrorsDumpResult other) {
        return Equals(other, comp);
      }
      return false;
    }

    public bool Equals(ErrorsDumpResult obj) {
      if (obj == null) {
        return false;
      }
      return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<IReadOnlyDictionary<string, (int, string)>>(streamTable, obj.streamTable);
    }

    public override bool Equals(object obj) {
      if (obj is ErrorsDumpResult other) {
        return Equals(other);
      }
      return false;
    }
  }

  [Serializable]
  internal sealed class IndexFileErrorMapper : FSharpFunc<KeyValuePair<FilePath, Exception>, Tuple<IndexFileErrorRecord, string[]>> {

    /// <summary>
    /// Held so that Invoke can read workspaceRoot for each entry.
    /// </summary>
    public Producer.WorkspaceContext ctx;
    internal IndexFileErrorMapper(Producer.WorkspaceContext ctx) {
      this.ctx = ctx;
    }

    public override Tuple<IndexFileErrorRecord, string[]> Invoke(KeyValuePair<FilePath, Exception> kvp) {
      var filePath = kvp.Key;
      // The key comes from the virtualized path relative to the workspace root, so records stay
      // comparable across machines with different roots.
      var fp = filePath.Virtualize;
      // The steps run in this order: the path is made workspace-relative first, then
      // canonicalized, and only then turned into a key.
      var keyed = Identity.composeFilePathKey(Normalization.canonicalizeExtractedAppPath(Normalization.workspaceRelative(ctx.workspaceRoot, fp.Name)));
      // Takes the inner string out of the composed key, so the record and its key array hold plain
      // text.
      var filePathKey = keyed.Item.Item;
      var ex = kvp.Value;
      // FullName includes the namespace, so exception types with the same short name in different
      // namespaces stay distinct.
      var exceptionType = ex.GetType().FullName;
      // Collapsing whitespace turns multi-line exception messages into one line, so records do not
      // depend on line endings or indentation.
      var message = normalizeMessage(ex.Message);
      // The key array repeats filePathKey as the value for the stream's only key column.
      return new Tuple<IndexFileErrorRecord, string[]>(
        new IndexFileErrorRecord(filePathKey, exceptionType, message),
        new[] { filePathKey });
    }
  }
}
