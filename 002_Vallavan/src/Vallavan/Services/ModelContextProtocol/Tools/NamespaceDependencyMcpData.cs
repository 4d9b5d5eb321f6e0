/*
 * Defines the immutable data passed in and out of a namespace dependency query. A Request carries
 * the namespace name plus optional direction, transitive flag, module filter and paging. Each
 * DependencyEntry describes one related namespace, and FindNamespaceDependenciesResult holds
 * concrete direction and transitive values, a total count, one page of entries and paging
 * metadata. All three types are set only through their constructors and give structural equality,
 * hashing and ordering field by field in declaration order. Static helpers on the enclosing class
 * carry the Request and DependencyEntry comparisons.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Text.Json.Serialization;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Services.ModelContextProtocol.Data;


namespace Vallavan.Services.ModelContextProtocol.Tools;

[RequireQualifiedAccess]
[CompilationMapping(SourceConstructFlags.Module)]
public static partial class NamespaceDependencyMcpData
{
  /// <summary>
  /// Entry point for Request.CompareTo(Request), called only after both sides are known to be
  /// non-null. It fixes the comparer to the F# GenericComparer, so ordering needs no comparer from
  /// the caller.
  /// </summary>
  internal static int CompareRequests(Request left, Request right, Unit unitVar)
  {
    return CompareRequestsWithComparer(LanguagePrimitives.GenericComparer, left, right, unitVar);
  }

  /// <summary>
  /// Compares key by key and returns the first nonzero result: namespaceName, then direction,
  /// transitive, moduleId and paging. For example, "A.B" against "A.C" is decided by the name
  /// alone, whatever the options hold. Under F# generic comparison an option that is None sorts
  /// before any Some.
  /// </summary>
  internal static int CompareRequestsWithComparer(IComparer comp, Request left, Request right, Unit unitVar)
  {
    // Ordinal comparison works on UTF-16 code units, so it is case-sensitive and ignores culture.
    // For example, "a" (97) sorts after "B" (66). A null name sorts before every non-null name,
    // including the empty name used for the global scope.
    int num = string.CompareOrdinal(left.namespaceName, right.namespaceName);
    if (num != 0)
    {
      return num;
    }
    // Direction is compared through comp, so an omitted direction (None) orders before an explicit
    // one.
    num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<McpDirection>>(comp, left.direction, right.direction);
    if (num != 0)
    {
      return num;
    }
    num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<bool>>(comp, left.transitive, right.transitive);
    if (num != 0)
    {
      return num;
    }
    num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<Guid>>(comp, left.moduleId, right.moduleId);
    if (num != 0)
    {
      return num;
    }
    // Paging is the last key and is compared by generic comparison through comp. Two requests
    // differing only in page options therefore still get a stable, nonzero order.
    return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<McpPagination.PageOptions>>(comp, left.paging, right.paging);
  }

  /// <summary>
  /// Routes through DependencyEntry's IComparer overload with the F# GenericComparer, so the typed
  /// and comparer-based comparisons share one implementation. A null right side yields 1 in that
  /// overload.
  /// </summary>
  internal static int CompareDependencyEntries(DependencyEntry left, DependencyEntry right, Unit unitVar)
  {
    return left.CompareTo(right, LanguagePrimitives.GenericComparer);
  }

  /// <summary>
  /// Input record for the query. Only the namespace name is mandatory, and every other field is an
  /// F# option that stays None when the caller leaves it out.
  /// </summary>
  [Serializable]
  [Description("Request to find namespace-level dependencies.")]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class Request : IEquatable<Request>, IStructuralEquatable, IComparable<Request>, IComparable, IStructuralComparable
  {
    /// <summary>
    /// The backing fields are internal so the static comparison helpers on the enclosing class can
    /// read them directly. DebuggerBrowsable hides them so a debugger shows only the properties.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal string namespaceName;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpOption<McpDirection> direction;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpOption<bool> transitive;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpOption<Guid> moduleId;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpOption<McpPagination.PageOptions> paging;

    /// <summary>
    /// DynamicDependency keeps the public and non-public fields and properties of this type through
    /// trimming, so reflection-based JSON and %A formatting can still find them. Because the
    /// properties are get-only, System.Text.Json can only bind through this constructor, and that
    /// depends on the parameter names matching the JSON property names.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Services.ModelContextProtocol.Tools.NamespaceDependencyMcpData.Request))]
    public Request(string namespaceName, FSharpOption<McpDirection> direction, FSharpOption<bool> transitive, FSharpOption<Guid> moduleId, FSharpOption<McpPagination.PageOptions> paging)
    {
      // No argument is checked. A null namespaceName is tolerated by the ordinal comparison,
      // string.Equals and the hash, where it contributes 0.
      this.namespaceName = namespaceName;
      this.direction = direction;
      this.transitive = transitive;
      this.moduleId = moduleId;
      this.paging = paging;
    }
    /// <summary>
    /// JsonPropertyOrder 0 to 4 follows the CompilationMapping field indices, so the JSON property
    /// order matches the record's declaration order.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Field, 0)]
    [Description("The fully qualified namespace name to query dependencies for (e.g. 'Microsoft.Sales'). The empty name queries the global scope.")]
    [JsonPropertyName("namespaceName")]
    [JsonPropertyOrder(0)]
    public string NamespaceName { [DebuggerNonUserCode] get { return namespaceName; } }

    /// <summary>
    /// Stays None when omitted. The result's Direction field is not optional, so a concrete value
    /// has to be supplied when a result is built.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Field, 1)]
    [Description("Direction: 'out' for the namespaces this one depends on (the default), 'in' for the namespaces that depend on it.")]
    [JsonPropertyName("direction")]
    [JsonPropertyOrder(1)]
    public FSharpOption<McpDirection> Direction { [DebuggerNonUserCode] get { return direction; } }

    [CompilationMapping(SourceConstructFlags.Field, 2)]
    [Description("Optional: if true, returns the transitive closure of dependencies instead of only direct dependencies. Default is false.")]
    [JsonPropertyName("transitive")]
    [JsonPropertyOrder(2)]
    public FSharpOption<bool> Transitive { [DebuggerNonUserCode] get { return transitive; } }

    /// <summary>
    /// None means no module filter. Some holds exactly one module id, so filtering by several
    /// modules is not expressible in one request.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Field, 3)]
    [Description("Optional scoping filter: only include dependent namespaces that contribute objects from the given module id. Useful for narrowing cross-module noise.")]
    [JsonPropertyName("moduleId")]
    [JsonPropertyOrder(3)]
    public FSharpOption<Guid> ModuleId { [DebuggerNonUserCode] get { return moduleId; } }

    /// <summary>
    /// Carried through unchanged. The shape of PageOptions comes from McpPagination in the Data
    /// namespace.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Field, 4)]
    [Description("Optional: page the rows. See mcp://tools/guide/result-size-and-paging.")]
    [JsonPropertyName("paging")]
    [JsonPropertyOrder(4)]
    public FSharpOption<McpPagination.PageOptions> Paging { [DebuggerNonUserCode] get { return paging; } }

    /// <summary>
    /// The F# "%+A" format prints the record with its field names and nested values, in the order
    /// given by the CompilationMapping field indices.
    /// </summary>
    public override string ToString()
    {
      return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Services.ModelContextProtocol.Tools.NamespaceDependencyMcpData.Request, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Services.ModelContextProtocol.Tools.NamespaceDependencyMcpData.Request, string>, global::Microsoft.FSharp.Core.Unit, string, string, global::Vallavan.Services.ModelContextProtocol.Tools.NamespaceDependencyMcpData.Request>("%+A")).Invoke(this);
    }

    /// <summary>
    /// Handles nulls before delegating. A non-null instance against a null argument gives 1, and
    /// two nulls give 0.
    /// </summary>
    public int CompareTo(Request obj)
    {
      if (this is not null)
      {
        if (obj is not null)
        {
          return NamespaceDependencyMcpData.CompareRequests(this, obj, null);
        }
        else
        {
          return 1;
        }
      }
      else
      {
        if (obj is not null)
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
    /// The cast throws InvalidCastException for any object that is not a Request. A null argument
    /// casts to null and yields 1.
    /// </summary>
    public int CompareTo(object obj)
    {
      return CompareTo((Request)obj);
    }

    /// <summary>
    /// Same null rules as the typed overload, but the caller's comparer is passed down for the
    /// option fields. The cast runs first, so a wrong type throws before any comparison starts.
    /// </summary>
    public int CompareTo(object obj, global::System.Collections.IComparer comp)
    {
      global::Vallavan.Services.ModelContextProtocol.Tools.NamespaceDependencyMcpData.Request objTemp = (global::Vallavan.Services.ModelContextProtocol.Tools.NamespaceDependencyMcpData.Request)obj;
      if (this is not null)
      {
        if ((global::Vallavan.Services.ModelContextProtocol.Tools.NamespaceDependencyMcpData.Request)obj is not null)
        {
          return NamespaceDependencyMcpData.CompareRequestsWithComparer(comp, this, objTemp, null);
        }
        else
        {
          return 1;
        }
      }
      else
      {
        if ((global::Vallavan.Services.ModelContextProtocol.Tools.NamespaceDependencyMcpData.Request)obj is not null)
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
    /// Folds the fields from last to first, so namespaceName is mixed in at the final step. Each
    /// step computes num = C + (fieldHash + (num &lt;&lt; 6) + (num &gt;&gt; 2)), where C is the
    /// constant shown. On the first step num is 0, so the result is just C plus the paging hash.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
      if (this is not null)
      {
        int num = 0;
        // The option fields are hashed with comp, keeping the hash consistent with Equals(object,
        // IEqualityComparer) under the same comparer.
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<McpPagination.PageOptions>>(comp, paging) + ((num << 6) + (num >> 2)));
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<Guid>>(comp, moduleId) + ((num << 6) + (num >> 2)));
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<bool>>(comp, transitive) + ((num << 6) + (num >> 2)));
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<McpDirection>>(comp, direction) + ((num << 6) + (num >> 2)));
        // The name uses string.GetHashCode rather than comp. On .NET Core string hashes vary
        // between processes, so this value must not be persisted or compared across runs.
        return -1640531527 + ((namespaceName is null ? 0 : namespaceName.GetHashCode()) + ((num << 6) + (num >> 2)));
      }
      return 0;
    }

    /// <summary>
    /// Hashes through the F# GenericEqualityComparer, so records that are structurally equal
    /// produce the same hash when used as dictionary or set keys.
    /// </summary>
    public sealed override int GetHashCode()
    {
      return ((global::System.Collections.IStructuralEquatable)this).GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// Compares in declaration order and stops at the first mismatch. The name is compared
    /// ordinally by string.Equals rather than through comp, and only the option fields use the
    /// supplied comparer.
    /// </summary>
    public bool Equals(Request obj, IEqualityComparer comp)
    {
      if (this is not null)
      {
        if (obj is not null)
        {
          if (string.Equals(namespaceName, obj.namespaceName))
          {
            if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<McpDirection>>(comp, direction, obj.direction))
            {
              if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<bool>>(comp, transitive, obj.transitive))
              {
                if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<Guid>>(comp, moduleId, obj.moduleId))
                {
                  return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<McpPagination.PageOptions>>(comp, paging, obj.paging);
                }
                else
                {
                  return false;
                }
              }
              else
              {
                return false;
              }
            }
            else
            {
              return false;
            }
          }
          else
          {
            return false;
          }
        }
        else
        {
          return false;
        }
      }
      else
      {
        if (obj is null)
        {
          return true;
        }
        else
        {
          return false;
        }
      }
    }

    /// <summary>
    /// A null or non-Request argument simply returns false here, unlike CompareTo(object), which
    /// throws on a wrong type.
    /// </summary>
    public bool Equals(object obj, global::System.Collections.IEqualityComparer comp)
    {
      Request objTemp = obj as Request;
      if (objTemp is not null)
      {
        return Equals(objTemp, comp);
      }
      else
      {
        return false;
      }
    }

    /// <summary>
    /// Uses F# ER equality for each option field instead of a supplied comparer. Otherwise it
    /// follows the same order and null rules as the comparer-based overload.
    /// </summary>
    public bool Equals(Request obj)
    {
      if (this is not null)
      {
        if (obj is not null)
        {
          if (string.Equals(namespaceName, obj.namespaceName))
          {
            if (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<McpDirection>>(direction, obj.direction))
            {
              if (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<bool>>(transitive, obj.transitive))
              {
                if (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<Guid>>(moduleId, obj.moduleId))
                {
                  return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<McpPagination.PageOptions>>(paging, obj.paging);
                }
                else
                {
                  return false;
                }
              }
              else
              {
                return false;
              }
            }
            else
            {
              return false;
            }
          }
          else
          {
            return false;
          }
        }
        else
        {
          return false;
        }
      }
      else
      {
        if (obj is null)
        {
          return true;
        }
        else
        {
          return false;
        }
      }
    }

    /// <summary>
    /// The as-cast turns a wrong type or null into false, and a Request goes to the typed Equals.
    /// </summary>
    public sealed override bool Equals(object obj)
    {
      Request objTemp = obj as Request;
      if (objTemp is not null)
      {
        return Equals(objTemp);
      }
      else
      {
        return false;
      }
    }
  }

  /// <summary>
  /// One row of the answer, describing one related namespace, how many objects it holds and which
  /// modules contribute them.
  /// </summary>
  [Serializable]
  [Description("A namespace dependency entry.")]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class DependencyEntry : IEquatable<DependencyEntry>, IStructuralEquatable, IComparable<DependencyEntry>, IComparable, IStructuralComparable
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal string namespaceName;

    /// <summary>
    /// Kept separate from namespaceName so equality and ordering can tell an empty-named
    /// global-scope row from a non-global row that has the same empty name.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal bool isGlobalScope;

    /// <summary>
    /// Compared and hashed as a plain int, with no range check, so negative values are accepted.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int objectCount;

    /// <summary>
    /// An F# list, so order matters: [a; b] and [b; a] are neither equal nor tied in comparison.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpList<Guid> moduleIds;

    /// <summary>
    /// Same trimming and constructor-binding rules as Request: the JSON binding depends on these
    /// parameter names.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Services.ModelContextProtocol.Tools.NamespaceDependencyMcpData.DependencyEntry))]
    public DependencyEntry(string namespaceName, bool isGlobalScope, int objectCount, FSharpList<Guid> moduleIds)
    {
      this.namespaceName = namespaceName;
      this.isGlobalScope = isGlobalScope;
      this.objectCount = objectCount;
      this.moduleIds = moduleIds;
    }
    [CompilationMapping(SourceConstructFlags.Field, 0)]
    [Description("The fully qualified name of the related namespace, empty for the global scope. Read 'isGlobalScope' rather than testing for the empty name.")]
    [JsonPropertyName("namespaceName")]
    [JsonPropertyOrder(0)]
    public string NamespaceName { [DebuggerNonUserCode] get { return namespaceName; } }

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    [Description("True on the row for the global scope: the objects that declare no namespace at all. Its empty 'namespaceName' is what the request takes to query that scope.")]
    [JsonPropertyName("isGlobalScope")]
    [JsonPropertyOrder(1)]
    public bool IsGlobalScope { [DebuggerNonUserCode] get { return isGlobalScope; } }

    [CompilationMapping(SourceConstructFlags.Field, 2)]
    [Description("Number of objects in the related namespace.")]
    [JsonPropertyName("objectCount")]
    [JsonPropertyOrder(2)]
    public int ObjectCount { [DebuggerNonUserCode] get { return objectCount; } }

    [CompilationMapping(SourceConstructFlags.Field, 3)]
    [Description("Module identifiers that contribute objects to the related namespace.")]
    [JsonPropertyName("moduleIds")]
    [JsonPropertyOrder(3)]
    public FSharpList<Guid> ModuleIds { [DebuggerNonUserCode] get { return moduleIds; } }

    /// <summary>
    /// Structured "%+A" output with field names, and the moduleIds list is printed element by
    /// element.
    /// </summary>
    public override string ToString()
    {
      return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Services.ModelContextProtocol.Tools.NamespaceDependencyMcpData.DependencyEntry, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Services.ModelContextProtocol.Tools.NamespaceDependencyMcpData.DependencyEntry, string>, global::Microsoft.FSharp.Core.Unit, string, string, global::Vallavan.Services.ModelContextProtocol.Tools.NamespaceDependencyMcpData.DependencyEntry>("%+A")).Invoke(this);
    }

    /// <summary>
    /// Only the instance is checked here, and the argument goes straight to
    /// CompareDependencyEntries. A null argument reaches the IComparer overload, which returns 1
    /// for it.
    /// </summary>
    public int CompareTo(DependencyEntry obj)
    {
      if (this is not null)
      {
        return NamespaceDependencyMcpData.CompareDependencyEntries(this, obj, null);
      }
      else
      {
        if (obj is not null)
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
    /// Throws InvalidCastException for non-DependencyEntry objects. A null argument yields 1
    /// through the typed overload.
    /// </summary>
    public int CompareTo(object obj)
    {
      return CompareTo((DependencyEntry)obj);
    }

    /// <summary>
    /// Orders by namespaceName (ordinal), then isGlobalScope, then objectCount, then moduleIds, and
    /// the first nonzero result wins.
    /// </summary>
    public int CompareTo(object obj, global::System.Collections.IComparer comp)
    {
      global::Vallavan.Services.ModelContextProtocol.Tools.NamespaceDependencyMcpData.DependencyEntry objTemp = (global::Vallavan.Services.ModelContextProtocol.Tools.NamespaceDependencyMcpData.DependencyEntry)obj;
      if (this is not null)
      {
        if ((global::Vallavan.Services.ModelContextProtocol.Tools.NamespaceDependencyMcpData.DependencyEntry)obj is not null)
        {
          int num;
          // Because the comparison is ordinal, the empty name sorts before any non-empty one. For
          // example, "" against "Microsoft.Sales" is negative, which puts the global-scope row
          // first.
          num = string.CompareOrdinal(namespaceName, objTemp.namespaceName);
          if (num < 0)
          {
            return num;
          }
          else
          {
            if (num > 0)
            {
              return num;
            }
            else
            {
              // The flags are converted to 0 or 1 and subtracted, so the result is -1, 0 or 1.
              // When the names tie, false orders before true.
              num = ((isGlobalScope ? 1 : 0) - (objTemp.isGlobalScope ? 1 : 0));
              if (num < 0)
              {
                return num;
              }
              else
              {
                if (num > 0)
                {
                  return num;
                }
                else
                {
                  // Uses an explicit three-way test instead of subtraction. int.MaxValue - (-1)
                  // would overflow and flip the sign, while this always gives -1, 0 or 1.
                  num = ((objectCount > objTemp.objectCount) ? 1 : (objectCount < objTemp.objectCount) ? (-1) : 0);
                  if (num < 0)
                  {
                    return num;
                  }
                  else
                  {
                    if (num > 0)
                    {
                      return num;
                    }
                    else
                    {
                      // The F# list comparison is lexicographic and compares each Guid through
                      // comp. A list that is a prefix of another sorts first, so [a] orders before
                      // [a; b].
                      return moduleIds.CompareTo(objTemp.moduleIds, comp);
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
        if ((global::Vallavan.Services.ModelContextProtocol.Tools.NamespaceDependencyMcpData.DependencyEntry)obj is not null)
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
    /// Mixes moduleIds first and namespaceName last, using the same step formula as Request. The
    /// objectCount value and the 0 or 1 flag are added directly as their own hashes.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
      if (this is not null)
      {
        int num = 0;
        num = -1640531527 + (moduleIds.GetHashCode(comp) + ((num << 6) + (num >> 2)));
        num = -1640531527 + (objectCount + ((num << 6) + (num >> 2)));
        num = -1640531527 + ((isGlobalScope ? 1 : 0) + ((num << 6) + (num >> 2)));
        return -1640531527 + ((namespaceName is null ? 0 : namespaceName.GetHashCode()) + ((num << 6) + (num >> 2)));
      }
      return 0;
    }

    /// <summary>
    /// Delegates to the comparer overload with the F# GenericEqualityComparer, so equal entries
    /// hash alike.
    /// </summary>
    public sealed override int GetHashCode()
    {
      return ((global::System.Collections.IStructuralEquatable)this).GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// Scalar fields are compared first because they are cheap. The moduleIds list is compared
    /// last, element by element, through comp.
    /// </summary>
    public bool Equals(DependencyEntry obj, IEqualityComparer comp)
    {
      if (this is not null)
      {
        if (obj is not null)
        {
          if (string.Equals(namespaceName, obj.namespaceName))
          {
            if (isGlobalScope == obj.isGlobalScope)
            {
              if (objectCount == obj.objectCount)
              {
                return moduleIds.Equals(obj.moduleIds, comp);
              }
              else
              {
                return false;
              }
            }
            else
            {
              return false;
            }
          }
          else
          {
            return false;
          }
        }
        else
        {
          return false;
        }
      }
      else
      {
        if (obj is null)
        {
          return true;
        }
        else
        {
          return false;
        }
      }
    }

    /// <summary>
    /// Returns false for null or foreign types instead of throwing.
    /// </summary>
    public bool Equals(object obj, global::System.Collections.IEqualityComparer comp)
    {
      DependencyEntry objTemp = obj as DependencyEntry;
      if (objTemp is not null)
      {
        return Equals(objTemp, comp);
      }
      else
      {
        return false;
      }
    }

    /// <summary>
    /// Same order as the comparer overload, but the module list is compared with F# ER equality.
    /// </summary>
    public bool Equals(DependencyEntry obj)
    {
      if (this is not null)
      {
        if (obj is not null)
        {
          if (string.Equals(namespaceName, obj.namespaceName))
          {
            if (isGlobalScope == obj.isGlobalScope)
            {
              if (objectCount == obj.objectCount)
              {
                return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpList<Guid>>(moduleIds, obj.moduleIds);
              }
              else
              {
                return false;
              }
            }
            else
            {
              return false;
            }
          }
          else
          {
            return false;
          }
        }
        else
        {
          return false;
        }
      }
      else
      {
        if (obj is null)
        {
          return true;
        }
        else
        {
          return false;
        }
      }
    }

    /// <summary>
    /// The as-cast maps any non-DependencyEntry argument, including null, to false.
    /// </summary>
    public sealed override bool Equals(object obj)
    {
      DependencyEntry objTemp = obj as DependencyEntry;
      if (objTemp is not null)
      {
        return Equals(objTemp);
      }
      else
      {
        return false;
      }
    }
  }

  /// <summary>
  /// Output record. Unlike Request, direction and transitive are concrete values, so the response
  /// states which settings were actually applied.
  /// </summary>
  [Serializable]
  [Description("Result of the namespace dependency query.")]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class FindNamespaceDependenciesResult : IEquatable<FindNamespaceDependenciesResult>, IStructuralEquatable, IComparable<FindNamespaceDependenciesResult>, IComparable, IStructuralComparable
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal string namespaceName;

    /// <summary>
    /// A plain McpDirection, not an option. Its ordering and hashing use the enum's underlying int
    /// value.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal McpDirection direction;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal bool transitive;

    /// <summary>
    /// Nothing in this type ties totalCount to the length of dependencies, so the constructor
    /// accepts any pair of values.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int totalCount;

    /// <summary>
    /// The entries are stored in the order supplied, and that order takes part in equality, hashing
    /// and comparison.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpList<DependencyEntry> dependencies;

    /// <summary>
    /// The PageResult shape comes from McpPagination, and it is compared, hashed and tested for
    /// equality through its own members.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal McpPagination.PageResult pagination;

    [System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Services.ModelContextProtocol.Tools.NamespaceDependencyMcpData.FindNamespaceDependenciesResult))]
    public FindNamespaceDependenciesResult(string namespaceName, McpDirection direction, bool transitive, int totalCount, FSharpList<DependencyEntry> dependencies, McpPagination.PageResult pagination)
    {
      this.namespaceName = namespaceName;
      this.direction = direction;
      this.transitive = transitive;
      this.totalCount = totalCount;
      this.dependencies = dependencies;
      this.pagination = pagination;
    }
    [CompilationMapping(SourceConstructFlags.Field, 0)]
    [Description("The queried namespace.")]
    [JsonPropertyName("namespaceName")]
    [JsonPropertyOrder(0)]
    public string NamespaceName { [DebuggerNonUserCode] get { return namespaceName; } }

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    [Description("Direction of the query.")]
    [JsonPropertyName("direction")]
    [JsonPropertyOrder(1)]
    public McpDirection Direction { [DebuggerNonUserCode] get { return direction; } }

    [CompilationMapping(SourceConstructFlags.Field, 2)]
    [Description("Whether transitive closure was computed.")]
    [JsonPropertyName("transitive")]
    [JsonPropertyOrder(2)]
    public bool Transitive { [DebuggerNonUserCode] get { return transitive; } }

    [CompilationMapping(SourceConstructFlags.Field, 3)]
    [Description("Number of dependent namespaces in the whole result set, not the returned page.")]
    [JsonPropertyName("totalCount")]
    [JsonPropertyOrder(3)]
    public int TotalCount { [DebuggerNonUserCode] get { return totalCount; } }

    [CompilationMapping(SourceConstructFlags.Field, 4)]
    [Description("Dependent namespaces, one page at a time, ordered by namespace name. The global scope sorts first, flagged by 'isGlobalScope'.")]
    [JsonPropertyName("dependencies")]
    [JsonPropertyOrder(4)]
    public FSharpList<DependencyEntry> Dependencies { [DebuggerNonUserCode] get { return dependencies; } }

    [CompilationMapping(SourceConstructFlags.Field, 5)]
    [Description("Paging metadata for 'dependencies'.")]
    [JsonPropertyName("pagination")]
    [JsonPropertyOrder(5)]
    public McpPagination.PageResult Pagination { [DebuggerNonUserCode] get { return pagination; } }

    /// <summary>
    /// Structured "%+A" output, including every dependency entry in the page.
    /// </summary>
    public override string ToString()
    {
      return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Services.ModelContextProtocol.Tools.NamespaceDependencyMcpData.FindNamespaceDependenciesResult, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Services.ModelContextProtocol.Tools.NamespaceDependencyMcpData.FindNamespaceDependenciesResult, string>, global::Microsoft.FSharp.Core.Unit, string, string, global::Vallavan.Services.ModelContextProtocol.Tools.NamespaceDependencyMcpData.FindNamespaceDependenciesResult>("%+A")).Invoke(this);
    }

    /// <summary>
    /// Compares namespaceName ordinally, then direction. Only a negative direction result returns
    /// here; a result of 0 or 1 goes to CompareResultsRemainder together with both records.
    /// </summary>
    public int CompareTo(FindNamespaceDependenciesResult obj)
    {
      if (this is not null)
      {
        if (obj is not null)
        {
          int num;
          num = string.CompareOrdinal(namespaceName, obj.namespaceName);
          if (num < 0)
          {
            return num;
          }
          else
          {
            if (num > 0)
            {
              return num;
            }
            else
            {
              McpDirection direction;
              direction = this.direction;
              McpDirection direction1;
              direction1 = obj.direction;
              int num1;
              // Builds -1, 0 or 1 from two boolean tests on the enum's int values. For example,
              // values 0 and 1 give 0 - 1 = -1.
              num1 = ((int)direction > (int)direction1 ? 1 : 0) - ((int)direction < (int)direction1 ? 1 : 0);
              if (num1 < 0)
              {
                return num1;
              }
              else
              {
                return NamespaceDependencyMcpData.CompareResultsRemainder(this, obj, num1, null);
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
        if (obj is not null)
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
    /// Throws InvalidCastException for other types, and a null argument yields 1.
    /// </summary>
    public int CompareTo(object obj)
    {
      return CompareTo((FindNamespaceDependenciesResult)obj);
    }

    /// <summary>
    /// Mirrors the typed overload but passes the caller's comparer to
    /// CompareResultsRemainderWithComparer. The cast runs before the null checks.
    /// </summary>
    public int CompareTo(object obj, global::System.Collections.IComparer comp)
    {
      global::Vallavan.Services.ModelContextProtocol.Tools.NamespaceDependencyMcpData.FindNamespaceDependenciesResult objTemp = (global::Vallavan.Services.ModelContextProtocol.Tools.NamespaceDependencyMcpData.FindNamespaceDependenciesResult)obj;
      if (this is not null)
      {
        if ((global::Vallavan.Services.ModelContextProtocol.Tools.NamespaceDependencyMcpData.FindNamespaceDependenciesResult)obj is not null)
        {
          int num;
          num = string.CompareOrdinal(namespaceName, objTemp.namespaceName);
          if (num < 0)
          {
            return num;
          }
          else
          {
            if (num > 0)
            {
              return num;
            }
            else
            {
              McpDirection direction;
              direction = this.direction;
              McpDirection direction1;
              direction1 = objTemp.direction;
              int num1;
              num1 = ((int)direction > (int)direction1 ? 1 : 0) - ((int)direction < (int)direction1 ? 1 : 0);
              if (num1 < 0)
              {
                return num1;
              }
              else
              {
                return NamespaceDependencyMcpData.CompareResultsRemainderWithComparer(comp, this, objTemp, num1, null);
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
        if ((global::Vallavan.Services.ModelContextProtocol.Tools.NamespaceDependencyMcpData.FindNamespaceDependenciesResult)obj is not null)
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
    /// Folds pagination, dependencies, totalCount, transitive, direction and namespaceName in that
    /// order. The enum is added as its int value and the flag as 0 or 1.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
      if (this is not null)
      {
        int num = 0;
        // The pagination and dependencies hashes go through comp, matching the comparer-based
        // Equals.
        num = -1640531527 + (pagination.GetHashCode(comp) + ((num << 6) + (num >> 2)));
        num = -1640531527 + (dependencies.GetHashCode(comp) + ((num << 6) + (num >> 2)));
        num = -1640531527 + (totalCount + ((num << 6) + (num >> 2)));
        num = -1640531527 + ((transitive ? 1 : 0) + ((num << 6) + (num >> 2)));
        num = -1640531527 + ((int)direction + ((num << 6) + (num >> 2)));
        return -1640531527 + ((namespaceName is null ? 0 : namespaceName.GetHashCode()) + ((num << 6) + (num >> 2)));
      }
      return 0;
    }

    /// <summary>
    /// Delegates to the comparer overload with the F# GenericEqualityComparer so that
    /// Equals(object) and GetHashCode agree for keyed collections.
    /// </summary>
    public sealed override int GetHashCode()
    {
      return ((global::System.Collections.IStructuralEquatable)this).GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// Checks the scalars first and the collections last, so a mismatch in name, direction, flag or
    /// count returns false without walking the dependency list.
    /// </summary>
    public bool Equals(FindNamespaceDependenciesResult obj, IEqualityComparer comp)
    {
      if (this is not null)
      {
        if (obj is not null)
        {
          if (string.Equals(namespaceName, obj.namespaceName))
          {
            if (direction == obj.direction)
            {
              if (transitive == obj.transitive)
              {
                if (totalCount == obj.totalCount)
                {
                  // The list is compared entry by entry through comp, which in turn reaches each
                  // DependencyEntry's comparer-based Equals.
                  if (dependencies.Equals(obj.dependencies, comp))
                  {
                    return pagination.Equals(obj.pagination, comp);
                  }
                  else
                  {
                    return false;
                  }
                }
                else
                {
                  return false;
                }
              }
              else
              {
                return false;
              }
            }
            else
            {
              return false;
            }
          }
          else
          {
            return false;
          }
        }
        else
        {
          return false;
        }
      }
      else
      {
        if (obj is null)
        {
          return true;
        }
        else
        {
          return false;
        }
      }
    }

    /// <summary>
    /// A null or foreign argument gives false rather than an exception.
    /// </summary>
    public bool Equals(object obj, global::System.Collections.IEqualityComparer comp)
    {
      FindNamespaceDependenciesResult objTemp = obj as FindNamespaceDependenciesResult;
      if (objTemp is not null)
      {
        return Equals(objTemp, comp);
      }
      else
      {
        return false;
      }
    }

    /// <summary>
    /// Same field order as the comparer overload. The dependency list uses F# ER equality, and
    /// pagination uses its own Equals.
    /// </summary>
    public bool Equals(FindNamespaceDependenciesResult obj)
    {
      if (this is not null)
      {
        if (obj is not null)
        {
          if (string.Equals(namespaceName, obj.namespaceName))
          {
            if (direction == obj.direction)
            {
              if (transitive == obj.transitive)
              {
                if (totalCount == obj.totalCount)
                {
                  if (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpList<DependencyEntry>>(dependencies, obj.dependencies))
                  {
                    return pagination.Equals(obj.pagination);
                  }
                  else
                  {
                    return false;
                  }
                }
                else
                {
                  return false;
                }
              }
              else
              {
                return false;
              }
            }
            else
            {
              return false;
            }
          }
          else
          {
            return false;
          }
        }
        else
        {
          return false;
        }
      }
      else
      {
        if (obj is null)
        {
          return true;
        }
        else
        {
          return false;
        }
      }
    }

    /// <summary>
    /// The as-cast turns null or a foreign type into false before the typed Equals runs.
    /// </summary>
    public sealed override bool Equals(object obj)
    {
      FindNamespaceDependenciesResult objTemp = obj as FindNamespaceDependenciesResult;
      if (objTemp is not null)
      {
        return Equals(objTemp);
      }
      else
      {
        return false;
      }
    }
  }
}
