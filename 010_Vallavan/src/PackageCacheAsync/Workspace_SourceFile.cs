/*
 * Turns package and package-cache processing statuses into short readable text and optional
 * progress values, and writes a workspace discovery report to a Serilog logger. The status helpers
 * switch on each status's union Tag and cast to the matching case to read its fields. The report
 * is built from nested FSharpFunc closures. LogDiscovery hands the outermost one to LogWith at
 * Verbose level, and each closure writes its lines and passes the next closure to Indented, so
 * each level of the report sits one indent deeper. Modules are split into unresolved and resolved
 * lists by two filter closures before either list is written.
 */
using System;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Basis;

namespace PackageCacheAsync {
    /// <summary>
    /// Holds a trace object and a counter in static fields, so one copy of each is shared by all
    /// code in the process.
    /// </summary>
    internal static class TraceHolder {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly ATrace Tracer;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static int TraceCounter;
        
        static TraceHolder() {
            // atrace runs once, when the type is first used, so Tracer is set before any code can
            // read it.
            Tracer   = Tracers.atrace("ArtificialModuleAugmentation");
        }
    }
}

namespace Vallavan.Workspace {
    /// <summary>Type extension members for PackageProcessingStatus</summary>
    public static class Typex_PackageProcessingStatuses {
        /// <summary>
        /// Maps each PackageProcessingStatus to a phrase by its Tag. Tags 0 to 4 are plain phases
        /// with fixed text. Any other tag is cast to ParsingPackageManifestResult, so a status of
        /// some other case reaching the default branch would fail that cast.
        /// </summary>
        public static string DescribeProcessingStatus(PackageProcessingStatus status) {
            switch (status.Tag) {
                case 0:
                    return "Starting";
                case 1:
                    return "Seeking zip header";
                case 2:
                    return "Searching for manifest";
                case 3:
                    return "Extracting manifest";
                case 4:
                    return "Parsing manifest";
                default: {
                    PackageProcessingStatus.ParsingPackageManifestResult parsed = (PackageProcessingStatus.ParsingPackageManifestResult)status;
                    FSharpResult<Module, Exception> result = parsed.item;
                    // In FSharpResult, Tag 1 is Error, and any other tag is taken as Ok. On Ok the
                    // module's name from DescribeName is appended. On Error only the exception's
                    // Message is shown, not its type or stack.
                    if (result.Tag != 1) {
                        return ("Package manifest parsed: " + Typex_Module.DescribeName(result.ResultValue));
                    } else {
                        return ("Package manifest parse error: " + result.ErrorValue.Message);
                    }
                }
            }
        }
        
        /// <summary>
        /// Returns ValueNone for every status, so no processing phase reports progress;
        /// GetCacheProgress passes this result straight through for its tag-0 case.
        /// </summary>
        public static FSharpValueOption<ProgressIndex> GetProcessingProgress(PackageProcessingStatus status) {
            return FSharpValueOption<ProgressIndex>.ValueNone;
        }
        
        /// <summary>
        /// Builds a status line for the cache pipeline from the status Tag. Tag 0 defers to the
        /// inner processing status, tags 1 to 4 build their own text, and any tag above 4 reads as
        /// "Mounted package".
        /// </summary>
        public static string DescribeCacheStatus(PackageCacheProcessingStatus status) {
            switch (status.Tag) {
                case 0: {
                    PackageCacheProcessingStatus.PackageProcessing processing = (PackageCacheProcessingStatus.PackageProcessing)status;
                    // The inner processing status supplies its own Descriptor text unchanged.
                    return processing.item.Descriptor;
                }
                case 1: {
                    PackageCacheProcessingStatus.PackageTransactionCommit commit = (PackageCacheProcessingStatus.PackageTransactionCommit)status;
                    // Only a Tag 0 commit result counts as success. Every other tag gives the
                    // failure text, with no detail taken from the result.
                    if (commit.item.Tag == 0) {
                        return "Package cache committed";
                    } else {
                        return "Package cache commit failure";
                    }
                }
                case 2: {
                    PackageCacheProcessingStatus.ExtractingPackageFiles extracting = (PackageCacheProcessingStatus.ExtractingPackageFiles)status;
                    // The count is formatted with the invariant culture, so for example 12 always
                    // gives "Extracting 12 package files" whatever the thread culture is.
                    return ("Extracting " + extracting.item.ToString("", System.Globalization.CultureInfo.InvariantCulture) + " package files");
                }
                case 3: {
                    PackageCacheProcessingStatus.ExtractingPackageFile extractingFile = (PackageCacheProcessingStatus.ExtractingPackageFile)status;
                    string fileName;
                    // Only the Name of the path in item1 is shown; the progress in item2 is read
                    // by GetCacheProgress instead.
                    fileName = extractingFile.item1.Name;
                    return ("Extracting package file " + fileName);
                }
                case 4: {
                    PackageCacheProcessingStatus.PartitioningSymbolFile partitioning = (PackageCacheProcessingStatus.PartitioningSymbolFile)status;
                    ProgressIndex progress;
                    progress = partitioning.item2;
                    string symbolFileName;
                    symbolFileName = partitioning._objectPath.Name;
                    // The name comes from _objectPath. With no known Total only the index is
                    // shown: file a.sym at index 3 gives "Partitioning symbol file a.sym (#3)".
                    // When Total is set, PercentageString replaces the index.
                    if (progress.Total.IsNone) {
                        return (((("Partitioning symbol file " + symbolFileName) + " (#") + progress.Index.ToString()) + ")");
                    } else {
                        return (((("Partitioning symbol file " + symbolFileName) + " (") + progress.PercentageString) + ")");
                    }
                }
                default:
                    return "Mounted package";
            }
        }
        
