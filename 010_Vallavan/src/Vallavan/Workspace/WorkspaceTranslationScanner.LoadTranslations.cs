/*
 * Streams translation-file metadata for a module. A unit-taking closure opens a debug trace
 * activity and hands it to a flow that tags the activity with the load parameters. When the
 * scanner's default options enable translation loading, the flow turns each scanned file path into
 * a deferred async load, runs the loads one after another through mapAsync, and flattens the
 * results back into one async sequence through a shared singleton wrapper. Each closure copies the
 * load parameters forward and drops the ones the next stage no longer needs. A separate static
 * holder sets up the tracer, the default scan and stream settings, and a concurrent index cache
 * once, in its static constructor.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Text.Json;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.IO;
using Serilog;
using Vallavan.Basis;
using Vallavan.FileSystem;
using Vallavan.Syntax;
using Vallavan.Syntax.Xliff;
namespace Vallavan.Workspace
{
    public static partial class WorkspaceTranslationScanner
    {
        internal sealed partial class ErrorResultActivation : FSharpFunc<AsyncActivation<TranslationFileMetadata>, AsyncReturn>
        {
            /// <summary>
            /// Completes the given async continuation at once, passing result as the success value,
            /// so an awaiting caller receives that metadata without any further work being run.
            /// </summary>
            public override AsyncReturn Invoke(AsyncActivation<TranslationFileMetadata> ctxt)
            {
                return AsyncActivation<TranslationFileMetadata>.Success(ctxt, result);
            }
        }
        /// <summary>
        /// Deferred entry point of the load. It holds every load parameter, and only when it is
        /// invoked with unit does it build the sequence, so no activity is opened and no scan
        /// starts before then.
        /// </summary>
        [global::System.Serializable]
        internal sealed class LoadFilesEnumerable : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::System.Collections.Generic.IAsyncEnumerable<TranslationFileMetadata>>
        {
            /// <summary>
            /// These load parameters are captured at construction and passed unchanged to
            /// LoadTranslationsFlow; overrideScanDepth and translationsPath are needed only by the
            /// scan step further down.
            /// </summary>
            public global::System.Guid moduleId;
            public global::Vallavan.FileSystem.IFileProvider fileProvider;
            public global::Vallavan.FileSystem.FilePath translationsPath;
            public global::Vallavan.Workspace.WorkspaceTranslationScanner.LoadKind loadKind;
            public global::Vallavan.Workspace.WorkspaceTranslationScanner.LocationKind locationKind;
            public global::Vallavan.Workspace.WorkspaceTranslationScanner.IndexFileMode indexFileMode;
            public global::Vallavan.Syntax.Xliff.AcceptedLanguages sources;
            public global::Vallavan.Syntax.Xliff.AcceptedLanguages targets;
            public global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.FileSystem.PathRecursionDepth> overrideScanDepth;
            public global::Serilog.ILogger logger;
            /// <summary>
            /// Copies each argument into the same-named field and checks none of them, so a null
            /// provider or logger shows up only later, while the sequence is being enumerated.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal LoadFilesEnumerable(global::System.Guid moduleId, global::Vallavan.FileSystem.IFileProvider fileProvider, global::Vallavan.FileSystem.FilePath translationsPath, global::Vallavan.Workspace.WorkspaceTranslationScanner.LoadKind loadKind, global::Vallavan.Workspace.WorkspaceTranslationScanner.LocationKind locationKind, global::Vallavan.Workspace.WorkspaceTranslationScanner.IndexFileMode indexFileMode, global::Vallavan.Syntax.Xliff.AcceptedLanguages sources, global::Vallavan.Syntax.Xliff.AcceptedLanguages targets, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.FileSystem.PathRecursionDepth> overrideScanDepth, global::Serilog.ILogger logger)
            {
                this.moduleId = moduleId;
                this.fileProvider = fileProvider;
                this.translationsPath = translationsPath;
                this.loadKind = loadKind;
                this.locationKind = locationKind;
                this.indexFileMode = indexFileMode;
                this.sources = sources;
                this.targets = targets;
                this.overrideScanDepth = overrideScanDepth;
                this.logger = logger;
            }
            /// <summary>
            /// The "LoadTranslationFiles" debug activity is created as soon as this runs and is
            /// bound with the builder's Using. The activity is therefore disposed when enumeration
            /// of the returned sequence ends or its enumerator is disposed, so it spans the whole
            /// load and not just the construction of the sequence.
            /// </summary>
            public override global::System.Collections.Generic.IAsyncEnumerable<TranslationFileMetadata> Invoke(global::Microsoft.FSharp.Core.Unit unitVar)
            {
                global::FSharp.Control.AsyncSeq.AsyncSeqBuilder b = global::FSharp.Control.AsyncSeqExtensions.asyncSeq;
                global::Vallavan.Basis.ATrace a = global::Vallavan.Workspace.WorkspaceTranslationScanner.trace;
                return b.Using<global::System.Diagnostics.Activity, TranslationFileMetadata>(a.Debug("LoadTranslationFiles"), (global::Microsoft.FSharp.Core.FSharpFunc<global::System.Diagnostics.Activity, global::System.Collections.Generic.IAsyncEnumerable<TranslationFileMetadata>>)new global::Vallavan.Workspace.WorkspaceTranslationScanner.LoadTranslationsFlow(this.moduleId, this.fileProvider, this.translationsPath, this.loadKind, this.locationKind, this.indexFileMode, this.sources, this.targets, this.overrideScanDepth, this.logger));
            }
        }
        /// <summary>
        /// Body that runs inside the activity: it records the load parameters as span tags, then
        /// either builds the scan, load and flatten pipeline or yields nothing.
        /// </summary>
        [global::System.Serializable]
        internal sealed class LoadTranslationsFlow : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Diagnostics.Activity, global::System.Collections.Generic.IAsyncEnumerable<TranslationFileMetadata>>
        {
            /// <summary>
            /// Copied from LoadFilesEnumerable. translationsPath and overrideScanDepth stop at this
            /// stage because only the scan uses them, so TranslationFileLoader does not carry them.
            /// </summary>
            public global::System.Guid moduleId;
            public global::Vallavan.FileSystem.IFileProvider fileProvider;
            public global::Vallavan.FileSystem.FilePath translationsPath;
            public global::Vallavan.Workspace.WorkspaceTranslationScanner.LoadKind loadKind;
            public global::Vallavan.Workspace.WorkspaceTranslationScanner.LocationKind locationKind;
            public global::Vallavan.Workspace.WorkspaceTranslationScanner.IndexFileMode indexFileMode;
            public global::Vallavan.Syntax.Xliff.AcceptedLanguages sources;
            public global::Vallavan.Syntax.Xliff.AcceptedLanguages targets;
            public global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.FileSystem.PathRecursionDepth> overrideScanDepth;
            public global::Serilog.ILogger logger;
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal LoadTranslationsFlow(global::System.Guid moduleId, global::Vallavan.FileSystem.IFileProvider fileProvider, global::Vallavan.FileSystem.FilePath translationsPath, global::Vallavan.Workspace.WorkspaceTranslationScanner.LoadKind loadKind, global::Vallavan.Workspace.WorkspaceTranslationScanner.LocationKind locationKind, global::Vallavan.Workspace.WorkspaceTranslationScanner.IndexFileMode indexFileMode, global::Vallavan.Syntax.Xliff.AcceptedLanguages sources, global::Vallavan.Syntax.Xliff.AcceptedLanguages targets, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.FileSystem.PathRecursionDepth> overrideScanDepth, global::Serilog.ILogger logger)
            {
                this.moduleId = moduleId;
                this.fileProvider = fileProvider;
                this.translationsPath = translationsPath;
                this.loadKind = loadKind;
                this.locationKind = locationKind;
                this.indexFileMode = indexFileMode;
                this.sources = sources;
                this.targets = targets;
                this.overrideScanDepth = overrideScanDepth;
                this.logger = logger;
            }
            public override global::System.Collections.Generic.IAsyncEnumerable<TranslationFileMetadata> Invoke(global::System.Diagnostics.Activity span)
            {
                // Tags are set before the option check, so the span carries the module id, path
                // name, kinds and accepted languages even when loading is switched off and the
                // sequence comes out empty.
                global::Vallavan.Basis.Typex_OTel.SetTag(span, "module.id", (object)this.moduleId);
                global::Vallavan.Basis.Typex_OTel.SetTag(span, "path.name", (object)this.translationsPath.Name);
                global::Vallavan.Basis.Typex_OTel.SetTag(span, "load_kind", (object)this.loadKind);
                global::Vallavan.Basis.Typex_OTel.SetTag(span, "location.kind", (object)this.locationKind);
                global::Vallavan.Basis.Typex_OTel.SetTag(span, "index_file.mode", (object)this.indexFileMode);
                global::Vallavan.Basis.Typex_OTel.SetTag(span, "accepted_sources", (object)this.sources);
                global::Vallavan.Basis.Typex_OTel.SetTag(span, "accepted_targets", (object)this.targets);
                // The gate is read from the scanner's shared defaultOptions, not from any
                // parameter of this flow. When it is false, no file is scanned or opened.
                if (global::Vallavan.Workspace.WorkspaceTranslationScanner.defaultOptions.LoadTranslations)
                {
                    // Stateless shared function that turns each loaded result into a one-element
                    // sequence for collect.
                    global::Microsoft.FSharp.Core.FSharpFunc<TranslationFileMetadata, global::System.Collections.Generic.IAsyncEnumerable<TranslationFileMetadata>> a = global::Vallavan.Workspace.WorkspaceTranslationScanner.SingleTranslationWrapper.Instance;
                    // Read from the inside out: ofSeq lifts the scanner's path sequence, mapAsync
                    // maps each path through TranslationFileLoader and awaits that load before it
                    // pulls the next path, and collect concatenates the one-element sequences.
                    // Output order therefore matches scan order, and each file yields exactly one
                    // metadata value. For scanned paths a, b and c, the consumer sees load(a),
                    // then load(b), then load(c), and load(b) does not start until load(a) has
                    // finished.
                    return global::FSharp.Control.AsyncSeq.collect<TranslationFileMetadata, TranslationFileMetadata>(a, global::FSharp.Control.AsyncSeq.mapAsync<global::Vallavan.FileSystem.FilePath, TranslationFileMetadata>((global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.FileSystem.FilePath, global::Microsoft.FSharp.Control.FSharpAsync<TranslationFileMetadata>>)new global::Vallavan.Workspace.WorkspaceTranslationScanner.TranslationFileLoader(this.moduleId, this.fileProvider, this.loadKind, this.locationKind, this.indexFileMode, this.sources, this.targets, this.logger), global::FSharp.Control.AsyncSeq.ofSeq<global::Vallavan.FileSystem.FilePath>(global::Vallavan.Workspace.WorkspaceTranslationScanner.scanTranslationFilesAsync(this.fileProvider, this.translationsPath, this.locationKind, this.overrideScanDepth))));
                }
                // With loading disabled, the caller gets an empty sequence rather than null, so
                // enumeration ends at once; the activity is still opened and disposed around it.
                return global::FSharp.Control.AsyncSeq.empty<TranslationFileMetadata>();
            }
        }
        /// <summary>
        /// Per-path mapper handed to mapAsync. It carries everything loadTranslationFileAsync needs
        /// except the path, which arrives as the argument.
        /// </summary>
        [global::System.Serializable]
        internal sealed class TranslationFileLoader : global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.FileSystem.FilePath, global::Microsoft.FSharp.Control.FSharpAsync<TranslationFileMetadata>>
        {
            public global::System.Guid moduleId;
            public global::Vallavan.FileSystem.IFileProvider fileProvider;
            public global::Vallavan.Workspace.WorkspaceTranslationScanner.LoadKind loadKind;
            public global::Vallavan.Workspace.WorkspaceTranslationScanner.LocationKind locationKind;
            public global::Vallavan.Workspace.WorkspaceTranslationScanner.IndexFileMode indexFileMode;
            public global::Vallavan.Syntax.Xliff.AcceptedLanguages sources;
            public global::Vallavan.Syntax.Xliff.AcceptedLanguages targets;
            public global::Serilog.ILogger logger;
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal TranslationFileLoader(global::System.Guid moduleId, global::Vallavan.FileSystem.IFileProvider fileProvider, global::Vallavan.Workspace.WorkspaceTranslationScanner.LoadKind loadKind, global::Vallavan.Workspace.WorkspaceTranslationScanner.LocationKind locationKind, global::Vallavan.Workspace.WorkspaceTranslationScanner.IndexFileMode indexFileMode, global::Vallavan.Syntax.Xliff.AcceptedLanguages sources, global::Vallavan.Syntax.Xliff.AcceptedLanguages targets, global::Serilog.ILogger logger)
            {
                this.moduleId = moduleId;
                this.fileProvider = fileProvider;
                this.loadKind = loadKind;
                this.locationKind = locationKind;
                this.indexFileMode = indexFileMode;
                this.sources = sources;
                this.targets = targets;
                this.logger = logger;
            }
            /// <summary>
            /// Returns a delayed async, so the debug logging and the call to
            /// loadTranslationFileAsync happen only when mapAsync starts it, not when the path is
            /// mapped. The path is captured in a new DeferredTranslationFileLoad that serves that
            /// single file.
            /// </summary>
            public override global::Microsoft.FSharp.Control.FSharpAsync<TranslationFileMetadata> Invoke(global::Vallavan.FileSystem.FilePath translationFilePath)
            {
                return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<TranslationFileMetadata>((global::Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<TranslationFileMetadata>>)new global::Vallavan.Workspace.WorkspaceTranslationScanner.DeferredTranslationFileLoad(this.moduleId, this.fileProvider, this.loadKind, this.locationKind, this.indexFileMode, this.sources, this.targets, this.logger, translationFilePath));
            }
        }
        /// <summary>
        /// Body of the delayed async for one file: the full parameter set plus the path of that
        /// file.
        /// </summary>
        [global::System.Serializable]
        internal sealed class DeferredTranslationFileLoad : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<TranslationFileMetadata>>
        {
            public global::System.Guid moduleId;
            public global::Vallavan.FileSystem.IFileProvider fileProvider;
            public global::Vallavan.Workspace.WorkspaceTranslationScanner.LoadKind loadKind;
            public global::Vallavan.Workspace.WorkspaceTranslationScanner.LocationKind locationKind;
            public global::Vallavan.Workspace.WorkspaceTranslationScanner.IndexFileMode indexFileMode;
            public global::Vallavan.Syntax.Xliff.AcceptedLanguages sources;
            public global::Vallavan.Syntax.Xliff.AcceptedLanguages targets;
            public global::Serilog.ILogger logger;
            /// <summary>
            /// The only per-file field; the other fields hold the same values for every file in one
            /// load.
            /// </summary>
            public global::Vallavan.FileSystem.FilePath translationFilePath;
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal DeferredTranslationFileLoad(global::System.Guid moduleId, global::Vallavan.FileSystem.IFileProvider fileProvider, global::Vallavan.Workspace.WorkspaceTranslationScanner.LoadKind loadKind, global::Vallavan.Workspace.WorkspaceTranslationScanner.LocationKind locationKind, global::Vallavan.Workspace.WorkspaceTranslationScanner.IndexFileMode indexFileMode, global::Vallavan.Syntax.Xliff.AcceptedLanguages sources, global::Vallavan.Syntax.Xliff.AcceptedLanguages targets, global::Serilog.ILogger logger, global::Vallavan.FileSystem.FilePath translationFilePath)
            {
                this.moduleId = moduleId;
                this.fileProvider = fileProvider;
                this.loadKind = loadKind;
                this.locationKind = locationKind;
                this.indexFileMode = indexFileMode;
                this.sources = sources;
                this.targets = targets;
                this.logger = logger;
                this.translationFilePath = translationFilePath;
            }
            /// <summary>
            /// Delay reruns this body each time the async is started, so starting it twice writes
            /// the debug line twice and calls loadTranslationFileAsync twice. The result of that
            /// async becomes the element emitted for this path.
            /// </summary>
            public override global::Microsoft.FSharp.Control.FSharpAsync<TranslationFileMetadata> Invoke(global::Microsoft.FSharp.Core.Unit unitVar)
            {
                this.logger.Debug<string, global::Vallavan.Workspace.WorkspaceTranslationScanner.LoadKind, global::Vallavan.Workspace.WorkspaceTranslationScanner.LocationKind>("Loading translation file {FileName} ({LoadKind}, {LocationKind})", this.translationFilePath.Name, this.loadKind, this.locationKind);
                return global::Vallavan.Workspace.WorkspaceTranslationScanner.loadTranslationFileAsync(this.moduleId, this.fileProvider, this.translationFilePath, this.loadKind, this.locationKind, this.indexFileMode, this.sources, this.targets, this.logger);
            }
        }
        /// <summary>
        /// Adapter used by collect. It always returns exactly one element, so collect only flattens
        /// the results and neither drops nor repeats any of them.
        /// </summary>
        [global::System.Serializable]
        internal sealed class SingleTranslationWrapper : global::Microsoft.FSharp.Core.FSharpFunc<TranslationFileMetadata, global::System.Collections.Generic.IAsyncEnumerable<TranslationFileMetadata>>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal SingleTranslationWrapper() { }
            public override global::System.Collections.Generic.IAsyncEnumerable<TranslationFileMetadata> Invoke(TranslationFileMetadata result)
            {
                return global::FSharp.Control.AsyncSeq.singleton<TranslationFileMetadata>(result);
            }
            /// <summary>
            /// Single shared instance; because the class has no fields, every flow can reuse it.
            /// </summary>
            internal static readonly global::Vallavan.Workspace.WorkspaceTranslationScanner.SingleTranslationWrapper Instance = new global::Vallavan.Workspace.WorkspaceTranslationScanner.SingleTranslationWrapper();
        }
    }
}
namespace PackageCacheAsync
{
    /// <summary>
    /// Holder of scanner-wide defaults and shared state, all assigned by the static constructor
    /// before the first use of any member.
    /// </summary>
    internal static class ScannerStatics
    {
        /// <summary>
        /// Trace source named after the scanner, obtained from Tracers.atrace.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly global::Vallavan.Basis.ATrace Tracer;
        [global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly global::Vallavan.FileSystem.PathRecursionDepth DefaultScanDepth;
        /// <summary>
        /// Bundles, in the order of its type parameters, the index-file mode, the LZ4 stream mode,
        /// a flag, a lazily created stream manager and the save kind.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly global::ScanOptions<global::Vallavan.Workspace.WorkspaceTranslationScanner.IndexFileMode, global::Vallavan.Workspace.WorkspaceTranslationScanner.LZ4StreamMode, bool, global::System.Lazy<global::Microsoft.IO.RecyclableMemoryStreamManager>, global::Vallavan.Workspace.WorkspaceTranslationScanner.SaveKind> StreamSettings;
        [global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly global::Vallavan.Workspace.WorkspaceTranslationScanner.IndexFileMode DefaultIndexFileMode;
        [global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly global::Vallavan.Workspace.WorkspaceTranslationScanner.LZ4StreamMode DefaultLz4Mode;
        [global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly global::Vallavan.Workspace.WorkspaceTranslationScanner.SaveKind DefaultSaveKind;
        /// <summary>
        /// Thread-safe cache of trans-unit index entries keyed by string. It starts empty and is
        /// shared by every user of this class.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly global::System.Collections.Concurrent.ConcurrentDictionary<string, global::Vallavan.Workspace.WorkspaceTranslationScanner.TransUnitIndexEntry> IndexCache;
        /// <summary>
        /// Not assigned in the static constructor, so it starts at zero. Unlike the other fields it
        /// is not readonly and can change after initialisation.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static int Counter;
        /// <summary>
        /// Runs once, before the first access to any static member, so each readonly field here is
        /// assigned exactly once. Order matters only for StreamSettings, which is built after the
        /// defaults but reads its mode and kind values from WorkspaceTranslationScanner members
        /// rather than from the fields set just above it.
        /// </summary>
        static ScannerStatics()
        {
            Tracer = global::Vallavan.Basis.Tracers.atrace("WorkspaceTranslationScanner");
            DefaultScanDepth = global::Vallavan.FileSystem.PathRecursionDepth.NewDownTo(0u);
            DefaultIndexFileMode = global::Vallavan.Workspace.WorkspaceTranslationScanner.IndexFileMode.Use;
            DefaultLz4Mode = global::Vallavan.Workspace.WorkspaceTranslationScanner.LZ4StreamMode.NewMemoryCopy(true);
            DefaultSaveKind = global::Vallavan.Workspace.WorkspaceTranslationScanner.SaveKind.Unverified;
            // The flag argument is fixed to true. The RecyclableMemoryStreamManager is wrapped in
            // Lazy through ManagerFactory.Instance, so the manager is created on the first read of
            // Value and the same instance is returned to every later read.
            StreamSettings = new global::ScanOptions<global::Vallavan.Workspace.WorkspaceTranslationScanner.IndexFileMode, global::Vallavan.Workspace.WorkspaceTranslationScanner.LZ4StreamMode, bool, global::System.Lazy<global::Microsoft.IO.RecyclableMemoryStreamManager>, global::Vallavan.Workspace.WorkspaceTranslationScanner.SaveKind>(global::Vallavan.Workspace.WorkspaceTranslationScanner.DefaultIndexFileMode, global::Vallavan.Workspace.WorkspaceTranslationScanner.DefaultLz4StreamMode, true, global::Microsoft.FSharp.Control.LazyExtensions.Create<global::Microsoft.IO.RecyclableMemoryStreamManager>((global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.IO.RecyclableMemoryStreamManager>)global::Vallavan.Workspace.WorkspaceTranslationScanner.ManagerFactory.Instance), global::Vallavan.Workspace.WorkspaceTranslationScanner.DefaultSaveKind);
            // Starts empty; entries are added only by code outside this constructor.
            IndexCache = new global::System.Collections.Concurrent.ConcurrentDictionary<string, global::Vallavan.Workspace.WorkspaceTranslationScanner.TransUnitIndexEntry>();
        }
    }
}
