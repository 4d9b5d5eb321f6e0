/*
 * Immutable four-field header record (type, timestamp, workspace path, application profile) with
 * structural equality, ordering and hashing. The constructor stores the values as given, and
 * equality, comparison and hashing all read the same four fields, so two headers built from equal
 * values work interchangeably as dictionary keys and sort keys. Ordering is lexicographic in
 * declaration order: Type, then Timestamp, WorkspacePath and ApplicationProfile, with strings
 * compared ordinally.
 */
using Microsoft.FSharp.Core;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace Vallavan.Prism.Reporting;


[CompilationMapping(SourceConstructFlags.RecordType)]
[Serializable]
public sealed class CsvReportingHeader : IEquatable<CsvReportingHeader>, IStructuralEquatable, IComparable<CsvReportingHeader>, IComparable, IStructuralComparable
{

  /// <summary>
  /// Backing fields for the read-only properties. Because they are internal, code inside this
  /// assembly can still reassign them, which would change the equality and hash results of an
  /// instance already stored in a hashed collection.
  /// </summary>
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal string TypeValue;

  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal DateTimeOffset TimestampValue;

  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal string WorkspacePathValue;

  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal string ApplicationProfileValue;

  /// <summary>
  /// The mapping indices 0 to 3 match the order in which CompareTo checks the fields.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.Field, 0)]
  public string Type => TypeValue;

  [CompilationMapping(SourceConstructFlags.Field, 1)]
  public DateTimeOffset Timestamp => TimestampValue;

  [CompilationMapping(SourceConstructFlags.Field, 2)]
  public string WorkspacePath => WorkspacePathValue;

  [CompilationMapping(SourceConstructFlags.Field, 3)]
  public string ApplicationProfile => ApplicationProfileValue;

  /// <summary>
  /// The constructor does no validation. CompareOrdinal treats a null string as the lowest value,
  /// and GetHashCode treats it as hash 0.
  /// </summary>
  [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(CsvReportingHeader))]
  public CsvReportingHeader(string type, DateTimeOffset timestamp, string workspacePath, string applicationProfile) =>
    (TypeValue, TimestampValue, WorkspacePathValue, ApplicationProfileValue) =
    (type, timestamp, workspacePath, applicationProfile);

  /// <summary>
  /// Formats with the %+A structured printer, which lists each field name with its value.
  /// </summary>
  public override string ToString() =>
    ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<CsvReportingHeader, string>>(new PrintfFormat<FSharpFunc<CsvReportingHeader, string>, Unit, string, string, CsvReportingHeader>("%+A")).Invoke(this);

  public int CompareTo(CsvReportingHeader obj)
  {
    // A null argument orders before any instance, so null headers sort first.
    if (this == null)
      return obj == null ? 0 : -1;
    if (obj == null)
      return 1;

    int num;
    IComparer genericComparer1 = LanguagePrimitives.GenericComparer;
    // Each field is checked only when all earlier ones are equal. For example, Type "A" against
    // "B" returns a negative value at once, and Timestamp is never read.
    num = string.CompareOrdinal(Type, obj.Type);
    if (num < 0)
      return num;
    if (num > 0)
      return num;

    // The generic comparer compares DateTimeOffset values by their UTC instants, so the same
    // moment written with two different offsets ties here.
    int num1 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<DateTimeOffset>(LanguagePrimitives.GenericComparer, Timestamp, obj.Timestamp);
    if (num1 < 0)
      return num1;
    if (num1 > 0)
      return num1;

    IComparer genericComparer2 = LanguagePrimitives.GenericComparer;
    int num2 = string.CompareOrdinal(WorkspacePath, obj.WorkspacePath);
    if (num2 < 0)
      return num2;
    if (num2 > 0)
      return num2;

    IComparer genericComparer3 = LanguagePrimitives.GenericComparer;
    return string.CompareOrdinal(ApplicationProfile, obj.ApplicationProfile);
  }

  /// <summary>
  /// A null argument casts to null and yields 1. An object of another type throws
  /// InvalidCastException.
  /// </summary>
  public int CompareTo(object obj) => CompareTo((CsvReportingHeader)obj);

  /// <summary>
  /// Only the Timestamp comparison uses comp; the three strings stay ordinal whatever comparer is
  /// supplied.
  /// </summary>
  public int CompareTo(object obj, IComparer comp)
  {
    if (this == null)
      return obj == null ? 0 : -1;
    else if (obj == null)
      return 1;
    else
    {
      CsvReportingHeader csvReportingHeader = (CsvReportingHeader)obj;

      int num = string.CompareOrdinal(Type, csvReportingHeader.Type);
      if (num < 0)
        return num;
      if (num > 0)
        return num;

      int num1 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<DateTimeOffset>(comp, Timestamp, csvReportingHeader.Timestamp);
      if (num1 < 0)
        return num1;
      if (num1 > 0)
        return num1;

      int num2 = string.CompareOrdinal(WorkspacePath, csvReportingHeader.WorkspacePath);
      if (num2 < 0)
        return num2;
      if (num2 > 0)
        return num2;

      return string.CompareOrdinal(ApplicationProfile, csvReportingHeader.ApplicationProfile);
    }
  }

  /// <summary>
  /// Folds the fields in reverse declaration order, ApplicationProfile first and Type last. Each
  /// step adds the field hash to shifted copies of the running value plus a fixed constant. A null
  /// string contributes 0, so starting from hash 0 the first step yields just the constant plus the
  /// ApplicationProfile hash. Only the Timestamp hash goes through comp.
  /// </summary>
  public int GetHashCode(IEqualityComparer comp)
  {
    if (this == null)
      return 0;

    int hash = 0;
    hash = -1640531527 + ((ApplicationProfile is null ? 0 : ApplicationProfile.GetHashCode()) + ((hash << 6) + (hash >> 2)));
    hash = -1640531527 + ((WorkspacePath is null ? 0 : WorkspacePath.GetHashCode()) + ((hash << 6) + (hash >> 2)));
    hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<DateTimeOffset>(comp, Timestamp) + ((hash << 6) + (hash >> 2)));
    hash = -1640531527 + ((Type is null ? 0 : Type.GetHashCode()) + ((hash << 6) + (hash >> 2)));
    return hash;
  }

  public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

  /// <summary>
  /// Strings use ordinal string.Equals; only the Timestamp check is routed through comp.
  /// </summary>
  public bool Equals(CsvReportingHeader obj, IEqualityComparer comp) =>
    this == null
      ? obj == null
      : obj != null && (string.Equals(Type, obj.Type)
                     && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<DateTimeOffset>(comp, Timestamp, obj.Timestamp)
                     && string.Equals(WorkspacePath, obj.WorkspacePath)
                     && string.Equals(ApplicationProfile, obj.ApplicationProfile));

  /// <summary>
  /// Unlike CompareTo(object), an argument of another type gives false instead of throwing.
  /// </summary>
  public bool Equals(object obj, IEqualityComparer comp) => obj is CsvReportingHeader csvReportingHeader && Equals(csvReportingHeader, comp);

  public bool Equals(CsvReportingHeader obj) =>
    this == null
      ? obj == null
      : obj != null && (string.Equals(Type, obj.Type)
                     && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<DateTimeOffset>(Timestamp, obj.Timestamp)
                     && string.Equals(WorkspacePath, obj.WorkspacePath)
                     && string.Equals(ApplicationProfile, obj.ApplicationProfile));

  public override bool Equals(object obj) => obj is CsvReportingHeader other && Equals(other);
}
