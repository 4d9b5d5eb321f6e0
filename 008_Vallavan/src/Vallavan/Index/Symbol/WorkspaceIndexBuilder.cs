/*
 * Helpers for the index build. Two functions fold F# lists into immutable lookup maps, one drains
 * a channel's buffered entries into an ordered list, and buildIndexStreamingAsync wraps the
 * streaming build in a delayed async. Nothing starts until that async is run, because Delay defers
 * IndexBuildStartAsync.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Channels;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using IcedTasks;
using Serilog;
using Vallavan.FileSystem;
using Vallavan.Syntax;
using Vallavan.Workspace;

namespace Vallavan.Index.Symbol;

public static partial class WorkspaceIndexBuilder
{
    /// <summary>
    /// Walks the list until it reaches the empty node, whose tail is null, keying each file by its
    /// file stamp path under the given comparer. When two files share a path, the later one in the
    /// list replaces the earlier.
    /// </summary>
    internal static IImmutableDictionary<FilePath, WorkspaceFile> buildWorkspaceFileMap(IEqualityComparer<FilePath> comparer, FSharpList<WorkspaceFile> files)
    {
        var builder = ImmutableDictionary.CreateBuilder<FilePath, WorkspaceFile>(comparer);
        var file = files;
        while (!ReferenceEquals(file.TailOrNull, null))
        {
            var item = file.HeadOrDefault;
            builder[Typex_WorkspaceFile.GetFileStamp(item).Path] = item;
            file = file.Tail;
        }

        return builder.ToImmutable();
    }

    /// <summary>
    /// Collects module files from every scan, keyed by module id. Non-module files and files whose
    /// module is an Error result are skipped, and a repeated id keeps the last file seen.
    /// </summary>
    internal static IImmutableDictionary<Guid, ModuleFile> buildModuleDefinitionMap(FSharpList<ModuleScanResult> moduleScans)
    {
        var builder = ImmutableDictionary.CreateBuilder<Guid, ModuleFile>();
        var scans = moduleScans;
        while (!ReferenceEquals(scans.TailOrNull, null))
        {
            var scan = scans.HeadOrDefault;
            var files = scan.Files;
            while (!ReferenceEquals(files.TailOrNull, null))
            {
                var file = files.HeadOrDefault;
                if (file is WorkspaceFile.ModuleFile moduleFile)
                {
                    var moduleFileValue = moduleFile.Item;
                    var result = moduleFileValue.Module;
                    if (result.Tag == FSharpResult<Module, Exception>.Tags.Ok)
                    {
                        var module = result.ResultValue;
                        builder[module.Id] = moduleFileValue;
                    }
                }

                files = files.Tail;
            }

            scans = scans.Tail;
        }

        return builder.ToImmutable();
    }

    /// <summary>
    /// Reads without waiting until TryRead finds nothing, so an empty buffer yields an empty list.
    /// Entries are prepended and then reversed: reading A, B, C builds C, B, A and reverses it to
    /// A, B, C, keeping channel order.
    /// </summary>
    internal static FSharpList<Tuple<WorkspaceFile, FSharpList<AlObject>>> drainAvailable(
        ChannelReader<Tuple<WorkspaceFile, FSharpList<AlObject>>> reader)
    {
        var batch = FSharpList<Tuple<WorkspaceFile, FSharpList<AlObject>>>.Empty;
        Tuple<WorkspaceFile, FSharpList<AlObject>> entry;
        while (reader.TryRead(out entry))
            batch = FSharpList<Tuple<WorkspaceFile, FSharpList<AlObject>>>.Cons(entry, batch);
        return ListModule.Reverse(batch);
    }

    /// <summary>
    /// Streaming variant of the index build: files are read from the channel as they become available,
    /// added to the builder one by one, and the index is built once the channel completes.
    /// </summary>
    internal static FSharpAsync<WorkspaceSymbolIndex> buildIndexStreamingAsync(
        StreamingWorkspaceSnapshot snapshot,
        ChannelReader<Tuple<WorkspaceFile, FSharpList<AlObject>>> reader,
        FSharpOption<FSharpEvent<Tuple<AlObject, AlObjectInfo, Guid>>> onObject,
        FSharpOption<FSharpFunc<ObjectSymbolIndexer.Options, ObjectSymbolIndexResult>> declarationIndexer,
        IProgress<LoadProgress> progress,
        ILogger logger)
        => Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(
            new IndexBuildStartAsync(snapshot, reader, onObject, declarationIndexer, progress, logger));
}
