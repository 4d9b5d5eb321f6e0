/*
 * Loads a workspace as a chain of F# async steps written from C#: discovery first, then a count of
 * module files, then three concurrent child workflows. One child polls package extraction, one
 * scans modules and writes parsed objects into a bounded channel, and one builds the symbol index
 * from that channel. All three share one snapshot: the file count updates its known total, the
 * scan completes it and the build reads it. After the scan and the poller finish, the scanned
 * cached packages are pinned, and only then is the index awaited.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Threading.Channels;

using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

using Serilog;

using Vallavan.Basis;
using Vallavan.FileSystem;
using Vallavan.Syntax;
using Vallavan.Workspace;

using static Vallavan.Index.Symbol.WorkspaceIndexBuilder;

namespace Vallavan.Index.Symbol;

public static partial class WorkspaceLoader
{
    private static FSharpAsyncBuilder AsyncBuilder => ExtraTopLevelOperators.DefaultAsyncBuilder;

    /// <summary>
    /// Adapts a C# delegate to the FSharpFunc type that the async builder's Delay, Bind, While and
    /// For expect.
    /// </summary>
    private static FSharpFunc<T, TResult> Fun<T, TResult>(Func<T, TResult> func) =>
        FSharpFunc<T, TResult>.FromConverter(value => func(value));

    /// <summary>
    /// The generator runs only when the resulting async is started, so any side effects in it
    /// happen at run time and not while the workflow is being composed.
    /// </summary>
    private static FSharpAsync<T> Delay<T>(Func<FSharpAsync<T>> generator) =>
        AsyncBuilder.Delay(Fun<Unit, FSharpAsync<T>>(_ => generator()));

    private static FSharpAsync<TResult> Bind<T, TResult>(FSharpAsync<T> computation, Func<T, FSharpAsync<TResult>> binder) =>
        AsyncBuilder.Bind(computation, Fun(binder));

    public static FSharpAsync<WorkspaceLoadResult> loadAsync(WorkspaceLoadOptions options, IProgress<LoadProgress> progress, CancellationToken ct) =>
        Delay(() => Bind(WorkspaceDiscoverer.discoverAsync(options.DiscoveryOptionsValue, options.PackageCachePathResolutionValue, progress), discovery =>
        {
            // The optional discovery callback runs synchronously, before any file provider or
            // snapshot exists.
            if (options.OnDiscoveryCompletedValue is { Value: var onDiscovered })
                onDiscovered.Invoke(discovery);

            // The root prefers the workspace URI carried by the source ref and otherwise falls
            // back to the discovery file provider's address.
            Uri root_uri = discovery.SourceRef switch
            {
                { Value.WorkspaceUri: { Value: var workspaceUri } } => workspaceUri,
                _ => discovery.FileProvider.Address
            };

            CompositeFileProvider compositeFileProvider = new(FileNameFilter.Accept, root_uri);

            StreamingWorkspaceSnapshot snapshot = new(discovery, compositeFileProvider, options.ParserValue, options.PinScopeValue);

            // This first count is replaced by a recount once the extraction poller sees every
            // package complete.
            FSharpAsync<int> fileTotalTask = WorkspaceModuleScanner.countAllModuleFilesAsync(discovery, options.PackageCacheValue, options.LoggerValue);

            return Bind(fileTotalTask, fileTotal =>
            {
                snapshot.knownFileTotal = FSharpValueOption<int>.NewValueSome(fileTotal);

                // The Application entry is removed, and Choose keeps only entries whose resolution
                // has a package-module source.
                FSharpList<ResolvedModule> packageModules =
                    ListModule.Choose(
                        Fun<Tuple<ModuleRef, RequiredModuleStatus>, FSharpOption<ResolvedModule>>(PackageModuleFilter),
                        MapModule.ToList(discovery.Resolution.RequiredModules.Remove(ModuleRef.Application)));

                // The last argument is the unused Unit parameter, which F# represents as null.
                FSharpList<Tuple<bool, PackageExtraction>> initialExtraction = MapToPackageExtractions(options, packageModules, null!);

                // Extraction progress is reported up front only when some package is still
                // pending.
                if (AnyPackageIncomplete(initialExtraction))
                    progress.Report(ToExtractionProgress(initialExtraction));

                FSharpAsync<Unit> extractionWorkflow = Delay(() =>
                {
                    // An FSharpRef lets the While guard and the loop body share one mutable flag.
                    FSharpRef<bool> pending = new(AnyPackageIncomplete(initialExtraction));

                    // Each pass sleeps 50 ms and recomputes every package's state. While any
                    // package is pending, it only reports progress. Once all are complete, it
                    // recounts module files, stores the new total, reports once more, and the loop
                    // ends because the flag is now false.
                    return AsyncBuilder.While(Fun<Unit, bool>(_ => pending.contents), Delay(() =>
                        Bind(FSharpAsync.Sleep(50), slept =>
                        {
                            FSharpList<Tuple<bool, PackageExtraction>> state = MapToPackageExtractions(options, packageModules, null!);

                            pending.contents = AnyPackageIncomplete(state);

                            if (pending.contents)
                            {
                                progress.Report(ToExtractionProgress(state));
                                return AsyncBuilder.Zero();
                            }

                            FSharpAsync<int> recountTask = WorkspaceModuleScanner.countAllModuleFilesAsync(discovery, options.PackageCacheValue, options.LoggerValue);

                            return Bind(recountTask, recount =>
                            {
                                snapshot.knownFileTotal = FSharpValueOption<int>.NewValueSome(recount);
                                progress.Report(ToExtractionProgress(state));

                                return AsyncBuilder.Zero();
                            });
                        })));
                });

                // StartChild runs the poller alongside the scan and the build; its result is
                // awaited only after the scan finishes.
                return Bind(FSharpAsync.StartChild(extractionWorkflow, null), extractionTask =>
                {
                    // A capacity of 500 items bounds how far the scanner can get ahead of the
                    // index builder that reads the channel.
                    Channel<Tuple<WorkspaceFile, FSharpList<AlObject>>> channel = System.Threading.Channels.Channel.CreateBounded<Tuple<WorkspaceFile, FSharpList<AlObject>>>(500);

                    FSharpAsync<ScanResult> scanWorkflow = Delay(() =>
                        Bind(WorkspaceModuleScanner.scanAllModulesAsync(discovery,
                                                                        options.PackageCacheValue,
                                                                        options.ParserValue,
                                                                        compositeFileProvider,
                                                                        channel.Writer,
                                                                        progress,
                                                                        options.LoggerValue), scan =>
                        {
                            FSharpList<IWorkspaceModule> modules = ListModule.Map(Fun<ModuleScanResult, IWorkspaceModule>(s => new ModuleSnapshot(s)), scan.ModuleScans);

                            // If two modules share an Id, the later one in the scan order
                            // overwrites the earlier entry.
                            ImmutableDictionary<Guid, IWorkspaceModule>.Builder modulesById = ImmutableDictionary.CreateBuilder<Guid, IWorkspaceModule>(EqualityComparer<Guid>.Default);

                            foreach (IWorkspaceModule module in modules)
                                modulesById[module.Id] = module;

                            // The snapshot is completed before the writer is, so the builder
                            // reaches the end of the channel only after the snapshot holds the
                            // full module set.
                            snapshot.Complete(scan, modules, modulesById.ToImmutable());
                            channel.Writer.Complete();

                            if (options.OnScanCompletedValue is { Value: var onScanCompleted })
                                onScanCompleted.Invoke(snapshot).Invoke(scan);

                            return AsyncBuilder.Return(scan);
                        }));

                    return Bind(FSharpAsync.StartChild(scanWorkflow, null), scanTask =>
                    {
                        // If building fails, the writer is completed with the same exception, so
                        // the scanner's further writes fail instead of waiting on a full channel.
                        // The original exception is then rethrown with its stack trace kept.
                        FSharpAsync<WorkspaceSymbolIndex> buildWorkflow = Delay(() =>
                            AsyncBuilder.TryWith(
                                Delay(() => buildIndexStreamingAsync(snapshot,
                                                                     channel.Reader,
                                                                     options.OnObjectValue,
                                                                     options.DeclarationIndexerValue,
                                                                     progress,
                                                                     options.LoggerValue)),
                                Fun<Exception, FSharpAsync<WorkspaceSymbolIndex>>(ex =>
                                {
                                    _ = channel.Writer.TryComplete(ex);

                                    ExceptionDispatchInfo.Capture(ex).Throw();

                                    // Never reached, because the line above always throws; it only
                                    // gives the lambda a return path.
                                    throw new UnreachableException();
                                })));

                        // The build is started as a child before anything is awaited, so the scan,
                        // extraction and build all run at once. The awaits then go in order: scan,
                        // extraction, pins, build.
                        return Bind(FSharpAsync.StartChild(buildWorkflow, null), buildTask =>
                            Bind(scanTask, scan =>
                                Bind(extractionTask, extractionDone =>
                                {
                                    // The name recorded as the pin holder is the source ref's
                                    // short name, or a fixed phrase when there is none.
                                    string capture_name = options.DiscoveryOptionsValue.SourceRef is { Value.ShortName: { Value: var shortName } }
                                        ? shortName
                                        : "an open workspace";

                                    return Bind(acquirePackageCachePinsAsync(scan, options.PackageCacheValue, options.PinScopeValue, capture_name, options.LoggerValue), pinsAcquired =>
                                        Bind(buildTask, index => AsyncBuilder.Return(new WorkspaceLoadResult(index, discovery, scan))));
                                })));
                    });
                });
            });
        }));

    /// <summary>
    /// Goes through the module scans one at a time with For. Only modules that have a cache agent
    /// count as candidates, and each successful pin is handed to the pin scope. Because the loop is
    /// sequential, the two counters are updated without overlap, and the summary is logged after
    /// the last module.
    /// </summary>
    public static FSharpAsync<Unit> acquirePackageCachePinsAsync(ScanResult scan, IPackageCacheAgent packageCache, IPackageCachePinScope pinScope, string holder, ILogger logger) =>
        Delay(() =>
        {
            int candidates = 0;
            int pinned = 0;

            FSharpAsync<Unit> pinAll = AsyncBuilder.For(scan.ModuleScans, Fun<ModuleScanResult, FSharpAsync<Unit>>(moduleScan =>
            {
                if (moduleScan.CacheAgent is not { Value: var packageModuleAgent })
                    return AsyncBuilder.Zero();

                candidates += 1;

                FilePath localPath = packageModuleAgent.LocalPath;

                return Bind(packageCache.TryAcquirePackageAsync(localPath, holder), handle =>
                {
                    switch (handle)
                    {
                        case { Value: var acquired }:
                            pinScope.Add(acquired);
                            pinned += 1;
                            break;
                        // A null handle means the package could not be acquired; it is logged as a
                        // warning and not counted as pinned.
                        case null:
                            logger.Warning("WorkspaceLoader could not pin cached package {path}; concurrent wipe?", localPath.Name);
                            break;
                    }

                    return AsyncBuilder.Zero();
                });
            }));

            return Bind(pinAll, pinsDone => Delay(() =>
            {
                logger.Information("WorkspaceLoader pinned {pinned} of {candidates} cached package(s) for the workspace session.", pinned, candidates);

                return AsyncBuilder.Zero();
            }));
        });

    /// <summary>
    /// Used as the Choose selector: it returns Some only for a present resolution whose source
    /// equals PackageModule.
    /// </summary>
    private static FSharpOption<ResolvedModule> PackageModuleFilter(Tuple<ModuleRef, RequiredModuleStatus> entry)
    {
        FSharpValueOption<ResolvedModule> resolution = entry.Item2.Resolution;

        if (resolution.IsSome && resolution.Value.Source.Equals(ModuleSource.PackageModule))
            return FSharpOption<ResolvedModule>.Some(resolution.Value);

        return FSharpOption<ResolvedModule>.None;
    }

    /// <summary>
    /// The weight is the package-module discovery's second field divided by 1024, with a minimum of
    /// 1. For example, 5000 gives 4 and 500 gives 1. A zero or negative value, or any other
    /// discovery, also gives 1.
    /// </summary>
    internal static uint ComputeExtractionWeight(ResolvedModule resolution) =>
        resolution.Discovery switch
        {
            { Value: WorkspaceDiscovery.PackageModule { Item2: > 0L } packageModule }
                => (uint)Math.Max(1L, packageModule.Item2 / 1024L),
            _ => 1u,
        };

    /// <summary>
    /// Builds one entry per package module: a completed flag plus a weighted extraction record.
    /// Only the first cache agent found for the module's ref is used.
    /// </summary>
    internal static FSharpList<Tuple<bool, PackageExtraction>> MapToPackageExtractions(WorkspaceLoadOptions options, FSharpList<ResolvedModule> packageModules, Unit unitVar0) =>
        ListModule.Map(Fun<ResolvedModule, Tuple<bool, PackageExtraction>>(resolution =>
        {
            FSharpOption<IPackageCacheModuleAgent> packageAgent = ListModule.TryHead(options.PackageCacheValue.TryFindPackages(resolution.Ref));

            bool completed = packageAgent is { Value: var agent } && agent.Completion.IsCompleted;

            // With no agent, progress is 0 of 1. With a completed agent, it is 1 of 1. Otherwise
            // the agent's own progress is used.
            ProgressIndex progress = packageAgent switch
            {
                null => new ProgressIndex(0u, FSharpValueOption<uint>.NewValueSome(1u)),
                _ when completed => ProgressIndex.New(1u, FSharpOption<uint>.Some(1u)),
                { Value: var pendingAgent } => pendingAgent.Progress,
            };

            return Tuple.Create(completed, new PackageExtraction(progress, ComputeExtractionWeight(resolution)));
        }), packageModules);

    /// <summary>
    /// Walks the list and returns true at the first entry whose completed flag is false; an empty
    /// list gives false.
    /// </summary>
    internal static bool AnyPackageIncomplete(FSharpList<Tuple<bool, PackageExtraction>> list)
    {
        while (true)
        {
            if (list.IsEmpty)
                break;

            FSharpList<Tuple<bool, PackageExtraction>> list2 = list.Tail;
            Tuple<bool, PackageExtraction> Item = list.Head;

            if (Item.Item1)
            {
                list = list2;
                continue;
            }

            return true;
        }

        return false;
    }

    /// <summary>The extraction stage's progress over the package extractions, completed or not.</summary>
    internal static LoadProgress ToExtractionProgress(FSharpList<Tuple<bool, PackageExtraction>> list) =>
        LoadProgress.ExtractingPackages(list.Select(static entry => entry.Item2));
}