        /// <summary>
        /// Gives the ProgressIndex carried by a cache status, for use next to DescribeCacheStatus.
        /// Only tags 3 and 4 carry one directly. Tag 0 asks GetProcessingProgress, and the commit,
        /// file-count and mounted states give ValueNone.
        /// </summary>
        public static FSharpValueOption<ProgressIndex> GetCacheProgress(PackageCacheProcessingStatus status) {
            switch (status.Tag) {
                case 0: {
                    PackageCacheProcessingStatus.PackageProcessing processing = (PackageCacheProcessingStatus.PackageProcessing)status;
                    return GetProcessingProgress(processing.item);
                }
                case 3: {
                    PackageCacheProcessingStatus.ExtractingPackageFile extractingFile = (PackageCacheProcessingStatus.ExtractingPackageFile)status;
                    // Tag 3 carries its progress in item2, next to the file in item1.
                    return FSharpValueOption<ProgressIndex>.NewValueSome(extractingFile.item2);
                }
                case 4: {
                    PackageCacheProcessingStatus.PartitioningSymbolFile partitioning = (PackageCacheProcessingStatus.PartitioningSymbolFile)status;
                    // This is the same ProgressIndex whose Total decides between "#index" and a
                    // percentage in DescribeCacheStatus.
                    return FSharpValueOption<ProgressIndex>.NewValueSome(partitioning.item2);
                }
                default:
                    return FSharpValueOption<ProgressIndex>.ValueNone;
            }
        }
    }
    
    /// <summary>Type extension members for IWorkspaceDiscovery</summary>
    public static partial class Typex_IWorkspaceDiscovery {
        /// <summary>
        /// Writes the discovery report at Verbose level. All writing happens inside a
        /// DiscoveryLogAction, which LogWith invokes with an ILogCommitter.
        /// </summary>
        public static void LogDiscovery(IWorkspaceDiscovery @this, Serilog.ILogger logger) {
            Typex_Serilog.LogWith(logger, Serilog.Events.LogEventLevel.Verbose, ((FSharpFunc<ILogCommitter, Unit>)(new Typex_IWorkspaceDiscovery.DiscoveryLogAction(@this))));
        }
        
        [Serializable]
        internal sealed partial class DiscoveryLogAction : FSharpFunc<ILogCommitter, Unit> {
            /// <summary>
            /// The discovery being reported. It is handed on to each nested closure created below.
            /// </summary>
            public IWorkspaceDiscovery @this;
            
            /// <summary>
            /// Writes the discovery's Descriptor as the top line, then everything else one level
            /// below it through DiscoveriesLogAction. That closure gets the same writer, so every
            /// nested line goes through it.
            /// </summary>
            public override Unit Invoke(ILogCommitter writer) {
                Typex_ILogWriter.WriteLine((ILogWriter)writer, new LogInstr[] { LogVar.Of("agent:l", ((object)@this.Descriptor)) });
                Typex_ILogWriter.Indented((ILogWriter)writer, (FSharpFunc<Unit, Unit>)(new Typex_IWorkspaceDiscovery.DiscoveriesLogAction(this.@this, writer)));
                // F# represents unit as null, so returning null is the normal Unit result for all
                // these closures.
                return null;
            }
        }
        
        [Serializable]
        internal sealed partial class DiscoveriesLogAction : FSharpFunc<Unit, Unit> {
            public IWorkspaceDiscovery @this;
            public ILogCommitter writer;
            
