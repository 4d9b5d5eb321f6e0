/*
 * Builds a workspace symbol index from a channel of parsed files as an F# async computation, made
 * of small function objects that are chained through AsyncPrimitives.Bind. The entry step reads
 * the cancellation token of the running async. A loop then waits on the channel, drains every
 * entry already buffered and adds each file in turn to one shared WorkspaceSymbolIndexBuilder,
 * reporting progress after each add. The loop steps share a file counter and a continue flag by
 * reference, and the flag is cleared only when the channel reports that no more data will come.
 * After the loop the builder is frozen into an immutable index, completion is reported and the
 * index is returned.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading;
using System.Threading.Tasks;
using System.Threading.Channels;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Serilog;
using Vallavan.FileSystem;
using Vallavan.Index.Symbol;
using Vallavan.Syntax;
using Vallavan.Workspace;

namespace Vallavan.Index.Symbol;

public static partial class WorkspaceIndexBuilder
{
    [Serializable]
    [Microsoft.FSharp.Core.SealedAttribute]
    [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.ObjectType)]
    internal sealed partial class DiscoverySnapshot : IWorkspaceDiscovery
    {
        /// <summary>
        /// Discovery result whose resolution usage map answers IsDiscoveryUsed.
        /// </summary>
        internal DiscoveryResult discovery;

        /// <summary>
        /// Looks the path up in the usage map and returns the stored flag. A path missing from the
        /// map counts as not used, so unknown files give false rather than an error.
        /// </summary>
        bool IWorkspaceDiscovery.IsDiscoveryUsed(FilePath path)
        {
            var flag = false;
            if (discovery.Resolution.DiscoveryUsageMap.TryGetValue(path, out flag))
                return flag;
            return false;
        }
    }

    [Serializable]
    [Microsoft.FSharp.Core.SealedAttribute]
    [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.ObjectType)]
    internal sealed partial class ModuleSnapshot : IWorkspaceFileScope, IWorkspaceModule
    {
        internal ModuleScanResult scan;
        /// <summary>
        /// Task completion source whose task completes with the F# unit value.
        /// </summary>
        internal System.Threading.Tasks.TaskCompletionSource<Microsoft.FSharp.Core.Unit> CompletionSignal;
    }

    [Serializable]
    [Microsoft.FSharp.Core.SealedAttribute]
    [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.ObjectType)]
    internal sealed partial class StreamingWorkspaceSnapshot : IWorkspaceFileScope, IIndexedWorkspaceFileScope, IWorkspace, IWorkspaceSnapshot
    {
        internal IPackageCachePinScope pinScope;
        internal DiscoveryResult discovery;
        internal CompositeFileProvider compositeFileProvider;
        internal IWorkspaceDiscovery discoverySnapshot;
        internal ICompilationUnitParserAgent parserSnapshot;
        /// <summary>
        /// Comparer applied to file path keys held by this snapshot.
        /// </summary>
        internal IEqualityComparer<FilePath> filePathComparer;
        /// <summary>
        /// Comparer applied to qualified object reference keys.
        /// </summary>
        internal IEqualityComparer<QualifiedObjectReference> objectRefComparer;
        internal FSharpOption<ScanResult> finalScan;
        internal FSharpList<IWorkspaceModule> finalModuleSnapshots;
        internal IImmutableDictionary<Guid, IWorkspaceModule> finalModuleMap;
        /// <summary>
        /// Value option, so a missing file total is ValueNone rather than a sentinel number.
        /// </summary>
        internal FSharpValueOption<int> knownFileTotal;
    }

    /// <summary>
    /// Runs once the cancellation token is known. It creates the builder, the shared counter and
    /// the shared flag, then puts the read loop ahead of finalization.
    /// </summary>
    [Serializable]
    internal sealed class IndexBuildWithToken : FSharpFunc<System.Threading.CancellationToken, FSharpAsync<WorkspaceSymbolIndex>>
    {
        public WorkspaceIndexBuilder.StreamingWorkspaceSnapshot snapshot;
        public ChannelReader<Tuple<WorkspaceFile, FSharpList<AlObject>>> reader;
        public FSharpOption<FSharpEvent<Tuple<AlObject, AlObjectInfo, Guid>>> onObject;
        public FSharpOption<FSharpFunc<ObjectSymbolIndexer.Options, ObjectSymbolIndexResult>> declarationIndexer;
        public IProgress<LoadProgress> progress;
        public ILogger logger;


        internal IndexBuildWithToken(WorkspaceIndexBuilder.StreamingWorkspaceSnapshot snapshot, ChannelReader<Tuple<WorkspaceFile, FSharpList<AlObject>>> reader, FSharpOption<FSharpEvent<Tuple<AlObject, AlObjectInfo, Guid>>> onObject, FSharpOption<FSharpFunc<ObjectSymbolIndexer.Options, ObjectSymbolIndexResult>> declarationIndexer, IProgress<LoadProgress> progress, ILogger logger)
        {
            this.snapshot = snapshot;
            this.reader = reader;
            this.onObject = onObject;
            this.declarationIndexer = declarationIndexer;
            this.progress = progress;
            this.logger = logger;
        }

        /// <summary>
        /// Builds the whole two-phase computation without running it; no file is read until the
        /// returned async is started.
        /// </summary>
        public override FSharpAsync<WorkspaceSymbolIndex> Invoke(System.Threading.CancellationToken ct)
        {
            // The same token goes into the builder options and later into every WaitToReadAsync
            // call.
            var options = new WorkspaceSymbolIndexBuilderOptions(snapshot, onObject, declarationIndexer, logger, ct);
            var builder = new WorkspaceSymbolIndexBuilder(options);
            // Counts the files added so far and is shared by reference with every progress step.
            // It starts at 0, so the first report says 1.
            var count = new FSharpRef<int>(0);
            // Loop flag shared with DrainReadyItems, which clears it when the channel signals no
            // more data. Starting at true guarantees at least one wait.
            var cont = new FSharpRef<bool>(true);

            // One loop iteration: wait for data, then drain and add whatever is buffered.
            var phase1 = new WaitForReadAsync(snapshot, reader, progress, ct, builder, count, cont);

            // The condition reads the flag before each pass. Delay re-invokes the iteration step
            // every time round, so each pass makes a fresh WaitToReadAsync call instead of reusing
            // a finished one.
            var phase1Loop =
                Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.While(new ContinueWhileFlag(cont), Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(phase1));

            // Delaying finalization matters: without Delay, ToImmutable would run while the
            // computation is being built, before any file has been added.
            var phase2 = new FinalizeIndexBuild(progress, builder);

            var phase2C = new ComputationReturner(Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(phase2));

            // Binds the loop to finalization, so the index is taken from the builder only after
            // the loop has ended.
            return AsyncPrimitives.MakeAsync(new SequencedIndexBuild(phase1Loop, phase2C));
        }
    }

    /// <summary>
    /// Binds the token-fetching computation to IndexBuildWithToken, handing the running async's
    /// token to the build.
    /// </summary>
    [Serializable]
    internal sealed class IndexBuildBindCancellation : FSharpFunc<AsyncActivation<WorkspaceSymbolIndex>, AsyncReturn>
    {
        public WorkspaceIndexBuilder.StreamingWorkspaceSnapshot snapshot;
        public ChannelReader<Tuple<WorkspaceFile, FSharpList<AlObject>>> reader;
        public FSharpOption<FSharpEvent<Tuple<AlObject, AlObjectInfo, Guid>>> onObject;
        public FSharpOption<FSharpFunc<ObjectSymbolIndexer.Options, ObjectSymbolIndexResult>> declarationIndexer;
        public IProgress<LoadProgress> progress;
        public ILogger logger;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<System.Threading.CancellationToken> computation;

        internal IndexBuildBindCancellation(WorkspaceIndexBuilder.StreamingWorkspaceSnapshot snapshot, ChannelReader<Tuple<WorkspaceFile, FSharpList<AlObject>>> reader, FSharpOption<FSharpEvent<Tuple<AlObject, AlObjectInfo, Guid>>> onObject, FSharpOption<FSharpFunc<ObjectSymbolIndexer.Options, ObjectSymbolIndexResult>> declarationIndexer, IProgress<LoadProgress> progress, ILogger logger, FSharpAsync<System.Threading.CancellationToken> computation)
        {
            this.snapshot = snapshot;
            this.reader = reader;
            this.onObject = onObject;
            this.declarationIndexer = declarationIndexer;
            this.progress = progress;
            this.logger = logger;
            this.computation = computation;
        }

        /// <summary>
        /// Bind runs the token computation first; its result becomes the argument of
        /// IndexBuildWithToken.Invoke.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<WorkspaceSymbolIndex> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation, new IndexBuildWithToken(snapshot, reader, onObject, declarationIndexer, progress, logger));
        }
    }

    /// <summary>
    /// Entry step, invoked when the delayed async starts. Reading FSharpAsync.CancellationToken
    /// here yields the token of whoever runs the async, not a token fixed when the computation was
    /// built.
    /// </summary>
    [Serializable]
    internal sealed class IndexBuildStartAsync : FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<WorkspaceSymbolIndex>>
    {
        public WorkspaceIndexBuilder.StreamingWorkspaceSnapshot snapshot;
        public ChannelReader<Tuple<WorkspaceFile, FSharpList<AlObject>>> reader;
        public FSharpOption<FSharpEvent<Tuple<AlObject, AlObjectInfo, Guid>>> onObject;
        public FSharpOption<FSharpFunc<ObjectSymbolIndexer.Options, ObjectSymbolIndexResult>> declarationIndexer;
        public IProgress<LoadProgress> progress;
        public ILogger logger;

        internal IndexBuildStartAsync(WorkspaceIndexBuilder.StreamingWorkspaceSnapshot snapshot, ChannelReader<Tuple<WorkspaceFile, FSharpList<AlObject>>> reader, FSharpOption<FSharpEvent<Tuple<AlObject, AlObjectInfo, Guid>>> onObject, FSharpOption<FSharpFunc<ObjectSymbolIndexer.Options, ObjectSymbolIndexResult>> declarationIndexer, IProgress<LoadProgress> progress, ILogger logger)
        {
            this.snapshot = snapshot;
            this.reader = reader;
            this.onObject = onObject;
            this.declarationIndexer = declarationIndexer;
            this.progress = progress;
            this.logger = logger;
        }

        public override FSharpAsync<WorkspaceSymbolIndex> Invoke(Microsoft.FSharp.Core.Unit unitVar)
        {
            var computation = FSharpAsync.CancellationToken;

            var result = new IndexBuildBindCancellation(snapshot, reader, onObject, declarationIndexer, progress, logger, computation);

            return AsyncPrimitives.MakeAsync(result);
        }
    }

    /// <summary>
    /// Ignores its unit argument and returns the stored computation, adapting an already-built
    /// async to the continuation shape that Bind expects.
    /// </summary>
    [Serializable]
    internal sealed class ComputationReturner : FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<WorkspaceSymbolIndex>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<WorkspaceSymbolIndex> computation2;

        internal ComputationReturner(FSharpAsync<WorkspaceSymbolIndex> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<WorkspaceSymbolIndex> Invoke(Microsoft.FSharp.Core.Unit unitVar0)
        {
            return computation2;
        }
    }

    /// <summary>
    /// Runs the unit-returning loop, then calls part2 for the async whose index becomes the result.
    /// An exception or cancellation in the loop propagates through Bind, so part2 is skipped.
    /// </summary>
    [Serializable]
    internal sealed class SequencedIndexBuild : FSharpFunc<AsyncActivation<WorkspaceSymbolIndex>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Microsoft.FSharp.Core.Unit> computation1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<WorkspaceSymbolIndex>> part2;

        internal SequencedIndexBuild(FSharpAsync<Microsoft.FSharp.Core.Unit> computation1, FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<WorkspaceSymbolIndex>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<WorkspaceSymbolIndex> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation1, part2);
        }
    }

    /// <summary>
    /// Loop condition that reads the flag's current contents on each call, so a change made inside
    /// one iteration ends the loop before the next.
    /// </summary>
    [Serializable]
    internal sealed class ContinueWhileFlag : FSharpFunc<Microsoft.FSharp.Core.Unit, bool>
    {
        public FSharpRef<bool> cont;

        internal ContinueWhileFlag(FSharpRef<bool> cont)
        {
            this.cont = cont;
        }

        /// <summary>
        /// Reads the flag through the shared reference, not from a copy taken at construction.
        /// </summary>
        public override bool Invoke(Microsoft.FSharp.Core.Unit unitVar)
        {
            return cont.contents;
        }
    }

    /// <summary>
    /// Starts one loop iteration by awaiting channel readiness.
    /// </summary>
    [Serializable]
    internal sealed class WaitForReadAsync : FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Microsoft.FSharp.Core.Unit>>
    {
        public WorkspaceIndexBuilder.StreamingWorkspaceSnapshot snapshot;
        public ChannelReader<Tuple<WorkspaceFile, FSharpList<AlObject>>> reader;
        public IProgress<LoadProgress> progress;
        public System.Threading.CancellationToken ct;
        public WorkspaceSymbolIndexBuilder builder;
        public FSharpRef<int> count;
        public FSharpRef<bool> cont;


        internal WaitForReadAsync(WorkspaceIndexBuilder.StreamingWorkspaceSnapshot snapshot, ChannelReader<Tuple<WorkspaceFile, FSharpList<AlObject>>> reader, IProgress<LoadProgress> progress, System.Threading.CancellationToken ct, WorkspaceSymbolIndexBuilder builder, FSharpRef<int> count, FSharpRef<bool> cont)
        {
            this.snapshot = snapshot;
            this.reader = reader;
            this.progress = progress;
            this.ct = ct;
            this.builder = builder;
            this.count = count;
            this.cont = cont;
        }

        public override FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit unitVar)
        {
            // WaitToReadAsync completes with true when an item is available and with false once
            // the channel is completed and empty. A cancelled token makes it throw
            // OperationCanceledException instead, which ends the whole build.
            FSharpAsync<bool> computation = FSharpAsync.AwaitTask(reader.WaitToReadAsync(ct).AsTask());

            // The wait result flows through AwaitReadBinding into DrainReadyItems.
            return AsyncPrimitives.MakeAsync(new AwaitReadBinding(snapshot, reader, progress, builder, count, cont, computation));
        }
    }

    /// <summary>
    /// Acts on the wait result: it either adds the buffered files or signals the loop to stop.
    /// </summary>
    [Serializable]
    internal sealed class DrainReadyItems : FSharpFunc<bool, FSharpAsync<Microsoft.FSharp.Core.Unit>>
    {
        public StreamingWorkspaceSnapshot snapshot;
        public ChannelReader<Tuple<WorkspaceFile, FSharpList<AlObject>>> reader;
        public IProgress<LoadProgress> progress;
        public WorkspaceSymbolIndexBuilder builder;
        public FSharpRef<int> count;
        public FSharpRef<bool> cont;

        internal DrainReadyItems(WorkspaceIndexBuilder.StreamingWorkspaceSnapshot snapshot, ChannelReader<Tuple<WorkspaceFile, FSharpList<AlObject>>> reader, IProgress<LoadProgress> progress, WorkspaceSymbolIndexBuilder builder, FSharpRef<int> count, FSharpRef<bool> cont)
        {
            this.snapshot = snapshot;
            this.reader = reader;
            this.progress = progress;
            this.builder = builder;
            this.count = count;
            this.cont = cont;
        }

        public override FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(bool canRead)
        {
            // True means at least one entry can be read now.
            if (canRead)
            {
                // Takes everything buffered at this moment rather than one item, so a burst of
                // files costs one wait. Entries that arrive during the adds are left for the next
                // iteration.
                var batch = drainAvailable(reader);

                var workspaceSymbolIndexBuilderAddFile = new AddFileToBuilder(snapshot, progress, builder, count);

                // The async For goes through the batch in list order and awaits each file before
                // starting the next, so this loop never calls AddAsync concurrently.
                return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.For<Tuple<WorkspaceFile, FSharpList<AlObject>>>(batch, workspaceSymbolIndexBuilderAddFile);
            }
            else
            {
                // False from the wait means the channel is done. Clearing the flag stops the while
                // loop after this pass and leads to finalization.
                cont.contents = false;
                return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
        }
    }

    /// <summary>
    /// Binds the channel wait to DrainReadyItems, passing the readiness flag on.
    /// </summary>
    [Serializable]
    internal sealed class AwaitReadBinding : FSharpFunc<AsyncActivation<Microsoft.FSharp.Core.Unit>, AsyncReturn>
    {
        public StreamingWorkspaceSnapshot snapshot;
        public ChannelReader<Tuple<WorkspaceFile, FSharpList<AlObject>>> reader;
        public IProgress<LoadProgress> progress;
        public WorkspaceSymbolIndexBuilder builder;
        public FSharpRef<int> count;
        public FSharpRef<bool> cont;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<bool> computation;

        internal AwaitReadBinding(WorkspaceIndexBuilder.StreamingWorkspaceSnapshot snapshot, ChannelReader<Tuple<WorkspaceFile, FSharpList<AlObject>>> reader, IProgress<LoadProgress> progress, WorkspaceSymbolIndexBuilder builder, FSharpRef<int> count, FSharpRef<bool> cont, FSharpAsync<bool> computation)
        {
            this.snapshot = snapshot;
            this.reader = reader;
            this.progress = progress;
            this.builder = builder;
            this.count = count;
            this.cont = cont;
            this.computation = computation;
        }

        /// <summary>
        /// DrainReadyItems is created per iteration but shares the same builder, counter and flag
        /// references.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt)
        {
            var onRead = new DrainReadyItems(snapshot, reader, progress, builder, count, cont);

            return AsyncPrimitives.Bind(ctxt, computation, onRead);
        }
    }

    /// <summary>
    /// Adds one channel entry, a file together with its parsed objects, to the shared builder.
    /// </summary>
    [Serializable]
    internal sealed class AddFileToBuilder : FSharpFunc<Tuple<WorkspaceFile, FSharpList<AlObject>>, FSharpAsync<Microsoft.FSharp.Core.Unit>>
    {
        public StreamingWorkspaceSnapshot snapshot;
        public IProgress<LoadProgress> progress;
        public WorkspaceSymbolIndexBuilder builder;
        public FSharpRef<int> count;

        internal AddFileToBuilder(WorkspaceIndexBuilder.StreamingWorkspaceSnapshot snapshot, IProgress<LoadProgress> progress, WorkspaceSymbolIndexBuilder builder, FSharpRef<int> count)
        {
            this.snapshot = snapshot;
            this.progress = progress;
            this.builder = builder;
            this.count = count;
        }

        /// <summary>
        /// Item1 is the file and Item2 the objects parsed from it.
        /// </summary>
        public override FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Tuple<WorkspaceFile, FSharpList<AlObject>> entry)
        {
            var file = entry.Item1;

            var objects = entry.Item2;

            // The AddAsync task is awaited, so a fault while adding a file surfaces here and stops
            // the build.
            var addFile = FSharpAsync.AwaitTask(builder.AddAsync(file, objects));

            // Counting and progress reporting happen only after the add completes.
            return AsyncPrimitives.MakeAsync(new ContinueAfterAdd(snapshot, progress, count, addFile));
        }
    }

    /// <summary>
    /// Increments the counter after each added file and reports indexing progress when a total is
    /// known.
    /// </summary>
    [Serializable]
    internal sealed class ReportIndexingProgress : FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Microsoft.FSharp.Core.Unit>>
    {
        public StreamingWorkspaceSnapshot snapshot;
        public IProgress<LoadProgress> progress;
        public FSharpRef<int> count;

        internal ReportIndexingProgress(WorkspaceIndexBuilder.StreamingWorkspaceSnapshot snapshot, IProgress<LoadProgress> progress, FSharpRef<int> count)
        {
            this.snapshot = snapshot;
            this.progress = progress;
            this.count = count;
        }

        public override FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit unitVar)
        {
            // The counter is incremented whether or not a report follows, so it always equals the
            // number of files added. Example: the third file added with a total of 10 reports
            // Indexing(3, 10).
            count.contents = count.contents + 1;

            var fileCount = snapshot.FileCount;

            // Tag 0 means the snapshot holds no file count. Without a total there is nothing to
            // measure against, so no report is made.
            if (fileCount.Tag == 0)
            {
                return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            else
            {
                progress.Report(LoadProgress.Indexing(count.contents, fileCount.Item));
                return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
        }
    }

    /// <summary>
    /// Binds a finished add to ReportIndexingProgress so that counting follows the add.
    /// </summary>
    [Serializable]
    internal sealed class ContinueAfterAdd : FSharpFunc<AsyncActivation<Microsoft.FSharp.Core.Unit>, AsyncReturn>
    {
        public StreamingWorkspaceSnapshot snapshot;
        public IProgress<LoadProgress> progress;
        public FSharpRef<int> count;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Microsoft.FSharp.Core.Unit> computation;

        internal ContinueAfterAdd(WorkspaceIndexBuilder.StreamingWorkspaceSnapshot snapshot, IProgress<LoadProgress> progress, FSharpRef<int> count, FSharpAsync<Microsoft.FSharp.Core.Unit> computation)
        {
            this.snapshot = snapshot;
            this.progress = progress;
            this.count = count;
            this.computation = computation;
        }

        /// <summary>
        /// Bind delays the progress step until the add computation succeeds.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt)
        {
            var onAdded = new ReportIndexingProgress(snapshot, progress, count);

            return AsyncPrimitives.Bind(ctxt, computation, onAdded);
        }
    }

    /// <summary>
    /// Second phase: turns the builder into an immutable index and reports completion.
    /// </summary>
    [Serializable]
    internal sealed class FinalizeIndexBuild : FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<WorkspaceSymbolIndex>>
    {
        public IProgress<LoadProgress> progress;
        public WorkspaceSymbolIndexBuilder builder;

        internal FinalizeIndexBuild(IProgress<LoadProgress> progress, WorkspaceSymbolIndexBuilder builder)
        {
            this.progress = progress;
            this.builder = builder;
        }

        /// <summary>
        /// Runs only after the read loop has ended, through the delayed phase2.
        /// </summary>
        public override FSharpAsync<WorkspaceSymbolIndex> Invoke(Microsoft.FSharp.Core.Unit unitVar)
        {
            var phaseProgress = new ProgressPhaseReporter(progress);

            // ToImmutable receives an adapter, so each resolution phase it reports becomes a
            // load-progress update.
            var index = builder.ToImmutable(phaseProgress);

            // Reported after ToImmutable returns, with fraction 1 and no message, so Complete
            // comes after any 0.9 phase reports.
            progress.Report(new LoadProgress(LoadStage.Complete, 1d, null));

            // Wraps the finished index so the async completes with it.
            var result = new ReturnIndex(index);

            return AsyncPrimitives.MakeAsync<WorkspaceSymbolIndex>(result);
        }
    }

    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed partial class ProgressPhaseReporter : IProgress<WorkspaceSymbolIndexResolutionPhase>
    {
        /// <summary>
        /// Target that receives the translated progress reports.
        /// </summary>
        public IProgress<LoadProgress> progress;

        /// <summary>
        /// Maps each phase to a BuildingIndex stage named after the phase, always at fraction 0.9.
        /// Progress therefore holds at 0.9 throughout resolution until completion is reported at 1.
        /// </summary>
        void IProgress<WorkspaceSymbolIndexResolutionPhase>.Report(WorkspaceSymbolIndexResolutionPhase phase)
        {
            var target = progress;

            // The phase text is used both inside the stage and as the message.
            var phaseName = FSharpOption<string>.Some(phase.ToString());

            target.Report(new LoadProgress(LoadStage.NewBuildingIndex(phaseName), 0.9, phaseName));
        }
    }

    /// <summary>
    /// Final step: completes the activation successfully with the built index, doing no further
    /// work.
    /// </summary>
    [Serializable]
    internal sealed class ReturnIndex : FSharpFunc<AsyncActivation<WorkspaceSymbolIndex>, AsyncReturn>
    {
        public WorkspaceSymbolIndex index;

        internal ReturnIndex(WorkspaceSymbolIndex index)
        {
            this.index = index;
        }

        public override AsyncReturn Invoke(AsyncActivation<WorkspaceSymbolIndex> ctxt)
        {
            return AsyncActivation<WorkspaceSymbolIndex>.Success(ctxt, index);
        }
    }
}
