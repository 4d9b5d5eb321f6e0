/*
 * Enumerates a workspace's compilation-unit files and the AL object infos they declare, and finds
 * files and resolved modules by key. It loads an object's source, either the whole file or only
 * the object's character range, as F# async computations, and looks objects up as async sequences,
 * optionally re-parsing each match. The lazy sequences are state machines over
 * GeneratedSequenceBase that keep their enumerators in fields between calls and dispose them when
 * exhausted or on Close. Async work is a chain of FSharpFunc objects: a Delay body starts a read,
 * a Bind object passes its result to a continuation, and a Return object completes the activation.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using Serilog.Events;

namespace Vallavan.Workspace
{
    [AutoOpen]
    [CompilationMapping(SourceConstructFlags.Module)]
    public static partial class Typex_IWorkspaceAgent
    {
        public static IEnumerable<CompilationUnitFile> WorkspaceCompilationUnitFiles(IWorkspaceFileScope @this)
        {
            IEnumerable<WorkspaceFile> files = @this.Files;
            // The trailing null, 0 and null are the starting enumerator, state and current value;
            // state 0 makes the first GenerateNext call open the enumerator over files.
            return new WorkspaceCompilationUnitSequence(files, null, 0, null);
        }

        /// <summary>
        /// Flattens every successfully parsed compilation unit of the scope into its declared
        /// AlObjectInfo entries, each paired with the unit's module id. Units whose compilationUnit
        /// holds an Error are skipped without raising, so their objects do not appear.
        /// </summary>
        public static IEnumerable<ModuleItem<AlObjectInfo>> ModuleObjects(IWorkspaceFileScope @this)
        {
            return new ModuleObjectInfoSequence(@this, null, null, null, 0, default(ModuleItem<AlObjectInfo>));
        }

        /// <summary>
        /// Passes WorkspaceLogWriter to LogWhenEnabled together with the Verbose level. The writer
        /// produces a "Workspace files" heading with indented "Modules" and "Compilation units"
        /// sections.
        /// </summary>
        public static void LogWorkspaceSnapshot(IWorkspaceSnapshot @this, Serilog.ILogger logger)
        {
            Vallavan.Basis.Typex_Serilog.LogWhenEnabled(logger, LogEventLevel.Verbose, new WorkspaceLogWriter(@this));
        }

        public static ImmutableArray<TranslationFileMetadata> TranslationFileMetadatas(IWorkspaceSnapshot @this)
        {
            return ImmutableArray.CreateRange<TranslationFileMetadata>(new TranslationMetadataSequence(@this, null, null, 0, null));
        }

        /// <summary>
        /// With ValueSome (Tag 1), only that module's objects are enumerated; with ValueNone, the
        /// snapshot itself serves as the file scope and all of its files are covered. The id must
        /// be a key of ModuleMap, because the indexer is used rather than TryGetValue.
        /// </summary>
        public static IEnumerable<ModuleItem<AlObjectInfo>> ModuleObjectsOf(IWorkspaceSnapshot @this, FSharpValueOption<Guid> moduleId)
        {
            if (moduleId.Tag != 1)
            {
                return ModuleObjects(@this);
            }

            return ModuleObjects(((IReadOnlyDictionary<Guid, IWorkspaceModule>)@this.ModuleMap)[moduleId.Item]);
        }

        /// <summary>
        /// Exact lookup by path in WorkspaceFileMap. A missing path returns null, which is F#'s
        /// representation of None, so callers test for null or use F# option functions.
        /// </summary>
        public static FSharpOption<WorkspaceFile> FindWorkspaceFile(IWorkspaceSnapshot @this, Vallavan.FileSystem.FilePath path)
        {
            WorkspaceFile file = null;
            if (((IReadOnlyDictionary<Vallavan.FileSystem.FilePath, WorkspaceFile>)@this.WorkspaceFileMap).TryGetValue(path, out file))
            {
                return FSharpOption<WorkspaceFile>.Some(file);
            }

            return null;
        }

        /// <summary>
        /// Narrows FindWorkspaceFile to the ModuleFile case. A path that exists but names a
        /// compilation unit or any other file kind yields None, just like a missing path.
        /// </summary>
        public static FSharpOption<ModuleFile> FindModuleFile(IWorkspaceSnapshot @this, Vallavan.FileSystem.FilePath path)
        {
            FSharpOption<WorkspaceFile> file = FindWorkspaceFile(@this, path);
            if (file != null && file.Value is WorkspaceFile.ModuleFile moduleFile)
            {
                return FSharpOption<ModuleFile>.Some(moduleFile.item);
            }

            return null;
        }

        /// <summary>
        /// Gives None in two cases: the id is not in ModuleMap, or the module's moduleResolution is
        /// ValueNone. Only a resolved module yields its definedModule.
        /// </summary>
        public static FSharpOption<Module> FindResolvedModule(IWorkspaceSnapshot @this, Guid moduleId)
        {
            IWorkspaceModule workspaceModule = null;
            if (!((IReadOnlyDictionary<Guid, IWorkspaceModule>)@this.ModuleMap).TryGetValue(moduleId, out workspaceModule))
            {
                return null;
            }

            FSharpValueOption<ResolvedModule> resolvedModule = workspaceModule.Module.moduleResolution;
            if (resolvedModule.Tag != 1)
            {
                return null;
            }

            return FSharpOption<Module>.Some(resolvedModule.Item.definedModule);
        }

        /// <summary>
        /// The way of reading is chosen eagerly from the compilation-unit type of the object's
        /// file, while the read itself is deferred until the returned async runs. Both paths
        /// produce a SourceFileInfo tagged with the object's name reference and the module id of
        /// the file's compilation unit.
        /// </summary>
        public static FSharpAsync<SourceFileInfo> GetSourceFileInfo(IWorkspaceSnapshot @this, AlObjectInfo info)
        {
            FSharpValueOption<CompilationUnitType> unitType = Typex_WorkspaceFile.TryGetCompilationUnitType(info.fileStamp.filePath);
            if (unitType.Tag == 1)
            {
                // Case 0 breaks out to the slicing read below, and case 2 reads the whole file.
                // Any other case throws "Not implemented." at call time, not when the async is
                // awaited.
                switch (unitType.Item.Tag)
                {
                    case 0:
                        break;
                    case 2:
                        // Whole-file path: the resulting text is the entire file and its stored
                        // start offset is 0.
                        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<SourceFileInfo>(new ReadFileSourceDelayed(@this, info));
                    default:
                        throw new Exception("Not implemented.");
                }
            }

            // Reached when the path has no compilation-unit type and for case 0. It reads the file
            // and keeps only the object's character range (see SliceSourceTextContinuation).
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<SourceFileInfo>(new SliceReadFileDelayed(@this, info));
        }

        public static IAsyncEnumerable<SourceFileInfo> GetObjectSourceFiles(IWorkspaceSnapshot @this, QualifiedObjectReference objectRef)
        {
            // Everything is lazy: the module's objects are filtered by name during enumeration,
            // and mapAsync fetches each match's source in turn, in order. Several matches give
            // several results; no match gives an empty sequence.
            return FSharp.Control.AsyncSeq.mapAsync<ModuleItem<AlObjectInfo>, SourceFileInfo>(new SourceFileForModuleItem(@this), FSharp.Control.AsyncSeq.ofSeq<ModuleItem<AlObjectInfo>>(SeqModule.Filter(new ModuleItemReferenceFilter(objectRef), ModuleObjectsOf(@this, FSharpValueOption<Guid>.NewValueSome(objectRef.moduleId)))));
        }

        public static FSharpAsync<FSharpOption<SourceFileInfo>> TryGetObjectSource(IWorkspaceSnapshot @this, QualifiedObjectReference objectRef)
        {
            // Delay defers the whole search until the async is started. The result is None unless
            // exactly one object in the reference's module matches the name: two declarations of
            // the same name also give None rather than either copy.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FSharpOption<SourceFileInfo>>(new FindSingleObjectSource(@this, objectRef));
        }

        public static FSharpAsync<ModuleItem<string>> GetObjectSourceText(IWorkspaceSnapshot @this, QualifiedObjectReference objectRef)
        {
            // Locates the object through ObjectCompilationUnitMap and the snapshot's
            // ObjectReferenceEqualityComparer. It yields the source text paired with its owning
            // module id; ObjectSourceTextDelayed shows the cases that throw.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<ModuleItem<string>>(new ObjectSourceTextDelayed(@this, objectRef));
        }

        public static IAsyncEnumerable<ModuleItem<Vallavan.Syntax.AlObject>> LookupObjects(IWorkspace @this, QualifiedObjectReference objectRef, ObjectLookupAction lookupAction)
        {
            // Each result must carry a parsed body. A result without one raises
            // ObjectNotFoundException while the sequence is being consumed (see
            // ObjectLookupResultMapper).
            return FSharp.Control.AsyncSeq.map<ObjectLookupResult, ModuleItem<Vallavan.Syntax.AlObject>>(new ObjectLookupResultMapper(objectRef), LookupObjectResults(@this, objectRef, lookupAction));
        }

        public static IAsyncEnumerable<ObjectLookupResult> LookupObjectResults(IWorkspace @this, QualifiedObjectReference objectRef, ObjectLookupAction lookupAction)
        {
            // AsyncSeq.delay postpones filtering and any parsing until enumeration starts, so each
            // enumeration reads the module objects anew.
            return FSharp.Control.AsyncSeq.delay<ObjectLookupResult>(new ObjectLookupSequenceDelay(@this, objectRef, lookupAction));
        }

        public static AlObjectInfo CreateAlObjectInfo(IWorkspace @this, Vallavan.Syntax.AlObject no, Vallavan.FileSystem.FilePath path)
        {
            // ObjectPositions must return at least one position, since positions[0] on an empty
            // ImmutableArray throws. The first position becomes the start and the last becomes the
            // stop, so a single position serves as both. The file stamp comes from the workspace's
            // FileProvider for path.
            ImmutableArray<Vallavan.Syntax.Position> positions = Vallavan.Syntax.Extensions.ObjectPositions(no);
            return new AlObjectInfo(no.IdReference, no.NameReference, Typex_IFileProvider.FileStampFor(@this.FileProvider, path), positions[0], Vallavan.Basis.Block.last<Vallavan.Syntax.Position>(positions));
        }

        public static FSharpOption<Vallavan.FileSystem.FilePath> FindModuleFilePath(IWorkspaceModule @this)
        {
            IWorkspaceFileScope scope = @this;
            // Files is an F# list searched front to back, so with several module files only the
            // first is found. The returned path is the logical filePath of that file's stamp.
            FSharpOption<WorkspaceFile> file = ListModule.TryFind(ModuleFileFilter.Instance, scope.Files);
            if (file == null)
            {
                return null;
            }

            return FSharpOption<Vallavan.FileSystem.FilePath>.Some(Typex_WorkspaceFile.GetFileStamp(file.Value).filePath);
        }

        public static FSharpAsync<FSharpOption<string>> ReadModuleSource(IWorkspaceModule @this)
        {
            // The path lookup and the read both run when the async is started. No module file
            // completes with None; otherwise the loaded text is wrapped in Some.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FSharpOption<string>>(new ModuleFileTextComputation(@this));
        }

        /// <summary>
        /// Returns ValueSome for the CompilationUnitFile case and ValueNone for every other case;
        /// WorkspaceCompilationUnitSequence uses it as its filter.
        /// </summary>
        internal static FSharpValueOption<CompilationUnitFile> AsCompilationUnitFile(WorkspaceFile f)
        {
            if (f is WorkspaceFile.CompilationUnitFile unitFile)
            {
                return FSharpValueOption<CompilationUnitFile>.NewValueSome(unitFile.item);
            }

            return FSharpValueOption<CompilationUnitFile>.ValueNone;
        }

        [CompilerGenerated]
        [Serializable]
        internal sealed class WorkspaceCompilationUnitSequence : GeneratedSequenceBase<CompilationUnitFile>
        {
            /// <summary>
            /// Source collection, kept so GetFreshEnumerator can restart over the same files.
            /// </summary>
            public IEnumerable<WorkspaceFile> items;

            /// <summary>
            /// Enumerator over items held between calls; it is non-null only in states 1 and 2.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IEnumerator<WorkspaceFile> @enum;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public int State;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public CompilationUnitFile current;

            public WorkspaceCompilationUnitSequence(IEnumerable<WorkspaceFile> items, IEnumerator<WorkspaceFile> @enum, int state, CompilationUnitFile current)
            {
                this.items = items;
                this.@enum = @enum;
                this.State = state;
                this.current = current;
            }

            /// <summary>
            /// Returns 1 after placing the next compilation unit in current, and 0 once the files
            /// are exhausted; the next parameter is never assigned. Resuming in state 2 continues
            /// the same MoveNext loop, so no file is produced twice.
            /// </summary>
            public override int GenerateNext(ref IEnumerable<CompilationUnitFile> next)
            {
                if (State != 3)
                {
                    // State 1 is held only inside the loop below; entering with it skips straight
                    // to the finishing block, which disposes @enum.
                    if (State != 1)
                    {
                        if (State != 2)
                        {
                            // First call (state 0): opens the enumerator before scanning.
                            @enum = items.GetEnumerator();
                            State = 1;
                        }

                        while (@enum.MoveNext())
                        {
                            FSharpValueOption<CompilationUnitFile> unitFile = AsCompilationUnitFile(@enum.Current);
                            // Tag 1 is ValueSome. Files of other kinds keep the loop going without
                            // returning.
                            if (unitFile.Tag == 1)
                            {
                                State = 2;
                                current = unitFile.Item;
                                return 1;
                            }
                        }
                    }

                    // Reached once MoveNext returns false. Disposing here releases the source
                    // enumerator even if the consumer never calls Close.
                    State = 3;
                    LanguagePrimitives.IntrinsicFunctions.Dispose(@enum);
                    @enum = null;
                }

                // Clearing current leaves LastGenerated holding no stale file. Later calls keep
                // returning 0 because state 3 skips all the work.
                current = null;
                return 0;
            }

            /// <summary>
            /// Runs when a consumer stops early. State is set to 3 before Dispose, so even if
            /// Dispose throws, the loop ends after one pass. The caught exception is unwrapped from
            /// RuntimeWrappedException when needed and rethrown after cleanup. In state 0 nothing
            /// was opened, so only the state and current are reset.
            /// </summary>
            public override void Close()
            {
                Exception error = null;
                while (State != 3)
                {
                    try
                    {
                        if (State != 0)
                        {
                            State = 3;
                            LanguagePrimitives.IntrinsicFunctions.Dispose(@enum);
                        }

                        State = 3;
                        current = null;
                    }
                    catch (Exception exception)
                    {
                        error = exception is RuntimeWrappedException wrapped ? (Exception)wrapped.WrappedException : exception;
                    }
                }

                if (error != null)
                {
                    throw error;
                }
            }

            public override bool CheckClose
            {
                get
                {
                    switch (State)
                    {
                        case 0:
                        case 3:
                            return false;
                        default:
                            return true;
                    }
                }
            }

            [DebuggerNonUserCode]
            public override CompilationUnitFile LastGenerated
            {
                get { return current; }
            }

            [DebuggerNonUserCode]
            public override IEnumerator<CompilationUnitFile> GetFreshEnumerator()
            {
                // Each enumeration is a new instance in state 0 over the same items, so one
                // sequence can be enumerated many times without sharing cursor state.
                return new WorkspaceCompilationUnitSequence(items, null, 0, null);
            }
        }

        [CompilerGenerated]
        [Serializable]
        internal sealed partial class ModuleObjectInfoSequence : GeneratedSequenceBase<ModuleItem<AlObjectInfo>>
        {
            public IWorkspaceFileScope @this;

            /// <summary>
            /// The unit that enum0 is walking. It is kept between calls so each yielded item can
            /// take the unit's moduleId, and it is cleared when the unit is done or skipped.
            /// </summary>
            public CompilationUnitFile CurrentUnit;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IEnumerator<CompilationUnitFile> @enum;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IEnumerator<AlObjectInfo> enum0;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public int State;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public ModuleItem<AlObjectInfo> current;

            /// <summary>
            /// Example: units A (objects x, y), B (Error) and C (object z) yield (A.moduleId, x),
            /// (A.moduleId, y), (C.moduleId, z). B is skipped at its Error check without opening
            /// any inner enumerator.
            /// </summary>
            public override int GenerateNext(ref IEnumerable<ModuleItem<AlObjectInfo>> next)
            {
                if (State != 4)
                {
                    if (State != 1)
                    {
                        // States 2 and 3 mean an inner enumerator is already open, so the first
                        // loop pass must not advance @enum and continues with enum0 instead.
                        bool resumed = State == 2 || State == 3;
                        if (!resumed)
                        {
                            @enum = WorkspaceCompilationUnitFiles(@this).GetEnumerator();
                            State = 1;
                        }

                        // On a resumed call, resumed short-circuits the outer MoveNext for the
                        // first pass only.
                        while (resumed || @enum.MoveNext())
                        {
                            if (!resumed)
                            {
                                CurrentUnit = @enum.Current;
                                FSharpResult<CompilationUnitInfo, Exception> compilationUnit = CurrentUnit.compilationUnit;
                                // Tag 1 is the Error case of the F# Result; the unit is dropped
                                // and scanning moves on.
                                if (compilationUnit.Tag == 1)
                                {
                                    CurrentUnit = null;
                                    continue;
                                }

                                CompilationUnitInfo resultValue = compilationUnit.ResultValue;
                                // The inner enumerator is opened before the state changes to 2, so
                                // Close disposes it only once it exists.
                                enum0 = ((IEnumerable<AlObjectInfo>)resultValue.alObjects).GetEnumerator();
                                State = 2;
                            }

                            // A freshly opened unit always tries enum0. A resumed call tries it
                            // only from state 3, after a yield; from state 2 the unit is abandoned
                            // and the outer loop moves on.
                            if ((!resumed || State == 3) && enum0.MoveNext())
                            {
                                State = 3;
                                current = new ModuleItem<AlObjectInfo>(CurrentUnit.moduleId, enum0.Current);
                                return 1;
                            }

                            // The unit's objects are exhausted. enum0 is disposed before the next
                            // unit, and resumed is cleared so later passes advance @enum again.
                            resumed = false;
                            State = 1;
                            LanguagePrimitives.IntrinsicFunctions.Dispose(enum0);
                            enum0 = null;
                            CurrentUnit = null;
                        }
                    }

                    // Outer files exhausted: mark the sequence finished and release the file
                    // enumerator.
                    State = 4;
                    LanguagePrimitives.IntrinsicFunctions.Dispose(@enum);
                    @enum = null;
                }

                current = default(ModuleItem<AlObjectInfo>);
                return 0;
            }

            public override void Close()
            {
                Exception error = null;
                while (State != 4)
                {
                    try
                    {
                        if (State != 0)
                        {
                            if (State != 1)
                            {
                                State = 1;
                                LanguagePrimitives.IntrinsicFunctions.Dispose(enum0);
                            }

                            State = 4;
                            LanguagePrimitives.IntrinsicFunctions.Dispose(@enum);
                        }

                        State = 4;
                        current = default(ModuleItem<AlObjectInfo>);
                    }
                    catch (Exception exception)
                    {
                        error = exception is RuntimeWrappedException wrapped ? (Exception)wrapped.WrappedException : exception;
                    }
                }

                if (error != null)
                {
                    throw error;
                }
            }

            public override bool CheckClose
            {
                get
                {
                    switch (State)
                    {
                        case 0:
                        case 4:
                            return false;
                        default:
                            return true;
                    }
                }
            }

            [DebuggerNonUserCode]
            public override ModuleItem<AlObjectInfo> LastGenerated
            {
                get { return current; }
            }

            [DebuggerNonUserCode]
            public override IEnumerator<ModuleItem<AlObjectInfo>> GetFreshEnumerator()
            {
                // A fresh pass from state 0 over the same scope; each pass calls
                // WorkspaceCompilationUnitFiles again and so reads @this.Files anew.
                return new ModuleObjectInfoSequence(@this, null, null, null, 0, default(ModuleItem<AlObjectInfo>));
            }
        }

        [CompilerGenerated]
        [Serializable]
        internal sealed partial class WorkspaceLogWriter : FSharpFunc<Vallavan.Basis.ILogCommitter, Unit>
        {
            /// <summary>
            /// Root of the snapshot dump: writes the "Workspace files" heading, then runs
            /// WorkspaceLogSectionsAction one indent level deeper. The ILogCommitter is cast to
            /// ILogWriter for every write, so the committer passed in must also implement
            /// ILogWriter.
            /// </summary>
            public IWorkspaceSnapshot @this;

            public override Unit Invoke(Vallavan.Basis.ILogCommitter writer)
            {
                Vallavan.Basis.Typex_ILogWriter.AppendLine((Vallavan.Basis.ILogWriter)writer, "Workspace files");
                Vallavan.Basis.Typex_ILogWriter.WithIndent((Vallavan.Basis.ILogWriter)writer, new WorkspaceLogSectionsAction(@this, writer));
                // Returns null, the F# unit value.
                return null;
            }
        }

        [CompilerGenerated]
        [Serializable]
        internal sealed partial class WorkspaceLogSectionsAction : FSharpFunc<Unit, Unit>
        {
            /// <summary>
            /// Writes the two sections in a fixed order, Modules before Compilation units. Each
            /// section's entries go one indent level deeper than its title, through
            /// ModulesLogSection and CompilationUnitsLogSection.
            /// </summary>
            public IWorkspaceSnapshot @this;

            public Vallavan.Basis.ILogCommitter writer;

            public override Unit Invoke(Unit unitVar0)
            {
                Vallavan.Basis.Typex_ILogWriter.AppendLine((Vallavan.Basis.ILogWriter)writer, "Modules");
                Vallavan.Basis.Typex_ILogWriter.WithIndent((Vallavan.Basis.ILogWriter)writer, new ModulesLogSection(@this, writer));
                Vallavan.Basis.Typex_ILogWriter.AppendLine((Vallavan.Basis.ILogWriter)writer, "Compilation units");
                Vallavan.Basis.Typex_ILogWriter.WithIndent((Vallavan.Basis.ILogWriter)writer, new CompilationUnitsLogSection(@this, writer));
                return null;
            }
        }

        [CompilerGenerated]
        [Serializable]
        internal sealed partial class TranslationMetadataSequence : GeneratedSequenceBase<TranslationFileMetadata>
        {
            public IWorkspaceSnapshot @this;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IEnumerator<IWorkspaceModule> @enum;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IEnumerator<TranslationFileMetadata> enum0;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public int State;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public TranslationFileMetadata current;

            /// <summary>
            /// Example: modules M1 with [a, b], M2 with [] and M3 with [c] yield a, b, c. M2's
            /// empty inner enumerator is opened and disposed without yielding.
            /// </summary>
            public override int GenerateNext(ref IEnumerable<TranslationFileMetadata> next)
            {
                if (State != 4)
                {
                    if (State != 1)
                    {
                        bool resumed = State == 2 || State == 3;
                        if (!resumed)
                        {
                            // First call: opens the module enumerator and enters the outer loop in
                            // state 1.
                            @enum = ((IEnumerable<IWorkspaceModule>)@this.Modules).GetEnumerator();
                            State = 1;
                        }

                        while (resumed || @enum.MoveNext())
                        {
                            if (!resumed)
                            {
                                IWorkspaceModule workspaceModule = @enum.Current;
                                enum0 = ((IEnumerable<TranslationFileMetadata>)workspaceModule.TranslationFileMetadata).GetEnumerator();
                                State = 2;
                            }

                            // The same rule as in ModuleObjectInfoSequence: a resumed call from
                            // state 2 abandons the module's inner enumerator instead of advancing
                            // it.
                            if ((!resumed || State == 3) && enum0.MoveNext())
                            {
                                State = 3;
                                current = enum0.Current;
                                return 1;
                            }

                            resumed = false;
                            State = 1;
                            LanguagePrimitives.IntrinsicFunctions.Dispose(enum0);
                            enum0 = null;
                        }
                    }

                    State = 4;
                    LanguagePrimitives.IntrinsicFunctions.Dispose(@enum);
                    @enum = null;
                }

                current = null;
                return 0;
            }

            /// <summary>
            /// Releases the inner enumerator first when states 2 or 3 may have one open, then the
            /// module enumerator; the first caught failure does not stop the rest of the cleanup.
            /// </summary>
            public override void Close()
            {
                Exception error = null;
                while (State != 4)
                {
                    try
                    {
                        if (State != 0)
                        {
                            if (State != 1)
                            {
                                State = 1;
                                LanguagePrimitives.IntrinsicFunctions.Dispose(enum0);
                            }

                            State = 4;
                            LanguagePrimitives.IntrinsicFunctions.Dispose(@enum);
                        }

                        State = 4;
                        current = null;
                    }
                    catch (Exception exception)
                    {
                        error = exception is RuntimeWrappedException wrapped ? (Exception)wrapped.WrappedException : exception;
                    }
                }

                if (error != null)
                {
                    throw error;
                }
            }

            /// <summary>
            /// True only in states 1 to 3, where an enumerator may still need disposing.
            /// </summary>
            public override bool CheckClose
            {
                get
                {
                    switch (State)
                    {
                        case 0:
                        case 4:
                            return false;
                        default:
                            return true;
                    }
                }
            }

            [DebuggerNonUserCode]
            public override TranslationFileMetadata LastGenerated
            {
                get { return current; }
            }

            [DebuggerNonUserCode]
            public override IEnumerator<TranslationFileMetadata> GetFreshEnumerator()
            {
                // Restarts from state 0 and re-reads @this.Modules on each enumeration.
                return new TranslationMetadataSequence(@this, null, null, 0, null);
            }
        }

        [CompilerGenerated]
        [Serializable]
        internal sealed partial class SourceTextContinuation : FSharpFunc<string, FSharpAsync<SourceFileInfo>>
        {
            /// <summary>
            /// Continuation of the whole-file read. It wraps the full text as the object's source
            /// with offset 0, tags it as an object symbol named by info.nameReference, and takes
            /// the module id from the workspace file at info's path.
            /// </summary>
            public IWorkspaceSnapshot @this;

            public AlObjectInfo info;

            public override FSharpAsync<SourceFileInfo> Invoke(string compilationUnitSource)
            {
                Source text = Source.NewText(compilationUnitSource);
                // The path must be in WorkspaceFileMap, because .Value is read without a check,
                // and the file must be a compilation unit, or the explicit exception below is
                // raised inside the async.
                WorkspaceFile workspaceFile = FindWorkspaceFile(@this, info.fileStamp.filePath).Value;
                CompilationUnitFile item = workspaceFile is WorkspaceFile.CompilationUnitFile unitFile ? unitFile.item : throw new Exception("Expected compilation unit file");
                SourceFileInfo sourceFileInfo = new SourceFileInfo(info.fileStamp, text, 0, FSharpValueOption<SymbolRef>.NewValueSome(SymbolRef.NewObject(info.nameReference)), item.moduleId);
                // SourceFileReturn completes the async with the built value.
                return AsyncPrimitives.MakeAsync<SourceFileInfo>(new SourceFileReturn(sourceFileInfo));
            }
        }

        [CompilerGenerated]
        [Serializable]
        internal sealed partial class ReadTextBindComputation : FSharpFunc<AsyncActivation<SourceFileInfo>, AsyncReturn>
        {
            /// <summary>
            /// Async body that binds the file-text computation and passes the text to
            /// SourceTextContinuation; the continuation runs only after the text is available.
            /// </summary>
            public IWorkspaceSnapshot @this;

            public AlObjectInfo info;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<string> computation;

            public override AsyncReturn Invoke(AsyncActivation<SourceFileInfo> ctxt)
            {
                // If the read fails, Bind propagates that failure and the continuation never runs.
                return AsyncPrimitives.Bind<SourceFileInfo, string>(ctxt, computation, new SourceTextContinuation(@this, info));
            }
        }

        [CompilerGenerated]
        [Serializable]
        internal sealed partial class ReadFileSourceDelayed : FSharpFunc<Unit, FSharpAsync<SourceFileInfo>>
        {
            /// <summary>
            /// Delay body for the whole-file path of GetSourceFileInfo. It gets the text
            /// computation for info's logical file path from the snapshot's FileProvider and chains
            /// it through ReadTextBindComputation.
            /// </summary>
            public IWorkspaceSnapshot @this;

            public AlObjectInfo info;

            public override FSharpAsync<SourceFileInfo> Invoke(Unit unitVar)
            {
                FSharpAsync<string> computation = Vallavan.FileSystem.Typex_IFileProvider.LoadTextAsync(@this.FileProvider, info.fileStamp.filePath);
                return AsyncPrimitives.MakeAsync<SourceFileInfo>(new ReadTextBindComputation(@this, info, computation));
            }
        }

        /// <summary>
        /// Completes an async activation with the stored SourceFileInfo on the whole-file path.
        /// </summary>
        [CompilerGenerated]
        [Serializable]
        internal sealed class SourceFileReturn : FSharpFunc<AsyncActivation<SourceFileInfo>, AsyncReturn>
        {
            public SourceFileInfo sourceFileInfo;

            [DebuggerNonUserCode]
            internal SourceFileReturn(SourceFileInfo sourceFileInfo)
            {
                this.sourceFileInfo = sourceFileInfo;
            }

            public override AsyncReturn Invoke(AsyncActivation<SourceFileInfo> ctxt)
            {
                return AsyncActivation<SourceFileInfo>.Success(ctxt, sourceFileInfo);
            }
        }

        [CompilerGenerated]
        [Serializable]
        internal sealed partial class SliceSourceTextContinuation : FSharpFunc<string, FSharpAsync<SourceFileInfo>>
        {
            /// <summary>
            /// Continuation of the sliced read. It keeps only the characters from
            /// info.startPosition.StartIndex through info.stopPosition.StopIndex - 1, clamped to
            /// the text's bounds.
            /// </summary>
            public IWorkspaceSnapshot @this;

            public AlObjectInfo info;

            public override FSharpAsync<SourceFileInfo> Invoke(string compilationUnitSource)
            {
                int startIndex = info.startPosition.StartIndex;
                // StopIndex is taken as exclusive, so subtracting 1 gives the last character to
                // keep.
                int stopIndex = info.stopPosition.StopIndex - 1;
                int length = compilationUnitSource.Length;
                // A negative start is clamped to 0.
                int from = startIndex >= 0 ? startIndex : 0;
                int count;
                // Empty text gives an empty slice whatever the positions are.
                if (length == 0)
                {
                    count = 0;
                }
                else
                {
                    // Example: start 10, StopIndex 25 and length 100 give lastIndex 24 and count
                    // 15, keeping characters 10 to 24. With length 20, lastIndex is 19 and count
                    // is 10. A start of 30 with length 20 gives count 0.
                    int lastIndex = stopIndex < length - 1 ? stopIndex : length - 1;
                    count = lastIndex < from ? 0 : lastIndex - from + 1;
                }

                // Substring runs only when count is positive, and then from ≤ lastIndex ≤ length -
                // 1, so out-of-range positions produce empty text instead of throwing.
                Source text = Source.NewText(count <= 0 ? string.Empty : compilationUnitSource.Substring(from, count));
                WorkspaceFile workspaceFile = FindWorkspaceFile(@this, info.fileStamp.filePath).Value;
                CompilationUnitFile item = workspaceFile is WorkspaceFile.CompilationUnitFile unitFile ? unitFile.item : throw new Exception("Expected compilation unit file");
                // The stored offset is the unclamped StartIndex; for a non-negative start,
                // character i of the slice is character StartIndex + i of the file.
                SourceFileInfo sourceFileInfo = new SourceFileInfo(info.fileStamp, text, info.startPosition.StartIndex, FSharpValueOption<SymbolRef>.NewValueSome(SymbolRef.NewObject(info.nameReference)), item.moduleId);
                return AsyncPrimitives.MakeAsync<SourceFileInfo>(new SliceSourceFileReturn(sourceFileInfo));
            }
        }

        [CompilerGenerated]
        [Serializable]
        internal sealed partial class SliceTextBindComputation : FSharpFunc<AsyncActivation<SourceFileInfo>, AsyncReturn>
        {
            /// <summary>
            /// Async body that binds the file-text computation and passes the text to
            /// SliceSourceTextContinuation for slicing.
            /// </summary>
            public IWorkspaceSnapshot @this;

            public AlObjectInfo info;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<string> computation;

            public override AsyncReturn Invoke(AsyncActivation<SourceFileInfo> ctxt)
            {
                return AsyncPrimitives.Bind<SourceFileInfo, string>(ctxt, computation, new SliceSourceTextContinuation(@this, info));
            }
        }

        [CompilerGenerated]
        [Serializable]
        internal sealed partial class SliceReadFileDelayed : FSharpFunc<Unit, FSharpAsync<SourceFileInfo>>
        {
            /// <summary>
            /// Delay body for the sliced path of GetSourceFileInfo. It gets the text computation
            /// for info's file and chains it through SliceTextBindComputation.
            /// </summary>
            public IWorkspaceSnapshot @this;

            public AlObjectInfo info;

            public override FSharpAsync<SourceFileInfo> Invoke(Unit unitVar)
            {
                FSharpAsync<string> computation = Vallavan.FileSystem.Typex_IFileProvider.LoadTextAsync(@this.FileProvider, info.fileStamp.filePath);
                return AsyncPrimitives.MakeAsync<SourceFileInfo>(new SliceTextBindComputation(@this, info, computation));
            }
        }

        /// <summary>
        /// Completes an async activation with the sliced SourceFileInfo.
        /// </summary>
        [CompilerGenerated]
        [Serializable]
        internal sealed class SliceSourceFileReturn : FSharpFunc<AsyncActivation<SourceFileInfo>, AsyncReturn>
        {
            public SourceFileInfo sourceFileInfo;

            [DebuggerNonUserCode]
            internal SliceSourceFileReturn(SourceFileInfo sourceFileInfo)
            {
                this.sourceFileInfo = sourceFileInfo;
            }

            public override AsyncReturn Invoke(AsyncActivation<SourceFileInfo> ctxt)
            {
                return AsyncActivation<SourceFileInfo>.Success(ctxt, sourceFileInfo);
            }
        }

        /// <summary>
        /// Name test used by GetObjectSourceFiles. It keeps items whose object info is named by
        /// objectRef.objectReference; the module id is not compared because the items already come
        /// from objectRef's module.
        /// </summary>
        [CompilerGenerated]
        [Serializable]
        internal sealed class ModuleItemReferenceFilter : FSharpFunc<ModuleItem<AlObjectInfo>, bool>
        {
            public QualifiedObjectReference objectRef;

            [DebuggerNonUserCode]
            internal ModuleItemReferenceFilter(QualifiedObjectReference objectRef)
            {
                this.objectRef = objectRef;
            }

            public override bool Invoke(ModuleItem<AlObjectInfo> mi)
            {
                return Typex_WorkspaceFile.IsObjectNamedBy(mi.itemValue, objectRef.objectReference);
            }
        }

        [CompilerGenerated]
        [Serializable]
        internal sealed partial class SourceFileForModuleItem : FSharpFunc<ModuleItem<AlObjectInfo>, FSharpAsync<SourceFileInfo>>
        {
            /// <summary>
            /// Maps each matching item to its source read; GetSourceFileInfo picks the whole-file
            /// or sliced path separately for each item.
            /// </summary>
            public IWorkspaceSnapshot @this;

            public override FSharpAsync<SourceFileInfo> Invoke(ModuleItem<AlObjectInfo> mi)
            {
                return GetSourceFileInfo(@this, mi.itemValue);
            }
        }

        [CompilerGenerated]
        [Serializable]
        internal sealed partial class FindSingleObjectSource : FSharpFunc<Unit, FSharpAsync<FSharpOption<SourceFileInfo>>>
        {
            /// <summary>
            /// Delay body of TryGetObjectSource: the module scan and the file read both happen when
            /// the async runs.
            /// </summary>
            public IWorkspaceSnapshot @this;

            public QualifiedObjectReference objectRef;

            public override FSharpAsync<FSharpOption<SourceFileInfo>> Invoke(Unit unitVar)
            {
                IEnumerable<ModuleItem<AlObjectInfo>> moduleObjects = ModuleObjectsOf(@this, FSharpValueOption<Guid>.NewValueSome(objectRef.moduleId));
                IEnumerable<ModuleItem<AlObjectInfo>> source = SeqModule.Filter(new SingleObjectReferenceFilter(objectRef), moduleObjects);
                // Seq.tryExactlyOne gives None for zero matches and for two or more, so only a
                // uniquely named object proceeds.
                FSharpOption<ModuleItem<AlObjectInfo>> fSharpOption = SeqModule.TryExactlyOne(source);
                if (fSharpOption == null)
                {
                    // With no unique match, the async completes at once with None (null) and no
                    // file is read.
                    return AsyncPrimitives.MakeAsync<FSharpOption<SourceFileInfo>>(new OptionalSourceReturn(null));
                }

                AlObjectInfo alObjectInfo = fSharpOption.Value.itemValue;
                FSharpAsync<SourceFileInfo> computation = GetSourceFileInfo(@this, alObjectInfo);
                // A unique match reads its source, and SourceOptionBind wraps the result in Some.
                return AsyncPrimitives.MakeAsync<FSharpOption<SourceFileInfo>>(new SourceOptionBind(computation));
            }
        }

        /// <summary>
        /// The same name test as ModuleItemReferenceFilter, used by TryGetObjectSource.
        /// </summary>
        [CompilerGenerated]
        [Serializable]
        internal sealed class SingleObjectReferenceFilter : FSharpFunc<ModuleItem<AlObjectInfo>, bool>
        {
            public QualifiedObjectReference objectRef;

            [DebuggerNonUserCode]
            internal SingleObjectReferenceFilter(QualifiedObjectReference objectRef)
            {
                this.objectRef = objectRef;
            }

            public override bool Invoke(ModuleItem<AlObjectInfo> mi)
            {
                return Typex_WorkspaceFile.IsObjectNamedBy(mi.itemValue, objectRef.objectReference);
            }
        }

        /// <summary>
        /// Completes an option-typed async with the stored value; FindSingleObjectSource constructs
        /// it with null, that is None.
        /// </summary>
        [CompilerGenerated]
        [Serializable]
        internal sealed class OptionalSourceReturn : FSharpFunc<AsyncActivation<FSharpOption<SourceFileInfo>>, AsyncReturn>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpOption<SourceFileInfo> value;

            [DebuggerNonUserCode]
            internal OptionalSourceReturn(FSharpOption<SourceFileInfo> value)
            {
                this.value = value;
            }

            public override AsyncReturn Invoke(AsyncActivation<FSharpOption<SourceFileInfo>> ctxt)
            {
                return AsyncActivation<FSharpOption<SourceFileInfo>>.Success(ctxt, value);
            }
        }

        /// <summary>
        /// One shared instance is used for every call: it wraps a finished source in Some and
        /// completes through SourceOptionReturn.
        /// </summary>
        [CompilerGenerated]
        [Serializable]
        internal sealed class SourceOptionWrapper : FSharpFunc<SourceFileInfo, FSharpAsync<FSharpOption<SourceFileInfo>>>
        {
            internal static readonly SourceOptionWrapper Instance = new SourceOptionWrapper();

            [DebuggerNonUserCode]
            internal SourceOptionWrapper()
            {
            }

            public override FSharpAsync<FSharpOption<SourceFileInfo>> Invoke(SourceFileInfo sourceItem)
            {
                FSharpOption<SourceFileInfo> value = FSharpOption<SourceFileInfo>.Some(sourceItem);
                return AsyncPrimitives.MakeAsync<FSharpOption<SourceFileInfo>>(new SourceOptionReturn(value));
            }
        }

        /// <summary>
        /// Completes with Some(source) built by SourceOptionWrapper.
        /// </summary>
        [CompilerGenerated]
        [Serializable]
        internal sealed class SourceOptionReturn : FSharpFunc<AsyncActivation<FSharpOption<SourceFileInfo>>, AsyncReturn>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpOption<SourceFileInfo> value;

            [DebuggerNonUserCode]
            internal SourceOptionReturn(FSharpOption<SourceFileInfo> value)
            {
                this.value = value;
            }

            public override AsyncReturn Invoke(AsyncActivation<FSharpOption<SourceFileInfo>> ctxt)
            {
                return AsyncActivation<FSharpOption<SourceFileInfo>>.Success(ctxt, value);
            }
        }

        /// <summary>
        /// Binds the source read to SourceOptionWrapper, so a failed read propagates without
        /// producing an option.
        /// </summary>
        [CompilerGenerated]
        [Serializable]
        internal sealed class SourceOptionBind : FSharpFunc<AsyncActivation<FSharpOption<SourceFileInfo>>, AsyncReturn>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<SourceFileInfo> computation;

            [DebuggerNonUserCode]
            internal SourceOptionBind(FSharpAsync<SourceFileInfo> computation)
            {
                this.computation = computation;
            }

            public override AsyncReturn Invoke(AsyncActivation<FSharpOption<SourceFileInfo>> ctxt)
            {
                return AsyncPrimitives.Bind<FSharpOption<SourceFileInfo>, SourceFileInfo>(ctxt, computation, SourceOptionWrapper.Instance);
            }
        }

        [CompilerGenerated]
        [Serializable]
        internal sealed partial class ObjectSourceTextDelayed : FSharpFunc<Unit, FSharpAsync<ModuleItem<string>>>
        {
            /// <summary>
            /// Delay body of GetObjectSourceText; all lookups happen when the async runs.
            /// </summary>
            public IWorkspaceSnapshot @this;

            public QualifiedObjectReference objectRef;

            public override FSharpAsync<ModuleItem<string>> Invoke(Unit unitVar)
            {
                // The indexer is used, not TryGetValue, so objectRef must be a key of
                // ObjectCompilationUnitMap under that map's own key comparison.
                CompilationUnitFile compilationUnitFile = ((IReadOnlyDictionary<QualifiedObjectReference, CompilationUnitFile>)@this.ObjectCompilationUnitMap)[objectRef];
                FSharpResult<CompilationUnitInfo, Exception> compilationUnit = compilationUnitFile.compilationUnit;
                // An Error unit rethrows its stored exception through ExceptionDispatchInfo,
                // keeping the original stack trace. The throw after it is never reached and exists
                // so the branch ends in a throw.
                if (compilationUnit.Tag == 1)
                {
                    Exception errorValue = compilationUnit.ErrorValue;
                    ExceptionDispatchInfo.Capture(errorValue).Throw();
                    throw new Exception("Unreachable code detected.");
                }

                CompilationUnitInfo resultValue = compilationUnit.ResultValue;
                // Seq.find throws KeyNotFoundException when no object of the unit matches. Each
                // candidate's reference is rebuilt with objectRef's module id, so the comparison
                // turns only on the name part.
                AlObjectInfo x = SeqModule.Find(new ObjectReferenceMatcher(@this, objectRef), (IEnumerable<AlObjectInfo>)resultValue.alObjects);
                FSharpAsync<SourceFileInfo> computation = GetSourceFileInfo(@this, x);
                // The chain is source info, then its text, then a ModuleItem pairing that text
                // with the owning module id.
                return AsyncPrimitives.MakeAsync<ModuleItem<string>>(new SourceTextReadBind(computation));
            }
        }

        [CompilerGenerated]
        [Serializable]
        internal sealed partial class ObjectReferenceMatcher : FSharpFunc<AlObjectInfo, bool>
        {
            /// <summary>
            /// Predicate for ObjectSourceTextDelayed; it uses the snapshot's own
            /// ObjectReferenceEqualityComparer, not reference equality.
            /// </summary>
            public IWorkspaceSnapshot @this;

            public QualifiedObjectReference objectRef;

            public override bool Invoke(AlObjectInfo x)
            {
                return @this.ObjectReferenceEqualityComparer.Equals(objectRef, new QualifiedObjectReference(objectRef.moduleId, x.nameReference));
            }
        }

        [CompilerGenerated]
        [Serializable]
        internal sealed class ReadSourceTextMapper : FSharpFunc<SourceFileInfo, FSharpAsync<ModuleItem<string>>>
        {
            /// <summary>
            /// Shared continuation that reads the text back out of the source info's textSource,
            /// which GetSourceFileInfo filled with the whole file or the slice.
            /// </summary>
            internal static readonly ReadSourceTextMapper Instance = new ReadSourceTextMapper();

            [DebuggerNonUserCode]
            internal ReadSourceTextMapper()
            {
            }

            public override FSharpAsync<ModuleItem<string>> Invoke(SourceFileInfo srcmi)
            {
                FSharpAsync<string> computation = srcmi.textSource.ReadTextAsync();
                return AsyncPrimitives.MakeAsync<ModuleItem<string>>(new ReadSourceTextBind(srcmi, computation));
            }
        }

        [CompilerGenerated]
        [Serializable]
        internal sealed class ModuleItemTextWrapper : FSharpFunc<string, FSharpAsync<ModuleItem<string>>>
        {
            /// <summary>
            /// Pairs the read text with owningModuleId from the source info, which came from the
            /// compilation-unit file at the object's path.
            /// </summary>
            public SourceFileInfo SourceFile;

            [DebuggerNonUserCode]
            internal ModuleItemTextWrapper(SourceFileInfo sourceFile)
            {
                this.SourceFile = sourceFile;
            }

            public override FSharpAsync<ModuleItem<string>> Invoke(string src)
            {
                ModuleItem<string> value = new ModuleItem<string>(SourceFile.owningModuleId, src);
                return AsyncPrimitives.MakeAsync<ModuleItem<string>>(new ModuleItemReturn(value));
            }
        }

        [CompilerGenerated]
        [Serializable]
        internal sealed class ModuleItemReturn : FSharpFunc<AsyncActivation<ModuleItem<string>>, AsyncReturn>
        {
            /// <summary>
            /// Completes the GetObjectSourceText async with the finished ModuleItem.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public ModuleItem<string> value;

            [DebuggerNonUserCode]
            internal ModuleItemReturn(ModuleItem<string> value)
            {
                this.value = value;
            }

            public override AsyncReturn Invoke(AsyncActivation<ModuleItem<string>> ctxt)
            {
                return AsyncActivation<ModuleItem<string>>.Success(ctxt, value);
            }
        }

        [CompilerGenerated]
        [Serializable]
        internal sealed class ReadSourceTextBind : FSharpFunc<AsyncActivation<ModuleItem<string>>, AsyncReturn>
        {
            /// <summary>
            /// Binds the text read of SourceFile to ModuleItemTextWrapper, keeping SourceFile for
            /// its module id.
            /// </summary>
            public SourceFileInfo SourceFile;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<string> computation;

            [DebuggerNonUserCode]
            internal ReadSourceTextBind(SourceFileInfo sourceFile, FSharpAsync<string> computation)
            {
                this.SourceFile = sourceFile;
                this.computation = computation;
            }

            public override AsyncReturn Invoke(AsyncActivation<ModuleItem<string>> ctxt)
            {
                return AsyncPrimitives.Bind<ModuleItem<string>, string>(ctxt, computation, new ModuleItemTextWrapper(SourceFile));
            }
        }

        [CompilerGenerated]
        [Serializable]
        internal sealed class SourceTextReadBind : FSharpFunc<AsyncActivation<ModuleItem<string>>, AsyncReturn>
        {
            /// <summary>
            /// First step of GetObjectSourceText's chain: waits for the SourceFileInfo, then hands
            /// it to ReadSourceTextMapper.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<SourceFileInfo> computation;

            [DebuggerNonUserCode]
            internal SourceTextReadBind(FSharpAsync<SourceFileInfo> computation)
            {
                this.computation = computation;
            }

            public override AsyncReturn Invoke(AsyncActivation<ModuleItem<string>> ctxt)
            {
                return AsyncPrimitives.Bind<ModuleItem<string>, SourceFileInfo>(ctxt, computation, ReadSourceTextMapper.Instance);
            }
        }

        [CompilerGenerated]
        [Serializable]
        internal sealed class ObjectLookupResultMapper : FSharpFunc<ObjectLookupResult, ModuleItem<Vallavan.Syntax.AlObject>>
        {
            /// <summary>
            /// Converts lookup results into module items. Results without a body (Tag other than 1)
            /// throw; without Load, every result comes body-less from ObjectLookupResultFactory and
            /// passes through unchanged, so any match throws. Under Load, a parse error or a unit
            /// without a body throws as well.
            /// </summary>
            public QualifiedObjectReference objectRef;

            [DebuggerNonUserCode]
            internal ObjectLookupResultMapper(QualifiedObjectReference objectRef)
            {
                this.objectRef = objectRef;
            }

            public override ModuleItem<Vallavan.Syntax.AlObject> Invoke(ObjectLookupResult mi)
            {
                FSharpValueOption<Vallavan.Syntax.AlObject> body = mi.bodyValue;
                if (body.Tag != 1)
                {
                    // The exception carries objectRef's module id and object reference as a
                    // qualifiable reference, with the quoted form in its message.
                    throw new ObjectNotFoundException("Object not found: " + objectRef.FormatQuoted, new QualifiableObjectReference(FSharpValueOption<Guid>.NewValueSome(objectRef.moduleId), objectRef.objectReference), null);
                }

                return new ModuleItem<Vallavan.Syntax.AlObject>(mi.moduleIdentity, body.Item);
            }
        }

        [CompilerGenerated]
        [Serializable]
        internal sealed partial class ObjectLookupSequenceDelay : FSharpFunc<Unit, IAsyncEnumerable<ObjectLookupResult>>
        {
            /// <summary>
            /// Delay body of LookupObjectResults; it captures the workspace, the reference and the
            /// action for use at enumeration.
            /// </summary>
            public IWorkspace @this;

            public QualifiedObjectReference objectRef;

            public ObjectLookupAction lookupAction;

            public override IAsyncEnumerable<ObjectLookupResult> Invoke(Unit unitVar)
            {
                // Seq.filter and Seq.map are lazy: the module objects are walked while the async
                // sequence is consumed, and each match becomes a result with no body and no source
                // yet.
                IEnumerable<ObjectLookupResult> items = SeqModule.Map(ObjectLookupResultFactory.Instance, SeqModule.Filter(new ObjectReferenceFilter(objectRef), ModuleObjectsOf(@this, FSharpValueOption<Guid>.NewValueSome(objectRef.moduleId))));
                // Only Load parses. item1 supplies the compilation-unit info whose compiler
                // directives are reused for every match, and item2 supplies the preprocessor
                // symbols.
                if (lookupAction is ObjectLookupAction.Load load)
                {
                    FSharpSet<Vallavan.Syntax.PreprocessorSymbol> item = load.item2;
                    CompilationUnitInfo unitInfo = load.item1;
                    return FSharp.Control.AsyncSeqExtensions.asyncSeq.For<ObjectLookupResult, ObjectLookupResult>(items, new LoadedObjectLookupContinuation(@this, item, unitInfo));
                }

                // Any other action emits each body-less result as a one-element sequence.
                return FSharp.Control.AsyncSeqExtensions.asyncSeq.For<ObjectLookupResult, ObjectLookupResult>(items, SingletonLookupResult.Instance);
            }
        }

        [CompilerGenerated]
        [Serializable]
        internal sealed class ObjectReferenceFilter : FSharpFunc<ModuleItem<AlObjectInfo>, bool>
        {
            /// <summary>
            /// The name test for LookupObjectResults, comparing each object info with
            /// objectRef.objectReference.
            /// </summary>
            public QualifiedObjectReference objectRef;

            [DebuggerNonUserCode]
            internal ObjectReferenceFilter(QualifiedObjectReference objectRef)
            {
                this.objectRef = objectRef;
            }

            public override bool Invoke(ModuleItem<AlObjectInfo> mi)
            {
                return Typex_WorkspaceFile.IsObjectNamedBy(mi.itemValue, objectRef.objectReference);
            }
        }

        [CompilerGenerated]
        [Serializable]
        internal sealed class ObjectLookupResultFactory : FSharpFunc<ModuleItem<AlObjectInfo>, ObjectLookupResult>
        {
            /// <summary>
            /// One shared, stateless instance that seeds a result with the item's module id and
            /// object info, leaving the body and source as ValueNone.
            /// </summary>
            internal static readonly ObjectLookupResultFactory Instance = new ObjectLookupResultFactory();

            [DebuggerNonUserCode]
            internal ObjectLookupResultFactory()
            {
            }

            public override ObjectLookupResult Invoke(ModuleItem<AlObjectInfo> mi)
            {
                return new ObjectLookupResult(mi.itemModuleId, mi.itemValue, FSharpValueOption<Vallavan.Syntax.AlObject>.ValueNone, FSharpValueOption<SourceFileInfo>.ValueNone);
            }
        }

        [CompilerGenerated]
        [Serializable]
        internal sealed class SingletonLookupResult : FSharpFunc<ObjectLookupResult, IAsyncEnumerable<ObjectLookupResult>>
        {
            /// <summary>
            /// Shared instance that wraps one result in a single-element async sequence.
            /// </summary>
            internal static readonly SingletonLookupResult Instance = new SingletonLookupResult();

            [DebuggerNonUserCode]
            internal SingletonLookupResult()
            {
            }

            public override IAsyncEnumerable<ObjectLookupResult> Invoke(ObjectLookupResult result)
            {
                return FSharp.Control.AsyncSeq.singleton<ObjectLookupResult>(result);
            }
        }

        [CompilerGenerated]
        [Serializable]
        internal sealed partial class LoadedObjectLookupContinuation : FSharpFunc<ObjectLookupResult, IAsyncEnumerable<ObjectLookupResult>>
        {
            /// <summary>
            /// Handles one match under Load: optionally logs at Verbose which object is being
            /// fetched, then hands over to LoadedObjectLookupDelay.
            /// </summary>
            public IWorkspace @this;

            public FSharpSet<Vallavan.Syntax.PreprocessorSymbol> preprocessorSymbols;

            public CompilationUnitInfo UnitInfo;

            public override IAsyncEnumerable<ObjectLookupResult> Invoke(ObjectLookupResult result)
            {
                FSharp.Control.AsyncSeq.AsyncSeqBuilder builder = FSharp.Control.AsyncSeqExtensions.asyncSeq;
                IAsyncEnumerable<ObjectLookupResult> logged;
                // The log call runs when this continuation is invoked. The logged sequence is
                // empty in both branches, so it only orders the side effect before the delayed
                // part and adds no items.
                if (@this.Logger.IsEnabled(LogEventLevel.Verbose))
                {
                    Vallavan.Syntax.ObjectReference nameReference = result.objectInfoData.nameReference;
                    @this.Logger.Verbose<string>("GetObjectInfoAsync retrieving AL object from file system: {ALObject}", Vallavan.Syntax.Typex_ObjectReference.ObjectTypeName(nameReference) + " " + Vallavan.Syntax.Typex_Reference.NameOrIdText(nameReference.Reference));
                    logged = (IAsyncEnumerable<ObjectLookupResult>)FSharp.Control.AsyncSeq.empty<ObjectLookupResult>();
                }
                else
                {
                    logged = (IAsyncEnumerable<ObjectLookupResult>)FSharp.Control.AsyncSeq.empty<ObjectLookupResult>();
                }

                // Combine yields the empty prefix, then the delayed read-and-parse sequence for
                // this one match.
                return builder.Combine<ObjectLookupResult>(logged, FSharp.Control.AsyncSeq.delay<ObjectLookupResult>(new LoadedObjectLookupDelay(@this, preprocessorSymbols, UnitInfo, result)));
            }
        }

        [CompilerGenerated]
        [Serializable]
        internal sealed partial class LoadedObjectLookupDelay : FSharpFunc<Unit, IAsyncEnumerable<ObjectLookupResult>>
        {
            /// <summary>
            /// Reads the object's source, whole or sliced, and binds it into
            /// ParsedUnitLookupContinuation. GetSourceFileInfo is called inside the delay, so an
            /// unsupported unit type throws during enumeration.
            /// </summary>
            public IWorkspace @this;

            public FSharpSet<Vallavan.Syntax.PreprocessorSymbol> preprocessorSymbols;

            public CompilationUnitInfo UnitInfo;

            public ObjectLookupResult result;

            public override IAsyncEnumerable<ObjectLookupResult> Invoke(Unit unitVar)
            {
                return FSharp.Control.AsyncSeqExtensions.asyncSeq.Bind<SourceFileInfo, ObjectLookupResult>(GetSourceFileInfo(@this, result.objectInfoData), new ParsedUnitLookupContinuation(@this, preprocessorSymbols, UnitInfo, result));
            }
        }

        [CompilerGenerated]
        [Serializable]
        internal sealed partial class ParsedUnitLookupContinuation : FSharpFunc<SourceFileInfo, IAsyncEnumerable<ObjectLookupResult>>
        {
            /// <summary>
            /// Parses the read source with the preprocessor symbols and the Load unit's compiler
            /// directives, and yields exactly one result for the match on every path.
            /// </summary>
            public IWorkspace @this;

            public FSharpSet<Vallavan.Syntax.PreprocessorSymbol> preprocessorSymbols;

            public CompilationUnitInfo UnitInfo;

            public ObjectLookupResult result;

            public override IAsyncEnumerable<ObjectLookupResult> Invoke(SourceFileInfo source)
            {
                // The parser runs synchronously on a tuple of source, symbols and directives and
                // returns the parsed unit file together with its bodies.
                ParsedCompilationUnitFile parsedCompilationUnitFile = @this.Parser.Parser.Invoke(new Tuple<SourceFileInfo, FSharpSet<Vallavan.Syntax.PreprocessorSymbol>, FSharpList<Vallavan.Syntax.CompilerDirective>>(source, preprocessorSymbols, UnitInfo.compilerDirectives));
                CompilationUnitFile unitFile = parsedCompilationUnitFile.cwi;
                FSharpResult<CompilationUnitInfo, Exception> compilationUnit = unitFile.compilationUnit;
                // Tag 0 is Ok. For any Error, the failure is logged and the match is still yielded
                // with its source attached but without a body.
                if (compilationUnit.Tag != 0)
                {
                    Exception errorValue = compilationUnit.ErrorValue;
                    FSharpOption<Vallavan.FileSystem.FilePath> physicalPath = unitFile.fileStamp.physicalFilePath;
                    string physicalName = physicalPath == null ? null : physicalPath.Value.Name;
                    // The log gets the object name, the logical file name and the physical file
                    // name, which is null when the stamp has no physical path.
                    Vallavan.Basis.Typex_ILogger.LogErrorSafely(@this.Logger, errorValue, "Parse error while attempting to parse object {ALObject} in compilation unit {CompilationUnitPath} at physical path {PhysicalCompilationUnitPath}", new object[] { result.objectInfoData.nameReference, unitFile.fileStamp.filePath.Name, physicalName });
                    FSharp.Control.AsyncSeq.AsyncSeqBuilder builder = FSharp.Control.AsyncSeqExtensions.asyncSeq;
                    IAsyncEnumerable<ObjectLookupResult> logged;
                    if (@this.Logger.IsEnabled(LogEventLevel.Verbose))
                    {
                        // At Verbose, the Load unit's compiler directives and skipped code are
                        // logged as well.
                        @this.Logger.Verbose("Compilation unit metadata\n\n{CompilerDirectives}\n\n{SkippedCode}", UnitInfo.compilerDirectives, UnitInfo.skippedCode);
                        logged = (IAsyncEnumerable<ObjectLookupResult>)FSharp.Control.AsyncSeq.empty<ObjectLookupResult>();
                    }
                    else
                    {
                        logged = (IAsyncEnumerable<ObjectLookupResult>)FSharp.Control.AsyncSeq.empty<ObjectLookupResult>();
                    }

                    return builder.Combine<ObjectLookupResult>(logged, FSharp.Control.AsyncSeq.delay<ObjectLookupResult>(new ObjectFoundResultDelay(result, source)));
                }

                // Only the first parsed body is used; any later bodies in the list are ignored.
                FSharpOption<Vallavan.Syntax.AlObject> fSharpOption = ListModule.TryHead<Vallavan.Syntax.AlObject>(parsedCompilationUnitFile.bodies);
                // A parse that succeeds but yields no body is logged at Error level and, like a
                // parse error, yields the result with its source but no body.
                if (fSharpOption == null)
                {
                    Serilog.ILogger logger = @this.Logger;
                    string messageTemplate = "Could not find object {ALObject} in compilation unit {CompilationUnitPath} at physical path {PhysicalCompilationUnitPath}";
                    Vallavan.Syntax.ObjectReference value = result.objectInfoData.nameReference;
                    string name = unitFile.fileStamp.filePath.Name;
                    FSharpOption<Vallavan.FileSystem.FilePath> physicalPath = unitFile.fileStamp.physicalFilePath;
                    string physicalName = physicalPath == null ? null : physicalPath.Value.Name;
                    logger.Error(messageTemplate, value, name, physicalName);
                    FSharp.Control.AsyncSeq.AsyncSeqBuilder builder = FSharp.Control.AsyncSeqExtensions.asyncSeq;
                    IAsyncEnumerable<ObjectLookupResult> logged;
                    if (@this.Logger.IsEnabled(LogEventLevel.Verbose))
                    {
                        @this.Logger.Verbose("Compilation unit metadata\n\n{CompilerDirectives}\n\n{SkippedCode}", UnitInfo.compilerDirectives, UnitInfo.skippedCode);
                        logged = (IAsyncEnumerable<ObjectLookupResult>)FSharp.Control.AsyncSeq.empty<ObjectLookupResult>();
                    }
                    else
                    {
                        logged = (IAsyncEnumerable<ObjectLookupResult>)FSharp.Control.AsyncSeq.empty<ObjectLookupResult>();
                    }

                    return builder.Combine<ObjectLookupResult>(logged, FSharp.Control.AsyncSeq.delay<ObjectLookupResult>(new ObjectMissingResultDelay(result, source)));
                }

                Vallavan.Syntax.AlObject item = fSharpOption.Value;
                // Success: the result gains both the parsed body and the source.
                return FSharp.Control.AsyncSeq.singleton<ObjectLookupResult>(new ObjectLookupResult(result.moduleIdentity, result.objectInfoData, FSharpValueOption<Vallavan.Syntax.AlObject>.NewValueSome(item), FSharpValueOption<SourceFileInfo>.NewValueSome(source)));
            }
        }

        [CompilerGenerated]
        [Serializable]
        internal sealed class ObjectFoundResultDelay : FSharpFunc<Unit, IAsyncEnumerable<ObjectLookupResult>>
        {
            /// <summary>
            /// Used on the parse-error path: re-emits the result with its existing bodyValue, which
            /// is ValueNone from ObjectLookupResultFactory, plus the read source.
            /// </summary>
            public ObjectLookupResult result;

            public SourceFileInfo source;

            [DebuggerNonUserCode]
            internal ObjectFoundResultDelay(ObjectLookupResult result, SourceFileInfo source)
            {
                this.result = result;
                this.source = source;
            }

            public override IAsyncEnumerable<ObjectLookupResult> Invoke(Unit unitVar)
            {
                return FSharp.Control.AsyncSeq.singleton<ObjectLookupResult>(new ObjectLookupResult(result.moduleIdentity, result.objectInfoData, result.bodyValue, FSharpValueOption<SourceFileInfo>.NewValueSome(source)));
            }
        }

        [CompilerGenerated]
        [Serializable]
        internal sealed class ObjectMissingResultDelay : FSharpFunc<Unit, IAsyncEnumerable<ObjectLookupResult>>
        {
            /// <summary>
            /// Used when parsing found no body; it builds the same result shape as
            /// ObjectFoundResultDelay.
            /// </summary>
            public ObjectLookupResult result;

            public SourceFileInfo source;

            [DebuggerNonUserCode]
            internal ObjectMissingResultDelay(ObjectLookupResult result, SourceFileInfo source)
            {
                this.result = result;
                this.source = source;
            }

            public override IAsyncEnumerable<ObjectLookupResult> Invoke(Unit unitVar)
            {
                return FSharp.Control.AsyncSeq.singleton<ObjectLookupResult>(new ObjectLookupResult(result.moduleIdentity, result.objectInfoData, result.bodyValue, FSharpValueOption<SourceFileInfo>.NewValueSome(source)));
            }
        }

        [CompilerGenerated]
        [Serializable]
        internal sealed class ModuleFileFilter : FSharpFunc<WorkspaceFile, bool>
        {
            /// <summary>
            /// Shared predicate for FindModuleFilePath: true when GetFileType returns the _Module
            /// case.
            /// </summary>
            internal static readonly ModuleFileFilter Instance = new ModuleFileFilter();

            [DebuggerNonUserCode]
            internal ModuleFileFilter()
            {
            }

            public override bool Invoke(WorkspaceFile x)
            {
                return Typex_WorkspaceFile.GetFileType(x) is WorkspaceFileType._Module;
            }
        }

        [CompilerGenerated]
        [Serializable]
        internal sealed partial class ModuleFileTextComputation : FSharpFunc<Unit, FSharpAsync<FSharpOption<string>>>
        {
            /// <summary>
            /// Delay body of ReadModuleSource; the module file is located only when the async runs.
            /// </summary>
            public IWorkspaceModule @this;

            public override FSharpAsync<FSharpOption<string>> Invoke(Unit unitVar)
            {
                FSharpOption<Vallavan.FileSystem.FilePath> fSharpOption = FindModuleFilePath(@this);
                if (fSharpOption == null)
                {
                    // No module file: the async completes at once with None (null) and nothing is
                    // read.
                    return AsyncPrimitives.MakeAsync<FSharpOption<string>>(new NoneTextReturn(null));
                }

                Vallavan.FileSystem.FilePath value = fSharpOption.Value;
                // The text is loaded through the module's own FileProvider, not a snapshot's.
                FSharpAsync<string> computation = Vallavan.FileSystem.Typex_IFileProvider.LoadTextAsync(@this.FileProvider, value);
                return AsyncPrimitives.MakeAsync<FSharpOption<string>>(new TextOptionBind(computation));
            }
        }

        [CompilerGenerated]
        [Serializable]
        internal sealed class NoneTextReturn : FSharpFunc<AsyncActivation<FSharpOption<string>>, AsyncReturn>
        {
            /// <summary>
            /// Completes an optional-text async with the stored value, here always None.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpOption<string> value;

            [DebuggerNonUserCode]
            internal NoneTextReturn(FSharpOption<string> value)
            {
                this.value = value;
            }

            public override AsyncReturn Invoke(AsyncActivation<FSharpOption<string>> ctxt)
            {
                return AsyncActivation<FSharpOption<string>>.Success(ctxt, value);
            }
        }

        [CompilerGenerated]
        [Serializable]
        internal sealed class SomeTextMapper : FSharpFunc<string, FSharpAsync<FSharpOption<string>>>
        {
            /// <summary>
            /// Shared continuation that wraps the loaded text in Some.
            /// </summary>
            internal static readonly SomeTextMapper Instance = new SomeTextMapper();

            [DebuggerNonUserCode]
            internal SomeTextMapper()
            {
            }

            public override FSharpAsync<FSharpOption<string>> Invoke(string result)
            {
                FSharpOption<string> value = FSharpOption<string>.Some(result);
                return AsyncPrimitives.MakeAsync<FSharpOption<string>>(new SomeTextReturn(value));
            }
        }

        [CompilerGenerated]
        [Serializable]
        internal sealed class SomeTextReturn : FSharpFunc<AsyncActivation<FSharpOption<string>>, AsyncReturn>
        {
            /// <summary>
            /// Completes with the Some(text) built by SomeTextMapper.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpOption<string> value;

            [DebuggerNonUserCode]
            internal SomeTextReturn(FSharpOption<string> value)
            {
                this.value = value;
            }

            public override AsyncReturn Invoke(AsyncActivation<FSharpOption<string>> ctxt)
            {
                return AsyncActivation<FSharpOption<string>>.Success(ctxt, value);
            }
        }

        [CompilerGenerated]
        [Serializable]
        internal sealed class TextOptionBind : FSharpFunc<AsyncActivation<FSharpOption<string>>, AsyncReturn>
        {
            /// <summary>
            /// Binds the text load to SomeTextMapper, so a failed load propagates as the async's
            /// failure instead of None.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<string> computation;

            [DebuggerNonUserCode]
            internal TextOptionBind(FSharpAsync<string> computation)
            {
                this.computation = computation;
            }

            public override AsyncReturn Invoke(AsyncActivation<FSharpOption<string>> ctxt)
            {
                return AsyncPrimitives.Bind<FSharpOption<string>, string>(ctxt, computation, SomeTextMapper.Instance);
            }
        }
    }
}