            /// <summary>
            /// Writes the Discoveries heading with the discovery list indented under it, then the
            /// two module groups. Each group and its heading are written only when its list is
            /// non-empty.
            /// </summary>
            public override Unit Invoke(Unit unitVar0) {
                Typex_ILogWriter.WriteLine((ILogWriter)writer, "Discoveries");
                Typex_ILogWriter.Indented((ILogWriter)writer, ((FSharpFunc<Unit, Unit>)(new Typex_IWorkspaceDiscovery.DiscoveryListLogAction(@this, writer))));
                FSharpList<System.Collections.Generic.KeyValuePair<ModuleRef, RequiredModuleStatus>> unresolved;
                // Modules is enumerated once per filter and copied into an F# list. Each group is
                // therefore a fixed list by the time its closure walks it.
                unresolved = Microsoft.FSharp.Collections.SeqModule.ToList<System.Collections.Generic.KeyValuePair<ModuleRef, RequiredModuleStatus>>(Microsoft.FSharp.Collections.SeqModule.Filter<System.Collections.Generic.KeyValuePair<ModuleRef, RequiredModuleStatus>>(((FSharpFunc<System.Collections.Generic.KeyValuePair<ModuleRef, RequiredModuleStatus>, bool>)(Typex_IWorkspaceDiscovery.UnresolvedFilter.Instance)), ((System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<ModuleRef, RequiredModuleStatus>>)this.@this.Modules)));
                FSharpList<System.Collections.Generic.KeyValuePair<ModuleRef, RequiredModuleStatus>> resolved;
                resolved = Microsoft.FSharp.Collections.SeqModule.ToList<System.Collections.Generic.KeyValuePair<ModuleRef, RequiredModuleStatus>>(Microsoft.FSharp.Collections.SeqModule.Filter<System.Collections.Generic.KeyValuePair<ModuleRef, RequiredModuleStatus>>(((FSharpFunc<System.Collections.Generic.KeyValuePair<ModuleRef, RequiredModuleStatus>, bool>)(Typex_IWorkspaceDiscovery.ResolvedFilter.Instance)), ((System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<ModuleRef, RequiredModuleStatus>>)this.@this.Modules)));
                // An empty F# list has a null TailOrNull, so this tests for emptiness. The empty
                // then-branch skips the unresolved group.
                if (unresolved.TailOrNull == null) {
                } else {
                    Typex_ILogWriter.WriteLine((ILogWriter)writer, "Unresolved modules");
                    Typex_ILogWriter.Indented((ILogWriter)writer, ((FSharpFunc<Unit, Unit>)(new Typex_IWorkspaceDiscovery.UnresolvedModulesLogAction(writer, unresolved))));
                }
                // Same emptiness test for the resolved group.
                if (resolved.TailOrNull == null) {
                } else {
                    Typex_ILogWriter.WriteLine((ILogWriter)writer, "Resolved modules");
                    Typex_ILogWriter.Indented((ILogWriter)writer, ((FSharpFunc<Unit, Unit>)(new Typex_IWorkspaceDiscovery.ResolvedModulesLogAction(writer, resolved))));
                }
                return null;
            }
        }
        
        [Serializable]
        internal sealed partial class DiscoveryListLogAction : FSharpFunc<Unit, Unit> {
            public IWorkspaceDiscovery @this;
            public ILogCommitter writer;
            
            public override Unit Invoke(Unit unitVar0) {
                FSharpList<WorkspaceDiscovery> remaining;
                remaining = this.@this.Discoveries;
                FSharpList<WorkspaceDiscovery> tail;
                // Walks the F# list by hand. The loop stops when the current node's TailOrNull is
                // null, which marks the empty end node, so each element is read once and an empty
                // list writes nothing.
                tail = remaining.TailOrNull;
                while (tail != null) {
                    WorkspaceDiscovery discovery;
                    // Each discovery gets its own line holding its Descriptor as the discovery
                    // variable.
                    discovery = remaining.HeadOrDefault;
                    ((ILogWriter)writer).Var("discovery", ((object)discovery.Descriptor));
                    ((ILogWriter)writer).Newline();
                    remaining = tail;
                    tail = remaining.TailOrNull;
                }
                return null;
            }
        }
        
        /// <summary>
        /// Stateless predicate, kept as one shared Instance so filtering reuses it instead of
        /// allocating a closure each time.
        /// </summary>
        [Serializable]
        internal sealed class UnresolvedFilter : FSharpFunc<System.Collections.Generic.KeyValuePair<ModuleRef, RequiredModuleStatus>, bool> {
            internal static readonly UnresolvedFilter Instance;
            
            [DebuggerNonUserCode()]
            internal UnresolvedFilter() {
            }
            
