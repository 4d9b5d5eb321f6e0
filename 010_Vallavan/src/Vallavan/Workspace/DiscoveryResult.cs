/*
 * Holds the outcome of workspace discovery as an immutable F# record. It carries the discovered
 * workspaces twice, as a list and as a dictionary keyed by FilePath, along with the resolution
 * result, an optional source reference, package-resolution settings, the file provider, and lists
 * of nested-project advisories and missing package directories. Every field is assigned once in
 * the constructor and read through get-only properties. Equality and hashing are structural: the
 * comparer-based Equals checks the list and the map itself and hands the remaining fields to
 * DiscoveryResultEquality, which also does all the work for the default Equals and GetHashCode.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan;
using Vallavan.FileSystem;
using IcedTasks;
using System.Security.Cryptography;
using System.Collections.Immutable;
using App.PackageCacheMessages;
namespace Vallavan.Workspace
{
  /// <summary>
  /// The record marking ties the CompilationMapping field indexes 0 to 9 on the properties to the
  /// constructor's parameter order, so keep the two aligned when adding or reordering fields.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class DiscoveryResult : IEquatable<DiscoveryResult>, IStructuralEquatable
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpList<WorkspaceDiscovery> discoveries;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal IReadOnlyDictionary<FilePath, WorkspaceDiscovery> discoveryMap;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal ResolutionResult resolution;
    /// <summary>
    /// Internal alias that returns the same resolution field the public Resolution property
    /// exposes.
    /// </summary>
    internal ResolutionResult day => resolution;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpOption<WorkspaceSourceRef> sourceRef;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal PackageResolutionDepth packageResolutionDepth;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal bool isResolvingModulesUsingPackageCache;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal IFileProvider fileProvider;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpOption<PackagePathSettingResolution> packageCachePathResolution;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpList<NestedProjectAdvisory> nestedProjectAdvisories;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpList<MissingPackageDirectory> missingPackageDirectories;

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public FSharpList<WorkspaceDiscovery> Discoveries
    {
      [DebuggerNonUserCode]
      get
      {
        return discoveries;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public IReadOnlyDictionary<FilePath, WorkspaceDiscovery> DiscoveryMap
    {
      [DebuggerNonUserCode]
      get
      {
        return discoveryMap;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public ResolutionResult Resolution
    {
      [DebuggerNonUserCode]
      get
      {
        return resolution;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 3)]
    public FSharpOption<WorkspaceSourceRef> SourceRef
    {
      [DebuggerNonUserCode]
      get
      {
        return sourceRef;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 4)]
    public PackageResolutionDepth PackageResolutionDepth
    {
      [DebuggerNonUserCode]
      get
      {
        return packageResolutionDepth;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 5)]
    public bool IsResolvingModulesUsingPackageCache
    {
      [DebuggerNonUserCode]
      get
      {
        return isResolvingModulesUsingPackageCache;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 6)]
    public IFileProvider FileProvider
    {
      [DebuggerNonUserCode]
      get
      {
        return fileProvider;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 7)]
    public FSharpOption<PackagePathSettingResolution> PackageCachePathResolution
    {
      [DebuggerNonUserCode]
      get
      {
        return packageCachePathResolution;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 8)]
    public FSharpList<NestedProjectAdvisory> NestedProjectAdvisories
    {
      [DebuggerNonUserCode]
      get
      {
        return nestedProjectAdvisories;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 9)]
    public FSharpList<MissingPackageDirectory> MissingPackageDirectories
    {
      [DebuggerNonUserCode]
      get
      {
        return missingPackageDirectories;
      }
    }

    /// <summary>
    /// DynamicDependency keeps this type's fields and properties from being removed by trimming.
    /// The constructor stores each argument as given, with no null or consistency checks.
    /// </summary>
    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(DiscoveryResult))]
    public DiscoveryResult(FSharpList<WorkspaceDiscovery> discoveries, IReadOnlyDictionary<FilePath, WorkspaceDiscovery> discoveryMap, ResolutionResult resolution, FSharpOption<WorkspaceSourceRef> sourceRef, PackageResolutionDepth packageResolutionDepth, bool isResolvingModulesUsingPackageCache, IFileProvider fileProvider, FSharpOption<PackagePathSettingResolution> packageCachePathResolution, FSharpList<NestedProjectAdvisory> nestedProjectAdvisories, FSharpList<MissingPackageDirectory> missingPackageDirectories)
    {
      this.discoveries = discoveries;
      this.discoveryMap = discoveryMap;
      this.resolution = resolution;
      this.sourceRef = sourceRef;
      this.packageResolutionDepth = packageResolutionDepth;
      this.isResolvingModulesUsingPackageCache = isResolvingModulesUsingPackageCache;
      this.fileProvider = fileProvider;
      this.packageCachePathResolution = packageCachePathResolution;
      this.nestedProjectAdvisories = nestedProjectAdvisories;
      this.missingPackageDirectories = missingPackageDirectories;
    }

    public override string ToString()
    {
      // The "%+A" structured format prints the record with its field names, recursing into the
      // lists, the options and the map.
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<DiscoveryResult, string>>(new PrintfFormat<FSharpFunc<DiscoveryResult, string>, Unit, string, string, DiscoveryResult>("%+A")).Invoke(this);
    }

    /// <summary>
    /// All of the hashing happens in DiscoveryResultEquality.GetHashCodeWithComparer, so any change
    /// to which fields take part in equality must be matched there to keep hashes consistent with
    /// Equals.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
      if (this != null)
      {
        return DiscoveryResultEquality.GetHashCodeWithComparer(comp, this, null);
      }
      return 0;
    }

    public sealed override int GetHashCode()
    {
      // Uses F#'s generic equality comparer, so the parameterless hash follows the same structural
      // rules as Equals(object).
      return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// Checks the fields in a fixed order and stops at the first mismatch. If the discoveries lists
    /// differ, it returns false without comparing the maps or calling the helper. A null obj gives
    /// false.
    /// </summary>
    public bool Equals(DiscoveryResult obj, IEqualityComparer comp)
    {
      if (this != null)
      {
        if (obj != null)
        {
          FSharpList<WorkspaceDiscovery> thisDiscoveries = discoveries;
          FSharpList<WorkspaceDiscovery> otherDiscoveries = obj.discoveries;
          if (thisDiscoveries.Equals((object)otherDiscoveries, comp))
          {
            // The dictionaries are compared with F# generic equality using the supplied comparer.
            // Only when the list and the map both match does DiscoveryResultEquality compare the
            // remaining fields.
            if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<IReadOnlyDictionary<FilePath, WorkspaceDiscovery>>(comp, discoveryMap, obj.discoveryMap))
            {
              return DiscoveryResultEquality.EqualsWithComparer(this, obj, comp, null);
            }
            return false;
          }
          return false;
        }
        return false;
      }
      return !(obj != null);
    }

    public bool Equals(object obj, IEqualityComparer comp)
    {
      DiscoveryResult discoveryResult = this;
      // A null obj, or an obj of any other type, fails the cast and yields false.
      DiscoveryResult discoveryResult2 = obj as DiscoveryResult;
      if (discoveryResult2 != null)
      {
        return discoveryResult.Equals(discoveryResult2, comp);
      }
      return false;
    }

    /// <summary>
    /// Unlike the comparer overload, this one compares no fields itself and leaves the whole
    /// comparison to DiscoveryResultEquality.EqualsDefault.
    /// </summary>
    public bool Equals(DiscoveryResult obj)
    {
      if (this != null)
      {
        if (obj != null)
        {
          return DiscoveryResultEquality.EqualsDefault(this, obj, null);
        }
        return false;
      }
      return !(obj != null);
    }

    public sealed override bool Equals(object obj)
    {
      // Delegates to the typed Equals, so a null or non-DiscoveryResult argument returns false.
      DiscoveryResult discoveryResult = obj as DiscoveryResult;
      if (discoveryResult != null)
      {
        return Equals(discoveryResult);
      }
      return false;
    }
  }
}
