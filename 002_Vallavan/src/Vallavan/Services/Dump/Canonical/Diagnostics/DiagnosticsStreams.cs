/*
 * Turns a workspace diagnostics summary into two dump streams: a single totals row and one row per
 * unresolved module. dumpAll computes the summary once and passes it to dumpSummary and then to
 * dumpUnresolvedModules. Each of these builds immutable records, pairs every record with an array
 * of key values, and hands the list to writeStream under a fixed stream name. The (int, string)
 * result of each write is collected into a DiagnosticsDumpResult keyed by that stream name. The
 * record types use F#-style structural equality, hashing and field-by-field ordering.
 * UnresolvedModuleRecordMapper supplies the per-module conversion.
 */
using System;
using System.Collections;
using System.Text.Json.Serialization;
using System.Collections.Generic;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using global::Vallavan.Services;
using global::Vallavan.Services.WorkspaceQuery;
using UnresolvedModuleInfo = global::Vallavan.Services.WorkspaceQuery.UnresolvedModuleInfo;
using WorkspaceDiagnosticsSummary = global::Vallavan.Services.WorkspaceQuery.WorkspaceDiagnosticsSummary;
namespace Vallavan.Services.Dump.Canonical.Diagnostics {
  [CompilationMapping(SourceConstructFlags.Module)]
  public static partial class DiagnosticsStreams {
    /// <summary>
    /// [Literal] makes this a compile-time constant, so the value 1 is copied into any code that
    /// reads it at compile time.
    /// </summary>
    [Literal]
    public const int DiagnosticsSchema = 1;

    /// <summary>
    /// Builds the single totals record; its unresolved module count is the length of the same list
    /// that dumpUnresolvedModules writes row by row, so the two streams agree for one summary.
    /// </summary>
    internal static (int, string) dumpSummary(Producer.WorkspaceContext ctx, WorkspaceDiagnosticsSummary summary) {
      var record = new WorkspaceDiagnosticsRecord(summary.errorTotal, summary.unresolvedModuleList.Length, summary.packageDiscoveries, summary.hasTranslationIssues, summary.HasDiagnosticIssues);
      // Passes no key field names and a one-element list whose key array is empty, since the
      // stream has exactly one row and nothing to key it by.
      return writeStream<WorkspaceDiagnosticsRecord>(ctx.dumpRoot, "diagnostics/workspaceDiagnostics", Array.Empty<string>(), ListModule.OfArray(new Tuple<WorkspaceDiagnosticsRecord, string[]>[] { Tuple.Create(record, Array.Empty<string>()) }));
    }

    /// <summary>
    /// Writes one row per unresolved module, in the order the summary list holds them.
    /// </summary>
    internal static (int, string) dumpUnresolvedModules(Producer.WorkspaceContext ctx, WorkspaceDiagnosticsSummary summary) {
      // The shared mapper instance converts each UnresolvedModuleInfo into a record paired with
      // its derived module key; an empty list yields an empty sequence.
      var records = SeqModule.Map<UnresolvedModuleInfo, Tuple<UnresolvedModuleRecord, string[]>>(UnresolvedModuleRecordMapper.Instance, summary.unresolvedModuleList);
      // The single key field name "moduleKey" lines up with the one-element key array the mapper
      // returns for each row.
      return writeStream<UnresolvedModuleRecord>(ctx.dumpRoot, "diagnostics/unresolvedModules", new[] { "moduleKey" }, records);
    }

    /// <summary>
    /// Aggregates diagnostics once and writes both streams from that one summary, so their counts
    /// come from the same snapshot.
    /// </summary>
    public static DiagnosticsDumpResult dumpAll(Producer.WorkspaceContext ctx, FSharpOption<global::Vallavan.Graph.ICodeGraphService> graphService) {
      // Passes an empty advisory list, so aggregation runs with no nested project advisories.
      var summary = DiagnosticsQuery.aggregate(ctx.index, graphService, ListModule.Empty<global::Vallavan.Workspace.NestedProjectAdvisory>());
      var summaryResult = dumpSummary(ctx, summary);
      var unresolvedResult = dumpUnresolvedModules(ctx, summary);
      // Ordinal comparison makes stream lookups case- and culture-sensitive; Add throws on a
      // repeated name, and the two names used here differ.
      var streams = new Dictionary<string, (int, string)>(StringComparer.Ordinal);
      streams.Add("diagnostics/workspaceDiagnostics", summaryResult);
      streams.Add("diagnostics/unresolvedModules", unresolvedResult);
      // The result keeps the two write results under the same stream names that were passed to
      // writeStream.
      return new DiagnosticsDumpResult(streams);
    }