            public override bool Invoke(System.Collections.Generic.KeyValuePair<ModuleRef, RequiredModuleStatus> entry) {
                // An entry belongs to the unresolved group only when moduleResolution has Tag 0. Entries whose
                // tag is neither 0 nor 1 are logged in neither group.
                return (entry.Value.moduleResolution.Tag == 0);
            }
            
            /// <summary>
            /// Instance is created once, on first use of the type, so SeqModule.Filter always
            /// receives a non-null predicate.
            /// </summary>
            static UnresolvedFilter() {
                Instance = new Typex_IWorkspaceDiscovery.UnresolvedFilter();
            }
        }
        
        /// <summary>
        /// Counterpart of UnresolvedFilter that picks the resolved entries; also a single shared
        /// Instance.
        /// </summary>
        [Serializable]
        internal sealed class ResolvedFilter : FSharpFunc<System.Collections.Generic.KeyValuePair<ModuleRef, RequiredModuleStatus>, bool> {
            internal static readonly ResolvedFilter Instance;
            
            [DebuggerNonUserCode()]
            internal ResolvedFilter() {
            }
            
            public override bool Invoke(System.Collections.Generic.KeyValuePair<ModuleRef, RequiredModuleStatus> entry) {
                // An entry belongs to the resolved group only when moduleResolution has Tag 1.
                // ResolvedModulesLogAction depends on this when it reads moduleResolution.Value.
                return (entry.Value.moduleResolution.Tag == 1);
            }
            
            static ResolvedFilter() {
                Instance = new Typex_IWorkspaceDiscovery.ResolvedFilter();
            }
        }
        
        /// <summary>
        /// Writes each unresolved entry as an id line, with its gathered constraints one level
        /// deeper.
        /// </summary>
        [Serializable]
        internal sealed class UnresolvedModulesLogAction : FSharpFunc<Unit, Unit> {
            public ILogCommitter writer;
            public FSharpList<System.Collections.Generic.KeyValuePair<ModuleRef, RequiredModuleStatus>> unresolved;
            
            [DebuggerNonUserCode()]
            internal UnresolvedModulesLogAction(ILogCommitter writer, FSharpList<System.Collections.Generic.KeyValuePair<ModuleRef, RequiredModuleStatus>> unresolved) {
                this.writer = writer;
                this.unresolved = unresolved;
            }
            
            public override Unit Invoke(Unit unitVar0) {
                FSharpList<System.Collections.Generic.KeyValuePair<ModuleRef, RequiredModuleStatus>> remaining;
                remaining = this.unresolved;
                FSharpList<System.Collections.Generic.KeyValuePair<ModuleRef, RequiredModuleStatus>> tail;
                tail = remaining.TailOrNull;
                while (tail != null) {
                    System.Collections.Generic.KeyValuePair<ModuleRef, RequiredModuleStatus> entry;
                    entry = remaining.HeadOrDefault;
                    ModuleRef moduleRef;
                    moduleRef = entry.Key;
                    // A key is either the application itself or a module id. Any key that is not
                    // _Application is cast to ModuleId, and its Guid is logged as module.
                    if (moduleRef is ModuleRef._Application) {
                        ((ILogWriter)writer).Var("application:l", ((object)"application"));
                    } else {
                        ModuleRef.ModuleId moduleId;
                        moduleId = (ModuleRef.ModuleId)moduleRef;
                        System.Guid moduleGuid;
                        moduleGuid = moduleId.item;
                        ((ILogWriter)writer).Var("module", ((object)moduleGuid));
                    }
                    ((ILogWriter)writer).Newline();
                    // The version constraints of an unresolved module (gatheredConstraints) are written one level
                    // under its id line.
                    Typex_ILogWriter.Indented((ILogWriter)writer, (FSharpFunc<Unit, Unit>)(new Typex_IWorkspaceDiscovery.ModuleStatusLogAction(writer, entry)));
                    remaining = tail;
                    tail = remaining.TailOrNull;
                }
                return null;
            }
        }
        
        /// <summary>
        /// Closure that writes one entry's gatheredConstraints. It exists so that Indented can
        /// place those lines under the entry's id line.
        /// </summary>
        [Serializable]
        internal sealed class ModuleStatusLogAction : FSharpFunc<Unit, Unit> {
            public ILogCommitter writer;
            public System.Collections.Generic.KeyValuePair<ModuleRef, RequiredModuleStatus> ModuleEntry;
            
            [DebuggerNonUserCode()]
            internal ModuleStatusLogAction(ILogCommitter writer, System.Collections.Generic.KeyValuePair<ModuleRef, RequiredModuleStatus> moduleEntry) {
                this.writer = writer;
                this.ModuleEntry = moduleEntry;
            }
            
