/*
 * Two IFileProvider implementations and the options for one of them. UpFileProvider shows a
 * wrapped provider under an extra path prefix: each operation first sends the outer name through
 * resolveInput, which yields Root, Sub or Void. Sub names go on to the wrapped provider, Root is
 * served as the empty name, and Void gives false or None, does nothing, or fails, depending on the
 * operation. PhysicalFileProvider maps relative names onto a directory on disk; each path it
 * touches is combined with root and checked by validateResolvedPath so it cannot leave that
 * directory. PhysicalFileProviderOptions carries its settings, and TryAlias copies them with a
 * deeper root.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Comparisons;
using FileQueries;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Serilog;
using Vallavan.Basis;
using Vallavan.Basis.Cleanup;

namespace Vallavan.FileSystem;

[Serializable]
internal sealed partial class UpFileProvider : IFileProvider
{
    /// <summary>
    /// Wrapped provider that receives every Sub name; it also supplies Comparison and the scheme of
    /// Address.
    /// </summary>
    internal IFileProvider fileProvider;

    /// <summary>
    /// Prefix of the outer name space; resolveInput tests it as an ancestor of incoming paths, and
    /// resolvePath prepends it.
    /// </summary>
    internal FilePath contextPath;

    /// <summary>
    /// Passed to usage.Guard at the start of every listing, lookup, stream, create, move, delete
    /// and alias call.
    /// </summary>
    internal string descriptor;

    internal ResourceTracker<UpFileProvider> usage;

    /// <summary>
    /// Number of leading names that resolveInput strips from a path under contextPath.
    /// </summary>
    internal uint segmentCount;

    Uri IFileProvider.Address
    {
        get
        {
            // The wrapped provider's scheme is kept, contextPath is resolved against a bare scheme
            // URI, and the wrapped provider's path and query are then resolved against that
            // result.
            var path = new Uri(new Uri(this.fileProvider.Address.Scheme + "://"), this.contextPath.item);
            var path_ = new Uri(path, this.fileProvider.Address.PathAndQuery);
            return path_;
        }
    }

    PathComparison IFileProvider.Comparison => this.fileProvider.Comparison;

    FileProviderInfo IFileProvider.Info
    {
        get
        {
            IFileProvider provider = this;
            var tag = this.GetType();
            // The virtual root is looked up through this provider's own TryGet, so it passes the
            // guard and the Root branch; only a Directory result fills directory, otherwise it
            // stays None.
            var implPatternInput = provider.TryGet(FileName.NewDirectory(FilePath.NewFilePath("")));
            FSharpOption<DirectoryInfo> directory = null;
            if (implPatternInput != null && implPatternInput.Value is FileSystemInfo.Directory fordirectory)
            {
                directory = FSharpOption<DirectoryInfo>.Some(fordirectory.item);
            }

            // The wrapped provider's Info is the single child, so nested providers report as a
            // chain.
            return new FileProviderInfo(tag, $"Up[{contextPath.item}]", provider.Address, provider.Comparison, directory, FSharpOption<FilePath>.Some(this.contextPath), FSharpList<FileProviderInfo>.Cons(this.fileProvider.Info, FSharpList<FileProviderInfo>.Empty));
        }
    }

    IEnumerable<FileName> IFileProvider.List(FilePath path, PathRecursionDepth depth)
    {
        this.usage.Guard(FSharpOption<string>.Some(this.descriptor));
        // List is not an iterator method, so Guard runs when List is called rather than when
        // enumeration starts.
        return new FileNameEnumerator(this, path, depth, null, null, 0, default(FileName));
    }

    bool IFileProvider.Exists(FileName fileName)
    {
        this.usage.Guard(FSharpOption<string>.Some(descriptor));
        var implPatternInput = this.resolveInput(fileName);
        // Root is reported by asking the wrapped provider whether its own empty directory exists.
        if (implPatternInput.IsRoot)
        {
            return this.fileProvider.Exists(FileName.NewDirectory(FilePath.NewFilePath("")));
        }

        if (implPatternInput is MappedFileName.Sub forsub)
        {
            var fileName_ = forsub.item;
            return this.fileProvider.Exists(fileName_);
        }
        else
        {
            // Void names have no counterpart and are reported missing without consulting the
            // wrapped provider.
            return false;
        }
    }

    FSharpOption<FileSystemInfo> IFileProvider.TryGet(FileName fileName)
    {
        this.usage.Guard(FSharpOption<string>.Some(descriptor));
        var implPatternInput = this.resolveInput(fileName);
        if (implPatternInput.IsRoot)
        {
            var upFileProvider = this;
            // The root is looked up under the empty name of the same kind as the request.
            return FileSystemLookup.TryGet(upFileProvider, fileName.IsFile ? FileName.NewFile(FilePath.NewFilePath("")) : FileName.NewDirectory(FilePath.NewFilePath("")));
        }

        if (implPatternInput is MappedFileName.Sub forsub)
        {
            var fileName_ = forsub.item;
            return FileSystemLookup.TryGet(this, fileName_);
        }
        else
        {
            // None is represented as null in C#, so a Void name simply yields no result.
            return null;
        }
    }

    Stream IFileProvider.OpenRead(FileName fileName)
    {
        this.usage.Guard(FSharpOption<string>.Some(descriptor));
        var implPatternInput = this.resolveInput(fileName);
        if (implPatternInput.IsRoot)
        {
            return this.fileProvider.OpenRead(fileName.IsFile ? FileName.NewFile(FilePath.NewFilePath("")) : FileName.NewDirectory(FilePath.NewFilePath("")));
        }

        if (implPatternInput is MappedFileName.Sub forsub)
        {
            var fileName_ = forsub.item;
            return this.fileProvider.OpenRead(fileName_);
        }
        else
        {
            // Throws an exception whose message formats the original outer name with %A, not the
            // mapped one.
            return PrintfModule.PrintFormatToStringThenFail(new PrintfFormat<FSharpFunc<FileName, Stream>, Unit, string, Stream>("File not found %A")).Invoke(fileName);
        }
    }

    Stream IFileProvider.OpenWrite(FileName fileName)
    {
        this.usage.Guard(FSharpOption<string>.Some(descriptor));
        var implPatternInput = this.resolveInput(fileName);
        if (implPatternInput.IsRoot)
        {
            return this.fileProvider.OpenWrite(fileName.IsFile ? FileName.NewFile(FilePath.NewFilePath("")) : FileName.NewDirectory(FilePath.NewFilePath("")));
        }

        if (implPatternInput is MappedFileName.Sub forsub)
        {
            var fileName_ = forsub.item;
            return this.fileProvider.OpenWrite(fileName_);
        }
        else
        {
            // Unlike Exists and TryGet, a Void name here is an error, not a quiet false or None.
            return PrintfModule.PrintFormatToStringThenFail(new PrintfFormat<FSharpFunc<FileName, Stream>, Unit, string, Stream>("Invalid file name %A")).Invoke(fileName);
        }
    }

    void IFileProvider.Create(FileName fileName)
    {
        this.usage.Guard(FSharpOption<string>.Some(descriptor));
        var implPatternInput = this.resolveInput(fileName);
        if (implPatternInput.IsRoot)
        {
            this.fileProvider.Create(fileName.IsFile ? FileName.NewFile(FilePath.NewFilePath("")) : FileName.NewDirectory(FilePath.NewFilePath("")));
            return;
        }

        if (implPatternInput is MappedFileName.Sub forsub)
        {
            var fileName_ = forsub.item;
            this.fileProvider.Create(fileName_);
        }
        else
        {
            PrintfModule.PrintFormatToStringThenFail(new PrintfFormat<FSharpFunc<FileName, Unit>, Unit, string, Unit>("Invalid file name %A")).Invoke(fileName);
        }
    }

    void IFileProvider.Move(FileName sourceFileName, FilePath targetFilePath)
    {
        this.usage.Guard(FSharpOption<string>.Some(descriptor));
        var implPatternInput = this.resolveInput(sourceFileName);
        // The target is built by giving the source name the target path, so both ends go through
        // the same mapping before anything is decided.
        var implPatternInput_ = this.resolveInput(sourceFileName.With(targetFilePath));
        // Move acts only when both source and target map to Sub; Root or Void on either side
        // returns silently, without moving or throwing.
        if (implPatternInput.IsRoot)
        {
            return;
        }

        if (implPatternInput is MappedFileName.Sub forsub_)
        {
            var sourceFileName_ = forsub_.item;
            if (implPatternInput_.IsRoot)
            {
                return;
            }

            if (implPatternInput_ is MappedFileName.Sub forsub)
            {
                var targetFileName = forsub.item;
                // Only the mapped target's Path is passed on; the wrapped provider receives the
                // kind from the source name.
                this.fileProvider.Move(sourceFileName_, targetFileName.Path);
                return;
            }

            else
            {
                return;
            }
        }

        else
        {
            return;
        }
    }

    void IFileProvider.Delete(FileName fileName, PathRecursionDepth recursion)
    {
        this.usage.Guard(FSharpOption<string>.Some(descriptor));
        var implPatternInput = this.resolveInput(fileName);
        // Deleting the root is ignored, and a Void name falls through both branches, so it is
        // ignored too.
        if (implPatternInput.IsRoot)
        {
            return;
        }

        if (implPatternInput is MappedFileName.Sub forsub)
        {
            var fileName_ = forsub.item;
            this.fileProvider.Delete(fileName_, recursion);
        }
    }

    FSharpOption<IFileProvider> IFileProvider.TryAlias(FileName fileName)
    {
        this.usage.Guard(FSharpOption<string>.Some(descriptor));
        // A directory alias is a DownFileProvider over this provider at the same path; files
        // cannot be aliased and get None.
        if (fileName.IsDirectory)
        {
            var directoryPath = fileName._directoryPath;
            return FSharpOption<IFileProvider>.Some(new DownFileProvider(this, directoryPath));
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// Maps a name in the outer (virtual) space to the wrapped provider's space. The empty
    /// directory is the virtual root; a path under contextPath loses contextPath's names; contextPath
    /// itself maps to the wrapped root; anything else is Void and has no counterpart.
    /// </summary>
    internal MappedFileName resolveInput(FileName fileName)
    {
        // Structural equality is used, so only the empty directory name is the root; an empty file
        // name takes the other branches.
        if (fileName.Equals(FileName.NewDirectory(FilePath.NewFilePath("")), LanguagePrimitives.GenericEqualityComparer))
        {
            return MappedFileName.Root;
        }
        else if (PathSyntax.IsAncestorOf(this.contextPath.item, fileName.Path.item, this.fileProvider.Comparison))
        {
            // Stripping the context path's names removes its extra parent folders; if nothing is
            // left, the name has no counterpart and resolves to Void.
            var op = FSharpOption<FileName>.Some(fileName);
            // With segmentCount 2, a/b/c.txt loses a, then b, and becomes c.txt; if a strip
            // returns None, the loop stops early and the result is Void.
            for (uint i = 0; op != null && i < this.segmentCount; i++) op = op.Value.TryStripFirstName;
            if (op != null)
            {
                var fileName_ = op.Value;
                return MappedFileName.NewSub(fileName_);
            }
            else
            {
                return MappedFileName.Void;
            }
        }
        else if (contextPath.HasName(fileName.Path, this.fileProvider.Comparison))
        {
            return MappedFileName.NewSub(FileName.NewDirectory(FilePath.NewFilePath("")));
        }
        else
        {
            return MappedFileName.Void;
        }
    }

    /// <summary>
    /// Maps the other way to resolveInput by putting contextPath in front of an inner path.
    /// </summary>
    internal FilePath resolvePath(FilePath filePath) => contextPath.Combine(filePath);

    /// <summary>
    /// Keeps the kind of the name, directory or file, while prefixing contextPath.
    /// </summary>
    internal FileName resolveFileName(FileName fileName) => fileName.IsDirectory
        ? FileName.NewDirectory(this.contextPath.Combine(fileName._directoryPath))
        : FileName.NewFile(this.contextPath.Combine(fileName._filePath));
}

/// <summary>
/// Settings for PhysicalFileProvider; the internal fields can be set inside the assembly, and the
/// public properties only read them.
/// </summary>
[Serializable]
public sealed class PhysicalFileProviderOptions
{
    internal FilePath RootLocation;

    internal bool CreateIfMissing;

    internal bool AllowOverwrite;

    internal FileNameFilter FileFilter;

    internal FSharpOption<FileStreamOptions> ReadOptions;

    internal FSharpOption<FileStreamOptions> WriteOptions;

    /// <summary>
    /// Checked by the provider before reads; Create grants it the given controls over the root
    /// path.
    /// </summary>
    internal IAccessControlToken AccessTokenValue;

    internal ILogger LogSink;

    public FilePath Root => RootLocation;

    public bool EnsureExists => CreateIfMissing;

    public bool Overwrite => AllowOverwrite;

    public FileNameFilter Filter => FileFilter;

    public FSharpOption<FileStreamOptions> ReadStreamOptions => ReadOptions;

    public FSharpOption<FileStreamOptions> WriteStreamOptions => WriteOptions;

    public IAccessControlToken AccessToken => AccessTokenValue;

    public ILogger Logger => LogSink;

    /// <summary>
    /// Stores the arguments as given, with no defaults and no validation.
    /// </summary>
    public PhysicalFileProviderOptions(FilePath root, bool ensureExists, bool overwrite, FileNameFilter filter, FSharpOption<FileStreamOptions> readStreamOptions, FSharpOption<FileStreamOptions> writeStreamOptions, IAccessControlToken accessToken, ILogger logger)
    {
        RootLocation = root;
        CreateIfMissing = ensureExists;
        AllowOverwrite = overwrite;
        FileFilter = filter;
        ReadOptions = readStreamOptions;
        WriteOptions = writeStreamOptions;
        AccessTokenValue = accessToken;
        LogSink = logger;
    }

    public override string ToString() => $"PhysicalFileProviderOptions {{ Root = {this.Root}, EnsureExists = {this.EnsureExists}, Overwrite = {this.Overwrite}, Filter = {this.Filter}, ReadStreamOptions = {this.ReadStreamOptions}, WriteStreamOptions = {this.WriteStreamOptions}, AccessToken = {this.AccessToken}, Logger = {this.Logger} }}";

    /// <summary>
    /// Omitted F# optional arguments arrive as null (None), giving false, false and
    /// FileNameFilter.Accept; stream options stay None when omitted.
    /// </summary>
    public static PhysicalFileProviderOptions Create(FilePath root, ILogger logger, FSharpList<AccessControl> controls, [OptionalArgument] FSharpOption<bool> ensureExists, [OptionalArgument] FSharpOption<bool> overwrite, [OptionalArgument] FSharpOption<FileNameFilter> filter, [OptionalArgument] FSharpOption<FileStreamOptions> readStreamOptions, [OptionalArgument] FSharpOption<FileStreamOptions> writeStreamOptions) => new(
        root,
        ensureExists != null ? ensureExists.Value : false,
        overwrite != null ? overwrite.Value : false,
        filter != null ? filter.Value : FileNameFilter.Accept,
        readStreamOptions,
        writeStreamOptions,
        AccessControlToken.GrantAccessTo(root.item, controls.ToArray()),
        logger);
}

[Serializable]
public sealed partial class PhysicalFileProvider : IFileProvider
{
    /// <summary>
    /// Kept whole so that TryAlias can copy every setting into the aliased provider.
    /// </summary>
    internal PhysicalFileProviderOptions options;

    internal static Trace<PhysicalFileProvider> trace;

    /// <summary>
    /// Factory returning the interface type; TryAlias also builds aliases through it.
    /// </summary>
    public static IFileProvider New(PhysicalFileProviderOptions options) =>
        new PhysicalFileProvider(options);

    /// <summary>
    /// Base directory that every relative path is combined with and validated against.
    /// </summary>
    internal FilePath root;

    internal FileNameFilter filter;

    internal IAccessControlToken accessToken;

    internal ILogger logger;

    /// <summary>
    /// Chooses case sensitivity in validateResolvedPath and is reported as the provider's
    /// Comparison.
    /// </summary>
    internal PathComparison comparison;

    public FilePath Root => root;

    /// <summary>
    /// Throws if the combined path escapes root; otherwise returns the absolute physical path.
    /// </summary>
    public FilePath ToPhysical(FilePath path) => this.ResolveAgainstRoot(path);

    Uri IFileProvider.Address => this.root.FileUri;

    PathComparison IFileProvider.Comparison => this.comparison;

    FileProviderInfo IFileProvider.Info
    {
        get
        {
            IFileProvider provider = this;
            var tag = this.GetType();
            var implPatternInput = provider.TryGet(FileName.NewDirectory(FilePath.NewFilePath("")));
            FSharpOption<DirectoryInfo> directory = null;
            if (implPatternInput != null && implPatternInput.Value is FileSystemInfo.Directory forResolvedPath)
            {
                directory = FSharpOption<DirectoryInfo>.Some(forResolvedPath.item);
            }

            // A physical provider is a leaf: it has no context path and no child providers.
            return new FileProviderInfo(tag, $"Physical[{root.item}]", provider.Address, provider.Comparison, directory, null, FSharpList<FileProviderInfo>.Empty);
        }
    }

    bool IFileProvider.Exists(FileName fileName)
    {
        // The access check runs before the filter; a name rejected by the filter is reported
        // missing even if it exists on disk.
        Typex_IAccessControlToken.RequireAccess(this.accessToken, AccessControl.Read, fileName.Name);
        if (this.accepts(fileName))
        {
            if (fileName.IsDirectory)
            {
                var path = fileName._directoryPath;
                // resolve throws for a path that escapes root, so such a name fails rather than
                // returning false.
                return System.IO.Directory.Exists(this.resolve(path.item));
            }
            else
            {
                var path_ = fileName._filePath;
                return System.IO.File.Exists(this.resolve(path_.item));
            }
        }
        else
        {
            return false;
        }
    }

    IEnumerable<FileName> IFileProvider.List(FilePath path, PathRecursionDepth depth)
    {
        // The access check uses the directory path, and the filter is not applied at this point.
        Typex_IAccessControlToken.RequireAccess(this.accessToken, AccessControl.Read, path.item);
        IFileProvider fileProvider = this;
        var directoryPath = this.resolve(path.item);
        // The enumerator is given the already validated physical directory.
        return new PhysicalFileNameEnumerator(this, depth, fileProvider, directoryPath, default(FileName), null, null, null, 0, default(FileName));
    }

    FSharpOption<FileSystemInfo> IFileProvider.TryGet(FileName fileName)
    {
        Typex_IAccessControlToken.RequireAccess(this.accessToken, AccessControl.Read, fileName.Name);
        if (this.accepts(fileName))
        {
            if (fileName.IsDirectory)
            {
                var containerPath = fileName._directoryPath;
                var fileSystemInfo = new System.IO.DirectoryInfo(this.resolve(containerPath.item));
                if (!fileSystemInfo.Exists)
                {
                    // A missing entry yields None rather than an exception.
                    return null;
                }

                // The result keeps the caller's relative path and adds the full physical path;
                // LastWriteTime is local time, so DateTimeOffset takes the local offset.
                return FSharpOption<FileSystemInfo>.Some(FileSystemInfo.NewDirectory(new DirectoryInfo(containerPath, FSharpOption<FilePath>.Some(FilePath.New(fileSystemInfo.FullName)), new DateTimeOffset(fileSystemInfo.LastWriteTime), null)));
            }
            else
            {
                var filePath = fileName._filePath;
                var fileSystemInfo_ = new System.IO.FileInfo(this.resolve(filePath.item));
                if (!fileSystemInfo_.Exists)
                {
                    return null;
                }

                return FSharpOption<FileSystemInfo>.Some(FileSystemInfo.NewFile(new FileInfo(filePath, FSharpOption<FilePath>.Some(FilePath.New(fileSystemInfo_.FullName)), fileSystemInfo_.Length, new DateTimeOffset(fileSystemInfo_.LastWriteTime), null)));
            }
        }
        else
        {
            return null;
        }
    }

    FSharpOption<IFileProvider> IFileProvider.TryAlias(FileName fileName)
    {
        if (this.accepts(fileName))
        {
            if (fileName.IsDirectory)
            {
                var directoryPath = fileName._directoryPath;
                try
                {
                    // Only the root moves down to the aliased directory; the filter, stream
                    // options, access token and logger are all shared with this provider.
                    var options = new PhysicalFileProviderOptions(
                        this.ResolveAgainstRoot(directoryPath),
                        this.options.CreateIfMissing,
                        this.options.AllowOverwrite,
                        this.options.FileFilter,
                        this.options.ReadOptions,
                        this.options.WriteOptions,
                        this.options.AccessTokenValue,
                        this.options.LogSink);
                    return FSharpOption<IFileProvider>.Some(PhysicalFileProvider.New(options));
                }
                catch (Exception exception)
                {
                    this.logger.Warning<string, string>(exception, "TryAlias failure for root {root} with alias {alias}.", this.root.item, fileName.Name);
                    return null;
                }
            }
            else
            {
                // Files and names rejected by the filter cannot be aliased.
                return null;
            }
        }
        else
        {
            return null;
        }
    }

    internal void validateResolvedPath(string path)
    {
        // The case mode follows the provider's Comparison, so the containment check matches how
        // names are compared.
        var start = this.root.item;
        StringComparison comparison;
        if (this.comparison.IsFileSystemIgnoreCase)
        {
            comparison = StringComparison.InvariantCultureIgnoreCase;
        }
        else
        {
            comparison = StringComparison.InvariantCulture;
        }

        // Both paths are normalised first, and the root must match whole segments.
        var fullPath = System.IO.Path.GetFullPath(path);
        // Trailing separators are trimmed from the root so that one separator can be appended in
        // the prefix test.
        var fullStart = System.IO.Path.GetFullPath(start).TrimEnd(System.IO.Path.DirectorySeparatorChar, System.IO.Path.AltDirectorySeparatorChar);
        // With root /data/app, /data/app/x passes, /data/app2/x fails because it lacks the
        // separator, and /data/app/../etc normalises to /data/etc and fails.
        if (fullPath.Equals(fullStart, comparison) || fullPath.StartsWith(fullStart + System.IO.Path.DirectorySeparatorChar, comparison))
        {
            return;
        }

        // The error is logged before the exception is thrown, so the escaping path is recorded
        // even if the caller swallows the failure.
        logger.Error<string>("Resolved path outside scope of physical file provider:\n{path}", path);
        PrintfModule.PrintFormatToStringThenFail(new PrintfFormat<FSharpFunc<string, FSharpFunc<string, Unit>>, Unit, string, Unit>("Critical error: resolved physical path outside scope of file provider\n  ProviderRoot=%s\n   ResolvedPath=%s")).Invoke(this.root.item).Invoke(path);
    }

    /// <summary>
    /// Returns the path unchanged so that validation can sit inside an expression, as resolve does.
    /// </summary>
    internal string check(string path)
    {
        this.validateResolvedPath(path);
        return path;
    }

    /// <summary>
    /// Turns a relative string into a validated absolute physical path string.
    /// </summary>
    internal string resolve(string path) => this.check(this.root.Combine(path).item);

    internal FilePath ResolveAgainstRoot(FilePath path)
    {
        var path_ = this.root.Combine(path);
        this.validateResolvedPath(path_.item);
        return path_;
    }

    /// <summary>
    /// Drops the root and one separator: with root /data (length 5), /data/x/y becomes x/y; the
    /// path must start with root followed by a single separator.
    /// </summary>
    internal FilePath resolveOutput(FilePath path) => FilePath.New(path.item[(this.root.item.Length + 1)..]);

    /// <summary>
    /// The filter's wrapped function decides acceptance for the whole name, kind included.
    /// </summary>
    internal bool accepts(FileName fileName) => this.filter.item.Invoke(fileName);
}
