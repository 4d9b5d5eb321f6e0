/*
 * Builds a deferred F# async workflow that scans one package module and streams what it finds to a
 * channel. It asks the package agent for the compilation unit paths and starts loading
 * translations as a child computation. It then writes the module's own workspace file to the
 * channel and parses the compilation unit files, up to four at a time, writing each parsed file
 * with its objects to the same channel. Finally it packs the collected files, paths and
 * translations into a ModuleScanResult. The channel writer and cancellation token are shared by
 * every step, and nothing runs until the returned async is started.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Immutable;
using System.Threading;
using System.Threading.Channels;
using System.Threading.Tasks;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Serilog;
using Vallavan.FileSystem;
using Vallavan.Syntax;

namespace Vallavan.Workspace;

/// <summary>
/// Scans files from packages (dependencies)
/// </summary>
public static partial class WorkspaceModuleScanner
{
    /// <summary>
    /// Only moduleFile is built at call time. The Delay wrapper postpones the package scan until
    /// the returned async is run, and each run repeats the whole scan and writes to the channel
    /// again.
    /// </summary>
    public static FSharpAsync<ModuleScanResult> scanFilesImpl(
        ResolvedModule resolution,
        RequiredModuleStatus status,
        FilePath scopePath,
        FSharpFunc<Tuple<SourceFileInfo, FSharpSet<PreprocessorSymbol>, FSharpList<CompilerDirective>>, ParsedCompilationUnitFile> parser,
        ILogger logger,
        CancellationToken ct,
        Guid moduleId,
        IPackageCacheModuleAgent packageAgent,
        IFileProvider cacheFileProvider,
        Guid workspaceIndex,
        ChannelWriter<Tuple<WorkspaceFile, FSharpList<AlObject>>> channelWriter)
    {
        var asyncBuilder = ExtraTopLevelOperators.DefaultAsyncBuilder;

        // The module entry has no owning id (None). The same instance is sent first on the channel
        // and is also returned in the result, so consumers can match the two.
        var moduleFile = new WorkspaceFile(
            new WorkspaceFilePath(resolution.path.Value, workspaceIndex),
            resolution.file,
            FSharpOption<Guid>.None
        );

        return asyncBuilder.Delay(
            FSharpFunc<Unit, FSharpAsync<ModuleScanResult>>.FromConverter(
                _ => asyncBuilder.Bind(
                    packageAgent.ScanForCodeunitFilesAsync(
                        scopePath,
                        resolution.setup.compilationUnitTypeUsage
                    ),
                    FSharpFunc<Tuple<FSharpList<FilePath>, FSharpOption<CompilationUnitTypeUsage>>, FSharpAsync<ModuleScanResult>>.FromConverter(tuple =>
                    {
                        var compilationUnitTypeUsage = tuple.Item2;
                        var compilationUnitPaths = tuple.Item1;
                        // StartChild starts translation loading right away, so it runs alongside
                        // the channel writes and parsing below. Binding it yields
                        // translationsAsync, a handle that waits for that already running load
                        // rather than starting a new one.
                        var startTranslations = FSharpAsync.StartChild(
                            loadTranslationsAsync(
                                moduleId,
                                cacheFileProvider,
                                packageAgent.LocalPath,
                                true,
                                logger
                            ),
                            FSharpOption<int>.None);

                        return asyncBuilder.Bind(
                            startTranslations,
                            FSharpFunc<FSharpAsync<ImmutableArray<TranslationFileMetadata>>, FSharpAsync<ModuleScanResult>>.FromConverter(translationsAsync =>
                            {
                                // Module file
                                var moduleFileTask = channelWriter
                                    .WriteAsync(new Tuple<WorkspaceFile, FSharpList<AlObject>>(moduleFile, FSharpList<AlObject>.Empty), ct)
                                    .AsTask();

                                // The module file goes out before any compilation unit, with an
                                // empty object list. Awaiting the write means a full bounded
                                // channel holds back parsing, and cancelling ct cancels this
                                // write.
                                return asyncBuilder.Bind(
                                    FSharpAsync.AwaitTask(moduleFileTask),
                                    FSharpFunc<Unit, FSharpAsync<ModuleScanResult>>.FromConverter(_ =>
                                    {

                                        // Process all compilation unit files in parallel
                                        var compilationUnitFiles = new ConcurrentBag<WorkspaceFile>();

                                        // Parallel.ForEachAsync is bridged with AwaitTask. Inside
                                        // the lambda, ct is the loop's token from ParallelOptions,
                                        // which shadows the outer one. If any body throws or the
                                        // token is cancelled, the loop task faults or cancels and
                                        // AwaitTask rethrows, so no ModuleScanResult is produced.
                                        return asyncBuilder.Bind(
                                            // no async support for Parallel.ForEach
                                            FSharpAsync.AwaitTask(Parallel.ForEachAsync(compilationUnitPaths,
                                                new ParallelOptions()
                                                {
                                                    MaxDegreeOfParallelism = 4,
                                                    CancellationToken = ct,
                                                }, async (path, ct) =>
                                                {
                                                    // parseCompilationUnitAsync returns a function of a
                                                    // cancellation token, and Invoke(ct) passes the
                                                    // loop's token into the parse.
                                                    var (cuFile, cu) =
                                                        await parseCompilationUnitAsync(
                                                                parser, cacheFileProvider, moduleId, resolution.definedModule.preprocessorDefines,
                                                                path
                                                            )
                                                            .Invoke(ct);
                                                    // A ConcurrentBag is used because up to four bodies
                                                    // add at once. Its order follows completion, not
                                                    // input, so the compilationUnitFiles array need not
                                                    // line up with compilationUnitPaths.
                                                    compilationUnitFiles.Add(cuFile);
                                                    await channelWriter.WriteAsync(new Tuple<WorkspaceFile, FSharpList<AlObject>>(cuFile, cu), ct);
                                                }
                                            )),
                                            FSharpFunc<Unit, FSharpAsync<ModuleScanResult>>.FromConverter(_ =>
                                            {
                                                // RunSynchronously blocks until the child
                                                // translation load finishes and passes no token, so
                                                // cancelling ct does not interrupt this wait. The
                                                // local path and symbol reader are always None for
                                                // package scans built here.
                                                return asyncBuilder.Return(
                                                    new ModuleScanResult(
                                                        status,
                                                        scopePath,
                                                        moduleId,
                                                        packageAgent.ModuleVersion,
                                                        moduleFile,
                                                        FSharpOption<LocalModulePath>.None,
                                                        packageAgent,
                                                        FSharpOption<SymbolReferenceReader>.None,
                                                        compilationUnitTypeUsage,
                                                        FSharpAsync.RunSynchronously(
                                                            translationsAsync,
                                                            FSharpOption<int>.None,
                                                            FSharpOption<CancellationToken>.None
                                                        ),
                                                        compilationUnitFiles.ToArray(),
                                                        compilationUnitPaths
                                                    )
                                                );
                                            })
                                        );
                                    })
                                );
                            })
                        );
                    })
                )
            )
        );
    }
}
