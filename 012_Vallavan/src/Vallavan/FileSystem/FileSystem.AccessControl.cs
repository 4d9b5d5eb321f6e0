/*
 * Wraps an IFileProvider in two guarding views and defines the records used by a memory-cached
 * provider. AccessControlFileProvider asks its access token for the needed right on a path before
 * delegating a file call to impl, so a failed check stops the call before the wrapped provider
 * sees it. PathRestrictedFileProvider answers queries outside restrictedPath with empty results,
 * and throws AccessViolationException for opens, creates, moves and deletes there. Both report
 * impl.Info as an alias in their own Info. MemoryCachedFileProviderOptions holds constructor
 * arguments, and MemoryCachedFileInfo is an immutable record with field-by-field equality, hashing
 * and ordering.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Reactive.Linq;
using System.Runtime.CompilerServices;
using Vallavan.Basis;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Options;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Linq;
using Serilog;
namespace Vallavan.FileSystem;

[Serializable]
[Sealed]
[CompilationMapping(SourceConstructFlags.ObjectType)]
public sealed partial class AccessControlFileProvider : IFileProvider
{
    /// <summary>
    /// The provider that each permitted call is forwarded to unchanged; only Observe filters what
    /// it returns.
    /// </summary>
    [CompilerGenerated]
    internal IFileProvider impl;

    /// <summary>
    /// Checked by Typex_IAccessControlToken.RequireAccess before each delegated file call; its
    /// two-flag ToString also forms the metadataId in Info.
    /// </summary>
    [CompilerGenerated]
    internal IAccessControlToken accessToken;

    FileProviderInfo IFileProvider.Info {
      get {
        // rootDirectory is looked up through this wrapper's own TryGet, so it passes the Read
        // check on the empty path; a missing entry or one that is not FileSystemInfo.Directory
        // leaves it None, and no restricted root is reported.
        IFileProvider _ = this;
        
        return new FileProviderInfo(
          metadataType: GetType(),
          metadataId: $"AccessControl[{accessToken.ToString(true, true)}]",
          address: _.Address,
          comparison: _.Comparison,
          rootDirectory: _.TryGet(FileName.NewDirectory(FilePath.NewFilePath(""))) is var _a1 && _a1 != null ? _a1.Value is FileSystemInfo.Directory _a2 ? FSharpOption<DirectoryInfo>.Some(_a2.item) : null : null,
          restrictedRootPath: null,
          aliases: ListModule.OfArray(new []{impl.Info}));
      }
    }

    IObservable<FileProviderEvent> IFileProvider.Observe(FilePath path, PathRecursionDepth recursion)
    {
       // Read on the observed folder is required up front; after that each event is also filtered
       // by a ReadAccessFilter built over this wrapper before it reaches the subscriber.
       Typex_IAccessControlToken.RequireAccess(accessToken, AccessControl.Read, path.item);
       return Observable.Where(impl.Observe(path, recursion), new Func<FileProviderEvent, bool>(new FileQueries.AccessFilters.ReadAccessFilter(this).Invoke));
    }

    IEnumerable<FileName> IFileProvider.List(FilePath path, PathRecursionDepth recursion)
    {
       // Only the listed folder is checked; the names from impl.List, including deeper levels when
       // recursion asks for them, are returned without a check per entry.
       Typex_IAccessControlToken.RequireAccess(accessToken, AccessControl.Read, path.item);
       return impl.List(path, recursion);
    }

    bool IFileProvider.Exists(FileName fileName)
    {
       // Exists and TryGet need the same Read right as OpenRead, so probing a name costs the same
       // permission as reading it.
       Typex_IAccessControlToken.RequireAccess(accessToken, AccessControl.Read, fileName.Name);
       return impl.Exists(fileName);
    }

    FSharpOption<FileSystemInfo> IFileProvider.TryGet(FileName fileName)
    {
       Typex_IAccessControlToken.RequireAccess(accessToken, AccessControl.Read, fileName.Name);
       return impl.TryGet(fileName);
    }

    Stream IFileProvider.OpenRead(FileName fileName)
    {
       Typex_IAccessControlToken.RequireAccess(accessToken, AccessControl.Read, fileName.Name);
       return impl.OpenRead(fileName);
    }

    Stream IFileProvider.OpenWrite(FileName fileName)
    {
       Typex_IAccessControlToken.RequireAccess(accessToken, AccessControl.Write, fileName.Name);
       return impl.OpenWrite(fileName);
    }

    void IFileProvider.Move(FileName sourceFileName, FilePath targetFilePath)
    {
       // Only the Move right on the source name is checked; targetFilePath reaches impl with no
       // check of its own, whereas PathRestrictedFileProvider.Move checks both ends.
       Typex_IAccessControlToken.RequireAccess(accessToken, AccessControl.Move, sourceFileName.Name);
       impl.Move(sourceFileName, targetFilePath);
       return;
    }

    void IFileProvider.Create(FileName fileName)
    {
       // Create and Delete each need their own right, separate from Write.
       Typex_IAccessControlToken.RequireAccess(accessToken, AccessControl.Create, fileName.Name);
       impl.Create(fileName);
       return;
    }

    void IFileProvider.Delete(FileName fileName, PathRecursionDepth recursion)
    {
       // The Delete right is checked once on fileName; with a recursive depth impl may remove
       // entries below it without further checks here.
       Typex_IAccessControlToken.RequireAccess(accessToken, AccessControl.Delete, fileName.Name);
       impl.Delete(fileName, recursion);
       return;
    }
}

/// <summary>
/// Shows impl only at and below restrictedPath, plus the chain of ancestor folders leading to it,
/// so a caller can walk down from the root to the visible tree.
/// </summary>
[Serializable]
[Sealed]
[CompilationMapping(SourceConstructFlags.ObjectType)]
public sealed class PathRestrictedFileProvider : IFileProvider
{
    /// <summary>
    /// Root of the visible tree; an empty item means no restriction, because isAccessiblePath and
    /// isAccessibleFileName then accept every path.
    /// </summary>
    [CompilerGenerated]
    internal FilePath restrictedPath;

    [CompilerGenerated]
    internal IFileProvider impl;

    /// <summary>
    /// Holds restrictedPath and each ancestor found by the constructor; lookups here use FilePath's
    /// default equality, not impl.Comparison, and only names routed through isAccessiblePath
    /// consult it.
    /// </summary>
    [CompilerGenerated]
    internal HashSet<FilePath> restrictedSubpaths;

    /// <summary>A view of the provider limited to restrictedPath (the folder itself and what is below it); its ancestors stay visible so it can be reached.</summary>
    public PathRestrictedFileProvider(IFileProvider impl, FilePath restrictedPath)
    {
        this.impl = impl;
        this.restrictedPath = restrictedPath;
        restrictedSubpaths = new HashSet<FilePath> { restrictedPath };
        // The empty-bodied loop adds each parent in turn and stops when TryParent gives None, when
        // Add finds the path already present, or right after adding an empty path. For example, if
        // "a/b" has parent "a" and "a" has parent "", the set ends as {"a/b", "a", ""}.
        for (FSharpOption<FilePath> p = restrictedPath.TryParent; p != null && restrictedSubpaths.Add(p.Value) && p.Value.item.Length > 0; p = p.Value.TryParent) { }
    }

    /// <summary>
    /// Explicit interface members cannot be called on the class type, so this property hands out
    /// the same object typed as IFileProvider.
    /// </summary>
    public IFileProvider Provider => ((IFileProvider)this);

    Uri IFileProvider.Address => impl.Address;

    PathComparison IFileProvider.Comparison => impl.Comparison;

    FileProviderInfo IFileProvider.Info {
      get {
        // rootDirectory comes from this view's own TryGet on the empty directory path, so it is
        // filled only when that path passes isAccessibleFileName; restrictedRootPath reports
        // restrictedPath.
        IFileProvider _ = this;
        
        return new FileProviderInfo(
          metadataType: GetType(),
          metadataId: $"PathRestricted[{restrictedPath.item}]",
          address: _.Address,
          comparison: _.Comparison,
          rootDirectory: _.TryGet(FileName.NewDirectory(FilePath.NewFilePath(""))) is var _a1 && _a1 != null ? _a1.Value is FileSystemInfo.Directory _a2 ? FSharpOption<DirectoryInfo>.Some(_a2.item) : null : null,
          restrictedRootPath: FSharpOption<FilePath>.Some(restrictedPath),
          aliases: ListModule.OfArray(new []{impl.Info}));
      }
    }

    IObservable<FileProviderEvent> IFileProvider.Observe(FilePath path, PathRecursionDepth recursion)
    {
       var _1 = this;
        // An inaccessible folder gets Observable.Never, which emits nothing and never completes
        // instead of failing; for a visible folder every event still passes PathVisibilityFilter
        // over this view, since a recursive watch on a visible ancestor can reach outside the
        // restricted tree.
        if (_1.isAccessibleFileName(FileName.NewDirectory(path))) return Observable.Where(impl.Observe(path, recursion), new Func<FileProviderEvent, bool>(new FileQueries.PathFilters.PathVisibilityFilter(this).Invoke));
        return Observable.Never<FileProviderEvent>();
    }

    IEnumerable<FileName> IFileProvider.List(FilePath path, PathRecursionDepth recursion)
    {
       var _1 = this;
        // A visible folder, such as an ancestor of restrictedPath, is listed through impl and each
        // name is then filtered by FileNameAccessFilter; an invisible folder yields an empty
        // sequence without calling impl.
        if (_1.isAccessibleFileName(FileName.NewDirectory(path))) return SeqModule.Filter<FileName>(new FileQueries.PathFilters.FileNameAccessFilter(this), impl.List(path, recursion));
        return SeqModule.Empty<FileName>();
    }

    bool IFileProvider.Exists(FileName fileName)
    {
       var _1 = this;
        // Names outside the view report false here and None from TryGet, so they look absent
        // rather than forbidden; only the operations below throw.
        if (_1.isAccessibleFileName(fileName)) return impl.Exists(fileName);
        return false;
    }

    FSharpOption<FileSystemInfo> IFileProvider.TryGet(FileName fileName)
    {
       var _1 = this;
        if (_1.isAccessibleFileName(fileName)) return impl.TryGet(fileName);
        return null;
    }

    Stream IFileProvider.OpenRead(FileName fileName)
    {
       var _1 = this;
        // assertAccess throws AccessViolationException naming the file and restrictedPath before
        // impl is touched.
        _1.assertAccess(fileName);
        return impl.OpenRead(fileName);
    }

    Stream IFileProvider.OpenWrite(FileName fileName)
    {
       var _1 = this;
        _1.assertAccess(fileName);
        return impl.OpenWrite(fileName);
    }

    void IFileProvider.Create(FileName fileName)
    {
       var _1 = this;
        _1.assertAccess(fileName);
        impl.Create(fileName);
        return;
    }

    void IFileProvider.Move(FileName sourceFileName, FilePath targetFilePath)
    {
       var _1 = this;
        _1.assertAccess(sourceFileName);
        // Both ends must be visible: the target is checked as a directory name, so it passes when
        // it lies under restrictedPath or is one of the ancestors in restrictedSubpaths.
        _1.assertAccess(FileName.NewDirectory(targetFilePath));
        impl.Move(sourceFileName, targetFilePath);
        return;
    }

    void IFileProvider.Delete(FileName fileName, PathRecursionDepth recursion)
    {
       var _1 = this;
        ref FilePath _2 = ref _1.restrictedPath;
        FilePath path = fileName.Path;
        PathComparison comparison = impl.Comparison;
        // Delete uses only the IsAncestorOf test against restrictedPath, not isAccessibleFileName,
        // so ancestors kept in restrictedSubpaths stay visible yet cannot be deleted through this
        // view.
        if (PathSyntax.IsAncestorOf(_2.item, path.item, comparison))
        {
            impl.Delete(fileName, recursion);
            return;
        }
        throw new AccessViolationException(string.Concat("File access denied: \"", fileName.Name, "\"; file provider restricted to: \"", restrictedPath.item, "\"."));
    }

    FSharpOption<IFileProvider> IFileProvider.TryAlias(FileName _fileName)
    {
        // Returns None for every name, so this view offers no alias provider.
        return null;
    }

    internal bool isAccessiblePath(FilePath path)
    {
       // restrictedPath and its ancestors match by set lookup; any other path must lie under
       // restrictedPath by IsAncestorOf with impl's comparison, or the restriction must be empty.
       if (restrictedSubpaths.Contains(path)) return true;
        ref FilePath _1 = ref restrictedPath;
        PathComparison comparison = impl.Comparison;
        return _1.item.Length == 0 || PathSyntax.IsAncestorOf(_1.item, path.item, comparison);
    }

    internal bool isAccessibleFileName(FileName fn)
    {
       var _2 = this;
        // Tag 0 names, read through _filePath, skip restrictedSubpaths and pass only when under
        // restrictedPath or when it is empty; other names go through isAccessiblePath on
        // _directoryPath and so also admit the ancestor folders.
        if (fn.Tag == 0)
        {
            FilePath path = fn._filePath;
            ref FilePath _3 = ref _2.restrictedPath;
            PathComparison comparison = _2.impl.Comparison;
            return _3.item.Length == 0 || PathSyntax.IsAncestorOf(_3.item, path.item, comparison);
        }
        return _2.isAccessiblePath(fn._directoryPath);
    }

    internal void assertAccess(FileName fileName)
    {
       var _ = this;
        // The message names both the refused file and restrictedPath.
        if (_.isAccessibleFileName(fileName)) return;
        throw new AccessViolationException(string.Concat("File access denied: \"", fileName.Name, "\"; file provider restricted to: \"", restrictedPath.item, "\"."));
    }
}

/// <summary>
/// Holds, unchanged, the source provider, a FileNameFilter, an optional size limit and a Serilog
/// logger passed to its constructor.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class MemoryCachedFileProviderOptions
{
    [CompilerGenerated]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal IFileProvider fileProvider;

    [CompilerGenerated]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FileNameFilter cacheFilter;

    /// <summary>
    /// An option, so having no limit is expressed as None rather than a sentinel number.
    /// </summary>
    [CompilerGenerated]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpOption<long> maxCacheSize;

    [CompilerGenerated]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal ILogger logger;

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public IFileProvider FileProvider {
      [DebuggerNonUserCode]
      [CompilerGenerated]
      get {
        return fileProvider;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public FileNameFilter CacheFilter {
      [DebuggerNonUserCode]
      [CompilerGenerated]
      get {
        return cacheFilter;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public FSharpOption<long> MaxCacheSize {
      [DebuggerNonUserCode]
      [CompilerGenerated]
      get {
        return maxCacheSize;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 3)]
    public ILogger Logger {
      [DebuggerNonUserCode]
      [CompilerGenerated]
      get {
        return logger;
      }
    }

    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(MemoryCachedFileProviderOptions))]
    public MemoryCachedFileProviderOptions(IFileProvider fileProvider, FileNameFilter cacheFilter, FSharpOption<long> maxCacheSize, ILogger logger)
    {
        this.fileProvider = fileProvider;
        this.cacheFilter = cacheFilter;
        this.maxCacheSize = maxCacheSize;
        this.logger = logger;
    }

    public override string ToString()
    {
        // %+A prints the record with F# structured formatting, field names included.
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<MemoryCachedFileProviderOptions, string>>(new PrintfFormat<FSharpFunc<MemoryCachedFileProviderOptions, string>, Unit, string, string, MemoryCachedFileProviderOptions>("%+A")).Invoke(this);
    }
}

/// <summary>
/// A cached entry: the file's bytes, the optional FileSystemInfo, its name and a timestamp.
/// Equality, hashing and ordering cover all four fields, so two entries with equal bytes but
/// different timestamps compare unequal.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class MemoryCachedFileInfo : IEquatable<MemoryCachedFileInfo>, IStructuralEquatable, IComparable<MemoryCachedFileInfo>, IComparable, IStructuralComparable
{
    [CompilerGenerated]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Byte[] data;

    [CompilerGenerated]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpOption<FileSystemInfo> info;

    [CompilerGenerated]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FileName fileName;

    [CompilerGenerated]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal DateTimeOffset timestamp;

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public Byte[] Data {
      [DebuggerNonUserCode]
      [CompilerGenerated]
      get {
        return data;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public FSharpOption<FileSystemInfo> Info {
      [DebuggerNonUserCode]
      [CompilerGenerated]
      get {
        return info;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public FileName FileName {
      [DebuggerNonUserCode]
      [CompilerGenerated]
      get {
        return fileName;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 3)]
    public DateTimeOffset Timestamp {
      [DebuggerNonUserCode]
      [CompilerGenerated]
      get {
        return timestamp;
      }
    }

    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(MemoryCachedFileInfo))]
    public MemoryCachedFileInfo(Byte[] data, FSharpOption<FileSystemInfo> info, FileName fileName, DateTimeOffset timestamp)
    {
        this.data = data;
        this.info = info;
        this.fileName = fileName;
        this.timestamp = timestamp;
    }

    public override string ToString()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<MemoryCachedFileInfo, string>>(new PrintfFormat<FSharpFunc<MemoryCachedFileInfo, string>, Unit, string, string, MemoryCachedFileInfo>("%+A")).Invoke(this);
    }

    public Int32 CompareTo(MemoryCachedFileInfo obj)
    {
        var _1 = this;
        if (_1 != null)
        {
            if (obj != null)
            {
                // Fields are compared in declaration order (data, info, fileName, timestamp) and
                // the first nonzero result is returned, so timestamp matters only when the other
                // three are equal; the byte arrays are compared by content, not by reference.
                var result = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(LanguagePrimitives.GenericComparer, _1.data, obj.data);
                if (result < 0) return result;
                if (result > 0) return result;
                var result_1 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(LanguagePrimitives.GenericComparer, _1.info, obj.info);
                if (result_1 < 0) return result_1;
                if (result_1 > 0) return result_1;
                var result_2 = _1.fileName.CompareTo(obj.fileName, LanguagePrimitives.GenericComparer);
                if (result_2 < 0) return result_2;
                if (result_2 > 0) return result_2;
                return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(LanguagePrimitives.GenericComparer, _1.timestamp, obj.timestamp);
            }
            // A non-null instance sorts after null, and two nulls compare equal.
            return 1;
        }
        else if (obj != null)
        {
            return -1;
        }
        else
        {
            return 0;
        }
    }

    public Int32 CompareTo(Object obj)
    {
        // The cast throws InvalidCastException for an object of another type; a null argument
        // becomes null and yields 1.
        return this.CompareTo((MemoryCachedFileInfo)obj);
    }

    public Int32 CompareTo(Object obj_1, IComparer comp)
    {
        var _1 = this;
        var tupledArg = (MemoryCachedFileInfo)obj_1;
        if (_1 != null)
        {
            if (tupledArg != null)
            {
                // Same field order as CompareTo(MemoryCachedFileInfo), but every step uses the
                // caller's comparer, including the one passed to fileName.CompareTo.
                var result = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, _1.data, tupledArg.data);
                if (result < 0) return result;
                if (result > 0) return result;
                var result_1 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, _1.info, tupledArg.info);
                if (result_1 < 0) return result_1;
                if (result_1 > 0) return result_1;
                var result_2 = _1.fileName.CompareTo(tupledArg.fileName, comp);
                if (result_2 < 0) return result_2;
                if (result_2 > 0) return result_2;
                return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, _1.timestamp, tupledArg.timestamp);
            }
            return 1;
        }
        else if (tupledArg != null)
        {
            return -1;
        }
        else
        {
            return 0;
        }
    }

    public Int32 GetHashCode(IEqualityComparer comp)
    {
        var _ = this;
        
        if (_ != null)
        {
            var hashValue = 0;
            // Fields are mixed in reverse order, starting with timestamp; each step adds
            // -1640531527, the field hash and the previous value shifted left 6 plus shifted right
            // 2. With hashValue at 0 the first step gives -1640531527 + hash(timestamp), and int
            // overflow wraps in the default unchecked context.
            hashValue = -1640531527 + LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, _.timestamp) + ((hashValue << 6) + (hashValue >> 2));
            hashValue = -1640531527 + _.fileName.GetHashCode(comp) + ((hashValue << 6) + (hashValue >> 2));
            hashValue = -1640531527 + LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, _.info) + ((hashValue << 6) + (hashValue >> 2));
            hashValue = -1640531527 + LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, _.data) + ((hashValue << 6) + (hashValue >> 2));
            return hashValue;
        }
        else
        {
            return 0;
        }
    }

    public sealed override Int32 GetHashCode()
    {
        // Uses the F# generic equality comparer so the hash agrees with Equals under that
        // comparer.
        return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    public Boolean Equals(MemoryCachedFileInfo obj, IEqualityComparer comp)
    {
        var _ = this;
        
        if (_ != null)
        {
            if (obj != null)
            {
                // Checks stop at the first differing field; data is compared by content through
                // the supplied comparer.
                if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, _.data, obj.data))
                {
                    if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, _.info, obj.info))
                    {
                        if (_.fileName.Equals(obj.fileName, comp))
                        {
                            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, _.timestamp, obj.timestamp);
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
            // With a null this, only a null argument counts as equal.
            return obj == null;
        }
    }

    public Boolean Equals(Object obj, IEqualityComparer comp)
    {
        var _1 = this;
        // Any other type, and null, gives false rather than an exception.
        if (obj is MemoryCachedFileInfo other) return _1.Equals(other, comp);
        return false;
    }

    public bool Equals(MemoryCachedFileInfo obj)
    {
        var _ = this;
        
        if (_ != null)
        {
            if (obj != null)
            {
                // Uses F# equivalence-relation generic equality without a caller comparer, over
                // the same four fields in the same order.
                if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(_.data, obj.data))
                {
                    if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(_.info, obj.info))
                    {
                        if (_.fileName.Equals(obj.fileName))
                        {
                            return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(_.timestamp, obj.timestamp);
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
            return obj == null;
        }
    }

    public sealed override Boolean Equals(Object obj)
    {
        if (obj is MemoryCachedFileInfo other) return this.Equals(other);
        return false;
    }
}