    /// <summary>
    /// Immutable totals row for the workspace diagnostics stream; the JsonPropertyOrder values fix
    /// the order of fields in serialized output as they are listed below.
    /// </summary>
    [Serializable, CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class WorkspaceDiagnosticsRecord : IEquatable<WorkspaceDiagnosticsRecord>, IStructuralEquatable, IComparable<WorkspaceDiagnosticsRecord>, IComparable, IStructuralComparable {
      internal readonly int compilationUnitErrorCount;
      internal readonly int unresolvedModuleCount;
      internal readonly int runtimePackageDiscoveryCount;
      internal readonly bool hasCodeGraphTranslationIssues;
      internal readonly bool hasDiagnosticIssues;
      /// <summary>
      /// System.Text.Json emits properties under these camelCase names, in ascending
      /// JsonPropertyOrder.
      /// </summary>
      [JsonPropertyName("compilationUnitErrorCount"), JsonPropertyOrder(0), CompilationMapping(SourceConstructFlags.Field, 0)]
      public int CompilationUnitErrorCount { get { return compilationUnitErrorCount; } }
      [JsonPropertyName("unresolvedModuleCount"), JsonPropertyOrder(1), CompilationMapping(SourceConstructFlags.Field, 1)]
      public int UnresolvedModuleCount { get { return unresolvedModuleCount; } }
      [JsonPropertyName("runtimePackageDiscoveryCount"), JsonPropertyOrder(2), CompilationMapping(SourceConstructFlags.Field, 2)]
      public int RuntimePackageDiscoveryCount { get { return runtimePackageDiscoveryCount; } }
      [JsonPropertyName("hasCodeGraphTranslationIssues"), JsonPropertyOrder(3), CompilationMapping(SourceConstructFlags.Field, 3)]
      public bool HasCodeGraphTranslationIssues { get { return hasCodeGraphTranslationIssues; } }
      [JsonPropertyName("hasDiagnosticIssues"), JsonPropertyOrder(4), CompilationMapping(SourceConstructFlags.Field, 4)]
      public bool HasDiagnosticIssues { get { return hasDiagnosticIssues; } }
      /// <summary>
      /// Stores the values as passed, without checking them, so negative counts are kept as they
      /// are.
      /// </summary>
      public WorkspaceDiagnosticsRecord(int compilationUnitErrorCount, int unresolvedModuleCount, int runtimePackageDiscoveryCount, bool hasCodeGraphTranslationIssues, bool hasDiagnosticIssues) {
        this.compilationUnitErrorCount = compilationUnitErrorCount;
        this.unresolvedModuleCount = unresolvedModuleCount;
        this.runtimePackageDiscoveryCount = runtimePackageDiscoveryCount;
        this.hasCodeGraphTranslationIssues = hasCodeGraphTranslationIssues;
        this.hasDiagnosticIssues = hasDiagnosticIssues;
      }

      /// <summary>
      /// "%+A" is F# structured formatting, which prints every field together with its name.
      /// </summary>
      public override string ToString() {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<WorkspaceDiagnosticsRecord, string>>(new PrintfFormat<FSharpFunc<WorkspaceDiagnosticsRecord, string>, Microsoft.FSharp.Core.Unit, string, string, WorkspaceDiagnosticsRecord>("%+A")).Invoke(this);
      }

      /// <summary>
      /// Ordering starts with CompilationUnitErrorCount; a null argument sorts before any record,
      /// so it gets 1.
      /// </summary>
      public int CompareTo(WorkspaceDiagnosticsRecord obj) {
        if (this == null) {
          if (obj == null) {
            return 0;
          }
          else {
            return -1;
          }
        }
        else {
          if (obj == null) {
            return 1;
          }
          else {
            // Yields -1, 0 or 1 with no subtraction overflow; for example 3 against 5 gives 0 - 1
            // = -1, and 5 against 3 gives 1.
            int c = (CompilationUnitErrorCount > obj.CompilationUnitErrorCount ? 1 : 0) - (CompilationUnitErrorCount < obj.CompilationUnitErrorCount ? 1 : 0);
            // A negative result is final; zero or positive is passed on to
            // CompareWorkspaceDiagnosticsRecordTail together with c.
            if (c < 0) {
              return c;
            }
            return CompareWorkspaceDiagnosticsRecordTail(this, obj, c, null);
          }
        }
      }

      /// <summary>
      /// The cast throws InvalidCastException for any other type; a null argument becomes a null
      /// record and compares as 1.
      /// </summary>
      public int CompareTo(object obj) {
        return CompareTo((WorkspaceDiagnosticsRecord)obj);
      }

      /// <summary>
      /// The supplied comparer is not consulted: the field order and rules are the same as in the
      /// typed CompareTo.
      /// </summary>
      public int CompareTo(object obj, System.Collections.IComparer comp) {
        var x = (WorkspaceDiagnosticsRecord)obj;
        if (this == null) {
          if ((WorkspaceDiagnosticsRecord)obj == null) {
            return 0;
          }
          else {
            return -1;
          }
        }
        else {
          if ((WorkspaceDiagnosticsRecord)obj == null) {
            return 1;
          }
          else {
            int c = (CompilationUnitErrorCount > x.CompilationUnitErrorCount ? 1 : 0) - (CompilationUnitErrorCount < x.CompilationUnitErrorCount ? 1 : 0);
            if (c < 0) {
              return c;
            }
            // A negative c has already returned, so only 0 or 1 reaches
            // CompareWorkspaceDiagnosticsRecordTailWith.
            return CompareWorkspaceDiagnosticsRecordTailWith(this, x, c, null);
          }
        }
      }

      /// <summary>
      /// Folds the fields in reverse declaration order, each step adding the field, the shifted
      /// accumulator and a fixed constant; the comp argument is ignored.
      /// </summary>
      public int GetHashCode(System.Collections.IEqualityComparer comp) {
        if (this == null) {
          return 0;
        }
        else {
          int acc = 0;
          // With acc at 0 the shift terms vanish, so a true flag gives -1640531527 + 1 here, and
          // false gives the constant alone.
          acc = -1640531527 + ((HasDiagnosticIssues ? 1 : 0) + ((acc << 6) + (acc >> 2)));
          acc = -1640531527 + ((HasCodeGraphTranslationIssues ? 1 : 0) + ((acc << 6) + (acc >> 2)));
          acc = -1640531527 + (RuntimePackageDiscoveryCount + ((acc << 6) + (acc >> 2)));
          acc = -1640531527 + (UnresolvedModuleCount + ((acc << 6) + (acc >> 2)));
          acc = -1640531527 + (CompilationUnitErrorCount + ((acc << 6) + (acc >> 2)));
          return acc;
        }
      }

      /// <summary>
      /// Uses the same fold as the comparer overload, so records that are equal under Equals hash
      /// alike.
      /// </summary>
      public sealed override int GetHashCode() {
        return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
      }

      /// <summary>
      /// Equality requires all five fields to match; the comp argument is not used.
      /// </summary>
      public bool Equals(WorkspaceDiagnosticsRecord obj, System.Collections.IEqualityComparer comp) {
        if (this == null) {
          return obj == null;
        }
        else {
          if (obj == null) {
            return false;
          }
          else {
            // The nested conditionals stop at the first field that differs, checking in
            // declaration order.
            return CompilationUnitErrorCount == obj.CompilationUnitErrorCount ? UnresolvedModuleCount == obj.UnresolvedModuleCount ? RuntimePackageDiscoveryCount == obj.RuntimePackageDiscoveryCount ? HasCodeGraphTranslationIssues == obj.HasCodeGraphTranslationIssues ? HasDiagnosticIssues == obj.HasDiagnosticIssues : false : false : false : false;
          }
        }
      }

      /// <summary>
      /// Returns false for null or for any object that is not a WorkspaceDiagnosticsRecord, before
      /// any field is compared.
      /// </summary>
      public bool Equals(object obj, System.Collections.IEqualityComparer comp) {
        var yobj = obj as WorkspaceDiagnosticsRecord;
        if (yobj == null) {
          return false;
        }
        else {
          return this.Equals(yobj, comp);
        }
      }

      /// <summary>
      /// Gives the same answer as the comparer overload, so both equality paths agree.
      /// </summary>
      public bool Equals(WorkspaceDiagnosticsRecord obj) {
        if (this == null) {
          return obj == null;
        }
        else {
          if (obj == null) {
            return false;
          }
          else {
            return CompilationUnitErrorCount == obj.CompilationUnitErrorCount ? UnresolvedModuleCount == obj.UnresolvedModuleCount ? RuntimePackageDiscoveryCount == obj.RuntimePackageDiscoveryCount ? HasCodeGraphTranslationIssues == obj.HasCodeGraphTranslationIssues ? HasDiagnosticIssues == obj.HasDiagnosticIssues : false : false : false : false;
          }
        }
      }

      /// <summary>
      /// A non-record argument yields false rather than throwing.
      /// </summary>
      public sealed override bool Equals(object obj) {
        var that = obj as WorkspaceDiagnosticsRecord;
        if (that == null) {
          return false;
        }
        else {
          return Equals(that);
        }
      }
    }
    /// <summary>
    /// Immutable row for the unresolved modules stream, keyed by ModuleKey, with the module's
    /// descriptive fields and how many modules use it.
    /// </summary>
    [Serializable, CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class UnresolvedModuleRecord : IEquatable<UnresolvedModuleRecord>, IStructuralEquatable, IComparable<UnresolvedModuleRecord>, IComparable, IStructuralComparable {
      internal readonly string moduleKey;
      internal readonly string publisher;
      internal readonly string name;
      internal readonly string version;
      internal readonly int usedByCount;
      [JsonPropertyName("moduleKey"), JsonPropertyOrder(0), CompilationMapping(SourceConstructFlags.Field, 0)]
      public string ModuleKey { get { return moduleKey; } }
      [JsonPropertyName("publisher"), JsonPropertyOrder(1), CompilationMapping(SourceConstructFlags.Field, 1)]
      public string Publisher { get { return publisher; } }
      [JsonPropertyName("name"), JsonPropertyOrder(2), CompilationMapping(SourceConstructFlags.Field, 2)]
      public string Name { get { return name; } }
      [JsonPropertyName("version"), JsonPropertyOrder(3), CompilationMapping(SourceConstructFlags.Field, 3)]
      public string Version { get { return version; } }
      [JsonPropertyName("usedByCount"), JsonPropertyOrder(4), CompilationMapping(SourceConstructFlags.Field, 4)]
      public int UsedByCount { get { return usedByCount; } }
      /// <summary>
      /// Null strings are accepted; hashing, equality and ordering below handle them without
      /// throwing.
      /// </summary>
      public UnresolvedModuleRecord(string moduleKey, string publisher, string name, string version, int usedByCount) {
        this.moduleKey = moduleKey;
        this.publisher = publisher;
        this.name = name;
        this.version = version;
        this.usedByCount = usedByCount;
      }

      public override string ToString() {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<UnresolvedModuleRecord, string>>(new PrintfFormat<FSharpFunc<UnresolvedModuleRecord, string>, Microsoft.FSharp.Core.Unit, string, string, UnresolvedModuleRecord>("%+A")).Invoke(this);
      }

      /// <summary>
      /// A null argument sorts first (returns 1); otherwise the result comes from the ordinal
      /// field-by-field comparison in CompareUnresolvedModuleRecords.
      /// </summary>
      public int CompareTo(UnresolvedModuleRecord obj) {
        if (this == null) {
          if (obj == null) {
            return 0;
          }
          else {
            return -1;
          }
        }
        else {
          if (obj == null) {
            return 1;
          }
          else {
            // The result is not limited to -1..1, because string.CompareOrdinal can return any
            // signed difference.
            int num = CompareUnresolvedModuleRecords(this, obj, null);
            return num;
          }
        }
      }

      public int CompareTo(object obj) {
        return CompareTo((UnresolvedModuleRecord)obj);
      }

      /// <summary>
      /// Ignores the supplied comparer and uses the same ordinal field order as the typed
      /// CompareTo.
      /// </summary>
      public int CompareTo(object obj, System.Collections.IComparer comp) {
        var x = (UnresolvedModuleRecord)obj;
        if (this == null) {
          if ((UnresolvedModuleRecord)obj == null) {
            return 0;
          }
          else {
            return -1;
          }
        }
        else {
          if ((UnresolvedModuleRecord)obj == null) {
            return 1;
          }
          else {
            // CompareUnresolvedModuleRecordFields applies the same field order as
            // CompareUnresolvedModuleRecords.
            int num = CompareUnresolvedModuleRecordFields(this, x, null);
            return num;
          }
        }
      }

      /// <summary>
      /// Folds UsedByCount first and ModuleKey last; a null string contributes 0, so it hashes like
      /// an empty contribution rather than throwing.
      /// </summary>
      public int GetHashCode(System.Collections.IEqualityComparer comp) {
        if (this == null) {
          return 0;
        }
        else {
          int acc = 0;
          // UsedByCount enters first, and its step is multiplied out by the shifts of the four
          // later steps.
          acc = -1640531527 + (UsedByCount + ((acc << 6) + (acc >> 2)));
          // Uses string.GetHashCode, which can vary between process runs, so these hashes should
          // not be persisted.
          acc = -1640531527 + ((Version == null ? 0 : Version.GetHashCode()) + ((acc << 6) + (acc >> 2)));
          acc = -1640531527 + ((Name == null ? 0 : Name.GetHashCode()) + ((acc << 6) + (acc >> 2)));
          acc = -1640531527 + ((Publisher == null ? 0 : Publisher.GetHashCode()) + ((acc << 6) + (acc >> 2)));
          acc = -1640531527 + ((ModuleKey == null ? 0 : ModuleKey.GetHashCode()) + ((acc << 6) + (acc >> 2)));
          return acc;
        }
      }

      public sealed override int GetHashCode() {
        return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
      }

      /// <summary>
      /// String fields are compared with the static ordinal string.Equals, which treats two nulls
      /// as equal and null versus a value as unequal.
      /// </summary>
      public bool Equals(UnresolvedModuleRecord obj, System.Collections.IEqualityComparer comp) {
        if (this == null) {
          return obj == null;
        }
        else {
          if (obj == null) {
            return false;
          }
          else {
            // Stops at the first field that differs, in the order ModuleKey, Publisher, Name,
            // Version, UsedByCount.
            return string.Equals(ModuleKey, obj.ModuleKey) ? string.Equals(Publisher, obj.Publisher) ? string.Equals(Name, obj.Name) ? string.Equals(Version, obj.Version) ? UsedByCount == obj.UsedByCount : false : false : false : false;
          }
        }
      }

      public bool Equals(object obj, System.Collections.IEqualityComparer comp) {
        var yobj = obj as UnresolvedModuleRecord;
        if (yobj == null) {
          return false;
        }
        else {
          return this.Equals(yobj, comp);
        }
      }

      public bool Equals(UnresolvedModuleRecord obj) {
        if (this == null) {
          return obj == null;
        }
        else {
          if (obj == null) {
            return false;
          }
          else {
            return string.Equals(ModuleKey, obj.ModuleKey) ? string.Equals(Publisher, obj.Publisher) ? string.Equals(Name, obj.Name) ? string.Equals(Version, obj.Version) ? UsedByCount == obj.UsedByCount : false : false : false : false;
          }
        }
      }

      /// <summary>
      /// Returns false for null or foreign types; otherwise it uses the typed ordinal field
      /// comparison.
      /// </summary>
      public sealed override bool Equals(object obj) {
        var that = obj as UnresolvedModuleRecord;
        if (that == null) {
          return false;
        }
        else {
          return Equals(that);
        }
      }
    }
    /// <summary>
    /// Lexicographic ordinal ordering: ModuleKey, then Publisher, Name and Version, then
    /// UsedByCount, returning at the first nonzero result.
    /// </summary>
    internal static int CompareUnresolvedModuleRecords(UnresolvedModuleRecord @this, UnresolvedModuleRecord obj, Microsoft.FSharp.Core.Unit unitVar0) {
      {System.Collections.IComparer comp;
      {
          comp = LanguagePrimitives.GenericComparer;
          // string.CompareOrdinal sorts null before any non-null string; for example keys "a" and
          // "b" give a negative value and end the comparison here.
          int c = string.CompareOrdinal(@this.ModuleKey, obj.ModuleKey);
          if (c < 0) {
            return c;
          }
          else {
            if (c > 0) {
              return c;
            }
            else {
                comp = LanguagePrimitives.GenericComparer;
                int c_1 = string.CompareOrdinal(@this.Publisher, obj.Publisher);
                if (c_1 < 0) {
                  return c_1;
                }
                else {
                  if (c_1 > 0) {
                    return c_1;
                  }
                  else {
                      comp = LanguagePrimitives.GenericComparer;
                      int c_2 = string.CompareOrdinal(@this.Name, obj.Name);
                      if (c_2 < 0) {
                        return c_2;
                      }
                      else {
                        if (c_2 > 0) {
                          return c_2;
                        }
                        else {
                            comp = LanguagePrimitives.GenericComparer;
                            int c_3 = string.CompareOrdinal(@this.Version, obj.Version);
                            if (c_3 < 0) {
                              return c_3;
                            }
                            else {
                              if (c_3 > 0) {
                                return c_3;
                              }
                              else {
                                  // Only rows whose four strings all match reach this point, and
                                  // the use count then breaks the tie.
                                  comp = LanguagePrimitives.GenericComparer;
                                  int num = @this.UsedByCount;
                                  int num_1 = obj.UsedByCount;
                                  // Two records that differ only in use count, such as 2 against
                                  // 7, give 0 - 1 = -1.
                                  int c_4 = (num > num_1 ? 1 : 0) - (num < num_1 ? 1 : 0);
                                  if (c_4 < 0) {
                                    return c_4;
                                  }
                                  else {
                                    return c_4;
                                  }
                              }
                            }
                        }
                      }
                  }
                }
            }
          }
      }}
    }
    /// <summary>
    /// Gives the same ordering as CompareUnresolvedModuleRecords and backs the comparer-taking
    /// CompareTo overload.
    /// </summary>
    internal static int CompareUnresolvedModuleRecordFields(UnresolvedModuleRecord @this, UnresolvedModuleRecord objTemp, Microsoft.FSharp.Core.Unit unitVar0) {
      int compareVal = string.CompareOrdinal(@this.ModuleKey, objTemp.ModuleKey);
      if (compareVal < 0) {
        return compareVal;
      }
      else {
        if (compareVal > 0) {
          return compareVal;
        }
        else {
          int compareVal_1 = string.CompareOrdinal(@this.Publisher, objTemp.Publisher);
          if (compareVal_1 < 0) {
            return compareVal_1;
          }
          else {
            if (compareVal_1 > 0) {
              return compareVal_1;
            }
            else {
              int compareVal_2 = string.CompareOrdinal(@this.Name, objTemp.Name);
              if (compareVal_2 < 0) {
                return compareVal_2;
              }
              else {
                if (compareVal_2 > 0) {
                  return compareVal_2;
                }
                else {
                  int compareVal_3 = string.CompareOrdinal(@this.Version, objTemp.Version);
                  if (compareVal_3 < 0) {
                    return compareVal_3;
                  }
                  else {
                    if (compareVal_3 > 0) {
                      return compareVal_3;
                    }
                    else {
                      int x = @this.UsedByCount;
                      int y = objTemp.UsedByCount;
                      // Reduces the integer comparison to -1, 0 or 1, and either branch below
                      // returns it unchanged.
                      int compareVal_4 = (x > y ? 1 : 0) - (x < y ? 1 : 0);
                      if (compareVal_4 < 0) {
                        return compareVal_4;
                      }
                      else {
                        return compareVal_4;
                      }
                    }
                  }
                }
              }
            }
          }
        }
      }
    }
    /// <summary>
    /// Maps each stream name written by dumpAll to the (int, string) result that writeStream
    /// returned for it.
    /// </summary>
    [Serializable, CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class DiagnosticsDumpResult : IEquatable<DiagnosticsDumpResult>, IStructuralEquatable {
      /// <summary>
      /// The dictionary is held by reference, so changes made through the original Dictionary
      /// object are visible here.
      /// </summary>
      internal readonly IReadOnlyDictionary<string, (int, string)> streams;
      [CompilationMapping(SourceConstructFlags.Field, 0)]
      public IReadOnlyDictionary<string, (int, string)> Streams { get { return streams; } }
      public DiagnosticsDumpResult(IReadOnlyDictionary<string, (int, string)> streams) {
        this.streams = streams;
      }

      public override string ToString() {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<DiagnosticsDumpResult, string>>(new PrintfFormat<FSharpFunc<DiagnosticsDumpResult, string>, Microsoft.FSharp.Core.Unit, string, string, DiagnosticsDumpResult>("%+A")).Invoke(this);
      }

      /// <summary>
      /// Hashes Streams through F# generic hashing with the given comparer, so the result depends
      /// on how the dictionary object hashes itself.
      /// </summary>
      public int GetHashCode(System.Collections.IEqualityComparer comp) {
        if (this == null) {
          return 0;
        }
        else {
          int acc = 0;
          acc = -1640531527 + LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<IReadOnlyDictionary<string, (int, string)>>(comp, Streams) + ((acc << 6) + (acc >> 2));
          return acc;
        }
      }

      public sealed override int GetHashCode() {
        return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
      }

      /// <summary>
      /// Equality is delegated wholly to F# generic equality on the Streams value, so it matches
      /// only as far as the dictionary's own Equals does.
      /// </summary>
      public bool Equals(DiagnosticsDumpResult obj, System.Collections.IEqualityComparer comp) {
        if (this == null) {
          return obj == null;
        }
        else {
          if (obj == null) {
            return false;
          }
          else {
            // Uses the caller's comparer, while the typed Equals below uses the ER (equivalence
            // relation) form.
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<IReadOnlyDictionary<string, (int, string)>>(comp, Streams, obj.Streams);
          }
        }
      }

      public bool Equals(object obj, System.Collections.IEqualityComparer comp) {
        var yobj = obj as DiagnosticsDumpResult;
        if (yobj == null) {
          return false;
        }
        else {
          return this.Equals(yobj, comp);
        }
      }

      /// <summary>
      /// Takes the ER path, which treats NaN as equal to itself; that makes no difference for the
      /// int and string values held here.
      /// </summary>
      public bool Equals(DiagnosticsDumpResult obj) {
        if (this == null) {
          return obj == null;
        }
        else {
          if (obj == null) {
            return false;
          }
          else {
            return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<IReadOnlyDictionary<string, (int, string)>>(Streams, obj.Streams);
          }
        }
      }

      public sealed override bool Equals(object obj) {
        var that = obj as DiagnosticsDumpResult;
        if (that == null) {
          return false;
        }
        else {
          return Equals(that);
        }
      }
    }
    /// <summary>
    /// Stateless function object that converts one UnresolvedModuleInfo into a row plus its key
    /// array for dumpUnresolvedModules.
    /// </summary>
    [Serializable]
    internal sealed class UnresolvedModuleRecordMapper : FSharpFunc<UnresolvedModuleInfo, Tuple<UnresolvedModuleRecord, string[]>> {
      internal UnresolvedModuleRecordMapper() {
      }

      /// <summary>
      /// Derives the row key from the module Guid, and counts users as the length of
      /// usedByModuleIds.
      /// </summary>
      public override Tuple<UnresolvedModuleRecord, string[]> Invoke(UnresolvedModuleInfo u) {
        Guid moduleId = u.moduleId;
        // Guid.ToString() gives the hyphenated "D" form, which is canonicalized and then composed
        // into a module key.
        var mk = Identity.composeModuleKey(Normalization.canonicalModuleGuid(moduleId.ToString()));
        // Unwraps the two single-case wrappers, first to KeyHex and then to its string, so the row
        // holds a plain string key.
        Identity.KeyHex keyHex = mk.Item;
        string key = keyHex.Item;
        // The key appears both in the record and as the sole entry of the key array, matching the
        // "moduleKey" key field.
        return Tuple.Create(new UnresolvedModuleRecord(key, u.publisher, u.moduleName, u.moduleVersion, u.usedByModuleIds.Length), new[] { key });
      }

      /// <summary>
      /// One shared instance is enough because Invoke keeps no state between calls.
      /// </summary>
      internal static readonly UnresolvedModuleRecordMapper Instance = new UnresolvedModuleRecordMapper();
    }
  }
}
