/*
 * Finds a workspace's modules and packages by walking its folders, then records each find as a
 * discovery in parallel. walkModuleDirs fills shared collections: module work, package work,
 * missing package folders, and the set of module folders already visited. DiscoveryClosure turns
 * each collected entry into an async job, runs the jobs in parallel, and hands the combined
 * computation to the package cache binder. ModuleFileProcessor reports a module manifest nested
 * inside another module as an advisory. PackageDiscoveryClosure reads a package's signature and
 * manifest, and PackageStreamHolder closes the package stream afterwards. PackageCacheEntryLookup
 * lists the committed packages the package cache agent holds for a module ref.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.ExceptionServices;
using System.Threading;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.FileSystem;

namespace Vallavan.Workspace
{
    public static partial class WorkspaceDiscoverer
    {
        /// <summary>
        /// Rethrows, with its original stack, an exception that no handler should swallow.
        /// </summary>
        internal static void RethrowIfFatal(Exception ex)
        {
            // Only these four exception types count as fatal; for any other exception the method
            // returns normally, so the caller's handler can deal with it.
            if (ex is OutOfMemoryException || ex is StackOverflowException || ex is AccessViolationException || ex is ThreadAbortException)
            {
                // ExceptionDispatchInfo rethrows with the original stack trace, which a plain
                // rethrow of the caught object would reset.
                ExceptionDispatchInfo.Capture(ex).Throw();
            }
        }

        /// <summary>
        /// Walks the workspace from dir down. A folder with a module manifest (app.json, or
        /// NavxManifest.xml when that format is accepted) becomes module work, with its package
        /// folders: each package file in an existing package folder becomes package work, and a
        /// package folder that does not exist is recorded as missing. The walk does not descend into
        /// a module's package folders, and visits each module folder once.
        /// </summary>
        internal static void walkModuleDirs(WorkspaceDiscoveryOptions options, CancellationToken ct, FileName moduleFileName, FileName navxFileName, HashSet<FilePath> visitedModuleDirs, ConcurrentBag<Tuple<FilePath, FSharpList<PackagePathSettingResolution>>> moduleWork, ConcurrentBag<Tuple<FilePath, PackagePathSettingResolution>> packageWork, List<MissingPackageDirectory> missingPackageDirectories, FilePath dir)
        {
            // The token is checked at every folder, so cancelling stops a deep walk between
            // folders with an OperationCanceledException.
            ct.ThrowIfCancellationRequested();
            IFileProvider fileSource = options.fileSource;
            FilePath appJsonPath = dir.Combine(moduleFileName.Path);
            FilePath navxPath = dir.Combine(navxFileName.Path);
            // app.json wins: NavxManifest.xml is considered only when no app.json exists and the
            // accepted formats include NavxManifestXml. A folder that holds both yields the
            // app.json path.
            FSharpOption<FilePath> manifestPath =
                fileSource.Exists(FileName.NewFile(appJsonPath)) ? FSharpOption<FilePath>.Some(appJsonPath)
                : options.acceptedFormats.HasFlag(ModuleFormats.NavxManifestXml) && fileSource.Exists(FileName.NewFile(navxPath)) ? FSharpOption<FilePath>.Some(navxPath)
                : null;
            // The set uses the provider's path comparison, so two settings that differ only in
            // case name one folder when the provider compares without case. It is built anew for
            // each folder and stays empty for a folder without a manifest, so such a folder
            // excludes nothing from the descent below.
            HashSet<FilePath> packageDirs = new HashSet<FilePath>(FilePathEqualityComparer.New(fileSource.Comparison));
            // Add returns false for a folder seen before, so that module is recorded only once;
            // its subfolders are still walked by the loop below.
            if (manifestPath != null && visitedModuleDirs.Add(dir))
            {
                // The resolver gives this module's package folders, and the module work keeps the
                // setting of each one in the resolver's order.
                FSharpList<PackageCachePathResolution> resolutions = options.cachePathResolver.Invoke(dir);
                moduleWork.Add(Tuple.Create(manifestPath.Value, ListModule.Map(PackageSettingSelector.SharedSettingSelector, resolutions)));
                foreach (PackageCachePathResolution resolution in resolutions)
                {
                    FilePath packageDir = resolution.PackageCachePath;
                    // A folder named by two settings is handled only once, and the packages in it
                    // carry the first setting's resolution.
                    if (!packageDirs.Add(packageDir))
                    {
                        continue;
                    }
                    if (fileSource.Exists(FileName.NewDirectory(packageDir)))
                    {
                        foreach (FileName entry in fileSource.List(packageDir, PathRecursionDepth.Bottom))
                        {
                            // Subfolder entries and files without the package extension are
                            // skipped; only matching files become package work.
                            if (entry.IsFile && entry.Path.Matches(WorkspaceFilePatterns.PackageFilePathPattern))
                            {
                                packageWork.Add(Tuple.Create(entry.Path, resolution.ResolvedSetting));
                            }
                        }
                    }
                    else
                    {
                        // The missing folder is recorded with the module folder and the setting
                        // that named it, so the module behind it can be reported.
                        missingPackageDirectories.Add(new MissingPackageDirectory(dir, resolution.ResolvedSetting, packageDir));
                    }
                }
            }
            // The listing is one level deep, and the recursion below does the descent. A child
            // folder that is one of this module's package folders is not entered, so its packages
            // are never taken for modules.
            foreach (FileName entry in fileSource.List(dir, PathRecursionDepth.NewDownTo(0)))
            {
                if (!entry.IsFile && !packageDirs.Contains(entry.Path))
                {
                    walkModuleDirs(options, ct, moduleFileName, navxFileName, visitedModuleDirs, moduleWork, packageWork, missingPackageDirectories, entry.Path);
                }
            }
        }

        internal sealed partial class DiscoveryClosure
        {
            /// <summary>
            /// Records every module file and every package file found by the walk, in parallel,
            /// reporting progress per file, and then waits for the package cache and resolves.
            /// </summary>
            public override FSharpAsync<DiscoveryResult> Invoke(Unit unitVar)
            {
                // The total is fixed from the bags' counts when this runs, and every job uses it
                // for progress.
                int totalToDiscover = moduleWork.Count + packageWork.Count;
                // The ref cells are shared by reference, so every job sees the same count and last
                // report time.
                FSharpRef<int> discoveredCount = new FSharpRef<int>(0);
                FSharpRef<long> lastReportMs = new FSharpRef<long>(0L);
                Stopwatch sw = Stopwatch.StartNew();
                List<FSharpAsync<Unit>> work = new List<FSharpAsync<Unit>>(totalToDiscover);
                foreach (Tuple<FilePath, FSharpList<PackagePathSettingResolution>> module in moduleWork)
                {
                    work.Add(RecordModuleAsync(options, progress, discoveryMap, discoveries, totalToDiscover, discoveredCount, lastReportMs, sw, module.Item1, module.Item2));
                }
                foreach (Tuple<FilePath, PackagePathSettingResolution> package in packageWork)
                {
                    work.Add(DiscoverPackageAsync(options, progress, discoveryMap, discoveries, totalToDiscover, discoveredCount, lastReportMs, sw, package.Item1, package.Item2));
                }
                // Parallel completes when every job has finished and fails if any job fails;
                // Ignore drops the array of unit results.
                FSharpAsync<Unit> computation = FSharpAsync.Ignore(FSharpAsync.Parallel(work));
                // The computation is handed over unstarted; nothing is discovered until the
                // returned async runs.
                return AsyncPrimitives.MakeAsync(new PackageCacheBinder(options, packageCachePathResolution, progress, ct, keyComparer, discoveryMap, discoveries, missingPackageDirectories, nestedAdvisories, computation));
            }
        }

        internal sealed partial class ModuleFileProcessor
        {
            /// <summary>
            /// Records a module manifest found below another module's folder as a nested project:
            /// an error when it has AL files or package references of its own, else a warning.
            /// </summary>
            public override FSharpAsync<Unit> Invoke(FilePath nestedAppJsonPath)
            {
                ct.ThrowIfCancellationRequested();
                IFileProvider fileSource = options.fileSource;
                FilePath nestedDir = nestedAppJsonPath.Parent;
                // The nested folder is listed with depth Bottom, and a single AL file in that
                // listing is enough.
                bool hasAlFiles = SeqModule.Exists(
                    FuncConvert.FromFunc<FileName, bool>(f => f.IsFile && f.Path.Matches(WorkspaceFilePatterns.ALFilePathPattern)),
                    fileSource.List(nestedDir, PathRecursionDepth.Bottom));
                // A package reference counts only when the folder the resolver gives for it
                // exists.
                bool hasPackageReferences = SeqModule.Exists(
                    FuncConvert.FromFunc<PackageCachePathResolution, bool>(r => fileSource.Exists(FileName.NewDirectory(r.PackageCachePath))),
                    options.cachePathResolver.Invoke(nestedDir));
                FSharpOption<FilePath> physical = Typex_IFileProvider.TryGetPhysicalPath(fileSource, nestedAppJsonPath);
                // Either finding makes it an error. For example, no AL files and no existing
                // package folder gives a warning.
                NestedProjectSeverity severity = hasAlFiles || hasPackageReferences ? NestedProjectSeverity.Error : NestedProjectSeverity.Warning;
                // New advisories are put at the head of the shared list, so it holds them newest
                // first; moduleDir is the enclosing module's folder.
                nestedAdvisories.contents = FSharpList<NestedProjectAdvisory>.Cons(
                    new NestedProjectAdvisory(moduleDir, nestedAppJsonPath, physical, hasAlFiles, hasPackageReferences, severity),
                    nestedAdvisories.contents);
                // All the work happens when Invoke is called, and the returned async does nothing.
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
        }

        internal sealed partial class PackageDiscoveryClosure
        {
            /// <summary>
            /// Opens the package file, takes its signature and reads its manifest; the stream is
            /// closed when the manifest has been read, whatever the outcome.
            /// </summary>
            public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
                // The stream is opened at once, before the returned async starts, so the
                // compensation below is what closes it.
                Stream packageStream = options.fileSource.OpenRead(FileName.NewFile(path));
                // The signature is taken from the same stream before the manifest is read from it.
                FSharpOption<PackageSignature> signature = Package.findSignature(packageStream, true);
                FSharpAsync<FSharpResult<Tuple<Module, string>, Exception>> manifest =
                    Package.extractPackageManifestFromStreamAsync(packageStream, PackageCache.StatusToAsyncHandler.Instance);
                // The binder is only wrapped here; it waits for the manifest and records the
                // result with the package's length, timestamp and signature.
                FSharpAsync<Unit> body = AsyncPrimitives.MakeAsync(new ManifestResultBinder(discoveryMap, discoveries, path, settingResolution, len, timestamp, signature, manifest));
                FSharpAsync<Unit> compensation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new PackageStreamHolder(packageStream));
                // The body and the compensation are joined, so the stream is disposed after the
                // body whatever its outcome.
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new CompensatedRun(body, compensation));
            }
        }

        internal sealed partial class PackageStreamHolder
        {
            public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
                // The null check makes a holder without a stream do nothing.
                packageStream?.Dispose();
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
        }

        internal sealed partial class PackageCacheEntryLookup
        {
            /// <summary>
            /// The committed packages the package cache holds for the module; none when the cache
            /// is not in use.
            /// </summary>
            public override FSharpList<PackageCacheEntry> Invoke(ModuleRef moduleRef)
            {
                // Both conditions are needed: the package cache must be in use and an agent must
                // be set; otherwise the result is an empty list.
                if (!options.usesPackageCache || options.packageCacheAgent == null)
                {
                    return FSharpList<PackageCacheEntry>.Empty;
                }
                // Only module agents that have a commit become entries, and the physical path is
                // None when the agent's provider has no physical file for the local path.
                return ListModule.Choose(
                    FuncConvert.FromFunc<IPackageCacheModuleAgent, FSharpOption<PackageCacheEntry>>(agent =>
                        agent.Commit == null
                            ? null
                            : FSharpOption<PackageCacheEntry>.Some(new PackageCacheEntry(
                                agent.Module,
                                agent.LocalPath,
                                Typex_IFileProvider.TryGetPhysicalPath(agent.FileProvider, agent.LocalPath),
                                agent.Commit.Value))),
                    options.packageCacheAgent.TryFindPackages(moduleRef));
            }
        }
    }
}
