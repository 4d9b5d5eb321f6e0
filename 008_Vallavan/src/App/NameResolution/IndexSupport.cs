/*
 * Supplies the helper types that a workspace symbol index builder uses to order, filter, project
 * and format symbols, and to run indexing work as tasks. Small function objects act as sort keys,
 * predicates and projections. Comparers order Guids and object symbols, and a generated sequence
 * lists a module together with its dependencies. Resumable task state machines are each paired
 * with a starter that launches them and returns a Task. Adapter classes read the builder's tables
 * (objectNodes, moduleScopes, compilationUnitsByObject and the reference multimaps) to answer
 * symbolizer and formatting queries. The static constructor must install the builder's trace
 * before it publishes the initialization stage.
 */
using System;
using System.Collections.Frozen;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using App.Comparison;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using Vallavan.Basis;
using Vallavan.Basis.Graph;
using Vallavan.Index.Symbol;
using Vallavan.Syntax;
using Vallavan.Workspace;

namespace App.NameResolution
{
    internal static partial class IndexSupport
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static int BuildStamp;
        
        /// <summary>
        /// Runs once, before any static member of IndexSupport is used. It wires tracing into
        /// WorkspaceSymbolIndexBuilder and only then publishes the stage value.
        /// </summary>
        static IndexSupport()
        {
            // The trace is bound to the shared ActivitySource from Vallavan.Basis, so activities
            // created through it reach whatever ActivityListener subscribes to that source.
            Vallavan.Index.Symbol.WorkspaceSymbolIndexBuilder.trace =
                new Trace<WorkspaceSymbolIndexBuilder>(Vallavan.Basis.PrismActivitySources.activitySource);
            
            // Volatile.Write has release semantics, so the trace assignment above becomes visible
            // to other threads no later than this stage value. A thread that reads the stage with
            // a volatile read and sees it therefore also sees the trace. Swapping the two
            // statements would lose that guarantee.
            Volatile.Write(ref Vallavan.Index.Symbol.WorkspaceSymbolIndexBuilder.staticInitializationStage, 2);
        }
        
        /// <summary>
        /// Stateless function from a resolution phase to its ExecutionOrder integer, usable as a
        /// sort or grouping key. The shared Instance avoids allocating a new one for each use.
        /// </summary>
        [Serializable]
        internal sealed class ExecutionOrderSelector :
            FSharpFunc<Vallavan.Index.Symbol.WorkspaceSymbolIndexResolutionPhase, int>
        {
            [DebuggerNonUserCode]
            internal ExecutionOrderSelector()
            {
            }

            public override int Invoke(Vallavan.Index.Symbol.WorkspaceSymbolIndexResolutionPhase x)
            {
                return x.ExecutionOrder;
            }

            
            internal static readonly IndexSupport.ExecutionOrderSelector Instance = new IndexSupport.ExecutionOrderSelector();
        }
        
        /// <summary>
        /// Turns a (graph node, optional precision flag) pair into a formattable reference by
        /// delegating to the builder's Formattable method.
        /// </summary>
        [Serializable]
        internal sealed class FormattableObjectSelector :
            FSharpFunc<Tuple<Vallavan.Index.ObjectGraphNode, FSharpOption<bool>>, Vallavan.Syntax.IFormattableObjectReference>
        {
            /// <summary>
            /// Ref cell shared with whoever created this function. The builder is read from it on
            /// every call, not at construction, so the cell may be filled in after this object
            /// exists.
            /// </summary>
            public FSharpRef<Vallavan.Index.Symbol.WorkspaceSymbolIndexBuilder> self;
            
            [DebuggerNonUserCode]
            internal FormattableObjectSelector(
                FSharpRef<Vallavan.Index.Symbol.WorkspaceSymbolIndexBuilder> self
            )
            {
                this.self = self;
            }

            public override Vallavan.Syntax.IFormattableObjectReference Invoke(
                Tuple<Vallavan.Index.ObjectGraphNode, FSharpOption<bool>> tupledArg
            )
            {
                Vallavan.Index.ObjectGraphNode node = tupledArg.Item1;
                FSharpOption<bool> precise = tupledArg.Item2;
                // CheckThis throws if the cell still holds null, instead of letting Formattable be
                // called on an unset builder. The tuple's two items become Formattable's two
                // arguments.
                return LanguagePrimitives.IntrinsicFunctions.CheckThis<Vallavan.Index.Symbol.WorkspaceSymbolIndexBuilder>(
                    this.self.contents).Formattable(node, precise);
            }
        }
        
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal partial struct IndexWorkspaceFileStateMachine :
            IAsyncStateMachine,
            IResumableStateMachine<TaskStateMachineData<Microsoft.FSharp.Core.Unit>>
        {
            /// <summary>
            /// Resumable state of the per-file indexing task. Data carries the method builder and
            /// the Unit result, and ResumptionPoint records where MoveNext continues after an
            /// await. The remaining fields keep the builder, the file and intermediate values
            /// (bodies, compilation unit info, per-object error list, activities, enumerators) so
            /// they survive across suspensions.
            /// </summary>
            public TaskStateMachineData<Microsoft.FSharp.Core.Unit> Data;
            
            public int ResumptionPoint;
            
            public WorkspaceSymbolIndexBuilder @this;
            
            public WorkspaceFile @file;
            
            public Microsoft.FSharp.Collections.FSharpList<AlObject> bodies;
            
            public Activity resource;
            
            public Activity indexWorkspaceFileSpan;
            
            public IDisposable resource0;
            
            public CompilationUnitFile compilationUnitFile;
            
            public Activity resource1;
            
            public FileStamp filestamp;
            
            public bool hasUsableFilePath;
            
            public CompilationUnitInfo cui;
            
            public AlObject[] bodyByIndex;
            
            public List<SymbolIndexingException> objectErrors;
            
            /// <summary>
            /// A ref cell rather than a plain int, so every piece of code holding this cell reads
            /// and writes one shared mutable value.
            /// </summary>
            public FSharpRef<int> objectIndex;
            
            public AlObjectInfo noi;
            
            /// <summary>
            /// Awaiter kept while the machine is suspended on a Task that has no result, so
            /// MoveNext can read its outcome after resuming.
            /// </summary>
            public TaskAwaiter awaiter;
            
            public IEnumerator<AlObjectInfo> resource2;
            
            public IEnumerator<AlObjectInfo> e;
            
            /// <summary>
            /// Passes the boxed state machine on to the method builder, as IAsyncStateMachine
            /// requires.
            /// </summary>
            public void SetStateMachine(IAsyncStateMachine state)
            {
                Data.MethodBuilder.SetStateMachine(state);
            }
            
            /// <summary>
            /// Explicit interface members expose ResumptionPoint and Data to resumable-code
            /// helpers. Because the struct is a value type, the Data setter is how such helpers
            /// write back into the instance they hold.
            /// </summary>
            int IResumableStateMachine<TaskStateMachineData<Microsoft.FSharp.Core.Unit>>.ResumptionPoint
            {
                get { return ResumptionPoint; }
            }
            
            TaskStateMachineData<Microsoft.FSharp.Core.Unit> IResumableStateMachine<TaskStateMachineData<Microsoft.FSharp.Core.Unit>>.Data
            {
                get { return Data; }
                set { Data = value; }
            }
        }
        