            public override Unit Invoke(Unit unitVar0) {
                ModuleEntry.Value.gatheredConstraints.Write(writer);
                return null;
            }
        }
        
        /// <summary>
        /// Writes each resolved module as publisher / name / version (guid) on one line, then its
        /// details indented underneath.
        /// </summary>
        [Serializable]
        internal sealed class ResolvedModulesLogAction : FSharpFunc<Unit, Unit> {
            public ILogCommitter writer;
            public FSharpList<System.Collections.Generic.KeyValuePair<ModuleRef, RequiredModuleStatus>> resolved;
            
            [DebuggerNonUserCode()]
            internal ResolvedModulesLogAction(ILogCommitter writer, FSharpList<System.Collections.Generic.KeyValuePair<ModuleRef, RequiredModuleStatus>> resolved) {
                this.writer = writer;
                this.resolved = resolved;
            }
            
            public override Unit Invoke(Unit unitVar0) {
                FSharpList<System.Collections.Generic.KeyValuePair<ModuleRef, RequiredModuleStatus>> remaining;
                remaining = this.resolved;
                FSharpList<System.Collections.Generic.KeyValuePair<ModuleRef, RequiredModuleStatus>> tail;
                tail = remaining.TailOrNull;
                while (tail != null) {
                    System.Collections.Generic.KeyValuePair<ModuleRef, RequiredModuleStatus> entry;
                    entry = remaining.HeadOrDefault;
                    ResolvedModule resolvedModule;
                    // Reading .Value relies on this list having been filtered by ResolvedFilter
                    // (moduleResolution.Tag == 1), so every entry here carries a resolved module.
                    resolvedModule = entry.Value.moduleResolution.Value;
                    Module moduleInfo;
                    // All four parts come from the resolved Module, not from the ModuleRef key.
                    // For example, publisher P, name N and version 1.2 give "P / N / 1.2 (", then
                    // the guid, then ")".
                    moduleInfo = resolvedModule.definedModule;
                    ((ILogWriter)writer).Var("modulePublisher:l", ((object)moduleInfo.publisherName));
                    ((ILogWriter)writer).Text(" / ");
                    ((ILogWriter)writer).Var("moduleName:l", ((object)moduleInfo.moduleName));
                    ((ILogWriter)writer).Text(" / ");
                    ((ILogWriter)writer).Var("moduleVersion:l", ((object)moduleInfo.versionText));
                    ((ILogWriter)writer).Text(" (");
                    ((ILogWriter)writer).Var("moduleId", ((object)moduleInfo.moduleGuid));
                    ((ILogWriter)writer).Text(")");
                    ((ILogWriter)writer).Newline();
                    // The resolved module is passed along with the entry, so the detail closure
                    // reads moduleFilePath without unwrapping moduleResolution again.
                    Typex_ILogWriter.Indented((ILogWriter)writer, (FSharpFunc<Unit, Unit>)(new Typex_IWorkspaceDiscovery.ResolvedModuleDetailLogAction(writer, entry, resolvedModule)));
                    remaining = tail;
                    tail = remaining.TailOrNull;
                }
                return null;
            }
        }
        
        /// <summary>
        /// Writes the detail block for a resolved module: the constraints gathered for it, then its
        /// file path.
        /// </summary>
        [Serializable]
        internal sealed class ResolvedModuleDetailLogAction : FSharpFunc<Unit, Unit> {
            public ILogCommitter writer;
            public System.Collections.Generic.KeyValuePair<ModuleRef, RequiredModuleStatus> ModuleEntry;
            public ResolvedModule ResolvedModule;
            
            [DebuggerNonUserCode()]
            internal ResolvedModuleDetailLogAction(ILogCommitter writer, System.Collections.Generic.KeyValuePair<ModuleRef, RequiredModuleStatus> moduleEntry, ResolvedModule resolvedModule) {
                this.writer = writer;
                this.ModuleEntry = moduleEntry;
                this.ResolvedModule = resolvedModule;
            }
            
            public override Unit Invoke(Unit unitVar0) {
                ResolvableVersionConstraints constraints;
                constraints = ModuleEntry.Value.gatheredConstraints;
                // Constraints are written first, so the path line is always the last line under
                // each resolved module.
                constraints.Write(writer);
                // The path is written as a name=value pair using the Name of moduleFilePath.
                Typex_ILogWriter.WriteLine((ILogWriter)writer, new LogInstr[] { LogVar.Eq("path", ((object)this.ResolvedModule.moduleFilePath.Name)) });
                return null;
            }
        }
    }
}
