/*
 * Defines record types for shared and temporary package caches, plus a helper that turns a
 * temporary directory into a package cache. Each record has four fields that are set once in its
 * constructor and exposed through getters. Each record also provides structural equality, hashing
 * and `%+A` printing. `TempPackageCacheHelper.FromTempDirectory` creates or opens a disposable
 * directory and builds a read-only access token source named from that directory. It also scopes a
 * physical file provider to the directory's packages subfolder and packs these with the logger
 * into `TempPackageCacheOptions` for the helper. The helper exposes an agent and an event
 * accumulator, deferred async operations that add packages or log events, and asynchronous
 * disposal through `IAsyncDisposable`.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Xml.XPath;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Reflection;
using Serilog;
using Vallavan.Basis;
using Vallavan.FileSystem;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;
using static Microsoft.FSharp.Core.LanguagePrimitives;
using static Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicOperators;
using static Microsoft.FSharp.Core.OptimizedClosures;
using static Microsoft.FSharp.Core.Operators;
namespace Vallavan.Workspace
{
    /// <summary>
    /// Options record for a shared package cache, holding the root path, whether that root is the
    /// default location, the loading mode and the logger. Two instances are equal only when all
    /// four fields match.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.RecordType)]
    [Serializable]
    public sealed class SharedPackageCacheOptions : IEquatable<SharedPackageCacheOptions>, IStructuralEquatable
    {
        /// <summary>
        /// Backs `CacheRoot`. Equality and hashing defer to `FilePath`'s own structural `Equals`
        /// and `GetHashCode` overloads, so two paths compare as `FilePath` defines them rather than
        /// by reference.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FilePath cacheRootPath;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal bool usesDefaultLocation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal Synchronicity loadingMode;

        /// <summary>
        /// Compared with F# generic equality, which for a logger type that does not override
        /// `Equals` means reference identity. Two otherwise identical options built with different
        /// logger instances are therefore unequal.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal Serilog.ILogger contextLogger;

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public FilePath CacheRoot
        {
            [DebuggerNonUserCode]
            get
            {
                return cacheRootPath;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public bool IsDefaultLocation
        {
            [DebuggerNonUserCode]
            get
            {
                return usesDefaultLocation;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public Synchronicity Loading
        {
            [DebuggerNonUserCode]
            get
            {
                return loadingMode;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 3)]
        public Serilog.ILogger Logger
        {
            [DebuggerNonUserCode]
            get
            {
                return contextLogger;
            }
        }

        /// <summary>
        /// Stores the four arguments exactly as given, with no validation or defaulting. Whatever
        /// the caller passes, including a null logger, is what the getters, equality and hashing
        /// later see.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(SharedPackageCacheOptions))]
        public SharedPackageCacheOptions(FilePath cacheRoot, bool isDefaultLocation, Synchronicity loading, Serilog.ILogger logger)
        {
            cacheRootPath = cacheRoot;
            usesDefaultLocation = isDefaultLocation;
            loadingMode = loading;
            contextLogger = logger;
        }

        public override string ToString()
        {
            // `%+A` is F#'s structured format, so the printed text shows the record's field names
            // alongside their values rather than just the type name.
            return PrintFormatToString(new PrintfFormat<FSharpFunc<SharedPackageCacheOptions, string>, Unit, string, string, SharedPackageCacheOptions>("%+A")).Invoke(this);
        }

        /// <summary>
        /// Folds the field hashes into one value, starting from the last field (logger) and ending
        /// with the first (cache root). Each step replaces `hash` with the constant plus the field
        /// hash plus `(hash &lt;&lt; 6) + (hash &gt;&gt; 2)`, so earlier results are mixed into
        /// later ones. Integer overflow wraps under C#'s default unchecked arithmetic.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            if (this != null)
            {
                int hash = 0;
                // With `hash` still 0, both shift terms are 0. This first step therefore yields
                // just the constant plus the logger's hash, and later lines scramble that seed.
                hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Serilog.ILogger>(comp, contextLogger) + ((hash << 6) + (hash >> 2)));
                hash = -1640531527 + (loadingMode.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                hash = -1640531527 + (usesDefaultLocation.GetHashCode() + ((hash << 6) + (hash >> 2)));
                hash = -1640531527 + (cacheRootPath.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                return hash;
            }
            return 0;
        }

        public sealed override int GetHashCode()
        {
            // Routes the parameterless hash through F#'s generic equality comparer, so it agrees
            // with the comparer-free `Equals` overloads used by dictionaries and sets.
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Compares fields in declaration order (cache root, default flag, loading mode, logger)
        /// and returns false at the first mismatch. A null argument returns false.
        /// </summary>
        public bool Equals(SharedPackageCacheOptions obj, IEqualityComparer comp)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    // The cast to `object` selects `FilePath`'s comparer-aware `Equals` overload,
                    // which passes `comp` down into the path comparison.
                    if (cacheRootPath.Equals((object)obj.cacheRootPath, comp))
                    {
                        if (usesDefaultLocation == obj.usesDefaultLocation)
                        {
                            if (loadingMode.Equals(obj.loadingMode, comp))
                            {
                                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Serilog.ILogger>(comp, contextLogger, obj.contextLogger);
                            }
                            return false;
                        }
                        return false;
                    }
                    return false;
                }
                return false;
            }
            return obj == null;
        }

        /// <summary>
        /// The `as` test makes a null argument, or an object of any other type, return false
        /// without consulting `comp`.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            SharedPackageCacheOptions other;
            return (null != (other = obj as SharedPackageCacheOptions)) && Equals(other, comp);
        }

        /// <summary>
        /// Same field order as the comparer overload. Here the logger is compared with F#'s ER-mode
        /// generic equality instead of a supplied comparer.
        /// </summary>
        public bool Equals(SharedPackageCacheOptions obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    if (cacheRootPath.Equals(obj.cacheRootPath))
                    {
                        if (usesDefaultLocation == obj.usesDefaultLocation)
                        {
                            if (loadingMode.Equals(obj.loadingMode))
                            {
                                return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Serilog.ILogger>(contextLogger, obj.contextLogger);
                            }
                            return false;
                        }
                        return false;
                    }
                    return false;
                }
                return false;
            }
            return obj == null;
        }

        /// <summary>
        /// Overrides `Object.Equals` in step with the sealed `GetHashCode()`, so instances can
        /// serve as keys in hashed collections.
        /// </summary>
        public sealed override bool Equals(object obj)
        {
            SharedPackageCacheOptions other;
            return (null != (other = obj as SharedPackageCacheOptions)) && Equals(other);
        }
    }
}

namespace Vallavan.Workspace
{
    /// <summary>
    /// Handle to a shared package cache, bundling the cache agent, the file provider, the access
    /// control token source and the cache root. The three service fields are compared with generic
    /// equality, which for types that do not override `Equals` means reference identity.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.RecordType)]
    [Serializable]
    public sealed class SharedPackageCacheHandle : IEquatable<SharedPackageCacheHandle>, IStructuralEquatable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal IPackageCacheAgent packageAgent;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal IFileProvider fileProviderSource;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal IAccessControlTokenSource accessTokens;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FilePath cacheRootPath;

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public IPackageCacheAgent Agent
        {
            [DebuggerNonUserCode]
            get
            {
                return packageAgent;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public IFileProvider FileProvider
        {
            [DebuggerNonUserCode]
            get
            {
                return fileProviderSource;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public IAccessControlTokenSource AccessControl
        {
            [DebuggerNonUserCode]
            get
            {
                return accessTokens;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 3)]
        public FilePath CacheRoot
        {
            [DebuggerNonUserCode]
            get
            {
                return cacheRootPath;
            }
        }

        /// <summary>
        /// Assigns the four arguments unchanged. Nothing here checks that the agent, provider and
        /// token source refer to the same cache root.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(SharedPackageCacheHandle))]
        public SharedPackageCacheHandle(IPackageCacheAgent agent, IFileProvider fileProvider, IAccessControlTokenSource accessControl, FilePath cacheRoot)
        {
            packageAgent = agent;
            fileProviderSource = fileProvider;
            accessTokens = accessControl;
            cacheRootPath = cacheRoot;
        }

        public override string ToString()
        {
            return PrintFormatToString(new PrintfFormat<FSharpFunc<SharedPackageCacheHandle, string>, Unit, string, string, SharedPackageCacheHandle>("%+A")).Invoke(this);
        }

        /// <summary>
        /// Hashes the fields in reverse declaration order: cache root first, then access control,
        /// file provider and agent. Each step uses the same shift-and-add mixing as the other
        /// records.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            if (this != null)
            {
                int hash = 0;
                // `FilePath` supplies its own comparer-aware hash, while the interface-typed
                // fields below go through F#'s generic hash with `comp`.
                hash = -1640531527 + (cacheRootPath.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
                hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<IAccessControlTokenSource>(comp, accessTokens) + ((hash << 6) + (hash >> 2)));
                hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<IFileProvider>(comp, fileProviderSource) + ((hash << 6) + (hash >> 2)));
                hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<IPackageCacheAgent>(comp, packageAgent) + ((hash << 6) + (hash >> 2)));
                return hash;
            }
            return 0;
        }

        public sealed override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Short-circuits in declaration order: agent, file provider, access control, then cache
        /// root. The first field that differs decides the result, so later fields are not examined.
        /// </summary>
        public bool Equals(SharedPackageCacheHandle obj, IEqualityComparer comp)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<IPackageCacheAgent>(comp, packageAgent, obj.packageAgent))
                    {
                        if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<IFileProvider>(comp, fileProviderSource, obj.fileProviderSource))
                        {
                            if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<IAccessControlTokenSource>(comp, accessTokens, obj.accessTokens))
                            {
                                return cacheRootPath.Equals((object)obj.cacheRootPath, comp);
                            }
                            return false;
                        }
                        return false;
                    }
                    return false;
                }
                return false;
            }
            return obj == null;
        }

        /// <summary>
        /// A null argument, or one that is not a `SharedPackageCacheHandle`, returns false
        /// immediately.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            SharedPackageCacheHandle other;
            return (null != (other = obj as SharedPackageCacheHandle)) && Equals(other, comp);
        }

        /// <summary>
        /// Comparer-free variant used by `Equals(object)`. It applies ER-mode generic equality to
        /// the interface fields and `FilePath.Equals` to the root.
        /// </summary>
        public bool Equals(SharedPackageCacheHandle obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<IPackageCacheAgent>(packageAgent, obj.packageAgent))
                    {
                        if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<IFileProvider>(fileProviderSource, obj.fileProviderSource))
                        {
                            if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<IAccessControlTokenSource>(accessTokens, obj.accessTokens))
                            {
                                return cacheRootPath.Equals(obj.cacheRootPath);
                            }
                            return false;
                        }
                        return false;
                    }
                    return false;
                }
                return false;
            }
            return obj == null;
        }

        public sealed override bool Equals(object obj)
        {
            SharedPackageCacheHandle other;
            return (null != (other = obj as SharedPackageCacheHandle)) && Equals(other);
        }
    }
}

namespace Vallavan.Workspace
{
    [CompilationMapping(SourceConstructFlags.RecordType)]
    [Serializable]
    public sealed partial class TempPackageCacheOptions : IEquatable<TempPackageCacheOptions>, IStructuralEquatable
    {
        /// <summary>
        /// In `FromTempDirectory` this is the physical provider scoped to the packages subfolder,
        /// so paths resolved through it are relative to that subfolder.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal IFileProvider tempFileProvider;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal IAccessControlTokenSource tempAccessControl;

        /// <summary>
        /// `FromTempDirectory` stores the created `DisposablePhysicalDirectory` here as a plain
        /// `IDisposable`. Equality and hashing treat it as a value like any other field.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal IDisposable tempCleanup;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal Serilog.ILogger tempLogger;

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public IFileProvider FileProvider
        {
            [DebuggerNonUserCode]
            get
            {
                return tempFileProvider;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public IAccessControlTokenSource AccessControl
        {
            [DebuggerNonUserCode]
            get
            {
                return tempAccessControl;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public IDisposable Disposable
        {
            [DebuggerNonUserCode]
            get
            {
                return tempCleanup;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 3)]
        public Serilog.ILogger Logger
        {
            [DebuggerNonUserCode]
            get
            {
                return tempLogger;
            }
        }

        /// <summary>
        /// Keeps the four arguments as given. The helper receives these options whole in
        /// `FromTempDirectory`.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(TempPackageCacheOptions))]
        public TempPackageCacheOptions(IFileProvider fileProvider, IAccessControlTokenSource accessControl, IDisposable disposable, Serilog.ILogger logger)
        {
            tempFileProvider = fileProvider;
            tempAccessControl = accessControl;
            tempCleanup = disposable;
            tempLogger = logger;
        }

        public override string ToString()
        {
            return PrintFormatToString(new PrintfFormat<FSharpFunc<TempPackageCacheOptions, string>, Unit, string, string, TempPackageCacheOptions>("%+A")).Invoke(this);
        }

        /// <summary>
        /// Mixes field hashes from the logger back to the file provider with the same shift-and-add
        /// recurrence. Two options holding different directory objects therefore usually hash
        /// differently.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            if (this != null)
            {
                int hash = 0;
                hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Serilog.ILogger>(comp, tempLogger) + ((hash << 6) + (hash >> 2)));
                hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<IDisposable>(comp, tempCleanup) + ((hash << 6) + (hash >> 2)));
                hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<IAccessControlTokenSource>(comp, tempAccessControl) + ((hash << 6) + (hash >> 2)));
                hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<IFileProvider>(comp, tempFileProvider) + ((hash << 6) + (hash >> 2)));
                return hash;
            }
            return 0;
        }

        public sealed override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Checks file provider, access control, disposable and logger in that order, stopping at
        /// the first mismatch. A null argument gives false.
        /// </summary>
        public bool Equals(TempPackageCacheOptions obj, IEqualityComparer comp)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<IFileProvider>(comp, tempFileProvider, obj.tempFileProvider))
                    {
                        if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<IAccessControlTokenSource>(comp, tempAccessControl, obj.tempAccessControl))
                        {
                            if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<IDisposable>(comp, tempCleanup, obj.tempCleanup))
                            {
                                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Serilog.ILogger>(comp, tempLogger, obj.tempLogger);
                            }
                            return false;
                        }
                        return false;
                    }
                    return false;
                }
                return false;
            }
            return obj == null;
        }

        /// <summary>
        /// A null argument, or one of any other type, fails the `as` test and returns false.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            TempPackageCacheOptions other;
            return (null != (other = obj as TempPackageCacheOptions)) && Equals(other, comp);
        }

        /// <summary>
        /// Comparer-free path used by `Equals(object)`. It applies ER-mode generic equality to
        /// every field, all of which are interface-typed here.
        /// </summary>
        public bool Equals(TempPackageCacheOptions obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<IFileProvider>(tempFileProvider, obj.tempFileProvider))
                    {
                        if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<IAccessControlTokenSource>(tempAccessControl, obj.tempAccessControl))
                        {
                            if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<IDisposable>(tempCleanup, obj.tempCleanup))
                            {
                                return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Serilog.ILogger>(tempLogger, obj.tempLogger);
                            }
                            return false;
                        }
                        return false;
                    }
                    return false;
                }
                return false;
            }
            return obj == null;
        }

        public sealed override bool Equals(object obj)
        {
            TempPackageCacheOptions other;
            return (null != (other = obj as TempPackageCacheOptions)) && Equals(other);
        }
    }
}

namespace Vallavan.Workspace
{
    [CompilationMapping(SourceConstructFlags.ObjectType)]
    [Serializable]
    public partial class TempPackageCacheHelper : IAsyncDisposable
    {
        /// <summary>
        /// Options this helper was built from; in `FromTempDirectory` they carry the scoped
        /// provider, the token source, the directory and the logger.
        /// </summary>
        internal TempPackageCacheOptions options;

        internal IAccessControlTokenSource accessControlSource;

        internal IFileProvider fileProvider;

        internal IPackageCacheAgent agent;

        /// <summary>
        /// Declared as `IDisposable` despite its name; its only shown use is this declaration.
        /// </summary>
        internal IDisposable logger;

        /// <summary>
        /// Returned by `OnEvent`. It accumulates agent events as immutable arrays.
        /// </summary>
        internal IEventAccumulator<ImmutableArray<PackageCacheAgentEvent>> collector;

        /// <summary>
        /// Builds a helper over a physical directory. When `tempPath` is omitted (F# `None`,
        /// represented as null), a transient temp directory is created; otherwise the directory at
        /// the given path is used. Both branches pass the logger through to every object they
        /// build.
        /// </summary>
        public static TempPackageCacheHelper FromTempDirectory(Serilog.ILogger logger, [OptionalArgument] FSharpOption<FilePath> tempPath)
        {
            // Example: with no `tempPath`, `CreateTransientTemp` is called with the
            // `"_pkg-cache_"` prefix; with `Some p`, `Create(p, logger)` is used instead.
            DisposablePhysicalDirectory directory = tempPath == null ? DisposablePhysicalDirectory.CreateTransientTemp("_pkg-cache_", logger) : DisposablePhysicalDirectory.Create(tempPath.Value, logger);
            FilePath directoryPath = directory.Path;
            // The read-only token source is named from the directory path's `Name`, and its
            // `Token` is handed to the file provider below.
            IAccessControlTokenSource accessControl = AccessControlTokenSource.NewReadOnly(directoryPath.Name, logger);
            // Builds a physical provider over the whole directory, guarded by the access token,
            // and `ScopeToPath` narrows it to the `"packages"` subpath. Callers of `FileProvider`
            // therefore only see paths beneath that subfolder.
            IFileProvider packagesProvider = Typex_IFileProviderExtensions_2.ScopeToPath(new PhysicalFileProvider(new PhysicalFileProviderOptions(directory.Path, false, false, FileNameFilter.Accept, null, null, accessControl.Token, logger)), FilePath.New(new string[] {"packages"}));
            // The directory itself becomes the options' `Disposable`, so it travels with the
            // helper together with the provider and the token source.
            return new TempPackageCacheHelper(new TempPackageCacheOptions(packagesProvider, accessControl, directory, logger));
        }

        public IPackageCacheAgent Agent
        {
            get
            {
                return agent;
            }
        }

        /// <summary>
        /// Exposes the event accumulator so callers can observe batches of package cache agent
        /// events.
        /// </summary>
        public IEventAccumulator<ImmutableArray<PackageCacheAgentEvent>> OnEvent
        {
            get
            {
                return collector;
            }
        }

        public IAccessControlTokenSource AccessControl
        {
            get
            {
                return accessControlSource;
            }
        }

        public IFileProvider FileProvider
        {
            get
            {
                return fileProvider;
            }
        }

        /// <summary>
        /// `Delay` wraps the closure, so nothing runs until the returned async is started. Starting
        /// it again reruns the add for the same path.
        /// </summary>
        public FSharpAsync<IPackageCacheModuleAgent> AddPackage(FilePath physicalPath)
        {
            return DefaultAsyncBuilder.Delay<IPackageCacheModuleAgent>(new PackageCacheAsync.TempPackageCacheHelperClosures.AddPackageStartAsync(this, physicalPath));
        }

        public FSharpAsync<Unit> AddPackages(params FilePath[] physicalPaths)
        {
            // Maps each path through `AddPackage`, runs all of them concurrently (`None` sets no
            // limit on parallelism) and discards the resulting agents. An empty array completes
            // without work, and if any add fails, `Parallel` cancels the rest and raises that
            // failure.
            return FSharpAsync.Ignore<IPackageCacheModuleAgent[]>(FSharpAsync.Parallel<IPackageCacheModuleAgent>(SeqModule.Map<FilePath, FSharpAsync<IPackageCacheModuleAgent>>(new PackageCacheAsync.TempPackageCacheHelperClosures.AddPackageAdapter(this), physicalPaths), FSharpOption<int>.None));
        }

        public FSharpAsync<Unit> LogEvents()
        {
            // Deferred like `AddPackage`: the closure runs only when the returned async is
            // executed, and never if it is not.
            return DefaultAsyncBuilder.Delay<Unit>(new PackageCacheAsync.TempPackageCacheHelperClosures.SubscribeLoggerAsync(this));
        }

        /// <summary>
        /// Explicit interface implementation, so it is reached only through `IAsyncDisposable`, for
        /// example via `await using`, and not as a public method on the helper.
        /// </summary>
        ValueTask IAsyncDisposable.DisposeAsync()
        {
            PackageCacheAsync.TempPackageCacheHelperClosures.ResumableTaskStateMachine stateMachine = default(PackageCacheAsync.TempPackageCacheHelperClosures.ResumableTaskStateMachine);
            // The struct state machine must hold the helper before `Start`, because `Start` runs
            // the machine synchronously up to its first incomplete await.
            stateMachine.Helper = this;
            // The builder is created on the machine's own copy before starting. The task read
            // afterwards comes from that same builder.
            stateMachine.Data.MethodBuilder = AsyncValueTaskMethodBuilder.Create();
            stateMachine.Data.MethodBuilder.Start(ref stateMachine);
            // Returns the builder's `ValueTask`, which completes when the state machine finishes
            // or faults with its exception.
            return stateMachine.Data.MethodBuilder.Task;
        }
    }
}