        /// <summary>
        /// Holds a prepared copy of the per-file state machine and starts it on demand, handing
        /// back the resulting Task.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class IndexWorkspaceFileStarter
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IndexSupport.IndexWorkspaceFileStateMachine stateMachine;
            
            public IndexWorkspaceFileStarter(IndexSupport.IndexWorkspaceFileStateMachine stateMachine)
            {
                this.stateMachine = stateMachine;
            }

            /// <summary>
            /// Works on the local copy sm1, so the stored stateMachine keeps its initial field
            /// values and each call begins an independent run.
            /// </summary>
            internal Task<Microsoft.FSharp.Core.Unit> Invoke()
            {
                IndexSupport.IndexWorkspaceFileStateMachine sm1 = this.stateMachine;
                // Each run gets its own AsyncTaskMethodBuilder and therefore its own Task.
                sm1.Data.MethodBuilder = AsyncTaskMethodBuilder<Microsoft.FSharp.Core.Unit>.Create();
                // Start calls MoveNext synchronously on the calling thread until the first await
                // that is not already complete. Any work before that point happens inside Invoke
                // itself.
                sm1.Data.MethodBuilder.Start(ref sm1);
                // The Task completes or faults when MoveNext later sets the result or an exception
                // on this same builder.
                return sm1.Data.MethodBuilder.Task;
            }
        }
        
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal partial struct ObjectNavigationStateMachine :
            IAsyncStateMachine,
            IResumableStateMachine<TaskStateMachineData<Microsoft.FSharp.Core.Unit>>
        {
            /// <summary>
            /// Resumable state of the per-object navigation task. Besides Data and ResumptionPoint,
            /// it keeps the builder, the object body, its navigation info, compilation unit, file,
            /// module id, an Activity and one result-less awaiter across suspensions.
            /// </summary>
            public TaskStateMachineData<Microsoft.FSharp.Core.Unit> Data;
            
            public int ResumptionPoint;
            
            public WorkspaceSymbolIndexBuilder @this;
            
            public AlObject body;
            
            public AlObjectInfo navObjectInfo;
            
            public CompilationUnitInfo compilationUnit;
            
            public CompilationUnitFile compilationUnitFile;
            
            public Guid moduleId;
            
            public Activity resource;
            
            public TaskAwaiter awaiter;
            
            public void SetStateMachine(IAsyncStateMachine state)
            {
                Data.MethodBuilder.SetStateMachine(state);
            }
            
            int IResumableStateMachine<TaskStateMachineData<Microsoft.FSharp.Core.Unit>>.ResumptionPoint
            {
                get { return ResumptionPoint; }
            }
            
            TaskStateMachineData<Microsoft.FSharp.Core.Unit> IResumableStateMachine<TaskStateMachineData<Microsoft.FSharp.Core.Unit>>.Data
            {
                get { return Data; }
                set { Data = value; }
            }
        }
        
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ObjectNavigationStarter
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IndexSupport.ObjectNavigationStateMachine stateMachine;
            
            public ObjectNavigationStarter(IndexSupport.ObjectNavigationStateMachine stateMachine)
            {
                this.stateMachine = stateMachine;
            }

            /// <summary>
            /// Same start pattern as the per-file starter: copy the stored machine, attach a fresh
            /// builder, run it synchronously up to its first pending await, and return its Task.
            /// </summary>
            internal Task<Microsoft.FSharp.Core.Unit> Invoke()
            {
                IndexSupport.ObjectNavigationStateMachine sm1 = this.stateMachine;
                sm1.Data.MethodBuilder = AsyncTaskMethodBuilder<Microsoft.FSharp.Core.Unit>.Create();
                sm1.Data.MethodBuilder.Start(ref sm1);
                return sm1.Data.MethodBuilder.Task;
            }
        }
        
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal partial struct IndexObjectSymbolsStateMachine :
            IAsyncStateMachine,
            IResumableStateMachine<TaskStateMachineData<Microsoft.FSharp.Core.Unit>>
        {
            /// <summary>
            /// Resumable state of the per-object symbol indexing task. It keeps the object, its
            /// location, module and compilation unit, the integer objectSymbol, and two child Unit
            /// tasks. It also has three awaiters: two for single Unit tasks and one whose result is
            /// a Unit array.
            /// </summary>
            public TaskStateMachineData<Microsoft.FSharp.Core.Unit> Data;
            
            public int ResumptionPoint;
            
            public WorkspaceSymbolIndexBuilder @this;
            
            public AlObject source;
            
            public AlObjectInfo navObjectInfo;
            
            public CompilationUnitInfo compilationUnit;
            
            public Vallavan.FileSystem.FilePath location;
            
            public Guid moduleId;
            
            public CompilationUnitFile compilationUnitFile;
            
            public Activity resource;
            
            public int objectSymbol;
            
            public Task<Microsoft.FSharp.Core.Unit> indexingTask;

            public Task<Microsoft.FSharp.Core.Unit> usagesTask;
            
            public TaskAwaiter<Microsoft.FSharp.Core.Unit> awaiter;
            
            public TaskAwaiter<Microsoft.FSharp.Core.Unit> awaiter0;
            
            public TaskAwaiter<Microsoft.FSharp.Core.Unit[]> awaiter1;
            
            public void SetStateMachine(IAsyncStateMachine state)
            {
                Data.MethodBuilder.SetStateMachine(state);
            }
            
            int IResumableStateMachine<TaskStateMachineData<Microsoft.FSharp.Core.Unit>>.ResumptionPoint
            {
                get { return ResumptionPoint; }
            }
            
            TaskStateMachineData<Microsoft.FSharp.Core.Unit> IResumableStateMachine<TaskStateMachineData<Microsoft.FSharp.Core.Unit>>.Data
            {
                get { return Data; }
                set { Data = value; }
            }
        }
        
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class IndexObjectSymbolsStarter
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IndexSupport.IndexObjectSymbolsStateMachine stateMachine;
            
            public IndexObjectSymbolsStarter(IndexSupport.IndexObjectSymbolsStateMachine stateMachine)
            {
                this.stateMachine = stateMachine;
            }

            /// <summary>
            /// Starts a copy of the stored symbol-indexing machine with its own builder and returns
            /// the Task that represents that run.
            /// </summary>
            internal Task<Microsoft.FSharp.Core.Unit> Invoke()
            {
                IndexSupport.IndexObjectSymbolsStateMachine sm1 = this.stateMachine;
                sm1.Data.MethodBuilder = AsyncTaskMethodBuilder<Microsoft.FSharp.Core.Unit>.Create();
                sm1.Data.MethodBuilder.Start(ref sm1);
                return sm1.Data.MethodBuilder.Task;
            }
        }
        
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal struct IndexDeclarationsStateMachine :
            IAsyncStateMachine,
            IResumableStateMachine<TaskStateMachineData<Microsoft.FSharp.Core.Unit>>
        {
            /// <summary>
            /// This machine never suspends: MoveNext does all its work in one pass, so
            /// ResumptionPoint is never consulted by it.
            /// </summary>
            public TaskStateMachineData<Microsoft.FSharp.Core.Unit> Data;
            
            public int ResumptionPoint;
            
            public WorkspaceSymbolIndexBuilder @this;
            
            public AlObject source;
            
            public CompilationUnitInfo compilationUnit;
            
            public Vallavan.FileSystem.FilePath location;
            
            public Guid moduleId;

            public int objectSymbol;
            
            /// <summary>
            /// Calls IndexDeclarations with the captured object, symbol, compilation unit, location
            /// and module id, then completes the builder in the same step. Since Start runs
            /// MoveNext directly, the Task returned by the starter is already finished when Invoke
            /// returns.
            /// </summary>
            public void MoveNext()
            {
                try
                {
                    this.@this.IndexDeclarations(this.source, this.objectSymbol, this.compilationUnit, this.location,
                        this.moduleId);
                    // Data.Result is never assigned here, so the task completes with the default
                    // Unit value.
                    this.Data.MethodBuilder.SetResult(this.Data.Result);
                }
                catch (Exception e)
                {
                    // Failures become a faulted Task instead of escaping Invoke. A
                    // RuntimeWrappedException is replaced by its WrappedException, so awaiting
                    // code sees the inner value.
                    Exception c = (e is RuntimeWrappedException ? (Exception)((RuntimeWrappedException)e).WrappedException : e);
                    this.Data.MethodBuilder.SetException(c);
                }
            }
            
            public void SetStateMachine(IAsyncStateMachine state)
            {
                Data.MethodBuilder.SetStateMachine(state);
            }
            
            int IResumableStateMachine<TaskStateMachineData<Microsoft.FSharp.Core.Unit>>.ResumptionPoint
            {
                get { return ResumptionPoint; }
            }
            
            TaskStateMachineData<Microsoft.FSharp.Core.Unit> IResumableStateMachine<TaskStateMachineData<Microsoft.FSharp.Core.Unit>>.Data
            {
                get { return Data; }
                set { Data = value; }
            }
        }
        
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class IndexDeclarationsStarter
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IndexSupport.IndexDeclarationsStateMachine stateMachine;
            
            public IndexDeclarationsStarter(IndexSupport.IndexDeclarationsStateMachine stateMachine)
            {
                this.stateMachine = stateMachine;
            }

            /// <summary>
            /// Runs the declaration indexing synchronously through a fresh builder and returns a
            /// Task that is already completed or faulted.
            /// </summary>
            internal Task<Microsoft.FSharp.Core.Unit> Invoke()
            {
                IndexSupport.IndexDeclarationsStateMachine sm1 = this.stateMachine;
                sm1.Data.MethodBuilder = AsyncTaskMethodBuilder<Microsoft.FSharp.Core.Unit>.Create();
                sm1.Data.MethodBuilder.Start(ref sm1);
                return sm1.Data.MethodBuilder.Task;
            }
        }
        
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal struct IndexUsagesStateMachine :
            IAsyncStateMachine,
            IResumableStateMachine<TaskStateMachineData<Microsoft.FSharp.Core.Unit>>
        {
            public TaskStateMachineData<Microsoft.FSharp.Core.Unit> Data;
            
            public int ResumptionPoint;
            
            public WorkspaceSymbolIndexBuilder @this;
            
            public AlObject source;

            public int objectSymbol;
            
            /// <summary>
            /// Same single-pass shape as the declarations machine, but it calls IndexUsages with
            /// only the object and its symbol.
            /// </summary>
            public void MoveNext()
            {
                try
                {
                    this.@this.IndexUsages(this.source, this.objectSymbol);
                    this.Data.MethodBuilder.SetResult(this.Data.Result);
                }
                catch (Exception e)
                {
                    // Any exception thrown by IndexUsages is stored on the Task, so awaiting code
                    // sees it rather than the caller of Invoke.
                    Exception c = (e is RuntimeWrappedException ? (Exception)((RuntimeWrappedException)e).WrappedException : e);
                    this.Data.MethodBuilder.SetException(c);
                }
            }
            
            public void SetStateMachine(IAsyncStateMachine state)
            {
                Data.MethodBuilder.SetStateMachine(state);
            }
            
            int IResumableStateMachine<TaskStateMachineData<Microsoft.FSharp.Core.Unit>>.ResumptionPoint
            {
                get { return ResumptionPoint; }
            }
            
            TaskStateMachineData<Microsoft.FSharp.Core.Unit> IResumableStateMachine<TaskStateMachineData<Microsoft.FSharp.Core.Unit>>.Data
            {
                get { return Data; }
                set { Data = value; }
            }
        }
        
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class IndexUsagesStarter
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IndexSupport.IndexUsagesStateMachine stateMachine;
            
            public IndexUsagesStarter(IndexSupport.IndexUsagesStateMachine stateMachine)
            {
                this.stateMachine = stateMachine;
            }

            /// <summary>
            /// Returns a Task that is already finished, because the usages machine completes within
            /// its first MoveNext.
            /// </summary>
            internal Task<Microsoft.FSharp.Core.Unit> Invoke()
            {
                IndexSupport.IndexUsagesStateMachine sm1 = this.stateMachine;
                sm1.Data.MethodBuilder = AsyncTaskMethodBuilder<Microsoft.FSharp.Core.Unit>.Create();
                sm1.Data.MethodBuilder.Start(ref sm1);
                return sm1.Data.MethodBuilder.Task;
            }
        }
        
        [Serializable]
        internal sealed class NonContainerLevelFilter : FSharpFunc<Vallavan.Index.ContainerLevel, bool>
        {
            [DebuggerNonUserCode]
            internal NonContainerLevelFilter()
            {
            }

            /// <summary>
            /// True for every ContainerLevel case except the one whose union Tag is 1. An argument
            /// with any other Tag passes the filter.
            /// </summary>
            public override bool Invoke(Vallavan.Index.ContainerLevel containerLevel)
            {
                return containerLevel.Tag != 1;
            }

            
            internal static readonly IndexSupport.NonContainerLevelFilter Instance = new IndexSupport.NonContainerLevelFilter();
        }
        
        /// <summary>
        /// Predicate testing membership in a captured HashSet using the set's own equality
        /// comparer.
        /// </summary>
        [Serializable]
        internal sealed class ObjectSetContainsPredicate :
            FSharpFunc<Vallavan.Index.Symbol.WorkspaceSymbolIndexResolutionPhase, bool>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public HashSet<WorkspaceSymbolIndexResolutionPhase> objectArg;
            
            [DebuggerNonUserCode]
            internal ObjectSetContainsPredicate(HashSet<WorkspaceSymbolIndexResolutionPhase> objectArg)
            {
                this.objectArg = objectArg;
            }

            public override bool Invoke(Vallavan.Index.Symbol.WorkspaceSymbolIndexResolutionPhase item)
            {
                return this.objectArg.Contains(item);
            }
        }
        
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal static class SymbolSelector
        {
            /// <summary>
            /// Projects an object node to its integer symbol, the same key that indexes objectNodes
            /// and compilationUnitsByObject elsewhere in this class.
            /// </summary>
            internal static int Invoke(Vallavan.Index.Symbol.ObjectSymbolIndexNode node)
            {
                return node.symbol;
            }
        }
        
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal static class ModuleIdSelector
        {
            /// <summary>
            /// Key half of a projection over Guid-to-module-builder pairs; ModuleIndexSelector
            /// supplies the matching value.
            /// </summary>
            internal static Guid Invoke(KeyValuePair<Guid, ModuleSymbolIndexBuilder> entry)
            {
                return entry.Key;
            }
        }
        
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal static class ModuleIndexSelector
        {
            /// <summary>
            /// Calls ToImmutable on each module builder as its entry is projected, so a map built
            /// from these pairs holds ModuleSymbolIndex values rather than the builders themselves.
            /// </summary>
            internal static ModuleSymbolIndex Invoke(KeyValuePair<Guid, ModuleSymbolIndexBuilder> entry)
            {
                return entry.Value.ToImmutable();
            }
        }
        
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal static class SymbolKeySelector
        {
            /// <summary>
            /// Key projection for symbol-to-symbol-set entries; it is paired with
            /// SymbolFrozenSetSelector for the values.
            /// </summary>
            internal static int Invoke(KeyValuePair<int, HashSet<int>> entry)
            {
                return entry.Key;
            }
        }
        
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal static class SymbolFrozenSetSelector
        {
            /// <summary>
            /// ToFrozenSet copies the HashSet into an immutable, read-optimized set. Later changes
            /// to the source HashSet do not reach it, and an empty source yields an empty frozen
            /// set.
            /// </summary>
            internal static FrozenSet<int> Invoke(KeyValuePair<int, HashSet<int>> entry)
            {
                return FrozenSet.ToFrozenSet<int>(entry.Value);
            }
        }
        
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal static class ContainerKeySelector
        {
            /// <summary>
            /// Key projection for container entries, with the same shape as SymbolKeySelector but
            /// used with ContainerFrozenSetSelector.
            /// </summary>
            internal static int Invoke(KeyValuePair<int, HashSet<int>> entry)
            {
                return entry.Key;
            }
        }
        
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal static class ContainerFrozenSetSelector
        {
            /// <summary>
            /// Freezes each container's member set into an independent immutable copy, as
            /// SymbolFrozenSetSelector does.
            /// </summary>
            internal static FrozenSet<int> Invoke(KeyValuePair<int, HashSet<int>> entry)
            {
                return FrozenSet.ToFrozenSet<int>(entry.Value);
            }
        }
        
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal static class NameKeySelector
        {
            /// <summary>
            /// Key projection for entries keyed by name string; the matching values come from
            /// NameFrozenSetSelector.
            /// </summary>
            internal static string Invoke(KeyValuePair<string, HashSet<int>> entry)
            {
                return entry.Key;
            }
        }
        
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal static class NameFrozenSetSelector
        {
            /// <summary>
            /// Freezes the set of symbols stored under one name. The string key itself is returned
            /// unchanged by NameKeySelector, so any case handling is whatever the source dictionary
            /// used.
            /// </summary>
            internal static FrozenSet<int> Invoke(KeyValuePair<string, HashSet<int>> entry)
            {
                return FrozenSet.ToFrozenSet<int>(entry.Value);
            }
        }
        
        [Serializable]
        internal sealed class ModuleIdentitySelector : FSharpFunc<Module, Guid>
        {
            [DebuggerNonUserCode]
            internal ModuleIdentitySelector()
            {
            }

            /// <summary>
            /// Projects a Module to its Guid Id, usable as a grouping or lookup key.
            /// </summary>
            public override Guid Invoke(Module module)
            {
                return module.Id;
            }

            
            internal static readonly IndexSupport.ModuleIdentitySelector Instance = new IndexSupport.ModuleIdentitySelector();
        }
        
        [Serializable]
        internal sealed class GuidComparer : OptimizedClosures.FSharpFunc<Guid, Guid, int>
        {
            [DebuggerNonUserCode]
            internal GuidComparer()
            {
            }

            /// <summary>
            /// Orders two Guids by Guid.CompareTo, returning a negative, zero or positive value.
            /// Deriving from OptimizedClosures.FSharpFunc lets callers supply both arguments in one
            /// Invoke rather than by partial application.
            /// </summary>
            public override int Invoke(Guid a, Guid b)
            {
                Guid guid = a;
                return guid.CompareTo(b);
            }

            
            internal static readonly IndexSupport.GuidComparer Instance = new IndexSupport.GuidComparer();
        }
        
        /// <summary>
        /// Orders object symbols by three keys: first the module's value in moduleTopologyMap, then
        /// the object name, then the object type. It reads the builder's tables on every
        /// comparison, so the result reflects the builder's state at that moment.
        /// </summary>
        [Serializable]
        internal sealed class ObjectSymbolComparer :
            OptimizedClosures.FSharpFunc<int, int, int>
        {
            public WorkspaceSymbolIndexBuilder builder;
            
            [DebuggerNonUserCode]
            internal ObjectSymbolComparer(WorkspaceSymbolIndexBuilder builder)
            {
                this.builder = builder;
            }

            public override int Invoke(int left, int right)
            {
                int leftOrder = 2147483647;
                // Each side's module order is looked up through the ModuleId stored in its node's
                // options; left and right are indices into objectNodes.
                this.builder.moduleTopologyMap.TryGetValue(this.builder.objectNodes[left].options.ModuleId, out leftOrder);
                int rightOrder = 2147483647;
                this.builder.moduleTopologyMap.TryGetValue(this.builder.objectNodes[right].options.ModuleId, out rightOrder);
                // Uses a sign comparison instead of subtraction, so it never overflows even when
                // one side is int.MaxValue. With orders 3 and 5 it gives 0 - 1 = -1, and with
                // equal orders it gives 0 and falls through to the name.
                int byModule = ((leftOrder > rightOrder) ? 1 : 0) - ((leftOrder < rightOrder) ? 1 : 0);
                if (byModule != 0)
                {
                    return byModule;
                }

                string leftName = this.builder.objectNodes[left].options.Name;
                string rightName = this.builder.objectNodes[right].options.Name;
                // Ordinal comparison works on UTF-16 code units, so it is case-sensitive and
                // culture-independent. For example, "Item" sorts before "item" because 'I' (73) is
                // below 'i' (105).
                int byName = string.CompareOrdinal(leftName, rightName);
                if (byName != 0)
                {
                    return byName;
                }

                // The last tie-breaker compares the ObjectType enum's underlying integers. Two
                // symbols equal on module order, name and type compare as 0.
                int leftType = (int)this.builder.objectNodes[left].options.NameRef.Type;
                int rightType = (int)this.builder.objectNodes[right].options.NameRef.Type;
                return ((leftType > rightType) ? 1 : 0) - ((leftType < rightType) ? 1 : 0);
            }
        }
        
        [Serializable]
        internal sealed class IdentityFunction : FSharpFunc<int, int>
        {
            [DebuggerNonUserCode]
            internal IdentityFunction()
            {
            }

            /// <summary>
            /// Returns its argument unchanged, for APIs that need a projection when the int itself
            /// is the key.
            /// </summary>
            public override int Invoke(int x)
            {
                return x;
            }
            

            internal static readonly IndexSupport.IdentityFunction Instance = new IndexSupport.IdentityFunction();
        }
        
        /// <summary>
        /// Lazy sequence that yields moduleId, then each Guid in dependencies, then
        /// Modules.System.Id when systemIsDependency is false. For module A with dependencies {B,
        /// C} and the flag false, it yields A, B, C, System; with the flag true, it yields A, B, C.
        /// Dependencies come out in ImmutableHashSet enumeration order, and no duplicates are
        /// removed.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ModuleDependencyEnumerator : GeneratedSequenceBase<Guid>
        {
            public Guid moduleId;
            
            public ImmutableHashSet<Guid> dependencies;
            
            public bool systemIsDependency;
            
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IEnumerator<Guid> @enum;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public int state;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Guid current;

            public ModuleDependencyEnumerator(
                Guid moduleId,
                ImmutableHashSet<Guid> dependencies,
                bool systemIsDependency,
                IEnumerator<Guid> @enum,
                int state,
                Guid current
            )
            {
                this.moduleId = moduleId;
                this.dependencies = dependencies;
                this.systemIsDependency = systemIsDependency;
                this.@enum = @enum;
                this.state = state;
                this.current = current;
            }

            /// <summary>
            /// States: 0 is the start, 1 comes after yielding moduleId, 2 means the dependency
            /// enumerator was just opened, 3 comes after yielding a dependency, 4 comes after
            /// yielding System, and 5 is finished. Returning 1 publishes current through
            /// LastGenerated, while 0 ends the sequence; next is never assigned.
            /// </summary>
            public override int GenerateNext(ref IEnumerable<Guid> next)
            {
                bool moveNext;
                switch (this.state)
                {
                    case 1:
                        // The dependency enumerator is opened only once moduleId has been
                        // consumed, so a consumer that takes just the first item never enumerates
                        // dependencies.
                        this.@enum = ((IEnumerable<Guid>)this.dependencies).GetEnumerator();
                        this.state = 2;
                        moveNext = true;
                        break;
                    // State 2 exists only between opening the enumerator and its first MoveNext.
                    // Re-entering in that state skips MoveNext and goes straight to the finishing
                    // path.
                    case 2:
                        moveNext = false;
                        break;
                    case 3:
                        moveNext = true;
                        break;
                    case 4:
                    case 5:
                        this.state = 5;
                        this.current = default(Guid);
                        return 0;
                    // State 0: yield moduleId first and move to state 1.
                    default:
                        this.state = 1;
                        this.current = this.moduleId;
                        return 1;
                }

                // Each successful MoveNext yields the next dependency and parks in state 3, so the
                // following call resumes with another MoveNext.
                if (moveNext && this.@enum.MoveNext())
                {
                    Guid guid = this.@enum.Current;
                    this.state = 3;
                    this.current = guid;
                    return 1;
                }

                // Dependencies are exhausted, so the enumerator is disposed and cleared before
                // System is possibly yielded. It is therefore not held open while the consumer
                // handles that last item.
                this.state = 5;
                LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<Guid>>(this.@enum);
                this.@enum = null;
                // System is appended only when the caller says it is not already a dependency. A
                // true flag ends the sequence right after the last dependency.
                if (!this.systemIsDependency)
                {
                    this.state = 4;
                    this.current = Modules.System.Id;
                    return 1;
                }

                this.state = 5;
                this.current = default(Guid);
                return 0;
            }
            
            /// <summary>
            /// Drives the sequence to state 5, disposing the dependency enumerator when it is open
            /// (states 2 and 3); other states are simply marked finished.
            /// </summary>
            public override void Close()
            {
                Exception error = null;
                while (this.state != 5)
                {
                    try
                    {
                        if (this.state == 2 || this.state == 3)
                        {
                            // The state is set to 5 before Dispose, so a throwing Dispose still
                            // lets the loop end. The captured error is rethrown only after the
                            // loop exits.
                            this.state = 5;
                            LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<Guid>>(this.@enum);
                        }

                        this.state = 5;
                        this.current = default(Guid);
                    }
                    catch (Exception e2)
                    {
                        Exception c = (e2 is RuntimeWrappedException ? (Exception)((RuntimeWrappedException)e2).WrappedException : e2);
                        error = c;
                    }
                }

                if (error != null)
                {
                    throw error;
                }
            }

            /// <summary>
            /// True only while the dependency enumerator is open, the only states in which Close
            /// has something to release.
            /// </summary>
            public override bool CheckClose
            {
                get
                {
                    switch (this.state)
                    {
                        case 2:
                        case 3:
                            return true;
                    }

                    return false;
                }
            }

            [DebuggerNonUserCode]
            public override Guid LastGenerated => this.current;

            /// <summary>
            /// Each fresh enumerator starts in state 0 with the same inputs, so every enumeration
            /// restarts at moduleId.
            /// </summary>
            [DebuggerNonUserCode]
            public override IEnumerator<Guid> GetFreshEnumerator() =>
                new ModuleDependencyEnumerator(this.moduleId, this.dependencies, this.systemIsDependency, null, 0, default(Guid));
        }
        
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ObjectSymbolizerContext : IObjectSymbolizerContext
        {
            public WorkspaceSymbolIndexBuilder @this;

            /// <summary>
            /// Strips module qualification: the key has no module (ValueNone) and an unqualified
            /// reference. All symbols registered under that key are returned, whichever module
            /// declared them, and scope checks are left to IsObjectInKnownScope.
            /// </summary>
            IReadOnlyList<int> IObjectSymbolizerContext.CandidateSymbols(ObjectReference referredObject)
            {
                return ((IReadOnlyMultiMap<QualifiableObjectReference, int>)this.@this.objectNodesByQualifiableRef)
                    .GetValues(new QualifiableObjectReference(FSharpValueOption<Guid>.ValueNone,
                        new ObjectReference(referredObject.Type,
                            Typex_Reference.ToUnqualifiedReference(referredObject.Reference))));
            }

            /// <summary>
            /// Returns false when the referring module has no scope entry; otherwise it reports
            /// whether the candidate is among the objects in that module's in-scope namespaces.
            /// </summary>
            bool IObjectSymbolizerContext.IsObjectInKnownScope(Guid referrerModuleId, int candidateObject)
            {
                ModuleSymbolIndexBuilder moduleSymbolIndexBuilder = (ModuleSymbolIndexBuilder)null;
                if (!this.@this.moduleScopes.TryGetValue(referrerModuleId, out moduleSymbolIndexBuilder))
                {
                    return false;
                }

                return moduleSymbolIndexBuilder.inScopeNamespaces.objects.Contains(candidateObject);
            }

            /// <summary>
            /// These members index objectNodes and compilationUnitsByObject directly by symbol, so
            /// symbol must be a valid key for both.
            /// </summary>
            Guid IObjectSymbolizerContext.ModuleId(int symbol) => this.@this.objectNodes[symbol].options.ModuleId;

            FSharpOption<QualifiedName> IObjectSymbolizerContext.Namespace(int symbol) =>
                this.@this.compilationUnitsByObject[symbol].Namespace;

            FSharpList<QualifiedName> IObjectSymbolizerContext.Usings(int symbol) =>
                this.@this.compilationUnitsByObject[symbol].Usings;

            FSharpOption<ObsoleteState> IObjectSymbolizerContext.TryObsoleteState(int symbol) =>
                this.@this.objectNodes[symbol].data.ObsoleteState;

            FSharpOption<CodeunitSubtype> IObjectSymbolizerContext.TryCodeunitSubtype(int symbol) =>
                this.@this.objectNodes[symbol].data.CodeunitSubtype;

            ObjectType IObjectSymbolizerContext.ObjectType(int symbol) =>
                this.@this.objectNodes[symbol].options.NameRef.Type;

            QualifiedObjectReference IObjectSymbolizerContext.ObjectReference(int symbol) =>
                this.@this.objectNodes[symbol].options.QualifiedNameRef;
        }
        
        /// <summary>
        /// Resolves a .NET type node to the object symbol registered under its qualified object
        /// reference and returns the pair, or None when the lookup finds nothing.
        /// </summary>
        [Serializable]
        internal sealed class DotNetTypeResolver :
            FSharpFunc<DotNetTypeSymbolNode<SymbolContext>, FSharpOption<ValueTuple<DotNetTypeSymbolNode<SymbolContext>, int>>>
        {
            public WorkspaceSymbolIndexBuilder @this;

            public override FSharpOption<ValueTuple<DotNetTypeSymbolNode<SymbolContext>, int>> Invoke(
                DotNetTypeSymbolNode<SymbolContext> dotNetType)
            {
                // context.Value assumes the node carries a context; its QualifiedObjectRef is the
                // lookup key in objectNodesByQualifiedRef.
                FSharpOption<int> fsharpOption =
                    ((IReadOnlyMultiMap<QualifiedObjectReference, int>)this.@this.objectNodesByQualifiedRef)
                    .TryExactlyOneValue(dotNetType.context.Value.QualifiedObjectRef);
                // An F# None option is represented as null, so this branch is the unresolved case.
                if (fsharpOption is null)
                {
                    return null;
                }

                return FSharpOption<ValueTuple<DotNetTypeSymbolNode<SymbolContext>, int>>.Some(
                    new ValueTuple<DotNetTypeSymbolNode<SymbolContext>, int>(dotNetType, fsharpOption.Value));
            }
        }
        
        [Serializable]
        internal sealed class ResolvedSymbolSelector :
            FSharpFunc<ValueTuple<DotNetTypeSymbolNode<SymbolContext>, int>, int>
        {
            [DebuggerNonUserCode]
            internal ResolvedSymbolSelector()
            {
            }

            /// <summary>
            /// Projects a resolved (type node, symbol) pair to its symbol.
            /// </summary>
            public override int Invoke(ValueTuple<DotNetTypeSymbolNode<SymbolContext>, int> resolved)
            {
                return resolved.Item2;
            }

            
            internal static readonly IndexSupport.ResolvedSymbolSelector Instance = new IndexSupport.ResolvedSymbolSelector();
        }
        
        [Serializable]
        internal sealed class SameTypeComparer :
            OptimizedClosures.FSharpFunc<ValueTuple<DotNetTypeSymbolNode<SymbolContext>, int>, ValueTuple<DotNetTypeSymbolNode<SymbolContext>, int>, bool>
        {
            [DebuggerNonUserCode]
            internal SameTypeComparer()
            {
            }

            /// <summary>
            /// Equality looks only at the .NET type nodes via DeclaresSameTypeAs and ignores the
            /// symbols. Two pairs with different symbols count as equal when their nodes declare
            /// the same type.
            /// </summary>
            public override bool Invoke(
                ValueTuple<DotNetTypeSymbolNode<SymbolContext>, int> first,
                ValueTuple<DotNetTypeSymbolNode<SymbolContext>, int> second
            )
            {
                return first.Item1.DeclaresSameTypeAs(second.Item1);
            }

            
            internal static readonly IndexSupport.SameTypeComparer Instance = new IndexSupport.SameTypeComparer();
        }
        
        /// <summary>
        /// Exposes a Module through IFormattableModuleReference. Each property reads the held
        /// module on access, with no copy or caching.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ModuleReferenceFormatter : IFormattableModuleReference
        {
            public Module module;

            [DebuggerNonUserCode]
            internal ModuleReferenceFormatter(Module module)
            {
                this.module = module;
            }
            
            Guid IFormattableModuleReference.Id => this.module.Id;

            string IFormattableModuleReference.Name => this.module.Name;

            string IFormattableModuleReference.Publisher => this.module.Publisher;

            string IFormattableModuleReference.Version => this.module.Version;
        }
        
        [Serializable]
        internal sealed class FormattableModuleLazy : FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpValueOption<IFormattableModuleReference>>
        {
            public WorkspaceSymbolIndexBuilder @this;
            
            public ObjectSymbolIndexNode node;

            [DebuggerNonUserCode]
            internal FormattableModuleLazy(WorkspaceSymbolIndexBuilder @this, ObjectSymbolIndexNode node)
            {
                this.@this = @this;
                this.node = node;
            }

            /// <summary>
            /// Asks the builder for a formattable reference to the node's module and converts the
            /// reference-type option (null for None) into a value option.
            /// </summary>
            public override FSharpValueOption<IFormattableModuleReference> Invoke(Microsoft.FSharp.Core.Unit unitVar)
            {
                FSharpOption<IFormattableModuleReference> fsharpOption = this.@this.Formattable(this.node.options.ModuleId);
                if (fsharpOption is null)
                {
                    return FSharpValueOption<IFormattableModuleReference>.ValueNone;
                }

                return FSharpValueOption<IFormattableModuleReference>.NewValueSome(fsharpOption.Value);
            }
        }
        
        [Serializable]
        internal sealed class ObjectNameLazy : FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpValueOption<string>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpOption<bool> precise;
            
            public ObjectSymbolIndexNode node;
            
            [DebuggerNonUserCode]
            internal ObjectNameLazy(FSharpOption<bool> precise, ObjectSymbolIndexNode node)
            {
                this.precise = precise;
                this.node = node;
            }

            /// <summary>
            /// Produces the display name from the node's QualifiedName, passing the precision flag
            /// through to SymbolResolutionHelpers.TryGetDisplayName.
            /// </summary>
            public override FSharpValueOption<string> Invoke(Microsoft.FSharp.Core.Unit unitVar)
            {
                return SymbolResolutionHelpers.TryGetDisplayName(this.precise, this.node.QualifiedName);
            }
        }
        
        /// <summary>
        /// Formattable view of an indexed object node. Module and Name come from Lazy values, so
        /// each lookup runs only on first access and its result is then reused; Id and Type are
        /// read straight from the node's options.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class FormattableObjectReferenceNode : IFormattableObjectReference
        {
            public ObjectSymbolIndexNode node;

            public Lazy<FSharpValueOption<IFormattableModuleReference>> moduleOpt;

            public Lazy<FSharpValueOption<string>> nameOpt;

            [DebuggerNonUserCode]
            internal FormattableObjectReferenceNode(
                ObjectSymbolIndexNode node,
                Lazy<FSharpValueOption<IFormattableModuleReference>> moduleOpt,
                Lazy<FSharpValueOption<string>> nameOpt)
            {
                this.node = node;
                this.moduleOpt = moduleOpt;
                this.nameOpt = nameOpt;
            }
            
            FSharpValueOption<IFormattableModuleReference> IFormattableObjectReference.Module =>
                this.moduleOpt.Value;

            FSharpValueOption<string> IFormattableObjectReference.Name => this.nameOpt.Value;

            /// <summary>
            /// Node-backed references never report a QualifiedName; callers get the display text
            /// through Name instead.
            /// </summary>
            FSharpValueOption<QualifiedName> IFormattableObjectReference.QualifiedName =>
                FSharpValueOption<QualifiedName>.ValueNone;

            FSharpValueOption<int> IFormattableObjectReference.Id => this.node.options.Id;

            ObjectType IFormattableObjectReference.Type => this.node.options.NameRef.Type;
        }
        
        [Serializable]
        internal sealed class ObjectReferenceNameLazy : FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpValueOption<string>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpOption<bool> precise;
            
            public ObjectReference oref;
            
            [DebuggerNonUserCode]
            internal ObjectReferenceNameLazy(FSharpOption<bool> precise, ObjectReference oref)
            {
                this.precise = precise;
                this.oref = oref;
            }

            /// <summary>
            /// For FSharpValueOption, Tag 1 is ValueSome. A reference with no qualified name
            /// therefore yields no display name without calling the helper.
            /// </summary>
            public override FSharpValueOption<string> Invoke(Microsoft.FSharp.Core.Unit unitVar)
            {
                FSharpValueOption<QualifiedName> fsharpValueOption =
                    Typex_Reference.TryGetQualifiedName(this.oref.Reference);
                if (fsharpValueOption.Tag != 1)
                {
                    return FSharpValueOption<string>.ValueNone;
                }

                return SymbolResolutionHelpers.TryGetDisplayName(this.precise, fsharpValueOption.Item);
            }
        }
        
        /// <summary>
        /// Formattable view of a raw ObjectReference that has no indexed node. It never reports a
        /// module, and Name is cached through nameOpt.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ObjectReferenceFormatter : IFormattableObjectReference
        {
            public ObjectReference oref;
            
            public Lazy<FSharpValueOption<string>> nameOpt;

            [DebuggerNonUserCode]
            internal ObjectReferenceFormatter(ObjectReference oref, Lazy<FSharpValueOption<string>> nameOpt)
            {
                this.oref = oref;
                this.nameOpt = nameOpt;
            }

            FSharpValueOption<IFormattableModuleReference> IFormattableObjectReference.Module =>
                FSharpValueOption<IFormattableModuleReference>.ValueNone;

            FSharpValueOption<string> IFormattableObjectReference.Name => this.nameOpt.Value;

            /// <summary>
            /// QualifiedName and Id are recomputed from the reference on every access rather than
            /// cached.
            /// </summary>
            FSharpValueOption<QualifiedName> IFormattableObjectReference.QualifiedName =>
                Typex_Reference.TryGetQualifiedName(this.oref.Reference);

            FSharpValueOption<int> IFormattableObjectReference.Id =>
                Typex_Reference.TryGetId(this.oref.Reference);

            ObjectType IFormattableObjectReference.Type => this.oref.Type;
        }
        
        [Serializable]
        internal sealed class TripleObjectSelector :
            FSharpFunc<Triple<Guid, Vallavan.Index.DependsOn>, Guid>
        {
            [DebuggerNonUserCode]
            internal TripleObjectSelector()
            {
            }

            /// <summary>
            /// Projects a dependency triple to its Object Guid, for example to collect the module
            /// ids that a set of triples points at.
            /// </summary>
            public override Guid Invoke(Triple<Guid, Vallavan.Index.DependsOn> triple)
            {
                return triple.Object;
            }

            
            internal static readonly IndexSupport.TripleObjectSelector Instance = new IndexSupport.TripleObjectSelector();
        }
    }
}
