/*
 * Defines two immutable F# records for the results of a scan. ModuleScanResult describes one
 * module, identified by a Guid, with its status, its files, a file provider, a scope path,
 * translation metadata, and optional type-usage data and package-cache agent. ScanResult groups a
 * list of those module results with a composite file provider and a combined file list. Each type
 * receives all its values through its constructor and exposes them through get-only properties.
 * Neither type overrides Equals or GetHashCode, so instances compare by reference.
 */
using System;
using System.Collections.Immutable;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan;
using Vallavan.FileSystem;
using IcedTasks;
using System.Security.Cryptography;
using Microsoft.FSharp.Core.CompilerServices;
namespace Vallavan.Workspace
{
  /// <summary>
  /// The record marking ties the CompilationMapping indexes 0 to 7 on the properties to the
  /// constructor's parameter order, so keep them aligned when fields change.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class ModuleScanResult
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Guid moduleId;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal RequiredModuleStatus status;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpList<WorkspaceFile> files;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal IFileProvider fileProvider;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FilePath scopePath;

    /// <summary>
    /// ImmutableArray is a struct. A default value passed in is stored as is, and reading Length on
    /// it or enumerating it throws, so check IsDefault when the source is unknown.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal ImmutableArray<TranslationFileMetadata> translationMetadata;

    /// <summary>
    /// None is represented as null for both this option and the cache agent below, so test with
    /// IsSome or IsNone before reading Value.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpOption<CompilationUnitTypeUsage> compilationUnitTypeUsage;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpOption<IPackageCacheModuleAgent> cacheAgent;

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public Guid ModuleId
    {
      [DebuggerNonUserCode]
      get
      {
        return moduleId;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public RequiredModuleStatus Status
    {
      [DebuggerNonUserCode]
      get
      {
        return status;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public FSharpList<WorkspaceFile> Files
    {
      [DebuggerNonUserCode]
      get
      {
        return files;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 3)]
    public IFileProvider FileProvider
    {
      [DebuggerNonUserCode]
      get
      {
        return fileProvider;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 4)]
    public FilePath ScopePath
    {
      [DebuggerNonUserCode]
      get
      {
        return scopePath;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 5)]
    public ImmutableArray<TranslationFileMetadata> TranslationMetadata
    {
      [DebuggerNonUserCode]
      get
      {
        return translationMetadata;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 6)]
    public FSharpOption<CompilationUnitTypeUsage> CompilationUnitTypeUsage
    {
      [DebuggerNonUserCode]
      get
      {
        return compilationUnitTypeUsage;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 7)]
    public FSharpOption<IPackageCacheModuleAgent> CacheAgent
    {
      [DebuggerNonUserCode]
      get
      {
        return cacheAgent;
      }
    }

    /// <summary>
    /// DynamicDependency keeps the fields and properties through trimming. The constructor assigns
    /// each argument directly, with no validation, so a null list, provider or path is accepted.
    /// </summary>
    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ModuleScanResult))]
    public ModuleScanResult(Guid moduleId, RequiredModuleStatus status, FSharpList<WorkspaceFile> files, IFileProvider fileProvider, FilePath scopePath, ImmutableArray<TranslationFileMetadata> translationMetadata, FSharpOption<CompilationUnitTypeUsage> compilationUnitTypeUsage, FSharpOption<IPackageCacheModuleAgent> cacheAgent)
    {
      this.moduleId = moduleId;
      this.status = status;
      this.files = files;
      this.fileProvider = fileProvider;
      this.scopePath = scopePath;
      this.translationMetadata = translationMetadata;
      this.compilationUnitTypeUsage = compilationUnitTypeUsage;
      this.cacheAgent = cacheAgent;
    }

    public override string ToString()
    {
      // The "%+A" format prints the fields by name. The file list, the metadata array and the
      // options are expanded recursively.
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ModuleScanResult, string>>(new PrintfFormat<FSharpFunc<ModuleScanResult, string>, Unit, string, string, ModuleScanResult>("%+A")).Invoke(this);
    }
  }

  /// <summary>
  /// Aggregates the per-module results of one scan, together with a file provider and a flat file
  /// list covering the scan as a whole.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class ScanResult
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpList<ModuleScanResult> moduleScans;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal IFileProvider compositeFileProvider;

    /// <summary>
    /// This type does not derive this list from the Files of each module scan. The caller supplies
    /// both, and nothing here keeps them in step.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpList<WorkspaceFile> allFiles;

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public FSharpList<ModuleScanResult> ModuleScans
    {
      [DebuggerNonUserCode]
      get
      {
        return moduleScans;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public IFileProvider CompositeFileProvider
    {
      [DebuggerNonUserCode]
      get
      {
        return compositeFileProvider;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public FSharpList<WorkspaceFile> AllFiles
    {
      [DebuggerNonUserCode]
      get
      {
        return allFiles;
      }
    }

    /// <summary>
    /// Stores the three arguments exactly as passed. Nothing here checks for empty lists or for a
    /// null provider.
    /// </summary>
    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ScanResult))]
    public ScanResult(FSharpList<ModuleScanResult> moduleScans, IFileProvider compositeFileProvider, FSharpList<WorkspaceFile> allFiles)
    {
      this.moduleScans = moduleScans;
      this.compositeFileProvider = compositeFileProvider;
      this.allFiles = allFiles;
    }

    public override string ToString()
    {
      // Printing with "%+A" expands every ModuleScanResult in the list through that type's own
      // structured formatting, so the output grows with the number of modules and files.
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ScanResult, string>>(new PrintfFormat<FSharpFunc<ScanResult, string>, Unit, string, string, ScanResult>("%+A")).Invoke(this);
    }
  }
}
