/*
 * Scans one resolved module as a chain of F# async continuation objects; each step captures the
 * module's context in fields and passes it on to the next. CompilationUnitsBindStep binds the
 * compilation-unit paths and type usage, and ModuleScanBindStep binds an inner translations async.
 * ModuleFileWriteContinuation then writes the module file to the channel and creates the
 * ConcurrentBag that the later steps share. ParallelUnitScanner parses up to four compilation
 * units at a time through CompilationUnitPathHandler and CompilationUnitScanStateMachine; each
 * parsed file is added to that bag and written to the same channel. ModuleScanResultBuilder
 * finally combines the module file, the bag contents and the translations into a ModuleScanResult.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Serilog;
using Vallavan.FileSystem;
using Vallavan.Syntax;

namespace Vallavan.Workspace
{
    public static partial class WorkspaceModuleScanner
    {
        internal sealed partial class ModuleFileWriteContinuation : FSharpFunc<FSharpAsync<System.Collections.Immutable.ImmutableArray<TranslationFileMetadata>>, FSharpAsync<ModuleScanResult>>
        {
            /// <summary>
            /// Receives the translations load as an async that has not been awaited, so later steps
            /// decide when to wait for it.
            /// </summary>
            public override FSharpAsync<ModuleScanResult> Invoke(FSharpAsync<System.Collections.Immutable.ImmutableArray<TranslationFileMetadata>> translationsAsync)
            {
                // One bag per module scan; concurrent parse tasks add to it, so it must be
                // thread-safe, and its enumeration order is not the order in which paths were
                // listed.
                ConcurrentBag<WorkspaceFile> compilationUnitFiles = new ConcurrentBag<WorkspaceFile>();
                // WriteAsync is an argument expression, so the write of the module file with an
                // empty object list starts as soon as Invoke runs, before the returned async is
                // started; AsTask turns the ValueTask into a Task so FSharpAsync.AwaitTask can
                // wrap it.
                return AsyncPrimitives.MakeAsync<ModuleScanResult>(new ModuleScanWithParsing(resolution, status, scopePath, parser, channelWriter, ct, moduleId, cacheModuleAgent, cacheFileProvider, moduleFile, compilationUnitTypeUsage, compilationUnitPaths, translationsAsync, compilationUnitFiles, FSharpAsync.AwaitTask(channelWriter.WriteAsync(new System.Tuple<WorkspaceFile, Microsoft.FSharp.Collections.FSharpList<AlObject>>(moduleFile, Microsoft.FSharp.Collections.FSharpList<AlObject>.Empty), ct).AsTask())));
            }
        }
        
        /// <summary>
        /// Binds an async whose result is itself an async for the translations, then hands that
        /// inner async to ModuleFileWriteContinuation without running it.
        /// </summary>
        [Serializable]
        internal sealed class ModuleScanBindStep : FSharpFunc<AsyncActivation<ModuleScanResult>, AsyncReturn>
        {
            public ResolvedModule resolution;
        
            public RequiredModuleStatus status;
        
            public FilePath scopePath;
        
            /// <summary>
            /// Parses one source file with the module's preprocessor symbols and compiler
            /// directives; it is captured here and carried down to CompilationUnitScanStateMachine.
            /// </summary>
            public FSharpFunc<System.Tuple<SourceFileInfo, Microsoft.FSharp.Collections.FSharpSet<PreprocessorSymbol>, Microsoft.FSharp.Collections.FSharpList<CompilerDirective>>, ParsedCompilationUnitFile> parser;
        
            /// <summary>
            /// Receives the module file and then each parsed compilation unit with its objects;
            /// every step in the chain writes to this same writer.
            /// </summary>
            public System.Threading.Channels.ChannelWriter<System.Tuple<WorkspaceFile, Microsoft.FSharp.Collections.FSharpList<AlObject>>> channelWriter;
        
            public System.Threading.CancellationToken ct;
        
            public System.Guid moduleId;
        
            public IPackageCacheModuleAgent cacheModuleAgent;
        
            public IFileProvider cacheFileProvider;
        
            public WorkspaceFile moduleFile;
        
            /// <summary>
            /// Optional type-usage data for the compilation units, copied unchanged into the final
            /// ModuleScanResult.
            /// </summary>
            public FSharpOption<CompilationUnitTypeUsage> compilationUnitTypeUsage;
        
            /// <summary>
            /// Paths that ParallelUnitScanner later parses; an empty list produces a result that
            /// holds only the module file.
            /// </summary>
            public FSharpList<FilePath> compilationUnitPaths;
        
            /// <summary>
            /// Outer async to bind; Invoke waits for its result, but the translations async inside
            /// that result is not awaited here.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<FSharpAsync<System.Collections.Immutable.ImmutableArray<TranslationFileMetadata>>> computation;
        
            [DebuggerNonUserCode]
            internal ModuleScanBindStep(ResolvedModule resolution, RequiredModuleStatus status, FilePath scopePath, FSharpFunc<System.Tuple<SourceFileInfo, Microsoft.FSharp.Collections.FSharpSet<PreprocessorSymbol>, Microsoft.FSharp.Collections.FSharpList<CompilerDirective>>, ParsedCompilationUnitFile> parser, System.Threading.Channels.ChannelWriter<System.Tuple<WorkspaceFile, Microsoft.FSharp.Collections.FSharpList<AlObject>>> channelWriter, System.Threading.CancellationToken ct, System.Guid moduleId, IPackageCacheModuleAgent cacheModuleAgent, IFileProvider cacheFileProvider, WorkspaceFile moduleFile, FSharpOption<CompilationUnitTypeUsage> compilationUnitTypeUsage, FSharpList<FilePath> compilationUnitPaths, FSharpAsync<FSharpAsync<System.Collections.Immutable.ImmutableArray<TranslationFileMetadata>>> computation)
            {
                this.resolution = resolution;
                this.status = status;
                this.scopePath = scopePath;
                this.parser = parser;
                this.channelWriter = channelWriter;
                this.ct = ct;
                this.moduleId = moduleId;
                this.cacheModuleAgent = cacheModuleAgent;
                this.cacheFileProvider = cacheFileProvider;
                this.moduleFile = moduleFile;
                this.compilationUnitTypeUsage = compilationUnitTypeUsage;
                this.compilationUnitPaths = compilationUnitPaths;
                this.computation = computation;
            }
        
            public override AsyncReturn Invoke(AsyncActivation<ModuleScanResult> ctxt)
            {
                // Bind runs computation and then calls the continuation with its result under the
                // same activation context, so cancellation and exceptions flow on through ctxt.
                return AsyncPrimitives.Bind<ModuleScanResult, FSharpAsync<System.Collections.Immutable.ImmutableArray<TranslationFileMetadata>>>(ctxt, computation, new ModuleFileWriteContinuation(resolution, status, scopePath, parser, channelWriter, ct, moduleId, cacheModuleAgent, cacheFileProvider, moduleFile, compilationUnitTypeUsage, compilationUnitPaths));
            }
        }
        
        /// <summary>
        /// First bind step in this part of the chain: it waits for the paths and type usage, and it
        /// is the only step here that carries the logger.
        /// </summary>
        [Serializable]
        internal sealed class CompilationUnitsBindStep : FSharpFunc<AsyncActivation<ModuleScanResult>, AsyncReturn>
        {
            public ResolvedModule resolution;
        
            public RequiredModuleStatus status;
        
            public FilePath scopePath;
        
            public FSharpFunc<System.Tuple<SourceFileInfo, Microsoft.FSharp.Collections.FSharpSet<PreprocessorSymbol>, Microsoft.FSharp.Collections.FSharpList<CompilerDirective>>, ParsedCompilationUnitFile> parser;
        
            public System.Threading.Channels.ChannelWriter<System.Tuple<WorkspaceFile, Microsoft.FSharp.Collections.FSharpList<AlObject>>> channelWriter;
        
            public ILogger logger;
        
            public System.Threading.CancellationToken ct;
        
            public System.Guid moduleId;
        
            public IPackageCacheModuleAgent cacheModuleAgent;
        
            public IFileProvider cacheFileProvider;
        
            public WorkspaceFile moduleFile;
        
            /// <summary>
            /// Yields the compilation-unit paths together with the optional type usage, as one
            /// tuple.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<System.Tuple<FSharpList<FilePath>, FSharpOption<CompilationUnitTypeUsage>>> computation;

            [DebuggerNonUserCode]
            internal CompilationUnitsBindStep(ResolvedModule resolution, RequiredModuleStatus status, FilePath scopePath, FSharpFunc<System.Tuple<SourceFileInfo, Microsoft.FSharp.Collections.FSharpSet<PreprocessorSymbol>, Microsoft.FSharp.Collections.FSharpList<CompilerDirective>>, ParsedCompilationUnitFile> parser, System.Threading.Channels.ChannelWriter<System.Tuple<WorkspaceFile, Microsoft.FSharp.Collections.FSharpList<AlObject>>> channelWriter, ILogger logger, System.Threading.CancellationToken ct, System.Guid moduleId, IPackageCacheModuleAgent cacheModuleAgent, IFileProvider cacheFileProvider, WorkspaceFile moduleFile, FSharpAsync<System.Tuple<FSharpList<FilePath>, FSharpOption<CompilationUnitTypeUsage>>> computation)
            {
                this.resolution = resolution;
                this.status = status;
                this.scopePath = scopePath;
                this.parser = parser;
                this.channelWriter = channelWriter;
                this.logger = logger;
                this.ct = ct;
                this.moduleId = moduleId;
                this.cacheModuleAgent = cacheModuleAgent;
                this.cacheFileProvider = cacheFileProvider;
                this.moduleFile = moduleFile;
                this.computation = computation;
            }
        
            public override AsyncReturn Invoke(AsyncActivation<ModuleScanResult> ctxt)
            {
                // StartTranslationLoad receives that tuple along with every captured field,
                // including the logger.
                return AsyncPrimitives.Bind<ModuleScanResult, System.Tuple<FSharpList<FilePath>, FSharpOption<CompilationUnitTypeUsage>>>(ctxt, computation, new StartTranslationLoad(resolution, status, scopePath, parser, channelWriter, logger, ct, moduleId, cacheModuleAgent, cacheFileProvider, moduleFile));
            }
        }
        
        /// <summary>
        /// Parses all of a module's compilation units in parallel, then hands the shared bag to
        /// ModuleScanAwaitComputation.
        /// </summary>
        [Serializable]
        internal sealed class ParallelUnitScanner : FSharpFunc<Unit, FSharpAsync<ModuleScanResult>>
        {
            public ResolvedModule resolution;
        
            public RequiredModuleStatus status;
        
            public FilePath scopePath;
        
            public FSharpFunc<System.Tuple<SourceFileInfo, Microsoft.FSharp.Collections.FSharpSet<PreprocessorSymbol>, Microsoft.FSharp.Collections.FSharpList<CompilerDirective>>, ParsedCompilationUnitFile> parser;
        
            public System.Threading.Channels.ChannelWriter<System.Tuple<WorkspaceFile, Microsoft.FSharp.Collections.FSharpList<AlObject>>> channelWriter;
        
            public System.Threading.CancellationToken ct;
        
            public System.Guid moduleId;
        
            public IPackageCacheModuleAgent cacheModuleAgent;
        
            public IFileProvider cacheFileProvider;
        
            public WorkspaceFile moduleFile;
        
            public FSharpOption<CompilationUnitTypeUsage> compilationUnitTypeUsage;
        
            public FSharpList<FilePath> compilationUnitPaths;
        
            /// <summary>
            /// Translations load that is still pending; it is carried on so it can be awaited after
            /// parsing.
            /// </summary>
            public FSharpAsync<System.Collections.Immutable.ImmutableArray<TranslationFileMetadata>> translationsAsync;
        
            /// <summary>
            /// Same bag that ModuleFileWriteContinuation created; it is filled here and read later
            /// by ModuleScanResultBuilder.
            /// </summary>
            public ConcurrentBag<WorkspaceFile> compilationUnitFiles;

            [DebuggerNonUserCode]
            internal ParallelUnitScanner(ResolvedModule resolution, RequiredModuleStatus status, FilePath scopePath, FSharpFunc<System.Tuple<SourceFileInfo, Microsoft.FSharp.Collections.FSharpSet<PreprocessorSymbol>, Microsoft.FSharp.Collections.FSharpList<CompilerDirective>>, ParsedCompilationUnitFile> parser, System.Threading.Channels.ChannelWriter<System.Tuple<WorkspaceFile, Microsoft.FSharp.Collections.FSharpList<AlObject>>> channelWriter, System.Threading.CancellationToken ct, System.Guid moduleId, IPackageCacheModuleAgent cacheModuleAgent, IFileProvider cacheFileProvider, WorkspaceFile moduleFile, FSharpOption<CompilationUnitTypeUsage> compilationUnitTypeUsage, FSharpList<FilePath> compilationUnitPaths, FSharpAsync<System.Collections.Immutable.ImmutableArray<TranslationFileMetadata>> translationsAsync, ConcurrentBag<WorkspaceFile> compilationUnitFiles)
            {
                this.resolution = resolution;
                this.status = status;
                this.scopePath = scopePath;
                this.parser = parser;
                this.channelWriter = channelWriter;
                this.ct = ct;
                this.moduleId = moduleId;
                this.cacheModuleAgent = cacheModuleAgent;
                this.cacheFileProvider = cacheFileProvider;
                this.moduleFile = moduleFile;
                this.compilationUnitTypeUsage = compilationUnitTypeUsage;
                this.compilationUnitPaths = compilationUnitPaths;
                this.translationsAsync = translationsAsync;
                this.compilationUnitFiles = compilationUnitFiles;
            }
        
            public override FSharpAsync<ModuleScanResult> Invoke(Unit unit)
            {
                // Copied to a local so the ForEachAsync call reads the list once.
                FSharpList<FilePath> compilationUnitPaths = this.compilationUnitPaths;
                ParallelOptions parallelOptions = new ParallelOptions();
                // Caps concurrent parses per module at four; with two paths only two run, and with
                // ten at most four run at any moment.
                parallelOptions.MaxDegreeOfParallelism = 4;
                parallelOptions.CancellationToken = ct;
                // Parallel.ForEachAsync starts when Invoke runs and gives its task to AwaitTask.
                // If any handler faults, or ct is cancelled, the loop's task faults or is
                // cancelled, and so does the awaited async.
                return AsyncPrimitives.MakeAsync<ModuleScanResult>(new ModuleScanAwaitComputation(status, scopePath, moduleId, cacheModuleAgent, cacheFileProvider, moduleFile, compilationUnitTypeUsage, translationsAsync, compilationUnitFiles, FSharpAsync.AwaitTask(Parallel.ForEachAsync<FilePath>(compilationUnitPaths, parallelOptions, new CompilationUnitPathHandler(resolution, parser, channelWriter, moduleId, cacheFileProvider, compilationUnitFiles).Invoke))));
            }
        }
        
        /// <summary>
        /// Holds the per-module values that each parallel iteration needs; its Invoke method is the
        /// loop body.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class CompilationUnitPathHandler
        {
            public ResolvedModule resolution;
        
            public FSharpFunc<System.Tuple<SourceFileInfo, Microsoft.FSharp.Collections.FSharpSet<PreprocessorSymbol>, Microsoft.FSharp.Collections.FSharpList<CompilerDirective>>, ParsedCompilationUnitFile> parser;
        
            public System.Threading.Channels.ChannelWriter<System.Tuple<WorkspaceFile, Microsoft.FSharp.Collections.FSharpList<AlObject>>> channelWriter;
        
            public System.Guid moduleId;
        
            public IFileProvider cacheFileProvider;
        
            /// <summary>
            /// Shared across all iterations; every successful parse adds one file to it.
            /// </summary>
            public ConcurrentBag<WorkspaceFile> compilationUnitFiles;

            public CompilationUnitPathHandler(ResolvedModule resolution, FSharpFunc<System.Tuple<SourceFileInfo, Microsoft.FSharp.Collections.FSharpSet<PreprocessorSymbol>, Microsoft.FSharp.Collections.FSharpList<CompilerDirective>>, ParsedCompilationUnitFile> parser, System.Threading.Channels.ChannelWriter<System.Tuple<WorkspaceFile, Microsoft.FSharp.Collections.FSharpList<AlObject>>> channelWriter, System.Guid moduleId, IFileProvider cacheFileProvider, ConcurrentBag<WorkspaceFile> compilationUnitFiles)
            {
                this.resolution = resolution;
                this.parser = parser;
                this.channelWriter = channelWriter;
                this.moduleId = moduleId;
                this.cacheFileProvider = cacheFileProvider;
                this.compilationUnitFiles = compilationUnitFiles;
            }

            /// <summary>
            /// The ct passed in is the token that ForEachAsync gives each iteration, not the
            /// captured scan token. ForEachAsync cancels it when the loop is cancelled or another
            /// iteration faults.
            /// </summary>
            internal ValueTask Invoke(FilePath path, System.Threading.CancellationToken ct)
            {
                // A fresh struct is built for each path, so parallel iterations never share
                // resumption state or awaiters.
                CompilationUnitScanStateMachine stateMachine = default(CompilationUnitScanStateMachine);
                stateMachine.resolution = resolution;
                stateMachine.parser = parser;
                stateMachine.channelWriter = channelWriter;
                stateMachine.moduleId = moduleId;
                stateMachine.cacheFileProvider = cacheFileProvider;
                stateMachine.compilationUnitFiles = compilationUnitFiles;
                stateMachine.path = path;
                stateMachine.ct = ct;
                stateMachine.Data.MethodBuilder = global::System.Runtime.CompilerServices.AsyncValueTaskMethodBuilder.Create();
                // Start runs MoveNext synchronously on the caller's thread until the first await
                // that is not yet complete. The builder moves the struct to the heap only if it
                // has to suspend.
                stateMachine.Data.MethodBuilder.Start<CompilationUnitScanStateMachine>(ref stateMachine);
                return stateMachine.Data.MethodBuilder.Task;
            }
        }
        
        /// <summary>
        /// Builds the step that waits for the translations without starting a parallel parse; it
        /// carries the same bag and module data as ParallelUnitScanner.
        /// </summary>
        [Serializable]
        internal sealed class ModuleResultDeferral : FSharpFunc<Unit, FSharpAsync<ModuleScanResult>>
        {
            public RequiredModuleStatus status;
        
            public FilePath scopePath;
        
            public Guid moduleId;
        
            public IPackageCacheModuleAgent cacheModuleAgent;
        
            public IFileProvider cacheFileProvider;
        
            public WorkspaceFile moduleFile;
        
            public FSharpOption<CompilationUnitTypeUsage> compilationUnitTypeUsage;
        
            public FSharpAsync<System.Collections.Immutable.ImmutableArray<TranslationFileMetadata>> translationsAsync;
        
            public ConcurrentBag<WorkspaceFile> compilationUnitFiles;
            
            [DebuggerNonUserCode]
            internal ModuleResultDeferral(RequiredModuleStatus status, FilePath scopePath, Guid moduleId, IPackageCacheModuleAgent cacheModuleAgent, IFileProvider cacheFileProvider, WorkspaceFile moduleFile, FSharpOption<CompilationUnitTypeUsage> compilationUnitTypeUsage, FSharpAsync<System.Collections.Immutable.ImmutableArray<TranslationFileMetadata>> translationsAsync, ConcurrentBag<WorkspaceFile> compilationUnitFiles)
            {
                this.status = status;
                this.scopePath = scopePath;
                this.moduleId = moduleId;
                this.cacheModuleAgent = cacheModuleAgent;
                this.cacheFileProvider = cacheFileProvider;
                this.moduleFile = moduleFile;
                this.compilationUnitTypeUsage = compilationUnitTypeUsage;
                this.translationsAsync = translationsAsync;
                this.compilationUnitFiles = compilationUnitFiles;
            }
        
            public override FSharpAsync<ModuleScanResult> Invoke(Unit unit)
            {
                // MakeAsync wraps the step so that it runs only when the returned async is
                // started.
                return AsyncPrimitives.MakeAsync<ModuleScanResult>(new ModuleScanAwaitTranslations(status, scopePath, moduleId, cacheModuleAgent, cacheFileProvider, moduleFile, compilationUnitTypeUsage, translationsAsync, compilationUnitFiles));
            }
        }
        
        /// <summary>
        /// Last step of the chain: it turns the loaded translations into the successful scan
        /// result.
        /// </summary>
        [Serializable]
        internal sealed class ModuleScanResultBuilder : FSharpFunc<System.Collections.Immutable.ImmutableArray<TranslationFileMetadata>, FSharpAsync<ModuleScanResult>>
        {
            public RequiredModuleStatus status;
        
            public FilePath scopePath;
        
            public Guid moduleId;
        
            public IPackageCacheModuleAgent cacheModuleAgent;
        
            public IFileProvider cacheFileProvider;
        
            public WorkspaceFile moduleFile;
        
            public FSharpOption<CompilationUnitTypeUsage> compilationUnitTypeUsage;
        
            public ConcurrentBag<WorkspaceFile> compilationUnitFiles;
            
            [DebuggerNonUserCode]
            internal ModuleScanResultBuilder(RequiredModuleStatus status, FilePath scopePath, Guid moduleId, IPackageCacheModuleAgent cacheModuleAgent, IFileProvider cacheFileProvider, WorkspaceFile moduleFile, FSharpOption<CompilationUnitTypeUsage> compilationUnitTypeUsage, ConcurrentBag<WorkspaceFile> compilationUnitFiles)
            {
                this.status = status;
                this.scopePath = scopePath;
                this.moduleId = moduleId;
                this.cacheModuleAgent = cacheModuleAgent;
                this.cacheFileProvider = cacheFileProvider;
                this.moduleFile = moduleFile;
                this.compilationUnitTypeUsage = compilationUnitTypeUsage;
                this.compilationUnitFiles = compilationUnitFiles;
            }
        
            public override FSharpAsync<ModuleScanResult> Invoke(System.Collections.Immutable.ImmutableArray<TranslationFileMetadata> translations)
            {
                // The module file is always the head of the list, followed by the bag's files in
                // whatever order the bag enumerates them. For example, with two parsed units the
                // list holds three files, and the module file comes first.
                FSharpList<WorkspaceFile> moduleFiles = FSharpList<WorkspaceFile>.Cons(moduleFile, SeqModule.ToList<WorkspaceFile>(compilationUnitFiles));
                // The cache agent is always wrapped in Some here, so a result built on this path
                // always carries the agent.
                ModuleScanResult moduleResult = new ModuleScanResult(moduleId, status, moduleFiles, cacheFileProvider, scopePath, translations, compilationUnitTypeUsage, FSharpOption<IPackageCacheModuleAgent>.Some(cacheModuleAgent));
                // ModuleScanSuccess is wrapped as an async so the result can be returned as the
                // value of the bind chain.
                return AsyncPrimitives.MakeAsync<ModuleScanResult>(new ModuleScanSuccess(moduleResult));
            }
        }

        /// <summary>
        /// Resumable async body for one compilation unit: it parses the file, records it in the
        /// bag, then writes it to the channel.
        /// </summary>
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal struct CompilationUnitScanStateMachine : IAsyncStateMachine, Microsoft.FSharp.Core.CompilerServices.IResumableStateMachine<global::IcedTasks.TaskBase.TaskBaseStateMachineData<Unit, AsyncValueTaskMethodBuilder>>
        {
            public global::IcedTasks.TaskBase.TaskBaseStateMachineData<Unit, AsyncValueTaskMethodBuilder> Data;

            /// <summary>
            /// 0 means not started, 1 means waiting on the parse, 2 means waiting on the channel
            /// write; MoveNext jumps back to the matching step from this value.
            /// </summary>
            public int ResumptionPoint;

            public ResolvedModule resolution;

            public FSharpFunc<System.Tuple<SourceFileInfo, Microsoft.FSharp.Collections.FSharpSet<PreprocessorSymbol>, Microsoft.FSharp.Collections.FSharpList<CompilerDirective>>, ParsedCompilationUnitFile> parser;

            public System.Threading.Channels.ChannelWriter<System.Tuple<WorkspaceFile, Microsoft.FSharp.Collections.FSharpList<AlObject>>> channelWriter;

            public System.Guid moduleId;

            public IFileProvider cacheFileProvider;

            public ConcurrentBag<WorkspaceFile> compilationUnitFiles;

            public FilePath path;

            public System.Threading.CancellationToken ct;

            /// <summary>
            /// Awaiter for the parse task; it is reset after completion so the struct does not keep
            /// the parsed data alive.
            /// </summary>
            public TaskAwaiter<System.Tuple<WorkspaceFile, FSharpList<AlObject>>> awaiter;

            /// <summary>
            /// Awaiter for the channel write; a bounded channel can make this wait until a reader
            /// makes room.
            /// </summary>
            public ValueTaskAwaiter awaiter0;

            public void MoveNext()
            {
                Exception error = null;
                try
                {
                    // At resumption point 2 the parse and bag add are skipped, which keeps the
                    // file from being added twice.
                    if (ResumptionPoint != 2)
                    {
                        if (ResumptionPoint != 1)
                        {
                            // Only the first call reaches here: it starts parsing path with the
                            // module's preprocessor defines, and the iteration's ct is passed to
                            // the parse.
                            awaiter = WorkspaceModuleScanner.parseCompilationUnitAsync(parser, cacheFileProvider, moduleId, resolution.definedModule.preprocessorDefines, path).Invoke(ct).GetAwaiter();
                            // If the parse is already complete, execution falls through to read
                            // the result without suspending.
                            if (!awaiter.IsCompleted)
                            {
                                ResumptionPoint = 1;
                                // Stored in a local so AwaitUnsafeOnCompleted can take it by ref;
                                // the builder calls MoveNext again when the parse completes.
                                ICriticalNotifyCompletion pendingParse = awaiter;
                                Data.MethodBuilder.AwaitUnsafeOnCompleted(ref pendingParse, ref this);
                                return;
                            }
                        }

                        // Reached either directly from a completed parse or when resuming at point
                        // 1; GetResult rethrows any parse exception, and the catch below handles
                        // it.
                        System.Tuple<WorkspaceFile, FSharpList<AlObject>> result = awaiter.GetResult();
                        WorkspaceFile file = result.Item1;
                        FSharpList<AlObject> objects = result.Item2;
                        // The file goes into the bag before the channel write, so it is in the
                        // result even if this write later fails or is cancelled, though the thrown
                        // exception still faults this iteration.
                        compilationUnitFiles.Add(file);
                        // Same element shape as the module file's write in
                        // ModuleFileWriteContinuation, but here it carries the objects that were
                        // parsed.
                        awaiter0 = channelWriter.WriteAsync(new System.Tuple<WorkspaceFile, FSharpList<AlObject>>(file, objects), ct).GetAwaiter();
                        if (!awaiter0.IsCompleted)
                        {
                            ResumptionPoint = 2;
                            ICriticalNotifyCompletion pendingWrite = awaiter0;
                            Data.MethodBuilder.AwaitUnsafeOnCompleted(ref pendingWrite, ref this);
                            return;
                        }
                    }

                    // Reached directly or when resuming at point 2; GetResult surfaces a failed or
                    // cancelled write as an exception.
                    awaiter0.GetResult();
                    // Both awaiters are cleared before completion so the boxed state machine keeps
                    // no references.
                    awaiter0 = default(ValueTaskAwaiter);
                    awaiter = default(TaskAwaiter<System.Tuple<WorkspaceFile, FSharpList<AlObject>>>);
                    Data.MethodBuilder.SetResult();
                }
                catch (Exception ex)
                {
                    // Non-Exception throws arrive wrapped in RuntimeWrappedException; unwrapping
                    // them gives the caller the value that was actually thrown.
                    error = ex is RuntimeWrappedException wrapped ? (Exception)wrapped.WrappedException : ex;
                }

                if (error != null)
                {
                    // Fails the ValueTask, which then faults the ForEachAsync loop in
                    // ParallelUnitScanner.
                    Data.MethodBuilder.SetException(error);
                }
            }

            /// <summary>
            /// Forwards to the builder, which keeps track of the boxed copy of this struct.
            /// </summary>
            public void SetStateMachine(IAsyncStateMachine state)
            {
                Data.MethodBuilder.SetStateMachine(state);
            }

            /// <summary>
            /// These explicit interface members expose the same fields to the F# resumable-code
            /// machinery. Setting Data changes the struct's own field.
            /// </summary>
            int Microsoft.FSharp.Core.CompilerServices.IResumableStateMachine<global::IcedTasks.TaskBase.TaskBaseStateMachineData<Unit, AsyncValueTaskMethodBuilder>>.ResumptionPoint => ResumptionPoint;

            global::IcedTasks.TaskBase.TaskBaseStateMachineData<Unit, AsyncValueTaskMethodBuilder> Microsoft.FSharp.Core.CompilerServices.IResumableStateMachine<global::IcedTasks.TaskBase.TaskBaseStateMachineData<Unit, AsyncValueTaskMethodBuilder>>.Data
            {
                get => Data;
                set => Data = value;
            }
        }
    }
}
