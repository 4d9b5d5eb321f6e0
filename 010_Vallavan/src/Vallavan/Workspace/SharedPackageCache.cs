/*
 * Locates the shared package cache directory and opens it for use. resolveDefaultRoot takes the
 * root from an environment override or the built-in default and reports whether the default was
 * used. attach migrates the schema (at the default location only) and checks it, then grants an
 * access token for reading, writing and deleting. It then builds a physical file provider confined
 * to the cache's packages folder and starts a PackageCacheAgent over it. The returned handle
 * bundles the agent, the file provider, the token source and the root path.
 */
using System;
using System.IO;
using System.IO.Compression;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Serilog;

namespace Vallavan.Workspace
{
    public static class SharedPackageCache
    {
        public static Tuple<Vallavan.FileSystem.FilePath, bool> resolveDefaultRoot(ILogger logger)
        {
            FSharpValueOption<string> value = Vallavan.Basis.EnvironmentVariables.PackageCachePathOverride;
            // The flag in the returned tuple is true only when no override is set and the built-in
            // default directory is used.
            if (value.IsNone)
            {
                return Tuple.Create(Vallavan.FileSystem.FilePath.New(PackageConstants.DefaultPackageCacheDirectory), true);
            }
            string path = value.Item;
            // The override is logged as a warning because it changes where every package read and
            // write goes for this process.
            logger.Warning(
                "Package cache path overridden by {EnvVar} = {Path}; override applies for this process only.",
                "PRISM_AL_PACKAGE_CACHE_PATH",
                path);
            return Tuple.Create(Vallavan.FileSystem.FilePath.New(path), false);
        }

        public static SharedPackageCacheHandle attach(SharedPackageCacheOptions options)
        {
            var logger = options.contextLogger;
            var packageCachePath = options.cacheRootPath;

            // Migration of an unversioned schema is attempted only for the default location; an
            // overridden path goes straight to the compatibility check.
            if (options.usesDefaultLocation)
            {
                int version = PackageCacheMigration.tryMigrateUnversionedSchema(packageCachePath.Name, logger);
            }

            // This runs after any migration, so the check sees the migrated schema.
            PackageCacheSchema.ensureCompatible(packageCachePath.Name, logger);

            Vallavan.Basis.IAccessControlTokenSource tokenSource = new Vallavan.Basis.AccessControlTokenSource(packageCachePath.Name, logger);
            // One token is granted read, write and delete access; that token is then handed to the
            // file provider and kept in the handle.
            tokenSource.Grant(FSharpList<Vallavan.Basis.AccessControl>.Cons(Vallavan.Basis.AccessControl.Read, FSharpList<Vallavan.Basis.AccessControl>.Cons(Vallavan.Basis.AccessControl.Write, FSharpList<Vallavan.Basis.AccessControl>.Cons(Vallavan.Basis.AccessControl.Delete, FSharpList<Vallavan.Basis.AccessControl>.Empty))));

            Vallavan.FileSystem.PhysicalFileProviderOptions providerOptions = new Vallavan.FileSystem.PhysicalFileProviderOptions(
                packageCachePath,
                true,
                false,
                Vallavan.FileSystem.FileNameFilter.Accept,
                FSharpOption<FileStreamOptions>.Some(StreamOptions.SequentialReadOnlyFileStreamOptions(options.loadingMode)),
                null,
                tokenSource.Token,
                logger);

            // The provider is rooted at the cache path, but all access through fileSystem is
            // limited to its packages subfolder.
            Vallavan.FileSystem.IFileProvider fileSystem =
                Vallavan.FileSystem.Typex_IFileProviderExtensions_2.ScopeToPath(
                    new Vallavan.FileSystem.PhysicalFileProvider(providerOptions),
                    Vallavan.FileSystem.FilePath.New("packages"));

            // The agent starts with an empty map of module filters and creates per-module agents
            // through the shared factory.
            var agentOptions = new PackageCacheAgentOptions(
                fileSystem,
                MapModule.Empty<Guid, FSharpFunc<Module, bool>>(),
                PackageCacheModuleAgentFactory.Instance,
                logger);

            var cacheAgent = new PackageCacheAgent(agentOptions);

            return new SharedPackageCacheHandle(cacheAgent, fileSystem, tokenSource, packageCachePath);
        }

        private static IPackageCacheModuleAgent NewPackageCacheModuleAgent(InitialPackageCacheModuleState options) =>
            new PackageCacheModuleAgent(options);

        /// <summary>
        /// This singleton FSharpFunc lets the F#-typed agent options build PackageCacheModuleAgent
        /// instances from C#.
        /// </summary>
        internal sealed class PackageCacheModuleAgentFactory : FSharpFunc<InitialPackageCacheModuleState, IPackageCacheModuleAgent>
        {
            internal static readonly PackageCacheModuleAgentFactory Instance = new PackageCacheModuleAgentFactory();

            public override IPackageCacheModuleAgent Invoke(InitialPackageCacheModuleState options) =>
                NewPackageCacheModuleAgent(options);
        }
    }
}
