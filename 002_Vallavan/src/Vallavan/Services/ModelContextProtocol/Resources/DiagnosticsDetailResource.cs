/*
 * Answers an MCP resource request for one section of workspace diagnostics and defines the
 * immutable records it returns as JSON. GetDiagnosticsDetail first checks workspace readiness,
 * then reads the symbol index once and picks a branch by exact match on the section text. Each
 * known section fills one of the three optional lists of a DiagnosticsDetailInfo: errors come
 * straight from the index, while unresolved modules and nested projects come from a summary
 * aggregated with the graph service and nested project advisories. Any other section yields a
 * not-found JSON that names the valid sections. DiagnosticsDetailInfo and FileObjectEntry carry
 * F#-style structural equality, ordering and hashing over their fields.
 */
using System;
using System.Collections;
using System.Diagnostics;
using ModelContextProtocol.Server;
using Vallavan.Index.Symbol;
using Vallavan.Services.ModelContextProtocol.Tools;
using Vallavan.Services.WorkspaceQuery;
using System.ComponentModel;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Services.ModelContextProtocol.Resources;

namespace Vallavan.Services.ModelContextProtocol.Resources
{
  /// <summary>
  /// Immutable response record whose JSON shape is fixed by the property names and orders below.
  /// Instances are equal, hashed and ordered by all four fields, so two responses for the same
  /// section with equal list contents compare equal.
  /// </summary>
  [Serializable]
  [Description("Detail section of workspace diagnostics.")]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class DiagnosticsDetailInfo :
    IEquatable<DiagnosticsDetailInfo>,
    IStructuralEquatable,
    IComparable<DiagnosticsDetailInfo>,
    IComparable,
    IStructuralComparable
  {
    /// <summary>
    /// Backing field for Section. Like the three list fields below, it is set only by the
    /// constructor, so an instance does not change after creation.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal string sectionName;

    /// <summary>
    /// In GetDiagnosticsDetail this is Some only for the errors section and None (null) for the
    /// other two.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpOption<FSharpList<DiagnosticEntry>> errorEntries;

    /// <summary>
    /// In GetDiagnosticsDetail this is Some only for the unresolved-modules section and None
    /// otherwise.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpOption<FSharpList<UnresolvedModuleEntry>> unresolvedModuleEntries;

    /// <summary>
    /// In GetDiagnosticsDetail this is Some only for the nested-projects section and None
    /// otherwise.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpOption<FSharpList<NestedProjectEntry>> nestedProjectEntries;

    /// <summary>
    /// Serialized first under the key section. Its value is the literal chosen in
    /// GetDiagnosticsDetail.
    /// </summary>
    [Description("Section name (e.g. 'errors', 'unresolved-modules', 'nested-projects').")]
    [CompilationMapping(SourceConstructFlags.Field, 0)]
    [System.Text.Json.Serialization.JsonPropertyName("section")]
    [System.Text.Json.Serialization.JsonPropertyOrder(0)]
    public string Section
    {
      [DebuggerNonUserCode]
      get { return sectionName; }
    }

    [Description("Compilation unit errors. Present only for the 'errors' section.")]
    [CompilationMapping(SourceConstructFlags.Field, 1)]
    [System.Text.Json.Serialization.JsonPropertyName("errors")]
    [System.Text.Json.Serialization.JsonPropertyOrder(1)]
    public FSharpOption<FSharpList<DiagnosticEntry>> Errors
    {
      [DebuggerNonUserCode]
      get { return errorEntries; }
    }

    [Description("Unresolved module dependencies. Present only for the 'unresolved-modules' section.")]
    [CompilationMapping(SourceConstructFlags.Field, 2)]
    [System.Text.Json.Serialization.JsonPropertyName("unresolvedModules")]
    [System.Text.Json.Serialization.JsonPropertyOrder(2)]
    public FSharpOption<FSharpList<UnresolvedModuleEntry>> UnresolvedModules
    {
      [DebuggerNonUserCode]
      get { return unresolvedModuleEntries; }
    }

    [Description("Nested project detections. Present only for the 'nested-projects' section.")]
    [CompilationMapping(SourceConstructFlags.Field, 3)]
    [System.Text.Json.Serialization.JsonPropertyName("nestedProjects")]
    [System.Text.Json.Serialization.JsonPropertyOrder(3)]
    public FSharpOption<FSharpList<NestedProjectEntry>> NestedProjects
    {
      [DebuggerNonUserCode]
      get { return nestedProjectEntries; }
    }

    /// <summary>
    /// Stores the arguments as given, with no validation. Nothing here checks that only one list is
    /// Some or that the section matches the filled list; the caller keeps that pairing.
    /// DynamicDependency keeps fields and properties from being trimmed, so reflection-based
    /// serialization can still find them.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.DynamicDependency(
      System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields |
      System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields |
      System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties |
      System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties,
      typeof(DiagnosticsDetailInfo))]
    public DiagnosticsDetailInfo(string section, FSharpOption<FSharpList<DiagnosticEntry>> errors, FSharpOption<FSharpList<UnresolvedModuleEntry>> unresolvedModules, FSharpOption<FSharpList<NestedProjectEntry>> nestedProjects)
    {
      this.sectionName = section;
      this.errorEntries = errors;
      this.unresolvedModuleEntries = unresolvedModules;
      this.nestedProjectEntries = nestedProjects;
    }

    /// <summary>
    /// Uses F# %+A structured printing, which shows field names and option contents. The JSON
    /// response is produced by ResourceSerializer instead.
    /// </summary>
    public override string ToString()
    {
      return (
        ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<DiagnosticsDetailInfo, string>>(
          new PrintfFormat<FSharpFunc<DiagnosticsDetailInfo, string>, Unit, string, string, DiagnosticsDetailInfo>(
            "%+A"
          )
        )
      ).Invoke(this);
    }
    /// <summary>
    /// Lexicographic order: section compares ordinally, then errors, unresolved modules and nested
    /// projects compare with F# GenericComparer, and the first nonzero result wins. Example: for
    /// sections errors and nested-projects, CompareOrdinal is negative because 'e' &lt; 'n', so
    /// errors sorts first and no list is inspected.
    /// </summary>
    public int CompareTo(DiagnosticsDetailInfo obj)
    {
      if (this != null)
      {
        if (obj != null)
        {
          DiagnosticsDetailInfo obj1 = (DiagnosticsDetailInfo)this;
          DiagnosticsDetailInfo obj2 = (DiagnosticsDetailInfo)obj;
          int stringHash = string.CompareOrdinal(obj1.sectionName, obj2.sectionName);
          if (stringHash < 0)
          {
            return stringHash;
          }
          else
          {
            if (stringHash > 0)
            {
              return stringHash;
            }
            else
            {
              // F# option comparison puts None before Some; two Some values then compare their
              // lists structurally.
              int optionHash = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<FSharpList<DiagnosticEntry>>>(LanguagePrimitives.GenericComparer, obj1.errorEntries, obj2.errorEntries);
              if (optionHash < 0)
              {
                return optionHash;
              }
              else
              {
                if (optionHash > 0)
                {
                  return optionHash;
                }
                else
                {
                  int optionHash1 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<FSharpList<UnresolvedModuleEntry>>>(LanguagePrimitives.GenericComparer, obj1.unresolvedModuleEntries, obj2.unresolvedModuleEntries);
                  if (optionHash1 < 0)
                  {
                    return optionHash1;
                  }
                  else
                  {
                    if (optionHash1 > 0)
                    {
                      return optionHash1;
                    }
                    else
                    {
                      int optionHash2 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<FSharpList<NestedProjectEntry>>>(LanguagePrimitives.GenericComparer, obj1.nestedProjectEntries, obj2.nestedProjectEntries);
                      // The last field decides when all earlier ones tie, so 0 here means all four
                      // fields are equal under this ordering.
                      return optionHash2;
                    }
                  }
                }
              }
            }
          }
        }
        else
        {
          // A non-null instance sorts after null.
          return 1;
        }
      }
      else
      {
        // A null receiver sorts before any instance, and two nulls compare equal.
        if (obj != null)
        {
          return -1;
        }
        else
        {
          return 0;
        }
      }
    }
    /// <summary>
    /// The cast throws InvalidCastException for an object of another type. A null casts to null and
    /// follows the null rules of the typed overload.
    /// </summary>
    public int CompareTo(object obj)
    {
      return this.CompareTo((DiagnosticsDetailInfo)obj);
    }
    /// <summary>
    /// Uses the same field order as the typed overload. The option fields use the supplied
    /// comparer, while section still compares ordinally and ignores comp.
    /// </summary>
    public int CompareTo(object obj, System.Collections.IComparer comp)
    {
      DiagnosticsDetailInfo obj1 = (DiagnosticsDetailInfo)obj;
      if (this != null)
      {
        if ((DiagnosticsDetailInfo)obj != null)
        {
          DiagnosticsDetailInfo obj2 = (DiagnosticsDetailInfo)this;
          DiagnosticsDetailInfo obj3 = (DiagnosticsDetailInfo)obj;
          int stringHash = string.CompareOrdinal(obj2.sectionName, obj3.sectionName);
          if (stringHash < 0)
          {
            return stringHash;
          }
          else
          {
            if (stringHash > 0)
            {
              return stringHash;
            }
            else
            {
              int optionHash = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<FSharpList<DiagnosticEntry>>>(comp, obj2.errorEntries, obj3.errorEntries);
              if (optionHash < 0)
              {
                return optionHash;
              }
              else
              {
                if (optionHash > 0)
                {
                  return optionHash;
                }
                else
                {
                  int optionHash1 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<FSharpList<UnresolvedModuleEntry>>>(comp, obj2.unresolvedModuleEntries, obj3.unresolvedModuleEntries);
                  if (optionHash1 < 0)
                  {
                    return optionHash1;
                  }
                  else
                  {
                    if (optionHash1 > 0)
                    {
                      return optionHash1;
                    }
                    else
                    {
                      int optionHash2 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<FSharpList<NestedProjectEntry>>>(comp, obj2.nestedProjectEntries, obj3.nestedProjectEntries);
                      return optionHash2;
                    }
                  }
                }
              }
            }
          }
        }
        else
        {
          return 1;
        }
      }
      else
      {
        if ((DiagnosticsDetailInfo)obj != null)
        {
          return -1;
        }
        else
        {
          return 0;
        }
      }
    }
    /// <summary>
    /// Folds the fields in reverse declaration order, nestedProjects first and section last. Each
    /// step adds a constant, the field hash and shifted copies of the running value. Starting from
    /// 0, the shift terms vanish, so after the first step num is -1640531527 plus the
    /// nestedProjects hash; later steps mix in num &lt;&lt; 6 and num &gt;&gt; 2.
    /// </summary>
    public int GetHashCode(System.Collections.IEqualityComparer comp)
    {
      if (this != null)
      {
        DiagnosticsDetailInfo obj = (DiagnosticsDetailInfo)this;
        int num = 0;
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<FSharpList<NestedProjectEntry>>>(comp, obj.nestedProjectEntries) + ((num << 6) + (num >> 2)));
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<FSharpList<UnresolvedModuleEntry>>>(comp, obj.unresolvedModuleEntries) + ((num << 6) + (num >> 2)));
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<FSharpList<DiagnosticEntry>>>(comp, obj.errorEntries) + ((num << 6) + (num >> 2)));
        int num2 = -1640531527;
        // Section uses string.GetHashCode rather than comp, and null hashes to 0. On .NET Core,
        // string hashes differ between processes, so these codes are not stable across runs.
        string text = obj.sectionName;
        int stringHashThen =
          ((!((object)text == null)) ? ((object)text).GetHashCode() : 0)
        ;
        num = num2 + (stringHashThen + ((num << 6) + (num >> 2)));
        return num;
      }
      else
      {
        return 0;
      }
    }
    /// <summary>
    /// Delegates to the comparer overload with the F# generic equality comparer.
    /// </summary>
    public sealed override int GetHashCode()
    {
      return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }
    /// <summary>
    /// Compares field by field in declaration order and stops at the first mismatch. Section uses
    /// ordinal string equality, and the option fields use comp.
    /// </summary>
    public bool Equals(DiagnosticsDetailInfo obj, System.Collections.IEqualityComparer comp)
    {
      if (this != null)
      {
        if (obj != null)
        {
          DiagnosticsDetailInfo obj1 = (DiagnosticsDetailInfo)this;
          DiagnosticsDetailInfo obj2 = (DiagnosticsDetailInfo)obj;
          return
            string.Equals(obj1.sectionName, obj2.sectionName) &&
            LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<FSharpList<DiagnosticEntry>>>(comp, obj1.errorEntries, obj2.errorEntries) &&
            LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<FSharpList<UnresolvedModuleEntry>>>(comp, obj1.unresolvedModuleEntries, obj2.unresolvedModuleEntries) &&
            LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<FSharpList<NestedProjectEntry>>>(comp, obj1.nestedProjectEntries, obj2.nestedProjectEntries);
        }
        else
        {
          return false;
        }
      }
      else
      {
        // A null receiver equals only a null argument.
        return (obj == null);
      }
    }
    /// <summary>
    /// The is test fails for null and for other types, so both return false before the typed
    /// overload is reached.
    /// </summary>
    public bool Equals(object obj, System.Collections.IEqualityComparer comp)
    {
      if (!(obj is DiagnosticsDetailInfo))
      {
        return false;
      }
      else
      {
        return this.Equals((DiagnosticsDetailInfo)obj, comp);
      }
    }
    /// <summary>
    /// Same field checks as the comparer overload, but with the F# ER intrinsic, which treats
    /// equality as an equivalence relation (NaN equals NaN) and needs no comparer.
    /// </summary>
    public bool Equals(DiagnosticsDetailInfo obj)
    {
      if (this != null)
      {
        if (obj != null)
        {
          DiagnosticsDetailInfo obj1 = (DiagnosticsDetailInfo)this;
          DiagnosticsDetailInfo obj2 = (DiagnosticsDetailInfo)obj;
          return
            string.Equals(obj1.sectionName, obj2.sectionName) &&
            LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<FSharpList<DiagnosticEntry>>>(obj1.errorEntries, obj2.errorEntries) &&
            LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<FSharpList<UnresolvedModuleEntry>>>(obj1.unresolvedModuleEntries, obj2.unresolvedModuleEntries) &&
            LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<FSharpList<NestedProjectEntry>>>(obj1.nestedProjectEntries, obj2.nestedProjectEntries);
        }
        else
        {
          return false;
        }
      }
      else
      {
        return (obj == null);
      }
    }
    /// <summary>
    /// This override is what dictionaries and ordinary collections call, and it pairs with
    /// GetHashCode() above.
    /// </summary>
    public sealed override bool Equals(object obj)
    {
      if (!(obj is DiagnosticsDetailInfo))
      {
        return false;
      }
      else
      {
        return this.Equals((DiagnosticsDetailInfo)obj);
      }
    }
  }

  /// <summary>
  /// MCP resource type whose one method serves the diagnostics detail URI. The two providers come
  /// in through the constructor and are read on each request, so a response reflects provider state
  /// at call time.
  /// </summary>
  [Serializable]
  [Sealed]
  [McpServerResourceType]
  [CompilationMapping(SourceConstructFlags.ObjectType)]
  public sealed class DiagnosticsDetailResource
  {
    /// <summary>
    /// Supplies readiness state, the symbol index and the nested project advisories.
    /// </summary>
    internal IMcpWorkspaceProvider workspaceProvider;

    /// <summary>
    /// Maps an index to the graph service used by the two aggregated sections.
    /// </summary>
    internal McpGraphServiceProvider graphProvider;

    public DiagnosticsDetailResource(IMcpWorkspaceProvider workspaceProvider, McpGraphServiceProvider graphProvider)
    {
      this.workspaceProvider = workspaceProvider;
      this.graphProvider = graphProvider;
    }

    /// <summary>
    /// The {section} segment of the URI binds to section. Readiness is checked before Symbols is
    /// read, so an unready workspace gets the not-ready JSON without the index being touched.
    /// </summary>
    [McpServerResource(UriTemplate = "mcp://workspace/diagnostics/detail/{section}", Name = "workspace_diagnostics_detail", Title = "Workspace Diagnostics Detail", MimeType = "application/json"), Description("Detailed workspace diagnostics for a specific section: 'errors' (compilation unit errors with file paths and messages: parse failures and objects the index left out), 'unresolved-modules' (unresolved module dependencies with publisher/name/version), or 'nested-projects' (nested project detections with severity). Use after reading the summary to drill into specific problems. An unknown section returns the list of valid sections.")]
    public string GetDiagnosticsDetail(string section)
    {
      // tryNotReadyJson returns Some JSON while the workspace is not ready. F# None is represented
      // as null, hence the null test below.
      FSharpOption<string> notReady = ResourceReadiness.tryNotReadyJson("Workspace diagnostics detail", this.workspaceProvider);
      if (notReady != null)
      {
        return notReady.Value;
      }
      else
      {
        // Read once and passed to every later call in this request, so ServiceFor and aggregate
        // see the same index value.
        WorkspaceSymbolIndex index = this.workspaceProvider.Symbols;
        // Matching is exact and case-sensitive: 'Errors' or ' errors' falls through to the unknown
        // branch.
        if (string.Equals(section, "errors"))
        {
          // Errors are built from the index alone, without the graph service or aggregate.
          DiagnosticsDetailInfo response = new DiagnosticsDetailInfo("errors", FSharpOption<FSharpList<DiagnosticEntry>>.Some(DiagnosticsHelpers.buildErrors(index)), null, null);
          return ResourceSerializer.toJson<DiagnosticsDetailInfo>(response);
        }
        else
        {
          if (string.Equals(section, "unresolved-modules"))
          {
            // This section and nested-projects build the same summary and then keep one part of
            // it. The aggregate runs anew on each such request.
            WorkspaceDiagnosticsSummary diagnostics = DiagnosticsQuery.aggregate(index, this.graphProvider.ServiceFor(index), this.workspaceProvider.NestedProjectAdvisories);
            DiagnosticsDetailInfo response = new DiagnosticsDetailInfo("unresolved-modules", null, FSharpOption<FSharpList<UnresolvedModuleEntry>>.Some(DiagnosticsHelpers.buildUnresolvedModules(diagnostics)), null);
            return ResourceSerializer.toJson<DiagnosticsDetailInfo>(response);
          }
          else
          {
            if (string.Equals(section, "nested-projects"))
            {
              WorkspaceDiagnosticsSummary diagnostics = DiagnosticsQuery.aggregate(index, this.graphProvider.ServiceFor(index), this.workspaceProvider.NestedProjectAdvisories);
              DiagnosticsDetailInfo response = new DiagnosticsDetailInfo("nested-projects", null, null, FSharpOption<FSharpList<NestedProjectEntry>>.Some(DiagnosticsHelpers.buildNestedProjects(diagnostics)));
              return ResourceSerializer.toJson<DiagnosticsDetailInfo>(response);
            }
            else
            {
              // A null section also lands here, because string.Equals with null is false for every
              // literal; concatenation then renders it as empty, giving "Unknown diagnostics
              // section ''. Valid sections: …". If sections held a and b, the message would end
              // "Valid sections: a, b.".
              string valid = string.Join(", ", DiagnosticsHelpers.sections);
              // The section list is passed again as structured data alongside the message text.
              return (
                ResourceNotFound.json(
                  (((("Unknown diagnostics section '" + section) + "'. Valid sections: ") + valid) + ".")
                , FSharpOption<FSharpList<string>>.Some(DiagnosticsHelpers.sections)
                )
              );
            }
          }
        }
      }
    }
  }
}

