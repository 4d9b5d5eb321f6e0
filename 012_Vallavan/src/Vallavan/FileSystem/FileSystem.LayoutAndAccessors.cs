/*
 * Defines a settings record for laying out file listings, two IFileAccessor implementations that
 * read a single file, and a provider that confines another provider to one subdirectory.
 * FileLayoutSettings keeps five values set by its constructor and gives equality, hashing and
 * ordering over all of them. PhysicalFileAccessor works on the local disk and checks its access
 * token for read rights before every property or stream it hands out. FileProviderFileAccessor
 * asks an IFileProvider for the same facts instead. DownFileProvider forwards calls to an inner
 * provider after prefixing incoming paths with its down path, strips that prefix from paths it
 * returns, and runs its usage guard on most calls.
 */
namespace Vallavan.FileSystem {
  /// <summary>
  /// Value type for listing options, compared field by field rather than by reference, so two
  /// separately built instances with the same values are equal and hash alike under the Equals
  /// overloads shown here.
  /// </summary>
  [System.Serializable()]
  [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
  public sealed class FileLayoutSettings : System.IEquatable<FileLayoutSettings>, System.Collections.IStructuralEquatable, System.IComparable<FileLayoutSettings>, System.IComparable, System.Collections.IStructuralComparable {
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal FileSystem.FilePath filePath;
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
    public FileSystem.FilePath Path {
      [System.Diagnostics.DebuggerNonUserCode()]
      get {
        return filePath;
      }
    }
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal FileSystem.PathRecursionDepth recursionDepth;
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
    public FileSystem.PathRecursionDepth RecursionDepth {
      [System.Diagnostics.DebuggerNonUserCode()]
      get {
        return recursionDepth;
      }
    }
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal bool includeMetadata;
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 2)]
    public bool IncludeMetadata {
      [System.Diagnostics.DebuggerNonUserCode()]
      get {
        return includeMetadata;
      }
    }
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal bool sorted;
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 3)]
    public bool Sorted {
      [System.Diagnostics.DebuggerNonUserCode()]
      get {
        return sorted;
      }
    }
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal string header;
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 4)]
    public string Header {
      [System.Diagnostics.DebuggerNonUserCode()]
      get {
        return header;
      }
    }
    [System.Diagnostics.CodeAnalysis.DynamicDependency(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(FileSystem.FileLayoutSettings))]
    public FileLayoutSettings(FileSystem.FilePath path, FileSystem.PathRecursionDepth recursionDepth, bool includeMetadata, bool sorted, string header) {
      this.filePath = path;
      this.recursionDepth = recursionDepth;
      this.includeMetadata = includeMetadata;
      this.sorted = sorted;
      this.header = header;
    }
    public override string ToString() {
      // Formats with the "%+A" structured printer, which writes every field by name rather than a
      // short summary.
      return Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<Microsoft.FSharp.Core.FSharpFunc<FileSystem.FileLayoutSettings, string>>(new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<FileSystem.FileLayoutSettings, string>, Microsoft.FSharp.Core.Unit, string, string, FileSystem.FileLayoutSettings>("%+A")).Invoke(this);
    }
    public int CompareTo(FileSystem.FileLayoutSettings obj) {
      // A null argument sorts below any instance, so this returns 1; otherwise the field-by-field
      // ordering is left to the comparison helper.
      return (obj == null) ? 1 : Comparisons.ComparisonHelpers.CompareFileLayoutSettings(this, obj, null);
    }
    public int CompareTo(object obj) {
      // The cast throws InvalidCastException for an object of another type, while null passes the
      // cast and reaches the null branch above, returning 1.
      return ((System.IComparable<FileSystem.FileLayoutSettings>)((FileSystem.FileLayoutSettings)this)).CompareTo(((FileSystem.FileLayoutSettings)obj));
    }
    public int CompareTo(object obj, System.Collections.IComparer comp) {
      FileSystem.FileLayoutSettings other = (FileSystem.FileLayoutSettings)obj;
      // Same null rule as the typed CompareTo, but the given comparer is passed on to the helper
      // for the nested fields.
      return (other == null) ? 1 : Comparisons.ComparisonHelpers.CompareFileLayoutSettingsWith(comp, this, other, null);
    }
    public int GetHashCode(System.Collections.IEqualityComparer comp) {
      // Folds the fields from last to first, header down to filePath, each step adding the field
      // hash to the running value shifted left by 6 and right by 2, plus a fixed constant.
      int hash = 0;
      // With a null header the field adds 0, so starting from hash 0 this step yields exactly
      // -1640531527.
      hash = -1640531527 + (((this.header == null) ? 0 : this.header.GetHashCode()) + ((hash << 6) + (hash >> 2)));
      // Booleans add 1 for true and 0 for false before the same mixing step.
      hash = -1640531527 + ((this.sorted ? 1 : 0) + ((hash << 6) + (hash >> 2)));
      hash = -1640531527 + ((this.includeMetadata ? 1 : 0) + ((hash << 6) + (hash >> 2)));
      hash = -1640531527 + (this.recursionDepth.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
      hash = -1640531527 + (this.filePath.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
      return hash;
    }
    public sealed override int GetHashCode() {
      // Routes the plain hash through the generic equality comparer so the nested path and depth
      // values hash the same way as under the comparer overload.
      return this.GetHashCode(Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
    }
    public bool Equals(FileSystem.FileLayoutSettings obj, System.Collections.IEqualityComparer comp) {
      // Compares the raw path strings and the header ordinally with String.Equals, so paths that
      // differ only in case are unequal here. Evaluation stops at the first field that differs.
      return (obj != null)
        && System.String.Equals(this.filePath.item, obj.filePath.item)
        && this.recursionDepth.Equals(obj.recursionDepth, comp)
        && this.includeMetadata == obj.includeMetadata
        && this.sorted == obj.sorted
        && System.String.Equals(this.header, obj.header);
    }
    public bool Equals(object obj, System.Collections.IEqualityComparer comp) {
      // Anything that is not a FileLayoutSettings, null included, makes the result false instead
      // of throwing.
      var other = obj as FileSystem.FileLayoutSettings;
      return (other != null) ? this.Equals(other, comp) : false;
    }
    public static FileSystem.FileLayoutSettings Full {
      get {
        // Builds a new instance on every read: empty path, Bottom depth, metadata and sorting
        // switched on, and no header.
        return new FileSystem.FileLayoutSettings(FileSystem.FilePath.NewFilePath(""), FileSystem.PathRecursionDepth.Bottom, true, true, null);
      }
    }
    public bool Equals(FileSystem.FileLayoutSettings obj) {
      // Same checks as the comparer overload, but the recursion depth uses its own Equals without
      // a comparer.
      return (obj != null)
        && System.String.Equals(this.filePath.item, obj.filePath.item)
        && this.recursionDepth.Equals(obj.recursionDepth)
        && this.includeMetadata == obj.includeMetadata
        && this.sorted == obj.sorted
        && System.String.Equals(this.header, obj.header);
    }
    public sealed override bool Equals(object obj) {
      {
        // The as-cast turns an object of another type, or null, into a false result.
        var other = obj as FileSystem.FileLayoutSettings;
        return (other != null) ? this.Equals(other) : false;
      }
    }
  }
  [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.ObjectType)]
  [System.Serializable()]
  public partial class PhysicalFileAccessor : FileSystem.IFileAccessor {
    /// <summary>
    /// Disk path of the single file this accessor reads; its item string is handed straight to
    /// System.IO.
    /// </summary>
    internal FileSystem.FilePath path;
    /// <summary>
    /// Token that must grant Read before any member below touches the disk.
    /// </summary>
    internal Vallavan.Basis.IAccessControlToken accessToken;
    Microsoft.FSharp.Core.FSharpOption<FileSystem.FileInfo> FileSystem.IFileAccessor.Info {
      get {
        // The access check runs before the existence test, so a caller without read rights gets
        // the check's failure even for a missing file.
        Vallavan.Basis.Typex_IAccessControlToken.RequireAccess(this.accessToken, Vallavan.Basis.AccessControl.Read);
        // A missing file gives None rather than an exception.
        if (System.IO.File.Exists(this.path.item)) {
          System.IO.FileInfo info = new System.IO.FileInfo(this.path.item);
          // The same path fills both the path and alias slots. LastWriteTime is a local time, so
          // the offset comes from the local time zone, and the last field,
          // IncludedInGitRepository, is left null.
          return Microsoft.FSharp.Core.FSharpOption<FileSystem.FileInfo>.Some(new FileSystem.FileInfo(this.path, Microsoft.FSharp.Core.FSharpOption<FileSystem.FilePath>.Some(this.path), info.Length, new System.DateTimeOffset(info.LastWriteTime), null));
        }
        return null;
      }
    }
    long FileSystem.IFileAccessor.Length {
      get {
        {
          Vallavan.Basis.Typex_IAccessControlToken.RequireAccess(((this).accessToken), Vallavan.Basis.AccessControl.Read);
          // There is no existence check here, so System.IO.FileInfo.Length throws
          // FileNotFoundException when the file is absent.
          return new System.IO.FileInfo(((this).path).item).Length;
        }
      }
    }
    bool FileSystem.IFileAccessor.Exists {
      get {
        {
          Vallavan.Basis.Typex_IAccessControlToken.RequireAccess(((this).accessToken), Vallavan.Basis.AccessControl.Read);
          // File.Exists reports false rather than throwing for a missing or malformed path.
          return System.IO.File.Exists(((this).path).item);
        }
      }
    }
    System.IO.Stream FileSystem.IFileAccessor.OpenRead() {
      Vallavan.Basis.Typex_IAccessControlToken.RequireAccess(((FileSystem.PhysicalFileAccessor)this).accessToken, Vallavan.Basis.AccessControl.Read);
      // The caller owns the returned stream and must dispose it to release the file handle.
      return System.IO.File.OpenRead(((FileSystem.PhysicalFileAccessor)this).path.item);
    }
  }
  [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.ObjectType)]
  [System.Serializable()]
  public partial class FileProviderFileAccessor : FileSystem.IFileAccessor {
    /// <summary>
    /// Provider that answers every query; this accessor keeps no data of its own beyond the path.
    /// </summary>
    internal FileSystem.IFileProvider provider;
    internal FileSystem.FilePath path;
    Microsoft.FSharp.Core.FSharpOption<FileSystem.FileInfo> FileSystem.IFileAccessor.Info {
      get {
        // Wraps the path as a file name, so the provider looks it up as a file, not as a
        // directory.
        var found = this.provider.TryGet(FileSystem.FileName.NewFile(this.path));
        if (found != null) {
          FileSystemInfo value = found.Value;
          // A provider that answers a file lookup with a directory entry is treated as an error
          // and raises a generic exception.
          if (value is FileSystemInfo.Directory) {
            throw new System.Exception("Unexpected discriminator");
          }
          return Microsoft.FSharp.Core.FSharpOption<FileSystem.FileInfo>.Some(((FileSystemInfo.File)value).item);
        }
        else {
          // Nothing found passes through as None.
          return ((default(Microsoft.FSharp.Core.FSharpOption<FileInfo>)));
        }
      }
    }
    long FileSystem.IFileAccessor.Length {
      get {
        {
          // The size comes from the provider helper; a None there means the file could not be
          // read, and that becomes an exception naming the path.
          var size = Typex_IFileProvider.TryGetFileSize((this).provider, ((this).path));
          if (size != null) {
            return ((long)(size.Value));
          }
          else {
            throw new System.Exception(((("Could not open file ") + ((((this).path).item)))));
          }
        }
      }
    }
  }
  [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.ObjectType)]
  [System.Serializable()]
  public partial class DownFileProvider : FileSystem.IFileProvider {
    /// <summary>
    /// Inner provider that receives every forwarded call once paths are prefixed with the down
    /// path.
    /// </summary>
    internal FileSystem.IFileProvider fileProvider;
    /// <summary>
    /// Prefix, relative to the inner provider, that this provider treats as its root.
    /// </summary>
    internal FileSystem.FilePath downPath;
    /// <summary>
    /// Text passed to the usage guard on each guarded call.
    /// </summary>
    internal string descriptor;
    /// <summary>
    /// Usage tracker whose Guard runs first in the guarded members, before anything reaches the
    /// inner provider.
    /// </summary>
    internal Vallavan.Basis.Cleanup.ResourceTracker<FileSystem.DownFileProvider> usage;
    System.Uri FileSystem.IFileProvider.Address {
      get {
        return new System.Uri(((this).fileProvider.Address), ((this).downPath.item));
      }
    }
    FileSystem.PathComparison FileSystem.IFileProvider.Comparison {
      get {
        {
          (this).usage.Guard(Microsoft.FSharp.Core.FSharpOption<string>.Some(((this).descriptor)));
          return (this).fileProvider.Comparison;
        }
      }
    }
    FileSystem.FileProviderInfo FileSystem.IFileProvider.Info {
      get {
        FileSystem.IFileProvider self = this;
        System.Type providerType = this.GetType();
        // Display name built from the down path, for example "Down[a/b]".
        string name = "Down[" + this.downPath.item + "]";
        System.Uri address = self.Address;
        FileSystem.PathComparison comparison = self.Comparison;
        // Looking up the empty directory path through TryGet maps it onto the down path in the
        // inner provider, so this finds this provider's own root.
        Microsoft.FSharp.Core.FSharpOption<FileSystem.FileSystemInfo> root = self.TryGet(FileSystem.FileName.NewDirectory(FileSystem.FilePath.NewFilePath("")));
        Microsoft.FSharp.Core.FSharpOption<FileSystem.DirectoryInfo> rootDirectory;
        // The root appears in the info only when it exists and is a directory; a missing root or a
        // file there leaves it None.
        if (root != null && root.Value is FileSystemInfo.Directory directory) {
          rootDirectory = Microsoft.FSharp.Core.FSharpOption<FileSystem.DirectoryInfo>.Some(directory.item);
        }
        else {
          rootDirectory = null;
        }
        // The inner provider's info is included as the single parent, so nested wrappers report a
        // chain back to the base provider.
        return new FileSystem.FileProviderInfo(providerType, name, address, comparison, rootDirectory, Microsoft.FSharp.Core.FSharpOption<FileSystem.FilePath>.Some(this.downPath), Microsoft.FSharp.Collections.FSharpList<FileSystem.FileProviderInfo>.Cons(this.fileProvider.Info, Microsoft.FSharp.Collections.FSharpList<FileSystem.FileProviderInfo>.Empty));
      }
    }
    /// <summary>
    /// The guard runs when List is called, but Seq.map is lazy, so each returned name is mapped
    /// only as the caller enumerates the sequence.
    /// </summary>
    System.Collections.Generic.IEnumerable<FileSystem.FileName> FileSystem.IFileProvider.List(FileSystem.FilePath path, FileSystem.PathRecursionDepth depth) {
      (this).usage.Guard(Microsoft.FSharp.Core.FSharpOption<string>.Some(((this).descriptor)));
      Microsoft.FSharp.Core.FSharpFunc<FileSystem.FilePath, FileSystem.FilePath> resolveOutput = new FileQueries.DownFileProviderMappers.InputPathMapper(this);
      return Microsoft.FSharp.Collections.SeqModule.Map<FileSystem.FileName, FileSystem.FileName>(((Microsoft.FSharp.Core.FSharpFunc<FileSystem.FileName, FileSystem.FileName>)(new FileQueries.DownFileProviderMappers.InputListMapper(resolveOutput))), (this).fileProvider.List((this.resolveInput(path)), depth));
    }
    bool FileSystem.IFileProvider.Exists(FileSystem.FileName fileName) {
      (this).usage.Guard(Microsoft.FSharp.Core.FSharpOption<string>.Some(((this).descriptor)));
      // The name is mapped before forwarding, so the existence test happens under the down path in
      // the inner provider.
      return (this).fileProvider.Exists(FileSystem.FileNameModule.Map(new FileQueries.DownFileProviderMappers.ExistsNameMapper(this), fileName));
    }
    Microsoft.FSharp.Core.FSharpOption<FileSystem.FileSystemInfo> FileSystem.IFileProvider.TryGet(FileSystem.FileName fileName) {
      (this).usage.Guard(Microsoft.FSharp.Core.FSharpOption<string>.Some(((this).descriptor)));
      {
        // The name is mapped into the inner provider's space before the lookup.
        var found = ((this).fileProvider.TryGet(FileSystem.FileNameModule.Map(new FileQueries.DownFileProviderMappers.TryGetNameMapper(this), fileName)));
        if (found != null) {
          var value = found.Value;
          if (value is FileSystemInfo.Directory) {
            FileSystem.DirectoryInfo directory = ((FileSystemInfo.Directory)value).item;
            // Only the path is rewritten through resolveOutput; alias, write time and the
            // repository flag are copied unchanged.
            return Microsoft.FSharp.Core.FSharpOption<FileSystem.FileSystemInfo>.Some(FileSystem.FileSystemInfo.NewDirectory(new FileSystem.DirectoryInfo(this.resolveOutput(directory.Path), directory.Alias, directory.LastWriteTime, directory.IncludedInGitRepository)));
          }
          FileSystem.FileInfo file = ((FileSystemInfo.File)value).item;
          // File entries get the same treatment, so an inner "a/b/c.txt" under down path "a/b"
          // comes back as "c.txt".
          return Microsoft.FSharp.Core.FSharpOption<FileSystem.FileSystemInfo>.Some(FileSystem.FileSystemInfo.NewFile(new FileSystem.FileInfo(this.resolveOutput(file.Path), file.Alias, file.Length, file.LastWriteTime, file.IncludedInGitRepository)));
        }
        else {
          return ((default(Microsoft.FSharp.Core.FSharpOption<FileSystemInfo>)));
        }
      }
    }
    System.IO.Stream FileSystem.IFileProvider.OpenRead(FileSystem.FileName fileName) {
      (this).usage.Guard(Microsoft.FSharp.Core.FSharpOption<string>.Some(((this).descriptor)));
      // The stream comes straight from the inner provider, and the caller must dispose it.
      return (this).fileProvider.OpenRead(FileSystem.FileNameModule.Map(new FileQueries.DownFileProviderMappers.OpenReadNameMapper(this), fileName));
    }
    System.IO.Stream FileSystem.IFileProvider.OpenWrite(FileSystem.FileName fileName) {
      (this).usage.Guard(Microsoft.FSharp.Core.FSharpOption<string>.Some(((this).descriptor)));
      // As with OpenRead, the returned stream belongs to the caller.
      return (this).fileProvider.OpenWrite(FileSystem.FileNameModule.Map(new FileQueries.DownFileProviderMappers.OpenWriteNameMapper(this), fileName));
    }
    void FileSystem.IFileProvider.Create(FileSystem.FileName fileName) {
      (this).usage.Guard(Microsoft.FSharp.Core.FSharpOption<string>.Some(((this).descriptor)));
      (this).fileProvider.Create(FileSystem.FileNameModule.Map(new FileQueries.DownFileProviderMappers.CreateNameMapper(this), fileName));
    }
    /// <summary>
    /// The source name goes through its mapper, while the target path is prefixed directly with
    /// resolveInput, so both ends of the move stay under the down path.
    /// </summary>
    void FileSystem.IFileProvider.Move(FileSystem.FileName sourceFileName, FileSystem.FilePath targetFilePath) {
      (this).usage.Guard(Microsoft.FSharp.Core.FSharpOption<string>.Some(((this).descriptor)));
      (this).fileProvider.Move(FileSystem.FileNameModule.Map(new FileQueries.DownFileProviderMappers.MoveSourceNameMapper(this), sourceFileName), (this.resolveInput(targetFilePath)));
    }
    /// <summary>
    /// The recursion depth is passed to the inner provider unchanged; only the name is mapped.
    /// </summary>
    void FileSystem.IFileProvider.Delete(FileSystem.FileName fileName, FileSystem.PathRecursionDepth recursion) {
      (this).usage.Guard(Microsoft.FSharp.Core.FSharpOption<string>.Some(((this).descriptor)));
      (this).fileProvider.Delete(FileSystem.FileNameModule.Map(new FileQueries.DownFileProviderMappers.DeleteNameMapper(this), fileName), recursion);
    }
    Microsoft.FSharp.Core.FSharpOption<FileSystem.IFileProvider> FileSystem.IFileProvider.TryAlias(FileSystem.FileName fileName) {
      (this).usage.Guard(Microsoft.FSharp.Core.FSharpOption<string>.Some(((this).descriptor)));
      {
        // Only directory names give an alias; a file name gives None.
        if (fileName.Tag == FileSystem.FileName.Tags.Directory) {
          // The new provider wraps this one rather than the inner provider, so prefixes stack:
          // aliasing "x" under down path "a" sends later calls through both wrappers to "a/x/...".
          return Microsoft.FSharp.Core.FSharpOption<FileSystem.IFileProvider>.Some(((FileSystem.IFileProvider)(new FileSystem.DownFileProvider(this, fileName._directoryPath))));
        }
        else {
          return ((default(Microsoft.FSharp.Core.FSharpOption<IFileProvider>)));
        }
      }
    }
    internal FileSystem.FilePath resolveInput(FileSystem.FilePath path) {
      // Adds this provider's root in front of a caller path by combining it with the down path;
      // resolveOutput undoes this for paths that come back from the inner provider.
      return (this).downPath.Combine(path);
    }
    internal FileSystem.FilePath resolveOutput(FileSystem.FilePath path) {
      {
        // Only lengths are compared, so the returned path must start with the down path for the
        // cut below to land on the right characters.
        int downPathLength = (this).downPath.item.Length;
        {
          int pathLength = path.item.Length;
          // Strips the down path and the one separator after it, if the down path is not empty, so a path back from the inner
          // store reads relative to this store again. Example: with a down path "a/b" (length 3),
          // "a/b/c.txt" becomes "c.txt". Any path no longer than the down path, including the down
          // path itself, maps to the empty root path.
          return (pathLength <= downPathLength) ? (FileSystem.FilePath.NewFilePath("")) : (FileSystem.FilePath.New(new string[] { path.item.Substring(downPathLength == 0 ? 0 : downPathLength + 1) }));
        }
      }
    }
  }
}