namespace Vallavan.Services.ModelContextProtocol.Resources
{
  /// <summary>
  /// Immutable record for an object found in a source file. Equality and order use kind, then name,
  /// then id, and both string fields compare case-sensitively.
  /// </summary>
  [Serializable]
  [Description("An AL object defined in a source file.")]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class FileObjectEntry :
    IEquatable<FileObjectEntry>,
    IStructuralEquatable,
    IComparable<FileObjectEntry>,
    IComparable,
    IStructuralComparable
  {
    /// <summary>
    /// Set only by the constructor, as are name and id.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal string objectKind;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal string objectName;

    /// <summary>
    /// None when the object has no ID. In comparisons, None sorts before any Some.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpOption<int> objectId;

    [Description("Object kind (e.g., Table, Page, Codeunit).")]
    [CompilationMapping(SourceConstructFlags.Field, 0)]
    [System.Text.Json.Serialization.JsonPropertyName("kind")]
    [System.Text.Json.Serialization.JsonPropertyOrder(0)]
    public string Kind
    {
      [DebuggerNonUserCode]
      get { return objectKind; }
    }

    [Description("Object name.")]
    [CompilationMapping(SourceConstructFlags.Field, 1)]
    [System.Text.Json.Serialization.JsonPropertyName("name")]
    [System.Text.Json.Serialization.JsonPropertyOrder(1)]
    public string Name
    {
      [DebuggerNonUserCode]
      get { return objectName; }
    }

    [Description("Object ID, if assigned.")]
    [CompilationMapping(SourceConstructFlags.Field, 2)]
    [System.Text.Json.Serialization.JsonPropertyName("id")]
    [System.Text.Json.Serialization.JsonPropertyOrder(2)]
    public FSharpOption<int> Id
    {
      [DebuggerNonUserCode]
      get { return objectId; }
    }

    /// <summary>
    /// Stores the values unchanged. DynamicDependency keeps fields and properties from being
    /// trimmed, so reflection-based serialization can find them.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.DynamicDependency(
      System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields |
      System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields |
      System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties |
      System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties,
      typeof(FileObjectEntry))]
    public FileObjectEntry(string kind, string name, FSharpOption<int> id)
    {
      this.objectKind = kind;
      this.objectName = name;
      this.objectId = id;
    }

    public override string ToString()
    {
      return (
        ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<FileObjectEntry, string>>(
          new PrintfFormat<FSharpFunc<FileObjectEntry, string>, Unit, string, string, FileObjectEntry>(
            "%+A"
          )
        )
      ).Invoke(this);
    }
    /// <summary>
    /// Kind compares ordinally first, so Codeunit &lt; Page &lt; Table because 'C' &lt; 'P' &lt;
    /// 'T', and Table sorts before table because uppercase letters have lower codes. Ties fall to
    /// name, then id.
    /// </summary>
    public int CompareTo(FileObjectEntry obj)
    {
      if (this != null)
      {
        if (obj != null)
        {
          FileObjectEntry obj1 = (FileObjectEntry)this;
          FileObjectEntry obj2 = (FileObjectEntry)obj;
          int stringHash = string.CompareOrdinal(obj1.objectKind, obj2.objectKind);
          if (stringHash < 0)
          {
            return stringHash;
          }
          else
          {
            if (stringHash > 0)
            {
              return stringHash;
            }
            else
            {
              int stringHash1 = string.CompareOrdinal(obj1.objectName, obj2.objectName);
              if (stringHash1 < 0)
              {
                return stringHash1;
              }
              else
              {
                if (stringHash1 > 0)
                {
                  return stringHash1;
                }
                else
                {
                  // Entries with equal kind and name but ids None and Some 5 order the None entry
                  // first.
                  int optionHash = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<int>>(LanguagePrimitives.GenericComparer, obj1.objectId, obj2.objectId);
                  return optionHash;
                }
              }
            }
          }
        }
        else
        {
          // A non-null instance sorts after null.
          return 1;
        }
      }
      else
      {
        // A null receiver sorts before any instance, and two nulls compare equal.
        if (obj != null)
        {
          return -1;
        }
        else
        {
          return 0;
        }
      }
    }
    /// <summary>
    /// A non-FileObjectEntry argument throws InvalidCastException at the cast.
    /// </summary>
    public int CompareTo(object obj)
    {
      return this.CompareTo((FileObjectEntry)obj);
    }
    /// <summary>
    /// Here comp applies only to the id; kind and name stay ordinal.
    /// </summary>
    public int CompareTo(object obj, System.Collections.IComparer comp)
    {
      FileObjectEntry obj1 = (FileObjectEntry)obj;
      if (this != null)
      {
        if ((FileObjectEntry)obj != null)
        {
          FileObjectEntry obj2 = (FileObjectEntry)this;
          FileObjectEntry obj3 = (FileObjectEntry)obj;
          int stringHash = string.CompareOrdinal(obj2.objectKind, obj3.objectKind);
          if (stringHash < 0)
          {
            return stringHash;
          }
          else
          {
            if (stringHash > 0)
            {
              return stringHash;
            }
            else
            {
              int stringHash1 = string.CompareOrdinal(obj2.objectName, obj3.objectName);
              if (stringHash1 < 0)
              {
                return stringHash1;
              }
              else
              {
                if (stringHash1 > 0)
                {
                  return stringHash1;
                }
                else
                {
                  int optionHash = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<int>>(comp, obj2.objectId, obj3.objectId);
                  return optionHash;
                }
              }
            }
          }
        }
        else
        {
          return 1;
        }
      }
      else
      {
        if ((FileObjectEntry)obj != null)
        {
          return -1;
        }
        else
        {
          return 0;
        }
      }
    }
    /// <summary>
    /// Folds in reverse order: id, then name, then kind. The strings use their own GetHashCode,
    /// with null as 0, so comp affects only the id term.
    /// </summary>
    public int GetHashCode(System.Collections.IEqualityComparer comp)
    {
      if (this != null)
      {
        FileObjectEntry obj = (FileObjectEntry)this;
        int num = 0;
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<int>>(comp, obj.objectId) + ((num << 6) + (num >> 2)));
        int num1 = -1640531527;
        string text = obj.objectName;
        int stringHashThen =
          ((!((object)text == null)) ? ((object)text).GetHashCode() : 0)
        ;
        num = num1 + (stringHashThen + ((num << 6) + (num >> 2)));
        int num2 = -1640531527;
        text = obj.objectKind;
        int stringHashThen1 =
          ((!((object)text == null)) ? ((object)text).GetHashCode() : 0)
        ;
        num = num2 + (stringHashThen1 + ((num << 6) + (num >> 2)));
        return num;
      }
      else
      {
        return 0;
      }
    }
    /// <summary>
    /// Delegates to the comparer overload with the F# generic equality comparer.
    /// </summary>
    public sealed override int GetHashCode()
    {
      return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }
    /// <summary>
    /// Short-circuits on kind first, so entries of different kinds never compare names or ids.
    /// </summary>
    public bool Equals(FileObjectEntry obj, System.Collections.IEqualityComparer comp)
    {
      if (this != null)
      {
        if (obj != null)
        {
          FileObjectEntry obj1 = (FileObjectEntry)this;
          FileObjectEntry obj2 = (FileObjectEntry)obj;
          return
            string.Equals(obj1.objectKind, obj2.objectKind) &&
            string.Equals(obj1.objectName, obj2.objectName) &&
            LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<int>>(comp, obj1.objectId, obj2.objectId);
        }
        else
        {
          return false;
        }
      }
      else
      {
        return (obj == null);
      }
    }
    /// <summary>
    /// Null and other types fail the is test and return false.
    /// </summary>
    public bool Equals(object obj, System.Collections.IEqualityComparer comp)
    {
      if (!(obj is FileObjectEntry))
      {
        return false;
      }
      else
      {
        return this.Equals((FileObjectEntry)obj, comp);
      }
    }
    /// <summary>
    /// Same checks as above, with the F# ER intrinsic for the id instead of a supplied comparer.
    /// </summary>
    public bool Equals(FileObjectEntry obj)
    {
      if (this != null)
      {
        if (obj != null)
        {
          FileObjectEntry obj1 = (FileObjectEntry)this;
          FileObjectEntry obj2 = (FileObjectEntry)obj;
          return
            string.Equals(obj1.objectKind, obj2.objectKind) &&
            string.Equals(obj1.objectName, obj2.objectName) &&
            LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<int>>(obj1.objectId, obj2.objectId);
        }
        else
        {
          return false;
        }
      }
      else
      {
        return (obj == null);
      }
    }
    /// <summary>
    /// Used by dictionaries and ordinary collections, and paired with GetHashCode() above.
    /// </summary>
    public sealed override bool Equals(object obj)
    {
      if (!(obj is FileObjectEntry))
      {
        return false;
      }
      else
      {
        return this.Equals((FileObjectEntry)obj);
      }
    }
  }
}
